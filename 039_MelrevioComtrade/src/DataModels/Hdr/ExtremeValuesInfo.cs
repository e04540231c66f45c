/*
 * Holds the minimum and maximum current and voltage together with their unit labels, and renders
 * them as four text lines. The values are either passed in directly or computed from collections
 * of samples. A missing value (null) prints a fixed no-data text instead of a number. Numbers are
 * formatted with a copy of the invariant culture, so the output does not depend on the machine's
 * culture settings.
 */
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace Melrevio.Comtrade.DataModels.Hdr
{
	public class ExtremeValuesInfo
	{
		#region Fields

		private readonly double? _maxCurrent;
		private readonly double? _minCurrent;
		private readonly double? _maxVoltage;
		private readonly double? _minVoltage;

		private readonly string _currentUnit;
		private readonly string _voltageUnit;

		private readonly NumberFormatInfo _numberFormatInfo;

		#endregion

		#region Constructors & Destructors

		private ExtremeValuesInfo()
		{
			// The copy is needed because InvariantInfo is read-only and cannot be modified. An
			// empty NaNSymbol makes a NaN value print as blank text rather than "NaN".
			_numberFormatInfo = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();
			_numberFormatInfo.NaNSymbol = string.Empty;
		}

		public ExtremeValuesInfo(double? maxCurrent, double? minCurrent, double? maxVoltage, double? minVoltage, string currentUnit = "А", string voltageUnit = "В") : this()
		{
			_maxCurrent = maxCurrent;
			_minCurrent = minCurrent;
			_maxVoltage = maxVoltage;
			_minVoltage = minVoltage;
			_currentUnit = currentUnit;
			_voltageUnit = voltageUnit;
		}

		public ExtremeValuesInfo(ICollection<double> currents, ICollection<double> voltages, string currentUnit = "А", string voltageUnit = "В") : this()
		{
			// A null or empty collection gives null here, because Max and Min would throw on an
			// empty sequence.
			_maxCurrent = currents?.Count > 0 ? currents.Max() : (double?) null;
			_minCurrent = currents?.Count > 0 ? currents.Min() : (double?)null;
			_maxVoltage = voltages?.Count > 0 ? voltages.Max() : (double?)null;
			_minVoltage = voltages?.Count > 0 ? voltages.Min() : (double?)null;

			_currentUnit = currentUnit;
			_voltageUnit = voltageUnit;
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			// "N2" with invariant formatting gives two decimals and comma group separators, so
			// 1234.567 becomes "1,234.57". AppendLine ends every line, including the last, with a
			// newline.
			sb.AppendLine($"макс_I={(_maxCurrent?.ToString("N2", _numberFormatInfo) ?? "нет данных")} {_currentUnit}");
			sb.AppendLine($"мин_I={(_minCurrent?.ToString("N2", _numberFormatInfo) ?? "нет данных")} {_currentUnit}");

			sb.AppendLine($"макс_U={(_maxVoltage?.ToString("N2", _numberFormatInfo) ?? "нет данных")} {_voltageUnit}");
			sb.AppendLine($"мин_U={(_minVoltage?.ToString("N2", _numberFormatInfo) ?? "нет данных")} {_voltageUnit}");

			return sb.ToString();
		} 

		#endregion
	}
}
