/*
 * Model for the recept-circuits sheet. Initialize reads the native and OPC ReceptCircuits
 * addresses and the OPC block size from ModBusAddresses, then builds the block list. That list
 * holds the supply-and-control block first, when it exists, then the recept-circuit blocks, then
 * the combi blocks. Every getter indexes that list, so block indexes match the generator's row
 * groups and register offsets.
 */
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG;
using Syrotec.AltFXtension;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class ReceptCircuitsSheetModel : ExcelConfigSheetModel
    {
        List<CzgDigitalBlock> _blocks;

        public override string SheetName
        {
            get { return Resources.ModbusSheetName_ReceptCircuits; }
        }

        public int ModBusAddress { get; set; }
        public int ModBusAddressOpc { get; set; }

        public int OpcServerPrcBlockSize { get; set; }

        public int BlockCount { get; private set; }

        public string GetBlockName(int blockIndex)
        {
            return _blocks[blockIndex].Name;
        }

        public string GetBlockAddress(int blockIndex)
        {
            // Produces "cassette-address", for example "K1-5"; a block without a cassette gives
            // "-5".
            return string.Format(CultureInfo.InvariantCulture, "{0}-{1}",
                _blocks[blockIndex].Cassette != null
                    ? _blocks[blockIndex].Cassette.Name
                    : string.Empty,
                _blocks[blockIndex].BlockAddress);
        }

        public IEnumerable<string> GetBlockCircuitNames(int blockIndex)
        {
            var block = _blocks[blockIndex];

            // The supply-and-control block lists all of its own circuits; other blocks list the
            // recept circuits in the config whose owner is that block.
            if (block is CzgSupplyAndControlBlock)
                return ((CzgSupplyAndControlBlock) block).Circuits.Select(item => item.Name);

            return CzgConfig.BlockList.ReceptCircuits.Where(item => item.Owner == block)
                            .Select(item => item.Name);
        }

        public string GetBlockCircutRegistration(int blockIndex, int circuitIndex)
        {
            var block = _blocks[blockIndex];
            ICZGRegistratorEvent evt = null;
            // For the supply-and-control block, circuitIndex counts all circuits, as
            // GetBlockCircuitNames does. Circuits that are neither recept nor relay leave evt
            // null.
            if (block is CzgSupplyAndControlBlock) {
                var circuit = block.Circuits[circuitIndex];
                if (circuit is CzgReceptBlockCircuit2) evt = ((CzgReceptBlockCircuit2)circuit).Maybe(x => x.RegistratratorEvent, null);
                if (circuit is CzgRelayBlockCircuit) evt = ((CzgRelayBlockCircuit)circuit).Maybe(x => x.RegistratratorEvent, null);
            } else {
                // For other blocks, circuitIndex counts only the block's CzgReceptBlockCircuit2
                // circuits.
                var circuit = block.Circuits.OfType<CzgReceptBlockCircuit2>().ToList()[circuitIndex];
                evt = circuit.Maybe(x => x.RegistratratorEvent, null);
            }
            // A missing registrator event gives "-", the same as an unregistered one.
            return evt != null && evt.RegistrationState.GetRegistration() ? "+" : "-";
        }

        public string GetRegistratorGroupName
        {
            get { return CzgConfig.Registrator["Prc"].Name; }
        }
        
        public override void Initialize(CzgConfig2 czgConfig)
        {
            var modBusAddresses = ModBusAddresses.From(czgConfig);
            ModBusAddress = modBusAddresses.ReceptCircuitsAddress;
            ModBusAddressOpc = modBusAddresses.ReceptCircuitsAddressOpc;
            OpcServerPrcBlockSize = modBusAddresses.OpcSizes.OpcServerPrcBlockSize;
            CzgConfig = czgConfig;

            _blocks = new List<CzgDigitalBlock>();

            // The supply-and-control block, when present, takes index 0, so it gets the first
            // register and the first 16-row group.
            if (czgConfig.BlockList.SupplyAndControlBlock != null)
                _blocks.Add(czgConfig.BlockList.SupplyAndControlBlock);

            _blocks.AddRange(czgConfig.BlockList.ReceptCircuitBlockList.ToList().Concat(
                             czgConfig.BlockList.CombiBlockList.ToList()));

            BlockCount = _blocks.Count;
        }
    }
}
