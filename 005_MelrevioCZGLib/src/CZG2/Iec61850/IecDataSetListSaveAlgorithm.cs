/*
 * Writes each data set to its own section named "<ComponentName>_<Index+1>", tagged with the
 * component type. The section holds a Params element and parallel Type and Index elements, the
 * layout the loaders read back. Signals with a negative DataIndex are filtered out first. The
 * count at Params position 3 is the filtered count, so positions stay contiguous.
 */
namespace Melrevio.CZGLib.CZG2.Iec61850
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.Properties;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class IecDataSetListSaveAlgorithm : CzgComponentSaveAlgorithm<IecDataSetList>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, IecDataSetList czgComponent)
        {
            string str = czgComponent.ComponentName + "_";
            foreach (IecDataSet set in czgComponent)
            {
                // Index + 1 gives the 1-based suffix: Index 0 becomes "<ComponentName>_1". The
                // loader stops at the first missing number.
                string name = str + (set.Index + 1);
                componentWriter.DocumentWriter.SetComponentType(name, czgComponent.ComponentName);
                componentWriter.DocumentWriter.SetElementKeyAlignment(name, ETALParameterAlignment.Left);
                IETALSectionWriter writer2 = componentWriter.DocumentWriter.WriteSection(name);
                List<IecSignal> list = set.Signals.Where(x => x.DataIndex >= 0).ToList();
                writer2.WriteElement("Params")
                    .WriteParameter(0, set.Name)
                    .WriteParameter(1, (int)set.DataSetType)
                    .WriteParameter(2, set.DataSetStructureType)
                    .WriteParameter(3, list.Count);
                foreach (int i in Enumerable.Range(0, list.Count))
                {
                    writer2.WriteElement("Type").WriteParameter(i, (int)list[i].SignalType);
                    // The index is stored 1-based, so DataIndex 4 is written as 5. The loader
                    // subtracts 1.
                    writer2.WriteElement("Index").WriteParameter(i, list[i].DataIndex + 1);
                }
            }
        }
    }
}
