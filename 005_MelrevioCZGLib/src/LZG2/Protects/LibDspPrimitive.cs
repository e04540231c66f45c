/*
 * Reads the DSP primitive library section of a configuration and keeps each entry as an element
 * owned by the list. Load walks the section's elements by index and adds one element per entry.
 * The name comes from parameter 0 and the processing-time formula text from parameter 1.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.Protects
{
    [Serializable]
    public class LibDspPrimitiveList : LzgElementListComponent2<LibDspPrimitive>
    {
        public override string ComponentName
        {
            get { return "LibPrimitivesDSP"; }
        }

        public LibDspPrimitiveList(LzgConfig2 owner) : base(owner) { }

        internal void Load(ETAL.IETALReader lzgReader)
        {
            var reader = lzgReader.Section(ComponentName);
            // Element indices start at 1, so Range(1, count) visits 1..count, and a count of 0
            // adds nothing.
            foreach (var elementReader in Enumerable.Range(1, reader.GetElementsCount()).Select(index=>reader.Element(index)))
            {
                Add(new LibDspPrimitive
                {
                    Owner = this,
                    Name = elementReader.Parameter(0).AsString(),
                    DspProcessingTimeInTactsFormula = elementReader.Parameter(1).AsString()
                });
            }
        }
    }

    #region LibDspPrimitive
    [Serializable]
    public class LibDspPrimitive : LzgElement<LibDspPrimitiveList>
    {
        public string DspProcessingTimeInTactsFormula { get; internal set; }
    }
    #endregion
}
