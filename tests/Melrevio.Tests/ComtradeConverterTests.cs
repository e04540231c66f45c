/*
 * Tests the path from terminal data to COMTRADE and its companion files: the INF sections written
 * from a record's configuration, the HDR trigger information matched against configuration matrix
 * rows, and the conversion of a raw terminal oscillogram. WriteOscillogram builds that raw file
 * byte by byte, so the converter's reading of header offsets, samples and the embedded CZG and LZG
 * parts runs on known values. A final test checks that INF numbers use a decimal point whatever
 * the thread culture.
 */
using System;
using System.Linq;
using System.Text;
using Comtrade;
using System.IO;
using Melrevio.Comtrade.DataModels.Hdr;
using Melrevio.Comtrade.DataModels.Inf;
using Melrevio.ConvertToComtrade;
using Melrevio.CZGLib.CZG;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>039 Melrevio.Comtrade: the INF sections 023 writes beside a converted oscillogram;
    /// 023 Melrevio.ConvertToComtrade: a terminal oscillogram converted to COMTRADE.</summary>
    public class ComtradeConverterTests
    {
        [Fact]
        public void InfFileDescriptionAndRecordInformationComeFromTheRecord()
        {
            using (var record = ComtradeTests.MakeRecord(FileType.Binary, "PS-9", rate: 2000))
            {
                // ToString yields the section as lines joined by Environment.NewLine, so splitting
                // on it gives one key=value entry per element, with the section header first.
                var lines = new PublicFileDescription(record.CfgLayout).ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal("[Public File_Description]", lines[0]);
                Assert.Contains("Station_Name=PS-9", lines);
                Assert.Contains("Recording_Device_ID=Term7", lines);
                Assert.Contains("Analog_Channel_Count=1", lines);
                Assert.Contains("Status_Channel_Count=1", lines);
                Assert.Contains("File_Type=BINARY", lines);
                Assert.Contains("Trigger_Time=01/02/2024,10:00:00.002", lines);

                // the record's current channel (unit "A") gives the current extremes; no voltage channel
                var info = new PublicRecordInformation(record.CfgLayout).ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal("[Public Record_Information]", info[0]);
                Assert.Contains("Source=BRADENEX-SP", info);
                // The line must have a value between "=" and " A"; an empty max_current would read
                // exactly "max_current= A".
                Assert.Contains(info, l => l.StartsWith("max_current=") && l.EndsWith(" A") && l != "max_current= A");
            }
        }
        [Fact]
        public void HdrTriggerInfoIsTheMatrixInputWhoseChannelRises()
        {
            var config = ReportsTests.CreateConfig();
            // the record's discrete channel "Trip" rises at sample 1 (1 ms at 1000 samples a second)
            config.Matrix.AddRow().Imos.Name = "Trip";
            using (var record = ComtradeTests.MakeRecord(FileType.Ascii))
            {
                var hdr = new HdrDataSource(config, record.CfgLayout);
                var info = Assert.Single(hdr.ImosInfos);
                Assert.Equal("Trip", info.TriggerCondition);
                // A rise at sample 1 at 1000 samples per second is 1/1000 = 0.001 s from the
                // start, and the trigger time is the start point moved on by that amount.
                Assert.Equal(0.001m, info.TimeFromStart);
                Assert.Equal(record.CfgLayout.StartPoint.AddSeconds(0.001m), info.ImosTriggerDt);
                Assert.Null(info.ElectricalEquipment);
            }
        }

        /// <summary>
        /// The terminal's oscillogram as OscillConverter reads it: the 128-byte header (OHeader), the
        /// samples (16-bit words: the analog words, then the discrete words), then the settings (DZG),
        /// the configuration (CZG) and the device library (LZG), each behind a 32-star separator.
        /// </summary>
        private static void WriteOscillogram(string path, DateTime start, short[][] samples, byte[] czg, byte[] lzg)
        {
            var separator = Encoding.ASCII.GetBytes(new string('*', 32));
            var header = new byte[128];
            Encoding.ASCII.GetBytes("Oscillogram").CopyTo(header, 0);
            BitConverter.GetBytes(start.Ticks).CopyTo(header, 16);
            Encoding.ASCII.GetBytes("2.0.0.2").CopyTo(header, 24);
            BitConverter.GetBytes((ushort)1).CopyTo(header, 32); // analog words
            BitConverter.GetBytes((ushort)1).CopyTo(header, 34); // discrete words
            BitConverter.GetBytes((uint)samples.Length).CopyTo(header, 42);
            // Each offset points at the separator in front of its part. With three samples of two
            // 16-bit words, DZG sits at 128 + 3*4 = 140. The empty DZG is only that separator, so
            // the CZG separator is at 172, and the LZG separator follows the CZG bytes at 204 +
            // czg.Length.
            uint dzgOffset = (uint)(128 + samples.Length * 4), czgOffset = dzgOffset + 32, lzgOffset = czgOffset + 32 + (uint)czg.Length;
            BitConverter.GetBytes(dzgOffset).CopyTo(header, 46);
            BitConverter.GetBytes(czgOffset).CopyTo(header, 50);
            BitConverter.GetBytes(lzgOffset).CopyTo(header, 54);
            BitConverter.GetBytes((ushort)128).CopyTo(header, 68);
            using (var file = new BinaryWriter(File.Create(path)))
            {
                file.Write(header);
                foreach (var sample in samples)
                    foreach (var word in sample) file.Write(word);
                file.Write(separator); // no settings file
                file.Write(separator);
                file.Write(czg);
                file.Write(separator);
                file.Write(lzg);
            }
        }

        [Fact]
        public void TerminalOscillogramConvertsToComtradeWithTheRecordedMatrixInputs()
        {
            var dir = Path.Combine(Path.GetTempPath(), "osc-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var config = ReportsTests.CreateConfig();
                config.Client.Name = "Bay 7";
                config.Client.DeliveryName = "North";
                foreach (var name in new[] { "Trip", "Start" })
                {
                    var imos = config.Matrix.AddRow().Imos;
                    imos.Name = name;
                    // Oscillography is switched on for both new rows; with it, they appear as the
                    // record's second and third discrete channels.
                    imos.Oscillography = true;
                }
                var czg = Path.Combine(dir, "bay7.czg");
                // The CZG is saved to disk so its bytes can be embedded in the oscillogram, along
                // with the library file the config refers to.
                config.SaveCzgTo(czg, true);
                var osc = Path.Combine(dir, "rec.osc");
                // discrete word: bit 0 the library's oscillograph start, bit 1 Trip, bit 2 Start
                WriteOscillogram(osc, new DateTime(2024, 3, 1, 12, 0, 0), new[] { new short[] { 0, 0 }, new short[] { 0, 2 }, new short[] { 0, 6 } },
                    File.ReadAllBytes(czg), File.ReadAllBytes(config.LZGConfig.FileName));

                string cfgFile = null;
                CzgConfigBase converted;
                // The callback captures the written cfg path. The converted config comes back
                // through out and is disposed at once, because only the files are checked.
                OscillConverter.Convert(osc, Path.Combine(dir, "out"), null, e => cfgFile = e.CfgFileName, true, out converted);
                converted.Dispose();

                // Output goes under a Comtrade subfolder, and the source extension is folded into
                // the name: rec.osc becomes rec_osc.cfg.
                Assert.Equal(Path.Combine(dir, "out", "Comtrade", "rec_osc.cfg"), cfgFile);
                using (var back = new global::Comtrade.Comtrade(cfgFile))
                {
                    var cfg = back.CfgLayout;
                    // The station name comes from the client's DeliveryName and the recording
                    // device from its Name; no analog channel appears in the result.
                    Assert.Equal("North", cfg.GeneralInfo.StationName);
                    Assert.Equal("Bay 7", cfg.GeneralInfo.RecDevId);
                    Assert.Empty(cfg.AnalogChannels);
                    Assert.Equal(new[] { config.Matrix.ImosList[0].Name, "Trip", "Start" }, cfg.DigitalChannels.Select(d => d.ChId.Trim()).ToArray());
                    Assert.Equal(new bool?[] { false, true, true }, cfg.DigitalChannels[1].DValues.ToArray());
                    Assert.Equal(new bool?[] { false, false, true }, cfg.DigitalChannels[2].DValues.ToArray());
                    // The trigger point equals the start written at header offset 16.
                    Assert.Equal(new DateTime(2024, 3, 1, 12, 0, 0), cfg.TriggerPoint.ToDateTime());
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TerminalOscillogramConvertedAsTheGateDoesGetsItsTextPart()
        {
            // the stand-in terminal's oscillogram, converted as the Gate's GateOscillManager converts it
            var dir = Path.Combine(Path.GetTempPath(), "osc-txt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var osc = Path.Combine(dir, "bay1.o01");
                // The input file is copied from the disk/OSCILL folder beside the test assembly,
                // so the conversion writes only into the temp folder.
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ComtradeConverterTests).Assembly.Location), "disk", "OSCILL", "bay1.o01"), osc);
                OscillConverter.ServerConvert(osc, dir, out var config, null, null);
                config.Dispose();
                // The text part is named like the cfg (bay1.o01 becomes bay1_o01.txt) and is read
                // in Windows code page 1251.
                var txt = File.ReadAllLines(Path.Combine(dir, "bay1_o01.txt"), Encoding.GetEncoding(1251));
                Assert.Equal("Дата, время, условия пуска", txt[0]);
                Assert.Contains("Перечень дискретных сигналов, изменивших свое состояние:", txt);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void InfFileDescriptionWritesItsNumbersWithAPointUnderARussianCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // ru-RU formats decimals with a comma, so the point in 16.7 and 1000.5 shows that
                // INF numbers are written independently of culture. The culture is restored in
                // finally for later tests on this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("ru-RU");
                using (var record = ComtradeTests.MakeRecord(FileType.Ascii))
                {
                    record.CfgLayout.LineFrequency.Lf = 16.7;
                    record.CfgLayout.SamplingFrequency.Samplings[0].Samp = 1000.5;
                    var lines = new PublicFileDescription(record.CfgLayout).ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                    Assert.Contains("Line_Frequency=16.7", lines);
                    Assert.Contains("Sample_Rate_#1=1000.5", lines);
                    // A whole multiplier is written with one decimal place, as 1.0 rather than 1.
                    Assert.Contains("Time_Multiplier=1.0", lines);
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
