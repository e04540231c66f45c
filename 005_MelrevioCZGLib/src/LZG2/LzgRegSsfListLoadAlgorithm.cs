/*
 * Loads an LzgRegSSFList with one LzgRegSSF per section element, keys 1 to the element count. The
 * base load reads names, display and edit flags, and a list of state defaults. _4_1_0_9 runs that
 * load and then passes Name_Param and LCDName_Param to ReadElementNamedParameterFromResource.
 * _4_1_1_1 runs the _4_1_0_9 load and then reads four more flags. _5_0_0_2 derives from _4_1_0_9,
 * not _4_1_1_1, so it does not read those flags.
 */
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgRegSsfListLoadAlgorithm: ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgRegSSFList)component);              
        }
        
        protected virtual void Load(IETALReader lzgLoader, LzgRegSSFList regSsfList)
        {
            var regSsfSection = regSsfList.ComponentName;
			int count = lzgLoader.GetElementsCount( regSsfSection );
			foreach ( int i in Enumerable.Range( 1, count ) )
			{
				LzgRegSSF regSsf = new LzgRegSSF();
				regSsfList.Add( regSsf );
				regSsf.Name_Param.Ru = lzgLoader.ReadElementParameterAsString( regSsfSection, i, 0, string.Empty );
				// En is read from parameter 3, not 1; parameter 1 is the one _4_1_0_9 uses for
				// LCDName_Param.
				regSsf.Name_Param.En = lzgLoader.ReadElementParameterAsString( regSsfSection, i, 3, string.Empty );
				regSsf.AllowDisplayInARM = lzgLoader.ReadElementParameterAsBool( regSsfSection, i, 2, false );
				regSsf.AllowEditType = lzgLoader.ReadElementParameterAsBool( regSsfSection, i, 6, false );
				// Parameter 10 gives the number of state blocks. Each block is five parameters
				// wide starting at 11, with Type at its first parameter and Fixation at its third.
				int statesCount = lzgLoader.ReadElementParameterAsInt( regSsfSection, i, 10, 0 );
			    for ( int j = 0; j < statesCount; ++j )
			    {
			        // For state j = 2 the offset is 10, so Type is read from parameter 21 and
			        // Fixation from 23.
			        int offset = 5 * j;
			        LzgRegStateDefaults stateDefaults = new LzgRegStateDefaults
			        {
			            Type = lzgLoader.ReadElementParameterAsInt(regSsfSection, i, 11 + offset, 0),
			            Fixation = lzgLoader.ReadElementParameterAsBool(regSsfSection, i, 13 + offset, false)
			        };
			        regSsf.Defaults.Add( stateDefaults );
			    }
			}
		}
	}

	class LzgRegSsfListLoadAlgorithm_4_1_0_9 : LzgRegSsfListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgRegSSFList regSsfList)
        {
            base.Load(lzgLoader, regSsfList);
            var regSsfSection = regSsfList.ComponentName;
            int count = lzgLoader.GetElementsCount(regSsfSection);
            foreach (int i in Enumerable.Range(1, count))
            {
                // regSsfList[i - 1] matches key i only when the list was empty before loading.
                var regSsf = regSsfList[i - 1];
                lzgLoader.ReadElementNamedParameterFromResource(regSsfSection, i,
                    0, string.Empty, regSsf.Name_Param);

                lzgLoader.ReadElementNamedParameterFromResource(regSsfSection, i,
                    1, string.Empty, regSsf.LCDName_Param);
            }
        }
    }

    class LzgRegSsfListLoadAlgorithm_5_0_0_2 : LzgRegSsfListLoadAlgorithm_4_1_0_9
    {
    }

    class LzgRegSsfListLoadAlgorithm_4_1_1_1 : LzgRegSsfListLoadAlgorithm_4_1_0_9
    {
        protected override void Load(IETALReader lzgLoader, LzgRegSSFList regSsfList)
        {
            base.Load(lzgLoader, regSsfList);
            var regSsfSection = regSsfList.ComponentName;
            int count = lzgLoader.GetElementsCount(regSsfSection);
            foreach (var i in Enumerable.Range(1, count))
            {
                // The four flags below go onto the items built by the earlier loads, located by
                // the same key-to-position mapping.
                var regSsf = regSsfList[i - 1];

                regSsf.IsReceiveEventFP = lzgLoader.ReadElementParameterAsBool(regSsfSection, i,
                    5, false);

                regSsf.AllowChangeRegister = lzgLoader.ReadElementParameterAsBool(regSsfSection, i,
                    7, false);

                regSsf.AllowRegister = lzgLoader.ReadElementParameterAsBool(regSsfSection, i,
                    8, false);

                regSsf.RegisterDefault = lzgLoader.ReadElementParameterAsBool(regSsfSection, i,
                    9, false);
            }
        }
    }
}
