/*
 * Pairs a sample number with descriptive text and writes them as one line keyed by the parameter
 * number.
 */
namespace Melrevio.Comtrade.DataModels.Inf
{
    public class SampleNumberText
    {
        private readonly int _parameterNumber;

        public SampleNumberText(int parameterNumber)
        {
            _parameterNumber = parameterNumber;
        }
        /// <summary>
        /// Номер выборки
        /// </summary>
        public int? SampleNumber { get; internal set; }

        /// <summary>
        /// Расшифровка номера выборки
        /// </summary>
        public string Text { get; internal set; }

        public override string ToString()
        {
            // A null sample gives an empty field, so parameter 2 with no sample and empty text
            // prints "Sample_number_Text_#2=, ".
            return string.Format("Sample_number_Text_#{0}={1}, {2}", _parameterNumber, SampleNumber.HasValue ? SampleNumber.ToString() : string.Empty, Text);
        }
    }
}
