using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.Common;
using Melrevio.Gate;
using Melrevio.Gate.ClientConnection;
using Melrevio.Gate.DeviceConnection;
using Melrevio.Gate.Forms;
using Melrevio.Gate.ScanerService;
using Melrevio.UUtils;
using Microsoft.Win32;
using TerminalSimulator;
using Xunit;
using static Melrevio.Common.Types;

namespace Melrevio.Tests
{
    /// <summary>013 Melrevio.Gate: the parts of the gateway that are in the build.</summary>
    public class GateTests
    {
        /// <summary>
        /// Mailing of oscillograms talks to the SMTP server through SmtpConnectorWithoutSsl: the
        /// greeting is taken, a command goes out, and a reply code other than the expected one is
        /// reported as false. The server is a listener on 127.0.0.1 run by the test.
        /// </summary>
        [Fact]
        public void SmtpConnectorChecksReplyCodesOfTheServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var greeting = Encoding.ASCII.GetBytes("220 relay ready\r\n");
                    stream.Write(greeting, 0, greeting.Length);
                    var command = reader.ReadLine();
                    var reply = Encoding.ASCII.GetBytes("550 refused\r\n");
                    stream.Write(reply, 0, reply.Length);
                    return command;
                }
            });
            using (var connector = new SmtpConnectorWithoutSsl("127.0.0.1", port))
            {
                connector.Connect();
                Assert.True(connector.CheckResponse(220));
                connector.SendData("EHLO gate" + SmtpConnectorBase.EOF);
                Assert.False(connector.CheckResponse(250));
            }
            Assert.Equal("EHLO gate", server.Result);
            listener.Stop();
        }

        /// <summary>
        /// Modbus RTU lines: CrcHelper gives the CRC16 of a frame in the order the Gate writes it
        /// (high byte of the returned value first), which puts it on the line low byte first:
        /// 01 03 00 00 00 0A is followed by C5 CD. A frame whose CRC was damaged is refused.
        /// </summary>
        [Fact]
        public void ModbusCrcIsPutOnTheLineLowByteFirstAndDamageIsSeen()
        {
            var frame = new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A };
            var crc = CrcHelper.crc16(frame);
            Assert.Equal(new byte[] { 0xC5, 0xCD }, new[] { (byte)(crc >> 8), (byte)(crc & 0xFF) });
            Assert.True(frame.IsEqual(new byte[] { 0xC5, 0xCD }));
            Assert.False(frame.IsEqual(new byte[] { 0xCD, 0xC5 }));
            Assert.False(frame.IsEqual(null));
        }

        /// <summary>
        /// A Modbus terminal's presence reply (report slave ID: address, function, byte count,
        /// data) is decoded into the terminal record the Gate lists to ARM clients: from the byte
        /// count on, configuration name at 1, identity block at 14 (at 34 when the byte count is
        /// 133 or 155): caption, name, number, half, version, protected object.
        /// </summary>
        [Fact]
        public void PresenceReplyOfATerminalIsDecodedIntoItsRecord()
        {
            foreach (var count in new byte[] { 100, 133 })
            {
                var at = 2 + (count == 133 ? 34 : 14);
                var data = new byte[at + 90];
                data[0] = 1;
                data[1] = 0x11;
                data[2] = count;
                Encoding.ASCII.GetBytes("0042.dcf").CopyTo(data, 3);
                data[at + 1] = 7;
                Encoding.ASCII.GetBytes("Feeder 1").CopyTo(data, at + 5);
                Encoding.ASCII.GetBytes("REL").CopyTo(data, at + 37);
                Cfg.Modbus.BitConv.GetBytes((ushort)42).CopyTo(data, at + 57);
                data[at + 59] = 2;
                Encoding.ASCII.GetBytes("7.1.0.9").CopyTo(data, at + 60);
                Encoding.ASCII.GetBytes("Line").CopyTo(data, at + 68);
                var info = new TermInfo();
                TermInfo.ParseTerminalInfo(data, ref info);
                Assert.Equal("0042.dcf", info.CZG_NAME_);
                Assert.Equal("Feeder 1", info.CAPTION_);
                Assert.Equal("REL", info.NAME_);
                Assert.Equal((ushort)42, info.NUM_);
                Assert.Equal((byte)2, info.HALF_);
                Assert.Equal("7.1.0.9", info.CVER_);
                Assert.Equal("Line", info.PROTECT_OBJ_);
                Assert.Equal(FunctionalityCode.UPASK, info.GetFuncCode());
            }
        }

        /// <summary>
        /// One Modbus TCP line of the Gate against the terminal stand-in (served in-process on
        /// 127.0.0.1): the line opens, polls the terminal's presence, starts its listener for ARM
        /// clients; an E3 client asking for the terminal list gets the stand-in's terminal, and
        /// asking for memory gets the terminal's registers as the line reads them over Modbus;
        /// UDP discovery names the line count and the client port; a link check counts the
        /// terminal's answers.
        /// The Gate object is made without its constructor and its Run (which asks for the
        /// administrator in a dialog); its settings load from the file and Gate.Connect builds and
        /// opens the line.
        /// </summary>
        [Fact]
        public void LineFindsTheTerminalStandInAndAnswersAnE3ClientFromIt()
        {
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Close(); // present on Windows
            var dir = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var data = Path.Combine(dir, "terminal.txt");
            File.WriteAllText(data, "unit 1\nterminfo czg=0001.dcf|func=1|caption=Stand-in|name=SIM|num=1|half=0|version=7.1.0.9|object=Line 1\nhr 100 0x1234 0x5678\n");
            var terminal = Terminal.Load(data);
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            var devicePort = ((IPEndPoint)device.LocalEndpoint).Port;
            Task.Run(() => { try { while (true) { var c = device.AcceptTcpClient(); Task.Run(() => TerminalSimulator.Program.Serve(c, terminal, false)); } } catch (SocketException) { } });
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var clientPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var settingsFile = Path.Combine(dir, "GateSettings.xml");
            // the stand-in's settings with free ports; AuthorizationDisable is the Gate's option that
            // lets ARM clients in without the login against the user database
            File.WriteAllText(settingsFile, File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(GateTests).Assembly.Location), "GateSettings.xml"))
                .Replace("TCPPort=\"7500\"", "TCPPort=\"" + clientPort + "\" AuthorizationDisable=\"True\"")
                .Replace("ParamValue=\"15020\"", "ParamValue=\"" + devicePort + "\""));

            var gate = (Gate.Gate)FormatterServices.GetUninitializedObject(typeof(Gate.Gate));
            gate.GatePathSettings = new GatePathes();
            gate.DeviceConnections = new ConcurrentList<DeviceConnectionObj>();
            gate.ClientConnections = new ConcurrentList<ClientConnectionObj>();
            gate.GateSettings = new Settings(gate, settingsFile);
            gate.GateSettings.Load();
            gate.GateSettings.LineSettingList.RemoveAll(l => l.ID.Value != 1); // the Modbus TCP line only
            typeof(Gate.Gate).GetField("tryConnectTokenSource", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gate, new CancellationTokenSource());
            try
            {
                typeof(Gate.Gate).GetMethod("Connect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gate, null);
                var line = gate.DeviceConnections.Single();
                for (var i = 0; i < 100 && !line.HasTerminals; i++) Thread.Sleep(100);
                Assert.True(line.HasTerminals);
                Assert.Equal(clientPort, line.ListenerTCPPort);

                // the E3 client as the ARM's core has it (025 TCPConnection); while a task works
                // the Gate sends its middle message (Unknown), which is passed over here
                var answers = new BlockingCollection<GetModBusPacket>();
                var client = new TCPConnection(new byte[] { 127, 0, 0, 1 }, clientPort);
                client.PacketHandler += (sender, e) =>
                {
                    var answer = new GetModBusPacket(e.PacketData);
                    if (answer.Message != Messages.Unknown) answers.Add(answer);
                };
                client.Open();
                try
                {
                    client.Send(PutModBusPacket.ToArray(5, Commands.GET_TERM_LIST, 0, 1, null), 0);
                    Assert.True(answers.TryTake(out var list, 10000));
                    Assert.Equal((ushort)5, list.TaskId);
                    Assert.Equal(Messages.TermListParams, list.Message);
                    Assert.Equal((ushort)1, BitConverter.ToUInt16(list.Data.ToArray(), 0));
                    Assert.Equal("0001.dcf", Encoding.ASCII.GetString(list.Data.ToArray(), 2, 8));
                    // registers 100 and 101 of terminal 1, read by the line over Modbus
                    client.Send(PutModBusPacket.ToArray(6, Commands.GET_DATA, 0, 1, BitConverter.GetBytes(100u).Concat(BitConverter.GetBytes((ushort)2)).ToList()), 0);
                    Assert.True(answers.TryTake(out var memory, 10000));
                    Assert.Equal((ushort)6, memory.TaskId);
                    Assert.Equal(Messages.MSG_FROM_MEM_DATA_READ, memory.Message);
                    Assert.Equal(new byte[] { 100, 0, 0, 0, 0x34, 0x12, 0x78, 0x56 }, memory.Data);
                }
                finally
                {
                    client.Close();
                }

                // UDP discovery (as the Gate's constructor starts it): "getip" is answered on the
                // client's listen port with the line count, the host name and the client TCP port
                using (var asker = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    int requestPort;
                    using (var probe = new UdpClient(0)) requestPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
                    using (var scaner = new ServerScaner(gate, requestPort, ((IPEndPoint)asker.Client.LocalEndPoint).Port))
                    {
                        scaner.Start();
                        asker.Send(Encoding.ASCII.GetBytes("getip\0"), 6, new IPEndPoint(IPAddress.Loopback, requestPort));
                        asker.Client.ReceiveTimeout = 5000;
                        IPEndPoint from = null;
                        var found = Encoding.ASCII.GetString(asker.Receive(ref from)).Split(';');
                        Assert.Equal("1", found[0]);
                        Assert.Equal(clientPort.ToString(), found[2]);
                    }
                }

                // link check (CheckConnectionLinkForm): three presence requests, all answered
                var ended = new TaskCompletionSource<ConnectionTestTerminalsEventArgs>();
                line.ConnectionTestProcessHandler += (sender, e) => { if (e.EndFlag) ended.TrySetResult(e); };
                line.ConnectionTestTerminals(1, 3, 1000, 10);
                Assert.True(ended.Task.Wait(10000));
                Assert.False(ended.Task.Result.DisconnectFlag);
                Assert.Equal(3UL, ended.Task.Result.TestPacketsSentCount);
                Assert.Equal(3UL, ended.Task.Result.TestPacketsReceivedCount);
            }
            finally
            {
                gate.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The Gate as the line test above makes it (no constructor and Run, which asks for the
        /// administrator in a dialog), its settings from the shipped GateSettings.xml with one line
        /// only, that line pointed at the given device port; Gate.Connect builds and opens it.
        /// </summary>
        private static Gate.Gate ConnectGate(string dir, int lineId, int devicePort, Action<Settings> adjust = null)
        {
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Close();
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var clientPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var settingsFile = Path.Combine(dir, "GateSettings.xml");
            File.WriteAllText(settingsFile, File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(GateTests).Assembly.Location), "GateSettings.xml"))
                .Replace("TCPPort=\"7500\"", "TCPPort=\"" + clientPort + "\"")
                .Replace("ParamValue=\"" + (15019 + lineId) + "\"", "ParamValue=\"" + devicePort + "\""));
            var gate = (Gate.Gate)FormatterServices.GetUninitializedObject(typeof(Gate.Gate));
            gate.GatePathSettings = new GatePathes();
            gate.DeviceConnections = new ConcurrentList<DeviceConnectionObj>();
            gate.ClientConnections = new ConcurrentList<ClientConnectionObj>();
            gate.GateSettings = new Settings(gate, settingsFile);
            gate.GateSettings.Load();
            gate.GateSettings.LineSettingList.RemoveAll(l => l.ID.Value != lineId);
            adjust?.Invoke(gate.GateSettings);
            typeof(Gate.Gate).GetField("tryConnectTokenSource", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gate, new CancellationTokenSource());
            typeof(Gate.Gate).GetMethod("Connect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gate, null);
            return gate;
        }

        /// <summary>A stand-in served in-process on 127.0.0.1 (its port); serve gets each connection.</summary>
        private static TcpListener ServeStandIn(Action<TcpClient> serve, out int port)
        {
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            port = ((IPEndPoint)device.LocalEndpoint).Port;
            Task.Run(() => { try { while (true) { var c = device.AcceptTcpClient(); Task.Run(() => serve(c)); } } catch (SocketException) { } });
            return device;
        }

        /// <summary>
        /// The automatic oscillogram load of the shipped Modbus TCP line (OscLoadEnable, RunOscillsLoad)
        /// against the shipped terminal stand-in: the line finds the terminal, lists C:\OSCILL\, reads
        /// bay1.o01 with the file function and converts it to COMTRADE in the oscillogram folder, with
        /// the configuration recorded in it (station, device, the two matrix inputs as it recorded them).
        /// </summary>
        [Fact]
        public void LineLoadsTheOscillogramOfTheTerminalAndConvertsItToComtrade()
        {
            var dir = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
            var shipped = Path.GetDirectoryName(typeof(GateTests).Assembly.Location);
            foreach (var file in Directory.GetFiles(Path.Combine(shipped, "disk"), "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(dir, file.Substring(shipped.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            File.Copy(Path.Combine(shipped, "terminal.txt"), Path.Combine(dir, "terminal.txt"));
            var terminal = Terminal.Load(Path.Combine(dir, "terminal.txt"));
            var device = ServeStandIn(c => TerminalSimulator.Program.Serve(c, terminal, false), out var devicePort);
            var oscFolder = Path.Combine(dir, "osc");
            var gate = ConnectGate(dir, 1, devicePort, s => s.CommonSettingsObj.OscillogrammFolderSettings.BasePath = oscFolder);
            try
            {
                string[] cfg = new string[0];
                for (var i = 0; i < 300 && cfg.Length == 0; i++)
                {
                    Thread.Sleep(100);
                    cfg = Directory.Exists(oscFolder) ? Directory.GetFiles(oscFolder, "*.cfg", SearchOption.AllDirectories) : cfg;
                }
                Assert.Equal("bay1_o01.cfg", Path.GetFileName(Assert.Single(cfg)));
                Thread.Sleep(500); // the data file is moved beside it right after
                using (var record = new global::Comtrade.Comtrade(cfg[0]))
                {
                    Assert.Equal("Substation 1", record.CfgLayout.GeneralInfo.StationName);
                    Assert.Equal("Bay 1", record.CfgLayout.GeneralInfo.RecDevId);
                    Assert.Equal(new[] { "Trip", "Start" }, record.CfgLayout.DigitalChannels.Select(d => d.ChId.Trim()).ToArray());
                    Assert.Equal(new bool?[] { false, true, true, true, false }, record.CfgLayout.DigitalChannels[0].DValues.ToArray());
                }
            }
            finally
            {
                gate.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The shipped IEC 103 line (over TCP) against the stand-in's IEC 103 slave: the line's
        /// presence poll asks the terminal for its device type (generic read of GIN 0x78/0x01) and
        /// the terminal found is listed under the type it answered.
        /// </summary>
        [Fact]
        public void Iec103LineFindsItsTerminalByItsDeviceType()
        {
            var dir = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "terminal.txt"), "unit 3\ngin 0x78 0x01 BAY1\n");
            var terminal = Terminal.Load(Path.Combine(dir, "terminal.txt"));
            var device = ServeStandIn(c => Iec103Slave.Serve(c, terminal), out var devicePort);
            var gate = ConnectGate(dir, 3, devicePort);
            try
            {
                var line = gate.DeviceConnections.Single();
                for (var i = 0; i < 100 && !line.HasTerminals; i++) Thread.Sleep(100);
                var found = Assert.Single(line.TerminalList).TerminalInfo;
                Assert.Equal((ushort)3, found.TERM_ID_);
                Assert.Equal("BAY1", found.TYPE);
                Assert.Equal("BAY1", found.CAPTION_);
            }
            finally
            {
                gate.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A Modbus TCP line polling an address that never answers (9) beside its terminal (1): each
        /// read of 9 ends in the socket's receive timeout (under Mono SocketError.WouldBlock), which
        /// the line takes as that terminal's timeout, so the port stays open and terminal 1 stays found.
        /// </summary>
        [Fact]
        public void LineWithASilentAddressKeepsItsTerminal()
        {
            var dir = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "terminal.txt"), "unit 1\nterminfo czg=0001.dcf|func=1|caption=Stand-in|name=SIM|num=1|half=0|version=7.1.0.9|object=Line 1\n");
            var terminal = Terminal.Load(Path.Combine(dir, "terminal.txt"));
            var device = ServeStandIn(c => TerminalSimulator.Program.Serve(c, terminal, false), out var devicePort);
            var gate = ConnectGate(dir, 1, devicePort, s => s.LineSettingList.Single().TeminalListStr = "1,9");
            try
            {
                var line = gate.DeviceConnections.Single();
                for (var i = 0; i < 100 && !line.HasTerminals; i++) Thread.Sleep(100);
                Assert.True(line.HasTerminals);
                // two 3 s timeouts of address 9 a poll: 10 s see several of them
                for (var i = 0; i < 100; i++, Thread.Sleep(100))
                    Assert.True(line.DevicePort.IsOpen && line.HasTerminals);
            }
            finally
            {
                gate.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The TCP auto-search (AutoAddingTerminalForm's TerminalIPScaner on an interface) on this
        /// machine's loopback interface finds the shipped terminal stand-in: its address, its Modbus
        /// address and its name, read from its t_find answer.
        /// </summary>
        [Fact]
        public void TcpAutoSearchFindsTheTerminalStandIn()
        {
            var terminal = Terminal.Load(Path.Combine(Path.GetDirectoryName(typeof(GateTests).Assembly.Location), "terminal.txt"));
            int searchPort, listenPort;
            using (var probe = new UdpClient(0)) searchPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            using (var probe = new UdpClient(0)) listenPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            var loopback = NetworkInterface.GetAllNetworkInterfaces().First(i => i.NetworkInterfaceType == NetworkInterfaceType.Loopback);
            using (var responder = new SearchResponder(terminal, searchPort, 15020))
            using (var scaner = new TerminalIPScaner(listenPort, searchPort))
            {
                responder.Start();
                scaner.Start(loopback);
                for (var i = 0; i < 100 && scaner.IsWork; i++) Thread.Sleep(100);
                var found = Assert.Single(scaner.FindedTerminalIPs);
                Assert.Equal(IPAddress.Loopback, found.IP);
                Assert.Equal(1, found.NetAddress);
                Assert.Equal("Substation 1", found.Name);
                Assert.True(found.DataIsReady);
            }
        }

        /// <summary>
        /// The E3 client's login to the Gate, as the workstation takes it (025 Core.OnConnect, 011
        /// MainForm.HandleResponse): before it the Gate refuses other commands; the client asks for
        /// the version and the salt, sends the user's name and the MD5 of password and salt, and the
        /// line's task manager reads the user from ARMDB (the administrator written by User.Add on
        /// the shipped schema) and answers with the user's FormAllows, or refuses a wrong password;
        /// then the terminal list is answered.
        /// </summary>
        [Fact]
        public void E3ClientRegistersWithTheUserOfTheDatabase()
        {
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Close(); // present on Windows
            var dir = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var database = Path.Combine(dir, "ARMDB.mdb");
            File.WriteAllBytes(database, new byte[0]);
            var connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=;Data Source=\"" + database + "\";";
            using (var connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                User.Add(connection, new UserRecord(0, "admin", "Adm1n-pass", 748068744));
            }
            var data = Path.Combine(dir, "terminal.txt");
            File.WriteAllText(data, "unit 1\nterminfo czg=0001.dcf|func=1|caption=Stand-in|name=SIM|num=1|half=0|version=7.1.0.9|object=Line 1\n");
            var terminal = Terminal.Load(data);
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            var devicePort = ((IPEndPoint)device.LocalEndpoint).Port;
            Task.Run(() => { try { while (true) { var c = device.AcceptTcpClient(); Task.Run(() => TerminalSimulator.Program.Serve(c, terminal, false)); } } catch (SocketException) { } });
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var clientPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var settingsFile = Path.Combine(dir, "GateSettings.xml");
            File.WriteAllText(settingsFile, File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(GateTests).Assembly.Location), "GateSettings.xml"))
                .Replace("TCPPort=\"7500\"", "TCPPort=\"" + clientPort + "\"")
                .Replace("ParamValue=\"15020\"", "ParamValue=\"" + devicePort + "\""));

            var gate = (Gate.Gate)FormatterServices.GetUninitializedObject(typeof(Gate.Gate));
            gate.GatePathSettings = new GatePathes();
            gate.DeviceConnections = new ConcurrentList<DeviceConnectionObj>();
            gate.ClientConnections = new ConcurrentList<ClientConnectionObj>();
            gate.GateSettings = new Settings(gate, settingsFile);
            gate.GateSettings.Load();
            gate.GateSettings.CommonSettingsObj.AuthorizationDisable.Value = false; // one CommonSettings a process: other tests set it
            gate.GateSettings.LineSettingList.RemoveAll(l => l.ID.Value != 1); // the Modbus TCP line only
            typeof(Gate.Gate).GetProperty("ConnectionString").SetValue(gate, connectionString);
            typeof(Gate.Gate).GetField("tryConnectTokenSource", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gate, new CancellationTokenSource());
            try
            {
                typeof(Gate.Gate).GetMethod("Connect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gate, null);
                var line = gate.DeviceConnections.Single();
                for (var i = 0; i < 100 && !line.HasTerminals; i++) Thread.Sleep(100);
                Assert.True(line.HasTerminals);

                // the ARM's side of it (MainForm.HandleResponse on ReadSuccess)
                var answers = new BlockingCollection<GetModBusPacket>();
                var client = new TCPConnection(new byte[] { 127, 0, 0, 1 }, clientPort);
                client.PacketHandler += (sender, e) =>
                {
                    var answer = new GetModBusPacket(e.PacketData);
                    if (answer.Message != Messages.Unknown) answers.Add(answer);
                };
                client.Open();
                try
                {
                    Func<string, GetModBusPacket> register = password =>
                    {
                        client.Send(PutModBusPacket.ToArray(0, Commands.AskGateSaltID, 0, 0, new List<byte>()), 0);
                        Assert.True(answers.TryTake(out var salt, 10000));
                        Assert.Equal(Messages.ReadSuccess, salt.Message);
                        var hash = DeviceHelper.GetMd5Hash(password + EncodingHelper.GetStringFromZeroBasedByteArray(salt.Data, 0));
                        var request = new List<byte> { (byte)Encoding.Unicode.GetBytes("admin").Length, (byte)(hash.Length << 1) };
                        request.AddRange(Encoding.Unicode.GetBytes("admin"));
                        request.AddRange(Encoding.Unicode.GetBytes(hash));
                        client.Send(PutModBusPacket.ToArray(0, Commands.RegistrationRequest, 0, 0, request), 0);
                        Assert.True(answers.TryTake(out var answer, 10000));
                        return answer;
                    };

                    Func<Commands, GetModBusPacket> ask = command =>
                    {
                        client.Send(PutModBusPacket.ToArray(0, command, 0, 0, null), 0);
                        Assert.True(answers.TryTake(out var answer, 10000));
                        return answer;
                    };
                    Assert.Equal(Messages.ServerAccessDenied, ask(Commands.ClientIdentificatian).Message);
                    var version = ask(Commands.GET_VERSION);
                    Assert.Equal(Messages.ServicePacket, version.Message);
                    Assert.NotEmpty(EncodingHelper.GetStringFromZeroBasedByteArray(version.Data, 0));
                    Assert.Equal(Messages.AuthorizationDenied, register("Adm1n-Pass").Message);
                    var accepted = register("Adm1n-pass");
                    Assert.Equal(Messages.SuccessAccess, accepted.Message);
                    var allows = (FormAllows)new BinaryFormatter().Deserialize(new MemoryStream(accepted.Data.ToArray()));
                    Assert.Equal("admin", allows.UserRec.Name);
                    Assert.Equal(FormMode.All, allows.UserAdminMode);
                    var list = ask(Commands.ClientIdentificatian);
                    Assert.Equal(Messages.SERV_GET_TERM_INFO_EXT, list.Message);
                    Assert.Equal(1, BitConverter.ToInt32(list.Data.ToArray(), 1));
                }
                finally
                {
                    client.Close();
                }
            }
            finally
            {
                gate.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A file command of the workstation's core is answered by the Gate's task manager: a file of
        /// the terminal stand-in's C:\ asked for as the core asks for a configuration file (its file
        /// info, pmFileGetInfo, then the file, pmFileRead) comes back through the Gate's file commands
        /// (GET_FILE_INFO, RECV_FILE_TCP_IP, read from the terminal with the file function) and the
        /// core's file task puts it where it was asked to.
        /// </summary>
        [Fact]
        public void CoreFileCommandIsAnsweredByTheGateTaskManager()
        {
            var dir = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
            var shipped = Path.GetDirectoryName(typeof(GateTests).Assembly.Location);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "terminal.txt"), "unit 1\nfiles disk\n");
            Directory.CreateDirectory(Path.Combine(dir, "disk"));
            File.Copy(Path.Combine(shipped, "disk", "sh.ini"), Path.Combine(dir, "disk", "sh.ini"));
            var terminal = Terminal.Load(Path.Combine(dir, "terminal.txt"));
            var device = ServeStandIn(c => TerminalSimulator.Program.Serve(c, terminal, false), out var devicePort);
            var gate = ConnectGate(dir, 1, devicePort, s => s.CommonSettingsObj.AuthorizationDisable.Value = true);
            Melrevio.ARMLib.Classes.Core core = null;
            var variables = new Melrevio.ARMLib.Classes.CoreVariables
            {
                ServerList = "127.0.0.2:" + gate.DeviceConnections.Single().ListenerTCPPort + ":1",
                UsableTerminals = new List<int>(),
                UsableTerminalInfos = new List<Melrevio.ARMLib.Classes.UsableTerminalInfo>(),
                PacketDelegate = (sender, e) => core.HandleData(sender, e)
            };
            try
            {
                for (var i = 0; i < 100 && !gate.DeviceConnections.Single().HasTerminals; i++) Thread.Sleep(100);
                using (core = new Melrevio.ARMLib.Classes.Core(variables, null, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM))
                {
                    core.ConnectToServers();
                    var armTerminal = new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(core.tcpConnections.Single(),
                        Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM, Melrevio.CZGLib.CZG.CzgConfigLanguage.Russian)
                    { TerminalInfo = new TermInfo { TERM_ID_ = 1 } };
                    // the core's handlers, joined as HandleData joins them for each terminal the Gate lists
                    armTerminal.fileManager.CreateTaskEvent += core.fileManager_CreateTaskEvent;
                    armTerminal.fileManager.RecieveCommandEvent += core.fileManager_RecieveCommandEvent;
                    var received = new FileWaiter();
                    var dest = Path.Combine(dir, "received", "sh.ini");
                    armTerminal.fileManager.AddTask(1, 0, Melrevio.ARMLib.FileManager.FileOperationType.Recieve, @"C:\sh.ini", dest, received);

                    Assert.True(received.Done.Wait(20000));
                    Assert.True(received.Handled);
                    Assert.Equal(File.ReadAllText(Path.Combine(dir, "disk", "sh.ini")), File.ReadAllText(dest));
                }
            }
            finally
            {
                gate.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Get Logs (AppLogsMaker) asks each Gate for the DALBEZA folder as a zipped folder under the
        /// workstation's folder kind DIR_DALBEZA: the core's request reaches the Gate's DALBEZA folder
        /// (GatePathes.GetFolderByDirType), whose files come back in the archive.
        /// </summary>
        [Fact]
        public void GetLogsFolderKindReachesTheGatesDalbezaFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "terminal.txt"), "unit 1\n");
            var terminal = Terminal.Load(Path.Combine(dir, "terminal.txt"));
            var device = ServeStandIn(c => TerminalSimulator.Program.Serve(c, terminal, false), out var devicePort);
            var gate = ConnectGate(dir, 1, devicePort, s => s.CommonSettingsObj.AuthorizationDisable.Value = true);
            var marker = Path.Combine(gate.GatePathSettings.DalbeZaFolder, "getlogs-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(marker, "DALBEZA");
            Melrevio.ARMLib.Classes.Core core = null;
            var variables = new Melrevio.ARMLib.Classes.CoreVariables
            {
                ServerList = "127.0.0.2:" + gate.DeviceConnections.Single().ListenerTCPPort + ":1",
                UsableTerminals = new List<int>(),
                UsableTerminalInfos = new List<Melrevio.ARMLib.Classes.UsableTerminalInfo>(),
                PacketDelegate = (sender, e) => core.HandleData(sender, e)
            };
            try
            {
                for (var i = 0; i < 100 && !gate.DeviceConnections.Single().HasTerminals; i++) Thread.Sleep(100);
                using (core = new Melrevio.ARMLib.Classes.Core(variables, null, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM))
                {
                    core.ConnectToServers();
                    var armTerminal = new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(core.tcpConnections.Single(),
                        Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM, Melrevio.CZGLib.CZG.CzgConfigLanguage.Russian)
                    { TerminalInfo = new TermInfo { TERM_ID_ = 1 } };
                    // the core's handlers, joined as HandleData joins them for each terminal the Gate lists
                    armTerminal.fileManager.CreateTaskEvent += core.fileManager_CreateTaskEvent;
                    armTerminal.fileManager.RecieveArhDirFromServerCommandEvent += (EventHandler<Melrevio.ARMLib.FileManager.DoCommandHandleEventArgs>)Delegate.CreateDelegate(
                        typeof(EventHandler<Melrevio.ARMLib.FileManager.DoCommandHandleEventArgs>), core,
                        typeof(Melrevio.ARMLib.Classes.Core).GetMethod("fileManager_RecieveArchDirFromServerCommandEvent", BindingFlags.NonPublic | BindingFlags.Instance));
                    var received = new FileWaiter();
                    var dest = Path.Combine(dir, "logs", "dalbeza.zip");
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    armTerminal.fileManager.AddTask(1, 0, Melrevio.ARMLib.FileManager.FileOperationType.RecieveArchDirFromServ, "", dest, received,
                        Melrevio.ARMLib.FileManager.DIR.DIR_DALBEZA, null);

                    Assert.True(received.Done.Wait(20000));
                    Assert.True(received.Handled);
                    using (var zip = System.IO.Compression.ZipFile.OpenRead(dest))
                        Assert.Contains(zip.Entries, entry => entry.Name == Path.GetFileName(marker));
                }
            }
            finally
            {
                File.Delete(marker);
                gate.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A client's setting-write request (IEC103SettingManager parses it with
        /// WriteSettingCommandInfo.Parse) with an unsigned integer setting of two 2-byte elements
        /// keeps each element's own value in TypedData, which is what is written to the device.
        /// </summary>
        [Fact]
        public void SettingWriteRequestKeepsEachElementOfAnIntegerSetting()
        {
            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes((ushort)7));        // password
            data.AddRange(BitConverter.GetBytes(1));                 // one setting
            data.AddRange(BitConverter.GetBytes((ushort)Melrevio.IEC103.IO.Iec60870Part5.Protocol103.GenericDataType.UnsignedInteger));
            data.Add(2);                                             // 2 bytes per element
            data.AddRange(BitConverter.GetBytes(2));                 // two elements
            data.AddRange(new byte[] { 0x02, 0x01, 0x04, 0x03 });    // 0x0102, 0x0304
            data.AddRange(new byte[] { 5, 6 });                      // GIN

            var info = Melrevio.Gate.SettingManager.WriteSettingCommandInfo.Parse(data.ToArray());

            Assert.Equal(new object[] { (ushort)0x0102, (ushort)0x0304 }, info.DataUnits.Single().TypedData.ToArray());
        }

        /// <summary>
        /// A request for a server file outside the Gate's allowed folders is refused, and the
        /// refused file stays where it is: the task's cleanup deletes only the Gate's own copies.
        /// </summary>
        [Fact]
        public void RefusedServerFileRequestLeavesTheFileInPlace()
        {
            var dir = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "terminal.txt"), "unit 1\n");
            var victim = Path.Combine(dir, "keep.txt");
            File.WriteAllText(victim, "keep");
            var terminal = Terminal.Load(Path.Combine(dir, "terminal.txt"));
            var device = ServeStandIn(c => TerminalSimulator.Program.Serve(c, terminal, false), out var devicePort);
            var gate = ConnectGate(dir, 1, devicePort, s => s.CommonSettingsObj.AuthorizationDisable.Value = true);
            Melrevio.ARMLib.Classes.Core core = null;
            var variables = new Melrevio.ARMLib.Classes.CoreVariables
            {
                ServerList = "127.0.0.2:" + gate.DeviceConnections.Single().ListenerTCPPort + ":1",
                UsableTerminals = new List<int>(),
                UsableTerminalInfos = new List<Melrevio.ARMLib.Classes.UsableTerminalInfo>(),
                PacketDelegate = (sender, e) => core.HandleData(sender, e)
            };
            try
            {
                for (var i = 0; i < 100 && !gate.DeviceConnections.Single().HasTerminals; i++) Thread.Sleep(100);
                using (core = new Melrevio.ARMLib.Classes.Core(variables, null, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM))
                {
                    core.ConnectToServers();
                    var armTerminal = new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(core.tcpConnections.Single(),
                        Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM, Melrevio.CZGLib.CZG.CzgConfigLanguage.Russian)
                    { TerminalInfo = new TermInfo { TERM_ID_ = 1 } };
                    armTerminal.fileManager.CreateTaskEvent += core.fileManager_CreateTaskEvent;
                    armTerminal.fileManager.RecieveFromServerCommandEvent += (EventHandler<Melrevio.ARMLib.FileManager.DoCommandHandleEventArgs>)Delegate.CreateDelegate(
                        typeof(EventHandler<Melrevio.ARMLib.FileManager.DoCommandHandleEventArgs>), core,
                        typeof(Melrevio.ARMLib.Classes.Core).GetMethod("fileManager_RecieveFromServerCommandEvent", BindingFlags.NonPublic | BindingFlags.Instance));
                    var received = new FileWaiter();
                    var dest = Path.Combine(dir, "got", "keep.txt");
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    armTerminal.fileManager.AddTask(1, 0, Melrevio.ARMLib.FileManager.FileOperationType.RecieveFromServ, victim, dest, received,
                        Melrevio.ARMLib.FileManager.DIR.DIR_ABSOLUTE, null);

                    received.Done.Wait(20000); // the refusal (or, at worst, the wait) ends the request
                    Assert.False(received.Handled);
                    Assert.True(File.Exists(victim));
                }
            }
            finally
            {
                gate.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        private sealed class FileWaiter : IFileWaitObject
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public bool Handled;
            public void Handle(object filetask) { Handled = true; Done.Set(); }
            public void HandleError(object filetask) { Done.Set(); }
        }

        /// <summary>
        /// A server-file request on the IEC 103 line naming a full path on the Gate (folder kind
        /// WORK_GATE_TERM) is served when the file lies in the Gate's data folder, and refused
        /// (GateException, which ExecuteCommand turns into ErrorStop) when it lies outside it.
        /// </summary>
        [Fact]
        public void Iec103ServerFileRequestStaysInsideTheGatesFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "terminal.txt"), "unit 3\ngin 0x78 0x01 BAY1\n");
            var outside = Path.Combine(dir, "outside.txt");
            File.WriteAllText(outside, "outside");
            var terminal = Terminal.Load(Path.Combine(dir, "terminal.txt"));
            var device = ServeStandIn(c => Iec103Slave.Serve(c, terminal), out var devicePort);
            var gate = ConnectGate(dir, 3, devicePort);
            var inside = Path.Combine(gate.GatePathSettings.NetFolder, "work-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(inside, "inside");
            try
            {
                var line = gate.DeviceConnections.Single();
                for (var i = 0; i < 100 && !line.HasTerminals; i++) Thread.Sleep(100);
                Assert.True(line.HasTerminals); // GetDcfFileName needs terminal 3
                var manager = (Melrevio.Gate.TaskManager.IEC103GateTaskManager)typeof(DeviceConnectionObj)
                    .GetField("GateTaskManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(line);
                Func<string, BaseTask> request = name =>
                {
                    var task = new BaseTask
                    {
                        Address = 3,
                        Type = TaskType.System,
                        TaskParams = BitConverter.GetBytes((ushort)Melrevio.Gate.DIR.WORK_GATE_TERM)
                            .Concat(EncodingHelper.GetZeroBazedByteArrayFromString(name)).ToArray()
                    };
                    manager.GateFileMngr.AddTask(task, Melrevio.Gate.FileManager.GateFileCommand.RecvFileTcpIPFromServer);
                    manager.GateFileMngr.DoWork(task);
                    return task;
                };
                Assert.Throws<Melrevio.Gate.Exceptions.GateException>(() => request(outside));
                Assert.Equal(TaskState.Work, request(inside).State);
            }
            finally
            {
                File.Delete(inside);
                gate.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A mail server that takes the connection and never replies is given up after the wait,
        /// by the Gate's and HealthMonitor's connectors alike, as a refused reply.
        /// </summary>
        [Fact]
        public void SmtpConnectorsGiveUpOnAServerThatNeverReplies()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            using (var gate = new SmtpConnectorWithoutSsl("127.0.0.1", port))
            using (var monitor = new HealthMonitor.Model.SmtpConnectorWithoutSsl("127.0.0.1", port))
            {
                gate.Connect();
                monitor.Connect();
                var replies = new[] { Task.Run(() => gate.CheckResponse(220)), Task.Run(() => monitor.CheckResponse(220)) };
                Assert.True(Task.WaitAll(replies, 45000));
                Assert.All(replies, reply => Assert.False(reply.Result));
            }
            listener.Stop();
        }
    }
}
