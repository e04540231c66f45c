/*
 * Lists output circuits of the configuration's blocks as report signals, reserving 32 signal slots
 * per block. The constructor keeps blocks that have any output circuit, or only those with a relay
 * output circuit when the report option asks for relays. It then sorts the kept blocks by
 * ascending Address. A signal index maps to a block by dividing by 32 and to a circuit within it
 * by taking the remainder. Event numbers follow the block's own Address, not its position in the
 * filtered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.CzgServices.Reports
{
    public class ModBusReportMatrixOutputDataProvider : SignalsReportSheetDataProvider
    {
        #region Consts

        private const string RegGroupName = "MatrixOut";

        #endregion

        #region Fields

        /// <summary>
        /// Filtered and sorted once in the constructor. The slot layout of every signal index
        /// depends on this order.
        /// </summary>
        private readonly List<CZGBlock> _outputBlocks = new List<CZGBlock>();
        private readonly ReportOptions _reportOptions;

        #endregion
        #region Properties

        private IEnumerable<CZGBlock> BlockList
        {
            get { return Config.BlockList; }
        }

        public override int SignalCount
        {
            // Shifting left by 5 multiplies by 32, one slot per circuit position. For example, 3
            // blocks give 96 signals.
            get { return _outputBlocks.Count << 5; }
        }

        /// <summary>
        /// Плоский массив блоков, содержащих выходные цепи
        /// </summary>
        public IList<CZGBlock> OutputBlocks
        {
            // Returns a copied array, so callers cannot change the internal list.
            get { return _outputBlocks.ToArray(); }
        }

        #endregion

        #region Constructors

        public ModBusReportMatrixOutputDataProvider(CZGConfig czgConfig, ReportOptions rptOptions) : base(czgConfig)
        {
            _reportOptions = rptOptions;
            SetGroupName("Группа 6  - Выходные цепи  (Выходы матрицы):");
            if (rptOptions.ShowOutputCircuitsWithRelayOnly)
            {
                _outputBlocks.AddRange(BlockList.Where(block => block.Circuits.OfType<CZGOutputBlockCircuit>().Where(x => x.Relay).Any()));
            }
            else
            {
                _outputBlocks.AddRange(
                    BlockList.Where(block => block.Circuits.OfType<CZGOutputBlockCircuit>().Any()));
            }

            // Sorts ascending by Address, so the signal order follows block addresses.
            Comparison<CZGBlock> ij = (block1, block2) => block1.Address - block2.Address;
            _outputBlocks.Sort(ij);
        }
        #endregion

        #region Methods

        public override int ModBusStartAddress
        {
            get { return Config.LZGConfig.ARMCodeLibMap.OPCServerOutMatrBlockAddress; }
        }

        public override string GetSignalName(int signalIndex)
        {
            return GetSignalNameInFS(signalIndex);
        }

        /// <summary>
        /// Получить имя цепи по индексу для функциональной схемы
        /// </summary>
        public override string GetSignalNameInFS(int signalIndex)
        {
            // Signal 37, for example, reads circuit 5 of the second kept block. Non-output
            // circuits give an empty name.
            var ouputCircuit = _outputBlocks[signalIndex/32].Circuits[signalIndex%32] as CZGOutputBlockCircuit;
            if (ouputCircuit == null)
            {
                return string.Empty;
            }
            // In relay-only mode, output circuits without a relay stay as blank slots rather than
            // being removed, which keeps each position's index intact.
            if (_reportOptions.ShowOutputCircuitsWithRelayOnly && !ouputCircuit.Relay)
            {
                return string.Empty;
            }
            return ouputCircuit.Name;
        }

        public override string RegistratorGroupName
        {
            get { return RegGroupName; }
        }
        public override string GetSignalAddressInFS(int signalIndex)
        {
            return string.Empty;
        }

        /// <summary>
        /// Address is treated as 1-based. For example, signalIndex 37 in a block with Address 3
        /// gives (3-1)*32+5 = 69, so blocks that were filtered out leave gaps.
        /// </summary>
        public override int GetEventNumberInGroup(int signalIndex)
        {
            return (((_outputBlocks[signalIndex/32].Address - 1) << 5) + (signalIndex % 32));
        }

        #endregion
    }
}
