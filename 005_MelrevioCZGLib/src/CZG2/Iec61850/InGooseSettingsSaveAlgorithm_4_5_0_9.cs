/*
 * Extends the 4_5_0_8 saver in two ways. dps entries now use the same two-block, two-flag layout
 * as bitstring2. The current thread culture is passed explicitly to the key formatting and to the
 * numeric conversions. After the type-specific values, every element still gets the external
 * reference and the packet name through the inherited helpers.
 */
using System.Threading;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsSaveAlgorithm_4_5_0_9: InGooseSettingsSaveAlgorithm_4_5_0_8
    {
        protected override void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
        {
            componentWriter.DocumentWriter.NewComponentPart(componentWriter.SectionName, "DataEntryDescription");
            componentWriter.DocumentWriter.SetElementKeyAlignment(componentWriter.SectionName, ETALParameterAlignment.Left);
            int descriptionIndex = 1;
            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                // Keys are still 1, 2 and so on in entry order, the numbers loaders use to find
                // element i+1 for entry i.
                var dataDescriptionElementWriter = componentWriter.WriteElement((descriptionIndex).ToString(Thread.CurrentThread.CurrentCulture));
                dataDescriptionElementWriter.WriteParameter(0, (int)dataEntry.DataType);
                switch (dataEntry.DataType)
                {
                    case InGoosePacketDataEntryType.@bool:
                    case InGoosePacketDataEntryType.sps:
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2, dataEntry.BitIndex1);
                        dataDescriptionElementWriter.WriteParameter(3, (bool)dataEntry.DefaultValue);
                        break;
                    case InGoosePacketDataEntryType.@float:
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2, dataEntry.GetVirtualAnalogInputIndex);
                        // With an explicit culture, a string default is parsed with the current
                        // thread's number format, and a null default still becomes 0.
                        dataDescriptionElementWriter.WriteParameter(3, System.Convert.ToDouble(dataEntry.DefaultValue, Thread.CurrentThread.CurrentCulture), 0);
                        break;
                    case InGoosePacketDataEntryType.bitstring2:
                    // dps now shares the bitstring2 layout: blocks at positions 1 and 3, bits at 2
                    // and 4, and the integer default split into flags at 5 and 6.
                    case InGoosePacketDataEntryType.dps:
                        int value = System.Convert.ToInt32(dataEntry.DefaultValue, Thread.CurrentThread.CurrentCulture);
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2, dataEntry.BitIndex1);
                        dataDescriptionElementWriter.WriteParameter(3, dataEntry.Block2 == null ? 0 : dataEntry.Block2.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(4, dataEntry.BitIndex2);
                        dataDescriptionElementWriter.WriteParameter(5, value == 2 || value == 3 ? true : false);
                        dataDescriptionElementWriter.WriteParameter(6, value == 1 || value == 3 ? true : false);
                        break;
                    // int and bitstring still write only the type code before the shared fields.
                    case InGoosePacketDataEntryType.@int:
                    case InGoosePacketDataEntryType.bitstring:
                        break;
                }
                // Inherited from 4_5_0_8: a null reference writes nothing, and an empty internal
                // address triggers GenerationId first.
                WriteExtRef(dataDescriptionElementWriter, dataEntry);
                dataDescriptionElementWriter.WriteParameter(22, dataEntry.PacketName);
                descriptionIndex++;
            }
        }
    }
}
