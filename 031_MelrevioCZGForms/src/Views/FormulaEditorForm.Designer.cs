using System;
namespace Melrevio.CZGForms.Views
{
    partial class FormulaEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormulaEditorForm));
            this.gbButtons = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.gbFormula = new System.Windows.Forms.GroupBox();
            this.aeFormula = new Melrevio.CZGForms.Controls.AssistantEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.collapsablePanel1 = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.tbResultFormula = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gbButtons.SuspendLayout();
            this.gbFormula.SuspendLayout();
            this.panel1.SuspendLayout();
            this.collapsablePanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbButtons
            // 
            this.gbButtons.Controls.Add(this.btnCancel);
            this.gbButtons.Controls.Add(this.btnOk);
            resources.ApplyResources(this.gbButtons, "gbButtons");
            this.gbButtons.Name = "gbButtons";
            this.gbButtons.TabStop = false;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbFormula
            // 
            this.gbFormula.Controls.Add(this.aeFormula);
            resources.ApplyResources(this.gbFormula, "gbFormula");
            this.gbFormula.Name = "gbFormula";
            this.gbFormula.TabStop = false;
            // 
            // aeFormula
            // 
            this.aeFormula.AllowDrop = true;
            resources.ApplyResources(this.aeFormula, "aeFormula");
            this.aeFormula.Name = "aeFormula";
            this.aeFormula.BeforePopupWindowShow += new System.EventHandler<Melrevio.CZGForms.Controls.AssistantEditor.AssistantEventArgs>(this.aeFormula_BeforePopupWindowShow);
            this.aeFormula.AfterPopupWindowShow += new System.EventHandler<Melrevio.CZGForms.Controls.AssistantEditor.AssistantEventArgs>(this.aeFormula_AfterPopupWindowShow);
            this.aeFormula.TextChanged += new System.EventHandler(this.aeFormula_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.label1.Name = "label1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.collapsablePanel1);
            this.panel1.Controls.Add(this.gbButtons);
            this.panel1.Name = "panel1";
            // 
            // collapsablePanel1
            // 
            this.collapsablePanel1.CollapsableHeight = 250;
            this.collapsablePanel1.Collapsed = true;
            this.collapsablePanel1.Controls.Add(this.tbResultFormula);
            resources.ApplyResources(this.collapsablePanel1, "collapsablePanel1");
            this.collapsablePanel1.Name = "collapsablePanel1";
            this.collapsablePanel1.AfterCollapsed += new System.EventHandler(this.collapsablePanel1_AfterCollapsed);
            this.collapsablePanel1.AfterExpended += new System.EventHandler(this.collapsablePanel1_AfterExpended);
            // 
            // tbResultFormula
            // 
            this.tbResultFormula.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            resources.ApplyResources(this.tbResultFormula, "tbResultFormula");
            this.tbResultFormula.ForeColor = System.Drawing.Color.Fuchsia;
            this.tbResultFormula.Name = "tbResultFormula";
            this.tbResultFormula.ReadOnly = true;
            this.tbResultFormula.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbTemplate_KeyDown);
            this.tbResultFormula.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbTemplate_KeyPress);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.gbFormula);
            this.panel2.Name = "panel2";
            // 
            // FormulaEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormulaEditorForm";
            this.gbButtons.ResumeLayout(false);
            this.gbFormula.ResumeLayout(false);
            this.gbFormula.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.collapsablePanel1.ResumeLayout(false);
            this.collapsablePanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox gbFormula;
        private System.Windows.Forms.TextBox tbResultFormula;
        private Controls.AssistantEditor aeFormula;
        private System.Windows.Forms.Label label1;
        private Controls.CollapsablePanel collapsablePanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
