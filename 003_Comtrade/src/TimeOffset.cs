namespace Comtrade
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Класс представляющий различия во времени при высылке информации [7].
    /// </summary>
    public class TimeOffset
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeOffset"/> class.
        /// </summary>
        public TimeOffset()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeOffset"/> class.
        /// </summary>
        /// <param name="cfgLine">str[30]. Строка из конфигурационного файла с информацией о смещении времени при высылке.</param>
        public TimeOffset(string cfgLine)
        {
            var parts = cfgLine.Split(',');

            // string.Split always returns at least one element, so the time code is always parsed
            // and an empty one throws.
            if (parts.Length > 0)
            {
                TimeCode = parts[0].Trim();
                int hTmp, mTmp;
                var result = InternalParse(TimeCode, out hTmp, out mTmp);
                if (result)
                {
                    TimeHours = hTmp;
                    TimeMinutes = mTmp;
                }
                else
                {
                    throw new FormatException(
                        string.Format(Properties.Resources.Format_UnknownTimeOffsetFormat, Environment.NewLine, TimeCode));
                }
            }

            // A line with only one field leaves LocalCode null.
            if (parts.Length > 1)
            {
                LocalCode = parts[1].Trim();
                // Both a Latin "x" and a Cyrillic "х" mark an unused local offset.
                if (string.Compare(LocalCode, "x", StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(LocalCode, "х", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsLocalNotUsed = true;
                }
                else
                {
                    int hTmp, mTmp;
                    var result = InternalParse(LocalCode, out hTmp, out mTmp);
                    if (result)
                    {
                        LocalHours = hTmp;
                        LocalMinutes = mTmp;
                    }
                    else
                    {
                        throw new FormatException(
                                string.Format(
                                    Properties.Resources.Format_UnknownLocalOffsetFormat, Environment.NewLine, LocalCode));
                    }
                }
            }
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Разница во времени между показаниями местного времени и GMT (п. 5.2.22 ГОСТ).
        /// </summary>
        /// <remarks>
        /// «0» ЕСЛИ ЭТОТ ПАРАМЕТР НЕ ИСПОЛЬЗУЕТСЯ И ОТСУТСТВУЕТ В ФАЙЛЕ КОНФИГУРАЦИИ.
        /// </remarks>
        public string TimeCode { get; set; }

        /// <summary>
        /// Строковое представление разницы во времени между <see cref="TimeCode"/> и местным временем (п. 5.2.22 ГОСТ).
        /// </summary>
        /// <remarks>
        /// «0» ЕСЛИ ЭТОТ ПАРАМЕТР НЕ ИСПОЛЬЗУЕТСЯ И ОТСУТСТВУЕТ В ФАЙЛЕ КОНФИГУРАЦИИ.
        /// </remarks>
        public string LocalCode { get; set; }

        /// <summary>
        /// Параметр <see cref="LocalCode"/> не определен.
        /// </summary>
        public bool IsLocalNotUsed { get; set; }

        /// <summary>
        /// Количество минут в <see cref="TimeCode"/> (0...59).
        /// </summary>
        public int TimeMinutes
        {
            get
            {
                return _timeMinutes;
            }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", Properties.Resources.ArgumentOutOfRange_MinutesCannotBeNegative);
                }

                if (value > 59)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", string.Format(Properties.Resources.ArgumentOutOfRange_MinutesCannotBeMoreThen, 59));
                }

                _timeMinutes = value;
            }
        }

        /// <summary>
        /// Количество часов в <see cref="TimeCode"/> (-23...23).
        /// </summary>
        public int TimeHours
        {
            get
            {
                return _timeHours;
            }

            set
            {
                // Negative hours are allowed because offsets west of GMT are negative.
                if (Math.Abs(value) > 23)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", string.Format(Properties.Resources.ArgumentOutOfRange_HoursCannotBeMoreThen, 23));
                }

                _timeHours = value;
            }
        }

        /// <summary>
        /// Количество минут в <see cref="LocalCode"/> (0...59).
        /// </summary>
        public int LocalMinutes
        {
            get
            {
                return _localMinutes;
            }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", Properties.Resources.ArgumentOutOfRange_MinutesCannotBeNegative);
                }

                if (value > 59)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", string.Format(Properties.Resources.ArgumentOutOfRange_MinutesCannotBeMoreThen, 59));
                }

                _localMinutes = value;
            }
        }

        /// <summary>
        /// Количество часов в <see cref="LocalCode"/> (-23...23).
        /// </summary>
        public int LocalHours
        {
            get
            {
                return _localHours;
            }

            set
            {
                if (Math.Abs(value) > 23)
                {
                    throw new ArgumentOutOfRangeException(
                        "value", string.Format(Properties.Resources.ArgumentOutOfRange_HoursCannotBeMoreThen, 23));
                }

                _localHours = value;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Возвращает строку со смещением времени.
        /// </summary>
        /// <returns>A string that represents the time offset for a configuration file.</returns>
        public override string ToString()
        {
            var builder = new StringBuilder();

            // Positive hours get an explicit plus sign. Example: 5 hours 30 minutes is written
            // "+5h30", and -3 hours with 0 minutes is written "-3".
            if (TimeHours > 0)
            {
                builder.Append("+");
            }

            builder.Append(TimeHours.ToString(CultureInfo.InvariantCulture));
            // Zero minutes are omitted entirely, matching the single-number form that
            // InternalParse accepts.
            if (TimeMinutes > 0)
            {
                builder.Append('h');
                builder.Append(TimeMinutes.ToString("00", CultureInfo.InvariantCulture));
            }

            builder.Append(",");
            if (IsLocalNotUsed)
            {
                builder.Append("x");
            }
            else
            {
                if (LocalHours > 0)
                {
                    builder.Append("+");
                }

                builder.Append(LocalHours.ToString(CultureInfo.InvariantCulture));
                if (LocalMinutes > 0)
                {
                    builder.Append('h');
                    builder.Append(LocalMinutes.ToString("00", CultureInfo.InvariantCulture));
                }
            }

            builder.Append("\r\n");
            return builder.ToString();
        }

        /// <summary>
        /// Проверяет равенство двух объектов <see cref="TimeOffset"/>.
        /// </summary>
        /// <param name="obj">Объект, с которым сравнивается текущий объект.</param>
        /// <returns>Значение true, если параметр obj является объектом <see cref="TimeOffset"/>
        /// и его значение эквивалентно значению данного объекта; в противном случае — значение false.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as TimeOffset;
            if (other == null)
            {
                return false;
            }

            return
                string.Equals(TimeCode, other.TimeCode) && TimeHours.Equals(other.TimeHours) && TimeMinutes.Equals(other.TimeMinutes) &&
                string.Equals(LocalCode, other.LocalCode) && LocalHours.Equals(other.LocalHours) && LocalMinutes.Equals(other.LocalMinutes) &&
                IsLocalNotUsed.Equals(other.IsLocalNotUsed);
        }
        #endregion Methods

        /// <summary>
        /// Разбирает строку смещения времени на количество часов и минут.
        /// </summary>
        /// <param name="timeOffset">Строка смещения времени.</param>
        /// <param name="hours">[out] Количество часов.</param>
        /// <param name="minutes">[out] Количество минут.</param>
        /// <returns>true - если строка успешно разобрана; иначе false.</returns>
        private bool InternalParse(string timeOffset, out int hours, out int minutes)
        {
            hours = 0;
            minutes = 0;
            if (string.IsNullOrEmpty(timeOffset))
            {
                return false;
            }

            // Example: "-5h30" gives hours -5 and minutes 30, but "-0h30" gives hours 0, so the
            // negative sign is lost for offsets under one hour.
            string[] parts = timeOffset.Split(new[] { 'h' });
            var result = false;
            switch (parts.Length)
            {
                case 1:
                    // int.TryParse uses the current culture here, unlike the invariant parsing
                    // elsewhere.
                    result = int.TryParse(timeOffset, out hours);
                    break;
                case 2:
                    result = int.TryParse(parts[0], out hours);
                    if (result)
                    {
                        result = int.TryParse(parts[1], out minutes);
                    }

                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }
        #region Fields
        private int _timeMinutes;
        private int _timeHours;
        private int _localMinutes;
        private int _localHours;
        #endregion Fields
    }
}
