/*
 * Tests that a COMTRADE record written in each data format reads back unchanged, and the parsing
 * rules beneath it: A/B scaling, sample times from the rate or from the data file, refused
 * configuration files, timestamp units, trigger intervals, extension checks and bit packing. Each
 * test instance gets its own temporary folder, made in the constructor and removed in Dispose.
 * MakeRecord builds a small record in memory for the round trip. The other tests write
 * configuration and data text by hand and open it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Comtrade;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>003 Comtrade: write a record and read it back, and the rules that parsing rests on.</summary>
    public class ComtradeTests : IDisposable
    {
        /// <summary>
        /// A new name per instance, and xUnit makes a new instance for every test, so tests never
        /// share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "comtrade-tests-" + Guid.NewGuid().ToString("N"));

        public ComtradeTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Recursive, so it also removes the data files that SaveFiles writes beside the
            // configuration.
            Directory.Delete(_dir, true);
        }

        /// <summary>Builds a record the way 023 does: channels with A/B scaling, a rate, a trigger time.</summary>
        internal static global::Comtrade.Comtrade MakeRecord(FileType fileType, string station = "PS-1", double[] ia = null, bool[] trip = null, int rate = 1000)
        {
            // Four samples by default; trip must have as many values as ia, since the one rate
            // ends at ia.Length.
            ia = ia ?? new[] { 0.0, 1.5, -2.25, 3.0 };
            trip = trip ?? new[] { false, true, true, false };
            var cfg = new CfgLayout();
            cfg.GeneralInfo.StationName = station;
            cfg.GeneralInfo.RecDevId = "Term7";
            cfg.DataFileType.Ft = fileType;
            cfg.AnalogChannels = new[]
            {
                new AnalogChannel(cfg.Version)
                {
                    // The default values are all multiples of A (1.5 = 6 × 0.25, −2.25 = −9 ×
                    // 0.25, 3.0 = 12 × 0.25). With stored = raw × A + B, each one has a whole raw
                    // value, so even the integer formats can return them exactly.
                    An = 1, ChId = "Ia", Ph = "A", Ccbm = string.Empty, Uu = "A", A = 0.25, B = 0,
                    Min = -32767, Max = 32767, Primary = 600, Secondary = 5, Ps = 'S'
                }
            };
            cfg.DigitalChannels = new[] { new DigitalChannel(cfg.Version) { Dn = 1, ChId = "Trip", Ph = string.Empty, Ccbm = string.Empty, Y = false } };
            cfg.SamplingFrequency.NRates = 1;
            // A single rate whose EndSamp is the sample count covers the whole record.
            cfg.SamplingFrequency.Samplings = new[] { new SampleRate { Samp = rate, EndSamp = ia.Length } };
            cfg.StartPoint = new Timestamp(new DateTime(2024, 2, 1, 10, 0, 0));
            // The trigger is 2 ms after the start; the round trip checks that this millisecond
            // survives.
            cfg.TriggerPoint = new Timestamp(new DateTime(2024, 2, 1, 10, 0, 0, 2));
            // Sample i lies i / rate seconds after the start: at 1000 Hz that gives 0, 0.001,
            // 0.002 and 0.003, the list the round trip expects.
            cfg.Timestamps = ia.Select((v, i) => (decimal?)((decimal)i / rate)).ToList();
            foreach (var v in ia) cfg.AnalogChannels[0].AValues.Add(v);
            foreach (var d in trip) cfg.DigitalChannels[0].DValues.Add(d);
            // The data layout is built over the same cfg, so it sees the channel values added
            // above.
            return new global::Comtrade.Comtrade(cfg, new DatLayout(cfg, Encoding.UTF8), Encoding.UTF8);
        }

        /// <summary>
        /// Every data format runs with .cfg; Ascii and Binary also run with the single-file .cff
        /// form.
        /// </summary>
        [Theory]
        [InlineData(FileType.Ascii, ".cfg")]
        [InlineData(FileType.Binary, ".cfg")]
        [InlineData(FileType.Binary32, ".cfg")]
        [InlineData(FileType.Float32, ".cfg")]
        [InlineData(FileType.Ascii, ".cff")]
        [InlineData(FileType.Binary, ".cff")]
        public void Record_written_in_each_data_format_reads_back_the_same(FileType fileType, string extension)
        {
            var path = Path.Combine(_dir, "rec" + extension);
            // The writing record is disposed before the file is opened again, so the read depends
            // only on what was saved.
            using (var record = MakeRecord(fileType))
                record.SaveFiles(path, false, false);

            // Opened from the path alone, so the format comes from the saved configuration and not
            // from the writer.
            using (var back = new global::Comtrade.Comtrade(path, Encoding.UTF8))
            {
                var cfg = back.CfgLayout;
                Assert.Equal("PS-1", cfg.GeneralInfo.StationName);
                Assert.Equal(fileType, cfg.DataFileType.Ft);
                Assert.Equal("Ia", cfg.AnalogChannels.Single().ChId);
                Assert.Equal(new[] { 0.0, 1.5, -2.25, 3.0 }, cfg.AnalogChannels[0].AValues.ToArray());
                Assert.Equal(new bool?[] { false, true, true, false }, cfg.DigitalChannels.Single().DValues.ToArray());
                Assert.Equal(new DateTime(2024, 2, 1, 10, 0, 0, 2), cfg.TriggerPoint.ToDateTime());
                Assert.Equal(new decimal?[] { 0m, 0.001m, 0.002m, 0.003m }, cfg.Timestamps.ToArray());
            }
        }

        [Fact]
        public void Recorder_text_files_are_parsed_scaled_and_timed_by_their_rate()
        {
            var cfg = Path.Combine(_dir, "dev.cfg");
            // A 1999 configuration with one analog channel scaled by a = 0.5 and b = 1, one
            // digital channel, one rate of 2000 Hz for 3 samples, an ASCII data file and time
            // multiplier 1.
            File.WriteAllText(cfg, "Sub A,Rec 9,1999\r\n2,1A,1D\r\n1,Ua,A,,kV,0.5,1,0,-32767,32767,110,0.1,P\r\n1,Open,,,0\r\n50\r\n1\r\n2000,3\r\n" +
                                   "01/02/2024,10:00:00.000000\r\n01/02/2024,10:00:00.000500\r\nASCII\r\n1\r\n");
            // Rows hold the sample number, the time, the raw analog value and the digital state.
            // Scaled: 100 × 0.5 + 1 = 51, −4 × 0.5 + 1 = −1, 6 × 0.5 + 1 = 4.
            File.WriteAllText(Path.ChangeExtension(cfg, ".dat"), "1,0,100,0\r\n2,500,-4,1\r\n3,1000,6,1\r\n");

            using (var record = new global::Comtrade.Comtrade(cfg))
            {
                var layout = record.CfgLayout;
                Assert.Equal("Rec 9", layout.GeneralInfo.RecDevId);
                Assert.Equal(1999, layout.Version);
                // 'P' is read from the last field of the analog line.
                Assert.Equal('P', layout.AnalogChannels[0].Ps);
                // stored value = raw * a + b
                Assert.Equal(new[] { 51.0, -1.0, 4.0 }, layout.AnalogChannels[0].AValues.ToArray());
                Assert.Equal(new bool?[] { false, true, true }, layout.DigitalChannels[0].DValues.ToArray());
                // one rate in the file: times come from it (1/2000 s), not from the dat column
                Assert.Equal(new decimal?[] { 0m, 0.0005m, 0.001m }, layout.Timestamps.ToArray());
            }
        }

        /// <summary>
        /// The three cases are an empty file, a first line with an extra fourth field, and a .cff
        /// that opens with a data section.
        /// </summary>
        [Theory]
        [InlineData("empty.cfg", "")]
        [InlineData("fields.cfg", "A,B,1999,extra\r\n0,0A,0D\r\n")]
        [InlineData("wrong.cff", "--- file type: DAT ASCII ---\r\n1,0\r\n")]
        public void Configuration_files_that_break_the_layout_are_refused(string name, string content)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, content);
            // Broken content must fail with InvalidOperationException carrying a message. A
            // missing file fails differently, with FileNotFoundException, and every row checks
            // both.
            var ex = Assert.Throws<InvalidOperationException>(() => new CfgLayout(path));
            Assert.False(string.IsNullOrEmpty(ex.Message));
            Assert.Throws<FileNotFoundException>(() => new CfgLayout(Path.Combine(_dir, "missing.cfg")));
        }

        [Fact]
        public void Timestamps_pick_their_unit_from_the_fraction_and_refuse_bad_dates()
        {
            // Six fraction digits give microseconds and nine give nanoseconds. ToString writes the
            // same number of digits back.
            var micro = new Timestamp("01/02/2024,10:00:00.000002");
            var nano = new Timestamp("01/02/2024,10:00:00.000000200");
            Assert.Equal(BasicTimeUnit.Microseconds, micro.BasicTimeUnit);
            Assert.Equal(BasicTimeUnit.Nanoseconds, nano.BasicTimeUnit);
            Assert.Equal("01/02/2024,10:00:00.000002", micro.ToString());
            Assert.Equal("01/02/2024,10:00:00.000000200", nano.ToString());

            // the message comes from the embedded resources
            var ex = Assert.Throws<ArgumentOutOfRangeException>(() => new Timestamp("01/13/2024,10:00:00.000000"));
            // Only the presence of "12" is checked, so the wording of the message may change.
            Assert.Contains("12", ex.Message);
        }

        [Fact]
        public void Trigger_times_are_checked_against_the_first_one()
        {
            var t0 = new Timestamp(new DateTime(2024, 2, 1, 10, 0, 0));
            // With a limit of 5, a gap of 0.004 s passes and a gap of 0.006 s fails. An empty list
            // has no first time to measure from, so it throws.
            Assert.True(ComtradeOperations.TriggerTimeCheckInterval(new[] { t0, t0.AddSeconds(0.004m) }.ToList(), 5));
            Assert.False(ComtradeOperations.TriggerTimeCheckInterval(new[] { t0, t0.AddSeconds(0.006m) }.ToList(), 5));
            Assert.Throws<InvalidOperationException>(() => ComtradeOperations.TriggerTimeCheckInterval(new System.Collections.Generic.List<Timestamp>(), 5));
        }

        [Fact]
        public void Extension_checks_and_bit_packing_follow_their_rules()
        {
            // The match ignores case, and the extension must be given with its leading dot.
            Assert.True("C:/osc/REC.CFG".HasExtension(".cfg"));
            Assert.False("C:/osc/rec.cfg".HasExtension("cfg"));
            // The first element is bit 0: true, false, true gives 1 + 4 = 5.
            Assert.Equal(5, new[] { true, false, true }.ToShort());
            // Bit 15 is the sign bit of a short, so setting only that bit gives short.MinValue.
            Assert.Equal(short.MinValue, new[] { true }.Concat(new bool[15]).ToArray().ToShort());
            // More than 16 flags cannot fit in a short, so 17 flags are refused.
            var ex = Assert.Throws<ArgumentException>(() => new bool[17].ToShort());
            Assert.Contains("16", ex.Message);
        }

        [Fact]
        public void Numbered_text_data_files_are_read_in_turn_without_losing_a_sample()
        {
            var cfg = Path.Combine(_dir, "rec.cfg");
            // 1000 Hz for 4 samples with a = 1 and b = 0, so the stored values equal the raw ones.
            File.WriteAllText(cfg, "Sub A,Rec 9,1999\r\n2,1A,1D\r\n1,Ua,A,,kV,1,0,0,-32767,32767,110,0.1,P\r\n1,Open,,,0\r\n50\r\n1\r\n1000,4\r\n" +
                                   "01/02/2024,10:00:00.000000\r\n01/02/2024,10:00:00.000000\r\nASCII\r\n1\r\n");
            // Two samples in each numbered file: the four samples are split across .d00 and .d01.
            File.WriteAllText(Path.Combine(_dir, "rec.d00"), "1,0,10,0\r\n2,1000,20,1\r\n");
            File.WriteAllText(Path.Combine(_dir, "rec.d01"), "3,2000,30,1\r\n4,3000,40,0\r\n");

            // The first numbered file is named explicitly; all four values must still arrive, so
            // reading goes on into .d01.
            using (var record = new global::Comtrade.Comtrade(cfg, Path.Combine(_dir, "rec.d00")))
            {
                Assert.Equal(new[] { 10.0, 20.0, 30.0, 40.0 }, record.CfgLayout.AnalogChannels[0].AValues.ToArray());
                Assert.Equal(new bool?[] { false, true, true, false }, record.CfgLayout.DigitalChannels[0].DValues.ToArray());
            }
        }

        [Fact]
        public void Data_file_times_are_scaled_by_the_time_multiplier()
        {
            var cfg = Path.Combine(_dir, "mult.cfg");
            // Zero rates (the "0,3" line gives rate 0 and 3 samples) and a time multiplier of 2 on
            // the last line.
            File.WriteAllText(cfg, "Sub A,Rec 9,1999\r\n2,1A,1D\r\n1,Ua,A,,kV,1,0,0,-32767,32767,110,0.1,P\r\n1,Open,,,0\r\n50\r\n0\r\n0,3\r\n" +
                                   "01/02/2024,10:00:00.000000\r\n01/02/2024,10:00:00.000000\r\nASCII\r\n2\r\n");
            // Times 0, 500 and 1000 µs × 2 give 0, 1000 and 2000 µs, which are the 0, 0.001 and
            // 0.002 s expected.
            File.WriteAllText(Path.ChangeExtension(cfg, ".dat"), "1,0,1,0\r\n2,500,2,1\r\n3,1000,3,1\r\n");

            using (var record = new global::Comtrade.Comtrade(cfg))
            {
                // no rate in the file: times come from the dat column, in µs times 2
                Assert.Equal(new decimal?[] { 0m, 0.001m, 0.002m }, record.CfgLayout.Timestamps.ToArray());
            }
        }
    }
}
