/*
 * Shows a modal dialog that adds "real" chain groups to a CzgConfig2 chain list. Execute first
 * calls LoadConfig, which fills m_Sensors and the sensor combo box, then shows the dialog. On OK
 * it either builds one group from the chosen name, mode, phase count and sensor block
 * (CreatingRealChain), or creates groups for every output of the selected block
 * (CreatingAllChains). Both paths wrap their changes in a CzgCommand passed to ExecuteCommand.
 * Group names for the automatic paths come from GetFreeChainGroupNameParam, which picks one
 * numeric suffix shared by the Russian, English and Spanish names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Callers construct it with an optional command manager and then call Execute, which returns
    /// whether the user confirmed with OK.
    /// </summary>
    public class CreateRealChainForm2 : Form
    {
        /// <summary>
        /// Maps a chain mode to the names given to chains by phase position: Phase gives A, B, C
        /// and Linear gives AB, BC, CA. Null and Undefined give empty names. Every entry holds
        /// three items, so indexes 0 to 2 are valid for any mode. The name validation also reads
        /// the first entry to decide whether a phase suffix takes up space.
        /// </summary>
        private static Dictionary<CzgChainMode, IList<string>> m_PhasesNames = new Dictionary<CzgChainMode, IList<string>>
        {
            { CzgChainMode.Phase, new[] { "A", "B", "C" } },
            { CzgChainMode.Linear, new[] { "AB", "BC", "CA" } },
            { CzgChainMode.Null, new[] { "", "", "" } },
            { CzgChainMode.Undefined, new[] { "", "", "" } }
        };

        /// <summary>
        /// Filled in the constructor; the key whose button is checked is the value of ChainMode, so
        /// the form stores no separate mode field.
        /// </summary>
        private Dictionary<CzgChainMode, RadioButton> m_ChainModeRadioButtons;
        /// <summary>
        /// Holds keys 1 and 3 only; these are the only phase counts ChainPhasesCount accepts.
        /// </summary>
        private Dictionary<Int32, RadioButton> m_ChainPhasesCountRadioButtons;
        /// <summary>
        /// Backing field for ChainName; it stays null until the name text box first passes
        /// validation.
        /// </summary>
        private String m_ChainName;

        /// <summary>
        /// May be null; ExecuteCommand then runs commands directly.
        /// </summary>
        private CzgCommandManager _czgCommandManager;

        private const Int32 PhaseCount = 3;

        /// <summary>
        /// Sensor blocks in the same order as the combo box items, rebuilt on each LoadConfig call.
        /// </summary>
        private List<CzgSensorBlock2> m_Sensors = new List<CzgSensorBlock2>();

        /// <summary>
        /// Supplies the Russian, English and Spanish texts that GetFreeChainGroupNameParam builds
        /// group names from.
        /// </summary>
        private readonly CzgFormsResourceManager _resourceManager = new CzgFormsResourceManager();

        /// <summary>
        /// Written by txtBxChainName_Validated and read by CreatingRealChain as the new group's
        /// name.
        /// </summary>
        public String ChainName
        {
            get { return m_ChainName; }
            set
            {
                // The ordinal check means an unchanged value neither rewrites the text box nor
                // calls the change hook.
                if (String.CompareOrdinal(value, m_ChainName) != 0)
                {
                    m_ChainName = value;
                    // Writing the text box here puts the trimmed value back in the box when
                    // validation stores a trimmed name.
                    txtBxChainName.Text = m_ChainName;
                    OnChainNameChanged();
                }
            }
        }

        public CzgChainMode ChainMode
        {
            get
            {
                // The designer checks rdBtnChainModePhase at start, so a checked key normally
                // exists; if no button were checked, First would throw InvalidOperationException.
                return
                    (from chainMode in m_ChainModeRadioButtons.Keys
                        where m_ChainModeRadioButtons[chainMode].Checked
                        select chainMode).First();
            }
            set
            {
                // Only the four modes registered in m_ChainModeRadioButtons are accepted.
                if (!m_ChainModeRadioButtons.ContainsKey(value)) throw new ArgumentOutOfRangeException("value");

                // Checking the button raises its CheckedChanged handler, which revalidates the
                // form and runs OnChainModeChanged.
                m_ChainModeRadioButtons[value].Checked = true;
            }
        }

        public int ChainPhasesCount
        {
            get
            {
                // rdBtnChainPhaseCountOne is checked by the designer, so the default count is 1.
                return
                    (from phaseCount in m_ChainPhasesCountRadioButtons.Keys
                     where m_ChainPhasesCountRadioButtons[phaseCount].Checked
                     select phaseCount).First( );
            }
            set
            {
                // A value of 2, for example, throws because only 1 and 3 have buttons.
                if (!m_ChainPhasesCountRadioButtons.ContainsKey(value)) throw new ArgumentOutOfRangeException("value");

                m_ChainPhasesCountRadioButtons[value].Checked = true;
            }
        }

        /// <summary>
        /// Resolved from the combo box selection on every read, so each access rebuilds the
        /// filtered list below.
        /// </summary>
        public CzgSensorBlock2 SensorBlock
        {
            get
            {
                // LoadConfig already drops SV blocks with no outputs, so this list normally
                // matches the combo items entry for entry, and SelectedIndex can be used as an
                // index into it.
                var sensors = m_Sensors.FindAll(sensor => !(sensor is CzgSvBlock) || (sensor as CzgSvBlock).Outputs.Count != 0);
                // With no selection (index -1) the result is null, and FormClosing then refuses
                // OK.
                return cmbBxSensorBlock.SelectedIndex != -1 ? sensors[cmbBxSensorBlock.SelectedIndex] : null;
            }
            set
            {
                // A block not in m_Sensors gives IndexOf -1, which clears the combo selection.
                cmbBxSensorBlock.SelectedIndex = m_Sensors.IndexOf(value);
            }
        }

        /// <summary>
        /// Set only by LoadConfig.
        /// </summary>
        public CzgConfig2 CzgConfig { get; private set; }

        private Button btnCancel;
        private Button btnAddChain;
        private TextBox txtBxChainName;
        private Label label1;
        private GroupBox groupBox1;
        private RadioButton rdBtnChainModeNull;
        private RadioButton rdBtnChainModeLinear;
        private RadioButton rdBtnChainModePhase;
        /// <summary>
        /// Mapped to CzgChainMode.Undefined in the constructor.
        /// </summary>
        private RadioButton rdBtnChainModeNone;
        private GroupBox grpBxChainPhasesCount;
        private RadioButton rdBtnChainPhaseCountThree;
        private RadioButton rdBtnChainPhaseCountOne;
        private Label label2;
        /// <summary>
        /// A drop-down list whose items are GetSensorBlockTitle strings in m_Sensors order.
        /// </summary>
        private ComboBox cmbBxSensorBlock;
        /// <summary>
        /// Holds the chain name error; txtBxChainName_Validated stores a name only while this error
        /// is empty.
        /// </summary>
        private ErrorProvider errorProvider1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// When checked, Execute takes the automatic path, an empty chain name passes validation,
        /// and the name, mode and phase count controls are disabled.
        /// </summary>
        private CheckBox checkBoxAddAllAnalogSignals;

        /// <summary>
        /// cmdManager may be null; commands then run without the manager.
        /// </summary>
        public CreateRealChainForm2(CzgCommandManager cmdManager)
        {
            // Must run first so the dictionaries below hold the created controls. The designer
            // sets the default Checked states before it attaches the CheckedChanged handlers, so
            // handlers that read these dictionaries do not fire while they are still null.
            InitializeComponent();

            m_ChainModeRadioButtons = new Dictionary<CzgChainMode, RadioButton>
                                          {
                                              { CzgChainMode.Phase, rdBtnChainModePhase },
                                              { CzgChainMode.Linear, rdBtnChainModeLinear },
                                              { CzgChainMode.Null, rdBtnChainModeNull },
                                              { CzgChainMode.Undefined, rdBtnChainModeNone }
                                          };

            m_ChainPhasesCountRadioButtons = new Dictionary<int, RadioButton>
                                                 {
                                                     { 1, rdBtnChainPhaseCountOne },
                                                     { 3, rdBtnChainPhaseCountThree }
                                                 };

            _czgCommandManager = cmdManager;
        }

        /// <summary>
        /// For example, a block named S1 whose LzgBlock is named B2 is shown as "S1 (B2)".
        /// </summary>
        private static String GetSensorBlockTitle(CzgSensorBlock2 sensor)
        {
            return String.Format("{0} ({1})", sensor.Name, sensor.LzgBlock.Name);
        }

        /// <summary>
        /// Called by Execute before the dialog is shown, so the combo box holds the current
        /// configuration's blocks.
        /// </summary>
        private void LoadConfig(CzgConfig2 czgConfig)
        {
            CzgConfig = czgConfig;

            m_Sensors.Clear();

            // Sensor blocks come first, then wave fault blocks of type IzmerFault. The ?. and ??
            // pick the SV block's own Outputs for CzgSvBlock and the base Outputs for any other
            // block, and a block stays only if that count is above zero.
            var sensors = czgConfig.BlockList.SensorBlocks.Concat(
                czgConfig.BlockList.WaveFaultIzmerBlocks.Where(b => b.BlockType == LzgBlockType2.IzmerFault))
                .Where(block => ((block as CzgSvBlock)?.Outputs.Count ?? block.Outputs.Count) > 0)
                .ToList();

            m_Sensors.AddRange(sensors);

            cmbBxSensorBlock.Items.Clear();
            // The items are added in the same order as m_Sensors, so a combo index is also a list
            // index.
            foreach (var s in sensors) cmbBxSensorBlock.Items.Add(GetSensorBlockTitle(s));

            // Items.Clear leaves SelectedIndex at -1, so with no usable blocks nothing is selected
            // and SensorBlock reads null.
            if (cmbBxSensorBlock.Items.Count > 0) cmbBxSensorBlock.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds one real chain group from the dialog's choices and binds consecutive sensor
        /// outputs to its chains. Execute runs it inside a command, so the capacity check below
        /// also runs inside that command.
        /// </summary>
        private void CreatingRealChain(CzgConfig2 czgConfig)
        {
            // Counts the requested phases against the analog input limit. For example, 30 inputs
            // in use, 3 phases and a limit of 32 give 33 > 32, so an error is shown and nothing is
            // created.
            if (czgConfig.ChainList.GetCurrentAnalogInputCount() + ChainPhasesCount >
                czgConfig.ChainList.MaxAnalogInputCount)
            {
                Common.Common.ShowError(czgConfig.ChainList.GetMaxAnalogInputErrorMessage());
            }
            else
            {
                var chains = czgConfig.ChainList;

                // The group is added to the chain list before any chain is created, so the lookups
                // below already see it.
                var group = chains.AddChainGroup(CzgChainType2.Real, ChainMode);
                group.Name = ChainName;

                // The SensorBlock property recomputes its value on each read; the cast result is
                // kept here and reused below.
                var svBlock = SensorBlock as CzgSvBlock;
                if (svBlock != null || SensorBlock is CzgWaveFaultIzmerBlock)
                {
                    // Only SV blocks and wave fault blocks get the default vector harmonic and a
                    // sample of 0.
                    group.HarmonicForCreatingVector = group.DefaultHarmonicForCreatingVector;
                    group.SampleForCreatingVector = 0;
                }

                // For example, Linear mode with three phases names the chains AB, BC and CA; Null
                // mode leaves them unnamed.
                var phasesNames = m_PhasesNames[ChainMode];

                // Stays 0 when every output is already bound to a real chain.
                int firstSensorOutputIndex = 0;
                // FormClosing refuses OK while SensorBlock is null, so on this path the block is
                // normally set.
                if (SensorBlock != null)
                {
                    // SV blocks read their own Outputs list, and other blocks read the base
                    // Outputs. The ?? fallback only applies when svBlock is null.
                    var svOutputs = (svBlock != null ? svBlock.Outputs.Cast<ICzgSensorOutput2>().ToList() : null) ?? SensorBlock.Outputs.Cast<ICzgSensorOutput2>().ToList();

                    var firstFreeSensorOutput = GetFirstFreeSensorOutput(czgConfig, SensorBlock);
                    // The output's Index property is used from here on as a position in svOutputs.
                    if (firstFreeSensorOutput != null) firstSensorOutputIndex = firstFreeSensorOutput.Index;

                    // Only an SV block in Phase or Linear mode with three phases searches the
                    // ASDUs for a matching set of outputs; otherwise the first free output is
                    // kept.
                    if (svBlock != null && (ChainMode == CzgChainMode.Phase || ChainMode == CzgChainMode.Linear) && ChainPhasesCount == 3)
                    {
                        var busySensorOutputs = (from chainPhase in czgConfig.ChainList.OfType<CzgRealChain2>() 
                                                 select chainPhase.SensorOutput).ToList();
                        // ASDUs are scanned in order, and within one ASDU currents are tried
                        // before voltages. The first match ends the whole search; with no match
                        // the first free output stays the start.
                        foreach (var asdu in svBlock.ASDUs)
                        {
                            if (asdu.HasCurrentType)
                            {
                                var currents = asdu.SensorOutputs.Where(x => x.LzgSensorOutput.Parameters.InputType == SensorInputType.Current).ToArray();

                                // At most the first three outputs of that type are checked. Each
                                // must be bound to no real chain and must share the input mode of
                                // the first output.
                                if (currents.Take(3).All(x => !busySensorOutputs.Contains(x) && x.InputMode == currents[0].InputMode))
                                {
                                    // The position is taken in the block's full Outputs list,
                                    // because svOutputs is indexed that way.
                                    firstSensorOutputIndex = svBlock.Outputs.IndexOf(currents.First());
                                    break;
                                }
                            }

                            if (asdu.HasVoltageType)
                            {
                                var voltages = asdu.SensorOutputs.Where(x => x.LzgSensorOutput.Parameters.InputType == SensorInputType.Voltage).ToArray();

                                if (voltages.Take(3).All(x => !busySensorOutputs.Contains(x) && x.InputMode == voltages[0].InputMode))
                                {
                                    firstSensorOutputIndex = svBlock.Outputs.IndexOf(voltages.First());
                                    break;
                                }
                            }
                        }
                    }

                    for (Int32 phaseNumber = 0; phaseNumber < ChainPhasesCount; phaseNumber++)
                    {
                        // phaseNumber = 0 -> phase A or 1, phaseNumber = 1 -> phase B or 2, phaseNumber = 2 -> phase C or 3 
                        var chainPhase = (CzgRealChain2) group.AddChain(phasesNames[phaseNumber]);
                        // When the start index is past the end of the list, the chain gets no
                        // output.
                        chainPhase.SensorOutput = svOutputs.Count > firstSensorOutputIndex
                                        ? svOutputs[firstSensorOutputIndex]
                                        : null;

                        // Looks in the whole list for a real chain bound to the same output that
                        // already has a diapason. Configurations below the version in the
                        // comparison copy that chain's diapason index. Newer ones take the
                        // output's default diapason index.
                        var chain = chains.Where(chain1 => chain1.ChainGroup.ChainType == CzgChainType2.Real).Cast<CzgRealChain2>().FirstOrDefault(realChain => realChain.SensorOutput == chainPhase.SensorOutput && realChain.SensorOutputDiapason != null);
                        if (chain != null)
                        {
                            if (czgConfig.CzgVersion < "4.5.0.6")
                                chainPhase.SensorOutputDiapasonIndex = chain.SensorOutputDiapasonIndex;
                            else
                                chainPhase.SensorOutputDiapasonIndex = chain.SensorOutput.LzgSensorOutput.Parameters
                                    .DefaultDiapasonIndex;
                        }
                        
                        // The nominal follows the diapason's input value, so a chain with no
                        // diapason keeps its previous nominal.
                        if (chainPhase.SensorOutputDiapason != null)
                            chainPhase.Nominal = chainPhase.SensorOutputDiapason.InputValue;

                        // The index stops at the last output. For example, with 4 outputs and a
                        // start of 2, three phases bind outputs 2, 3 and 3.
                        if (firstSensorOutputIndex + 1 < svOutputs.Count) firstSensorOutputIndex++;
                    }

                    if (svBlock != null)
                    {
                        // Runs after all chains are bound. It calls the block's ASDU change
                        // handler with the block as sender, then its ASDU add handler with a null
                        // sender.
                        svBlock.AsduChanged(svBlock, EventArgs.Empty);
                        svBlock.AsduAdd(null, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the automatic path for the selected block, with SV blocks tried first; with no
        /// selection nothing happens. Each branch wraps its changes in its own command.
        /// </summary>
        public void CreatingAllChains(CzgConfig2 czgConfig)
        {
            var svBlock = SensorBlock as CzgSvBlock;
            if (svBlock != null) AddAllChainForSvBlock(czgConfig, svBlock);
            else if (SensorBlock != null) AddAllChainForSensorBlock2(czgConfig, SensorBlock);
        }

        /// <summary>
        /// Выполняет автоматическое добавление цепей для блока типа CzgSensorBlock2
        /// </summary>
        private void AddAllChainForSensorBlock2(CzgConfig2 czgConfig, CzgSensorBlock2 sensorBlock)
        {
            // Every output of the block is counted against the analog input limit, whether or not
            // it is already bound. For example, 10 inputs in use plus 8 outputs against a limit of
            // 16 give 18 > 16, and only the error is shown.
            if (czgConfig.ChainList.GetCurrentAnalogInputCount() + sensorBlock.Outputs.Cast<ICzgSensorOutput2>().Count() > czgConfig.ChainList.MaxAnalogInputCount)
            {
                Common.Common.ShowError(czgConfig.ChainList.GetMaxAnalogInputErrorMessage());
            }
            else
            {
                // All groups for the block are created inside one command.
                ExecuteCommand(new CzgCommand(Resources.CreateRealChainForm2_Execute_Add_real_chain, () =>
                {
                    for (var i = 0; i < sensorBlock.Outputs.Count; i++)
                    {
                        // The outputs from position i onward; the first three of them are tested
                        // as a possible three-phase set.
                        CzgSensorOutput2[] sensorRemains = sensorBlock.Outputs.Skip(i).ToArray();
                        // A set is formed only when at least three outputs remain and the first
                        // three have Parameters equal to the first one's. Those parameters must
                        // also have no filter, or a filter frequency of 50, and an input mode of
                        // ThreePhase or NuetralGround.
                        if (sensorRemains.Length >= 3 && sensorRemains.Take(3).All(sensor => sensor.LzgSensorOutput.Parameters == sensorRemains[0].LzgSensorOutput.Parameters) && 
                            (!sensorRemains[0].LzgSensorOutput.Parameters.IsFilter || sensorRemains[0].LzgSensorOutput.Parameters.FilterFrequency == 50) && 
                            sensorRemains[0].LzgSensorOutput.Parameters.InputMode.In(InputSensorMode.ThreePhase, InputSensorMode.NuetralGround))
                        {
                            // A matching set always becomes one Phase-mode group holding three
                            // chains.
                            var group = czgConfig.ChainList.AddChainGroup(CzgChainType2.Real, CzgChainMode.Phase);
                            // The resource key depends on whether the first output measures
                            // current. The extra text "1" and format "{1}" are explained at
                            // GetFreeChainGroupNameParam.
                            GetFreeChainGroupNameParam(czgConfig, sensorRemains[0].LzgSensorOutput.Parameters.InputType == SensorInputType.Current ?
                                "CreateRealChainForm2_AddAllChains_Itc" : "CreateRealChainForm2_AddAllChains_Utv", "1", "{1}", @group.Name_Param);

                            for (Int32 chPhNum = 0; chPhNum < 3; chPhNum++)
                            {
                                var chainPhase = (CzgRealChain2)group.AddChain(String.Empty);
                                chainPhase.SensorOutput = sensorRemains[chPhNum];
                                // Chains are named A, B and C in output order.
                                chainPhase.Name = m_PhasesNames[CzgChainMode.Phase][chPhNum];

                                var chain =
                                    czgConfig.ChainList.Where(chain1 => chain1.ChainGroup.ChainType == CzgChainType2.Real).Cast<CzgRealChain2>().FirstOrDefault(realChain => realChain.SensorOutput == chainPhase.SensorOutput && realChain.SensorOutputDiapason != null);
                                if (chain != null)
                                {
                                    if (czgConfig.CzgVersion < "4.5.0.6")
                                        chainPhase.SensorOutputDiapasonIndex = chain.SensorOutputDiapasonIndex;
                                    else
                                        chainPhase.SensorOutputDiapasonIndex = chain.SensorOutput.LzgSensorOutput.Parameters
                                            .DefaultDiapasonIndex;
                                }

                                if (chainPhase.SensorOutputDiapason != null)
                                    chainPhase.Nominal = chainPhase.SensorOutputDiapason.InputValue;
                            }

                            // Together with the loop's own increment this moves past all three
                            // outputs used, so i = 0 continues at 3.
                            i += 2;
                        }
                        else
                        {
                            // An output that does not start a set gets its own group: Phase mode,
                            // with its chain named A, when its input mode is ThreePhase, otherwise
                            // Undefined mode with an unnamed chain.
                            var chainMode = sensorBlock.Outputs[i].LzgSensorOutput.Parameters.InputMode == InputSensorMode.ThreePhase ? CzgChainMode.Phase : CzgChainMode.Undefined;

                            var group = czgConfig.ChainList.AddChainGroup(CzgChainType2.Real, chainMode);
                            GetFreeChainGroupNameParam(czgConfig, sensorBlock.Outputs[i].LzgSensorOutput.Parameters.InputType == SensorInputType.Current ?
                                "CreateRealChainForm2_AddAllChains_Itc" : "CreateRealChainForm2_AddAllChains_Utv", "1", "{1}", @group.Name_Param);

                            var chainPhase = (CzgRealChain2)group.AddChain(String.Empty);
                            // The output is cast to the concrete CzgSensorOutput2 type that the
                            // chain's SensorOutput expects.
                            chainPhase.SensorOutput = (CzgSensorOutput2) sensorBlock.Outputs[i];
                            chainPhase.Name = m_PhasesNames[chainMode][0];

                            var chain =
                                czgConfig.ChainList.Where(chain1 => chain1.ChainGroup.ChainType == CzgChainType2.Real).Cast<CzgRealChain2>().FirstOrDefault(realChain => realChain.SensorOutput == chainPhase.SensorOutput && realChain.SensorOutputDiapason != null);
                            if (chain != null)
                            {
                                if (czgConfig.CzgVersion < "4.5.0.6")
                                    chainPhase.SensorOutputDiapasonIndex = chain.SensorOutputDiapasonIndex;
                                else
                                    chainPhase.SensorOutputDiapasonIndex = chain.SensorOutput.LzgSensorOutput.Parameters
                                        .DefaultDiapasonIndex;
                            }

                            if (chainPhase.SensorOutputDiapason != null)
                                chainPhase.Nominal = chainPhase.SensorOutputDiapason.InputValue;
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Выполняет автоматическое добавление цепей для блока типа CzgSvBlock
        /// </summary>
        private void AddAllChainForSvBlock(CzgConfig2 czgConfig, CzgSvBlock svBlock)
        {
            // As in the sensor block path, all of the block's outputs count against the limit,
            // whether or not they are already bound.
            if (czgConfig.ChainList.GetCurrentAnalogInputCount() + svBlock.Outputs.Cast<ICzgSensorOutput2>().Count() > czgConfig.ChainList.MaxAnalogInputCount)
            {
                Common.Common.ShowError(czgConfig.ChainList.GetMaxAnalogInputErrorMessage());
            }
            else
            {
                ExecuteCommand(new CzgCommand(Resources.CreateRealChainForm2_Execute_Add_real_chain, () =>
                {
                    // The ASDU's position in this list, plus one, is put into the group names, so
                    // the first ASDU's groups carry "1".
                    IList<CzgSvBlockASDU> asdus = svBlock.GetOwnersASDUs();
                    foreach (var asdu in asdus)
                    {
                        // In a configuration where IsCpSvVersion is true, only outputs that pass
                        // CheckEnableSignal are used; otherwise every output of the ASDU is used.
                        var sensorRemains = czgConfig.IsCpSvVersion() ? asdu.SensorOutputs.Where(x => x.CheckEnableSignal()).ToArray() : asdu.SensorOutputs.ToArray();
                        // Each pass takes up to three outputs as a set and then one more on its
                        // own. For example, 8 outputs are handled as 3+1 and 3+1, and 5 outputs as
                        // 3+1 and then 1.
                        while (sensorRemains.Length != 0)
                        {
                            CzgChainGroup group = null;
                            // True only when the first three remaining outputs are all ThreePhase.
                            // It is computed before those outputs are consumed and also decides
                            // the mode of the single output that follows.
                            Boolean has_3_phase_channel = sensorRemains.Length >= 3 && sensorRemains.Take(3).All(x => x.InputMode == InputSensorMode.ThreePhase);
                            if (sensorRemains.Length >= 3)
                            {
                                for (Int32 chPhNum = 0; chPhNum < 3; chPhNum++)
                                {
                                    // Each output's own input mode gives its mode: ThreePhase
                                    // gives Phase, anything else gives Undefined.
                                    CzgChainMode chainMode = sensorRemains[chPhNum].InputMode == InputSensorMode.ThreePhase ? CzgChainMode.Phase : CzgChainMode.Undefined;

                                    //если первый канал фазный, т.е. с учетом 3Uo создание группы производим только для первой цепи
                                    if (chPhNum == 0 || !has_3_phase_channel)
                                    {
                                        // When the three outputs do not all share ThreePhase mode,
                                        // each of them gets its own group, named and moded from
                                        // that output alone.
                                        group = czgConfig.ChainList.AddChainGroup(CzgChainType2.Real, chainMode);
                                        // The resource key depends on whether this output measures
                                        // current. The ASDU number with format "{0}_{1}" makes
                                        // names unique per ASDU.
                                        GetFreeChainGroupNameParam(czgConfig, sensorRemains[chPhNum].LzgSensorOutput.Parameters.InputType == SensorInputType.Current ?
                                            "CreateRealChainForm2_AddAllChains_Itc" : "CreateRealChainForm2_AddAllChains_Utv", (asdus.IndexOf(asdu) + 1).ToString(), "{0}_{1}", group.Name_Param);

                                        // SV groups get the default vector harmonic and sample 0,
                                        // as in CreatingRealChain.
                                        group.HarmonicForCreatingVector = group.DefaultHarmonicForCreatingVector;
                                        group.SampleForCreatingVector = 0;
                                    }

                                    //создаем цепь в группе
                                    var chainPhase = (CzgRealChain2) group?.AddChain(String.Empty);

                                    if (chainPhase == null)
                                    {
                                        continue;
                                    }

                                    // Binds the output before the diapason lookup below, which
                                    // searches by this output.
                                    chainPhase.SensorOutput = sensorRemains[chPhNum];
                                    /*если первый канал фазный, т.е. с учетом 3Uo присваивание имен цепей производим сразу для всех цепей
                                    в группе, иначе присваиваем имя для единственной цепи*/
                                    chainPhase.Name = m_PhasesNames[chainMode][has_3_phase_channel ? chPhNum : 0];

                                    // Copies or defaults the diapason index by configuration
                                    // version, the same rule as in CreatingRealChain.
                                    var chain = czgConfig.ChainList.Where(chain1 => chain1.ChainGroup.ChainType == CzgChainType2.Real).Cast<CzgRealChain2>().FirstOrDefault(realChain => realChain.SensorOutput == chainPhase.SensorOutput && realChain.SensorOutputDiapason != null);
                                    if (chain != null)
                                    {
                                        if (czgConfig.CzgVersion < "4.5.0.6")
                                            chainPhase.SensorOutputDiapasonIndex = chain.SensorOutputDiapasonIndex;
                                        else
                                            chainPhase.SensorOutputDiapasonIndex = chain.SensorOutput.LzgSensorOutput.Parameters
                                                .DefaultDiapasonIndex;
                                    }

                                    if (chainPhase.SensorOutputDiapason != null)
                                        chainPhase.Nominal = chainPhase.SensorOutputDiapason.InputValue;

                                }
                                // Drops the three outputs just used so the single-output step
                                // below sees the next one.
                                sensorRemains = sensorRemains.Skip(3).ToArray();
                            }
                            if (sensorRemains.Length != 0)
                            {
                                // A ThreePhase output that directly follows a three-phase set gets
                                // Null mode. A ThreePhase output with no such set before it gets
                                // Phase mode, and any other output gets Undefined.
                                CzgChainMode chainMode = sensorRemains[0].InputMode == InputSensorMode.ThreePhase ? 
                                    (has_3_phase_channel ? CzgChainMode.Null : CzgChainMode.Phase) : CzgChainMode.Undefined;
                                group = czgConfig.ChainList.AddChainGroup(CzgChainType2.Real, chainMode);
                                // Four resource keys are possible: current or voltage, each in a
                                // Null and a non-Null form.
                                if (sensorRemains[0].LzgSensorOutput.Parameters.InputType == SensorInputType.Current)
                                {
                                    GetFreeChainGroupNameParam(czgConfig, chainMode == CzgChainMode.Null ? "CreateRealChainForm2_AddAllChains_Intc" :
                                                                                                   "CreateRealChainForm2_AddAllChains_Itc", (asdus.IndexOf(asdu) + 1).ToString(), "{0}_{1}", group.Name_Param);
                                }
                                else
                                {
                                    GetFreeChainGroupNameParam(czgConfig, chainMode == CzgChainMode.Null ? "CreateRealChainForm2_AddAllChains_Untv" :
                                                                                                   "CreateRealChainForm2_AddAllChains_Utv", (asdus.IndexOf(asdu) + 1).ToString(), "{0}_{1}", group.Name_Param);
                                }
                                group.HarmonicForCreatingVector = group.DefaultHarmonicForCreatingVector;
                                group.SampleForCreatingVector = 0;

                                var chainPhaseIn = (CzgRealChain2)group.AddChain(String.Empty);
                                // Named from the first entry for its mode, so Phase gives A and
                                // Null or Undefined give an empty name.
                                chainPhaseIn.Name = m_PhasesNames[chainMode][0];
                                chainPhaseIn.SensorOutput = sensorRemains[0];

                                var chain = czgConfig.ChainList.Where(chain1 => chain1.ChainGroup.ChainType == CzgChainType2.Real).Cast<CzgRealChain2>().FirstOrDefault(realChain => realChain.SensorOutput == chainPhaseIn.SensorOutput && realChain.SensorOutputDiapason != null);
                                if (chain != null)
                                {
                                    if (czgConfig.CzgVersion < "4.5.0.6")
                                        chainPhaseIn.SensorOutputDiapasonIndex = chain.SensorOutputDiapasonIndex;
                                    else
                                        chainPhaseIn.SensorOutputDiapasonIndex = chain.SensorOutput.LzgSensorOutput.Parameters
                                            .DefaultDiapasonIndex;
                                }

                                if (chainPhaseIn.SensorOutputDiapason != null)
                                    chainPhaseIn.Nominal = chainPhaseIn.SensorOutputDiapason.InputValue;

                                // Consumes the single output; the while loop ends once nothing
                                // remains.
                                sensorRemains = sensorRemains.Skip(1).ToArray();
                            }
                        }
                    }
                    // Called once after all ASDUs are processed, with a null sender; this path
                    // does not call AsduChanged.
                    svBlock.AsduAdd(null, EventArgs.Empty);
                }));
            }
        }

        /// <summary>
        /// Writes unique Russian, English and Spanish group names into nameParameter and returns
        /// nothing. Callers pass the new group's own Name_Param, so the names land on the group
        /// directly. The base name is the resource text plus additionalName. The format is the
        /// resource text plus additionalFormat, where {0} receives the base name and {1} a counter.
        /// </summary>
        private void GetFreeChainGroupNameParam(CzgConfig2 czgConfig, String nameResource, String additionalName, String additionalFormat, LangStringParameter nameParameter)
        {
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");
            if (nameParameter == null) throw new ArgumentNullException("nameParameter");

            // The same resource key is looked up in each of the three languages.
            var nameGroupRu = _resourceManager.GetResourceValue(ref nameResource, CzgFormsResourceManager.Languages.Ru) + additionalName;
            var nameGroupEn = _resourceManager.GetResourceValue(ref nameResource, CzgFormsResourceManager.Languages.En) + additionalName;
            var nameGroupEs = _resourceManager.GetResourceValue(ref nameResource, CzgFormsResourceManager.Languages.Es) + additionalName;

            var formatRu = _resourceManager.GetResourceValue(ref nameResource, CzgFormsResourceManager.Languages.Ru) + additionalFormat;
            var formatEn = _resourceManager.GetResourceValue(ref nameResource, CzgFormsResourceManager.Languages.En) + additionalFormat;
            var formatEs = _resourceManager.GetResourceValue(ref nameResource, CzgFormsResourceManager.Languages.Es) + additionalFormat;

            // Each language keeps its own counter, starting at 1.
            Int32 numberRu = 1;
            Int32 numberEn = 1;
            Int32 numberEs = 1;

            while (true)
            {
                // The counter only rises when a group already uses the base name. For example,
                // with additionalFormat "{1}", additionalName "1" and a resource text T without
                // braces: if T1 is taken, the counter moves to 2, and if T2 is free the name
                // becomes T2.
                if (czgConfig.ChainList.ChainGroups.Any(group => group.Name_Param.Ru == nameGroupRu))
                    while (czgConfig.ChainList.ChainGroups.Any(chGroup => chGroup.Name_Param.Ru == String.Format(CultureInfo.InvariantCulture, formatRu, nameGroupRu, numberRu)))
                        numberRu++;
                // The formatted name is used even when the base name was free, and it replaces the
                // base name for any further pass.
                nameGroupRu = String.Format(CultureInfo.InvariantCulture, formatRu, nameGroupRu, numberRu);

                if (czgConfig.ChainList.ChainGroups.Any(group => group.Name_Param.En == nameGroupEn))
                    while (czgConfig.ChainList.ChainGroups.Any(chGroup => chGroup.Name_Param.En == String.Format(CultureInfo.InvariantCulture, formatEn, nameGroupEn, numberEn)))
                        numberEn++;
                nameGroupEn = String.Format(CultureInfo.InvariantCulture, formatEn, nameGroupEn, numberEn);

                if (czgConfig.ChainList.ChainGroups.Any(group => group.Name_Param.Es == nameGroupEs))
                    while (czgConfig.ChainList.ChainGroups.Any(chGroup => chGroup.Name_Param.Es == String.Format(CultureInfo.InvariantCulture, formatEs, nameGroupEs, numberEs)))
                        numberEs++;
                nameGroupEs = String.Format(CultureInfo.InvariantCulture, formatEs, nameGroupEs, numberEs);

                // Names are written only when all three languages reached the same counter, so the
                // suffixes agree across languages.
                if (numberRu == numberEn && numberRu == numberEs)
                {
                    // Each of the three names is written onto the group's Name_Param object passed
                    // in by the caller.
                    nameParameter.Ru = nameGroupRu;
                    nameParameter.En = nameGroupEn;
                    nameParameter.Es = nameGroupEs;
                    break;
                }

                // For example, counters Ru 1, En 2 and Es 1 all become 2, and the search repeats
                // from the names produced in this pass.
                numberEs = numberRu = numberEn = Math.Max(numberRu, Math.Max(numberEn, numberEs));
            }
        }

        /// <summary>
        /// Returns the block's first output not bound to any real chain, or null when all of them
        /// are bound.
        /// </summary>
        private static ICzgSensorOutput2 GetFirstFreeSensorOutput(CzgConfig2 czgConfig, CzgSensorBlock2 sensor)
        {
            // Built from every CzgRealChain2 in the list, including chains of groups added during
            // the current command.
            var busySensorOutputs = (from chainPhase in czgConfig.ChainList.OfType<CzgRealChain2>() 
                                     select chainPhase.SensorOutput).ToList();
            switch (sensor)
            {
                case CzgSvBlock czgSensorBlock:
                    // When IsCpSvVersion is true, outputs that fail CheckEnableSignal are never
                    // returned, matching the filter used when SV chains are created automatically.
                    return czgConfig.IsCpSvVersion() ? 
                        czgSensorBlock.Outputs.Where(x => x.CheckEnableSignal()).FirstOrDefault(sensorOutput => !busySensorOutputs.Contains(sensorOutput)) : 
                        czgSensorBlock.Outputs.FirstOrDefault(sensorOutput => !busySensorOutputs.Contains(sensorOutput));
                default:
                    return sensor.Outputs.FirstOrDefault(sensorOutput => !busySensorOutputs.Contains(sensorOutput));
            }
        }

        /// <summary>
        /// Returns true as soon as the dialog closes with OK, even if creation then stopped at the
        /// analog input limit check.
        /// </summary>
        public Boolean Execute(CzgConfig2 czgConfig)
        {
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            LoadConfig(czgConfig);

            // FormClosing has already checked the inputs and the sensor block selection before OK
            // can close the dialog.
            if (ShowDialog() == DialogResult.OK)
            {
                // The automatic path wraps its own command only after its capacity check passes.
                // The single-group path is wrapped here, so its capacity check runs inside the
                // command.
                if (checkBoxAddAllAnalogSignals.Checked) CreatingAllChains(czgConfig);
                else ExecuteCommand(new CzgCommand(Resources.CreateRealChainForm2_CreatingRealChain, () => { CreatingRealChain(czgConfig); }));

                return true;
            }

            return false;
        }

        private void OnChainNameChanged()
        {
            
        }
        
        /// <summary>
        /// Null and Undefined modes force a single phase and lock the phase count. Phase and Linear
        /// unlock it but keep whatever count was chosen.
        /// </summary>
        private void OnChainModeChanged()
        {
            if (ChainMode == CzgChainMode.Null || ChainMode == CzgChainMode.Undefined)
            {
                ChainPhasesCount = 1;
                grpBxChainPhasesCount.Enabled = false;
            }
            else grpBxChainPhasesCount.Enabled = true;
        }

        private void OnChainPhasesCountChanged()
        {
            
        }

        /// <summary>
        /// Runs only after Validating succeeds. Storing through ChainName writes the trimmed text
        /// back into the box.
        /// </summary>
        private void txtBxChainName_Validated(object sender, EventArgs e)
        {
            var typedSender = (TextBox)sender;
            if (string.IsNullOrEmpty(errorProvider1.GetError(typedSender))) ChainName = typedSender.Text.Trim();
        }

        /// <summary>
        /// CheckedChanged also fires on the button being unchecked; only the newly checked one
        /// continues.
        /// </summary>
        private void rdBtnChainMode_CheckedChanged(object sender, EventArgs e)
        {
            var typedSender = (RadioButton)sender;
            if (typedSender.Checked)
            {
                // Revalidates first because the name length limit in txtBxChainName_Validating
                // depends on the current mode.
                this.ValidateChildren();
                OnChainModeChanged();
            }
        }

        /// <summary>
        /// Only this button has a handler, and it fires for both checking and unchecking, so the
        /// Checked test filters to the moment count 1 is chosen.
        /// </summary>
        private void rdBtnChainPhaseCountOne_CheckedChanged(object sender, EventArgs e)
        {
            var typedSender = (RadioButton)sender;
            if (typedSender.Checked) OnChainPhasesCountChanged();
        }

        /// <summary>
        /// Sets the error provider message and cancels validation on an empty name or one that is
        /// too long. The length error replaces the empty-name error when both apply.
        /// </summary>
        private void txtBxChainName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null) return;

            var errorMessage = string.Empty;
            // With "add all" checked an empty name is allowed, since that path names groups
            // itself.
            if ((textBox.Text == null || textBox.Text.Trim().Length == 0) && !checkBoxAddAllAnalogSignals.Checked)
                errorMessage = Resources.CreateRealChainForm2_txtBxChainName_Validating_Имя_цепи_не_может_быть_пустым_;

            // 1 for Phase and Linear, 0 for Null and Undefined.
            var addChar = m_PhasesNames[ChainMode].First().Length > 0 ? 1 : 0;
            // For example, with a limit of 16 in Phase mode, a 15-character name gives 15 + 1 + 1
            // = 17 and fails, while in Null mode 15 + 1 + 0 = 16 passes.
            if (textBox.Text != null && textBox.Text.Length + 1 + addChar > Settings.Default.MaxSignalDesignationLength)
                errorMessage = string.Format(Resources.ChainsView2_SumLengthsParametersNameAndPhaseExceedsMaxCharacters, Resources.ChainsView2_ChainsView2_Название_цепи,
                                                                    Resources.ChainsView2_ChainsView2_Название_фазы_цепи, Settings.Default.MaxSignalDesignationLength - 1);

            errorProvider1.SetError(textBox, errorMessage);
            // With AutoValidate set to EnableAllowFocusChange, a cancelled validation does not
            // trap focus. It does make ValidateChildren return false, which FormClosing relies on.
            if (!string.IsNullOrEmpty(errorMessage)) e.Cancel = true;
        }

        /// <summary>
        /// Only closing with OK is checked; Cancel or the close box always closes.
        /// </summary>
        private void CreateRealChainForm2_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Revalidates all controls because the user may press OK without leaving the name
                // box.
                if (!this.ValidateChildren())
                {
                    e.Cancel = true;
                    MessageBox.Show(Resources.CreateRealChainForm2_CreateRealChainForm2_FormClosing_Цепь_не_может_быть_добавлена__Данные_введедены_неполностью__либо_неверно_, 
                        Resources.CreateRealChainForm2_CreateRealChainForm2_FormClosing_Добавление_реальных_цепей_, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (SensorBlock == null)
                {
                    // Also reached when the combo box has no items, since LoadConfig then leaves
                    // nothing selected.
                    e.Cancel = true;
                    MessageBox.Show(Resources.CreateRealChainForm2_CreateRealChainForm2_FormClosing_Цепь_не_может_быть_добавлена__не_задан_блок_датчиков_,
                        Resources.CreateRealChainForm2_CreateRealChainForm2_FormClosing_Добавление_реальных_цепей_, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Switches the dialog between single-chain input and automatic creation of all chains.
        /// </summary>
        private void checkBoxAddAllAnalogSignals_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAddAllAnalogSignals.Checked)
            {
                // Setting the text directly bypasses the ChainName setter, so m_ChainName keeps
                // its last value; the automatic path does not read it.
                txtBxChainName.Text = string.Empty;
                // Clears any pending name error so it cannot block closing once the name is no
                // longer needed.
                errorProvider1.Clear();
                txtBxChainName.Enabled = groupBox1.Enabled = label1.Enabled = grpBxChainPhasesCount.Enabled = false;
            }
            else
            {
                txtBxChainName.Enabled = groupBox1.Enabled = label1.Enabled = true;
                // The phase count box is not simply re-enabled; OnChainModeChanged re-enables it
                // only for Phase and Linear modes.
                OnChainModeChanged();
            }
        }

        /// <summary>
        /// With a manager the command goes through it; without one the command runs directly.
        /// </summary>
        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            if (_czgCommandManager != null) _czgCommandManager.Execute(czgCommand);
            else czgCommand.Execute();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds errorProvider1, which the designer created with this container, so
            // disposing it releases the error provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateRealChainForm2));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAddChain = new System.Windows.Forms.Button();
            this.txtBxChainName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdBtnChainModeNone = new System.Windows.Forms.RadioButton();
            this.rdBtnChainModeNull = new System.Windows.Forms.RadioButton();
            this.rdBtnChainModeLinear = new System.Windows.Forms.RadioButton();
            this.rdBtnChainModePhase = new System.Windows.Forms.RadioButton();
            this.grpBxChainPhasesCount = new System.Windows.Forms.GroupBox();
            this.rdBtnChainPhaseCountThree = new System.Windows.Forms.RadioButton();
            this.rdBtnChainPhaseCountOne = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbBxSensorBlock = new System.Windows.Forms.ComboBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.checkBoxAddAllAnalogSignals = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.grpBxChainPhasesCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errorProvider1.SetError(this.btnCancel, resources.GetString("btnCancel.Error"));
            this.errorProvider1.SetIconAlignment(this.btnCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnCancel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.btnCancel, ((int)(resources.GetObject("btnCancel.IconPadding"))));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnAddChain
            // 
            resources.ApplyResources(this.btnAddChain, "btnAddChain");
            this.btnAddChain.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.errorProvider1.SetError(this.btnAddChain, resources.GetString("btnAddChain.Error"));
            this.errorProvider1.SetIconAlignment(this.btnAddChain, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnAddChain.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.btnAddChain, ((int)(resources.GetObject("btnAddChain.IconPadding"))));
            this.btnAddChain.Name = "btnAddChain";
            this.btnAddChain.UseVisualStyleBackColor = true;
            // 
            // txtBxChainName
            // 
            resources.ApplyResources(this.txtBxChainName, "txtBxChainName");
            this.errorProvider1.SetError(this.txtBxChainName, resources.GetString("txtBxChainName.Error"));
            this.errorProvider1.SetIconAlignment(this.txtBxChainName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtBxChainName.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.txtBxChainName, ((int)(resources.GetObject("txtBxChainName.IconPadding"))));
            this.txtBxChainName.Name = "txtBxChainName";
            this.txtBxChainName.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxChainName_Validating);
            this.txtBxChainName.Validated += new System.EventHandler(this.txtBxChainName_Validated);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.errorProvider1.SetError(this.label1, resources.GetString("label1.Error"));
            this.errorProvider1.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.rdBtnChainModeNone);
            this.groupBox1.Controls.Add(this.rdBtnChainModeNull);
            this.groupBox1.Controls.Add(this.rdBtnChainModeLinear);
            this.groupBox1.Controls.Add(this.rdBtnChainModePhase);
            this.errorProvider1.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
            this.errorProvider1.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rdBtnChainModeNone
            // 
            resources.ApplyResources(this.rdBtnChainModeNone, "rdBtnChainModeNone");
            this.errorProvider1.SetError(this.rdBtnChainModeNone, resources.GetString("rdBtnChainModeNone.Error"));
            this.errorProvider1.SetIconAlignment(this.rdBtnChainModeNone, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rdBtnChainModeNone.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.rdBtnChainModeNone, ((int)(resources.GetObject("rdBtnChainModeNone.IconPadding"))));
            this.rdBtnChainModeNone.Name = "rdBtnChainModeNone";
            this.rdBtnChainModeNone.UseVisualStyleBackColor = true;
            this.rdBtnChainModeNone.CheckedChanged += new System.EventHandler(this.rdBtnChainMode_CheckedChanged);
            // 
            // rdBtnChainModeNull
            // 
            resources.ApplyResources(this.rdBtnChainModeNull, "rdBtnChainModeNull");
            this.errorProvider1.SetError(this.rdBtnChainModeNull, resources.GetString("rdBtnChainModeNull.Error"));
            this.errorProvider1.SetIconAlignment(this.rdBtnChainModeNull, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rdBtnChainModeNull.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.rdBtnChainModeNull, ((int)(resources.GetObject("rdBtnChainModeNull.IconPadding"))));
            this.rdBtnChainModeNull.Name = "rdBtnChainModeNull";
            this.rdBtnChainModeNull.UseVisualStyleBackColor = true;
            this.rdBtnChainModeNull.CheckedChanged += new System.EventHandler(this.rdBtnChainMode_CheckedChanged);
            // 
            // rdBtnChainModeLinear
            // 
            resources.ApplyResources(this.rdBtnChainModeLinear, "rdBtnChainModeLinear");
            this.errorProvider1.SetError(this.rdBtnChainModeLinear, resources.GetString("rdBtnChainModeLinear.Error"));
            this.errorProvider1.SetIconAlignment(this.rdBtnChainModeLinear, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rdBtnChainModeLinear.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.rdBtnChainModeLinear, ((int)(resources.GetObject("rdBtnChainModeLinear.IconPadding"))));
            this.rdBtnChainModeLinear.Name = "rdBtnChainModeLinear";
            this.rdBtnChainModeLinear.UseVisualStyleBackColor = true;
            this.rdBtnChainModeLinear.CheckedChanged += new System.EventHandler(this.rdBtnChainMode_CheckedChanged);
            // 
            // rdBtnChainModePhase
            // 
            resources.ApplyResources(this.rdBtnChainModePhase, "rdBtnChainModePhase");
            this.rdBtnChainModePhase.Checked = true;
            this.errorProvider1.SetError(this.rdBtnChainModePhase, resources.GetString("rdBtnChainModePhase.Error"));
            this.errorProvider1.SetIconAlignment(this.rdBtnChainModePhase, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rdBtnChainModePhase.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.rdBtnChainModePhase, ((int)(resources.GetObject("rdBtnChainModePhase.IconPadding"))));
            this.rdBtnChainModePhase.Name = "rdBtnChainModePhase";
            this.rdBtnChainModePhase.TabStop = true;
            this.rdBtnChainModePhase.UseVisualStyleBackColor = true;
            this.rdBtnChainModePhase.CheckedChanged += new System.EventHandler(this.rdBtnChainMode_CheckedChanged);
            // 
            // grpBxChainPhasesCount
            // 
            resources.ApplyResources(this.grpBxChainPhasesCount, "grpBxChainPhasesCount");
            this.grpBxChainPhasesCount.Controls.Add(this.rdBtnChainPhaseCountThree);
            this.grpBxChainPhasesCount.Controls.Add(this.rdBtnChainPhaseCountOne);
            this.errorProvider1.SetError(this.grpBxChainPhasesCount, resources.GetString("grpBxChainPhasesCount.Error"));
            this.errorProvider1.SetIconAlignment(this.grpBxChainPhasesCount, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("grpBxChainPhasesCount.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.grpBxChainPhasesCount, ((int)(resources.GetObject("grpBxChainPhasesCount.IconPadding"))));
            this.grpBxChainPhasesCount.Name = "grpBxChainPhasesCount";
            this.grpBxChainPhasesCount.TabStop = false;
            // 
            // rdBtnChainPhaseCountThree
            // 
            resources.ApplyResources(this.rdBtnChainPhaseCountThree, "rdBtnChainPhaseCountThree");
            this.errorProvider1.SetError(this.rdBtnChainPhaseCountThree, resources.GetString("rdBtnChainPhaseCountThree.Error"));
            this.errorProvider1.SetIconAlignment(this.rdBtnChainPhaseCountThree, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rdBtnChainPhaseCountThree.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.rdBtnChainPhaseCountThree, ((int)(resources.GetObject("rdBtnChainPhaseCountThree.IconPadding"))));
            this.rdBtnChainPhaseCountThree.Name = "rdBtnChainPhaseCountThree";
            this.rdBtnChainPhaseCountThree.UseVisualStyleBackColor = true;
            // 
            // rdBtnChainPhaseCountOne
            // 
            resources.ApplyResources(this.rdBtnChainPhaseCountOne, "rdBtnChainPhaseCountOne");
            this.rdBtnChainPhaseCountOne.Checked = true;
            this.errorProvider1.SetError(this.rdBtnChainPhaseCountOne, resources.GetString("rdBtnChainPhaseCountOne.Error"));
            this.errorProvider1.SetIconAlignment(this.rdBtnChainPhaseCountOne, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rdBtnChainPhaseCountOne.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.rdBtnChainPhaseCountOne, ((int)(resources.GetObject("rdBtnChainPhaseCountOne.IconPadding"))));
            this.rdBtnChainPhaseCountOne.Name = "rdBtnChainPhaseCountOne";
            this.rdBtnChainPhaseCountOne.TabStop = true;
            this.rdBtnChainPhaseCountOne.UseVisualStyleBackColor = true;
            this.rdBtnChainPhaseCountOne.CheckedChanged += new System.EventHandler(this.rdBtnChainPhaseCountOne_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.errorProvider1.SetError(this.label2, resources.GetString("label2.Error"));
            this.errorProvider1.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
            this.label2.Name = "label2";
            // 
            // cmbBxSensorBlock
            // 
            resources.ApplyResources(this.cmbBxSensorBlock, "cmbBxSensorBlock");
            this.cmbBxSensorBlock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError(this.cmbBxSensorBlock, resources.GetString("cmbBxSensorBlock.Error"));
            this.cmbBxSensorBlock.FormattingEnabled = true;
            this.errorProvider1.SetIconAlignment(this.cmbBxSensorBlock, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cmbBxSensorBlock.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.cmbBxSensorBlock, ((int)(resources.GetObject("cmbBxSensorBlock.IconPadding"))));
            this.cmbBxSensorBlock.Name = "cmbBxSensorBlock";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // checkBoxAddAllAnalogSignals
            // 
            resources.ApplyResources(this.checkBoxAddAllAnalogSignals, "checkBoxAddAllAnalogSignals");
            this.errorProvider1.SetError(this.checkBoxAddAllAnalogSignals, resources.GetString("checkBoxAddAllAnalogSignals.Error"));
            this.errorProvider1.SetIconAlignment(this.checkBoxAddAllAnalogSignals, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxAddAllAnalogSignals.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.checkBoxAddAllAnalogSignals, ((int)(resources.GetObject("checkBoxAddAllAnalogSignals.IconPadding"))));
            this.checkBoxAddAllAnalogSignals.Name = "checkBoxAddAllAnalogSignals";
            this.checkBoxAddAllAnalogSignals.UseVisualStyleBackColor = true;
            this.checkBoxAddAllAnalogSignals.CheckedChanged += new System.EventHandler(this.checkBoxAddAllAnalogSignals_CheckedChanged);
            // 
            // CreateRealChainForm2
            // 
            this.AcceptButton = this.btnAddChain;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.checkBoxAddAllAnalogSignals);
            this.Controls.Add(this.cmbBxSensorBlock);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.grpBxChainPhasesCount);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBxChainName);
            this.Controls.Add(this.btnAddChain);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "CreateRealChainForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreateRealChainForm2_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpBxChainPhasesCount.ResumeLayout(false);
            this.grpBxChainPhasesCount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
