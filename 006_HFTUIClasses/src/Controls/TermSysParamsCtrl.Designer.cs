namespace HFTUIClasses.Controls
{
    partial class TermSysParamsCtrl : System.Windows.Forms.UserControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TermSysParamsCtrl));
            this.gbOscillParams = new Telerik.WinControls.UI.RadGroupBox();
            this.ddlTotalOscillTime = new Telerik.WinControls.UI.RadDropDownList();
            this.ddlPreOscillTime = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.gbDateTime = new Telerik.WinControls.UI.RadGroupBox();
            this.btnSetDateTimeManualy = new Telerik.WinControls.UI.RadButton();
            this.dtPicker = new System.Windows.Forms.DateTimePicker();
            this.btnSyncDateTime = new Telerik.WinControls.UI.RadButton();
            this.gbPasswords = new Telerik.WinControls.UI.RadGroupBox();
            this.btnUserPass = new Telerik.WinControls.UI.RadButton();
            this.btnServicePass = new Telerik.WinControls.UI.RadButton();
            this.btnAdminPass = new Telerik.WinControls.UI.RadButton();
            this.lblUserPass = new Telerik.WinControls.UI.RadLabel();
            this.lblServicePass = new Telerik.WinControls.UI.RadLabel();
            this.lblAdminPass = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gbOscillParams)).BeginInit();
            this.gbOscillParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTotalOscillTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlPreOscillTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDateTime)).BeginInit();
            this.gbDateTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSetDateTimeManualy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSyncDateTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPasswords)).BeginInit();
            this.gbPasswords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnUserPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnServicePass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAdminPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUserPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblServicePass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAdminPass)).BeginInit();
            this.SuspendLayout();
            // 
            // gbOscillParams
            // 
            resources.ApplyResources(this.gbOscillParams, "gbOscillParams");
            this.gbOscillParams.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbOscillParams.Controls.Add(this.ddlTotalOscillTime);
            this.gbOscillParams.Controls.Add(this.ddlPreOscillTime);
            this.gbOscillParams.Controls.Add(this.radLabel2);
            this.gbOscillParams.Controls.Add(this.radLabel1);
            this.gbOscillParams.Name = "gbOscillParams";
            // 
            // 
            // 
            this.gbOscillParams.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 690, 76);
            // 
            // ddlTotalOscillTime
            // 
            resources.ApplyResources(this.ddlTotalOscillTime, "ddlTotalOscillTime");
            this.ddlTotalOscillTime.DefaultItemsCountInDropDown = 15;
            this.ddlTotalOscillTime.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.ddlTotalOscillTime.Name = "ddlTotalOscillTime";
            // 
            // 
            // 
            this.ddlTotalOscillTime.RootElement.ControlBounds = new System.Drawing.Rectangle(168, 21, 125, 20);
            this.ddlTotalOscillTime.SelectedValueChanged += new System.EventHandler(this.ddlTotalOscillTime_SelectedValueChanged);
            // 
            // ddlPreOscillTime
            // 
            resources.ApplyResources(this.ddlPreOscillTime, "ddlPreOscillTime");
            this.ddlPreOscillTime.DefaultItemsCountInDropDown = 10;
            this.ddlPreOscillTime.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.ddlPreOscillTime.Name = "ddlPreOscillTime";
            // 
            // 
            // 
            this.ddlPreOscillTime.RootElement.ControlBounds = new System.Drawing.Rectangle(168, 45, 125, 20);
            this.ddlPreOscillTime.SelectedValueChanged += new System.EventHandler(this.DdlPreOscillTimeSelectedValueChanged);
            // 
            // radLabel2
            // 
            resources.ApplyResources(this.radLabel2, "radLabel2");
            this.radLabel2.Name = "radLabel2";
            // 
            // 
            // 
            this.radLabel2.RootElement.ControlBounds = new System.Drawing.Rectangle(50, 45, 103, 18);
            // 
            // radLabel1
            // 
            resources.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.Name = "radLabel1";
            // 
            // 
            // 
            this.radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(25, 21, 129, 18);
            // 
            // gbDateTime
            // 
            resources.ApplyResources(this.gbDateTime, "gbDateTime");
            this.gbDateTime.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbDateTime.Controls.Add(this.btnSetDateTimeManualy);
            this.gbDateTime.Controls.Add(this.dtPicker);
            this.gbDateTime.Controls.Add(this.btnSyncDateTime);
            this.gbDateTime.Name = "gbDateTime";
            // 
            // 
            // 
            this.gbDateTime.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 76, 690, 61);
            // 
            // btnSetDateTimeManualy
            // 
            resources.ApplyResources(this.btnSetDateTimeManualy, "btnSetDateTimeManualy");
            this.btnSetDateTimeManualy.Name = "btnSetDateTimeManualy";
            // 
            // 
            // 
            this.btnSetDateTimeManualy.RootElement.ControlBounds = new System.Drawing.Rectangle(160, 23, 110, 25);
            this.btnSetDateTimeManualy.Click += new System.EventHandler(this.btnSetDateTimeManualy_Click);
            // 
            // dtPicker
            // 
            resources.ApplyResources(this.dtPicker, "dtPicker");
            this.dtPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPicker.Name = "dtPicker";
            // 
            // btnSyncDateTime
            // 
            resources.ApplyResources(this.btnSyncDateTime, "btnSyncDateTime");
            this.btnSyncDateTime.Name = "btnSyncDateTime";
            // 
            // 
            // 
            this.btnSyncDateTime.RootElement.ControlBounds = new System.Drawing.Rectangle(276, 23, 147, 25);
            this.btnSyncDateTime.Click += new System.EventHandler(this.btnSyncDateTime_Click);
            // 
            // gbPasswords
            // 
            resources.ApplyResources(this.gbPasswords, "gbPasswords");
            this.gbPasswords.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbPasswords.Controls.Add(this.btnUserPass);
            this.gbPasswords.Controls.Add(this.btnServicePass);
            this.gbPasswords.Controls.Add(this.btnAdminPass);
            this.gbPasswords.Controls.Add(this.lblUserPass);
            this.gbPasswords.Controls.Add(this.lblServicePass);
            this.gbPasswords.Controls.Add(this.lblAdminPass);
            this.gbPasswords.Name = "gbPasswords";
            // 
            // 
            // 
            this.gbPasswords.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 137, 690, 104);
            // 
            // btnUserPass
            // 
            resources.ApplyResources(this.btnUserPass, "btnUserPass");
            this.btnUserPass.Name = "btnUserPass";
            // 
            // 
            // 
            this.btnUserPass.RootElement.ControlBounds = new System.Drawing.Rectangle(157, 70, 27, 24);
            this.btnUserPass.Click += new System.EventHandler(this.btnUserPass_Click);
            // 
            // btnServicePass
            // 
            resources.ApplyResources(this.btnServicePass, "btnServicePass");
            this.btnServicePass.Name = "btnServicePass";
            // 
            // 
            // 
            this.btnServicePass.RootElement.ControlBounds = new System.Drawing.Rectangle(157, 44, 27, 24);
            this.btnServicePass.Click += new System.EventHandler(this.btnServicePass_Click);
            // 
            // btnAdminPass
            // 
            resources.ApplyResources(this.btnAdminPass, "btnAdminPass");
            this.btnAdminPass.Name = "btnAdminPass";
            // 
            // 
            // 
            this.btnAdminPass.RootElement.ControlBounds = new System.Drawing.Rectangle(157, 18, 27, 24);
            this.btnAdminPass.Click += new System.EventHandler(this.btnAdminPass_Click);
            // 
            // lblUserPass
            // 
            resources.ApplyResources(this.lblUserPass, "lblUserPass");
            this.lblUserPass.Name = "lblUserPass";
            // 
            // 
            // 
            this.lblUserPass.RootElement.ControlBounds = new System.Drawing.Rectangle(7, 73, 79, 18);
            // 
            // lblServicePass
            // 
            resources.ApplyResources(this.lblServicePass, "lblServicePass");
            this.lblServicePass.Name = "lblServicePass";
            // 
            // 
            // 
            this.lblServicePass.RootElement.ControlBounds = new System.Drawing.Rectangle(7, 47, 98, 18);
            // 
            // lblAdminPass
            // 
            resources.ApplyResources(this.lblAdminPass, "lblAdminPass");
            this.lblAdminPass.Name = "lblAdminPass";
            // 
            // 
            // 
            this.lblAdminPass.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 21, 125, 18);
            // 
            // TermSysParamsCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbPasswords);
            this.Controls.Add(this.gbDateTime);
            this.Controls.Add(this.gbOscillParams);
            this.Name = "TermSysParamsCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.gbOscillParams)).EndInit();
            this.gbOscillParams.ResumeLayout(false);
            this.gbOscillParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTotalOscillTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlPreOscillTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDateTime)).EndInit();
            this.gbDateTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnSetDateTimeManualy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSyncDateTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPasswords)).EndInit();
            this.gbPasswords.ResumeLayout(false);
            this.gbPasswords.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnUserPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnServicePass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAdminPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUserPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblServicePass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAdminPass)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadGroupBox gbOscillParams;
        private Telerik.WinControls.UI.RadGroupBox gbDateTime;
        private Telerik.WinControls.UI.RadGroupBox gbPasswords;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadButton btnSyncDateTime;
        private Telerik.WinControls.UI.RadLabel lblUserPass;
        private Telerik.WinControls.UI.RadLabel lblServicePass;
        private Telerik.WinControls.UI.RadLabel lblAdminPass;
        private Telerik.WinControls.UI.RadDropDownList ddlTotalOscillTime;
        private Telerik.WinControls.UI.RadDropDownList ddlPreOscillTime;
        private Telerik.WinControls.UI.RadButton btnAdminPass;
        private Telerik.WinControls.UI.RadButton btnUserPass;
        private Telerik.WinControls.UI.RadButton btnServicePass;
        private System.Windows.Forms.DateTimePicker dtPicker;
        private Telerik.WinControls.UI.RadButton btnSetDateTimeManualy;

    }
}
