/*
 * Tests the HF transceiver protocol classes. HFTCommandShaper builds a command frame, the
 * command's Execute sends it through an IHFTConnection and reads the answer, and HFTCommandParser
 * writes the answer into the HFTTerminal's states, settings or event registrator. Answer builds
 * transceiver frames with their one-byte sum. ScriptedConnection replays such a frame from memory
 * and records what was sent, so most tests need no socket. One test runs the whole exchange over
 * loopback TCP against a background thread acting as the transceiver, and the rest check the
 * command tables, the mode graph, a settings file round trip and the order of the test names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HFTProtocols;
using HFTProtocols.Classes;
using HFTransceiverClasses;
using Melrevio.Base;
using ToolsAndServices;
using Xunit;
using static HFTProtocols.Enums;

namespace Melrevio.Tests
{
    /// <summary>
    /// 026 HFTProtocols and 030 HFTransceiverClasses: command frames built by the shaper, sent and
    /// answered through HFTModbusCommand, answers parsed into the terminal by the parser.
    /// </summary>
    public class HftTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the null check lets only the first
        /// instance that finds no logger call Logging.Init.
        /// </summary>
        public HftTests()
        {
            if (Logging.Log == null)
                Logging.Init(NLog.LogManager.GetLogger("hft-tests"));
        }

        /// <summary>An answer frame as the transceiver sends it: 55 AA, command, count, content, sum.</summary>
        private static byte[] Answer(HFTModbusCommands cmd, byte count, params byte[] content)
        {
            // The count is passed apart from the content, so a test can state a count that is not
            // the byte length, as the warning-events test does with count 2 for 21 bytes.
            var frame = new List<byte> { 0x55, 0xAA, (byte)cmd, count };
            frame.AddRange(content);
            // The sum skips 55 AA and adds the command, count and content bytes as an int, then
            // the cast truncates it to a byte: a total of 0x12C is sent as 0x2C.
            frame.Add((byte)frame.Skip(2).Sum(x => x));
            return frame.ToArray();
        }

        private static byte[] CurrentState()
        {
            // Builds 31 bytes of content to match the count 31 that the TCP test passes to Answer;
            // the test asserts only the offsets filled here.
            var s = new byte[31];
            BitConverter.GetBytes((ushort)2345).CopyTo(s, 0); // voltage
            BitConverter.GetBytes((ushort)120).CopyTo(s, 2);  // current
            // The constant -20 does not fit a byte, so unchecked stores 236 (0xEC); the parser
            // must read it back as signed, since the test expects -20.
            s[4] = unchecked((byte)-20);                      // Pz level
            // These are the same six bytes the date-time frame uses for 2024-03-05 14:07:09; the
            // test checks the hour, 14, at offset 10.
            s[7] = 24; s[8] = 3; s[9] = 5; s[10] = 14; s[11] = 7; s[12] = 9;
            s[13] = (byte)StateEnums.WorkModeTypes.TestReceiver;
            // BitConverter writes in the machine's byte order, which the parser is expected to
            // read as 3725.
            BitConverter.GetBytes((ushort)3725).CopyTo(s, 24); // time before the next AC cycle
            return s;
        }

        /// <summary>Connection in memory: keeps what is sent, hands out the scripted answer.</summary>
        private class ScriptedConnection : IHFTConnection
        {
            /// <summary>
            /// Each Receive call takes the next count bytes from this list, so successive reads
            /// walk through the scripted frame. Bytes that are never asked for are left unread.
            /// </summary>
            private readonly List<byte> answer;
            public readonly List<byte[]> Sent = new List<byte[]>();
            public ScriptedConnection(byte[] answer) { this.answer = answer.ToList(); }
            public ConnectionType Type => ConnectionType.Serial;
            public UserRoles UserRole { get; set; }
            public ushort Password { get; set; }
            /// <summary>
            /// Records every frame and always reports success, so tests can compare the exact bytes
            /// the shaper produced.
            /// </summary>
            public bool Send(byte[] data) { Sent.Add(data); return true; }
            public byte[] Receive(int count) { return answer.Dequeue(count).ToArray(); }
            public bool Connect() { return true; }
            public bool Connected => true;
            public void Disconnect() { }
            public string Address => "scripted";
            public void Dispose() { }
        }

        [Fact]
        public void Current_state_is_asked_over_tcp_and_parsed_into_the_terminal()
        {
            // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint
            // for the client.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            byte[] request = null;
            var service = -1;
            // the transceiver: no encryption; each packet is role, 16-bit length, frame
            var device = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    // The client's first byte is the service byte, asserted later to be 0x01, and
                    // the reply chooses no encryption.
                    service = stream.ReadByte(); // asks for the crypt algorithm
                    stream.WriteByte((byte)CryptAlgorithm.None);
                    // The request packet starts with a role byte and a 16-bit length at offset 1;
                    // that length sizes the frame read next.
                    var head = new byte[3];
                    stream.Read(head, 0, 3);
                    request = new byte[BitConverter.ToUInt16(head, 1)];
                    stream.Read(request, 0, request.Length);
                    var answer = Answer(HFTModbusCommands.READ_CURRENT_STATE, 31, CurrentState());
                    // The answer is sent back with only a 2-byte length prefix and no role byte.
                    stream.Write(BitConverter.GetBytes((ushort)answer.Length), 0, 2);
                    stream.Write(answer, 0, answer.Length);
                    // Keeps the connection open for half a second after the answer before the
                    // using block closes the client.
                    Thread.Sleep(500);
                }
            }) { IsBackground = true };
            device.Start();

            var terminal = new HFTTerminal();
            // The connection parameters are passed as an object list of host and port.
            terminal.InitConnection(ConnectionType.Ethernet, new List<object> { "127.0.0.1", port });
            Assert.True(terminal.Connect());
            var done = new ManualResetEventSlim();
            var ok = false;
            // The callback stores the result and signals the event, and the 10-second wait bounds
            // the test if no answer comes.
            terminal.CommandManager.ReadCurrentState((cmd, result) => { ok = result; done.Set(); });
            Assert.True(done.Wait(10000));
            terminal.Disconnect();
            listener.Stop();

            Assert.Equal(0x01, service);
            // READ_CURRENT_STATE is command 0x01 with count 0, so its sum is 0x01 + 0 = 0x01.
            Assert.Equal(new byte[] { 0x55, 0xAA, 0x01, 0x00, 0x01 }, request);
            Assert.True(ok);
            Assert.Equal(2345, terminal.States.VoltageInLine);
            Assert.Equal(-20, terminal.States.Pz_AttenuatorLevel);
            Assert.Equal(14, terminal.States.Hour);
            Assert.Equal(StateEnums.WorkModeTypes.TestReceiver, terminal.States.WorkMode);
            Assert.Equal(3725, terminal.States.TimeBeforeNextACCicle);
        }

        [Fact]
        public void Shaper_builds_the_date_time_frame_with_its_sum()
        {
            var terminal = new HFTTerminal();
            // The shaper writes the year as 24, two digits, as the expected frame shows.
            terminal.States.DateTimeToSet = new DateTime(2024, 3, 5, 14, 7, 9);
            // The scripted answer echoes the same six date-time bytes under the same command.
            var conn = new ScriptedConnection(Answer(HFTModbusCommands.SET_DATE_TIME, 6, 24, 3, 5, 14, 7, 9));
            var cmd = HFTCommandShaper.CreateCommand(HFTModbusCommands.SET_DATE_TIME, terminal, conn);

            Assert.Equal(HFTModbusInnerResultCodes.Ok, cmd.Execute());
            // sum from the command byte: 0x45 + 6 + 24 + 3 + 5 + 14 + 7 + 9 = 0x89
            Assert.Equal(new byte[] { 0x55, 0xAA, 0x45, 0x06, 24, 3, 5, 14, 7, 9, 0x89 }, conn.Sent.Single());
            // Parsing the echoed answer sets the terminal's clock fields, so Second becomes 9.
            Assert.True(HFTCommandParser.ParseCommand(cmd, terminal));
            Assert.Equal(9, terminal.States.Second);
        }

        [Fact]
        public void An_answer_with_a_wrong_sum_is_refused()
        {
            var answer = Answer(HFTModbusCommands.READ_PASSWORDS, 8, 1, 0, 2, 0, 3, 0, 4, 0);
            // Adding one to the last byte breaks the sum. Execute reports CsError and keeps no
            // content, and the parser then refuses the command and leaves the stored admin
            // password as it was.
            answer[answer.Length - 1]++;
            var terminal = new HFTTerminal();
            var before = terminal.DataModel.Settings.HftParameters.AdminPassword;
            var cmd = HFTCommandShaper.CreateCommand(HFTModbusCommands.READ_PASSWORDS, terminal, new ScriptedConnection(answer));

            Assert.Equal(HFTModbusInnerResultCodes.CsError, cmd.Execute());
            Assert.Null(cmd.AnswerContent);
            Assert.False(HFTCommandParser.ParseCommand(cmd, terminal));
            Assert.Equal(before, terminal.DataModel.Settings.HftParameters.AdminPassword);
        }

        [Fact]
        public void Passwords_answer_is_parsed_in_admin_service_user_order()
        {
            var terminal = new HFTTerminal();
            // The content is four 16-bit little-endian words: 0x39, 0x30 gives 0x3039 = 12345 for
            // the admin, then 2 for service and 3 for user. The fourth word, 4, is not asserted.
            var cmd = HFTCommandShaper.CreateCommand(HFTModbusCommands.READ_PASSWORDS, terminal,
                new ScriptedConnection(Answer(HFTModbusCommands.READ_PASSWORDS, 8, 0x39, 0x30, 2, 0, 3, 0, 4, 0)));

            Assert.Equal(HFTModbusInnerResultCodes.Ok, cmd.Execute());
            Assert.True(HFTCommandParser.ParseCommand(cmd, terminal));
            var p = terminal.DataModel.Settings.HftParameters;
            Assert.Equal(12345, p.AdminPassword);
            Assert.Equal(2, p.ServicePassword);
            Assert.Equal(3, p.UserPassword);
            // Each role is checked against its own password. The relay engineer passes with the
            // service password 2, while the operator fails with 2 because its password is 3, and
            // Default fails even with the admin's password.
            Assert.True(terminal.CheckAuthData(UserRoles.admin, 12345));
            Assert.True(terminal.CheckAuthData(UserRoles.relay_engineer, 2));
            Assert.False(terminal.CheckAuthData(UserRoles.@operator, 2));
            Assert.False(terminal.CheckAuthData(UserRoles.Default, 12345));
        }

        [Fact]
        public void Dynamic_answer_length_comes_from_its_count_byte()
        {
            // two warning events of 10 bytes after one extra byte; the sum of these is not checked
            var events = new byte[1 + 2 * 10];
            // Each event takes 10 bytes after the one leading byte, so the events start at offsets
            // 1 and 11; their codes are 0x01 and 0x02, and their 32-bit values are 3 bytes into
            // each event.
            events[1] = 0x01; events[11] = 0x02;
            BitConverter.GetBytes(2460000u).CopyTo(events, 4);
            BitConverter.GetBytes(2460001u).CopyTo(events, 14);
            var terminal = new HFTTerminal();
            // Count 2 here counts events, not bytes: Execute reads 1 + 2 × 10 = 21 content bytes
            // plus the sum, which leaves the appended 0x77 in the connection.
            var cmd = HFTCommandShaper.CreateCommand(HFTModbusCommands.READ_WARNING_EVENTS, terminal,
                new ScriptedConnection(Answer(HFTModbusCommands.READ_WARNING_EVENTS, 2, events).Concat(new byte[] { 0x77 }).ToArray()));

            // This command does not check its sum, so the sum Answer appends is not compared.
            Assert.False(cmd.NeedCheckControlSum);
            Assert.Equal(HFTModbusInnerResultCodes.Ok, cmd.Execute());
            Assert.Equal(21, cmd.AnswerContent.Length); // the trailing 0x77 is not read
            Assert.True(HFTCommandParser.ParseCommand(cmd, terminal));
            Assert.Equal(2, terminal.EventRegistrator.WarningEvents.Count);
        }

        [Fact]
        public void A_dynamic_answer_without_its_count_is_a_length_error()
        {
            // The frame stops after the command byte, so Execute has no count from which to size a
            // dynamic answer.
            var cmd = HFTCommandShaper.CreateCommand(HFTModbusCommands.READ_AC_EVENTS, new HFTTerminal(),
                new ScriptedConnection(new byte[] { 0x55, 0xAA, (byte)HFTModbusCommands.READ_AC_EVENTS }));

            Assert.Equal(HFTModbusInnerResultCodes.PackLenError, cmd.Execute());
        }

        [Fact]
        public void Error_answers_and_oscillogram_numbers_follow_the_command_tables()
        {
            // Oscillogram commands are numbered by adding to READ_OSCILL; MajorCommand maps such a
            // number back to READ_OSCILL, and CombinedCommand marks it as combined.
            var oscill3 = HFTModbusCommands.READ_OSCILL + 3;
            Assert.Equal(HFTModbusCommands.READ_OSCILL, oscill3.MajorCommand());
            Assert.True(oscill3.CombinedCommand());
            Assert.Equal(HFTModbusCommands.READ_INFO, HFTModbusCommands.READ_INFO.MajorCommand());
            Assert.True(HFTModbusCommands.CONTROL_SUMM_ERROR.IsError());
            Assert.False(HFTModbusCommands.READ_INFO.IsError());

            // the transceiver answers an unknown command with UNKNOW_COMMAND and no content
            var terminal = new HFTTerminal();
            // The answer is a well-formed frame, so Execute returns Ok. cmd.Command then takes the
            // answer's UNKNOW_COMMAND, and the parser rejects it.
            var cmd = HFTCommandShaper.CreateCommand(HFTModbusCommands.READ_INFO, terminal,
                new ScriptedConnection(Answer(HFTModbusCommands.UNKNOW_COMMAND, 0)));
            Assert.Equal(HFTModbusInnerResultCodes.Ok, cmd.Execute());
            Assert.Equal(HFTModbusCommands.UNKNOW_COMMAND, cmd.Command);
            Assert.False(HFTCommandParser.ParseCommand(cmd, terminal));
        }

        [Fact]
        public void Work_mode_changes_follow_the_mode_graph()
        {
            var terminal = new HFTTerminal();
            // From Enabled the terminal may go to Disabled but not straight to TestTransmitter;
            // TestTransmitter is allowed only after Disabled.
            terminal.States.WorkMode = StateEnums.WorkModeTypes.Enabled;
            Assert.True(terminal.CommandManager.CanChangeMode(StateEnums.WorkModeTypes.Disabled));
            Assert.False(terminal.CommandManager.CanChangeMode(StateEnums.WorkModeTypes.TestTransmitter));
            terminal.States.WorkMode = StateEnums.WorkModeTypes.Disabled;
            Assert.True(terminal.CommandManager.CanChangeMode(StateEnums.WorkModeTypes.TestTransmitter));
        }

        [Fact]
        public void Manipulation_type_and_ac_work_mode_survive_a_settings_file()
        {
            // A unique file name keeps parallel or repeated runs apart, and the finally block
            // deletes the file even if an assertion fails.
            var path = Path.Combine(Path.GetTempPath(), "hft-" + Guid.NewGuid().ToString("N") + ".xml");
            var saved = new HFTSettings();
            saved.HftParameters.ManipulationType = 1;
            saved.HftParameters.ACWorkMode = 2;
            saved.SaveToFile(path);
            try
            {
                var loaded = new HFTSettings();
                loaded.LoadFromFile(path);
                Assert.Equal((byte)1, loaded.HftParameters.ManipulationType);
                Assert.Equal((byte)2, loaded.HftParameters.ACWorkMode);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// The transmitter test screen lists the names in order and sends row i as code i + 1, so
        /// each name stands at its own code, the Kch tests included.
        /// </summary>
        [Fact]
        public void Transmitter_test_names_stand_in_the_order_of_their_codes()
        {
            var names = ControlEnums.TransmitterTestTypesNames;
            // The keys cast to int must be exactly 1, 2, … Count in enumeration order, so the row
            // index plus one equals each name's code.
            Assert.Equal(Enumerable.Range(1, names.Count), names.Keys.Select(k => (int)k));
        }
    }
}
