using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Registrator.RegParser;
using Melrevio.Common;
using Xunit;
using static Melrevio.Common.Types;

namespace Melrevio.Tests
{
    public class ArmLibTests
    {
        [Fact]
        public void CommandPacketRoundTrips()
        {
            var bytes = PutModBusPacket.ToArray(17, Commands.GET_TERM_LIST, 2000, 5, new List<byte> {1, 2, 3});

            var packet = PutModBusPacket.FromByteArray(bytes);

            Assert.Equal(bytes.Length - 4, packet.Size);
            Assert.Equal(17, packet.TaskId);
            Assert.Equal(Commands.GET_TERM_LIST, packet.Command);
            Assert.Equal(2000, packet.Period);
            Assert.Equal(5, packet.TerminalId);
            Assert.Equal(new byte[] {1, 2, 3}, packet.Data);
            Assert.Equal(bytes, packet.ToArray());
        }

        [Fact]
        public void CommandPacketOfWrongLengthKeepsOnlyItsHead()
        {
            var bytes = PutModBusPacket.ToArray(17, Commands.GET_TERM_LIST, 2000, 5, new List<byte> {1, 2, 3});
            var cut = new byte[bytes.Length - 1];
            System.Array.Copy(bytes, cut, cut.Length);

            var packet = PutModBusPacket.FromByteArray(cut);

            Assert.Equal(17, packet.TaskId);
            Assert.Empty(packet.Data);
            Assert.Throws<ARMException>(() => PutModBusPacket.FromByteArray(new byte[4]));
        }

        [Fact]
        public void ServerAnswerPacketIsParsed()
        {
            // size (4) | task id (2) | message (2) | data: as the Gate answers the ARM.
            var bytes = new List<byte>();
            bytes.AddRange(BitConverter.GetBytes(4 + 3));
            bytes.AddRange(BitConverter.GetBytes((ushort)9));
            bytes.AddRange(BitConverter.GetBytes((ushort)Messages.TERM_GET_DATA));
            bytes.AddRange(new byte[] {7, 8, 9});

            var packet = new GetModBusPacket(bytes);

            Assert.Equal(7, packet.Size);
            Assert.Equal(9, packet.TaskId);
            Assert.Equal(Messages.TERM_GET_DATA, packet.Message);
            Assert.Equal(new byte[] {7, 8, 9}, packet.Data);
            bytes.RemoveAt(bytes.Count - 1);
            Assert.Throws<ARMException>(() => new GetModBusPacket(bytes));
        }

        [Fact]
        public void RegistratorEventIsParsedFromItsBuffer()
        {
            // BCD: 45 s 30 min, 12 h day 25, month 12 year 26; 250 ms, group 3, offset 5, value 1.
            var buffer = new List<byte>();
            foreach (var word in new ushort[] {0x3045, 0x2512, 0x2612, 250, 3, 5, 1})
                buffer.AddRange(BitConverter.GetBytes(word));
            var events = new RegEventList();

            events.Add(buffer.ToArray(), buffer.Count);

            var regEvent = events[0];
            Assert.Equal(new DateTime(2026, 12, 25, 12, 30, 45, 250), regEvent.Date);
            Assert.Equal(3, regEvent.GroupNo);
            Assert.Equal(5, regEvent.Offset);
            Assert.Equal(1, regEvent.Value);
            Assert.Equal(buffer, regEvent.getEventVctor());
        }

        [Fact]
        public void MemoryReadAnswerIsShownAsWordRows()
        {
            // Four words read from address 0x13: one row from 0x10, the cells outside the read blank.
            var data = new List<byte> {0x34, 0x12, 0xCD, 0xAB, 0x01, 0x00, 0xFF, 0xFF};
            var parser = MemMapDataConverter.GetParser(MemDataMode.Word);

            var lines = parser(data, 0x13).Split(new[] {Environment.NewLine}, StringSplitOptions.None);

            Assert.Equal(2, lines.Length);
            Assert.StartsWith("000010|_____|_____|_____|_1234|_ABCD|_0001|_FFFF|_____|", lines[1]);
        }

        [Fact]
        public void GateTerminalRecordTravelsAndKeepsItsIdentity()
        {
            // Report-slave-ID reply of a Modbus terminal as the Gate reads it on a presence poll
            // (address and function, then the byte count).
            var reply = new byte[2 + 14 + 80];
            Encoding.Default.GetBytes("12.czg").CopyTo(reply, 2 + 1);
            reply[2 + 14 + 1] = (byte)FunctionalityCode.UPASK;
            Encoding.UTF8.GetBytes("Cell 5").CopyTo(reply, 2 + 14 + 5);
            Encoding.UTF8.GetBytes("PS Nord").CopyTo(reply, 2 + 14 + 37);
            Cfg.Modbus.BitConv.GetBytes((ushort)701).CopyTo(reply, 2 + 14 + 57);
            reply[2 + 14 + 59] = 2;
            Encoding.ASCII.GetBytes("7.1.0.9").CopyTo(reply, 2 + 14 + 60);
            var info = new TermInfo();
            TermInfo.ParseTerminalInfo(reply, ref info);
            info.TERM_ID_ = 4;
            info.PORT_NAME = "COM3";

            TermInfo received;
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, info);
                stream.Position = 0;
                received = (TermInfo)new BinaryFormatter().Deserialize(stream);
            }

            Assert.Equal("12.czg", received.CZG_NAME_);
            Assert.Equal("Cell 5", received.CAPTION_);
            Assert.Equal("PS Nord", received.NAME_);
            Assert.Equal(701, received.NUM_);
            Assert.Equal(2, received.HALF_);
            Assert.Equal("7.1.0.9", received.CVER_);
            Assert.Equal(FunctionalityCode.UPASK, received.GetFuncCode());
            Assert.Equal(info.CheckSum, received.CheckSum);
            received.PORT_NAME = "COM4";
            Assert.NotEqual(info.CheckSum, received.CheckSum);
        }

        [Fact]
        public void LongReplyHeaderAndOldVersionPickTheirBranch()
        {
            // A reply whose byte count is 133 has its identity block at 34; a version below 7.1.0.9 is cp1251 text.
            var reply = new byte[2 + 34 + 80];
            reply[2] = 133;
            var cp1251 = Encoding.GetEncoding(1251);
            cp1251.GetBytes("\u042f\u0447\u0435\u0439\u043a\u0430").CopyTo(reply, 2 + 34 + 5);
            Encoding.ASCII.GetBytes("6.0.0.0").CopyTo(reply, 2 + 34 + 60);
            var info = new TermInfo();

            TermInfo.ParseTerminalInfo(reply, ref info);
            TermInfo.ParseTerminalInfo(new byte[3], ref info);

            Assert.Equal("\u042f\u0447\u0435\u0439\u043a\u0430", info.CAPTION_);
            Assert.Equal("6.0.0.0", info.CVER_);
            info.SetPortTypeFromString("usb");
            Assert.Equal("USB", info.PortTypeAsString());
            info.SetPortTypeFromString("none");
            Assert.Equal(2, info.PORT_TYPE);
        }

        [Fact]
        public void TerminalMenuSurvivesTheMenusTable()
        {
            var menu = new XmlGroup("Terminal", 20);
            var measures = new XmlGroup("Measures", 9);
            menu.Paste(measures);
            measures.Paste(new XmlForm("Vectors", TerminalForm.frmSetting.ToString(), 3));
            menu.Paste(new XmlForm("Oscillograms", (int)XmlForms.Oscillography));
            var document = new XmlDocument();
            menu.Save(document);

            var loaded = new XmlGroup();
            loaded.LoadFromDocument(document);

            Assert.Equal("Terminal", loaded.Name);
            Assert.Equal("Vectors", loaded.XmlGroups.Single().XmlForms.Single().Name);
            Assert.Equal(TerminalForm.frmSetting.ToString(), loaded.XmlGroups[0].XmlForms[0].ClassName);
            Assert.Equal((int)XmlForms.Oscillography, loaded.XmlForms.Single().ImageIndex);
            Assert.False(loaded.XmlGroups[0].CanPaste(loaded));
            loaded.XmlGroups[0].XmlForms[0].Remove();
            Assert.Empty(loaded.XmlGroups[0].XmlForms);
            Assert.Equal(2, loaded.Export().Nodes.Count);
        }

        /// <summary>
        /// The login on the shipped ARMDB (Data/ARMDB.sql, run by the Jet stand-in on an empty file):
        /// the administrator the Gate writes through User.Add is found by User.Find with its
        /// password (the name without case, as Jet compares) and refused with a wrong one, and
        /// GetMainFormAllows gives the administrators' group its rights and the terminal menu.
        /// </summary>
        [Fact]
        public void AdministratorWrittenByTheGateLogsInWithTheGroupsRightsAndMenu()
        {
            var dir = Path.Combine(Path.GetTempPath(), "armdb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, "ARMDB.mdb");
            File.WriteAllBytes(file, new byte[0]);
            var connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=;Data Source=\"" + file + "\";");
            connection.Open();
            try
            {
                User.Add(connection, new UserRecord(0, "admin", "Adm1n-pass", 748068744));

                var user = User.Find(connection, "Admin", "Adm1n-pass");
                Assert.NotNull(user);
                Assert.Equal("admin", user.Name);
                Assert.Equal(748068744, user.GroupId);
                Assert.Null(User.Find(connection, "admin", "Adm1n-Pass"));

                var allows = CommonFunctions.GetMainFormAllows(connection, user);
                Assert.Equal("Administrators", allows.UserGroup.NameEnglish);
                Assert.Equal(FormMode.All, allows.UserAdminMode);
                Assert.Equal(FormMode.All, allows.UserEditFormMode);
                Assert.Equal(FormMode.All, allows.MenuEditorFormMode);
                Assert.Equal(FormMode.All, allows.FileManagerMode);
                Assert.True(allows.WriteEnabled);
                var document = new XmlDocument();
                document.LoadXml(allows.MenuList.Single().XmlMenuEnglish);
                var menu = new XmlGroup();
                menu.LoadFromDocument(document);
                var lines = menu.XmlGroups.SelectMany(g => g.XmlForms).ToList();
                Assert.Contains(lines, line => line.ClassName == "AnalogueMeasures");
                Assert.All(lines, line => Assert.Equal(FormMode.All, allows.FormModes[(TerminalForm)Enum.Parse(typeof(TerminalForm), line.ClassName)]));
            }
            finally
            {
                connection.Close();
                Directory.Delete(dir, true);
            }
        }
    
        /// <summary>
        /// Renaming a user group as UserGroupForm does (through NameCurrentLanguage) changes only
        /// the name of the current language; the other two translations stay as stored.
        /// </summary>
        [Fact]
        public void RenamingAUserGroupKeepsItsOtherTranslations()
        {
            var dir = Path.Combine(Path.GetTempPath(), "armdb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, "ARMDB.mdb");
            File.WriteAllBytes(file, new byte[0]);
            var connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=;Data Source=\"" + file + "\";");
            connection.Open();
            try
            {
                var group = UserGroup.GetUserGroupByID(connection, 748068744);
                group.NameCurrentLanguage = "Renamed";
                UserGroup.Mod(connection, group);

                var stored = UserGroup.GetUserGroupByID(connection, 748068744);
                var names = new[] { stored.Name, stored.NameEnglish, stored.NameSpanish };
                Assert.Equal("Renamed", stored.NameCurrentLanguage);
                Assert.Equal(new[] { group.Name, group.NameEnglish, group.NameSpanish }, names);
                Assert.Equal(3, names.Distinct().Count());
            }
            finally
            {
                connection.Close();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// An analogue input whose name length is zero is parsed with empty names; its fixed
        /// fields are still read and the table is reported as updated.
        /// </summary>
        [Fact]
        public void AnalogueInputWithAnEmptyNameIsStillParsed()
        {
            // 4-byte prefix, count word 1 at byte 6, first record at byte 36: name length 0, then
            // the fixed part (vector flag, oscillography flag, nominal, transformation, type).
            var data = new byte[52];
            BitConverter.GetBytes((short)1).CopyTo(data, 6);
            BitConverter.GetBytes(100f).CopyTo(data, 42);
            BitConverter.GetBytes(2f).CopyTo(data, 46);
            var description = new AnaloguesDescription(null);
            var updated = false;
            description.AnalogueInputsUpdateHandler += (s, e) => updated = true;

            description.Handle(data.ToList(), null, 1);

            Assert.True(updated);
            var input = Assert.Single(description.AnalogueInputs);
            Assert.Equal(string.Empty, input.RuName);
            Assert.Equal(100f, input.Nominal);
            Assert.Equal(2f, input.Transformation);
        }

        private sealed class ReadSubscriber : ISubscriber
        {
            public readonly List<int> Handled = new List<int>();
            public readonly List<int> Errors = new List<int>();
            public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid) { Handled.Add(clientid); }
            public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid) { Errors.Add(clientid); }
        }

        [Fact]
        public void MemoryMapReadIsRequestedAnsweredAndDropped()
        {
            // A one-off read of 2 words: the reader announces the request once, hands a full answer
            // (address + 4 bytes) to its subscriber and then forgets the request.
            var reader = new TermMemReader(null);
            var requests = new List<TermMemReader.NewReaderEventArgs>();
            reader.NewReaderHandler += (s, e) => requests.Add(e);
            var subscriber = new ReadSubscriber();

            reader.Add(new MemReaderInfo(0x30004, 2), subscriber, 7);
            Assert.Single(requests);
            var id = requests[0].ReaderInfo.ID;

            reader.Handle(new List<byte> {4, 0, 3, 0, 1, 0, 2, 0}, id);
            reader.Handle(new List<byte> {4, 0, 3, 0, 1, 0, 2, 0}, id);

            Assert.Equal(new[] {7}, subscriber.Handled);
            Assert.Empty(subscriber.Errors);
        }

        [Fact]
        public void ShortAnswerOfOneOffReadIsAnErrorButPeriodicReadIsShared()
        {
            var reader = new TermMemReader(null);
            var requests = 0;
            reader.NewReaderHandler += (s, e) => requests++;
            var first = new ReadSubscriber();
            var second = new ReadSubscriber();

            // The same periodic read asked twice is sent once (the two-argument Add is client 0).
            reader.Add(new MemReaderInfo(0x100, 4, 1000), first);
            reader.Add(new MemReaderInfo(0x100, 4, 1000), second, 3);
            Assert.Equal(1, requests);

            // A one-off read answered with fewer bytes than its words gets HandleError.
            var oneOff = new ReadSubscriber();
            TermMemReader.NewReaderEventArgs request = null;
            reader.NewReaderHandler += (s, e) => request = e;
            reader.Add(new MemReaderInfo(0x200, 4), oneOff, 5);
            reader.Handle(new List<byte> {0, 2, 0, 0, 1, 0}, request.ReaderInfo.ID);

            Assert.Empty(oneOff.Handled);
            Assert.Equal(new[] {5}, oneOff.Errors);
        }

        [Fact]
        public void CoreConnectsToItsGatewayAndAsksForTheTerminalList()
        {
            // A gateway on a loopback address: the core opens the line from its server list
            // ("address:port:connections") and, once connected, asks the gateway's version
            // (GET_VERSION, which its host's login waits for) and sends GET_TERM_LIST.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Parse("127.0.0.2"), 0);
            listener.Start();
            try
            {
                var port = ((System.Net.IPEndPoint) listener.LocalEndpoint).Port;
                var variables = new Melrevio.ARMLib.Classes.CoreVariables
                {
                    ServerList = "127.0.0.2:" + port + ":1",
                    UsableTerminals = new List<int>(),
                    UsableTerminalInfos = new List<Melrevio.ARMLib.Classes.UsableTerminalInfo>(),
                    PacketDelegate = (s, e) => { }
                };
                using (var core = new Melrevio.ARMLib.Classes.Core(variables, null, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM))
                {
                    core.ConnectToServers();
                    var accept = listener.AcceptTcpClientAsync();
                    Assert.True(accept.Wait(5000));
                    using (var gateway = accept.Result)
                    {
                        var stream = gateway.GetStream();
                        stream.ReadTimeout = 5000;
                        foreach (var command in new[] { Commands.GET_VERSION, Commands.GET_TERM_LIST })
                        {
                            var head = new byte[4];
                            for (var n = 0; n < 4; ) n += stream.Read(head, n, 4 - n);
                            var size = BitConverter.ToInt32(head, 0);
                            var bytes = new byte[size + 4];
                            Array.Copy(head, bytes, 4);
                            for (var n = 4; n < bytes.Length; ) n += stream.Read(bytes, n, bytes.Length - n);

                            Assert.Equal(command, PutModBusPacket.FromByteArray(bytes).Command);
                        }
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>A plain serializable type outside every allow list; records its Tag each time deserialization builds it.</summary>
        [Serializable]
        public class DeserializationProbe
        {
            public static readonly System.Collections.Concurrent.ConcurrentBag<string> Built = new System.Collections.Concurrent.ConcurrentBag<string>();
            public string Tag;

            [System.Runtime.Serialization.OnDeserialized]
            private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
            {
                Built.Add(Tag);
            }
        }

        internal static byte[] Image(object graph)
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, graph);
            return stream.ToArray();
        }

        /// <summary>
        /// The terminal list from the Gate (a count, then for each terminal a 64-bit length and the
        /// BinaryFormatter image of its TermInfo) is read by CommandParser; an image of another type is
        /// refused before anything of it is built.
        /// </summary>
        [Fact]
        public void TerminalListReadsOnlyTermInfoImages()
        {
            var tag = Guid.NewGuid().ToString();
            var data = new List<byte>(BitConverter.GetBytes(2));
            foreach (var image in new[] { Image(new TermInfo { TERM_ID_ = 3, CZG_NAME_ = "0001.dcf", FUNC_CODE_ = 1 }), Image(new DeserializationProbe { Tag = tag }) })
            {
                data.AddRange(BitConverter.GetBytes((long)image.Length));
                data.AddRange(image);
            }
            var parse = typeof(IedDataReader).Assembly.GetType("Melrevio.ARMLib.CommandParser").GetMethod("ServTerminalInfo");

            var terminals = (TermInfo[])parse.Invoke(null, new object[] { data.ToArray(), Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM });

            Assert.Equal("0001.dcf", terminals.Single().CZG_NAME_);
            Assert.Equal((ushort)3, terminals.Single().TERM_ID_);
            Assert.DoesNotContain(tag, DeserializationProbe.Built);
        }

        private class IedSink : IedSubscriber
        {
            public readonly List<IedData> Received = new List<IedData>();
            public void Handle(IedData iedData, int clientid) { Received.Add(iedData); }
        }

        /// <summary>
        /// The IED data the Gate answers with (IedData, BinaryFormatter) reaches the reader's subscriber;
        /// data of another type is refused before anything of it is built and nothing is handed on.
        /// </summary>
        [Fact]
        public void IedReaderReadsOnlyIedData()
        {
            var sink = new IedSink();
            var reader = new IedDataReader(null);
            reader.Add("SAMPLER/LLN0", sink, 1);
            var iedData = new IedData { DeviceName = "SAMPLER", DataItems = { new IedDataItem { Name = "LLN0", Nodes = { new IedDataItem { Name = "Mod", Value = "on" } } } } };

            reader.Handle(new List<byte>(Image(iedData)), 1);
            Assert.Equal("on", sink.Received.Single().DataItems.Single().Nodes.Single().Value);

            var tag = Guid.NewGuid().ToString();
            reader.Handle(new List<byte>(Image(new DeserializationProbe { Tag = tag })), 1);
            Assert.Single(sink.Received);
            Assert.DoesNotContain(tag, DeserializationProbe.Built);
        }

        /// <summary>
        /// In the OPC driver a terminal whose configuration request fails (its folder cannot be
        /// made) still hands on the one-at-a-time turn, so the next terminal's request can go.
        /// </summary>
        [Fact]
        public void FailedConfigRequestInTheOpcDriverHandsOnTheTurn()
        {
            var opc = Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.OpcDriver;
            var variables = new Melrevio.ARMLib.Classes.CoreVariables { UsableTerminals = new List<int>(), UsableTerminalInfos = new List<Melrevio.ARMLib.Classes.UsableTerminalInfo>(), PacketDelegate = (s, e) => { } };
            var turn = (System.Threading.ManualResetEvent)typeof(Melrevio.ARMLib.Classes.Core).GetField("SemEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            using (var terminal = new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(null, opc, Melrevio.CZGLib.CZG.CzgConfigLanguage.Russian)
                { TerminalInfo = new TermInfo { TERM_ID_ = 9, CZG_NAME_ = "0009.czg", PORT_NAME = Guid.NewGuid().ToString("N") } })
            {
                // a plain file stands where the terminal's folder should be
                var folder = terminal.FullTerminalDir.TrimEnd(Path.DirectorySeparatorChar);
                Directory.CreateDirectory(Path.GetDirectoryName(folder));
                File.WriteAllText(folder, "");
                try
                {
                    using (var core = new Melrevio.ARMLib.Classes.Core(variables, null, opc))
                    {
                        core.Terminals.Add(terminal);

                        Assert.True(turn.WaitOne(0));
                    }
                }
                finally
                {
                    File.Delete(folder);
                    turn.Set();
                }
            }
        }

        /// <summary>
        /// An ADC offset run that failed after it had shortened the oscillogram times puts the
        /// terminal's own times back when it is started again, so the next run keeps those aside
        /// and not the shortened ones.
        /// </summary>
        [Fact]
        public void AdcOffsetRunRestartedAfterAnErrorPutsTheOscillogramTimesBack()
        {
            var config = ReportsTests.CreateConfig();
            var settings = config.Soft.OscillographySettings;
            var times = new[] { settings.TimeBeforeCrash, settings.TimeAfterCrash };
            var calc = new Melrevio.ARMLib.ADCParamCalc.ADCOffsetCalc(new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(null,
                Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM, Melrevio.CZGLib.CZG.CzgConfigLanguage.Russian) { Config = config, Config91 = config });
            // the run as its settings write left it (the terminal's times kept aside, the recording
            // shortened) when the manual oscillogram start then failed
            Func<string, System.Reflection.FieldInfo> field = name => calc.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            field("SaveTimeBeforeCrash").SetValue(calc, times[0]);
            field("SaveTimeAfterCrash").SetValue(calc, times[1]);
            settings.TimeBeforeCrash = TimeSpan.Zero;
            settings.TimeAfterCrash = TimeSpan.FromMilliseconds(100);
            field("State").SetValue(calc, Melrevio.ARMLib.ADCParamCalc.OffsetAlgState.StartOscill);
            field("wState").SetValue(calc, Melrevio.ARMLib.ADCParamCalc.WorkState.Error);
            calc.Busy = true;

            calc.DoWork();

            Assert.Equal(times, new[] { settings.TimeBeforeCrash, settings.TimeAfterCrash });
        }

        /// <summary>
        /// A periodic read that starts just below the ADC area and runs into it is started with the
        /// ADC-area read command, and the stop the core sends when its last subscriber leaves names
        /// that same command.
        /// </summary>
        [Fact]
        public void PeriodicReadReachingTheAdcAreaIsStoppedWithTheCommandItStartedWith()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Parse("127.0.0.2"), 0);
            listener.Start();
            var connection = new TCPConnection(new byte[] { 127, 0, 0, 2 }, ((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
            var variables = new Melrevio.ARMLib.Classes.CoreVariables { UsableTerminals = new List<int>(), UsableTerminalInfos = new List<Melrevio.ARMLib.Classes.UsableTerminalInfo>(), PacketDelegate = (s, e) => { } };
            try
            {
                connection.Open();
                using (var gateway = listener.AcceptTcpClient())
                using (var core = new Melrevio.ARMLib.Classes.Core(variables, null, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM))
                using (var terminal = new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(connection, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM,
                    Melrevio.CZGLib.CZG.CzgConfigLanguage.Russian) { Config = ReportsTests.CreateConfig(), Mode = Melrevio.ARMLib.Terminals.TerminalE3.TerminalMode.Ready })
                {
                    // the core's handlers, joined as HandleData joins them for each terminal the Gate lists
                    foreach (var name in new[] { "NewReaderHandler", "RemoveReaderHandler" })
                    {
                        var handler = typeof(TermMemReader).GetEvent(name);
                        handler.AddEventHandler(terminal.MemoryReader, Delegate.CreateDelegate(handler.EventHandlerType, core, typeof(Melrevio.ARMLib.Classes.Core)
                            .GetMethod("MemoryReader_" + name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)));
                    }
                    var subscriber = new ReadSubscriber();
                    terminal.MemoryReader.Add(new MemReaderInfo(MemMapConst.ADCAdress - 2, 4, 1000), subscriber);
                    terminal.MemoryReader.ExplicitRemove(subscriber);

                    gateway.ReceiveTimeout = 5000;
                    var reader = new BinaryReader(gateway.GetStream());
                    Func<PutModBusPacket> next = () => { var size = reader.ReadInt32(); return PutModBusPacket.FromByteArray(BitConverter.GetBytes(size).Concat(reader.ReadBytes(size)).ToArray()); };
                    Assert.Equal(Commands.GET_DATA_LADDR, next().Command);
                    var stop = next();
                    Assert.Equal(Commands.STOP_ONE_COMMAND_BY_CLIENT, stop.Command);
                    Assert.Equal((int)Commands.GET_DATA_LADDR, BitConverter.ToInt32(stop.Data.ToArray(), 0));
                }
            }
            finally
            {
                connection.Close();
                listener.Stop();
            }
        }
    }
}
