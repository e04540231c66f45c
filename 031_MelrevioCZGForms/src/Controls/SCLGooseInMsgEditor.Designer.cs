namespace Melrevio.CZGForms.Controls
{
    partial class SCLGooseInMsgEditor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCLGooseInMsgEditor));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewGooseInMsg = new System.Windows.Forms.DataGridView();
            this.typeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.param0Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.param1Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.param2Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.param3Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.param4Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.param5Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iedNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ldInstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prefixColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lnClassColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lnInstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.daNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serviceTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcLDInstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcPrefixColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcLNClassColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcLNInstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcCBNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.intAddrColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mmsNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAdd = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGooseInMsg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actList)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(455, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.actList.SetAction(this.toolStripButton1, this.actAdd);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            // 
            // toolStripButton2
            // 
            this.actList.SetAction(this.toolStripButton2, this.actRemove);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            // 
            // dataGridViewGooseInMsg
            // 
            this.dataGridViewGooseInMsg.AllowUserToAddRows = false;
            this.dataGridViewGooseInMsg.AllowUserToDeleteRows = false;
            this.dataGridViewGooseInMsg.AllowUserToResizeRows = false;
            this.dataGridViewGooseInMsg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewGooseInMsg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewGooseInMsg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.typeColumn,
            this.param0Column,
            this.param1Column,
            this.param2Column,
            this.param3Column,
            this.param4Column,
            this.param5Column,
            this.iedNameColumn,
            this.ldInstColumn,
            this.prefixColumn,
            this.lnClassColumn,
            this.lnInstColumn,
            this.doNameColumn,
            this.daNameColumn,
            this.descColumn,
            this.serviceTypeColumn,
            this.srcLDInstColumn,
            this.srcPrefixColumn,
            this.srcLNClassColumn,
            this.srcLNInstColumn,
            this.srcCBNameColumn,
            this.intAddrColumn,
            this.mmsNameColumn});
            this.dataGridViewGooseInMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewGooseInMsg.Location = new System.Drawing.Point(0, 25);
            this.dataGridViewGooseInMsg.Name = "dataGridViewGooseInMsg";
            this.dataGridViewGooseInMsg.Size = new System.Drawing.Size(455, 380);
            this.dataGridViewGooseInMsg.TabIndex = 1;
            this.dataGridViewGooseInMsg.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewGooseInMsg_DataError);
            // 
            // typeColumn
            // 
            this.typeColumn.HeaderText = "type ";
            this.typeColumn.Name = "typeColumn";
            this.typeColumn.Width = 36;
            // 
            // param0Column
            // 
            this.param0Column.HeaderText = "param0 ";
            this.param0Column.Name = "param0Column";
            this.param0Column.Width = 70;
            // 
            // param1Column
            // 
            this.param1Column.HeaderText = "param1";
            this.param1Column.Name = "param1Column";
            this.param1Column.Width = 67;
            // 
            // param2Column
            // 
            this.param2Column.HeaderText = "param2";
            this.param2Column.Name = "param2Column";
            this.param2Column.Width = 67;
            // 
            // param3Column
            // 
            this.param3Column.HeaderText = "param3";
            this.param3Column.Name = "param3Column";
            this.param3Column.Width = 67;
            // 
            // param4Column
            // 
            this.param4Column.HeaderText = "param4";
            this.param4Column.Name = "param4Column";
            this.param4Column.Width = 67;
            // 
            // param5Column
            // 
            this.param5Column.HeaderText = "param5";
            this.param5Column.Name = "param5Column";
            this.param5Column.Width = 67;
            // 
            // iedNameColumn
            // 
            this.iedNameColumn.HeaderText = "iedName ";
            this.iedNameColumn.Name = "iedNameColumn";
            this.iedNameColumn.Width = 77;
            // 
            // ldInstColumn
            // 
            this.ldInstColumn.HeaderText = "ldInst ";
            this.ldInstColumn.Name = "ldInstColumn";
            this.ldInstColumn.Width = 60;
            // 
            // prefixColumn
            // 
            this.prefixColumn.HeaderText = "prefix ";
            this.prefixColumn.Name = "prefixColumn";
            this.prefixColumn.Width = 60;
            // 
            // lnClassColumn
            // 
            this.lnClassColumn.HeaderText = "lnClass ";
            this.lnClassColumn.Name = "lnClassColumn";
            this.lnClassColumn.Width = 68;
            // 
            // lnInstColumn
            // 
            this.lnInstColumn.HeaderText = "lnInst ";
            this.lnInstColumn.Name = "lnInstColumn";
            this.lnInstColumn.Width = 60;
            // 
            // doNameColumn
            // 
            this.doNameColumn.HeaderText = "doName ";
            this.doNameColumn.Name = "doNameColumn";
            this.doNameColumn.Width = 75;
            // 
            // daNameColumn
            // 
            this.daNameColumn.HeaderText = "daName ";
            this.daNameColumn.Name = "daNameColumn";
            this.daNameColumn.Width = 75;
            // 
            // descColumn
            // 
            this.descColumn.HeaderText = "desc ";
            this.descColumn.Name = "descColumn";
            this.descColumn.Width = 58;
            // 
            // serviceTypeColumn
            // 
            this.serviceTypeColumn.HeaderText = "serviceType ";
            this.serviceTypeColumn.Name = "serviceTypeColumn";
            this.serviceTypeColumn.Width = 93;
            // 
            // srcLDInstColumn
            // 
            this.srcLDInstColumn.HeaderText = "srcLDInst";
            this.srcLDInstColumn.Name = "srcLDInstColumn";
            this.srcLDInstColumn.Width = 77;
            // 
            // srcPrefixColumn
            // 
            this.srcPrefixColumn.HeaderText = "srcPrefix ";
            this.srcPrefixColumn.Name = "srcPrefixColumn";
            this.srcPrefixColumn.Width = 75;
            // 
            // srcLNClassColumn
            // 
            this.srcLNClassColumn.HeaderText = "srcLNClass ";
            this.srcLNClassColumn.Name = "srcLNClassColumn";
            this.srcLNClassColumn.Width = 88;
            // 
            // srcLNInstColumn
            // 
            this.srcLNInstColumn.HeaderText = "srcLNInst ";
            this.srcLNInstColumn.Name = "srcLNInstColumn";
            this.srcLNInstColumn.Width = 80;
            // 
            // srcCBNameColumn
            // 
            this.srcCBNameColumn.HeaderText = "srcCBName ";
            this.srcCBNameColumn.Name = "srcCBNameColumn";
            this.srcCBNameColumn.Width = 91;
            // 
            // intAddrColumn
            // 
            this.intAddrColumn.HeaderText = "intAddr ";
            this.intAddrColumn.Name = "intAddrColumn";
            this.intAddrColumn.Width = 68;
            // 
            // mmsNameColumn
            // 
            this.mmsNameColumn.HeaderText = "mmsName ";
            this.mmsNameColumn.Name = "mmsNameColumn";
            this.mmsNameColumn.Width = 84;
            // 
            // actList
            // 
            this.actList.Actions.Add(this.actAdd);
            this.actList.Actions.Add(this.actRemove);
            this.actList.ContainerControl = null;
            // 
            // actAdd
            // 
            this.actAdd.Image = ((System.Drawing.Image)(resources.GetObject("actAdd.Image")));
            this.actAdd.Execute += new System.EventHandler(this.actAdd_Execute);
            // 
            // actRemove
            // 
            this.actRemove.Image = ((System.Drawing.Image)(resources.GetObject("actRemove.Image")));
            this.actRemove.Execute += new System.EventHandler(this.actRemove_Execute);
            this.actRemove.Update += new System.EventHandler(this.actRemove_Update);
            // 
            // SCLGooseInMsgEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewGooseInMsg);
            this.Controls.Add(this.toolStrip1);
            this.Name = "SCLGooseInMsgEditor";
            this.Size = new System.Drawing.Size(455, 405);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGooseInMsg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.DataGridView dataGridViewGooseInMsg;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private Crad.Windows.Forms.Actions.ActionList actList;
        private Crad.Windows.Forms.Actions.Action actAdd;
        private Crad.Windows.Forms.Actions.Action actRemove;
        private System.Windows.Forms.DataGridViewComboBoxColumn typeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn param0Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn param1Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn param2Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn param3Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn param4Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn param5Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn iedNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ldInstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn prefixColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lnClassColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lnInstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn doNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn daNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn serviceTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcLDInstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcPrefixColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcLNClassColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcLNInstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcCBNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn intAddrColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mmsNameColumn;
    }
}
