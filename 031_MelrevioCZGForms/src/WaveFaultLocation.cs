using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.CZG2.Blocks;
using System.Drawing;
using Crad.Windows.Forms.Actions;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Интерфейс конфигурационного файла ТОЧНЕЕ 
    /// </summary>
    public partial class WaveFaultLocation : CzgDocumentViewBase
    {
        /// <summary>
        /// Created in the constructor but empty until `OnInitalizing` gives it the configuration;
        /// the loaders rely on its row indices, current line and line index.
        /// </summary>
        private readonly WaveFaultLocationViewModel _viewModel;

        /// <summary>
        /// Obtained with an `as` cast, so it is null whenever `CZGConfig` is not a `CzgConfig2`;
        /// `LoadParametersLine` checks for that and returns early.
        /// </summary>
        public CzgConfig2 Config2
        {
            get
            {
                return CZGConfig as CzgConfig2;
            }
        }

        public IEnumerable<CzgChainGroup> threePhaseChainGroups;
        public IEnumerable<CzgChainGroup> threePhaseCurrentChainGroups;
        public IEnumerable<CzgChainGroup> threePhaseVoltageChainGroups;
        public IEnumerable<CzgImos2> imoses;
        public IEnumerable<CzgChain2> chainList;

        /// <summary>
        /// Number of rows in the high-frequency oscillography grid; every row index taken from the
        /// view model for that grid must lie in 0..5.
        /// </summary>
        private const int CountRowsHFOsciils = 6;
        /// <summary>
        /// Number of rows in the work-frame grid; the two row indices used for it must be 0 or 1.
        /// </summary>
        private const int CountRowsParamsWorkFrameOscills = 2;

        /// <summary>
        /// Static, so one value is shared by every instance of this view.
        /// </summary>
        public static int MaxParamLineCount { get; set; }

        private const int minParamLineCount = 0;

        public const string ArnValue = "internet.tele2.ru;";

        /// <summary>
        /// Fixed zero-based column positions of the serial port grid.
        /// </summary>
        private const int SerialPortColumnInterfaceName = 0;
        private const int SerialPortColumnIndexSpeed = 1;
        private const int SerialPortColumnIndexDataBytes = 2;
        private const int SerialPortColumnIndexParity = 3;
        private const int SerialPortColumnIndexStopBits = 4;

        /// <summary>
        /// Read through `Config2` on every access rather than cached, so it always reflects the
        /// configuration currently bound.
        /// </summary>
        private LzgLimitRange TimeOutLimit
        {
            get { return Config2.LZGConfig.LimitsList.TimeOutLimit; }
        }

        /// <summary>
        /// Like `TimeOutLimit`, looked up on each access from the LZG limits list of the current
        /// configuration.
        /// </summary>
        private LzgLimitRange AttemptCountLimit
        {
            get { return Config2.LZGConfig.LimitsList.AttemptCountLimit; }
        }

        private System.ComponentModel.IContainer components = null;

        private TabControl tabControlHfOscillohraph;
        private TabPage OscillographyPage;
        private TabPage LineParam;
        private Panel panelHfOcillographGrp;
        private Panel panelPilotConfig;
        private GroupBox pilotGroupBox;
        private DataGridView ParamWorkFrameOsillWawesdataGridView;
        private Panel panelStartOscillGrp;
        private GroupBox startSignalGroupBox;
        private Panel panelStartOscillpscope;
        private Panel panelOscilloscopeSignal;
        private ComboBox cmbxOscilloscopeTriggerSignal;
        private Panel panelLblStartOscill;
        private Label lblStartOscill;
        private Panel panelHfOscillParams;
        private GroupBox grpHfOscillograph;
        private DataGridView HightFreqOscilldataGridView;
        private Panel panelParameterLine;
        private SplitContainer splitParameterLines;
        private Panel panelLinesListBox;
        private ListBox LinesListBox;
        private ToolStrip toolStripLinesAction;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbRemove;
        private Panel panelControlLine;
        private Label lblControlLine;
        private Panel panelLineInformation;
        private Panel panelLineParam;
        private GroupBox grpNetWorkParameters;
        private GroupBox grpTwflDiscreteInputs;
        private Panel panelTwflDiscreteInputs;
        private Panel panelSignalRPV;
        private ComboBox signalRPVcmbx;
        private Label lblsignalRPVcmbx;
        private Panel panelStartVFL;
        private ComboBox startVFLcmbx;
        private Label lblstartVFLcmbx;
        private GroupBox grpCreateConfig;
        private DataGridView dtGrdVwFileConfigLine;
        private GroupBox grpInputFunction;
        private DataGridView InputFuncdataGridView;
        private Panel panelLineName;
        private Panel panelTextLineName;
        private TextBox LineName;
        private Panel panelLblLineName;
        private Label lblLineName;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private Panel panelHfOcillograph;
        private DataGridViewTextBoxColumn clmnName;
        private DataGridViewCheckBoxColumn clmnSetterCheckbox;
        private DataGridViewCheckBoxColumn clmnOnEditFromARMAndMenuTerm;
        private Panel panelCreateConfig;
        private Button CreateConfiguration;
        private DataGridViewTextBoxColumn clmnNameGroupSettings;
        private DataGridViewTextBoxColumn clmnBinding;
        private Melrevio.CZGForms.Controls.DataGridViewDisableButtonColumn clmnFileConfig_1;
        private Melrevio.CZGForms.Controls.DataGridViewDisableButtonColumn clmnFileConfig_2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        private DataGridView dtGrdVwInterfaceSetting;
        private TabPage NetWorkPage;
        private TabPage SyncTimePage;
        private GroupBox gbSerialPorts;
        private DataGridView dataGridSerialPorts;
        private GroupBox gbNetWorkInterfaces;
        private GroupBox groupBoxHardwareSync;
        private NumericUpDown numUpDnHardwareSyncCalibratingValue;
        private TableLayoutPanel tableLayoutPanelHardTimeSync;
        private CheckBox chkBxHardwareSyncEnabled;
        private Label lblHardwareSyncCalibratingValue;
        private ComboBox comboBoxHardwareSyncSource;
        private ComboBox cmbBxHardwareSyncFixEdge;
        private Label lblHardwareSyncSource;
        private Label lblHardwareSyncFixEdge;
        private ComboBox comboBoxSyncSignalPeriond;
        private Label lblSyncPeriodDeviation;
        private Label lblSyncSignalPeriond;
        private Label lblHardwareSyncTimeDelay;
        private NumericUpDown numUpDnHardwareSyncTimeDelay;
        private NumericUpDown numericUpDownSyncPeriodDeviation;
        private GroupBox gbProgrammTimeSync;
        private CheckBox cbAutomaticSeasonTime;
        private ComboBox cmbBxSoftwareSyncInterface;
        private TableLayoutPanel tableLayoutTwflProgramTimeSync;
        private Label lblSoftwareSyncInterface;
        private NumericUpDown numUpDnSoftwareSyncCorrection;
        private Label lblSoftwareSyncCorrection;
        private ComboBox comboBoxProgramTimeSyncProtocol;
        private Label lblProgramTimeSyncProtocol;
        private DataGridView dataGridViewAdditionalEthernetPorts;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
        private DataGridViewTextBoxColumn columnPortName;
        private DataGridViewComboBoxColumn columnPortSpeed;
        private DataGridViewTextBoxColumn columnDataBytes;
        private DataGridViewComboBoxColumn columnParity;
        private DataGridViewTextBoxColumn columnStopBits;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn18;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn20;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn clmnParam;
        private DataGridViewTextBoxColumn clmnValue;
        private GroupBox grpTwflInputs;
        private Panel panelTwflInputs;
        private Panel panelZeroSequenceCurrent;
        private ComboBox ZeroSequenceCurrent;
        private Label lblZeroSequenceCurrent;
        private Panel panelThreePhaseCurrent;
        private ComboBox ThreePhaseCurrent;
        private Label lblThreePhaseCurrent;
        private Panel panelThreePhaseVoltage;
        private ComboBox ThreePhaseVoltage;
        private Label lblThreePhaseVoltage;
        private Panel panelThreePhaseParallelCurrent;
        private ComboBox ThreePhaseParallelCurrent;
        private Label lblThreePhaseParallelCurrent;
        private ToolTip toolTip1;
        private GroupBox gbGSM;
        private DataGridView dataGridViewGSM;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private DataGridViewComboBoxColumn ColumnInterface;
        private DataGridViewTextBoxColumn clmnIpAddress;
        private DataGridViewTextBoxColumn clmnPort;
        private DataGridViewTextBoxColumn clmnTimeOut;
        private DataGridViewTextBoxColumn clmnAttemptCount;
        private DataGridViewTextBoxColumn clmnArn;
        private DataGridViewTextBoxColumn clmnUserName;
        private DataGridViewTextBoxColumn clmnPassword;
        private DataGridViewTextBoxColumn clmnPortGsm;
        private DataGridViewTextBoxColumn clmnInterface;
        private DataGridViewTextBoxColumn columnIpAddress;
        private DataGridViewTextBoxColumn clmnMask;
        private DataGridViewTextBoxColumn clmnGateway;
        private DataGridViewTextBoxColumn clmnNetWorkPort;

        public WaveFaultLocation()
        {
            // Controls must exist before anything else; no configuration is available yet, so all
            // data loading waits for `OnInitalizing`.
            InitializeComponent();
            _viewModel = new WaveFaultLocationViewModel();
        }

        /// <summary>
        /// Инициализация.
        /// </summary>
        protected override void OnInitalizing()
        {
            // The base initialization runs first, before the view model is bound and before any
            // control is filled.
            base.OnInitalizing();
            // Must happen before the loaders: `LoadHightFreqOscills` reads `_viewModel.CzgConfig`
            // and its row indices, and `LoadParametersLine` sets the current line and reads
            // `LineIndex`.
            _viewModel.CzgConfig = Config2;
            LoadParametersLine();
            LoadFunctionParamLine();

            if (_viewModel.CzgConfig.CzgVersion < (CZGVersion)"5.0.0.0")
            {

                // Runs before the grids are filled, so the constants are in the view model by the
                // time the oscillography rows are built.
                _viewModel.LoadConstantsValue();

                LoadHightFreqOscills();
                LoadNetWorkInterfaces();
                LoadSerialPorts();
            }

            // The command manager is handed over only after every loader has finished.
            _viewModel.CommandManager = CzgCommandManager;
        }

        #region LoadControlls

        /// <summary>
        /// Коллекция Доступных интерфейсов передачи результатов.
        /// </summary>
        public List<KeyValuePair<CommunicationInterface, string>> CommunicationInterfaceList = new List<KeyValuePair<CommunicationInterface, string>>
        {
           new KeyValuePair<CommunicationInterface, string>(CommunicationInterface.NoUsed, CommunicationInterface.NoUsed.ToString()),
           new KeyValuePair<CommunicationInterface, string>(CommunicationInterface.Network, CommunicationInterface.Network.ToString()),
           new KeyValuePair<CommunicationInterface, string>(CommunicationInterface.GSM, CommunicationInterface.GSM.ToString()),
           new KeyValuePair<CommunicationInterface, string>(CommunicationInterface.RS485Three, string.Format(CultureInfo.CurrentCulture, Resources.TerminalSettingsView2_RS485, 3)), 
           new KeyValuePair<CommunicationInterface, string>(CommunicationInterface.RS485Four, string.Format(CultureInfo.CurrentCulture, Resources.TerminalSettingsView2_RS485, 4)), 
        };

        /// <summary>
        /// Информация о параметрах линий.
        /// </summary>
        private void LoadParametersLine()
        {
            #region linesparam
            // Without a `CzgConfig2` nothing in this method runs, including the interface column
            // binding at the end.
            if (Config2 == null) return;

            // Four rows, one per input function; `LoadFunctionParamLine` writes the names into
            // rows 0 to 3 and depends on these rows existing.
            InputFuncdataGridView.RowCount = 4;
           
            #region LoadGridView
            // Adding and removing lines is allowed only under the Pro license.
            toolStripLinesAction.Enabled = License == CzgGeneratorLicense.Pro;
            var parametersLines = Config2.WaveFaultLocationParameters.ParametersLines;
            // Labels are numbered from 1, so three configured lines give three items ending in 1,
            // 2 and 3 after the resource word for "line".
            for (var i = 1; i <= parametersLines.Count; i++) LinesListBox.Items.Add(string.Format(CultureInfo.CurrentCulture, "{0} {1}", Melrevio.Common.Properties.Resources.Line, i));

            // The first parameter line, or null when there are none, becomes the view model's
            // current line, and the same value is then assigned to the list selection.
            LinesListBox.SelectedItem = _viewModel.CurrentLine = parametersLines.FirstOrDefault();

            // Both labels show the current line number, counting from 1, taken from the view
            // model's zero-based `LineIndex`.
            lblstartVFLcmbx.Text = string.Format(CultureInfo.CurrentCulture,Melrevio.CZGLib.Properties.Resources.WaveFaultLocation_StartOMPLine, _viewModel.LineIndex + 1);
            lblsignalRPVcmbx.Text = string.Format(CultureInfo.CurrentCulture, Melrevio.CZGLib.Properties.Resources.WaveFaultLocation_SignalRPV, _viewModel.LineIndex + 1);
            
            #region InitializationComboBox
            var paramLines = Config2.WaveFaultLocationParameters.ParametersLines;

            var blockManager2 = Config2.BlockList;

            // Matrix lookups need both the wave fault block and its output block, and run only for
            // a wave fault client; otherwise the selected IMOS entries stay as they were.
            if (blockManager2.WaveFaultBlock != null && blockManager2.WaveFaultBlock.OutputBlock != null && Config2.Client.IsWaveFault)
            {
                var wavefaultOutputBlock = blockManager2.WaveFaultBlock.OutputBlock;
                foreach (var line in paramLines)
                {
                    line.SignalRPVSelectItemImos = Config2.Matrix.ImosList.FirstOrDefault(i => Config2.Matrix[i.Index].GetBlockMatrixValues(wavefaultOutputBlock)[2 * (line.LineIndex+1)]);
                    line.StartVFLSelectItemImos = Config2.Matrix.ImosList.FirstOrDefault(i => Config2.Matrix[i.Index].GetBlockMatrixValues(wavefaultOutputBlock)[(2 * line.LineIndex) + 1]);
                }
            }
            #endregion
            #endregion
            #endregion
            #region interface
            // The interface grid gets a single row. `DisplayMember` and `ValueMember` are set
            // before `DataSource`, and `ToList` binds a fresh copy of the list rather than the
            // public field itself.
            dtGrdVwInterfaceSetting.Rows.Add();
            var listItemsCommunicationInterface = CommunicationInterfaceList.ToList();
            ColumnInterface.DisplayMember = "Value";
            ColumnInterface.ValueMember = "Key";
            ColumnInterface.DataSource = listItemsCommunicationInterface;
            #endregion
        }

        /// <summary>
        /// Информация о высокочастотной осциллографе.
        /// </summary>
        private void LoadHightFreqOscills()
        {
            // Clearing and then setting `RowCount` rebuilds the grid from scratch on each call;
            // parameter-name cells get the control background so they look like labels.
            HightFreqOscilldataGridView.Rows.Clear();
            HightFreqOscilldataGridView.RowCount = CountRowsHFOsciils;
            for (int i = 0; i < CountRowsHFOsciils; i++) HightFreqOscilldataGridView[clmnParam.Index, i].Style.BackColor = SystemColors.Control;

            // Each title goes to the row index the view model assigns to that parameter, so the
            // view model decides the row order.
            HightFreqOscilldataGridView[clmnParam.Index, _viewModel.DurationPrefaultRecSecRowIndex].Value = Resources.OscillographyView2_m_OscillographyParametersTitles_Время_предаварии__с;
            HightFreqOscilldataGridView[clmnParam.Index, _viewModel.MaximumAccidentTimeSecRowIndex].Value = Resources.OscillographyView2_m_OscillographyParametersTitles_Максимальное_время_аварии__с;
            HightFreqOscilldataGridView[clmnParam.Index, _viewModel.DurationAfterFaultRecSecRowIndex].Value = Resources.OscillographyView2_m_OscillographyParametersTitles_Время_после_аварии__с;
            HightFreqOscilldataGridView[clmnParam.Index, _viewModel.MaxDurationOscillRowIndex].Value = Resources.OscillographyView2_m_OscillographyParametersTitles_Макс__длительность_осциллограммы__с;
            HightFreqOscilldataGridView[clmnParam.Index, _viewModel.OscillsCountRowIndex].Value = Resources.OscillographyView2_m_OscillographyParametersTitles_Количество_осциллограмм;
            HightFreqOscilldataGridView[clmnParam.Index, _viewModel.MaxOscillsRowIndex].Value = Resources.OscillographyView2_m_OscillographyParametersTitles_Макс__кол_во_осциллограмм;

            // Same rebuild for the two-row work-frame grid, using `clmnParam.Index` as its name
            // column.
            ParamWorkFrameOsillWawesdataGridView.Rows.Clear();
            ParamWorkFrameOsillWawesdataGridView.RowCount = CountRowsParamsWorkFrameOscills;
            for (int i = 0; i < CountRowsParamsWorkFrameOscills; i++) ParamWorkFrameOsillWawesdataGridView[clmnParam.Index, i].Style.BackColor = SystemColors.Control;

            ParamWorkFrameOsillWawesdataGridView[clmnParam.Index, _viewModel.ModeTimeBeforeAccidentRowIndex].Value = Resources.ModeTimeBeforeAccident;
            ParamWorkFrameOsillWawesdataGridView[clmnParam.Index, _viewModel.EmergencyModeTimeRowIndex].Value = Resources.EmergencyModeTime;

            // Maximum duration and maximum count are shown but cannot be edited, and are greyed
            // like the label cells.
            HightFreqOscilldataGridView[clmnValue.Index, _viewModel.MaxDurationOscillRowIndex].ReadOnly = HightFreqOscilldataGridView[clmnValue.Index, _viewModel.MaxOscillsRowIndex].ReadOnly = true;
            HightFreqOscilldataGridView[clmnValue.Index, _viewModel.MaxDurationOscillRowIndex].Style.BackColor = HightFreqOscilldataGridView[clmnValue.Index, _viewModel.MaxOscillsRowIndex].Style.BackColor = SystemColors.Control;

            // The three time values of the oscillography grid and the emergency mode time in the
            // work-frame grid, all in column 1, use the shared double format from `Features`.
            HightFreqOscilldataGridView[1, _viewModel.DurationPrefaultRecSecRowIndex].Style.Format = Melrevio.CZGLib.Features.DoubleParameterFormatN3;
            HightFreqOscilldataGridView[1, _viewModel.MaximumAccidentTimeSecRowIndex].Style.Format = Melrevio.CZGLib.Features.DoubleParameterFormatN3;
            HightFreqOscilldataGridView[1, _viewModel.DurationAfterFaultRecSecRowIndex].Style.Format = Melrevio.CZGLib.Features.DoubleParameterFormatN3;
            ParamWorkFrameOsillWawesdataGridView[1, _viewModel.EmergencyModeTimeRowIndex].Style.Format = Melrevio.CZGLib.Features.DoubleParameterFormatN3;
           
            #region InitializationComboBox

            var hfOscill = _viewModel.CzgConfig.WaveFaultLocationParameters.HFOscillography;
            var waveFaultOutputBlock = Config2.BlockList.WaveFaultBlock?.OutputBlock;
            var firstImos = Config2.Matrix.ImosList.FirstOrDefault();
            // With no output block the first IMOS is used. Otherwise the first IMOS whose
            // `DLineStart` column is set is chosen, falling back to the first IMOS when none is
            // marked.
            hfOscill.StartSignalOscillSelectImos = waveFaultOutputBlock == null ? firstImos : Config2.Matrix.ImosList.FirstOrDefault(i => Config2.Matrix[i.Index].GetBlockMatrixValues(waveFaultOutputBlock)[Defines.DLineStart]) ?? firstImos;
            // The text is the one-based index, a colon and the name; for example, IMOS index 0
            // named A gives "1:A", and a null selection gives just ":".
            _viewModel.CzgConfig.WaveFaultLocationParameters.HFOscillography.StartSignalOscillSelect = string.Format("{0}:{1}", _viewModel.CzgConfig.WaveFaultLocationParameters.HFOscillography.StartSignalOscillSelectImos?.Index + 1, _viewModel.CzgConfig.WaveFaultLocationParameters.HFOscillography.StartSignalOscillSelectImos?.Name);
            // Writing true back makes the matrix agree with the selection, including the fallback
            // case; a null selection marks IMOS row 0.
            if (waveFaultOutputBlock != null)
                Config2.Matrix[hfOscill.StartSignalOscillSelectImos?.Index ?? 0].GetBlockMatrixValues(waveFaultOutputBlock)[Defines.DLineStart] = true;
            #endregion
        }

        private void LoadFunctionParamLine()
        {
            // Rows 0 to 3 receive the four function names in fixed order: unilateral over PAR,
            // bilateral on PAR, unilateral, then bilateral.
            InputFuncdataGridView[clmnName.Index, 0].Value = Melrevio.CZGLib.Properties.Resources.UnilateralWFLOverPAR;
            InputFuncdataGridView[clmnName.Index, 1].Value = Melrevio.CZGLib.Properties.Resources.BilateralWFLOnPAR;
            InputFuncdataGridView[clmnName.Index, 2].Value = Melrevio.CZGLib.Properties.Resources.UnilateralWFL;
            InputFuncdataGridView[clmnName.Index, 3].Value = Melrevio.CZGLib.Properties.Resources.BilateralWFL;
        }

        private void LoadNetWorkInterfaces()
        {
            // One grid row per configured network interface; the interface name column is
            // read-only and greyed.
            int countInterfaces = Config2.WaveFaultLocationParameters.NetWorkInterfaces.Count;
            dataGridViewAdditionalEthernetPorts.RowCount = countInterfaces;
            clmnInterface.ReadOnly = true;
            clmnInterface.DefaultCellStyle.BackColor = SystemColors.Control;
           
            // The GSM grid always shows exactly one row.
            dataGridViewGSM.RowCount = 1;
        }

        #region Serial port
        private void LoadSerialPorts()
        {
            // One grid row per configured serial port; the port name column is read-only and
            // greyed.
            dataGridSerialPorts.RowCount = Config2.WaveFaultLocationParameters.Serials.Count;
            
            columnPortName.ReadOnly = true;
            columnPortName.DefaultCellStyle.BackColor = SystemColors.Control;
        }
        #endregion
       
        #endregion
    }
}
