/*
 * Loads LzgUserData from two sections. The data-types section is keyed by type number, with a name
 * at parameter 0 and a size at parameter 1. The data-groups section is keyed by group number, with
 * Ru and En names at parameters 0 and 1 and a type number at parameter 2. Types must load first
 * because each group looks up its type in DataTypes. The _4_1_0_9 override runs this load and then
 * passes each type's and group's Name_Param to ReadElementNamedParameterFromResource, pairing keys
 * with list entries by position.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgUserDataLoadAlgorithm: ILZGComponentLoadAlgorithm
    {
        public void Load( IETALReader lzgReader, LzgComponent component )
        {
            Load( lzgReader, (LzgUserData)component );	
        }
        
        protected virtual void Load(IETALReader lzgLoader, LzgUserData userData)
        {
            string dataTypesSection = userData.DataTypesSection;
            string dataGroupsSection = userData.DataGroupsSection;

			List<string> lstDataTypes = lzgLoader.GetElementsKeys( dataTypesSection );

			foreach ( string strKey in lstDataTypes )
			{
				LzgUserDataType utrdtpType = new LzgUserDataType();
				// Keys must be integer text, because int.Parse throws FormatException otherwise.
				utrdtpType.Num = int.Parse( strKey, System.Globalization.CultureInfo.InvariantCulture );
				utrdtpType.Name = lzgLoader.ReadElementParameterAsString( dataTypesSection, strKey, 0, string.Empty );
				// A missing size defaults to 1.
				utrdtpType.DataSize = lzgLoader.ReadElementParameterAsInt( dataTypesSection, strKey, 1, 1 );
				userData.DataTypes.Add( utrdtpType );
			}
		
			List<string> lstDataGroups = lzgLoader.GetElementsKeys( dataGroupsSection );
			
			foreach ( string strKey in lstDataGroups ) 
			{
				LzgUserDataGroup usrdtpGroup = new LzgUserDataGroup();
				usrdtpGroup.Num = int.Parse( strKey, System.Globalization.CultureInfo.InvariantCulture );
				usrdtpGroup.Name_Param.Ru = lzgLoader.ReadElementParameterAsString( dataGroupsSection, strKey, 0, string.Empty );
                usrdtpGroup.Name_Param.En = lzgLoader.ReadElementParameterAsString(dataGroupsSection, strKey, 1, string.Empty);

		        // The group is added before its type is resolved, so if First throws, the group
		        // stays in DataGroups without a DataType.
		        userData.DataGroups.Add( usrdtpGroup );

				int dataTypeNum = lzgLoader.ReadElementParameterAsInt( dataGroupsSection, strKey, 2, 0 ); 
				// First throws InvalidOperationException when no loaded type has this number; a
				// missing parameter 2 looks for type 0.
				usrdtpGroup.DataType = userData.DataTypes.First( dt => dt.Num == dataTypeNum );
			}
		}
	}

    class LzgUserDataLoadAlgorithm_4_1_0_9 : LzgUserDataLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgUserData userData)
        {
            base.Load(lzgLoader, userData);

            string dataTypesSection = userData.DataTypesSection;
            string dataGroupsSection = userData.DataGroupsSection;

            List<string> lstDataTypes = lzgLoader.GetElementsKeys(dataTypesSection);
            int i = 0;
            foreach (string strKey in lstDataTypes)
            {
                // The running counter pairs the nth key with DataTypes[n], which holds only if
                // DataTypes was empty before the base load.
                lzgLoader.ReadElementNamedParameterFromResource(dataTypesSection, strKey, 0, string.Empty,
                    userData.DataTypes[i++].Name_Param);
            }

            List<string> lstDataGroups = lzgLoader.GetElementsKeys(dataGroupsSection);
            i = 0;
            foreach (string strKey in lstDataGroups)
            {
                // Groups are paired with keys by position in the same way, relying on DataGroups
                // holding only the groups the base load added.
                lzgLoader.ReadElementNamedParameterFromResource(dataGroupsSection, strKey, 0, string.Empty,
                    userData.DataGroups[i++].Name_Param);
            }
        }
    }

    class LzgUserDataLoadAlgorithm_5_0_0_2 : LzgUserDataLoadAlgorithm_4_1_0_9
    {
    }
}
