/*
 * EnumWithValue adds a Value string to an LzgObject. LzgLimitEnumWithValue keeps an ordered list
 * of these as its allowed values.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class EnumWithValue : LZG.LzgObject
    {
        public string Value { get; set; }
    }

    [Serializable]
    public class LzgLimitEnumWithValue : LzgLimitBase
    {
        public List<EnumWithValue> Values = new List<EnumWithValue>();
    }
}
