/*
 * Loads an LzgRegStateDSPList with one LzgRegStateDSP per section element, keys 1 to the element
 * count. The base load reads the Ru name from parameter 0, En from 3, display and edit flags from
 * 2 and 6, and state defaults from parameter 10 onward. _4_1_0_9 runs it and then passes
 * Name_Param and LCDName_Param to ReadElementNamedParameterFromResource. _4_1_1_1 extends _4_1_0_9
 * with four more flags, while _5_0_0_2 extends _4_1_0_9 directly and does not read them.
 */
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgRegStateDspListLoadAlgorithm: ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgRegStateDSPList)component);              
        }
        
        protected virtual void Load(IETALReader lzgLoader, LzgRegStateDSPList regStateDspList)
        {
            var regStateDspListSection = regStateDspList.ComponentName;
			int count = lzgLoader.GetElementsCount( regStateDspListSection );
			for ( int i = 1; i <= count; ++i )
			{
				LzgRegStateDSP regStateDsp = new LzgRegStateDSP();
				// The item is added before its fields are read, so a failing read leaves a partly
				// filled entry in the list.
				regStateDspList.Add( regStateDsp );
				regStateDsp.Name_Param.Ru = lzgLoader.ReadElementParameterAsString( regStateDspListSection, i, 0, string.Empty );
                regStateDsp.Name_Param.En = lzgLoader.ReadElementParameterAsString( regStateDspListSection, i, 3, string.Empty );
				regStateDsp.AllowDisplayInARM = lzgLoader.ReadElementParameterAsBool( regStateDspListSection, i, 2, false );
				regStateDsp.AllowEditType = lzgLoader.ReadElementParameterAsBool( regStateDspListSection, i, 6, false );
				// A missing state count defaults to 0 and adds no defaults.
				int statesCount = lzgLoader.ReadElementParameterAsInt( regStateDspListSection, i, 10, 0 );
			    for ( int j = 0; j < statesCount; ++j ) 
				{
					// Blocks are five parameters apart; state j = 1 reads Type from parameter 16
					// and Fixation from 18, and parameters 12, 14 and 15 of each block are not
					// read here.
					int offset = 5 * j;
					LzgRegStateDefaults stateDefaults = new LzgRegStateDefaults
					{
					    Type = lzgLoader.ReadElementParameterAsInt(regStateDspListSection, i, 11 + offset, 0),
					    Fixation = lzgLoader.ReadElementParameterAsBool(regStateDspListSection, i, 13 + offset, false)
					};
				    regStateDsp.Defaults.Add( stateDefaults );
				}
			}
		}
	}

	class LzgRegStateDspListLoadAlgorithm_4_1_0_9 : LzgRegStateDspListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgRegStateDSPList regStateDspList)
        {
            base.Load(lzgLoader, regStateDspList);
            var regStateDspListSection = regStateDspList.ComponentName;
            int count = lzgLoader.GetElementsCount(regStateDspListSection);
            foreach (int i in Enumerable.Range(1, count))
            {
                // Index i - 1 pairs element key i with the item added by the base load, which
                // assumes the list started empty.
                var regStateDsp = regStateDspList[i - 1];
                lzgLoader.ReadElementNamedParameterFromResource(regStateDspListSection, i,
                    0, string.Empty, regStateDsp.Name_Param);

                lzgLoader.ReadElementNamedParameterFromResource(regStateDspListSection, i,
                    1, string.Empty, regStateDsp.LCDName_Param);
            }
        }
    }

	class LzgRegStateDspListLoadAlgorithm_5_0_0_2 : LzgRegStateDspListLoadAlgorithm_4_1_0_9
    {
    }

	/// <summary>
	/// Inherits the _4_1_0_9 name loading and adds the flags at parameters 5, 7, 8 and 9.
	/// </summary>
	class LzgRegStateDspListLoadAlgorithm_4_1_1_1 : LzgRegStateDspListLoadAlgorithm_4_1_0_9
    {
        protected override void Load(IETALReader lzgLoader, LzgRegStateDSPList regStateDspList)
        {
            base.Load(lzgLoader, regStateDspList);
            var regStateDspListSection = regStateDspList.ComponentName;
            int count = lzgLoader.GetElementsCount(regStateDspListSection);
            foreach (var i in Enumerable.Range(1, count))
            {
                // Items are located by the same key-to-position mapping as the earlier loads, so
                // this relies on the list holding exactly those items.
                var regStateDsp = regStateDspList[i - 1];

                regStateDsp.IsReceiveEventFP = lzgLoader.ReadElementParameterAsBool(regStateDspListSection, i,
                    5, false);

                regStateDsp.AllowChangeRegister = lzgLoader.ReadElementParameterAsBool(regStateDspListSection, i,
                    7, false);

                regStateDsp.AllowRegister = lzgLoader.ReadElementParameterAsBool(regStateDspListSection, i,
                    8, false);

                regStateDsp.RegisterDefault = lzgLoader.ReadElementParameterAsBool(regStateDspListSection, i,
                    9, false);
            }
        }
    }
}
