/*
 * Loads the "LibTypes_s" section into a list of simple library types, each with a name and a size.
 * Load adds each new type to the list before reading its fields, one element per 1-based index.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgSimpleTypeList : LzgElementListComponent2<LzgSimpleType>
    {
        public override string ComponentName
        {
            get
            {
                return "LibTypes_s";
            }
        }

        public LzgSimpleTypeList(LzgConfig2 owner) : base(owner)
        {
        }

        internal void Load(IETALReader lzgLoader)
        {
            int listElementsCount = lzgLoader.GetElementsCount(ComponentName);
            // Indices start at 1, so an element count of 2 reads elements 1 and 2, and a count of
            // 0 leaves the list unchanged.
            foreach (int ChannelIndex in Enumerable.Range(1, listElementsCount))
            {
                LzgSimpleType lzgElement = new LzgSimpleType();
                Add(lzgElement);

                lzgElement.Name = lzgLoader.ReadElementParameterAsString(ComponentName, ChannelIndex, 0);
                // Parameter 1 holds the size. Its setter is internal, so only code in this library
                // can change it after loading.
                lzgElement.Size = lzgLoader.ReadElementParameterAsInt(ComponentName, ChannelIndex, 1);
            }
        }
    }

    [Serializable]
    public class LzgSimpleType : LzgElement<LzgSimpleTypeList>
    {
        public int Size { get; internal set; }
    }
}
