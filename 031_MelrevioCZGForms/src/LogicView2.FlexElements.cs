/*
 * Keeps the logic scheme's elements in step with the configuration model held in `CZGConfig` and
 * `LogicElements`, logging every correction through `LogInfo` or `LogError`. It resolves logic
 * elements that share a configuration index and pairs flex trigger elements with the
 * configuration's in-use flex triggers, creating configuration triggers when needed. It copies
 * addresses and names between matrix inputs and their configuration counterparts, in the direction
 * the calling method chooses. It also blocks links to service-signal matrix inputs and builds or
 * refreshes the reception chains for measuring organ outputs and keyboard events.
 * `SyncFlexLogicElements` runs the per-type syncs first, the trigger sync next and the library
 * form refresh last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using LogicEditor.Graph;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using System.Drawing;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGForms.Properties;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    // ReSharper disable once InconsistentNaming
    public partial class
        LogicView2 : LogicViewForm
    {
        /// <summary>
        /// Проверка наличия логических элементов с одинаковым пинком
        /// </summary>
        protected void ResetLogicDuplicateLinks()
        {
            // Only non-flex logic elements that already point at a configuration element (index
            // above -1) are checked, in the order `GetDynamicElements` returns them; the first
            // element with a given index keeps it.
            var flexLogicElements = GetDynamicElements().Where(elem => elem is LogicalElement).Cast<LogicalElement>().Where(elem1 => elem1.LogicElementIndex > -1 && !elem1.IsFlex).ToList();

            // Holds every index already claimed; replacements are added to it too, so two
            // duplicates never receive the same new index.
            var _existsIndexes = new List<int>();
            var duplicates = new List<LogicalElement>();
            foreach (var logicSchemeElement in flexLogicElements)
            {
                // Example: elements with indexes 3, 3, 5 leave {3, 5} here and put the second
                // element with index 3 into `duplicates`.
                if (_existsIndexes.Contains(logicSchemeElement.LogicElementIndex))
                {
                    duplicates.Add(logicSchemeElement);
                    continue;
                }
                _existsIndexes.Add(logicSchemeElement.LogicElementIndex);
            }

            foreach (var element in duplicates)
            {
                // Each duplicate is offered the first configuration element of its own kind whose
                // index is not yet claimed; element kinds not listed below leave this null.
                CzgLogicElement2 czgLogicElement2 = null;
                if (element is DTElement)
                    czgLogicElement2 = LogicElements.GetDTs().FirstOrDefault(elem => !_existsIndexes.Contains(elem.Index));
                else if (element is LogicEditor.Graph.LogicElements.ChRom)
                    czgLogicElement2 = LogicElements.GetChroms().FirstOrDefault(elem => !_existsIndexes.Contains(elem.Index));
                else if (element is CounterElement)
                    czgLogicElement2 = LogicElements.GetCounters().FirstOrDefault(elem => !_existsIndexes.Contains(elem.Index));
                else if (element is LogicEditor.Graph.LogicElements.ProgramLining)
                    czgLogicElement2 = LogicElements.GetProgramLinings().FirstOrDefault(elem => !_existsIndexes.Contains(elem.Index));
                else if (element is LogicEditor.Graph.LogicElements.MonostableConstant)
                    czgLogicElement2 = LogicElements.GetMonostableConstants().FirstOrDefault(elem => !_existsIndexes.Contains(elem.Index));
                else if (element is MonostableConstantInterrupted)
                    czgLogicElement2 = LogicElements.GetMonostableConstantInterruptedList().FirstOrDefault(elem => !_existsIndexes.Contains(elem.Index));
                else if (element is LogicEditor.Graph.LogicElements.PulseGenerator)
                    czgLogicElement2 = LogicElements.GetPulseGenerators().FirstOrDefault(elem => !_existsIndexes.Contains(elem.Index));

                // When no free element of the same kind exists, the duplicate keeps its shared
                // index and nothing is logged.
                if (czgLogicElement2 != null)
                {
                    // The message gets the element's name, the name of the configuration element
                    // at its current index ("None" if that index is out of range) and the name of
                    // the replacement.
                    LogError(
                        string.Format(Resources.LogicView2_ResetLogicDuplicateLinks_ErrorMsg, element.Name,
                            element.LogicElementIndex >= 0 && element.LogicElementIndex < LogicElements.Count
                                ? LogicElements[element.LogicElementIndex].Name
                                : "None"
                            , czgLogicElement2.Name));
                    element.LogicElementIndex = czgLogicElement2.Index;
                    // Claiming the new index here stops the next duplicate of the same kind from
                    // picking it.
                    _existsIndexes.Add(czgLogicElement2.Index);
                }
            }
        }

        private void SyncFlexFRTrigs()
        {
            if (CZGConfig.CzgVersion < "4.5.0.2")
                return;
            var logicTriggers = GetAllElementsOfType<BaseOutImpulseTrigger>().Where(elem => elem.IsFlex).ToArray();
            // Only configuration flex triggers marked as used in flex logic take part; the scheme
            // side takes every flex `BaseOutImpulseTrigger`.
            var czgTriggers = LogicElements.GetFlexTriggers().Where(trig => trig.IsUseInFlexLogic).ToList();

            // Example: 2 scheme triggers and 4 in-use configuration triggers release the last 2
            // configuration triggers, logging each one.
            if (logicTriggers.Length < czgTriggers.Count)
            {
                foreach (var removeCzgTrigger in czgTriggers.Skip(logicTriggers.Length))
                {
                    LogError(string.Format(Resources.FRTriggerWillBeRemoved, removeCzgTrigger.Name));
                    removeCzgTrigger.IsUseInFlexLogic = false;
                }
            }

            if (logicTriggers.Length > czgTriggers.Count)
            {
                // With more scheme triggers than configuration triggers, a scheme trigger needs a
                // new configuration trigger if it is unlinked or linked to something outside the
                // in-use list.
                var removedLogicTriggers =
                    logicTriggers.Where(
                        logicTrig => logicTrig.CzgLogicalElement == null || !czgTriggers.Contains(logicTrig.CzgLogicalElement)).ToArray();
                // New configuration triggers are created only when flex logic is enabled;
                // otherwise these scheme triggers are left for the positional pass below.
                if (removedLogicTriggers.Any() && CZGConfig.UseFlexLogic)
                {
                    foreach (var removedLogicTrigger in removedLogicTriggers)
                    {
                        // The SR scheme trigger type maps to the SR configuration trigger; every
                        // other type becomes the T type.
                        var czgTrigger = new Trigger(removedLogicTrigger.CommonElementType == CommonElementType.TriggerSR ? Melrevio.CZGLib.CZG2.Logic.TriggerType.FRTriggerSR : Melrevio.CZGLib.CZG2.Logic.TriggerType.FRTriggerT)
                        {
                            Name = removedLogicTrigger.Name,
                            IsFlex = true,
                            IsUseInFlexLogic = true
                        };
                        LogicElements.Add(czgTrigger);
                        // Linking here keeps the positional pass below from reassigning this
                        // trigger; `czgTriggers` is not extended with the new trigger.
                        removedLogicTrigger.CzgLogicalElement = czgTrigger;
                    }
                }
            }

            // Triggers that are still unlinked are paired by position with the in-use
            // configuration triggers. A trigger with no configuration trigger at its position
            // stays unlinked.
            foreach (var index in Enumerable.Range(0, logicTriggers.Count()))
            {
                // An unlinked trigger first takes the configuration element at its own index, but
                // only when that index is in range and holds a `Trigger`.
                if (logicTriggers[index].CzgLogicalElement == null)
                    logicTriggers[index].CzgLogicalElement = (logicTriggers[index].LogicElementIndex != -1 &&
                                                              logicTriggers[index].LogicElementIndex < LogicElements.Count &&
                                                              LogicElements[logicTriggers[index].LogicElementIndex] is Trigger)
                        ? LogicElements[logicTriggers[index].LogicElementIndex]
                        : (index < czgTriggers.Count ? czgTriggers[index] : null);
            }
        }

        /// <summary>
        /// Синхронизация уже имеющихся элементов логики с СЗГ
        /// </summary>
        public void SyncFlexLogicElements()
        {
            // Each per-type sync gets `true`; triggers are synced last, after the other element
            // kinds.
            SyncDTs(true);
            SyncProgramLinings(true);
            SyncCounters(true);
            SyncTMOCs(true);
            SyncTMOIs(true);
            SyncPulseGenerators(true);
            SyncCHroms(true);
            SyncFlexFRTrigs();
            // The library form is refreshed with the current trigger counts only when it exists.
            if (_flexLogicLibraryForm != null)
                _flexLogicLibraryForm.UpdateView(GetFlexRTriggersCount(), GetFlexFTriggersCount());
        }

        /// <summary>
        /// Обновить свойства входа МВС по дискретному сигналу матрицы
        /// </summary>
        /// <param name="logicImos">Логический вход МВС</param>
        /// <param name="czgImos">Вход МВС</param>
        protected override void UpdateLogicImosPropertiesByCzgImos(BlockConnector logicImos, ICzgImos czgImos)
        {
            // The base update runs first; afterwards the configuration address overrides the
            // scheme label when the two differ.
            base.UpdateLogicImosPropertiesByCzgImos(logicImos, czgImos);

            // Ordinal comparison, so a difference in case alone counts as a mismatch.
            if (string.Compare(czgImos.FSAddress, logicImos.Label, StringComparison.Ordinal) != 0)
            {
                LogInfo(string.Format(CultureInfo.CurrentCulture, Resources.LogicView2_UpdateLogicImosPropertiesByCzgImos_Коррекция_метки_входа_матрицы_I,
                    czgImos.Index + 1, logicImos.Label, czgImos.FSAddress));
                // The output wired to this input is updated before the input itself, keeping its
                // own label and passing the configuration input along.
                if (logicImos.ConnectedOutputConnector() is BlockConnector connectedOutput)
                {
                    // A `ReceptionChain` output keeps its own bit and in/out numbers, and block,
                    // user-logic and slow-input outputs keep their own name; in every other case
                    // the values are taken from the matrix input.
                    connectedOutput.UpdateProperties(connectedOutput.Label, connectedOutput.Parent is ReceptionChain ? connectedOutput.BitNumber : logicImos.BitNumber,
                        connectedOutput.Parent is FunctionalBlockElement || connectedOutput.Parent is UserLogicalElement || connectedOutput.Parent is SlowLogicInputsElement
                            ? connectedOutput.InOutName
                            : logicImos.InOutName, connectedOutput.Parent is ReceptionChain ? connectedOutput.InOutNumber : logicImos.InOutNumber,
                        czgImos, true);
                }
                logicImos.UpdateProperties(czgImos.FSAddress, logicImos.BitNumber, logicImos.InOutName, logicImos.InOutNumber, czgImos, true);
                // After relabelling, the input is relinked by its new label and the scheme is
                // flagged as changed.
                LogicScheme.LinkElementConnectorByLabel(logicImos);
                base.SchemeChanged = true;
            }
        }

        /// <summary>
        /// Обновить значения свойств входа матрицы в СЗГ из логического входа
        /// </summary>
        /// <param name="czgImos"></param>
        /// <param name="logicImos"></param>
        protected override void UpdateCzgImosPropertiesByLogicImos(ICzgImos czgImos, BlockConnector logicImos)
        {
            // A missing configuration input is ignored, and the base update is skipped as well.
            if (czgImos == null)
                return;
            base.UpdateCzgImosPropertiesByLogicImos(czgImos, logicImos);

            // Opposite direction to `UpdateLogicImosPropertiesByCzgImos`: here the scheme label
            // overwrites the configuration address, and the log shows the 1-based input number.
            if (string.CompareOrdinal(czgImos.FSAddress, logicImos.Label) != 0)
            {
                czgImos.FSAddress = logicImos.Label;
                LogInfo(string.Format(Resources.LogicView2_UpdateCzgImosPropertiesByLogicImos_Изменен_адрес_входа_матрицы_I_0__в_CZG, czgImos.Index + 1));
            }
            // The name is copied silently, with no log entry.
            if (string.CompareOrdinal(czgImos.Name, logicImos.InOutName) != 0)
            {
                czgImos.Name = logicImos.InOutName;
            }
        }

        /// <summary>
        /// Запрет связывания с дискретными входами для служебных сигналов
        /// </summary>
        protected void DisableConnectionWithServiceSignalMatrixInputs()
        {
            var matrixInputs = GetMatrixInputs();
            // The method cannot run without the matrix inputs element, so a missing one raises an
            // exception instead of being skipped.
            if (matrixInputs == null)
                throw new InvalidOperationException();

            foreach (var czgImos in CZGConfig.Matrix.ImosList)
            {
                // Only configuration inputs whose discrete signal has the service-signal type are
                // handled; all others keep their current connectable state.
                if (czgImos.DiscreteSignal.Maybe(x => x.SignalType == CzgDiscreteSignalType.ServiceSignal))
                {
                    // Scheme inputs are looked up by the configuration input's index, so both
                    // lists are assumed to use the same positions.
                    var logicImos = matrixInputs.Inputs[czgImos.Index];
                    if (CZGConfig.CzgVersion >= "4.1.1.0" && CZGConfig.CzgVersion < "4.5.0.4")
                    {
                        if (czgImos.Index == 15)
                        {
                            logicImos.ConnectionDisabled = false;
                            continue;
                        }
                    }
                    logicImos.ConnectionDisabled = true;
                    // A link that already exists is deleted and logged, so disabling also takes
                    // effect on saved schemes.
                    if (logicImos.Connected)
                    {
                        LogicScheme.DeleteConnection(logicImos.ConnectedLine);
                        LogInfo(string.Format(CultureInfo.CurrentCulture, Resources.LogicView2_DisableConnectionWithServiceSignalMatrixInputs_Удалена_связь_с_входом_матрицы_для_служебного_сигнала__0__, czgImos.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Синхронизация выходов измерительных органов
        /// </summary>
        protected void SyncMeasuringOrgansOutputs()
        {
            // When this flag is set, the measuring-organ-outputs chain is removed; whatever the
            // search found, possibly nothing, is passed to `DeleteElement`.
            var is45or50 = CZGConfig.Is4511Or5003;
            var receptionChainROMGS = LogicScheme.Elements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ROMGS);
            if (is45or50)
            {
                DeleteElement(receptionChainROMGS);
            }
            else
            {
                // The chain is taken from the library only when the scheme lacks one and a library
                // is loaded.
                if (receptionChainROMGS == null && LogicLibrary != null)
                {
                    var src = LogicLibrary.GetMeasuringOrgansOutputsElement();
                    if (src != null)
                    {
                        receptionChainROMGS = src.Copy() as ReceptionChain;
                        if (receptionChainROMGS != null)
                        {
                            // The copy is placed at (50, 50) and then moved down until it no
                            // longer overlaps non-flex elements.
                            receptionChainROMGS.Location = new Point(50, 50);
                            AddElement(receptionChainROMGS);
                            // Перенести элемент в свободную позицию
                            MoveElementDownToFreePosition(receptionChainROMGS, LogicScheme.Elements.Where(element => !element.IsFlex));
                            LogInfo(Resources.LogicView2_SyncMeasuringOrgansOutputs_Элемент_выходов_измерительных_органов_добавлен_из_библиотеки_);
                        }
                    }
                    else
                    {
                        // With no library element the chain stays null, so the info message below
                        // is also logged.
                        LogError(Resources.LogicView2_SyncMeasuringOrgansOutputs_В_библиотеке_не_найден_элемент_выходов_измерительных_органов_);
                    }
                }
                if (receptionChainROMGS != null)
                {
                    for (var index = 0; index < receptionChainROMGS.Outputs.Count; index++)
                    {
                        var outputConnector = receptionChainROMGS.Outputs[index];
                        // Each output keeps its label and name, gets its position as both bit
                        // number and in/out number, and is given no configuration input; the third
                        // output, for example, gets 2 and 2.
                        outputConnector.UpdateProperties(outputConnector.Label, index, outputConnector.Name, index, null, true);
                    }
                    // Connectors are laid out again, linked by label, and the element name is
                    // reset from resources.
                    receptionChainROMGS.RelocateConnectors();
                    LogicScheme.LinkConnectorsOfElementByLabels(receptionChainROMGS);
                    receptionChainROMGS.Name = Resources.ReceptionChainsProperties_Выходы_измерительных_органов;
                }
                else
                {
                    LogInfo(Resources.LogicView2_SyncMeasuringOrgansOutputs_В_логику_не_удалось_добавить_элемент_выходов_измерительных_органов_);
                }
            }
        }

        /// <summary>
        /// Синхронизация
        /// </summary>
        private void SyncKeyboardEvents()
        {
            #region Синхронизация флагов действия элементов

            // Builds or refreshes the keyboard-events reception chain so that its outputs follow
            // the configured keyboard events one-to-one by position.
            var keyboardEvents = CZGConfig.LZGConfig.KeyboardEvents;

            var receptionChainKE = LogicScheme.Elements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.KEV);
            var isNeedToMove = false;
            if (receptionChainKE == null)
            {
                // The new element is 200 wide and one divider height tall per keyboard event.
                var cellSize = new Size(200, Melrevio.CZGLib.Features.ImosDividerHeight * keyboardEvents.Count);

                receptionChainKE = new ReceptionChain(new Point(50, 50), cellSize)
                {
                    ReceptionChainElement = ReceptionChainElementType.KEV,
                    Name = Resources.LogicView2_SyncKeyboardEvents_События_клавиатуры
                };
                AddElement(receptionChainKE);

                // Очищаем nameSource, чтобы установить его потом из ресурсов.
                receptionChainKE.Outputs[0].Label = string.Empty;
                // This flag marks a newly created element; only then are output labels built from
                // the event names below.
                isNeedToMove = true;
                // Перенести элемент в свободную позицию
                MoveElementDownToFreePosition(receptionChainKE, LogicScheme.Elements.Where(element => !element.IsFlex));
            }
            receptionChainKE.Name = Resources.LogicView2_SyncKeyboardEvents_События_клавиатуры;
            receptionChainKE.Word = 0;

            // Удаляем лишние выходы с конца в элементе
            while (receptionChainKE.Outputs.Count > keyboardEvents.Count)
                receptionChainKE.RemoveOutput(receptionChainKE.Outputs[receptionChainKE.Outputs.Count - 1]);

            // Расширяем элемент если нужно
            var maxIndex = keyboardEvents.Count - 1;
            // Trailing events with empty names need no output: with 8 events and names only at
            // positions 0–4, maxIndex ends at 4, so at least 5 outputs are ensured.
            while (maxIndex >= 0 && string.IsNullOrEmpty(keyboardEvents[maxIndex].Name))
            {
                maxIndex--;
            }

            // Together with the trimming above, this leaves the output count between maxIndex + 1
            // and the number of events, so existing outputs for unnamed trailing events are kept.
            while (receptionChainKE.Outputs.Count < maxIndex + 1)
                receptionChainKE.AddOutput(); // Добавляем выход в конец элемента

            // Устанавливаем свойства выходам
            var lastIndex = receptionChainKE.Outputs.Count - 1;
            for (var index = 0; index <= lastIndex; index++)
            {
                var outputConnector = receptionChainKE.Outputs[index];
                // The default label comes from the resource "KeyBoardEvents_" plus the current
                // label, or stays the current label when no such resource exists.
                var newsource = _resources.GetString("KeyBoardEvents_" + outputConnector.Label) ?? outputConnector.Label;
                if (isNeedToMove)
                {
                    if (!string.IsNullOrEmpty(keyboardEvents[index].Name))
                    {
                        // The last run of non-space characters in the event name becomes the key:
                        // for the name Press 'F1' at event index 0, the key 'F1' is trimmed to F1
                        // and formatted with 1 and F1.
                        var match = Regex.Match(keyboardEvents[index].Name, @"(?<key>\S+)$");
                        if (match.Success)
                            newsource = string.Format(Resources.LogicView2_SyncKeyboardEvents_К_0___1_, keyboardEvents[index].Index + 1, match.Groups["key"].Value.Trim('\''));
                    }
                }
                // The event name becomes the connector's name, and its position becomes both the
                // bit number and the in/out number.
                outputConnector.UpdateProperties(newsource, index, keyboardEvents[index].Name, index, null, true);
            }
            // Connectors are laid out again and then linked to other elements by their labels.
            receptionChainKE.RelocateConnectors();
            LogicScheme.LinkConnectorsOfElementByLabels(receptionChainKE);

            #endregion
        }
    }
}
