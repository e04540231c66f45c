using System.Collections.Generic;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG
{
    /// <summary> CZG type definition manager. </summary>
    public static class CzgConfigTypeManager
    {
        /// <summary> Default config type. </summary>
        public const CzgConfigType DefualtCZGConfigType = CzgConfigType.v07_Cf_Target_FreqIndependent;

        /// <summary>
        /// The order must match the numeric CzgConfigType values, because the enum value is used as
        /// a list index.
        /// </summary>
        private static readonly List<string> ConfigTypeTitleList = new List<string>
                 {
                     Resources.CzgConfigTypeManager_ConfigTypeTitleList__01v_Cf_mb__DOS_,
                     Resources.CzgConfigTypeManager_ConfigTypeTitleList__02v_CF_Target_Old_50_Гц___ROF_,
                     Resources.CzgConfigTypeManager_ConfigTypeTitleList__03v_CF_Target_0_5___100_Гц_,
                     Resources.CzgConfigTypeManager_ConfigTypeTitleList__04v_CF_Target_0_5___100_Гц_,
                     Resources.CzgConfigTypeManager_ConfigTypeTitleList__05v_CF_Target_0_5___100_Гц_,
                     Resources.CzgConfigTypeManager_ConfigTypeTitleList__06v_CF_Target_0_5___100_Гц_,
                     Resources.CzgConfigTypeManager_ConfigTypeTitleList__07v_CF_Target_0_5___100_Гц_,
                     Resources.CzgConfigTypeManager_ConfigTypeTitleList__08v_M300_Platform,
                     Resources.CzgConfigTypeManager_ConfigTypeTitleList__09v_MiniLogic
                 };

        /// <summary>   Gets the title of the CZG configuration type. </summary>
        /// <param name="configType">   Type of the configuration. </param>
        /// <returns>   The czg configuration type title. </returns>
        public static string GetCZGConfigTypeTitle(CzgConfigType configType)
        {
            // Throws ArgumentOutOfRangeException for enum values outside the list.
            return ConfigTypeTitleList[(int)configType];
        }

        /// <summary>   Gets the czg config type from title. </summary>
        /// <param name="czgConfigTypeTitle">   The czg configuration type title. </param>
        /// <returns>   Czg Config type. </returns>
        public static CzgConfigType GetCzgConfigTypeFromTitle(string czgConfigTypeTitle)
        {
            // An unknown title gives IndexOf = -1, so the result is (CzgConfigType)(-1) rather
            // than an exception.
            return (CzgConfigType)ConfigTypeTitleList.IndexOf(czgConfigTypeTitle);
        }
    }

}
