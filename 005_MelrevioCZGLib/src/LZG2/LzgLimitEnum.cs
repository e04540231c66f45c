/*
 * Limit whose allowed values are a plain ordered list of strings.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgLimitEnum : LzgLimitBase
    {
        public List<string> Values = new List<string>();
    }
}
