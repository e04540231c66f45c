#region

using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;

#endregion

namespace Melrevio.CZGLib.LZG2
{
	internal class LZGConfigLoadAlgorithm_4_0_0_0 : ILZGConfigLoadAlgorithm
	{
		/// <summary>
		/// The factory finds this static method by reflection and calls it with the requested
		/// version. Both listed versions are read with the same sequence.
		/// </summary>
		public static bool LZGVersionSupported(CZGVersion lzgVersion)
		{
			return lzgVersion == "4.0.0.0" || lzgVersion == "4.0.0.1";
		}

		/// <summary>
		/// Virtual so that a later version can read extra sections before and after this sequence
		/// by calling it through base.
		/// </summary>
		public virtual void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
		{
			lzgConfig.ModBusCodeLibMap.Load(lzgReader);
			// The code library map is read with its Load4000 method, while the ModBus code library
			// map just before it uses Load.
			lzgConfig.CodeLibMap.Load4000(lzgReader);
			GetUnitListLoadAlgorithm().Load(lzgReader, lzgConfig.UnitList);
			GetLimitListLoadAlgorithm().Load(lzgReader, lzgConfig.LimitsList);
			GetProgramProtocolLoadAlgorithm().Load(lzgReader, lzgConfig.ProgramProtocols);
			lzgConfig.HardwareInterfaceList.Load(lzgReader);
			GetInterfaceListLoadAlgorithm().Load(lzgReader, lzgConfig.InterfaceList);
			lzgConfig.Registrator.Load(lzgReader);
			GetBlockTypeDescriptionListLoadAlgorithm().Load(lzgReader, lzgConfig.BlockTypeDescriptionList);
			lzgConfig.DescriptionSensorOutputsList.Load(lzgReader);
			lzgConfig.SensorOutputParametersList.Load(lzgReader);
			lzgConfig.SupplyAndControlBlocks.Load(lzgReader);
			lzgConfig.IndicationBlocks.Load(lzgReader);
			lzgConfig.DigitalInputsBlocks.Load(lzgReader);
			// The binary input group is read straight after the digital input blocks, from the
			// same reader.
			lzgConfig.DigitalInputsBlocks.LoadModuleBinaryInputGroup(lzgReader);
			lzgConfig.DigitalOutputsBlocks.Load(lzgReader);
			// The binary output group follows the digital output blocks in the same way.
			lzgConfig.DigitalOutputsBlocks.LoadModuleBinaryOutputGroup(lzgReader);
			lzgConfig.DigitalInputsOutputsBlocks.Load(lzgReader);
			lzgConfig.SensorAnalogInputCollectionList.Load(lzgReader);
			lzgConfig.SensorList.Load(lzgReader);
			lzgConfig.DspTypes.Load(lzgReader);
			lzgConfig.CpuBlocks.Load(lzgReader);
			lzgConfig.OutputVirtualBlocks.Load(lzgReader);
			lzgConfig.VirtualInputsBlocks.Load(lzgReader);
			lzgConfig.ChainFunctionList.Load(lzgReader);
			// Protect objects are read before the protect list.
			GetProtectObjectListLoadAlgorithm().Load(lzgReader, lzgConfig.ProtectObjects);
			GetProtectsLoadAlgorithm().Load(lzgReader, lzgConfig.ProtectList);
			GetServiceSignalsListLoadAlgorithm().Load(lzgReader, lzgConfig.ServiceSignalList);
			GetCabinetElementListLoadAlgorithm().Load(lzgReader, lzgConfig.CabinetElementList);
			GetKeyBoardEventsListLoadAlgorithm().Load(lzgReader, lzgConfig.KeyboardEvents);
			GetRegStateDspListLoadAlgorithm().Load(lzgReader, lzgConfig.RegStateDSPList);
			GetMmsAuxSignalsListLoadAlgorithm().Load(lzgReader, lzgConfig.MmsAuxSignalsList);
			GetRegSsfListLoadAlgorithm().Load(lzgReader, lzgConfig.RegSSFList);
			lzgConfig.SmvBlockStatesList.Load(lzgReader);
			lzgConfig.CpuSvBlocks.Load(lzgReader);
		}

		protected virtual ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm()
		{
			return new LzgProtectListLoadAlgorithm_4_0_0_0();
		}

		protected virtual ILZGComponentLoadAlgorithm GetUnitListLoadAlgorithm()
		{
			return new LzgUnitListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetProgramProtocolLoadAlgorithm()
		{
			return new LzgProgramProtocolsLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetBlockTypeDescriptionListLoadAlgorithm()
		{
			return new LzgBlockTypeDescriptionListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetProtectObjectListLoadAlgorithm()
		{
			return new LzgProtectObjectListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetServiceSignalsListLoadAlgorithm()
		{
			return new LzgServiceSignalsListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetCabinetElementListLoadAlgorithm()
		{
			return new LzgCabinetElementListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetKeyBoardEventsListLoadAlgorithm()
		{
			return new LzgKeyboardEventsListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetRegStateDspListLoadAlgorithm()
		{
			return new LzgRegStateDspListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetMmsAuxSignalsListLoadAlgorithm()
		{
			return new LzgMmsAuxSignalsListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetRegSsfListLoadAlgorithm()
		{
			return new LzgRegSsfListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetInterfaceListLoadAlgorithm()
		{
			return new LzgInterfaceListLoadAlgorithm();
		}

		protected virtual ILZGComponentLoadAlgorithm GetLimitListLoadAlgorithm()
		{
			return new LzgLimitListLoadAlgorithm();
		}
	}
}
