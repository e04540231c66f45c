/*
 * Holds one event entry: a channel number, the minimum and maximum RMS values, the sample numbers
 * where they occur, and two SampleNumberText labels, and writes them as key=value lines under a
 * numbered header. The one-argument constructor builds an empty entry whose labels carry no sample
 * number. The channel constructor chains to it first, then fills the values from the channel's RMS
 * calculation and copies the two sample numbers into the labels. Fields left null print as empty
 * values.
 */
using System;
using System.Globalization;
using System.Text;
using Comtrade;

namespace Melrevio.Comtrade.DataModels.Inf
{
    public class PublicEventInformation
    {
        private readonly int _eventNumber;

        public PublicEventInformation(int eventNumber)
        {
            _eventNumber = eventNumber;
            // Parameter 1 labels the maximum and parameter 2 the minimum. Both start with no
            // sample number and empty text, so ToString can print them even for an empty entry.
            SampleNumberTextMax = new SampleNumberText(1)
            {
                SampleNumber = null,
                Text = string.Empty
            };
            SampleNumberTextMin = new SampleNumberText(2)
            {
                SampleNumber = null,
                Text = string.Empty
            };
        }

        public PublicEventInformation(AnalogChannel channel, LineFrequency frequency, SamplingFrequency samplingFrequency, int eventNumber)
            : this(eventNumber)
        {
            // These checks run only after the chained constructor has already created both labels.
            if (channel == null)
                throw new ArgumentNullException("channel");
            if (frequency == null)
                throw new ArgumentNullException("frequency");
            if (samplingFrequency == null)
                throw new ArgumentNullException("samplingFrequency");

            ChannelNumber = channel.An;

            // The tuple is read by position, as the assignments below take it: Item1 is the
            // minimum value, Item2 the maximum value, Item3 the sample of the minimum and Item4
            // the sample of the maximum.
            var rmsValues = channel.CalculateMinAndMaxRmsValues(frequency.Lf, samplingFrequency);

            MinValue = rmsValues.Item1;
            MaxValue = rmsValues.Item2;
            MinSampleNumber = rmsValues.Item3;
            MaxSampleNumber = rmsValues.Item4;

            // The labels exist here because the chained constructor created them; their Text stays
            // empty.
            SampleNumberTextMin.SampleNumber = rmsValues.Item3;
            SampleNumberTextMax.SampleNumber = rmsValues.Item4;
        }

        /// <summary>
        /// Номер канала
        /// </summary>
        public int? ChannelNumber { get; private set; }

        /// <summary>
        /// Максимальное текущее значение RMS
        /// </summary>
        public double? MaxValue { get; private set; }

        /// <summary>
        /// Минимальное текущее значение RMS
        /// </summary>
        public double? MinValue { get; private set; }

        public int? MaxSampleNumber { get; private set; }
        public int? MinSampleNumber { get; private set; }
        
        public SampleNumberText SampleNumberTextMax { get; private set; }

        public SampleNumberText SampleNumberTextMin { get; private set; }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine(
                    string.Format(InfConstants.PublicEventInformationHeader, _eventNumber, CultureInfo.InvariantCulture));
            // Each nullable field prints its invariant-culture value, or an empty value when null,
            // so an entry built with only an event number gives lines such as "max_value=".
            result.AppendLine(
                string.Format(
                    "Channel_number={0}",
                    (ChannelNumber.HasValue ? ChannelNumber.Value.ToString(CultureInfo.InvariantCulture) : string.Empty)));
            result.AppendLine(
                string.Format(
                    "max_value={0}",
                    (MaxValue.HasValue ? MaxValue.Value.ToString(CultureInfo.InvariantCulture) : string.Empty)));
            result.AppendLine(
                string.Format(
                    "min_value={0}",
                    (MinValue.HasValue ? MinValue.Value.ToString(CultureInfo.InvariantCulture) : string.Empty)));
            result.AppendLine(
                string.Format(
                    "max_sample_number={0}",
                    (MaxSampleNumber.HasValue ? MaxSampleNumber.Value.ToString(CultureInfo.InvariantCulture) : string.Empty)));
            result.AppendLine(
                string.Format(
                    "min_sample_number={0}",
                    (MinSampleNumber.HasValue ? MinSampleNumber.Value.ToString(CultureInfo.InvariantCulture) : string.Empty)));

            // The maximum label is written before the minimum label. Each label's text has no line
            // break of its own, so AppendLine gives each its own line.
            result.AppendLine(SampleNumberTextMax != null ? SampleNumberTextMax.ToString() : string.Empty);

            result.AppendLine(SampleNumberTextMin != null ? SampleNumberTextMin.ToString() : string.Empty);

            return result.ToString();
        }
    }
}
