/*
 * A WinForms user control that shows the GOOSE output messages of one GoosePublisher in a grid and
 * lets the user add, remove and edit them. UpdateView wraps each GooseOutMsg in a
 * GooseOutMsgSourceItem and binds that list, then fills the combo columns with choices taken from
 * the model. A cell edit goes through a wrapper setter, which writes straight into the GooseOutMsg
 * and then raises OnSnapshot. The add and remove actions change the publisher and raise OnSnapshot
 * too, but they do not rebuild the grid, so the rows only change after UpdateView runs again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Intefaces;

namespace Melrevio.CZGForms.Controls
{

    public partial class SCLGooseOutMsgsEditor : System.Windows.Forms.UserControl, IDisposable, IUpdatable
    {
        #region delegate func

        /// <summary>
        /// Signature of the callback that is raised after every change to the model.
        /// </summary>
        public delegate void SnapshotDelegate();

        /// <summary>
        /// Raised by the add and remove actions and by every wrapper setter. Snapshot() below does
        /// nothing while it is null.
        /// </summary>
        public SnapshotDelegate OnSnapshot;
        private void Snapshot()
        {
            if (OnSnapshot != null)
                OnSnapshot();
        }


        #endregion

        public GoosePublisher GoosePublisher { get; set; }

        /// <summary>
        /// Only the designer columns are used. Each one is tied to a wrapper property through a
        /// name read from a lambda, so renaming a property on GooseOutMsgSourceItem keeps the
        /// binding in step instead of leaving a stale string.
        /// </summary>
        public SCLGooseOutMsgsEditor()
        {
            InitializeComponent();
            dataGridViewGooseOut.DataSource = null;
            dataGridViewGooseOut.Rows.Clear();
            // With auto-generation off, the grid shows only the columns added in
            // InitializeComponent, even though the bound items expose other public members.
            dataGridViewGooseOut.AutoGenerateColumns = false;

            dstMacColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.dstMac);
            useVlanColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.useVlan);
            vlanPriorityColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.vlanPriority);
            vlanIdColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.vlanId);
            appIdColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.appId);
            gooseIdolumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.gooseId);
            cbRefColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.cbRef);
            dataSetNameColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.dataSetName);
            confRevColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.confRev);
            minSendPeriodColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.minSendPeriod);
            maxSendPeriodColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.maxSendPeriod);
            networkInterfaceColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.networkInterface);
            useFixedLengthEncodingColumn.DataPropertyName = StaticReflection
                .GetMemberName<GooseOutMsgSourceItem>(e => e.useFixedLengthEncoding);
        }

        
        /// <summary>
        /// IUpdatable entry point. Reading it returns the current publisher.
        /// </summary>
        public BaseElement61850 Node
        {
            get { return GoosePublisher; }
            set
            {
                // A node that is not a GoosePublisher becomes null, so the lists below come back
                // empty and the add action does nothing.
                GoosePublisher = value as GoosePublisher;
            }
        }

        /// <summary>
        /// Rebuilds the grid from the current model. Call it after Node is set and after any add or
        /// remove.
        /// </summary>
        public void UpdateView()
        {
            // The binding source is created on first use and reused after that. Only its
            // DataSource is replaced, with fresh wrappers that point back to this editor so their
            // edits can raise OnSnapshot.
            bindingSource = bindingSource ?? new BindingSource();
            bindingSource.DataSource = GooseOutMsgList
                .Select(x => new GooseOutMsgSourceItem(x)
                {
                    SclGooseOutMsgsEditor = this
                })
                .ToList();
            dataGridViewGooseOut.DataSource = bindingSource;
            
            // The cbRef choices are shared by all rows: one string per GseControl found under the
            // publisher's IED. The cell value is matched against these strings.
            cbRefColumn.DataSource = CbList.Select(x => x.ToString()).ToList();

            // The data set choices depend on the message, so each combo cell gets its own list.
            // Row i relies on GooseOutMsgList returning messages in the same order as the binding
            // list built above.
            for (var i = 0; i < dataGridViewGooseOut.RowCount; i++)
            {
                ((DataGridViewComboBoxCell)dataGridViewGooseOut[dataSetNameColumn.Index, i])
                    .DataSource =
                    GooseOutMsgList[i].GetDSs()
                        .Select(x => x.ToString())
                        .ToList();
            }
        }

        /// <summary>
        /// Disposes every child control first. base.Dispose() then runs Dispose(true) below, which
        /// releases the designer's component container.
        /// </summary>
        public void Dispose()
        {
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                if (control != null)
                    control.Dispose();
            }
            base.Dispose();
        }

        /// <summary>
        /// Builds a new list from the publisher on every access, so indexes into it match the
        /// current model order. With no publisher it returns an empty list.
        /// </summary>
        public List<GooseOutMsg> GooseOutMsgList
        {
            get
            {
                return GoosePublisher == null
                    ? new List<GooseOutMsg>()
                    : GoosePublisher.GetAllSubElements<GooseOutMsg>().ToList();
            }
        }
        
        /// <summary>
        /// Every GseControl under the publisher's IED. It is empty when there is no publisher or no
        /// IED.
        /// </summary>
        public List<GseControl> CbList
        {
            get
            {
                return GoosePublisher != null && GoosePublisher.IED != null
                    ? GoosePublisher.IED.GetAllSubElements<GseControl>().ToList()
                    : new List<GseControl>();
            }
        }

        /// <summary>
        /// Appends a default GooseOutMsg to the publisher. The grid shows it only after UpdateView
        /// runs.
        /// </summary>
        private void actAdd_Execute(object sender, EventArgs e)
        {
            if (GoosePublisher == null) return;
            GoosePublisher.AddElement(new GooseOutMsg());
            Snapshot();
        }

        /// <summary>
        /// Removes the message behind each selected row, looked up by the row's index into
        /// GooseOutMsgList.
        /// </summary>
        private void actRemove_Execute(object sender, EventArgs e)
        {
            if (dataGridViewGooseOut.SelectedRows.Count == 0) return;
            List<int> rowsForDel =
                dataGridViewGooseOut.SelectedRows.OfType<System.Windows.Forms.DataGridViewRow>()
                    .Select(x => x.Index)
                    .ToList();
            // The indexes are sorted in descending order because GooseOutMsgList is re-read from
            // the publisher after each removal. For example, with rows 1 and 3 selected, index 3
            // is removed first, so index 1 still points to the same message. Going in ascending
            // order, removing 1 would shift the old row 3 down to index 2.
            rowsForDel.Sort();
            rowsForDel.Reverse();
            rowsForDel.ForEach(x => GoosePublisher.RemoveElement(GooseOutMsgList[x]));
            Snapshot();
        }

        /// <summary>
        /// Remove is enabled only when at least one row is selected and the grid has more than one
        /// row, so the last remaining message cannot be removed from here.
        /// </summary>
        private void actRemove_Update(object sender, EventArgs e)
        {
            actRemove.Enabled = dataGridViewGooseOut.RowCount > 1
                                && dataGridViewGooseOut.SelectedRows.Count != 0;
        }
        /// <summary>
        /// Having any handler for this event stops the grid from showing its default error dialog,
        /// for example when a combo value is not in its list. Such errors are silently ignored.
        /// </summary>
        private void dataGridViewGooseOut_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {

        }
    }

    /// <summary>
    /// Row object for the grid. Each property reads from and writes to the wrapped GooseOutMsg, and
    /// every setter forwards a snapshot to the owning editor.
    /// </summary>
    public class GooseOutMsgSourceItem
    {
        public GooseOutMsg GooseOutMsg { get; private set; }
        /// <summary>
        /// Set by UpdateView. While it is null, setters change the model without raising a
        /// snapshot.
        /// </summary>
        public SCLGooseOutMsgsEditor SclGooseOutMsgsEditor { get; set; }

        public GooseOutMsgSourceItem(GooseOutMsg gooseOutMsg)
        {
            GooseOutMsg = gooseOutMsg;
        }


        /// <summary>
        /// Forwards to the editor's OnSnapshot callback, so any edit made in a grid cell is
        /// reported the same way as an add or remove.
        /// </summary>
        public void Snapshot()
        {
            if (SclGooseOutMsgsEditor == null)
                return;
            SclGooseOutMsgsEditor.OnSnapshot();
        }

        #region wrappers
        public string dstMac
        {
            get { return GooseOutMsg.dstMac; }
            set
            {
                GooseOutMsg.dstMac = value;
                Snapshot();
            }
        }

        public bool useVlan
        {
            get { return GooseOutMsg.useVlan; }
            set
            {
                GooseOutMsg.useVlan = value;
                Snapshot();
            }
        }

        public uint vlanPriority
        {
            get { return GooseOutMsg.vlanPriority; }
            set
            {
                GooseOutMsg.vlanPriority = value;
                Snapshot();
            }
        }

        public uint vlanId
        {
            get { return GooseOutMsg.vlanId; }
            set
            {
                GooseOutMsg.vlanId = value;
                Snapshot();
            }
        }

        public uint appId
        {
            get { return GooseOutMsg.appId; }
            set
            {
                GooseOutMsg.appId = value;
                Snapshot();
            }
        }

        public string gooseId
        {
            get { return GooseOutMsg.gooseId; }
            set
            {
                GooseOutMsg.gooseId = value;
                Snapshot();
            }
        }

        /// <summary>
        /// The grid sees the control block reference as its ToString() text, and an unset value
        /// reads as an empty string.
        /// </summary>
        public string cbRef
        {
            get { return GooseOutMsg.cbRef != null ? GooseOutMsg.cbRef.ToString() : ""; }
            set
            {
                // The chosen text is matched against the message's own GetCbs() list. If no entry
                // matches, cbRef becomes null and reads back as an empty string.
                GooseOutMsg.cbRef = GooseOutMsg.GetCbs().FirstOrDefault(x => x.ToString() == value);
                Snapshot();
            }
        }

        /// <summary>
        /// Same string mapping as cbRef, using the message's GetDSs() list. These are the same
        /// choices UpdateView puts in this row's combo cell.
        /// </summary>
        public string dataSetName
        {
            get { return GooseOutMsg.dataSetName != null ? GooseOutMsg.dataSetName.ToString() : ""; }
            set
            {
                // A value that matches no data set clears dataSetName to null.
                GooseOutMsg.dataSetName = GooseOutMsg.GetDSs().FirstOrDefault(x => x.ToString() == value);
                Snapshot();
            }
        }

        public uint confRev
        {
            get { return GooseOutMsg.confRev; }
            set
            {
                GooseOutMsg.confRev = value;
                Snapshot();
            }
        }

        public uint minSendPeriod
        {
            get { return GooseOutMsg.minSendPeriod; }
            set
            {
                GooseOutMsg.minSendPeriod = value;
                Snapshot();
            }
        }

        public uint maxSendPeriod
        {
            get { return GooseOutMsg.maxSendPeriod; }
            set
            {
                GooseOutMsg.maxSendPeriod = value;
                Snapshot();
            }
        }

        public uint networkInterface
        {
            get { return GooseOutMsg.networkInterface; }
            set
            {
                GooseOutMsg.networkInterface = value;
                Snapshot();
            }
        }

        public bool useFixedLengthEncoding
        {
            get { return GooseOutMsg.useFixedLengthEncoding; }
            set
            {
                GooseOutMsg.useFixedLengthEncoding = value;
                Snapshot();
            }
        }



        #endregion

    }
}


namespace Melrevio.CZGForms.Controls
{
    public partial class SCLGooseOutMsgsEditor
    {
        ///// <summary>
        ///// Required designer variable.
        ///// </summary>
        private System.ComponentModel.IContainer components = null;

        ///// <summary>
        ///// Clean up any resources being used.
        ///// </summary>
        ///// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container, which owns actList, before the base control
            // releases its own resources.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCLGooseOutMsgsEditor));
            this.dataGridViewGooseOut = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.actList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAdd = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dstMacColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.useVlanColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.vlanPriorityColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vlanIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gooseIdolumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbRefColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataSetNameColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.confRevColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minSendPeriodColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxSendPeriodColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.networkInterfaceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.useFixedLengthEncodingColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGooseOut)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actList)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewGooseOut
            // 
            this.dataGridViewGooseOut.AllowUserToAddRows = false;
            this.dataGridViewGooseOut.AllowUserToDeleteRows = false;
            this.dataGridViewGooseOut.AllowUserToResizeRows = false;
            this.dataGridViewGooseOut.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dstMacColumn,
            this.useVlanColumn,
            this.vlanPriorityColumn,
            this.vlanIdColumn,
            this.appIdColumn,
            this.gooseIdolumn,
            this.cbRefColumn,
            this.dataSetNameColumn,
            this.confRevColumn,
            this.minSendPeriodColumn,
            this.maxSendPeriodColumn,
            this.networkInterfaceColumn,
            this.useFixedLengthEncodingColumn});
            this.dataGridViewGooseOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewGooseOut.Location = new System.Drawing.Point(0, 25);
            this.dataGridViewGooseOut.Name = "dataGridViewGooseOut";
            this.dataGridViewGooseOut.Size = new System.Drawing.Size(646, 331);
            this.dataGridViewGooseOut.TabIndex = 0;
            this.dataGridViewGooseOut.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewGooseOut_DataError);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(646, 25);
            this.toolStrip1.TabIndex = 1;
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
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "dstMac ";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "useVlan";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Width = 50;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "vlanPriority ";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "vlanId ";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "appId ";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "gooseId ";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.HeaderText = "cbRef ";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.HeaderText = "dataSetName ";
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.HeaderText = "confRev ";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.HeaderText = "maxSendPeriod ";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.HeaderText = "networkInterface ";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            // 
            // dataGridViewCheckBoxColumn2
            // 
            this.dataGridViewCheckBoxColumn2.HeaderText = "useFixedLengthEncoding";
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            this.dataGridViewCheckBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dstMacColumn
            // 
            this.dstMacColumn.HeaderText = "dstMac ";
            this.dstMacColumn.Name = "dstMacColumn";
            // 
            // useVlanColumn
            // 
            this.useVlanColumn.HeaderText = "useVlan";
            this.useVlanColumn.Name = "useVlanColumn";
            this.useVlanColumn.Width = 50;
            // 
            // vlanPriorityColumn
            // 
            this.vlanPriorityColumn.HeaderText = "vlanPriority ";
            this.vlanPriorityColumn.Name = "vlanPriorityColumn";
            // 
            // vlanIdColumn
            // 
            this.vlanIdColumn.HeaderText = "vlanId ";
            this.vlanIdColumn.Name = "vlanIdColumn";
            // 
            // appIdColumn
            // 
            this.appIdColumn.HeaderText = "appId ";
            this.appIdColumn.Name = "appIdColumn";
            // 
            // gooseIdolumn
            // 
            this.gooseIdolumn.HeaderText = "gooseId ";
            this.gooseIdolumn.Name = "gooseIdolumn";
            // 
            // cbRefColumn
            // 
            this.cbRefColumn.HeaderText = "cbRef ";
            this.cbRefColumn.Name = "cbRefColumn";
            // 
            // dataSetNameColumn
            // 
            this.dataSetNameColumn.HeaderText = "dataSetName ";
            this.dataSetNameColumn.Name = "dataSetNameColumn";
            // 
            // confRevColumn
            // 
            this.confRevColumn.HeaderText = "confRev ";
            this.confRevColumn.Name = "confRevColumn";
            // 
            // minSendPeriodColumn
            // 
            this.minSendPeriodColumn.HeaderText = "minSendPeriod";
            this.minSendPeriodColumn.Name = "minSendPeriodColumn";
            // 
            // maxSendPeriodColumn
            // 
            this.maxSendPeriodColumn.HeaderText = "maxSendPeriod ";
            this.maxSendPeriodColumn.Name = "maxSendPeriodColumn";
            // 
            // networkInterfaceColumn
            // 
            this.networkInterfaceColumn.HeaderText = "networkInterface ";
            this.networkInterfaceColumn.Name = "networkInterfaceColumn";
            // 
            // useFixedLengthEncodingColumn
            // 
            this.useFixedLengthEncodingColumn.HeaderText = "useFixedLengthEncoding";
            this.useFixedLengthEncodingColumn.Name = "useFixedLengthEncodingColumn";
            this.useFixedLengthEncodingColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.useFixedLengthEncodingColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // SCLGooseOutMsgsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewGooseOut);
            this.Controls.Add(this.toolStrip1);
            this.Name = "SCLGooseOutMsgsEditor";
            this.Size = new System.Drawing.Size(646, 356);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGooseOut)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region content
        /// <summary>
        /// Created lazily by UpdateView rather than by the designer, so it is not in the components
        /// container.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.DataGridView dataGridViewGooseOut;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private ActionList actList;
        private Crad.Windows.Forms.Actions.Action actAdd;
        private Crad.Windows.Forms.Actions.Action actRemove;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dstMacColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn useVlanColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn vlanPriorityColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn vlanIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn appIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gooseIdolumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbRefColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataSetNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn confRevColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn minSendPeriodColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxSendPeriodColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn networkInterfaceColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn useFixedLengthEncodingColumn;
        #endregion
    }
}
