/*
 * Reads connection slots from their section by element number, naming each slot from its first
 * parameter. The order in which they are added gives the positions that the connection-block
 * loader indexes into.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgConnectionBlockSlotList : LzgElementListComponent2<LzgConnectionBlockSlot>
    {
        public override string ComponentName
        {
            get { return "Module_ConnectingWrotham"; }
        }

        public LzgConnectionBlockSlotList(LzgConfig2 owner)
            : base(owner)
        {
        }

        internal void Load(IETALReader lzgReader)
        {
            IETALSectionReader section = lzgReader.Section(ComponentName);
            // Element numbers run from 1 to the section's element count; an empty section adds no
            // slots.
            foreach (int i in Enumerable.Range(1, section.GetElementsCount()))
            {
                IETALElementReader elementReader = section.Element(i);

                var slot = new LzgConnectionBlockSlot();
                Add(slot);

                slot.Name = elementReader.Parameter(0).AsString();
            }
        }
    }
}
