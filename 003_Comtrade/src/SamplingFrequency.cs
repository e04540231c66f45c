namespace Comtrade
{
    using global::Comtrade.Properties;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Класс представляющий информацию о показаниях [6b].
    /// </summary>
    public class SamplingFrequency : IDisposable
    {
        private const int NRatesMaxValue = 999;
        private int _nRates;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SamplingFrequency"/> class.
        /// </summary>
        public SamplingFrequency()
        {
            NRates = 0;
            Samplings = new List<SampleRate>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SamplingFrequency"/> class.
        /// </summary>
        /// <param name="nRateLine">str[21]. Строка из конфигурационного файла с информацией о количество показаний.</param>
        public SamplingFrequency(string nRateLine)
        {
            // This constructor leaves Samplings null until ParseSampleRates runs, so calling
            // ToString before that throws.
            NRates = int.Parse(nRateLine.Trim(), System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Количество типов частоты выборки в файле данных [6b].
        /// </summary>
        /// <remarks>
        /// Допустимые значения от 0 до 999. Если NRates отличен от 0, количество строк с частотами выборки должно ему
        /// соответствовать.
        /// </remarks>
        public int NRates
        {
            get
            {
                return _nRates;
            }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", Resources.ArgumentOutOfRange_SampleRatesCountCannotBeNegative);
                }

                if (value > NRatesMaxValue)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", string.Format(Resources.ArgumentOutOfRange_SampleRatesCountCannotBeMoreThen, NRatesMaxValue));
                }

                _nRates = value;
            }
        }

        /// <summary>
        /// Информация о показаниях.
        /// </summary>
        public IList<SampleRate> Samplings { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Анализ количества информации о показаниях из строк файла конфигурации.
        /// </summary>
        /// <param name="sampleRateLines">Информация о показаниях из конфигурационного файла.</param>
        /// <exception cref="InvalidOperationException">Кол-во считанных типов выборки отличается от задекларированного.</exception>
        public void ParseSampleRates(string[] sampleRateLines)
        {
            // When NRates is 0 any number of rate lines is accepted, including none.
            if (NRates > 0 && sampleRateLines.Length != NRates)
            {
                throw new InvalidOperationException(string.Format(Resources.InvalidOperation_BadNratesCount, NRates, sampleRateLines.Length));
            }

            var sampleRates = new List<SampleRate>(NRates);
            sampleRates.AddRange(sampleRateLines.Select(line => new SampleRate(line)));
            // Samplings becomes an array, so a later Add through IList throws
            // NotSupportedException.
            Samplings = sampleRates.ToArray();
        }

        /// <summary>
        /// Returns a string begin NRates «8.2.2.6b. NRates»; then, each sampling rate is specified by: SampleRate,
        /// «8.2.2.6ca. Samp» and EndSamp «8.2.2.6cb. EndSamp» with CRLF at every end line.
        /// </summary>
        /// <returns>A string that represents the sampling frequencies for a configuration file.</returns>
        public override string ToString()
        {
            var builder = new StringBuilder();

            builder.Append(NRates.ToString(System.Globalization.CultureInfo.InvariantCulture));
            builder.Append("\r\n");

            // NRates is written as stored; it is not recomputed from the number of rate lines.
            for (int index = 0; index < Samplings.Count; index++)
            {
                builder.Append(Samplings[index]);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Проверяет равенство двух объектов <see cref="SamplingFrequency"/>.
        /// </summary>
        /// <param name="obj">Объект, с которым сравнивается текущий объект.</param>
        /// <returns>Значение true, если параметр obj является объектом <see cref="SamplingFrequency"/>
        /// и его значение эквивалентно значению данного объекта; в противном случае — значение false.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as SamplingFrequency;
            if (other == null)
            {
                return false;
            }

            // The count check lets lists of different lengths fail fast before SequenceEqual.
            // SequenceEqual uses SampleRate.Equals.
            return NRates.Equals(other.NRates) && Samplings.Count.Equals(other.Samplings.Count)
                   && Samplings.SequenceEqual(other.Samplings);
        }
        #endregion Methods

        /// <summary>
        /// Освобождает список показаний.
        /// </summary>
        public void Dispose()
        {
            // After Dispose, ToString and Equals throw because Samplings is null.
            Samplings = null;
        }
    }
}
