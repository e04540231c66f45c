/*
 * Holds one recorded sample, a microsecond time stamp plus ordered channel values, and each value
 * renders its own text for the data file through StrVal.
 */
using System;
using System.Collections.Generic;

namespace ToolsAndServices
{
    public class Sample
    {
        public UInt32 Microseconds { get; set; }
        public List<SampleValue> Values = new List<SampleValue>();
    }

    public class SampleValue
    {
        public object Value { get; set; }

        /// <summary>
        /// Null gives "", a bool gives "1" or "0", and anything else gives invariant text, so 1.5f
        /// becomes "1.5".
        /// </summary>
        public string StrVal
        {
            get
            {
                if (Value == null)
                    return String.Empty;

                if (Value is bool)
                    return ((bool)Value) ? "1" : "0";

                return Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
