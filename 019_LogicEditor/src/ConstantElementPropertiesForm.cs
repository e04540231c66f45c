/*
 * Adds a constant-type drop-down to the shared element properties form. The constructor fills it
 * with the enum names. LoadElement shows the element's type in it, and SaveElement parses the
 * chosen name back into the element. UpdateOperationsEnabled locks it when the form is read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    public class ConstantElementPropertiesForm : ElementPropertiesForm
    {
        private ComboBox cmbBxConstantType;
        private System.ComponentModel.IContainer components = null;
        private Label label1;

        public ConstantElementPropertiesForm()
        {
            InitializeComponent();
            cmbBxConstantType.Items.AddRange(Enum.GetNames(typeof(LogicalConstantType)));
        }

        protected override void UpdateOperationsEnabled() {
            base.UpdateOperationsEnabled();
            cmbBxConstantType.Enabled = !ReadOnly;
        }

        protected override void LoadElement(LogicalFunction element) 
        {
            base.LoadElement(element);
            cmbBxConstantType.Text = (element as LogicalConstantElement)?.ConstantType.ToString();
        }

        protected override void SaveElement(LogicalFunction element)
        {
            base.SaveElement(element);
            var el = element as LogicalConstantElement;
            // Only constant elements are written. The box is a drop-down list of the enum's own
            // names, so a selected item always parses back to a defined value.
            if (el != null) el.ConstantType = (LogicalConstantType)Enum.Parse(typeof(LogicalConstantType), cmbBxConstantType.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConstantElementPropertiesForm));
            this.cmbBxConstantType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelData.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxCommonElemTypes
            // 
            resources.ApplyResources(this.comboBoxCommonElemTypes, "comboBoxCommonElemTypes");
            // 
            // groupBoxOutputs
            // 
            resources.ApplyResources(this.groupBoxOutputs, "groupBoxOutputs");
            // 
            // groupBoxInputs
            // 
            resources.ApplyResources(this.groupBoxInputs, "groupBoxInputs");
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.label1);
            this.panelData.Controls.Add(this.cmbBxConstantType);
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Controls.SetChildIndex(this.groupBoxInputs, 0);
            this.panelData.Controls.SetChildIndex(this.groupBoxOutputs, 0);
            this.panelData.Controls.SetChildIndex(this.cmbBxConstantType, 0);
            this.panelData.Controls.SetChildIndex(this.label1, 0);
            this.panelData.Controls.SetChildIndex(this.labelName, 0);
            this.panelData.Controls.SetChildIndex(this.textBoxName, 0);
            this.panelData.Controls.SetChildIndex(this.labelCommonElementType, 0);
            this.panelData.Controls.SetChildIndex(this.comboBoxCommonElemTypes, 0);
            // 
            // cmbBxConstantType
            // 
            resources.ApplyResources(this.cmbBxConstantType, "cmbBxConstantType");
            this.cmbBxConstantType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxConstantType.FormattingEnabled = true;
            this.cmbBxConstantType.Name = "cmbBxConstantType";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ConstantElementPropertiesForm
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ConstantElementPropertiesForm";
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
