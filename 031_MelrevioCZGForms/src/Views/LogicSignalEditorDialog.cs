/*
 * Collects a logic signal's type, one of three choices, and its address; the caller reads them
 * back through SignalType and Address. The combo box is filled with anonymous objects whose Value
 * is the enum member, so SelectedValue converts straight back to LogicSignalType. OK is set by the
 * button's Click handler or by Return, and Cancel by the Cancel button's own DialogResult or by
 * Escape.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Views
{
    public class LogicSignalEditorDialog : Form
    {
        private Label label1;
        private Label label2;
        private ComboBox cbType;
        private TextBox tbAddress;
        private Button btnOK;
        private Button btnCancel;

        private IContainer components = null;

        public LogicSignalEditorDialog()
        {
            InitializeComponent();

            cbType.DisplayMember = "Name";
            cbType.ValueMember = "Value";
            // DisplayMember and ValueMember name properties of the anonymous items and are set
            // before DataSource, so the binding can use them as soon as the list is attached.
            cbType.DataSource = new[]{
				new { Name =  Resources.SlowLogicInputBool,  Value = LogicSignalType.@bool },
				new { Name =  Resources.SlowLogicInputDP,    Value = LogicSignalType.dp },
				new { Name =  Resources.SlowLogicInputFloat, Value = LogicSignalType.@float }
			};
            // Starting on bool means SignalType has a value to unbox even when the caller never
            // sets it.
            cbType.SelectedValue = LogicSignalType.@bool;
            cbType.Focus();

        }

        public string Address
        {
            get
            {
                // Trimming happens only on read, so " X1 " is returned as "X1", while the setter
                // stores text unchanged.
                return tbAddress.Text.Trim();
            }
            set
            {
                tbAddress.Text = value;
            }
        }

        public LogicSignalType SignalType
        {
            get
            {
                return (LogicSignalType)cbType.SelectedValue;
            }
            set
            {
                cbType.SelectedValue = value;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so this runs before the focused control sees
        /// the key, and Return typed in the address box also confirms.
        /// </summary>
        private void LogicSignalEditorDialog_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    DialogResult = DialogResult.OK;
                    break;
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(LogicSignalEditorDialog));
            label1 = new Label();
            label2 = new Label();
            cbType = new ComboBox();
            tbAddress = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // cbType
            // 
            cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbType.FormattingEnabled = true;
            resources.ApplyResources(cbType, "cbType");
            cbType.Name = "cbType";
            // 
            // tbAddress
            // 
            resources.ApplyResources(tbAddress, "tbAddress");
            tbAddress.Name = "tbAddress";
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += button1_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // LogicSignalEditorDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(tbAddress);
            Controls.Add(cbType);
            Controls.Add(label2);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LogicSignalEditorDialog";
            KeyDown += LogicSignalEditorDialog_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
