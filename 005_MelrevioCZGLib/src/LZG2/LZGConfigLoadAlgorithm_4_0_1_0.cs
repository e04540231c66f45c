#region

using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Protects;

#endregion

namespace Melrevio.CZGLib.LZG2
{
	internal class LZGConfigLoadAlgorithm_4_0_1_0 : LZGConfigLoadAlgorithm_4_0_0_0
	{
		public static new bool LZGVersionSupported(CZGVersion lzgVersion)
		{
			return lzgVersion == "4.0.1.0";
		}
		protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm()
		{
			return new LzgProtectListLoadAlgorithm_4_0_1_0();
		}

		protected virtual ILZGComponentLoadAlgorithm GetProgramSectionListLoadAlgorithm()
		{
			return new LzgProgramSectionListLoadAlgorithm();
		}

		public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
		{
			lzgConfig.SimpleTypeList.Load(lzgReader);
			lzgConfig.CodeBufferList.Load(lzgReader);
			lzgConfig.LibDspPrimitives.Load(lzgReader);
			lzgConfig.LibFunctionList.Load(lzgReader);
			base.Load(lzgReader, lzgConfig);
			// Program sections are read through a virtual factory, so a later version can replace
			// that reader.
			GetProgramSectionListLoadAlgorithm().Load(lzgReader, lzgConfig.ProgramSectionList);
			lzgConfig.CompactFlashList.Load(lzgReader);
			lzgConfig.ConnectionBlockSlots.Load(lzgReader);
			lzgConfig.ConnectionBlocks.Load(lzgReader);
		}
	}
}
