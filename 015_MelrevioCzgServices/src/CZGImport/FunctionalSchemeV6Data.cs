/*
 * Holds parsed collections of BlockData, ProtectData, ShkafInputSignal, ChainData,
 * SensorOutputData, AnalogInputData and ShkafDigitalOutputData, plus an OffMatrixData and an
 * IndicationBlock. Each collection is a private readonly list exposed through an IList property
 * that refers to the same instance. The Set methods refill that list in place, so a reference
 * taken from a property before a Set call still sees the new contents.
 */
using System.Collections.Generic;

namespace Melrevio.CzgServices.CZGImport
{
	public class FunctionalSchemeV6Data
	{							
		/// <summary>
		/// The public property is assigned only in the constructor, to this same list, so callers
		/// that add through the IList change the stored data directly.
		/// </summary>
		private readonly List<BlockData> _blocks;
		public IList<BlockData> Blocks { get; private set; }

        /// <summary>
        /// IndicationBlock has no backing list and stays null until it is set from inside the
        /// assembly.
        /// </summary>
        public BlockData IndicationBlock { get; internal set; }

		private readonly List<BlockData> _relayBlocks;
		public IList<BlockData> RelayBlocks { get; private set; }

		private readonly List<ProtectData> _protects;
		public IList<ProtectData> Protects { get; private set; }

		private readonly List<ShkafInputSignal> _shkafInputSignals;
		public IList<ShkafInputSignal> ShkafInputSignals { get; private set; }

		/// <summary>
		/// Matrix is never null: the setter replaces a null value with a fresh OffMatrixData.
		/// </summary>
		OffMatrixData _offMatrixData = new OffMatrixData();
		public OffMatrixData Matrix
		{
			get { return _offMatrixData; }
			set { _offMatrixData = value ?? new OffMatrixData(); }
		}

		private readonly List<ChainData> _analogInputs;
		public IList<ChainData> AnalogInputs { get; private set; }
		
		private readonly List<SensorOutputData> _sensorOutputs;
		public IList<SensorOutputData> SensorOutputs { get; private set; } 

		private readonly List<AnalogInputData> _cabinetAnalogInputs;
		public IList<AnalogInputData> CabinetAnalogInputs { get; private set; }

		private readonly List<ShkafDigitalOutputData> _cabinetDigitalOutputs;
		public IList<ShkafDigitalOutputData> CabinetDigitalOutputs { get; private set; }

		public FunctionalSchemeV6Data()
		{
			_blocks = new List<BlockData>();
			Blocks = _blocks;

			_relayBlocks = new List<BlockData>();
			RelayBlocks = _relayBlocks;

			_protects = new List<ProtectData>();
			Protects = _protects;

			_shkafInputSignals = new List<ShkafInputSignal>();
			ShkafInputSignals = _shkafInputSignals;

			Matrix = new OffMatrixData();

			_analogInputs = new List<ChainData>();
			AnalogInputs = _analogInputs;
			
			_sensorOutputs = new List<SensorOutputData>();
			SensorOutputs = _sensorOutputs;

			_cabinetAnalogInputs = new List<AnalogInputData>();
			CabinetAnalogInputs = _cabinetAnalogInputs;

			_cabinetDigitalOutputs = new List<ShkafDigitalOutputData>();
			CabinetDigitalOutputs = _cabinetDigitalOutputs;
		}

		/// <summary>
		/// Each Set method clears its list first, so passing null empties the collection; items in
		/// the input, duplicates included, are kept in their given order.
		/// </summary>
		public void SetBlocks(IEnumerable<BlockData> blocks)
		{
			_blocks.Clear();
			if (blocks == null) return;

			_blocks.AddRange(blocks);
		}

		public void SetRelayBlocks(IEnumerable<BlockData> relayBlocks)
		{
			_relayBlocks.Clear();
			if (relayBlocks == null) return;

			_relayBlocks.AddRange(relayBlocks);
		}

		public void SetProtects(IEnumerable<ProtectData> protects)
		{
			_protects.Clear();
			if (protects == null) return;

			_protects.AddRange(protects);
		}

		public void SetShkafInputSignals(IEnumerable<ShkafInputSignal> shkafInputSignals)
		{
			_shkafInputSignals.Clear();
			if (shkafInputSignals == null) return;

			_shkafInputSignals.AddRange(shkafInputSignals);
		}

		public void SetAnalogInputs(IEnumerable<ChainData> analogInputs)
		{
			_analogInputs.Clear();
			if (analogInputs == null) return;

			_analogInputs.AddRange(analogInputs);
		}

		public void SetSensorOutputs(IEnumerable<SensorOutputData> sensorOutputs)
		{
			_sensorOutputs.Clear();
			if (sensorOutputs == null) return;

			_sensorOutputs.AddRange(sensorOutputs);
		}

		public void SetCabinetAnalogInputs(IEnumerable<AnalogInputData> cabinetAnalogInputs)
		{
			_cabinetAnalogInputs.Clear();
			if (cabinetAnalogInputs == null) return;

			_cabinetAnalogInputs.AddRange(cabinetAnalogInputs);
		}

		public void SetCabinetDigitalOutputs(IEnumerable<ShkafDigitalOutputData> cabinetDigitalOutputs)
		{
			_cabinetDigitalOutputs.Clear();
			if (cabinetDigitalOutputs == null) return;

			_cabinetDigitalOutputs.AddRange(cabinetDigitalOutputs);
		}
	}
}
