/*
 * Wraps a double-valued protection setting for editing. The range, display format and editability
 * come from the setting. When primary display mode applies, values are multiplied by the setting's
 * transformation for display and divided back on entry. The constructor installs
 * CorrectionParameterSetting as the correction callback, so each entered value is snapped to the
 * step and limits and written to the setting as its nominal value.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using static Melrevio.CZGLib.Features;
using Melrevio.CZGLib.LZG.Units;
using System;
using System.Globalization;
using System.Linq;

namespace Arm4.View
{
    internal sealed class ProtectDoubleParameterViewModel : ParameterRangeViewModel<double>
    {
        private readonly CzgProtectSetting2 _setting;

        /// <summary>
        /// True only when the global primary display mode is on and the setting either offers only
        /// the main unit, or offers alternatives but is currently in main-only mode.
        /// </summary>
        public bool PrimaryDisplayMode =>   MainViewModel.Instance.IsPrimaryDisplayMode &&
                                            ((_setting.LzgSetting.AvailableUnitModes == UnitMode.MainOnly) ||
                                             (_setting.LzgSetting.AvailableUnitModes == UnitMode.Alt &&
                                              _setting.UnitMode == UnitMode.MainOnly));

        public ProtectDoubleParameterViewModel(CzgProtectSetting2 setting,
                                               ICzgParameter<double> param,
                                               string group,
                                               string name,
                                               UnitViewModel unit = null,
                                               string descr = "")
            : base(param, 0, 0, group, name, unit, descr)
        {
            _setting = setting;
            
            var min = _setting.LimitMinimum(setting.Precision);
            var max = _setting.LimitMaximum(setting.Precision);

            // The base constructor is given a 0..0 range; it is replaced here with limits computed
            // at the setting's precision.
            UpdateDiapasonRange(min, max);
            _setting.UpdateSettingValue();
           
            CorrectionValue = CorrectionParameterSetting;
            // Most-significant-section units are shown as integers; other units use the setting's
            // precision, so precision 2 gives "N2".
            StringFormat = _setting.Unit.Unit == Melrevio.CZGLib.LZG.Units.Unit.MostSignificantSection
                ? IntegerParameterFormat
                : "N" + _setting.Precision;

            Enabled = _setting.EditableForClient;
        }

        public override object GetValue(int index)
        {
            // Multiplies by TransFormation for display; CorrectionParameterSetting divides by it,
            // so the two conversions are inverse.
            return PrimaryDisplayMode ? (double)base.GetValue(index) * _setting.TransFormation
                                      : base.GetValue(index);
        }
        private int NumberOfDigits(double value)
        {
            var strValue = value.ToString();
            var dotPosition = strValue.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            if (dotPosition == -1) return 0;

            var digitsCount = strValue.Length - dotPosition - 1;
            var zeroCount = Enumerable.Range(dotPosition + 1, strValue.Length).Count(idx => idx < strValue.Length && strValue[idx] == '0');

            int digits = Math.Min(digitsCount, _setting.Precision);

            digits = Math.Max(zeroCount + 1, digits);

            return digits;
        }
        
        private double CorrectionParameterSetting(double val)
        {
            // Undoes the display multiplication so that the rest of the method works in stored
            // units.
            val = PrimaryDisplayMode ? val / _setting.TransFormation : val;
            
            if (_setting.Unit.Unit == Melrevio.CZGLib.LZG.Units.Unit.MostSignificantSection)
                val =  Math.Round(val);
            else
            {
                 var max = _setting.CurrentValue(_setting.NominalMaximum);
                 var min = _setting.CurrentValue(_setting.NominalMinimum);
                 var nominalValueStep = _setting.ValueStep;

                if (_setting.NeedToUseValueStep)
                {
                    // Steps below 1 snap to multiples of the step, and larger steps snap to
                    // multiples counted from min. For example, with min 5, step 10 and val 27,
                    // (27-5)/10 = 2.2 rounds to 2, which gives 25.
                    if (nominalValueStep < 1)
                        val = Math.Round(val / nominalValueStep, MidpointRounding.AwayFromZero) * nominalValueStep;
                    else
                        val = Math.Round((val - min) / nominalValueStep, MidpointRounding.AwayFromZero) * nominalValueStep + min;
                }
                // A value above max, or within Step of it, becomes max; the next check does the
                // same for min.
                if (val > max || Math.Abs(val - max) < Step)
                    val = max;

                if (val < min || Math.Abs(val - min) < Step)
                    val = min;

                val = Math.Round(val, _setting.Precision);

                // Rounding to the precision can push a value past a limit again; in that case it
                // is moved one nominal step back inside.
                if (val > max && Math.Abs(val - max) > Step)
                    val -= nominalValueStep;

                if (val < min && Math.Abs(val - min) > Step)
                    val += nominalValueStep;
            }

            // Stores the corrected value in the setting, in nominal units, before returning it for
            // display.
            _setting.NominalValue = _setting.ValueInNominal(val);

            return val;
        }
    }
}
