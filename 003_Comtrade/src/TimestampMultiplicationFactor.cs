using System;
using System.Globalization;

namespace Comtrade
{
	/// <summary>
	/// Представляет значение коэффициента корректировки, который используется для умножения всех значений меток времени в файле .cfg и продолжительность события в файле .dat. 
	/// </summary>
	public class TimestampMultiplicationFactor
	{
		public TimestampMultiplicationFactor()
		{
		}

		public TimestampMultiplicationFactor(string cfgLine)
		{
			// An empty or unparsable line falls back to a factor of 1, which leaves time values
			// unscaled.
			if (!decimal.TryParse(cfgLine.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var timemult))
			{
				timemult = 1M;
			}

			Timemult = timemult;
		}

		public decimal Timemult { get; set; }

		public override string ToString()
		{
			// Each ToString output ends in CRLF so it can be written straight out as a
			// configuration line.
			return Timemult.ToString(CultureInfo.InvariantCulture) + "\r\n";
		}
	}
}
