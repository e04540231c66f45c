/*
 * Loads the "OperationalKeys" section into a list of keys, each built from four parameters of one
 * element: three integers and a string of key names. Load makes one key per element and adds the
 * keys in file order.
 */
using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgOperationalKeysList : LzgElementListComponent2<LzgOperationalKey>
    {
        public LzgOperationalKeysList(LzgConfig2 owner) : base(owner)
        {
        }

        public override string ComponentName
        {
            get
            {
                return "OperationalKeys";
            }
        }

        public void Load(IETALReader lzgReader)
        {
            // Walks element indices starting at 1. Parameters 0, 1 and 2 become Count, Column and
            // Index, and parameter 3 becomes NamesKeys.
            1.UpTo(lzgReader.GetElementsCount(ComponentName))
             .Each(idx => Add(new LzgOperationalKey(lzgReader.ReadElementParameterAsInt(ComponentName, idx, 0),
                                                    lzgReader.ReadElementParameterAsInt(ComponentName, idx, 1),
                                                    lzgReader.ReadElementParameterAsInt(ComponentName, idx, 2),
                                                 lzgReader.ReadElementParameterAsString(ComponentName, idx, 3))));
        }
    }

    [Serializable]
    public class LzgOperationalKey : LzgElement<LzgOperationalKeysList>
    {
        public int Count { get; set; }

        public int Column { get; set; }

        /// <summary>
        /// This property is declared here and hides the Index member of the element base class, so
        /// code that works through the base type sees a separate value.
        /// </summary>
        public int Index { get; set; }

        public string NamesKeys { get; set; }

        public LzgOperationalKey(int count, int column, int index, string namesKeys)
        {
            Count = count;
            Column = column;
            Index = index;
            NamesKeys = namesKeys;
        }
    }
}
