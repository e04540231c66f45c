using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgWorkingFrequencyList : LzgElementListComponent2<LzgWorkingFrequency>
    {
        public LzgWorkingFrequencyList(LzgConfig2 owner) : base(owner)
        {
        }

        public override string ComponentName
        {
            get
            {
                return "WorkingFrequency";
            }
        }

        #region Public Methods

        public void Load(IETALReader lzgReader)
        {
            var need4_1_0_4 = OwnerHelper.GetOwner<LZGConfig>(this) != null && OwnerHelper.GetOwner<LZGConfig>(this).LZGVersion < new CZGVersion("4.1.0.4");
            // This check calls GetOwner again without a null test, so Load needs an owning
            // LZGConfig.
            if(OwnerHelper.GetOwner<LZGConfig>(this).LZGVersion >= new CZGVersion("4.1.0.7"))
            {
                var listSize = lzgReader.GetElementsCount(ComponentName);
                foreach(int i in Enumerable.Range(1, listSize))
                {
                    // 1200 and 24 are passed as fallback values for the frequency and the sample
                    // count.
                    var workingFreq = lzgReader.ReadElementParameterAsInt(ComponentName, i, 0, 1200);
                    var countSamples = lzgReader.ReadElementParameterAsInt(ComponentName, i, 1, 24);
                    var nonStandartFrequency = lzgReader.ReadElementParameterAsBool(ComponentName, i, 2);
                    var functionalityCodeList = new List<string>();
                    // Parameters 6 to 17 are twelve boolean flags mapped in order to the codes "1"
                    // to "12". For example, if only parameters 6 and 8 are set, the list is "1",
                    // "3". Parameters 3 to 5 are not read.
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 6)) functionalityCodeList.Add("1");
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 7)) functionalityCodeList.Add("2");
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 8)) functionalityCodeList.Add("3");
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 9)) functionalityCodeList.Add("4");

                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 10)) functionalityCodeList.Add("5");
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 11)) functionalityCodeList.Add("6");
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 12)) functionalityCodeList.Add("7");
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 13)) functionalityCodeList.Add("8");

                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 14)) functionalityCodeList.Add("9");
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 15)) functionalityCodeList.Add("10");
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 16)) functionalityCodeList.Add("11");
                    if (lzgReader.ReadElementParameterAsBool(ComponentName, i, 17)) functionalityCodeList.Add("12");
                    // In this constructor overload, the code list comes before the non-standard
                    // flag.
                    Add(new LzgWorkingFrequency(workingFreq, countSamples, functionalityCodeList, nonStandartFrequency));
                }
            }
            else
            {
                // In the older layout only parameters 0 to 2 are read, and the functionality code
                // list stays empty.
                1.UpTo(lzgReader.GetElementsCount(ComponentName))
                .Each(idx => Add(new LzgWorkingFrequency(
                                    lzgReader.ReadElementParameterAsInt(ComponentName, idx, 0, 1200),
                                    lzgReader.ReadElementParameterAsInt(ComponentName, idx, 1, 24),
                                    !need4_1_0_4 && lzgReader.ReadElementParameterAsBool(ComponentName, idx, 2))));
            }
        }

        #endregion
    }
}
