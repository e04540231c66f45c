/*
 * Fills the customer-information part of the configuration settings view from CZGConfig.Client and
 * shows or hides fields by the configuration's version. It colors each field whose parameter
 * reports IsChanged. Each user edit becomes a CzgCommand: its Action writes the new value to the
 * client, its AfterExecute handler (and sometimes AfterUndo) writes the model value back into the
 * control, and ExecuteCommand runs it. SetEventNameChanged hooks the client's NameChanged event so
 * that a name change reruns UpdateInfoCustomer and then UpdateColorIsChanged. Other methods fill
 * the additional-information and manufacturer grids, and ApplyLicensePermissions enables or shows
 * controls by generator license flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using Melrevio.CZGLib;
using WeifenLuo.WinFormsUI.Docking;
using NLog;

namespace Melrevio.CZGForms
{
    public partial class CzgConfigSettingsView2 : CzgDocumentView2
        {
        /// <summary>
        /// Copies client values into the controls, gated by version checks. It also writes
        /// DateFactoryTerm and DateReleaseTerm back onto the client, so it changes the model as
        /// well as the view. When is4511Version is true, the voltage-class and energy-system fields
        /// are shown whatever the version checks give.
        /// </summary>
        private void UpdateInfoCustomer(bool is4511Version)
            {
            //Объект энергетики
            txtBxDeliveryName.Text = CZGConfig.Client.DeliveryName;

            //Защищаемый объект
            txtBxProtectObject.Text = CZGConfig.Client.ProtectObject;

            //Дата изготовления терминала
            var czgDateFactoryTerm = CZGConfig.Client.czgDateFactoryTerm;
            // A year of 0 in the stored terminal dates means unset. DateTime cannot hold year 0,
            // so both dates fall back to DateTime(1, 1, 1) instead.
            var czgDateReleaseTerm = CZGConfig.Client.czgDateReleaseTerm;
            // The factory date keeps only month and year, and its day is always forced to 1. For
            // example, stored month 7 of year Y becomes the first of month 7 and shows as "07."
            // followed by Y.
            CZGConfig.Client.DateFactoryTerm = czgDateFactoryTerm.Year != 0
                ? new DateTime(czgDateFactoryTerm.Year, czgDateFactoryTerm.Month, 1)
                : new DateTime(1, 1, 1);
            CZGConfig.Client.DateReleaseTerm = czgDateReleaseTerm.Year != 0
                ? new DateTime(czgDateReleaseTerm.Year, czgDateReleaseTerm.Month, czgDateReleaseTerm.Day)
                : new DateTime(1, 1, 1);
            // InvariantCulture makes the displayed digits and format independent of the UI
            // culture.
            textBoxDateFactoryTerm.Text = CZGConfig.Client.DateFactoryTerm.ToString(("MM.yyyy"), CultureInfo.InvariantCulture);
            textBoxDateRelease.Text = CZGConfig.Client.DateReleaseTerm.ToString(("dd.MM.yyyy"), CultureInfo.InvariantCulture);

            // название защиты и название терминала
            if (CZGConfig.CzgVersion >= $"{4}.{5}.0.7")
            {
            //Название терминала
            textBoxTerminalName.Text = CZGConfig.Client.Name;

            //Название защиты
            txtBxCabinetName.Text = CZGConfig.Client.CubicleName;

            lblTermFactoryNum.Text = Resources.CzgConfigSettingsView2_OnUpdatingView_Cabinet_serial_number;
                lblTermNum.Text = Resources.CzgConfigSettingsView2_OnUpdatingView_Terminal_serial_number;
            }
            else
            {
                //Название защиты
                txtBxCabinetName.Text = CZGConfig.Client.Name;
                labelTerminalName.Visible = textBoxTerminalName.Visible = false;

            }
            if ((CZGConfig.CzgVersion >= $"{4}.{5}.0.9" &&
                    CZGConfig.CzgVersion != "5.0.0.0" &&
                    CZGConfig.Client.IsControlSignalNameSupported) || is4511Version)
            {
                // Index 0 is selected first so the combo has a defined selection before
                // SelectedItem is set to the client's voltage class.
                cmbBxProtVc.SelectedIndex = 0;
                lbProtVc.Visible = cmbBxProtVc.Visible = true;
                cmbBxProtVc.SelectedItem = CZGConfig.Client.VoltageClass;
            }
            else
            {
                lbProtVc.Visible = cmbBxProtVc.Visible = false;
            }

            //Номер терминала в защите/№ терминала
            cmbBxHalfSet.SelectedIndex = (int)CZGConfig.Client.Half;

            // The cabinet number comes straight from the model, so any validation error left on
            // the text box is cleared.
            txtBxCabinetNumber.Text = CZGConfig.Client.Num.ToString(CultureInfo.CurrentCulture);
                errorProvider1.SetError(txtBxCabinetNumber, string.Empty);


            //Уникальный номер терминала/Заводской номер терминала
            if (CZGConfig.Client.UniqueNum == 0)
                txtBxUniqCabinetNumber.Text = string.Empty;
            else
                txtBxUniqCabinetNumber.Text = CZGConfig.Client.UniqueNum.ToString(CultureInfo.CurrentCulture);

            //Версия схемы ФПО
            if (CZGConfig.Versions[CZGVersionType.CZG] >= "4.3.0.0")
                {
                txtBxFuncSchVers.Text = CZGConfig.Client.VerFs.ToString(CultureInfo.CurrentCulture);
                txtBX_FSdescrRU.Text = CZGConfig.Client.VerFsDescriptionRu;
                // The "EN" box shows the Spanish description when the UI culture name starts with
                // "es" (for example "es-ES"). In every other culture it shows the English
                // description.
                txtBX_FSdescrEN.Text = Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es")
                    ? CZGConfig.Client.VerFsDescriptionEs
                    : CZGConfig.Client.VerFsDescriptionEn;
			
            //Общая версия конфигурации
            txtBxConfVers.Text = CZGConfig.Client.VerConfGlobal.ToString(CultureInfo.CurrentCulture);
                }
                else
                {
            label8.Visible = lblCfgVer.Visible = label16.Visible = label17.Visible = 
                        txtBxFuncSchVers.Visible = txtBxConfVers.Visible =
                        txtBX_FSdescrRU.Visible = txtBX_FSdescrEN.Visible = false;
		}

            // Clears any leftover validation error on the unique-number box. A UniqueNum of 0 is
            // shown above as an empty box rather than "0".
            errorProvider1.SetError(txtBxUniqCabinetNumber, string.Empty);


            //Версия апаратных средств терминала
            if (CZGConfig.CzgVersion >= $"{4}.{5}.0.3")
                textBoxHwRev.Text = CZGConfig.Client.HwRev;
            else
                lblHwConf.Visible = textBoxHwRev.Visible = false;
            
            if ((CZGConfig.CzgVersion >= $"{4}.{5}.0.9" && CZGConfig.Client.IsControlSignalNameSupported) || is4511Version)
                {
                //системы, контролируемой/управляемой терминалом
                    labelTerEnSystem.Visible = labelSubElEnIndustry.Visible = txtBoxTerEnSystem.Visible = txtBoxSubElEnIndustry.Visible =
                //Отрасль электроэнергетики
                        labelTerEnSystem.Visible = labelSubElEnIndustry.Visible = txtBoxTerEnSystem.Visible = txtBoxSubElEnIndustry.Visible = true;
                // The text is filled only in this branch. When hidden, the boxes keep whatever
                // text they had.
                txtBoxTerEnSystem.Text = CZGConfig.Client.TerEnSystem;
                txtBoxSubElEnIndustry.Text = CZGConfig.Client.SubElEnIndustry;
                }
                else
                {
                //системы, контролируемой/управляемой терминалом
                    labelTerEnSystem.Visible = labelSubElEnIndustry.Visible = txtBoxTerEnSystem.Visible = txtBoxSubElEnIndustry.Visible = 
                //Отрасль электроэнергетики
                        labelTerEnSystem.Visible = labelSubElEnIndustry.Visible = txtBoxTerEnSystem.Visible = txtBoxSubElEnIndustry.Visible = false;
            }
            }

        /// <summary>
        /// Unsubscribing before subscribing keeps at most one NameChanged handler from this view on
        /// the client, however often this is called.
        /// </summary>
        private void SetEventNameChanged()
            {
            CZGClient czgClient = CZGConfig.Client;
            czgClient.NameChanged -= NameChanged;
            czgClient.NameChanged += NameChanged;
            }

        /// <summary>
        /// Reacts to a client name change by refreshing all customer fields and then their change
        /// colors, in that order, so colors match the freshly written text.
        /// </summary>
        private void NameChanged(object sender, CzgEventArgs e)
            {
            // Is4511Not5000 is passed as the flag that forces the voltage-class and energy-system
            // fields to show.
            UpdateInfoCustomer(CZGConfig.Is4511Not5000);
            UpdateColorIsChanged();
            }

        /// <summary>
        /// Each field's fore color shows whether its client parameter is marked changed:
        /// ChangedCellForeColor if IsChanged, else ReadOnlyCellForeColor.
        /// </summary>
        private void UpdateColorIsChanged()
        {
            var changedCellColor = Features.ChangedCellForeColor;
            var readOnlyCellForeColor = Features.ReadOnlyCellForeColor;

            txtBxDeliveryName.ForeColor = CZGConfig.Client.DeliveryName_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;
            txtBxProtectObject.ForeColor = CZGConfig.Client.ProtectObject_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;
                // The terminal-name box always follows Name_Param, whatever the version.
                textBoxTerminalName.ForeColor = CZGConfig.Client.Name_Param.IsChanged ? changedCellColor : readOnlyCellForeColor;
            if (CZGConfig.CzgVersion >= $"{4}.{5}.0.7")
                {
                txtBxCabinetName.ForeColor = CZGConfig.Client.CubicleName_Param.IsChanged ? changedCellColor : readOnlyCellForeColor;
                }
                else
                {
                    txtBxCabinetName.ForeColor = CZGConfig.Client.Name_Param.IsChanged ? changedCellColor : readOnlyCellForeColor;
                }
            textBoxHwRev.ForeColor = CZGConfig.Client.HwRev_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;
            txtBoxTerEnSystem.ForeColor = CZGConfig.Client.TerEnSystem_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;
            txtBoxSubElEnIndustry.ForeColor = CZGConfig.Client.SubElEnIndustry_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;
            txtBxUniqCabinetNumber.ForeColor = CZGConfig.Client.UniqueNum_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;
            txtBxCabinetNumber.ForeColor = CZGConfig.Client.Num_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;

            txtBxFuncSchVers.ForeColor = CZGConfig.Client.VerFs_Param.IsChanged
                    ? changedCellColor
                    : readOnlyCellForeColor;
            txtBX_FSdescrRU.ForeColor = CZGConfig.Client.VerFsDescriptionRu_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;
            // The EN description box is colored from the English parameter even when it shows the
            // Spanish text.
            txtBX_FSdescrEN.ForeColor = CZGConfig.Client.VerFsDescriptionEn_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;
            

            txtBxConfVers.ForeColor = CZGConfig.Client.VerConfGlobal_Param.IsChanged
                ? changedCellColor
                : readOnlyCellForeColor;
            }

        /// <summary>
        /// Rebuilds the additional-information grid with one row per list entry, storing each entry
        /// in its row's Tag.
        /// </summary>
        private void AdditionalInfoUpdate()
            {
            CzgAdditionalInformationList additionalInfoList = CZGConfig.AdditionalInformationList;

            int count = additionalInfoList.Count;
            // Setting RowCount to the list count drops extra rows or adds missing ones before the
            // cells are filled.
            dtGrdAdditionalInfo.RowCount = count;
            clmnNumber.ReadOnly = true;
            clmnNumber.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
            for (int i = 0; i < count; i++)
                {
                dtGrdAdditionalInfo.Rows[i].Tag = additionalInfoList[i];

                // The number column is 1-based: list index 0 shows as 1.
                dtGrdAdditionalInfo[clmnNumber.Index, i].Value = i + 1;
                DataGridViewCell cellParameter = dtGrdAdditionalInfo[clmnParameter.Index, i];
                DataGridViewCell cellValue = dtGrdAdditionalInfo[clmnValue.Index, i];
                // The stored IEC 61850 attribute is cast to Attribute61850InfoType, and its
                // ToString() name is shown in the attribute column.
                var attribChar61850 =(Attribute61850InfoType) additionalInfoList[i].Atrib61850IEC;
                // Only entries marked NotIecSupported keep an editable parameter name. Any other
                // attribute locks it.
                bool isReadOnly = attribChar61850 != Attribute61850InfoType.NotIecSupported;
                cellParameter.Value = additionalInfoList[i].Parameter;
                dtGrdAdditionalInfo[clmnValue.Index, i].Value = additionalInfoList[i].ParameterValue;
                dtGrdAdditionalInfo[clmnAttribyteValue.Index, i].Value = attribChar61850.ToString();
                cellParameter.ReadOnly = isReadOnly;
                cellParameter.Style.BackColor = cellParameter.ReadOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;
                // The value cell follows the same lock, except under the FreeRPAInt license. For
                // example, an IEC-bound entry has a locked value under any other license but an
                // editable value under FreeRPAInt.
                cellValue.ReadOnly = isReadOnly && License != CzgGeneratorLicense.FreeRPAInt;
                cellValue.Style.BackColor = cellValue.ReadOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;
                }
            }

        /// <summary>
        /// Fills the single column of the manufacturer grid with each entry's Data, sized to the
        /// list count.
        /// </summary>
        private void ManufacterInfoUpdate()
        {
            var list = CZGConfig.ManufacterInformationList;
            int count = list.Count;
            dtGrdManufacterInfo.RowCount = count;
            for (int i = 0; i < count; i++)
                dtGrdManufacterInfo[0, i].Value = list[i].Data;
        }

        /// <summary>
        /// Restores manufacturer information through ExecuteCommand, named by the
        /// UpdateManufacturInfo resource, so the change runs like the other commands.
        /// </summary>
        private void ManufacterInfoDefault()
        {
            ExecuteCommand(Resources.UpdateManufacturInfo, () => { CZGConfig.UpdateManufacture(); });
        }

        /// <summary>
        /// allGenerator is true for the All or Full generator versions. Several assignments below
        /// share one value through chained '='.
        /// </summary>
        protected override void ApplyLicensePermissions()
        {
            base.ApplyUserPermissions();
            bool allGenerator = IsAllGeneratorVersion || IsFullGeneratorVersion;
            this.dtGrdManufacterInfo.ReadOnly = !IsAllGeneratorVersion;
            this.dtGrdManufacterInfo.DefaultCellStyle.BackColor = this.IsAllGeneratorVersion ? Features.ReadWriteCellBackColor : Features.ReadOnlyCellBackColor;
            labelTerEnSystem.Enabled = txtBoxTerEnSystem.Enabled = txtBoxSubElEnIndustry.Enabled = labelSubElEnIndustry.Enabled = allGenerator;
            textBoxLogicSchemeFileName.Enabled = textBoxSlowLogicSchemeFileName.Enabled = textBoxElectricityMeteringFileName.Enabled = textBoxIec61850Model.Enabled = txtBxLogicFileName.Enabled =
                allGenerator;
            textBoxFlexLogicName.Enabled = IsAllGeneratorVersion;
            // textBoxIec61850Model.Enabled was already set from allGenerator above. This later
            // assignment is the one that takes effect.
            textBoxIec61850Model.Enabled =
                !IsFreeRPAIntGeneratorVersion && !IsFreeBCIntGeneratorVersion && !IsNoneGeneratorVersion;
            txtBxCabinetName.Enabled = !IsFreeGeneratorVersion &&
                                       !IsProGeneratorVersion &&
                                       !IsNoneGeneratorVersion;
            txtBxUniqCabinetNumber.Enabled = txtBxCabinetNumber.Enabled =
                !IsFreeGeneratorVersion &&
                !IsProGeneratorVersion &&
                !IsNoneGeneratorVersion;
            txtBxFuncSchVers.Enabled = txtBX_FSdescrRU.Enabled = txtBX_FSdescrEN.Enabled = txtBxConfVers.Enabled = textBoxHwRev.Enabled =
                cmbBxHalfSet.Enabled = textBoxTerminalName.Enabled = allGenerator || IsFreeBCGeneratorVersion;
            // Some of these controls are also hidden by UpdateInfoCustomer's version checks, so
            // their final visibility depends on which of the two methods ran last.
            lblTermNum.Visible = txtBxCabinetNumber.Visible =
                label13.Visible = cmbBxHalfSet.Visible =
                    lblCfgVer.Visible = txtBxConfVers.Visible =
                        lblHwConf.Visible =
                            textBoxHwRev.Visible =
                IsFreeBCGeneratorVersion ||
                IsFreeGeneratorVersion ||
                IsProGeneratorVersion ||
                allGenerator;
            textBoxDateFactoryTerm.Enabled = btnDefault.Enabled = allGenerator;
            buttonDateFactoryTerm.Enabled = (!IsFullGeneratorVersion ||
            !(CZGConfig.CzgVersion == "4.5.1.1")) && allGenerator;
        }

        #region пользовательские методы

        /// <summary>
        /// Reports that this view implements the CZG command template.
        /// </summary>
        public override bool IsCzgCommandsTemplateRealized => true;

        /// <summary>
        /// An ordinal comparison returns early when the text is unchanged, so no command is
        /// created. Otherwise the command sets DeliveryName, and both execute and undo copy the
        /// model value back into the box.
        /// </summary>
        private void ChangeDeliveryName(string newValue)
        {
            if (string.CompareOrdinal(newValue, CZGConfig.Client.DeliveryName) == 0) return;
            // The name is formatted with an empty argument array, so the resource text is used as
            // it stands.
            string name = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangingObjectElectricEnergyIndustry, new object[0]);
            var czgCommand1 = new CzgCommand(name);
            czgCommand1.Action = (() =>
            {
                CZGConfig.Client.DeliveryName = newValue;
            });
            czgCommand1.AfterExecute += ((sender, e) =>
            {
                txtBxDeliveryName.Text = CZGConfig.Client.DeliveryName;
            });
            czgCommand1.AfterUndo += ((sender, e) =>
            {
                txtBxDeliveryName.Text = CZGConfig.Client.DeliveryName;
            });
            CzgCommand czgCommand2 = czgCommand1;
            ExecuteCommand(czgCommand2);
        }

        private void ChangeProtectObject(string newValue)
        {
            if (string.CompareOrdinal(newValue, CZGConfig.Client.ProtectObject) == 0) return;
            // Same pattern as ChangeDeliveryName, applied to ProtectObject.
            string name = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeProtectObject_Изменение_защищаемых_объектов, "");
            var czgCommand1 = new CzgCommand(name);
            czgCommand1.Action = (() =>
            {
                CZGConfig.Client.ProtectObject = newValue;
            });
            czgCommand1.AfterExecute += ((sender, e) =>
            {
                txtBxProtectObject.Text = CZGConfig.Client.ProtectObject;
            });
            czgCommand1.AfterUndo += ((sender, e) =>
            {
                txtBxProtectObject.Text = CZGConfig.Client.ProtectObject;
            });
            CzgCommand czgCommand2 = czgCommand1;
            ExecuteCommand(czgCommand2);
        }

        private void ChangeCabinetName(string newValue)
        {
            bool czgVersionAbove4507 = CZGConfig.CzgVersion >= $"{4}.{5}.0.7";
            if (string.CompareOrdinal(newValue, czgVersionAbove4507 ? CZGConfig.Client.CubicleName : CZGConfig.Client.Name) == 0)
                return;
            string name = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeCabinetName_Изменение_имени_шкафа, "");
            var czgCommand1 = new CzgCommand(name);
            czgCommand1.Action = (() =>
            {
                if (czgVersionAbove4507)
                    CZGConfig.Client.CubicleName = newValue;
                else
                    CZGConfig.Client.Name = newValue;
            });
            czgCommand1.AfterExecute += ((sender, e) =>
            {
                txtBxCabinetName.Text = czgVersionAbove4507 ? CZGConfig.Client.CubicleName : CZGConfig.Client.Name;
            });
            czgCommand1.AfterUndo += ((sender, e) =>
            {
                txtBxCabinetName.Text = czgVersionAbove4507 ? CZGConfig.Client.CubicleName : CZGConfig.Client.Name;
            });
            CzgCommand czgCommand2 = czgCommand1;
            ExecuteCommand(czgCommand2);
        }
        private void ChangeEHalf(EHalf newValue)
            {
            // A negative value (for example -1 cast from a combo with no selection) or the current
            // half is ignored.
            if (newValue < 0 || newValue == CZGConfig.Client.Half) return;
                string name = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeEHalf_Изменение_полукомплекта, "");
            var czgCommand1 = new CzgCommand(name);
            czgCommand1.Action = (() =>
            {
                CZGConfig.Client.Half = newValue;
            });
            czgCommand1.AfterExecute += ((sender, e) =>
            {
                // After execution, the combo index is reset from the model's Half value.
                cmbBxHalfSet.SelectedIndex = (int)CZGConfig.Client.Half;
            });
            CzgCommand czgCommand2 = czgCommand1;
            ExecuteCommand(czgCommand2);
            }
        private void ChangeVoltageClass(int newValue)
            {
                // Index 0 in the combo stores class 0. Any positive index is looked up in
                // VoltageClass, and the stored number is compared with the client's current class.
                int value = newValue > 0 ? (int) VoltageClass[newValue] : 0;
            // A negative index never reaches the VoltageClass lookup, because the line above maps
            // it to 0 first. It is then rejected here along with values equal to the current
            // class.
            if (newValue < 0 || value == (int) CZGConfig.Client.VoltageClass) return;
                string name = string.Format(CultureInfo.CurrentCulture, Resources.TerminalSettingsView2_ChangeClassVoltage);
            var czgCommand1 = new CzgCommand(name);
            czgCommand1.Action = (() =>
            {
                    CZGConfig.Client.VoltageClass = value;
            });
            czgCommand1.AfterExecute += ((sender, e) =>
            {
                // The combo is restored by index (newValue), not by the stored class number.
                cmbBxProtVc.SelectedIndex = newValue;
            });
            CzgCommand czgCommand2 = czgCommand1;
            ExecuteCommand(czgCommand2);
            }
        private void ChangeCabinetNumber(int newValue)
        {
            if (newValue == CZGConfig.Client.Num) return;

            var terminalGde4507 = CZGConfig.CzgVersion >= $"{4}.{5}.0.7";
                    string msg1 = terminalGde4507
                        ? Resources.CzgConfigSettingsView2_ChangeCabinetNumber_Изменение_заводского_номера_терминала
                            : string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeCabinetNumber_Изменение_номера_шкафа, "");

            var czgCommand1 = new CzgCommand(msg1);
            czgCommand1.Action = (() =>
            {
                    CZGConfig.Client.Num = newValue;
            });
            czgCommand1.AfterExecute += ((sender, e) =>
            {
                    // ToString() with no argument uses the current culture, as UpdateInfoCustomer
                    // does.
                    txtBxCabinetNumber.Text = CZGConfig.Client.Num.ToString();
            });
            CzgCommand czgCommand2 = czgCommand1;
            ExecuteCommand(czgCommand2);
            }
        private void ChangeUniqCabinetNumber(int newValue)
        {
            if (newValue == CZGConfig.Client.UniqueNum) return;
            // As in ChangeCabinetNumber, the version picks only the command's name.
            var terminalGde4507 = CZGConfig.CzgVersion >= $"{4}.{5}.0.7";
                    string msg2 = terminalGde4507
                        ? Resources.CzgConfigSettingsView2_ChangeUniqCabinetNumber_Изменение_заводского_номера_шкафа
                            : string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_ChangeUniqCabinetNumber_Изменение_уникального_номера_шкафа, "");
            var czgCommand1 = new CzgCommand(msg2);
            czgCommand1.Action = (() =>
            {
                    CZGConfig.Client.UniqueNum = newValue;
            });
            czgCommand1.AfterExecute += ((sender, e) =>
            {
                // A UniqueNum of 0 is shown as an empty box, matching UpdateInfoCustomer.
                txtBxUniqCabinetNumber.Text =
                            CZGConfig.Client.UniqueNum == 0
                                ? string.Empty
                                : CZGConfig.Client.UniqueNum.ToString();
            });
            CzgCommand czgCommand2 = czgCommand1;
            ExecuteCommand(czgCommand2);
            }

        /// <summary>
        /// Removes the given protected sub-object from the client's ProtectObjectList inside a
        /// command. No refresh handler is attached here.
        /// </summary>
        private void RemoveProtectObject(CzgProtectObject protectObject)
        {
            string name;
            name = string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigSettingsView2_RemoveProtectObject_Удаление_защищаемого_подобъекта);
            var czgCommand1 = new CzgCommand(name);
            czgCommand1.Action = (() => CZGConfig.Client.ProtectObjectList.Remove(protectObject));
            CzgCommand czgCommand2 = czgCommand1;
            ExecuteCommand(czgCommand2);
        }
        #endregion
    }
}
