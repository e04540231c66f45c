/*
 * Exposes digital output blocks and their circuits to OutputCircuitsSheetGenerator, set up by
 * Initialize from a CzgConfig2 and ModBusAddresses. Blocks are captured once as a list, while
 * circuit names are queried from the configuration on every call by matching each circuit's Owner
 * to the block.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class OutputCircuitsSheetModel : ExcelConfigSheetModel
    {
        private IList<CzgDigitalBlock> _blocks;

        public override string SheetName
        {
            get { return Resources.ModbusSheetName_OutputCircuits; }
        }

        public int ModBusAddrss { get; private set; }
        public int ModBusAddrssOpc { get; private set; }
        public int OpcServerOutMatrSize { get; private set; }

        public int BlockCount { get; private set; }

        public string GetBlockName(int blockIndex)
        {
            return _blocks[blockIndex].Name;
        }

        public string GetBlockAddress(int blockIndex)
        {
            // Cassette name and block address joined by a hyphen; without a cassette the name part
            // is empty, e.g. "-3".
            return string.Format(CultureInfo.InvariantCulture, "{0}-{1}",
                _blocks[blockIndex].Cassette != null ? _blocks[blockIndex].Cassette.Name : string.Empty, _blocks[blockIndex].BlockAddress);
        }

        public IEnumerable<string> GetBlockCircuitNames(int blockIndex)
        {
            CzgDigitalBlock block = _blocks[blockIndex];

            // Deferred query: each enumeration filters the whole DigitalOutputCircuits list again
            // and keeps its order.
            return from item in CzgConfig.BlockList.DigitalOutputCircuits
                   where item.Owner == block
                   select item.Name;
        }

        public string GetBlockCircutRegistration(int blockIndex, int circuitIndex)
        {
            // Builds the block's output circuit list on every call and indexes into it; an index
            // past the end of that list throws.
            CzgDigitalOutputBlockCircuit circuit = _blocks[blockIndex].Circuits.OfType<CzgDigitalOutputBlockCircuit>().ToList()[circuitIndex];
            ICZGRegistratorEvent registratorEvent = circuit.Maybe(x => x.RegistratratorEvent);

            // Without an event the circuit is shown as not registered.
            return registratorEvent != null && registratorEvent.RegistrationState.GetRegistration() ? "+" : "-";
        }

        public string GetRegistratorGroupName { get { return CzgConfig.Registrator["MatrixOut"].Name; } }

        public override void Initialize(CzgConfig2 czgConfig)
        {
            var modBusAddresses = ModBusAddresses.From(czgConfig);
            ModBusAddrss = modBusAddresses.MatrixOutputsAddress;
            ModBusAddrssOpc = modBusAddresses.MatrixOutputsAddressOpc;
            OpcServerOutMatrSize = modBusAddresses.OpcSizes.OpcServerOutMatrSize;

            CzgConfig = czgConfig;
            // ToList takes a snapshot, so BlockCount and the block indexes stay fixed after
            // Initialize.
            _blocks = czgConfig.BlockList.DigitalOutputCircuitBlockList.ToList();
            BlockCount = _blocks.Count;
        }
    }
}
