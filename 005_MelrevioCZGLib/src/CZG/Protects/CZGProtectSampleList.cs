/*
 * Builds a protection's samples, one per entry of the library protection's SampleList, in order.
 * When no library protection is given, the list stays empty and AcceptChanges is not called.
 */
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
    [System.Serializable]
    public class CZGProtectSampleList : CzgChildElementsContainerBase<CZGProtect, CZGProtectSample>
    {
        public CZGProtectSampleList(CZGProtect owner, LZGProtect lzgProtect)
            : base(owner)
        {
            if (lzgProtect != null)
            {
                foreach (var lzgSample in lzgProtect.SampleList)
                    Add(new CZGProtectSample(this, lzgSample));

                AcceptChanges();
            }
        }
    }
}
