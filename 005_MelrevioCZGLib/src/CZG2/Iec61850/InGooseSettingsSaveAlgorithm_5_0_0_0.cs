using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Blocks;


namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsSaveAlgorithm_5_0_0_0 : InGooseSettingsSaveAlgorithm_4_5_0_8
    {
        protected override void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter,
            InGoosePacketSettings inGoosePacketSettings)
        {
            componentWriter.DocumentWriter.NewComponentPart(componentWriter.SectionName, "DataEntryDescription");
            componentWriter.DocumentWriter.SetElementKeyAlignment(componentWriter.SectionName,
                ETALParameterAlignment.Left);

            int entryIndex = 1;

            // Получение политов ввода.
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(inGoosePacketSettings.Owner);
            // Without an owning config or block list, vInputBlock stays null and every circuit
            // lookup below yields null, so all block and circuit numbers are written as 0.
            CzgVirtualInputsBlock vInputBlock = config != null && config.BlockList != null ?
                config.BlockList.VInputBlock : null;

            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                var entryWriter = componentWriter.
                    WriteElement(entryIndex.ToString()).
                    WriteParameter(0, (int)dataEntry.DataType);

                // Получение первого бита
                CzgReceptBlockCircuit2 circuit1 = vInputBlock != null && vInputBlock.Circuits != null ?
                    vInputBlock.Circuits.FirstOrDefault(x => dataEntry.Equals(x.Source) && 
                    (x.SourceParam == 0 || x.SourceParam == 1)) : null;

                // Получение индекса второго бита.
                CzgReceptBlockCircuit2 circuit2 = vInputBlock != null && vInputBlock.Circuits != null ?
                    vInputBlock.Circuits.FirstOrDefault(x => dataEntry.Equals(x.Source) && 
                    (x.SourceParam == 2)) : null;

                // Запись данных
                switch (dataEntry.DataType)
                {
                    // The block number is vInputBlock.Index + 1 and the circuit number is
                    // circuit.Index + 1; both are 0 when no circuit is fed by this entry. circuit1
                    // is the first circuit with SourceParam 0 or 1, and circuit2 is the first with
                    // SourceParam 2.
                    case InGoosePacketDataEntryType.@bool:
                    case InGoosePacketDataEntryType.sps:
                        entryWriter.
                            WriteParameter(1, circuit1 == null ? 0 : vInputBlock.Index + 1).
                            WriteParameter(2, circuit1 == null ? 0 : circuit1.Index + 1).
                            WriteParameter(3, (bool)dataEntry.DefaultValue);
                        break;
                    // Float entries ignore the circuits and write the 1-based index of Block1
                    // together with the virtual analog input index.
                    case InGoosePacketDataEntryType.@float:
                        entryWriter.
                            WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1).
                            WriteParameter(2, dataEntry.GetVirtualAnalogInputIndex).
                            WriteParameter(3, (double)Convert.ToDouble(dataEntry.DefaultValue), 0);
                        break;
                    case InGoosePacketDataEntryType.bitstring2:
                        // The default value's two low bits become parameters 5 and 6. A value of 2
                        // or 3 sets parameter 5, and 1 or 3 sets parameter 6, so a value of 2
                        // gives true and false.
                        int value = Convert.ToInt32(dataEntry.DefaultValue);
                        entryWriter.
                            WriteParameter(1, circuit1 == null ? 0 : vInputBlock.Index + 1).
                            WriteParameter(2, circuit1 == null ? 0 : circuit1.Index + 1).
                            WriteParameter(3, circuit2 == null ? 0 : vInputBlock.Index + 1).
                            WriteParameter(4, circuit2 == null ? 0 : circuit2.Index + 1).
                            WriteParameter(5, value == 2 || value == 3).
                            WriteParameter(6, value == 1 || value == 3);
                        break;
                    // Int and bitstring entries carry only the type code in parameter 0 before the
                    // shared tail.
                    case InGoosePacketDataEntryType.@int:
                        break;
                    case InGoosePacketDataEntryType.bitstring:
                        break;
                }

                WriteExtRef(entryWriter, dataEntry);
                entryWriter.WriteParameter(22, dataEntry.PacketName);
                // The index is incremented at the end of the loop, so the first entry is keyed 1.
                entryIndex++;
            }
        }
    }
}
