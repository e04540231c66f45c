/*
 * Changes how dps defaults are read on top of the 4_5_0_8 loader, then reads each entry's external
 * reference and packet name again.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsLoadAlgorithm_4_5_0_9: InGooseSettingsLoadAlgorithm_4_5_0_8
    {
        protected override void LoadInGoosePacketDataSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
        {
            base.LoadInGoosePacketDataSettings(sectionReader, inGoosePacketSettings);
            int dataSetItemsCount = sectionReader.Element("Params").Parameter(6).AsInt(0);
            for (int i = 0; i < dataSetItemsCount; i++)
            {
                var dataDescriptionElement = sectionReader.Element(i + 1);
                var dataType = (InGoosePacketDataEntryType)dataDescriptionElement.ParameterAsInt(0);
                switch (dataType)
                {
                    case InGoosePacketDataEntryType.dps:
                        // Replaces the integer the inherited pass built for dps with the boolean
                        // at parameter 5, so a dps entry ends up with a bool default that is true
                        // only when parameter 5 is set.
                        inGoosePacketSettings.DataEntries[i].DefaultValue = dataDescriptionElement.ParameterAsBool(5);
                        break;
                }
	            // Repeats the inherited reads on the same elements, so a ReaderExtRef override
	            // runs twice per entry.
	            ReaderExtRef(dataDescriptionElement, inGoosePacketSettings.DataEntries[i]);
	            inGoosePacketSettings.DataEntries[i].PacketName = dataDescriptionElement.ParameterAsString(22, string.Empty);
            }
        }
    }
}
