using System;
using System.IO;
using System.Linq;
using System.Text;
using Melrevio.Registrator.MeasurementLoggerReader;
using Melrevio.Registrator.TermainalRegistratorReader;
using Xunit;

namespace Melrevio.Tests
{
    public class RegistratorTests
    {
        // One journal record of version 3.0.2.4: time stamp, time quality, event quality, group,
        // DWord offset, changed-bit mask, new state.
        private static byte[] Record(uint seconds, uint fraction, ushort group, uint dwordOffset, uint changed, uint state)
        {
            // The layout is: bytes 0–3 seconds, 4–6 fraction, 7 time quality, 8–9 event quality,
            // 10–11 group, 12–15 DWord offset, 16–19 changed mask and 20–23 state, all
            // little-endian.
            var buff = new byte[24];
            BitConverter.GetBytes(seconds).CopyTo(buff, 0);
            // Only the low three bytes of the fraction are written, so it is a 24-bit count and
            // bits above 23 are dropped. 1u << 23 is half of 2^24, which is 500 ms.
            buff[4] = (byte) fraction; buff[5] = (byte) (fraction >> 8); buff[6] = (byte) (fraction >> 16);
            // Bytes 7 to 9 take fixed values, and the tests expect them back unchanged from
            // TimeQuality and EventQuality.
            buff[7] = 0x0A;
            BitConverter.GetBytes((ushort) 0x4001).CopyTo(buff, 8);
            BitConverter.GetBytes(group).CopyTo(buff, 10);
            BitConverter.GetBytes(dwordOffset).CopyTo(buff, 12);
            BitConverter.GetBytes(changed).CopyTo(buff, 16);
            BitConverter.GetBytes(state).CopyTo(buff, 20);
            return buff;
        }

        [Fact]
        public void JournalRecordIsParsedWithItsTimeStampAndBits()
        {
            var regEvent = new RegistratorEvent_3_0_2_4();
            // 2020-01-01 00:00:00 UTC plus half a second; group Prc, word 2, bit 3 changed to 1.
            regEvent.Load(Record(1577836800, 1u << 23, (ushort) EventGroupTypes.Prc, 2, 1u << 3, 1u << 3));

            // DspDateTime is the seconds plus fraction / 2^24 seconds, as UTC. That gives the 500
            // ms here.
            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 0, 500, DateTimeKind.Utc), regEvent.DspDateTime);
            Assert.Equal(0x0A, regEvent.TimeQuality);
            Assert.Equal(0x4001, regEvent.EventQuality);
            Assert.Equal(EventGroupTypes.Prc, regEvent.GroupType);
            Assert.True(regEvent.IsPacked);
            // For a packed group the bit index is offset × 32 + bit: 2 × 32 + 3 = 67.
            Assert.Equal(67, regEvent.CalculationBitIndex(3));
            // The value is bit 3 of the state passed in, which is set, so the result is 1.
            Assert.Equal(1, regEvent.CalculationValue(1u << 3, 3));
        }

        [Fact]
        public void BinaryOutputRecordCarriesItsBitIndexInTheOffset()
        {
            var regEvent = new RegistratorEvent_3_0_2_4();
            // 45 goes into the offset field and 0xFFFF into the changed mask, with state 1.
            regEvent.Load(Record(0, 0, (ushort) EventGroupTypes.CpLogicBinaryOut, 45, 0xFFFF, 1));

            // This group is not packed. The offset is the bit index itself, so bit 0 maps to 45,
            // and ChangedBitMask reads as 1 even though 0xFFFF was written.
            Assert.False(regEvent.IsPacked);
            Assert.Equal(1u, regEvent.ChangedBitMask);
            Assert.Equal(45, regEvent.CalculationBitIndex(0));
            Assert.Equal(1, regEvent.CalculationValue(0, 0));
        }

        [Fact]
        public void HeaderOfVersion3024IsReadFromItsFile()
        {
            // Each slice is 1364 bytes. The two slices get different fill bytes so the test can
            // tell which one the header takes as current and which as old.
            const int groups = 2, slice = 1364;
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            // A 16-byte space-padded signature is followed by an 8-byte NUL-terminated version.
            // LoadSign reads these two, and Load reads everything after them.
            bw.Write(Encoding.ASCII.GetBytes("EventRegistrator".PadRight(16)));
            bw.Write(Encoding.ASCII.GetBytes("3.0.2.4\0"));
            bw.Write(7u);       // current record position
            bw.Write(24u);      // event size
            bw.Write(1000u);    // max events
            bw.Write(1200u);    // counts per second
            // The group count, 2, sets how many group sizes follow, namely 2 and 4.
            bw.Write((uint) groups);
            bw.Write(2u);
            bw.Write(4u);
            // The current slice is written first, filled with 1, then the old slice, filled with
            // 2. OldSlice being all 2 proves that order.
            bw.Write(Enumerable.Repeat((byte) 1, slice).ToArray());
            bw.Write(Enumerable.Repeat((byte) 2, slice).ToArray());
            bw.Write(4096u);    // events beginning
            ms.Position = 0;

            var header = new RegistratorHeader_3_0_0_x();
            var br = new BinaryReader(ms);
            // LoadSign must run first on the same reader, because Load starts where the signature
            // and version end.
            header.LoadSign(br);
            header.Load(br);

            // The version is expected back without its trailing NUL.
            Assert.Equal("3.0.2.4", header.Version.ToString());
            Assert.Equal(24u, header.EventSize);
            Assert.Equal(1200u, header.CountsPerSecond);
            Assert.Equal(new long[] {2, 4}, header.GroupsSize);
            Assert.Equal(slice, header.CurrentSlice.Count);
            Assert.All(header.OldSlice, b => Assert.Equal(2, b));
            Assert.Equal(4096u, header.EventsBeginning);
        }

        [Fact]
        public void ReaderIsChosenByTheVersionInTheFile()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Only the signature and version carry content. Zeros pad the file to 64 bytes.
                string Write(string version)
                {
                    var path = Path.Combine(dir, version + ".reg");
                    File.WriteAllBytes(path, Encoding.ASCII.GetBytes(("EventRegistrator" + version + "\0").PadRight(64, '\0')));
                    return path;
                }
                Assert.IsType<Registrator_3_0_4_0>(Registrator_3_0_x_x.CreateRegistrator(Write("3.0.4.0")));
                Assert.IsType<Registrator_3_0_x_x>(Registrator_3_0_x_x.CreateRegistrator(Write("3.0.2.4")));
                Assert.IsType<Registrator_3_0_x_x>(Registrator_3_0_x_x.CreateRegistrator(Path.Combine(dir, "missing.reg")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void HeaderShorterThanItsVersionNeedsIsRejected()
        {
            var ms = new MemoryStream();
            // The 24 bytes are the 16-byte signature and the 8-byte version. The 100 zero bytes
            // are far less than the header needs, since it alone has two 1364-byte slices, so Load
            // is expected to throw ArgumentException.
            ms.Write(Encoding.ASCII.GetBytes("EventRegistrator3.0.2.4\0"), 0, 24);
            ms.Write(new byte[100], 0, 100);
            ms.Position = 0;
            var header = new RegistratorHeader_3_0_0_x();
            var br = new BinaryReader(ms);
            header.LoadSign(br);

            Assert.Throws<ArgumentException>(() => header.Load(br));
        }
            [Fact]
        public void MeasurementJournalEntriesAreReadWithTheirTimesAndValues()
        {
            var dir = Path.Combine(Path.GetTempPath(), "RegistratorTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                using (var bw = new BinaryWriter(File.Create(Path.Combine(dir, "log1.bin"))))
                {
                    // The layout is: a 16-byte signature, an 8-byte version, an int trigger-table
                    // count, an int measurement count, 10 bytes per trigger table, 4 bytes per
                    // measurement table, a short last index, then the entries.
                    bw.Write(Encoding.ASCII.GetBytes("MeasurementLog".PadRight(16)));
                    bw.Write(Encoding.ASCII.GetBytes("1.0.0.0\0"));
                    bw.Write(1);            // one trigger table
                    bw.Write(2);            // two measurements per entry
                    bw.Write(new byte[10]); // trigger table
                    bw.Write(new byte[8]);  // measurement tables
                    bw.Write((short) 1);    // last entry index
                    foreach (var seconds in new uint[] {1577836800, 1577836801})
                    {
                        // An entry starts with the first 8 bytes of Record, that is seconds, a
                        // zero 24-bit fraction and the time-quality byte, so its time comes out
                        // whole seconds.
                        bw.Write(Record(seconds, 0, 0, 0, 0, 0), 0, 8);
                        // A zero short comes before the floats, and then one float follows per
                        // measurement.
                        bw.Write((short) 0);
                        bw.Write(1.5f);
                        bw.Write(seconds == 1577836800 ? -2f : 3f);
                    }
                }
                // The file is named without a folder, and the second argument is a path inside
                // dir. The test passes only if the reader finds log1.bin from these two.
                var reader = new MeasurementLoggerReader(new[] {"log1.bin"}, Path.Combine(dir, "x"));

                // LoadJournals fills Journals with one journal per name, in order.
                reader.LoadJournals();

                var journal = reader.Journals[0];
                Assert.Equal(2, journal.Header.MeasurementCount);
                Assert.Equal(2, journal.LogEntries.Count);
                // The second entry is one second after the first and has a zero fraction.
                Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 1, DateTimeKind.Utc), journal.LogEntries[1].Date);
                // The values come back in write order: 1.5 and then 3 for the second entry.
                Assert.Equal(new[] {1.5f, 3f}, journal.LogEntries[1].Data.Select(d => d.EntryData));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MeasurementJournalTablesAndLastIndexAreRead()
        {
            var dir = Path.Combine(Path.GetTempPath(), "RegistratorTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                using (var bw = new BinaryWriter(File.Create(Path.Combine(dir, "log1.bin"))))
                {
                    bw.Write(Encoding.ASCII.GetBytes("MeasurementLog".PadRight(16)));
                    bw.Write(Encoding.ASCII.GetBytes("1.0.0.0\0"));
                    bw.Write(1);                              // one trigger table
                    bw.Write(2);                              // two measurements per entry
                    // The single trigger table holds 10 bytes and the two measurement tables 4
                    // bytes each. No entries follow the last index.
                    bw.Write(new byte[] {1, 2, 3, 4, 0, 5, 6, 0, 0, 0}); // trigger table
                    bw.Write(new byte[] {7, 8, 9, 10, 11, 12, 13, 14}); // measurement tables
                    bw.Write((short) 3);                      // last entry index
                }
                var reader = new MeasurementLoggerReader(new[] {"log1.bin"}, Path.Combine(dir, "x"));

                reader.LoadJournals();

                var journal = reader.Journals[0];
                Assert.Single(journal.TriggerSettings);
                Assert.Equal(2, journal.MeasurementSettings.Count);
                // LastLogDataIndex is read from the header even though no entries are in the file.
                Assert.Equal(3, journal.LastLogDataIndex);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
