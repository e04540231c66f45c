/*
 * Checks cell edits in two grids, the logic element grid and the per-group settings grid, before
 * the grids accept them. One handler serves both grids: it works out which grid and column raised
 * the event, parses the typed text, and tests it against bounds from the selected element's view
 * model, the element's own parameters, and named entries in the configured limits list. Most
 * branches only set a message. At the end a non-empty message is shown, the edit is cancelled, and
 * both grids drop their pending edits. The element is always read from the logic element grid's
 * row at currentRowIndex, so group-grid edits are judged against whichever element is selected
 * there.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.Common;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Форма для просмотра и редактирования логической структуры устройства
    /// </summary>
    public partial class LogicElementsEditor2 : CzgDocumentView2
    {
        /// <summary>
        /// Only the first block, for the setting value column, stands alone. After it, a single
        /// if/else chain picks at most one branch by grid and column. Some branches cancel the edit
        /// directly, either without a message or before their own checks have run.
        /// </summary>
        private void dtGrdVwLogicElements_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Events whose row lies outside the grid that raised them, such as a row index of -1,
            // are let through unchecked.
            if (sender == dtGrdVwLogicElements && ((e.RowIndex < 0) || (e.RowIndex >= dtGrdVwLogicElements.RowCount)))
            {
                return;
            }
            if (sender == dgViewGroupSettings && ((e.RowIndex < 0) || (e.RowIndex >= dgViewGroupSettings.RowCount)))
            {
                return;
            }
            LogicElementViewModel elementVm;
            string message = null;
            var limitsList = CZGConfig.LZGConfig.LimitsList;
            // currentRowIndex refers to the logic element grid even when the event comes from the
            // group grid. A negative or stale index ends validation and accepts the edit.
            if (this.currentRowIndex >= this.dtGrdVwLogicElements.Rows.Count || currentRowIndex <0) return;
            try
            {
                // A bound item of another type makes the cast throw. The edit is then accepted
                // without checks.
                elementVm = (LogicElementViewModel)dtGrdVwLogicElements.Rows[this.currentRowIndex].DataBoundItem;
            }
            catch (Exception)
            {
                return;
            }

            // When the culture groups digits with commas, they are removed, so "1,500" is parsed
            // as 1500. Branches that parse e.FormattedValue directly do not get this stripping.
            var formattedValue = e.FormattedValue.ToString();
            if (NumberFormatInfo.CurrentInfo.NumberGroupSeparator == ",")
                formattedValue = formattedValue.Replace(",", "");


            // The setting value must parse as a double and fall within the view model's allowable
            // range. With 0..100, "150" gets the range message and "abc" the format message.
            if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnDtSettingValue.Index || sender == dgViewGroupSettings && e.ColumnIndex == this.clmnDtSettingValue_Group.Index)
            {
                double value;
                if (!DataParser.TryParseDouble(formattedValue, out value))
                {
                    message = Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Уставка_имеет_неверный_формат__Введите_неотрицательное_число_;
                }
                else if (value.NotInRange(new RealRange(elementVm.AllowableMinSettingValue, elementVm.AllowableMaxSettingValue)))
                {
                    message = String.Format(Resources.SettingMustBeInRange,
                        elementVm.AllowableMinSettingValue, elementVm.AllowableMaxSettingValue);
                }
            }

            // For any other element type the cast gives null, so the analog branch is skipped and
            // the chain tests the other columns.
            Melrevio.CZGLib.CZG2.Logic.AnalogConstant analogConstant = elementVm.LogicElement as Melrevio.CZGLib.CZG2.Logic.AnalogConstant;

            if (analogConstant != null && (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnAnalogConst.Index || sender == dgViewGroupSettings && e.ColumnIndex == this.clmnAnalogConst_Group.Index))
            {
                double settingVal;
                // Both bounds are inclusive here. With limits 0..10, 10 passes and 10.5 is
                // rejected, as is text that does not parse.
                if (!DataParser.TryParseDouble(formattedValue, out settingVal)
                    || settingVal < analogConstant.MinSettingValue
                    || settingVal > analogConstant.MaxSettingValue)
                    message = String.Format(Resources.ARMVectorsForm_dtGrdVectors_CellValidating_ValueMustBeInRange, analogConstant.MinSettingValue, analogConstant.MaxSettingValue);
            }
            else if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnMonostableConstantSettingValue.Index || sender == dgViewGroupSettings && e.ColumnIndex == this.clmnMonostableConstantSettingValue_Group.Index)
            {
                // The LE_TMO entry only decides whether the range test runs and which message is
                // used. The bounds themselves come from the view model. Without the entry, any
                // parseable number passes.
                LzgLimitRange limitRange = (LzgLimitRange)limitsList["LE_TMO"];
                double value;
                if (!DataParser.TryParseDouble(formattedValue, out value) || ((limitRange != null) && (value.NotInRange(new RealRange(elementVm.AllowableMinSettingValue, elementVm.AllowableMaxSettingValue)))))
                    message = limitRange != null ? String.Format(Resources.SettingMustBeInRange, elementVm.AllowableMinSettingValue, elementVm.AllowableMaxSettingValue) : Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Уставка_счётчика_имеет_неверный_формат__Введите_неотрицательное_целое_число_;
            }
            else if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnCounterSettingValue.Index || sender == dgViewGroupSettings && e.ColumnIndex == this.clmnCounterSettingValue_Group.Index)
            {
                // Counter settings must be whole numbers, so "2.5" fails parsing. A parsed value
                // is first checked against the LE_CH limit, if present, and then against the
                // element's allowable range; the first failing test supplies the message.
                var limitRange = (LzgLimitRange)limitsList["LE_CH"];
                int value;
                if (!int.TryParse(formattedValue, out value))
                {
                    message =
                        Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Уставка_счётчика_имеет_неверный_формат__Введите_неотрицательное_целое_число_;
                }
                else
                {
                    double doubleValue = value;
                    if ((limitRange != null) && doubleValue.NotInRange(new RealRange(limitRange.Min, limitRange.Max)))
                        message = String.Format(Resources.SettingMustBeInRange, limitRange.Min, limitRange.Max);
                    else if (doubleValue.NotInRange(new RealRange(elementVm.AllowableMinSettingValue, elementVm.AllowableMaxSettingValue)))
                        message = String.Format(Resources.SettingMustBeInRange, elementVm.AllowableMinSettingValue, elementVm.AllowableMaxSettingValue);
                }
            }
            else if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnChRomNMax.Index)
            {
                // Upper bound: maxCHromStepValue, replaced by the LE_CHrom_Nmax maximum when that
                // entry exists. Lower bound: NStart, lowered to the LE_CHrom_Ninit maximum, then
                // raised to the largest dead level. Example: NStart 5, Ninit max 10, dead levels
                // "3,7" give min(10,5)=5, then max 7, so the range is 7..maxValue.
                int maxValue = maxCHromStepValue;
                var maxLimit = limitsList["LE_CHrom_Nmax"] as LzgLimitRange;
                if (maxLimit != null) maxValue = (int)maxLimit.Max;
                int minValue = elementVm.ChRomNStart;
                var startLimit = limitsList["LE_CHrom_Ninit"] as LzgLimitRange;
                if (startLimit != null) minValue = Math.Min((int)startLimit.Max, minValue);
                var chrom = elementVm.LogicElement as ChRom;
                // For a non-ChRom element the list is null and the loop below runs over nothing.
                // Dead level entries that do not parse are skipped.
                var deadLevelsList = chrom == null ? null : chrom.DeadLevels_Param.Value.Split(',').ToList();
                foreach (string dl in deadLevelsList ?? Enumerable.Empty<string>())
                {
                    int val;
                    if (int.TryParse(dl, out val)) minValue = Math.Max(val, minValue);
                }
                int parsedValue;
                if (!int.TryParse(e.FormattedValue.ToString(), out parsedValue) || parsedValue < minValue || parsedValue > maxValue)
                    message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, minValue, maxValue);
            }
            else if (sender == dgViewGroupSettings && e.ColumnIndex == this.clmnChRomNMax_Group.Index)
            {
                // In the group grid the row index is used as the group index into the parameters,
                // so each row is checked against its own group's NStart and dead levels. The
                // element is cast to ChRom, and every dead level entry is parsed with Int32.Parse.
                int maxValue = maxCHromStepValue;
                var element = (ChRom)elementVm.LogicElement;
                var maxLimit = limitsList["LE_CHrom_Nmax"] as LzgLimitRange;
                if (maxLimit != null) maxValue = (int)maxLimit.Max;
                double minValue = element.NStart_Param.GetValue(e.RowIndex);
                var startLimit = limitsList["LE_CHrom_Ninit"] as LzgLimitRange;
                if (startLimit != null) minValue = Math.Min((int)startLimit.Max, minValue);
                var deadLevels = ((ChRom)elementVm.LogicElement).DeadLevels_Param.GetValue(e.RowIndex);
                if(!String.IsNullOrEmpty(deadLevels))
                deadLevels.Split(',').Each(deadLevelValue =>
                {
                    minValue = Math.Max(minValue, Int32.Parse(deadLevelValue));
                });
                int parsedValue;
                if (!int.TryParse(e.FormattedValue.ToString(), out parsedValue) || parsedValue < minValue || parsedValue > maxValue)
                    message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, minValue, maxValue);
                else if (!element.NMax_Param.HasGroups && (element.NMin_Param.HasGroups || element.DeadLevels_Param.HasGroups || element.NStart_Param.HasGroups))
                {
                    for (int iSuite = 0; iSuite < CZGConfig.SettingSuiteList.Count; iSuite++)
                    {
                        double newMinValue = Math.Max(element.NMin_Param.GetValue(iSuite), element.NStart_Param.GetValue(iSuite));
                        element.GetDeadLevels(iSuite).Split(new[]{ ',' }, StringSplitOptions.RemoveEmptyEntries).Each(dl => newMinValue = Math.Max(newMinValue, int.Parse(dl)));
                        if (parsedValue >= newMinValue) continue;
                        message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, newMinValue, maxValue);
                        break;
                    }
                }
            }
            else if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnChRomNMin.Index)
            {
                // Upper bound: NStart, capped by the LE_CHrom_Nmin maximum, then lowered to the
                // smallest dead level. The lower bound is fixed at 1. Example: NStart 8, dead
                // levels "5,9" give 1..5, so 6 is rejected.
                int maxValue = elementVm.ChRomNStart;
                var startLimit = limitsList["LE_CHrom_Nmin"] as LzgLimitRange;
                if (startLimit != null) maxValue = Math.Min((int)startLimit.Max, maxValue);
                var chrom = elementVm.LogicElement as ChRom;
                var deadLevelsList = chrom == null ? null : chrom.DeadLevels_Param.Value.Split(',').ToList();
                foreach (string dl in deadLevelsList ?? Enumerable.Empty<string>())
                {
                    int val;
                    if (int.TryParse(dl, out val)) maxValue = Math.Min(val, maxValue);
                } 
                int parsedValue;
                if (!int.TryParse(e.FormattedValue.ToString(), out parsedValue) || parsedValue > maxValue || parsedValue < 1)
                    message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, 1, maxValue);
            }
            else if (sender == dgViewGroupSettings && e.ColumnIndex == this.clmnChRomNMin_Group.Index)
            {
                int newValue;
                var element = (ChRom)elementVm.LogicElement;
                // Here the upper bound uses only this group's NStart and the limit. Dead levels
                // are checked separately below.
                double maxValue = element.NStart_Param.GetValue(e.RowIndex);
                var startLimit = limitsList["LE_CHrom_Nmin"] as LzgLimitRange;
                if (startLimit != null) 
                    maxValue = Math.Min((int)startLimit.Max, maxValue);
                if(!int.TryParse(e.FormattedValue.ToString(), out newValue) || newValue > maxValue || newValue < 1)
                    message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, 1, maxValue);
                else if (!element.NMin_Param.HasGroups && (element.NMax_Param.HasGroups || element.DeadLevels_Param.HasGroups || element.NStart_Param.HasGroups))
                {
                    for (int iSuite = 0; iSuite < CZGConfig.SettingSuiteList.Count; iSuite++)
                    {
                        double newMaxValue = Math.Min(element.NMax_Param.GetValue(iSuite), element.NStart_Param.GetValue(iSuite));
                        element.GetDeadLevels(iSuite).Split(new[]{ ',' }, StringSplitOptions.RemoveEmptyEntries).Each(dl => newMaxValue = Math.Min(newMaxValue, int.Parse(dl)));
                        if (newValue <= newMaxValue) continue;
                        message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, 1, newMaxValue);
                        break;
                    }
                }
                else if (element.DeadLevels.Split(',').Any(dl =>
                {
                    int i;
                    return int.TryParse(dl, out i) && i < newValue;
                }))
                {
                    message = String.Format(Resources.LogicSettingDeadLevelError, newValue);
                }
            }
            else if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnChRomNStart.Index)
            {
                // NStart must lie between NMin and NMax, each first lowered to the maximum of its
                // limit entry when that entry exists.
                int maxValue = elementVm.ChRomNMax;
                var maxLimit = limitsList["LE_CHrom_Nmax"] as LzgLimitRange;
                if (maxLimit != null) maxValue = Math.Min((int)maxLimit.Max, maxValue);
                int minValue = elementVm.ChRomNMin;
                var minLimit = limitsList["LE_CHrom_Nmin"] as LzgLimitRange;
                if (minLimit != null) minValue = Math.Min((int)minLimit.Max, minValue);
                int parsedValue;
                if (!int.TryParse(e.FormattedValue.ToString(), out parsedValue) || parsedValue.NotInRange(minValue, maxValue))
                    message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, minValue, maxValue);
            }
            else if (sender == dgViewGroupSettings && e.ColumnIndex == this.clmnChRomNStart_Group.Index)
            {
                // Despite its name, minValue holds the upper bound here and minValue2 the lower
                // one; the upper bound becomes the group's max value, capped by LE_CHrom_Nmax
                // when that limit exists.
                int minValue = elementVm.ChRomNMax;
                var maxLimit = limitsList["LE_CHrom_Nmax"] as LzgLimitRange;
                var element = (ChRom)elementVm.LogicElement;
                int maxValue = (int)element.NMax_Param.GetValue(e.RowIndex);
                minValue = maxLimit != null ? Math.Min((int)maxLimit.Max, maxValue) : maxValue;
                // The lower bound is this group's NMin, lowered to the LE_CHrom_Nmin maximum when
                // that entry exists.
                double minValue2 = element.NMin_Param.GetValue(e.RowIndex);
                var minLimit = limitsList["LE_CHrom_Nmin"] as LzgLimitRange;
                if (minLimit != null) minValue2 = Math.Min((int)minLimit.Max, minValue2);
                int parsedValue;
                if (!int.TryParse(e.FormattedValue.ToString(), out parsedValue) || parsedValue.NotInRange((int)minValue2, minValue))
                {
                    message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, minValue2, minValue);
                }
                else if (!element.NStart_Param.HasGroups && (element.NMax_Param.HasGroups || element.DeadLevels_Param.HasGroups || element.NMin_Param.HasGroups))
                {
                    for (int iSuite = 0; iSuite < CZGConfig.SettingSuiteList.Count; iSuite++)
                    {
                        double newMaxValue = element.NMax_Param.GetValue(iSuite);
                        if (maxLimit != null)
                            newMaxValue = Math.Min((int)maxLimit.Max, newMaxValue);
                        double newMinValue = element.NMin_Param.GetValue(iSuite);
                        if (minLimit != null)
                            newMinValue = Math.Min((int)minLimit.Max, newMinValue);
                        if (!parsedValue.NotInRange((int)newMinValue, (int)newMaxValue)) continue;
                        message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, 1, newMaxValue);
                        break;
                    }
                }
            }
            else if (sender == dgViewGroupSettings && e.ColumnIndex == this.clmnChRomDeadLevels_Group.Index)
            {
                // Empty text passes unchecked. For a non-ChRom element both grids drop the edit
                // and the handler returns without a message and without setting e.Cancel.
                var formattedValueString = e.FormattedValue.ToString();
                if (formattedValueString.IsNotEmpty())
                {
                    if(!(elementVm.LogicElement is ChRom element))
                    {
                        this.dtGrdVwLogicElements.CancelEdit();
                        this.dgViewGroupSettings.CancelEdit();
                        return;
                    }
                    // Every comma-separated piece must parse as an integer, so "3,,5" fails
                    // because of its empty piece. Only then is each value checked against this
                    // group's NMin..NMax.
                    if (formattedValueString.Split(',').Any(x => !int.TryParse(x, out int _)))
                    {
                        message = Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат__Значения_должны_быть_целочисленными_и_перечислены_через_запятую_;
                    }
                    else if (formattedValueString.Split(',').Any(x => !int.TryParse(x, out int i) || i.NotInRange((int)element.NMin_Param.GetValue(e.RowIndex), (int)element.NMax_Param.GetValue(e.RowIndex))))
                    {
                        message = Resources.ValueMustBeInAllowedRange;
                    }
                    else
                    {
                        // When the dead levels are shared but NMin or NMax vary per group, every
                        // value must lie within each group's range. This loop counts groups with
                        // SettingsGroupCount, unlike the SettingSuiteList.Count used by the other
                        // group loops.
                        if (!element.DeadLevels_Param.HasGroups && (element.NMax_Param.HasGroups || element.NMin_Param.HasGroups))
                        {
                            for (int iSuite = 0; iSuite < CZGConfig.SettingsGroupCount; iSuite++)
                            {
                                if (formattedValueString.Split(',').Any(x => !int.TryParse(x, out int i) || i.NotInRange((int)element.NMin_Param.GetValue(iSuite), (int)element.NMax_Param.GetValue(iSuite))))
                                {
                                    message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, (int)element.NMin_Param.GetValue(iSuite),(int)element.NMax_Param.GetValue(iSuite));
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnChRomDeadLevels.Index)
            {
                // Values are checked one at a time against the view model's NMin..NMax. The first
                // non-integer or out-of-range piece sets the message and ends the loop; empty text
                // passes.
                var formattedValueString = e.FormattedValue.ToString();
                if (formattedValueString.IsNotEmpty())
                {
                    foreach (string val in formattedValueString.Split(','))
                    {
                        int parsedVal;
                        if (!int.TryParse(val, out parsedVal))
                        {
                            message = Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Неверный_формат__Значения_должны_быть_целочисленными_и_перечислены_через_запятую_;
                            break;
                        }
                        if (parsedVal.NotInRange(elementVm.ChRomNMin, elementVm.ChRomNMax))
                        {
                            message = String.Format(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_ValueIsOutOfRangeOfDiapasoneInteger, elementVm.ChRomNMin, elementVm.ChRomNMax);
                            break;
                        }
                    }
                }
            }
            else if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnName.Index && (dtGrdVwLogicElements[e.ColumnIndex, e.RowIndex].Value == null || e.FormattedValue.ToString().Trim() != dtGrdVwLogicElements[e.ColumnIndex, e.RowIndex].Value.ToString().Trim()))
            {
                // Names are compared trimmed, and only among elements that share the same non-null
                // LinkedProtectGroup. An element without a linked group never meets a clash.
                if (LogicElements.Where(le => le.LinkedProtectGroup != null && le.LinkedProtectGroup == elementVm.LogicElement.LinkedProtectGroup).Any(le => le.Name != null && le.Name.Trim() == e.FormattedValue.ToString().Trim()))
                {
                    message = Resources.LogicElementNameAlreadyUsed;
                }
            }
            else if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnPulseGeneratorPeriod.Index
                     || sender == dgViewGroupSettings && e.ColumnIndex == this.clmnPulseGeneratorPeriod_Group.Index)
            {
                // Without an LE_GEN_period entry the period is not checked. pWidth holds the
                // current cell's stored value, that is, the period before this edit.
                LzgLimitRange pwLimit = (LzgLimitRange)limitsList["LE_GEN_period"];
                if (pwLimit != null)
                {
                    double pWidth = sender == dgViewGroupSettings ? DataParser.ParseDouble(dgViewGroupSettings[dgViewGroupSettings.CurrentCellAddress.X, dgViewGroupSettings.CurrentCellAddress.Y].Value.ToString()) :
                        DataParser.ParseDouble(dtGrdVwLogicElements[dtGrdVwLogicElements.CurrentCellAddress.X, dtGrdVwLogicElements.CurrentCellAddress.Y].Value.ToString());
                    double valueFromCell;
                    // The value is rejected when it does not parse, or when it is positive and has
                    // more decimal places than the limit's step. Example: with step 0.01, 1.005
                    // has three places against two.
                    if (!DataParser.TryParseDouble(formattedValue, out valueFromCell) || valueFromCell > 0 && Common.Common.GetDecimalNumbCount(valueFromCell) > Common.Common.GetDecimalNumbCount(pwLimit.Step))
                    {
                        double pLength = sender == dgViewGroupSettings ? DataParser.ParseDouble(dgViewGroupSettings.Rows[e.RowIndex].Cells[this.clmnPulseGeneratorPulseWidth_Group.Index].Value.ToString()) :
                            DataParser.ParseDouble(dtGrdVwLogicElements.Rows[e.RowIndex].Cells[this.clmnPulseGeneratorPulseWidth.Index].Value.ToString());
                        message = String.Format(Resources.ValueMustBeInRange_3, pLength, pwLimit.Max);
                    }
                    else if (pWidth != valueFromCell)
                    {
                        double pLength = sender == dgViewGroupSettings ? DataParser.ParseDouble(dgViewGroupSettings.Rows[e.RowIndex].Cells[this.clmnPulseGeneratorPulseWidth_Group.Index].Value.ToString()) :
                            DataParser.ParseDouble(dtGrdVwLogicElements.Rows[e.RowIndex].Cells[this.clmnPulseGeneratorPulseWidth.Index].Value.ToString());
                        valueFromCell = Math.Round(valueFromCell, pwLimit.GetFractionalDigits);
                        // If the new period is not above the largest pulse width in any group and
                        // the period holds a single value, the edit is cancelled and both grids
                        // drop it. The checks below still run and may add a message.
                        if (valueFromCell <=
                            ((PulseGenerator)elementVm.LogicElement).PulseWidthInSeconds_Param.Values.Max())
                        {
                            if (((PulseGenerator) elementVm.LogicElement).PeriodInSeconds_Param.ValuesCount == 1)
                            {
                                e.Cancel = true;
                                this.dtGrdVwLogicElements.CancelEdit();
                                this.dgViewGroupSettings.CancelEdit();
                            }
                        }
                        // The period must exceed this row's pulse width and lie above the limit's
                        // Min, up to and including its Max.
                        if (valueFromCell <= pLength)
                            message = Resources.PulseLengthError;
                        else if (valueFromCell <= pwLimit.Min || valueFromCell > pwLimit.Max)
                            message = string.Format(Resources.ValueMustBeInRange_3, pLength, pwLimit.Max);
                    }
                }
            }
            else if (sender == dtGrdVwLogicElements && e.ColumnIndex == this.clmnPulseGeneratorPulseWidth.Index
                     || sender == dgViewGroupSettings && e.ColumnIndex == this.clmnPulseGeneratorPulseWidth_Group.Index)
            {
                // Without an LE_GEN_length entry the pulse width is not checked. pLength holds the
                // current cell's stored value before the edit, and unparseable text gets a message
                // naming the limit's Min and this row's period.
                LzgLimitRange plLimit = (LzgLimitRange)limitsList["LE_GEN_length"];
                if (plLimit != null)
                {
                    double pLength = sender == dgViewGroupSettings ? DataParser.ParseDouble(dgViewGroupSettings[dgViewGroupSettings.CurrentCellAddress.X, dgViewGroupSettings.CurrentCellAddress.Y].Value.ToString()) :
                        DataParser.ParseDouble(dtGrdVwLogicElements[dtGrdVwLogicElements.CurrentCellAddress.X, dtGrdVwLogicElements.CurrentCellAddress.Y].Value.ToString());
                    double valueFromCell;
                    if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out valueFromCell))
                    {
                        double pWidth = sender == dgViewGroupSettings ? DataParser.ParseDouble(dgViewGroupSettings.Rows[e.RowIndex].Cells[this.clmnPulseGeneratorPeriod_Group.Index].Value.ToString()) :
                            DataParser.ParseDouble(dtGrdVwLogicElements.Rows[e.RowIndex].Cells[this.clmnPulseGeneratorPeriod.Index].Value.ToString());
                        message = string.Format(Resources.ValueMustBeInRange_2, plLimit.Min, pWidth);
                    }
                    else if (pLength != valueFromCell)
                    {
                        double pWidth = sender == dgViewGroupSettings ? DataParser.ParseDouble(dgViewGroupSettings.Rows[e.RowIndex].Cells[this.clmnPulseGeneratorPeriod_Group.Index].Value.ToString()) :
                            DataParser.ParseDouble(dtGrdVwLogicElements.Rows[e.RowIndex].Cells[this.clmnPulseGeneratorPeriod.Index].Value.ToString());
                        // A changed width is rounded to the limit's fractional digits. If it
                        // reaches the smallest period in any group and the width holds a single
                        // value, the edit is cancelled at once, though the checks below still run.
                        valueFromCell = Math.Round(valueFromCell, plLimit.GetFractionalDigits);
                        if (valueFromCell >= ((PulseGenerator) elementVm.LogicElement).PeriodInSeconds_Param.Values.Min())
                        {
                            if (((PulseGenerator) elementVm.LogicElement).PulseWidthInSeconds_Param.ValuesCount == 1)
                            {
                                e.Cancel = true;
                                this.dtGrdVwLogicElements.CancelEdit();
                                this.dgViewGroupSettings.CancelEdit();
                            }
                        }
                        // The width must stay below this row's period and lie within the limit's
                        // Min..Max, both inclusive.
                        if (valueFromCell >= pWidth)
                            message = Resources.PulseLengthError_2;
                        else if (valueFromCell < plLimit.Min || valueFromCell > plLimit.Max)
                            message = string.Format(Resources.ValueMustBeInRange_2, plLimit.Min, pWidth);
                    }
                }
            }
            else if ((e.ColumnIndex == this.clmnMinimum.Index || e.ColumnIndex == this.clmnMaximum.Index)
                        && (IsAllGeneratorVersion || IsFullGeneratorVersion || IsProGeneratorVersion || IsFreeBCGeneratorVersion))
            {
                double newValue;
                var currentItems = elementVm.LogicElement.SettingValue_Param.Values;
                // If parsing fails, newValue is 0. The range test below then runs on 0 and may
                // replace the format message.
                if (!DataParser.TryParseDouble(formattedValue, out newValue))
                    message = Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Уставка_имеет_неверный_формат__Введите_неотрицательное_число_;
                // Minimum may go from MinSettingValueDefault up to the smaller of MaxSettingValue
                // and MaxSettingValueDefault. Maximum may go from the larger of MinSettingValue
                // and MinSettingValueDefault up to MaxSettingValueDefault. Example: defaults
                // 0..100 and current 10..50 allow a minimum of 0..50 and a maximum of 10..100.
                var minVal = e.ColumnIndex == this.clmnMinimum.Index ? elementVm.LogicElement.MinSettingValueDefault : Math.Max(elementVm.LogicElement.MinSettingValue, elementVm.LogicElement.MinSettingValueDefault);
                var maxVal = e.ColumnIndex == this.clmnMinimum.Index ? Math.Min(elementVm.LogicElement.MaxSettingValue, elementVm.LogicElement.MaxSettingValueDefault) : elementVm.LogicElement.MaxSettingValueDefault;
                if (newValue.NotInRange(new RealRange(minVal,maxVal)))
                {
                    message = String.Format(Resources.ValueMustBeInRange, minVal, maxVal);
                }
                else if((e.ColumnIndex == this.clmnMinimum.Index && currentItems.Any(value => newValue > value))
                        || (e.ColumnIndex == this.clmnMaximum.Index && currentItems.Any(value => newValue < value)))
                {
                    message = string.Format(Resources.ARMProtectsView2_MinimumMaximum_Value_Or_Range_IsIncorrect, newValue);
                }
            }


            // A null or empty message means every check passed, and the grid commits the value.
            if (message.IsEmpty()) return;
            MessageBox.Show(message, Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Редактирование_логических_элементов, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            // Setting e.Cancel keeps the cell in edit mode. CancelEdit on both grids then discards
            // the typed text, because the edit may come from either grid.
            e.Cancel = true;
            this.dtGrdVwLogicElements.CancelEdit();
            this.dgViewGroupSettings.CancelEdit();
        }
    }
}
