/*
 * Extends the 4_5_0_2 saver with two more common flags and with a default value in each data
 * description. bool and sps write their default at position 3, and float writes its number there.
 * bitstring2 splits its integer default into two flags at positions 5 and 6, the form the 4_5_0_7
 * loader recombines.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsSaveAlgorithm_4_5_0_7: InGooseSettingsSaveAlgorithm_4_5_0_2
    {
        protected override void SaveInGoosePacketCommonSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
        {
            base.SaveInGoosePacketCommonSettings(componentWriter, inGoosePacketSettings);
            // Positions 7 and 8 continue the Params element after the seven values the base saver
            // writes, and the loader reads them from Params at the same positions.
            componentWriter.WriteElement("Params")
                .WriteParameter(7, inGoosePacketSettings.NoDataBehaviour)
                .WriteParameter(8, inGoosePacketSettings.FixedEncoding);
        }

        protected override void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
        {
            componentWriter.DocumentWriter.NewComponentPart(componentWriter.SectionName, "DataEntryDescription");
            componentWriter.DocumentWriter.SetElementKeyAlignment(componentWriter.SectionName, ETALParameterAlignment.Left);
            int descriptionIndex = 1;
            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                var dataDescriptionElementWriter = componentWriter.WriteElement(descriptionIndex.ToString());
                dataDescriptionElementWriter.WriteParameter(0, (int)dataEntry.DataType);
                switch (dataEntry.DataType)
                {
                    case InGoosePacketDataEntryType.@int:
                    case InGoosePacketDataEntryType.bitstring:
                        break;
                    case InGoosePacketDataEntryType.@bool:
                    case InGoosePacketDataEntryType.sps:
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2, dataEntry.BitIndex1);
                        // DefaultValue must hold a boxed bool here; the unboxing cast throws for
                        // any other type or for null.
                        dataDescriptionElementWriter.WriteParameter(3, (bool)dataEntry.DefaultValue);
                        break;
                    case InGoosePacketDataEntryType.@float:
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2, dataEntry.GetVirtualAnalogInputIndex);
                        dataDescriptionElementWriter.WriteParameter(3, System.Convert.ToDouble(dataEntry.DefaultValue), 0);
                        break;
                    case InGoosePacketDataEntryType.bitstring2:
                        // Convert.ToInt32 turns a null default into 0 and a bool into 1 or 0.
                        int value = System.Convert.ToInt32(dataEntry.DefaultValue);
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2, dataEntry.BitIndex1);
                        dataDescriptionElementWriter.WriteParameter(3, dataEntry.Block2 == null ? 0 : dataEntry.Block2.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(4, dataEntry.BitIndex2);
                        // Position 5 holds the high bit and position 6 the low bit: 3 writes true,
                        // true; 2 writes true, false; 1 writes false, true; 0, and any value
                        // outside 0 to 3, writes false, false.
                        dataDescriptionElementWriter.WriteParameter(5, value == 2 || value == 3 ? true : false);
                        dataDescriptionElementWriter.WriteParameter(6, value == 1 || value == 3 ? true : false);
                        break;
                }
                descriptionIndex++;
            }
        }
    }
}
