/*
 * Switch control entries of the CZG configuration are edited in two grids: the switch list and a
 * parameter grid, with resource, phase-factor and operation-degree editors beside them. The
 * constructor builds the designer controls and keeps the parameter column's designer width.
 * OnInitalizing runs InitializeView, which binds grid columns to data properties and shows, hides
 * and fills columns according to the configuration version and the merged-resource setting. It
 * also hands the shared command manager and a cell validation handler to the child editors, and
 * OnUninitalizing takes them back. ApplyLicensePermissions turns editing on or off by license and
 * generator version, and setting IsUpdating disables the switch grid.
 */
namespace Melrevio.CZGForms
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Controls;
    using CZGLib;
    using CZGLib.CZG;
    using CZGLib.CZG2;
    using CZGLib.CZG.Switch;
    using CZGLib.LZG;
    using CZGLib.LZG2;
    using Melrevio.Common;
    using Syrotec.AltFXtension;
    using ViewModels;

    /// <summary>
    /// Форма редактирования выключателей
    /// </summary>
    public partial class SwitchControlForm : CzgDocumentView2
    {
        private List<ComboBoxDataItem> _imosDs;
        private List<ComboBoxDataItem> _circuitsDs;
        private List<ComboBoxDataItem> _regEnabledImosDs;
        private List<ComboBoxDataItem> _switchTypeSourceDs;
        private List<ComboBoxDataItem> _switchTypeSourceStateDs;
        private List<ComboBoxDataItem> _inDpsGooseDs;
        private List<ComboBoxDataItem> _inSpsGooseDs;
        private List<ComboBoxDataItem> _switchTypeSourceStateDs4511;
        private int _selectSwitchIndex;
        private const int ThreePhaseSwitch = 3;
        private const int OnePhaseSwitch = 1;
        /// <summary>
        /// Taken in the constructor before InitializeView may widen clmnParam, so the width added
        /// later always starts from the designer width and not from an already widened one.
        /// </summary>
        private int _clmnParamDefaultWidth;
        private const int maxInstLn = 9999999;

        private DataGridView dtGrdVwSwitchControl;
        private ToolStrip toolStripSwitchControl;
        private ToolStripButton tsBtnAdd;
        private ToolStripButton toolStripButtonRemoveSwitchControl;
        private Crad.Windows.Forms.Actions.ActionList actionList;
        private Crad.Windows.Forms.Actions.Action actionAddSwitchControl;
        private Crad.Windows.Forms.Actions.Action actionRemoveSwitchControl;
        private ToolStripLabel tsLabelLocalControl;
        private ToolStripComboBox tscbLocalControl;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn4;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn5;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn6;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn7;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn9;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn10;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn11;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn12;
        private DataGridView dataGridViewParams;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private Crad.Windows.Forms.Actions.Action actionMoveUpSwitchControl;
        private Crad.Windows.Forms.Actions.Action actionMoveDownSwitchControl;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private SplitContainer splitContainer1;
        private AssistantEditor findImos;
        private TabControl tabControlParams;
        private TabPage tabPageParam;
        private TabPage tabPageResource;
        private Panel pnlSwitchProperties;
        private CollapsablePanel collapsPnlSwitchOperationDegrees;
        private Splitter splitter1;
        private CollapsablePanel collapsablePanelSignalImosState;
        protected SwitchPhaseOnOffFactorEditor switchPhaseOnFactorEditor;
        private Splitter splitterSwitchOnTable;
        private CollapsablePanel collapsPnlSwitchOnTable;
        private SwitchResourceControl switchResCntrlOn;
        private Splitter splitterSwitchOffTable;
        private CollapsablePanel collapsPnlSwitchOffTable;
        private SwitchResourceControl switchResCntrlOff;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanelParams;
        private ComboBox comboBoxSwitchVectors;
        private Label labelSwitchVectors;
        private SwitchOperationDegreeEditor switchOperationDegreeEditor;
        private CollapsablePanel collapsPnlSignalsDelays;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private TextBox txtBxDT2;
        private TextBox txtBxDT1;
        private Label label3;
        private ComboBox cmbStartResCalc;
        private Label lbSynchStartSignals;
        private TextBox textBox1;
        private DataGridViewTextBoxColumnEx clmnParam;
        private DataGridViewTextBoxColumnEx clmnAdds;
        private DataGridViewComboBoxColumnEx clmnStateSourceType;
        private DataGridViewComboBoxColumn clmnValue;
        private DataGridViewTextBoxColumn ColumnNo;
        private DataGridViewTextBoxColumn clmnSwitchName;
        private DataGridViewComboBoxColumn clmnType;
        private DataGridViewComboBoxColumn clmnSubType;
        private DataGridViewTextBoxColumn columnPrefixLN;
        private DataGridViewTextBoxColumn columnClassLN;
        private DataGridViewTextBoxColumn columnInstanceLN1;
        private DataGridViewTextBoxColumn columnInstanceLN2;
        private DataGridViewTextBoxColumn columnInstanceLN3;
        private DataGridViewTextBoxColumn columnInstanceLN4;
        private DataGridViewComboBoxColumn columnLN;
        private DataGridViewComboBoxColumn clmnInterface;
        private DataGridViewComboBoxColumn clmnProtocol;
        private DataGridViewComboBoxColumn clmnCommunicationInterface;
        private DataGridViewComboBoxColumn clmnProgramProtokol;
        private DataGridViewComboBoxColumn clmnControlModel;
        private DataGridViewComboBoxColumn clmnSwitch;
        private DataGridViewComboBoxColumn clmnSwitchType;

        private int _oldSwitchIndex = -1;

        /// <summary>
        /// Keyed by an int, like controlModelfDictionary; no entries are added in this code.
        /// </summary>
        private Dictionary<int, List<ComboBoxDataItem>> interfaceDictionary = new Dictionary<int, List<ComboBoxDataItem>>();

        /// <summary>
        /// Keyed by protocol Index + 1, the same number stored as Val in the clmnProtocol items, so
        /// a row's Protocol value finds its protocol's control-model list here.
        /// </summary>
        private Dictionary<int, List<ComboBoxDataItem>> controlModelfDictionary = new Dictionary<int, List<ComboBoxDataItem>>();

        /// <summary>
        /// Designer container for components created by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// True when the hard logic may be edited: IEC 61850 control is then offered as the switch
        /// control protocol. Off unless the host sets it.
        /// </summary>
        public bool EnabledChangeHardLogic { get; set; }

        /// <summary>
        /// InitializeComponent must come first: every later line uses the controls it creates.
        /// </summary>
        public SwitchControlForm() : base()
        {
            InitializeComponent();

            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(this.dtGrdVwSwitchControl, true);//Устанавливаем - Для исключения мерцания
            // With AutoGenerateColumns off, binding a DataSource adds no column per public
            // property; only the designer columns appear, tied to properties through
            // DataPropertyName in InitializeView.
            dtGrdVwSwitchControl.AutoGenerateColumns = false;

            dataGridViewParams.AutoGenerateColumns = false;
            // Same rule for the parameter grid, whose rows come from its own DataSource.
            _clmnParamDefaultWidth = this.clmnParam.Width;


        }

        /// <summary>
        /// The base step runs first, and only then InitializeView builds the columns and data
        /// sources.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            this.InitializeView();
        }

        /// <summary>
        /// Editing is allowed only for the Pro, Free5A, Free2A and Unknown licenses; any other
        /// license hides and disables adding and removing switch controls.
        /// </summary>
        protected override void ApplyLicensePermissions()
        {
            base.ApplyLicensePermissions();
            //Если пролицензии запрещено редактировать
            var readOnly =
                !License.In(CzgGeneratorLicense.Pro, CzgGeneratorLicense.Free5A, CzgGeneratorLicense.Free2A,
                    CzgGeneratorLicense.Unknown);

            // Chained assignment: both actions get the same visibility, and the next line gives
            // them the same enabled state.
            this.actionRemoveSwitchControl.Visible = this.actionAddSwitchControl.Visible = !readOnly;
            this.actionAddSwitchControl.Enabled = this.actionRemoveSwitchControl.Enabled = !readOnly;

            //Тип присоединения
            clmnType.ReadOnly = ((IsFreeRPAIntGeneratorVersion || IsFreeGeneratorVersion || IsProGeneratorVersion) || IsNoneGeneratorVersion);
            // A grey Control background shows the connection type column as not editable.
            if (clmnType.ReadOnly) clmnType.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;

            // Rewritten, the condition is Free || Pro || None: the block runs for the free, pro
            // and none generator versions and is skipped for every other version.
            if ((false == IsFreeGeneratorVersion && false == IsProGeneratorVersion && false == IsNoneGeneratorVersion) == false)
            {
                // In these versions the switch, position-signalling and switch-type columns are
                // locked and greyed.
                clmnSwitch.ReadOnly = clmnSubType.ReadOnly = clmnSwitchType.ReadOnly = true;
                clmnSwitch.DefaultCellStyle.BackColor = clmnSubType.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;

                // Only the Pro version may add or remove points in the on/off resource tables and
                // change local control; Free and None get false for all three.
                switchResCntrlOff.AllowUserToAddRemovePoints = switchResCntrlOn.AllowUserToAddRemovePoints = tscbLocalControl.Enabled = IsProGeneratorVersion;

                clmnSwitchType.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;

                // Both table panels get the same collapsable height of 170.
                collapsPnlSwitchOnTable.CollapsableHeight = collapsPnlSwitchOffTable.CollapsableHeight = 170;
            }

        }

        /// <summary>
        /// The setter also calls UpdateUI, so the switch grid is disabled while an update runs and
        /// enabled again when the flag is cleared.
        /// </summary>
        public override bool IsUpdating
        {
            get
            {
                return base.IsUpdating;
            }

            set
            {
                base.IsUpdating = value;
                UpdateUI();
            }
        }

        private void UpdateUI()
        {
            this.dtGrdVwSwitchControl.Enabled = !IsUpdating;
        }

        /// <summary>
        /// Unbinds both grids, then sets each column's display, value and bound property, with
        /// version checks choosing which columns appear and what they list.
        /// </summary>
        private void InitializeView()
        {
            this.dtGrdVwSwitchControl.DataSource = null;
            this.dataGridViewParams.DataSource = null;
            // czgVersion is compared with version strings through its type's own >= and <
            // operators; every feature gate below uses it.
            var czgVersion = this.CZGConfig.CzgVersion;


            // Combo columns show ComboBoxDataItem.Txt and store ComboBoxDataItem.Val in the bound
            // property; the later combo columns follow the same pattern.
            this.clmnType.DisplayMember = "Txt";
            this.clmnType.ValueMember = "Val";
            this.clmnType.DataPropertyName = "Type";

            if (czgVersion >= "4.5.0.3")
            {
                // Names are looked up as switchSubTypeNames[(int)x], so every SwitchControlSubType
                // value, cast to int, must index this three-entry array.
                var switchSubTypeNames = new[] { Properties.Resources.SwitchControlForm_SubType0, Properties.Resources.SwitchControlForm_SubType1, Properties.Resources.SwitchControlForm_SubType2 };
                if (czgVersion >= "4.5.0.8")
                {
                    switchSubTypeNames = new[] { Properties.Resources.SwitchControlForm_Common, Properties.Resources.SwitchControlForm_reserve, Properties.Resources.SwitchControlForm_Per_phase };
                    clmnSubType.HeaderText = Properties.Resources.SwitchControlForm_Position_signaling;
                    clmnSubType.Width = 90;
                }

                this.clmnSubType.DisplayMember = "Txt";
                this.clmnSubType.ValueMember = "Val";
                var subTypes = ((SwitchControlSubType[])Enum.GetValues(typeof(SwitchControlSubType))).Cast<SwitchControlSubType>();
                var subTypeDs = subTypes.Select(x => new ComboBoxDataItem() { Txt = switchSubTypeNames[(int)x], Val = x }).ToList();
                // Enum.GetValues lists values in ascending order, so index 1 is the entry named
                // reserve; e.g. [Common, reserve, Per phase] becomes [Common, Per phase].
                if (czgVersion >= "4.5.0.8") subTypeDs.RemoveAt(1);
                this.clmnSubType.DataSource = subTypeDs;
                this.clmnSubType.DataPropertyName = "SubType";
            }
            else this.clmnSubType.Visible = false;

            if (czgVersion < "4.5.0.9")
            {
                this.clmnAdds.Visible = false;
                this.clmnParam.Width = _clmnParamDefaultWidth + this.clmnAdds.Width;
            }

            this.clmnInterface.DisplayMember = "Txt";
            this.clmnInterface.ValueMember = "Val";
            // Stored Interface values are the list Index plus one; e.g. the interface with Index 0
            // is stored as 1.
            this.clmnInterface.DataSource = CZGConfig.LZGConfig.ProgrammInterfaceList.Select(x => new ComboBoxDataItem() { Txt = x.Name, Val = x.Index + 1 }).ToList();
            this.clmnInterface.DataPropertyName = "Interface";

            this.clmnProtocol.DisplayMember = "Txt";
            this.clmnProtocol.ValueMember = "Val";
            // Protocol values are one-based the same way, matching the keys of
            // controlModelfDictionary.
            this.clmnProtocol.DataSource = CZGConfig.LZGConfig.ProgramProtocols.Select(x => new ComboBoxDataItem() { Txt = x.Name, Val = x.Index + 1 }).ToList();
            this.clmnProtocol.DataPropertyName = "Protocol";

            this.clmnSwitch.DisplayMember = "Txt";
            this.clmnSwitch.ValueMember = "Val";
            this.clmnSwitch.DataSource = GetSwitchDataSource(null);
            this.clmnSwitch.DataPropertyName = "SwitchIdx";

            this.clmnSwitchName.DataPropertyName = "SwitchName";
            this.ColumnNo.DataPropertyName = "Index";

            // Cleared first so rebuilding leaves no control-model lists from an earlier run.
            controlModelfDictionary.Clear();
            foreach (var protocol in CZGConfig.LZGConfig.ProgramProtocols)
            {
                // A protocol with a ControlModelSection contributes its control models;
                // ControlModelMbSection is added under the same key.
                if (protocol.ControlModelSection != null)
                    controlModelfDictionary.Add(protocol.Index + 1, protocol.ControlModelSection.Select(x => new ComboBoxDataItem { Txt = x.Name, Val = x }).ToList());
                if (protocol.ControlModelMbSection != null)
                    controlModelfDictionary.Add(protocol.Index + 1, protocol.ControlModelMbSection.Select(x => new ComboBoxDataItem { Txt = x.Name, Val = x }).ToList());
            }


            // The control model column is shown only from 4.5.0.2.
            this.clmnControlModel.Visible = CZGConfig.CzgVersion >= "4.5.0.2";
            this.clmnControlModel.DisplayMember = "Txt";
            this.clmnControlModel.ValueMember = "Val";
            if (czgVersion < "4.5.0.6")
            {
                this.clmnControlModel.DataSource = CZGConfig.LZGConfig.CtlModelList.Select(x => new ComboBoxDataItem() { Txt = x.Name, Val = x }).ToList();
            }
            this.clmnControlModel.DataPropertyName = "CtlModel";

            // Only display and value members are set for clmnValue; no data source is given here.
            this.clmnValue.DisplayMember = "Txt";
            this.clmnValue.ValueMember = "Val";

            this.clmnProgramProtokol.DisplayMember = "Txt";
            this.clmnProgramProtokol.ValueMember = "Val";
            if (czgVersion >= "4.5.0.6")
            {
                this.clmnProgramProtokol.Visible = this.clmnCommunicationInterface.Visible = true;
                this.clmnCommunicationInterface.DisplayMember = "Txt";
                this.clmnCommunicationInterface.ValueMember = "Val";

                this.clmnProgramProtokol.DataPropertyName = "ProgramProtokol";
                this.clmnCommunicationInterface.DataPropertyName = "CommunicationInterface";
            }

            // In merged-resource mode the resource tab stays and the switch column is hidden; e.g.
            // a width of 1200 puts the splitter at 760.
            if (CZGConfig.SwitchControls.IsMergeSwitchResource)
            {
                splitContainer1.SplitterDistance = splitContainer1.Width - 440;//440 ширина панели выделения выключателей
                clmnSwitch.Visible = false;
            }
            else
            {
                // Without merged resources there is no resource tab to show.
                tabControlParams.TabPages.Remove(tabPageResource);
            }

            this.clmnSwitchType.Visible = CZGConfig.SwitchControls.IsMergeSwitchResource;
            this.clmnSwitchType.DisplayMember = "Txt";
            this.clmnSwitchType.ValueMember = "Val";
            if (CZGConfig.SwitchControls.IsMergeSwitchResource)
            {
                // One item per SwitchResourceType value, named by SwitchControlTypeNames.
                this.clmnSwitchType.DataSource = ((SwitchResourceType[])Enum.GetValues(typeof(SwitchResourceType))).Cast<SwitchResourceType>().
                    Select(x => new ComboBoxDataItem() { Txt = SwitchControlTypeNames.GetName(x), Val = x }).ToList();
                this.clmnSwitchType.DataPropertyName = "SwitchResourceType";

                // Without SwitchResurs4 limits, cmbStartResCalc gets no items and an
                // initialization error is logged instead.
                if (CZGConfig.LZGConfig.LimitsList.SwitchResurs4 != null)
                    this.cmbStartResCalc.DataSource = CZGConfig.LZGConfig.LimitsList.SwitchResurs4.Values.Select(x => x.Name).ToList();
                else LogInfo(Properties.Resources.ErrorInitializationParameters);
            }


            // Signal sources for switch positions: matrix inputs, incoming GOOSE DPS (MmsRead) or
            // the virtual inputs block.
            _switchTypeSourceDs = new List<ComboBoxDataItem>()
			                      	{
			                      		new ComboBoxDataItem{ Txt = Properties.Resources.ReceptionChainsProperties_Входы_матрицы, Val = SwitchSignalSourceType.None},
                                        new ComboBoxDataItem { Txt = Properties.Resources.SwitchControlForm_InGooseDPS, Val = SwitchSignalSourceType.MmsRead},
                                        new ComboBoxDataItem{ Txt = Properties.Resources.SwitchControlForm_BlockOfVirtualInputs, Val = SwitchSignalSourceType.VirtualInputs},
			                      	};

            // Five state sources: fast logic outputs, slow logic outputs as bool or double point,
            // and incoming GOOSE as bool or double point.
            _switchTypeSourceStateDs4511 = new List<ComboBoxDataItem>()
			                      	{
			                      		new ComboBoxDataItem{ Txt = Properties.Resources.FastLogicOutputs, Val = SwitchSignalSourceType.FastLogicOutputs},
			                      		new ComboBoxDataItem{ Txt = Melrevio.CZGLib.Properties.Resources.SlowLogicOutputsBool, Val = SwitchSignalSourceType.SlowLogicOutputsBool},
			                      		new ComboBoxDataItem{ Txt = Melrevio.CZGLib.Properties.Resources.SlowLogicOutputsDp, Val = SwitchSignalSourceType.SlowLogicOutputsDp},
			                      		new ComboBoxDataItem{ Txt = Melrevio.CZGLib.Properties.Resources.InGooseBool, Val = SwitchSignalSourceType.InGooseBool},
			                      		new ComboBoxDataItem{ Txt = Properties.Resources.InGooseDp, Val = SwitchSignalSourceType.InGooseDp},
			                      	};

            // | binds tighter than &&, so the is check guards both casts; the filter keeps None
            // and MmsRead and drops VirtualInputs.
            _switchTypeSourceStateDs = _switchTypeSourceDs.Where(s => (s.Val is SwitchSignalSourceType && ((SwitchSignalSourceType)s.Val) == SwitchSignalSourceType.None |
                                                                                        ((SwitchSignalSourceType)s.Val) == SwitchSignalSourceType.MmsRead
                ) ).ToList();

            // Every child editor uses the form's own command manager; the on/off resource controls
            // and the phase factor editor are detached again in OnUninitalizing.
            switchResCntrlOff.CzgCommandsManager = CzgCommandManager;
            switchResCntrlOn.CzgCommandsManager = CzgCommandManager;
            switchPhaseOnFactorEditor.CzgCommandsLog = CzgCommandManager;
            this.switchOperationDegreeEditor.CzgCommandsManager = CzgCommandManager;

            // регистрируем валидацию в таблицах состояний и ресурсов
            this.switchResCntrlOff.SwitchCellValidatingAction = this.switchResCntrlOff.SwitchCellValidatingAction + new Action<object, DataGridViewCellValidatingEventArgs>(SwitchResCntrlOnValidating);
            // Delegate + keeps any handler already on the action and appends
            // SwitchResCntrlOnValidating; the off table above gets the same handler.
            this.switchResCntrlOn.SwitchCellValidatingAction = this.switchResCntrlOn.SwitchCellValidatingAction + new Action<object, DataGridViewCellValidatingEventArgs>(SwitchResCntrlOnValidating);


            // Logical node columns bind to the PrefixLN, InstanceLN1–4 and ClassLn properties.
            this.columnPrefixLN.DataPropertyName = "PrefixLN";
            this.columnInstanceLN1.DataPropertyName = "InstanceLN1";
            this.columnInstanceLN2.DataPropertyName = "InstanceLN2";
            this.columnInstanceLN3.DataPropertyName = "InstanceLN3";
            this.columnInstanceLN4.DataPropertyName = "InstanceLN4";
            this.columnClassLN.DataPropertyName = "ClassLn";
            // columnLN stores a Bay value, and no data source is set for it here.
            this.columnLN.DisplayMember = "Txt";
            this.columnLN.ValueMember = "Val";
            this.columnLN.DataPropertyName = "Bay";
        }
        /// <summary>
        /// Clears the child editors' command references and validation actions before the base
        /// step; setting an action to null drops every handler on it, not just the one added in
        /// InitializeView.
        /// </summary>
        protected override void OnUninitalizing()
        {
            switchResCntrlOff.CzgCommandsManager = null;
            switchResCntrlOn.CzgCommandsManager = null;
            switchPhaseOnFactorEditor.CzgCommandsLog = null;

            switchResCntrlOff.SwitchCellValidatingAction = null;
            switchResCntrlOn.SwitchCellValidatingAction = null;

            base.OnUninitalizing();
        }
    }
}
