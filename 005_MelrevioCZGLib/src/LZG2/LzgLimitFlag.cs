/*
 * A flag limit storing the numbers for its checked and unchecked states.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LimitFlagValue
    {
        public double CheckValue { get; set; }
        public double UncheckValue { get; set; }
    }

    [Serializable]
    public class LzgLimitFlag : LzgLimitBase
    {
        public LimitFlagValue Value = new LimitFlagValue();
        public bool DefaultValueBool
        {
            get
            {
                // True only when DefaultValue, parsed with the current culture, equals CheckValue.
                // A null or non-numeric default throws.
                return Double.Parse(DefaultValue).Equals(Value.CheckValue);
            }
        }
    }
}
