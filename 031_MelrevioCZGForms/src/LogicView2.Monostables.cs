/*
 * Keeps the logic scheme's monostables (constant and interrupted) and pulse generators in step
 * with the matching elements in the configuration's LogicElements collection, and copies values
 * back the other way. Each Sync method gathers the scheme elements of one kind, filtered by the
 * flex flag, and the configuration elements of that kind. It trims surplus configuration entries,
 * then either backs surplus scheme elements with new flex configuration elements or deletes them.
 * It then pairs the rest and copies configuration values onto the scheme, raising SchemeChanged
 * only when a name or setting really differs. The UpdateCZG/UpdateCzg methods write scheme values
 * into the configuration inside a BeginBatchChanging/EndBatchChanging bracket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Properties;
using LogicEditor.Graph.LogicElements;
using MonostableConstant = LogicEditor.Graph.LogicElements.MonostableConstant;
using PulseGenerator = LogicEditor.Graph.LogicElements.PulseGenerator;
using CzgMonostableConstant = Melrevio.CZGLib.CZG2.Logic.MonostableConstant;
using CzgPulseGenerator = Melrevio.CZGLib.CZG2.Logic.PulseGenerator;

namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {

        /// <summary>
        /// Copies a scheme counter's name and count into its configuration element, after rejecting
        /// null arguments.
        /// </summary>
        private void UpdateCZGCounterFromLogicCounter(CzgLogicElement2 czgCounter, CounterElement logicCounter)
        {
            if (logicCounter == null)
                throw new ArgumentNullException("logicCounter");
            
            if (czgCounter == null)
                throw new ArgumentNullException("czgCounter");

            // EndBatchChanging sits in finally, so the batch is closed even if one of the setters
            // throws.
            LogicElements.BeginBatchChanging();

            try
            {
                czgCounter.Name = logicCounter.Name;
                // CountValue is cast because the configuration keeps every setting as a double.
                czgCounter.SettingValue = (double)logicCounter.CountValue;
            }
            finally
            {
                LogicElements.EndBatchChanging();
            }
        }

        /// <summary> Синхронизировать в конфигурации и в логические схеме МИТ </summary>
        public void SyncTMOCs(bool flex = false)
        {
            // With flex set, only flex scheme elements are taken; otherwise only non-flex ones, so
            // the two modes never touch each other's elements.
            var logicTMOCs = (from elem in GetAllElementsOfType<MonostableConstant>()
                              where flex ? elem.IsFlex : !elem.IsFlex
                              select elem).ToList();
            
            // In flex mode only configuration monostables still marked IsUseInFlexLogic take part;
            // this list is later indexed by position to pair scheme elements.
            var czgTMOCs = flex ? LogicElements.GetFlexMonostableConstants().Where(tmoc => tmoc.IsUseInFlexLogic).ToList()
                : LogicElements.GetMonostableConstants();

            // Surplus configuration entries are chosen by position: with 3 scheme and 5
            // configuration elements, entries 3 and 4 are logged and dropped. In flex mode they
            // are only unmarked for flex use, not removed from LogicElements.
            if (logicTMOCs.Count < czgTMOCs.Count)
            {
                var removed = czgTMOCs.Skip(logicTMOCs.Count);
                foreach (var czgTMOC in removed)
                {
                    LogError(String.Format(Resources.LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элементов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_, czgTMOC.Name));
                    if (flex)
                        czgTMOC.IsUseInFlexLogic = false;
                    else
                        LogicElements.Remove(czgTMOC);
                }
            }

            if (logicTMOCs.Count > czgTMOCs.Count)
            {
                IEnumerable<MonostableConstant> addedLogicTMOC;
                // If any scheme element is already linked, new ones are those whose linked element
                // is not in the configuration list; an unlinked element counts as new, since
                // Contains(null) finds nothing. With no links at all, the tail is taken: 4 scheme
                // and 2 configuration elements make scheme elements 2 and 3 new.
                if (logicTMOCs.Any(el => el.CzgLogicalElement != null))
                {
                    var added = logicTMOCs.Where(logicTMOC => !czgTMOCs.Contains(logicTMOC.CzgLogicalElement));
                    addedLogicTMOC = added;
                }
                else
                {
                    var added = logicTMOCs.Skip(czgTMOCs.Count).ToArray();
                    addedLogicTMOC = added;
                }

                // Taking the new elements out leaves only those to be paired with existing
                // configuration entries in the loop below.
                logicTMOCs = logicTMOCs.Except(addedLogicTMOC).ToList();
                // New configuration elements are made only in flex mode with flex logic enabled
                // and while the count of CzgMonostableConstant in LogicElements is below the
                // configured limit for MonostableConstant. The limit is checked once, before the
                // whole batch is added. In every other case the new scheme elements are deleted
                // from the scheme.
                if (flex && CZGConfig.UseFlexLogic && LogicElements.OfType<CzgMonostableConstant>().Count() < CZGConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.MonostableConstant])
                {
                    addedLogicTMOC.Each(elem =>
                    {
                        // The new element is marked flex and in use, so the flex query on the next
                        // sync finds it. The scheme element is linked to it, and the scheme's
                        // visibility is passed on.
                        var monostableConstant = new CzgMonostableConstant { Name = elem.Name, IsFlex = true, IsUseInFlexLogic = true };
                        LogicElements.Add(monostableConstant);
                        elem.CzgLogicalElement = monostableConstant;
                        monostableConstant.SettingVisible = elem.SettingVisible;
                    });
                }
                else
                {
                    DeleteElementsRange(addedLogicTMOC, true);
                }
            }

            for (int i = 0; i < logicTMOCs.Count; i++)
            {
                var logicTMOC = logicTMOCs[i];

                if (logicTMOC.CzgLogicalElement == null)
                {
                    // An unlinked element first tries its stored LogicElementIndex, where -1 means
                    // none. That slot is used only if it is in range and holds a
                    // CzgMonostableConstant. Otherwise the element falls back to the configuration
                    // element at the same position: an index of 7 with 5 LogicElements takes
                    // czgTMOCs[i].
                    logicTMOC.CzgLogicalElement = logicTMOC.LogicElementIndex != -1 && logicTMOC.LogicElementIndex < LogicElements.Count
                                                      && LogicElements[logicTMOC.LogicElementIndex] is CzgMonostableConstant
                                                      ? LogicElements[logicTMOC.LogicElementIndex]
                                                      : czgTMOCs[i];
                }

                UpdateLogicTMOFromCZGTMO(logicTMOC, logicTMOC.CzgLogicalElement);
            }
        }

        /// <summary> Синронизировать в конфигурации и в логической схеме МИИПС </summary>
        public void SyncTMOIs(bool flex = false)
        {
            // Follows the same steps as SyncTMOCs, but for interrupted monostables.
            var logicTMOIs = (from elem in GetAllElementsOfType<MonostableConstantInterrupted>()
                              where flex ? elem.IsFlex : !elem.IsFlex
                              select elem).ToList();

            var czgTMOIs = flex ? LogicElements.GetFlexMonostableConstantInterruptedList().Where(tmoi=>tmoi.IsUseInFlexLogic).ToList()
                : LogicElements.GetMonostableConstantInterruptedList();

            if (logicTMOIs.Count < czgTMOIs.Count)
            {
                var removedTMOI = czgTMOIs.Skip(logicTMOIs.Count);
                foreach (var czgTMOI in removedTMOI)
                {
                    LogError(String.Format(Resources.LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элементов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_, czgTMOI.Name));
                    if (flex)
                        czgTMOI.IsUseInFlexLogic = false;
                    else
                        LogicElements.Remove(czgTMOI);
                }
            }

            if (logicTMOIs.Count > czgTMOIs.Count)
            {
                IEnumerable<MonostableConstantInterrupted> addedLogicTMOI;
                if (logicTMOIs.Any(el => el.CzgLogicalElement != null))
                {
                    var added = logicTMOIs.Where(logicTMOI => !czgTMOIs.Contains(logicTMOI.CzgLogicalElement));
                    addedLogicTMOI = added;
                }
                else
                {
                    var added = logicTMOIs.Skip(czgTMOIs.Count).ToArray();
                    addedLogicTMOI = added;
                }

                logicTMOIs = logicTMOIs.Except(addedLogicTMOI).ToList();
                // The limit test counts every CzgMonostableConstant and uses the
                // MonostableConstant limit, so constant and interrupted monostables share one
                // budget.
                if (flex && CZGConfig.UseFlexLogic && LogicElements.OfType<CzgMonostableConstant>().Count() < CZGConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.MonostableConstant])
                {
                    addedLogicTMOI.Each(elem =>
                    {
                        // The Interrupted type argument is what separates these configuration
                        // elements from the constant ones made in SyncTMOCs.
                        var monostableConstant = new CzgMonostableConstant(MonostableConstantType.Interrupted) { Name = elem.Name, IsFlex = true, IsUseInFlexLogic = true };
                        LogicElements.Add(monostableConstant);
                        elem.CzgLogicalElement = monostableConstant;
                        monostableConstant.SettingVisible = elem.SettingVisible;
                    });
                }
                else
                {
                    DeleteElementsRange(addedLogicTMOI, true);
                }
            }

            for (int i = 0; i < logicTMOIs.Count; i++)
            {
                var logicTMOI = logicTMOIs[i];
                
                if (logicTMOI.CzgLogicalElement == null)
                {
                    logicTMOI.CzgLogicalElement =
                        logicTMOI.LogicElementIndex != -1 && logicTMOI.LogicElementIndex < LogicElements.Count
                        && LogicElements[logicTMOI.LogicElementIndex] is CzgMonostableConstant
                                                               ? LogicElements[logicTMOI.LogicElementIndex]
                                                               : czgTMOIs[i];
                }

                UpdateLogicTMOFromCZGTMO(logicTMOI, logicTMOI.CzgLogicalElement);
            }
        }

        /// <summary>
        /// Throws on either null argument, then relinks the scheme element to the given
        /// configuration element so that later syncs pair them directly.
        /// </summary>
        private void UpdateLogicTMOFromCZGTMO(MonostableConstantBase logicTMO, CzgLogicElement2 czgTMO)
        {
            if (logicTMO == null)
                throw new ArgumentNullException("logicTMO");

            if (czgTMO == null)
                throw new ArgumentNullException("czgTMO");

            logicTMO.CzgLogicalElement = czgTMO;

            // A difference larger than double.Epsilon counts as a change, so any real change in
            // the setting marks the scheme as changed.
            if (Math.Abs(czgTMO.SettingValue - logicTMO.SettingValue) > double.Epsilon)
            {
                logicTMO.SettingValue = czgTMO.SettingValue;
                SchemeChanged = true;
            }
                
            // Names are compared ordinally, so a change of letter case alone also counts as a
            // rename.
            if (String.CompareOrdinal(czgTMO.Name, logicTMO.Name) != 0)
            {
                logicTMO.Name = czgTMO.Name;
                SchemeChanged = true;
            }

            // Changeability and visibility are copied every time but do not set SchemeChanged.
            logicTMO.SettingChangeable = czgTMO.SettingChangeable;
            logicTMO.SettingVisible = czgTMO.SettingVisible;
        }

        /// <summary>
        /// Writes the scheme monostable's setting and name into its configuration element, the
        /// reverse of UpdateLogicTMOFromCZGTMO.
        /// </summary>
        private void UpdateCZGTMOFromLogicTMO(CzgLogicElement2 czgTMO, MonostableConstantBase logicTMO)
        {
            if (logicTMO == null) throw new ArgumentNullException("logicTMO");

            if (czgTMO == null) throw new ArgumentNullException("czgTMO");

            LogicElements.BeginBatchChanging();

            try
            {
                czgTMO.SettingValue = logicTMO.SettingValue;
                czgTMO.Name = logicTMO.Name;
            }
            finally
            {
                LogicElements.EndBatchChanging();
            }
        }

        /// <summary>
        /// Follows the same steps as the monostable syncs, but keeps the scheme elements in an
        /// array and pairs them only by link or position.
        /// </summary>
        protected void SyncPulseGenerators(bool flex = false)
        {
            var logicPulseGenerators = (from elem in this.GetAllElementsOfType<PulseGenerator>()
                                        where flex ? elem.IsFlex : !elem.IsFlex
                                        select elem).ToArray();

            var czgPulseGenerators = flex ? LogicElements.GetFlexPulseGenerators().Where(pg=>pg.IsUseInFlexLogic).ToList()
                : LogicElements.GetPulseGenerators();

            if (logicPulseGenerators.Length < czgPulseGenerators.Count)
            {
                var removed = czgPulseGenerators.Skip(logicPulseGenerators.Length);
                foreach (var czgPulseGenerator in removed)
                {
                    LogError(String.Format(Resources.LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элементов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_, czgPulseGenerator.Name));
                    if (flex)
                        czgPulseGenerator.IsUseInFlexLogic = false;
                    else
                        LogicElements.Remove(czgPulseGenerator);
                }
            }

            if (logicPulseGenerators.Length > czgPulseGenerators.Count)
            {
                IEnumerable<PulseGenerator> addedLogicPulseGenerator;
                if (logicPulseGenerators.Any(el => el.CzgLogicalElement != null))
                {
                    var added =
                        logicPulseGenerators.Where(
                            logicPulseGenerator => !czgPulseGenerators.Contains(logicPulseGenerator.CzgLogicalElement));
                    addedLogicPulseGenerator = added;
                }
                else
                {
                    var added = logicPulseGenerators.Skip(czgPulseGenerators.Count).ToArray();
                    addedLogicPulseGenerator = added;
                }

                logicPulseGenerators = logicPulseGenerators.Except(addedLogicPulseGenerator).ToArray();
                // Here the limit is measured by all flex pulse generators in LogicElements,
                // including those no longer in use, against the GEN limit.
                if (flex && CZGConfig.UseFlexLogic && LogicElements.GetFlexPulseGenerators().Count < CZGConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.GEN])
                {
                    addedLogicPulseGenerator.Each(elem =>
                    {
                        var czgPulseGenerator = new CzgPulseGenerator() { Name = elem.Name, IsFlex = true, IsUseInFlexLogic = true };
                        LogicElements.Add(czgPulseGenerator);
                        elem.CzgLogicalElement = czgPulseGenerator;
                        czgPulseGenerator.SettingVisible = elem.SettingVisible;
                    });
                }
                else
                {
                    DeleteElementsRange(addedLogicPulseGenerator, true);
                }
            }

            // An unlinked pulse generator takes the configuration element at the same position; it
            // has no stored-index lookup.
            foreach (var i in Enumerable.Range(0, logicPulseGenerators.Count()))
            {
                if (logicPulseGenerators[i].CzgLogicalElement == null)
                    logicPulseGenerators[i].CzgLogicalElement = czgPulseGenerators[i];

                // The 'as' cast yields null if the linked element is not a CzgPulseGenerator, and
                // the update then returns without touching the scheme.
                UpdateLogicPulseGeneratorFromCzgOne(logicPulseGenerators[i], logicPulseGenerators[i].CzgLogicalElement as CzgPulseGenerator);
            }
        }

        /// <summary>
        /// Unlike the monostable update, a null configuration element is ignored quietly. The
        /// configuration stores times as seconds in doubles, the scheme as TimeSpans: a
        /// PeriodInSeconds of 1.5 becomes 00:00:01.5 before the comparison.
        /// </summary>
        private void UpdateLogicPulseGeneratorFromCzgOne(PulseGenerator logicPulseGenerator, CzgPulseGenerator czgPulseGenerator)
        {
            if (czgPulseGenerator == null)
                return;

            logicPulseGenerator.CzgLogicalElement = czgPulseGenerator;

            if (logicPulseGenerator.Name != czgPulseGenerator.Name)
            {
                logicPulseGenerator.Name = czgPulseGenerator.Name;
                SchemeChanged = true;
            }

            if (logicPulseGenerator.Period != TimeSpan.FromSeconds(czgPulseGenerator.PeriodInSeconds))
            {
                logicPulseGenerator.Period = TimeSpan.FromSeconds(czgPulseGenerator.PeriodInSeconds);
                SchemeChanged = true;
            }

            if (logicPulseGenerator.PulseWidth != TimeSpan.FromSeconds(czgPulseGenerator.PulseWidthInSeconds))
            {
                logicPulseGenerator.PulseWidth = TimeSpan.FromSeconds(czgPulseGenerator.PulseWidthInSeconds);
                SchemeChanged = true;
            }

            logicPulseGenerator.SettingChangeable = czgPulseGenerator.SettingChangeable;
            logicPulseGenerator.SettingVisible = czgPulseGenerator.SettingVisible;
        }

        /// <summary>
        /// Converts the scheme's TimeSpans back to seconds, so a 2.5 s period is stored as 2.5.
        /// Unlike the monostable version, it has no null checks.
        /// </summary>
        private void UpdateCzgPulseGeneratorFromLogicOne(CzgPulseGenerator czgPulseGenerator, PulseGenerator logicPulseGenerator)
        {
            LogicElements.BeginBatchChanging();
            try
            {
                czgPulseGenerator.Name = logicPulseGenerator.Name;
                czgPulseGenerator.PeriodInSeconds = logicPulseGenerator.Period.TotalSeconds;
                czgPulseGenerator.PulseWidthInSeconds = logicPulseGenerator.PulseWidth.TotalSeconds;
            }
            finally
            {
                LogicElements.EndBatchChanging();
            }
        }
    }
}
