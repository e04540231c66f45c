namespace Comtrade
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Класс представляющий показания осциллографа.
    /// </summary>
    public class SampleRate
    {
        /// <summary>
        /// «8.2.2.6ca. Samp».
        /// </summary>
        private double _samp;
        /// <summary>
        /// A default-constructed instance keeps EndSamp at 0, below the setter's minimum, until it
        /// is assigned.
        /// </summary>
        private long _endSamp;

        /// <summary>
        /// Минимальное значение определяющего номера выборки.
        /// </summary>
        public const int SampleNumberMinValue = 1;

        /// <summary>
        /// Максимальное значение определяющего номера выборки.
        /// </summary>
        public const long SampleNumberMaxValue = 9999999999;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SampleRate"/> class.
        /// </summary>
        public SampleRate()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SampleRate"/> class.
        /// </summary>
        /// <param name="cfgLine">Строка из конфигурационного файла с информацией о показаниях.</param>
        public SampleRate(string cfgLine)
        {
            var parts = cfgLine.Split(',');
            // A line without a comma makes parts[1] throw IndexOutOfRangeException.
            Samp = double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
            EndSamp = long.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Частота N-ой выборки (Гц) [8.2.2.6ca. Samp].
        /// </summary>
        public double Samp
        {
            get
            {
                return _samp;
            }
            set
            {
                _samp = value;
            }
        }

        /// <summary>
        /// Номер выборки в N-ом наборе выборок, на которой заканчивается эта частота выборки [8.2.2.6cb. EndSamp].
        /// </summary>
        public long EndSamp
        {
            get
            {
                return _endSamp;
            }

            set
            {
                // The setter checks each value against the range only. It does not check that end
                // sample numbers increase across rates.
                if (value < SampleNumberMinValue)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", string.Format(Properties.Resources.ArgumentOutOfRange_SampleNumberLessThen, SampleNumberMinValue));
                }

                if (value > SampleNumberMaxValue)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", string.Format(Properties.Resources.ArgumentOutOfRange_SampleNumberMoreThen, SampleNumberMaxValue));
                }

                _endSamp = value;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a string represent the Sampling frequency in the secon begin Samp.
        /// </summary>
        /// <returns>A string that represents the sampling frequency for a configuration file.</returns>
        public override string ToString()
        {
            return Samp.ToString(CultureInfo.InvariantCulture) + "," +
                EndSamp.ToString(CultureInfo.InvariantCulture) + "\r\n";
        }

        /// <summary>
        /// Проверяет равенство двух объектов <see cref="SampleRate"/>.
        /// </summary>
        /// <param name="obj">Объект, с которым сравнивается текущий объект.</param>
        /// <returns>Значение true, если параметр obj является объектом <see cref="SampleRate"/>
        /// и его значение эквивалентно значению данного объекта; в противном случае — значение false.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as SampleRate;
            if (other == null)
            {
                return false;
            }

            // Samp is compared as an exact double, so values that differ only by rounding are
            // unequal.
            return EndSamp.Equals(other.EndSamp) && Samp.Equals(other.Samp);
        }
        #endregion Methods
    }
}
