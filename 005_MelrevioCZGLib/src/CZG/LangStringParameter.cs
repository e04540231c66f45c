using System;
using System.Threading;
using MementoMaster;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>   A language string parameter. </summary>
    [Serializable]
    public class LangStringParameter : CZGObject, ILocalizable
    {
        /// <summary>
        /// LangStringParameter class constructor.
        /// </summary>
        /// <param name="ru">   Value of "<paramref name="ru"/>". </param>
        /// <param name="en">   Value of "<paramref name="en"/>". </param>
        /// <param name="es">   Value of "<paramref name="es"/>". </param>
        /// <param name="actionDelegate">   The action delegate. </param>
        public LangStringParameter(string ru, string en, string es, Action actionDelegate = null)
        {
            // All three languages share the same change callback.
            Ru_Param = this.CreateCzgParameter(ru, actionDelegate); 
            En_Param = this.CreateCzgParameter(en, actionDelegate);
            Es_Param = this.CreateCzgParameter(es, actionDelegate);
        }

        #region Properties

        /// <summary>   Gets or sets the ru parameter. </summary>
        /// <value> The rucz parameter. </value>
        public ICzgParameter<string> Ru_Param { get; set; }

        /// <summary>   Gets or sets the en parameter. </summary>
        /// <value> The en parameter. </value>
        public ICzgParameter<string> En_Param { get; set; }

        /// <summary>   Gets or sets the es parameter. </summary>
        /// <value> The es parameter. </value>
        public ICzgParameter<string> Es_Param { get; set; }

        /// <summary>   Gets or sets the ru. </summary>
        /// <value> The ru. </value>
        public string Ru {
            get { return this.GetCzgParameterValue(Ru_Param); }
            set { this.SetCzgParameterValue(Ru_Param, value); }
        }

        /// <summary>   Gets or sets the en. </summary>
        /// <value> The en. </value>
        public string En
        {
            get { return this.GetCzgParameterValue(En_Param); }
            set { this.SetCzgParameterValue(En_Param, value); }
        }

        /// <summary>   Gets or sets the es. </summary>
        /// <value> The es. </value>
        public string Es
        {
            get { return this.GetCzgParameterValue(Es_Param); }
            set { this.SetCzgParameterValue(Es_Param, value); }
        }

        /// <summary>   Gets a value indicating whether the component has changed. </summary>
        /// <value> True if changed, false if not. </value>
        public bool IsChanged 
        {
            get
            {
                return Ru_Param.IsChanged ||
                       En_Param.IsChanged ||
                       Es_Param.IsChanged;
            }
        }

        /// <summary>   Gets the old ru. </summary>
        /// <value> The old ru. </value>
        public string OldRu
        {
            get { return Ru_Param.OldValue; }
        }

        /// <summary>   Gets the old en. </summary>
        /// <value> The old en. </value>
        public string OldEn
        {
            get { return En_Param.OldValue; }
        }

        /// <summary>   Gets the old es. </summary>
        /// <value> The old estring. </value>
        public string OldEs
        {
            get { return Es_Param.OldValue; }
        }

        /// <summary>   Gets the old value. </summary>
        /// <value> The old value. </value>
        public string OldValue
        {
            // Old value comes from a helper that takes the whole object rather than one language.
            get { return GetCzgParameterOldValue(this); }
        }

        /// <summary>   Gets a value indicating whether this  is changed ru. </summary>
        /// <value> True if this  is changed ru, false if not. </value>
        public bool IsChangedRu
        {
            get { return Ru_Param.IsChanged; }
        }

        /// <summary>   Gets a value indicating whether this  is changed en. </summary>
        /// <value> True if this  is changed en, false if not. </value>
        public bool IsChangedEn
        {
            get { return En_Param.IsChanged; }
        }

        /// <summary>   Gets a value indicating whether this LangStringParameter is changed es. </summary>
        /// <value> True if this LangStringParameter is changed es, false if not. </value>
        public bool IsChangedEs
        {
            get { return Es_Param.IsChanged; }
        }
        #endregion

        #region Methods

        /// <summary>   Gets the value. </summary>
        /// <returns>   The value. </returns>
        public string GetValue()
        {
            // Matches only the neutral culture names "en" and "es"; specific names such as "en-US"
            // fall through to Russian.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case @"en":
                    return En;
                case @"es":
                    return Es;
                default:
                    return Ru;
            }
        }

        /// <summary>   Проверка языка, установленного для интерфейса. Если в ячейке нет данной строки -
        ///             присваивается значение из другой ячейки. </summary>
        public void CheckLanguage()
        {
            // tmpString is assigned but never read.
            string tmpString;
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                // Copies the current UI language's text into the other two languages, only
                // where they are empty.
                case @"en":
                    tmpString = En;
                    if (string.IsNullOrEmpty(Ru)) Ru = tmpString;
                    if (string.IsNullOrEmpty(Es)) Es = tmpString;
                    break;
                case @"es":
                    tmpString = Es;
                    if (string.IsNullOrEmpty(Ru)) Ru = tmpString;
                    if (string.IsNullOrEmpty(En)) En = tmpString;
                    break;
                default:
                    tmpString = Ru;
                    if (string.IsNullOrEmpty(En)) En = tmpString;
                    if (string.IsNullOrEmpty(Es)) Es = tmpString;
                    break;
            }
        }

        public void ClearName()
        {
            Ru = En = Es = string.Empty;
        }

        /// <summary>   Загрузить данные из lzg параметра. </summary>
        /// <param name="lzgparameter"> Lzg параметр. </param>
        public void LoadFromLzgParameter(LZG2.LZGLangStringParameter lzgparameter)
        {
            this.Ru = lzgparameter.Ru;
            this.En = lzgparameter.En;
            this.Es = lzgparameter.Es;
        }
        #endregion
    }
}   
