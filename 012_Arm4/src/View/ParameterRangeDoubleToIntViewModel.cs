/*
 * Two range-checked parameter view models that tighten the base validation for particular kinds of
 * value. The first rejects any value whose text is not an integer before the base range check
 * runs. The second converts entered text to a double, range-checks it, and writes it only when its
 * text differs from the current value. It also compares values by text when reporting changes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    /// <summary> Редактируемый параметр с валидацией нахождения значения в заданном диапазоне. </summary>
    /// <remarks> Специфичен для значений LZGUnit.GetInteger (CC, coils). </remarks>
    internal sealed class ParameterRangeDoubleToIntViewModel : ParameterRangeViewModel<double>
    {
        public ParameterRangeDoubleToIntViewModel(Melrevio.CZGLib.CZG.ICzgParameter<double> param, double min, double max, string group, string name, UnitViewModel unit = null, string descr = "")
	        : base(param, min, max, group, name, unit, descr)
        {
        }
        public ParameterRangeDoubleToIntViewModel(Melrevio.CZGLib.CZG.ICzgParameter<double> param, Func<double> minFunc, Func<double> maxFunc, string group, string name, UnitViewModel unit = null, string descr = "")
	        : base(param, minFunc, maxFunc, group, name, unit, descr)
        {
        }

        public override void ValidateRange(object value)
        {
	        int val;
	        // Checks the value's text, so a double 12 (text "12") passes, while 12.5 is rejected
	        // before the range is checked.
	        if (!int.TryParse(value.ToString(), out val))
		        throw new ValidationException(Resources.TheValueMustBeAnInteger);

	        base.ValidateRange(value);
        }
    }

    /// <summary> Редактируемый параметр с валидацией нахождения значения в заданном диапазоне. </summary>
    /// <remarks> Специфичен для значений LzgLimitRange (LO, limit). </remarks>
    internal sealed class ParameterRangeObjectToDoubleViewModel : ParameterRangeViewModel<object>
    {
        public ParameterRangeObjectToDoubleViewModel(Melrevio.CZGLib.CZG.ICzgParameter<object> param, LzgLimitRange limit, string group)
	        : base(param, limit, group)
        { }
        public ParameterRangeObjectToDoubleViewModel(Melrevio.CZGLib.CZG.ICzgParameter<object> param, double min, double max, string group, string name, UnitViewModel unit = null, string descr = "")
	        : base(param, min, max, group, name, unit, descr)
        {
        }
        public ParameterRangeObjectToDoubleViewModel(Melrevio.CZGLib.CZG.ICzgParameter<object> param, Func<double> minFunc, Func<double> maxFunc, string group, string name, UnitViewModel unit = null, string descr = "")
	        : base(param, minFunc, maxFunc, group, name, unit, descr)
        {
        }

        public override void SetValue(int index, object value)
        {
	        object value2 = value;

	        double val;
	        // Every input is reduced to its text and parsed, so range checking and base.SetValue
	        // receive a double.
	        if (!Utility.TryParseDouble(value.ToString(), out val))
		        throw new ValidationException(Resources.EnterNumber);
	        value2 = val;

	        ValidateRange(value2);

	        // Comparing text skips writes that change only the boxed type: a stored int 5 and an
	        // entered 5.0 both read "5".
	        if (GetValue(index).ToString() == value2.ToString())
		        return;

	        base.SetValue(index, value2);
        }

        public override bool GetChanged(int index)
        {
	        // Uses text comparison for the same reason, so an old int 5 and a current double 5
	        // count as unchanged.
	        return GetValue(index).ToString() != GetOldValue(index).ToString();
        }
    }

}
