/*
 * Handles the settings view's grids for additional information and manufacturer information, the
 * date pickers for the terminal's factory and release dates, and the tooltips on several text
 * boxes. Each change to CZGConfig goes through ExecuteCommand, which takes a resource text naming
 * the change and a lambda that does the edit. After the edit, AdditionalInfoUpdate or
 * ManufacterInfoUpdate refreshes the grid. Grid row indexes are used directly as indexes into
 * CZGConfig.AdditionalInformationList and CZGConfig.ManufacterInformationList, so the rows must
 * stay in list order.
 */
using System;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;

namespace Melrevio.CZGForms
{
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.Common;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Melrevio.UUtils;

    public partial class CzgConfigSettingsView2 : CzgDocumentView2
    {
        /// <summary>
        /// Returns true for null or empty input without running the regex. The error text is built
        /// from the pattern itself: its first and last characters are dropped, each remaining
        /// character is kept once in first-seen order, and the characters are joined with spaces,
        /// so a trimmed "abca" is shown as "a b c". The method returns false only after the error
        /// has been shown.
        /// </summary>
        private bool ValidateProtectObjectValues(string str) {
            if (string.IsNullOrEmpty(str))
                return true;
            string forbiddenStr1 = CZGLib.Features.PatternForbiddenProtectObjectValues;
            forbiddenStr1 = forbiddenStr1.Substring(1, forbiddenStr1.Length - 2);
            string forbiddenStr2 = new string(forbiddenStr1.ToCharArray().Distinct().ToArray());
            forbiddenStr2 = string.Join(" ", forbiddenStr2.ToCharArray());
            var match = System.Text.RegularExpressions.Regex.Match(str, CZGLib.Features.PatternForbiddenProtectObjectValues);
            if (match.Success) {
                string massage = Properties.Resources.ForbiddenSymbols + forbiddenStr2;
                Melrevio.Common.Common.ShowError(massage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing if the attribute is unchanged. The duplicate check leaves out the edited
        /// item by reference, so an item never clashes with itself. None may appear on any number
        /// of items; any other attribute value may be held by only one item.
        /// </summary>
        private void ChangeAttribyte61850(int index, int attribyte61850Value)
        {
            var curAdditionalInfo = CZGConfig.AdditionalInformationList[index];
            if (curAdditionalInfo.Atrib61850IEC == attribyte61850Value)
                return;
            
            bool duplicateType = attribyte61850Value != (int) Attribute61850InfoType.None
                && CZGConfig.AdditionalInformationList.Where(
                    add => !ReferenceEquals(add, curAdditionalInfo)).Select(
                        additional => additional.Atrib61850IEC).Contains(attribyte61850Value);
            if (duplicateType) 
            {
                Melrevio.Common.Common.ShowError(Melrevio.CZGForms.Properties.Resources.AdditionalInfoDuplicate);
                return;
            }
            var resManager = new CzgFormsResourceManager();
            ExecuteCommand(Melrevio.CZGForms.Properties.Resources.UpdateAdditionalInfo, () => {
                // None clears Parameter. ConfigRev and HwRev fill Parameter in Russian, English
                // and Spanish from one resource key and clear ParameterValue. Any other value
                // changes only the attribute, which is assigned last inside the same command.
                switch (attribyte61850Value) {
                    case (int) Attribute61850InfoType.None:
                        curAdditionalInfo.Parameter = string.Empty;
                        break;
                    case (int) Attribute61850InfoType.ConfigRev: {
                        string resStr = "ConfigRevisionText";
                        curAdditionalInfo.FullParameterLangValues(
                            resManager.GetResourceValue(ref resStr, CzgFormsResourceManager.Languages.Ru),
                            resManager.GetResourceValue(ref resStr, CzgFormsResourceManager.Languages.En),
                            resManager.GetResourceValue(ref resStr, CzgFormsResourceManager.Languages.Es));
                        curAdditionalInfo.ParameterValue = string.Empty;
                        break;
                    }
                    case (int) Attribute61850InfoType.HwRev: {
                        string resStr = "HardwareRevisionText";
                        curAdditionalInfo.FullParameterLangValues(
                            resManager.GetResourceValue(ref resStr, CzgFormsResourceManager.Languages.Ru),
                            resManager.GetResourceValue(ref resStr, CzgFormsResourceManager.Languages.En),
                            resManager.GetResourceValue(ref resStr, CzgFormsResourceManager.Languages.Es));
                        curAdditionalInfo.ParameterValue = string.Empty;
                        break;
                    }
                }
                curAdditionalInfo.Atrib61850IEC = attribyte61850Value;
            });
        }

        /// <summary>
        /// Column 1 writes Parameter and any other column writes ParameterValue. The grid calls
        /// this only for columns 1 and 2.
        /// </summary>
        private void ChangeAdditionalInformation(int index, int columnIndxex, string value)
        {
            var curAdditionalInfo = CZGConfig.AdditionalInformationList[index];
            ExecuteCommand(Melrevio.CZGForms.Properties.Resources.UpdateAdditionalInfo, () => {
                if (columnIndxex == 1)
                   curAdditionalInfo.Parameter = value;
                else
                    curAdditionalInfo.ParameterValue = value;
            });
        }

        private void buttonDateFactoryTerm_Click(object sender, EventArgs e)
        {
            // The calendar opens 75 pixels right of and 116 pixels above the button's screen
            // rectangle. A Day of zero in the raw czg date fields is treated as no date set.
            using (var dialog = new Melrevio.Common.MonthCalendarCustom())
            {
                var location = buttonDateFactoryTerm.RectangleToScreen(buttonDateFactoryTerm.DisplayRectangle);
                dialog.StartPosition = FormStartPosition.Manual;
                dialog.Location = new Point(location.X + 75, location.Y - 116);
                // Once a release date is set, the factory date cannot be chosen after it.
                if (CZGConfig.Client.czgDateReleaseTerm.Day != 0)
                    dialog.monthCalendar1.MaxDate = CZGConfig.Client.DateReleaseTerm;
                if (CZGConfig.Client.czgDateFactoryTerm.Day != 0)
                {
                    dialog.monthCalendar1.TodayDate = dialog.monthCalendar1.SelectionStart = dialog.monthCalendar1.SelectionEnd = CZGConfig.Client.DateFactoryTerm;
                }
                if (dialog.ShowDialog() == DialogResult.Cancel) return;
                // Only the month and year are kept, so a pick on the 17th is stored as the 1st of
                // that month, and the text box shows MM.yyyy.
                var dateFactory = new DateTime(dialog.monthCalendar1.SelectionEnd.Year, dialog.monthCalendar1.SelectionEnd.Month, 1);
                // The command and the text box update run only when the date actually changed, so
                // picking the same month adds no command.
                if (CZGConfig.Client.DateFactoryTerm != dateFactory)
                {
                    ExecuteCommand(Melrevio.Common.Properties.Resources.CzgConfigSettingsView2_ChangeDateFactoreTime_Изменение_даты_изготовления_терминала,
                        () =>
                        {
                            CZGConfig.Client.ChangeTerminalDate(TypeDate.DateFactory, dateFactory);
                        });
                	textBoxDateFactoryTerm.Text = dateFactory.ToString("MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }
        
        private void buttonDateRelease_Click(object sender, EventArgs e)
        {
            using (var dialog = new Melrevio.Common.MonthCalendarCustom())
            {
                var location = buttonDateFactoryTerm.RectangleToScreen(buttonDateFactoryTerm.DisplayRectangle);
                dialog.StartPosition = FormStartPosition.Manual;
                dialog.Location = new Point(location.X + 75, location.Y - 116);
                // Once a factory date is set, the release date cannot be chosen before it.
                if (CZGConfig.Client.czgDateFactoryTerm.Day != 0)
                    dialog.monthCalendar1.MinDate = CZGConfig.Client.DateFactoryTerm;
                if (CZGConfig.Client.czgDateReleaseTerm.Day != 0)
                {
                    dialog.monthCalendar1.TodayDate = dialog.monthCalendar1.SelectionStart 
													= dialog.monthCalendar1.SelectionEnd = 
													CZGConfig.Client.DateReleaseTerm;
                }
                if (dialog.ShowDialog() == DialogResult.Cancel) return;
                // Unlike the factory date, the day is kept, and the text box shows dd.MM.yyyy.
                var dateRelease = new DateTime(dialog.monthCalendar1.SelectionEnd.Year, 
                    dialog.monthCalendar1.SelectionEnd.Month, dialog.monthCalendar1.SelectionEnd.Day);
                if (CZGConfig.Client.DateReleaseTerm != dateRelease)
                {
                    ExecuteCommand(Melrevio.Common.Properties.Resources.CzgConfigSettingsView2_ChangeDateFactoreTime_Изменение_даты_ввода_эксплуатации,
                        () =>
                        {
                            CZGConfig.Client.ChangeTerminalDate(TypeDate.DateRelease, dateRelease);
                        });
					textBoxDateRelease.Text = dateRelease.ToString("dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }
        
        private void actAddDopInfo_Execute(object sender, EventArgs e) {
            // The new, empty entry is added and the grid is refreshed inside one command.
            ExecuteCommand(Melrevio.CZGForms.Properties.Resources.AddAdditionalInfo, () => {
                CZGConfig.AdditionalInformationList.Add(new CzgAdditionalInformation());
                AdditionalInfoUpdate();
            });
        }

        private void actAddDopInfo_Update(object sender, EventArgs e) {
            Crad.Windows.Forms.Actions.Action action = (Crad.Windows.Forms.Actions.Action)sender;
            // This keeps the action from adding more than 20 rows.
            action.Enabled = dtGrdAdditionalInfo.RowCount < 20;
        }

        private void actRemoveDopInfo_Update(object sender, EventArgs e) {
            Crad.Windows.Forms.Actions.Action action = (Crad.Windows.Forms.Actions.Action)sender;
            // toolStripButton2 follows the action's enabled state, so it is available only while
            // at least one row is selected.
            toolStripButton2.Enabled = action.Enabled = dtGrdAdditionalInfo.SelectedRows.Count > 0;
        }

        private void actRemoveDopInfo_Execute(object sender, EventArgs e) {
            // Indexes are removed from the highest down so that each removal leaves the lower
            // indexes still pointing at their rows. For selected rows 2 and 5, row 5 is removed
            // first and then row 2.
            List<int> rowIndexes = (from DataGridViewRow cell in dtGrdAdditionalInfo.SelectedRows
                select cell.Index)
                .Distinct()
                .OrderByDescending(x => x).ToList();
            if (!rowIndexes.Any())
                return;
            ExecuteCommand(Melrevio.CZGForms.Properties.Resources.RemoveAdditionalInfo, () => {
                foreach (var rowIndex in rowIndexes) {
                    CZGConfig.AdditionalInformationList.Remove(CZGConfig.AdditionalInformationList[rowIndex]);
                }
            });
            // After removal, the row above the lowest removed index is selected. For removed rows
            // 2 and 5 that is row 1. Nothing is selected if that index is zero or less, or if it
            // is past the end of the refreshed grid.
            int clearRowIdex = rowIndexes.Min() - 1;
            AdditionalInfoUpdate();
            if (clearRowIdex > 0 && dtGrdAdditionalInfo.Rows.Count > clearRowIdex)
                dtGrdAdditionalInfo.Rows[clearRowIdex].Selected = true;
        }

        /// <summary>
        /// Resets the manufacturer information to its defaults and then redraws the grid, in that
        /// order.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            ManufacterInfoDefault();
            ManufacterInfoUpdate();
        }

        /// <summary>
        /// Cuts input to MaxManufactureLength characters. Setting ParsingApplied tells the grid to
        /// keep the value as given without further conversion.
        /// </summary>
        private void dtGrdManufacterInfo_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
            string value = e.Value.ToString();
            if (value.Length > MaxManufactureLength)
                e.Value = value.Substring(0, MaxManufactureLength);
            e.ParsingApplied = true;
        }

        private void txtBoxTerEnSystem_MouseHover(object sender, EventArgs e) {
            SetToolTipText(txtBoxTerEnSystem, Melrevio.CZGForms.Properties.Resources.TextBoxEnSystemToolTip);
        }

        private void txtBoxSubElEnIndustry_MouseHover(object sender, EventArgs e) {
            SetToolTipText(txtBoxSubElEnIndustry, Melrevio.CZGForms.Properties.Resources.TextBoxSubEnIndustryToolTip);
        }

        private void txtBxDeliveryName_MouseHover(object sender, EventArgs e) {
            SetToolTipText(txtBxDeliveryName, Melrevio.CZGForms.Properties.Resources.DeliveryNameToolTip);
        }

        private void txtBxProtectObject_MouseHover(object sender, EventArgs e) {
            SetToolTipText(txtBxProtectObject, Melrevio.CZGForms.Properties.Resources.ControlledObjectToolTip);
        }

        /// <summary>
        /// The new text is read from column 0 of the edited row and written into the list item at
        /// the same index, then the grid is rebuilt from the list.
        /// </summary>
        private void dtGrdManufacterInfo_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            CzgManufacterInformation manufacturInfo = CZGConfig.ManufacterInformationList[e.RowIndex];
            ExecuteCommand(Melrevio.CZGForms.Properties.Resources.UpdateManufacturInfo, () => {
                manufacturInfo.Data = dtGrdManufacterInfo[0, e.RowIndex].Value.ToString();
            });
            ManufacterInfoUpdate();
        }

        private void txtBoxTerEnSystem_MouseLeave(object sender, EventArgs e) {
            // Stops the tooltip timer whose Tick handler re-shows hover tooltips.
            timer1.Stop();
        }

        private void dtGrdAdditionalInfo_CellClick(object sender, DataGridViewCellEventArgs e) {
            // Column index -1 is the row header, so clicking a header commits any open edit.
            if (e.ColumnIndex < 0 && dtGrdAdditionalInfo.IsCurrentCellInEditMode)
                dtGrdAdditionalInfo.EndEdit();
        }

        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e) =>
            Melrevio.Common.Common.DrawTabItem(sender, e, tabControl1);

        private void Background_MouseDown(object sender, MouseEventArgs e) {
            // Moves focus to the background panel when its empty area is clicked.
            panelBackground.Select();
        }

        private void timer1_Tick(object sender, EventArgs e) {
            // The timer's Tag holds the text box to show a tooltip for. Any Tag other than the
            // three named boxes, including null, gets the delivery-name tooltip.
            var txtBox = timer1.Tag as TextBox;
            string toolTipStr;
            if (txtBox == txtBoxTerEnSystem)
                toolTipStr = Melrevio.CZGForms.Properties.Resources.TextBoxEnSystemToolTip;
            else if (txtBox == txtBoxSubElEnIndustry)
                toolTipStr = Melrevio.CZGForms.Properties.Resources.TextBoxSubEnIndustryToolTip;
            else if(txtBox == txtBxProtectObject)
                toolTipStr = Melrevio.CZGForms.Properties.Resources.ControlledObjectToolTip;
            else
                toolTipStr = Melrevio.CZGForms.Properties.Resources.DeliveryNameToolTip;
            SetToolTipText(timer1.Tag as TextBox, toolTipStr);
        }

        private void dtGrdAdditionalInfo_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            // Header cells have a negative row index and are ignored.
            if (e.RowIndex < 0)
                return;
            int indexCell = e.ColumnIndex;
            string value = dtGrdAdditionalInfo[indexCell, e.RowIndex].Value.ToString();
            switch (indexCell) { 
                case 1:
                case 2:
                    ChangeAdditionalInformation(e.RowIndex, indexCell, value);
                    break;
                case 3:
                    //поиск по лэйблу
                    var name = dtGrdAdditionalInfo[indexCell, e.RowIndex].Value.ToString();
                    // Enum.Parse needs the cell text to be exactly an Attribute61850InfoType
                    // member name. Any other text throws before the attribute is changed.
                    var atribute = (Attribute61850InfoType)
                                Enum.Parse(
                                    typeof (Attribute61850InfoType), name);
                    ChangeAttribyte61850(e.RowIndex, (int)atribute);
                    break;
            }
            // The grid is rebuilt after every edit, including edits to columns that change
            // nothing, so rejected duplicates show the stored value again.
            AdditionalInfoUpdate();
        }

        private void dtGrdAdditionalInfo_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
            int indexCell = e.ColumnIndex;
            string value = e.Value.ToString();
            // Only the parameter and value columns are truncated and marked as parsed. Other
            // columns keep the grid's default parsing.
            if (indexCell == clmnParameter.Index || indexCell == clmnValue.Index) {
                int maxLength = indexCell == clmnParameter.Index ? MaxParameterLength : MaxValueLength;
                if (value.Length > maxLength)
                    e.Value = value.Substring(0, maxLength);
                e.ParsingApplied = true;
            }
        }

        private void actionMoveDownUserData_Execute(object sender, EventArgs e) {
            if (dtGrdAdditionalInfo.CurrentRow == null) return;
            int curIndex = 0;
            // The move returns the item's new index. The current cell is then set to that row in
            // the same column, so the selection follows the moved item.
            ExecuteCommand(Melrevio.CZGForms.Properties.Resources.AdditionalInfoMoving).Action(() =>
            {
                var indAdditionalInfo = dtGrdAdditionalInfo.CurrentRow.Index;
                CzgAdditionalInformation additionalInfo = CZGConfig.AdditionalInformationList[indAdditionalInfo];
                curIndex = CZGConfig.Client.MoveDownAdditionalInformation(additionalInfo);
            });
            dtGrdAdditionalInfo.CurrentCell = dtGrdAdditionalInfo[dtGrdAdditionalInfo.CurrentCell.ColumnIndex, curIndex];
            AdditionalInfoUpdate();
        }

        private void actionMoveUpUserData_Update(object sender, EventArgs e) {
            // Both move actions need at least two rows and no update in progress. Up is disabled
            // on row 0. Down is disabled on the last row. With no current row, the
            // null-conditional comparison yields true, so Down stays enabled.
            bool enabled = dtGrdAdditionalInfo.Rows.Count > 1 && !IsUpdating;
            actionMoveUpUserData.Enabled = enabled && (dtGrdAdditionalInfo.CurrentRow == null || dtGrdAdditionalInfo.CurrentRow.Index != 0);
            actionMoveDownUserData.Enabled = enabled && dtGrdAdditionalInfo.CurrentRow?.Index 
                != dtGrdAdditionalInfo.Rows.Count - 1;
        }

        private void actionMoveUpUserData_Execute(object sender, EventArgs e) {
            if (dtGrdAdditionalInfo.CurrentRow == null) return;
            int curIndex = 0;
            ExecuteCommand(Melrevio.CZGForms.Properties.Resources.AdditionalInfoMoving).Action(() =>
            {
                // Mirrors the move-down handler, using MoveUpAdditionalInformation's returned
                // index to reposition the current cell.
                CzgAdditionalInformation additionalInfo = CZGConfig.AdditionalInformationList[dtGrdAdditionalInfo.CurrentRow.Index];
                curIndex = CZGConfig.Client.MoveUpAdditionalInformation(additionalInfo);
            });
            dtGrdAdditionalInfo.CurrentCell = dtGrdAdditionalInfo[dtGrdAdditionalInfo.CurrentCell.ColumnIndex, curIndex];
            AdditionalInfoUpdate();
        }

        protected override void Dispose(bool disposing) {
            // Disposes the components container only when called from Dispose rather than from the
            // finalizer, then lets the base view release its own resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
