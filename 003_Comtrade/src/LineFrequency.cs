namespace Comtrade
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Класс представляющий номинальную линейную частоту.
    /// </summary>
    public class LineFrequency
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LineFrequency"/> class.
        /// </summary>
        public LineFrequency()
        {
            // The default is 50 Hz when the frequency line is not parsed.
            Lf = 50;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineFrequency"/> class.
        /// </summary>
        /// <param name="cfgLine">str[19]. Строка из конфигурационного файла с информацией о линейной частоте.</param>
        public LineFrequency(string cfgLine)
        {
            // The invariant culture requires a dot as the decimal separator, for example "50.0".
            Lf = double.Parse(cfgLine.Trim(), CultureInfo.InvariantCulture);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Cистемная линейная частота (Гц).
        /// </summary>
        /// <remarks>
        /// Является обязательным параметром, рекомендуемые числовые значения 50 или 60.
        /// </remarks>
        public double Lf { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a string begin Lf the frequency <c>Hz</c> along with a line ends.
        /// </summary>
        /// <returns>A string that represents the frequency for a configuration file.</returns>
        public override string ToString()
        {
            // Writing with the invariant culture keeps a dot decimal separator whatever the locale
            // is.
            return Lf.ToString(CultureInfo.InvariantCulture) + "\r\n";
        }
        #endregion
    }
}
