namespace Melrevio.CZGLib.LZG2
{
	using Melrevio.CZGLib.CZG.Version;
	using Melrevio.CZGLib.LZG2.Blocks;
	using Melrevio.CZGLib.LZG2.CalcMeasuring;
	using Melrevio.CZGLib.LZG2.Protects;

	internal class LZGConfigLoadAlgorithm_5_0_0_2 : LZGConfigLoadAlgorithm_5_0_0_1
	{
		public static bool LZGVersionSupported(CZGVersion lzgVersion) => lzgVersion == (CZGVersion)"5.0.0.2";

		protected override ILZGComponentLoadAlgorithm GetCalcMeasuringFuncListLoadAlgorithm() => new LZGCalcMeasuringFuncListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetUnitListLoadAlgorithm() => new LzgUnitListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetLimitListLoadAlgorithm() => new LzgLimitListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetAddressTypesLoadAlgorithm() => new LZGAddressTypesLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetBlockTypeDescriptionListLoadAlgorithm() => new LzgBlockTypeDescriptionListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetSyncSourseLoadAlgorithm() => new LzgSyncSourseListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetClockSyncStandardLoadAlgorithm() => new LzgClockSyncStandardListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetEthernetInterfaceListLoadAlgorithm() => new LzgEthernetInterfaceListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetProtectObjectListLoadAlgorithm() => new LzgProtectObjectListLoadAlgorithm_5_0_0_2();
		
		protected override ILZGComponentLoadAlgorithm GetSystemPermissionsListLoadAlgorithm() => new LzgSystemPermissionsListLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetServiceSignalsListLoadAlgorithm() => new LzgServiceSignalsLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetCabinetElementListLoadAlgorithm() => new LzgCabinetElementListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetKeyBoardEventsListLoadAlgorithm() => new LzgKeyboardEventsListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetRegStateDspListLoadAlgorithm() => new LzgRegStateDspListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetMmsAuxSignalsListLoadAlgorithm() => new LzgMmsAuxSignalsListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetRegSsfListLoadAlgorithm() => new LzgRegSsfListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetProgramSectionListLoadAlgorithm() => new LzgProgramSectionListLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetLogicBufferListLoadAlgorithm() => new LzgListLogicBuffersLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetFuncionalityCodeLoadAlgorithm() => new LzgFunctionalityCodeLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetHirsmanParamsLoadAlgorithm() => new LZGHirsmanParamsLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetUserDataLoadAlgorithm() => new LzgUserDataLoadAlgorithm_5_0_0_2();

		protected override ILZGComponentLoadAlgorithm GetGroupsSwitchSourseLoadAlgorithm() => new LzgGroupsSwitchSourseLoadAlgorithm_4_1_0_9();

		protected override ILZGComponentLoadAlgorithm GetEckCommandsLoadAlgorithm() => new LzgEckCommandsLoadAlgorithm_5_0_0_2();

		/// <summary>
		/// Overrides the indication column name getter inherited through
		/// LZGConfigLoadAlgorithm_5_0_0_1.
		/// </summary>
		protected override ILZGComponentLoadAlgorithm GetIndicationColumnNameListLoadAlgorithm() => new LzgIndicationColumnNamesListLoadAlgorithm_5_0_0_2();
	}
}
