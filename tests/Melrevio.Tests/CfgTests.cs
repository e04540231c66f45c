using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cfg;
using Cfg.Modbus;
using Version = Cfg.Version;
using TerminalSimulator;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// Cfg: firmware versions of a terminal (which core goes with a configuration version, and
    /// version ordering), and the Modbus client talking to a terminal on 127.0.0.1.
    /// </summary>
    public class CfgTests
    {
        [Fact]
        public void CoreVersionIsFoundForConfigurationAndAdvVersions()
        {
            // 4.5.0.8 appears in one row only; 4.2.0.1 of Adv appears in two rows and the last wins.
            Assert.Equal("7.1.0.8", VersionHistory.GetCoreByCzg("4.5.0.8"));
            Assert.Equal("7.0.0.0", VersionHistory.GetCoreByAdv("4.2.0.1"));
            Assert.Null(VersionHistory.GetCoreByCzg("9.9.9.9"));
        }

        [Fact]
        public void VersionsCompareByNumberNotByText()
        {
            Version v10 = "7.1.0.10";
            Assert.True(v10 > "7.1.0.9");
            Assert.True(((Version)"4.1.0.0").IsConfigSeries200());
            Assert.False(((Version)"4.0.3.2").IsConfigSeries200());
            Assert.False(Version.TryParse("7.1", out var bad));
            Assert.Equal("0.0.0.0", bad.ToString());
        }

        /// <summary>
        /// The Modbus TCP client (MBAP) and the RTU-by-TCP client (RTU frames with CRC16) against
        /// the terminal stand-in (stubs/TerminalSimulator, served in-process on 127.0.0.1): address
        /// scan, identification, a register write and the read back.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ModbusClientReadsAndWritesRegistersOfTheTerminalStandIn(bool rtu)
        {
            var data = Path.GetTempFileName();
            File.WriteAllText(data, "unit 3\nid TERMINAL-3 SIM\nhr 100 0x1234 0x5678\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var terminal = Terminal.Load(data);
            var server = Task.Run(() => Program.Serve(listener.AcceptTcpClient(), terminal, rtu));
            try
            {
                using (var client = rtu ? (ModbusClient)new ModbusRtuByTcpClient("127.0.0.1", port) : new ModbusTcpClient("127.0.0.1", port))
                {
                    Assert.True(client.Connect(true));
                    Assert.Equal(3, client.Addr);
                    Assert.Equal("TERMINAL-3 SIM", client.GetTermInfo().CZGName);
                    Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, client.ReadMemory(100, 2));
                    Assert.True(client.WriteMemory(101, new byte[] { 0x00, 0x07 }));
                    Assert.Equal(new byte[] { 0x12, 0x34, 0x00, 0x07 }, client.ReadMemory(100, 2));
                    Assert.Null(client.ReadMemory(102, 1)); // no such register: exception reply
                }
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Stop();
                File.Delete(data);
            }
        }

        /// <summary>
        /// A file download through the file function (0x43): op 1 gives size, DOS date, DOS time
        /// and attributes (high byte first), op 5 gives the content in pieces. The terminal is a
        /// listener in the test answering RTU frames; the local copy gets the terminal's date.
        /// </summary>
        [Fact]
        public void ModbusClientDownloadsAFileWithItsTerminalDate()
        {
            var content = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("0123456789", 60)));
            // 2020-01-01 12:30:46 is DOS date 0x5021 and DOS time 0x63D7.
            var reply1 = new byte[] { 1, 10, 0, 0, (byte)(content.Length >> 8), (byte)content.Length, 0x50, 0x21, 0x63, 0xD7, 0, 0x20 };
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var requests = 0;
            var server = Task.Run(() =>
            {
                using (var tcp = listener.AcceptTcpClient())
                using (var stream = tcp.GetStream())
                {
                    while (true)
                    {
                        var head = ReadExactly(stream, 4);
                        if (head == null) return;
                        var frame = head.Concat(ReadExactly(stream, head[3] + 2)).ToArray();
                        Assert.Equal(0, Program.Crc16(frame, frame.Length));
                        Assert.Equal(new byte[] { 1, 0x43 }, frame.Take(2).ToArray());
                        Interlocked.Increment(ref requests);
                        byte[] pdu;
                        if (frame[2] == 1)
                            pdu = reply1;
                        else
                        {
                            var offset = (frame[4] << 24) | (frame[5] << 16) | (frame[6] << 8) | frame[7];
                            var count = Math.Min(frame[8], content.Length - offset);
                            pdu = new byte[] { 5, (byte)count }.Concat(content.Skip(offset).Take(count)).ToArray();
                        }
                        var answer = new byte[] { 1, 0x43 }.Concat(pdu).ToArray();
                        var crc = Program.Crc16(answer, answer.Length);
                        answer = answer.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            });
            var dir = Path.Combine(Path.GetTempPath(), "CfgTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var local = Path.Combine(dir, "osc.cfg");
                using (var client = new ModbusRtuByTcpClient("127.0.0.1", port, 1))
                {
                    Assert.True(client.Connect(false));
                    Assert.True(client.DownloadFile("/osc/osc.cfg", local, out var code));
                    Assert.Equal(FileCompleteCode.FileOperationDone, code);
                    // 1 info request and 600 bytes in pieces of 250.
                    Assert.Equal(4, requests);
                    Assert.Equal(content, File.ReadAllBytes(local));
                    Assert.Equal(new DateTime(2020, 1, 1, 12, 30, 46), File.GetLastWriteTime(local));
                    // The same file again: the local copy matches date and size and is kept.
                    Assert.True(client.DownloadFile("/osc/osc.cfg", local, out code));
                    Assert.Equal(FileCompleteCode.FileInfoEqual, code);
                }
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A protected session at Low level wraps file calls (PDU100) but not register reads. A
        /// terminal that refuses the session (ServerHello with CantOpenSession and a blocking
        /// delay) makes the file call fail and tells the feedback the code and the delay.
        /// </summary>
        [Fact]
        public void ProtectedSessionRefusedByTheTerminalIsReportedAndPlainReadsGoOn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var server = Task.Run(() =>
            {
                using (var tcp = listener.AcceptTcpClient())
                using (var stream = tcp.GetStream())
                {
                    while (true)
                    {
                        var head = ReadExactly(stream, 3);
                        if (head == null) return;
                        var frame = head.Concat(ReadExactly(stream, head[1] == 100 ? head[2] + 2 : 5)).ToArray();
                        Assert.Equal(0, Program.Crc16(frame, frame.Length));
                        byte[] pdu;
                        if (frame[1] == 100)
                        {
                            Assert.Equal(0xA0, frame[3]); // ClientHello
                            // ServerHello: ErrorCode CantOpenSession, BlockDelay 30.
                            pdu = new byte[] { 100, 8, 0xA1, 6, 0x84, 1, (byte)ClientMsgResultCodes.CantOpenSession, 0x85, 1, 30 };
                        }
                        else
                            pdu = new byte[] { 3, 2, 0x00, 0x2A };
                        var answer = new byte[] { 1 }.Concat(pdu).ToArray();
                        var crc = Program.Crc16(answer, answer.Length);
                        answer = answer.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            });
            try
            {
                using (var client = new ModbusRtuByTcpClient("127.0.0.1", port, 1))
                {
                    Assert.True(client.Connect(false));
                    client.InitProtectMaster("operator", "secret", Melrevio.Common.ModbusProtectLevel.Low);
                    ClientMsgResultCodes? code = null;
                    object delay = null;
                    client.PushFeedbackFunc((c, o) => { code = c; delay = o; });
                    Assert.Null(client.GetFileInfo("/cfg/a.cfg"));
                    Assert.Equal(ClientMsgResultCodes.CantOpenSession, code);
                    Assert.Equal(30, delay);
                    Assert.Equal(new byte[] { 0x00, 0x2A }, client.ReadMemory(7, 1));
                }
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void OperationControlBufferWriteSendsTheHeaderAndEveryDataByte()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            byte[] body = null;
            var server = Task.Run(() =>
            {
                using (var tcp = listener.AcceptTcpClient())
                using (var stream = tcp.GetStream())
                {
                    // MBAP header (the length counts unit, function and data), then function and data
                    var head = ReadExactly(stream, 7);
                    body = ReadExactly(stream, ((head[4] << 8) | head[5]) - 1);
                    var answer = new byte[] { head[0], head[1], 0, 0, 0, 3, head[6], 0x46, 1 };
                    stream.Write(answer, 0, answer.Length);
                }
            });
            try
            {
                using (var client = new ModbusTcpClient("127.0.0.1", port))
                {
                    Assert.True(client.Connect(false));
                    Assert.True(client.WriteOpControlBufferState(Melrevio.CZGLib.CZG2.LogicOutputs.LogicSignalType.dp, 16, new byte[] { 0xA1, 0xB2, 0xC3 }));
                }
                Assert.True(server.Wait(5000));
                // function, op 1, buffer type, offset 16 (low byte first), then the three data bytes
                Assert.Equal(new byte[] { 0x46, 1, 1, 16, 0, 0, 0, 0xA1, 0xB2, 0xC3 }, body);
            }
            finally
            {
                listener.Stop();
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int done = 0, n; done < count; done += n)
                if ((n = stream.Read(buffer, done, count - done)) == 0) return null;
            return buffer;
        }
    }
}
