/*
 * One numeric parameter of a functional-block setting: a double value and the unit it is expressed
 * in.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.FuncBlocks
{
    [Serializable]
    public class LzgFBSettingParameter : LZG.LzgElement
    {
        public double Value { get; set; }

        public LZGUnit Unit { get; set; }
    }
}
