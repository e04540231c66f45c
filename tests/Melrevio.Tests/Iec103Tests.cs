/*
 * Tests that drive the IEC 60870-5-103 master stack through test doubles of the serial line.
 * FakeLine answers from reply bytes that are queued before the call, so a test must queue every
 * station reply in the exact order the master reads them. StationPort instead answers each written
 * frame as it arrives and queues file-transfer ASDUs for the class polls. Fixed and Variable build
 * the FT1.2 secondary frames both doubles return. Other tests check frame validation, ASDU
 * parsing, fixed-point coding and oscillogram conversion without any line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using Melrevio.IEC103.IO.AuxClasses;
using Melrevio.IEC103.IO.Iec60870Part5;
using Melrevio.IEC103.IO.Iec60870Part5.IO;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor;
using Pelvivik.Oscill.Business;
using Pelvivik.Oscill.Parser.Comtrade;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>002 Melrevio.IEC103.IO: FT1.2 frames and ASDUs through the master stack, and its checks.</summary>
    public class Iec103Tests
    {
        /// <summary>Test double of the port: records what is sent and answers with queued station replies.</summary>
        internal class FakeLine : ISerialIO
        {
            /// <summary>
            /// One array per Send call, kept in send order, so tests can index the master's frames
            /// as Sent[0], Sent[1] and so on.
            /// </summary>
            public readonly List<byte[]> Sent = new List<byte[]>();
            /// <summary>
            /// One FIFO shared by every Receive call, so replies queued for several exchanges are
            /// read back to back.
            /// </summary>
            private readonly Queue<byte> _in = new Queue<byte>();

            public float TimeoutRate { get; set; }
            public bool isOpen { get { return true; } }

            public void Reply(params byte[] frame) { foreach (var b in frame) _in.Enqueue(b); }
            public void Send(IList<byte> buffer) { Sent.Add(buffer.ToArray()); }

            /// <summary>
            /// When fewer than count bytes are queued, this throws before dequeuing anything, so a
            /// short queue looks to the stack like a station that never answered.
            /// </summary>
            public byte[] Receive(int count)
            {
                if (_in.Count < count) throw new TimeoutException();
                return Enumerable.Range(0, count).Select(i => _in.Dequeue()).ToArray();
            }

            public byte Receive()
            {
                if (_in.Count == 0) throw new TimeoutException();
                return _in.Dequeue();
            }
        }

        /// <summary>
        /// The bytes are summed as an int and the cast keeps only the low byte. For the general
        /// interrogation body 53 01 07 81 09 01 FF 00 05 the sum is 490, and 490 − 256 gives the
        /// checksum 0xEA.
        /// </summary>
        private static byte Sum(IEnumerable<byte> bytes) { return (byte)bytes.Sum(b => b); }

        /// <summary>Fixed secondary frame: 10 C A CS 16.</summary>
        internal static byte[] Fixed(byte control, byte address)
        {
            // The checksum is control plus address modulo 256, so the confirmation Fixed(0x00, 1)
            // is 10 00 01 01 16.
            return new byte[] { 0x10, control, address, (byte)(control + address), 0x16 };
        }

        /// <summary>Variable secondary frame: 68 L L 68 C A data CS 16.</summary>
        internal static byte[] Variable(byte control, byte address, byte[] data)
        {
            // Both the length field and the checksum cover only C, A and the data, not the 68 L L
            // 68 header.
            var body = new[] { control, address }.Concat(data).ToArray();
            // L is written twice, as FT1.2 expects. A 7-byte ASDU gives L = 2 + 7 = 9.
            return new byte[] { 0x68, (byte)body.Length, (byte)body.Length, 0x68 }
                .Concat(body).Concat(new[] { Sum(body), (byte)0x16 }).ToArray();
        }

        internal static ApplicationLayer Master(FakeLine line)
        {
            // The master uses link address 1, which matches the address every reply built in these
            // tests carries.
            return new ApplicationLayer { SerialIO = line, Address = 1 };
        }

        [Fact]
        public void GeneralInterrogationFrameAndTerminationAsduRoundTrip()
        {
            var line = new FakeLine();
            var master = Master(line);

            // Send: general interrogation, scan number 5; the station confirms.
            line.Reply(Fixed(0x00, 1));
            // SendAsdu returns true only after it reads the queued confirmation. Without that
            // reply, Receive would throw the TimeoutException.
            Assert.True(master.SendAsdu(new AsduOfGeneralInterrogation { Address = 1, InfoId = 5 }));
            // 68 09 09 68, C = PRM|FCV|SEND/CONFIRM (0x53), A = 1, ASDU 07 81 09 01 FF 00 05, CS, 16.
            Assert.Equal(new byte[] { 0x68, 0x09, 0x09, 0x68, 0x53, 0x01, 0x07, 0x81, 0x09, 0x01, 0xFF, 0x00, 0x05, 0xEA, 0x16 },
                line.Sent[0]);

            // Receive: termination of general interrogation, encoded by the stack's own ASDU writer.
            var raw = new RawAlterableAsdu { RawType = 8, RawStructure = 0x81, CauseOfTransmission = 10, Address = 1, Fun = 255, Inf = 0 };
            raw.BinaryContent.Add(5);
            // Control 0x08 is function 8 with bit 0x20 clear, so the station signals no further
            // class 1 data.
            line.Reply(Variable(0x08, 1, raw.GetBytes()));
            PermanentAsdu got = null;
            // The handler is attached before DoReceivingAsdu, which raises the event for each ASDU
            // it parses.
            master.AsduReceived += (s, e) => got = e.Asdu;
            // Stopped by the count of one, not by the station running out of data.
            Assert.False(master.DoReceivingAsdu(1));

            // Class 1 poll: 10 7A 01 7B 16 (FCB toggled since the first frame).
            Assert.Equal(new byte[] { 0x10, 0x7A, 0x01, 0x7B, 0x16 }, line.Sent[1]);
            // Type 8 becomes a termination ASDU, whose single information byte is read back as the
            // scan number 5.
            var term = Assert.IsType<AsduOfGeneralInterrogTermination>(got);
            Assert.Equal(5, term.ScanNumber);
            Assert.Equal(CauseOfTransmToMonitor.TerminationOfGeneralInterrog, term.CauseOfTransmission);
        }

        /// <summary>Station side of a file transfer (ASDU 120..125, Sybenor file numbers), replies in the order the master asks.</summary>
        internal static void ServeFile(FakeLine line, FileNumber file, byte[] content, int extraInLastSegment = 0)
        {
            // The file number is split low byte first. ConfigDcf goes out as 01 80, the 0x8001 the
            // load test checks.
            byte lo = (byte)file, hi = (byte)((ushort)file >> 8);
            // Each station ASDU shares the same header bytes and file number; only the type and
            // the body differ.
            Func<byte, byte[], byte[]> asdu = (type, body) =>
                Variable(0x08, 1, new byte[] { type, 0x01, 0x71, 0x01, 0x00, 0x00, lo, hi }.Concat(body).ToArray());
            // The length goes out as three little-endian bytes and a zero, so the content must
            // stay under 2^24 bytes.
            var len = content.Length;
            line.Reply(Fixed(0x00, 1));                                                              // select: confirmed
            line.Reply(asdu(120, new byte[] { (byte)len, (byte)(len >> 8), (byte)(len >> 16), 0 }));  // file ready
            line.Reply(Fixed(0x00, 1));                                                              // call file
            line.Reply(asdu(121, new byte[] { 1, (byte)len, (byte)(len >> 8), (byte)(len >> 16), 0 }));
            line.Reply(Fixed(0x00, 1));                                                              // call section
            // Content is cut into segments of at most 200 bytes. For 450 bytes that gives 200, 200
            // and 50.
            for (var i = 0; i < len; i += 200)
            {
                var part = content.Skip(i).Take(200).ToList();
                // Only the final segment is padded with zeros, so it carries more bytes than the
                // announced length. With three bytes and one extra, a 4-byte segment arrives
                // against a declared length of 3.
                if (i + 200 >= len) part.AddRange(new byte[extraInLastSegment]);
                // The segment body is section 1, the byte count, then the data. The count fits a
                // byte while the padding keeps a segment at 255 bytes or fewer.
                line.Reply(asdu(125, new byte[] { 1, (byte)part.Count }.Concat(part).ToArray()));   // segment
            }
            line.Reply(asdu(123, new byte[] { 1, 1 }));                                              // last section
            // This confirms the master's final ASDU 124 frame.
            line.Reply(Fixed(0x00, 1));                                                              // ack confirmed
        }

        [Fact]
        public void FileIsLoadedFromTheTerminalInSegments()
        {
            var line = new FakeLine();
            // The byte cast wraps i*7, so the values vary across all three segments.
            var content = Enumerable.Range(0, 450).Select(i => (byte)(i * 7)).ToArray();
            ServeFile(line, FileNumber.ConfigDcf, content);
            // The master must put the three segments back together into the original 450 bytes.
            Assert.Equal(content, Helper.LoadFile(FileNumber.ConfigDcf, Master(line), null));
            // The last frame acknowledges the received file (ASDU 124, file 0x8001, section 1, 1 = received).
            Assert.Equal(new byte[] { 124, 0x01, 0x71, 0x01, 0x00, 0x00, 0x01, 0x80, 1, 1 }, line.Sent.Last().Skip(6).Take(10));
        }

        [Fact]
        public void MoreDataThanDeclaredAbortsTheFileWithNegativeAck()
        {
            var line = new FakeLine();
            // Three bytes are declared, but the last segment brings four.
            ServeFile(line, FileNumber.ConfigDcf, new byte[] { 1, 2, 3 }, extraInLastSegment: 1);
            // The master sends an extra frame with the negative acknowledgement, so one more
            // confirmation must be queued beyond what ServeFile provides.
            line.Reply(Fixed(0x00, 1));                                                              // negative ack confirmed
            var ex = Assert.Throws<FileException>(() => Helper.LoadFile(FileNumber.ConfigDcf, Master(line), null));
            Assert.Contains("больше данных", ex.Message);
            // ASDU 124 with 2 = failed transfer.
            Assert.Contains(line.Sent, f => f.Length > 15 && f[6] == 124 && f[15] == 2);
        }

        [Fact]
        public void OscillogramConvertsToComtrade99AndSurvivesXml()
        {
            // Four points at 1000 µs apart give the sample rate of 1,000,000 / 1000 = 1000
            // asserted below.
            var osc = new Oscillogram { Number = 3, DateTime = new DateTime(2026, 3, 1), TriggerTime = TimeSpan.FromHours(10), PointsCount = 4, IntervalMicroseconds = 1000 };
            var ch = new Oscillogram.AnalogChannel { Number = 1, RatedPrimaryValue = 1000, RatedSecondaryValue = 5, ReferenceFactor = 0.5f };
            foreach (short p in new short[] { 0, 100, -100, 50 }) ch.RawPoints.Add(p);
            osc.AnalogChannels.Add(ch);
            // Sparse discrete points: the value is held forward and the leading gap takes the first one.
            osc.DiscretePoints.Add(new Oscillogram.DiscretePoint { Fun = 160, Inf = 84, Offset = 1, Value = true });
            // Channel points are at offsets 1 (true) and 3 (false). Offset 0 takes the first
            // value, 1, and offset 2 holds the 1, which gives 1, 1, 1, 0.
            osc.DiscretePoints.Add(new Oscillogram.DiscretePoint { Fun = 160, Inf = 84, Offset = 3, Value = false });

            var c = Helper.ConvertToComtradeOscillogram(osc, "ПС-1", 7,
                new[] { new AnalogChannelInfo { Name = "Ia", Phase = "A", CurcuitComponent = "", UnitSecondary = "A" } },
                new[] { new DiscreteChannelInfo { Fun = 160, Inf = 84, Name = "Пуск" } }, 0.5f);
            Assert.Equal(200, ((AnalogChannelConfig)c.ChannelConfigs[0]).Primary);
            Assert.Equal("Пуск", c.ChannelConfigs[1].ID);
            Assert.Equal(1000.0, c.ChannelData[0].Rate);
            // Channels[1] is the discrete channel, placed after the single analog channel.
            Assert.Equal(new short[] { 1, 1, 1, 0 }, c.ChannelData[0].Channels[1].Values);
            // The expected start is half a second before the trigger at 10:00 on the oscillogram
            // date.
            Assert.Equal(new DateTime(2026, 3, 1, 9, 59, 59, 500), c.StartTime);

            var xml = new XmlSerializer(typeof(Comtrade99Oscillogram), c.OverridenTypes);
            var text = new StringWriter();
            xml.Serialize(text, c);
            // The object goes through a string and back, so only what the serializer writes
            // survives.
            var back = (Comtrade99Oscillogram)xml.Deserialize(new StringReader(text.ToString()));
            // The raw analog points come back unscaled and in order.
            Assert.Equal(new short[] { 0, 100, -100, 50 }, back.ChannelData[0].Channels[0].Values);
            Assert.Equal("ПС-1", back.StationName);
            Assert.Equal(c.TriggerTime, back.TriggerTime);
        }

        /// <summary>
        /// Test double of a terminal on a serial line (Melrevio.UUtils.IBasePort): answers each master
        /// frame as the station does, serving one file by the Sybenor file transfer (ASDU 120..125).
        /// </summary>
        internal class StationPort : Melrevio.UUtils.IBasePort
        {
            /// <summary>
            /// Reply bytes waiting for Read. Write appends exactly one reply for each frame it is
            /// given.
            /// </summary>
            private readonly Queue<byte> _out = new Queue<byte>();
            /// <summary>
            /// ASDUs produced by Serve, handed out one at a time as answers to class polls.
            /// </summary>
            private readonly Queue<byte[]> _class1 = new Queue<byte[]>();
            private readonly byte[] _file;
            private readonly FileNumber _fileId;
            /// <summary>
            /// The ASDU of every SEND/CONFIRM frame, in arrival order, so tests can check the
            /// master's request sequence.
            /// </summary>
            public readonly List<byte[]> Received = new List<byte[]>();

            public StationPort(FileNumber fileId, byte[] file) { _fileId = fileId; _file = file; }

            public List<byte> ReadData { get; set; } = new List<byte>();
            public List<byte> WriteData { get; set; } = new List<byte>();
            public int TimeOut { get; set; }
            public int Repeat { get; set; }
            public bool MayLogMessage { get; set; }
            public bool IsOpen { get { return true; } }

            public int Read() { return Read(1); }

            /// <summary>
            /// Like FakeLine, this throws TimeoutException without consuming anything when too few
            /// bytes are waiting. The bytes read are left in ReadData rather than returned.
            /// </summary>
            public int Read(int count)
            {
                // Read and Write share _out under one lock, so a read never sees half of a reply.
                lock (_out)
                {
                    if (_out.Count < count) throw new TimeoutException();
                    ReadData = Enumerable.Range(0, count).Select(i => _out.Dequeue()).ToList();
                    return count;
                }
            }

            public void Write(List<byte> frame)
            {
                lock (_out)
                {
                    // The control byte is at index 1 of a fixed frame and at index 4 of a variable
                    // one. Its low four bits are the function code.
                    var control = frame[0] == 0x10 ? frame[1] : frame[4];
                    byte[] reply;
                    if ((control & 0x0F) == 3)
                    {
                        // Count − 8 removes the four header bytes, C, A, the checksum and the end
                        // byte, leaving just the ASDU.
                        var asdu = frame.Skip(6).Take(frame.Count - 8).ToArray();
                        Received.Add(asdu);
                        // Serve runs before the confirmation is queued, so the file data is
                        // already waiting when the master polls next.
                        Serve(asdu);
                        reply = Fixed(0x00, 1);
                    }
                    else if ((control & 0x0F) == 10 || (control & 0x0F) == 11)
                        reply = _class1.Count > 0 ? Variable((byte)(_class1.Count > 1 ? 0x28 : 0x08), 1, _class1.Dequeue()) : Fixed(0x09, 1);
                    else
                        reply = Fixed(0x00, 1);
                    // Every other function, such as the reset, gets the plain Fixed(0x00, 1)
                    // confirmation.
                    foreach (var b in reply) _out.Enqueue(b);
                }
            }

            private void Serve(byte[] asdu)
            {
                // Only type 122 ASDUs produce data. The master's acknowledgement (type 124) and
                // all other ASDUs are confirmed and otherwise ignored.
                if (asdu[0] != 122) return;
                byte lo = (byte)_fileId, hi = (byte)((ushort)_fileId >> 8);
                Action<byte, byte[]> send = (type, body) =>
                    _class1.Enqueue(new byte[] { type, 0x01, 0x71, 0x01, 0x00, 0x00, lo, hi }.Concat(body).ToArray());
                var len = _file.Length;
                // asdu[9] picks the reply: 1 queues file ready (120), 2 queues section ready
                // (121), and 6 queues every segment (125) followed by last section (123).
                switch (asdu[9])
                {
                    case 1: send(120, new byte[] { (byte)len, (byte)(len >> 8), (byte)(len >> 16), 0 }); break;
                    case 2: send(121, new byte[] { 1, (byte)len, (byte)(len >> 8), (byte)(len >> 16), 0 }); break;
                    case 6:
                        // Segments use the same 200-byte split as ServeFile but are never padded.
                        for (var i = 0; i < len; i += 200)
                        {
                            var part = _file.Skip(i).Take(200).ToArray();
                            send(125, new byte[] { 1, (byte)part.Length }.Concat(part).ToArray());
                        }
                        send(123, new byte[] { 1, 1 });
                        break;
                }
            }
        }

        /// <summary>As the gate does: a network on a port, a slave per address, a file loader on the slave.</summary>
        internal static byte[] LoadFileAsTheGate(StationPort port, FileNumber file)
        {
            var net = new IEC103Network(port);
            net.newSlave(1);
            var param = new IEC103FileLoaderParam(file);
            var loader = new IEC103FileLoader(net.slaveByAdr(1));
            // The test then polls until a result exists and the loader has stopped, or 60 seconds
            // pass. After a timeout it returns whatever Result holds, possibly null, and the
            // comparison in the caller fails.
            loader.MakeWork(param);
            var until = DateTime.Now.AddSeconds(60);
            while ((param.Result == null || loader.IsRunning) && DateTime.Now < until)
                System.Threading.Thread.Sleep(20);
            // The slave is removed before returning, so each call leaves the network without it.
            net.removeSlave(1);
            return param.Result;
        }

        [Fact]
        public void GateLoadsAFileThroughNetworkSlaveAndFileLoader()
        {
            var content = Enumerable.Range(0, 450).Select(i => (byte)(i * 3)).ToArray();
            var port = new StationPort(FileNumber.ConfigDcf, content);
            Assert.Equal(content, LoadFileAsTheGate(port, FileNumber.ConfigDcf));
            // Select, call file, call section, then the acknowledgement of a received file.
            Assert.Equal(new byte[] { 1, 2, 6, 1 }, port.Received.Select(a => a[9]));
            Assert.Equal(124, port.Received.Last()[0]);
        }

        [Fact]
        public void ResetIsConfirmedByPositiveAckOrE5()
        {
            var line = new FakeLine();
            var master = Master(line);
            line.Reply(Fixed(0x00, 1));
            Assert.True(master.Reset(false));
            // Control 0x40 is the primary bit with function 0, and 0x41 is its checksum with
            // address 1.
            Assert.Equal(new byte[] { 0x10, 0x40, 0x01, 0x41, 0x16 }, line.Sent[0]);
            // A lone 0xE5 byte, not a full frame, has to be accepted as the confirmation here.
            line.Reply(0xE5);
            Assert.True(master.Reset(true));
            // Negative acknowledgement: not a confirmed reset.
            line.Reply(Fixed(0x01, 1));
            Assert.False(master.Reset(true));
        }

        [Theory]
        [InlineData(0, "контрольной суммой")]   // checksum off by one
        [InlineData(1, "маркером начала")]      // second L differs from the first
        [InlineData(2, "адресом")]              // reply from another station
        [InlineData(3, "маркером конца")]       // no 0x16 at the end
        public void BrokenReplyFramesAreRejectedAfterEveryRetry(int fault, string message)
        {
            var line = new FakeLine();
            // RetryCount 2 means two attempts, so one broken reply is queued for each.
            // TimeoutAfterError 0 keeps the test from waiting between attempts.
            var link = new TransportLayer { SerialIO = line, Address = 1, RetryCount = 2, TimeoutAfterError = 0 };
            for (var i = 0; i < link.RetryCount; i++)
            {
                // The frame is rebuilt on each pass, so one change never piles onto the last.
                var frame = Variable(0x08, 1, new byte[] { 0x08, 0x81, 0x0A, 0x01, 0xFF, 0x00, 0x05 });
                if (fault == 0) frame[frame.Length - 2]++;
                if (fault == 1) frame[2]++;
                // Moving the address from 1 to 2 also raises the byte sum by one, so the checksum
                // is bumped to keep the address as the only fault.
                if (fault == 2) { frame[5] = 2; frame[frame.Length - 2]++; }
                if (fault == 3) frame[frame.Length - 1] = 0x17;
                line.Reply(frame);
            }
            var ex = Assert.Throws<InvalidFrameException>(() =>
                link.DoSession(new PrimaryFrameFT12(FrameFT12Type.Auto, PrimaryFunction.QueryDataClass1, null, false)));
            Assert.Contains(message, ex.Message);
            // Two sends show that both attempts ran before the exception escaped.
            Assert.Equal(2, line.Sent.Count);
            // A retry repeats the same frame, FCB included.
            Assert.Equal(line.Sent[0], line.Sent[1]);
            // LastError stays set after the session fails.
            Assert.True(link.LastError);
        }

        [Fact]
        public void ReplyWithFunctionNotAllowedForTheRequestIsRejected()
        {
            var line = new FakeLine();
            var link = new TransportLayer { SerialIO = line, Address = 1 };
            // Line status (11) is no answer to a class 2 poll.
            line.Reply(Fixed(0x0B, 1));
            var ex = Assert.Throws<InvalidFrameException>(() =>
                link.DoSession(new PrimaryFrameFT12(FrameFT12Type.Auto, PrimaryFunction.QueryDataClass2, null, false)));
            Assert.Contains("запрещенной функцией", ex.Message);
        }

        [Fact]
        public void QueriesAndResetCannotBeBroadcast()
        {
            // Constructing a broadcast reset or class poll throws at once, before any frame
            // exists.
            Assert.Throws<ArgumentException>(() => new PrimaryFrameFT12(FrameFT12Type.Auto, PrimaryFunction.Reset, null, true));
            Assert.Throws<ArgumentException>(() => new PrimaryFrameFT12(FrameFT12Type.Auto, PrimaryFunction.QueryDataClass1, null, true));
            Assert.True(new PrimaryFrameFT12(FrameFT12Type.Auto, PrimaryFunction.BroadcastUserData, new byte[] { 1 }, true).Broadcast);
        }

        [Theory]
        [InlineData(1, false)]
        [InlineData(2, true)]
        public void TimeTaggedMessageTakesOnlyOnOrOffAsDpi(byte dpi, bool on)
        {
            // Type 1: header, DPI, four-octet time, supplementary information.
            var asdu = (AsduOfTimeTaggedMessage)IEC103BitConverter.ToAsdu(
                new byte[] { 0x01, 0x81, 0x01, 0x01, 0xA0, 0x10, dpi, 0x10, 0x27, 0x05, 0x0A, 0x00 });
            // DPI 2 reads as true (on) and DPI 1 as false (off).
            Assert.Equal(on, asdu.Value);
        }

        [Fact]
        public void TimeTaggedMessageWithTransientDpiIsRefused()
        {
            // DPI 3 has no on/off meaning, so the constructor throws instead of guessing a value.
            Assert.Throws<InvalidAsduException>(() => new AsduOfTimeTaggedMessage(
                new byte[] { 0x01, 0x81, 0x01, 0x01, 0xA0, 0x10, 0x03, 0x10, 0x27, 0x05, 0x0A, 0x00 }));
        }

        [Fact]
        public void TagCountMustMatchTheLengthOfTransmittedTags()
        {
            // Type 29, two tags announced but only one present.
            var bytes = new byte[] { 0x1D, 0x81, 0x1F, 0x01, 0xB2, 0x00, 0x01, 0x00, 0x02, 0x00, 0x00, 0xA0, 0x10, 0x02 };
            // bytes[8] announces two tags, but the array ends after one three-byte tag (A0 10 02).
            Assert.Throws<InvalidAsduException>(() => new AsduOfTransmissionOfTags(bytes));
            // The converter does not throw: it hands the block on untyped.
            Assert.IsType<UnknownPermanentAsdu>(IEC103BitConverter.ToAsdu(bytes));
            // With a count of 1 the block parses, and its tag's DPI 2 reads as true.
            bytes[8] = 1;
            var tags = Assert.IsType<AsduOfTransmissionOfTags>(IEC103BitConverter.ToAsdu(bytes));
            Assert.True(tags.Items[0].Value);
        }

        [Fact]
        public void AddressBytesCompareFromAnOffsetWithinRange()
        {
            var ip = IPAddress.Parse("10.0.0.7");
            // The comparison starts at offset 1, skipping the leading 0xFF, and checks the four
            // address bytes.
            Assert.True(AuxIPAddress.Equals(ip, new byte[] { 0xFF, 10, 0, 0, 7 }, 1));
            Assert.False(AuxIPAddress.Equals(ip, new byte[] { 0xFF, 10, 0, 0, 8 }, 1));
            // The range would run past the end: not equal, no exception.
            Assert.False(AuxIPAddress.Equals(ip, new byte[] { 0xFF, 10, 0, 0 }, 1));
        }

        [Fact]
        public void FixedPointItemsOfEightBytesKeepTheirScale()
        {
            // 0.25 at 8 bytes is 2^62: only the top byte is set, 0x40, as at one byte.
            var ubytes = IEC103BitConverter.GetBytesOfGenericDataType(new List<object> { 0.25 }, GenericDataType.UnsignedFixed, 8);
            // The byte order is little-endian, so the top byte is the last one.
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x40 }, ubytes);
            Assert.Equal(0.25, (double)IEC103BitConverter.ToGenericDataType(ubytes, 1, GenericDataType.UnsignedFixed, 8)[0]);
            // Zero is zero, not the all-ones saturation code.
            Assert.Equal(0.0, (double)IEC103BitConverter.ToGenericDataType(new byte[8], 1, GenericDataType.UnsignedFixed, 8)[0]);
            // Signed: 0.5 at 8 bytes is 2^62, 0x40 in the top byte, and reads back as 0.5.
            var sbytes = IEC103BitConverter.GetBytesOfGenericDataType(new List<object> { 0.5 }, GenericDataType.SignedFixed, 8);
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x40 }, sbytes);
            Assert.Equal(0.5, (double)IEC103BitConverter.ToGenericDataType(sbytes, 1, GenericDataType.SignedFixed, 8)[0]);
        }

        /// <summary>A serial port with no terminal behind it: nothing ever comes back.</summary>
        private class SilentPort : Melrevio.UUtils.IBasePort
        {
            public List<byte> ReadData { get; set; } = new List<byte>();
            public List<byte> WriteData { get; set; } = new List<byte>();
            public int TimeOut { get; set; }
            public int Repeat { get; set; }
            public bool MayLogMessage { get; set; }
            public bool IsOpen { get { return true; } }
            /// <summary>
            /// Reads return 0 and never throw, and writes are discarded, so nothing the slave sends
            /// is ever answered.
            /// </summary>
            public int Read() { return 0; }
            public int Read(int count) { return 0; }
            public void Write(List<byte> data) { }
        }

        /// <summary>A slave keeps sending and reporting refusals after a subscriber's refusal handler throws.</summary>
        [Fact]
        public void SlaveKeepsWorkingAfterARefusalHandlerThrows()
        {
            // Every ASDU pushed to this slave goes unanswered, so each one is refused
            // (NotAccepted).
            var slave = new IEC103Slave(new SerialIO(new SilentPort()), 1);
            var refused = 0;
            slave.AsduRecieved += (s, e) =>
            {
                if (!e.NotAccepted) return;
                // The count is raised before the throw. Interlocked and Volatile are used because
                // the handler may run on a thread other than the test's.
                System.Threading.Interlocked.Increment(ref refused);
                throw new InvalidOperationException("the handler fails");
            };
            slave.pushAsdu(new AsduOfGeneralInterrogation { InfoId = 1 });
            slave.pushAsdu(new AsduOfGeneralInterrogation { InfoId = 2 });
            var until = DateTime.Now.AddSeconds(10);
            while (System.Threading.Volatile.Read(ref refused) < 2 && DateTime.Now < until)
                System.Threading.Thread.Sleep(20);
            // The slave is disposed before the assert, so it stops even when fewer than two
            // refusals arrived.
            slave.Dispose();
            // A count of 2 shows the second ASDU was still sent and reported after the first
            // handler threw.
            Assert.Equal(2, refused);
        }
    }
}
