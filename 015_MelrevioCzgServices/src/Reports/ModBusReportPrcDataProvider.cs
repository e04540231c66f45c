/*
 * Lists the circuits of the configuration's receive blocks as report signals, 32 per block. The
 * block is chosen by dividing the signal index by 32 and the circuit by the remainder. Only
 * receive circuits outside positions 0–4 and 7, 15, 23, 31 get a numbered "П" address in the
 * functional scheme. That leaves 23 numbered circuits per block, counted continuously across
 * blocks.
 */
using System.Globalization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.CzgServices.Reports
{
    public class ModBusReportPrcDataProvider: SignalsReportSheetDataProvider
    {
        #region Constructors

        public ModBusReportPrcDataProvider(CZGConfig czgConfig)
            : base(czgConfig)
        {
            SetGroupName("Группа 4  - Дискретные входы  (Приемные цепи):");
        }

        #endregion

        #region Properties

        public override int SignalCount
        {
            // Every receive block contributes 32 slots, whatever circuits it actually defines.
            get { return Config.BlockList.ReceptBlocksCount* 32; }
        }

        public override int ModBusStartAddress
        {
            get
            {
                return Config.LZGConfig.ARMCodeLibMap.OPCServerPrcBlockAddress;
            }
        }
        #endregion
        #region Consts
        private const string RegGrpName = "Prc";
        #endregion
        #region Algorithm
        public override string GetSignalName(int signalIndex)
        {
            return GetSignalNameInFS(signalIndex);
        }

        public override string GetSignalNameInFS(int signalIndex)
        {
            // signalIndex 40, for example, maps to block 1, circuit 8.
            int blockIndex = signalIndex/32;
            int circuitIndex = signalIndex%32;
            CZGBlockCircuit circuit = Config.BlockList.GetReceptBlock(blockIndex).Circuits[circuitIndex];
            return circuit.Name;
        }

        public override string RegistratorGroupName
        {
            get { return RegGrpName; }
        }

        public override string GetSignalAddressInFS(int signalIndex)
        {
            int blockIndex = signalIndex / 32;
            int circuitIndex = signalIndex % 32;
            CZGBlockCircuit circuit = Config.BlockList.GetReceptBlock(blockIndex).Circuits[circuitIndex];
            // Positions 0–4 and each position where the index mod 8 is 7 carry no scheme number.
            // The same test appears in GetSignalAddressPrefixInFS, so address and prefix stay
            // blank together.
            if (!(circuit is CZGReceptCircuit) || circuitIndex <= 4 || circuitIndex%8 == 7)
            {
                return string.Empty;
            }

            // Skipping 5 leading positions and one per completed group of 8 numbers a block's
            // remaining circuits 1 to 23. Circuit 5 gives 1, circuit 8 gives 3 and circuit 30
            // gives 23, and block 1's circuit 5 gives 24.
            return (23 * blockIndex + (circuitIndex - 5 - circuitIndex/8) + 1).ToString(CultureInfo.CurrentCulture);
        }

        public override string GetSignalAddressPrefixInFS(int signalIndex)
        {
            int blockIndex = signalIndex / 32;
            int circuitIndex = signalIndex % 32;
            CZGBlockCircuit circuit = Config.BlockList.GetReceptBlock(blockIndex).Circuits[circuitIndex];
            if (!(circuit is CZGReceptCircuit) || circuitIndex <= 4 || circuitIndex % 8 == 7)
            {
                return string.Empty;
            }

            return "П";
        }
        #endregion
    }
}
