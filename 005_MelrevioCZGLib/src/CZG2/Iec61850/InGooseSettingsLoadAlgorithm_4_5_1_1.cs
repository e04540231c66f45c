/*
 * Extends the 4_5_0_9 loader with two more reads per packet. The first takes input references from
 * elements named Input1, Input2 and so on, keyed by entry index. The second takes a validity
 * signal from the document-wide GooseInDiagSignals section. Both run after all inherited passes,
 * so entries and their ExternalReference objects already exist.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsLoadAlgorithm_4_5_1_1: InGooseSettingsLoadAlgorithm_4_5_0_9
    {
		private const string input = "Input";

		/// <summary>
		/// Scans every element of GooseInDiagSignals and uses the first one whose parameter 2
		/// equals the packet's 1-based number; parameter 4 is a 1-based block number and parameter
		/// 5 the bit index. Nothing is set when there is no owning CzgConfig2 or when the block
		/// number falls outside the list.
		/// </summary>
		protected virtual void LoadGooseInDiagSignals(IETALReader czgLoader, InGoosePacketSettings component)
		{
			CzgBlocksList2 blocks = OwnerHelper.GetOwner<CzgConfig2>(component)?.BlockList;
			if (blocks == null)
				return;
			var signalsSection = czgLoader.Section("GooseInDiagSignals");
			int elementsCount = signalsSection.GetElementsCount();
			for (int i = 0; i < elementsCount; i++)
			{
				var elementReader = signalsSection.Element(i + 1);
				// Packet numbers are stored 1-based, so the packet with Index 0 matches the value
				// 1.
				if (elementReader.ParameterAsInt(2, 0) != component.Index + 1)
					continue;

				int blockIndex = elementReader.ParameterAsInt(4, 0) - 1;
				if (blockIndex < 0 || blockIndex >= blocks.Count)
					return;

				component.ValiditySignal.Block1 = blocks[blockIndex];
				component.ValiditySignal.BitIndex1 = elementReader.ParameterAsInt(5, 0);
				return;
			}
		}

		protected override void LoadInGoosePacketDataSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
		{
			base.LoadInGoosePacketDataSettings(sectionReader, inGoosePacketSettings);
			foreach (InGoosePacketDataEntry dataEntry in inGoosePacketSettings.DataEntries)
				ReadInputsExtRef(sectionReader, dataEntry);
			LoadGooseInDiagSignals(sectionReader.DocumentReader, inGoosePacketSettings);
		}

		protected virtual void ReadInputsExtRef(IETALSectionReader sectionReader, InGoosePacketDataEntry dataEntry)
		{
			// Element keys are 1-based, so the entry with Index 0 reads Input1.
			var elementReader = sectionReader.Element(input + (dataEntry.Index + 1));
			dataEntry.ExternalReference.PLn = elementReader.ParameterAsString(0, string.Empty);
			dataEntry.ExternalReference.PDo = elementReader.ParameterAsString(1, string.Empty);
			dataEntry.ExternalReference.PDa = elementReader.ParameterAsString(2, string.Empty);
			dataEntry.ExternalReference.PServT = elementReader.ParameterAsString(3, string.Empty);
			// Parameter 4 gives how many references follow from position 5: a count of 2 reads
			// parameters 5 and 6, and empty ones are skipped.
			int inputCount = elementReader.ParameterAsInt(4);
			for (int i = 0; i < inputCount; i++)
			{
				string input = elementReader.ParameterAsString(i + 5);
				if (!string.IsNullOrEmpty(input))
					dataEntry.ExternalReference.Add(input);
			}
		}

	}
}
