/*
 * Keeps the logic scheme's time delays, program linings and counters in step with the matching
 * elements of the configuration, with regular and flex elements handled by separate calls. Each
 * Sync method collects both lists and trims whichever side has surplus entries: surplus config
 * entries are removed, or only unflagged in flex mode, while surplus scheme elements are deleted
 * or given new flex config entries while the flex limit allows. It then links every remaining
 * scheme element to a config element and copies name, setting and visibility into the scheme. A
 * link goes by the element's stored LogicElementIndex when that points at an element of the right
 * type, otherwise by position in the filtered config list. SchemeChanged is raised only when a
 * name, setting, type or state really changes, and the reverse Update methods write scheme values
 * back inside a batch-change bracket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Logic;
using LogicEditor.Graph.LogicElements;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;
using LogicEditor.Graph;
using ProgramLining = LogicEditor.Graph.LogicElements.ProgramLining;
using CzgProgramLining = Melrevio.CZGLib.CZG2.Logic.ProgramLining;

namespace Melrevio.CZGForms
{
    /// <summary>
    ///   Представляет базовую форму отображения логической схемы, обеспечивает связь между графическим
    ///   и логическим представлением логической схемы
    /// </summary>
    public partial class LogicView2 : LogicViewForm
    {
        #region Синхронизация выдержек времени

        /// <summary>
        /// Reconciles delays in three steps: trim the surplus side, exclude scheme delays left
        /// without a counterpart, then link the rest and pull their values from the configuration.
        /// </summary>
        public override void SyncDTs(bool flex = false)
        {
            #region Согласованности выдержек времени в конфигурации и выдержек времени в логической схеме

            // In flex mode only flex delays still marked as used in flex logic take part, so a
            // flex delay unflagged below drops out of every later flex sync.
            var czgDTList = flex ? LogicElements.GetFlexDTs()
                .Where(dt => dt.IsUseInFlexLogic).ToList() : LogicElements.GetDTs();
            int czgDTCount = czgDTList.Count;
            // The scheme side is filtered on IsFlex to match, so regular and flex delays never mix
            // in one pass.
            var logicDTList = GetAllElementsOfType<DTElement>()
                .Where(elem => flex ? elem.IsFlex : !elem.IsFlex)
                .ToList();
            int logicDTCount = logicDTList.Count;

            if (logicDTCount < czgDTCount)
            {
                // Не хватает элементов в логике, удаляем лишние выдержки времени из конфигурации
                var list = czgDTList.Skip(logicDTList.Count);
                // Surplus is taken from the tail: with 2 scheme delays and 5 config delays, config
                // entries at positions 2, 3 and 4 are logged and dropped.
                foreach (var elem in list)
                {
                    LogError(string.Format(
                        Resources.LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элементов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_,
                        elem.Name));
                    // Flex entries stay in the configuration and are only unflagged, whereas
                    // regular entries are removed from LogicElements outright.
                    if (flex)
                        elem.IsUseInFlexLogic = false;
                    else
                        LogicElements.Remove(elem);
                }
            }

            // If any scheme delay is already linked, the extras are those whose linked element is
            // not in czgDTList, which also catches unlinked delays; if none is linked, the extras
            // are the tail beyond the config count. Either way they are excluded from the linking
            // loop below.
            if (logicDTCount > czgDTCount)
            {
                // Получаем список излишних субэлементов в логической схеме
                var extraLogicDTList = logicDTList.Any(el => el.CzgLogicalElement != null)
                    ? logicDTList.Where(logicDT => !czgDTList.Contains(logicDT.CzgLogicalElement))
                    : logicDTList.Skip(czgDTCount).ToArray();
                // Исключаем их из согласованности, так как они не имеют соответствий в конфигурции
                // (зачастую они удалены из конфигурации)
                logicDTList = logicDTList.Except(extraLogicDTList).ToList();

                // Если флэшконфигурация не определена, удаляем их
                if (!flex || !CZGConfig.UseFlexLogic ||
                    LogicElements.GetFlexDTs().Count >= CZGConfig.LZGConfig.DescriptionUstLE[
                        LogicElementTypes.FlexDT])
                {
                    // Extras are deleted when syncing regular delays, when flex logic is off, or
                    // when the flex delay count has reached the limit in DescriptionUstLE. With a
                    // limit of 8, for example, 8 existing flex delays means deletion, while 7
                    // means new config entries are created instead.
                    DeleteElementsRange(extraLogicDTList, true);
                    foreach (var logicElement in extraLogicDTList)
                    {
                        // Logged after deletion, using the names the removed element objects still
                        // hold.
                        LogError(string.Format(
                            Resources.LogicView2_SyncDTs_Количество_выдержек_времени_в_логичесакой_схеме_превышает_количество_выдержек_времени_в_конфигурации__Выдержка_времени__0__удалена_из_логической_схемы_,
                            logicElement.Name));
                    }
                }
                // Если флэшконфигурация определена, добавляем их туда
                else
                {
                    // Each extra gets a new flex Delay with its name and visibility, added to
                    // LogicElements and linked, so the next sync finds it through
                    // CzgLogicalElement. These delays were already taken out of logicDTList, so
                    // their setting and type are not refreshed in this call.
                    extraLogicDTList.Each(elem =>
                    {
                        // Both flags are set so that the new delay passes the flex filter applied
                        // at the start of a flex sync.
                        var cdt = new Delay
                        {
                            Name = elem.Name,
                            IsFlex = true,
                            IsUseInFlexLogic = true
                        };
                        LogicElements.Add(cdt);
                        elem.CzgLogicalElement = cdt;
                        cdt.SettingVisible = elem.SettingVisible;
                    });
                }
            }

            #endregion

            #region Проход по согласованности и обновление данных в элементах логической схемы согласно конфигурации

            // An existing link is kept, and only unlinked delays are linked here before every
            // delay is refreshed from its config element.
            for (var index = 0; index < logicDTList.Count; ++index)
            {
                var logicDT = logicDTList[index];
                // The stored LogicElementIndex wins when it is in range and points at a Delay;
                // otherwise the delay at the same position in czgDTList is used. An index pointing
                // at a Counter, for instance, falls back to czgDTList[index].
                if (logicDT.CzgLogicalElement == null)
                    logicDT.CzgLogicalElement =
                        logicDT.LogicElementIndex != -1 &&
                        logicDT.LogicElementIndex < LogicElements.Count &&
                        LogicElements[logicDT.LogicElementIndex] is Delay ?
                            LogicElements[logicDT.LogicElementIndex] : czgDTList[index];
                // Throws ArgumentNullException if no link could be made.
                UpdateLogicDtFromCzgDt(logicDT, logicDT.CzgLogicalElement);
            }

            #endregion
        }

        /// <summary>
        ///   Обновление данных в элементе логической схемы согласно соответствующему элементу конфигурации
        /// </summary>
        /// <param name="logicDT"> Элемент логической схемы </param>
        /// <param name="czgDT"> Соответствующий элемент конфигурации </param>
        private void UpdateLogicDtFromCzgDt(DTElement logicDT, CzgLogicElement2 czgDT)
        {
            if (logicDT == null)
                throw new ArgumentNullException("logicDT");
            if (czgDT == null)
                throw new ArgumentNullException("czgDT");
            // Double.Epsilon is the smallest positive double, so any difference at all counts as a
            // change and is copied.
            if (Math.Abs(logicDT.Ustavka - czgDT.SettingValue) > Double.Epsilon)
            {
                logicDT.Ustavka = czgDT.SettingValue;
                SchemeChanged = true;
            }

            // The config element must be a Delay, otherwise the cast throws InvalidCastException;
            // its DelayType is translated to the scheme type through the CZGDTTypeToLogicDTType
            // lookup.
            LogicEditor.Graph.LogicElements.DTType currdtType = CZGDTTypeToLogicDTType[((Delay)czgDT).DelayType];
            if (logicDT.DTType != currdtType)
            {
                logicDT.DTType = currdtType;
                SchemeChanged = true;
            }
            // The comparison is ordinal, so a name differing only in letter case is still copied
            // and marks the scheme changed.
            if (String.CompareOrdinal(logicDT.Name, czgDT.Name) != 0)
            {
                logicDT.Name = czgDT.Name;
                SchemeChanged = true;
            }

            // These flags are copied on every call without raising SchemeChanged, so a change in
            // them alone does not mark the scheme modified.
            logicDT.SettingChangeable = czgDT.SettingChangeable;
            logicDT.SettingVisible = czgDT.SettingVisible;
        }

        /// <summary>
        ///   Обновление данных в элементе конфигурации согласно соответствующему элементу логической схемы
        /// </summary>
        /// <param name="czgDT"> Элемент конфигурации </param>
        /// <param name="logicDT"> Соответствующий элемент логической схемы </param>
        private void UpdateCzgDTFromLogicDT(CzgLogicElement2 czgDT, DTElement logicDT)
        {
            if (czgDT == null)
                throw new ArgumentNullException("czgDT");
            if (logicDT == null)
                throw new ArgumentNullException("logicDT");
            // EndBatchChanging sits in finally, so the batch is closed even if the cast or the
            // type lookup throws; values written before the failure remain set.
            LogicElements.BeginBatchChanging();
            try
            {
                czgDT.SettingValue = logicDT.Ustavka;
                ((Delay)czgDT).DelayType = LogicDTTypeToCZGDTType[logicDT.DTType];
                czgDT.Name = logicDT.Name;
            }
            finally
            {
                LogicElements.EndBatchChanging();
            }
        }

        #endregion Синхронизация выдержек времени

        #region Синхронизация программных накладок

        /// <summary>
        /// Applies the same trim, link and refresh steps as SyncDTs to program linings. Surplus
        /// scheme linings removed in the regular branch are not logged here, unlike delays.
        /// </summary>
        public override void SyncProgramLinings(bool flex = false)
        {
            var logicProgramLinings = GetAllElementsOfType<ProgramLining>().
                Where(elem => flex ? elem.IsFlex : !elem.IsFlex).ToList();

            // Flex mode keeps only flex linings still used in flex logic, matching the IsFlex
            // filter on the scheme side.
            var czgProgramLinings = flex ? LogicElements.GetFlexProgramLinings()
                .Where(pl => pl.IsUseInFlexLogic).ToList() : LogicElements.GetProgramLinings();

            if (logicProgramLinings.Count < czgProgramLinings.Count)
            {
                IEnumerable<CzgLogicElement2> list = czgProgramLinings.Skip(logicProgramLinings.Count);
                foreach (CzgLogicElement2 elem in list)
                {
                    LogError(string.Format(
                        Resources.LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элементов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_,
                        elem.Name));
                    if (flex)
                        elem.IsUseInFlexLogic = false;
                    else
                        LogicElements.Remove(elem);
                }
            }

            // Extras are chosen the same way as for delays: by missing link when any lining is
            // linked, otherwise by the tail past the config count.
            if (logicProgramLinings.Count > czgProgramLinings.Count)
            {
                // Получаем список излишних субэлементов в логической схеме
                IEnumerable<ProgramLining> extraLogicElements = logicProgramLinings.Any(el => el.CzgLogicalElement != null)
                    ? logicProgramLinings.Where(logicProgramLining => !czgProgramLinings.Contains(logicProgramLining.CzgLogicalElement))
                    : logicProgramLinings.Skip(czgProgramLinings.Count).ToArray();
                // Исключаем их из согласованности, так как они не имеют соответствий в конфигурции
                // (зачастую они удалены из конфигурации)
                logicProgramLinings = logicProgramLinings.Except(extraLogicElements).ToList();

                // Если флэшконфигурация не определена, удаляем их
                if (!flex || !CZGConfig.UseFlexLogic ||
                    LogicElements.GetFlexProgramLinings().Count >=
                    CZGConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.FlexProgramLining])
                    DeleteElementsRange(extraLogicElements, true);
                // Если флэшконфигурация определена, добавляем их туда
                else
                {
                    // New flex config linings are created only while the flex lining count is
                    // below the FlexProgramLining limit in DescriptionUstLE.
                    extraLogicElements.Each(elem =>
                    {
                        var cpl = new CzgProgramLining
                        {
                            Name = elem.Name,
                            IsFlex = true,
                            IsUseInFlexLogic = true
                        };
                        LogicElements.Add(cpl);
                        elem.CzgLogicalElement = cpl;
                        cpl.SettingVisible = elem.SettingVisible;
                    });
                }
            }

            // Обновляем данные логического элемента на основе данных CZG-элемента
            for (var index = 0; index < logicProgramLinings.Count; ++index)
            {
                var logicProgramLining = logicProgramLinings[index];
                // An in-range stored index that points at a configuration program lining wins;
                // otherwise the lining is linked by position.
                if (logicProgramLining.CzgLogicalElement == null)
                    logicProgramLining.CzgLogicalElement =
                        logicProgramLining.LogicElementIndex != -1 &&
                        logicProgramLining.LogicElementIndex < LogicElements.Count &&
                        LogicElements[logicProgramLining.LogicElementIndex] is CzgProgramLining ?
                            LogicElements[logicProgramLining.LogicElementIndex] :
                        czgProgramLinings[index];
                // Copies name, state and visibility flags from the linked config lining.
                UpdateLogicProgramLiningFromCZGProgramLining(logicProgramLining, logicProgramLining.CzgLogicalElement);
            }
        }

        /// <summary>
        /// Relinks and refreshes regular linings only. With value true every lining state is forced
        /// to 0 whatever its setting, while value false restores states from the configuration. It
        /// does no count trimming, so it expects SyncProgramLinings to have run first; otherwise an
        /// unlinked lining past the end of czgProgramLinings throws ArgumentOutOfRangeException.
        /// </summary>
        public void ResetColorsProgramLining(bool value)
        {
            var logicProgramLinings = GetAllElementsOfType<ProgramLining>().
                Where(elem => !elem.IsFlex).ToList();

            var czgProgramLinings = LogicElements.GetProgramLinings();

            // Обновляем данные логического элемента на основе данных CZG-элемента
            for (var index = 0; index < logicProgramLinings.Count; ++index)
            {
                var logicProgramLining = logicProgramLinings[index];
                if (logicProgramLining.CzgLogicalElement == null)
                    logicProgramLining.CzgLogicalElement =
                        logicProgramLining.LogicElementIndex != -1 &&
                        logicProgramLining.LogicElementIndex < LogicElements.Count &&
                        LogicElements[logicProgramLining.LogicElementIndex] is CzgProgramLining ?
                            LogicElements[logicProgramLining.LogicElementIndex] :
                        czgProgramLinings[index];
                UpdateLogicProgramLiningFromCZGProgramLining(logicProgramLining, logicProgramLining.CzgLogicalElement, value);
            }
        }

        private void UpdateLogicProgramLiningFromCZGProgramLining(ProgramLining logicProgramLining,
            CzgLogicElement2 czgProgramLining, bool value = false)
        {
            if (logicProgramLining == null)
                throw new ArgumentNullException("logicProgramLining");
            if (czgProgramLining == null)
                throw new ArgumentNullException("czgProgramLining");

            // The ordinal comparison means any difference, including letter case, replaces the
            // scheme name.
            if (String.CompareOrdinal(logicProgramLining.Name, czgProgramLining.Name) != 0)
            {
                logicProgramLining.Name = czgProgramLining.Name;
                SchemeChanged = true;
            }
            // The state is 0 when the setting is exactly 0.0 or value forces it, and 1 otherwise:
            // a setting of 0.5 gives 1, and the same setting with value true gives 0.
            int lpstate = (czgProgramLining.SettingValue == 0.0 || value) ? 0 : 1;
            if (lpstate != logicProgramLining.LiningState)
            {
                logicProgramLining.LiningState = lpstate;
                SchemeChanged = true;
            }
            // Copied without raising SchemeChanged.
            logicProgramLining.SettingChangeable = czgProgramLining.SettingChangeable;
            logicProgramLining.SettingVisible = czgProgramLining.SettingVisible;
        }

        private void UpdateCZGProgramLiningFromLogicProgramLining(CzgLogicElement2 czgProgramLining,
            ProgramLining logicProgramLining)
        {
            if (logicProgramLining == null)
                throw new ArgumentNullException("logicProgramLining");
            if (czgProgramLining == null)
                throw new ArgumentNullException("czgProgramLining");
            // All three checks run before the batch starts, so a missing argument or configuration
            // leaves the element untouched.
            if (CZGConfig == null)
                throw new ArgumentNullException("cZGConfig");
            LogicElements.BeginBatchChanging();
            try
            {
                czgProgramLining.Name = logicProgramLining.Name;
                // Any non-zero state is written as 1.0 and zero as 0, so settings of 0 and 1
                // survive a round trip with the scheme, while 0.5 comes back as 1.0.
                czgProgramLining.SettingValue = logicProgramLining.LiningState != 0 ? 1.0 : 0;
            }
            finally
            {
                LogicElements.EndBatchChanging();
            }
        }

        #endregion Синхронизация программных накладок

        #region Синхронизация счетчиков

        /// <summary>
        ///   Синхронизация количесвта счетчиков между конфигурацией и логикой
        /// </summary>
        public void SyncCounters(bool flex = false)
        {
            // The counter list is filtered on IsFlex, so regular and flex counters are synced by
            // separate calls.
            var logicCounters = GetAllElementsOfType<CounterElement>().
                Where(elem => flex ? elem.IsFlex : !elem.IsFlex).ToList();

            var czgCounters = flex ? LogicElements.GetFlexCounters()
                .Where(counter => counter.IsUseInFlexLogic).ToList() : LogicElements.GetCounters();

            // The positional fallback below indexes czgCounters by the scheme position. In flex
            // mode, surplus configuration counters are only switched off for flex logic, while
            // regular ones are removed from the configuration.
            if (logicCounters.Count < czgCounters.Count)
            {
                // Tail surplus: with 1 scheme counter and 3 config counters, the config counters
                // at positions 1 and 2 are logged and removed, or only unflagged in flex mode.
                IEnumerable<CzgLogicElement2> list = czgCounters.Skip(logicCounters.Count);
                foreach (CzgLogicElement2 elem in list)
                {
                    LogError(string.Format(
                        Resources.LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элементов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_,
                        elem.Name));
                    if (flex)
                        elem.IsUseInFlexLogic = false;
                    else
                        LogicElements.Remove(elem);
                }
            }

            // Extras are picked by missing link when any counter is linked, otherwise as the tail
            // past the config count. They are deleted unless this is a flex sync with flex logic
            // on and fewer flex counters than the FlexCnt limit.
            if (logicCounters.Count > czgCounters.Count)
            {
                // Получаем список излишних субэлементов в логической схеме
                IEnumerable<CounterElement> extraLogicElements = logicCounters.Any(el => el.CzgLogicalElement != null)
                    ? logicCounters.Where(logicCounter => !czgCounters.Contains(logicCounter.CzgLogicalElement))
                    : logicCounters.Skip(czgCounters.Count).ToArray();
                // Исключаем их из согласованности, так как они не имеют соответствий в конфигурции
                // (зачастую они удалены из конфигурации)
                logicCounters = logicCounters.Except(extraLogicElements).ToList();

                // Если флэшконфигурация не определена, удаляем их
                if (!flex || !CZGConfig.UseFlexLogic ||
                    LogicElements.GetFlexCounters().Count >= CZGConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.FlexCnt])
                    DeleteElementsRange(extraLogicElements, true);
                // Если флэшконфигурация определена, добавляем их туда
                else
                {
                    // Each extra gets a new flex Counter linked to it. It is not refreshed in this
                    // pass because it was already excluded from logicCounters.
                    extraLogicElements.Each(elem =>
                    {
                        var ctn = new Counter
                        {
                            Name = elem.Name,
                            IsFlex = true,
                            IsUseInFlexLogic = true
                        };
                        LogicElements.Add(ctn);
                        elem.CzgLogicalElement = ctn;
                        ctn.SettingVisible = elem.SettingVisible;
                    });
                }
            }

            // Обновляем данные логического элемента на основе данных CZG-элемента
            for (var index = 0; index < logicCounters.Count; ++index)
            {
                var logicCounter = logicCounters[index];
                // Links by a valid stored index pointing at a Counter, else by position in
                // czgCounters.
                if (logicCounter.CzgLogicalElement == null)
                    logicCounter.CzgLogicalElement =
                        logicCounter.LogicElementIndex != -1 &&
                        logicCounter.LogicElementIndex < LogicElements.Count &&
                        LogicElements[logicCounter.LogicElementIndex] is Counter ?
                            LogicElements[logicCounter.LogicElementIndex] :
                        czgCounters[index];
                UpdateLogicCounterFromCZGCounter(logicCounter, logicCounter.CzgLogicalElement);
            }
        }

        /// <summary>
        ///   Обновление данных о счетчике в логике согласно данным в конфигурции
        /// </summary>
        /// <param name="logicCounter"> Информация о счетчике в логической схеме </param>
        /// <param name="czgCounter"> Информация о счетчике в конфигурции </param>
        private void UpdateLogicCounterFromCZGCounter(CounterElement logicCounter, CzgLogicElement2 czgCounter)
        {
            if (logicCounter == null)
                throw new ArgumentNullException("logicCounter");
            if (czgCounter == null)
                throw new ArgumentNullException("czgCounter");
            // Ordinal comparison, so letter-case differences count as a rename.
            if (String.CompareOrdinal(czgCounter.Name, logicCounter.Name) != 0)
            {
                logicCounter.Name = czgCounter.Name;
                SchemeChanged = true;
            }

            // The comparison uses the full double setting, but the cast below truncates toward
            // zero. A setting of 3.7 against a count of 3 is seen as a difference, and CountValue
            // is set to 3 again.
            if (Math.Abs(czgCounter.SettingValue - logicCounter.CountValue) > Double.Epsilon)
            {
                logicCounter.CountValue = (int)czgCounter.SettingValue;
                SchemeChanged = true;
            }

            // Visibility and changeability follow the configuration on every call without marking
            // the scheme changed.
            logicCounter.SettingChangeable = czgCounter.SettingChangeable;
            logicCounter.SettingVisible = czgCounter.SettingVisible;
        }

        #endregion Синхронизация счетчиков
    }
}
