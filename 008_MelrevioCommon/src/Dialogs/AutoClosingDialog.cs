/*
 * Shows a non-modal message window whose Ok button, when given a positive delay, counts down once
 * per second and then closes the window. The public static Show builds a dialog, sets its message,
 * caption and delay, and calls the private Show, which starts a thread-pool timer; each tick
 * reaches the UI thread through Invoke. Closing stops the timer, disposes the form and lowers a
 * shared count that Shown uses to offset each further dialog.
 */
using System;
using System.Windows.Forms;

namespace Melrevio.Common.Dialogs
{
    public class AutoClosingDialog : Form
    {
        private System.Threading.Timer tmrClose;
        private Button btnOk;
        private Panel panel1;
        private Label lblMessage;
        private int delaySec = 10;
		/// <summary>
		/// Count of these dialogs open at once, shared by all instances.
		/// </summary>
		private static int DialogsNumber = 0;

        private AutoClosingDialog()
        {
            InitializeComponent();
        }

        new private void Show()
        {
            base.Show();

            // With a delay of 0, the public Show's default, no timer starts and the dialog stays
            // until Ok or close. Ticks start at once and repeat every 1000 ms.
            if (delaySec > 0)
                tmrClose = new System.Threading.Timer(TmrCloseTick, this, 0, 1000);
        }

        public static void Show(string message, string caption = "", int delay = 0)
        {
            AutoClosingDialog dialog = new AutoClosingDialog();
            dialog.lblMessage.Text = "   " + message;
            dialog.delaySec = delay;
            dialog.Text = caption;

            dialog.Show();
        }

        private void TmrCloseTick(object sender)
        {
            // A tick already running when the form closes reaches Invoke after the handle is gone,
            // or waits in it while the handle is destroyed; Invoke then throws
            // InvalidOperationException (ObjectDisposedException is one), and the tick is dropped.
            try
            {
                // Example: a delay of 3 shows Ok (3), Ok (2) and Ok (1) on the ticks at 0, 1 and 2
                // s, and the tick at 3 s closes the form.
                if (delaySec <= 0)
                {
                    Invoke(new Action(Close));
                }
                else
                {
                    Invoke(new Action(() => btnOk.Text = "Ok (" + delaySec + ")"));
                    delaySec--;
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        #region Interface

        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AutoClosingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped before the form goes away, so no new tick starts; Dispose does
            // not wait for a tick already running, which TmrCloseTick drops itself.
            if (tmrClose != null)
            {
                tmrClose.Dispose();
                tmrClose = null;
            }
        }

        private void AutoClosingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            base.Dispose();
            DialogsNumber--;
        }

        private void AutoClosingDialog_Shown(object sender, EventArgs e)
        {
            // Each dialog already open shifts the new one 10 px left and 10 px down, e.g. with two
            // open it moves 20 px each way.
            int diff = 10 * DialogsNumber;
            Left -= diff;
            Top += diff;
            DialogsNumber++;
            btnOk.Focus();
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoClosingDialog));
            this.btnOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(260, 7);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(118, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 76);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 36);
            this.panel1.TabIndex = 2;
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Location = new System.Drawing.Point(0, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.lblMessage.Size = new System.Drawing.Size(384, 76);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = "Message";
            // 
            // AutoClosingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 112);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 150);
            this.Name = "AutoClosingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoClosingDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AutoClosingDialog_FormClosed);
            this.Shown += new System.EventHandler(this.AutoClosingDialog_Shown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
