/*
 * Reads DSP types from the DSP_Type section, each with a name and a CPU frequency.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using System.Globalization;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgDspTypeList : LzgElementListComponent2<LzgDspType>
    {
        public const string _ComponentName = "DSP_Type";

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public LzgDspTypeList(LzgConfig2 owner) : base(owner)
        {
        }

        internal void Load(IETALReader lzgReader)
        {
            int elementCount = lzgReader.GetElementsCount(ComponentName);
            for (int i = 0; i < elementCount; i++)
            {
                // Elements are looked up by the consecutive keys "1" up to the element count, not
                // by reading the stored keys.
                string key = (i + 1).ToString(CultureInfo.InvariantCulture);
                var dsp = new LzgDspType();
                Add(dsp);

                dsp.Name = lzgReader.ReadElementParameterAsString(ComponentName, key, 0, string.Empty);
                // A missing name gives an empty string, and a missing frequency gives 160.
                dsp.CpuFreq = lzgReader.ReadElementParameterAsInt(ComponentName, key, 1, 160);
            }
        }
    }

    [Serializable]
    public class LzgDspType : LzgElement<LzgDspTypeList>
    {
        public int CpuFreq { get; set; }
    }
}
