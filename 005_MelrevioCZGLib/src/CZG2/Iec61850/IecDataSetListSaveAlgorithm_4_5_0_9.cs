/*
 * Saves the same section layout as the base save algorithm, but handles incoming GOOSE signals
 * differently. For them the Index element stores the data entry's IndexInGoose plus 1 instead of
 * the signal's DataIndex plus 1. Every other signal type is written as before, and the same
 * negative-DataIndex filter and Params count apply.
 */
namespace Melrevio.CZGLib.CZG2.Iec61850
{
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.Properties;
    using System;
    using System.Linq;

    internal class IecDataSetListSaveAlgorithm_4_5_0_9 : IecDataSetListSaveAlgorithm
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, IecDataSetList czgComponent)
        {
            string str = czgComponent.ComponentName + "_";
            foreach (IecDataSet set in czgComponent)
            {
                string name = str + (set.Index + 1);
                componentWriter.DocumentWriter.SetComponentType(name, czgComponent.ComponentName);
                componentWriter.DocumentWriter.SetElementKeyAlignment(name, ETALParameterAlignment.Left);
                IETALSectionWriter writer2 = componentWriter.DocumentWriter.WriteSection(name);
                var list = set.Signals.Where(x => x.DataIndex >= 0).ToList();
                writer2.WriteElement("Params")
                    .WriteParameter(0, set.Name)
                    .WriteParameter(1, (int)set.DataSetType)
                    .WriteParameter(2, set.DataSetStructureType)
                    .WriteParameter(3, list.Count());

                foreach (int i in Enumerable.Range(0, list.Count()))
                {
                    IecSignal signal = list[i];

                    // Type is written for each position before the Index branch is chosen.
                    writer2.WriteElement("Type").WriteParameter(i, (int)signal.SignalType);

                    if (signal.SignalType == IecSignalType.GooseIn)
                    {
                        if (signal.Signal is InGoosePacketDataEntry entry)
                        {
                            // IndexInGoose is 0-based, so an entry at position 2 in its packet is
                            // written as 3.
                            writer2.WriteElement("Index").WriteParameter(i, entry.IndexInGoose + 1);
                        }
                    }
                    else
                    {
                        // All signal types other than GooseIn keep the base rule of DataIndex + 1.
                        writer2.WriteElement("Index").WriteParameter(i, list[i].DataIndex + 1);
                    }
                }
            }
        }
    }
}
