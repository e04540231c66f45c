using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib.StatusFormManager;
using Melrevio.ARMLib.Terminals;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2.Protects;
using LogicEditor.Graph;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Главная формка МУЗ для доступа к элементам Frame-Protects
    /// </summary>
    public partial class ProtectsView2 : CzgDocumentView2
    {
        #region Меняем уставки

        /// <summary>
        /// Меняем минимальное значение настроечного параметра
        /// </summary>
        /// <param name="protectSetting"></param>
        /// <param name="newValue"></param>
        private void ChangeProtectSettingMinimum(CzgProtectSetting2 protectSetting, double newValue)
        {
            // The values count as equal only when they differ by less than Double.Epsilon, so any
            // visible change, such as 10 to 10.001, still records a command.
            if (Math.Abs(protectSetting.Minimum - newValue) < Double.Epsilon)
                return;
            // The setting and value go in through WithArguments, so the lambda assigns to the
            // objects passed in rather than to captured locals.
            ExecuteCommand(Properties.Resources.ProtectsView2_ChangeProtectSettingMinimum_Изменение_минимума_уставки_защиты,
                           protectSetting,
                           protectSetting.Protect).WithArguments(protectSetting, newValue).Action(
                               (argProtectSetting, argSettingMin) => { argProtectSetting.Minimum = argSettingMin; });
            // Only the protect now on screen is redrawn. Other protects are redrawn when they are
            // next selected, because the selection handler calls UpdateCurrentProtectView.
            if (protectSetting.Protect == CurrentProtect)
                UpdateCurrentProtectView();
        }

        /// <summary>
        /// Меняем максимальное значение настроечного параметра
        /// </summary>
        /// <param name="protectSetting"></param>
        /// <param name="newValue"></param>
        private void ChangeProtectSettingMaximum(CzgProtectSetting2 protectSetting, double newValue)
        {
            // Same tolerance rule as the minimum: a difference below Double.Epsilon skips the
            // command.
            if (Math.Abs(protectSetting.Maximum - newValue) < Double.Epsilon)
                return;
            // Mirrors the minimum change but assigns Maximum.
            ExecuteCommand(Properties.Resources.ProtectsView2_ChangeProtectSettingMaximum_Изменение_максимума_уставки_защиты,
                           protectSetting,
                           protectSetting.Protect).WithArguments(protectSetting, newValue).Action(
                               (argProtectSetting, argSettingMax) => { argProtectSetting.Maximum = argSettingMax; });
            // Redraws only when the setting belongs to the displayed protect.
            if (protectSetting.Protect == CurrentProtect)
                UpdateCurrentProtectView();
        }

        /// <summary>
        /// Меняем описание настроечного параметра
        /// </summary>
        /// <param name="protectSetting"></param>
        /// <param name="newValue"></param>
        private void ChangeProtectSettingDescription(CzgProtectSetting2 protectSetting, string newValue)
        {
            // Plain string equality, so two null descriptions count as equal and a change of
            // letter case is still a change.
            if (protectSetting.Description == newValue)
                return;
            ExecuteCommand(Properties.Resources.ProtectsView2_ChangeProtectSettingDescription_Изменение_описания_уставки_защиты,
                           protectSetting,
                           protectSetting.Protect).WithArguments(protectSetting, newValue).Action(
                               (argProtectSetting, argSettingDescr) => { argProtectSetting.Description = argSettingDescr; });
            // Redraws the displayed protect after its setting description changes.
            if (protectSetting.Protect == CurrentProtect)
                UpdateCurrentProtectView();
        }

        /// <summary>
        /// Меняем использование выхода защиты
        /// </summary>
        /// <param name="protectOutput"></param>
        /// <param name="newValue"></param>
        private void ChangeProtectOutputUsing(CzgProtectOutput2 protectOutput, bool newValue)
        {
            // Unlike the setting changes, no view refresh follows this command.
            if (protectOutput.Used == newValue)
                return;
            ExecuteCommand(
                Properties.Resources.ProtectsView2_ChangeProtectOutputUsing_Изменение_использования_выхода)
                .Action(() => { protectOutput.Used = newValue; });
        }

        /// <summary>
        /// Меняем логический буфер состояния
        /// </summary>
        /// <param name="protect"></param>
        /// <param name="newValue"></param>
        private void ChangeProtectWorkStateChangeLogicBufferIndex(CzgProtect2 protect, CzgImos2 newValue)
        {
            // Compares the current logical signal with the new one using ==. A matching value
            // creates no command.
            if (protect.ProtectEnableLogicalSignal == newValue)
                return;

            // The lambda captures protect and newValue directly instead of receiving them through
            // WithArguments.
            ExecuteCommand(
                Properties.Resources.ProtectsView2_ChangeProtectWorkStateChangeLogicBufferIndex_Изменение_логического_буфера_состояния_защиты_)
                .Action(() => protect.ProtectEnableLogicalSignal = newValue);
        }

        /// <summary>
        /// Меняем состояние защиты
        /// </summary>
        /// <param name="protect"></param>
        /// <param name="newValue"></param>
        private void ChangeProtectWorkState(CzgProtect2 protect, bool newValue, int valueIndex = -1)
        {
            // With no index (-1), the call checks the single ProtectEnabled value and returns if
            // it already matches.
            if ((protect.ProtectEnabled == newValue) && (valueIndex == -1))
                return;
            // With an index, only that slot of ProtectEnabled_Param is compared, so other slots
            // may differ and the call still returns.
            if ((valueIndex != -1) && (protect.ProtectEnabled_Param.GetValue(valueIndex) == newValue))
                return;
            // The protect, state and index are passed as arguments so the lambda works on them
            // rather than on captured variables.
            ExecuteCommand(
                Properties.Resources.ProtectsView2_ChangeProtectWorkState_Изменение_состояния_защиты___0___,
                protect).WithArguments(protect, newValue, valueIndex).Action(
                    (argProtect, argProtectWorkState, argValueIndex) =>
                        {
                            // With no index, or with a parameter that holds only one value, the
                            // scalar state is set and the parameter is cut back to one value. For
                            // example, index -1 on a parameter with 3 values leaves ValuesCount at
                            // 1.
                            if ((argValueIndex < 0) || (argProtect.ProtectEnabled_Param.ValuesCount == 1))
                            {
                                argProtect.ProtectEnabled = argProtectWorkState;
                                argProtect.ProtectEnabled_Param.ValuesCount = 1;
                            }
                            else
                                argProtect.ProtectEnabled_Param.SetValue(argValueIndex, argProtectWorkState, true);
                        });
        }

        /// <summary>
        /// Меняем возможность изменения состояния защиты
        /// </summary>
        /// <param name="protect"></param>
        /// <param name="newValue"></param>
        private void ChangeProtectWorkStateChangeEnable(CzgProtect2 protect, bool newValue)
        {
            // A matching permission value skips the command.
            if (protect.ProtectEnableChangeAllowed == newValue)
                return;
            ExecuteCommand(
                Properties.Resources.ProtectsView2_ChangeProtectWorkStateChangeEnable_Изменение_возможности_изменения_состояния_защиты_)
                .Action(() => { protect.ProtectEnableChangeAllowed = newValue; });
        }

        /// <summary>
        /// Меняем светодиод индикации ввода вывода защиты
        /// </summary>
        /// <param name="protect"></param>
        /// <param name="newValue"></param>
        private void ChangeProtectWorkStateIndicationLed(CzgProtect2 protect, CzgIndicationBlockCircuit newValue)
        {
            // Returns when the same indication circuit is already assigned.
            if (protect.WorkStateIndicationLED == newValue)
                return;
            // An anonymous object carries both the protect and the circuit as one argument, and
            // the lambda reads them by name.
            ExecuteCommand(
                Properties.Resources.ProtectsView2_ChangeProtectWorkStateIndicationLed_Изменение_светодиода_индикации_ввода_вывода_защиты)
                .WithArguments(new { protect, circuit = newValue }).Action(
                    (args) => args.protect.WorkStateIndicationLED = args.circuit);
            // Only the work-state parameter area is redrawn, not the whole protect view.
            if (protect == CurrentProtect)
                UpdateCurrentProtectWorkStateParametersView(CurrentProtect);
        }

        #endregion

        /// <summary>
        /// Добавление защиты
        /// </summary>
        /// <param name="lzgProtect"></param>
        private void AddProtect(LzgProtect2 lzgProtect)
        {
            if (lzgProtect == null)
                throw new ArgumentNullException("lzgProtect");
            // With a nonstandard working frequency, a library protect that does not allow it is
            // rejected with an error message and nothing is added.
            if (CZGConfig.Soft.WorkingFrequency.IsNonstandartFrequecy && !lzgProtect.EnabledWithNonstandartFrequency)
                Common.Common.ShowError(Properties.Resources.ProtectsView2_AddProtect_IncorrectProtectForFrequency);
            else
            {
                // Builds a unique name by appending a counter. For example, with "Prot" and
                // "Prot1" already present, the loop tries "Prot1" and then settles on "Prot2". The
                // comparison is case-sensitive.
                string protectName = lzgProtect.ClientName;
                int i = 0;
                while (CZGConfig.ProtectList.Any(x => x.Name.Equals(protectName)))
                {
                    i++;
                    protectName = lzgProtect.ClientName + i;
                }
                // Exceptions that reach this block are logged through LogError, not rethrown, and
                // the list is then neither reloaded nor reselected.
                try
                {
                    // The instance is built before the command, so every run of the action adds
                    // this same object, and it is the one selected afterwards.
                    var addingProtect = new CzgProtect2(lzgProtect)
                    {
                        Name = protectName
                    };
                    ExecuteCommand(
                        Properties.Resources.ProtectsView2_AddProtect_Добавление_защиты__0_,
                        lzgProtect.Title).Action(
                        () =>
                        {
                            // A library protect without samples raises ArgumentException inside
                            // the action before anything is added to the list.
                            if (!lzgProtect.Samples.Any())
                                throw new ArgumentException(string.Format(Properties.Resources.ErrorAddingOfProtect,
                                                                          protectName));
                            // The protect goes into ProtectList first; for newer CZG versions a
                            // group is then built around it.
                            CZGConfig.ProtectList.Add(addingProtect);
                            if (CZGConfig.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.3.0.0")
                            {
                                var group = new CzgProtectGroup
                                {
                                    Name_Param =
                                    {
                                        Ru = addingProtect.Name_Param.Ru,
                                        En = addingProtect.Name_Param.En,
                                        Es = addingProtect.Name_Param.Es
                                    }
                                };
                                group.Protects.Add(addingProtect);
                                CZGConfig.ProtectGroupList.Add(group);
                            }
                        });
                    // The list is rebuilt before the new protect is selected.
                    ReloadProtects();
                    CurrentProtect = addingProtect;
                }
                catch (Exception ex)
                {
                    LogError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Удаление физических и восстановление модифицированных защит под их настоящим именем
        /// </summary>
        /// <param name="removingProtects"></param>
        private void RemoveProtects(IEnumerable<CzgProtect2> removingProtects)
        {
            // Count() walks the whole sequence; an empty input does nothing.
            if (removingProtects.Count() == 0)
                return;
            lstVwProtects.Focus();
            // Protects included in a user element of the logic scheme are filtered out. ToList
            // fixes the remaining set before the command runs.
            List<CzgProtect2> protects =
               removingProtects.Where(protect => !CzgDocument.LogicViewFP.LogicScheme.CheckIncludeProtectInUserElement(protect)).ToList();
            // If every requested protect was filtered out, only an error message is shown.
            if (protects.Any())
            {
                ExecuteCommand(Properties.Resources.ProtectsView2_RemoveProtects_Удаление_защит_).Action(
                () =>
                {
                    try
                    {
                    foreach (CzgProtect2 protect in protects)
                    {
                        CZGConfig.ProtectList.Remove(protect);
                        if (CZGConfig.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.3.0.0")
                        {
                            // SingleOrDefault expects at most one group to hold the protect. Two
                            // matching groups would throw InvalidOperationException.
                            var group =
                                CZGConfig.ProtectGroupList.SingleOrDefault(gr => gr.Protects.Contains(protect));
                            if (group != null)
                            {
                                group.Protects.Remove(protect);
                                // A group left with no protects is removed from ProtectGroupList.
                                if (!group.Protects.Any())
                                    CZGConfig.ProtectGroupList.Remove(group);
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even if a removal throws: it ends the list's batch change, then joins
                    // Features.LogList with CRLF into one info message and clears it for the next
                    // run.
                    CZGConfig.ProtectList.EndBatchChanging();
                                               string message = string.Join("\r\n", Features.LogList);
                                               LogInfo(message);
                                               Features.LogList.Clear();
                }
            });
        }
            else
        {
                // Reached when nothing removable is left after filtering.
                Common.Common.ShowError(Properties.Resources.ErrorRemoveOfProtectView2);
        }
        }

        /// <summary>
        /// Перемещение защиты вверх
        /// </summary>
        /// <param name="movingProtects">Перемещаемые защиты</param>
        /// <param name="protectIndex">индекс нового местоположения защиты(если -1 => на один выше)</param>
        private void MoveProtectsUp(IEnumerable<CzgProtect2> movingProtects, int protectIndex = -1)
        {
            // A target index at or past the end of the list returns with no change. A negative
            // index means one place up.
            var protectsList = CZGConfig.ProtectList;
            if (protectIndex >= protectsList.Count)
                return;
            
            // Sorting by ascending Index moves the uppermost selected protect first. Index is read
            // again as each protect is moved.
            var theMovingProtects = movingProtects.OrderBy(item => item.Index).ToArray();
            ExecuteCommand(Properties.Resources.ProtectsView2_MoveProtectsUp_Перемещение_защиты_).Action(
                    () =>
                        {
                            foreach (var item in theMovingProtects)
                            {
                                // Without an explicit target, each protect moves to one above its
                                // current Index.
                                protectsList.MoveTo(protectIndex < 0 ? item.Index - 1 : protectIndex, item);
                            }
                        });
           // Shifts the remembered selection to match. For example, a remembered 5 becomes 4 for a
           // one-step move, or becomes the target index for an explicit move.
           oldLstVwProtectsSelectedItemsIndex = (protectIndex < 0) ? oldLstVwProtectsSelectedItemsIndex - 1 : protectIndex;
           // Rebuilds the list after the move.
           ReloadProtects();
        }

        /// <summary>
        /// Перемещение защиты вниз
        /// </summary>
        /// <param name="movingProtects">Перемещаемые защиты</param>
        /// <param name="protectIndex">индекс нового местоположения защиты(если -1 => на один ниже)</param>
        private void MoveProtectsDown(IEnumerable<CzgProtect2> movingProtects, int protectIndex = -1)
        {
            // Same bounds rule as moving up: a target at or past Count is ignored.
            var protectsList = CZGConfig.ProtectList;
            if (protectIndex >= protectsList.Count)
                return;
            // Descending order moves the lowest selected protect first.
            var theMovingProtects = movingProtects.OrderByDescending(item => item.Index).ToArray();
            // Uses the same command title as moving up.
            ExecuteCommand(Properties.Resources.ProtectsView2_MoveProtectsUp_Перемещение_защиты_).Action(
                () =>
                {
                    foreach (var item in theMovingProtects)
                    {
                        // Without an explicit target, each protect moves to one below its current
                        // Index.
                        protectsList.MoveTo(protectIndex < 0 ? item.Index + 1 : protectIndex, item);
                    }
                });
            // A remembered 5 becomes 6 for a one-step move, or becomes the target index for an
            // explicit move.
            oldLstVwProtectsSelectedItemsIndex = (protectIndex < 0) ? oldLstVwProtectsSelectedItemsIndex + 1 : protectIndex;
            // Rebuilds the list after the move.
            ReloadProtects();
        }

        /// <summary>
        /// Изменение привязки дискретного входа защиты
        /// </summary>
        /// <param name="protectLogicalInput"></param>
        /// <param name="newBinding"></param>
        private void ChangeProtectDiscreteSignalBinding(CzgProtectLogicalInput protectLogicalInput,
                                                        CzgImos2 newBinding)
        {
            // There is no equality check here, so assigning the same binding still records a
            // command.
            if (protectLogicalInput == null)
                throw new ArgumentNullException("protectLogicalInput");
            // This ExecuteCommand overload takes the title and the action together.
            ExecuteCommand(
                Properties.Resources.ProtectsView2_ChangeProtectDiscreteSignalBinding_Изменение_привязки_дискретного_входа_защиты,
                () => protectLogicalInput.IMOS = newBinding);
        }

        /// <summary>
        /// Изменение признака уникальности диапазона уставки
        /// </summary>
        /// <param name="protectSetting"></param>
        /// <param name="newValue"></param>
        private void ChangeProtectSettingDiapasonUniqueness(CzgProtectSetting2 protectSetting, bool newValue)
        {
            // Because of this guard, flipping the flag in the action gives newValue on the first
            // run.
            if (newValue == protectSetting.DiapasonIsUnique)
                return;
            ExecuteCommand(
                Properties.Resources.ProtectsView2_ChangeProtectSettingDiapasonUniqueness_Изменение_состояния_уникальности_уставки_защиты)
                .Action(() => { protectSetting.DiapasonIsUnique = !protectSetting.DiapasonIsUnique; });
            // Redraws the settings of CurrentProtect whether or not the changed setting belongs to
            // it.
            UpdateCurrentProtectSettingsView(CurrentProtect);
        }

        /// <summary>
        /// Изменение выборок выбранной защиты
        /// </summary>
        /// <param name="samples"></param>
        private void ChangeCurrentProtectSamples(IEnumerable<int> samples)
        {
            // Does nothing when no protect is selected.
            if (CurrentProtect == null)
                return;

            // The requested sample indices are sorted ascending before the count is adjusted.
            List<int> newSamples = samples.OrderBy(item => item).ToList();
            // The new set is forced to the protect's sample count. Too few requested indices are
            // padded with the lowest unused indices below MaxSamplesCount. For example, with 3
            // samples and a request of {5}, 0 and 1 are added, giving {0,1,5}.
            if (newSamples.Count < CurrentProtect.Samples.Count)
            {
                var list = Enumerable.Range(0, MaxSamplesCount).Except(samples).ToList();
                newSamples.AddRange(list.Take(CurrentProtect.Samples.Count - newSamples.Count));
                newSamples.Sort();
            }
            else if (newSamples.Count > CurrentProtect.Samples.Count)
            {
                // Too many requested indices are cut back to the lowest ones up to the protect's
                // sample count.
                newSamples = newSamples.Take(CurrentProtect.Samples.Count).ToList();
            }
            // The current values are sorted before comparison, so the same set in a different
            // order makes no command.
            var sortedsamples = CurrentProtect.Samples.Select(samp => samp.Value).OrderBy(samp => samp);
            if (sortedsamples.SequenceEqual(newSamples))
                return;
            // The protect and the sorted list are passed as arguments to the command.
            ExecuteCommand(Properties.Resources.ProtectsView2_ChangeCurrentProtectSamples_Изменение_выборок_защиты__0_,
                           CurrentProtect.Name).WithArguments(CurrentProtect, newSamples).Action((protect, samplesParam) =>
                                                                                               {
                                                                                                   // Samples are filled by position with the sorted
                                                                                                   // values. ElementAtOrDefault would give 0 for any
                                                                                                   // position past the end of the list.
                                                                                                   for (int i = 0;
                                                                                                        i <
                                                                                                        protect.Samples.
                                                                                                            Count;
                                                                                                        ++i)
                                                                                                       protect.Samples[i]
                                                                                                           .Value =
                                                                                                           samplesParam.
                                                                                                               ElementAtOrDefault
                                                                                                               (i);
                                                                                               });
        }

        /// <summary>
        /// Обработчик события простоя
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Idle(object sender, EventArgs e)
        {
            // The column resize waits for idle time, so a burst of size changes causes one
            // AutoResizeColumn call.
            if (m_lstVwProtectsSizeChanged)
            {
                // Column 0 is sized to its header text.
                lstVwProtects.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
                m_lstVwProtectsSizeChanged = false;
            }
        }

        /// <summary>
        /// Обработчик события изменения размера ListView с защитами
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstVwProtects_SizeChanged(object sender, EventArgs e)
        {
            // Only sets the flag; Application_Idle does the resize.
            m_lstVwProtectsSizeChanged = true;
        }

        /// <summary>
        /// Обработчик события "Изменилась выделенная строка в листе защит"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstVwProtects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the list has items but none is selected, nothing changes and the current
            // protect stays as it was.
            if (lstVwProtects.SelectedItems.Count == 0 && lstVwProtects.Items.Count > 0)
            {
            }
            else
            {
                // SelectedIndices[0] is read only when an item is selected; otherwise the
                // remembered index is kept.
                if (lstVwProtects.SelectedIndices.Count > 0)
                    oldLstVwProtectsSelectedItemsIndex = lstVwProtects.SelectedIndices[0];
                // A list item's Tag holds its protect. With nothing selected the current protect
                // becomes null.
                m_CurrentProtect = lstVwProtects.SelectedItems.Count > 0 ? (CzgProtect2)lstVwProtects.SelectedItems[0].Tag : null;
                // A separate thread shows the loading form and takes the UI culture of this
                // thread, so its text comes from the same language resources.
                using (var formManager = new StatusFormManager((BaseTerminal)null))
                {
                    var t = new System.Threading.Thread(() => formManager.CreateShowDialogForm(Properties.Resources.DataLoading))
                        {
                            CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture
                        };
                    // The loading form is shown only for protects with more settings than
                    // DisplayMaxInputLength.
                    if (CurrentProtect != null && CurrentProtect.Settings.Count > DisplayMaxInputLength)
                        t.Start();
                    // The view is rebuilt on this thread while the loading form runs on the other
                    // one; afterwards the form is closed and the thread aborted.
                    UpdateCurrentProtectView();
                    formManager.CloseForm();
                    t.Abort();
                }
            }
        }

        #region Обработчики элементов окна

        /// <summary>
        /// Обработчик события изменения параметра в таблице основных настроек защиты
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dtGrdVwGeneralParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only value-column edits count. Rows 0, 2 and 3 map to the name, group and
            // description; other rows are ignored.
            if (e.ColumnIndex == 1)
            {
                var grid = (DataGridView)sender;
                switch (e.RowIndex)
                {
                    case 0:
                        ChangeProtectName(CurrentProtect, (string)grid[e.ColumnIndex, e.RowIndex].Value);
                        break;
                    case 2:
                        // The group cell's value is cast to CzgProtectGroup.
                        ChangeProtectGroup(CurrentProtect, (CzgProtectGroup)grid[e.ColumnIndex, e.RowIndex].Value);
                        break;
                    case 3:
                        ChangeProtectDescription(CurrentProtect, (string)grid[e.ColumnIndex, e.RowIndex].Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Обработчик события парсинга значения ячейки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dtGrdVwGeneralParameters_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Only the protect name cell, in row 0 of the value column, is touched.
            if (e.ColumnIndex == 1)
            {
                if (e.RowIndex == 0)
                {
                    // A null entry becomes an empty string and surrounding spaces are trimmed.
                    // ParsingApplied stops the grid's default parsing.
                    e.Value = ((string)e.Value ?? string.Empty).Trim();
                    e.ParsingApplied = true;
                }
            }
        }

        /// <summary>
        /// Обработчик события проверки значения изменяемой ячейки на корректность
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dtGrdVwGeneralParameters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Skipped when no configuration is loaded.
            if (CZGConfig == null) return;
            if (e.ColumnIndex == 1)
            {
                if (e.RowIndex == 0)
                {
                    // A name already used by another protect cancels the edit with a warning. The
                    // current protect is excluded so keeping its own name passes.
                    if (CZGConfig.ProtectList.Where(x => (x != CurrentProtect)).Any((x => x.Name.Equals(e.FormattedValue))))
                    {
                        dtGrdVwGeneralParameters.CancelEdit();
                            MessageBox.Show(
                            Properties.Resources.ProtectsView2_dtGrdVwGeneralParameters_CellValidating_Защита_с_таким_именем_уже_существует,
                            Properties.Resources.
                                ProtectsView2_dtGrdVwGeneralParameters_CellValidating_Редактирование_параметров_защит,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                // Both checks run, so an empty name is handled by the message below.
                string message = string.Empty;
                if (e.RowIndex == 0)
                {
                    // A name that is empty or only spaces cancels the edit.
                    if (string.IsNullOrEmpty(e.FormattedValue.ToString().Trim()))
                        message = Properties.Resources.ProtectsView2_dtGrdVwGeneralParameters_CellValidating_Имя_защиты_не_может_оставаться_пустым__Введите_верное_значение_;
                }
                if (!string.IsNullOrEmpty(message))
                {
                    dtGrdVwGeneralParameters.CancelEdit();
                    MessageBox.Show(message,
                                    Properties.Resources.
                                        ProtectsView2_dtGrdVwGeneralParameters_CellValidating_Редактирование_параметров_защит,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Обработчик события форматирования ячейки таблицы основных настроек защиты
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtGrdVwGeneralParameters_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Changed values are drawn in the configured foreground colour, and only in the value
            // column.
            if (CZGConfig == null) return;
            if (CurrentProtect == null) return;
            if (e.ColumnIndex != 1) return;
            bool isChanged = false;
            switch (e.RowIndex)
            {
                //Название защиты
                case 0:
                    // The name row uses the change flag of the protect's own name parameter.
                    isChanged = CurrentProtect.Name_Param.IsChanged;
                    break;
                //Группа защит
                case 2:
                    // The group row uses the change flag of the whole group list, not one group.
                    isChanged = CZGConfig.ProtectGroupList.IsChanged;
                    break;
            }
            if (isChanged)
                e.CellStyle.ForeColor = Properties.Settings.Default.ChangedValueForeColor;
        }

        /// <summary>
        /// Обработчик события окончания редактирования в таблице настроек защиты
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtGrdVwProtectInputs_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex, which means the header, or no selected protect, does nothing.
            if (e.RowIndex < 0 || CurrentProtect == null) return;
            var grid = sender as DataGridView;
            if (grid == null) return;
            // Column 1 holds the chain bound to the input in that row.
            if (e.ColumnIndex == 1)
                ChangeProtectInputBinding(CurrentProtect.Inputs[e.RowIndex], (CzgChain2)grid[e.ColumnIndex, e.RowIndex].Value);
            // Restores the stored scroll position. Y is negated because the AutoScrollPosition
            // getter reports negative offsets while the setter takes positive ones.
            splitContainer1.Panel2.AutoScrollPosition = new Point(scrollPosition.X, -scrollPosition.Y);
        }

        #endregion
    }
}
