/*
 * Holds one sample value of a protect as an editable integer CZG parameter seeded from the LZG
 * sample's DefaultValue; the LZG sample stays attached, and the list compares against it.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectSample2 : CzgProtectChildElement<CzgProtectSamplesList2>
    {
        public ICzgParameter<int> Value_Param { get; private set; }

        public LzgProtectSample2 LzgSample { get; private set; }

        public int Value
        {
            get { return GetCzgParameterValue(Value_Param); }
            set { SetCzgParameterValue(Value_Param, value); }
        }

        public CzgProtectSample2(LzgProtectSample2 lzgSample)
        {
            LzgSample = lzgSample;
            Value_Param = this.CreateCzgParameter(lzgSample.DefaultValue);
        }
    }
}
