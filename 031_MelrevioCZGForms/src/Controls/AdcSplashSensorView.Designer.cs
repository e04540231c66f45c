using System.Drawing;
using System.Windows.Forms;
using Melrevio.CZGLib;

namespace Melrevio.CZGForms.Controls
{
    partial class AdcSplashSensorView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdcSplashSensorView));
            this.pnHeader = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnOnOff = new System.Windows.Forms.Panel();
            this.cbEnabledSensor = new System.Windows.Forms.CheckBox();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgvChannels = new System.Windows.Forms.DataGridView();
            this.clmnNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.pnHeader.SuspendLayout();
            this.pnOnOff.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).BeginInit();
            this.SuspendLayout();
            // 
            // pnHeader
            // 
            this.pnHeader.Controls.Add(this.label1);
            resources.ApplyResources(this.pnHeader, "pnHeader");
            this.pnHeader.Name = "pnHeader";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pnOnOff
            // 
            this.pnOnOff.Controls.Add(this.cbEnabledSensor);
            resources.ApplyResources(this.pnOnOff, "pnOnOff");
            this.pnOnOff.Name = "pnOnOff";
            // 
            // cbEnabledSensor
            // 
            resources.ApplyResources(this.cbEnabledSensor, "cbEnabledSensor");
            this.cbEnabledSensor.Name = "cbEnabledSensor";
            this.cbEnabledSensor.UseVisualStyleBackColor = true;
            this.cbEnabledSensor.CheckedChanged += new System.EventHandler(this.cbEnabledSensor_CheckedChanged);
            // 
            // dgvChannels
            // 
            this.dgvChannels.AllowUserToAddRows = false;
            this.dgvChannels.AllowUserToDeleteRows = false;
            this.dgvChannels.AllowUserToResizeColumns = false;
            this.dgvChannels.AllowUserToResizeRows = false;
            this.dgvChannels.AutoGenerateColumns = false;
            this.dgvChannels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvChannels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNum,
            this.clmnEnabled});
            this.dgvChannels.DataSource = this.bindingSource;
            resources.ApplyResources(this.dgvChannels, "dgvChannels");
            this.dgvChannels.Name = "dgvChannels";
            this.dgvChannels.RowHeadersVisible = false;
            // 
            // clmnNum
            // 
            resources.ApplyResources(this.clmnNum, "clmnNum");
            this.clmnNum.Name = "clmnNum";
            this.clmnNum.ReadOnly = true;
            this.clmnNum.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmnEnabled
            // 
            resources.ApplyResources(this.clmnEnabled, "clmnEnabled");
            this.clmnEnabled.Name = "clmnEnabled";
            this.clmnEnabled.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // AdcSplashSensorView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvChannels);
            this.Controls.Add(this.pnOnOff);
            this.Controls.Add(this.pnHeader);
            this.Name = "AdcSplashSensorView";
            this.pnHeader.ResumeLayout(false);
            this.pnHeader.PerformLayout();
            this.pnOnOff.ResumeLayout(false);
            this.pnOnOff.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnOnOff;
        private CheckBox cbEnabledSensor;
        private BindingSource bindingSource;
        private DataGridView dgvChannels;
        private DataGridViewTextBoxColumn clmnNum;
        private DataGridViewCheckBoxColumn clmnEnabled;

    }
}
