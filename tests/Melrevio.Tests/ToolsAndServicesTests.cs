/*
 * Exercises the ToolsAndServices helpers end to end. Each frame crypter must round-trip a sample
 * frame between two instances built from the same password. An oscillogram built in memory is
 * written as COMTRADE files and read back by the Comtrade reader. The log service is checked both
 * for its numbered in-memory records and for what reaches an NLog target, and program settings are
 * saved and reloaded. ProgramSettings and LogService are static, so each test sets every piece of
 * state it later reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;
using ToolsAndServices;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>018 ToolsAndServices: frame crypters, oscillogram to COMTRADE, the log, settings.</summary>
    public class ToolsAndServicesTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "tools-tests-" + Guid.NewGuid().ToString("N"));

        // a frame as HFT_TCP_Connection sends it: command byte, length, payload
        private static readonly byte[] Frame = { 0x10, 0x05, 0x01, 0x02, 0x03, 0xFE, 0x00, 0x7F, 0x80, 0x81, 0x55, 0xAA, 0x33, 0x44, 0x99, 0x11, 0x22 };

        public ToolsAndServicesTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Theory]
        [InlineData(CryptAlgorithm.None)]
        [InlineData(CryptAlgorithm.DES)]
        [InlineData(CryptAlgorithm.GammaStream)]
        public void A_frame_encrypted_by_one_side_is_decrypted_by_the_other(CryptAlgorithm algorithm)
        {
            // Two separate instances stand for the two ends of the link, so the round trip cannot
            // rely on state kept inside one object.
            IDataCrypter sender = Crypter(algorithm, "pass 123"), receiver = Crypter(algorithm, "pass 123");
            Assert.Equal(algorithm, sender.Algorithm);

            var wire = sender.Encrypt(Frame);
            Assert.Equal(Frame, receiver.Decrypt(wire));
            // Only real algorithms must change the leading bytes, and the None crypter is not
            // checked for this.
            if (algorithm != CryptAlgorithm.None)
                Assert.NotEqual(Frame, wire.Take(Frame.Length).ToArray());
        }

        /// <summary>
        /// Anything other than DES and GammaStream, None included, gets the password-less
        /// NoneDataCrypter.
        /// </summary>
        private static IDataCrypter Crypter(CryptAlgorithm algorithm, string password)
        {
            switch (algorithm)
            {
                case CryptAlgorithm.DES: return DESDataCrypter.GetInstance(password);
                case CryptAlgorithm.GammaStream: return GammaDataCrypter.GetInstance(password);
                default: return NoneDataCrypter.GetInstance();
            }
        }

        [Fact]
        public void Gamma_frames_carry_a_fresh_nonce_and_need_the_same_password()
        {
            var crypter = GammaDataCrypter.GetInstance("secret");
            var first = crypter.Encrypt(Frame);
            var second = crypter.Encrypt(Frame);
            // 4 nonce bytes in front of the payload, a new nonce for every frame
            Assert.Equal(Frame.Length + 4, first.Length);
            // Equal frames encrypt differently because each one carries its own nonce.
            Assert.NotEqual(first, second);
            Assert.Equal(Frame, crypter.Decrypt(second));
            // Decrypting the older frame after the newer one still works, so decryption takes the
            // nonce from the frame and not from the crypter's state.
            Assert.Equal(Frame, crypter.Decrypt(first));
            // Passwords are case-sensitive, and a wrong one gives wrong bytes here rather than an
            // exception.
            Assert.NotEqual(Frame, GammaDataCrypter.GetInstance("Secret").Decrypt(first));

            // a frame longer than one 16-byte gamma block uses the next rounds of the gamma
            var longFrame = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
            // The 100 bytes take seven 16-byte gamma blocks: six full ones (96 bytes) and 4 bytes
            // of the seventh.
            Assert.Equal(longFrame, crypter.Decrypt(crypter.Encrypt(longFrame)));
        }

        [Fact]
        public void Des_frames_are_padded_to_blocks_and_refuse_another_password()
        {
            var wire = DESDataCrypter.GetInstance("secret").Encrypt(Frame);
            // For the 17-byte frame this means at least 24 bytes on the wire.
            Assert.Equal(0, wire.Length % 8);
            Assert.True(wire.Length > Frame.Length);
            // Decrypting under another key is expected to throw a CryptographicException or a
            // subclass of it, not to return garbage.
            Assert.ThrowsAny<CryptographicException>(() => DESDataCrypter.GetInstance("other").Decrypt(wire));
            Assert.Equal("text", FuncHelper.DecryptDES(FuncHelper.EncryptDES("text", "k"), "k"));
        }

        [Fact]
        public void Oscillogram_written_by_ComtradeCreater_is_read_by_Comtrade()
        {
            // as HFTTerminal saves a transceiver oscillogram
            var creater = new ComtradeCreater
            {
                TermName = "HFT-1", TermID = "42", SampleRatesCount = 1, SampleRate = 1000,
                StartDateTime = new DateTime(2024, 3, 5, 7, 8, 9, 10), TriggerDateTime = new DateTime(2024, 3, 5, 7, 8, 9, 20)
            };
            // The multiplier 0.5 turns the stored values 0, 10 and 20 into the 0, 5 and 10 read
            // back below.
            creater.AddAnalogChannel(new AnalogChannelDescription { ChannelNum = 1, ChannelID = "Uout", Unit = "V", Multiplier = 0.5f, Min = -100, Max = 100 });
            creater.AddDiscreteChannel(new DiscreteChannelDescription { ChannelNum = 1, ChannelID = "Tx" });
            // Samples 1000 microseconds apart match the 1000 Hz rate. Each carries one analog
            // value, i times 10, and one discrete value that is true only for the middle sample.
            for (uint i = 0; i < 3; i++)
                creater.Samples.Add(new Sample { Microseconds = i * 1000, Values = { new SampleValue { Value = (int)i * 10 }, new SampleValue { Value = i == 1 } } });

            var cfg = Path.Combine(_dir, "hft.cfg");
            creater.CreateComtradeFiles(cfg);

            // The reader opens the record from the same .cfg path the writer was given, and it is
            // disposed after the checks.
            using (var record = new global::Comtrade.Comtrade(cfg))
            {
                var layout = record.CfgLayout;
                Assert.Equal(2013, layout.Version);
                Assert.Equal("HFT-1", layout.GeneralInfo.StationName);
                Assert.Equal(new[] { 0.0, 5.0, 10.0 }, layout.AnalogChannels.Single().AValues.ToArray());
                Assert.Equal(new bool?[] { false, true, false }, layout.DigitalChannels.Single().DValues.ToArray());
                // The trigger keeps its own time, 10 ms after the start time, rather than the
                // start time.
                Assert.Equal(new DateTime(2024, 3, 5, 7, 8, 9, 20), layout.TriggerPoint.ToDateTime());
                Assert.Equal(3, layout.TimeOffset.TimeHours);
            }
        }

        [Fact]
        public void Log_keeps_records_for_clients_and_hands_errors_to_the_log_file()
        {
            // The memory target stores every rendered line as level|message, which shows what is
            // handed to the log file.
            var target = new MemoryTarget { Layout = "${level}|${message}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(target);
            Logging.Init(new LogFactory(config).GetLogger("tools-tests"));
            // Clearing first makes the record numbers start at #1 whatever earlier tests logged.
            LogService.ClearLogs();

            LogService.LogInfo("connected");
            LogService.LogError("checksum", new InvalidDataException("bad crc"));
            LogService.LogError("timeout");

            // With arguments (1, 0) only the two errors come back, numbered in logging order, and
            // the info record is not among them.
            var page = LogService.GetLogs(1, 0);
            Assert.Equal(2, page.Count);
            Assert.StartsWith("#1|Error|", page[0]);
            // An exception's message is appended to the text after a colon.
            Assert.Contains("checksum: bad crc", page[0]);
            Assert.StartsWith("#2|Error|", page[1]);
            Assert.Single(LogService.GetLogs(0, 1));
            // All three messages reach the NLog target, the info one included. Index 1, the error
            // with an exception, is not compared.
            Assert.Equal(new[] { "Info|connected", "Error|timeout" }, new[] { target.Logs[0], target.Logs[2] });
        }

        [Fact]
        public void Settings_saved_for_an_application_are_loaded_back()
        {
            ProgramSettings.AppName = _dir; // an absolute name keeps the file in the test folder
            ProgramSettings.WinSize = new System.Drawing.Size(800, 600);
            ProgramSettings.CurrentLanguage = "en";
            ProgramSettings.SetValue("COM3", 0);
            ProgramSettings.SaveAs(Path.Combine(_dir, "AppSettings.xml"));

            ProgramSettings.WinSize = new System.Drawing.Size(1, 1);
            ProgramSettings.CurrentLanguage = "ru";
            // Every value is overwritten before Load, so the asserts can pass only if Load reads
            // the saved file back.
            ProgramSettings.SetValue(string.Empty, 0);
            ProgramSettings.Load();

            Assert.Equal(new System.Drawing.Size(800, 600), ProgramSettings.WinSize);
            Assert.Equal("en", ProgramSettings.CurrentLanguage);
            Assert.Equal("COM3", ProgramSettings.GetValue(0));
            // A slot that was never set reads as an empty string.
            Assert.Equal(string.Empty, ProgramSettings.GetValue(5));
        }

        [Fact]
        public void Julian_clock_counts_become_dates()
        {
            // the transceiver clock counts seconds from 1 Jan 1970; the date goes through the Julian day number
            Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 0), FuncHelper.FromJulianDate(0));
            // One day plus 3661 seconds (1 h 1 min 1 s), with 500 passed as the milliseconds.
            Assert.Equal(new DateTime(1970, 1, 2, 1, 1, 1, 500), FuncHelper.FromJulianDate(86400 + 3661, 500));
            Assert.Equal(new DateTime(2024, 3, 5, 23, 59, 59), FuncHelper.FromJulianDate(1709683199));
            // A leap day checks that the Julian-day conversion handles 29 February.
            Assert.Equal(new DateTime(2024, 2, 29, 12, 0, 0), FuncHelper.FromJulianDate(1709208000));
        }
    }
}
