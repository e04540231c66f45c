/*
 * Loads the "lzgTempBufferLE" section into a list of temporary buffers, each with a name and a
 * size that are fixed once the buffer is created.
 */
using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgTempBufferLE : LzgElementListComponent2<LzgTempBufferElement>
    {
        public LzgTempBufferLE(LzgConfig2 owner) : base(owner)
        {
        }

        public override string ComponentName
        {
            get
            {
                return "lzgTempBufferLE";
            }
        }

        public void Load(IETALReader lzgReader)
        {
            // Parameter 0 of each element is the buffer name and parameter 1 is its size. Elements
            // are added in file order, starting from index 1.
            1.UpTo(lzgReader.GetElementsCount(ComponentName))
             .Each(idx => Add(new LzgTempBufferElement(lzgReader.ReadElementParameterAsString(ComponentName, idx, 0),
                                                       lzgReader.ReadElementParameterAsInt(ComponentName, idx, 1))));
        }
    }

    [Serializable]
    public class LzgTempBufferElement : LzgElement<LzgTempBufferLE>
    {
        /// <summary>
        /// The setter is private, so only the constructor assigns the size.
        /// </summary>
        public int Size { get; private set; }

        public LzgTempBufferElement(string name, int size)
        {
            Name = name;
            Size = size;
        }
    }
}
