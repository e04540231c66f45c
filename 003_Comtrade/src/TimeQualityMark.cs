namespace Comtrade
{
    using System;
    using System.Globalization;
    using System.Numerics;

    /// <summary>
    /// Класс представляющий пометки о качестве времени [8].
    /// </summary>
    /// <remarks>
    /// ЕСЛИ ПОМЕТКИ ОТСУТСТВУЮТ, ИСПОЛЬЗУЮТСЯ ЗНАЧЕНИЯ ПО УМОЛЧАНИЮ.
    /// </remarks>
    public class TimeQualityMark
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeQualityMark"/> class.
        /// </summary>
        public TimeQualityMark()
        {
            // These defaults remain when the line has fewer than two fields.
            TmqCode = TimeQualityRecordingDevice.TimerSynchronized;
            LeapSec = LeapSecondIndicator.NoLeapSecond;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeQualityMark"/> class.
        /// </summary>
        /// <param name="cfgLine">str[31]. Строка из конфигурационного файла с пометками о качестве времени. Если пометки отсутствуют принимается значение по умолчанию.</param>
        public TimeQualityMark(string cfgLine)
            : this()
        {
            var parts = cfgLine.Split(',');
            if (parts.Length > 0 && !string.IsNullOrWhiteSpace(cfgLine))
            {
                // Fields are read as hexadecimal, for example "A" gives 10. An empty line keeps the defaults, otherwise an empty field throws,
                // and the byte value is cast without checking that it is a defined enum member.
                TmqCode = (TimeQualityRecordingDevice)byte.Parse(parts[0].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            if (parts.Length > 1)
            {
                LeapSec = (LeapSecondIndicator)byte.Parse(parts[1].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets пометка качества времени (<see cref="TimeQualityRecordingDevice"/>).
        /// </summary>
        /// <remarks>
        /// Hexadecimal digit of the recording device time quality.
        /// </remarks>
        public TimeQualityRecordingDevice TmqCode { get; set; }

        /// <summary>
        /// Gets or sets пометка скачков секунд (<see cref="LeapSecondIndicator"/>).
        /// </summary>
        /// <remarks>
        /// Hexadecimal digit of the leap second indicator.
        /// </remarks>
        public LeapSecondIndicator LeapSec { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates a string representation of the <see cref="TimeQualityMark"/> instance.
        /// </summary>
        /// <returns>A string representing marks quality of time.</returns>
        public override string ToString()
        {
            byte tmqCode = (byte)TmqCode;
            byte leapSec = (byte)LeapSec;
            // Each value is written as hexadecimal without padding, for example 10 becomes "A",
            // matching the parsing above.
            return tmqCode.ToString("X", CultureInfo.InvariantCulture) + "," + leapSec.ToString("X", CultureInfo.InvariantCulture) +
                "\r\n";
        }

        /// <summary>
        /// Проверяет равенство двух объектов <see cref="TimeQualityMark"/>.
        /// </summary>
        /// <param name="obj">Объект, с которым сравнивается текущий объект.</param>
        /// <returns>Значение true, если параметр obj является объектом <see cref="TimeQualityMark"/>
        /// и его значение эквивалентно значению данного объекта; в противном случае — значение false.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as TimeQualityMark;
            if (other == null)
            {
                return false;
            }

            return TmqCode.Equals(other.TmqCode) && LeapSec.Equals(other.LeapSec);
        }
        #endregion Methods
    }
}
