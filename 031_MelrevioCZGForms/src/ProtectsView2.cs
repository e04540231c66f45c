/*
 * Edits the protect entries of a CZG configuration in a WinForms document view, with a list view
 * of protects on the left and collapsible grids for the selected protect on the right. The
 * constructor builds the fixed grid rows, the per-group setting columns and two extra result
 * panels. OnInitalizing passes the command manager to those panels, and OnUpdatingView calls
 * ReloadProtects, which rebuilds the list, restores selection and scroll, then refreshes the
 * detail panels through UpdateCurrentProtectView. The shared state is m_CurrentProtect, which the
 * SelectedProtects and CurrentProtect setters keep in step with the list view selection. Several
 * row indices and row counts depend on whether the configuration version is at least 4.5.0.7.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.CZGForms
{
    public partial class ProtectsView2 : CzgDocumentView2
    {

        #region РЎРѕСЃС‚РѕСЏРЅРёРµ РєРѕРЅС„РёРіСѓСЂР°С†РёРё Р·Р°С‰РёС‚
        private const Int32 ProtectGeneralParametersRowsCount = 4;
        private const Int32 ProtectGeneralParametersRowIndex_Id = 0;
        private const Int32 ProtectGeneralParametersRowIndex_LzgProtect = 1;
        private const Int32 ProtectGeneralParametersRowIndex_ProtectGroup = 2;
        private const Int32 ProtectGeneralParametersRowIndex_Description = 3;
        /// <summary>
        /// Column 0 holds the row labels set in the constructor, and column 1 holds the editable
        /// value.
        /// </summary>
        private const Int32 ProtectGeneralParametersColumnIndex_ParameterValue = 1;
        private Point scrollPosition;
        private const int ProtectOutputsColumn_OutputName = 0;
        private const int ProtectOutputsColumn_OutputUsing = 1;
        private const Int32 ProtectWorkStateParametersRowIndex_LogicBufferIndex = 0;
        #endregion

        /// <summary>
        /// Applied as MaxInputLength to the Id value cell, while NameMaxInputLength limits the
        /// Description value cell.
        /// </summary>
        private const Int32 DisplayMaxInputLength = 15;
        private const Int32 NameMaxInputLength = 160;

        private Int32 ProtectWorkStateParametersRowCont
        {
            get { return this.CzgVersionHoE4507 ? 2 : 3; }
        }

        private Int32 ProtectWorkStateParametersRowIndex_WorkState
        {
            get { return this.CzgVersionHoE4507 ? -1 : 1; }
        }

        private Int32 InputConditionRowIndex_WorkStateChangeEnable
        {
            get { return this.CzgVersionHoE4507 ? 1 : 2; }
        }

        private Int32 ProtectWorkStateGroupParametersRowIndex
        {
            get { return this.CzgVersionHoE4507 ? 0 : -1; }
        }

        private Int32 ProtectSettingsRowsOffset
        {
            get { return this.CzgVersionHoE4507 ? 1 : 0; }
        }

        private Boolean IsGroupsMoreThanOne
        {
            get { return this.CZGConfig.SettingSuiteList.Count > 1; }
        }

        /// <summary>
        /// The comparison with a string literal uses the &gt;= operator defined by the CzgVersion
        /// value's type.
        /// </summary>
        private Boolean CzgVersionHoE4507
        {
            get { return this.CZGConfig.CzgVersion >= "4.5.0.7"; }
        }

        #region Selection

        private IEnumerable<CzgProtect2> SelectedProtects
        {
            get
            {
                // ToList takes a snapshot, so the result still reflects the old selection after
                // ReloadProtects clears and rebuilds the items.
                return lstVwProtects.Items.Cast<ListViewItem>()
                        .Where(itm => itm.Selected)
                        .Select(itm => (CzgProtect2)itm.Tag)
                        .ToList();
            }
            set
            {
                // Each item is selected exactly when its Tag is in value, and every other item is
                // deselected. The current protect becomes the first element of value, or null when
                // value is empty.
                if (value != null)
                {
                    foreach (var itm in lstVwProtects.Items.Cast<ListViewItem>())
                        itm.Selected = value.Contains((CzgProtect2)itm.Tag);
                    m_CurrentProtect = value.FirstOrDefault();
                }
                else
                {
                    // Null clears the whole selection and the current protect.
                    lstVwProtects.SelectedItems.Clear();
                    m_CurrentProtect = null;
                }
            }
        }

        private CzgProtect2 CurrentProtect
        {
            get
            {
                return this.m_CurrentProtect;
            }
            set
            {
                this.m_CurrentProtect = value;
                // Setting a protect replaces any multi-selection with that single item, and
                // setting null clears the selection.
                SelectedProtects = value == null ? null : new[] { value };
            }
        }

        private int MaxSamplesCount = 24; /*количество отсчетов АЦП*/
        #endregion

        private ReadOnlyCollection<CzgImos2> actualImoses
        {
            // When Is4511Not5000 holds, IMOS entries flagged as CP signals are filtered out into a
            // new read-only list. Otherwise the matrix list is returned as is.
            get { return CZGConfig.Is4511Not5000 ? CZGConfig.Matrix.ImosList.Where(i => !i.IsCPSignal).ToList().AsReadOnly() : CZGConfig.Matrix.ImosList; }
        }

        public ProtectsView2()
        {
            // Designer controls must exist before the grid rows and columns below are configured.
            InitializeComponent();

            // Создание строк грида параметров защиты.
            this.dtGrdVwGeneralParameters.RowCount = ProtectGeneralParametersRowsCount;
            // Обозначение защиты.
            this.dtGrdVwGeneralParameters[0, ProtectGeneralParametersRowIndex_Id].Value = Resources.ProtectsView2_ProtectsView2_Обозначение;
            ((DataGridViewTextBoxCell)this.dtGrdVwGeneralParameters[ProtectGeneralParametersColumnIndex_ParameterValue, ProtectGeneralParametersRowIndex_Id])
                                .MaxInputLength = DisplayMaxInputLength;
            // The library-protect row is display only: read-only with the shared read-only
            // background colour.
            this.dtGrdVwGeneralParameters[0, ProtectGeneralParametersRowIndex_LzgProtect].Value = Resources.ProtectsView2_ProtectsView2_Библиотечная_защита;
            this.dtGrdVwGeneralParameters[ProtectGeneralParametersColumnIndex_ParameterValue, ProtectGeneralParametersRowIndex_LzgProtect].ReadOnly = true;
            this.dtGrdVwGeneralParameters[ProtectGeneralParametersColumnIndex_ParameterValue, ProtectGeneralParametersRowIndex_LzgProtect].Style.BackColor = Features.ReadOnlyCellBackColor;
            // Группа защит.
            this.dtGrdVwGeneralParameters[0, ProtectGeneralParametersRowIndex_ProtectGroup].Value =
                                                                                                Resources.ProtectsView2_ProtectsView2_Группа_защит;
            // The default text cell in the group row is replaced with a combo box cell. Its data
            // source starts as an empty list, and NullValue shows the "none" resource text while
            // no group is chosen.
            this.dtGrdVwGeneralParameters[ProtectGeneralParametersColumnIndex_ParameterValue, ProtectGeneralParametersRowIndex_ProtectGroup].Dispose();
            {
                var comboBox = new DataGridViewComboBoxCell();
                this.dtGrdVwGeneralParameters[ProtectGeneralParametersColumnIndex_ParameterValue, ProtectGeneralParametersRowIndex_ProtectGroup] = comboBox;
                comboBox.DataSource = new List<ProtectsView2.ComboBoxItemModel>();
                comboBox.DisplayMember = "Display";
                comboBox.ValueMember = "Value";
                comboBox.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                comboBox.Style.NullValue = Resources.ProtectsView2_ProtectsView2__нет_;
            }
            // Описание защиты.
            this.dtGrdVwGeneralParameters[0, ProtectGeneralParametersRowIndex_Description].Value = Resources.ProtectsView2_ProtectsView2_Наименование;
            ((DataGridViewTextBoxCell)dtGrdVwGeneralParameters[ProtectGeneralParametersColumnIndex_ParameterValue, ProtectGeneralParametersRowIndex_Description])
                .MaxInputLength = NameMaxInputLength;

            // Inserts one column per possible group directly after clmnValue, named clmnGroup1…N.
            // For example, if clmnValue is at index 1 and MaxGroupsCount is 3, the columns land at
            // 2, 3 and 4 in order, because inserting after clmnValue leaves its own index
            // unchanged.
            Enumerable.Range(1, Features.MaxGroupsCount).Each(
                index =>
                this.dtGrdVwProtectSettings.Columns.Insert(this.clmnValue.Index + index, new DataGridViewTextBoxColumn
                {
                    Name = "clmnGroup" + index,
                    HeaderText = "clmnGroup" + index,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    Width = 110
                }));
            // Minimum and maximum are typed as double and shown with the N4 format, so cell values
            // are parsed and formatted numerically.
            this.dtGrdVwProtectSettings.Columns[this.clmnMinimum.Index].ValueType = typeof(double);
            this.dtGrdVwProtectSettings.Columns[this.clmnMinimum.Index].DefaultCellStyle.Format = Features.DoubleParameterFormatN4;
            this.dtGrdVwProtectSettings.Columns[this.clmnMaximum.Index].DefaultCellStyle.Format = Features.DoubleParameterFormatN4;
            this.dtGrdVwProtectSettings.Columns[this.clmnMaximum.Index].ValueType = typeof(double);

            // Protect input combos bind ComboBoxItemModel through its Display and Value
            // properties, and show the "none" text for null.
            var columnHeader = (DataGridViewComboBoxColumn)this.dtGrdVwProtectInputs.Columns[1];
            columnHeader.DisplayMember = "Display";
            columnHeader.ValueMember = "Value";
            columnHeader.DefaultCellStyle.NullValue = Resources.ProtectsView2_ProtectsView2__нет_;

            var columnHeaderDiscretes = (DataGridViewComboBoxColumn)this.dtGrdVwProtectDiscreteInputs.Columns[1];
            // Member names come from expressions rather than literals, so renaming a
            // ComboBoxItemModel property keeps this binding in step.
            columnHeaderDiscretes.DisplayMember = StaticReflection.GetMemberName((ComboBoxItemModel x) => x.Display);
            columnHeaderDiscretes.ValueMember = StaticReflection.GetMemberName((ComboBoxItemModel x) => x.Value);

            // Collects the group columns just inserted, in group order 1…N, at the same offsets
            // from clmnValue.
            Enumerable.Range(1, Features.MaxGroupsCount).Each(
                index => this.valueColumns.Add(this.dtGrdVwProtectSettings.Columns[this.clmnValue.Index + index]));

            toolStripMenuItem_SettingsIndividual.Text = Resources.Command_SettingsIndividual;
            toolStripMenuItem_SettingsGeneral.Text = Resources.Command_SettingsGeneral;

            // The called-function results view has its unit column set read-only. Each results
            // view is wrapped in its own collapsible panel titled from the view.
            _protectCalledFunctionResultsView = new ProtectCalledFunctionResultsView();
            _protectCalledFunctionResultsView.SetClmnUnitReadOnly(true);
            _protectCalledFunctionResultsViewPanel = new CollapsablePanel();
            _protectInternalCircuitsResultsView = new ProtectInternalCircuitsResultsView();
            _protectInternalCircuitsResultsViewPanel = new CollapsablePanel();

            // Layout is suspended on the container and both panels while docking and children
            // change, then resumed in reverse order, so only one layout pass runs.
            splitContainer1.Panel2.SuspendLayout();
            _protectCalledFunctionResultsViewPanel.SuspendLayout();
            _protectInternalCircuitsResultsViewPanel.SuspendLayout();

            _protectCalledFunctionResultsView.Dock = DockStyle.Top;
            _protectInternalCircuitsResultsView.Dock = DockStyle.Top;

            _protectCalledFunctionResultsViewPanel.Title = _protectCalledFunctionResultsView.Title;
            _protectCalledFunctionResultsViewPanel.Dock = DockStyle.Top;
            _protectCalledFunctionResultsViewPanel.Controls.Add(_protectCalledFunctionResultsView);

            _protectInternalCircuitsResultsViewPanel.Title = _protectInternalCircuitsResultsView.Title;
            _protectInternalCircuitsResultsViewPanel.Dock = DockStyle.Top;
            _protectInternalCircuitsResultsViewPanel.Controls.Add(_protectInternalCircuitsResultsView);

            splitContainer1.Panel2.Controls.Add(_protectCalledFunctionResultsViewPanel);
            // SetChildIndex places the two new panels at z-order 0 and 1 ahead of the designer
            // panels. With DockStyle.Top, that order decides how they stack against the existing
            // panels.
            splitContainer1.Panel2.Controls.SetChildIndex(_protectCalledFunctionResultsViewPanel, 0);
            splitContainer1.Panel2.Controls.Add(_protectInternalCircuitsResultsViewPanel);
            splitContainer1.Panel2.Controls.SetChildIndex(_protectInternalCircuitsResultsViewPanel, 1);

            _protectCalledFunctionResultsViewPanel.ResumeLayout();
            _protectInternalCircuitsResultsViewPanel.ResumeLayout();
            splitContainer1.Panel2.ResumeLayout();

            // Double buffering the settings grid reduces flicker when it repaints many group
            // columns.
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(this.dtGrdVwProtectSettings, true);
        }

        private readonly ProtectCalledFunctionResultsView _protectCalledFunctionResultsView;
        private readonly CollapsablePanel _protectCalledFunctionResultsViewPanel;

        private readonly ProtectInternalCircuitsResultsView _protectInternalCircuitsResultsView;
        private readonly CollapsablePanel _protectInternalCircuitsResultsViewPanel;

        private Boolean _isClearInCellEndEdit;

        private CzgProtect2 m_CurrentProtect;
        /// <summary>
        /// Index of a list item that ReloadProtects selects again if it is still in range, with -1
        /// meaning none. Its default of 0 selects the first item on the first reload when the list
        /// is not empty.
        /// </summary>
        private int oldLstVwProtectsSelectedItemsIndex;

        private readonly Dictionary<Control, Int32> m_ControlsUpdateRequestsCounters = new Dictionary<Control, Int32>();
        
        private bool limitedMode = false;
        private bool multiSelect = false;
        private List<DataGridViewColumn> valueColumns = new List<DataGridViewColumn>();
        private bool m_lstVwProtectsSizeChanged = true;

        #region OnInitializing, OnUninitializing, OnUpdatingView
        /// <summary>
        /// The result views issue commands through the same manager as this view. They receive it
        /// after base initialization, when CZGConfig is available for the version check.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            _protectCalledFunctionResultsView.CzgCommandManager = CzgCommandManager;
            _protectInternalCircuitsResultsView.CzgCommandManager = CzgCommandManager;
            if (CZGConfig.CzgVersion < "4.5.0.3")
                this.dtGrdVwGeneralParameters.RowCount = 3;
        }

        /// <summary>
        /// The result views release the command manager before base teardown runs.
        /// </summary>
        protected override void OnUninitalizing()
        {
            _protectCalledFunctionResultsView.CzgCommandManager = null;
            _protectInternalCircuitsResultsView.CzgCommandManager = null;
            base.OnUninitalizing();
        }

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            // Every view update rebuilds the protect list from the configuration.
            this.ReloadProtects();
        }

        #endregion

        private void ReloadProtects()
        {
            #region Предварительное конфигурирование

            // The sample checklist is resized only when the working frequency's sample count
            // changes, by trimming items from the end or padding with empty ones.
            if (MaxSamplesCount != CZGConfig.Soft.WorkingFrequency.CountSamples)
            {
                MaxSamplesCount = CZGConfig.Soft.WorkingFrequency.CountSamples;
                while (chkLstBxProtectSamples.Items.Count > MaxSamplesCount)
                {
                    chkLstBxProtectSamples.Items.RemoveAt(chkLstBxProtectSamples.Items.Count - 1);
                }
                while (chkLstBxProtectSamples.Items.Count < MaxSamplesCount)
                {
                    chkLstBxProtectSamples.Items.Add(String.Empty);
                }

                // Builds the label above the checkboxes as a row of sample numbers. Each number is
                // followed by a space pad of width 6 minus twice its digit count, so i=5 gives "5"
                // plus 4 spaces and i=12 gives "12" plus 2 spaces.
                string self_observation_label = " ";
                for (int i = 0; i < MaxSamplesCount; i++)
                {
                    var line = String.Format("{0,"+(6 - (i.ToString().Length << 1))+":s}", String.Empty);
                    self_observation_label += i.ToString() + line;
                }

                labelSamples.Text = self_observation_label;

                // The checklist width follows the label's width so the boxes line up under the
                // numbers.
                chkLstBxProtectSamples.Width = labelSamples.Width;
            }

            this.toolStripButtonProtectGroups.Visible = this.CZGConfig.Versions[CZGVersionType.CZG] >= "4.3.0.0";

            #endregion

            // The selection snapshot taken before the rebuild keeps only protects still present in
            // ProtectList. Intersect is deferred, but it enumerates the already materialised
            // snapshot, so clearing the items does not affect it.
            var selectedProtects = this.SelectedProtects.Intersect(this.CZGConfig.ProtectList);

            // The scroll position is kept as the index of the top visible item, with -1 when the
            // list is empty.
            var topItemIndex = lstVwProtects.TopItem != null ? lstVwProtects.TopItem.Index : -1;

            // BeginUpdate pairs with EndUpdate in finally, so drawing resumes even if building the
            // items throws.
            this.lstVwProtects.BeginUpdate();

            try
            {
                var protectList = this.CZGConfig.ProtectList;
                this.lstVwProtects.Items.Clear();
                foreach (CzgProtect2 protect in protectList)
                {
                    ListViewItem item = this.lstVwProtects.Items.Add(GetProtectTitle(protect));
                    item.Tag = protect;
                }

                // The item at the remembered index is focused and selected only when that index
                // still exists in the rebuilt list.
                if (oldLstVwProtectsSelectedItemsIndex != -1 && lstVwProtects.Items.Count > oldLstVwProtectsSelectedItemsIndex)
                {
                    this.lstVwProtects.Focus();
                    this.lstVwProtects.Items[oldLstVwProtectsSelectedItemsIndex].Selected = true;
                }
            }
            finally
            {
                this.lstVwProtects.EndUpdate();
                // Scroll is restored only if the old top index is still in range after the
                // rebuild.
                if (topItemIndex >= 0 && this.lstVwProtects.Items.Count > topItemIndex)
                {
                    this.lstVwProtects.TopItem = this.lstVwProtects.Items[topItemIndex];
                }
            }

            // Every item's Selected flag is reassigned here from the saved protects, and
            // m_CurrentProtect becomes the first saved one.
            this.SelectedProtects = selectedProtects;
            // With nothing left selected, the first protect becomes current when the list is not
            // empty.
            if (this.CurrentProtect == null && this.CZGConfig.ProtectList.Any())
                this.CurrentProtect = this.CZGConfig.ProtectList[0];

            // The detail panels are refreshed last, once the selection and current protect are
            // settled.
            this.UpdateCurrentProtectView();
        }

        private void UpdatePhysSignals()
        {
            var protect = this.CurrentProtect;
            // The physical signals panel is hidden when no protect is current or the current one
            // has no physical inputs.
            if (protect == null || !protect.PhysInputs.Any())
            {
                collapsPnlPhysSignals.Visible = false;
                return;
            }

            // The change handler is detached while cells are filled, so the programmatic Value
            // writes below do not reach it. It is attached again at the end.
            dgvPhysSignals.CellValueChanged -= new DataGridViewCellEventHandler(dgvPhysSignals_CellValueChanged);

            collapsPnlPhysSignals.Visible = true;
            dgvPhysSignals.RowCount = protect.PhysInputs.Count;
            // The counter i tracks the grid row that matches each input, in PhysInputs order.
            var i = 0;
            protect.PhysInputs.ToList().ForEach(input =>
                {
                    var row = dgvPhysSignals.Rows[i];
                    row.Cells[0].Value = input.Name;
                    var valueCell = (DataGridViewComboBoxCellEx)row.Cells[1];
                    // Offered outputs are the physical values whose Unit equals the input's unit,
                    // plus an empty choice at index 0 built from null. The cell value is the
                    // input's SignalSource, matched against each option's Output member.
                    var outputs = CZGConfig.PhysicalValueList.Where(x => x.Value.Unit == input.Unit)
                        .Select(x => new PhysOutputVM(x.Value)).ToList();
                    outputs.Insert(0, new PhysOutputVM(null));
                    valueCell.DataSource = outputs;
                    valueCell.DisplayMember = StaticReflection.GetMemberName((PhysOutputVM x) => x.Name);
                    valueCell.ValueMember = StaticReflection.GetMemberName((PhysOutputVM x) => x.Output);
                    valueCell.Value = input.SignalSource;
                    i++;
                });
            dgvPhysSignals.CellValueChanged += new DataGridViewCellEventHandler(dgvPhysSignals_CellValueChanged);
        }

        /// <summary>
        /// Controls below are created and laid out by InitializeComponent.
        /// </summary>
        private SplitContainer splitContainer1;
        private ListView lstVwProtects;
        private ToolStrip toolStripHeader;
        private ToolStripButton toolStripButton1;
        private ColumnHeader columnHeader1;
        private CollapsablePanel collapsPnlGeneralParameters;
        private DataGridView dtGrdVwGeneralParameters;
        private ToolStripButton toolStripButton2;
        private CollapsablePanel collapsPnlProtectInputs;
        private DataGridView dtGrdVwProtectInputs;
        private CollapsablePanel collapsPnlProtectSettings;
        private DataGridView dtGrdVwProtectSettings;
        private CollapsablePanel collapsPnlProtectOutputs;
        private DataGridView dtGrdVwProtectOutputs;
        private CollapsablePanel collapsPnlProtectWorkStateParameters;
        private DataGridView dtGrdVwProtectLogicInputs;
        private ToolStripButton toolStripButtonRemove;
        private ActionList actionList;
        private Crad.Windows.Forms.Actions.Action actRemoveProtects;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem toolStripMenuItemDelProtect;
        private ToolStripMenuItem toolStripMenuItemDuplicateProtect;
        private Crad.Windows.Forms.Actions.Action actMoveProtectUp;
        private ToolStripButton toolStripButtonUp;
        private Crad.Windows.Forms.Actions.Action actMoveProtectDown;
        private ToolStripButton toolStripButtonDown;
        private CollapsablePanel collapsPnlProtectDiscreteInputs;
        private DataGridView dtGrdVwProtectDiscreteInputs;
        private CollapsablePanel collapsPnlProtectSamples;
        private Label labelSamples;
        private CheckedListBox chkLstBxProtectSamples;
        private LinkLabel lnkLblSamplesAssignmentChart;
        private LinkLabel lnkLblRecomputeSamples;
        private Label lblProtectDspProcessingTime;
        private ToolStripButton toolStripButtonProtectGroups;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewCheckBoxNoCacheColumn Column7;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewComboBoxColumn Column10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewComboBoxColumn Column3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private CheckBox suppressAssigningSamplesToProtectsCheckBox;
        private ComboBox comboBoxExecutionPeriod;
        private Label labelExecutionPeriod;
        private ToolStripMenuItem toolStripMenuItem_ProtectSettingsIndividual;
        private ToolStripMenuItem ToolStripMenuItem_ProtectSettingsGeneral;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem_SettingsIndividual;
        private ToolStripMenuItem toolStripMenuItem_SettingsGeneral;
        private CollapsablePanel collapsPnlPhysSignals;
        private DataGridView dgvPhysSignals;
        private DataGridViewTextBoxColumn clmnPhysInput;
        private DataGridViewComboBoxColumnEx clmnPhysOutput;
        private DataGridViewTextBoxColumn clmnSetting;
        /// <summary>
        /// clmnValue is the anchor after which the constructor inserts the per-group value columns.
        /// </summary>
        private DataGridViewTextBoxColumn clmnValue;
        /// <summary>
        /// clmnMinimum and clmnMaximum get a double ValueType and the N4 format in the constructor.
        /// </summary>
        private DataGridViewTextBoxColumn clmnMinimum;
        private DataGridViewTextBoxColumn clmnMaximum;
        private DataGridViewComboBoxObjectListColumn clmnSettingUnit;
        private DataGridViewCheckBoxNoCacheColumn clmnUniqRange;
        private DataGridViewTextBoxColumn clmnDescription;
        /// <summary>
        /// Designer component container.
        /// </summary>
        private IContainer components = null;
    }
}
