/*
 * Event handlers and helpers for the protects view: owner-drawing of the protects list, editing
 * rules for the settings grid, creating copies of a protect with unique names, switching
 * parameters between general and individual values across setting suites, drag-and-drop reordering
 * and linking physical inputs to outputs. Model changes run inside ExecuteCommand, and afterwards
 * the matching view is refreshed through ReloadProtects, UpdateCurrentProtectSettingsView or
 * UpdatePhysSignals. Settings-grid rows map to the model in two ways:
 * ProtectWorkStateGroupParametersRowIndex stands for ProtectEnabled_Param, and any other row minus
 * ProtectSettingsRowsOffset is a setting's display index. The multiSelect flag is shared by the
 * three settings-grid mouse handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.Common;
using Melrevio.Common.Dialogs;

namespace Melrevio.CZGForms
{
    public partial class ProtectsView2 : CzgDocumentView2
    {
        private void lstVwProtects_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            var senderList = sender as ListView;

            // An item is painted as selected when the list has it selected, or when nothing is
            // selected and it sits at oldLstVwProtectsSelectedItemsIndex. This keeps the last
            // selected protect highlighted after the list loses its selection.
            if (senderList.SelectedItems.Contains(e.Item) ||
                (oldLstVwProtectsSelectedItemsIndex != -1 && senderList.SelectedItems.Count == 0 &&
                 e.ItemIndex == oldLstVwProtectsSelectedItemsIndex))
            {
                using (SolidBrush sb = new SolidBrush(SystemColors.Highlight))
                {
                    e.Graphics.FillRectangle(sb, e.Bounds);
                }
                e.DrawFocusRectangle();
                // The text colour set here is what DrawSubItem uses, because e.DrawText draws with
                // the item's current ForeColor.
                e.Item.ForeColor = Color.White;
            }
            else
            {
                // Every unselected item gets a white background, so an earlier highlight does not
                // stay on screen.
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                e.Item.ForeColor = Color.Black;
            }
        }

        private void lstVwProtects_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            var flags = TextFormatFlags.Default;
            // Only the text is drawn here, because DrawItem has already painted the background for
            // the whole row.
            e.DrawText(flags);
        }

        private void dtGrdVwProtectSettings_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // On the work-state row, editing is cancelled in every column except clmnValue and the
            // columns in valueColumns.
            if (e.RowIndex == ProtectWorkStateGroupParametersRowIndex &&
                !valueColumns.Select(x => x.Index).Contains(e.ColumnIndex) && (e.ColumnIndex != clmnValue.Index))
                e.Cancel = true;
        }

        /// <summary>
        /// Having a handler at all stops the grid from showing its default error dialog when a cell
        /// value fails to convert or format.
        /// </summary>
        private void dtGrdVwGeneralParameters_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Adds cnt new protects built from lzgProtect, all inside one command. Each copy takes its
        /// properties from CurrentProtect.
        /// </summary>
        private void AddNewProtects(LzgProtect2 lzgProtect, int cnt)
        {
            ExecuteCommand(Resources.CzgConfig_ProtectsView_Создана_защита, CurrentProtect.Name, cnt).
                Action(() =>
                           {
                               string name = string.Empty;

                               // Holds the name the user last typed in the rename dialog. While it
                               // is null, names are generated automatically.
                               object warningResult = null;

                               //индекс для формирования нового имени защиты, в случае если защита с данным именем уже существует
                               int ind = 0;

                               for (int i = 0; i < cnt; i++)
                               {
                                   string warning = string.Empty;

                                   // Once the user has entered a name, the loop uses it as is and
                                   // then adds suffixes. For example, if the user enters "A" and
                                   // cnt is 3, the names are "A", "A_1" and "A_2".
                                   if (warningResult != null)
                                   {
                                       name = ind == 0 ? warningResult.ToString() : warningResult + "_" + ind;
                                       ind++;
                                   }
                                   else
                                   {
                                       //чтоб новые защиты всегда имели уникальное имя.
                                       //если вызывается всплывающее окно, то оно заново пересчитывает индекс!
                                       name = CurrentProtect.Name + "_" +
                                               CZGConfig.ProtectList.Count(x => x.Name.StartsWith(CurrentProtect.Name));
                                   }

                                   // The checks run in order, and only the first failing check
                                   // sets the warning: empty name, then duplicate name, then name
                                   // longer than DisplayMaxInputLength.
                                   if (string.IsNullOrEmpty(name))
                                   {
                                       warning =
                                           Resources.
                                               ProtectsView2_dtGrdVwGeneralParameters_CellValidating_Имя_защиты_не_может_оставаться_пустым__Введите_верное_значение_;
                                   }

                                   if (string.IsNullOrEmpty(warning) &&
                                       CZGConfig.ProtectList.FirstOrDefault(a => a.Name.Equals(name)) != null)
                                   {
                                       warning = Resources.ProtectsView2_dtGrdVwGeneralParameters_CellValidating_Защита_с_таким_именем_уже_существует;
                                   }

                                   if (string.IsNullOrEmpty(warning) && name.Length > DisplayMaxInputLength)
                                   {
                                       warning = string.Format(Resources.ProtectsView2_ProtectionLengthExceedsMaximumNumberCharacters, DisplayMaxInputLength);
                                   }

                                   if (!string.IsNullOrEmpty(warning))
                                   {
                                       MessageBox.Show(warning,Resources.ProtectsView2_dtGrdVwGeneralParameters_CellValidating_Редактирование_параметров_защит,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                                       // The editor opens with the rejected name already filled
                                       // in. If the user confirms, their value becomes the new
                                       // base name and the suffix counter restarts at 0.
                                       using (ValueEditorForm valueEditor = new ValueEditorForm(null, null, name, DisplayMaxInputLength))
                                       {
                                           valueEditor.Type = ValueEditorForm.ValueType.String;
                                           if (valueEditor.ShowDialog() == DialogResult.OK)
                                           {
                                               // A null value or Cancel leaves the method. Protects
                                               // added in earlier iterations stay in the list.
                                               if (valueEditor.Value == null) return;
                                               warningResult = valueEditor.Value.ToString();
                                               ind = 0;
                                           }
                                           //если пользователь нажал отмена во всплывающем окне, то защиты никаие не добавлятся
                                           else return;
                                       }
                                       //чтоб новые защиты всегда имели уникальное имя.
                                       i--;
                                   }
                                   else
                                       {
                                           var protect = new CzgProtect2(lzgProtect) { Name = name };
                                           // The protect is added to ProtectList before
                                           // SetPropertiesProtect is called. The list view gets a
                                           // new item for it straight away.
                                           CZGConfig.ProtectList.Add(protect);

                                           protect.SetPropertiesProtect(CurrentProtect);

                                           lstVwProtects.Items.Add(GetProtectTitle(protect));
                               }
                               }
                           });
            // The protects list is reloaded even when the user cancelled partway through.
            ReloadProtects();
        }

        /// <summary>
        /// Opens the source-settings editor for one settings-grid row. The work-state row edits
        /// ProtectEnabled_Param. Any other row edits a setting's value together with its nominal
        /// value.
        /// </summary>
        private void SetGeneralSettings(int index)
        {
            object res = null;
            if (index == ProtectWorkStateGroupParametersRowIndex)
                res = SourсeSettingsExecute(CurrentProtect.ProtectEnabled_Param);
            else
            {
                var settingIndex = index - ProtectSettingsRowsOffset;
                // Rows past the last setting are ignored. In that case the view is not refreshed.
                if (settingIndex >= CurrentProtect.Settings.Count) return;

                var setting = CurrentProtect.GetSettingByDisplayIndex(settingIndex);

                res = SourсeSettingsExecute(setting.Value_Param, null, true, setting.TransFormation,null,
                    setting.NominalValue_Param);

                // After editing, both the value parameter and the nominal parameter point at the
                // active setting suite. The suite index is cast to byte.
                setting.Value_Param.ActiveValueIndex = setting.NominalValue_Param.ActiveValueIndex = (byte)CZGConfig.SettingSuiteList.ActiveSettingsIndex;
            }

            if (res != null)
            {
                DataGridViewCell currentCell = dtGrdVwProtectSettings.CurrentCell;
                // When the editor returns false, the current cell is cleared and then set again,
                // so the grid leaves that cell and enters it once more.
                if (!(bool)res)
                {
                    dtGrdVwProtectSettings.CurrentCell = null;
                    dtGrdVwProtectSettings.CurrentCell = currentCell;
                }
            }

            UpdateView();
        }

        /// <summary>
        /// Applies the command to each given settings-grid row of protect. Row indexes are mapped
        /// in the same way as in SetGeneralSettings.
        /// </summary>
        private void ProtectSetSettings(CzgProtect2 protect, IEnumerable<int> indexes, SettingsCommand command)
        {
            foreach (var index in indexes)
            {
                if (index == ProtectWorkStateGroupParametersRowIndex)
                    ApplySettings(protect.ProtectEnabled_Param, command);
                else
                {
                    var settingIndex = index - ProtectSettingsRowsOffset;
                    if (settingIndex >= protect.Settings.Count)
                    {
                        // A row index whose setting index is at or past Settings.Count is skipped.
                        continue;
                    }
                    var setting = protect.GetSettingByDisplayIndex(settingIndex);
                    // A setting that has DisableUniqueValues set takes only the General command.
                    // The Individual command leaves it unchanged.
                    if (!setting.LzgSetting.DisableUniqueValues ||
                        command == SettingsCommand.General)
                    {
                        ApplySettings(setting.Value_Param, command);
                        ApplySettings(setting.NominalValue_Param, command);
                    }
                }
            }
        }

        private void toolStripMenuItemDuplicateProtect_Click(object sender, EventArgs e)
        {
            // The count is limited to 1 to 100. The check after the dialog enforces the same
            // limits again on whatever value the editor returns.
            int maxCountValue = 100;
            int minCountValue = 1;

            using (ValueEditorForm valueEditor = new ValueEditorForm(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfig_ProtectsView_Добавление_элементов, maxCountValue), Resources.CzgConfig_ProtectsView_Количество_защит, minCountValue, maxCountValue))
            {
                valueEditor.Type = ValueEditorForm.ValueType.IntegerCount;
                if (valueEditor.ShowDialog() == DialogResult.OK)
                {
                    var res = Convert.ToInt32(valueEditor.Value);
                    if (res > maxCountValue || res < minCountValue)
                    {
                        Common.Common.ShowError(Resources.AddCountProtect_Value, maxCountValue);
                        return;
                    }
                    // The copies use the current protect's LzgProtect, so they share its type.
                    AddNewProtects(CurrentProtect.LzgProtect, res);
                }
            }
        }

        private void toolStripMenuItem_ProtectSettingsIndividual_Click(object sender, EventArgs e)
        {
            string commandName = Resources.SettingCommand_DoSettingsIndividual;
            if (Melrevio.Common.Common.ShowInfoOkCancelWarning(Resources.SettingGroupsParamDialog_DoSettingsIndividual) == DialogResult.OK)
            {
                // Every settings row of every selected protect is switched inside one command.
                // Enumerable.Range(0, Settings.Count + 1) yields Count + 1 row indexes; for
                // example, 3 settings give rows 0 to 3.
                ExecuteCommand(commandName, () =>
                                            {
                                                foreach (var protect in SelectedProtects)
                                                    ProtectSetSettings(protect,
                                                    Enumerable.Range(0, protect.Settings.Count + 1),
                                                        SettingsCommand.Individual);
                                            });
                // Only the current protect's settings view is refreshed, even when several
                // protects were changed.
                UpdateCurrentProtectSettingsView(CurrentProtect);
            }
        }

        private void ToolStripMenuItem_ProtectSettingsGeneral_Click(object sender, EventArgs e)
        {
            string commandName = Resources.SettingGroupsParamDialog_DoSettingsGeneral;
            if (Melrevio.Common.Common.ShowInfoOkCancelWarning(Resources.SettingGroupsParamDialog_SettingsGeneral) == DialogResult.OK)
            {
                ExecuteCommand(commandName, () =>
                                            {
                                                foreach (var protect in SelectedProtects)
                                                    ProtectSetSettings(protect, Enumerable.Range(0, protect.Settings.Count + 1),
                                                        SettingsCommand.General);
                                            });
                // The refresh is done after the command has finished, as in the
                // individual-settings handler.
                UpdateCurrentProtectSettingsView(CurrentProtect);
            }
        }

        private void toolStripMenuItem_SettingsIndividual_Click(object sender, EventArgs e)
        {
            // This query is deferred, so the selected rows are read only when ProtectSetSettings
            // enumerates them inside the command. Duplicate rows from several selected cells in
            // one row are removed.
            var settingsindexes = dtGrdVwProtectSettings.SelectedCells.Cast<DataGridViewCell>().Select(item => item.RowIndex).OrderBy(x => x).Distinct();

            string commandName = Resources.SettingCommand_DoSettingsIndividual;
            if (Melrevio.Common.Common.ShowInfoOkCancelWarning(Resources.SettingGroupsParamDialog_DoSettingsIndividual) == DialogResult.OK)
            {
                ExecuteCommand(commandName, () =>
                                            {

                                                ProtectSetSettings(CurrentProtect, settingsindexes,
                                                    SettingsCommand.Individual);
                                            });
                UpdateCurrentProtectSettingsView(CurrentProtect);
            }
        }

        private void toolStripMenuItem_SettingsGeneral_Click(object sender, EventArgs e)
        {
            // ToList fixes the list of distinct rows now, because its count decides which branch
            // runs.
            var generalSettingsIndexes = dtGrdVwProtectSettings.SelectedCells.Cast<DataGridViewCell>().Select(item => item.RowIndex).Distinct().ToList();

            // A single row opens the full editor through SetGeneralSettings and asks for no
            // confirmation. When no rows are selected, the user still gets the confirmation, but
            // nothing is applied.
            if (generalSettingsIndexes.Count == 1)
                SetGeneralSettings(generalSettingsIndexes[0]);
            else
            {
                var commandName = Resources.SettingGroupsParamDialog_DoSettingsGeneral;
                if (Melrevio.Common.Common.ShowInfoOkCancelWarning(Resources.SettingGroupsParamDialog_SettingsGeneral) ==
                    DialogResult.OK)
                {
                    ExecuteCommand(commandName,
                                   () => ProtectSetSettings(CurrentProtect, generalSettingsIndexes,
                                                            SettingsCommand.General));
                    UpdateCurrentProtectSettingsView(CurrentProtect);
                }
            }
        }

        private void dtGrdVwProtectSettings_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            // When a plain click (not a drag) leaves more than one cell selected, the
            // description-column selection collapses to the topmost selected row. Selected cells
            // in other columns stay selected.
            if (dtGrdVwProtectSettings.SelectedCells.Count > 1 && !multiSelect)
            {
                int minRow =
                    dtGrdVwProtectSettings.SelectedCells.OfType<DataGridViewCell>().Min(x => x.RowIndex);
                Enumerable.Range(0, dtGrdVwProtectSettings.Rows.Count)
                    .Each(ind => dtGrdVwProtectSettings[clmnDescription.Index, ind].Selected = false);
                dtGrdVwProtectSettings[clmnDescription.Index, minRow].Selected = true;
            }
            else
            {
                // Each left-button release that does not collapse the selection clears the drag
                // flag, so the next click starts fresh.
                multiSelect = false;
            }
        }

        private void dtGrdVwProtectSettings_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Set while the left button is dragged across cells with more than one cell selected.
            // MouseUp reads it to tell a drag-selection from a click.
            multiSelect = e.Button == MouseButtons.Left && dtGrdVwProtectSettings.SelectedCells.Count > 1;
        }

        private void dtGrdVwProtectSettings_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Each press starts with the flag cleared, so a drag left over from earlier cannot
            // affect this click.
            multiSelect = false;
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            var selectedSettingsIndexes = dtGrdVwProtectSettings.SelectedCells.Cast<DataGridViewCell>().Select(item => item.RowIndex).Distinct().ToList();

            // Both settings items are shown and enabled only when there is more than one setting
            // suite and the configuration version is at least 4.5.0.7. The string is converted to
            // CZGVersion for the comparison.
            toolStripMenuItem_SettingsGeneral.Visible = toolStripMenuItem_SettingsIndividual.Visible = toolStripMenuItem_SettingsGeneral.Enabled = toolStripMenuItem_SettingsIndividual.Enabled = CZGConfig.SettingSuiteList.Count > 1 && CZGConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.7";

            if (selectedSettingsIndexes.Count == 1 && CZGConfig.SettingSuiteList.Count > 1)
            {
                var selectedIndex = selectedSettingsIndexes[0];
                // The work-state row can always hold unique values. For other rows, this depends
                // on the setting's DisableUniqueValues.
                var uniqueness = selectedIndex == ProtectWorkStateGroupParametersRowIndex || !CurrentProtect.GetSettingByDisplayIndex(selectedIndex - ProtectSettingsRowsOffset).LzgSetting.DisableUniqueValues;

                // When one row is selected, "general" is enabled only if its value count is not 1.
                // For example, a count of 3 enables general, and a count of 1 enables individual
                // instead, provided unique values are allowed.
                toolStripMenuItem_SettingsGeneral.Enabled = selectedIndex == ProtectWorkStateGroupParametersRowIndex ? CurrentProtect.ProtectEnabled_Param.ValuesCount != 1 : CurrentProtect.GetSettingByDisplayIndex(selectedIndex - ProtectSettingsRowsOffset).Value_Param.ValuesCount != 1;

                toolStripMenuItem_SettingsIndividual.Enabled = !toolStripMenuItem_SettingsGeneral.Enabled & uniqueness;
            }
        }

        private void lstVwProtects_DragDrop(object sender, DragEventArgs e)
        {
            // Drag coordinates arrive in screen space, so they are converted before looking up the
            // item under the pointer.
            var clientPoint = lstVwProtects.PointToClient(new Point(e.X, e.Y));
            var currentProtectInd = lstVwProtects.GetItemAt(clientPoint.X, clientPoint.Y);
            if (currentProtectInd == null || !SelectedProtects.Any()) return;
            // The first selected protect's position compared with the drop target decides the
            // direction. If it is below the target (higher index), MoveProtectsDown is called;
            // otherwise MoveProtectsUp is called.
            if (SelectedProtects.First().Index > currentProtectInd.Index)
                MoveProtectsDown(SelectedProtects.ToList(), currentProtectInd.Index);
            else
            {
                MoveProtectsUp(SelectedProtects.ToList(), currentProtectInd.Index);
            }
        }

        private void lstVwProtects_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The drag offers only the Link effect. DragEnter sets that same effect, so the drop
            // is accepted and DragDrop fires.
            DoDragDrop(e.Item, DragDropEffects.Link);
        }

        private void lstVwProtects_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Link;
        }

        private void LinkPhysInputOutput(CzgProtectPhysInput input, IPhysicalValue output)
        {
            if (input == null) return;
            string commandName = Resources.LinkPhysInputOutput_LinkPhysOutput;
            // The assignment runs as a named command. The physical-signals grid is reloaded
            // afterwards so it shows the new link.
            ExecuteCommand(commandName).Action(() => { input.SignalSource = output; });
            UpdatePhysSignals();
        }

        private void dgvPhysSignals_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only changes in the output column, for rows that have a matching input, are handled.
            // The row index is used directly as the index into PhysInputs.
            if (CurrentProtect == null || e.ColumnIndex != clmnPhysOutput.Index ||
                CurrentProtect.PhysInputs.Count <= e.RowIndex) return;
            var cell = dgvPhysSignals.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCellEx;
            if (cell == null) return;
            var input = CurrentProtect.PhysInputs[e.RowIndex];
            // A cell value that is not an IPhysicalValue becomes null, and that null is assigned
            // as the input's signal source.
            var output = cell.Value as IPhysicalValue;
            LinkPhysInputOutput(input, output);
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only on an explicit Dispose call, not during
            // finalization. The base class then releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
