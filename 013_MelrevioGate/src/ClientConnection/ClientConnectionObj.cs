/*
 * Wraps one accepted client socket. It gets a protocol from ClientProtocolFactory, subscribes to
 * it and opens it, then turns each received packet into a BaseTask and hands it to the device
 * connection's task list. Until the client is authorized, only the login-related commands get
 * through; anything else is answered with ServerAccessDenied, and the first Ok reply sent to the
 * client authorizes it. Results come back through HandleTaskResponse, which finds this connection
 * among the task's subscribers and sends a length-prefixed reply. A protocol disconnect removes
 * the client from the Gate and releases the protocol, while Statistics records the traffic for an
 * HTML report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Melrevio.ARMLib;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Gate.ClientProtocols;
using Melrevio.Gate.DeviceConnection;
using Melrevio.Gate.Properties;
using Melrevio.UUtils;
using NLog;

namespace Melrevio.Gate.ClientConnection
{
    class ClientConnectionObj : IDisposable
    {
        private readonly Gate _owner;
        private readonly DeviceConnectionObj _deviceConnection;
        /// <summary>
        /// Starts true when AuthorizationDisable is set in the Gate's common settings. Otherwise it
        /// becomes true in SendResponseToClient the first time an Ok message is sent.
        /// </summary>
        private bool _clientAuthorized;

        public string SaltId { get; set; }

        public IClientProtocol Protocol { get; set; }

        /// <summary>
        /// Computed on every read from the device connection's current TerminalList, so each call
        /// returns a new list of terminal IDs.
        /// </summary>
        public List<ushort> Address
        {
            get { return _deviceConnection.TerminalList.Select(a => a.TerminalInfo.TERM_ID_).ToList(); }
        }

        public readonly Statistics Statistic;

        /// <summary>
        /// The handlers are attached before Open starts the protocol's receive loop, so that
        /// packets and disconnects raised by that loop reach this object.
        /// </summary>
        public ClientConnectionObj(TcpClient tcpClient, Gate owner, DeviceConnectionObj deviceConnection)
        {
            _owner = owner;
            _deviceConnection = deviceConnection;
            _clientAuthorized = _owner.GateSettings.CommonSettingsObj.AuthorizationDisable.Value;
            Statistic = new Statistics();

            Protocol = ClientProtocolFactory.GetProtocol(tcpClient);

            Protocol.PacketHandler += Protocol_PacketHandler;
            Protocol.DisconnectHandler += Protocol_DisconnectHandler;

            Protocol.Open();
        }

        /// <summary>
        /// Removes this client from the Gate first, then Dispose detaches the handlers and closes
        /// the protocol. With E3Protocol this runs once per connection, because the protocol marks
        /// itself disconnecting before it raises the event.
        /// </summary>
        void Protocol_DisconnectHandler(object sender, DisconnectEventArgs e)
        {            
            _owner.LeaveClient(this);
            Dispose();
        }

        /// <summary>
        /// While a task is in Work, an intermediate result is forwarded unless its message is
        /// OperationExecutedWithError or the default value. Once the task is Stopped or ErrorStop,
        /// the final ReturnMessage and TaskResult are sent. Any other state sends nothing.
        /// </summary>
        internal void HandleTaskResponse(BaseTask task)
        {
            try
            {
                if (task.State == TaskState.Work &&
                    task.MiddleReturnMessage != Messages.OperationExecutedWithError &&
                    task.MiddleReturnMessage != default(Messages))
                {
                    // The reply echoes the task ID that this client gave in its own subscriber
                    // entry. If this connection is not a subscriber, the exception thrown here is
                    // caught below and only logged.
                    var client = task.Subscribers.FirstOrDefault(x => x.ClientConnection == this);
                    if (client == null) throw new ArgumentNullException("task");

                    SendResponseToClient(client.ClientTaskId, task.MiddleReturnMessage, task.MiddleTaskResult);
                }
                else if (task.State == TaskState.Stopped || task.State == TaskState.ErrorStop)
                {                   
                    var client = task.Subscribers.FirstOrDefault(x => x.ClientConnection == this);
                    if (client == null) throw new ArgumentNullException("task");

                    SendResponseToClient(client.ClientTaskId, task.ReturnMessage, task.TaskResult);
                }
            }
            catch (ArgumentNullException exception)
            {
                _deviceConnection.AppendToLog(LogLevel.Error, string.Format(Resources.ClientConnectionObj_HandleTaskResponse, exception.Message, exception.StackTrace));
            }
        }

        /// <summary>
        /// Drops file copies from a terminal to the central side when no client connection lists
        /// that terminal. Unauthorized clients are limited to the login commands. Only a task that
        /// passes both checks is queued on the device connection.
        /// </summary>
        private void Protocol_PacketHandler(object sender, PacketHandleEventArgs e)
        {
            if (_deviceConnection == null) return;

            var rawData = e.PacketData.ToArray();

            var task = Protocol.ParsePacketToTask(rawData, this);

            #region Copy file from terminal
            // Builds one list of terminal IDs per client connection of the device connection's
            // owner. A terminal counts as present if any of those lists contains the task's
            // address.
            var adrs = _deviceConnection.Owner.ClientConnections.ToList().Select(a => a.Address).ToList();

            if (task.Command.Equals(Commands.FileCopyTermToCentral))
            {
                //если нет присутствия терминала
                if (!adrs.Any(a => a.Contains((ushort)task.Address)))
                {
                    var fl = EncodingHelper.GetStringFromZeroBasedByteArray(task.TaskParams, 4);
                    _deviceConnection.AppendToLog(LogLevel.Trace, string.Format(Melrevio.Common.Properties.Resources.FileCopyError, fl) + " " + Melrevio.Common.Properties.Resources.TerminalNotFound);                       
                    return;
                }
            }
            #endregion 

            // Incoming bytes are recorded before the authorization check, so rejected packets
            // still appear in the statistics.
            Statistic.AddCommand(task.Command.ToString(), rawData, true);

            // Before its login a client may take the Gate's login steps (version, salt, registration
            // against ARMDB, GateTaskManager); the registration's SuccessAccess (Ok) authorizes it.
            if (!_clientAuthorized && !task.Command.Equals(Commands.RebootCpuRam) && !task.Command.Equals(Commands.Unknown) && !task.Command.Equals(Commands.OpcodeSizeError) && !task.Command.Equals(Commands.Authorization)
                && !task.Command.Equals(Commands.AskVersion) && !task.Command.Equals(Commands.AskGateSaltID) && !task.Command.Equals(Commands.RegistrationRequest))
            {
                _deviceConnection.AppendToLog(LogLevel.Trace, Resources.ClientConnectionObj_Protocol_PacketHandler_1);
                // A denial uses client task ID 0 and an empty body.
                SendResponseToClient(0, Messages.ServerAccessDenied, new byte[] { });
                return;
            }

            if (_deviceConnection != null)
            {
                _deviceConnection.AddClientTask(this, task);
            }        
        }

        /// <summary>
        /// The frame is a 4-byte length, then the 2-byte client task ID, the 2-byte message code
        /// and the body, all written by BitConverter in machine byte order. Both IDs are cut to
        /// ushort. Example: a 3-byte body gives 2+2+3 = 7 bytes, so the length field holds 7 and
        /// the whole frame is 11 bytes.
        /// </summary>
        private void SendResponseToClient(int clientTaskId, Messages returnMsg, IEnumerable<byte> bodyData)
        {
            // Any Ok reply, such as the one for a successful registration, authorizes the client
            // for the rest of the connection.
            if (returnMsg == Messages.Ok) _clientAuthorized = true;

            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes((ushort)clientTaskId));
            data.AddRange(BitConverter.GetBytes((ushort)returnMsg));
            data.AddRange(bodyData);

            // The prefix counts only the bytes after it, which is the rule
            // E3Protocol.AddPacketToQueue checks on incoming frames.
            data.InsertRange(0, BitConverter.GetBytes(data.Count));
            var rawData = data.ToArray();

            Protocol.Send(rawData, data.Count);

            Statistic.AddCommand(returnMsg.ToString(), rawData, false);
        }

        /// <summary>
        /// Packet handling is detached before Close, and the disconnect handler only after it. With
        /// E3Protocol, an outside call to Dispose therefore still reaches
        /// Protocol_DisconnectHandler, which calls LeaveClient and re-enters Dispose. The nested
        /// Close returns at once because the protocol is already marked as disconnecting.
        /// </summary>
        public void Dispose()
        {
            if (Protocol == null) return;

            Protocol.PacketHandler -= Protocol_PacketHandler;
            Protocol.Close();
            Protocol.DisconnectHandler -= Protocol_DisconnectHandler;
        }

        public void SetUserName(string userName)
        {
            Statistic.UserName = userName;
        }

        public void SetUserGroup(string name)
        {
            Statistic.UserGroup = name;
        }

        /// <summary>
        /// Per-connection record of the start time, the user name and group, the byte totals in
        /// each direction and the most recent commands. GetData renders it as an HTML page.
        /// </summary>
        internal class Statistics
        {
            /// <summary>
            /// Keeps only the latest 25 entries; AddCommand and GetData both lock its syncRoot
            /// around access.
            /// </summary>
            private readonly CircularBuffer<CommandData> commands = new CircularBuffer<CommandData>(25);

            private DateTime start;

            public string UserName = string.Empty;
            public string UserGroup = string.Empty;
            private ulong TraphicIn;
            private ulong TraphicOut;


            public Statistics()
            {
                start = DateTime.Now;
            }

            public void AddCommand(string command, byte[] rawData, bool IsIn)
            {
                lock (commands.syncRoot) commands.Put(new CommandData(command, rawData, IsIn));
                if (IsIn) TraphicIn += (ulong)rawData.Length;
                else TraphicOut += (ulong)rawData.Length;
            }

            public string GetData()
            {
                // The header is made of resource fragments joined with the start date and time,
                // user name, group and both byte totals.
                var Str = Resources.Statistics_GetData_head1 + start.ToLongDateString() + @" " + start.ToLongTimeString() + Resources.Statistics_GetData_head2 + UserName + Resources.Statistics_GetData_head3 + TraphicIn + Resources.Statistics_GetData_head4 + Resources.Statistics_GetData_head5 + UserGroup + Resources.Statistics_GetData_head6 + TraphicOut + Resources.Statistics_GetData_head7;
                var sb = new StringBuilder(0x11FD);
                // Each stored command becomes one table row holding its time, direction text,
                // command name and hex dump. The table and page are closed after the last row.
                lock (commands.syncRoot)
                    foreach (var cd in commands)
                    {
                        sb.Append(@"<tr><td>" + cd.dateTime.ToLongTimeString());
                        sb.Append(cd.IsIn ? Resources.Statistics_GetData_middle1 : Resources.Statistics_GetData_Middle2);
                        sb.Append(cd.CommandName + @"</td><td>");
                        sb.Append(cd.RawData + @"</td></tr>");
                    }
                return Str + sb + @"</table></body></html>";
            }

            private class CommandData
            {
                public readonly string CommandName;
                public readonly string RawData;
                public readonly bool IsIn;
                public DateTime dateTime;

                /// <summary>
                /// Writes two uppercase hex digits per byte, high nibble first. For example, 0x3A
                /// becomes '3' (0x30+3) and 'A' (0x41-10+10).
                /// </summary>
                private static string HexStr(byte[] p)
                {
                    var c = new char[p.Length << 1];
                    for (int i = 0, j = 0; i < p.Length; i++, j++)
                    {
                        byte _b = (byte)(p[i] >> 4);
                        c[j] = (char)(_b > 9 ? _b + (0x41 - 10) : _b + 0x30);
                        _b = (byte)(p[i] & 15);
                        c[++j] = (char)(_b > 9 ? _b + (0x41 - 10) : _b + 0x30);
                    }
                    return new string(c);
                }

                public CommandData(string command, IEnumerable<byte> rawdata, bool IsIn)
                {
                    CommandName = command;

                    // Only the first 50 bytes are kept, so each row shows at most 100 hex
                    // characters.
                    RawData = HexStr(rawdata.Take(50).ToArray());

                    this.IsIn = IsIn;
                    dateTime = DateTime.Now;
                }
            }
        }
    }
}
