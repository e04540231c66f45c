using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGLib.CZG2
{
    #region Version response 4.2.0
    /// <summary>
    /// This response performs "corrections" from v.4.1.1.0 to v.4.2.0.0
    /// <para>The previous algorithm is <see cref="CzgConfigCorrectorAlgorithm_4_1_1_0"/>.</para>
    /// <para>The response corrects the CZG configuration to the format corresponding to CZG updates versions 4.2.0.0.</para>
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_4_2_0_0 : CzgConfigCorrectorAlgorithm_4_1_1_0
    {
        /// <summary>
        /// The null check comes before base.Correct, so a null config throws ArgumentNullException
        /// before any earlier step touches anything.
        /// </summary>
        protected override void Correct(CzgConfig2 czgConfig)
        {
            if (czgConfig == null)
            {
                throw new ArgumentNullException("czgConfig");
            }

            base.Correct(czgConfig);

            CorrectSoftSettings(czgConfig);
        }

        protected virtual void CorrectSoftSettings(CzgConfig2 czgConfig)
        {
            // The period is matched against the allowed values by TotalSeconds. A value not in
            // that list is replaced by the first allowed value, or by 1 s if the list is empty.
            if (!CzgHardTimeSyncSettings2.SyncSignalPeriodAvailableValues.Select(x => x.TotalSeconds).Contains(czgConfig.Soft.HardTimeSyncSettings.SyncSignalPeriod.TotalSeconds))
                czgConfig.Soft.HardTimeSyncSettings.SyncSignalPeriod = CzgHardTimeSyncSettings2.SyncSignalPeriodAvailableValues.Count > 0 ? CzgHardTimeSyncSettings2.SyncSignalPeriodAvailableValues[0] : TimeSpan.FromSeconds(1);
            // The limits are cast to int, so fractional limits are truncated. TimeDelay is clamped
            // into [min, max] milliseconds, with 15..500 used when no Soft_PPS_Sinch_2 limit
            // exists; for example, 600 ms becomes 500 and 5 ms becomes 15.
            var min = (int)(czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_2?.Min ?? 15);
            var max = (int)(czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_2?.Max ?? 500);
            czgConfig.Soft.HardTimeSyncSettings.TimeDelay = TimeSpan.FromMilliseconds(Math.Min(max, Math.Max(min, czgConfig.Soft.HardTimeSyncSettings.TimeDelay.TotalMilliseconds)));
            // Calibration is clamped the same way, between 0 and 999 ms unless a Soft_PPS_Sinch_3
            // limit gives other bounds.
            min = (int)(czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_3?.Min ?? 0);
            max = (int)(czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_3?.Max ?? 999);
            czgConfig.Soft.HardTimeSyncSettings.Calibration = TimeSpan.FromMilliseconds(Math.Min(max, Math.Max(min, czgConfig.Soft.HardTimeSyncSettings.Calibration.TotalMilliseconds)));
        }
    }

    #endregion

    #region Version response 4.3.0

    /// <summary>
    /// This response performs "corrections" from v.4.2.0 to v.4.3.0.0
    /// <para>The previous algorithm is <see cref="CzgConfigCorrectorAlgorithm_4_2_0_0"/>.</para>
    /// <para>The response corrects the CZG configuration to the format corresponding to CZG updates versions 4.3.0.0.</para>
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_4_3_0_0 : CzgConfigCorrectorAlgorithm_4_2_0_0
    {
        protected override void Correct(CzgConfig2 czgConfig)
        {
            base.Correct(czgConfig);

            ProtectsShouldBeAlwaysRegistered(czgConfig);

            CorrectImosFSAddresses(czgConfig);
        }

        /// <summary>
        /// For each IMOS with a discrete signal, expected FS addresses are computed per language.
        /// They start from the stored values, so signal types not listed in the switch keep their
        /// current addresses.
        /// </summary>
        private void CorrectImosFSAddresses(CzgConfig2 czgConfig)
        {


            foreach (var imos in czgConfig.Matrix.ImosList)
            {
                var fsLabel = imos.DiscreteSignal;
                if (fsLabel == null)
                    continue;
                var addressRu = imos.FSAddress_Param.Ru;
                var addressEn = imos.FSAddress_Param.En;
                var addressEs = imos.FSAddress_Param.Es;
                switch (fsLabel.SignalType)
                {
                    case CzgDiscreteSignalType.ServiceSignal:
                        var basicSignal = ((CzgServiceSignalDiscreteSignal)fsLabel).ServiceSignal;
                        if (czgConfig.CzgVersion >= "4.5.0.8")
                            break;
                        addressRu = "С" + (basicSignal.Index + 1);
                        addressEn = "S" + (basicSignal.Index + 1);
                        addressEs = addressEn;
                        break;
                    case CzgDiscreteSignalType.InstrumentMovementOutput:
                        var index = ((CzgInstrumentMovementOutputDiscreteSignal)fsLabel).InstrumentMovementOutputIndex;
                        if (czgConfig.CzgVersion >= "4.5.0.8")
                            break;
                        addressRu = "Б" + (index + 1);
                        addressEn = "B" + (index + 1);
                        addressEs = addressEn;
                        break;
                    case CzgDiscreteSignalType.ProtectOnOff:
                        var protectDiscreteSignal = (CzgProtectDiscreteSignal)fsLabel;
                        if (czgConfig.CzgVersion >= "4.5.0.8")
                            break;
                        addressRu = protectDiscreteSignal.Protect.FSLabelRu;
                        addressEn = protectDiscreteSignal.Protect.FSLabelEn;
                        addressEs = protectDiscreteSignal.Protect.FSLabelEs;
                        break;
                    case CzgDiscreteSignalType.ProtectOutput:
                        var protectOutputDiscreteSignal = (CzgProtectOutputDiscreteSignal)fsLabel;
                        addressRu = protectOutputDiscreteSignal.ProtectOutput.FSAddressRu;
                        addressEn = protectOutputDiscreteSignal.ProtectOutput.FSAddressEn;
                        addressEs = protectOutputDiscreteSignal.ProtectOutput.FSAddressEs;
                        break;
                }

                // Each language is passed separately, with its mask, the stored address and the
                // computed one.
                CorrectImosFsAddressesLang(CzgLangsMask.Ru, imos, imos.FSAddress_Param.Ru, addressRu);
                CorrectImosFsAddressesLang(CzgLangsMask.En, imos, imos.FSAddress_Param.En, addressEn);
                CorrectImosFsAddressesLang(CzgLangsMask.Es, imos, imos.FSAddress_Param.Es, addressEs);
            }
        }

        /// <summary>
        /// Защита должна быть всегда зарегистрирована. Втайне от интерфейса не должна регистрироваться. Кроме того, регистрация по интерфейсу отключена полностью.
        /// </summary>
        /// <param name="czgConfig">The concatenated settings tree</param>
        protected virtual void ProtectsShouldBeAlwaysRegistered(CzgConfig2 czgConfig)
        {
            // Every 32-bit mask of the protection in/out group is zeroed for every interface,
            // clearing both the enable mask and the registration mask.
            var grp = czgConfig.Registrator.ProtectsInOutGroup;
            for (var maskIdx = 0; maskIdx < grp.Mask32Count; maskIdx++)
            {
                foreach (var intr in czgConfig.InterfaceList)
                {
                    grp.SetRegistrationEnableMask32(maskIdx, intr, 0);
                    grp.SetRegistrationMask32(maskIdx, intr, 0);
                }
            }
        }

        /// <summary>
        /// The base clamps run first. Unlike those clamps, an out-of-range SyncPeriodDeviation is
        /// reset to the default rather than to the nearest bound: with default limits, 60 ms
        /// becomes 25 ms, not 50. int.Parse throws if DefaultValue is not an integer string.
        /// </summary>
        protected override void CorrectSoftSettings(CzgConfig2 czgConfig)
        {
            base.CorrectSoftSettings(czgConfig);

            var min = (int)(czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_5?.Min ?? 0);
            var max = (int)(czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_5?.Max ?? 50);
            var def = int.Parse(czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_5?.DefaultValue ?? "25");
            if ((czgConfig.Soft.HardTimeSyncSettings.SyncPeriodDeviation.TotalMilliseconds < min) || (czgConfig.Soft.HardTimeSyncSettings.SyncPeriodDeviation.TotalMilliseconds > max))
                czgConfig.Soft.HardTimeSyncSettings.SyncPeriodDeviation = new TimeSpan(0, 0, 0, 0, def);
        }
    }

    #endregion

    #region Version response 4.4.0
    /// <summary>
    /// This response performs "corrections" from v.4.3.0 to v.4.4.0.0
    /// <para>The previous algorithm is <see cref="CzgConfigCorrectorAlgorithm_4_3_0_0"/>.</para>
    /// <para>The response corrects the CZG configuration to the format corresponding to CZG updates versions 4.4.0.0.</para>
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_4_4_0_0 : CzgConfigCorrectorAlgorithm_4_3_0_0
    {
        protected override void Correct(CzgConfig2 czgConfig)
        {
            // Switch-control registration runs before GOOSE output blocks are removed.
            base.Correct(czgConfig);

            RegisterSwitchControlsCircuits(czgConfig);
            RemoveGooseOutputBlocks(czgConfig);
        }

        /// <summary>
        /// Устанавливает регистрацию для входов цепей блок килючения, зарегистрвоанных до версии 4.4.
        /// </summary>
        /// <param name="czgConfig">The concatenated settings tree</param>
        private static void RegisterSwitchControlsCircuits(CzgConfig2 czgConfig)
        {
            // A null SwitchControls collection is skipped. Otherwise both the off and on signal
            // lists are walked, and entries that are not CzgReceptBlockCircuit2 are ignored.
            var czgSwitchControls = czgConfig.SwitchControls;
            if (czgSwitchControls != null)
                foreach (var switchControls in czgSwitchControls)
                {
                    for (var switchSignalIndex = 0; switchSignalIndex < switchControls.OffSignalIndexes.Count; switchSignalIndex++)
                    {
                        var circuit = switchControls.OffSignalIndexes[switchSignalIndex] as CzgReceptBlockCircuit2;
                        if (circuit == null)
                            continue;

                        var switchOffCircuitRe = circuit.RegistratratorEvent;
                        var intrList = czgConfig.InterfaceList;
                        // Registration is first enabled and then switched on for every interface
                        // in the configuration.
                        switchOffCircuitRe.RegistrationState.SetRegistrationEnableForInterfaces(intrList, true);
                        switchOffCircuitRe.RegistrationState.SetRegistrationForInterfaces(intrList, true);
                    }

                    for (var i = 0; i < switchControls.OnSignalIndexes.Count; i++)
                    {
                        var circuit = switchControls.OnSignalIndexes[i] as CzgReceptBlockCircuit2;
                        if (circuit == null)
                            continue;
                        var switchOnCircuitRe = circuit.RegistratratorEvent;
                        var intrList = czgConfig.InterfaceList;
                        switchOnCircuitRe.RegistrationState.SetRegistrationEnableForInterfaces(intrList, true);
                        switchOnCircuitRe.RegistrationState.SetRegistrationForInterfaces(intrList, true);
                    }
                }
        }

        /// <summary>
        /// Блоки GooseOutput удаляются из дерева настроек
        /// </summary>
        /// <param name="czgConfig">The concatenated settings tree</param>
        private void RemoveGooseOutputBlocks(CzgConfig2 czgConfig)
        {
            // Matching blocks are VOutput modules whose LzgName equals "VOUTPUT_GOOSE" regardless
            // of case. ToList takes a copy, so BlockList is not changed while the query is still
            // reading it. Cast throws if a matching block is not a CzgDigitalBlock.
            var gooseOutputBlocks = 
                czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_VOutput)  
                .Where(module => module.LzgName.ToUpper().Equals("VOUTPUT_GOOSE", StringComparison.OrdinalIgnoreCase))
                .Cast<CzgDigitalBlock>().ToList();
            if (gooseOutputBlocks.Count == 0)
                return;

            // Each block is removed individually and logged by name.
            foreach (var block in gooseOutputBlocks)
            {
                czgConfig.BlockList.Remove(block);
                LogInfo(string.Format(Resources.CzgConfigCorrectorAlgorithm_4_4_0_0_RemoveGooseOutputBlocks_Удален_блок__0__типа_VOutput_Goose, block.Name));
            }
        }
    }

    #endregion

    #region Version process response 4.5.0
    /// <summary>
    /// This response performs "corrections" from v.4.4.0 to v.4.5.0.0
    /// <para>The previous algorithm is <see cref="CzgConfigCorrectorAlgorithm_4_4_0_0"/>.</para>
    /// <para>The response corrects the CZG configuration to the format corresponding to CZG updates versions 4.5.0.0.</para>
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_4_5_0_0 : CzgConfigCorrectorAlgorithm_4_4_0_0
    {
        protected override void Correct(CzgConfig2 czgConfig)
        {
            // IMOS fixes run before the IEC 61850 data-set cleanup.
            base.Correct(czgConfig);

            CorrectImos(czgConfig);

            CorrectSystemSignalsInIec61850DataSets(czgConfig);
        }

        private static void CorrectImos(CzgConfig2 czgConfig)
        {
            // Each matrix row is cast to CzgMatrixRow2, so a row of another type throws. A
            // severity of None is raised to Warning.
            czgConfig.Matrix.Cast<CzgMatrixRow2>().ToList().ForEach(row =>
            {
                if (row.Imos.ImosSignalSeriousness == ImosSignalSeriousness.None)
                    row.Imos.ImosSignalSeriousness = ImosSignalSeriousness.Warning;
                var evt = row.Imos.RegistratorEvent;
                if (evt != null)
                {
                    // TransferingToAsu is set true only if every interface has registration
                    // enabled for the event, and an empty interface list yields true. FixingInAsu
                    // is cleared when that result is false and left unchanged otherwise. With two
                    // interfaces, one of them disabled, both flags end up false.
                    var res = czgConfig.InterfaceList.All(intr => evt.RegistrationState.GetRegistrationEnable(intr));
                    row.Imos.TransferingToAsu = res;
                    row.Imos.FixingInAsu &= res;
                }
            });
        }

        private void CorrectSystemSignalsInIec61850DataSets(CzgConfig2 czgConfig)
        {
            // Only discrete data sets are examined.
            foreach (var dataSet in czgConfig.Iec61850Settings.DataSets)
            {
                if (dataSet.DataSetType != IecDataSetType.Discrete)
                    continue;

                var discreteSignals = dataSet.Signals;

                // RegSSF signals whose LzgRegSSF has AllowDisplayInARM false are collected into a
                // list before removal, so the signal collection is not modified while being
                // enumerated. Each removal is logged with the data-set and signal names.
                var regSsfWithoutArm = discreteSignals
                    .Where(s => s.SignalType == IecSignalType.RegSSF)
                    .Where(s => !((LzgRegSSF)s.Signal).AllowDisplayInARM).ToList();

                regSsfWithoutArm.Each(ssf =>
                {
                    discreteSignals.Remove(ssf);
                    LogInfo(string.Format(Resources.FromDataSetReovedSignalBecauseItIsDisabled, dataSet.Name, ssf.Name));
                });

                // The same filtering, removal and logging are applied to DSP state signals.
                var regDsPsWithoutArm = discreteSignals
                    .Where(s => s.SignalType == IecSignalType.RegDspState)
                    .Where(s => !((LzgRegStateDSP)s.Signal).AllowDisplayInARM).ToList();

                regDsPsWithoutArm.Each(dsp =>
                {
                    discreteSignals.Remove(dsp);
                    LogInfo(string.Format(Resources.FromDataSetReovedSignalBecauseItIsDisabled, dataSet.Name, dsp.Name));
                });
            }
        }
    }


    internal class CzgConfigCorrectorAlgorithm_4_5_0_2 : CzgConfigCorrectorAlgorithm_4_5_0_0
    {
        protected override void Correct(CzgConfig2 czgConfig)
        {
            base.Correct(czgConfig);
            CorrectFlexLogicTriggers(czgConfig);
            CorrectServicePortName(czgConfig);
            CorrectLogicElementSettings(czgConfig);
        }

        
        /// <summary>
        /// The interface at index 2 is renamed "USB", so the interface list is expected to have at
        /// least three entries.
        /// </summary>
        protected virtual void CorrectServicePortName(CzgConfig2 czgConfig)
        {
            czgConfig.InterfaceList[2].Name = "USB";
        }

        protected virtual void CorrectLogicElementSettings(CzgConfig2 czgConfig)
        {
            var les = new List<CzgLogicElement2>();
            les.AddRange(czgConfig.LogicElements);
            foreach (var funcBlock in czgConfig.FunctionalBlocks)
                les.AddRange(funcBlock.LogicElements.Select(le => le.LogicElement));
        }


        /// <summary>
        /// Triggers are added only when flex logic is on and GetFlexTriggers returns none. FTrig
        /// and RTrig triggers are numbered from 1, with their upper bounds read from
        /// DescriptionUstLE. They are created as flex triggers that are not yet used in flex logic.
        /// </summary>
        private static void CorrectFlexLogicTriggers(CzgConfig2 czgConfig)
        {
            if (czgConfig.UseFlexLogic)
            {
                if (czgConfig.LogicElements.GetFlexTriggers().Count == 0)
                {
                    foreach (var fTrigNum in 1.UpTo(czgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.F_Trig]))
                    {
                        czgConfig.LogicElements.Add(new Trigger(TriggerType.FTrig)
                        {
                            Name = $"FTrig{fTrigNum}",
                            IsFlex = true, IsUseInFlexLogic = false
                        });
                    }

                    foreach (var rTrigNum in 1.UpTo(czgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.R_Trig]))
                    {
                        czgConfig.LogicElements.Add(new Trigger(TriggerType.RTrig)
                        {
                            Name = $"RTrig{rTrigNum}",
                            IsFlex = true, IsUseInFlexLogic = false
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    ///This response performs "corrections" from v.4.5.0.2 to v.4.5.0.3.0
    ///<para>The previous algorithm is <see cref="CzgConfigCorrectorAlgorithm_4_5_0_2"/>.</para>
    ///<para>The response corrects the CZG configuration to the format corresponding to CZG updates versions 4.5.0.3.</para>
    ///</summary>
    internal class CzgConfigCorrectorAlgorithm_4_5_0_3 : CzgConfigCorrectorAlgorithm_4_5_0_2
    {
        protected override void Correct(CzgConfig2 czgConfig)
        {
            base.Correct(czgConfig);
            CorrectLogicElementsMinMaxSettings(czgConfig);

        }

        /// <summary>
        /// A null config, a null logic-element list or an empty one is left untouched.
        /// </summary>
        protected virtual void CorrectLogicElementsMinMaxSettings(CzgConfig2 czgConfig)
        {
            if (czgConfig == null || czgConfig.LogicElements == null || !czgConfig.LogicElements.Any())
                return;
            var isCorrecorrectSetting = false;

            // Only program linings, pulse generators, ChRom elements and triggers are checked.
            // Their max and min settings are reset to the defaults when they differ by more than
            // 1e-6, so floating-point noise does not cause a rewrite.
            foreach (var el in czgConfig.LogicElements.Where(el => el is ProgramLining || el is PulseGenerator || el is ChRom || el is Trigger))
            {
                if (Math.Abs(el.MaxSettingValue - el.MaxSettingValueDefault) > 1e-6)
                {
                    el.MaxSettingValue = el.MaxSettingValueDefault;
                    isCorrecorrectSetting = true;
                }

                if (Math.Abs(el.MinSettingValue - el.MinSettingValueDefault) > 1e-6)
                {
                    el.MinSettingValue = el.MinSettingValueDefault;
                    isCorrecorrectSetting = true;
                }
            }

            // One summary message is logged if any setting changed.
            if (isCorrecorrectSetting) LogInfoFormat(Resources.CzgConfigCorrectorAlgorithm_4_5_0_3_CorrectLogicElementsMinMaxSettings);
        }
    }
    /// <summary>
    ///This response performs "corrections" from v.4.5.0.3 to v.4.5.0.6
    ///<para>The previous algorithm is <see cref="CzgConfigCorrectorAlgorithm_4_5_0_3"/>.</para>
    ///<para>The response corrects the CZG configuration to the format corresponding to CZG updates versions 4.5.0.6.</para>
    ///</summary>
    internal class CzgConfigCorrectorAlgorithm_4_5_0_6 : CzgConfigCorrectorAlgorithm_4_5_0_3
    {
        protected override void Correct(CzgConfig2 czgConfig)
        {
            base.Correct(czgConfig);
            CorrectOscillChanelName(czgConfig);
        }

        protected virtual void CorrectOscillChanelName(CzgConfig2 czgConfig)
        {
            // Nothing changes when the client is missing or supports control signal names.
            // Otherwise the oscillography channel and control-signal names are cleared to empty
            // strings.
            if (czgConfig?.Client == null || czgConfig.Client.IsControlSignalNameSupported)
                return;

            if (czgConfig.CalculatedMeasuringList != null)
            {
                // Null entries are skipped, and ToList makes a copy so List.ForEach can apply the
                // change.
                czgConfig.CalculatedMeasuringList
                    .Where(x => x != null).ToList()
                    .ForEach(cm => cm.OscillChannelName = string.Empty);
            }

            // IMOS and chain names are cleared only when their collections exist.
            if (czgConfig.Matrix != null && czgConfig.Matrix.ImosList != null)
            {
                czgConfig.Matrix.ImosList.ToList()
                    .ForEach(imos => imos.OscillographyControlSignalName = string.Empty);
            }

            if (czgConfig.ChainList != null)
            {
                czgConfig.ChainList.ToList()
                    .ForEach(chain => chain.ControlSignalName = string.Empty);
            }
        }
    }
    #endregion
}
