/*
 * Extends the 4_5_0_7 saver so that every data description also carries the entry's external
 * reference at positions 7 to 21 and its packet name at position 22, whatever the entry's type.
 * Type-specific values at positions 0 to 6 are written as before. WriteExtRef is virtual and is
 * reused by the 4_5_0_9 saver.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsSaveAlgorithm_4_5_0_8: InGooseSettingsSaveAlgorithm_4_5_0_7
    {
        protected override void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
        {
            componentWriter.DocumentWriter.NewComponentPart(componentWriter.SectionName, "DataEntryDescription");
            componentWriter.DocumentWriter.SetElementKeyAlignment(componentWriter.SectionName, ETALParameterAlignment.Left);
            int descriptionIndex = 1;
            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                var dataDescriptionElementWriter = componentWriter.WriteElement(descriptionIndex.ToString());
                dataDescriptionElementWriter.WriteParameter(0, (int)dataEntry.DataType);
                // Types without a case here get only the type code before the shared fields.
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
                        dataDescriptionElementWriter.WriteParameter(3, System.Convert.ToDouble(dataEntry.DefaultValue), 0);
                        break;
                    case InGoosePacketDataEntryType.bitstring2:
                        int value = System.Convert.ToInt32(dataEntry.DefaultValue);
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2, dataEntry.BitIndex1);
                        dataDescriptionElementWriter.WriteParameter(3, dataEntry.Block2 == null ? 0 : dataEntry.Block2.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(4, dataEntry.BitIndex2);
                        dataDescriptionElementWriter.WriteParameter(5, value == 2 || value == 3 ? true : false);
                        dataDescriptionElementWriter.WriteParameter(6, value == 1 || value == 3 ? true : false);
                        break;
	                case InGoosePacketDataEntryType.@int:
	                case InGoosePacketDataEntryType.bitstring:
		                break;
                }
	            // Runs after the type-specific values, for every entry; the loader reads the
	            // reference and the name for every element too.
	            WriteExtRef(dataDescriptionElementWriter, dataEntry);
				dataDescriptionElementWriter.WriteParameter(22, dataEntry.PacketName);
                descriptionIndex++;
            }
        }

	    /// <summary>
	    /// Writes nothing when the entry has no ExternalReference, which leaves positions 7 to 21
	    /// absent; the loader reads them with an empty-string default.
	    /// </summary>
	    protected virtual void WriteExtRef(IETALElementWriter dataElement, InGoosePacketDataEntry dataEntry)
	    {
		    CzgExternalReference externalReference = dataEntry.ExternalReference;
		    if (externalReference == null) return;

		    // GenerationId is called before any value is read, so whatever it assigns to the
		    // reference is what gets written.
		    if (string.IsNullOrEmpty(externalReference.IntAddr)) 
			    dataEntry.GenerationId();

		    // Values go to fixed positions 7 to 21, after the type-specific values and before the
		    // packet name at 22.
		    dataElement.WriteParameter(7, externalReference.IedName)
			    .WriteParameter(8, externalReference.LdInst)
			    .WriteParameter(9, externalReference.Prefix)
			    .WriteParameter(10, externalReference.LnClass)
			    .WriteParameter(11, externalReference.LnInst)
			    .WriteParameter(12, externalReference.DoName)
			    .WriteParameter(13, externalReference.DaName)
			    .WriteParameter(14, externalReference.Desc)
			    .WriteParameter(15, externalReference.ServiceType)
			    .WriteParameter(16, externalReference.SrcLDInst)
			    .WriteParameter(17, externalReference.SrcPrefix)
			    .WriteParameter(18, externalReference.SrcLNClass)
			    .WriteParameter(19, externalReference.SrcLNInst)
			    .WriteParameter(20, externalReference.SrcCBName)
			    .WriteParameter(21, externalReference.IntAddr);
	    }
    }
}
