namespace Melrevio.Gate.Forms
{
    partial class AutoAddingTerminalForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoAddingTerminalForm));
            this.gBox = new System.Windows.Forms.GroupBox();
            this.labelInterface = new System.Windows.Forms.Label();
            this.comboBoxSelectInterface = new System.Windows.Forms.ComboBox();
            this.cbSelectAll = new System.Windows.Forms.CheckBox();
            this.gbButtons = new System.Windows.Forms.GroupBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.lvTerminals = new System.Windows.Forms.ListView();
            this.clNum = new System.Windows.Forms.ColumnHeader();
            this.clName = new System.Windows.Forms.ColumnHeader();
            this.clIpAddress = new System.Windows.Forms.ColumnHeader();
            this.clAddress = new System.Windows.Forms.ColumnHeader();
            this.gBox.SuspendLayout();
            this.gbButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gBox
            // 
            resources.ApplyResources(this.gBox, "gBox");
            this.gBox.Controls.Add(this.labelInterface);
            this.gBox.Controls.Add(this.comboBoxSelectInterface);
            this.gBox.Controls.Add(this.cbSelectAll);
            this.gBox.Controls.Add(this.gbButtons);
            this.gBox.Controls.Add(this.lvTerminals);
            this.gBox.Name = "gBox";
            this.gBox.TabStop = false;
            // 
            // labelInterface
            // 
            resources.ApplyResources(this.labelInterface, "labelInterface");
            this.labelInterface.Name = "labelInterface";
            // 
            // comboBoxSelectInterface
            // 
            resources.ApplyResources(this.comboBoxSelectInterface, "comboBoxSelectInterface");
            this.comboBoxSelectInterface.DisplayMember = "Description";
            this.comboBoxSelectInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectInterface.FormattingEnabled = true;
            this.comboBoxSelectInterface.Name = "comboBoxSelectInterface";
            this.comboBoxSelectInterface.DropDown += new System.EventHandler(this.comboBoxSelectInterface_DropDown);
            this.comboBoxSelectInterface.DropDownClosed += new System.EventHandler(this.comboBoxSelectInterface_DropDownClosed);
            // 
            // cbSelectAll
            // 
            resources.ApplyResources(this.cbSelectAll, "cbSelectAll");
            this.cbSelectAll.Name = "cbSelectAll";
            this.cbSelectAll.UseVisualStyleBackColor = true;
            this.cbSelectAll.CheckedChanged += new System.EventHandler(this.cbSelectAll_CheckedChanged);
            // 
            // gbButtons
            // 
            resources.ApplyResources(this.gbButtons, "gbButtons");
            this.gbButtons.Controls.Add(this.btnOk);
            this.gbButtons.Controls.Add(this.btnCancel);
            this.gbButtons.Controls.Add(this.btnScan);
            this.gbButtons.Name = "gbButtons";
            this.gbButtons.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnScan
            // 
            resources.ApplyResources(this.btnScan, "btnScan");
            this.btnScan.Name = "btnScan";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // lvTerminals
            // 
            resources.ApplyResources(this.lvTerminals, "lvTerminals");
            this.lvTerminals.CheckBoxes = true;
            this.lvTerminals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clNum,
            this.clName,
            this.clIpAddress,
            this.clAddress});
            this.lvTerminals.FullRowSelect = true;
            this.lvTerminals.GridLines = true;
            this.lvTerminals.Name = "lvTerminals";
            this.lvTerminals.UseCompatibleStateImageBehavior = false;
            this.lvTerminals.View = System.Windows.Forms.View.Details;
            this.lvTerminals.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvTerminals_ItemChecked);
            // 
            // clNum
            // 
            resources.ApplyResources(this.clNum, "clNum");
            // 
            // clName
            // 
            resources.ApplyResources(this.clName, "clName");
            // 
            // clIpAddress
            // 
            resources.ApplyResources(this.clIpAddress, "clIpAddress");
            // 
            // clAddress
            // 
            resources.ApplyResources(this.clAddress, "clAddress");
            // 
            // AutoAddingTerminalForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gBox);
            this.Name = "AutoAddingTerminalForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoAddingTerminalForm_FormClosing);
            this.Shown += new System.EventHandler(this.AutoAddingTerminalForm_Shown);
            this.gBox.ResumeLayout(false);
            this.gBox.PerformLayout();
            this.gbButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gBox;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.ListView lvTerminals;
        private System.Windows.Forms.ColumnHeader clName;
        private System.Windows.Forms.ColumnHeader clIpAddress;
        private System.Windows.Forms.ColumnHeader clAddress;
        private System.Windows.Forms.GroupBox gbButtons;
        private System.Windows.Forms.ColumnHeader clNum;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cbSelectAll;
        private System.Windows.Forms.ComboBox comboBoxSelectInterface;
        private System.Windows.Forms.Label labelInterface;
    }
}
