using System.Globalization;
using System.Text;

namespace Melrevio.Comtrade.DataModels.Inf
{
    /// <summary>
    /// Модель значения выборки
    /// </summary>
    public class SampleRate
    {
        private readonly int _number;

        public SampleRate(int number)
        {
            _number = number;
        }

        /// <summary>
        /// Значения выборки
        /// </summary>
        public double SampleFrequency { get; internal set; }

        /// <summary>
        /// Конечная точка выборки
        /// </summary>
        public long EndSampleRate { get; internal set; }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            // The frequency uses the invariant culture, so a fractional rate is written with a
            // point.
            result.AppendLine(string.Format(CultureInfo.InvariantCulture, "Sample_Rate_#{0}={1}", _number, SampleFrequency));

            // Each rate writes two lines and ends with a newline, letting the caller use Append.
            result.AppendLine(string.Format("End_Sample_Rate_#{0}={1}", _number, EndSampleRate));

            return result.ToString();
        }
    }
}
