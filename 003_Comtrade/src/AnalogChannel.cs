using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace Comtrade
{
    /// <summary>
    /// Represents a comtrade analog channel.
    /// </summary>
    public class AnalogChannel
    {
        private string _stationName;
        private string _channelName;
        private string _ph;
        private string _ccbm;
        private string _uu;
        private char _ps;
        private int _version;
        private double _a;
        private double _b;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogChannel"/> class.
        /// </summary>
        /// <param name="version">The comtrade version.</param>
        public AnalogChannel(int version)
        {
            Version = version;
            AValues = new List<double>();
            _ph = string.Empty;
            PhaseSign = PhaseSign.A;
            SyncVectorComponentSign = SyncVectorComponentSign.Unknown;
            A = 1.0;
            B = 0.0;
            Min = float.MinValue;
            Max = float.MaxValue;
            Primary = 1.0;
            Secondary = 1.0;
            Ps = 'P';
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogChannel"/> class.
        /// </summary>
        /// <param name="cfgLine">The cfg line.</param>
        /// <param name="version">The comtrade version.</param>
        /// <exception cref="InvalidOperationException"></exception>
        public AnalogChannel(string cfgLine, int version)
            : this(version)
        {
            // Any other field count throws: 10 fields is the pre-1999 layout, 13 adds the primary,
            // secondary and scaling-letter fields.
            var cfgLineParts = cfgLine.Trim().Split(',');

            if (cfgLineParts.Length != 10 && cfgLineParts.Length != 13)
                throw new InvalidOperationException(
                    string.Format(
                        Properties.Resources.InvalidOperation_InvalidCfgLinePartsLength,
                        cfgLineParts.Length,
                        Environment.NewLine,
                        cfgLine)
                    );

            An = int.Parse(cfgLineParts[0].Trim(), CultureInfo.InvariantCulture);
            ChId = cfgLineParts[1];
            // Ph is set before A and B, so the file's A and B replace the defaults that the "df"
            // and "F" phase codes write into the conversion factors.
            Ph = cfgLineParts[2];
            Ccbm = cfgLineParts[3];
            Uu = cfgLineParts[4];
            A = double.Parse(cfgLineParts[5].Trim(), CultureInfo.InvariantCulture);
            B = double.Parse(cfgLineParts[6].Trim(), CultureInfo.InvariantCulture);
            Skew = double.Parse(cfgLineParts[7].Trim(), CultureInfo.InvariantCulture);
            Min = double.Parse(cfgLineParts[8].Trim(), CultureInfo.InvariantCulture);
            Max = double.Parse(cfgLineParts[9].Trim(), CultureInfo.InvariantCulture);

            // Fields 10 to 12 are read only for revision 1999 and later, so a 13-field line from
            // an older revision keeps the constructor defaults of 1.0, 1.0 and 'P'.
            if (_version >= 1999)
            {
                Primary = double.Parse(cfgLineParts[10].Trim(), CultureInfo.InvariantCulture);
                Secondary = double.Parse(cfgLineParts[11].Trim(), CultureInfo.InvariantCulture);
                // Only the first character of the trimmed field is kept; it goes through the Ps
                // setter, which accepts only P or S.
                Ps = cfgLineParts[12].Trim()[0];
            }
        }

        /// <summary>
        /// Gets or sets the analog channel number [1..499999].
        /// </summary>
        /// <value>
        /// The analog channel number.
        /// </value>
        public int An { get; set; }

        /// <summary>
        /// Gets or sets the name of analog channel (may be empty) [station_name:channel_name].
        /// </summary>
        /// <value>
        /// The channel name.
        /// </value>
        public string ChId
        {
            get
            {
                // With no station name the result is empty, even when a channel name is stored.
                if (string.IsNullOrEmpty(_stationName))
                    return string.Empty;

                if (!string.IsNullOrEmpty(_channelName))
                    return string.Format("{0}:{1}", _stationName, _channelName);

                return _stationName;
            }

            set
            {
                // Only a value with exactly one colon is split into station and channel. Any other
                // value becomes the station name untrimmed, and the stored channel name is left
                // unchanged.
                var channelIdParts = value.Split(':');

                if (channelIdParts.Length == 2)
                {
                    _stationName = channelIdParts[0].Trim();
                    _channelName = channelIdParts[1].Trim();
                }
                else
                {
                    _stationName = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the phase identifier (may be empty) [a|b|c|n|x].
        /// </summary>
        /// <value>
        /// The phase.
        /// </value>
        public string Ph
        {
            get
            {
                // Once a sign is recognised, the enum name is written instead of the raw text. For
                // example, input "1r" reads back as "Ar".
                var phaseSign = PhaseSign == PhaseSign.Unknown
                    ? _ph.Trim()
                    : PhaseSign.ToString();

                var vectorSymbolSign = SyncVectorComponentSign == SyncVectorComponentSign.Unknown
                    ? string.Empty
                    : SyncVectorComponentSign.ToString();

                var result = string.Format(CultureInfo.InvariantCulture, "{0}{1}", phaseSign, vectorSymbolSign);
                // The output is limited to two characters, the phase letter plus an optional
                // component letter.
                return result.Length <= 2 ? result : result.Substring(0, 2);
            }

            set
            {
                // Trim runs before the null/whitespace check, so a null value throws here instead
                // of clearing the signs.
                value = value.Trim();

                if (string.IsNullOrWhiteSpace(value))
                {
                    PhaseSign = PhaseSign.Unknown;
                    SyncVectorComponentSign = SyncVectorComponentSign.Unknown;
                }
                else if (string.Compare(value, "df", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    PhaseSign = PhaseSign.DfDt;
                    _a = 0.01;
                    _b = 0.0;
                }
                else if (string.Compare(value, "F", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    PhaseSign = PhaseSign.F;
                    _a = 0.001;
                    _b = 50.0;
                }
                else
                {
                    // The first character selects the phase. Digits, R/S/T and Cyrillic look-alike
                    // letters are accepted as synonyms for A/B/C, and +, - and 0 map to P, N and
                    // Z.
                    switch (char.ToUpper(value[0]))
                    {
                        case '1':
                        case 'A':
                        case 'R':
                        case 'А':
                            PhaseSign = PhaseSign.A;
                            break;
                        case '2':
                        case 'B':
                        case 'S':
                        case 'В':
                            PhaseSign = PhaseSign.B;
                            break;
                        case '3':
                        case 'C':
                        case 'T':
                        case 'С':
                            PhaseSign = PhaseSign.C;
                            break;
                        case '+':
                        case 'P':
                        case 'Р':
                            PhaseSign = PhaseSign.P;
                            break;
                        case '-':
                        case 'N':
                            PhaseSign = PhaseSign.N;
                            break;
                        case '0':
                        case 'Z':
                            PhaseSign = PhaseSign.Z;
                            break;
                        default:
                            PhaseSign = PhaseSign.Unknown;
                            break;
                    }

                    // The component sign changes only when a second character exists. A
                    // one-character value keeps the previous component sign.
                    if (value.Length > 1)
                    {
                        switch (char.ToLower(value[1]))
                        {
                            case 'r':
                                SyncVectorComponentSign = SyncVectorComponentSign.r;
                                break;
                            case 'i':
                                SyncVectorComponentSign = SyncVectorComponentSign.i;
                                break;
                            case 'm':
                                SyncVectorComponentSign = SyncVectorComponentSign.m;
                                break;
                            case 'a':
                            case 'а': // Russian
                                SyncVectorComponentSign = SyncVectorComponentSign.a;
                                break;
                            default:
                                SyncVectorComponentSign = SyncVectorComponentSign.Unknown;
                                break;
                        }
                    }
                }

                // The trimmed raw text is stored. The getter falls back to it only when the phase
                // sign is Unknown.
                _ph = value;
            }
        }

        /// <summary>
        /// Gets or sets the channel component being monitored [up to 64 characters] (may be empty) [circuit component being monitored].
        /// </summary>
        /// <value>
        /// The channel component being monitored.
        /// </value>
        public string Ccbm
        {
            get
            {
                return _ccbm;
            }

            set
            {
                // Whitespace-only input becomes empty, and longer text is cut to 64 characters.
                _ccbm = string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
                if (_ccbm.Length > 64)
                    _ccbm = _ccbm.Substring(0, 64);
            }
        }

        /// <summary>
        /// Gets or sets the channel units [up to 32 characters] (may be empty) [V or A where V = volts and A = amperes].
        /// </summary>
        /// <value>
        /// The uu.
        /// </value>
        public string Uu
        {
            get
            {
                return _uu;
            }

            set
            {
                // Whitespace-only input becomes empty, and longer text is cut to 32 characters.
                _uu = string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
                if (_uu.Length > 32)
                    _uu = _uu.Substring(0, 32);
            }
        }

        /// <summary>
        /// Gets or sets the channel conversion factor.
        /// </summary>
        /// <value>
        /// The channel conversion factor.
        /// </value>
        /// <remarks>Ai may have any non-zero value, positive or negative</remarks>
        public double A
        {
            get
            {
                return _a;
            }

            set
            {
                _a = value;
            }
        }

        /// <summary>
        /// Gets or sets the channel conversion offset adder.
        /// </summary>
        /// <value>
        /// The channel conversion offset adder.
        /// </value>
        public double B
        {
            get
            {
                return _b;
            }

            set
            {
                _b = value;
            }
        }

        /// <summary>
        /// Gets or sets the channel time skew.
        /// </summary>
        /// <value>
        /// The channel time skew.
        /// </value>
        public double Skew { get; set; }

        /// <summary>
        /// Gets or sets the minimum value in unit [-32768..32767] (used for the digitizer).
        /// </summary>
        /// <value>
        /// The channel minimum value.
        /// </value>
        public double Min { get; set; }

        /// <summary>
        /// Gets or sets the maximum value in unit [-99999.0.. 99999.9] (used for the digitizer).
        /// </summary>
        /// <value>
        /// The channel maximum value.
        /// </value>
        /// <remarks>
        /// The maximum value should be greater or equal to the maximum value in the data. The maximum value should be greater or equal to the absolute value of the maximum minus minimum data.
        /// </remarks>
        public double Max { get; set; }

        /// <summary>
        /// Gets or sets the channel voltage (or current) transformation ratio — primary factor.
        /// </summary>
        /// <value>
        /// The channel voltage (or current) transformation ratio — primary factor.
        /// </value>
        /// <remarks>
        /// The primary portion of the transformer ratio may have any non-zero positive value (of at least 16 bits resolution).
        /// </remarks>
        public double Primary { get; set; }

        /// <summary>
        /// Gets or sets the channel voltage (or current) transformation ratio — secondary factor.
        /// </summary>
        /// <value>
        /// The channel voltage (or current) transformation ratio — second factor.
        /// </value>
        public double Secondary { get; set; }

        /// <summary>
        /// Gets or sets the scaling factor primary/secondary.
        /// </summary>
        /// <value>
        /// The scaling factor.
        /// </value>
        /// <exception cref="System.ArgumentException"></exception>
        public char Ps
        {
            get { return _ps; }

            set
            {
                // Case is folded first, so 'p' and 's' are accepted. A Cyrillic 'Р' is mapped to
                // Latin 'P' before the check.
                value = char.ToUpper(value);
                
                if (value == 'Р') // Russian
                    value = 'P';

                if (value != 'P' && value != 'S')
                    throw new ArgumentException(string.Format(Properties.Resources.Argument_InvalidPsChar, value));
                
                _ps = value;
            }
        }

        /// <summary>
        /// Gets or sets the phase sign.
        /// </summary>
        /// <value>
        /// The phase sign.
        /// </value>
        public PhaseSign PhaseSign { get; set; }

        /// <summary>
        /// Gets or sets the synchronous vector component sign.
        /// </summary>
        /// <value>
        /// The synchronous vector component sign.
        /// </value>
        public SyncVectorComponentSign SyncVectorComponentSign { get; set; }

        /// <summary>
        /// Gets or sets the name of the station.
        /// </summary>
        /// <value>
        /// The name of the station.
        /// </value>
        public string StationName
        {
            get
            {
                return _stationName;
            }

            set
            {
                // Colons are replaced because ChId uses ':' to separate station from channel; a
                // colon in either part would change the split on reread.
                _stationName = value.Replace(":", "_").Trim();
            }
        }

        /// <summary>
        /// Gets or sets the channel name.
        /// </summary>
        /// <value>
        /// The name of the channel.
        /// </value>
        public string ChannelName
        {
            get
            {
                return _channelName;
            }

            set
            {
                _channelName = value.Replace(":", "_").Trim();
            }
        }

        /// <summary>
        /// Gets or sets the comtrade version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// </exception>
        public int Version
        {
            get
            {
                return _version;
            }

            set
            {
                // The same range as CfgLayout is enforced, so a channel cannot carry a revision
                // the layout would reject.
                if (value < CfgLayout.MinVersion)
                    throw new ArgumentOutOfRangeException("value",
                        string.Format(
                            Properties.Resources.ArgumentOutOfRange_ComtradeVersionLessThenMin,
                            CfgLayout.MinVersion)
                        );
                if (value > CfgLayout.MaxVersion)
                    throw new ArgumentOutOfRangeException("value",
                        string.Format(
                            Properties.Resources.ArgumentOutOfRange_ComtradeVersionMoreThenMax,
                            CfgLayout.MaxVersion)
                        );

                _version = value;
            }
        }

        /// <summary>
        /// Gets or sets the analog channel values.
        /// </summary>
        /// <value>
        /// The analog channel values.
        /// </value>
        public IList<double> AValues { get; set; }


        /// <summary>
        /// Calculates the value of the effective (Root Mean Square, RMS) value of the periodic analog channel.
        /// </summary>
        /// <param name="sampleIndex">The index of a analog channel sample.</param>
        /// <param name="frequency">The actual frequency.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <returns></returns>
        public double CalculateRootMeanSquareValue(int sampleIndex, double frequency, SampleRate sampleRate)
        {
            // An unusable rate or a zero frequency gives 0 rather than throwing or dividing by
            // zero.
            if (sampleRate == null || double.IsNaN(sampleRate.Samp) || double.IsInfinity(sampleRate.Samp) ||
                Math.Abs(frequency) < double.Epsilon)
                return 0.0;

            // One period in samples, rounded up. Example: Samp 1000, frequency 50 gives 20.
            int samplesForOnePeriod = (int) Math.Ceiling(sampleRate.Samp/frequency);
            // The window is the period that ends just before sampleIndex. Example: sampleIndex 25
            // and 20 samples per period cover indices 5..24.
            int k = sampleIndex - samplesForOnePeriod;

            double sum = 0;
            for (int i = k; i < k + samplesForOnePeriod; i++)
            {
                // Indices before the first sample are skipped, but the divisor stays the full
                // period length, so values near the start come out smaller.
                if (i < 0) continue;

                sum += AValues[i] * AValues[i];
            }

            // The square root of the mean of squares over the window. For a constant 2.0 over a
            // full window the result is 2.0.
            return Math.Sqrt(sum / samplesForOnePeriod);
        }

        /// <summary>
        /// Calculates the average value of the absolute value of the periodic analog channel.
        /// </summary>
        /// <param name="sampleIndex">The index of a analog channel sample.</param>
        /// <param name="frequency">The actual frequency.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <returns></returns>
        public double CalculateAverageRectifiedValue(int sampleIndex, double frequency, SampleRate sampleRate)
        {
            if (sampleRate == null || double.IsNaN(sampleRate.Samp) || double.IsInfinity(sampleRate.Samp) ||
                Math.Abs(frequency) < double.Epsilon)
                return 0.0;

            // The window and guards are the same as in the RMS calculation: one rounded-up period
            // ending before sampleIndex.
            int samplesForOnePeriod = (int)Math.Ceiling(sampleRate.Samp / frequency);
            int k = sampleIndex - samplesForOnePeriod;

            double sum = 0;
            for (int i = k; i < k + samplesForOnePeriod; i++)
            {
                // Skipped leading indices still count in the divisor.
                if (i < 0) continue;

                sum += Math.Abs(AValues[i]);
            }

            return sum / samplesForOnePeriod;
        }

        /// <summary>
        /// Calculates the average value of the periodic analog channel.
        /// </summary>
        /// <param name="sampleIndex">The index of a analog channel sample.</param>
        /// <param name="frequency">The actual frequency.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <returns></returns>
        public double CalculateAverageValue(int sampleIndex, double frequency, SampleRate sampleRate)
        {
            if (sampleRate == null || double.IsNaN(sampleRate.Samp) || double.IsInfinity(sampleRate.Samp) ||
                Math.Abs(frequency) < double.Epsilon)
                return 0.0;

            // The window and guards are the same as in the RMS calculation. Over a full period of
            // a pure sine the result is near zero.
            int samplesForOnePeriod = (int)Math.Ceiling(sampleRate.Samp / frequency);
            int k = sampleIndex - samplesForOnePeriod;

            double sum = 0;
            for (int i = k; i < k + samplesForOnePeriod; i++)
            {
                // Skipped leading indices still count in the divisor.
                if (i < 0) continue;

                sum += AValues[i];
            }

            return sum / samplesForOnePeriod;
        }

        /// <summary>
        /// Calculates the Fast Fourier transform components.
        /// </summary>
        /// <param name="sampleIndex">The index of a analog channel sample.</param>
        /// <param name="frequency">The actual frequency.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <returns></returns>
        public Complex[] CalculateFastFourierComponents(int sampleIndex, double frequency, SampleRate sampleRate)
        {
            // Returns null, not an empty array, when the rate or frequency is unusable. Callers
            // must check for null.
            if (sampleRate == null || double.IsNaN(sampleRate.Samp) || double.IsInfinity(sampleRate.Samp) ||
                Math.Abs(frequency) < double.Epsilon)
                return null;

            // The transform length is one rounded-up period, for example 20 points for 1000
            // samples per second at 50 Hz.
            int sampleCount = (int)Math.Ceiling(sampleRate.Samp / frequency);

            var complexes = new Complex[sampleCount];

            // Unlike the averaging methods, this window ends at sampleIndex itself. Example:
            // sampleIndex 25 with 20 points covers 6..25.
            int i = sampleIndex - (sampleCount - 1);

            // A window reaching EndSamp or beyond returns the all-zero array without transforming.
            if (i + sampleCount - 1 >= sampleRate.EndSamp)
            {
                return complexes;
            }

            for (int sample = 0; sample < sampleCount; sample++)
            {
                // Positions before the first sample are padded with zero, so the transform length
                // stays fixed.
                if (sample + i < 0)
                {
                    complexes[sample] = 0;
                    continue;
                }

                // Samples are placed in the imaginary part, which shifts every output phase by a
                // quarter turn compared with real input.
                complexes[sample] = new Complex(0.0, AValues[sample + i]);
            }

            // The Matlab option applies no scaling on the forward transform, so magnitudes are
            // divided by the point count below.
            Fourier.Forward(complexes, FourierOptions.Matlab);

            for (int j = 0; j < complexes.Length; j++)
            {
                // Bin 0 is scaled to magnitude/N/√2 with zero phase.
                if (j == 0)
                    complexes[0] = Complex.FromPolarCoordinates(
                    1.0 / sampleCount * Math.Sqrt(complexes[j].Real * complexes[j].Real + complexes[j].Imaginary * complexes[j].Imaginary) / Math.Sqrt(2),
                    0);
                else
                    complexes[j] = Complex.FromPolarCoordinates(
                    complexes[j].Magnitude / sampleCount * Math.Sqrt(2),
                    complexes[j].Phase);
            }

            return complexes;
        }

        /// <summary>
        /// Calculates the minimum and maximum analog channel values.
        /// </summary>
        /// <returns></returns>
        public Tuple<double, double> CalculateMinAndMaxValues()
        {
            // An empty or missing list gives (0, 0) instead of the exception Min/Max would throw
            // on an empty sequence.
            if (AValues == null || AValues.Count == 0)
                return Tuple.Create(0.0, 0.0);

            return Tuple.Create(AValues.Min(), AValues.Max());
        }

        /// <summary>
        /// Calculates the minimum and maximum of the value of the effective (Root Mean Square, RMS) values of the periodic analog channel.
        /// </summary>
        /// <param name="frequency">The actual frequency.</param>
        /// <param name="samplingFrequency">The sampling frequency.</param>
        /// <returns></returns>
        public Tuple<double, double, int?, int?> CalculateMinAndMaxRmsValues(double frequency, SamplingFrequency samplingFrequency)
        {
            // NaN and null indices are returned when nothing can be computed.
            double minRmsValue = double.NaN;
            int? minRmsValueSampleIndex = null;

            double maxRmsValue = double.NaN;
            int? maxRmsValueSampleIndex = null;

            if (samplingFrequency == null ||
                samplingFrequency.NRates < 1 ||
                Math.Abs(frequency) < double.Epsilon)
                return Tuple.Create(minRmsValue, maxRmsValue, minRmsValueSampleIndex, maxRmsValueSampleIndex);

            // The sample rate with the smallest end sample is used for the whole channel.
            SampleRate sampleRate =
                samplingFrequency.Samplings.OrderBy(s => s.EndSamp).FirstOrDefault();

            if (sampleRate != null)
            {
                int samplesForOnePeriod = (int) Math.Ceiling(sampleRate.Samp/frequency);
                var minFound = false;
                var maxFound = false;

                for (int i = 0; i < AValues.Count; i++)
                {
                    var rms = CalculateRootMeanSquareValue(i, frequency, sampleRate);

                    // Windows in the first period are partly empty, so they are excluded from the
                    // minimum. They still take part in the maximum.
                    if (i > samplesForOnePeriod && (rms < minRmsValue || !minFound))
                    {
                        minRmsValue = rms;
                        minRmsValueSampleIndex = i;
                        minFound = true;
                    }

                    // The first sample always sets the maximum, because NaN comparisons are false
                    // and only the flag lets it through.
                    if (rms > maxRmsValue || !maxFound)
                    {
                        maxRmsValue = rms;
                        maxRmsValueSampleIndex = i;
                        maxFound = true;
                    }
                }
            }

            return Tuple.Create(minRmsValue, maxRmsValue, minRmsValueSampleIndex, maxRmsValueSampleIndex);
        }

        /// <summary>
        /// Resizes the Min and Max values if needed.
        /// </summary>
        /// <remarks>
        /// Sets the Max value to the maximum data value. Sets the Min value to the minimum data value.
        /// </remarks>
        public void ReScale()
        {
            // A zero A, Min or Max would lead to a division by zero or a meaningless ratio below,
            // so rescaling is skipped.
            if (AValues == null ||
                AValues.Count == 0 ||
                A.Equals(0.0) ||
                Max.Equals(0.0) ||
                Min.Equals(0.0))
                return;

            // The data extremes are converted back to the raw scale with this channel's A and B.
            var dataMax = (AValues.Max() - B) / A;
            var dataMin = (AValues.Min() - B) / A;

            // Only one branch runs. A is stretched by the overshoot ratio so the larger excess
            // fits within Max or Min. Example: dataMax 200 with Max 100 doubles A.
            if (dataMax > Max)
                A *= (dataMax / Max);
            else if (dataMin < Min)
                A *= (dataMin / Min);
        }

        /// <summary>
        /// Adjusts the minimum and maximum properties.
        /// </summary>
        /// <param name="fileType">Type of the file.</param>
        public void AdjustMinAndMaxProperties(FileType fileType)
        {
            switch (fileType)
            {
                case FileType.Binary:
                    // The range is clamped to the data file's sample type. Min uses type minimum
                    // plus one, for example -32767 for 16-bit, which keeps the range symmetric.
                    if (Min < short.MinValue)
                        Min = short.MinValue + 1;
                    if (Max > short.MaxValue)
                        Max = short.MaxValue;
                    break;
                case FileType.Binary32:
                    if (Min < int.MinValue)
                        Min = int.MinValue + 1;
                    if (Max > int.MaxValue)
                        Max = int.MaxValue;
                    break;
                case FileType.Float32:
                    // Only values outside float range are clamped. The constructor defaults
                    // already sit at these limits.
                    if (Min < float.MinValue)
                        Min = float.MinValue;
                    if (Max > float.MaxValue)
                        Max = float.MaxValue;
                    break;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var parts = new List<string>
            {
                An.ToString(CultureInfo.InvariantCulture),
                ChId.Length > 128 ? ChId.Substring(0, 128).ToString(CultureInfo.InvariantCulture) : ChId.ToString(CultureInfo.InvariantCulture),
                Ph.ToString(CultureInfo.InvariantCulture),
                Ccbm.ToString(CultureInfo.InvariantCulture),
                Uu.ToString(CultureInfo.InvariantCulture),
                A.ToString(CultureInfo.InvariantCulture),
                B.ToString(CultureInfo.InvariantCulture),
                Skew.ToString(CultureInfo.InvariantCulture),
                Min.ToString(CultureInfo.InvariantCulture),
                Max.ToString(CultureInfo.InvariantCulture),
            };

            // The same revision test as the parser, so the written field count, 10 or 13, matches
            // what the constructor accepts back.
            if (_version >= 1999)
            {
                parts.Add(Primary.ToString(CultureInfo.InvariantCulture));
                parts.Add(Secondary.ToString(CultureInfo.InvariantCulture));
                parts.Add(Ps.ToString(CultureInfo.InvariantCulture));
            }

            // Each channel emits its own CRLF, so the layout appends channels without separators.
            return string.Join(",", parts) + CfgLayout.NewLine;
        }

        /// <summary>
        /// Determines whether specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The specified object.</param>
        /// <returns>Value indicating whether specified object is equal to the current object.</returns>
        public override bool Equals(object obj)
        {
            var channel = obj as AnalogChannel;

            if (channel == null)
                return false;

            // Doubles compare within 1e-9 so that values surviving a text round trip still count
            // as equal.
            const double tolerance = 1e-9;

            return
                An == channel.An &&
                ChId == channel.ChId &&
                Ph == channel.Ph &&
                Ps == channel.Ps &&
                Ccbm == channel.Ccbm &&
                Uu == channel.Uu &&
                A.AlmostEqual(channel.A, tolerance) &&
                B.AlmostEqual(channel.B, tolerance) &&
                Skew.AlmostEqual(channel.Skew, tolerance) &&
                Min.AlmostEqual(channel.Min, tolerance) &&
                Max.AlmostEqual(channel.Max, tolerance) &&
                Primary.AlmostEqual(channel.Primary, tolerance) &&
                Secondary.AlmostEqual(channel.Secondary, tolerance) &&
                AValues.ListAlmostEqual(channel.AValues, tolerance);
        }
    }
}
