/*
 * Dialog that asks for an import file. The browse button fills the file-name box from an open-file
 * dialog, and each text change re-runs ValidateData. The Validating handler passes
 * PerformControlValidation a check that returns an error text when the trimmed name is empty or
 * names no existing file. OK and Cancel close the dialog with their DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CzgServices.CZGImport;

namespace Melrevio.CZGForms.Utils
{
    public class ImportLogicForm : ImportOptionsFormBase
    {
        private Panel panel1;
        private Label label2;
        private Label lblChooseFile;
        private Button button1;
        private TextBox txtBxFileName;
        private OpenFileDialog openFileDialog1;
        private Button btnOk;
        private Button button2;
        private TextBox textBox1;

        /// <summary>
        /// Reads and writes the text box directly, so the value is untrimmed, and setting a new
        /// value raises TextChanged and therefore ValidateData.
        /// </summary>
        public string FileName
        {
            get { return txtBxFileName.Text; }
            set { txtBxFileName.Text = value; }
        }

        private IContainer components = null;

        public ImportLogicForm()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // If the user cancels, the box keeps its previous text.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                FileName = openFileDialog1.FileName;
        }

        private void txtBxFileName_TextChanged(object sender, EventArgs e)
        {
            ValidateData();
        }

        private void txtBxFileName_Validating(object sender, CancelEventArgs e)
        {
            PerformControlValidation(txtBxFileName, lblChooseFile, e, txtBx =>
            {
                // Null text counts as empty and surrounding spaces are ignored, so "   " is
                // reported as no file entered.
                var fn = (txtBx.Text ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(fn))
                {
                    return Resources.ImportLogicForm_txtBxFileName_Validating_Не_введен_файл_импорта_;
                }

                if (!File.Exists(fn))
                {
                    return Resources.ImportLogicForm_txtBxFileName_Validating_Введённое_значение_не_является_именем_существующего_файла_;
                }

                // An empty string marks the input as valid.
                return string.Empty;
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoValidate.EnableAllowFocusChange lets focus leave the box even when Validating
        /// reports an error.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportLogicForm));
            this.panel1 = new Panel();
            this.label2 = new Label();
            this.lblChooseFile = new Label();
            this.button1 = new Button();
            this.txtBxFileName = new TextBox();
            this.openFileDialog1 = new OpenFileDialog();
            this.btnOk = new Button();
            this.button2 = new Button();
            this.textBox1 = new TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = SystemColors.Window;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = SystemColors.ControlText;
            this.label2.Name = "label2";
            // 
            // lblChooseFile
            // 
            resources.ApplyResources(this.lblChooseFile, "lblChooseFile");
            this.lblChooseFile.ForeColor = SystemColors.ControlText;
            this.lblChooseFile.Name = "lblChooseFile";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // txtBxFileName
            // 
            resources.ApplyResources(this.txtBxFileName, "txtBxFileName");
            this.txtBxFileName.Name = "txtBxFileName";
            this.txtBxFileName.TextChanged += new EventHandler(this.txtBxFileName_TextChanged);
            this.txtBxFileName.Validating += new CancelEventHandler(this.txtBxFileName_Validating);
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // ImportLogicForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblChooseFile);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtBxFileName);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportLogicForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
