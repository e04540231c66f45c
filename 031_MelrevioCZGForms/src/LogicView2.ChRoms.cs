/*
 * Keeps the diagram's ChRom elements, functional blocks and FR/R triggers matched with the
 * configuration's collections. Each Sync method compares counts. When the configuration has more
 * items, the surplus is dropped (flex ChRoms are only unmarked). When the diagram has more, the
 * unmatched diagram items are either given new configuration objects or deleted. Finally each
 * remaining diagram element is bound to a configuration object and, for ChRoms and blocks,
 * refreshed from it. The Update…FromCzgOne helpers copy configuration into the diagram and raise
 * SchemeChanged. The Update…FromLogicOne helpers copy the other way inside a batch.
 * SyncLogicElements runs the whole set in a fixed order.
 */
using Crad.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Properties;
using Syrotec.AltFXtension;
using LogicEditor.Graph.LogicElements;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;
using Melrevio.CzgServices;
using System.Xml.Linq;
using CzgChRom = Melrevio.CZGLib.CZG2.Logic.ChRom;
using LogicChRom = LogicEditor.Graph.LogicElements.ChRom;

namespace Melrevio.CZGForms
{
	public partial class LogicView2 : LogicViewForm
	{
        /// <summary>
        /// Handles either the flex or the non-flex set per call, never both, so SyncLogicElements
        /// must call it once per set it needs.
        /// </summary>
        protected void SyncCHroms(bool flex = false)
        {
            var logicChroms = GetAllElementsOfType<LogicChRom>()
                .Where(elem => flex ? elem.IsFlex : !elem.IsFlex).ToArray();

            // Because of how the conditional binds, the IsUseInFlexLogic filter applies only to
            // the flex list, and the non-flex list is taken whole.
            var czgChRoms = !flex ? LogicElements.GetChroms() : LogicElements.GetFlexChroms()
                .Where(chrom => chrom.IsUseInFlexLogic).ToList();

            #region проврка лишних элементов
            if (logicChroms.Length < czgChRoms.Count)
            {
                // Surplus is chosen by position, not identity. With 3 diagram elements and 5
                // configuration ChRoms, the 4th and 5th configuration entries are dropped.
                var removeChroms = czgChRoms.Skip(logicChroms.Length);
                foreach (var chrom in removeChroms)
                {
                    LogError(string.Format(Resources.LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элементов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_, chrom.Name));
                    if (flex)
                        chrom.IsUseInFlexLogic = false;
                    else
                        LogicElements.Remove(chrom);
                }
            }
            #endregion

            #region проверка отсутствующих в конфигурации элементов
            if (logicChroms.Length > czgChRoms.Count)
            {
                // If no diagram element is bound yet, the extras are taken by position past the
                // configuration count; otherwise they are the elements whose bound object is
                // absent from the configuration list.
                var missingChroms =
                    !logicChroms.Any(el => el.CzgLogicalElement != null) ?
                        logicChroms.Skip(czgChRoms.Count).ToArray() :
                        logicChroms.Where(logicChRom => !czgChRoms.Contains(logicChRom.CzgLogicalElement));
                // Dropping them here keeps the update loop below from indexing czgChRoms past its
                // end for these elements.
                logicChroms = logicChroms.Except(missingChroms).ToArray();    // рекурсией не вызываем, так как к missingChroms не добавляются новые

                // Elements are deleted unless this is a flex pass with flex logic enabled and the
                // flex ChRom count is still under the limit from DescriptionUstLE. The limit is
                // checked once, before any element is added.
                if (!flex || !CZGConfig.UseFlexLogic || LogicElements.GetFlexChroms().Count >= CZGConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.CHRom])
                    DeleteElementsRange(missingChroms);
                else
                    missingChroms
                        .Each(elem =>
                        {
                            // Creates a configuration ChRom marked as flex and used in flex logic,
                            // carrying the diagram element's name and visibility.
                            var czgChrom = new CzgChRom()
                            {
                                Name = elem.Name,
                                IsFlex = true,
                                IsUseInFlexLogic = true,
                            };
                            LogicElements.Add(czgChrom);
                            elem.CzgLogicalElement = czgChrom;
                            czgChrom.SettingVisible = elem.SettingVisible;
                        });
            }
            #endregion

            #region обновление существующих
            // An unbound element first tries its stored LogicElementIndex. If that index is not
            // -1, is within LogicElements and points at a ChRom, that element is used. Otherwise
            // the element is bound to czgChRoms at the same position, so index -1 at position 2
            // binds czgChRoms[2].
            foreach (var i in Enumerable.Range(0, logicChroms.Count()))
            {
                var logicLELogicElementIndex = logicChroms[i].LogicElementIndex;
                if (null == logicChroms[i].CzgLogicalElement)
                    logicChroms[i].CzgLogicalElement = !(logicLELogicElementIndex != -1 && logicLELogicElementIndex < LogicElements.Count && (LogicElements[logicLELogicElementIndex] is CzgChRom)) ?
                        czgChRoms[i] :
                        LogicElements[logicLELogicElementIndex];

                UpdateLogicChRomFromCzgOne(logicChroms[i], logicChroms[i].CzgLogicalElement as CzgChRom);
            }
            #endregion
        }

        /// <summary>
        /// A null ChRom, such as a bound element of another type, leaves the diagram element
        /// untouched.
        /// </summary>
        private void UpdateLogicChRomFromCzgOne(LogicChRom logicChRom, CzgChRom czgChRom)
        {
            if (czgChRom == null)
                return;           

            logicChRom.CzgLogicalElement = czgChRom;

            // Each numeric or name field is copied only when it differs, so SchemeChanged is
            // raised only by a real change.
            if (logicChRom.Name != czgChRom.Name)
            {
                logicChRom.Name = czgChRom.Name;
                SchemeChanged = true;
            }

            if (logicChRom.NMax != czgChRom.NMax)
            {
                logicChRom.NMax = czgChRom.NMax;
                SchemeChanged = true;
            }

            if (logicChRom.NMin != czgChRom.NMin)
            {
                logicChRom.NMin = czgChRom.NMin;
                SchemeChanged = true;
            }

            if (logicChRom.NStart != czgChRom.NStart)
            {
                logicChRom.NStart = czgChRom.NStart;
                SchemeChanged = true;
            }

            if (logicChRom.DeadLevels != czgChRom.DeadLevels)
            {
                logicChRom.DeadLevels = czgChRom.DeadLevels;
                SchemeChanged = true;
            }

            // The setting flags are copied every time and never raise SchemeChanged.
            logicChRom.SettingChangeable = czgChRom.SettingChangeable;
            logicChRom.SettingVisible = czgChRom.SettingVisible;
        }

        private void UpdateCzgChRomFromLogicOne(CzgChRom czgChRom, LogicChRom logicChRom)
        {
            // The try/finally guarantees EndBatchChanging runs even if a setter throws, so the
            // batch cannot be left open.
            LogicElements.BeginBatchChanging();
            try
            {
                czgChRom.Name = logicChRom.Name;
                czgChRom.NMax = logicChRom.NMax;
                czgChRom.NMin = logicChRom.NMin;
                czgChRom.NStart = logicChRom.NStart;
                czgChRom.DeadLevels = logicChRom.DeadLevels;
            }
            finally
            {
                LogicElements.EndBatchChanging();
            }
        }

        /// <summary>
        /// Unlike the other Sync methods, surplus blocks here are found by reference, not by
        /// position.
        /// </summary>
        public void SyncFunctionalBlocks()
        {
            var logicFBs = GetAllElementsOfType<FunctionalBlockElement>()
                .Where(elem => !elem.IsFlex).ToArray();
            var czgFBs = FunctionalBlocks;

            #region проврка лишних элементов
            if (logicFBs.Length < czgFBs.Count)
            {
                // The list is materialized before the loop, so removing from FunctionalBlocks does
                // not disturb the enumeration.
                var deletedFBs = czgFBs.Where(czgFuncBlock => !logicFBs.Any(logicFB => logicFB.FunctionalBlock == czgFuncBlock)).ToList();
                foreach (var fb in deletedFBs)
                {
                    LogError(string.Format(Resources.LogicView2_SyncFunctionalBlocks_Количество_ФБ_в_конфигурации_превышает_количество_ФБ_в_логической_схеме__ФБ__0__ббудет_удален_, fb.Name));
                    FunctionalBlocks.Remove(fb);
                }
            }
            #endregion
            #region проверка отсутствующих в конфигурации элементов
            if (logicFBs.Length > czgFBs.Count)
            {
                // A diagram block whose block object is missing from the configuration is added
                // back under the diagram block's name.
                var missingFBs = logicFBs.Where(logicFB => !czgFBs.Contains(logicFB.FunctionalBlock) && logicFB.FunctionalBlock != null);
                foreach (var missingFb in missingFBs)
                {
                    FunctionalBlocks.Add(missingFb.FunctionalBlock);
                    missingFb.FunctionalBlock.Name = missingFb.Name;
                }
                // Diagram blocks with no block object cannot be matched and are removed from the
                // diagram elements.
                var fbWithExtraLEs = logicFBs.Where(logicFB => logicFB.FunctionalBlock == null).ToList();
                foreach (var fb in fbWithExtraLEs)
                {
                    Elements.Remove(fb);
                }
            }
            #endregion
            // Re-queried because Elements may have lost entries above, so the update loop sees
            // only the surviving blocks.
            logicFBs = GetAllElementsOfType<FunctionalBlockElement>()
                .Where(elem => !elem.IsFlex).ToArray();
            #region обновление существующих
            foreach (var i in Enumerable.Range(0, logicFBs.Count()))
            {
                // An unbound block takes the configuration block at the same position.
                if (null == logicFBs[i].FunctionalBlock)
                    logicFBs[i].FunctionalBlock = czgFBs[i];

                UpdateLogicFBFromCzgOne(logicFBs[i], logicFBs[i].FunctionalBlock);
            }
            #endregion
        }

        /// <summary>
        /// The block's visibility is also pushed to every logic element it contains.
        /// </summary>
        private void UpdateLogicFBFromCzgOne(FunctionalBlockElement logicFB, CzgFunctionalBlock czgFB)
        {
            if (logicFB.Name != czgFB.Name)
            {
                logicFB.Name = czgFB.Name;
                SchemeChanged = true;
            }
            logicFB.SettingVisible = czgFB.SettingVisible;
            if (czgFB.LogicElements.Any())
                czgFB.LogicElements.Each(le => le.LogicElement.SettingVisible = czgFB.SettingVisible);
        }

        private void UpdateCzgFunctionalBlockFromLogicOne(CzgFunctionalBlock czgFB, FunctionalBlockElement logicFB)
        {
            LogicElements.BeginBatchChanging();
            try
            {
                czgFB.Name = logicFB.Name;
            }
            finally
            {
                LogicElements.EndBatchChanging();
            }
        }        

        private void SyncFRTrigs()
        {
            // Configurations older than this version have no triggers to sync, so nothing is done.
            if (CZGConfig.CzgVersion < "4.5.0.2")
                return;

            var logicTriggers = GetAllElementsOfType<BaseOutImpulseTrigger>()
                .Where(elem => !elem.IsFlex).ToArray();

            var czgTriggers = LogicElements.GetTriggers();

            #region проврка лишних элементов
            if (logicTriggers.Length < czgTriggers.Count)
            {
                // As with ChRoms, surplus configuration triggers are chosen by position past the
                // diagram count.
                var removeTriggers = czgTriggers.Skip(logicTriggers.Length);
                foreach (var trig in removeTriggers)
                {
                    LogError(string.Format(Resources.FRTriggerWillBeRemoved, trig.Name));
                    LogicElements.Remove(trig);
                }
            }
            #endregion
            #region проверка отсутствующих в конфигурации элементов
            if (logicTriggers.Length > czgTriggers.Count)
            {
                // Missing means unbound or bound to an object not in the configuration trigger
                // list. The query is lazy and is evaluated again by Any below.
                var missingTriggers = logicTriggers.Where(logicTrig => logicTrig.CzgLogicalElement == null || !czgTriggers.Contains(logicTrig.CzgLogicalElement));
                foreach (var logicTrig in missingTriggers)
                {
                    // The trigger type follows the diagram element: FR for an FR element,
                    // otherwise R.
                    var czgTrig = new Trigger(logicTrig.CommonElementType == CommonElementType.FR ? TriggerType.FR : TriggerType.R) { Name = logicTrig.Name };
                    LogicElements.Add(czgTrig);
                    logicTrig.CzgLogicalElement = czgTrig;
                }
                // After adding triggers the method starts over, so counts are compared and binding
                // is done against a freshly read trigger list.
                if (missingTriggers.Any())
                {
                    SyncFRTrigs();
                    return;
                }
            }
            #endregion
            #region обновление существующих
            foreach (var i in Enumerable.Range(0, logicTriggers.Count()))
            {
                // This uses the same binding rule as ChRoms: a valid stored index pointing at a
                // Trigger wins, otherwise the configuration trigger at the same position. No
                // fields are refreshed here.
                if (null == logicTriggers[i].CzgLogicalElement)
                    logicTriggers[i].CzgLogicalElement = !(logicTriggers[i].LogicElementIndex != -1 && logicTriggers[i].LogicElementIndex < LogicElements.Count && (LogicElements[logicTriggers[i].LogicElementIndex] is Trigger)) ?
                        czgTriggers[i] :
                        LogicElements[logicTriggers[i].LogicElementIndex];                
            }
            #endregion
        }

        /// <summary>
        /// Only the name flows back to the configuration trigger, inside a batch closed by finally.
        /// </summary>
        private void UpdateCzgTriggerFromLogicOne(Trigger czgTrig, BaseOutImpulseTrigger logicTrig)
        {
            LogicElements.BeginBatchChanging();
            try
            {
                czgTrig.Name = logicTrig.Name;
            }
            finally
            {
                LogicElements.EndBatchChanging();
            }
        }

        /// <summary>
        /// Duplicate links are reset before any element type is synced. Only non-flex ChRoms are
        /// synced here, and triggers are synced last.
        /// </summary>
        public virtual void SyncLogicElements()
		{
            ResetLogicDuplicateLinks();

			SyncDTs(false);

			SyncProgramLinings(false);
			SyncCounters(false);
            SyncTMOCs(false);
            SyncTMOIs(false);
            SyncPulseGenerators(false);
            SyncCHroms(false);
            SyncFunctionalBlocks();
            SyncFRTrigs();
		}   
    }
}
