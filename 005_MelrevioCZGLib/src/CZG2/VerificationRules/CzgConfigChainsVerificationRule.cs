using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    class CzgConfigChainsVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Set once by the constructor; it only decides whether a changed sensor diapason index
        /// sets ADCCalibrationAfterUpdateConfigFlag.
        /// </summary>
        private bool isArm;
        /// <summary>
        /// Scale for the deadband check: a deadband is counted in units of MaxMeasureValue /
        /// 100000.
        /// </summary>
        private double _coefficient = 100000;
        /// <summary>
        /// Two characters long, so Substring(0, Length - 2) strips exactly the trailing delimiter
        /// from a built name list.
        /// </summary>
        private string _delimiter = ", ";

        public CzgConfigChainsVerificationRule(bool _isArm = false)
        {
            isArm = _isArm;
        }

        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // Any other ICzgConfig makes this cast throw InvalidCastException.
            var czgCfg = (CzgConfig2) czgConfig;

            var begin = false;
            var text = string.Empty;
            // Telemetry and virtual chains are left out here, and so are calculated chains fed
            // from telemetry; telemetry chains get their own loop below.
            var chains = czgCfg.ChainList.Where(ch =>
                ch.ChainGroup.ChainType != CzgChainType2.Telemetry && ch.ChainGroup.ChainType != CzgChainType2.Virtual &&
                (ch.ChainGroup.ChainType != CzgChainType2.Calculated || !ch.IsTelemetrySrc));
            foreach (var chain in chains)
            {
                // For CP SV configs, a chain whose sensor is an SV block is flagged when its
                // output is not among the enabled outputs of its own ASDU in that block; continue
                // skips the general sensor test.
                if (CzgConfigExtension.IsCpSvVersion(czgCfg) && chain.SensorOutput?.Sensor is CzgSvBlock svBlock &&
                    chain.SensorOutput is CzgSvSensorOutput svSensorOutput)
                {
                    //есть выбранный сигнал, но он не настроен или нет ВЫХОД_СИГНАЛА
                    if (!svBlock.ASDUs.Where(asd => asd == svSensorOutput.ASDU).Select(a =>
                            a.SensorOutputs.Where(x => x.CheckEnableSignal())).SelectMany(f => f).Contains(svSensorOutput))
                    {
                        begin = true;
                        text += chain.FullName + _delimiter;
                        continue;
                    }
                }
                else if (chain.SensorOutput?.Sensor == null || !czgCfg.BlockList.Contains(chain.SensorOutput.Sensor) &&
                         !(chain.SensorOutput.Sensor is CzgWaveFaultIzmerBlock))
                {
                    // Reached when the chain has no sensor, or its sensor is missing from
                    // BlockList and is not a CzgWaveFaultIzmerBlock.
                    begin = true;
                    text += chain.FullName + _delimiter;
                }
                
            }

            // Cast throws if a chain of Telemetry type is not a CzgTelemetryChain.
            var telemetryChains = czgCfg.ChainList.Where(ch => ch.ChainGroup.ChainType == CzgChainType2.Telemetry).Cast<CzgTelemetryChain>();
            foreach (var chain in telemetryChains)
            {
                // A telemetry chain is flagged when it has no VAnalogInput or when that input's
                // owner block is not in BlockList.
                if (chain.VAnalogInput == null ||
                    !czgCfg.BlockList.Contains(chain.VAnalogInput.Owner))
                {
                    begin = true;
                    text += chain.FullName + _delimiter;
                }
            }

            // One message covers the chains flagged by both loops above; begin guarantees that
            // text is non-empty before it is trimmed.
            if (begin) verificationResult.AddConfigErrorMessage(String.Format(System.Globalization.CultureInfo.CurrentUICulture, Resources.ErrorChainRule, text.Substring(0,text.Length - 2)));
            //проверка, если вектор компенсации назначен на сигнал, полученный с блока ввода телесигнализации
            begin = false;
            text = string.Empty;
            var calculatedChains = czgCfg.ChainList.Where(ch => ch.ChainGroup.ChainType == CzgChainType2.Calculated).OfType<CzgCalculatedChain2>();
            foreach (var chain in calculatedChains)
            {
                if (chain.Function.IsCorrectorVectorGroup)
                {
                    var ops = chain.Function.Operands.Skip(2);
                    // Operands[1] gives how many vector operands follow operand index 1; for a
                    // value of 3, operands 2 to 4 must be non-null. A value that is not a double
                    // counts as 0, and then no operand is checked.
                    if (ops.Take((int) (chain.Function.Operands[1].Value as double? ?? 0)).Any(x => x.Value == null))
                    {
                        begin = true;
                        text += chain.FullName + _delimiter;
                    }
                }
                else if (chain.Function.Operands.Any(op => op.Value == null))
                {
                    begin = true;
                    text += chain.FullName + _delimiter;
                }
            }
            if (begin) verificationResult.AddErrorMessage(String.Format(System.Globalization.CultureInfo.CurrentUICulture, Resources.ErrorCalculatedChainRule, text.Substring(0,text.Length - 2)));

            //проверка индексов каналов, если они повторяются, то меняем их
            begin = false;
            if (czgCfg.VerCore >= "7.1.0.3")
            {
                if (czgCfg.ChainList.Any() && czgCfg.ChainList[0].Id == 0)
                    czgCfg.ChainList[0].Id = 1;
                for (var i = 0; i < czgCfg.ChainList.Count; i++)
                {
                    for (var j = i + 1; j < czgCfg.ChainList.Count; j++)
                    {
                        if (czgCfg.ChainList[j].Id == 0 || czgCfg.ChainList[j].Id == czgCfg.ChainList[i].Id)
                        {
                            czgCfg.ChainList[j].Id = czgCfg.ChainList.Max(chain => chain.Id) + 1;
                            begin = true;
                        }
                    }
                }
                if (begin) verificationResult.AddWarningMessage(Resources.CzgChains_ReplaceDuplicatesID);
            }

            // Names longer than MaxControlSignalNameLength are cut to that length and collected
            // with their 1-based index. A chain with an over-long control name skips the full-name
            // length warning.
            if (czgCfg.Client.IsRAS)
            {
                var currentNameText = String.Empty;
                foreach (var chain in czgCfg.ChainList)
                {
                    if (!string.IsNullOrWhiteSpace(chain.ControlSignalName) &&
                        chain.ControlSignalName.Length > Features.MaxControlSignalNameLength)
                    {
                        currentNameText +=
                            Environment.NewLine + (chain.Index + 1) + ": " + chain.FullName + "; ";
                        chain.ControlSignalName = chain.ControlSignalName.Substring(0,
                            Features.MaxControlSignalNameLength);
                    }
                    else if (chain.FullName.Length > Features.MaxSignalNameLength)
                        verificationResult.AddWarningMessage(String.Format(
                            Resources.CzgChains_SumLengthsParametersNameAndPhaseExceedsMaxCharacters,
                            chain.ChainGroup.Name, Features.MaxSignalNameLength));
                }
                // Substring drops the first character and the trailing "; " from the collected
                // list.
                if (!String.IsNullOrEmpty(currentNameText))
                    verificationResult.AddWarningMessage(String.Format(Resources.CzgChains_ControlSignalNameExceedsMaxCharacters, currentNameText.Substring(1, currentNameText.Length - 3), Features.MaxControlSignalNameLength));
            }

            //Для работы только с КОРРЕКТОРОМ заполняется HarmonicForCreatingVector
            begin = false;
            foreach (var chain in czgCfg.ChainList)
            {
                var calculatedChain = chain as CzgCalculatedChain2;
                var supportCorrector = !(czgConfig.CzgVersion < "4.5.0.0") && (chain.ChainGroup.ZeroHarmonicForCreatingVector != -1 || 
                    !chain.SensorInputMode.In(InputSensorMode.DC, InputSensorMode.DC_AC) &&
                                          chain.ChainGroup.ChainType != CzgChainType2.Telemetry &&
                                          (calculatedChain == null || !(calculatedChain.SourceChain is CzgTelemetryChain)));
                // A harmonic of 0 becomes 1 where the corrector is supported.
                if (chain.HarmonicForCreatingVector == 0 && supportCorrector)
                {
                    chain.HarmonicForCreatingVector = 1;
                    begin = true;
                }
                //Если в анализаторе гармоники можно выбирать каждый канал тока, но загружается более старая конфигурация, то надо выбрать - гармоники, 
                //которые выделялись для всех каналов по умолчанию
                if (chain.HarmonicForCreatingVector == -1 && czgConfig.AdvVersion < "4.3.0.0")
                {
                    chain.HarmonicForCreatingVector = 0;
                    begin = true;
                }

                //гармоники, созданные для каждой цепи общие, это нужно для восстановления данных реанализатором
                if (IsDCSrc(chain) && czgConfig.AdvVersion < "4.3.0.0")
                {
                    chain.HarmonicForCreatingVector = 0;
                    begin = true;
                }
            }

            //проверка цепи-группы на указаный парамерт "ChainGroup.DeathZone"
            foreach (var group in czgCfg.ChainList.Select(ch => ch.ChainGroup).Distinct().ToArray())
            {
                var curentGroup = group;
                // Within one group, the first chain that fails adds one error and break moves on
                // to the next group.
                foreach (var selectChain in czgCfg.ChainList.Where(selectChain => selectChain.ChainGroup == curentGroup))
                {
                    // For a positive MaxMeasureValue, this bound reduces to MaxMeasureValue,
                    // because int.MaxValue / 100000 is far above 1.
                    var maxMeasureValue = (int.MaxValue * selectChain.MaxMeasureValue / _coefficient); //max +
                    maxMeasureValue = Math.Min(selectChain.MaxMeasureValue, maxMeasureValue);
                    var minMeasureValue =  (1.0 * selectChain.MaxMeasureValue / _coefficient); //min +
                    // With MaxMeasureValue 100 and Deadband 50: min 0.001, dead zone 0.05, max
                    // 100, so it passes. In general, Deadband must lie between 1 and 100000.
                    var deadZoneCurentGroup = (selectChain.MaxMeasureValue * selectChain.Deadband / _coefficient);
                    if (deadZoneCurentGroup < minMeasureValue || deadZoneCurentGroup > maxMeasureValue)
                    {
                        // ReSharper disable once LocalizableElement
                        verificationResult.AddErrorMessage(String.Format(Resources.CzgConfigChainsVerificationRule_Verify_InvalidDeadbandValue, selectChain.ChainGroup.Name, minMeasureValue, maxMeasureValue));
                        break;
                    }
                }
            }

            // begin still holds the result of the harmonic loop, because the deadband loop does
            // not touch it.
            if (begin)
            {
                verificationResult.AddWarningMessage(Resources.CzgChains_ReplaceHarmonicForCreatingVector);
            }

            //Проверка на диапазоны датчиков из одной цепи-группы
            var differentSensorRatings = new List<string>();
            //group chains
            var realChainGroups = czgCfg.ChainList.ChainGroups.OfType<CzgRealChainGroup>();
            foreach (var chainGroup in realChainGroups)
            {
                // A group with one chain has nothing to compare.
                if (chainGroup.Chains.Count == 1)
                    continue;
                var firstChain = chainGroup.Chains[0] as CzgRealChain2;
                //функция для установки общих uном
                if (firstChain?.SensorOutput != null)
                {
                    // If the first chain's diapason index is outside its list, the group is
                    // skipped without a warning.
                    if(firstChain.SensorOutput.Diapasons.Count <= firstChain.SensorOutputDiapasonIndex)
                        continue;
                    var firstDiapason = firstChain.SensorOutput.Diapasons[firstChain.SensorOutputDiapasonIndex];
                    var differentDiapasons = !firstChain.ChainGroup.Chains.OfType<CzgRealChain2>().All(realChain =>
                    {
                        // A chain with no sensor output or an out-of-range index counts as a
                        // mismatch. Otherwise its max and min input values must equal the first
                        // chain's, within double.Epsilon.
                        if (realChain.SensorOutput == null ||
                            realChain.SensorOutput.Diapasons.Count <= realChain.SensorOutputDiapasonIndex)
                            return true;
                        var secondDiapason = realChain.SensorOutput.Diapasons[realChain.SensorOutputDiapasonIndex];
                        return Math.Abs(firstDiapason.MaxInputValue - secondDiapason.MaxInputValue) < double.Epsilon &&
                               Math.Abs(firstDiapason.MinInputValue - secondDiapason.MinInputValue) < double.Epsilon;
                    });
                    if (differentDiapasons) differentSensorRatings.Add(chainGroup.Name);
                }
            }

            if (differentSensorRatings.Any())
                verificationResult.AddWarningMessage(String.Format(Resources.ChainsVerificationRule_AssignedToDifferentValuesSensorRating, String.Join(_delimiter, differentSensorRatings.Select((b => "\"" + b + "\"")))));
            
            

            // The calibration flag is only set when every group passed the rating check above.
            if (isArm && !differentSensorRatings.Any() && czgCfg.ChainList.OfType<CzgRealChain2>().Any(x => x.SensorOutputDiapasonIndex_Param.IsChanged))
                czgCfg.ADCCalibrationAfterUpdateConfigFlag = true;

            if (czgCfg.ChainList.GetCurrentAnalogInputCount() > czgCfg.ChainList.MaxAnalogInputCount)
            {
                verificationResult.AddErrorMessage(czgCfg.ChainList.GetMaxAnalogInputErrorMessage());
            }

            //Attention - этаже самая проверка на номинальную цепь существует в Сохранить
            var errorList = czgCfg.ChainList.Where(chain =>
                (chain.Nominal < chain.MinMeasureValue || chain.Nominal > chain.MaxMeasureValue) &&
                (chain.ChainGroup.ChainType != CzgChainType2.Real ||
                 ((CzgRealChain2) chain).AnalogInputs.All(input => input == null) ||
                 !(from chain2 in czgCfg.ChainList
                   let phase = chain2 as CzgRealChain2
                   where phase != null && chain.Index != chain2.Index &&
                         ((CzgRealChain2) chain).AnalogInputs.Intersect(phase.AnalogInputs).Any()
                   select chain2).Any()))
                .Select(ch => ch.ChainGroup.Name).ToList();

            if (errorList.Any())
                verificationResult.AddErrorMessage(string.Format(Resources.ChainsVerificationRule_NominalСhainNoteRange,
                    Melrevio.CZGLib.CzgVerification.CzgConfigVerificationRule.GetJoinString(errorList)));

            if (czgConfig.CzgVersion >= "4.5.0.4")
                VerifyChainRangeLimits(czgCfg, verificationResult);
        }

        /// <summary>
        /// Only pure DC counts here, not DC_AC; a calculated chain is judged by its source chain,
        /// and a null source gives false.
        /// </summary>
        private static bool IsDCSrc(CzgChain2 chain)
        {
            var realChain = chain as CzgRealChain2;
            var calculatedChain = chain as CzgCalculatedChain2;
            return (realChain != null && realChain.SensorInputMode == InputSensorMode.DC) ||
                   (calculatedChain != null && calculatedChain.SourceChain?.SensorInputMode == InputSensorMode.DC);
        }

        /// <summary>
        /// RangeLimits_Params must not increase from index 0 to index 5. Each chain that breaks
        /// this gets its own error, and each error carries the reset resolver.
        /// </summary>
        public virtual void VerifyChainRangeLimits(CzgConfig2 czgConfig, CzgConfigVerificationResult verificationResult)
        {

            foreach (var chain in
                czgConfig.ChainList.Where(ch => true))
            {
                if (new List<int>(Enumerable.Range(0, 5)).Any(x => chain.RangeLimits_Params[x].Value < chain.RangeLimits_Params[x+1].Value))
                {
                    verificationResult.AddErrorMessage(
                        String.Format(Resources.CzgConfigChainsVerificationRule_IncorrectRangeLimits, chain.FullName),
                        ChainRangeLimits());
                }
            }



        }

        /// <summary>
        /// The resolver scans the config it is given when applied, and zeroes RangeLimit1 to
        /// RangeLimit6 on every chain whose limits still increase somewhere.
        /// </summary>
        private static CzgConfigVerificationErrorResolver ChainRangeLimits()
        {
            return new DelegateCzgConfigVerificationErrorResolver(czgConfig =>
            {
                foreach (var chain in
                    czgConfig.ChainList.Where(ch => true))
                {
                    if (new List<int>(Enumerable.Range(0, 5)).Any(x => chain.RangeLimits_Params[x].Value < chain.RangeLimits_Params[x + 1].Value))
                    {
                        chain.RangeLimit1 = chain.RangeLimit2 = chain.RangeLimit3 = chain.RangeLimit4 = chain.RangeLimit5 = chain.RangeLimit6 = 0;
                    }
                }
            }, Resources.CzgConfigChainsVerificationRule_ResetRangeSettings);
        }
    }
}
