/*
 * A WinForms view, declared partial, that lists the configuration's blocks in a list view and
 * shows the selected block's parameters in grids and specialised sub-views. The constructor builds
 * a fixed six-row general-parameters grid, replaces its value cells with combo boxes and sets
 * column value types. OnInitalizing then hands the shared command manager to the sub-views and
 * fills the cassette combo from the library config. OnWiringCzgEvents and OnUnwiringCzgEvents
 * attach and detach four block-list handlers, which reload the list, rename an item or refresh one
 * relay cell. ReloadBlocksList rebuilds the list sorted by name, restores the previous selection
 * or picks the first block, registers output blocks with the matrix and refreshes the parameter
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.UUtils;
using Melrevio.MnemoArt;

namespace Melrevio.CZGForms
{
    public partial class BlocksView2 : CzgDocumentView2
    {
        #region DATA MEMBERS

        /// <summary>
        /// Filled in OnInitalizing from the library limits' MaxModuleBinaryInput.
        /// </summary>
        private int MaxInputBlock;
        /// <summary>
        /// The eight threshold, voltage and current columns collected in the constructor, so one
        /// call can give them all an int value type.
        /// </summary>
        private List<DataGridViewColumn> ProgrammableColumns;

        // Номера строк таблицы общих параметров блока.
        private const int BlockGeneralParametersCount = 6;
        /// <summary>
        /// Each index names a row of the general-parameters grid, where column 0 holds the label
        /// and column 1 the value. All indices must stay below BlockGeneralParametersCount, because
        /// the grid is given exactly that many rows.
        /// </summary>
        private const int RowIndex_BlockName = 0;
        private const int RowIndex_LibBlock = 1;
        private const int RowIndex_BlockCassette = 2;
        private const int RowIndex_BlockAddressInTheBus = 3;
        private const int RowIndex_ConsoleAddress = 4;
        private const int RowIndex_EthernetInterfaceSv = 5;

        public const int IndBlockID = 99;       // ID для произвольного индикаторного блока без реле

        // Номер столбца для настройки ДВ в групповых параметрах выключателей
        private const int SgrGroupWithDVxSettingsTemplateColumnIndex = 1;

        #endregion

        /// <summary>
        /// The getter returns the Tag of the first selected list item, cast to a block, or null
        /// when nothing is selected.
        /// </summary>
        protected Melrevio.CZGLib.CZG2.Blocks.CzgBlock2 CurrentBlock {
            get {
                return lstVwBlocks.SelectedItems.Count > 0
                            ? (Melrevio.CZGLib.CZG2.Blocks.CzgBlock2)lstVwBlocks.SelectedItems[0].Tag
                            : null;
            }
            set {
                // Selection is cleared first, so assigning null or a block that is not in the list
                // leaves nothing selected.
                lstVwBlocks.SelectedItems.Clear();

                if (value == null) return;
                // This check keeps Single below from throwing when the block has no list item.
                if (lstVwBlocks.Items.Cast<ListViewItem>()
                    .All(x => GetListItemBlock(x) != value)) return;

                // Single throws if two items carry the same block; ReloadBlocksList adds each
                // block only once.
                lstVwBlocks.Items.Cast<ListViewItem>()
                    .Single(x => GetListItemBlock(x) == value)
                    .Selected = true;

                lstVwBlocks.FocusedItem = GetBlockListItem(value);
            }
        }

        private bool _isVInputOpKeys = false;
        private bool Ver4510 {
            get {
                return (CZGConfig.ConfigType == CzgConfigType.v07_Cf_Target_FreqIndependent &&
                       CZGConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.1.0");
            }
        }

        private bool _lstVwBlocksResized;
        private bool _needUpdate;
        public EventHandler BlockRemoveHandler = null;

        #region Controls
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private ToolStrip toolStripBlockList;
        private ListView lstVwBlocks;
        private ColumnHeader columnHeader1;
        private SplitContainer splitContainer2;
        private Label label1;
        private DataGridView dataGrdVwBlockGeneralParameters;
        private Label lblBlockOtherParameters;
        private DataGridView dataGrdVwBlockBits;
        private DataGridView dataGridControlModeBlocks;
        private ToolStripButton toolStripButtonRemoveBlocks;
        private ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actRemoveBlocks;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private Panel panelBlockParams;
        private SensorAdcChannelsParametersEditor sensorAdcChannelsParametersEditor;
        private WaveBlockView waveBlockView;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;

        private IndicationBlockBitsView indicationBlockBitsView;
        private ContextMenuStrip contextMenuStripBlockBit;
        private ToolStripMenuItem toolStripMenuItemInsert;
        private ToolStripMenuItem toolStripMenuItemCopy;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private SyncBlockView syncBlockView;
        private NetworkSensorBlock networkSensorBlockView;
        private Panel panelBlockBits;
        private CheckBox checkBoxImpulseMode;
        private ContextMenuStrip contextMenuStripIndicationBlockBits;
        private ToolStripMenuItem ToolStripMenuItem_Copy;
        private ToolStripMenuItem ToolStripMenuItem_Insert;
        private ToolStripMenuItem ToolStripMenuItemClearName;
        private ToolStripLabel toolStripLabel1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private VirtualAnalogBlockView virtualAnalogBlockView;
        private Panel panelSVParams;
        private ComboBox cbAvailableAgePackets;
        private Label label2;
        private SVBlockView svBlockView;
        private DataGridViewTextBoxColumn colCommonParamsName;
        private DataGridViewTextBoxColumn colCommonParamsValue;
        private TransceiverBlockView transceiverBlockView;
        private ToolStripMenuItem toolStripMenuItemSetBlocksName;
        private ComboBox comboBoxSettingsTemplate;
        private Label labelSettingsTemplate;
        private DataGridView dataGridViewSwitchgearControl;
        private ToolStripMenuItem groupSettingToolStripMenuItem;
        private Crad.Windows.Forms.Actions.Action actionGroupSetting;                                     
        private DataGridViewTextBoxColumn columnIndex;        
        private DataGridViewTextBoxColumn columnModule;
        private DataGridViewTextBoxColumn columnStateOutRelay;
        private DataGridViewComboBoxColumn columnDelaysOutRelay;                   
        private DataGridViewTextBoxColumn columnStateDiscreteInput;      
        private DataGridViewTextBoxColumn columnModuleErrors;
        private DataGridViewTextBoxColumn columnDelaysDiscreteInput;
        private DataGridViewCheckBoxNoCacheColumn columnInverseDV;
        private DataGridViewTextBoxColumn columnMaxWorkDtUUK;
        private DataGridViewTextBoxColumn columnWorkDtUUK;
        private DataGridViewComboBoxColumn presetDIColumn;
        private Button buttonDISettings;

        private System.Windows.Forms.Panel panelBase;
        private AdcSplashSensorView adcSplashSensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnBit;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnBitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnBlockBitWorkDtInMs;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnBlockBitReturnDtInMs;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnRelay;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnBlockBitBelonging;

        private DataGridViewCheckBoxNoCacheColumn clmnPulse;
        private DataGridViewTextBoxColumn clmnThreshold;
        private DataGridViewTextBoxColumn clmnReleaseThreshold;
        private DataGridViewTextBoxColumn clmnStartImpulsVoltage;
        private DataGridViewTextBoxColumn clmnRestartImpulsVoltage;
        private DataGridViewTextBoxColumn clmnCurrentDuration;
        private DataGridViewTextBoxColumn clmnCurrentAmp;
        private DataGridViewTextBoxColumn clmnTriggeredCurrent;
        private DataGridViewTextBoxColumn clmnUnTriggeredCurrent;

        private DataGridViewComboBoxColumn columnPresetDIBlocks;

        private FlowLayoutPanel panelSettingsTemplate;
        #endregion Controls

        #region Initializations
        public BlocksView2() {
            // Must run first: every control touched below is created here.
            InitializeComponent();
            // Order matters further down: these columns are all set to int, and two of them are
            // then switched to double. Swapping those two steps would leave the current columns as
            // int.
            ProgrammableColumns = new List<DataGridViewColumn>() {
                clmnThreshold,
                clmnReleaseThreshold,
                clmnStartImpulsVoltage,
                clmnRestartImpulsVoltage,
                clmnCurrentDuration,
                clmnCurrentAmp,
                clmnTriggeredCurrent,
                clmnUnTriggeredCurrent
            };

            // fill 0 column
            dataGrdVwBlockGeneralParameters.RowCount = BlockGeneralParametersCount;
            // Column 0 gets the localized row labels; column 1 receives the block's values.
            dataGrdVwBlockGeneralParameters[0, RowIndex_BlockName].Value = Resources.BlocksView2_BlocksView2_Наименование;
            dataGrdVwBlockGeneralParameters[0, RowIndex_LibBlock].Value = Resources.BlocksView2_BlocksView2_Библ__блок;
            // The library-block combo shows LzgBlockItem.Name and stores LzgBlockItem.LzgBlock.
            // The member names come from expressions, so a property rename is carried along.
            var cell0_0 = new DataGridViewComboBoxCell();
            dataGrdVwBlockGeneralParameters[1, RowIndex_LibBlock] = cell0_0;
            cell0_0.DisplayMember = StaticReflection.GetMemberName<LzgBlockItem> (e => e.Name);
            cell0_0.ValueMember = StaticReflection.GetMemberName<LzgBlockItem> (e => e.LzgBlock);

            dataGrdVwBlockGeneralParameters[0, RowIndex_BlockCassette].Value = Resources.BlocksView2_BlocksView2_Кассета;
            // for rows 2,3
            var cell0_1 = new DataGridViewComboBoxCell();
            // The default text cell is disposed before a combo cell takes its place.
            dataGrdVwBlockGeneralParameters[1, RowIndex_BlockCassette].Dispose();
            dataGrdVwBlockGeneralParameters[1, RowIndex_BlockCassette] = cell0_1;
            cell0_1.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            // These names are bound as strings and must match the properties of the
            // LzgCassetteViewModel items set as the data source in OnInitalizing.
            cell0_1.DisplayMember = "Name";
            cell0_1.ValueMember = "Cassette";

            dataGrdVwBlockGeneralParameters[0, RowIndex_BlockAddressInTheBus].Value = Resources.BlocksView2_BlocksView2_Адрес_блока_на_шине;
            var cell0_2 = new DataGridViewComboBoxCell();
            dataGrdVwBlockGeneralParameters[1, RowIndex_BlockAddressInTheBus].Dispose();
            dataGrdVwBlockGeneralParameters[1, RowIndex_BlockAddressInTheBus] = cell0_2;
            cell0_2.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            // No display or value member is set, so bus-address items are shown as they are and
            // hold int values.
            cell0_2.ValueType = typeof(int);
            
            dataGrdVwBlockGeneralParameters[0, RowIndex_ConsoleAddress].Value = Resources.BlockView2_ConsoleAddr;
            var cell0_4 = new DataGridViewComboBoxCell();
            dataGrdVwBlockGeneralParameters[1, RowIndex_ConsoleAddress].Dispose();
            dataGrdVwBlockGeneralParameters[1, RowIndex_ConsoleAddress] = cell0_4;
            cell0_4.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            // The console-address cell stays editable but is painted in the read-only background
            // colour.
            cell0_4.ReadOnly = false;
            cell0_4.Style.BackColor = Features.ReadOnlyCellBackColor;
            cell0_4.ValueType = typeof (int);

            // The chained assignment gives both delay columns the int type.
            columnBlockBitWorkDtInMs.ValueType =
            columnBlockBitReturnDtInMs.ValueType = typeof(int);

            // All eight programmable columns become int here; the next statement switches the two
            // current columns to double.
            ProgrammableColumns.Each(x => x.ValueType = typeof(int));

            clmnTriggeredCurrent.ValueType =
            clmnUnTriggeredCurrent.ValueType = typeof(double);

            columnBitName.ValueType = typeof(string);

            dataGrdVwBlockGeneralParameters[0, RowIndex_EthernetInterfaceSv].Value = Resources.BlockNetworkInterfaces;
            var cell0_5 = new DataGridViewComboBoxCell();
            dataGrdVwBlockGeneralParameters[1, RowIndex_EthernetInterfaceSv].Dispose();
            dataGrdVwBlockGeneralParameters[1, RowIndex_EthernetInterfaceSv] = cell0_5;
            cell0_5.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            // Binds to Name and EthernetInterfaceSv on whatever items are later set as this cell's
            // data source.
            cell0_5.DisplayMember = "Name";
            cell0_5.ValueMember = "EthernetInterfaceSv";

            // The bit panel and the type-specific editors start hidden; fill docking lets
            // whichever one is shown take the whole parameter area.
            panelBlockBits.Visible = false;
            panelBlockBits.Dock = DockStyle.Fill;


            dataGridViewSwitchgearControl.Visible = false;

            sensorAdcChannelsParametersEditor.Visible = false;
            sensorAdcChannelsParametersEditor.Dock = DockStyle.Fill;

            indicationBlockBitsView.Visible = false;
            indicationBlockBitsView.Dock = DockStyle.Fill;

            networkSensorBlockView.Visible = false;

            // Enumerable.Range(1,10) yields the values 1 through 10, which are boxed to objects
            // for the combo items.
            cbAvailableAgePackets.Items.AddRange(Enumerable.Range(1,10).Cast<object>().ToArray<object>());

            //Параметры ДВ 
            columnInverseDV.ValueType = typeof(bool);
            // The chained assignment gives both work-time columns the double type.
            columnWorkDtUUK.ValueType =
            columnMaxWorkDtUUK.ValueType = typeof(double);


            // Both preset columns display Name and store Value, a CzgProgrammableValue.
            presetDIColumn.DisplayMember = "Name";
            presetDIColumn.ValueMember = "Value";
            presetDIColumn.ValueType = typeof(CzgProgrammableValue);


            columnPresetDIBlocks.DisplayMember = "Name";
            columnPresetDIBlocks.ValueMember = "Value";
            columnPresetDIBlocks.ValueType = typeof(CzgProgrammableValue);

            // Key and Value match KeyValuePair items, so the combo shows the key text and yields
            // the paired value.
            comboBoxSettingsTemplate.DisplayMember = "Key";
            comboBoxSettingsTemplate.ValueMember = "Value";

            // Relay delay cells hold KeyValuePair<string, IPhysicalValue> entries; an empty cell
            // shows the localized None text through NullValue.
            columnDelaysOutRelay.DisplayMember = "Key";
            columnDelaysOutRelay.ValueMember = "Value";
            columnDelaysOutRelay
                .ValueType = typeof (KeyValuePair<string, IPhysicalValue>);
            columnDelaysOutRelay.DefaultCellStyle.NullValue = Resources.BlocksView2_None;
        }

        protected override void OnInitalizing()
        {
            // The base call runs first; CZGConfig and CzgCommandManager are read immediately
            // afterwards.
            base.OnInitalizing();

            // Every sub-view gets the same command manager, so their edits go into one command
            // log. svBlockView also receives the config.
            networkSensorBlockView.CommandsLog = CzgCommandManager;

            sensorAdcChannelsParametersEditor.CommandsLog = CzgCommandManager;

            indicationBlockBitsView.CzgCommandManager = CzgCommandManager;

            syncBlockView.CzgCommandManager = CzgCommandManager;
            svBlockView.CzgCommandManager = CzgCommandManager;
            svBlockView.CZGConfig = CZGConfig;
            waveBlockView.CzgCommandManager = CzgCommandManager;

            adcSplashSensor.CzgCommandManager = CzgCommandManager;
            transceiverBlockView.CzgCommandManager = CzgCommandManager;

            //Выбор фильтра кассеты
            var cell = (DataGridViewComboBoxCell)dataGrdVwBlockGeneralParameters[1, RowIndex_BlockCassette];

            // Each library cassette is wrapped in a view model. Any whose name contains "C1" is
            // dropped; because this is a substring test, "C10" would be dropped too.
            cell.DataSource = CZGConfig.LZGConfig.CassetteList
                .Select(cassette => new LzgCassetteViewModel(cassette))
                .Where(x => !x.Name.Contains("C1")).ToList();

            // Selects the stored packet age limit among the items 1 to 10 added in the
            // constructor.
            cbAvailableAgePackets.SelectedItem = CZGConfig.Soft.SmvPackageAgeLimit;
            MaxInputBlock = CZGConfig.LZGConfig.LimitsList.MaxModuleBinaryInput;
        }

        protected override void OnWiringCzgEvents()
        {
            // The base wiring runs first, then the four block-list handlers are attached.
            base.OnWiringCzgEvents();

            CZGConfig.BlockList.BlockAdded += BlockList_BlockAdded;
            CZGConfig.BlockList.BlockRemoved += BlockList_BlockRemoved;
            CZGConfig.BlockList.BlockNameChanged += BlockList_BlockNameChanged;
            CZGConfig.BlockList.BlockBitRelayChanged += BlockList_BlockBitRelayChanged;
        }

        protected override void OnUnwiringCzgEvents()
        {
            // Detaches exactly the four handlers attached in OnWiringCzgEvents, before the base
            // unwiring runs, which is the reverse of the wiring order.
            CZGConfig.BlockList.BlockAdded -= BlockList_BlockAdded;
            CZGConfig.BlockList.BlockRemoved -= BlockList_BlockRemoved;
            CZGConfig.BlockList.BlockNameChanged -= BlockList_BlockNameChanged;
            CZGConfig.BlockList.BlockBitRelayChanged -= BlockList_BlockBitRelayChanged;

            base.OnUnwiringCzgEvents();
        }

        private void BlockList_BlockAdded(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // Any addition rebuilds the whole list, keeping the name order and the previous
            // selection.
            ReloadBlocksList();
        }

        private void BlockList_BlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // Removals are ignored while the block list reports InBatchChanging, so a batch
            // removal does not rebuild the list once per block.
            if (CZGConfig.BlockList.InBatchChanging) return;
            ReloadBlocksList();
        }

        private void BlockList_BlockNameChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            CzgBlock2 block = e.Element;
            var item = GetBlockListItem(block);
            if (block != null)
            {
                // The item text is updated in place without re-sorting. The name cell is rewritten
                // only when the renamed block is the one being shown.
                if (item != null) item.Text = block.Name;
                if (block == CurrentBlock) dataGrdVwBlockGeneralParameters[1, RowIndex_BlockName].Value = block.Name;
            }
        }

        private void BlockList_BlockBitRelayChanged(object sender, CzgObjectEventArgs<CzgRelayBlockCircuit> e) {
            CzgRelayBlockCircuit biBlockBit = e.Element;
            var block = biBlockBit.Owner;

            // Only the displayed block's grid is touched. The circuit's Index is used as the row,
            // so grid rows must follow circuit order.
            if (block != CurrentBlock) return;
            dataGrdVwBlockBits[ColumnRelay.Index, biBlockBit.Index].Value = biBlockBit.Relay;
        }

        protected override void OnUpdatingView()
        {
            // The base update runs first, then the block list is rebuilt.
            base.OnUpdatingView();
            ReloadBlocksList();
        }

        private void ReloadBlocksList()
        {
            // The selection is captured before Items.Clear, which would discard it.
            IList<CzgBlock2> prevSelectedBlocks = GetSelectedBlocks();

            // BeginUpdate suspends redrawing while items are replaced; EndUpdate in the finally
            // block resumes it even if building the list throws.
            lstVwBlocks.BeginUpdate();
            try
            {
                lstVwBlocks.Items.Clear();
                var blocks = GetBlocksSortedByName();
                foreach (CzgBlock2 block in blocks)
                {
                    ListViewItem item = lstVwBlocks.Items.Add(block.Name);
                    // The Tag keeps the block, which CurrentBlock and GetListItemBlock read back.
                    item.Tag = block;
                }
            }
            finally
            {
                lstVwBlocks.EndUpdate();
            }

            // The earlier selection is restored when there was one. Otherwise the first block is
            // selected, or nothing when the list is empty.
            if (prevSelectedBlocks.Count > 0)
            {
                SetSelectedBlocks(prevSelectedBlocks);
            }
            else
            {
                CurrentBlock = lstVwBlocks.Items.Count > 0
                                       ? GetListItemBlock(lstVwBlocks.Items[0])
                                       : null;
            }
            // Each block in DigitalOutputCircuitBlockList is passed to the matrix's AddOutputBlock
            // with false as the second argument.
            var outputs = CZGConfig.BlockList.DigitalOutputCircuitBlockList;
            foreach (var output in outputs) CZGConfig.Matrix.AddOutputBlock(output, false);
            // This runs last so the parameter grids reflect the final selection.
            UpdateCurrentBlockParametersView();
        }
        #endregion
    }
}
