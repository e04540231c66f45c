/*
 * Keeps one string per language slot. It picks the slot from the current thread's UI culture name
 * when a caller gets or sets the value without naming a language. Each slot lives in a *_Param
 * auto-property that the short-named property wraps. Only Es adds logic: it falls back to the En
 * text when its own is empty. The second constructor turns a CZG.LangStringParameter into this
 * type.
 */
using System;
using System.Threading;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LZGLangStringParameter : CZG.ILocalizable
    {
        #region Constructor and Destructor

        /// <summary>
        /// The defaults make every slot an empty string, so Es reads as En until Es is given
        /// non-empty text.
        /// </summary>
        public LZGLangStringParameter(string ru = "", string en = "", string es = "")
        {
            Ru = ru;
            En = en;
            Es = es;
        }

        public LZGLangStringParameter(CZG.LangStringParameter param)
        {
            Ru = param.Ru;
            En = param.En;
            Es = param.Es;
        }

        #endregion //Constructor and Destructor

        #region Properties

        public string Ru_Param { get; set; }
        public string En_Param { get; set; }
        public string Es_Param { get; set; }

        public string Ru
        {
            get { return Ru_Param; }
            set { Ru_Param = value; }
        }
        public string En
        {
            get { return En_Param; }
            set { En_Param = value; }
        }
        public string Es
        {
            // A null or empty Es returns En_Param. For example, En="b" and Es="" give Es == "b".
            // The setter still stores the empty value as given.
            get { return String.IsNullOrEmpty(Es_Param) ? En_Param : Es_Param; }
            set { Es_Param = value; }
        }

        public bool IsChangedRu { get; }
        public bool IsChangedEn { get; }
        public bool IsChangedEs { get; }

        #endregion //Properties

        #region Methods

        public string GetValue()
        {
            // Matches the exact culture name, so region names such as en-US or es-ES fall to the
            // default and return Ru.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "ru":
                    return Ru;
                case "en":
                    return En;
                case "es":
                    return Es;
                default:
                    return Ru;
            }
        }
        public void SetValue(string value)
        {
            // Uses the same culture mapping as GetValue, so text set here under a culture is read
            // back under that culture. Setting Es to empty makes later reads fall back to En.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "ru":
                    Ru = value;
                    break;
                case "en":
                    En = value;
                    break;
                case "es":
                    Es = value;
                    break;
                default:
                    Ru = value;
                    break;
            }
        }

        public void SetAllLangValue(string value)
        {
            // Assigns right to left through the setters, so all three slots hold value and Es no
            // longer falls back to En.
            Ru = En = Es = value;
        }

        #endregion //Methods
    }
}
