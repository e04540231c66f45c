/*
 * Checks the switch controls of a CzgConfig2 and adds warnings and errors to the verification
 * result. Verify first compares every pair of switches for shared state, command or GOOSE signals.
 * It then checks each switch on its own for permission signals, split-drive phase points and
 * whether its protocol is enabled or configured. After that it runs whole-config checks: IMOS
 * registration when IEC 61850 is on, MMS signal binding, duplicate names, and whether the protocol
 * matches the interface. The IMOS registration check shares getСonnectedImosList and
 * checkImosRegistration with a resolver, so the resolver registers the same IMOS set that the
 * check flags.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using Properties = Melrevio.CZGLib.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks;
using Version = Melrevio.CZGLib.CZG.Version.CZGVersion;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgConfigSwitchControlVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// The cast to CzgConfig2 is unchecked, so any other ICzgConfig throws here. Messages are
        /// added in check order, and the per-phase split-drive error is added once, after the loop
        /// over all switches.
        /// </summary>
        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czg = (CzgConfig2)czgConfig;
            // Union drops repeats. limitPrtVerif holds every configured Ethernet and serial
            // protocol, enabled or not. allEnPrt holds only the enabled ones; the two lists serve
            // the different protocol checks further down.
            var limitPrtVerif = new List<LzgProgramProtocol>(czg.EthernetProtocols.Select(x => x.LzgProgramProtocol).Union(czg.SerialProtocols.Select(x => x.LzgProgramProtocol)));
            var allEnPrt = new List<LzgProgramProtocol>(czg.EthernetProtocols.Where(p => p.Enabled).Select(x => x.LzgProgramProtocol).Union(czg.SerialProtocols.Where(p => p.Enabled).Select(x => x.LzgProgramProtocol)));
            var erSwDsblStPoint = new List<string>();

            // The inner loop starts at i + 1, so each unordered pair of switches is compared
            // exactly once. For 3 switches the pairs are (0,1), (0,2) and (1,2).
            for (var i = 0; i < czg.SwitchControls.Count; i++)
            {
                for (var j = i + 1; j < czg.SwitchControls.Count; j++)
                {
                    var sw1 = czg.SwitchControls[i];
                    var sw2 = czg.SwitchControls[j];
                    if (sw1.StateSignalSourceType != sw2.StateSignalSourceType) continue; // сигналы различных типов

                    // Проверка совпадения сигналов ОткОтКл у разных выключателей
                    if (checkDuplicatesImosInSignals(sw1, sw2))
                        verificationResult.AddErrorMessage(String.Format(Properties.Resources.CzgSwitchControl_StatesOfSwitchingControlReferTooneIMOS, sw1.SwitchName, sw2.SwitchName));

                    // Проверка совпадения сигналов Вызвать КЗ по сигналу у разных выключателей
                    if ((sw1.OffSignalIndexes[0] is CzgReceptBlockCircuit2 && sw2.OffSignalIndexes[0] is CzgReceptBlockCircuit2
                         && sw1.OffSignalIndexes[0] == sw2.OffSignalIndexes[0]) ||
                        (sw1.OnSignalIndexes[0] is CzgReceptBlockCircuit2 && sw2.OnSignalIndexes[0] is CzgReceptBlockCircuit2
                         && sw1.OnSignalIndexes[0] == sw2.OnSignalIndexes[0]) ||
                        (sw1.OffSignalIndexes[0] is CzgReceptBlockCircuit2 && sw2.OnSignalIndexes[0] is CzgReceptBlockCircuit2
                         && sw1.OffSignalIndexes[0] == sw2.OnSignalIndexes[0]) ||
                        (sw1.OnSignalIndexes[0] is CzgReceptBlockCircuit2 && sw2.OffSignalIndexes[0] is CzgReceptBlockCircuit2
                         && sw1.OnSignalIndexes[0] == sw2.OffSignalIndexes[0]))
                        verificationResult.AddWarningMessage(String.Format(Properties.Resources.CzgSwitchControl_CommandsOfSwitchingControlReferTooneIMOS, sw1.SwitchName, sw2.SwitchName));

                    if (sw1.StateSignalSourceType == SwitchSignalSourceType.InGoose_Dp
                        && sw1.OffOrDpStateSignals.Where(x => x is InGoosePacketDataEntry).Intersect(sw2.OffOrDpStateSignals).Any())
                        verificationResult.AddWarningMessage(string.Format(Properties.Resources.CzgConfigSwitchControl_StatesOfSwitchControlReferToSameInGooseSignal, sw1.SwitchName, sw2.SwitchName));
                }

                // If both permission signals are missing, one combined warning names both forms.
                // Otherwise each missing side gets its own warning, so at most two warnings are
                // added per switch.
                if (czg.CzgVersion >= (Version)@"4.5.1.1")
                {
                    if (czg.SwitchControls[i].EnableOpenIndexes[0] == null && czg.SwitchControls[i].EnableCloseIndexes[0] == null)
                        verificationResult.AddWarningMessage(String.Format(Melrevio.CZGLib.Properties.Resources.CzgSwitchControl_EnAndDisPermissionNotSet,
                            czg.SwitchControls[i], Melrevio.CZGLib.Properties.Resources.SCFormEnOff, Melrevio.CZGLib.Properties.Resources.SCFormEnOn));
                    else
                    {
                        if (czg.SwitchControls[i].EnableOpenIndexes[0] == null)
                            verificationResult.AddWarningMessage(String.Format(Melrevio.CZGLib.Properties.Resources.CzgSwitchControl_EnOrDisPermissionNotSet,
                                czg.SwitchControls[i], Melrevio.CZGLib.Properties.Resources.SCFormEnOff));
                        if (czg.SwitchControls[i].EnableCloseIndexes[0] == null)
                            verificationResult.AddWarningMessage(String.Format(Melrevio.CZGLib.Properties.Resources.CzgSwitchControl_EnOrDisPermissionNotSet,
                                czg.SwitchControls[i], Melrevio.CZGLib.Properties.Resources.SCFormEnOn));
                    }
                }

                // A split-drive switch is collected when any phase state point is null. IMOS
                // sources need both the Off and On lists filled, while InGoose_Dp checks only the
                // Off/Dp list. Names are gathered here and reported together after the loop.
                if (czg.SwitchControls[i].SubType.Equals(SwitchControlSubType.ThreePhaseSplitDrive))
                {
                    if (czg.SwitchControls[i].StateSignalSourceType == SwitchSignalSourceType.Imos &&
                        (czg.SwitchControls[i].OffOrDpStateSignals.Any(s => s == null)
                         || czg.SwitchControls[i].OnStateSignals.Any(s => s == null)))
                        erSwDsblStPoint.Add(czg.SwitchControls[i].SourceName);
                    if (czg.SwitchControls[i].StateSignalSourceType == SwitchSignalSourceType.InGoose_Dp &&
                        (czg.SwitchControls[i].OffOrDpStateSignals.Any(g => g == null)))
                        erSwDsblStPoint.Add(czg.SwitchControls[i].SourceName);
                }

                // Проверка разрешения использовать интерфейсы в выключателях
                var swCtrl = czg.SwitchControls[i];
                // Originator.Protocol is 1-based, and 0 means no protocol. For example, Protocol 3
                // selects ProgramProtocols[2].
                var prot = swCtrl.Originator.Protocol != 0 ? czg.LZGConfig.ProgramProtocols[swCtrl.Originator.Protocol - 1] : null;

                if (prot != null)
                {
                    if (prot.IsIec61850 && czg.CzgVersion >= (Version)@"4.5.0.9" && !allEnPrt.Contains(prot))
                    {
                        verificationResult.AddWarningMessage(String.Format(Melrevio.CZGLib.Properties.Resources.ProjectParametersVerificationRule_SwitchControlEnabledProtocolVerification,
                            prot.Name, swCtrl.SwitchName));
                    }
                    else
                    {
                        if (!limitPrtVerif.Contains(prot))
                            verificationResult.AddWarningMessage(String.Format(Melrevio.CZGLib.Properties.Resources.ProjectParametersVerificationRule_SwitchControlProtocolVerification,
                            prot.Name, swCtrl.SwitchName));
                    }
                }
            }

            if (erSwDsblStPoint.Any())
            {
                // The names are joined with ", " into a single error. The message text depends on
                // whether the version is at least 4.5.0.8.
                verificationResult.AddErrorMessage(String.Format(
                    czg.CzgVersion >= (Version)@"4.5.0.8" ? Melrevio.CZGLib.Properties.Resources.CzgSwitchControl_KA_ErrorMsgByPhase
                    : Melrevio.CZGLib.Properties.Resources.CzgSwitchControl_KA,
                    String.Join(@", ", erSwDsblStPoint)));
            }

            // The collected list can contain nulls and repeats, because non-IMOS bindings become
            // null and one IMOS can serve several switches.
            if (czg.EthernetProtocols.Iec61850 != null && czg.EthernetProtocols.Iec61850.Enabled)
            {
                List<CzgImos2> connImos = getСonnectedImosList(czg);
                bool imosRegistr = false;
                var imosNoRegList = new List<string>();

                foreach (var imos in connImos.Where(x => x != null))
                {
                    //обход дефектного конфига
                    if (!(czg.Registrator.ImosRegistratorGroup.EventCount > imos.Index)) continue;

                    var registr = imos.RegistratorEvent;

                    //Если сигнал регистрации не разрешён, то добавляем предупреждение
                    if (!registr.RegistrationAllowed) imosNoRegList.Add($"{imos.Index + 1}: {imos.Name}");

                    //Проверка сигналов выключателей на выполнение условий регистрации
                    else if (checkImosRegistration(czg, imos, ref registr)) imosRegistr = true;
                }

                if (imosNoRegList.Any()) verificationResult.AddWarningMessage(Properties.Resources.CzgConfigSwitchControlVerificationRule_switchingDevicesNotAllowErrorMsg + GetJoinString(imosNoRegList));

                // The error carries a resolver that registers every flagged IMOS in the config
                // passed to it.
                if (imosRegistr) verificationResult.AddErrorMessage(Properties.Resources.CzgSwitchControl_DigitalInputsAssignedSignalRecording, getRegistrationImosProblemResolver(), true, false);
            }


            if (czg.Is4511Not5000)
            {
                // Each entry is the SwitchControl that an MMS-type matrix signal refers to, so
                // Contains below tells whether a switch has an MMS signal.
                var mmsSignals = czg.Matrix.ImosList
                    .Where(i => i.DiscreteSignal is CzgMMSSignal)
                    .Select(mms => (mms.DiscreteSignal as CzgMMSSignal)?.SwitchControl)
                    .ToList();

                // Only switches with an Imos on/off source are checked. Each one without an MMS
                // signal is listed as its 1-based index and name, for example "2: Q1".
                var erSwMmsSignalNo = czg.SwitchControls
                    .Where(sw => sw.OnOffSignalSourceType == SwitchSignalSourceType.Imos && !mmsSignals.Contains(sw))
                    .Select(sw => String.Format(@"{0}: {1}", sw.Index + 1, sw.SwitchName))
                    .ToList();
                if (erSwMmsSignalNo.Any())
                    verificationResult.AddWarningMessage(Melrevio.CZGLib.Properties.Resources.CzgConfigSwitchControlVerificationRule_mmsSignalImosesNoMsg
                                                         + GetJoinString(erSwMmsSignalNo));
            }

            // проверка наличия у выключателей одинаковых имён
            var swNameDuplicates = new List<string>();
            // Names are compared after trimming, and nulls are skipped. The untrimmed name of the
            // first switch is recorded, and break stops at the first match. With three switches
            // all named "Q1", i=0 records "Q1", and i=1 matches j=2 but finds "Q1" already
            // recorded, so one error is raised.
            for (var i = 0; i < czg.SwitchControls.Count; i++)
            {
                var swCtrl1 = czg.SwitchControls[i];
                if (swCtrl1.SwitchName == null) continue;
                var name1 = swCtrl1.SwitchName.Trim();
                for (var j = i + 1; j < czg.SwitchControls.Count; j++)
                {
                    var swCtrl2 = czg.SwitchControls[j];
                    if (swCtrl2.SwitchName == null) continue;
                    if (name1 != swCtrl2.SwitchName.Trim() || swNameDuplicates.Contains(swCtrl1.SwitchName)) continue;
                    swNameDuplicates.Add(swCtrl1.SwitchName);
                    break;
                }
            }
            foreach (var swName in swNameDuplicates)
                verificationResult.AddErrorMessage(String.Format(Properties.Resources.CzgSwitchControl_swName_FrequentNames, swName));

            if (czg.CzgVersion >= (Version)@"4.5.0.6")
            {
                var errorMessage = new List<string>();
                foreach (var sw in czg.SwitchControls)
                {
                    // A protocol number past the end of the list is skipped, and so is a number
                    // of 0.
                    if (sw.Originator.Protocol == 0 || czg.LZGConfig.ProgramProtocols.Count <= sw.Originator.Protocol - 1) continue;
                    var protocol = czg.LZGConfig.ProgramProtocols[sw.Originator.Protocol - 1];
                    // The switch is listed when its originator interface equals none of the
                    // protocol's interfaces. If the protocol has no interfaces, All is true and
                    // the switch is listed.
                    if (protocol.Interfaces.All(x => x != sw.Originator.Interface))
                        errorMessage.Add(sw.SwitchName);
                }

                if (errorMessage.Any())
                    verificationResult.AddErrorMessage(String.Format(Properties.Resources.CzgSwitchControl_ProtocolNotCorrespondInterface, GetJoinString(errorMessage)));
            }
        }

        /// <summary>
        /// Returns true at the first IMOS state signal of sw1 that equals an IMOS state signal of
        /// sw2, with Off/Dp and On lists cross-checked in every combination. A single-phase switch
        /// checks only index 0. Otherwise the count is the smaller Off/Dp list length of the two
        /// switches, so two three-phase switches with 3 entries each compare 3×3 index pairs per
        /// list combination.
        /// </summary>
        private static bool checkDuplicatesImosInSignals(CzgSwitchControl sw1, CzgSwitchControl sw2)
        {
            var countSignalSw1 = sw1.SubType == SwitchControlSubType.SinglePhase ? 1 : Math.Min(sw1.OffOrDpStateSignals.Count, sw2.OffOrDpStateSignals.Count);
            var countSignalSw2 = sw2.SubType == SwitchControlSubType.SinglePhase ? 1 : Math.Min(sw1.OffOrDpStateSignals.Count, sw2.OffOrDpStateSignals.Count);

            for (var h4 = 0; h4 < countSignalSw1; h4++)
            {
                if (sw1.OffOrDpStateSignals[h4] is CzgImos2)
                {
                    for (var h1 = 0; h1 < countSignalSw2; h1++)
                        if (sw2.OffOrDpStateSignals[h1] is CzgImos2
                            && sw1.OffOrDpStateSignals[h4] == sw2.OffOrDpStateSignals[h1]) return true;
                    for (var h2 = 0; h2 < countSignalSw2; h2++)
                        if (sw2.OnStateSignals[h2] is CzgImos2
                            && sw1.OffOrDpStateSignals[h4] == sw2.OnStateSignals[h2]) return true;
                }
                if (sw1.OnStateSignals[h4] is CzgImos2)
                {

                    for (var h2 = 0; h2 < countSignalSw2; h2++)
                        if (sw2.OffOrDpStateSignals[h2] is CzgImos2
                            && sw1.OnStateSignals[h4] == sw2.OffOrDpStateSignals[h2]) return true;

                    for (var h3 = 0; h3 < countSignalSw2; h3++)
                        if (sw2.OnStateSignals[h3] is CzgImos2
                            && sw1.OnStateSignals[h4] == sw2.OnStateSignals[h3]) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gathers the IMOS bound to each switch: per-phase state signals, permission, substitution
        /// and local control signals according to version and subtype, and the IMOS behind
        /// CzgReceptBlockCircuit2 commands. The shared LocalControlImos of the switch list is added
        /// last. Entries that are not CzgImos2 become null.
        /// </summary>
        private static List<CzgImos2> getСonnectedImosList(CzgConfig2 czgCfg)
        {
            var connImos = new List<CzgImos2>();

            foreach (var sw in czgCfg.SwitchControls)
            {
                var countSignalSw = sw.SubType == SwitchControlSubType.SinglePhase ? 1 : sw.OffOrDpStateSignals.Count;
                for (var j = 0; j < countSignalSw; j++)
                {
                    connImos.Add(sw.OffOrDpStateSignals[j] as CzgImos2);
                    connImos.Add(sw.OnStateSignals[j] as CzgImos2);
                }

                if (czgCfg.CzgVersion >= (Version)@"4.5.0.8")
                {
                    connImos.Add(sw.EnableOpenIndexes[0] as CzgImos2);
                    connImos.Add(sw.EnableCloseIndexes[0] as CzgImos2);
                    if (czgCfg.CzgVersion >= (Version)@"4.5.0.9")
                        connImos.Add(sw.SubstitutionSignIndexes[0] as CzgImos2);
                    connImos.Add(sw.LocalControlIndexes[0] as CzgImos2);
                    if (sw.SubType == SwitchControlSubType.ThreePhaseSplitDrive)
                    {
                        for (var i = 1; i < sw.LocalControlIndexes.Count; i++) connImos.Add(sw.LocalControlIndexes[i] as CzgImos2);
                    }
                }
                else
                {
                    if (sw.SubType != SwitchControlSubType.ThreePhaseSplitDrive)
                    {
                        connImos.Add(sw.EnableOpenIndexes[0] as CzgImos2);
                        connImos.Add(sw.EnableCloseIndexes[0] as CzgImos2);
                        connImos.Add(sw.LocalControlIndexes[0] as CzgImos2);
                    }
                    else
                    {
                        for (var j = 1; j < sw.EnableOpenIndexes.Count; j++)
                        {
                            connImos.Add(sw.EnableOpenIndexes[j] as CzgImos2);
                            connImos.Add(sw.EnableCloseIndexes[j] as CzgImos2);
                            connImos.Add(sw.LocalControlIndexes[j] as CzgImos2);
                        }
                    }
                }

                connImos.Add((sw.OnSignalIndexes[0] as CzgReceptBlockCircuit2)?.GetImos);
                connImos.Add((sw.OffSignalIndexes[0] as CzgReceptBlockCircuit2)?.GetImos);
            }

            connImos.Add(czgCfg.SwitchControls.LocalControlImos);

            return connImos;
        }

        /// <summary>
        /// Returns false for a null IMOS, for an IMOS whose discrete signal has registration
        /// disabled, and for an index outside the IMOS event count. Otherwise regEvent is replaced
        /// with the IMOS's own event. The result is true when registration is allowed but the event
        /// is neither registered on every enabled interface nor has a journal value set.
        /// </summary>
        private static bool checkImosRegistration(CzgConfig2 czgCfg, CzgImos2 imos, ref ICZGRegistratorEvent regEvent)
        {
            if (imos == null || imos.DiscreteSignal != null && !imos.DiscreteSignal.RegistrationEnabled()) return false;
            if (!(czgCfg.Registrator[@"IMOS"].EventCount > imos.Index)) return false;
            regEvent = imos.RegistratorEvent;

            // определяем регистрацию по старым параметрам
            return !(getRegistrationByAllEnabledInterfaces(czgCfg, regEvent) ||
                     regEvent.RegistrationState.GetAnyValueTrueJournal()) && regEvent.RegistrationAllowed;
        }

        /// <summary>
        /// Acts only on IMOS that checkImosRegistration flags, so nulls and IMOS that are already
        /// registered are left alone. Registration is enabled first, if needed, and then switched
        /// on.
        /// </summary>
        private static void registrationImos(CzgConfig2 czgCfg, CzgImos2 imos)
        {
            ICZGRegistratorEvent regEvent = null;
            if (!checkImosRegistration(czgCfg, imos, ref regEvent)) return;
            if (!(regEvent.RegistrationState.GetRegistrationEnable())) regEvent.RegistrationState.SetRegistrationEnable(true);
            regEvent.RegistrationState.SetRegistration(true);
        }

        private static bool getRegistrationByAllEnabledInterfaces(CzgConfig2 czgCfg, ICZGRegistratorEvent regEvent)
        {
            // All returns true for an empty set, so with no enabled interfaces every IMOS counts
            // as registered.
            return czgCfg.GetComponent<CZGInterfaceList>().EnabledInterfaces.All(interf => regEvent.RegistrationState.GetRegistration(interf));
        }

        private static CzgConfigVerificationErrorResolver getRegistrationImosProblemResolver()
        {
            // The IMOS list is rebuilt from the config handed to the resolver, not from the one
            // that was verified.
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
             {
                 var connImos = getСonnectedImosList(conf);
                 foreach (var imos in connImos)
                 {
                     registrationImos(conf, imos);
                 }
             },
             Properties.Resources.CzgSwitchControl_AutomaticallyRegistrationSignals);
        }

    }
}
