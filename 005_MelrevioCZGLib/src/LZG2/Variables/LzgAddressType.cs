/*
 * One address type holding a list of limit parameters, which the constructor creates empty.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Variables
{
    [Serializable]
    public class LzgAddressType : LZG.LzgElement<LzgAddressTypeList>
    {
        public List<LzgLimitBase> Parameters { get; set; }

        public LzgAddressType()
        {
            Parameters = new List<LzgLimitBase>();
        }
    }
}
