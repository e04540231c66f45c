/*
 * Holds a configuration and answers two questions about it: whether a VLAN id is 0 or lies in
 * 2..4094, and whether any incoming GOOSE packet of a 300-series device, or any of its data
 * entries, still feeds a circuit of the virtual inputs block.
 */
using System.Linq;

using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.Export
{
    public class Iec61850DataImporterValid
    {
        public CzgConfig2 CzgConfig;

        public Iec61850DataImporterValid(CzgConfig2 config)
        {
            CzgConfig = config;
        }

        public bool CheckVlanIdDiapason(int vlanId)
        {
            int checkedValue;
            // An int's own string form always parses, so only the range test decides: 0 and 4094
            // pass, 1 and 4095 fail.
            if ((int.TryParse(vlanId.ToString(), out checkedValue)))
            {
                return (checkedValue >= 2 && checkedValue <= 4094) || checkedValue == 0;
            }
            return false;
        }

        public bool AnyInputGooseOnDelete()
        {
            CzgVirtualInputsBlock inputBlock = CzgConfig.BlockList.VInputBlock;
            // Short-circuits to false for other series or when there is no virtual inputs block,
            // before any packet is scanned.
            return CzgConfig.CzgVersion.IsSeries300() && inputBlock != null &&
                   CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings
                       .Any(inGoose => inputBlock.AnyCircuitSource(inGoose) ||
                                      inGoose.DataEntries.Any(d => inputBlock.AnyCircuitSource(d)));
        }
    }
}
