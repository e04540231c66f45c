using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MathNet.Numerics;
using Shared;

namespace Comtrade
{
    /// <summary>
    /// Represents an cfg file layout.
    /// </summary>
    public class CfgLayout : IDisposable
    {
        /// <summary>
        /// The default comtrade version.
        /// </summary>
        public const int DefaultVersion = 1999;

        /// <summary>
        /// The minimal possible comtrade version. 
        /// </summary>
        public const int MinVersion = 1991;

        /// <summary>
        /// The maximal possible comtrade version. 
        /// </summary>
        public const int MaxVersion = 9999;

        /// <summary>
        /// The default line frequency.
        /// </summary>
        private const double DefaultLineFrequency = 50.0;

        private int _version;
        public const string NewLine = "\r\n";

        /// <summary>
        /// Initializes a new instance of the <see cref="CfgLayout"/> class.
        /// </summary>
        public CfgLayout()
        {
            // GeneralInfo is assigned before Version so the Version setter can copy the revision
            // into it.
            GeneralInfo = new GeneralInfo { RevYear = DefaultVersion };
            Version = DefaultVersion;
            TotalChannels = new TotalChannels();
            AnalogChannels = new AnalogChannel[0];
            DigitalChannels = new DigitalChannel[0];
            
            LineFrequency = new LineFrequency { Lf = DefaultLineFrequency };
            SamplingFrequency = new SamplingFrequency();
            
            StartPoint = new Timestamp();
            TriggerPoint = new Timestamp();
            
            DataFileType = new DataFileType { Ft = FileType.Binary };
            TimestampMultiplicationFactor = new TimestampMultiplicationFactor { Timemult = 1.0M };

            TimeOffset = new TimeOffset();
            TimeQualityMark = new TimeQualityMark();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CfgLayout"/> class.
        /// </summary>
        /// <param name="cfgFileName">Name of the configuration file.</param>
        public CfgLayout(string cfgFileName)
            : this(cfgFileName, Encoding.UTF8)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CfgLayout"/> class.
        /// </summary>
        /// <param name="cfgFileName">Name of the configuration file.</param>
        /// <param name="fileEncoding">Encoding of the file.</param>
        /// <exception cref="InvalidOperationException">
        /// </exception>
        /// <exception cref="FileNotFoundException"></exception>
        /// <exception cref="System.ArgumentNullException">encoding</exception>
        public CfgLayout(string cfgFileName, Encoding fileEncoding)
        {
            if (string.IsNullOrWhiteSpace(cfgFileName))
                throw new InvalidOperationException(Properties.Resources.InvalidOperation_InvalidDatFilePath);

            if (!File.Exists(cfgFileName))
                throw new FileNotFoundException(
                    string.Format(Properties.Resources.FileNotFound_CfgNotFound, cfgFileName));

            if (fileEncoding == null)
                throw new ArgumentNullException("encoding");

            // A CFF file holds several sections; only the CFG section is read from it.
            var isCff = cfgFileName.HasExtension(FileConstants.CffFileExtension);
            FileName = Path.GetFileName(cfgFileName);

            string[] lines;

            // CFF file
            if (isCff)
            {
                using (var inputStream = new StreamReader(cfgFileName, fileEncoding))
                {
                    var unknownLines = new List<string>();
                    var isFirstLine = true;
                    string line;

                    while ((line = inputStream.ReadLine()) != null)
                    {
                        // The separator check applies only to the first non-blank line. A "file
                        // type" header other than CFG there throws.
                        if (isFirstLine && !string.IsNullOrWhiteSpace(line))
                        {
                            if (line.Trim().StartsWith("---"))
                            {
                                var firstLineValues = line.Replace("---", string.Empty).Trim().Split(':');

                                if (firstLineValues.Length > 1 &&
                                    string.Equals(firstLineValues[0].Trim(), "file type", StringComparison.OrdinalIgnoreCase))
                                {
                                    // ReSharper disable once SwitchStatementMissingSomeCases
                                    switch (firstLineValues[1].Trim().ToUpperInvariant())
                                    {
                                        case "CFG":
                                            isFirstLine = false;
                                            continue;
                                        default:
                                            throw new InvalidOperationException(
                                                string.Format(Properties.Resources.InvalidOperation_UnknownStartOfCffFile,
                                                    line));
                                    }
                                }
                            }
                        }

                        // The next line containing "file type" starts the following section and
                        // ends the configuration block.
                        if (line.IndexOf("file type", StringComparison.OrdinalIgnoreCase) >= 0)
                            break;

                        unknownLines.Add(line);
                    }

                    lines = unknownLines.ToArray();
                }
            }
            else // not CFF
            {
                lines = File.ReadAllLines(cfgFileName, fileEncoding);

                // An empty plain cfg file throws. An empty CFF section does not, and fails at the
                // first line read below.
                if (lines.IsNullOrEmpty())
                    throw new InvalidOperationException(Properties.Resources.InvalidOperationCfgEmpty);
            }

            int i = 0;
            GeneralInfo = new GeneralInfo(lines[i++]);

            // Setting Version here finds no channel arrays yet, so only GeneralInfo is updated.
            // The channels get the revision through their constructors.
            Version = GeneralInfo.RevYear;

            TotalChannels = new TotalChannels(lines[i++]);

            var analogChannels = new List<AnalogChannel>();

            // Lines are read strictly in order. Each channel consumes exactly one line, and a
            // count larger than the file causes an index exception.
            for (int j = 0; j < TotalChannels.CountA; j++)
            {
                analogChannels.Add(new AnalogChannel(lines[i++], Version));
            }

            AnalogChannels = analogChannels.ToArray();

            var digitalChannels = new List<DigitalChannel>();

            for (int j = 0; j < TotalChannels.CountD; j++)
            {
                digitalChannels.Add(new DigitalChannel(lines[i++], Version));
            }

            DigitalChannels = digitalChannels.ToArray();

            LineFrequency = new LineFrequency(lines[i++]);
            SamplingFrequency = new SamplingFrequency(lines[i++]);

            // Even with zero rates there is still one sample-rate line to consume.
            var sampleLines = new string[SamplingFrequency.NRates == 0 ? 1 : SamplingFrequency.NRates];
            for (int j = 0; j < sampleLines.Length; j++)
            {
                sampleLines[j] = lines[i++];
            }

            SamplingFrequency.ParseSampleRates(sampleLines);

            StartPoint = new Timestamp(lines[i++]);
            TriggerPoint = new Timestamp(lines[i++]);

            DataFileType = new DataFileType(lines[i++]);

            // The timestamp multiplication line exists only from revision 1999, and the time
            // offset and time quality lines only from 2013.
            if (Version >= DefaultVersion)
            {
                TimestampMultiplicationFactor = new TimestampMultiplicationFactor(lines[i++]);
            }

            if (Version >= 2013)
            {
                TimeOffset = new TimeOffset(lines[i++]);
                TimeQualityMark = new TimeQualityMark(lines[i++]);
            }
        }

        /// <summary>
        /// Comtrade separator (CFF hyper files).
        /// </summary>
        public static string CffSeparator = "--- file type: CFG ---";

        /// <summary>
        /// Gets the file general information.
        /// </summary>
        /// <value>
        /// The general information.
        /// </value>
        public GeneralInfo GeneralInfo { get; private set; }

        /// <summary>
        /// Gets the total number of channels.
        /// </summary>
        /// <value>
        /// The total channels.
        /// </value>
        public TotalChannels TotalChannels { get; private set; }

        /// <summary>
        /// Gets the channels.
        /// </summary>
        /// <value>
        /// The analog channels.
        /// </value>
        public AnalogChannel[] AnalogChannels { get; set; }
        /// <summary>
        /// Gets the digital channels.
        /// </summary>
        /// <value>
        /// The digital channels.
        /// </value>
        public DigitalChannel[] DigitalChannels { get; set; }

        /// <summary>
        /// Gets the line frequency.
        /// </summary>
        /// <value>
        /// The line frequency.
        /// </value>
        public LineFrequency LineFrequency { get; private set; }

        /// <summary>
        /// Gets the sampling frequency.
        /// </summary>
        public SamplingFrequency SamplingFrequency { get; private set; }

        /// <summary>
        /// Gets or sets the start point.
        /// </summary>
        /// <value>
        /// The start point.
        /// </value>
        public Timestamp StartPoint { get; set; }

        /// <summary>
        /// Gets or sets the trigger point.
        /// </summary>
        /// <value>
        /// The trigger point.
        /// </value>
        public Timestamp TriggerPoint { get; set; }

        /// <summary>
        /// Gets the type of the data file.
        /// </summary>
        /// <value>
        /// The type of the data file.
        /// </value>
        public DataFileType DataFileType { get; private set; }

        /// <summary>
        /// Gets the multiplication factor for the timestamp values.
        /// </summary>
        /// <value>
        /// The multiplication factor.
        /// </value>
        public TimestampMultiplicationFactor TimestampMultiplicationFactor { get; private set; }

        /// <summary>
        /// Gets the time offset which represents a deviation from UTC time specified in minutes.
        /// </summary>
        /// <value>
        /// The time offset.
        /// </value>
        public TimeOffset TimeOffset { get; private set; }

        /// <summary>
        /// Gets the time quality mark.
        /// </summary>
        /// <value>
        /// The time quality mark.
        /// </value>
        public TimeQualityMark TimeQualityMark { get; private set; }
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the comtrade version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public int Version
        {
            get
            {
                return _version;
            }

            // Setting Version cascades to GeneralInfo and to every channel, which keeps their
            // revision-dependent formats consistent.
            set
            {
                if (value < MinVersion)
                    throw new ArgumentOutOfRangeException("value",
                        string.Format(Properties.Resources.ArgumentOutOfRange_ComtradeVersionLessThenMin,
                            MinVersion));
                if (value > MaxVersion)
                    throw new ArgumentOutOfRangeException("value",
                        string.Format(Properties.Resources.ArgumentOutOfRange_ComtradeVersionMoreThenMax,
                            MaxVersion));

                _version = value;

                if (GeneralInfo != null)
                    GeneralInfo.RevYear = value;

                if (AnalogChannels != null)
                {
                    foreach (var analogChannel in AnalogChannels)
                    {
                        analogChannel.Version = value;
                    }
                }

                if (DigitalChannels != null)
                {
                    foreach (var digitalChannel in DigitalChannels)
                    {
                        digitalChannel.Version = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of the dat file binary.
        /// </summary>
        /// <value>
        /// The dat file binary size.
        /// </value>
        public long BinaryFileByteCount { get; internal set; }

        /// <summary>
        /// Gets or sets the timestamps.
        /// </summary>
        /// <value>
        /// The timestamps.
        /// </value>
        public IList<decimal?> Timestamps { get; set; }

        /// <summary>
        /// Gets the file separator.
        /// </summary>
        /// <returns></returns>
        public string GetFileSeparator()
        {
            return "--- file type: CFG ---";
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The counts are refreshed from the arrays before writing, so channels added or
            // removed after loading are reflected in the header.
            TotalChannels.CountA = AnalogChannels.Length;
            TotalChannels.CountD = DigitalChannels.Length;

            var sb = new StringBuilder();

            sb.Append(GeneralInfo);
            sb.Append(TotalChannels);

            foreach (var channel in AnalogChannels)
            {
                sb.Append(channel);
            }

            foreach (var channel in DigitalChannels)
            {
                sb.Append(channel);
            }

            sb.Append(LineFrequency);
            sb.Append(SamplingFrequency);

            // Timestamp output carries no line ending of its own here, so one is added after each.
            sb.Append(StartPoint);
            sb.Append(NewLine);

            sb.Append(TriggerPoint);
            sb.Append(NewLine);

            sb.Append(DataFileType);

            // The optional lines follow the same revision thresholds as parsing, so the output
            // reads back with the same line count.
            if (Version >= DefaultVersion)
            {
                sb.Append(TimestampMultiplicationFactor);
            }

            if (Version >= 2013)
            {
                sb.Append(TimeOffset);
                sb.Append(TimeQualityMark);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Determines whether specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The specified object.</param>
        /// <returns>Value indicating whether specified object is equal to the current object.</returns>
        public override bool Equals(object obj)
        {
            var config = obj as CfgLayout;

            if (config == null)
                return false;

            return
                GeneralInfo.Equals(config.GeneralInfo) &&
                TotalChannels.Equals(config.TotalChannels) &&
                AnalogChannels.Length.Equals(config.AnalogChannels.Length) &&
                config.AnalogChannels.SequenceEqual(AnalogChannels) &&
                config.DigitalChannels.SequenceEqual(DigitalChannels) &&
                LineFrequency.Lf.Equals(config.LineFrequency.Lf) &&
                SamplingFrequency.Equals(config.SamplingFrequency) &&
                StartPoint.Equals(config.StartPoint) &&
                TriggerPoint.Equals(config.TriggerPoint) &&
                DataFileType.Ft.Equals(config.DataFileType.Ft) &&
                TimestampMultiplicationFactor.Timemult.Equals(config.TimestampMultiplicationFactor.Timemult);
        }

        /// <summary>
        /// Calculates the minimum and maximum of the value of the effective (Root Mean Square, RMS) values of the analog channels.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        /// <returns></returns>
        public Tuple<double, double> CalculateAnalogMinAndMaxRmsValues(Func<AnalogChannel, bool> predicate)
        {
            double minRmsValue = double.NaN;
            double maxRmsValue = double.NaN;

            if (this.SamplingFrequency == null ||
                this.SamplingFrequency.NRates < 1 ||
                Math.Abs(this.LineFrequency.Lf) < double.Epsilon ||
                !this.AnalogChannels.Any())
                return Tuple.Create(minRmsValue, maxRmsValue);

            // The smallest-EndSamp rate is checked here, but each channel selects its rate again
            // inside its own calculation.
            SampleRate sampleRate =
                this.SamplingFrequency.Samplings.OrderBy(s => s.EndSamp)
                    .FirstOrDefault();

            if (sampleRate != null)
            {
                var channels = this.AnalogChannels.Where(predicate).ToList();

                if (channels.Any())
                {
                    var rmsValues =
                        channels.Select(c => c.CalculateMinAndMaxRmsValues(this.LineFrequency.Lf, this.SamplingFrequency))
                            .ToArray();

                    if (rmsValues.Any())
                    {
                        // The minimum and maximum are taken across channels. A channel that
                        // returned NaN does not lower or raise the result, since NaN values
                        // are skipped.
                        minRmsValue = rmsValues.Select(min => min.Item1).Where(v => !double.IsNaN(v))
                            .DefaultIfEmpty(double.NaN).Min();
                        maxRmsValue = rmsValues.Max(max => max.Item2);
                    }
                }
            }

            return Tuple.Create(minRmsValue, maxRmsValue);
        }

        /// <summary>
        /// Calculates the minimum and maximum of the value of the effective (Root Mean Square, RMS) values of the analog channels.
        /// </summary>
        /// <returns></returns>
        public Tuple<double, double> CalculateAnalogMinAndMaxRmsValues()
        {
            return CalculateAnalogMinAndMaxRmsValues(a => true);
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            AnalogChannels = null;
            DigitalChannels = null;
            GeneralInfo = null;
            LineFrequency = null;
            TimeQualityMark = null;
            TimeOffset = null;
            TimestampMultiplicationFactor = null;
            SamplingFrequency.Dispose();
        }

        #endregion
    }
}
