/*
 * Edits the FCDA points of one MMS dataset in a data grid, with add, delete, search and a "used
 * only" filter. UpdateView is the central refresh: it filters the points, wraps each in an
 * MMSFcdaViewModel bound through a BindingSource, stripes the rows and asks the MMS client to
 * update its imos nodes. Add and delete are run as named commands through the command manager, and
 * UpdateView is called afterwards. Adding a point first works out neighbouring variable-table Ids
 * from the device tree and the matrix's imos list, then syncs the new point into the client. Grid
 * row indices are used directly as indices into FcdaListFiltered, so that list must be rebuilt by
 * UpdateView before any handler reads rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;

using System.Collections.Generic;
using Melrevio.CzgServices.TransactionService;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.Properties;
using Melrevio.Common;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;
using Melrevio.CZGLib.IEC61850Model;
using IEC61850TreeModel.Intefaces;
using Melrevio.CZGWpfPresentation.Views;

namespace Melrevio.CZGForms.Controls
{


    /// <summary>
    /// Implements IUpdatable, so a host can hand it a node through Node and refresh it with
    /// UpdateView.
    /// </summary>
    public class MMSDataSetEditor : UserControl, IUpdatable
    {
        /// <summary>
        /// Signature of the OnSnapshot callback, which takes no arguments and returns nothing.
        /// </summary>
        public delegate void SnapshotDelegate();
        /// <summary>
        /// Data source of the grid, created in the constructor; UpdateView recreates it if it is
        /// null.
        /// </summary>
        private BindingSource bindingSource;
        /// <summary>
        /// Display index of the path column, read once after InitializeComponent has added the
        /// columns.
        /// </summary>
        private readonly int _clmnPathIndex;
        /// <summary>
        /// Raised by Snapshot after receiver references change; it stays null when the host
        /// attaches nothing.
        /// </summary>
        public SnapshotDelegate OnSnapshot;
        /// <summary>
        /// Top-level tree nodes whose Tag objects GetIdFromMmsModel scans, in tree order, to find
        /// earlier clients.
        /// </summary>
        private TreeNodeCollection _tvDevContainer;
        /// <summary>
        /// Runs the add and delete actions as named commands.
        /// </summary>
        CzgCommandManager _czgCommandManager;

        public BaseElement61850 Node
        {
            get { return MmsDs; }
            // The as cast stores null for any node that is not an MMS_DS, and FcdaList then yields
            // an empty list.
            set { MmsDs = value as MMS_DS; }
        }

        public MMS_DS MmsDs { get; set; }



        public CzgConfig2 Config { get; set; }


        public MMSClient MmsClient { get; set; }

        /// <summary>
        /// Invokes OnSnapshot only if something is attached, so a null delegate is skipped instead
        /// of throwing.
        /// </summary>
        public void Snapshot()
        {
            if (OnSnapshot != null)
                OnSnapshot();
        }

        /// <summary>
        /// Colums for input connection
        /// </summary>
        private List<DataGridViewColumn> InColumns { get; set; }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// config.MmsClientSettings is dereferenced at once, so it must be set before the control
        /// is built.
        /// </summary>
        public MMSDataSetEditor(CzgConfig2 config, TreeNodeCollection tvDevContainer, CzgCommandManager czgCommand)
        {
            Config = config;
            MmsClient = config.MmsClientSettings.MMSClient;

            _tvDevContainer = tvDevContainer;
            _czgCommandManager = czgCommand;
            // Must run before any column or tool strip field below is touched, because it creates
            // them.
            InitializeComponent();
            // This ensures that datagridview not flickering while repainting.
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(this.dgvFcda, true);

            // Only the designer columns are shown; each one binds to a view-model property through
            // its DataPropertyName.
            this.dgvFcda.AutoGenerateColumns = false;

            bindingSource = new BindingSource();
            // Starts empty; UpdateView fills it with view models.
            bindingSource.DataSource = null;
            this.dgvFcda.DataSource = bindingSource;

            clmnNum.DataPropertyName = "Num";
            clmnPath.DataPropertyName = "Path";
            clmnDesc.DataPropertyName = "Desc";
            clmnUseInCalc.DataPropertyName = "UseInCalcMeas";
            toolStripButtonIn.ToolTipText = Resources.Description_of_input_data;

            ReceiverColumn.DataPropertyName = "ExtRef";
            iedNameColumn.DataPropertyName = "IedName";
            ldInstColumn.DataPropertyName = "ldInst";
            prefixColumn.DataPropertyName = "prefix";
            lnClassColumn.DataPropertyName = "lnClass";
            lnInstColumn.DataPropertyName = "lnInst";
            doNameColumn.DataPropertyName = "doName";
            daNameColumn.DataPropertyName = "daName";
            intAddrColumn.DataPropertyName = "intAddr";
            descFcdaColumn.DataPropertyName = "descFcda";
            serviceTypeColumn.DataPropertyName = "serviceType";
            srcLDinstColumn.DataPropertyName = "srcLDinst";
            srcPrefixColumn.DataPropertyName = "srcPrefix";
            srcLNClassColumn.DataPropertyName = "srcLNClass";
            srcLNinstColumn.DataPropertyName = "srcLNinst";
            srcCBNameColumn.DataPropertyName = "srcCBName";
            pLNColumn.DataPropertyName = "pLN";
            pDOColumn.DataPropertyName = "pDO";
            pDAColumn.DataPropertyName = "pDA";
            pServTColumn.DataPropertyName = "pServT";

            // These columns, including the receiver button column, are shown or hidden together by
            // the In toggle.
            InColumns = new List<DataGridViewColumn>
            {
                ReceiverColumn,
                iedNameColumn,
                ldInstColumn,
                prefixColumn,
                lnClassColumn,
                lnInstColumn,
                doNameColumn,
                daNameColumn,
                intAddrColumn,
                descFcdaColumn,
                serviceTypeColumn,
                srcLDinstColumn,
                srcPrefixColumn,
                srcLNClassColumn,
                srcLNinstColumn,
                srcCBNameColumn,
                pLNColumn,
                pDOColumn,
                pDAColumn,
                pServTColumn,
                ReceiverButtonColumn
            };

            iedNameColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_iedNameToolTip;
            ldInstColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_ldinstToolTip;
            prefixColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_prefixToolTip;
            lnClassColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_lnClassToolTip;
            lnInstColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_lninstToolTip;
            doNameColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_doNameToolTip;
            daNameColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_daNameToolTip;
            intAddrColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_intAddrToolTip;
            descFcdaColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_descToolTip;
            serviceTypeColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_serviceTypeToolTip;
            srcLDinstColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_srcLDinstToolTip;
            srcPrefixColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_srcPrefixToolTip;
            srcLNClassColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_srcLNClassToolTip;
            srcLNinstColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_srcLNinstToolTip;
            srcCBNameColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_srcCBNameToolTip;
            pLNColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_pLNToolTip;
            pDOColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_pDOToolTip;
            pDAColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_pDAToolTip;
            pServTColumn.HeaderCell.ToolTipText = Resources.DataGridTemplateColumn_pServTToolTip;

            // Read here rather than in the field initializer because Index is valid only after the
            // column has joined the grid.
            _clmnPathIndex = clmnPath.Index;
        }

        /// <summary>
        /// Rebuilt on every read as a new list of all FCDA descendants of MmsDs. It is empty when
        /// no dataset is set.
        /// </summary>
        public List<MMS_Fcda> FcdaList
        {
            get { return MmsDs == null ? new List<MMS_Fcda>() : MmsDs.GetAllSubElements<MMS_Fcda>().ToList(); }
        }

        /// <summary>
        /// Row i of the grid shows FcdaListFiltered[i]; the add, delete and receiver handlers
        /// depend on this.
        /// </summary>
        private List<MMS_Fcda> FcdaListFiltered { get; set; }


        public void UpdateView()
        {
            // A point passes if the "used only" toggle is off or its UseInCalcMeas is set, and if
            // the trimmed search text is empty or occurs in Path or Desc, ignoring case. For
            // example, the search text "ab" matches the path "XaBc".
            FcdaListFiltered = FcdaList.Where(x => (x.UseInCalcMeas || !tsShowUsedOnly.Checked) &&
                                                   (string.IsNullOrEmpty(tsFindText.Text.Trim()) || x.Path.IndexOf(tsFindText.Text.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                                                    x.Desc.IndexOf(tsFindText.Text.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0)).ToList();

            // If not initialized BindingSource => recreate BindingSource
            if (bindingSource == null)
                bindingSource = new BindingSource();

            // Num is the 1-based position in the filtered list, so the third visible point shows 3
            // whatever its place in the whole dataset.
            var viewModels = FcdaListFiltered.Select(x => new MMSFcdaViewModel(x, _czgCommandManager) { DSEditor = this, Num = FcdaListFiltered.IndexOf(x) + 1 }).ToList();
            // When the count is unchanged, the items are replaced in place so the grid keeps its
            // rows. Any change in count swaps in the new list.
            if (bindingSource.Count == viewModels.Count)
            {
                int index = 0;
                foreach (var cfcdaVM in viewModels)
                {
                    bindingSource[index++] = cfcdaVM;
                }
            }
            else
                bindingSource.DataSource = viewModels;

            // Make rows color striped every DO
            for (int r = 0; r < dgvFcda.RowCount; r++)
            {
                // Rows are indexed through viewModels, so the row count must equal the view-model
                // count. An even DONum gives AliceBlue and an odd one Beige: DONum 4 is AliceBlue
                // and 5 is Beige, so points of the same DO share a colour.
                Color bc = viewModels[r].Fcda.DONum % 2 == 0 ? Color.AliceBlue : Color.Beige;
                dgvFcda.Rows[r].Cells.OfType<DataGridViewCell>().ToList().ForEach(c => c.Style.BackColor = bc);
            }
            // The In toggle is offered only when external references are enabled in the config.
            toolStripButtonIn.Visible = Config.IsExtRefEnabled;

            // Update imos nodes
            MmsClient.UpdateImos();
        }

        /// <summary>
        /// Disposes each child control and then the component itself.
        /// </summary>
        public void Dispose()
        {
            foreach (Control control in Controls)
            {
                if (control != null)
                    control.Dispose();
            }
            base.Dispose();
        }

        #region Inner Events

        /// <summary>
        /// The button has CheckOnClick set, so Checked already holds the new state when the filter
        /// is rebuilt.
        /// </summary>
        private void tsShowUsedOnly_Click(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Refilters after every key release in the search box.
        /// </summary>
        private void tsFindText_KeyUp(object sender, KeyEventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Both Ids are taken before anything changes, so they describe the dataset as it was
        /// before the new point existed.
        /// </summary>
        private void tsAdd_Click(object sender, EventArgs e)
        {
            bool lastPosition = false;

            int idLastModelOrIndexTable = GetIdFromMmsModel(true);
            int idStartModel = GetIdFromMmsModel(false);

            // Only the first selected row is used, and its index points into the filtered list.
            // With no selection, selFcda is null and both indexes below are -1.
            var sr = dgvFcda.SelectedRows.OfType<DataGridViewRow>().FirstOrDefault();
            var selFcda = sr != null ? FcdaListFiltered[sr.Index] : null;
            // insertIndex is the point's position among all points of the dataset; elementIndex is
            // its position among the dataset's direct children.
            int insertIndex = FcdaList.IndexOf(selFcda);
            int elementIndex = MmsDs.SubElements.IndexOf(selFcda);
            // The path is made unique before the command runs.
            MMS_Fcda fcda = CreateMMSFcda();
            _czgCommandManager.Execute(new CzgCommand(Melrevio.CZGForms.Properties.Resources.MMSClientSettingsForm_Snapshot, () =>
            {
                // With a selection the new point is inserted at the selected point's child
                // position; without one it is appended, which sets lastPosition.
                if (sr != null)
                    MmsDs.InsertElement(fcda, elementIndex);
                else
                {
                    MmsDs.AddElement(fcda);
                    lastPosition = true;
                }

                // For an insert, the selected point's position among all points of the dataset is
                // passed in place of the last Id.
                idLastModelOrIndexTable = lastPosition ? idLastModelOrIndexTable : insertIndex;
                // For an append, the last Id from GetIdFromMmsModel(true) is passed; for an
                // insert, insertIndex is passed.
                MmsClient.SyncImosMmsClient(fcda, idLastModelOrIndexTable, lastPosition, idStartModel);
            }));
            UpdateView();
        }

        /// <summary>
        /// Finds an Id from the variable tables of the matrix's MMS FCDA signals. A true argument
        /// asks for the last matching Id and false for the first.
        /// </summary>
        private int GetIdFromMmsModel(bool lastPosition)
        {
            // Direct children of the dataset whose type is MmsClientDs.
            var selectedDs = MmsDs.SubElements.Where(y => y.Node61850Type == Node61850Type.MmsClientDs).ToArray();

            // With no such children, the Id is taken from clients that come before this dataset in
            // the device tree.
            if (!selectedDs.Any())
            {
                int lastId = 0;
                bool search = false;
                foreach (TreeNode treeNode in _tvDevContainer)
                {
                        var deviceNode = treeNode.Tag as BaseElement61850;
                        var allClients = deviceNode?.GetAllSubElements().Where(x => x.Node61850Type == Node61850Type.MmsClient);
                        if (allClients == null) continue;

                        foreach (BaseElement61850 client in allClients)
                        {
                            // This client's children of type MmsClientDs that are MMS_Fcda points.
                            var dataSetMmsFcdaElement = client.SubElements.Where(y => y.Node61850Type == Node61850Type.MmsClientDs).OfType<MMS_Fcda>();

                            // When the walk reaches this dataset, it returns the last positive Id
                            // found in earlier clients, or -1 if none had one.
                            if (client == MmsDs)
                            {
                                return (search) ? lastId : -1;
                            }

                            if (dataSetMmsFcdaElement.IsEmpty())
                                continue;

                            // The last imos signal whose FCDA element belongs to this client. Its
                            // variable-table Id becomes i; with no match, i is 0.
                            var czgMmsFcdaSignal = Config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgMmsFcdaSignal).Select(x => (CzgMmsFcdaSignal) x.DiscreteSignal).LastOrDefault(x => dataSetMmsFcdaElement.Any(y => y == x.MmsFcdaElement));
                            int i = (czgMmsFcdaSignal?.MmsClientOfVariableTable.Id != null) ? czgMmsFcdaSignal.MmsClientOfVariableTable.Id : 0;

                            // Only a positive Id is kept, and each later one overwrites the last,
                            // so the result comes from the nearest earlier client.
                            if (i > 0)
                            {
                                lastId = i;
                                search = true;
                            }
                        }
                }
            }

            // If the walk never returns, selectedDs is empty, both queries below find nothing, and
            // 0 is returned. Otherwise the query runs over the matrix's signals in list order. If
            // they carry Ids 7, 8 and 9 for this dataset's points, false returns 7 and true
            // returns 9.
            if (!lastPosition)
            {
                var x1 = Config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgMmsFcdaSignal).Select(x => (CzgMmsFcdaSignal)x.DiscreteSignal).FirstOrDefault(dsMmsFcda => selectedDs.Any(x => x == dsMmsFcda.MmsFcdaElement));
                return (x1?.MmsClientOfVariableTable.Id) ?? 0;
            }

            var y1 = Config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgMmsFcdaSignal).Select(x => (CzgMmsFcdaSignal)x.DiscreteSignal).LastOrDefault(dsMmsFcda => selectedDs.Any(x => x == dsMmsFcda.MmsFcdaElement));
            return (y1?.MmsClientOfVariableTable.Id) ?? 0;
        }

        /// <summary>
        /// Create unique MMS_Fcda
        /// </summary>
        private MMS_Fcda CreateMMSFcda()
        {
            // Starts from the base empty path and appends the suffix until no path in the client
            // matches. If the base and base+suffix are both taken, the result is
            // base+suffix+suffix.
            var mmsFcda = new MMS_Fcda { Path = Features.EmptyPathMmsClient };

            var pathMmsFcda = MmsClient.GetAllMMSFcdaPath("").ToList();
            while (pathMmsFcda.Contains(mmsFcda.Path))
                mmsFcda.Path += Features.AddPrefixPathMmsClient;

            return mmsFcda;
        }

        /// <summary>
        /// Deletes the selected rows.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            var rows = dgvFcda.SelectedRows.OfType<DataGridViewRow>().ToList();
            if (!rows.Any()) return;
            // A copy of the filtered list keeps every row index pointing at its original point
            // while points are removed.
            var tempFcdaList = FcdaListFiltered.ToList();

            // BeginBatchChanging and EndBatchChanging bracket the removals, so the matrix receives
            // them as one batch.
            Config.Matrix.BeginBatchChanging();
            _czgCommandManager.Execute(new CzgCommand(Melrevio.CZGForms.Properties.Resources.MMSClientSettingsForm_Snapshot, () =>
            {
                rows.ForEach(r =>
                {
                    // The imos entry is removed from the client before the point leaves the model.
                    MmsClient.RemoveImosMmsClient(tempFcdaList[r.Index]);
                    tempFcdaList[r.Index].Remove();
                });
            }));
            Config.Matrix.EndBatchChanging();
            UpdateView();
        }

        private void toolStripButtonIn_Click(object sender, EventArgs e)
        {
            // Shows the input-connection columns while the toggle is checked and hides them when
            // it is not.
            InColumns.ForEach(x => x.Visible = toolStripButtonIn.Checked);
        }

        private void dgvFcda_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (row -1) and clicks in any column other than the receiver button are
            // ignored.
            if (e.RowIndex < 0 || e.RowIndex >= dgvFcda.RowCount || e.ColumnIndex != ReceiverButtonColumn.Index) return;


            // Prepare Source FCDA dialog list
            List<string> origExtRefList = FcdaListFiltered[e.RowIndex].SubElements.OfType<MMS_FcdaExtRef>().Select(x => x.ExtRefPath).ToList();

            ReceiverSelectionWindow rsw = new ReceiverSelectionWindow(Config, origExtRefList);
            var dialogResult = rsw.ShowDialog();
            // ShowDialog returns a nullable bool; a null or false result leaves the point
            // untouched.
            if (!dialogResult.HasValue || !dialogResult.Value) return;
            // The comparison is order-sensitive, so the same paths in a new order still count as a
            // change.
            if (origExtRefList.SequenceEqual(rsw.Result)) return;

            // Unlike add and delete, this change is not routed through the command manager.
            // Snapshot is raised instead, and only the receiver column is repainted.
            FcdaListFiltered[e.RowIndex].SetExtRefs(rsw.Result);
            Snapshot();
            dgvFcda.InvalidateColumn(ReceiverColumn.Index);
        }

        #endregion Inner Events
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container only during explicit disposal and only if
            // one was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MMSDataSetEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.tsFindText = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsShowUsedOnly = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonIn = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvFcda = new System.Windows.Forms.DataGridView();
            this.clmnNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnUseInCalc = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.ReceiverColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiverButtonColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.iedNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ldInstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prefixColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lnClassColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lnInstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.daNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.intAddrColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descFcdaColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serviceTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcLDinstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcPrefixColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcLNClassColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcLNinstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcCBNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pLNColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pDOColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pDAColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pServTColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxNoCacheColumn1 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFcda)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAdd,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton4,
            this.tsFindText,
            this.toolStripSeparator1,
            this.tsShowUsedOnly,
            this.toolStripButtonIn});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsAdd
            // 
            this.tsAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.tsAdd, "tsAdd");
            this.tsAdd.Name = "tsAdd";
            this.tsAdd.Click += new System.EventHandler(this.tsAdd_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.Wrong3;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Image = global::Melrevio.CZGForms.Properties.Resources.Magnifier2;
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // tsFindText
            // 
            resources.ApplyResources(this.tsFindText, "tsFindText");
            this.tsFindText.Name = "tsFindText";
            this.tsFindText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tsFindText_KeyUp);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsShowUsedOnly
            // 
            this.tsShowUsedOnly.CheckOnClick = true;
            this.tsShowUsedOnly.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsShowUsedOnly.Image = global::Melrevio.CZGForms.Properties.Resources.verify;
            resources.ApplyResources(this.tsShowUsedOnly, "tsShowUsedOnly");
            this.tsShowUsedOnly.Name = "tsShowUsedOnly";
            this.tsShowUsedOnly.Click += new System.EventHandler(this.tsShowUsedOnly_Click);
            // 
            // toolStripButtonIn
            // 
            this.toolStripButtonIn.CheckOnClick = true;
            this.toolStripButtonIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonIn.Image = global::Melrevio.CZGForms.Properties.Resources.inIcon;
            resources.ApplyResources(this.toolStripButtonIn, "toolStripButtonIn");
            this.toolStripButtonIn.Name = "toolStripButtonIn";
            this.toolStripButtonIn.Click += new System.EventHandler(this.toolStripButtonIn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvFcda);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // dgvFcda
            // 
            this.dgvFcda.AllowUserToAddRows = false;
            this.dgvFcda.AllowUserToDeleteRows = false;
            this.dgvFcda.AllowUserToOrderColumns = true;
            this.dgvFcda.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvFcda.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvFcda.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFcda.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNum,
            this.clmnPath,
            this.clmnDesc,
            this.clmnUseInCalc,
            this.ReceiverColumn,
            this.ReceiverButtonColumn,
            this.iedNameColumn,
            this.ldInstColumn,
            this.prefixColumn,
            this.lnClassColumn,
            this.lnInstColumn,
            this.doNameColumn,
            this.daNameColumn,
            this.intAddrColumn,
            this.descFcdaColumn,
            this.serviceTypeColumn,
            this.srcLDinstColumn,
            this.srcPrefixColumn,
            this.srcLNClassColumn,
            this.srcLNinstColumn,
            this.srcCBNameColumn,
            this.pLNColumn,
            this.pDOColumn,
            this.pDAColumn,
            this.pServTColumn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvFcda.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dgvFcda, "dgvFcda");
            this.dgvFcda.Name = "dgvFcda";
            this.dgvFcda.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFcda_CellClick);
            // 
            // clmnNum
            // 
            resources.ApplyResources(this.clmnNum, "clmnNum");
            this.clmnNum.Name = "clmnNum";
            this.clmnNum.ReadOnly = true;
            this.clmnNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnPath
            // 
            resources.ApplyResources(this.clmnPath, "clmnPath");
            this.clmnPath.Name = "clmnPath";
            this.clmnPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnDesc
            // 
            resources.ApplyResources(this.clmnDesc, "clmnDesc");
            this.clmnDesc.Name = "clmnDesc";
            this.clmnDesc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnUseInCalc
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmnUseInCalc.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.clmnUseInCalc, "clmnUseInCalc");
            this.clmnUseInCalc.Name = "clmnUseInCalc";
            // 
            // ReceiverColumn
            // 
            resources.ApplyResources(this.ReceiverColumn, "ReceiverColumn");
            this.ReceiverColumn.Name = "ReceiverColumn";
            this.ReceiverColumn.ReadOnly = true;
            this.ReceiverColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ReceiverButtonColumn
            // 
            resources.ApplyResources(this.ReceiverButtonColumn, "ReceiverButtonColumn");
            this.ReceiverButtonColumn.Name = "ReceiverButtonColumn";
            this.ReceiverButtonColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // iedNameColumn
            // 
            resources.ApplyResources(this.iedNameColumn, "iedNameColumn");
            this.iedNameColumn.Name = "iedNameColumn";
            this.iedNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ldInstColumn
            // 
            resources.ApplyResources(this.ldInstColumn, "ldInstColumn");
            this.ldInstColumn.Name = "ldInstColumn";
            this.ldInstColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // prefixColumn
            // 
            resources.ApplyResources(this.prefixColumn, "prefixColumn");
            this.prefixColumn.Name = "prefixColumn";
            this.prefixColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lnClassColumn
            // 
            resources.ApplyResources(this.lnClassColumn, "lnClassColumn");
            this.lnClassColumn.Name = "lnClassColumn";
            this.lnClassColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lnInstColumn
            // 
            resources.ApplyResources(this.lnInstColumn, "lnInstColumn");
            this.lnInstColumn.Name = "lnInstColumn";
            this.lnInstColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // doNameColumn
            // 
            resources.ApplyResources(this.doNameColumn, "doNameColumn");
            this.doNameColumn.Name = "doNameColumn";
            this.doNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // daNameColumn
            // 
            resources.ApplyResources(this.daNameColumn, "daNameColumn");
            this.daNameColumn.Name = "daNameColumn";
            this.daNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // intAddrColumn
            // 
            resources.ApplyResources(this.intAddrColumn, "intAddrColumn");
            this.intAddrColumn.Name = "intAddrColumn";
            this.intAddrColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // descFcdaColumn
            // 
            resources.ApplyResources(this.descFcdaColumn, "descFcdaColumn");
            this.descFcdaColumn.Name = "descFcdaColumn";
            this.descFcdaColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // serviceTypeColumn
            // 
            resources.ApplyResources(this.serviceTypeColumn, "serviceTypeColumn");
            this.serviceTypeColumn.Name = "serviceTypeColumn";
            this.serviceTypeColumn.ReadOnly = true;
            this.serviceTypeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // srcLDinstColumn
            // 
            resources.ApplyResources(this.srcLDinstColumn, "srcLDinstColumn");
            this.srcLDinstColumn.Name = "srcLDinstColumn";
            this.srcLDinstColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // srcPrefixColumn
            // 
            resources.ApplyResources(this.srcPrefixColumn, "srcPrefixColumn");
            this.srcPrefixColumn.Name = "srcPrefixColumn";
            this.srcPrefixColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // srcLNClassColumn
            // 
            resources.ApplyResources(this.srcLNClassColumn, "srcLNClassColumn");
            this.srcLNClassColumn.Name = "srcLNClassColumn";
            this.srcLNClassColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // srcLNinstColumn
            // 
            resources.ApplyResources(this.srcLNinstColumn, "srcLNinstColumn");
            this.srcLNinstColumn.Name = "srcLNinstColumn";
            this.srcLNinstColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // srcCBNameColumn
            // 
            resources.ApplyResources(this.srcCBNameColumn, "srcCBNameColumn");
            this.srcCBNameColumn.Name = "srcCBNameColumn";
            this.srcCBNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pLNColumn
            // 
            resources.ApplyResources(this.pLNColumn, "pLNColumn");
            this.pLNColumn.Name = "pLNColumn";
            this.pLNColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pDOColumn
            // 
            resources.ApplyResources(this.pDOColumn, "pDOColumn");
            this.pDOColumn.Name = "pDOColumn";
            this.pDOColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pDAColumn
            // 
            resources.ApplyResources(this.pDAColumn, "pDAColumn");
            this.pDAColumn.Name = "pDAColumn";
            this.pDAColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pServTColumn
            // 
            resources.ApplyResources(this.pServTColumn, "pServTColumn");
            this.pServTColumn.Name = "pServTColumn";
            this.pServTColumn.ReadOnly = true;
            this.pServTColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewCheckBoxNoCacheColumn1
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewCheckBoxNoCacheColumn1.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.dataGridViewCheckBoxNoCacheColumn1, "dataGridViewCheckBoxNoCacheColumn1");
            this.dataGridViewCheckBoxNoCacheColumn1.Name = "dataGridViewCheckBoxNoCacheColumn1";
            // 
            // MMSDataSetEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "MMSDataSetEditor";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFcda)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsAdd;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgvFcda;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton tsShowUsedOnly;
        private System.Windows.Forms.ToolStripTextBox tsFindText;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonIn;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnDesc;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnUseInCalc;
        /// <summary>
        /// Read-only text column bound to ExtRef; its values change only through the receiver
        /// dialog.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiverColumn;
        /// <summary>
        /// Button column whose clicks open the receiver selection dialog in dgvFcda_CellClick.
        /// </summary>
        private System.Windows.Forms.DataGridViewButtonColumn ReceiverButtonColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iedNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ldInstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn prefixColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lnClassColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lnInstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn doNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn daNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn intAddrColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descFcdaColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn serviceTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcLDinstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcPrefixColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcLNClassColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcLNinstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcCBNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pLNColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pDOColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pDAColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pServTColumn;

        /// <summary>
        /// Explicit IUpdatable member that forwards to the control's own Name.
        /// </summary>
        string IUpdatable.Name
        {
            get => Name;
            set => Name = value;
        }

        #endregion
    }
}
