/*
 * Turns edits on a client settings page into changes of CZGConfig.Client and CZGConfig.Project,
 * driven by text box Validated events, grid row events and combo box selections. Most changes are
 * wrapped in a CzgCommand whose Action lambda does the assignment and is handed to ExecuteCommand,
 * and several Change methods skip issuing a command when the new value equals the stored one. Grid
 * handlers map a grid row index straight to the same index in ProtectSubObjects or
 * ProtectObjectList, so grid rows and list items must stay in the same order. Input is checked
 * before it is applied: file-name boxes are filtered while typing and checked for empty and
 * duplicate names on validation, numeric boxes go through TryParse, and some free-text fields go
 * through ValidateValues.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Melrevio.Common;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.TransactionService;
using Melrevio.UUtils;

namespace Melrevio.CZGForms
{
    public partial class CzgConfigSettingsView2 : CzgDocumentView2
    {
        /// <summary>
        /// The new CzgProtectObject is created once, outside the lambda, so each run of the Action
        /// inserts that same instance at index; an index equal to the list Count appends, which is
        /// what the UserAddedRow handler passes for the grid's new row.
        /// </summary>
        private void AddProtectObject(int index)
        {
            var transName = string.Format(CultureInfo.CurrentCulture,
                Resources.CzgConfigSettingsView2_AddProtectObject_Добавление_защищаемого_подобъекта);
            var command = new CzgCommand(transName);
            var protectSubObject = new CzgProtectObject();
            command.Action = () => CZGConfig.Client.ProtectObjectList.Insert(index, protectSubObject);

            ExecuteCommand(command);
            // Refreshes the page after the command has run so the grids show the inserted item.
            UpdateView();
        }

        private void ChangeProtectObjectName(CzgProtectObject protectObject, string newValue)
        {
            // Ordinal comparison, so a change in letter case alone still counts as a change; equal
            // names produce no command.
            if (String.CompareOrdinal(protectObject.Name, newValue) == 0)
                return;

            var transName = String.Format(CultureInfo.CurrentCulture,
                Resources.CzgConfigSettingsView2_ChangeProtectObjectName_Изменение_имени_защищаемого_объекта);
            var command = new CzgCommand(transName);
            command.Action = () =>
            {
                protectObject.Name = newValue;
            };

            ExecuteCommand(command);
        }

        private void RemoveProtectSubObject(CzgProtectSubObject protectSubObject)
        {
            var transName = string.Format(CultureInfo.CurrentCulture,
                Resources.CzgConfigSettingsView2_RemoveProtectObject_Удаление_защищаемого_подобъекта);
            var command = new CzgCommand(transName);
            // Removal goes by the object reference taken from the row Tag, not by position, so it
            // still finds the item if rows were reordered.
            command.Action = () => CZGConfig.Client.ProtectSubObjects.Remove(protectSubObject);

            ExecuteCommand(command);
            UpdateView();
        }

        private void AddProtectSubObject(int index)
        {
            var transName = string.Format(CultureInfo.CurrentCulture,
                Resources.CzgConfigSettingsView2_AddProtectObject_Добавление_защищаемого_подобъекта);
            var command = new CzgCommand(transName);
            var protectSubObject = new CzgProtectSubObject();
            // Same insertion rule as AddProtectObject: the instance is created once and index may
            // equal Count to append.
            command.Action = () => CZGConfig.Client.ProtectSubObjects.Insert(index, protectSubObject);

            ExecuteCommand(command);
            UpdateView();
        }

        private void ChangeProtectSubObjectName(CzgProtectSubObject protectSubObject, string newValue)
        {
            if (String.CompareOrdinal(protectSubObject.Name, newValue) == 0)
                return;

            var transName = string.Format(CultureInfo.CurrentCulture,
                Resources.CzgConfigSettingsView2_ChangeProtectObjectName_Изменение_имени_защищаемого_объекта);
            var command = new CzgCommand(transName);
            command.Action = () => { protectSubObject.Name = newValue; };
            // Both the run and the undo of the command refresh the view, so the grid shows the
            // current name either way.
            command.AfterExecute += (sender, e) => { UpdateView(); };
            command.AfterUndo += (sender, e) => { UpdateView(); };

            ExecuteCommand(command);
        }

        private void ChangeProtectSubObjectShortName(CzgProtectSubObject protectSubObject, string newValue)
        {
            if (String.CompareOrdinal(protectSubObject.ShortName, newValue) == 0)
                return;

            var transName = string.Format(CultureInfo.CurrentCulture,
                Resources.CzgConfigSettingsView2_ChangeProtectSubObjectShortName_Изменение_короткого_имени_защищаемого_объекта);
            var command = new CzgCommand(transName);
            command.Action = () =>
            {
                protectSubObject.ShortName = newValue;
            };
            command.AfterExecute += (sender, e) => { UpdateView(); };
            command.AfterUndo += (sender, e) => { UpdateView(); };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Checks a project file-name box when it loses focus; names are compared without their
        /// extensions, so "Logic.xml" in one box and "Logic" in another count as a duplicate.
        /// </summary>
        private void TextBoxValidated(object sender, EventArgs e)
        {
            if (CZGConfig != null && sender is TextBox textBox && !textBox.ReadOnly)
            {
                // A text of only an extension, such as ".xml", yields an empty name and is treated
                // as missing.
                var mainTextBoxText = Path.GetFileNameWithoutExtension(textBox.Text);
                // The edited box is excluded by reference so it is not compared with itself.
                var others = _changeableTextBoxes.Where(tb => !ReferenceEquals(tb, textBox)).ToList();
                if (string.IsNullOrEmpty(mainTextBoxText))
                {
                    // On error every other changeable box becomes read-only, which keeps the user
                    // in this box until the name is fixed.
                    others.ForEach(tb => tb.ReadOnly = true);
                    this.ErrorProviderProjectFiles.SetError(textBox, Resources.ErrorAddName);
                }
                else if (others.Any(tb => Path.GetFileNameWithoutExtension(tb.Text) == mainTextBoxText))
                {
                    others.ForEach(tb => tb.ReadOnly = true);
                    this.ErrorProviderProjectFiles.SetError(textBox, Resources.ErrorFileNameForSettingsOrProvider);
                }
                else
                {
                    // The reference chain picks which Project property the edited box feeds; a box
                    // not in the chain stores nothing but still reaches OnUpdatingView.
                    if (ReferenceEquals(textBox, txtBxLogicFileName))
                    {
                        // Null is treated as empty and the text is trimmed before normalising,
                        // e.g. "  logic " becomes "logic" and then "logic" with the XML extension
                        // added.
                        CZGConfig.Project.LogicFileName = StringToFileNameWithExtension((txtBxLogicFileName.Text ?? string.Empty).Trim(), Features.XmlFileExtension);
                    }
                    else if (ReferenceEquals(textBox, textBoxFlexLogicName))
                    {
                        CZGConfig.Project.FlexLogicFileName = StringToFileNameWithExtension((textBoxFlexLogicName.Text ?? string.Empty).Trim(), Features.XmlFileExtension);
                    }
                    else if (ReferenceEquals(textBox, textBoxIec61850Model))
                    {
                        CZGConfig.Project.Iec61850ModelFileName = StringToFileNameWithExtension((textBoxIec61850Model.Text ?? string.Empty).Trim(), Features.XmlFileExtension);
                    }
                    else if (ReferenceEquals(textBox, textBoxLogicSchemeFileName))
                    {
                        CZGConfig.Project.LogicSchemeFileName = StringToFileNameWithExtension((textBoxLogicSchemeFileName.Text ?? string.Empty).Trim(), Features.XmlFileExtension);
                    }
                    else if (ReferenceEquals(textBox, textBoxElectricityMeteringFileName))
                    {
                        CZGConfig.Project.ElectricityMeteringFileName = StringToFileNameWithExtension((textBoxElectricityMeteringFileName.Text ?? string.Empty).Trim(), Features.XmlFileExtension);
                    }
                    // Reached only when the name was non-empty and unique.
                    OnUpdatingView();
                }
            }
        }

        /// <summary>
        /// Enter moves focus to panelBackground; leaving the box is what raises its Validated
        /// handler and applies the value.
        /// </summary>
        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.panelBackground.Select();
        }

        /// <summary>
        /// Strips every match of Features.PatternFileName from the text as it is typed. Setting
        /// textBox.Text raises TextChanged again; in that nested call the text no longer changes,
        /// so the still-set _isChangedText makes it restore the caret and clear the flag, and the
        /// outer call then returns at the flag check.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Text.RegularExpressions.Regex.Replace")]
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (!(sender is TextBox textBox)) return;
            var txt = textBox.Text;
            var newTxt = Regex.Replace(textBox.Text, Features.PatternFileName, string.Empty);
            if (newTxt != txt)
            {
                // Typing one rejected character with the caret ending at 6 stores 5, putting the
                // caret back where the character was inserted.
                _selectionIndex = textBox.SelectionStart - 1;
                _isChangedText = true;
                textBox.Text = newTxt;
                this.ErrorProviderProjectFiles.SetError(textBox, Resources.ErrorCharsFileName);
            }

            if (!_isChangedText) return;
            // Math.Max keeps the caret at 0 when the rejected character was typed at the very
            // start.
            textBox.SelectionStart = Math.Max(_selectionIndex, 0);
            _isChangedText = false;
        }

        /// <summary>
        /// Replaces each character found in InvalidFileNameChars with '_', turns an empty result
        /// into "_", and then forces the extension ext.
        /// </summary>
        private static string StringToFileNameWithExtension(string str, string ext)
        {
            var builder = new StringBuilder();
            foreach (var c in str.ToCharArray())
            {
                builder.Append(InvalidFileNameChars.Contains(c)
                    ? '_'
                    : c);
            }

            var fileName = builder.Length != 0
                ? builder.ToString()
                : "_";

            // The comparison is case-sensitive, so an extension differing only in case is
            // replaced; Path.ChangeExtension swaps only the last extension, so "a.b" becomes "a"
            // plus ext and "logic.txt" becomes "logic" plus ext.
            if (string.Compare(Path.GetExtension(fileName), ext) != 0)
                fileName = Path.ChangeExtension(fileName, ext);

            return fileName;
        }

        private void txtBxDeliveryName_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null)
                return;
            if (!(sender is TextBox textBox)) return;

            if (CZGConfig.CzgVersion >= "4.5.0.9")
            {
                if (ValidateValues(textBox.Text))
                    ChangeDeliveryName(textBox.Text);
                else
                    textBox.Text = CZGConfig.Client.DeliveryName;
            }
            else
            {
                textBox.Text = (textBox.Text ?? string.Empty).Trim();
                ChangeDeliveryName(textBox.Text);
            }
        }

        private void txtBxProtectObject_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null)
                return;
            if (!(sender is TextBox textBox)) return;

            // A rejected value puts the stored ProtectObject back into the box instead of keeping
            // the bad text.
            if (ValidateProtectObjectValues(textBox.Text))
            {
                textBox.Text = (textBox.Text ?? string.Empty).Trim();
                ChangeProtectObject(((TextBox)sender).Text);
            }
            else
                textBox.Text = CZGConfig.Client.ProtectObject;
        }

        private void txtBxCabinetName_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null)
                return;
            if (!(sender is TextBox textBox)) return;

            // The box shows the trimmed text, and that trimmed text is what gets applied.
            textBox.Text = (textBox.Text ?? string.Empty).Trim();
            ChangeCabinetName(((TextBox)sender).Text);
        }

        private void cmbBxHalfSet_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectedIndex is cast straight to EHalf, so the combo box items must be listed in
            // the order of the EHalf numeric values.
            ChangeEHalf((EHalf)((ComboBox)sender).SelectedIndex);
        }

        private void cmbBxProtVc_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ChangeVoltageClass(((ComboBox)sender).SelectedIndex);
        }

        private void txtBxCabinetNumber_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null) return;

            var textBox = (TextBox)sender;
            // ushort.TryParse accepts only 0 to 65535; "70000", "-1" or "" fail, leave the stored
            // number unchanged and show the range message, whose wording depends on CzgVersion.
            if (ushort.TryParse(textBox.Text, out var iRes))
            {
                // An empty string clears any earlier error on this box.
                errorProvider1.SetError(textBox, "");
                ChangeCabinetNumber(iRes);
            }
            else
            {
                if (CZGConfig.CzgVersion >= "4.5.0.7")
                    errorProvider1.SetError(textBox, string.Format(Resources.CzgConfigSettingsView2_txtBxCabinetNumber_Validated_Неверно_введён_заводской_номер_терминала__Введите_целое_число_в_диапазоне___0___1__, (ushort)0, (ushort)65535));
                else
                    errorProvider1.SetError(textBox, string.Format(Resources.CzgConfigSettingsView2_txtBxCabinetNumber_Validated_Неверно_введён_номер_шкафа__Введите_целое_число_в_диапазоне___0___1__, (ushort)0, (ushort)65535));
            }
        }

        private void txtBxUniqCabinetNumber_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null) return;

            var textBox = (TextBox)sender;
            // An empty box stands for 0.
            if (string.IsNullOrEmpty(textBox.Text))
            {
                errorProvider1.SetError(textBox, "");
                ChangeUniqCabinetNumber(0);
                return;
            }

            if (ushort.TryParse(textBox.Text, out var result))
            {
                errorProvider1.SetError(textBox, "");
                ChangeUniqCabinetNumber(result);
                // A parsed zero, e.g. from "0" or "000", is shown as an empty box, matching the
                // empty-means-zero rule above.
                if (result == 0)
                    txtBxUniqCabinetNumber.Text = string.Empty;
            }
            else
            {
                // Same range check as the cabinet number; only the message wording depends on the
                // version.
                if (CZGConfig.CzgVersion >= "4.5.0.7")
                {
                    errorProvider1.SetError(textBox,
                        string.Format(
                            Resources
                                .CzgConfigSettingsView2_txtBxUniqCabinetNumber_Validated_Неверно_введён_заводской_номер_шкафа__Введите_целое_число_в_диапазоне___0___1___,
                            (ushort)0, (ushort)65535));
                }
                else
                {
                    errorProvider1.SetError(textBox,
                        string.Format(
                            Resources
                                .CzgConfigSettingsView2_txtBxUniqCabinetNumber_Validated_Неверно_введён_уникальный_номер_шкафа__Введите_целое_число_в_диапазоне___0___1__,
                            (ushort)0, (ushort)65535));
                }
            }
        }

        private void dtGrdVwProtectSubObjects_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // The grid's new-row placeholder has no list entry yet, so a row added there is
            // appended at Count; any other row inserts at its own index.
            var insIndex = e.Row.IsNewRow ? CZGConfig.Client.ProtectSubObjects.Count : e.Row.Index;
            AddProtectSubObject(insIndex);
        }

        private void dtGrdVwProtectSubObjects_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Relies on each row's Tag holding the CzgProtectSubObject shown in that row.
            RemoveProtectSubObject((CzgProtectSubObject)e.Row.Tag);
        }

        private void dtGrdVwProtectSubObjects_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex is a header cell, and the new-row placeholder has no list item,
            // so both are ignored.
            if (e.RowIndex < 0) return;

            var gridView = (DataGridView)sender;
            if (gridView.Rows[e.RowIndex].IsNewRow) return;
            var protSubObj = CZGConfig.Client.ProtectSubObjects[e.RowIndex];
            // Column 1 holds the name and column 2 the short name; edits in other columns are not
            // stored.
            if (e.ColumnIndex == 1)
                ChangeProtectSubObjectName(protSubObj, (string)gridView[e.ColumnIndex, e.RowIndex].Value);
            else if (e.ColumnIndex == 2)
                ChangeProtectSubObjectShortName(protSubObj, (string)gridView[e.ColumnIndex, e.RowIndex].Value);
        }

        private void protectObjectDatagridView_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Same new-row rule as the sub-object grid, applied to ProtectObjectList.
            var insIndex = e.Row.IsNewRow ? CZGConfig.Client.ProtectObjectList.Count : e.Row.Index;
            AddProtectObject(insIndex);
        }

        private void protectObjectDatagridView_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            RemoveProtectObject((CzgProtectObject)e.Row.Tag);
        }

        private void protectObjectDatagridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells and the new-row placeholder are ignored; only column 0, the name, is
            // stored.
            if (e.RowIndex < 0) return;

            var gridView = (DataGridView)sender;
            if (gridView.Rows[e.RowIndex].IsNewRow) return;
            var protObj = CZGConfig.Client.ProtectObjectList[e.RowIndex];
            if (e.ColumnIndex == 0)
                ChangeProtectObjectName(protObj, (string)gridView[e.ColumnIndex, e.RowIndex].Value);
        }

        /// <summary>
        /// The timer is stopped first so a pending tick for a previously shown box does not fire;
        /// its Tag records which box the tooltip belongs to for the Tick handler.
        /// </summary>
        public void SetToolTipText(TextBox textBox, string toolTip)
        {
            this.timer1.Stop();
            this.toolTip1.SetToolTip(textBox, toolTip);
            this.timer1.Tag = textBox;
            this.timer1.Enabled = true;
            this.timer1.Start();
        }

        private void txtBxFuncSchVers_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null) return;
            var textBox = (TextBox)sender;
            // Accepts zero and positive integers that fit in an int; "-3" or "1.5" show the error
            // and change nothing.
            if (int.TryParse(textBox.Text, out var result) && result >= 0)
            {
                errorProvider1.SetError(textBox, "");
                ChangeFuncSchVer(result);
            }
            else
                errorProvider1.SetError(textBox, Resources.CzgConfigSettingsView2_txtBxFuncSchVers_Validated_Неверно_указана_версия_функциональной_схемы__Введите_целое_положительное_число_);
        }

        private void ChangeFuncSchVer(int newValue)
        {
            // An unchanged number issues no command.
            if (newValue == CZGConfig.Client.VerFs)
                return;

            // транзакция
            var transName = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeFuncSchVer_Изменение_номера_функциональной_схемы, "");
            ExecuteCommand(new CzgCommand(transName)
            {
                Action = () => { CZGConfig.Client.VerFs = newValue; }
            });
        }

        private void txtBxConfVers_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null) return;
            var textBox = (TextBox)sender;
            // Same rule as the functional scheme version: zero or a positive int is accepted,
            // anything else only shows an error.
            if (int.TryParse(textBox.Text, out var result) && result >= 0)
            {
                errorProvider1.SetError(textBox, "");
                ChangeConfVer(result);
            }
            else
                errorProvider1.SetError(textBox, Resources.CzgConfigSettingsView2_txtBxConfVers_Validated_Неверно_указана_версия_конфигурации__Введите_целое_положительное_число_);
        }


        private void ChangeConfVer(int newValue)
        {
            // An unchanged number issues no command.
            if (newValue == this.CZGConfig.Client.VerConfGlobal)
                return;

            // транзакция
            var transName = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeConfVer_Изменение_номера_конфигурации, "");
            ExecuteCommand(new CzgCommand(transName)
            {
                Action = () => { CZGConfig.Client.VerConfGlobal = newValue; }
            });
        }

        private void ChangeHwRev(string newValue)
        {
            // Plain string equality; an unchanged revision issues no command.
            if (newValue == CZGConfig.Client.HwRev)
                return;

            // транзакция
            var transName = Resources.CzgConfigSettingsView2_ChangeHwRev;
            ExecuteCommand(new CzgCommand(transName)
            {
                Action = () => { CZGConfig.Client.HwRev = newValue; }
            });
        }

        private void txtBX_FSdescrRU_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null) return;
            var textBox = (TextBox)sender;
            // The description is applied as typed, without ValidateValues or trimming.
            ChangeFSDescrRU(textBox.Text);
        }

        private void ChangeFSDescrRU(string newValue)
        {
            // An unchanged description issues no command.
            if (newValue == CZGConfig.Client.VerFsDescriptionRu)
                return;

            // транзакция
            var transName = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeFSDescrRU_Изменения_коментария_к_ФС_на_русском, "");
            ExecuteCommand(new CzgCommand(transName)
            {
                Action = () => { CZGConfig.Client.VerFsDescriptionRu = newValue; }
            });
        }

        private void txtBX_FSdescrEN_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null) return;
            var textBox = (TextBox)sender;
            // One box edits a different field depending on the UI culture: a culture name starting
            // with "es" stores the Spanish description, any other stores the English one.
            if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es"))
                ChangeFSDescrES(textBox.Text);
            else
                ChangeFSDescrEN(textBox.Text);
        }

        /// <summary>
        /// Issues a command on each call, even when newValue equals the stored VerFsDescriptionEn.
        /// </summary>
        private void ChangeFSDescrEN(string newValue)
        {
            // транзакция
            var transName = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeFSDescrEN_Изменения_коментария_к_ФС_на_английском, "");
            ExecuteCommand(new CzgCommand(transName)
            {
                Action = () => { CZGConfig.Client.VerFsDescriptionEn = newValue; }
            });
        }

        /// <summary>
        /// Issues a command on each call, even when newValue equals the stored VerFsDescriptionEs.
        /// </summary>
        private void ChangeFSDescrES(string newValue)
        {
            // транзакция
            var transName = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeFSDescrEN_Изменения_коментария_к_ФС_на_испанском, "");
            ExecuteCommand(new CzgCommand(transName)
            {
                Action = () => { CZGConfig.Client.VerFsDescriptionEs = newValue; }
            });
        }

        private void textBoxHwRev_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null) return;
            var textBox = (TextBox)sender;
            // Applied as typed; ChangeHwRev skips the command when the revision is unchanged.
            ChangeHwRev(textBox.Text);
        }

        private void textBoxTerminalName_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null) return;
            var textBox = (TextBox)sender;
            ChangeTerminalName(textBox.Text);
        }

        private void ChangeTerminalName(string newValue)
        {
            if (newValue == CZGConfig.Client.Name || CZGConfig.CzgVersion < "4.5.0.7") return;

            // транзакция
            ExecuteCommand(new CzgCommand(Resources.CzgConfigSettingsView2_ChangeTerminalName_Изменение_имени_терминала)
            {
                Action = () => { CZGConfig.Client.Name = newValue; }
            });
        }

        private void txtBoxTerEnSystem_Validated(object sender, EventArgs e)
        {
            var textBox = (TextBox)sender;
            if ((this.CZGConfig != null) && (textBox != null))
            {
                // A rejected value is replaced in the box by the stored TerEnSystem.
                if (ValidateValues(textBox.Text))
                    this.ChangeTerEnSystem(textBox.Text);
                else
                    textBox.Text = this.CZGConfig.Client.TerEnSystem;
            }
        }

        private void ChangeTerEnSystem(string newValue)
        {
            // An unchanged value issues no command.
            if (newValue == this.CZGConfig.Client.TerEnSystem) return;

            ExecuteCommand(new CzgCommand(Resources.CzgConfigSettingsView2_ChangingTerritorialEnergySystem)
            {
                Action = () => { this.CZGConfig.Client.TerEnSystem = newValue; }
            });
        }

        private void txtBoxSubElEnIndustry_Validated(object sender, EventArgs e)
        {
            var textBox = (TextBox)sender;
            if ((this.CZGConfig != null) && (textBox != null))
            {
                // A rejected value is replaced in the box by the stored SubElEnIndustry.
                if (ValidateValues(textBox.Text))
                    this.ChangeSubElEnIndustry(textBox.Text);
                else
                    textBox.Text = this.CZGConfig.Client.SubElEnIndustry;
            }
        }

        private void ChangeSubElEnIndustry(string newValue)
        {
            // An unchanged value issues no command.
            if (newValue == this.CZGConfig.Client.SubElEnIndustry) return;

            ExecuteCommand(new CzgCommand(Resources.CzgConfigSettingsView2_ChangingSubjectElectricEnergyIndustry)
            {
                Action = () => { this.CZGConfig.Client.SubElEnIndustry = newValue; }
            });
        }

        /// <summary>
        /// Returns true for empty or null text, otherwise checks length and then characters,
        /// showing an error box and returning false on the first failure; callers respond by
        /// restoring the stored value.
        /// </summary>
        private bool ValidateValues(string str)
        {
            if (string.IsNullOrEmpty(str))
                return true;
            // A UI culture whose name starts with "ru" allows Cyrillic letters, any other allows
            // Latin letters; digits, whitespace and '-' are allowed in both. For example, "Сеть-1"
            // passes only under a Russian UI culture.
            var isRussian = Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ru", StringComparison.InvariantCultureIgnoreCase);
            var regexPattern = isRussian
                ? "^[\\sа-яА-Я0-9 -]+$"
                : "^[\\sa-zA-Z0-9 -]+$";

            // The length check runs before the pattern, so an over-long string reports only the
            // length message.
            if (str.Length > MaxStringLength)
            {
                Melrevio.Common.Common.ShowError(string.Format(Resources.CzgConfigSettingsView2l_MaximumLengthCharacter, MaxStringLength));
                return false;
            }

            var match = Regex.Match(str, regexPattern);
            if (!match.Success)
            {
                // The message lists the allowed character ranges for the same culture that chose
                // the pattern.
                var message = isRussian
                    ? Resources.CzgConfigSettingsView2_ValidСhar + " [а..я], [А..Я], [0..9], [' ', '-']"
                    : Resources.CzgConfigSettingsView2_ValidСhar + " [a..z], [A..Z], [0..9], [' ', '-']";
                Melrevio.Common.Common.ShowError(message);
                return false;
            }

            return true;
        }
    }
}
