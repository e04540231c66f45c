namespace Melrevio.CZGLib.LZG2
{
	using Melrevio.CZGLib.ETAL;
	using Melrevio.CZGLib.LZG;
	using Melrevio.CZGLib.LZG2.Variables;
	using Melrevio.CZGLib.LZG2.Protects;
	using Melrevio.CZGLib.CZG.Version;
	using Melrevio.CZGLib.LZG2.CalcMeasuring;
	using Melrevio.CZGLib.LZG2.Blocks;

	internal class LZGConfigLoadAlgorithm_4_1_0_9 : LZGConfigLoadAlgorithm_4_1_0_8
	{
		public static bool LZGVersionSupported(CZGVersion lzgVersion) => lzgVersion == (CZGVersion)"4.1.0.9";

		/// <summary>
		/// The base pass runs first, so the SV frequency, linear filter and power amplifier lists
		/// are read after every component the inherited loader handles.
		/// </summary>
		public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
		{
			base.Load(lzgReader, lzgConfig);
			this.GetSvFrequencyLoadAlgorithm().Load(lzgReader, lzgConfig.SvFrequencyList);
			this.GetLzgLinearFilterLoadAlgorithm().Load(lzgReader, lzgConfig.LinearFilterBlocksList);
			this.GetLzgPowerAmplifierLoadAlgorithm().Load(lzgReader, lzgConfig.PowerAmplifierBlocksList);
		}

		protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm() => new LzgProtectListLoadAlgorithm_4_1_1_0();

		protected override ILZGComponentLoadAlgorithm GetCalcMeasuringFuncListLoadAlgorithm() => new LZGCalcMeasuringFuncListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetUnitListLoadAlgorithm() => new LzgUnitListLoadAlgorithm_4_1_0_9();

		/// <summary>
		/// LZGConfigLoadAlgorithm_5_0_0_0 does not override the program protocol getter either, so
		/// this choice stays in effect there.
		/// </summary>
		protected override ILZGComponentLoadAlgorithm GetProgramProtocolLoadAlgorithm() => new LzgProgramProtocolsLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetLimitListLoadAlgorithm() => new LzgLimitListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetAddressTypesLoadAlgorithm() => new LZGAddressTypesLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetBlockTypeDescriptionListLoadAlgorithm() => new LzgBlockTypeDescriptionListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetSyncSourseLoadAlgorithm() => new LzgSyncSourseListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetClockSyncStandardLoadAlgorithm() => new LzgClockSyncStandardListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetEthernetInterfaceListLoadAlgorithm() => new LzgEthernetInterfaceListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetProtectObjectListLoadAlgorithm() => new LzgProtectObjectListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetSystemPermissionsListLoadAlgorithm() => new LzgSystemPermissionsListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetServiceSignalsListLoadAlgorithm() => new LzgServiceSignalsListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetCabinetElementListLoadAlgorithm() => new LzgCabinetElementListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetKeyBoardEventsListLoadAlgorithm() => new LzgKeyboardEventsListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetRegStateDspListLoadAlgorithm() => new LzgRegStateDspListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetMmsAuxSignalsListLoadAlgorithm() => new LzgMmsAuxSignalsListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetRegSsfListLoadAlgorithm() => new LzgRegSsfListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetProgramSectionListLoadAlgorithm() => new LzgProgramSectionListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetLogicBufferListLoadAlgorithm() => new LzgListLogicBuffersLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetFuncionalityCodeLoadAlgorithm() => new LzgFunctionalityCodeLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetHirsmanParamsLoadAlgorithm() => new LZGHirsmanParamsLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetUserDataLoadAlgorithm() => new LzgUserDataLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetGroupsSwitchSourseLoadAlgorithm() => new LzgGroupsSwitchSourseLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetEckMenuItemsLoadAlgorithm() => new LzgEckMenuItemsLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetEckCommandsLoadAlgorithm() => new LzgEckCommandsLoadAlgorithm_4_1_0_9();

		/// <summary>
		/// These three getters are new virtual hooks rather than overrides, so subclasses can
		/// replace the algorithm for each of the extra components read in Load.
		/// </summary>
		protected virtual ILZGComponentLoadAlgorithm GetSvFrequencyLoadAlgorithm() => new LzgSVFrequencyLoadAlgorithm();

		protected virtual ILZGComponentLoadAlgorithm GetLzgLinearFilterLoadAlgorithm() => new LzgLinearFilterLoadAlgorithm();

		protected virtual ILZGComponentLoadAlgorithm GetLzgPowerAmplifierLoadAlgorithm() => new LzgPowerAmplifierLoadAlgorithm();
	}
}
