/*
 * Loads sample records through a DatReader into the channel lists and timestamp list of a shared
 * CfgLayout, and writes those values back out as COMTRADE data records in ASCII, 16-bit binary,
 * 32-bit binary or 32-bit float form. Load turns raw values into physical ones with raw * A + B,
 * and each writer reverses this with (value - B) / A. Load has to run before any writer, because
 * the writers loop over Timestamps.Count and use that index into every channel's AValues and
 * DValues. The separator text made by GetFileSeparator is the header line that DatReader.Open
 * searches for in a combined file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Linq;
using Comtrade.Properties;

namespace Comtrade
{
    public class DatLayout : IDisposable
    {
        /// <summary>
        /// Number of digital channels packed into one 16-bit status word in binary records.
        /// </summary>
        private const int WordLength = 16;
        private readonly CfgLayout _cfgLayout;
        private Encoding _encoding;
        private readonly string _datFileName;

        /// <summary>
        /// Same text that GetFileSeparator returns for an ASCII layout.
        /// </summary>
        public static string CffAsciiSeparator = "--- file type: DAT ASCII ---";

        /// <summary>
        /// Leaves the file name null, so a layout built this way can write records but Load cannot
        /// read. DatReader's constructor throws InvalidOperationException when the name is null.
        /// </summary>
        public DatLayout(CfgLayout cfgLayout)
            : this(cfgLayout, Encoding.UTF8)
        {
        }

        public DatLayout(CfgLayout cfgLayout, Encoding encoding)
        {
            if (encoding == null) throw new ArgumentNullException("encoding");
            if (cfgLayout == null) throw new ArgumentNullException("cfgLayout");
            _cfgLayout = cfgLayout;
            _encoding = encoding;
        }

        public DatLayout(CfgLayout cfgLayout, string datFileName) : this(cfgLayout, datFileName, Encoding.UTF8)
        {
        }

        public DatLayout(CfgLayout cfgLayout, string datFileName, Encoding encoding)
        {
            if (string.IsNullOrWhiteSpace(datFileName)) throw new InvalidOperationException(Resources.InvalidOperation_InvalidDatFilePath);
            if (!File.Exists(datFileName)) throw new FileNotFoundException(string.Format(Resources.FileNotFound_DatNotFound, datFileName));
            if (encoding == null) throw new ArgumentNullException("encoding");
            _cfgLayout = cfgLayout;
            _datFileName = datFileName;
            _encoding = encoding;
        }

        public Encoding Encoding
        {
            get { return _encoding; }
            set
            {
                if (_encoding == null) throw new ArgumentNullException("Encoding");
                _encoding = value;
            }
        }

        /// <summary>
        /// Метод загрузки данных
        /// </summary>
        public void Load()
        {
            // Rates are sorted by their last sample number so that the first rate whose EndSamp is
            // at least a sample's N is the segment that holds that sample.
            var samplings = _cfgLayout.SamplingFrequency.Samplings.OrderBy(s => s.EndSamp).ToList();
            double timestamp = 0;
            var times = new List<decimal?>();
            // True when at least one rate is given, except when the only rate is zero. A single
            // zero rate means the timestamps are taken from the file. For example, one rate of 0
            // Hz gives false, while rates of 1000 Hz and 500 Hz give true.
            bool isNotFirstRate = samplings.Count > 0 && (samplings.Count == 1 && Math.Abs(samplings[0].Samp) < double.Epsilon ? 0 : samplings.Count) > 0;
            bool isNanoSeconds = _cfgLayout.StartPoint.BasicTimeUnit == BasicTimeUnit.Nanoseconds;

            // The reader's stream is disposed when the block ends, even if reading throws partway
            // through.
            using (var reader = new DatReader(_datFileName, _cfgLayout, _encoding))
            {
                reader.Open();
                DataSample dataSample;

                do
                {
                    dataSample = reader.ReadNextSample();
                    if (dataSample != null)
                    {
                        if (isNotFirstRate)
                        {
                            // For example, with segments (1000 Hz, EndSamp 100) and (500 Hz,
                            // EndSamp 300), sample 150 gets 500 Hz, so the next timestamp is 0.002
                            // s later. A sample past the last EndSamp matches no segment. Such a
                            // sample, or one in a segment with a rate of zero or less, gets no
                            // timestamp entry, but its channel values are still added below.
                            var rate = samplings.FirstOrDefault(r => dataSample.N <= r.EndSamp);
                            if (rate != null)
                            {
                                if (rate.Samp > 0)
                                {
                                    // The time is recorded before the step is added, so the first
                                    // sample is at 0 s. Rounding is to 6 decimals for microseconds
                                    // and 9 for nanoseconds.
                                    double newts = 1 / rate.Samp;
                                    times.Add((decimal)Math.Round(timestamp, isNanoSeconds ? 9 : 6));
                                    timestamp += newts;
                                }
                            }
                        }
                        else
                        {
                            // File timestamps are in the base time unit scaled by the time
                            // multiplier, so they are multiplied by it and divided to give
                            // seconds; for example 2500 in microseconds with a multiplier of 1
                            // becomes 0.0025. A missing timestamp stays null.
                            times.Add(dataSample.Timestamp != null ? (dataSample.Timestamp.HasValue ? (decimal)dataSample.Timestamp.Value : (decimal?)null) * (_cfgLayout.TimestampMultiplicationFactor?.Timemult ?? 1m) / (isNanoSeconds ? 1000000000m : 1000000) : (decimal?)null);
                        }

                        // Each sample adds one value to every channel. For example, raw 100 with A
                        // = 0.5 and B = 2 gives 52.
                        for (int i = 0; i < _cfgLayout.AnalogChannels.Length; i++)
                        {
                            var channel = _cfgLayout.AnalogChannels[i];
                            channel.AValues.Add(dataSample.AValues[i] * channel.A + channel.B);
                        }

                        for (int i = 0; i < _cfgLayout.DigitalChannels.Length; i++)
                        {
                            _cfgLayout.DigitalChannels[i].DValues.Add(dataSample.DValues[i]);
                        }
                    }
                }
                while (dataSample != null);
            }

            // Timestamps is set only after the whole file has been read, so writers see either the
            // old list or the complete new one.
            _cfgLayout.Timestamps = times;
        }

        /// <summary>
        /// Метод записи данных в ASCII-файл
        /// </summary>
        /// <param name="output">Выходной поток</param>
        public void WriteRecordsAscii(StreamWriter output)
        {
            // Each writer accepts only the data file type it produces and throws ArgumentException
            // for any other.
            if (_cfgLayout.DataFileType.Ft != FileType.Ascii) throw new ArgumentException(string.Format(Resources.Argument_BadDatFileType, FileType.Ascii, _cfgLayout.DataFileType.Ft));

            for (int i = 0; i < _cfgLayout.Timestamps.Count; i++)
            {
                var sb = new StringBuilder();
                // Samples are numbered 1, 2, 3 … by position, not by the N read from the file.
                sb.Append(i + 1);
                sb.Append(',');

                if (_cfgLayout.Timestamps[i].HasValue)
                {
                    // Seconds are turned back into file units. Any base unit other than
                    // microseconds scales by 1e9. For example, 0.0025 s in microseconds with
                    // Timemult 1 gives 2500. Unlike Load, this step reads
                    // TimestampMultiplicationFactor directly, so it must be set.
                    decimal m = _cfgLayout.StartPoint.BasicTimeUnit == BasicTimeUnit.Microseconds ? 1000000 : 1000000000;
                    sb.Append((long)Math.Round(_cfgLayout.Timestamps[i].Value * m / _cfgLayout.TimestampMultiplicationFactor.Timemult));
                }
                else
                {
                    // A missing timestamp leaves the field empty between its two commas.
                    sb.Append(string.Empty);
                }

                sb.Append(',');

                foreach (var channel in _cfgLayout.AnalogChannels)
                {
                    // A NaN value is written as an empty field.
                    if (!Double.IsNaN(channel.AValues[i]))
                    {
                        double val = channel.AValues[i];
                        val -= channel.B;
                        // When A is zero, only the offset B is removed. For example, 52 with A =
                        // 0.5 and B = 2 gives 100.
                        if (channel.A != 0)
                            val /= channel.A;

                        // The invariant culture keeps the decimal point as '.' whatever the
                        // machine's regional settings.
                        sb.Append(val.ToString("G12", CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        sb.Append(string.Empty);
                    }

                    sb.Append(',');
                }

                // Each digital value is written as "1" or "0", and a null value as an empty field.
                foreach (var channel in _cfgLayout.DigitalChannels)
                {
                    if (channel.DValues[i].HasValue)
                    {
                        sb.Append(channel.DValues[i].Value ? "1" : "0");
                    }
                    else
                    {
                        sb.Append(string.Empty);
                    }

                    sb.Append(',');

                }

                // Every field is followed by a comma, so the last one is removed before the line
                // is written.
                sb.Remove(sb.Length - 1, 1);
                output.WriteLine(sb.ToString());
            }
        }

        /// <summary>
        /// Метод записи данных в бинарный файл
        /// </summary>
        /// <param name="output">Выходной поток</param>
        public void WriteRecordsBinary(Stream output)
        {
            // Binary records hold a 4-byte number, a 4-byte timestamp, 2 bytes per analog channel
            // and 2 bytes per group of up to 16 digital channels, in BitConverter's platform byte
            // order.
            if (_cfgLayout.DataFileType.Ft != FileType.Binary) throw new ArgumentException(string.Format(Resources.Argument_BadDatFileType, FileType.Binary, _cfgLayout.DataFileType.Ft));

            for (int i = 0; i < _cfgLayout.Timestamps.Count; i++)
            {
                output.Write(BitConverter.GetBytes(i + 1), 0, 4);

                if (_cfgLayout.Timestamps[i].HasValue)
                {
                    decimal m = _cfgLayout.StartPoint.BasicTimeUnit == BasicTimeUnit.Microseconds ? 1000000 : 1000000000;
                    // Unlike the ASCII writer, the scaled timestamp is truncated by the cast, not
                    // rounded.
                    output.Write(BitConverter.GetBytes((uint)(_cfgLayout.Timestamps[i].Value * m / _cfgLayout.TimestampMultiplicationFactor.Timemult)), 0, 4);
                }
                else
                {
                    // uint.MaxValue marks a missing timestamp.
                    output.Write(BitConverter.GetBytes(uint.MaxValue), 0, 4);
                }

                foreach (var channel in _cfgLayout.AnalogChannels)
                {
                    if (!Double.IsNaN(channel.AValues[i]))
                    {
                        double val = channel.AValues[i];
                        val -= channel.B;
                        // This reverses Load's raw * A + B to get back the raw file value.
                        val /= channel.A;
                        // The value is rounded before the cast to short, and values outside the
                        // short range do not keep their size. NaN is written as short.MinValue.
                        output.Write(BitConverter.GetBytes((short)Math.Round(val)), 0, 2);
                    }
                    else
                    {
                        output.Write(BitConverter.GetBytes(short.MinValue), 0, 2);
                    }
                }

                // index is a counter captured by the GroupBy key and increases once per channel.
                // It is declared inside the record loop so that each record's grouping starts
                // again at 0.
                var index = 0;
                // Channels are taken 16 at a time, and channel j of a group sets bit j of its
                // word, with a null value counted as 0. For example, 18 channels give two words,
                // and the 17th channel is bit 0 of the second word. With no digital channels,
                // nothing is written.
                var words = _cfgLayout.DigitalChannels
                                      .Select(channel => channel.DValues[i].HasValue && channel.DValues[i].Value ? 1 : 0)
                                      .GroupBy(_ => index++ / WordLength)
                                      .Select(group => group.Select((bit, j) => bit << j))
                                      .Select(group => group.Aggregate<int, ushort>(0, (word, bit) => (ushort)(word | bit)))
                                      .ToArray();

                foreach (var word in words)
                {
                    output.Write(BitConverter.GetBytes(word), 0, 2);
                }
            }
        }

        /// <summary>
        /// Метод записи данных в 32-битный бинарный файл
        /// </summary>
        /// <param name="output">Выходной поток</param>
        public void WriteRecordsBinary32(Stream output)
        {
            // 32-bit binary records have the same layout as 16-bit binary ones, except that each
            // analog value takes 4 bytes.
            if (_cfgLayout.DataFileType.Ft != FileType.Binary32) throw new ArgumentException(string.Format(Resources.Argument_BadDatFileType, FileType.Binary32, _cfgLayout.DataFileType.Ft));

            for (int i = 0; i < _cfgLayout.Timestamps.Count; i++)
            {
                output.Write(BitConverter.GetBytes(i + 1), 0, 4);

                if (_cfgLayout.Timestamps[i].HasValue)
                {
                    decimal m = _cfgLayout.StartPoint.BasicTimeUnit == BasicTimeUnit.Microseconds ? 1000000 : 1000000000;
                    output.Write(BitConverter.GetBytes((uint)(_cfgLayout.Timestamps[i].Value * m / _cfgLayout.TimestampMultiplicationFactor.Timemult)), 0, 4);
                }
                else
                {
                    output.Write(BitConverter.GetBytes(uint.MaxValue), 0, 4);
                }

                foreach (var channel in _cfgLayout.AnalogChannels)
                {
                    if (!Double.IsNaN(channel.AValues[i]))
                    {
                        double val = channel.AValues[i];
                        val -= channel.B;
                        val /= channel.A;
                        // The value is rounded to the nearest whole number before the cast to a
                        // 4-byte int.
                        output.Write(BitConverter.GetBytes((int)Math.Round(val)), 0, 4);
                    }
                    else
                    {
                        // NaN is written as int.MinValue.
                        output.Write(BitConverter.GetBytes(int.MinValue), 0, 4);
                    }
                }

                // Digital channels are packed exactly as in WriteRecordsBinary.
                var index = 0;
                var words = _cfgLayout.DigitalChannels
                                      .Select(channel => channel.DValues[i].HasValue && channel.DValues[i].Value ? 1 : 0)
                                      .GroupBy(_ => index++ / WordLength)
                                      .Select(group => group.Select((bit, j) => bit << j))
                                      .Select(group => group.Aggregate<int, ushort>(0, (word, bit) => (ushort)(word | bit)))
                                      .ToArray();

                foreach (var word in words)
                {
                    output.Write(BitConverter.GetBytes(word), 0, 2);
                }
            }
        }

        /// <summary>
        /// Метод записи данных в бинарный файл с плавающей точкой
        /// </summary>
        /// <param name="output">Выходной поток</param>
        public void WriteRecordsFloat32(Stream output)
        {
            // Float records keep the binary layout, with each analog value stored as a 4-byte IEEE
            // single.
            if (_cfgLayout.DataFileType.Ft != FileType.Float32) throw new ArgumentException(string.Format(Resources.Argument_BadDatFileType, FileType.Float32, _cfgLayout.DataFileType.Ft));

            for (int i = 0; i < _cfgLayout.Timestamps.Count; i++)
            {
                output.Write(BitConverter.GetBytes(i + 1), 0, 4);

                if (_cfgLayout.Timestamps[i].HasValue)
                {
                    decimal m = _cfgLayout.StartPoint.BasicTimeUnit == BasicTimeUnit.Microseconds ? 1000000 : 1000000000;
                    output.Write(BitConverter.GetBytes((uint)(_cfgLayout.Timestamps[i].Value * m / _cfgLayout.TimestampMultiplicationFactor.Timemult)), 0, (4));
                }
                else
                {
                    output.Write(BitConverter.GetBytes(uint.MaxValue), 0, (4));
                }

                foreach (var channel in _cfgLayout.AnalogChannels)
                {
                    if (!Double.IsNaN(channel.AValues[i]))
                    {
                        double val = channel.AValues[i];
                        val -= channel.B;
                        val /= channel.A;
                        // No rounding is done here. The double is only narrowed to float
                        // precision.
                        output.Write(BitConverter.GetBytes((float)val), 0, (4));
                    }
                    else
                    {
                        // NaN is written as float.MinValue.
                        output.Write(BitConverter.GetBytes(float.MinValue), 0, (4));
                    }
                }

                // Digital channels are packed exactly as in WriteRecordsBinary.
                var index = 0;
                var words = _cfgLayout.DigitalChannels
                                      .Select(channel => channel.DValues[i].HasValue && channel.DValues[i].Value ? 1 : 0)
                                      .GroupBy(_ => index++ / WordLength)
                                      .Select(group => group.Select((bit, j) => bit << j))
                                      .Select(group => group.Aggregate<int, ushort>(0, (word, bit) => (ushort)(word | bit)))
                                      .ToArray();

                foreach (var word in words)
                {
                    output.Write(BitConverter.GetBytes(word), 0, 2);
                }
            }
        }

        /// <summary>
        /// Метод, возвращающий длину двоичного файла в байтах
        /// </summary>
        internal double GetBinaryFileLength(int bytesInSample = 2)
        {
            // Only the 2-byte and 4-byte analog value sizes are accepted.
            if (bytesInSample != 2 && bytesInSample != 4) throw new ArgumentException(Resources.Argument_InvalidAnalogChannelBytesCount);
            int anPerSample = _cfgLayout.AnalogChannels.Length;
            int dgPerSample = _cfgLayout.DigitalChannels.Length;
            // For example, 20 digital channels need Ceiling(20 / 16) = 2 words.
            double dwPerSample = Math.Ceiling(dgPerSample / (double)WordLength);
            // The length is bytes per record times the number of timestamps. Each record has a
            // 4-byte number, a 4-byte timestamp, the analog bytes and 2 bytes per digital word.
            // For example, 100 records with 3 two-byte analog channels and 20 digital channels
            // give 100 * (6 + 4 + 8) = 1800.
            return _cfgLayout.Timestamps.Count * (anPerSample * bytesInSample + 2 * dwPerSample + 4 + 4);
        }

        /// <summary>
        /// Возвращает разделитель файлов типа DAT.
        /// </summary>
        /// <returns>Разделитель файлов</returns>
        public string GetFileSeparator()
        {
            string str = string.Empty;
            // Binary layouts use 2 bytes per analog value, and Binary32 and Float32 use 4.
            if (_cfgLayout.DataFileType.Ft != FileType.Ascii)
            {
                // For example, this gives "--- file type: DAT BINARY: 1800 ---". DatReader.Open
                // parses the third colon-separated part of that line as the byte count.
                str = string.Format("BINARY: {0}", GetBinaryFileLength(_cfgLayout.DataFileType.Ft == FileType.Binary ? 2 : 4));
            }
            return string.Format("--- file type: DAT {0} ---", _cfgLayout.DataFileType.Ft == FileType.Ascii ? "ASCII" : str);
        }

        public void Dispose()
        {
            Encoding = null;
            // Disposing this object also disposes the CfgLayout it was given, so the caller must
            // not use that layout afterwards.
            if (_cfgLayout != null) _cfgLayout.Dispose();
        }
    }

}
