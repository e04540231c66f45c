/*
 * Modal dialog that asks for one whole number within a range; Show builds the dialog, runs it, and
 * returns the result together with the entered value.
 */
using Melrevio.UUtils;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melrevio.Common
{
    public class InputNumberDialog : Form
    {
        private Label lblCaption;
        private NumericUpDown udValue;
        private Button button1;
        private Button button2;

        public decimal Value
        {
            get { return udValue.Value; }
        }

        private IContainer components = null;

        public InputNumberDialog(string title, string caption, int min, int max)
        {
            InitializeComponent();
            
            Text = title;
            lblCaption.Text = caption;
            udValue.Minimum = min;
            udValue.Maximum = max;
            // The initial value is 1 clamped into [min, max]: with min 5 and max 10 it starts at
            // 5; with min -3 and max 0 it starts at 0.
            udValue.Value = Math.Max(udValue.Minimum, Math.Min(udValue.Maximum, 1m));
        }

        /// <summary>
        /// value is filled whatever the result, so callers check for OK before using it.
        /// </summary>
        public static DialogResult Show(string title, string caption, int min, int max, out decimal value)
        {
            using (var form = new InputNumberDialog(title, caption, min, max))
            {
                var result = form.ShowDialog();
                value = form.Value;
                return result;
            }
        }


        private void InputNumberDialog_Shown(object sender, EventArgs e)
        {
            udValue.Focus();
        }

        /// <summary>
        /// KeyPreview lets the form see Enter and Escape before the focused control does; assigning
        /// DialogResult closes the modal form.
        /// </summary>
        private void InputNumberDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                DialogResult = DialogResult.OK;
            else if (e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.Cancel;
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
        /// button1 returns Cancel and button2 returns OK; the constructor overwrites the designer
        /// maximum of 1000.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(InputNumberDialog));
            this.lblCaption = new Label();
            this.udValue = new NumericUpDown();
            this.button1 = new Button();
            this.button2 = new Button();
            ((ISupportInitialize)(this.udValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // udValue
            // 
            resources.ApplyResources(this.udValue, "udValue");
            this.udValue.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.udValue.Name = "udValue";
            this.udValue.GotFocus += new EventHandler(NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.DialogResult = DialogResult.OK;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // InputNumberDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.udValue);
            this.Controls.Add(this.lblCaption);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputNumberDialog";
            this.Shown += new EventHandler(this.InputNumberDialog_Shown);
            this.KeyDown += new KeyEventHandler(this.InputNumberDialog_KeyDown);
            ((ISupportInitialize)(this.udValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
