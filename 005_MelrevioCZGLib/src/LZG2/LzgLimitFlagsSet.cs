/*
 * A flags-set limit that maps named values to bit masks and converts between a comma-separated
 * name list and the combined mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LimitFlagsSetValue : LZG.LzgObject
    {
        public ulong AddingMask { get; set; }
    }

    [Serializable]
    public class LzgLimitFlagsSet : LzgLimitBase
    {
        public List<LimitFlagsSetValue> Values = new List<LimitFlagsSetValue>();

        public ulong GetMaskByStringValue(string value)
        {
            // Names are trimmed and compared case-sensitively, and unknown names add nothing. For
            // example, "A, B" with masks 1 and 4 gives 5.
            var values = value.Split(new char[] { ','});
            ulong mask = 0;
            foreach (var s in values)
            {
                var allowedLimitValue = Values.FirstOrDefault(x => x.Name.Equals(s.Trim()));
                if(allowedLimitValue != null)
                    mask |= allowedLimitValue.AddingMask;
            }
            return mask;
        }

        public string GetStringValueByMask(ulong mask)
        {
            string target = string.Empty;
            // Lists, in Values order, each value that shares any bit with mask, joined by ", ".
            // For example, mask 5 gives "A, B".
            var checkedFlags = Values.Where(x => (mask & x.AddingMask) != 0);
            foreach (var flag in checkedFlags)
            {
                target = checkedFlags.Last() == flag ? target + flag.Name : target + flag.Name + ", ";
            }
            return target;
        }
    }
}
