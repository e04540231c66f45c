/*
 * Loads an LZGFunctionalityCodeList by reading elements keyed "1" up to the section's element
 * count. Each element becomes a code named from parameters 0 and 1 and keyed by that index string.
 * The _4_1_0_9 override runs this load first and then passes each code's Name_Param to
 * ReadElementNamedParameterFromResource.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgFunctionalityCodeLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LZGFunctionalityCodeList)component);          
        }
        
        protected virtual void Load( IETALReader lzgLoader, LZGFunctionalityCodeList functionalCodeList )
        {
            var functionalCodeSection = functionalCodeList.ComponentName;
			int numFuncCods = lzgLoader.GetElementsCount( functionalCodeSection );
			for ( int i = 0; i < numFuncCods; ++i )
			{
			    // Keys are 1-based and formatted with the invariant culture, so loop index 0 reads
			    // key "1".
			    var idx = (i + 1).ToString( System.Globalization.CultureInfo.InvariantCulture );
			    var lzgFuncCode = new LZGFunctionalityCode( new LZGLangStringParameter(
					lzgLoader.ReadElementParameterAsString( functionalCodeSection, idx, 0, string.Empty ),
					lzgLoader.ReadElementParameterAsString( functionalCodeSection, idx, 1, string.Empty ),
					string.Empty
					), idx );
			    functionalCodeList.Add( lzgFuncCode );
			}
		}
	}

    class LzgFunctionalityCodeLoadAlgorithm_4_1_0_9 : LzgFunctionalityCodeLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LZGFunctionalityCodeList functionalCodeList)
        {
            base.Load(lzgLoader, functionalCodeList);

            var functionalCodeSection = functionalCodeList.ComponentName;
            int numFuncCods = lzgLoader.GetElementsCount(functionalCodeSection);
            for (int i = 0; i < numFuncCods; ++i)
            {
                // functionalCodeList[i] lines up with element key i + 1 only if the list was empty
                // before the base load.
                lzgLoader.ReadElementNamedParameterFromResource( functionalCodeSection, i+1, 0, string.Empty,
                    functionalCodeList[i].Name_Param);
            }
        }
    }


    class LzgFunctionalityCodeLoadAlgorithm_5_0_0_2 : LzgFunctionalityCodeLoadAlgorithm_4_1_0_9
    {
    }
}
