/*
 * Holds one named group of calculated-measurement functions: an integer GroupID and a Name whose
 * getter and setter pass through the inherited language-string helpers to Name_Param. Name_Param
 * starts out with three empty strings.
 */
using Melrevio.CZGLib.LZG;
using System;

namespace Melrevio.CZGLib.LZG2.CalcMeasuring
{
    /// <summary>
    /// Группа расчетных функций
    /// </summary>
    [Serializable]
    public class LZGCalcMeasuringFuncGroup: LzgElement
    {
        /// <summary>
        /// Идентификатор группы функций
        /// </summary>
        public int GroupID = 0;

        /// <summary>
        /// Имя группы
        /// </summary>
        public string Name
        {
            get
            {
                return GetLzgLangStringParameterValue(Name_Param);
            }
            set
            {
                SetLzgLangStringParameterValue(Name_Param, value);
            }
        }
        /// <summary>
        /// Loaders fill Ru and En on this object directly instead of going through the Name setter.
        /// </summary>
        public LZGLangStringParameter Name_Param = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);
    }
}
