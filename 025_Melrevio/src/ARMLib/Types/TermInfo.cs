using System;
using System.IO;
using System.Text;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.Common
{
    /// <summary>
    /// The record the Gate keeps for each terminal it serves (GateTerminal.TerminalInfo) and sends
    /// to the ARM in the terminal list (SERV_GET_TERM_INFO, BinaryFormatter images; CommandParser).
    /// It is not Melrevio.Base.TermInfo, which SmartMonitor reads from a terminal by Modbus.
    /// </summary>
    [Serializable]
    public class TermInfo
    {
        /// <summary>Address of the terminal on its line; the id the ARM sends commands to.</summary>
        public ushort TERM_ID_;
        /// <summary>Name of the configuration file in the terminal (its number is the file name).</summary>
        public string CZG_NAME_ = string.Empty;
        /// <summary>Facility name.</summary>
        public string NAME_ = string.Empty;
        /// <summary>Terminal caption.</summary>
        public string CAPTION_ = string.Empty;
        /// <summary>Name of the protected object.</summary>
        public string PROTECT_OBJ_ = string.Empty;
        /// <summary>Software version of the terminal, e.g. "7.1.0.9".</summary>
        public string CVER_ = string.Empty;
        /// <summary>Device type text.</summary>
        public string TYPE = string.Empty;
        /// <summary>Facility serial number.</summary>
        public ushort NUM_;
        /// <summary>Half of the facility serial number (0 - none).</summary>
        public byte HALF_;
        /// <summary>Cubicle name and number from the configuration.</summary>
        public string CUBICLE_NAME_ = string.Empty;
        public ushort CUBICLE_NUM_;
        /// <summary>Port class of the line: 0 - COM, 1 - TCP (slave), 2 - USB, 3 - TCP.</summary>
        public ushort PORT_TYPE;
        /// <summary>Name of the line's port.</summary>
        public string PORT_NAME = string.Empty;
        /// <summary>Size of the terminal's exchange buffer.</summary>
        public uint BUF_;
        /// <summary>Functional code of the terminal (FunctionalityCode).</summary>
        public byte FUNC_CODE_;
        /// <summary>Modbus protection level of the terminal.</summary>
        public byte PROTECT_LEVEL_;

        /// <summary>Set when the terminal's offline folder name is not "TERM_ID_PORTTYPE_PORTNAME"; FolderName is then the folder.</summary>
        public bool TermFolderNotFormated;
        public string FolderName = string.Empty;
        // Server address and port the terminal list came from (set by TerminalFilter from the reply).
        public string SERVER = string.Empty;
        public int TCP_PORT;
        /// <summary>Network folder with the terminal's specification files (checked LZG, RSX), if any.</summary>
        public string FullNetDirectoryName = string.Empty;

        /// <summary>The terminal's specification LZG file in FullNetDirectoryName; empty when there is no such folder.</summary>
        public string FullSpecLzgFileName
        {
            get
            {
                return string.IsNullOrEmpty(FullNetDirectoryName)
                    ? string.Empty
                    : Path.Combine(FullNetDirectoryName, Path.GetFileNameWithoutExtension(CZG_NAME_ ?? string.Empty) + Features.LzgFileExtension);
            }
        }

        /// <summary>
        /// Port types by number, as the Gate sets them: 0 - COM, 1 - second COM, 2 - USB, 3 - TCP; named
        /// as a terminal's folder names them (BaseTerminal.PortTypeSuffix, read back by Core.LoadOffline).
        /// </summary>
        private static readonly string[] PortTypeNames = { "COM1", "COM2", "USB", "Ethernet" };

        /// <summary>
        /// Identifies the terminal among all lines of all servers: address, configuration, number,
        /// half and port; the Gate keys a terminal's oscillogram record by it.
        /// </summary>
        public string CheckSum
        {
            get { return string.Join("|", TERM_ID_, CZG_NAME_, NUM_, HALF_, PORT_TYPE, PORT_NAME); }
        }

        public FunctionalityCode GetFuncCode()
        {
            return (FunctionalityCode)FUNC_CODE_;
        }

        public string GetFuncCodeCaption()
        {
            return GetFuncCode().ToString();
        }

        public ModbusProtectLevel GetModbusProtectLevel()
        {
            return (ModbusProtectLevel)PROTECT_LEVEL_;
        }

        /// <summary>Number of an E1 (IEC 103) device: its serial number.</summary>
        public int GetNumE1()
        {
            return NUM_;
        }

        public string PortTypeAsString()
        {
            return PORT_TYPE < PortTypeNames.Length ? PortTypeNames[PORT_TYPE] : PORT_TYPE.ToString();
        }

        /// <summary>Sets PORT_TYPE from the text PortTypeAsString gives; other text leaves it as is.</summary>
        public void SetPortTypeFromString(string portType)
        {
            var index = Array.FindIndex(PortTypeNames, n => string.Equals(n, (portType ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
                PORT_TYPE = (ushort)index;
        }

        /// <summary>
        /// Fills the record from a Modbus report-slave-ID reply as the Gate's Modbus protocol returns it
        /// (address, function, then the byte count); from the byte count on, the configuration name is a
        /// zero-ended string from byte 1; the identity block starts at 34 when the byte count is 133 or
        /// 155, else at 14
        /// (interface, functional code, protection level, caption[32] at +5, facility name[20] at +37,
        /// serial number (high byte first) at +57, half at +59, version at +60, protected object at +68).
        /// </summary>
        public static void ParseTerminalInfo(byte[] data, ref TermInfo info)
        {
            if (info == null)
                info = new TermInfo();
            const int count = 2;
            if (data == null || data.Length < count + 15)
                return;
            var addr = count + ((data[count] == 133 || data[count] == 155) ? 34 : 14);
            info.CZG_NAME_ = GetString(data, count + 1, Encoding.Default);
            if (data.Length <= addr + 2)
                return;
            info.FUNC_CODE_ = data[addr + 1];
            info.PROTECT_LEVEL_ = data[addr + 2];
            info.CVER_ = GetString(data, addr + 60, Encoding.Default);
            CZGVersion version;
            var encoding = CZGVersion.TryParse(info.CVER_, out version) &&
                           version >= new CZGVersion(7, 1, 0, 9) && version != new CZGVersion(8, 0, 0, 0) && version != new CZGVersion(8, 0, 0, 1)
                ? Encoding.UTF8
                : Encoding.GetEncoding(1251);
            info.CZG_NAME_ = GetString(data, count + 1, encoding);
            info.CAPTION_ = GetString(data, addr + 5, encoding);
            info.NAME_ = GetString(data, addr + 37, encoding);
            if (data.Length > addr + 59)
            {
                info.NUM_ = Cfg.Modbus.BitConv.GetUInt16(data, addr + 57);
                info.HALF_ = data[addr + 59];
            }
            info.PROTECT_OBJ_ = GetString(data, addr + 68, encoding);
        }

        private static string GetString(byte[] data, int start, Encoding encoding)
        {
            if (start >= data.Length)
                return string.Empty;
            var end = Array.IndexOf(data, (byte)0, start);
            if (end < 0)
                end = data.Length;
            return encoding.GetString(data, start, end - start);
        }
    }
}
