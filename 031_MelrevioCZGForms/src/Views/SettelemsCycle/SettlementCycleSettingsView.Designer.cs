namespace Melrevio.CZGForms.Views.SettelemsCycle
{
    partial class SettlementCycleSettingsView
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbSCSyncEnabled = new System.Windows.Forms.CheckBox();
            this.gbSync = new System.Windows.Forms.GroupBox();
            this.comboBoxInterface = new System.Windows.Forms.ComboBox();
            this.labelInterface = new System.Windows.Forms.Label();
            this.cbSyncRole = new System.Windows.Forms.ComboBox();
            this.lblSyncRole = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.tbSCSyncGoose = new System.Windows.Forms.TextBox();
            this.cbSCycleBlockSignal = new System.Windows.Forms.ComboBox();
            this.gbSync.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbSCSyncEnabled
            // 
            this.cbSCSyncEnabled.AutoSize = true;
            this.cbSCSyncEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbSCSyncEnabled.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbSCSyncEnabled.Location = new System.Drawing.Point(12, 12);
            this.cbSCSyncEnabled.Name = "cbSCSyncEnabled";
            this.cbSCSyncEnabled.Size = new System.Drawing.Size(163, 17);
            this.cbSCSyncEnabled.TabIndex = 3;
            this.cbSCSyncEnabled.Text = "Синхронизация разрешена";
            this.cbSCSyncEnabled.UseVisualStyleBackColor = true;
            // 
            // gbSync
            // 
            this.gbSync.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.gbSync.Controls.Add(this.comboBoxInterface);
            this.gbSync.Controls.Add(this.labelInterface);
            this.gbSync.Controls.Add(this.cbSyncRole);
            this.gbSync.Controls.Add(this.lblSyncRole);
            this.gbSync.Controls.Add(this.label37);
            this.gbSync.Controls.Add(this.label38);
            this.gbSync.Controls.Add(this.tbSCSyncGoose);
            this.gbSync.Controls.Add(this.cbSCycleBlockSignal);
            this.gbSync.Enabled = false;
            this.gbSync.Location = new System.Drawing.Point(12, 35);
            this.gbSync.Name = "gbSync";
            this.gbSync.Size = new System.Drawing.Size(776, 139);
            this.gbSync.TabIndex = 4;
            this.gbSync.TabStop = false;
            this.gbSync.Text = "Синхронизация расчетного цикла";
            // 
            // comboBoxInterface
            // 
            this.comboBoxInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInterface.FormattingEnabled = true;
            this.comboBoxInterface.Location = new System.Drawing.Point(143, 23);
            this.comboBoxInterface.Name = "comboBoxInterface";
            this.comboBoxInterface.Size = new System.Drawing.Size(121, 21);
            this.comboBoxInterface.TabIndex = 9;
            // 
            // labelInterface
            // 
            this.labelInterface.AutoSize = true;
            this.labelInterface.Location = new System.Drawing.Point(6, 26);
            this.labelInterface.Name = "labelInterface";
            this.labelInterface.Size = new System.Drawing.Size(64, 13);
            this.labelInterface.TabIndex = 8;
            this.labelInterface.Text = "Интерфейс";
            // 
            // cbSyncRole
            // 
            this.cbSyncRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSyncRole.FormattingEnabled = true;
            this.cbSyncRole.Location = new System.Drawing.Point(143, 50);
            this.cbSyncRole.Name = "cbSyncRole";
            this.cbSyncRole.Size = new System.Drawing.Size(121, 21);
            this.cbSyncRole.TabIndex = 7;
            // 
            // lblSyncRole
            // 
            this.lblSyncRole.AutoSize = true;
            this.lblSyncRole.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSyncRole.Location = new System.Drawing.Point(6, 53);
            this.lblSyncRole.Name = "lblSyncRole";
            this.lblSyncRole.Size = new System.Drawing.Size(121, 13);
            this.lblSyncRole.TabIndex = 6;
            this.lblSyncRole.Text = "Роль в синхронизации";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label37.Location = new System.Drawing.Point(6, 104);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(106, 13);
            this.label37.TabIndex = 5;
            this.label37.Text = "Сигнал блокировки";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label38.Location = new System.Drawing.Point(6, 80);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(45, 13);
            this.label38.TabIndex = 4;
            this.label38.Text = "GOOSE";
            // 
            // tbSCSyncGoose
            // 
            this.tbSCSyncGoose.BackColor = System.Drawing.SystemColors.Control;
            this.tbSCSyncGoose.Enabled = false;
            this.tbSCSyncGoose.Location = new System.Drawing.Point(143, 77);
            this.tbSCSyncGoose.Name = "tbSCSyncGoose";
            this.tbSCSyncGoose.Size = new System.Drawing.Size(121, 20);
            this.tbSCSyncGoose.TabIndex = 2;
            // 
            // cbSCycleBlockSignal
            // 
            this.cbSCycleBlockSignal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSCycleBlockSignal.FormattingEnabled = true;
            this.cbSCycleBlockSignal.Location = new System.Drawing.Point(143, 101);
            this.cbSCycleBlockSignal.Name = "cbSCycleBlockSignal";
            this.cbSCycleBlockSignal.Size = new System.Drawing.Size(271, 21);
            this.cbSCycleBlockSignal.TabIndex = 1;
            // 
            // SettlementCycleSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.gbSync);
            this.Controls.Add(this.cbSCSyncEnabled);
            this.Name = "SettlementCycleSettingsView";
            this.Text = "SettlementCycleSettingsView";
            this.gbSync.ResumeLayout(false);
            this.gbSync.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox cbSCSyncEnabled;
        private System.Windows.Forms.GroupBox gbSync;
        private System.Windows.Forms.ComboBox cbSyncRole;
        private System.Windows.Forms.Label lblSyncRole;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox tbSCSyncGoose;
        private System.Windows.Forms.ComboBox cbSCycleBlockSignal;
        private System.Windows.Forms.ComboBox comboBoxInterface;
        private System.Windows.Forms.Label labelInterface;
    }
}
