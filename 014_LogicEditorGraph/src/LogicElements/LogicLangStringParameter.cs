/*
 * Holds one text in Russian, English and Spanish, and returns or replaces the one matching the
 * current thread's UI culture name. Each language setter first saves the text it is about to
 * overwrite into one shared OldValue. OldValue therefore reflects only the most recent change, in
 * whichever language it happened.
 */
using Melrevio.CZGLib;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Логический языковый параметр
    /// </summary>
    [System.Serializable]
    public class LogicLangStringParameter : Melrevio.CZGLib.CZG.ILocalizable
    {
        /// <summary>
        /// Public fields: writing them directly skips the OldValue bookkeeping that the properties
        /// perform.
        /// </summary>
        public string _ru;

        public string _en;

        public string _es;

        private string _oldValue;

        /// <summary>
        /// Omitted arguments default to empty strings, and oldValue seeds OldValue without going
        /// through a setter.
        /// </summary>
        public LogicLangStringParameter(string ru = "", string en = "", string es = "", string oldValue = "")
        {
            this._ru = ru;
            this._en = en;
            this._es = es;
            this._oldValue = oldValue;
        }

        public string Ru
        {
            get
            {
                return this._ru;
            }

            set
            {

                // e.g. setting Ru from "a" to "b" leaves OldValue "a"; a later En change then
                // replaces that with the previous English text.
                this.OldValue = this.Ru;
                this._ru = value;
            }
        }

        public string En
        {
            get
            {
                return this._en;
            }

            set
            {
                this.OldValue = this._en;
                this._en = value;
            }
        }

        public string Es
        {
            get
            {
                return this._es;
            }

            set
            {
                this.OldValue = this._es;
                this._es = value;
            }
        }

        public string OldValue
        {
            get
            {
                return this._oldValue;
            }
            set
            {

                this._oldValue = value;
            }
        }

        public bool IsChangedRu { get; }

        public bool IsChangedEn { get; }

        public bool IsChangedEs { get; }



        public string GetValue()
        {
            // Spanish reads the Spanish text; every culture except exactly "en" and "es"
            // uses Russian, so "en-US" reads Ru.
            switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "en":
                    return this.En;
                case "es":
                    return this.Es;

                default:
                    return this.Ru;
            }
        }

        public void SetValue(string value)
        {
            // Follows the same culture mapping as GetValue, so setting a value under "es"
            // writes the Spanish text.
            switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                // Assigns through the property setters, so OldValue is updated as well.
                case "en":
                    this.En = value;
                    break;
                case "es":
                    this.Es = value;
                    break;
                default:
                    this.Ru = value;
                    break;
            }
        }
    }
}
