namespace Melrevio.CZGLib.LZG2
{
	using Melrevio.CZGLib.ETAL;
	using Melrevio.CZGLib.LZG;
	using Melrevio.CZGLib.LZG2.Variables;
	using Melrevio.CZGLib.LZG2.Protects;
	using Melrevio.CZGLib.CZG.Version;
	using Melrevio.CZGLib.LZG2.CalcMeasuring;
	using Melrevio.CZGLib.LZG2.Blocks;

	internal class LZGConfigLoadAlgorithm_5_0_0_0 : LZGConfigLoadAlgorithm_4_1_0_9
	{
		public static bool LZGVersionSupported(CZGVersion lzgVersion) => lzgVersion == (CZGVersion)"5.0.0.0";

		public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
		{
			// Indication column names are read ahead of base.Load, so they are already in
			// lzgConfig before any component the inherited passes load.
			this.GetIndicationColumnNameListLoadAlgorithm().Load(lzgReader, lzgConfig.IndicationColumnNamesList);
			base.Load(lzgReader, lzgConfig);
			lzgConfig.CpuSvStatesList.Load(lzgReader);
		}

		protected override ILZGComponentLoadAlgorithm GetLimitListLoadAlgorithm() => new LzgLimitListLoadAlgorithm();

		protected virtual ILZGComponentLoadAlgorithm GetIndicationColumnNameListLoadAlgorithm() => new LzgIndicationColumnNamesListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetCalcMeasuringFuncListLoadAlgorithm() => new LZGCalcMeasuringFuncListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetUnitListLoadAlgorithm() => new LzgUnitListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetAddressTypesLoadAlgorithm() => new LZGAddressTypesLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetBlockTypeDescriptionListLoadAlgorithm() => new LzgBlockTypeDescriptionListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetSyncSourseLoadAlgorithm() => new LzgSyncSourseListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetClockSyncStandardLoadAlgorithm() => new LzgClockSyncStandardListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetEthernetInterfaceListLoadAlgorithm() => new LzgEthernetInterfaceListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetProtectObjectListLoadAlgorithm() => new LzgProtectObjectListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetSystemPermissionsListLoadAlgorithm() => new LzgSystemPermissionsListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetServiceSignalsListLoadAlgorithm() => new LzgServiceSignalsListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetCabinetElementListLoadAlgorithm() => new LzgCabinetElementListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetKeyBoardEventsListLoadAlgorithm() => new LzgKeyboardEventsListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetRegStateDspListLoadAlgorithm() => new LzgRegStateDspListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetMmsAuxSignalsListLoadAlgorithm() => new LzgMmsAuxSignalsListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetRegSsfListLoadAlgorithm() => new LzgRegSsfListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetProgramSectionListLoadAlgorithm() => new LzgProgramSectionListLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetLogicBufferListLoadAlgorithm() => new LzgListLogicBuffersLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetFuncionalityCodeLoadAlgorithm() => new LzgFunctionalityCodeLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetHirsmanParamsLoadAlgorithm() => new LZGHirsmanParamsLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetUserDataLoadAlgorithm() => new LzgUserDataLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetGroupsSwitchSourseLoadAlgorithm() => new LzgGroupsSwitchSourseLoadAlgorithm();

		/// <summary>
		/// ECK menu items get the unversioned loader here; LZGConfigLoadAlgorithm_5_0_0_2 itself
		/// does not override this getter.
		/// </summary>
		protected override ILZGComponentLoadAlgorithm GetEckMenuItemsLoadAlgorithm() => new LzgEckMenuItemsLoadAlgorithm();

		protected override ILZGComponentLoadAlgorithm GetEckCommandsLoadAlgorithm() => new LzgEckCommandsLoadAlgorithm();
	}
}
