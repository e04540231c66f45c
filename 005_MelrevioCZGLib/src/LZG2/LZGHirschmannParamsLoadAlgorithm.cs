/*
 * Fills an LzgHirschmannParams component from two reader sections: a limit-groups section whose
 * elements become named LzgHirschmannLimitsGroup entries, and a params-list section whose elements
 * each list limit names looked up in the owner's LimitsList. The public Load casts the component
 * and calls the virtual overload. The _4_1_0_9 subclass runs that load first and then passes each
 * limits group's Name_Param to ReadElementNamedParameterFromResource. _5_0_0_2 inherits that
 * behaviour unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LZGHirsmanParamsLoadAlgorithm: ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgHirschmannParams)component);
        }

        protected virtual void Load(IETALReader lzgLoader, LzgHirschmannParams hirsmanParams)
        {
			string hirsmanParamsListSection = hirsmanParams.ComponentName;
			string limitGroupsSectionName = hirsmanParams.LimitGroupsName;
			LzgConfig2 owner = hirsmanParams.Owner;

			// If the params-list section is missing, nothing is loaded, not even the limit groups.
			if ( !lzgLoader.SectionExists( hirsmanParamsListSection ) ) return;
			List<string> groupKeys = null;

			if ( lzgLoader.SectionExists( limitGroupsSectionName ) )
			{
				groupKeys = lzgLoader.GetElementsKeys( limitGroupsSectionName );
				foreach ( string strGroupKey in groupKeys )
				{
					string ruGroupName = lzgLoader.ReadElementParameterAsString( limitGroupsSectionName, strGroupKey, 0, "" );
					string enGroupName = lzgLoader.ReadElementParameterAsString( limitGroupsSectionName, strGroupKey, 1, "" );
					LZGLangStringParameter param = new LZGLangStringParameter( ruGroupName, enGroupName, enGroupName );
					LzgHirschmannLimitsGroup limitGroup = new LzgHirschmannLimitsGroup( hirsmanParams, strGroupKey );
					limitGroup.Name_Param = param;
					hirsmanParams.LimitsGroups.Add( limitGroup );
				}
			}

			groupKeys = lzgLoader.GetElementsKeys( hirsmanParamsListSection );
			foreach ( string strGroupKey in groupKeys )
			{
				LzgHirschmannParamsGroup paramGroup = new LzgHirschmannParamsGroup( hirsmanParams, strGroupKey ); 
				// Parameter 0 holds how many limit names follow in parameters 1 to count; for
				// example, a value of 2 reads parameters 1 and 2.
				int count = lzgLoader.ReadElementParameterAsInt( hirsmanParamsListSection, strGroupKey, 0, 0 );
				for ( int i = 1; i <= count; ++i ) 
				{
					string limitName = lzgLoader.ReadElementParameterAsString( hirsmanParamsListSection, strGroupKey, i, "" );
					// First throws InvalidOperationException when no limit in the owner's
					// LimitsList has this name, so every listed name must already exist there.
					LzgLimitBase lzgLimit = owner.LimitsList.First( l => l.Name == limitName );
					paramGroup.Params.Add( lzgLimit );
				}
				// Groups whose count was zero or missing are not added.
				if ( paramGroup.Params.Any() )
					hirsmanParams.Groups.Add( paramGroup );
			}
		}
	}

	class LZGHirsmanParamsLoadAlgorithm_4_1_0_9 : LZGHirsmanParamsLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgHirschmannParams hirsmanParams)
        {
            base.Load(lzgLoader, hirsmanParams);

            string limitGroupsSectionName = hirsmanParams.LimitGroupsName;
            List<string> groupKeys = lzgLoader.GetElementsKeys(limitGroupsSectionName);

            if (!lzgLoader.SectionExists(limitGroupsSectionName)) return;

            // LimitsGroups[i] is paired with groupKeys[i] by position, which matches only while
            // the list holds exactly the groups the base load added, in key order.
            for (int i = 0; i < hirsmanParams.LimitsGroups.Count; ++i)
            {
                lzgLoader.ReadElementNamedParameterFromResource(limitGroupsSectionName, groupKeys[i],
                    0, string.Empty, hirsmanParams.LimitsGroups[i].Name_Param);
            }
        }
    }

    class LZGHirsmanParamsLoadAlgorithm_5_0_0_2 : LZGHirsmanParamsLoadAlgorithm_4_1_0_9
    {
    }
}
