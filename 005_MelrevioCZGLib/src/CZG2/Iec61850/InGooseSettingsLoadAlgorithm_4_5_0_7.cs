/*
 * Extends the 4_5_0_2 loader with two more common packet flags and with per-entry default values.
 * Both overrides run the inherited step first, so the entries it creates exist before defaults are
 * assigned to them.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsLoadAlgorithm_4_5_0_7 : InGooseSettingsLoadAlgorithm_4_5_0_2
    {
        protected override void LoadInGoosePacketCommonSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
        {
            base.LoadInGoosePacketCommonSettings(sectionReader, inGoosePacketSettings);
            var packetSettingsReader = sectionReader.Element("Params");
            // Positions 7 and 8 of Params follow the seven values written by the base saver;
            // absent values default to 0 and false.
            inGoosePacketSettings.NoDataBehaviour = packetSettingsReader.Parameter(7).AsInt(0);
            inGoosePacketSettings.FixedEncoding = packetSettingsReader.Parameter(8).AsBool(false);
        }

        protected override void LoadInGoosePacketDataSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
        {
            base.LoadInGoosePacketDataSettings(sectionReader, inGoosePacketSettings);
            int dataSetItemsCount = sectionReader.Element("Params").Parameter(6).AsInt(0);
            // DataEntries[i] is assumed to match element i+1, which holds only if the inherited
            // pass built one entry per element, in order.
            for (int i = 0; i < dataSetItemsCount; i++)
            {
                var dataDescriptionElement = sectionReader.Element(i + 1);
                switch ((InGoosePacketDataEntryType) dataDescriptionElement.ParameterAsInt(0))
                {
                    case InGoosePacketDataEntryType.@bool:
                    case InGoosePacketDataEntryType.sps:
                        inGoosePacketSettings.DataEntries[i].DefaultValue = dataDescriptionElement.ParameterAsBool(3);
                        break;
                    case InGoosePacketDataEntryType.@float:
                        inGoosePacketSettings.DataEntries[i].DefaultValue = dataDescriptionElement.ParameterAsDouble(3);
                        break;
                    case InGoosePacketDataEntryType.bitstring2:
                        // Parameter 5 is the high bit and parameter 6 the low bit: 1 and 0 give 2,
                        // and 1 and 1 give 3, matching how the saver splits the value. Types
                        // without a case here keep the default they already have.
                        inGoosePacketSettings.DataEntries[i].DefaultValue = (dataDescriptionElement.ParameterAsInt(5) << 1) + dataDescriptionElement.ParameterAsInt(6);
                        break;
                }
            }
        }
    }
}
