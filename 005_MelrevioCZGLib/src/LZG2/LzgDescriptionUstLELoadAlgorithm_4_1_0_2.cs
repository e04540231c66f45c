using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.FuncBlocks;

namespace Melrevio.CZGLib.LZG2
{
    class LzgDescriptionUstLELoadAlgorithm_4_1_0_2 : LzgDescriptionUstLELoadAlgorithm_4_0_3_1
    {
        protected override void Load(IETALReader lzgReader, LzgDescriptionUstLE descUstLE)
        {
            1.UpTo(lzgReader.GetElementsCount(descUstLE.ComponentName))
                .Each(idx =>
                      {
                          var element = new LzgDescriptionUstElement(lzgReader.ReadElementParameterAsString(descUstLE.ComponentName, idx, 0), lzgReader.ReadElementParameterAsInt(descUstLE.ComponentName, idx, 6));
                          // Columns 1 and 2 hold the temporary and ROM buffer sizes; columns 3 to
                          // 5 are not read.
                          element.TempBufferSize = lzgReader.ReadElementParameterAsInt(descUstLE.ComponentName, idx, 1);
                          element.RomBufferSize = lzgReader.ReadElementParameterAsInt(descUstLE.ComponentName, idx, 2);
                          // Column 7 gives n, the number of setting triples that follow from
                          // column 8 on.
                          var countSettings = lzgReader.ReadElementParameterAsInt(descUstLE.ComponentName, idx, 7);

                          // Setting i takes its limit name, DSP word count and maximum DSP value
                          // from columns 8+3i, 9+3i and 10+3i. With n = 2 these are columns 8–10
                          // and 11–13.
                          0.UpTo(countSettings - 1)
                              .Each(settingIndex => element.Parameters
                                  .Add(new DescUstParameter(lzgReader.ReadElementParameterAsString(descUstLE.ComponentName, idx, 8 + settingIndex * 3), lzgReader.ReadElementParameterAsInt(descUstLE.ComponentName, idx, 9 + settingIndex * 3), lzgReader.ReadElementParameterAsDouble(descUstLE.ComponentName, idx, 10 + settingIndex * 3))));

                          // The logic element count sits right after the last triple, at column
                          // 8+3n; with n = 2 that is column 14.
                          var countLogicElements = lzgReader.ReadElementParameterAsInt(descUstLE.ComponentName, idx, 8 + countSettings * 3);

                          // Logic element j is read from column 9+3n+j and cast to
                          // LogicalElementType; with n = 2 the first one is in column 15.
                          0.UpTo(countLogicElements - 1)
                              .Each(elemTypeIndex => element.LogicElements.Add((FuncBlocks.LogicalElementType) lzgReader.ReadElementParameterAsInt(descUstLE.ComponentName, idx, 9 + countSettings * 3 + elemTypeIndex)));

                          descUstLE.Add(element);
                      });
        }
    }
}
