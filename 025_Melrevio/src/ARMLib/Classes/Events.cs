/*
 * Defines plain data carriers: event argument classes that hand a message, a packet or a file
 * operation's progress to handlers, a record describing a reachable terminal, and a holder for
 * shared settings and the current user. FileOpEventArgs derives from CoreEventArgs, so a handler
 * that takes packet arguments also accepts file operation arguments. The constructors validate
 * nothing and store each value exactly as passed.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Windows.Forms;

using Melrevio.Common;
using Melrevio.ARMLib.Terminals.TerminalE3;

using Melrevio.ARMLib.Data;
using Melrevio.CZGLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.CZGLib.LZG;

namespace Melrevio.ARMLib.Classes
{
    // класс, содержащий информацию о сообщении
    public class MessageEventArgs : EventArgs
    {
        public MessageType MsgType { get; set; }
        public string Msg { get; set; }
        public Exception Exc { get; set;}

        public MessageEventArgs(MessageType type, string message, Exception exc)
        {
            MsgType = type;
            Msg = message;
            Exc = exc;
        }
    }

    public class CoreEventArgs : EventArgs
    {
        public GetModBusPacket Packet;
        public CoreEventArgs(GetModBusPacket packet)
        {
            Packet = packet;
        }
    }

    public class FileOpEventArgs : CoreEventArgs
    {
        /// <summary>
        /// Starts empty, but the constructor always overwrites it with the passed name, even when
        /// that name is null.
        /// </summary>
        public string FileName = string.Empty;
        public double Progress;
        public FileOpEventArgs(GetModBusPacket packet, double progress, string fileName)
            : base(packet)
        {
            Progress = progress;
            FileName = fileName;
        }
    }

    public class UsableTerminalInfo
    {
        public int Address { get; set; }
        public string IPAddress { get; set; }
        public int Port { get; set; }
        public int LineCount { get; set; }
        public UsableTerminalInfo(int address, string ipaddress, int port, int lineCount)
        {
            Address = address;
            IPAddress = ipaddress;
            Port = port;
            LineCount = lineCount;
        }
    }

    public class CoreVariables
    {
        public bool IsARM3050 { set; get; }
        public bool TrafficToLogEnable { set; get; }
        public int ConfigUpdatesPeriod { set; get; }
        public Licensing.LicenseInfo License { get; set; }
        public string DownLoadFileList { set; get; }
        public int MeasurePeriod { set; get; }
        public string ServerList { set; get; }
        public UserRecord CurrentUser { set; get; }
        /// <summary>
        /// Neither list is created here, so both stay null until the owner assigns them, and
        /// readers must allow for that.
        /// </summary>
        public List<int> UsableTerminals { get; set; }
        public List<UsableTerminalInfo> UsableTerminalInfos { get; set; }
        /// <summary>
        /// The delegate is stored for others to invoke; this class never calls it.
        /// </summary>
        public PacketEventHandler PacketDelegate { set; get; }
    }
}
