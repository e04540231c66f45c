using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.LZG2
{
	internal class LZGConfigLoadAlgorithm_4_0_2_0 : LZGConfigLoadAlgorithm_4_0_1_0
	{
	    /// <summary>
	    /// Static methods cannot be overridden, so this hides the base check with new, and it
	    /// accepts only the exact string 4.0.2.0.
	    /// </summary>
	    public new static bool LZGVersionSupported(CZGVersion lzgVersion)
	    {
	        return lzgVersion == "4.0.2.0";
	    }

	    protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm()
	    {
	        return new Protects.LzgProtectListLoadAlgorithm_4_0_2_0();
	    }

	    public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
	    {
            // The inherited sections load first, then the sections this version adds.
            base.Load(lzgReader, lzgConfig);
            GetClockSyncStandardLoadAlgorithm().Load(lzgReader, lzgConfig.ClockSyncStandards);
            lzgConfig.SyncBlocks.Load(lzgReader);
            GetLogicBufferListLoadAlgorithm().Load(lzgReader, lzgConfig.ListLogicBuffers);
            lzgConfig.ProgrammInterfaceList.Load(lzgReader);
            GetFuncionalityCodeLoadAlgorithm().Load(lzgReader, lzgConfig.FunctionalityCodeList);
	    }

        protected virtual ILZGComponentLoadAlgorithm GetClockSyncStandardLoadAlgorithm()
        {
            return new LzgClockSyncStandardListLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetLogicBufferListLoadAlgorithm()
        {
            return new LzgListLogicBuffersLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetFuncionalityCodeLoadAlgorithm()
        {
            return new LzgFunctionalityCodeLoadAlgorithm();
        }
	}
}
