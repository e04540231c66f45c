/*
 * Checks the registration settings of registrator events in a CzgConfig2 and adds a warning for
 * each kind of inconsistency it finds. Most warnings carry a resolver that edits the configuration
 * to fix the problem. Verify walks several sources in turn: the enabled registrator groups, the
 * state-DSP and SSF groups against their predefined values, switch-condition IMOS parameters and
 * GOOSE state signals, setting-group source signals and the local-control signal. For each source
 * it collects event names into local lists and emits one warning per non-empty list. Almost every
 * test branches on IsRegJournalEnabled, because per-journal flags then take the place of
 * per-interface or overall registration flags. Resolvers are delegates that scan the configuration
 * again when they are invoked, so they act on its state at fix time rather than on the names
 * Verify collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Holds no fields: all working lists are locals of Verify and every resolver comes from a
    /// static factory, so no state carries over between configurations.
    /// </summary>
    public class CzgConfigRegistratorVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Verify itself calls no setter on the configuration; it only adds warnings, and flags
        /// change only when a resolver attached to one of them is run.
        /// </summary>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // Any other ICzgConfig implementation is ignored, and no warning is added for it.
            if (!(czgConfig is CzgConfig2 conf)) return;
            // Computed once for the first loop; later sections call IsRegJournalEnabled again. In
            // journal mode, registration means GetAnyValueTrueJournal; otherwise it means the
            // per-interface or overall GetRegistration flag.
            bool journalRegistrationEnabled = CzgConfigExtension.IsRegJournalEnabled(conf);

            // The per-interface tests in the first loop use only enabled interfaces; the IMOS
            // switch check further down iterates the full InterfaceList instead.
            IList<CZGInterface> interfaces = conf.InterfaceList.EnabledInterfaces;
            // With no indication block, isHorizontal is false, so neither the display list nor the
            // faulty-display list can receive names.
            bool isHorizontal = conf.BlockList.IndicationBlock?.LzgBlock.IsHorizontal ?? false;
            // Four buckets, one per warning emitted after the loop: registration present while not
            // allowed, registration without its permission, display set without full registration,
            // and display set on a disabled event.
            List<string> _rgsAllowErrors = new List<string>();
            List<string> _rgsEnableErrors = new List<string>();
            List<string> _displayErrors = new List<string>();
            List<string> _faultyDispalyErrors = new List<string>();

            // Groups that are not enabled are never inspected, whatever flags their events carry.
            foreach (CZGRegistratorGroup group in conf.Registrator.EnabledRegistratorGroups)
            {
                foreach (ICZGRegistratorEvent @event in group)
                {
                    var regState = @event.RegistrationState;

                    // Disabled events take this branch and always reach a continue, so none of
                    // them is run through the permission checks below.
                    if (!@event.Enabled)
                    {
                        //Неактивные сигналы считаются ошибочными только, если они индексированные.
                        if (!isHorizontal || @event.EditingAllowed || !regState.GetDisplay() ||
                            journalRegistrationEnabled && regState.GetAnyValueTrueJournal() ||
                            !journalRegistrationEnabled && regState.GetRegistration())
                            continue;
                        // Reached only when every condition holds: horizontal block, editing not
                        // allowed, display set, and no registration in the active mode. Example:
                        // horizontal, not editable, display on, journals on, no journal flag set;
                        // the name is added here.
                        _faultyDispalyErrors.Add(@event.Name);
                        continue;
                    }

                    // Journal mode works on the overall permission and the any-journal flag
                    // instead of per-interface values.
                    if (journalRegistrationEnabled)
                    {
                        // Events of type CzgImosRegistratorEvent2 are exempt from the not-allowed
                        // error, even when they have a permission or journal flag set.
                        if (!@event.RegistrationAllowed)
                        {
                            // Для каждого выбранного интерфейса присутствует хотя бы одно разрешение или регистрация в одном из журналов
                            if ((regState.GetRegistrationEnable() || regState.GetAnyValueTrueJournal()) && !(@event is CzgImosRegistratorEvent2))
                                _rgsAllowErrors.Add(GetImosName(@event));
                        }
                        else
                        {
                            // Для каждого выбранного интерфейса есть регистрация в одном из журналов без её разрешения
                            if (!regState.GetRegistrationEnable() && regState.GetAnyValueTrueJournal())
                                _rgsEnableErrors.Add(GetImosName(@event));

                            // Для всех выбранных интерфейсов установлен флаг Индикация и для всех выбранных интерфейсов нет разрешения регистрации или регистрации в одном из журналов
                            if (isHorizontal && interfaces.Any(x => regState.GetDisplay(x)) && (!regState.GetRegistrationEnable() || !regState.GetAnyValueTrueJournal()))
                                _displayErrors.Add(GetImosName(@event));
                        }

                        // Without this continue, a journal-mode event would also go through the
                        // per-interface checks and could be listed a second time.
                        continue;
                    }

                    // In non-journal mode each test is an Any over the enabled interfaces, so one
                    // offending interface is enough. Example: with interfaces A and B, if A has
                    // registration set but permission cleared, the event goes to _rgsEnableErrors
                    // even when B is consistent.
                    if (!@event.RegistrationAllowed)
                    {
                        // Существует интерфейс с включенным разрешением регистрации или включенной регистраций
                        if (interfaces.Any(x => regState.GetRegistrationEnable(x) || regState.GetRegistration(x)) && !(@event is CzgImosRegistratorEvent2))
                            _rgsAllowErrors.Add(GetImosName(@event));
                    }
                    else
                    {
                        // Существует интерфейс с выключенным разрешением, но включенной регистрацией
                        if (interfaces.Any(x => !regState.GetRegistrationEnable(x) && regState.GetRegistration(x)))
                            _rgsEnableErrors.Add(GetImosName(@event));

                        // Для всех выбранных интерфейсов установлен флаг Индикация и для всех выбранных интерфейсов нет разрешения регистрации или регистрации
                        if (isHorizontal && interfaces.Any(x => regState.GetDisplay(x) && (!regState.GetRegistrationEnable(x) || !regState.GetRegistration(x))))
                            _displayErrors.Add(GetImosName(@event));
                    }
                }
            }

            // Each non-empty list becomes a single warning made of the resource prefix, the joined
            // names and a resolver. The two trailing booleans differ between warnings, and their
            // meaning is defined by AddWarningMessage.
            if (_rgsAllowErrors.Any())
                verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_Verify_RegistrationAllowError + GetJoinString(_rgsAllowErrors), RegistrationAllowProblemResolver(), false, true);

            if (_rgsEnableErrors.Any())
                verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_Verify_RegistrationEnableError + GetJoinString(_rgsEnableErrors), RegistrationEnableProblemResolver(), true, false);

            if (_displayErrors.Any())
                verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_Verify_DisplayError + GetJoinString(_displayErrors), DisplayEnableProblemResolver(), true, false);

            // Paired with DisplayEnableProblemResolver2, which clears the display flag instead of
            // turning registration on, because these events are disabled.
            if (_faultyDispalyErrors.Any())
                verificationResult.AddWarningMessage(Resources.IncorrectDisplayFlags + GetJoinString(_faultyDispalyErrors), DisplayEnableProblemResolver2(), true, false);

            #region проверкаЗначениеРазрешенияИРегистрацииДикретныхСигналовПоДСПИСсф

            if (czgConfig.CzgVersion >= (CZGVersion)"4.5.0.7")
            {
                var bitErrors = new List<string>();
                // Union merges the state-DSP and SSF groups, so an event found in both is checked
                // only once under the element type's equality.
                var checkedRegEvents = conf.Registrator.StateDspGroup.Union(conf.Registrator.SsfGroup).ToList();
                foreach (var converstedRegEvent in checkedRegEvents)
                {
                    // Pairs each event with the entry at the same BitIndex in its owner's
                    // LzgRegistratorGroup, which holds the predefined flags. The cast requires
                    // every event in these groups to be a CZGSimpleRegistratorEvent.
                    LZGRegistratorEvent lzgRegEvent = (converstedRegEvent as CZGSimpleRegistratorEvent).Owner.LzgRegistratorGroup
                        [converstedRegEvent.BitIndex];

                    // Events with no predefined entry, or whose predefined entry allows editing,
                    // may differ freely and are skipped.
                    if (lzgRegEvent == null || lzgRegEvent.EditingAllowed) continue;

                    var registrationEnabled = converstedRegEvent.RegistrationState.GetRegistrationEnable();
                    var preDefRegEnable = lzgRegEvent.RegistrationEnable;
                    // The permission mismatch and the registration mismatch each add the name, so
                    // one event can appear twice in bitErrors.
                    if (registrationEnabled != preDefRegEnable) 
                        bitErrors.Add(converstedRegEvent.Name);

                    // Example: predefined Registration is true, journals are on and no journal
                    // flag is set; the values differ and the name is added.
                    if (CzgConfigExtension.IsRegJournalEnabled(conf))
                    {
                        var registrationEnabledJornal = converstedRegEvent.RegistrationState.GetAnyValueTrueJournal();
                        var defaultJournalRegistration = lzgRegEvent.Registration;
                        if (registrationEnabledJornal != defaultJournalRegistration)
                            bitErrors.Add(converstedRegEvent.Name);
                    }
                    else
                    {
                        var registration = converstedRegEvent.RegistrationState.GetRegistration();
                        if (registration != lzgRegEvent.Registration)
                            bitErrors.Add(converstedRegEvent.Name);
                    }
                }

                // Paired with NotAllowedDSPandSSFRegistrationProblemResolver, which writes the
                // predefined values back.
                if (bitErrors.Any())
                    verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_Verify_StateDSPandSSFmustBeDefault + GetJoinString(bitErrors),
                        NotAllowedDSPandSSFRegistrationProblemResolver(), true, false);
            }
            #endregion //проверкаЗначениеРазрешенияИРегистрацииДикретныхСигналовПоДСПИСсф
            #region коммутации и параметры ТУ
            var maxSwitchParameterCount = conf.CzgVersion >= (CZGVersion)"4.0.5.1" ? 4 : 2;
            // Materialized once so that its Count can bound IMOS indices in the switch,
            // setting-group and local-control checks.
            var registratorImosEvents = conf.Registrator.ImosRegistratorGroup.ToList();
            // Its EventCount bounds IndexInGoose for the GOOSE state signals below.
            var goosInGroup = conf.Registrator.GooseInGroup;

            // Names of switch IMOS signals and GOOSE input signals whose registration is not
            // allowed, or is allowed but not set.
            var notRegisterAllowImos = new List<string>();
            var notRegisterAllowGoose = new List<string>();
            var notRegisterImos = new List<string>();
            var notRegisterGoose = new List<string>();

            //Контроллируемые оборудование
            foreach (var sw in conf.SwitchList)
            {
                // Switches that are not on contribute nothing, whatever their parameters hold.
                if (!sw.On) continue;

                for (int ph = 0; ph < sw.PhaseCount; ph++)
                {
                    CZGSwitchPhase czgSwitch = sw.GetPhase(ph);
                    // Only the first switch condition of each phase is examined.
                    CzgList<object> paramterValueList = czgSwitch.SwitchConditions[0].Parameters;
                    for (int i = 0; i < maxSwitchParameterCount; i++)
                    {
                        // Skips empty slots, parameters that are not CzgImos2, and indices outside
                        // [0, registratorImosEvents.Count). Example: with 16 IMOS events, Index 16
                        // or -1 is skipped and Index 0 to 15 is checked.
                        if (paramterValueList[i] == null || !(paramterValueList[i] is CzgImos2) || registratorImosEvents.Count <= (paramterValueList[i] as CzgImos2).Index || (paramterValueList[i] as CzgImos2).Index < 0)
                            continue;

                        var registratorEvent = (paramterValueList[i] as CzgImos2).RegistratorEvent;

                        // The test repeats for every interface in InterfaceList, enabled or not,
                        // and adds the name on each failing pass. The not-allowed test does not
                        // depend on the interface, and registration in any journal counts for
                        // every interface.
                        foreach (var inter in conf.InterfaceList)
                        {
                            if (!registratorEvent.RegistrationAllowed)
                                notRegisterAllowImos.Add(GetImosName(registratorEvent));
                            else if (!registratorEvent.RegistrationState.GetRegistration(inter) && !registratorEvent.RegistrationState.GetAnyValueTrueJournal())
                                notRegisterImos.Add(GetImosName(registratorEvent));
                        }
                    }
                }
            }
            // Flattens the OffOrDpStateSignals of all switch controls; OfType keeps only
            // InGoosePacketDataEntry items and drops nulls.
            var inGoosePacketDataEntryList = conf.SwitchControls.SelectMany(x => x.OffOrDpStateSignals).OfType<InGoosePacketDataEntry>();
            foreach (var inGoosePacketDataEntry in inGoosePacketDataEntryList)
            {
                var indexInGoose = inGoosePacketDataEntry.IndexInGoose;
                // Entries whose index falls outside [0, EventCount) of the GOOSE input group are
                // skipped.
                if (goosInGroup.EventCount <= indexInGoose || indexInGoose < 0)
                    continue;

                var registratorEvent = inGoosePacketDataEntry.RegistratratorEvent;
                // Unlike the IMOS loop, only enabled interfaces are visited. The mode is chosen
                // per test: journal mode ignores the interface and looks at any journal.
                foreach (var inter in conf.InterfaceList.Where(inter => inter.Enable))
                {
                    if (!registratorEvent.RegistrationAllowed)
                        notRegisterAllowGoose.Add(GetImosName(registratorEvent));
                    else if (CzgConfigExtension.IsRegJournalEnabled(conf) ? !registratorEvent.RegistrationState.GetAnyValueTrueJournal() : !registratorEvent.RegistrationState.GetRegistration(inter))
                        notRegisterGoose.Add(GetImosName(registratorEvent));
                }
            }

            // Only the missing-registration warnings carry a resolver; the not-allowed warnings
            // pass null and have no automatic fix.
            if (notRegisterImos.Count > 0)
                verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_SwitchingResourceRegistrationErrorMsg + GetJoinString(notRegisterImos),
                    SwitchImosRegistrationProblemResolver(), false, true);
            if (notRegisterAllowImos.Count > 0)
                verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_Verify_SwitchingResourceNotAllowErrorMsg + GetJoinString(notRegisterAllowImos), null, false, false);

            if (notRegisterGoose.Count > 0)
                verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_GooseRegistrationErrorMsg + GetJoinString(notRegisterGoose),
                    SwitchGooseRegistrationProblemResolver(), false, true);
            if (notRegisterAllowGoose.Count > 0)
                verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_Verify_GooseNotAllowErrorMsg + GetJoinString(notRegisterAllowGoose), null, false, false);
            #endregion


            // RA collects setting-group source signals whose registration is not allowed. Rg
            // collects those that are allowed but not registered in the active mode.
            var wrongGroupSignalsRA = new List<string>();
            var wrongGroupSignalsRg = new List<string>();

            // Version, at least two setting groups, and IMOS or decoder-signal source mode must
            // all hold; any other source mode adds nothing.
            if (conf.CzgVersion >= (CZGVersion)"4.5.0.7")
            {
                if (conf.SettingsGroupCount >= 2)
                {
                    if (conf.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.Imos)
                    {
                        foreach (var groupSuite in conf.SettingSuiteList)
                        {
                            // Setting suites without a source IMOS are skipped.
                            if (groupSuite.SourceSignalImos != null)
                            {
                                var index = groupSuite.SourceSignalImos.Index;
                                if (registratorImosEvents.Count <= index || index < 0)
                                    continue;

                                var imosRegEvent = groupSuite.SourceSignalImos.RegistratorEvent;
                                // The else condition reduces to two cases: journals off and no
                                // overall registration, or journals on and no journal flag.
                                // Example: journals on, GetRegistration true, no journal flag; the
                                // name is added to Rg.
                                if (!imosRegEvent.RegistrationAllowed)
                                    wrongGroupSignalsRA.Add(GetImosName(imosRegEvent));
                                else if ((!(CzgConfigExtension.IsRegJournalEnabled(conf) || imosRegEvent.RegistrationState.GetRegistration()))
                                    || ((CzgConfigExtension.IsRegJournalEnabled(conf) && !imosRegEvent.RegistrationState.GetAnyValueTrueJournal())))
                                    wrongGroupSignalsRg.Add(GetImosName(imosRegEvent));
                            }
                        }
                    }
                    else if (conf.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.DecoderSignal)
                    {
                        // Applies the same bound and registration test to each non-null decoder
                        // signal.
                        foreach (var bit in conf.SettingSuiteList.GetDecoderSignalList)
                        {
                            if (bit != null)
                            {
                                var index = bit.Index;
                                if (registratorImosEvents.Count <= index || index < 0)
                                    continue;

                                var imosRegEvent = bit.RegistratorEvent;
                                if (!imosRegEvent.RegistrationAllowed)
                                    wrongGroupSignalsRA.Add(GetImosName(imosRegEvent));
                                else if ((!(CzgConfigExtension.IsRegJournalEnabled(conf) || imosRegEvent.RegistrationState.GetRegistration()))
                                    || ((CzgConfigExtension.IsRegJournalEnabled(conf) && !imosRegEvent.RegistrationState.GetAnyValueTrueJournal())))
                                    wrongGroupSignalsRg.Add(GetImosName(imosRegEvent));
                            }
                        }
                    }
                }
            }

            // Paired with GroupImosRegistrationProblemResolver, which repeats the version,
            // group-count and source-mode conditions before fixing anything.
            if (wrongGroupSignalsRg.Any())
                verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_SwitchGroupImosRegistrationErrorMsg + GetJoinString(wrongGroupSignalsRg), GroupImosRegistrationProblemResolver(), true, false);

            if (wrongGroupSignalsRA.Any())
                verificationResult.AddWarningMessage(Resources.CzgConfigRegistratorVerificationRule_SwitchGroupImosANotAllowErrorMsg + GetJoinString(wrongGroupSignalsRA), null, false, false);


            #region дискретный сигнал режима местного управления

            if (conf.CzgVersion >= (CZGVersion)"4.5.0.7" && conf.ControlModeSource.ControlMode == CzgControlSourceMode.Imos && conf.ControlModeSource.LocalControlImos != null)
            {
                var index = conf.ControlModeSource.LocalControlImos.Index;
                // The registrator event is read only when the index is below the IMOS event count.
                if (registratorImosEvents.Count > index)
                {
                    var ctrModImosRegEvent = conf.ControlModeSource.LocalControlImos.RegistratorEvent;
                    // Uses the same two-case registration test as the setting-group signals; a
                    // not-allowed signal gets a warning with no resolver.
                    if (!ctrModImosRegEvent.RegistrationAllowed)
                        verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigRegistratorVerificationRule_LocalControlImosNotAllowErrorMsg, GetImosName(ctrModImosRegEvent)), null, false, false);

                    else if ((!(CzgConfigExtension.IsRegJournalEnabled(conf) || ctrModImosRegEvent.RegistrationState.GetRegistration()))
                          || ((CzgConfigExtension.IsRegJournalEnabled(conf) && !ctrModImosRegEvent.RegistrationState.GetAnyValueTrueJournal())))
                        verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigRegistratorVerificationRule_LocalControlModeImosRegistarationErrorMsg, GetImosName(ctrModImosRegEvent)), LocalControlImosRegistrationProblemResolver(), true, false);
                }
            }
            #endregion
        }

        //Разрешение или регистрация существуют, но включены журналы:  снимается регистрация и разрешение для всех интерфейсов/журналов, у кого задано;
        private static CzgConfigVerificationErrorResolver RegistrationAllowProblemResolver()
        {
            // At fix time, walks enabled events of enabled groups. For events whose registration
            // is not allowed, it clears permission and registration on every interface in
            // InterfaceList, and in journal mode it clears all journals.
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                CzgConfig2 czgConfig = conf;
                foreach (CZGRegistratorGroup group in czgConfig.Registrator.EnabledRegistratorGroups)
                {
                    foreach (ICZGRegistratorEvent @event in group)
                    {
                        if (!@event.Enabled) continue;

                        foreach (var inter in czgConfig.InterfaceList)
                        {
                            // A setter is called only when its flag is currently set, so flags
                            // that are already clear are not written.
                            if (!@event.RegistrationAllowed)
                            {
                                if (@event.RegistrationState.GetRegistrationEnable(inter))
                                    @event.RegistrationState.SetRegistrationEnable(inter, false);
                                if (@event.RegistrationState.GetRegistration(inter))
                                    @event.RegistrationState.SetRegistration(inter, false);
                            }                           
                        }
                        // In journal mode all journal flags are cleared in one call.
                        if (!@event.RegistrationAllowed && CzgConfigExtension.IsRegJournalEnabled(czgConfig))
                            if (@event.RegistrationState.GetAnyValueTrueJournal())
                                @event.RegistrationState.SetRegistrationAllJournal(false);
                    }
                }
            }, Resources.CzgConfigRegistratorVerificationRule_Remove_registration);
        }

        //Регистрации для всех журналов, у кого разрешение не задано, заданы, но журналы включены: задается  разрешение для всех журналов, у кого заданы регистрации.
        private static CzgConfigVerificationErrorResolver RegistrationEnableProblemResolver()
        {
            // Adds the missing permission where registration exists without it. In journal mode it
            // sets the overall permission when any journal is set; otherwise it sets permission
            // per interface over the whole InterfaceList. Events whose registration is not allowed
            // are left alone.
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                CzgConfig2 czgConfig = conf;
                foreach (CZGRegistratorGroup group in czgConfig.Registrator.EnabledRegistratorGroups)
                {
                    foreach (ICZGRegistratorEvent @event in group)
                    {
                        if (!@event.Enabled) continue;
                        if  (CzgConfigExtension.IsRegJournalEnabled(czgConfig))
                        {
                            if (@event.RegistrationAllowed && !@event.RegistrationState.GetRegistrationEnable() && @event.RegistrationState.GetAnyValueTrueJournal())
                                @event.RegistrationState.SetRegistrationEnable(true);
                        }
                        else
                        {
                            foreach (var inter in czgConfig.InterfaceList)
                            {
                                if (@event.RegistrationAllowed && !@event.RegistrationState.GetRegistrationEnable(inter) && @event.RegistrationState.GetRegistration(inter))
                                    @event.RegistrationState.SetRegistrationEnable(inter, true);
                            }
                        }
                    }
                }
            }, Resources.CzgConfigRegistratorVerificationRule_Enable_registration_permission);
        }

        /// <summary>
        /// Fixes display-without-registration on enabled events. When an enabled interface shows
        /// display and registration is incomplete, it turns on the overall permission and
        /// registration; in journal mode, registration goes into the enabled journals.
        /// </summary>
        private static CzgConfigVerificationErrorResolver DisplayEnableProblemResolver()
        {
            //включается разрешение и регистрация для всех интерфейсов/журналов, у кого заданы, но отключены;
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                var interfaces = conf.InterfaceList.EnabledInterfaces;
                foreach (CZGRegistratorGroup group in conf.Registrator.EnabledRegistratorGroups)
                {
                    foreach (ICZGRegistratorEvent @event in group)
                    {
                        if (!@event.Enabled) continue;

                        CZGRegistratorEventRegistrationState regState = @event.RegistrationState;
                        if (CzgConfigExtension.IsRegJournalEnabled(conf))
                        {
                            if (interfaces.Any(x => regState.GetDisplay(x)) && (!regState.GetRegistrationEnable() || !regState.GetAnyValueTrueJournal()))
                            {
                                regState.SetRegistrationEnable(true);
                                regState.SetRegistrationInEnabledJournals(true);
                            }
                        }
                        else
                        {// включается разрешение и регистрация для всех интерфейсов, у кого заданы, но отключены;
                            // Tests permission and registration across all enabled interfaces
                            // together. Example: display on A, permission only on B and
                            // registration only on A; both Any calls are true, so nothing changes.
                            if (interfaces.Any(x => regState.GetDisplay(x)) && (!interfaces.Any(x => regState.GetRegistrationEnable(x)) || !interfaces.Any(x => regState.GetRegistration(x))))
                            {
                                regState.SetRegistrationEnable(true);
                                regState.SetRegistration(true);
                            }
                        }
                    }
                }
            },
            Resources.CzgConfigRegistratorVerificationRule_DisplayEnableProblemResolver_Enable_registration_and_registration_permission);
        }

        /// <summary>
        /// Selects with the same test Verify uses for faulty display flags, but without the
        /// horizontal-block condition, and clears the display flag on each selected event. ToArray
        /// fixes the selection before any flag changes.
        /// </summary>
        private static CzgConfigVerificationErrorResolver DisplayEnableProblemResolver2()
        {
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                var journalRegistrationEnabled = CzgConfigExtension.IsRegJournalEnabled(conf);
                var regEvents = conf.Registrator.EnabledRegistratorGroups.SelectMany(x => x.RegistratorEvents)
                    .Where(x => !x.Enabled && !x.EditingAllowed && x.RegistrationState.GetDisplay() &&
                        (journalRegistrationEnabled ? !x.RegistrationState.GetAnyValueTrueJournal() : !x.RegistrationState.GetRegistration()))
                    .ToArray();

                regEvents.Each(x => x.RegistrationState.SetDisplay(false));
            },
            Resources.DisableIncorrectDisplayFlags);
        }

        /// <summary>
        /// Walks the same switched-on phases and parameter slots as Verify, without the index-range
        /// check; a null RegistratorEvent is skipped. In journal mode, with no journal set, it
        /// turns on permission and SetJournalRegistration(true, 0); otherwise it uses
        /// SetRegistration.
        /// </summary>
        private static CzgConfigVerificationErrorResolver SwitchImosRegistrationProblemResolver()
        {
            // включается разрешение и регистрация для всех интерфейсов/журналов, у кого заданы, но отключены;
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                CzgConfig2 czgConfig = conf;
                var maxSwitchParameterCount = czgConfig.CzgVersion >= (CZGVersion)"4.0.5.1" ? 4 : 2;
                foreach (CZGSwitch ctrSwitch in czgConfig.SwitchList)
                {
                    if (!ctrSwitch.On)
                        continue;
                    for (int ph = 0; ph < ctrSwitch.PhaseCount; ph++)
                    {
                        CZGSwitchPhase czgSwitch = ctrSwitch.GetPhase(ph);
                        CzgList<object> paramterValueList = czgSwitch.SwitchConditions[0].Parameters;
                        for (int i = 0; i < maxSwitchParameterCount; i++)
                        {
                            if (paramterValueList[i] == null || !(paramterValueList[i] is CzgImos2)) continue;
                            CzgImos2 imos = paramterValueList[i] as CzgImos2;
                            var registratorEvent = imos?.RegistratorEvent;
                            if (registratorEvent == null) continue;

                            if (CzgConfigExtension.IsRegJournalEnabled(czgConfig))
                            {
                                if (registratorEvent.RegistrationAllowed && !registratorEvent.RegistrationState.GetAnyValueTrueJournal())
                                {
                                    registratorEvent.RegistrationState.SetRegistrationEnable(true);
                                    registratorEvent.RegistrationState.SetJournalRegistration(true, 0);
                                }
                            }
                            else
                            {
                                // For each interface that reports no registration, calls
                                // SetRegistration, which sets the event-wide flags. Signals whose
                                // registration is not allowed are left unchanged.
                                foreach (var inter in conf.InterfaceList)
                                {
                                    if (!registratorEvent.RegistrationState.GetRegistration(inter) && registratorEvent.RegistrationAllowed)
                                        SetRegistration(registratorEvent);
                                }
                            }
                        }
                    }
                }
            },
            Resources.CzgConfigRegistratorVerificationRule_DisplayEnableProblemResolver_Enable_registration_and_registration_permission);
        }

        /// <summary>
        /// Applies the same fix as the IMOS resolver to GOOSE state signals. Only switch controls
        /// with at least one non-null signal are flattened, and indices are bounded by EventCount
        /// as in Verify; the non-journal loop covers every interface, not only enabled ones.
        /// </summary>
        private static CzgConfigVerificationErrorResolver SwitchGooseRegistrationProblemResolver()
        {
            // включается разрешение и регистрация для всех интерфейсов/журналов, у кого заданы, но отключены;
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                CzgConfig2 czgConfig = conf;
                CZGRegistratorGroup goosInGroup = czgConfig.Registrator.GooseInGroup;
                var inGoosePacketDataEntryList = czgConfig.SwitchControls.Where(sw => sw.OffOrDpStateSignals.Any(gs => gs != null)).
                    SelectMany(x => x.OffOrDpStateSignals).OfType<InGoosePacketDataEntry>().ToList();

                foreach (var inGoosePacketDataEntry in inGoosePacketDataEntryList)
                {
                    var indexInGoose = inGoosePacketDataEntry.IndexInGoose;
                    if (goosInGroup.EventCount <= indexInGoose || indexInGoose < 0)
                        continue;

                    var registratorEvent = inGoosePacketDataEntry.RegistratratorEvent;
                    if (CzgConfigExtension.IsRegJournalEnabled(czgConfig))
                    {
                        if (registratorEvent.RegistrationAllowed && !registratorEvent.RegistrationState.GetAnyValueTrueJournal())
                        {
                            registratorEvent.RegistrationState.SetRegistrationEnable(true);
                            registratorEvent.RegistrationState.SetJournalRegistration(true, 0);
                        }
                    }
                    else
                    {
                        foreach (var inter in conf.InterfaceList)
                        {
                            if (!registratorEvent.RegistrationState.GetRegistration(inter) && registratorEvent.RegistrationAllowed)
                                SetRegistration(registratorEvent);
                        }
                    }
                }
            },
            Resources.CzgConfigRegistratorVerificationRule_DisplayEnableProblemResolver_Enable_registration_and_registration_permission);
        }

        /// <summary>
        /// Hands each source signal to ResolveRegistrationGroupImos; unlike Verify, it does not
        /// check the index against the IMOS event count.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GroupImosRegistrationProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                if (conf.CzgVersion >= (CZGVersion)"4.5.0.7")
                {
                    if (conf.SettingsGroupCount >= 2)
                    {
                        if (conf.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.Imos)
                        {
                            foreach (var groupSuite in conf.SettingSuiteList)
                            {
                                if (groupSuite.SourceSignalImos != null)
                                    ResolveRegistrationGroupImos(groupSuite.SourceSignalImos.RegistratorEvent, conf);
                            }
                        }
                        else if (conf.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.DecoderSignal)
                        {
                            foreach (var bit in conf.SettingSuiteList.GetDecoderSignalList)
                            {
                                if (bit != null)
                                    ResolveRegistrationGroupImos(bit.RegistratorEvent, conf);
                            }
                        }
                    }
                }
            },
            Resources.CzgConfigRegistratorVerificationRule_DisplayEnableProblemResolver_Enable_registration_and_registration_permission);
        }

        /// <summary>
        /// Requires LocalControlImos to be set, which holds whenever its warning was raised. It
        /// enables permission for the interfaces in EnableInterfacesMask, then sets registration in
        /// journal 0 or overall.
        /// </summary>
        private static CzgConfigVerificationErrorResolver LocalControlImosRegistrationProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                ICZGRegistratorEvent regEvent = conf.ControlModeSource.LocalControlImos.RegistratorEvent;
                regEvent.RegistrationState.SetRegistrationEnableForInterfaces(regEvent.InterfacesList.EnableInterfacesMask, true);

                if (CzgConfigExtension.IsRegJournalEnabled(conf))
                    regEvent.RegistrationState.SetJournalRegistration(true, 0);
                else
                    regEvent.RegistrationState.SetRegistration(true);
            },
            Resources.CzgConfigRegistratorVerificationRule_DisplayEnableProblemResolver_Enable_registration_and_registration_permission);
        }

        /// <summary>
        /// Events whose registration is not allowed are left unchanged; the matching RA warning has
        /// no resolver. In journal mode it acts only when no journal flag is set.
        /// </summary>
        private static void ResolveRegistrationGroupImos(ICZGRegistratorEvent regEvent, CzgConfig2 conf)
        {
            if (!regEvent.RegistrationAllowed) return;

            if (CzgConfigExtension.IsRegJournalEnabled(conf))
            {
                if (regEvent.RegistrationState.GetAnyValueTrueJournal()) return;
                regEvent.RegistrationState.SetRegistrationEnable(true);
                regEvent.RegistrationState.SetJournalRegistration(true, 0);
            }
            else if (!regEvent.RegistrationState.GetRegistration())
                 SetRegistration(regEvent);
        }

        /// <summary>
        /// Shared by the non-journal fixes: the permission is set first, and only when missing, so
        /// that the overall registration is never left without its permission.
        /// </summary>
        private static void SetRegistration(ICZGRegistratorEvent regEvent)
        {
            if (!regEvent.RegistrationState.GetRegistrationEnable())
                regEvent.RegistrationState.SetRegistrationEnable(true);
            regEvent.RegistrationState.SetRegistration(true);
        }

        // Задаёт разрешение регистрации и регистрацию в настройках журналов для дискретных ДСП сигналов в соответсвии с предопределённым значением в заводских настройках
        private static CzgConfigVerificationErrorResolver NotAllowedDSPandSSFRegistrationProblemResolver()
        {
            // Mirrors the state-DSP and SSF check in Verify but writes the predefined values
            // instead of reporting them. In journal mode, a predefined true sets
            // SetJournalRegistration(true, 0) and a predefined false clears every journal.
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                CzgConfig2 czgConfig = conf;

                var checkedRegEvents = conf.Registrator.StateDspGroup.Union(conf.Registrator.SsfGroup).ToList();

                foreach (var converstedRegEvent in checkedRegEvents)
                {
                    // The null-conditional makes an event that is not a CZGSimpleRegistratorEvent
                    // yield null, so the next line skips it.
                    LZGRegistratorEvent lzgRegEvent = (converstedRegEvent as CZGSimpleRegistratorEvent)?.Owner.LzgRegistratorGroup[converstedRegEvent.BitIndex];

                    if (lzgRegEvent == null || lzgRegEvent.EditingAllowed) continue;

                    var registrationEnabled = converstedRegEvent.RegistrationState.GetRegistrationEnable();
                    var preDefRegEnable = lzgRegEvent.RegistrationEnable;
                    if (registrationEnabled != preDefRegEnable) 
                        converstedRegEvent.RegistrationState.SetRegistrationEnable(preDefRegEnable);

                    var defaultRegistration = lzgRegEvent.Registration;
                    if (CzgConfigExtension.IsRegJournalEnabled(czgConfig))
                    {
                        if (converstedRegEvent.RegistrationState.GetAnyValueTrueJournal() != defaultRegistration)
                        {
                            if (defaultRegistration)
                                converstedRegEvent.RegistrationState.SetJournalRegistration(true, 0);
                            else
                                converstedRegEvent.RegistrationState.SetRegistrationAllJournal(false);
                        }
                    }
                    else
                    {
                        if (converstedRegEvent.RegistrationState.GetRegistration() != defaultRegistration)
                            converstedRegEvent.RegistrationState.SetRegistration(defaultRegistration);
                    }
                }
            },
            Resources.CzgConfigRegistratorVerificationRule_SetDefaultPermissionAndRegistration);
        }

        /// <summary>
        /// IMOS events are shown with a one-based index in the current culture; for example, Index
        /// 4 with name X gives "5: X". Any other event falls back to its Name.
        /// </summary>
        private static string GetImosName(ICZGRegistratorEvent regEvent)
        {
            CzgImosRegistratorEvent2 imosRegEvent = regEvent as CzgImosRegistratorEvent2;
            return imosRegEvent != null
                ? string.Format(CultureInfo.CurrentCulture, "{0}: {1}", (object)(imosRegEvent.Imos.Index + 1), (object)imosRegEvent.Imos.Name)
                : regEvent.Name;
        }
    }
}
