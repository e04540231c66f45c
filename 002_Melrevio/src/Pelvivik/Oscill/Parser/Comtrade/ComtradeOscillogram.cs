using System;
using Pelvivik.Oscill.Business;

namespace Pelvivik.Oscill.Parser.Comtrade
{
    /// <summary>
    /// Абстрактная модель осциллограммы формата COMTRADE.
    /// </summary>
    [Serializable]
    public class ComtradeOscillogram : OscillogramBase
    {
        /// <summary>
        /// Defaults to Ascii. Like the other subclass fields, it is neither copied by the base
        /// Clone nor compared by IsSame.
        /// </summary>
        private DataType _dateType = DataType.Ascii;

        /// <summary>
        /// Формат данных в файле осциллограммы
        /// </summary>
        public DataType DateType
        {
            get { return _dateType; }
            set { _dateType = value; }
        }
    }
}
