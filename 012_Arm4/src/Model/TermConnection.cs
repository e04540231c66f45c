/*
 * Wraps a Modbus client for one terminal, picked by connection type, and provides
 * connect-and-identify, memory reads and writes with byte swapping, and file transfers.
 * GetDescription should run first on a new connection: it connects if needed, reads terminal info,
 * stores Description and sets ExtendedFileFunc, which then decides whether file transfers use the
 * client's Ex calls. Every memory buffer has each pair of bytes swapped on read and on write. The
 * nested client subclasses only set the Modbus address (and speed for RTU) and send their log
 * messages to the application trace.
 */
using Arm4.View;
using Cfg;
using Cfg.IO;
using Cfg.Modbus;
using Cfg.Properties;
using Melrevio.Base;
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows;
using FileInfo = Cfg.Modbus.FileInfo;

namespace Arm4.Model
{
    sealed internal class TermConnection : IConnection
    {
        public readonly ModbusClient Client;

        public TermDescription Description { get; private set; }

        /// <summary>
        /// Stays false until GetDescription decides, so transfers before that always use the plain
        /// client calls.
        /// </summary>
        public bool ExtendedFileFunc = false;
        
        public TermConnection(TermDescription descr) : this(descr.ConnectionType, descr.Address, descr.TermAddr, descr.ComSpeed, descr.Port)
        {
        }

        /// <summary>
        /// Com and ComVirtual both use RTU framing and differ only in the isUsb flag; PacketModem
        /// sends RTU frames over TCP using tcpPort; 502 is the standard Modbus TCP port.
        /// </summary>
        public TermConnection(ConnectionType type, string address, int modbusAddress, int comPortSpeed, int tcpPort = 502)
        {
            if (type == ConnectionType.Tcp)
                Client = new CustomModbusTcpClient(address, modbusAddress, tcpPort);
            else if (type == ConnectionType.Com)
                Client = new CustomModbusRtuClient(address, true, modbusAddress, comPortSpeed);
            else if (type == ConnectionType.ComVirtual)
                Client = new CustomModbusRtuClient(address, false, modbusAddress, comPortSpeed);
            else if (type == ConnectionType.PacketModem)
                Client = new CustomModbusRtuByTcpClient(address, tcpPort, (byte)modbusAddress);
        }

        /// <summary>
        /// Connects over TCP through a gateway given by gateIp and gatePort.
        /// </summary>
        public TermConnection(string terminalIp, int terminalPort, int modbusAddress, string gateIp, int gatePort)
        {
            Client = new CustomModbusTcpClient(terminalIp, modbusAddress, terminalPort, gateIp, gatePort);
        }

        public TermDescription GetDescription()
        {
            // Connects only if not already connected, and throws InfoException naming the address
            // when connecting fails or the terminal returns no info.
            if (!Client.Connected)
                if (!Client.Connect(Client.NeedToScan))
                    throw new InfoException(string.Format(Resources.CouldNotConnectToTerminal, Client.Address));

            var termInfo = Client.GetTermInfo();
            if (termInfo == null)
                throw new InfoException(string.Format(Resources.IsPresentCommandError, Client.Address));

            Description = new TermDescription(Client, termInfo);

            // The info is logged before the version check, so the raw terminal data reaches the
            // log even when the version is rejected.
            Logging.InfoVisible(string.Format(Resources.GettingTerminalInformation, Description.FullName), Serializer.SaveToString(termInfo));
            if (Description.CoreVersion == null)
                throw new InfoException(string.Format(Resources.TerminalSoftwareVersionIsNotSupported, termInfo.CVer));

            ExtendedFileFunc = (Description.IsUso || Description.CoreVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"7.1.0.5") && BaseUserSettings.Instance.ExtendedFileFuncs;
            
            return Description;
        }

        public void Dispose()
        {
            Client?.Dispose();
        }

        /// <summary>
        /// Returns the bytes already swapped into host order, or null after logging the failed
        /// address, size and alignment.
        /// </summary>
        private byte[] ReadMemory(int address, int countWords, int alignment = 1)
        {
            var result = Client.ReadMemoryLongAddr((uint)address, countWords, alignment);
            if (result == null)
            {
                Logging.Error($"Error ReadMemory: address={address}, size={countWords}, alignment={alignment}");
                return null;
            }
            SwapBytes(result);
            return result;
        }

        /// <summary>
        /// Swaps each byte pair in place; with an odd length the last byte stays put, so {1, 2, 3}
        /// becomes {2, 1, 3}.
        /// </summary>
        public static void SwapBytes(byte[] result)
        {
            for (int i = 0; i + 1 < result.Length; i += 2)
            {
                var buffer = result[i];
                result[i] = result[i + 1];
                result[i + 1] = buffer;
            }
        }

        public bool ReadMemoryIntoBlock(MemoryBlock memoryBlock)
        {
            memoryBlock.Data = ReadMemory(memoryBlock.Address, memoryBlock.Size, memoryBlock.Align);
            return memoryBlock.Data != null;
        }

        /// <summary>
        /// Moves the start forward by offset and shrinks the count by the same amount, with
        /// alignment forced to 1; Address 100, Size 10 and offset 4 read 6 units starting at 104.
        /// </summary>
        public bool ReadMemoryWithOffset(MemoryBlock memoryBlock, int offset)
        {
            memoryBlock.Data = ReadMemory(memoryBlock.Address + offset, (memoryBlock.Size - offset) , 1);
            return memoryBlock.Data != null;
        }

        public bool ReadMemoryWithSize(MemoryBlock memoryBlock, int size)
        {
            memoryBlock.Data = ReadMemory(memoryBlock.Address, size, memoryBlock.Align);
            return memoryBlock.Data != null;
        }

        public bool ReadMemoryWithOffsetAndSize(MemoryBlock memoryBlock, int offset, int size)
        {
            memoryBlock.Data = ReadMemory(memoryBlock.Address + offset, size, memoryBlock.Align);
            return memoryBlock.Data != null;
        }

        /// <summary>
        /// Swaps the caller's array in place before sending, so afterwards data is in wire order
        /// and must be swapped back before reuse.
        /// </summary>
        public bool WriteMemory(int address, byte[] data)
        {
            SwapBytes(data);
            bool result = Client.WriteMemory((uint)address, data);
            if (!result)
                Logging.Error($"Error WriteMemory: address={address}, size={data.Length}");
            return result;
        }

        public bool WriteMemoryLaddr(int address, byte[] data)
        {
            SwapBytes(data);
            bool result = Client.WriteMemoryLongAddr((uint)address, data);
            if (!result)
                Logging.Error($"Error WriteMemoryLaddr: address={address}, size={data.Length}");
            return result;
        }

        /// <summary>
        /// Discards the completion code for callers that only need success or failure.
        /// </summary>
        public bool DownloadFile(string srcPath, string dstPath, FileInfo info = null,
            ModbusClient.ProgressHandler onProgress = null,
            bool hasErrorLog = true)
        {
            FileCompleteCode _;
            return DownloadFile(srcPath, dstPath, out _, info, onProgress, hasErrorLog);
        }

        /// <summary>
        /// isInAdm: the transfer runs under a window that reports its failure itself
        /// (ProgressView.LoadFile); the failure is then written to the log without the visible error.
        /// </summary>
        public bool DownloadFile(string srcPath, string dstPath, bool isInAdm,
            ModbusClient.ProgressHandler progressHandler = null)
        {
            var result = DownloadFile(srcPath, dstPath, null, progressHandler, !isInAdm);
            if (!result && isInAdm)
                Logging.Error(string.Format(Resources.FileUploadError, srcPath));
            return result;
        }

        public bool DownloadFile(string srcPath, string dstPath,
            out FileCompleteCode fileCompleteCode,
            FileInfo info = null,
            ModbusClient.ProgressHandler onProgress = null,
            bool hasErrorLog = true)
        {
            // ExtendedFileFunc chooses between the client's Ex and plain download calls; both fill
            // fileCompleteCode.
            var result = ExtendedFileFunc ? Client.DownloadFileEx(srcPath, dstPath, out fileCompleteCode, info, onProgress) :
                                     Client.DownloadFile(srcPath, dstPath, out fileCompleteCode, info, onProgress);
            // Failures are shown to the user only when hasErrorLog is set; otherwise the caller
            // handles the report.
            if (!result & hasErrorLog)
                Logging.ErrorVisible(string.Format(Resources.FileUploadError, srcPath)); ;
            return result;
        }

        public bool UploadFile(string srcPath, string dstPath,
            ModbusClient.ProgressHandler onProgress = null)
        {
            // Upload failures go only to the plain log and are never shown to the user, unlike
            // downloads.
            var result = ExtendedFileFunc ? Client.UploadFileEx(srcPath, dstPath, onProgress) :
                                     Client.UploadFile(srcPath, dstPath, onProgress);
            if (!result)
                Logging.Error($"Error UploadFile {srcPath} -> {dstPath}");
            return result;
        }

        /// <summary>
        /// Treats any null file info as absent, so a failed query also reads as "file does not
        /// exist".
        /// </summary>
        public bool IsFileExist(string srcPath)
        {
            return Client.GetFileInfo(srcPath) != null;
        }

        internal class CustomModbusTcpClient : ModbusTcpClient
        {
            public CustomModbusTcpClient(string ip, int address, int port)
                : base(ip, port)
            {
                // The Modbus address is cast to byte, so values above 255 wrap; for example, 256
                // becomes 0.
                Addr = (byte)address;
            }

            public CustomModbusTcpClient(string ip, int address, int port, string gateIp, int gatePort)
                : base(ip, port, gateIp, gatePort)
            {
                Addr = (byte)address;
            }

            protected override void LogMessage(string msg)
            {
                Logging.TraceApp(msg);
            }
        }

        internal class CustomModbusRtuClient : ModbusRtuClient
        {
            public CustomModbusRtuClient(string address, bool isUsb, int modbusAddr, int comSpeed = 0)
                : base(address, isUsb)
            {
                Addr = (byte)modbusAddr;
                Speed = comSpeed;
            }

            protected override void LogMessage(string msg)
            {
                Logging.TraceApp(msg);
            }
        }

        internal class CustomModbusRtuByTcpClient : ModbusRtuByTcpClient
        {
            public CustomModbusRtuByTcpClient(string ipAddress, int port, byte modbusAddr) : base(ipAddress, port, modbusAddr)
            {
            }

            protected override void LogMessage(string msg)
            {
                Logging.TraceApp(msg);
            }
        }
    }
}
