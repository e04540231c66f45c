using System;
using Melrevio.ARM.Classes;
using Melrevio.CZGLib.CZG;

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// One row of the [Menus] table (ARMMenuDB): a menu name and its menu XML in each language.
    /// </summary>
    public class MenuRecord
    {
        public int ID;
        public string MenuName = string.Empty;
        public string XmlMenu = string.Empty;
        public string MenuNameEnglish = string.Empty;
        public string XmlMenuEnglish = string.Empty;
        public string MenuNameSpanish = string.Empty;
        public string XmlMenuSpanish = string.Empty;

        public MenuRecord()
        {
        }

        public MenuRecord(int id, string menuName, string xmlMenu, string menuNameEnglish, string xmlMenuEnglish,
            string menuNameSpanish, string xmlMenuSpanish)
        {
            ID = id;
            MenuName = menuName;
            XmlMenu = xmlMenu;
            MenuNameEnglish = menuNameEnglish;
            XmlMenuEnglish = xmlMenuEnglish;
            MenuNameSpanish = menuNameSpanish;
            XmlMenuSpanish = xmlMenuSpanish;
        }

        /// <summary>
        /// The menu XML of the current language, by the same rule as Row.NameCurrentLanguage.
        /// </summary>
        public string CurrentLanguageMenu
        {
            get
            {
                switch (CommFunc.GetCurrentLanguage())
                {
                    case CzgConfigLanguage.CzgConfigLanguageEng:
                        return XmlMenuEnglish;
                    case CzgConfigLanguage.CzgConfigLanguageSpa:
                        return XmlMenuSpanish;
                    default:
                        return XmlMenu;
                }
            }
            set
            {
                switch (CommFunc.GetCurrentLanguage())
                {
                    case CzgConfigLanguage.CzgConfigLanguageEng:
                        XmlMenuEnglish = value;
                        break;
                    case CzgConfigLanguage.CzgConfigLanguageSpa:
                        XmlMenuSpanish = value;
                        break;
                    default:
                        XmlMenu = value;
                        break;
                }
            }
        }
    }
}
