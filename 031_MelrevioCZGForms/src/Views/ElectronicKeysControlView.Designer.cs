namespace Melrevio.CZGForms.Views
{
    partial class ElectronicKeysControlView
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElectronicKeysControlView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgViewEkeys = new System.Windows.Forms.DataGridView();
            this.clmnEKMNum = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnState = new Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn();
            this.clmnDescActive = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDescPassive = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnNumb = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.clmnKeyName = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.clmnPosEck = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnNamePosKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnStateFirstTurn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmnChangeState = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmnEckChangeState = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actionStateEku = new Crad.Windows.Forms.Actions.Action();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewEkeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dgViewEkeys);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // dgViewEkeys
            // 
            this.dgViewEkeys.AllowUserToAddRows = false;
            this.dgViewEkeys.AllowUserToDeleteRows = false;
            this.dgViewEkeys.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgViewEkeys.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgViewEkeys.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewEkeys.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnEKMNum,
            this.clmnName,
            this.clmnState,
            this.clmnDescActive,
            this.clmnDescPassive,
            this.clmnNumb,
            this.clmnKeyName,
            this.clmnPosEck,
            this.clmnNamePosKey,
            this.clmnStateFirstTurn,
            this.clmnChangeState,
            this.clmnEckChangeState});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgViewEkeys.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dgViewEkeys, "dgViewEkeys");
            this.dgViewEkeys.MultiSelect = false;
            this.dgViewEkeys.Name = "dgViewEkeys";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgViewEkeys.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgViewEkeys.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewEkeys_CellClick);
            this.dgViewEkeys.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewEkeys_CellContentClick);
            this.dgViewEkeys.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewEkeys_CellEndEdit);
            this.dgViewEkeys.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgViewEkeys_CellFormatting);
            this.dgViewEkeys.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgViewEkeys_CellPainting);
            this.dgViewEkeys.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgViewEkeys_CellValidating);
            this.dgViewEkeys.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgViewEkeys_RowPostPaint);
            this.dgViewEkeys.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgViewEkeys_KeyDown);
            // 
            // clmnEKMNum
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnEKMNum.DefaultCellStyle = dataGridViewCellStyle4;
            this.clmnEKMNum.Frozen = true;
            resources.ApplyResources(this.clmnEKMNum, "clmnEKMNum");
            this.clmnEKMNum.Name = "clmnEKMNum";
            this.clmnEKMNum.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnEKMNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // clmnName
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnName.DefaultCellStyle = dataGridViewCellStyle5;
            this.clmnName.Frozen = true;
            resources.ApplyResources(this.clmnName, "clmnName");
            this.clmnName.Name = "clmnName";
            // 
            // clmnState
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnState.DefaultCellStyle = dataGridViewCellStyle6;
            this.clmnState.Frozen = true;
            resources.ApplyResources(this.clmnState, "clmnState");
            this.clmnState.Name = "clmnState";
            this.clmnState.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnState.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // clmnDescActive
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnDescActive.DefaultCellStyle = dataGridViewCellStyle7;
            this.clmnDescActive.Frozen = true;
            resources.ApplyResources(this.clmnDescActive, "clmnDescActive");
            this.clmnDescActive.Name = "clmnDescActive";
            // 
            // clmnDescPassive
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnDescPassive.DefaultCellStyle = dataGridViewCellStyle8;
            this.clmnDescPassive.Frozen = true;
            resources.ApplyResources(this.clmnDescPassive, "clmnDescPassive");
            this.clmnDescPassive.Name = "clmnDescPassive";
            // 
            // clmnNumb
            // 
            this.clmnNumb.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            this.clmnNumb.DefaultCellStyle = dataGridViewCellStyle9;
            this.clmnNumb.FillWeight = 50F;
            this.clmnNumb.Frozen = true;
            resources.ApplyResources(this.clmnNumb, "clmnNumb");
            this.clmnNumb.Name = "clmnNumb";
            this.clmnNumb.ReadOnly = true;
            this.clmnNumb.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmnKeyName
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnKeyName.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.clmnKeyName, "clmnKeyName");
            this.clmnKeyName.MaxInputLength = 60;
            this.clmnKeyName.Name = "clmnKeyName";
            this.clmnKeyName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnPosEck
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            this.clmnPosEck.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(this.clmnPosEck, "clmnPosEck");
            this.clmnPosEck.Name = "clmnPosEck";
            this.clmnPosEck.ReadOnly = true;
            this.clmnPosEck.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnNamePosKey
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnNamePosKey.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.clmnNamePosKey, "clmnNamePosKey");
            this.clmnNamePosKey.MaxInputLength = 30;
            this.clmnNamePosKey.Name = "clmnNamePosKey";
            this.clmnNamePosKey.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnStateFirstTurn
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.NullValue = false;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnStateFirstTurn.DefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(this.clmnStateFirstTurn, "clmnStateFirstTurn");
            this.clmnStateFirstTurn.Name = "clmnStateFirstTurn";
            this.clmnStateFirstTurn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnChangeState
            // 
            resources.ApplyResources(this.clmnChangeState, "clmnChangeState");
            this.clmnChangeState.Name = "clmnChangeState";
            this.clmnChangeState.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // clmnEckChangeState
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnEckChangeState.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(this.clmnEckChangeState, "clmnEckChangeState");
            this.clmnEckChangeState.Name = "clmnEckChangeState";
            this.clmnEckChangeState.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actionStateEku);
            this.actionList1.ContainerControl = this;
            // 
            // actionStateEku
            // 
            this.actionStateEku.Update += new System.EventHandler(this.actionStateEku_Update);
            // 
            // ElectronicKeysControlView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ElectronicKeysControlView";
            this.Leave += new System.EventHandler(this.ElectronicKeysControlView_Leave);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgViewEkeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgViewEkeys;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actionStateEku;
        private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx clmnEKMNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnName;
        private Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn clmnState;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnDescActive;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnDescPassive;
        private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx clmnNumb;
        private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx clmnKeyName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnPosEck;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnNamePosKey;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clmnStateFirstTurn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clmnChangeState;
        private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx clmnEckChangeState;
    }
}
