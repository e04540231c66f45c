/*
 * Checks the logic elements of a CZG2 configuration and records warnings and errors in the
 * verification result. It first builds one list from the configuration's own elements and the
 * elements held in its functional blocks. It then makes several independent passes: setting limits
 * of Counter, Delay and MonostableConstant elements (version-gated), pulse generator period and
 * width against LZG limits, ChRom dead levels, and ChRom step limits. ChRom passes run per setting
 * group or on single values, depending on supportsSettingSuite. The out-of-default warnings carry
 * a resolver from AdjustmentMaxAndMinProblemResolver that resets the offending limit to its
 * default.
 */
using Syrotec.AltFXtension;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Правила проверки параметров логического элемента.
    /// </summary>
    internal class CzgLogicElementVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Выполняет проверку правил логического элемента.
        /// </summary>
        /// <param name="czgConfig">ЦЗГ-конфигурация.</param>
        /// <param name="verificationResult">Результат проверки.</param>
        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var config = (CzgConfig2)czgConfig;
            // ToList makes a new list, so the AddRange below extends only this local list and
            // leaves config.LogicElements unchanged; functional block entries are unwrapped
            // through their LogicElement property.
            var logicElements = config.LogicElements.ToList();
            logicElements.AddRange(config.FunctionalBlocks.SelectMany(fb => fb.LogicElements.Select(le => le.LogicElement)).ToList());

            if (config.CzgVersion >= "4.5.0.3")
            {
                // Only Counter, Delay and MonostableConstant elements are checked here, and a flex
                // element only when IsUseInFlexLogic is set.
                foreach (var logicElement in logicElements
                    .Where(logicElement =>
                        (logicElement is Counter || logicElement is Delay || logicElement is MonostableConstant)
                        && (!logicElement.IsFlex || logicElement.IsUseInFlexLogic)))
                {
                    // The configuration is assigned to each checked element before its setting
                    // limits are read.
                    logicElement.CzgConfig2 = config;
                    // The effective range is the narrower of the element's own limits and its
                    // defaults. For example, limits 10..500 with defaults 20..300 give min 20 and
                    // max 300, and both warnings below fire.
                    var max = Math.Min(logicElement.MaxSettingValue, logicElement.MaxSettingValueDefault);
                    var min = Math.Max(logicElement.MinSettingValue, logicElement.MinSettingValueDefault);
                    // Each warning quotes the default for the bound that is out of place and the
                    // effective value of the other bound; its resolver restores only that one
                    // bound.
                    if (logicElement.MinSettingValue < logicElement.MinSettingValueDefault)
                        verificationResult.AddWarningMessage(
                            string.Format(Resources.LogicElement_MinimumValueError,
                                logicElement.Name, logicElement.MinSettingValueDefault, max),
                            AdjustmentMaxAndMinProblemResolver(logicElement, false), false, true);
                    if (logicElement.MaxSettingValue > logicElement.MaxSettingValueDefault)
                        verificationResult.AddWarningMessage(
                            string.Format(Resources.LogicElement_MaximumValueError,
                                logicElement.Name, min, logicElement.MaxSettingValueDefault),
                            AdjustmentMaxAndMinProblemResolver(logicElement, true), false, true);
                    // The setting value is an error when it falls outside the effective range.
                    // With min 20 and max 300, a value of 400 fails even after a resolver has
                    // reset the limits.
                    if (logicElement.SettingValue > max || logicElement.SettingValue < min)
                        verificationResult.AddErrorMessage(string.Format(
                            Resources.LogicElement_InsertingElementIsNotInRange,
                            logicElement.Name, min, max));
                }
            }

            //проверка pulseGenerators
            var limitPeriod = config.LZGConfig.LimitsList["LE_GEN_period"] as LzgLimitRange; //Период, мс
            var limitLength = config.LZGConfig.LimitsList["LE_GEN_length"] as LzgLimitRange; //Длительность, мс

            // If either limit is missing or is not an LzgLimitRange, the as casts yield null and
            // every pulse generator check is skipped.
            if (limitPeriod != null && limitLength != null)
            {
                foreach (var pulseGenerator in logicElements.OfType<PulseGenerator>())
                {
                    // A generator is warned on only when it is active: either not flex, or flex
                    // and used in flex logic.
                    if ((pulseGenerator.PeriodInSeconds > limitPeriod.Max ||
                         pulseGenerator.PeriodInSeconds < limitPeriod.Min) &&
                        (pulseGenerator.IsUseInFlexLogic || !pulseGenerator.IsFlex))
                        verificationResult.AddWarningMessage(
                            string.Format(Resources.LogicElement_InsertingElementPulsePeriodIsNotInRange,
                                pulseGenerator.Name,
                                limitPeriod.Min, limitPeriod.Max));
                    if ((pulseGenerator.PulseWidthInSeconds > limitLength.Max ||
                         pulseGenerator.PulseWidthInSeconds < limitLength.Min) &&
                        (pulseGenerator.IsUseInFlexLogic || !pulseGenerator.IsFlex))
                        verificationResult.AddWarningMessage(
                            string.Format(Resources.LogicElement_InsertingElementPulseLengthIsNotInRange,
                                pulseGenerator.Name,
                                limitLength.Min, limitLength.Max));
                }
            }

            // Failing ChRom names are collected so that one error message lists them all.
            var chRomErrorNames = new List<string>();
            // в версии 4.5.0.7 свойство DeadLevels стало массивом
            var supportsSettingSuite = config.CzgVersion >= "4.5.0.7" && config.SettingSuiteList.Count > 1;
            // This pass reads only config.LogicElements, so ChRom elements inside functional
            // blocks are not checked for dead levels.
            foreach (var chRom in config.LogicElements.OfType<ChRom>()
                .Where(logicElement => !logicElement.IsFlex || logicElement.IsUseInFlexLogic))
            {
                if (supportsSettingSuite)
                {
                    for (var groupIndex = 0; groupIndex < config.SettingSuiteList.Count; groupIndex++)
                    {
                        // Each comma-separated entry must parse as an int and lie within the
                        // group's bounds as judged by NotInRange. With bounds 1 and 8, "2,x,9"
                        // fails on "x" and on 9. The Contains check keeps a name from being added
                        // again when several groups fail.
                        if (chRom.GetDeadLevels(groupIndex).IsNotEmpty()
                            && chRom.GetDeadLevels(groupIndex).Split(',').Any(
                                x => !int.TryParse(x, out var level) || level.NotInRange((int) chRom.NMin_Param.GetValue(groupIndex),
                                    (int) chRom.NMax_Param.GetValue(groupIndex)))
                            && !chRomErrorNames.Contains(chRom.Name)) 
                            chRomErrorNames.Add(chRom.Name);
                    }
                }
                else
                {
                    if (chRom.DeadLevels.IsNotEmpty() && chRom.DeadLevels.Split(',')
                        .Any(x => !int.TryParse(x, out var level) || level.NotInRange(chRom.NMin, chRom.NMax))) chRomErrorNames.Add(chRom.Name);
                }
            }

            // One error is raised for all failing ChRom elements together, with their names joined
            // by GetJoinString.
            if (chRomErrorNames.Any())
                verificationResult.AddErrorMessage(string.Format(Resources.LogicElement_ChRomIncorrectDeadLevels, GetJoinString(chRomErrorNames)));
            // limitPeriod is reassigned here, so from this point its Min and Max come from
            // LE_CHrom_Nmin and bound the minimum step.
            limitPeriod = config.LZGConfig.LimitsList["LE_CHrom_Nmin"] as LzgLimitRange;
            var nItitInLComponent = config.LZGConfig.LimitsList["LE_CHrom_Ninit"] as LzgLimitRange;
            var nMaxInLComponent = config.LZGConfig.LimitsList["LE_CHrom_Nmax"] as LzgLimitRange;

            // The step checks run only when all three ChRom limit ranges are present. They cover
            // the combined list, including functional block elements, with no flex filter.
            if (nItitInLComponent != null && nMaxInLComponent != null && limitPeriod != null)
            {
                foreach (var chrom in logicElements.OfType<ChRom>())
                {
                    if (supportsSettingSuite)
                    {
                        for (var groupIndex = 0; groupIndex < config.SettingSuiteList.Count; groupIndex++)
                        {
                            // The maximum step must be at least the smaller of the Ninit limit
                            // maximum and the initial step, and no more than the Nmax limit
                            // maximum. With an Ninit maximum of 10 and an initial step of 6, a
                            // maximum step of 5 is warned.
                            if (chrom.NMax_Param.GetValue(groupIndex) < Math.Min((int)nItitInLComponent.Max, chrom.NStart_Param.GetValue(groupIndex))
                                || chrom.NMax_Param.GetValue(groupIndex) > nMaxInLComponent.Max)
                                verificationResult.AddWarningMessage(string.Format(Resources.CzgLogicElementVerificationRule_Verify_The_maximum_step_for_element__0__in_setting_group___3___is_not_in_the_range____1____2__,
                                    chrom.Name,
                                    Math.Min((int)nItitInLComponent.Max, chrom.NStart_Param.GetValue(groupIndex)),
                                    nMaxInLComponent.Max,
                                    config.SettingSuiteList[groupIndex].Name
                                    ));
                            // The minimum step must lie between the Nmin limit minimum and the
                            // smaller of the Nmin limit maximum and the initial step.
                            if (chrom.NMin_Param.GetValue(groupIndex) < limitPeriod.Min ||
                                chrom.NMin_Param.GetValue(groupIndex) > Math.Min((int)limitPeriod.Max, chrom.NStart_Param.GetValue(groupIndex)))
                                verificationResult.AddWarningMessage(string.Format(Resources.CzgLogicElementVerificationRule_Verify_The_minimum_step_for_element__0__in_setting_group___3___is_not_in_the_range____1____2__,
                                    chrom.Name,
                                    limitPeriod.Min,
                                    Math.Min((int)limitPeriod.Max, chrom.NStart_Param.GetValue(groupIndex)),
                                    config.SettingSuiteList[groupIndex].Name));
                            // The initial step must lie between the two capped values: the Nmin
                            // limit maximum capped by the minimum step, and the Nmax limit maximum
                            // capped by the maximum step.
                            if (chrom.NStart_Param.GetValue(groupIndex) < Math.Min((int)limitPeriod.Max, chrom.NMin_Param.GetValue(groupIndex)) ||
                                chrom.NStart_Param.GetValue(groupIndex) > Math.Min((int)nMaxInLComponent.Max, chrom.NMax_Param.GetValue(groupIndex)))
                                verificationResult.AddWarningMessage(string.Format(Resources.CzgLogicElementVerificationRule_Verify_The_initial_step_for_element__0__in_setting_group___3___is_not_in_the_range____1____2__,
                                    chrom.Name,
                                    Math.Min((int)limitPeriod.Max, chrom.NMin_Param.GetValue(groupIndex)),
                                    Math.Min((int)nMaxInLComponent.Max, chrom.NMax_Param.GetValue(groupIndex)),
                                    config.SettingSuiteList[groupIndex].Name));
                        }
                    }
                    else
                    {
                        // The same three step rules applied to the single NMax, NMin and NStart
                        // values, with messages that name no setting group.
                        if (chrom.NMax < Math.Min((int)nItitInLComponent.Max, chrom.NStart) ||
                            chrom.NMax > nMaxInLComponent.Max)
                            verificationResult.AddWarningMessage(string.Format(Resources.LogicElement_Nmax_IsNotInRange, chrom.Name,
                                Math.Min((int)nItitInLComponent.Max, chrom.NStart),
                                nMaxInLComponent.Max));
                        if (chrom.NMin < limitPeriod.Min ||
                            chrom.NMin > Math.Min((int)limitPeriod.Max, chrom.NStart))
                            verificationResult.AddWarningMessage(string.Format(Resources.LogicElement_Nmin_IsNotInRange,
                                chrom.Name,
                                limitPeriod.Min,
                                Math.Min((int)limitPeriod.Max, chrom.NStart)));
                        if (chrom.NStart < Math.Min((int)limitPeriod.Max, chrom.NMin) ||
                            chrom.NStart > Math.Min((int)nMaxInLComponent.Max, chrom.NMax))
                            verificationResult.AddWarningMessage(string.Format(Resources.LogicElement_Ninit_IsNotInRange,
                                chrom.Name,
                                Math.Min((int)limitPeriod.Max, chrom.NMin),
                                Math.Min((int)nMaxInLComponent.Max, chrom.NMax)));
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик ошибки установки диапазона максимального
        /// и минимального предела уставки
        /// </summary>
        /// <param name="logicElement">Подбираемый элемент.</param>
        /// <param name="AdjustmentMax">Корректировка максимального чначения</param>
        /// <returns>Обработчик проблем верификации.</returns>
        private static CzgConfigVerificationErrorResolver AdjustmentMaxAndMinProblemResolver(
            CzgLogicElement2 logicElement, bool AdjustmentMax)
        {
            // The resolver captures the element and the flag. When it is invoked, it sets either
            // MaxSettingValue or MinSettingValue back to its default, and that clears the matching
            // warning.
            return new DelegateCzgConfigVerificationErrorResolver(
                (CzgConfig2 conf) =>
                {
                    if (AdjustmentMax)
                        logicElement.MaxSettingValue = logicElement.MaxSettingValueDefault;
                    else
                        logicElement.MinSettingValue = logicElement.MinSettingValueDefault;
                },
                Resources.CzgLogicElementVerificationRule_ReductionAllowedValue);
        }
    }
}
