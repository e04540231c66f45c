/*
 * Models one configured block: each instance wraps an LzgBlock2 description plus editable
 * parameters (cassette, bus address, check flag) that are created with CreateCzgParameter and read
 * or written through Get/SetCzgParameterValue. Setters notify the owning CzgBlocksList2 so it can
 * react to name, address, cassette and LZG block changes. Swapping the LZG block also rebuilds the
 * ExtendedBlocks child list and then calls the AdoptNewLzgBlock hook. CheckBlockName and
 * CheckBlockAddress validate user input against the other blocks of the owning CzgConfig2 and
 * return either null or an error text. The sensor subclasses keep their per-output children and
 * network settings in step with their LZG sensor block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.Iec61850;
using System.Text.RegularExpressions;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	[Serializable]
    public abstract class CzgBlock2 :
        CZGElement<CzgBlocksList2>, 
        ICzgBlock,
        IDataSetViewModel,
        IClientSignal
    {
	    /// <summary>
	    /// Список индексов для номеров-узлов ПЛВ в шине SPI0
	    /// </summary>
	    public enum BusCode
	    {
		    SPI0_DSP = 0,
		    SPI1_DSP = 1,
			SPI_TWFL = 2,
	    }

		/// <summary>
		/// Мапски для входных дискретов в кассете
		/// </summary>
		public const int BlockReceptCircuitsBitCount = 32;
		/// <summary>
		/// Номер блока используемый для метки (BlockNumberForLabel + 1)
		/// </summary>
	    public int BlockNumberForLabel;
		/// <summary>
		/// Блок системных сигналов
		/// </summary>
	    public CzgBlock2 OwnerBlock;

		public ICzgParameter<LzgCassette> Cassette_Param { get ; private set ;}
		public ICzgParameter<int> BlockAddress_Param { get; protected set; }
		public ICzgParameter<Boolean> CheckEnabled_Param { get; private set; }
		public ICzgParameter<LzgBlock2> LzgBlock_Param { get; private set; }
		/// <summary>
		/// Содержит ли данный блок сигналы дискретных входов
		/// </summary>
		public Boolean ContainsDigitalInputCircuits
		{
			get
			{
				// A block counts as having digital inputs either by its LZG type or, for a
				// supply-and-control block, when that block's own ContainDigitalInputCircuits flag
				// is set.
				return BlockType.In(LzgBlockType2.Module_BinaryInput,
				                    LzgBlockType2.Module_BinaryInOut,
				                    LzgBlockType2.Module_SwitchgearControl, 
				                    LzgBlockType2.Module_VInput,
				                    LzgBlockType2.Module_ESwitchKeys) ||
					this is CzgSupplyAndControlBlock { ContainDigitalInputCircuits: true };
			}
		}

		/// <summary>
		/// Содержит ли данный блок сигналы дискретных выходов
		/// </summary>
		public Boolean ContainsDigitalOutputCircuits
		{
			get
			{
				// Unlike the input check, no instance flag is consulted here; only the LZG block
				// type decides.
				return BlockType.In(LzgBlockType2.Module_BinaryOutput, 
				                    LzgBlockType2.Module_Indication,
				                    LzgBlockType2.Module_VOutput,
				                    LzgBlockType2.Module_BinaryInOut,
				                    LzgBlockType2.Module_SwitchgearControl,
				                    LzgBlockType2.Module_ESwitchKeys);
			}
		}


		public LzgBlock2 LzgBlock
		{
			get { return GetCzgParameterValue(LzgBlock_Param); }
			set
			{
				// Checks run before anything changes: null is rejected, the new block must be
				// compatible with the current one, and assigning the same instance returns early,
				// so no notification fires.
				if (value == null)
					throw new ArgumentNullException("value");

				if (!LzgBlock_Param.Value.CompatibleWith(value))
					throw new ArgumentException(
						Resources.CzgBlock2_LzgBlock_Блок_не_являтся_совместимым_, "value"
					);

				if (value == LzgBlock_Param.Value) return;

				// The old block and a copy of the current extended blocks are captured first,
				// because ReloadExtendedBlocks may clear or add to ExtendedBlocks and the owner is
				// handed the extended blocks that existed before the change.
				var oldLzgBlock = LzgBlock;
				var extendedBlocks = ExtendedBlocks.ToArray();

				SetCzgParameterValue(LzgBlock_Param, value);
				ReloadExtendedBlocks(oldLzgBlock);
				Owner?.OnBlockLzgChanged(this, extendedBlocks);

				// The subclass hook runs last, once the parameter, the extended blocks and the
				// owner already reflect the new block.
				AdoptNewLzgBlock(value);
			}
		}

		public int BlockAddress
		{
			get { return GetCzgParameterValue(BlockAddress_Param); }
			set
			{
				// The owner is notified only when the address actually changes.
				if (value != BlockAddress_Param.Value)
				{
					SetCzgParameterValue(BlockAddress_Param, value);
					OnAddressInTheBusChanged();
				}
			}
		}

		public LzgBlockType2 BlockType => LzgBlock.BlockType;

		/// <summary>
		/// Происходит ли вывод на экран выходов (IsOutput == true) библиотеки коммантаций
		/// </summary>
		public Boolean IsMatrixOutputBlock => 
			new []
			{
				LzgBlockType2.Module_Indication, 
				LzgBlockType2.Module_BinaryOutput, 
				LzgBlockType2.Module_BinaryInOut, 
				LzgBlockType2.Module_VOutput, 
				LzgBlockType2.Module_VInput, 
				LzgBlockType2.Module_SwitchgearControl,
				LzgBlockType2.Module_ESwitchKeys
			}.Contains(BlockType);

		public LzgCassette Cassette
		{
			get { return GetCzgParameterValue(Cassette_Param); }
			set
			{
				// The owner hears of the change only when a different cassette is assigned.
				if (Cassette_Param.Value != value)
				{
					SetCzgParameterValue(Cassette_Param, value);
					Owner?.OnBlockCassetteChanged(this);
				}
			}
		}

		public Boolean CheckEnabled
		{
			get { return GetCzgParameterValue(CheckEnabled_Param); }
			set { SetCzgParameterValue(CheckEnabled_Param, value); }
		}

		/// <summary>
		/// True only when the block sits in a configuration (Owner.Owner), its LZG block is
		/// physical, and it is neither the input nor the output block of the configuration's wave
		/// fault block; with no wave fault block, both values compared against are null.
		/// </summary>
		public Boolean IsPhysicalAndNotTwfl => Owner?.Owner != null && LzgBlock.IsPhysical &&
		                                       !this.In(Owner.Owner.BlockList.WaveFaultBlock?.InputBlock,
		                                                Owner.Owner.BlockList.WaveFaultBlock?.OutputBlock);

        public Boolean IsPhysical => LzgBlock.IsPhysical;

		public Boolean IsSupply => LzgBlock.BlockType == LzgBlockType2.Module_Control;

		public Boolean IsCombi => LzgBlock.BlockType == LzgBlockType2.Module_BinaryInOut;
		public Boolean IsBinaryInput => LzgBlock.BlockType == LzgBlockType2.Module_BinaryInput;
		public Boolean IsSwitchgearControl => LzgBlock.BlockType == LzgBlockType2.Module_SwitchgearControl;
		public Boolean IsESwitchKey => LzgBlock.BlockType == LzgBlockType2.Module_ESwitchKeys;
		public Boolean IsVirtual => LzgBlock.IsVirtual;
		public Boolean IsCPU_TWFL => LzgBlock.BlockType == LzgBlockType2.Module_CPU_Twfl;
		
		public Boolean IsL288xBlock => LzgBlock.IsL288xBlock;

        public CzgChildObjectList<CzgDigitalBlock> ExtendedBlocks { get; }

        public Boolean IsUpaskBlock => LzgBlock.BlockType.In(
            LzgBlockType2.Module_DigitalProcessUnit,
            LzgBlockType2.Module_Transceiver, 
            LzgBlockType2.Module_DigitalInterfaceUnit
        );
        public int BlockIndex { get; set; }
		public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

		/// <summary>
		/// ExtendedBlocks is created and registered as a child list before the parameters;
		/// CheckEnabled starts true, the other parameters start at their defaults, and Allowed
		/// starts true.
		/// </summary>
		protected CzgBlock2(LzgBlock2 lzgBlock)
        {
            if (lzgBlock == null)
                throw new ArgumentNullException("lzgBlock");

            RegisterChildEntities(ExtendedBlocks = new CzgChildObjectList<CzgDigitalBlock>(this));
			LzgBlock_Param = CreateCzgParameter(lzgBlock);
			Cassette_Param = CreateCzgParameter<LzgCassette>();
			BlockAddress_Param = CreateCzgParameter<int>();
			CheckEnabled_Param = CreateCzgParameter(true);
			Allowed = true;
        }

        /// <summary>
        /// Called by the LzgBlock setter after a new LZG block is installed; the base version does
        /// nothing.
        /// </summary>
        protected virtual void AdoptNewLzgBlock(LzgBlock2 lzgBlock) { }

        /// <summary>
        /// Returns null when the name is acceptable, otherwise a localized error text: empty or
        /// whitespace names and names matching the reserved extended-block ending are rejected, and
        /// the trimmed name must not equal (ordinal, case-sensitive) the name of any other block in
        /// the configuration's block list or its wave fault measuring blocks.
        /// </summary>
        public string CheckBlockName(string blockName)
        {
            CzgConfig2 czgConfig = OwnerHelper.GetOwner<CzgConfig2>(Owner);
            string message = null;
            if (String.IsNullOrWhiteSpace(blockName))
            {
                message = Resources.BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating_Имя_блока_не_может_быть_пустым_;
            }
            else if (Regex.IsMatch(blockName, Features.PatternFindExtendedDigitalBlock))
            {
                message = Resources.ChangeCzgBlockName_EndingReserved;
            }
            else
            {
                string newBlockName = blockName.Trim();
                // ReferenceEquals leaves this block out, so entering its current name again
                // passes.
                var sameNameBl = czgConfig.BlockList.Union(czgConfig.BlockList.WaveFaultIzmerBlocks)
                                                    .FirstOrDefault(bl => !ReferenceEquals(bl, this) && String.CompareOrdinal(bl.Name, newBlockName) == 0);
                if (sameNameBl != null)
                {
                    message = Resources.BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating_Введенное_имя_задано_другому_блоку_;
                }
            }
            return message;
        }

		public string CheckBlockAddress(string address)
		{
			//если проверка нового значения адреса блока успешно прошла, то возвращаем null
			//если хоть одна из проверок не пройде, то возвращаем строку с описанием ошибки
			CzgConfig2 czgConfig = OwnerHelper.GetOwner<CzgConfig2>(Owner);
			string message = null;

			int newAddress;
			// Non-numeric or negative input sets the format error text.
			if (!int.TryParse(address, out newAddress) || newAddress < 0)
			{
				message = Resources.BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating_Адрес_блока_должен_быть_целым_неотрицательным_числом_;
			}

            // Keeping the current address needs no occupancy check.
            if (BlockAddress == newAddress) 
                return message;

			// isFreeAddr is true for even addresses; it selects which neighbouring address an
			// extensible block also needs.
			bool isFreeAddr = newAddress % 2 == 0;
			CzgWaveFaultCalcBlock wfl = czgConfig.BlockList.WaveFaultBlock;
			
			// Wave fault measuring blocks are treated as sitting in the wave fault block's
			// cassette whenever that block exists, both for this block and for every candidate
			// below.
			var thisCassete = wfl != null && this is CzgWaveFaultIzmerBlock ? wfl.Cassette : Cassette;

			// Only other blocks in the same cassette are considered, so equal addresses in
			// different cassettes do not clash.
			var blocksCollection =
									(from x in czgConfig.BlockList.Concat(czgConfig.BlockList.WaveFaultIzmerBlocks)
									 let cassette = wfl != null && x is CzgWaveFaultIzmerBlock ? wfl.Cassette : x.Cassette
									 where !x.Equals(this) && cassette == thisCassete
									 select x).ToArray();
			// Occupied addresses are those of the base blocks plus every extended block attached
			// to a digital block.
			var busyAddrs =	(from x in blocksCollection select x.BlockAddress) //адреса базовых блоков
						.Concat((from x in blocksCollection
								 where x is CzgDigitalBlock && ((CzgDigitalBlock)x).ExtendedBlocks.Any()
								 from y in ((CzgDigitalBlock)x).ExtendedBlocks select y.BlockAddress)); //адреса расширенных блоков

			if (busyAddrs.Contains(newAddress))
			{
				message =
					Resources.BlocksView2_ChangeCurrentBlockAddress_Ошибка_при_изменении_адреса__адрес_блока_занят_;
				return message;
			}

			var extBbl = this as CzgDigitalBlock;
			// A digital block with extended blocks also needs its neighbour free, e.g. new address
			// 4 also requires 3 to be unused, and new address 5 requires 6; the log line reports
			// the extended block count plus one and that neighbour address.
			if (extBbl != null && extBbl.ExtendedBlocks.Any() &&
				((isFreeAddr && busyAddrs.Contains(newAddress - 1)) || (!isFreeAddr && busyAddrs.Contains(newAddress + 1))))
			{
				message =
						Resources.BlocksView2_ChangeCurrentBlockAddress_Ошибка_при_изменении_адреса__адрес_блока_занят_;
				Log.Error(string.Format(Resources.LogInfoMessageError_ExtensibleBlockAddressBusy, (extBbl.ExtendedBlocks.Count + 1), newAddress + (isFreeAddr ? -1: 1)));
			}

			return message;
		}

		/// <summary>
		/// Rebuilds ExtendedBlocks after the LZG block changes; it does nothing when the
		/// configuration reports that BI blocks are not supported, or when the old or new LZG block
		/// is not an LzgDigitalBlock.
		/// </summary>
		private void ReloadExtendedBlocks(LzgBlock2 oldLzgBlock)
        {
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(Owner);
			if (czgConfig != null && !czgConfig.BlockBISupported())
				return;

			var lzgDigitalBlock = LzgBlock as LzgDigitalBlock;
			var oldLzgDigitalBlock = oldLzgBlock as LzgDigitalBlock;

			if (lzgDigitalBlock == null || oldLzgDigitalBlock == null)
				return;

			// Because && binds tighter than ||, the list is cleared when the two digital blocks
			// differ, or when the old one declared more added blocks than the new one and the list
			// is not empty.
			if (oldLzgDigitalBlock != lzgDigitalBlock || oldLzgDigitalBlock.AddedBlockCount > lzgDigitalBlock.AddedBlockCount && ExtendedBlocks.Any())
                ExtendedBlocks.Clear();

            // The list is topped up through the owner to AddedBlockCount - 1 entries, e.g.
            // AddedBlockCount 3 with an empty list adds two extended blocks.
            if (ExtendedBlocks.Count < LzgBlock.AddedBlockCount - 1)
            {
                // Sensor blocks take their own path: they get extended blocks only when either
                // added-number value is non-negative, and they return before the generic loop
                // below.
                if (this is CzgSensorBlock2 czgSensor && czgSensor.LzgBlock is {} lzgSensor)
                {
                    if (lzgSensor.Module_BinaryInputAddedNumberBlock >= 0 || lzgSensor.Module_BinaryOutputAddedNumberBlock >= 0)
                        for (int i = ExtendedBlocks.Count; i < LzgBlock.AddedBlockCount - 1; i++)
                            Owner.AddExtendedBlock(czgSensor, lzgSensor);
                    return;
                }
                for (int i = ExtendedBlocks.Count; i < LzgBlock.AddedBlockCount - 1; i++)
                    Owner.AddExtendedBlock(this);
            }
        }

        /// <summary>
        /// The base handling runs first, then the owner list is told about the rename.
        /// </summary>
        protected override void OnNameChanged()
        {
            base.OnNameChanged();
            Owner?.OnBlockNameChanged(this);
        }

        protected virtual void OnAddressInTheBusChanged()
        {
            Owner?.OnBlockAddressInTheBusChanged(this);
        }

		#region Implement interfaces
		public string LzgName => LzgBlock.Name;
		public Boolean NameIsChanged => Name_Param.IsChanged;
		public String SignalDescription => Name;
		public Type SignalType => typeof(CzgBlock2);
		/// <summary>
		/// Builds for example "Name(LzgName-Title)" from the block name, the LZG block name and its
		/// type description title.
		/// </summary>
		public override String GetPath()
		{
			return Name + "(" + LzgName + "-" + LzgBlock.BlockTypeDescription.Title + ")";
		}
		//IDataSetViewModel
		public string Title => Name;
		public bool Selected { get; set; }
		public bool Allowed { get; set; }
		public object Signal => this;
		public int DataSetSignalsIndex { get; set; }
		/// <summary>
		/// DisplayIndex is the 1-based form of DataSetSignalsIndex, e.g. 0 is shown as 1.
		/// </summary>
		public int DisplayIndex => DataSetSignalsIndex + 1;
		/// <summary>
		/// GroupIndex is likewise Index + 1, and TitleWithNumber prefixes it to the title, e.g. "1:
		/// Name".
		/// </summary>
		public int GroupIndex => Index + 1;
		public string GroupName => Resources.DataSetSettingsViewModel_UpdateProperties_Состояния_исправности_блоков;
		public LZGUnit MeasuringUnit { get; set; }
		public Originator Originator { get; set; }
		/// <summary>
		/// Block entries are offered as discrete data set signals.
		/// </summary>
		public IecDataSetType DataSetType => IecDataSetType.Discrete;
		public string SourceSignal { get; set; }
		public IEC61850.CidEnums.ObjectTypesEnum TypeSourceSignal { get; set; }
		public string TitleWithNumber => $"{GroupIndex}: {Title}";
		#endregion
    }


	/// <summary>
	/// Typed variant that exposes the LZG block as TLzgBlock; the new property is read-only and
	/// casts the base value, so assignments still go through the base LzgBlock setter and its
	/// compatibility check.
	/// </summary>
	[Serializable]
	public abstract class CzgBlock2<TLzgBlock> : CzgBlock2 where TLzgBlock : LzgBlock2
	{
		public new TLzgBlock LzgBlock
		{
			get { return (TLzgBlock)base.LzgBlock; }
		}

		protected CzgBlock2(TLzgBlock lzgBlock)
			: base(lzgBlock)
		{
		}
	}

	/// <summary>
	/// Network settings of a sensor block, compared by value across all five properties.
	/// </summary>
	[Serializable]
	public class NetworkSensorBlockParams
	{
		//Масштабирование тока, мА/ед кв. мл.
		public int CurrentScaleFactor { get; set; }
		//Масштабирование напряжения [мВ/ед.кв.мл.]
		public int VoltageScaleFactor { get; set; }
		//Режим работы портов
		public int EthernetPortsMode { get; set; }
		//MAC-адрес
		public string MAC_Adress { get; set; }
		//Идентификатор SMV-потока
		public string SMV_ID { get; set; }


		/// <summary>
		/// Определяет, равен ли текущий объект указанному объекту
		/// </summary>
		/// <returns>true, если текущий объект равен параметру other; в противном случае — false.</returns>
		/// <param name="obj">Объект, сравниваемый с текущим объектом.</param>
		public override Boolean Equals(Object obj)
		{
			var other = obj as NetworkSensorBlockParams;
			if (other == null)
				return false;

			// Strings are compared with ==, which compares their contents.
			return CurrentScaleFactor == other.CurrentScaleFactor &&
				VoltageScaleFactor == other.VoltageScaleFactor &&
				EthernetPortsMode == other.EthernetPortsMode &&
				MAC_Adress == other.MAC_Adress &&
				SMV_ID == other.SMV_ID;
		}

		/// <summary>
		/// Вычисляет хэш-код объекта
		/// </summary>
		/// <returns>Хэш-код</returns>
		public override int GetHashCode()
		{
			// Each property's hash is folded in by multiplying the running value by 23 and adding
			// it, starting from 17; overflow wraps unless checked arithmetic is enabled.
			var hash = 17;
			hash = hash * 23 + CurrentScaleFactor.GetHashCode();
			hash = hash * 23 + VoltageScaleFactor.GetHashCode();
			hash = hash * 23 + EthernetPortsMode.GetHashCode();
			hash = hash * 23 + MAC_Adress.GetHashCode();
			hash = hash * 23 + SMV_ID.GetHashCode();

			return hash;
		}
	}

	/// <summary>
	/// Sensor block variant that adds a NetworkSensorBlockParams parameter; the constructor gives
	/// it a fixed default set of scale factors, port mode, MAC address and stream ID.
	/// </summary>
	[Serializable]
	public class CzgSensorBlockSMV2 : CzgSensorBlock2
	{
		public ICzgParameter<NetworkSensorBlockParams> NetworkSensorBlockParams_Param { get; private set; }
		public CzgSensorBlockSMV2(LzgSensor2 lzgBlock) : base(lzgBlock)
		{
			NetworkSensorBlockParams_Param = CreateCzgParameter(new NetworkSensorBlockParams
			{
                CurrentScaleFactor = 1000000,
                VoltageScaleFactor = 110000,
				EthernetPortsMode = 2, 
				MAC_Adress = "010ccd040001",
				SMV_ID = "OMICRON_CMC_SV1"
			});
		}
		public NetworkSensorBlockParams NetworkSensorBlockParams
		{
			get { return GetCzgParameterValue(NetworkSensorBlockParams_Param); }
			set { SetCzgParameterValue(NetworkSensorBlockParams_Param, value); }
		}
	}

	/// <summary>
	/// Sensor block that mirrors each output of its LzgSensor2 as a CzgSensorOutput2 child and
	/// exposes them read-only through Outputs.
	/// </summary>
	[Serializable]
	public class CzgSensorBlock2 : CzgBlock2<LzgSensor2>
	{
		#region Members
		private readonly CzgChildObjectList<CzgSensorOutput2> m_SensorOutputs;
		public ICzgParameter<Boolean> AdcSensorEnabled_Param { get; private set; }
		public ReadOnlyCollection<CzgSensorOutput2> Outputs { get; private set; }
		#endregion
		#region Properties
		/// <summary>
		/// True only when the LZG sensor's software configuration is WithSensor or
		/// With8RangeAndSensor.
		/// </summary>
		public Boolean IsWithSensor
        {
			get {
				LzgSensor2 b = LzgBlock;
				LzgSensor2 i = b;
				return b != null && (i.SwConfVersion == LzgSensor2.SoftwareConfVersion.WithSensor || 
				                     i.SwConfVersion == LzgSensor2.SoftwareConfVersion.With8RangeAndSensor);
			}
        }

		public Boolean AdcSensorEnabled
		{
			get { return this.GetCzgParameterValue(AdcSensorEnabled_Param); }
			set { this.SetCzgParameterValue(AdcSensorEnabled_Param, value); }
		}
		#endregion


		#region c-tor
		public CzgSensorBlock2(LzgSensor2 lzgBlock)
			: base(lzgBlock)
		{
			// The child list is registered before it is filled, then gets one output per LZG
			// output in LZG order, after which AcceptChanges is called on it.
			RegisterChildEntities(m_SensorOutputs = new CzgChildObjectList<CzgSensorOutput2>(this));
			Outputs = m_SensorOutputs.AsReadOnly();
            AdcSensorEnabled_Param = CreateCzgParameter(false);
            foreach (LzgSensorOutput2 outp in lzgBlock.Outputs) m_SensorOutputs.Add(new CzgSensorOutput2(this, outp));
			m_SensorOutputs.AcceptChanges();
		}
		#endregion

		#region Overrits
		/// <summary>
		/// Points each existing output at the new sensor's output with the same Index; the cast
		/// requires an LzgSensor2, and the new block must have an output at every existing index.
		/// </summary>
		protected override void AdoptNewLzgBlock(LzgBlock2 lzgBlock)
		{
			LzgSensor2 sensorLzgBlock = (LzgSensor2)lzgBlock;
			foreach (var czgOut in Outputs)
			{
				czgOut.LzgSensorOutput = sensorLzgBlock.Outputs[czgOut.Index];
			}
		}
		#endregion
	}
}
