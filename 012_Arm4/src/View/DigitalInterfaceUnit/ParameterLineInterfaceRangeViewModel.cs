/*
 * Adds range checking to a line-interface parameter. The bounds come either as numbers or from a
 * range limit, and the limit also supplies a step and a count of fractional digits. SetValue
 * parses and rounds input for double parameters, validates it against the range, then stores it
 * through the base class.
 */
using Arm4.Model;
using System;
using Melrevio.CZGLib.CZG;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.View.DigitalInterfaceUnit
{
    class ParameterLineInterfaceRangeViewModel<T> : ParameterLineInterfaceViewModel<T>
    {
        protected double Min;
        protected double Max;
        protected double Step;
        public int Digit = 0;

        public virtual string Range => $"[{Min}..{Max}]";

        /// <summary>
        /// Desc is rebuilt with the range in front, for example "[0..100] text"; with this
        /// constructor Step stays 0.
        /// </summary>
        public ParameterLineInterfaceRangeViewModel(List<ICzgParameter<T>> fnParam, double min, double max, string group, string name, string unit = "", string descr = "", string group2 = "")
            : base(fnParam, group, name, unit, descr, group2) { Min = min; Max = max; Desc = $"[{Min}..{Max}] {descr}"; }

        public ParameterLineInterfaceRangeViewModel(List<ICzgParameter<T>> fnParam, Melrevio.CZGLib.LZG2.LzgLimitRange limit, string group, string name = null, string unit = "", string descr = "", string group2 = "")
            : this(fnParam, limit.Min, limit.Max, group, name ?? limit.ParamName, unit, descr, group2) { Step = limit.Step; Digit = limit.GetFractionalDigits; }

        public override void SetValue(int index, object value)
        {
            object value2 = value;
            // Text that cannot be parsed throws a ValidationException with the EnterNumber message
            // before anything is written.
            if (this is ParameterLineInterfaceRangeViewModel<double>)     // проверка на преобразование строки в числовое значение
            {
                if (!Utility.TryParseDouble(value.ToString(), out double resultD))
                    throw new System.ComponentModel.DataAnnotations.ValidationException(Cfg.Properties.Resources.EnterNumber);
                // With Digit 2, an input of 3.14159 becomes 3.14; with Digit 0, the input passes
                // on unrounded.
                value2 = Digit > 0 ? Math.Round(resultD, Digit) : value2;
            }
            // проверка введенного значения
            PageViewModelBase.ValidateRange(Convert.ToDouble(value2), Min, Max, Step);
            // записываем введенное значение параметра в память 
            base.SetValue(index, value2);
        }
    }
}
