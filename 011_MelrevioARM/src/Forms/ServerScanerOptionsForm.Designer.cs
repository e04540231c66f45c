namespace Melrevio.ARM.Forms
{
    partial class ServerScanerOptionsForm
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerScanerOptionsForm));
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelWork = new System.Windows.Forms.Panel();
            this.numericUpDownScaner = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownServer = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.panelControl.SuspendLayout();
            this.panelWork.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServer)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonCancel);
            this.panelControl.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelWork
            // 
            this.panelWork.Controls.Add(this.numericUpDownScaner);
            this.panelWork.Controls.Add(this.label2);
            this.panelWork.Controls.Add(this.numericUpDownServer);
            this.panelWork.Controls.Add(this.label1);
            resources.ApplyResources(this.panelWork, "panelWork");
            this.panelWork.Name = "panelWork";
            // 
            // numericUpDownScaner
            // 
            resources.ApplyResources(this.numericUpDownScaner, "numericUpDownScaner");
            this.numericUpDownScaner.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownScaner.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScaner.Name = "numericUpDownScaner";
            this.numericUpDownScaner.Value = new decimal(new int[] {
            12000,
            0,
            0,
            0});
            this.numericUpDownScaner.Validating += new System.ComponentModel.CancelEventHandler(this.numericUpDown_Validating);
            this.numericUpDownScaner.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // numericUpDownServer
            // 
            resources.ApplyResources(this.numericUpDownServer, "numericUpDownServer");
            this.numericUpDownServer.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownServer.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownServer.Name = "numericUpDownServer";
            this.numericUpDownServer.Value = new decimal(new int[] {
            11000,
            0,
            0,
            0});
            this.numericUpDownServer.Validating += new System.ComponentModel.CancelEventHandler(this.numericUpDown_Validating);
            this.numericUpDownServer.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ServerScanerOptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelWork);
            this.Controls.Add(this.panelControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerScanerOptionsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ServerScanerOptionsForm_Load);
            this.panelControl.ResumeLayout(false);
            this.panelWork.ResumeLayout(false);
            this.panelWork.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServer)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelWork;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.NumericUpDown numericUpDownScaner;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownServer;
        private System.Windows.Forms.Label label1;
    }
}
