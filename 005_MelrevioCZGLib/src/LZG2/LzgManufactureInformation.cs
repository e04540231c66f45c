/*
 * Holds one manufacturer information entry. Its text lives in the multilingual Data_Param, and
 * Data reads and writes it through LzgObject helpers.
 */
namespace Melrevio.CZGLib.LZG2
{
    using Melrevio.CZGLib.LZG;
 
    /// <summary>
    /// Информация о производителе
    /// </summary>
    [System.Serializable]
    public class LzgManufactureInformation : LzgElement<LzgManufactureInformationList>
    {
        /// <summary>
        /// Данные
        /// </summary>
        public string Data
        {
            get
            {
                return LzgObject.GetLzgLangStringParameterValue(Data_Param);
            }
            set
            {
                LzgObject.SetLzgLangStringParameterValue(Data_Param, value);
            }
        }
        /// <summary>
        /// Starts with empty texts, so Data_Param is not null on a new entry. The loader replaces
        /// it with a new parameter.
        /// </summary>
        public LZGLangStringParameter Data_Param = new LZGLangStringParameter("", "","");
    }
}
