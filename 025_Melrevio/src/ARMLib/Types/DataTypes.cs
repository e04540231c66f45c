using Melrevio.Common;

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// One row of the [Menus] table (ARMMenuDB): a menu name and its menu XML in each language.
    /// </summary>
    [System.Serializable]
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

        /// <summary>The menu's name, as the options' menu list shows it.</summary>
        public override string ToString()
        {
            return MenuName;
        }

        /// <summary>
        /// The menu XML of the language chosen for the programs (the common Language parameter, the
        /// same on every thread): "en" English, "es" Spanish, any other Russian.
        /// </summary>
        public string CurrentLanguageMenu
        {
            get
            {
                switch (ResourceHelper.GetParameter(CommonParamType.Language).ToString())
                {
                    case "en":
                        return XmlMenuEnglish;
                    case "es":
                        return XmlMenuSpanish;
                    default:
                        return XmlMenu;
                }
            }
            set
            {
                switch (ResourceHelper.GetParameter(CommonParamType.Language).ToString())
                {
                    case "en":
                        XmlMenuEnglish = value;
                        break;
                    case "es":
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
