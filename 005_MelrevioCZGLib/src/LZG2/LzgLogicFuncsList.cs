/*
 * Reads the "ListLogicFunc" section into a list of logic functions, one per element, each holding
 * a name, a code and a type. Load walks the section's elements by 1-based index and adds each new
 * function to the list before filling its fields.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgLogicFuncsList : LzgElementListComponent2<LzgLogicFunc>
    {

        public override string ComponentName
        {
            get
            {
                return "ListLogicFunc";
            }
        }

        public LzgLogicFuncsList(LzgConfig2 owner) : base(owner)
        {
        }

        internal void Load(IETALReader lzgLoader)
        {
            IETALSectionReader etalSectionReader = lzgLoader.Section(ComponentName);
            int elementsCount = etalSectionReader.GetElementsCount();
            // Element indices are 1-based, so a count of 3 reads elements 1, 2 and 3, and a count
            // of 0 adds nothing.
            foreach (int index in Enumerable.Range(1, elementsCount))
            {
                var elementReader = etalSectionReader.Element(index);

                var lzgLogicFunc = new LzgLogicFunc();
                Add(lzgLogicFunc);
                lzgLogicFunc.Name = elementReader.Parameter(0).AsString();
                // The code is stored one lower than in the file, so a value of 5 becomes 4, and a
                // read value of 0 gives -1, the same as the property's initial value.
                lzgLogicFunc.Code = elementReader.Parameter(1).AsInt(0) - 1;
                // The type comes from the element's position, not its content: the first element
                // gets LogicFuncType value 1, so reordering the section changes every type.
                lzgLogicFunc.Type = (LogicFuncType)index;
            }
        }
    }

    [Serializable]
    public class LzgLogicFunc : LzgElement<LzgLogicFuncsList>
    {
        public int Code { get; set; } = -1;
        public LogicFuncType Type { get; set; } = LogicFuncType.None;
    }
}
