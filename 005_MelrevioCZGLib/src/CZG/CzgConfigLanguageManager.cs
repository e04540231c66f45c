using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG
{
    /// <summary> Languages definitions. </summary>
    public static class CzgConfigLanguageManager
    {
        /// <summary> Default czg config language. </summary>
        public const CzgConfigLanguage DefaultCzgConfigLanguage = CzgConfigLanguage.Russian;

        /// <summary>
        /// Each language maps to a distinct title, and the reverse lookup below depends on that.
        /// </summary>
        private static readonly Dictionary<CzgConfigLanguage, string> CzgConfigLanguageTitleList =
            new Dictionary<CzgConfigLanguage, string>
                {
                    { CzgConfigLanguage.None, string.Empty },
                    { CzgConfigLanguage.Russian, Resources.CzgConfigLanguageManager_CzgConfigLanguageTitleList_Русский },
                    { CzgConfigLanguage.English, Resources.CzgConfigLanguageManager_CzgConfigLanguageTitleList_Английский },
                    { CzgConfigLanguage.Spanish, Resources.CzgConfigLanguageManager_CzgConfigLanguageTitleList_Испанский }
                };

        /// <summary>   Gets the name of the language. </summary>
        /// <param name="configLang">   The configuration language. </param>
        /// <returns>   The language title. </returns>
        public static string GetLanguageTitle(CzgConfigLanguage configLang)
        {
            // Throws KeyNotFoundException for a value not listed in the table.
            return CzgConfigLanguageTitleList[configLang];
        }

        /// <summary>   Gets the czg config language from title. </summary>
        /// <param name="configLangTitle">  The configuration language title. </param>
        /// <returns>   Czg config language. </returns>
        public static CzgConfigLanguage GetCzgConfigLanguageFromTitle(string configLangTitle)
        {
            // An unknown title returns default(CzgConfigLanguage), which is the first enum member
            // and not necessarily None.
            return CzgConfigLanguageTitleList.Keys.FirstOrDefault(configLang => string.CompareOrdinal(CzgConfigLanguageTitleList[configLang], configLangTitle) == 0);
        }
    }
}
