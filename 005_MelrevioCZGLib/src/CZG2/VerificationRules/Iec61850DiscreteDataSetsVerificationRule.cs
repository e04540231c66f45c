/*
 * Checks that signals placed in IEC 61850 discrete and mixed data sets are set up for event
 * registration, and builds resolvers that either switch registration on or remove the signals.
 * Verify runs only when the first IEC 61850 Ethernet protocol exists and is enabled. It then calls
 * seven checks. Each check scans the data sets for one signal type, collects the names of
 * offending items and reports them together in one message. Each resolver reruns its scan over the
 * configuration it is given at resolve time. CheckImosSignals fills _allowChangeRegisterList, and
 * the resolver from GetAllowChangeRegisterResolver reads that field when it runs, so it acts on
 * the list left by the latest Verify call.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// The isArm flag sets severity for the IMOS, LED and input/output checks: warnings when true,
    /// errors otherwise. The IEC 103 and IEC 104 checks report nothing at all when it is true.
    /// </summary>
    public class Iec61850DiscreteDataSetsVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>GetRegistrationForInterfaces result when every enabled interface registers the signal (0 none, 2 mixed).</summary>
        private static class RegistrationState { public const int AlwaysRegistered = 1; }
        /// <summary>
        /// Set once in the constructor and passed to each check that takes an isArm argument.
        /// </summary>
        private readonly bool _isArm;

        /// <summary>
        /// Replaced with a new list on every CheckImosSignals call. It holds the IMOS entries that
        /// are to be removed from data sets: protect-output signals with registration disabled, and
        /// service signals whose AllowChangeRegister is false.
        /// </summary>
        private List<CzgImos2> _allowChangeRegisterList;

        public Iec61850DiscreteDataSetsVerificationRule(bool isArm = false)
        {
            _isArm = isArm;
        }

        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // A direct cast, so a config of any other type throws InvalidCastException; every
            // check relies on CzgConfig2 members.
            var config = (CzgConfig2)czgConfig;
            // Only the first protocol flagged IsIec61850 is consulted; if it is missing or
            // disabled, no check runs and nothing is reported.
            var ethernetProtocol = config.EthernetProtocols.FirstOrDefault(p => p.IsIec61850);
            if (ethernetProtocol == null || !ethernetProtocol.Enabled)
                return;
           
            // CheckImosSignals must run before its removal resolver is applied, because it
            // rebuilds _allowChangeRegisterList; the other checks share no state with it.
            CheckImosSignals(config, verificationResult, _isArm);
            CheckLedSignals(config, verificationResult, _isArm);
            CheckInOutSignals(config, verificationResult, _isArm);
            CheckIec103SlaveSignals(config, verificationResult, _isArm);
            CheckIec104ClientSignals(config, verificationResult, _isArm);
            // The switch-control and calculated-measuring checks ignore isArm: the first always
            // warns, the second always reports an error.
            CheckSwitchControlsSignals(config, verificationResult);
            CheckCalculatedMeasurings(config, verificationResult);
        }

        private void CheckImosSignals(CzgConfig2 config, CzgConfigVerificationResult verificationResult, bool isArm = false)
        {
            var problemSignals = new List<string>();
            _allowChangeRegisterList = new List<CzgImos2>();
            // Keeps IMOS entries whose CzgImos2 discrete signal is bool or dp. Because the test is
            // != false, an entry whose Signal is not a CzgImos2 (the null-conditional yields null)
            // also passes. Distinct on DataIndex checks an IMOS placed in several data sets once.
            foreach (int index in config.Iec61850Settings.DataSets.Where(ds => ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed))
                                       .SelectMany(dataSet => dataSet.Signals)
                                       .Where(signal => signal.SignalType == IecSignalType.IMOS && (signal.Signal as CzgImos2)?.DiscreteSignal.SchemeSignalType.In(LogicSignalType.@bool, LogicSignalType.dp) != false)
                                       .Select(signal => signal.DataIndex).Distinct())
            {
                // DataIndex indexes ImosList directly, so it must lie within ImosList.
                var imos = config.Matrix.ImosList[index];
                var rangist = imos.RegistratorEvent;
                // A protect-output signal with registration disabled is listed for removal but is
                // still tested for registration below.
                if (imos.DiscreteSignal is CzgProtectOutputDiscreteSignal && !imos.DiscreteSignal.RegistrationEnabled())
                    _allowChangeRegisterList.Add(imos);
                // Reduces to this rule: with the registration journal enabled, fail unless some
                // journal value is true; with it disabled, fail unless
                // GetRegistrationForInterfaces returns AlwaysRegistered. Example: journal on and
                // no true journal value gives (x || true) && (true || false), which is a failure.
                var isRegistrationFail = (rangist.RegistrationState.GetRegistrationForInterfaces(config.InterfaceList) != RegistrationState.AlwaysRegistered
                                         || config.IsRegJournalEnabled())
                                         && (!rangist.RegistrationState.GetAnyValueTrueJournal()
                                         || !config.IsRegJournalEnabled());
                // A signal inside the service-signal range whose AllowChangeRegister is false is
                // never reported here; the next step lists it for removal instead. Example: with
                // 10 service signals, index 12 is checked normally, while index 3 with
                // AllowChangeRegister false is not.
                isRegistrationFail &= index >= config.LZGConfig.ServiceSignalList.Count ||
                                       config.LZGConfig.ServiceSignalList[index].AllowChangeRegister;
                if (isRegistrationFail)
                    problemSignals.Add(imos.Name);

                // An IMOS can enter the list twice if it also passed the protect-output test; the
                // removal resolver matches with Any, so a duplicate removes nothing extra.
                if (index < config.LZGConfig.ServiceSignalList.Count &&
                    !config.LZGConfig.ServiceSignalList[index].AllowChangeRegister)
                    _allowChangeRegisterList.Add(imos);
            }


            if (problemSignals.Any())
            {
                // All failing names go into one message, joined by GetJoinString after a newline.
                string message = Resources.LogicSignalsDiscreteDataSetsVerificationRuleErrMsg + System.Environment.NewLine + GetJoinString(problemSignals);
                // On ARM the finding is a warning instead of an error; either way it carries the
                // GetProblemFix resolver.
                if (isArm)
                {
                    verificationResult.AddWarningMessage(message, GetProblemFix(), false);
                }
                else
                {
                    verificationResult.AddErrorMessage(message, GetProblemFix(), false);
                }
            }
            if (_allowChangeRegisterList.Any())
            {
                // Always an error, whatever isArm is. Its resolver removes the listed IMOS entries
                // from the data sets and does not change their registration.
                verificationResult.AddErrorMessage(string.Format(Resources.Iec61850DiscreteDataSetsVerificationRule_AllowChangeRegister, GetJoinString(_allowChangeRegisterList.Select(i => i.Name).ToList())), GetAllowChangeRegisterResolver(), false);
            }
        }

        private void CheckLedSignals(CzgConfig2 config, CzgConfigVerificationResult verificationResult, bool isArm = false)
        {
            // With no indication block, or a block with no circuits, there are no LEDs to check.
            var indicationBlock = config.BlockList.IndicationBlock?.Circuits;
            if (indicationBlock == null || indicationBlock.IsEmpty())
                return;
            // The first IMOS that carries the PPS service signal with AllowChangeRegister false.
            // It may be null, and then no LED counts as forbidden.
            var ppsImos = config.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgServiceSignalDiscreteSignal imos && !imos.ServiceSignal.AllowChangeRegister && imos.ServiceSignal.Index == config.LZGConfig.ServiceSignalList.PpsSignalIndex);
            var problemIndications = new List<string>();
            var allowChangeRegisters = new List<string>();
            foreach (int index in config.Iec61850Settings.DataSets.Where(ds => ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed))
                                       .SelectMany(dataSet => dataSet.Signals)
                                       .Where(signal => signal.SignalType == IecSignalType.LedState)
                                       .Select(signal => signal.DataIndex).Distinct())
            {
                // DataIndex selects a circuit of the indication block; null circuits and circuits
                // without a registrator event are skipped.
                var signal = indicationBlock[index];
                var rangist = signal?.RegistratratorEvent;
                if (rangist == null)
                    continue;
                // If the LED's cell is set in the PPS IMOS row of the indication-block matrix, the
                // LED is listed as forbidden and not tested for registration; ?? false covers a
                // missing PPS IMOS. Otherwise the IMOS journal/interface rule applies, written
                // positively and then negated.
                if (ppsImos?.MatrixRow.GetBlockMatrixValues(config.BlockList.IndicationBlock)[index] ?? false)
                    allowChangeRegisters.Add(signal.Name);
                else if (!(config.IsRegJournalEnabled() && rangist.RegistrationState.GetAnyValueTrueJournal() ||
                           !config.IsRegJournalEnabled() &&
                           rangist.RegistrationState.GetRegistrationForInterfaces(config.InterfaceList) ==
                           RegistrationState.AlwaysRegistered))
                    problemIndications.Add(signal.Name);
            }
            if (problemIndications.Any())
            {
                string message = Resources.LedStatesIec61850DiscreteDataSetsVerificationRuleErrMsg + System.Environment.NewLine + GetJoinString(problemIndications);
                // Severity follows isArm, as for IMOS signals.
                if (isArm)
                {
                    verificationResult.AddWarningMessage(message, GetProblemFix(), false);
                }
                else
                {
                    verificationResult.AddErrorMessage(message, GetProblemFix(), false);
                }
                
            }
            // Forbidden LEDs are always an error; the resolver from GetFixProblemForbiddenLEDs
            // removes them from the data sets.
            if (allowChangeRegisters.Any())
                verificationResult.AddErrorMessage(string.Format(Resources.Iec61850DiscreteDataSetsVerificationRule_AllowLedSignals, GetJoinString(allowChangeRegisters)), GetFixProblemForbiddenLEDs(), true, false);
        }

        private void CheckInOutSignals(CzgConfig2 config, CzgConfigVerificationResult verificationResult, bool isArm = false)
        {
            var problemRegistratorEvents = new List<string>();
            // Materialized once, because it is filtered twice: once for inputs and once for
            // outputs.
            var iec61850Signals = config.Iec61850Settings.DataSets.Where(ds => ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed)).SelectMany(dataSet => dataSet.Signals).ToArray();
            // Distinct uses IecSignal equality here rather than DataIndex.
            foreach (IecSignal iecSignal in iec61850Signals.Where(signal=>signal.SignalType==IecSignalType.Inputs).Distinct())
            {
                // Entries whose Signal is not a receive block circuit, or that have no registrator
                // event, are skipped.
                var block = iecSignal.Signal as CzgReceptBlockCircuit2;
                var signal = block?.RegistratratorEvent;
                if (signal == null)
                    continue;
                // Same journal/interface rule as for IMOS signals, with no service-signal
                // exception.
                if ((signal.RegistrationState.GetRegistrationForInterfaces(config.InterfaceList) != RegistrationState.AlwaysRegistered || config.IsRegJournalEnabled())
                    &&(!config.IsRegJournalEnabled() || !signal.RegistrationState.GetAnyValueTrueJournal()))
                    problemRegistratorEvents.Add(block.Name);
            }
            // Outputs are checked like inputs, but against digital output block circuits.
            foreach (IecSignal iecSignal in iec61850Signals.Where(signal => signal.SignalType == IecSignalType.Outputs).Distinct())
            {
                var block = iecSignal.Signal as CzgDigitalOutputBlockCircuit;
                var signal = block?.RegistratratorEvent;
                if (signal == null)
                    continue;
                if ((signal.RegistrationState.GetRegistrationForInterfaces(config.InterfaceList) !=
                     RegistrationState.AlwaysRegistered || config.IsRegJournalEnabled())
                    && (!config.IsRegJournalEnabled() || !signal.RegistrationState.GetAnyValueTrueJournal()))
                    problemRegistratorEvents.Add(block.Name);
            }
            if (problemRegistratorEvents.Any())
            {
                // Inputs and outputs share one message and one resolver.
                var message = Resources.DiscreteOutputsIec61850DiscreteDataSetsVerificationRuleErrMsg + System.Environment.NewLine + GetJoinString(problemRegistratorEvents);
                // Severity follows isArm.
                if (isArm)
                {
                    verificationResult.AddWarningMessage(message,
                        GetProblemFixForInOutSignal(), false);
                }
                else
                {
                    verificationResult.AddErrorMessage(message,
                        GetProblemFixForInOutSignal(), false);
                }
            }
        }

        private void CheckIec103SlaveSignals(CzgConfig2 config, CzgConfigVerificationResult verificationResult, bool isArm = false)
        {
            var problemRegistratorEvents = new List<string>();
            // DistinctByField on the signal object itself checks each IEC 103 variable once, even
            // if it sits in several data sets.
            foreach (var signal in
                config.Iec61850Settings.DataSets.Where(ds => ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed))
                    .SelectMany(dataSet => dataSet.Signals)
                    .Where(a => a.SignalType == IecSignalType.Iec103Primary_Bool)
                    .Select(s => s.Signal).DistinctByField(s => s))
            {
                // Only variable-table items can be matched to an IMOS.
                if (!(signal is CzgVariableTableItem variable))
                    continue;
                // Finds the registrator through the IMOS whose IEC 103 discrete signal wraps this
                // same object; variables with no such IMOS are skipped.
                var rangist = config.Matrix.ImosList.FirstOrDefault(i => (i.DiscreteSignal as CzgIec103PrimaryBoolDiscreteSignal)?.Signal == variable)?.RegistratorEvent;
                if (rangist == null)
                    continue;
                // Looser than the IMOS rule: registration on all interfaces passes even when the
                // journal is enabled, and with the journal on, a true journal value also passes.
                // Example: journal on, state other than AlwaysRegistered and no journal value
                // gives a failure; journal on with AlwaysRegistered passes.
                var isRegistrationFail =
                    (rangist.RegistrationState.GetRegistrationForInterfaces(config.InterfaceList) != RegistrationState.AlwaysRegistered) &&
                    (!config.IsRegJournalEnabled() || !rangist.RegistrationState.GetAnyValueTrueJournal());

                if (isRegistrationFail)
                    problemRegistratorEvents.Add(variable.Title);
            }
            if (problemRegistratorEvents.Any())
            {
                var message = Resources.Iec103SignalsRegError + System.Environment.NewLine + GetJoinString(problemRegistratorEvents);
                // On ARM the finding is dropped, not downgraded to a warning.
                if(!isArm)
                    verificationResult.AddErrorMessage(message, GetFixIec103SlaveSignals(), false);
            }
        }

        private void CheckIec104ClientSignals(CzgConfig2 config, CzgConfigVerificationResult verificationResult, bool isArm = false)
        {
            var problemRegistratorEvents = new List<string>();
            // Only IEC 104 client entries whose client signal has SignalType bool are checked,
            // each signal object once.
            foreach (var signal in
                config.Iec61850Settings.DataSets.Where(ds => ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed))
                    .SelectMany(dataSet => dataSet.Signals)
                    .Where(signal => signal.SignalType == IecSignalType.Iec104Client && (signal.Signal as IIec104ClientSignal)?.SignalType == SignalType.@bool)
                    .Select(s => s.Signal).DistinctByField(s => s))
            {
                ICZGRegistratorEvent reg = null;
                // Only two signal kinds can yield a registrator; any other kind leaves reg null.
                switch (signal)
                {
                    case FlagBoolSignal flagBoolSignal:
                        // A flag signal reaches the matrix through its three-level Owner chain
                        // rather than the config argument. The match is the IMOS whose
                        // CzgIec104ServerSignalFlagDiscreteSignal wraps that flag.
                        reg = flagBoolSignal.Owner.Owner.Owner.Matrix.ImosList.FirstOrDefault(i =>
                                (i.DiscreteSignal as CzgIec104ServerSignalFlagDiscreteSignal)?.Signal ==
                                flagBoolSignal)
                            ?.RegistratorEvent;
                        break;
                    case ProtocolIec104SignalServer imosSignal:
                        // A server signal holds its IMOS directly; a null Imos yields null.
                        reg = imosSignal.Imos?.RegistratorEvent;
                        break;
                }
                // Signals with no registrator found are skipped.
                if (reg == null)
                    continue;
                // Same rule as for IEC 103 variables.
                var isRegistrationFail = reg.RegistrationState.GetRegistrationForInterfaces(config.InterfaceList) != RegistrationState.AlwaysRegistered &&
                                         (!config.IsRegJournalEnabled() || !reg.RegistrationState.GetAnyValueTrueJournal());
                if (isRegistrationFail)
                    problemRegistratorEvents.Add(reg.Name);
            }
            if (problemRegistratorEvents.Any())
            {
                var message = Resources.Iec104ClientSignalsRegError + System.Environment.NewLine + GetJoinString(problemRegistratorEvents);
                // Dropped on ARM.
                if (!isArm)
                    verificationResult.AddErrorMessage(message, GetFixIec104ClientSignals(), false);
            }
        }

        private void CheckSwitchControlsSignals(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
        {
            // One-based position of the IEC 61850 program protocol, compared with
            // Originator.Protocol. Example: protocols [X, 61850, Y] give FindIndex 1, so the value
            // is 2. With no such protocol, FindIndex returns -1 and the value becomes 0.
            var particle61850Index = config.LZGConfig.ProgramProtocols.ToList().FindIndex(x => x.IsIec61850) + 1;

            // Unlike the other checks, every non-analog data set type is scanned. Entries with
            // DataIndex -1 are skipped before SwitchControls is indexed.
            var switchProblemNames = config.Iec61850Settings.DataSets
                .Where(ds => !(ds.DataSetType == IecDataSetType.Analog)).SelectMany(dataSet => dataSet.Signals)
                .Where(x => x.SignalType == IecSignalType.SwitchControl && x.DataIndex != -1 && config.SwitchControls[x.DataIndex].Originator.Protocol != particle61850Index)
                .Select(x => config.SwitchControls[x.DataIndex].SwitchName).Distinct().ToList();
            // A warning with no resolver, whatever isArm is.
            if (switchProblemNames.Any())
                verificationResult.AddWarningMessage(
                    string.Format(Resources.Iec6185DataSets_SwitchControlSignals_Protokol_61850,
                        GetJoinString(switchProblemNames)));
        }

        private void CheckCalculatedMeasurings(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
        {
            List<CalculatedMeasuring> notBoolCalcMeasuring = new List<CalculatedMeasuring>();
            // Only Discrete data sets are scanned here; Mixed ones are not checked for calculated
            // measurings.
            foreach (var index in config.Iec61850Settings.DataSets
                .Where(ds => ds.DataSetType == IecDataSetType.Discrete)
                .SelectMany(dataSet => dataSet.Signals)
                .Where(signal => signal.SignalType == IecSignalType.CalcMeasure)
                .Select(signal => signal.DataIndex).Distinct())
            {
                var calcMeasuring = config.CalculatedMeasuringList[index];
                // A calculated measuring in a discrete data set is reported unless its unit is
                // Logic.
                if (calcMeasuring.MeasuringUnit.Unit != Unit.Logic)
                {
                    notBoolCalcMeasuring.Add(calcMeasuring);
                }
            }

            // An error with no resolver.
            if (notBoolCalcMeasuring.Any())
                verificationResult.AddErrorMessage(string.Format(Resources.Iec61850DiscreteDataSetsVerificationRule_DiscreteDatasetContainsNotLogicalTypeMsg, GetJoinString(notBoolCalcMeasuring.Select(i => i.Name).ToList())));
        }

        /// <summary>
        /// Repairs what CheckIec104ClientSignals reports, rerunning the same filter on the config
        /// passed at resolve time.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetFixIec104ClientSignals()
        {
            return new DelegateCzgConfigVerificationErrorResolver(config =>
            {
                // With no IEC 104 client settings there is nothing to repair.
                if (config.CzgIec104ClientSettings.IsEmpty()) return;
                foreach (var signal in
                    config.Iec61850Settings.DataSets.Where(ds => ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed))
                        .SelectMany(dataSet => dataSet.Signals)
                        .Where(signal => signal.SignalType == IecSignalType.Iec104Client && (signal.Signal as IIec104ClientSignal)?.SignalType == SignalType.@bool)
                            .Select(s => s.Signal).DistinctByField(s => s))
                {
                    // The entry's signal is matched by == in AllSignals, and the switch below runs
                    // on the Signal property of that match; entries not found are skipped.
                    var clientSignal = config.CzgIec104ClientSettings.AllSignals.FirstOrDefault(s => s == signal)?.Signal;
                    if (clientSignal == null)
                        continue;
                    ICZGRegistratorEvent reg = null;
                    switch (clientSignal)
                    {
                        case FlagBoolSignal flagBoolSignal:
                            // Here the IMOS is searched in the config passed in, not through the
                            // Owner chain the check uses.
                            reg = config.Matrix.ImosList.FirstOrDefault(i =>
                                    (i.DiscreteSignal as CzgIec104ServerSignalFlagDiscreteSignal)?.Signal ==
                                    flagBoolSignal)
                                ?.RegistratorEvent;
                            break;
                        case ProtocolIec104SignalServer imosSignal:
                            reg = imosSignal.Imos?.RegistratorEvent;
                            break;
                    }
                    if (reg == null)
                        continue;
                    // Same rule as the check, so only reported registrators are changed.
                    var isRegistrationFail = reg.RegistrationState.GetRegistrationForInterfaces(config.InterfaceList) != RegistrationState.AlwaysRegistered &&
                                            (!config.IsRegJournalEnabled() || !reg.RegistrationState.GetAnyValueTrueJournal());
                    if (isRegistrationFail)
                    {
                        // Every repair resolver uses the same three calls: enable registration for
                        // the interfaces, switch it on, then set journal registration.
                        reg.RegistrationState.SetRegistrationEnableForInterfaces(config.InterfaceList, true);
                        reg.RegistrationState.SetRegistrationForInterfaces(config.InterfaceList, true);
                        reg.RegistrationState.SetJournalRegistration(true, 0);
                    }
                }
            }, Resources.Iec61850DiscreteDataSetsVerificationRuleResolverText);
        }

        /// <summary>
        /// Repairs what CheckIec103SlaveSignals reports, on the config passed at resolve time.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetFixIec103SlaveSignals()
        {
            return new DelegateCzgConfigVerificationErrorResolver((config) =>
            {
                // With no IEC 103 slaves there is nothing to repair.
                if (config.Iec103Slaves.IsEmpty()) return;
                foreach (var signal in
                    config.Iec61850Settings.DataSets.Where(ds => ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed))
                        .SelectMany(dataSet => dataSet.Signals)
                        .Where(a => a.SignalType == IecSignalType.Iec103Primary_Bool)
                        .Select(s => s.Signal).DistinctByField(s => s))
                {
                    // Only objects found by == among the slaves' variables are processed.
                    var variable = config.Iec103Slaves.AllVariables.FirstOrDefault(s => s == signal);
                    if (variable == null)
                        continue;
                    var rangist =
                        config.Matrix.ImosList.FirstOrDefault(i =>
                            (i.DiscreteSignal as CzgIec103PrimaryBoolDiscreteSignal)?.Signal == variable)?.RegistratorEvent;

                    if (rangist == null)
                        continue;
                    // Same rule as the check.
                    var isRegistrationFail = (rangist.RegistrationState.GetRegistrationForInterfaces(config.InterfaceList) !=
                                             RegistrationState.AlwaysRegistered) &&
                                             (!config.IsRegJournalEnabled() || !rangist.RegistrationState.GetAnyValueTrueJournal());
                    if (isRegistrationFail)
                    {
                        rangist.RegistrationState.SetRegistrationEnableForInterfaces(config.InterfaceList, true);
                        rangist.RegistrationState.SetRegistrationForInterfaces(config.InterfaceList, true);
                        rangist.RegistrationState.SetJournalRegistration(true, 0);
                    }
                }
            }, Resources.Iec61850DiscreteDataSetsVerificationRuleResolverText);
        }

        /// <summary>
        /// Repairs IMOS failures and non-forbidden LED failures from CheckImosSignals and
        /// CheckLedSignals. It is static and uses no state of the rule.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetProblemFix()
        {
            return new DelegateCzgConfigVerificationErrorResolver(config =>
            {
                var cfg = config;
                if (cfg == null)
                    return;
                // A deferred query, enumerated afresh by both loops below against the current
                // config.
                var dataSets = cfg.Iec61850Settings.DataSets.Where(ds => ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed))
                    .SelectMany(dataSet => dataSet.Signals);
                var interfaces = cfg.InterfaceList;
                // == true keeps only CzgImos2 entries with bool or dp signals, a narrower set than
                // the check's != false.
                foreach (int index in dataSets.Where(signal => (signal.SignalType == IecSignalType.IMOS) && (signal.Signal as CzgImos2)?.DiscreteSignal.SchemeSignalType.In(LogicSignalType.@bool,LogicSignalType.dp) == true)
                                               .Select(signal => signal.DataIndex).Distinct())
                {
                    var rangist = cfg.Matrix.ImosList[index].RegistratorEvent;
                    // Negated form of the IMOS rule: !(!(J || S≠1) || J && any) equals (J || S≠1)
                    // && (!J || !any). It is combined with the same service-signal condition, so
                    // service signals with AllowChangeRegister false are left unchanged.
                    if (!(!(cfg.IsRegJournalEnabled() || rangist.RegistrationState.GetRegistrationForInterfaces(interfaces) != RegistrationState.AlwaysRegistered) ||
                          cfg.IsRegJournalEnabled() && rangist.RegistrationState.GetAnyValueTrueJournal())
                          &&
                        (index >= cfg.LZGConfig.ServiceSignalList.Count ||
                         cfg.LZGConfig.ServiceSignalList[index].AllowChangeRegister))
                    {
                        rangist.RegistrationState.SetRegistrationEnableForInterfaces(interfaces, true);
                        rangist.RegistrationState.SetRegistrationForInterfaces(interfaces, true);
                        rangist.RegistrationState.SetJournalRegistration(true, 0);
                    }
                }
                // The IMOS repair above runs even when there is no indication block; only the LED
                // part is skipped.
                var indicationBlock = cfg.BlockList.IndicationBlock?.Circuits;
                if (indicationBlock == null || !indicationBlock.Any())
                    return;
                var ppsImos = cfg.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgServiceSignalDiscreteSignal imos && !imos.ServiceSignal.AllowChangeRegister && imos.ServiceSignal.Index == cfg.LZGConfig.ServiceSignalList.PpsSignalIndex);
                // LEDs whose cell is set in the PPS IMOS row are excluded, because
                // GetFixProblemForbiddenLEDs removes them instead. The != true test keeps every
                // LED when ppsImos is null.
                foreach (var iecSignal in dataSets.Where(s => s.SignalType == IecSignalType.LedState)
                    .DistinctByField(s => s.DataIndex)
                    .Where(s=>ppsImos?.MatrixRow.GetBlockMatrixValues(cfg.BlockList.IndicationBlock)[s.DataIndex] != true))
                {
                    var signal = indicationBlock[iecSignal.DataIndex];
                    var rangist = signal?.RegistratratorEvent;
                    if (rangist == null)
                        continue;
                    // Same journal/interface rule as CheckLedSignals.
                    var isRegistrationFail = (cfg.IsRegJournalEnabled() ||
                                              rangist.RegistrationState.GetRegistrationForInterfaces(interfaces) != RegistrationState.AlwaysRegistered) &&
                                             (!cfg.IsRegJournalEnabled() || !rangist.RegistrationState.GetAnyValueTrueJournal());
                    if (isRegistrationFail)
                    {
                        rangist.RegistrationState.SetRegistrationEnableForInterfaces(interfaces, true);
                        rangist.RegistrationState.SetRegistrationForInterfaces(interfaces, true);
                        rangist.RegistrationState.SetJournalRegistration(true, 0);
                    }
                }
            }, Resources.Iec61850DiscreteDataSetsVerificationRuleResolverText);
        }

        /// <summary>
        /// Repairs the inputs and outputs reported by CheckInOutSignals, using the same filters and
        /// rule.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetProblemFixForInOutSignal()
        {
            return new DelegateCzgConfigVerificationErrorResolver(cfg =>
            {
                // A deferred query, enumerated once by each loop.
                var iec61850Signals = cfg.Iec61850Settings.DataSets.Where(ds => ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed))
                    .SelectMany(dataSet => dataSet.Signals);
                var interfaces = cfg.InterfaceList;
                foreach (IecSignal iecSignal in iec61850Signals.Where(signal => signal.SignalType == IecSignalType.Inputs)
                                                               .Distinct())
                {
                    var block = iecSignal.Signal as CzgReceptBlockCircuit2;
                    var signal = block?.RegistratratorEvent;
                    if (signal == null)
                        continue;
                    var isRegistrationFail = (signal.RegistrationState.GetRegistrationForInterfaces(interfaces) !=
                                             RegistrationState.AlwaysRegistered || cfg.IsRegJournalEnabled()) &&
                                             (!cfg.IsRegJournalEnabled() ||
                                             !signal.RegistrationState.GetAnyValueTrueJournal());
                    // Only failing inputs are changed.
                    if (isRegistrationFail)
                    {
                        signal.RegistrationState.SetRegistrationEnableForInterfaces(interfaces, true);
                        signal.RegistrationState.SetRegistrationForInterfaces(interfaces, true);
                        signal.RegistrationState.SetJournalRegistration(true, 0);
                    }
                }
                foreach (IecSignal iecSignal in iec61850Signals.Where(signal => signal.SignalType == IecSignalType.Outputs)
                                                               .Distinct())
                {
                    var block = iecSignal.Signal as CzgDigitalOutputBlockCircuit;
                    var signal = block?.RegistratratorEvent;
                    if (signal == null)
                        continue;
                    var isRegistrationFail = (signal.RegistrationState.GetRegistrationForInterfaces(interfaces) !=
                                             RegistrationState.AlwaysRegistered || cfg.IsRegJournalEnabled()) &&
                                             (!cfg.IsRegJournalEnabled() || !signal.RegistrationState.GetAnyValueTrueJournal());
                    // Only failing outputs are changed.
                    if (isRegistrationFail)
                    {
                        signal.RegistrationState.SetRegistrationEnableForInterfaces(interfaces, true);
                        signal.RegistrationState.SetRegistrationForInterfaces(interfaces, true);
                        signal.RegistrationState.SetJournalRegistration(true, 0);
                    }
                }
            }, Resources.Iec61850DiscreteDataSetsVerificationRuleResolverText);
        }

        /// <summary>
        /// An instance method, because the closure reads _allowChangeRegisterList when the resolver
        /// runs, so it acts on the list from the latest CheckImosSignals call.
        /// </summary>
        private CzgConfigVerificationErrorResolver GetAllowChangeRegisterResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(cfg =>
            {
                // Data sets are listed first. Each one's matching entries are copied with ToList
                // before removal, so Signals is not changed while it is being enumerated.
                var dataSets = cfg.Iec61850Settings.DataSets.Where(ds =>
                    ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed)).ToList();
                foreach (var ds in dataSets)
                {
                    // Compares each entry's Signal with the listed IMOS objects and removes every
                    // matching entry, not one per DataIndex.
                    var removedSignals = ds.Signals.Where(signal => _allowChangeRegisterList.Any(imos => imos == signal.Signal))
                        .ToList();
                    foreach (var remove in removedSignals)
                    {
                        ds.Signals.Remove(remove);
                    }
                }
            }, Resources.Iec61850DiscreteDataSetsVerificationRule_AllowChangeRegisterRemove);
        }

        /// <summary>
        /// Removes LED entries whose cell is set in the PPS IMOS row instead of changing their
        /// registration.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetFixProblemForbiddenLEDs()
        {
            return new DelegateCzgConfigVerificationErrorResolver(config =>
            {
                var cfg = config;
                if (cfg == null)
                    return;
                var ppsImos = cfg.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgServiceSignalDiscreteSignal imos && !imos.ServiceSignal.AllowChangeRegister && imos.ServiceSignal.Index == config.LZGConfig.ServiceSignalList.PpsSignalIndex);
                // With no PPS IMOS no LED is forbidden, so nothing is removed.
                if (ppsImos == null)
                    return;
                foreach (var dataSet in cfg.Iec61850Settings.DataSets.Where(ds =>
                    ds.DataSetType.In(IecDataSetType.Discrete, IecDataSetType.Mixed)))
                {
                    // ToArray fixes the selection before Remove edits Signals;
                    // GetBlockMatrixValues is evaluated for each candidate LED.
                    var removedSignals = dataSet.Signals
                        .Where(s => s.SignalType == IecSignalType.LedState)
                        .DistinctByField(s => s.DataIndex)
                        .Where(s => ppsImos.MatrixRow.GetBlockMatrixValues(cfg.BlockList.IndicationBlock)[s.DataIndex])
                        .ToArray();
                    foreach (var removed in removedSignals)
                    {
                        dataSet.Signals.Remove(removed);
                    }
                }
            }, Resources.Iec61850DiscreteDataSetsVerificationRule_AllowChangeRegisterRemove);
        }
    }
}
