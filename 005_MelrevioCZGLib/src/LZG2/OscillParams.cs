/*
 * Oscillogram size settings in bytes: the header, the largest slice and the default CZG size.
 * CompactFlashList.LoadOscillogrammParams fills them from the OscillParams element.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class OscillParams : LzgElement<CompactFlashList>
    {
        public int OscillHeaderSizeInBytes { get; internal set; }

        public int MaximumOscillSliceSizeInBytes { get; internal set; }

        public int DefaultCzgSizeInBytes { get; internal set; }
    }
}
