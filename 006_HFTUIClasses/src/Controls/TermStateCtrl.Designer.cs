namespace HFTUIClasses.Controls
{
    partial class TermStateCtrl
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TermStateCtrl));
            this.gbWorkMode = new Telerik.WinControls.UI.RadGroupBox();
            this.tbBlockErrors = new Telerik.WinControls.UI.RadTextBox();
            this.tbWarnings = new Telerik.WinControls.UI.RadTextBox();
            this.tbSystemError = new Telerik.WinControls.UI.RadTextBox();
            this.tbState = new Telerik.WinControls.UI.RadTextBox();
            this.tbWorkMode = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.lblSatte = new Telerik.WinControls.UI.RadLabel();
            this.lblWorkMode = new Telerik.WinControls.UI.RadLabel();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.tbTimeBeforeCicle = new Telerik.WinControls.UI.RadTextBox();
            this.tbACMode = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.lblSystemDeffect = new Telerik.WinControls.UI.RadLabel();
            this.radGroupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            this.tbPk1Level = new Telerik.WinControls.UI.RadTextBox();
            this.tbPzLevel = new Telerik.WinControls.UI.RadTextBox();
            this.tbCurrentLine = new Telerik.WinControls.UI.RadTextBox();
            this.tbLineVoltage = new Telerik.WinControls.UI.RadTextBox();
            this.tbPk2Level = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gbWorkMode)).BeginInit();
            this.gbWorkMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbBlockErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSystemError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbWorkMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSatte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblWorkMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbTimeBeforeCicle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbACMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSystemDeffect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).BeginInit();
            this.radGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbPk1Level)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPzLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbCurrentLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLineVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPk2Level)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            this.SuspendLayout();
            // 
            // gbWorkMode
            // 
            resources.ApplyResources(this.gbWorkMode, "gbWorkMode");
            this.gbWorkMode.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbWorkMode.Controls.Add(this.tbBlockErrors);
            this.gbWorkMode.Controls.Add(this.tbWarnings);
            this.gbWorkMode.Controls.Add(this.tbSystemError);
            this.gbWorkMode.Controls.Add(this.tbState);
            this.gbWorkMode.Controls.Add(this.tbWorkMode);
            this.gbWorkMode.Controls.Add(this.radLabel3);
            this.gbWorkMode.Controls.Add(this.radLabel2);
            this.gbWorkMode.Controls.Add(this.radLabel1);
            this.gbWorkMode.Controls.Add(this.lblSatte);
            this.gbWorkMode.Controls.Add(this.lblWorkMode);
            this.gbWorkMode.Name = "gbWorkMode";
            this.gbWorkMode.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 800, 160);
            // 
            // tbBlockErrors
            // 
            resources.ApplyResources(this.tbBlockErrors, "tbBlockErrors");
            this.tbBlockErrors.Multiline = true;
            this.tbBlockErrors.Name = "tbBlockErrors";
            this.tbBlockErrors.RootElement.ControlBounds = new System.Drawing.Rectangle(543, 79, 227, 73);
            ((Telerik.WinControls.RadElement)(this.tbBlockErrors.RootElement)).Enabled = false;
            // 
            // tbWarnings
            // 
            resources.ApplyResources(this.tbWarnings, "tbWarnings");
            this.tbWarnings.Multiline = true;
            this.tbWarnings.Name = "tbWarnings";
            this.tbWarnings.RootElement.ControlBounds = new System.Drawing.Rectangle(543, 31, 227, 44);
            ((Telerik.WinControls.RadElement)(this.tbWarnings.RootElement)).Enabled = false;
            // 
            // tbSystemError
            // 
            resources.ApplyResources(this.tbSystemError, "tbSystemError");
            this.tbSystemError.Multiline = true;
            this.tbSystemError.Name = "tbSystemError";
            this.tbSystemError.RootElement.ControlBounds = new System.Drawing.Rectangle(192, 79, 181, 73);
            ((Telerik.WinControls.RadElement)(this.tbSystemError.RootElement)).Enabled = false;
            // 
            // tbState
            // 
            resources.ApplyResources(this.tbState, "tbState");
            this.tbState.Name = "tbState";
            this.tbState.RootElement.ControlBounds = new System.Drawing.Rectangle(192, 55, 181, 20);
            ((Telerik.WinControls.RadElement)(this.tbState.RootElement)).Enabled = false;
            // 
            // tbWorkMode
            // 
            resources.ApplyResources(this.tbWorkMode, "tbWorkMode");
            this.tbWorkMode.Name = "tbWorkMode";
            this.tbWorkMode.RootElement.ControlBounds = new System.Drawing.Rectangle(192, 31, 181, 20);
            ((Telerik.WinControls.RadElement)(this.tbWorkMode.RootElement)).Enabled = false;
            // 
            // radLabel3
            // 
            resources.ApplyResources(this.radLabel3, "radLabel3");
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.RootElement.ControlBounds = new System.Drawing.Rectangle(460, 80, 65, 18);
            // 
            // radLabel2
            // 
            resources.ApplyResources(this.radLabel2, "radLabel2");
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.RootElement.ControlBounds = new System.Drawing.Rectangle(470, 32, 53, 18);
            // 
            // radLabel1
            // 
            resources.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(60, 80, 109, 18);
            // 
            // lblSatte
            // 
            resources.ApplyResources(this.lblSatte, "lblSatte");
            this.lblSatte.Name = "lblSatte";
            this.lblSatte.RootElement.ControlBounds = new System.Drawing.Rectangle(136, 56, 32, 18);
            // 
            // lblWorkMode
            // 
            resources.ApplyResources(this.lblWorkMode, "lblWorkMode");
            this.lblWorkMode.Name = "lblWorkMode";
            this.lblWorkMode.RootElement.ControlBounds = new System.Drawing.Rectangle(103, 32, 65, 18);
            // 
            // radGroupBox1
            // 
            resources.ApplyResources(this.radGroupBox1, "radGroupBox1");
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.tbTimeBeforeCicle);
            this.radGroupBox1.Controls.Add(this.tbACMode);
            this.radGroupBox1.Controls.Add(this.radLabel4);
            this.radGroupBox1.Controls.Add(this.lblSystemDeffect);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 160, 800, 77);
            // 
            // tbTimeBeforeCicle
            // 
            resources.ApplyResources(this.tbTimeBeforeCicle, "tbTimeBeforeCicle");
            this.tbTimeBeforeCicle.Name = "tbTimeBeforeCicle";
            this.tbTimeBeforeCicle.RootElement.ControlBounds = new System.Drawing.Rectangle(192, 48, 153, 20);
            // 
            // tbACMode
            // 
            resources.ApplyResources(this.tbACMode, "tbACMode");
            this.tbACMode.Name = "tbACMode";
            this.tbACMode.RootElement.ControlBounds = new System.Drawing.Rectangle(192, 22, 153, 20);
            // 
            // radLabel4
            // 
            resources.ApplyResources(this.radLabel4, "radLabel4");
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.RootElement.ControlBounds = new System.Drawing.Rectangle(49, 49, 136, 18);
            // 
            // lblSystemDeffect
            // 
            resources.ApplyResources(this.lblSystemDeffect, "lblSystemDeffect");
            this.lblSystemDeffect.Name = "lblSystemDeffect";
            this.lblSystemDeffect.RootElement.ControlBounds = new System.Drawing.Rectangle(120, 23, 53, 18);
            // 
            // radGroupBox2
            // 
            resources.ApplyResources(this.radGroupBox2, "radGroupBox2");
            this.radGroupBox2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox2.Controls.Add(this.tbPk1Level);
            this.radGroupBox2.Controls.Add(this.tbPzLevel);
            this.radGroupBox2.Controls.Add(this.tbCurrentLine);
            this.radGroupBox2.Controls.Add(this.tbLineVoltage);
            this.radGroupBox2.Controls.Add(this.tbPk2Level);
            this.radGroupBox2.Controls.Add(this.radLabel9);
            this.radGroupBox2.Controls.Add(this.radLabel7);
            this.radGroupBox2.Controls.Add(this.radLabel8);
            this.radGroupBox2.Controls.Add(this.radLabel6);
            this.radGroupBox2.Controls.Add(this.radLabel5);
            this.radGroupBox2.Name = "radGroupBox2";
            this.radGroupBox2.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 237, 800, 151);
            // 
            // tbPk1Level
            // 
            resources.ApplyResources(this.tbPk1Level, "tbPk1Level");
            this.tbPk1Level.Name = "tbPk1Level";
            this.tbPk1Level.RootElement.ControlBounds = new System.Drawing.Rectangle(295, 92, 153, 20);
            ((Telerik.WinControls.RadElement)(this.tbPk1Level.RootElement)).Enabled = false;
            // 
            // tbPzLevel
            // 
            resources.ApplyResources(this.tbPzLevel, "tbPzLevel");
            this.tbPzLevel.Name = "tbPzLevel";
            this.tbPzLevel.RootElement.ControlBounds = new System.Drawing.Rectangle(295, 68, 153, 20);
            ((Telerik.WinControls.RadElement)(this.tbPzLevel.RootElement)).Enabled = false;
            // 
            // tbCurrentLine
            // 
            resources.ApplyResources(this.tbCurrentLine, "tbCurrentLine");
            this.tbCurrentLine.Name = "tbCurrentLine";
            this.tbCurrentLine.RootElement.ControlBounds = new System.Drawing.Rectangle(295, 44, 153, 20);
            ((Telerik.WinControls.RadElement)(this.tbCurrentLine.RootElement)).Enabled = false;
            // 
            // tbLineVoltage
            // 
            resources.ApplyResources(this.tbLineVoltage, "tbLineVoltage");
            this.tbLineVoltage.Name = "tbLineVoltage";
            this.tbLineVoltage.RootElement.ControlBounds = new System.Drawing.Rectangle(295, 20, 153, 20);
            ((Telerik.WinControls.RadElement)(this.tbLineVoltage.RootElement)).Enabled = false;
            // 
            // tbPk2Level
            // 
            resources.ApplyResources(this.tbPk2Level, "tbPk2Level");
            this.tbPk2Level.Name = "tbPk2Level";
            this.tbPk2Level.RootElement.ControlBounds = new System.Drawing.Rectangle(295, 116, 153, 20);
            ((Telerik.WinControls.RadElement)(this.tbPk2Level.RootElement)).Enabled = false;
            // 
            // radLabel9
            // 
            resources.ApplyResources(this.radLabel9, "radLabel9");
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.RootElement.ControlBounds = new System.Drawing.Rectangle(45, 93, 223, 18);
            // 
            // radLabel7
            // 
            resources.ApplyResources(this.radLabel7, "radLabel7");
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.RootElement.ControlBounds = new System.Drawing.Rectangle(162, 45, 104, 18);
            // 
            // radLabel8
            // 
            resources.ApplyResources(this.radLabel8, "radLabel8");
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.RootElement.ControlBounds = new System.Drawing.Rectangle(67, 69, 203, 18);
            // 
            // radLabel6
            // 
            resources.ApplyResources(this.radLabel6, "radLabel6");
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.RootElement.ControlBounds = new System.Drawing.Rectangle(169, 21, 100, 18);
            // 
            // radLabel5
            // 
            resources.ApplyResources(this.radLabel5, "radLabel5");
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.RootElement.ControlBounds = new System.Drawing.Rectangle(45, 117, 223, 18);
            // 
            // TermStateCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radGroupBox2);
            this.Controls.Add(this.radGroupBox1);
            this.Controls.Add(this.gbWorkMode);
            this.Name = "TermStateCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.gbWorkMode)).EndInit();
            this.gbWorkMode.ResumeLayout(false);
            this.gbWorkMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbBlockErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSystemError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbWorkMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSatte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblWorkMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbTimeBeforeCicle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbACMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSystemDeffect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).EndInit();
            this.radGroupBox2.ResumeLayout(false);
            this.radGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbPk1Level)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPzLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbCurrentLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLineVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPk2Level)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            this.ResumeLayout(false);
        }

        private Telerik.WinControls.UI.RadGroupBox gbWorkMode;
        private Telerik.WinControls.UI.RadLabel lblSatte;
        private Telerik.WinControls.UI.RadLabel lblWorkMode;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel lblSystemDeffect;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox2;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadTextBox tbBlockErrors;
        private Telerik.WinControls.UI.RadTextBox tbWarnings;
        private Telerik.WinControls.UI.RadTextBox tbSystemError;
        private Telerik.WinControls.UI.RadTextBox tbState;
        private Telerik.WinControls.UI.RadTextBox tbWorkMode;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadTextBox tbTimeBeforeCicle;
        private Telerik.WinControls.UI.RadTextBox tbACMode;
        private Telerik.WinControls.UI.RadTextBox tbPk1Level;
        private Telerik.WinControls.UI.RadTextBox tbPzLevel;
        private Telerik.WinControls.UI.RadTextBox tbCurrentLine;
        private Telerik.WinControls.UI.RadTextBox tbLineVoltage;
        private Telerik.WinControls.UI.RadTextBox tbPk2Level;
    }
}
