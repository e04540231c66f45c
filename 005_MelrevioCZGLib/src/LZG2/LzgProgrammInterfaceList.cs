/*
 * Loads the "ProgrammInterface" section into a list of interface entries that carry only a name.
 * The first parameter of each element becomes the name of a new entry, and entries are added in
 * file order.
 */
using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgProgrammInterfaceList : LzgElementListComponent2<LzgProgrammInterface>
    {
        public LzgProgrammInterfaceList(LzgConfig2 owner) : base(owner)
        {
        }

        public override string ComponentName
        {
            get
            {
                return "ProgrammInterface";
            }
        }

        public void Load(IETALReader lzgReader)
        {
            // Only parameter 0 of each element is read; any further parameters are ignored.
            1.UpTo(lzgReader.GetElementsCount(ComponentName))
             .Each(idx => Add(new LzgProgrammInterface()
                              {
                                  Name = lzgReader.ReadElementParameterAsString(ComponentName, idx, 0)
                              }));
        }
    }

    [Serializable]
    public class LzgProgrammInterface : LzgElement<LzgProgrammInterfaceList>
    {
    }
}
