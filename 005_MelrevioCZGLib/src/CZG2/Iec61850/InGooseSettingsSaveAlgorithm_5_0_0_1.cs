using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;


namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsSaveAlgorithm_5_0_0_1 : InGooseSettingsSaveAlgorithm_5_0_0_0
    {
        protected override void SaveInGoosePacketCommonSettings(IETALSectionWriter componentWriter, 
            InGoosePacketSettings inGoosePacketSettings)
        {
            // The inherited common settings are written first, and the extra element follows them.
            base.SaveInGoosePacketCommonSettings(componentWriter, inGoosePacketSettings);

            // Индекскы блоков, к которым привязан сигнал достоверности.
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(inGoosePacketSettings.Owner);
            var vInputBlock = czgConfig != null && czgConfig.BlockList != null ?
                czgConfig.BlockList.VInputBlock : null;

            // Matches circuits whose source is a validity GOOSE signal numbered by the packet's
            // 1-based position, so a packet with Index 0 matches NumberIndex 1.
            var receptCircuit = vInputBlock != null ? vInputBlock.Circuits.FirstOrDefault(x =>
                x.Source != null
                && x.Source.SourceType == Blocks.SignalSourceType.ValidityGoose
                && x.Source.NumberIndex == inGoosePacketSettings.Index + 1) : null;

            // Writes the 1-based circuit number, or 0 when there is no config, no block or no
            // matching circuit.
            componentWriter.WriteElement("ValidityBitNum").
                WriteParameter(0, receptCircuit == null ? 0 : receptCircuit.Index + 1);
        }

        protected override void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter, 
            InGoosePacketSettings inGoosePacketSettings)
        {
            // Registers the section as a DataEntryDescription part with left-aligned keys before
            // any entry is written.
            componentWriter.DocumentWriter.NewComponentPart(componentWriter.SectionName, "DataEntryDescription");
            componentWriter.DocumentWriter.SetElementKeyAlignment(componentWriter.SectionName,
                ETALParameterAlignment.Left);

            int entryIndex = 1;
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(inGoosePacketSettings.Owner);

            // Получение политов ввода.
            var imitInsesSection = czgConfig != null && czgConfig.BlockList != null ?
                czgConfig.BlockList.VInputBlock : null;

            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                var entryWriter = componentWriter.
                    WriteElement(entryIndex.ToString()).
                    WriteParameter(0, (int)dataEntry.DataType);

                // When this is false, both circuit lookups give null and all block and circuit
                // numbers below become 0.
                bool receptCircuitsFound = imitInsesSection != null && imitInsesSection.Circuits != null;

                // receptCircuit is the first circuit fed by this entry with SourceParam 0 or 1,
                // and receptCircuit2 is the first with SourceParam 2.
                var receptCircuit = receptCircuitsFound ? imitInsesSection.Circuits.FirstOrDefault(x =>
                    dataEntry.Equals(x.Source) && (x.SourceParam == 0 || x.SourceParam == 1)) : null;

                // Получение индекса второго бита.
                var receptCircuit2 = receptCircuitsFound ? imitInsesSection.Circuits.FirstOrDefault(x =>
                    dataEntry.Equals(x.Source) && x.SourceParam == 2) : null;

                switch (dataEntry.DataType)
                {
                    case InGoosePacketDataEntryType.@bool:
                    case InGoosePacketDataEntryType.sps:
                        var writer = entryWriter.WriteParameter(1, receptCircuit == null ? 0 : imitInsesSection.Index + 1).
                        WriteParameter(2, receptCircuit == null ? 0 : receptCircuit.Index + 1).
                        WriteParameter(3, (bool)dataEntry.DefaultValue);

                        // Only sps entries add parameter 4, which repeats the circuit number from
                        // parameter 2; bool entries stop at parameter 3.
                        if (dataEntry.DataType == InGoosePacketDataEntryType.sps)
                            writer.WriteParameter(4, receptCircuit != null ? receptCircuit.Index + 1 : 0);

                        break;
                    case InGoosePacketDataEntryType.@float:
                        entryWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1).
                            WriteParameter(2, dataEntry.GetVirtualAnalogInputIndex).
                            WriteParameter(3, (double)Convert.ToDouble(dataEntry.DefaultValue), 0);
                        break;
                    case InGoosePacketDataEntryType.bitstring2:
                    case InGoosePacketDataEntryType.dps:
                        // Dps shares the bitstring2 layout. A value of 3 sets both parameter 5 and
                        // parameter 6, while 1 sets only parameter 6.
                        int value = Convert.ToInt32(dataEntry.DefaultValue);
                        entryWriter.WriteParameter(1, receptCircuit == null ? 0 : imitInsesSection.Index + 1).
                            WriteParameter(2, receptCircuit == null ? 0 : receptCircuit.Index + 1).
                            WriteParameter(3, receptCircuit2 == null ? 0 : imitInsesSection.Index + 1).
                            WriteParameter(4, receptCircuit2 == null ? 0 : receptCircuit2.Index + 1).
                            WriteParameter(5, value == 2 || value == 3).
                            WriteParameter(6, value == 1 || value == 3);
                        break;
                    // Int and bitstring entries write nothing beyond parameter 0 before the shared
                    // tail.
                    case InGoosePacketDataEntryType.@int:
                        break;
                    case InGoosePacketDataEntryType.bitstring:
                        break;
                }

                // Every entry, whatever its type, gets the external reference output and the
                // packet name in parameter 22.
                WriteExtRef(entryWriter, dataEntry);
                entryWriter.WriteParameter(22, dataEntry.PacketName);
                // Keys advance after each entry, starting from 1.
                entryIndex++;
            }
        }
    }
}
