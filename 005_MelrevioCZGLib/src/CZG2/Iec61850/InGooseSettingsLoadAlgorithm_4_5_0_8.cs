/*
 * Adds the dps entry type, plus reading of each entry's external reference and packet name, to the
 * 4_5_0_7 loader. After the inherited pass it walks the data elements again by position and sets
 * default values for the listed types. It then reads an external reference from parameters 7 to 21
 * and a packet name from parameter 22 for every entry, whatever its type. ReaderExtRef is virtual,
 * and the 4_5_0_9 loader calls it again.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsLoadAlgorithm_4_5_0_8 : InGooseSettingsLoadAlgorithm_4_5_0_7
    {
        protected override void LoadInGoosePacketDataSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
        {
            // The inherited pass already set defaults for bool, sps, float and bitstring2; this
            // loop sets them again from the same parameters and adds dps.
            base.LoadInGoosePacketDataSettings(sectionReader, inGoosePacketSettings);
            int dataSetItemsCount = sectionReader.Element("Params").Parameter(6).AsInt(0);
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
	                    inGoosePacketSettings.DataEntries[i].DefaultValue = (dataDescriptionElement.ParameterAsInt(5) << 1) + dataDescriptionElement.ParameterAsInt(6);
                        break;
                        case InGoosePacketDataEntryType.dps:
                        // dps uses the same two-bit form as bitstring2; for example, parameters
                        // 5=0 and 6=1 give 1.
                        inGoosePacketSettings.DataEntries[i].DefaultValue = (dataDescriptionElement.ParameterAsInt(5) << 1) + dataDescriptionElement.ParameterAsInt(6);
                        break;
                }
	            // These run for every element, including int and bitstring, so each entry's
	            // ExternalReference must already exist.
	            ReaderExtRef(dataDescriptionElement, inGoosePacketSettings.DataEntries[i]);
	            // An absent packet name becomes an empty string rather than null.
	            inGoosePacketSettings.DataEntries[i].PacketName = dataDescriptionElement.ParameterAsString(22, string.Empty);
            }
        }

	    /// <summary>
	    /// Copies string parameters 7 to 14 and 16 to 21 into the entry's existing
	    /// ExternalReference, and any missing parameter becomes an empty string.
	    /// </summary>
	    protected virtual void ReaderExtRef(IETALElementReader elementReader, InGoosePacketDataEntry dataEntries)
        {
	        dataEntries.ExternalReference.IedName = elementReader.ParameterAsString(7, string.Empty);
	        dataEntries.ExternalReference.LdInst = elementReader.ParameterAsString(8, string.Empty);
	        dataEntries.ExternalReference.Prefix = elementReader.ParameterAsString(9, string.Empty);
	        dataEntries.ExternalReference.LnClass = elementReader.ParameterAsString(10, string.Empty);
	        dataEntries.ExternalReference.LnInst = elementReader.ParameterAsString(11, string.Empty);
	        dataEntries.ExternalReference.DoName = elementReader.ParameterAsString(12, string.Empty);
	        dataEntries.ExternalReference.DaName = elementReader.ParameterAsString(13, string.Empty);
	        dataEntries.ExternalReference.Desc = elementReader.ParameterAsString(14, string.Empty);
	        dataEntries.ExternalReference.SrcLDInst = elementReader.ParameterAsString(16, string.Empty);
	        dataEntries.ExternalReference.SrcPrefix = elementReader.ParameterAsString(17, string.Empty);
	        dataEntries.ExternalReference.SrcLNClass = elementReader.ParameterAsString(18, string.Empty);
	        dataEntries.ExternalReference.SrcLNInst = elementReader.ParameterAsString(19, string.Empty);
	        dataEntries.ExternalReference.SrcCBName = elementReader.ParameterAsString(20, string.Empty);
	        dataEntries.ExternalReference.IntAddr = elementReader.ParameterAsString(21, string.Empty);
        }
    }
}
