/*
 * Holds a point in time in three parts. A DateTime keeps the value to whole 100 ns ticks, an int
 * keeps the nanoseconds below one tick, and a flag says whether the value is read at microsecond
 * or nanosecond resolution. It can be built from a cfg line of the form
 * dd/mm/yyyy,hh:mm:ss.fraction, from a DateTime, or from calendar fields plus a decimal seconds
 * value that may run past 59. The Seconds getter joins ticks and leftover nanoseconds into one
 * decimal, and the seconds constructor splits that decimal again. AddSeconds, AddBaseUnits, the
 * operators, ToString and Equals all work through one or both of them.
 */
using System;
using System.Globalization;
using System.Text;
using Comtrade.Properties;

namespace Comtrade
{
	/// <summary>
	/// Представляет метку времени первого измерения в файле записи переходных процессов. Структура Timestamp содержит информацию о дате, времени и единицах минимального шага времени.
	/// </summary>
	public struct Timestamp
	{
		/// <summary>
		/// Представляет максимально возможное число, которое может иметь компонента Seconds.
		/// </summary>
		public static readonly decimal SecondsMaxValue = 59.999999999M;

		/// <summary>
		/// Представляет коэффициент пересчёта секунд в микросекунды (переключение на единицы минимального шага равной 1 мкс).
		/// </summary>
		public static readonly decimal MicrosecondsFactor = new(1000000);

		/// <summary>
		/// Представляет коэффициент пересчёта секунд в наносекунды (переключение на единицы минимального шага равной 1 нc).
		/// </summary>
		public static readonly decimal NanosecondsFactor = new(1000000000);

		/// <summary>
		/// Представляет предельное значение шага наносекунд после которого счётчик сбрасывается.
		/// </summary>
		public static readonly decimal Nanoseconds100Part = 0.0000001M;

		/// <summary>
		/// DateTime ticks are 100 ns each, so one second is 10^7 ticks and one minute is 6·10^8.
		/// Seconds and the operators take ticks modulo TicksPerMinute to get the seconds inside the
		/// current minute.
		/// </summary>
		private const long TicksPerSecond = 10000000;
		private const long TicksPerMinute = 600000000;
		private const long TicksPerHour = 36000000000;

		/// <summary>
		/// Максимальное значение годов.
		/// </summary>
		public const int YearMaxValue = 9999;

		/// <summary>
		/// Максимальное значение месяца.
		/// </summary>
		public const int MonthMaxValue = 12;

		/// <summary>
		/// Максимальное значение дня.
		/// </summary>
		public const int DayMaxValue = 31;

		/// <summary>
		/// Максимальное значение часа.
		/// </summary>
		public const int HourMaxValue = 23;

		/// <summary>
		/// Максимальное значение минут.
		/// </summary>
		public const int MinuteMaxValue = 59;

		/// <summary>
		/// _dateTime holds the value to whole ticks, and _nanoseconds holds the part below one
		/// tick, 0–99 when given directly. Seconds and TotalSeconds read _nanoseconds only in
		/// Nanoseconds mode, and operator + reads it when either operand is in that mode.
		/// </summary>
		private BasicTimeUnit _basicTimeUnit;
		private DateTime _dateTime;
		private int _nanoseconds;

		/// <summary>
		/// Takes the sub-tick nanoseconds directly and rejects anything outside 0–99, since 100 ns
		/// would already be a whole tick of dateTime.
		/// </summary>
		public Timestamp(DateTime dateTime, int nanoseconds100 = 0, BasicTimeUnit basicTimeUnit = BasicTimeUnit.Microseconds)
		{
			if (nanoseconds100 is < 0 or > 99)
			{
				throw new ArgumentOutOfRangeException(nameof(nanoseconds100));
			}

			_dateTime = dateTime;
			_nanoseconds = nanoseconds100;
			_basicTimeUnit = basicTimeUnit;
		}

	    /// <summary>
	    /// The chained constructor builds the minute with zero seconds, and the whole seconds value
	    /// is then added as ticks. Values past 59 or below 0 therefore roll over: 10:20 with
	    /// seconds 75.5 becomes 10:21:15.5.
	    /// </summary>
	    public Timestamp(int year, int month, int day, int hour, int minute, decimal seconds, BasicTimeUnit basicTimeUnit)
            : this(new DateTime(year, month, day, hour, minute, 0), basicTimeUnit: BasicTimeUnit.Microseconds)
        {
            // The chained call fixes Microseconds, so the requested unit is applied here
            // afterwards.
            BasicTimeUnit = basicTimeUnit;
		    var remainderTicks = (long)(seconds * TicksPerSecond);
		    _dateTime = _dateTime.AddTicks(remainderTicks);
            // The (long) cast above drops anything below one tick, and this line keeps it. The
            // remainder modulo 0.0000001 s is scaled to nanoseconds, so seconds 12.345678912 gives
            // ticks for 12.3456789 and _nanoseconds 12.
            _nanoseconds = (int) (seconds % Nanoseconds100Part * NanosecondsFactor);
        }

        /// <summary>
        /// Parses a cfg timestamp such as dd/mm/yyyy,hh:mm:ss.ssssss. The separator counts are only
        /// recorded as flags and are enforced after every field has been parsed.
        /// </summary>
        public Timestamp(string cfgLine)
		{
			var cfgLineParts = cfgLine.Split(',');

			var cfgPartCond = cfgLineParts.Length == 2;

			_basicTimeUnit = BasicTimeUnit.Microseconds;

			var dateParts = cfgLineParts[0].Split('/');

			var datePartCond = dateParts.Length == 3;

			// A day, month or year that fails to parse stays 0 with no exception here. It then
			// reaches the DateTime constructor at the end, which throws
			// ArgumentOutOfRangeException for a zero day, month or year.
			if (int.TryParse(dateParts[0].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var day))
			{
				// Only negative and over-31 days are rejected here, so day 0, or day 31 in a
				// 30-day month, is left for the DateTime constructor to refuse.
				if (day < 0)
					throw new ArgumentOutOfRangeException(nameof(day),
						Resources.ArgumentOutOfRange_DaysCannotBeNegative);

				if (day > 31)
					throw new ArgumentOutOfRangeException(nameof(day),
						string.Format(Resources.ArgumentOutOfRange_DaysCannotBeMoreThen, DayMaxValue));
			}

			if (int.TryParse(dateParts[1].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var month))
			{
				if (month < 0)
					throw new ArgumentOutOfRangeException(nameof(month),
						Resources.ArgumentOutOfRange_MonthCannotBeNegative);

				if (month > 12)
					throw new ArgumentOutOfRangeException(nameof(month),
						string.Format(Resources.ArgumentOutOfRange_MonthCannotBeMoreThen, MonthMaxValue));
			}

			if (int.TryParse(dateParts[2].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var year))
			{
				if (year < 0)
					throw new ArgumentOutOfRangeException(nameof(year),
						Resources.ArgumentOutOfRange_YearCannotBeNegative);

				if (year > 9999)
					throw new ArgumentOutOfRangeException(nameof(year),
						string.Format(Resources.ArgumentOutOfRange_YearCannotBeMoreThen, YearMaxValue));
			}

			var timeParts = cfgLineParts[1].Split(':');

			var timePartCond = timeParts.Length == 3;

			// Unlike the date fields, an hour or minute that doesn't parse throws FormatException
			// with the whole line in the message.
			if (int.TryParse(timeParts[0].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var hours))
			{
				if (hours < 0)
					throw new ArgumentOutOfRangeException("hour",
						Resources.ArgumentOutOfRange_HoursCannotBeNegative);
				if (hours > 23)
					throw new ArgumentOutOfRangeException("hour",
						string.Format(Resources.ArgumentOutOfRange_HoursCannotBeMoreThen, HourMaxValue));
			}
			else
			{
				throw new FormatException(string.Format(Resources.Format_UnknownTimestampFormat, cfgLine));
			}

			if (int.TryParse(timeParts[1].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var minutes))
			{
				if (minutes < 0)
					throw new ArgumentOutOfRangeException("minute",
						Resources.ArgumentOutOfRange_MinutesCannotBeNegative);
				if (minutes > 59)
					throw new ArgumentOutOfRangeException("minute",
						string.Format(Resources.ArgumentOutOfRange_MinutesCannotBeMoreThen, MinuteMaxValue));
			}
			else
			{
				throw new FormatException(string.Format(Resources.Format_UnknownTimestampFormat, cfgLine));
			}

			// Seconds come from the last colon-separated part, which is split at the point only to
			// count the fraction digits.
			var secondsPartParts = timeParts[timeParts.Length - 1].Split('.');

			var secondsPartCond = secondsPartParts.Length == 2;
				
			var secondsFractPartLength = secondsPartParts[secondsPartParts.Length - 1].Trim().Length;

			// Nine fraction digits select Nanoseconds, and any other count falls back to
			// Microseconds: 09.123456789 gives nanoseconds, while 09.123456 gives microseconds.
			_basicTimeUnit = secondsFractPartLength == 9 ? BasicTimeUnit.Nanoseconds : BasicTimeUnit.Microseconds;


			// The whole seconds text, integer and fraction together, is parsed as one
			// invariant-culture decimal.
			if (!decimal.TryParse(timeParts[timeParts.Length - 1].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture,
					out var seconds))
			{
				throw new FormatException(string.Format(Resources.Format_UnknownTimestampFormat, cfgLine));
			}

			// Any structural mismatch becomes FormatException: not two comma parts, not three date
			// or time parts, or a seconds value without exactly one point.
			if (!(cfgPartCond && datePartCond && timePartCond && secondsPartCond))
            {
	            throw new FormatException(string.Format(Resources.Format_UnknownTimestampFormat, cfgLine));
            }

            // Seconds are added as ticks and the sub-tick remainder is split off, the same way as
            // in the seconds constructor.
            _dateTime = new DateTime(year, month, day, hours, minutes, 0);
            _dateTime = _dateTime.AddTicks((long)(seconds * TicksPerSecond));
            _nanoseconds = (int) (seconds % Nanoseconds100Part * NanosecondsFactor);
		}

		/// <summary>
		/// Возвращает год (Значение позиции из диапазона 1 – 9999).
		/// </summary>
		public int Year => _dateTime.Year;

		/// <summary>
		/// Возвращает месяц в формате целого числа (Минимальное значение позиции – 1, максимальное – 12).
		/// </summary>
		public int Month => _dateTime.Month;

		/// <summary>
		/// Возвращает день (минимальное значение позиции=1, максимальное=31).
		/// </summary>
		public int Day => _dateTime.Day;

		/// <summary>
		/// Возвращает часы в 24-часовом диапазоне (минимальное значение позиции=0, максимальное=23).
		/// </summary>
		public int Hour => _dateTime.Hour;

		/// <summary>
		/// Возвращает минуты в диапазоне (минимальное значение позиции=0, максимальное=59).
		/// </summary>
		public int Minute => _dateTime.Minute;

		/// <summary>
		/// Возвращает секунды в диапазоне (минимальное значение позиции=0, максимальное=59).
		/// </summary>
		public int Second => _dateTime.Second;

		/// <summary>
		/// Возвращает секунды в диапазоне (минимальное значение позиции=0, максимальное=59).
		/// </summary>
		public decimal Seconds
		{
			get
			{
				// Ticks modulo one minute give the seconds within the minute to seven decimals,
				// such as 12.3456789. Nanosecond mode adds _nanoseconds/10^9 to that, giving
				// 12.345678912 for 12 leftover nanoseconds.
				var remainderTicksPart = (decimal) (_dateTime.Ticks % TicksPerMinute) / TicksPerSecond;

				if (BasicTimeUnit == BasicTimeUnit.Nanoseconds)
				{
					remainderTicksPart += (decimal)_nanoseconds / NanosecondsFactor;
				}

				return remainderTicksPart;
			}
		}

		/// <summary>
		/// Nanosecond mode returns every tick as seconds plus the sub-tick nanoseconds. In
		/// microsecond mode a fraction of .1234567 comes back as .123.
		/// </summary>
		public decimal TotalSeconds
		{
			get
			{
				// Counts seconds since DateTime.MinValue; in microsecond mode only
				// milliseconds of the fraction are kept.
				return (BasicTimeUnit == BasicTimeUnit.Nanoseconds) ?
					(decimal)_dateTime.Ticks / TicksPerSecond + (decimal)_nanoseconds / NanosecondsFactor
					: (decimal)(_dateTime.Ticks / TicksPerSecond) + (decimal)_dateTime.Millisecond / 1000;
			}
		}

		/// <summary>
		/// Установка и получение типа метода для представления минимального шага времени.
		/// </summary>
		public BasicTimeUnit BasicTimeUnit
		{
			// Changing the unit leaves the stored ticks and _nanoseconds untouched. It only
			// changes how Seconds, TotalSeconds, ToString and Equals read them.
			get => _basicTimeUnit;
			set => _basicTimeUnit = value;
		}

		/// <summary>
		/// Adds to the full Seconds value, which includes nanoseconds in nanosecond mode. The
		/// seconds constructor then rolls any sum past 60 or below 0 into the minute, hour and day.
		/// </summary>
		public Timestamp AddSeconds(decimal seconds)
		{
			var secondsPart = Seconds + seconds;

			return new Timestamp(_dateTime.Year, _dateTime.Month, _dateTime.Day, _dateTime.Hour, _dateTime.Minute,
				secondsPart, BasicTimeUnit);
		}

		/// <summary>
		/// baseUnits are turned into seconds by the current unit first, so 1 500 000 is 1.5 s in
		/// microsecond mode but 0.0015 s in nanosecond mode.
		/// </summary>
		public Timestamp AddBaseUnits(long baseUnits)
		{
			var secondsPart = Seconds + (decimal)baseUnits / (BasicTimeUnit == BasicTimeUnit.Microseconds ? 1000000 : 1000000000);

			// Counts whole minutes in the sum, truncated toward zero. 59.5 s plus 1 000 000 µs
			// gives 60.5 and minutesCount 1, leaving 0.5 s after the next branch; -61.5 gives -1.
			var minutesCount = (long)secondsPart / 60;

			var dateTime = _dateTime;

			if (secondsPart >= 60)
			{
				// This changes a local copy, so this instance keeps its own value.
				dateTime = dateTime.AddMinutes(minutesCount);
				secondsPart -= 60 * minutesCount;
			}

			// For a negative sum minutesCount is zero or negative, so subtracting 60·minutesCount
			// raises secondsPart while AddMinutes moves back. -61.5 becomes -1.5 with one minute
			// removed, and the constructor's AddTicks absorbs the remaining negative seconds.
			if (secondsPart < 0)
			{
				secondsPart -= 60 * minutesCount;
				dateTime = dateTime.AddMinutes(minutesCount);
			}

            return new Timestamp(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute,
				secondsPart, BasicTimeUnit);
		}

		/// <summary>
		/// Конвертирует Timestamp в его эквивалентное строковое представление.
		/// </summary>
		public override string ToString()
		{
			// Writes the cfg form with two-digit day, month, hour and minute and a four-digit
			// year. Seconds are padded to two integer digits with six or nine decimals by unit, so
			// 9.5 s appears as 09.500000 in microsecond mode.
			var builder = new StringBuilder();

			builder.Append(Day.ToString("00", CultureInfo.InvariantCulture));
			builder.Append('/');
			builder.Append(Month.ToString("00", CultureInfo.InvariantCulture));
			builder.Append('/');
			builder.Append(Year.ToString("0000", CultureInfo.InvariantCulture));
			builder.Append(',');
			builder.Append(Hour.ToString("00", CultureInfo.InvariantCulture));
			builder.Append(':');
			builder.Append(Minute.ToString("00", CultureInfo.InvariantCulture));
			builder.Append(':');

            if (BasicTimeUnit == BasicTimeUnit.Microseconds)
            {
                builder.Append(Seconds.ToString("00.000000", CultureInfo.InvariantCulture));
            }
            else
            {
                builder.Append(Seconds.ToString("00.000000000", CultureInfo.InvariantCulture));
            }

			return builder.ToString();
		}

		/// <summary>
		/// Same layout as ToString, but seconds are always rounded to three decimals whatever the
		/// unit.
		/// </summary>
		public string ToShortString()
		{
			var builder = new StringBuilder();

			builder.Append(Day.ToString("00", CultureInfo.InvariantCulture));
			builder.Append('/');
			builder.Append(Month.ToString("00", CultureInfo.InvariantCulture));
			builder.Append('/');
			builder.Append(Year.ToString("0000", CultureInfo.InvariantCulture));
			builder.Append(',');
			builder.Append(Hour.ToString("00", CultureInfo.InvariantCulture));
			builder.Append(':');
			builder.Append(Minute.ToString("00", CultureInfo.InvariantCulture));
			builder.Append(':');
			builder.Append(Seconds.ToString("00.000", CultureInfo.InvariantCulture));

			return builder.ToString();
		}

		/// <summary>
		/// Returns the tick-resolution value only; neither the sub-tick nanoseconds nor the unit is
		/// carried in it.
		/// </summary>
		public DateTime ToDateTime()
		{
			return _dateTime;
		}

		/// <summary>
		/// Преобразует значение Timestamp к Microseconds.
		/// </summary>
		public long ToMicroseconds()
		{
			// Divides the ticks counted from DateTime.MinValue by 10, which truncates the last
			// tenth of a microsecond and ignores _nanoseconds.
			var microSeconds = (long)_dateTime.Ticks / 10;

			return microSeconds;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Timestamp)) return false;

			var timestamp = (Timestamp)obj;

			// Seconds are compared after rounding to six or nine decimals, chosen by this
			// instance's unit, and the units must match as well. For example, 12.3456789 and
			// 12.3456791 are equal in microsecond mode because both round to 12.345679.
			var secondsPartRoundTo = BasicTimeUnit == BasicTimeUnit.Microseconds ? 6 : 9;

			return Day.Equals(timestamp.Day) && Month.Equals(timestamp.Month) && Year.Equals(timestamp.Year) && Hour.Equals(timestamp.Hour) && Minute.Equals(timestamp.Minute) && Math.Round(Seconds, secondsPartRoundTo).Equals(Math.Round(timestamp.Seconds, secondsPartRoundTo)) && BasicTimeUnit.Equals(timestamp.BasicTimeUnit);
		}

        /// <summary>
        /// Adds the raw tick counts of both values, each counted from DateTime.MinValue, so a sum
        /// beyond DateTime.MaxValue makes the DateTime constructor throw.
        /// </summary>
        public static Timestamp operator + (Timestamp t1, Timestamp t2)
        {
	        var dateTime = new DateTime(t1.ToDateTime().Ticks + t2.ToDateTime().Ticks);

	        var remainderTicksPart = (decimal)(dateTime.Ticks % TicksPerMinute) / TicksPerSecond;

	        var basicTimeUnit = BasicTimeUnit.Microseconds;

	        // If either side is in nanosecond mode, so is the result, and both sides' sub-tick
	        // nanoseconds are added to the seconds part. This can reach 60: 59.9999999 plus 50 and
	        // 60 ns gives 60.00000001, which the next step carries into an extra minute, leaving
	        // 0.00000001.
	        if (t1.BasicTimeUnit == BasicTimeUnit.Nanoseconds || t2.BasicTimeUnit == BasicTimeUnit.Nanoseconds)
	        {
		        remainderTicksPart += (decimal) t1._nanoseconds / NanosecondsFactor;
		        remainderTicksPart += (decimal) t2._nanoseconds / NanosecondsFactor;

		        basicTimeUnit = BasicTimeUnit.Nanoseconds;
	        }

	        if (remainderTicksPart >= 60)
	        {
		        dateTime = dateTime.AddMinutes(1);
		        remainderTicksPart -= 60;
	        }

	        return new Timestamp(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, remainderTicksPart, basicTimeUnit);
        }

        public static Timestamp operator - (Timestamp t1, Timestamp t2)
        {
	        // Takes the absolute tick difference, so swapping the operands doesn't change the tick
	        // part of the result.
	        var dateTime = new DateTime(Math.Abs(t1.ToDateTime().Ticks - t2.ToDateTime().Ticks));

	        var remainderTicksPart = (decimal)(dateTime.Ticks % TicksPerMinute) / TicksPerSecond;

	        var basicTimeUnit = BasicTimeUnit.Microseconds;

	        if (t1.BasicTimeUnit == BasicTimeUnit.Nanoseconds || t2.BasicTimeUnit == BasicTimeUnit.Nanoseconds)
	        {
		        // Seconds modulo 0.0000001 isolates each side's sub-tick part, and the earlier
		        // timestamp's part is taken from the later one's.
		        var t1Nanoseconds = t1.Seconds % Nanoseconds100Part;
		        var t2Nanoseconds = t2.Seconds % Nanoseconds100Part;

		        remainderTicksPart += t1.ToDateTime().Ticks >= t2.ToDateTime().Ticks
			        ? t1Nanoseconds - t2Nanoseconds
			        : t2Nanoseconds - t1Nanoseconds;

				// A negative result borrows a minute. A tick part of 0 with 20 ns on the later
				// side and 70 ns on the earlier side gives -0.00000005, which becomes 59.99999995
				// with one minute taken off.
				if (remainderTicksPart < 0)
		        {
			        remainderTicksPart += 60;
			        dateTime = dateTime.AddMinutes(-1);
		        }

				basicTimeUnit = BasicTimeUnit.Nanoseconds;
	        }

            return new Timestamp(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, remainderTicksPart, basicTimeUnit);
        }

        /// <summary>
        /// Both operators delegate to Equals, so the rounding follows the left operand's unit.
        /// </summary>
        public static bool operator == (Timestamp left, Timestamp right)
		{
			return left.Equals(right);
		}

		public static bool operator != (Timestamp left, Timestamp right)
		{
			return !(left == right);
		}
    }
}
