using System;
using System.Text;

namespace Melrevio.Common
{
    /// <summary>
    /// Record of one terminal as the gateway (Melrevio.Gate) holds it and hands it to ARM clients
    /// (binary-serialized in SERV_TERMINAL_INFO, field by field in SERV_GET_TERM_INFO).
    /// </summary>
    [Serializable]
    public class TermInfo
    {
        /// <summary>Address of the terminal on its line.</summary>
        public ushort TERM_ID_;
        /// <summary>Name of the configuration (dcf) file of the terminal.</summary>
        public string CZG_NAME_ = string.Empty;
        /// <summary>Facility serial number.</summary>
        public ushort NUM_;
        /// <summary>Half (semi-set) number; 0 for a single unit.</summary>
        public byte HALF_;
        /// <summary>0 - COM, 2 - USB, 3 - TCP.</summary>
        public ushort PORT_TYPE;
        public string PORT_NAME = string.Empty;
        /// <summary>Buffer size of the terminal.</summary>
        public uint BUF_;
        public string CAPTION_ = string.Empty;
        /// <summary>Facility name.</summary>
        public string NAME_ = string.Empty;
        /// <summary>Software version of the terminal.</summary>
        public string CVER_ = string.Empty;
        /// <summary>Name of the protected object.</summary>
        public string PROTECT_OBJ_ = string.Empty;
        public string CUBICLE_NAME_ = string.Empty;
        public ushort CUBICLE_NUM_;
        /// <summary>Device type text.</summary>
        public string TYPE = string.Empty;
        /// <summary>Functional code byte of the terminal.</summary>
        public byte FUNC_CODE_;

        /// <summary>Identity of the terminal: address, configuration, number, half and port.</summary>
        public string CheckSum
        {
            get { return string.Join("|", TERM_ID_, CZG_NAME_, NUM_, HALF_, PORT_TYPE, PORT_NAME); }
        }

        public FunctionalityCode GetFuncCode()
        {
            return (FunctionalityCode)FUNC_CODE_;
        }

        /// <summary>Device number of an E1 (IEC 61850 / BE2704) terminal: its facility number.</summary>
        public int GetNumE1()
        {
            return NUM_;
        }

        public string GetFuncCodeCaption()
        {
            return GetFuncCode().ToString();
        }

        public string PortTypeAsString()
        {
            switch (PORT_TYPE)
            {
                case 0: return "COM";
                case 2: return "USB";
                case 3: return "TCP";
                default: return PORT_TYPE.ToString();
            }
        }

        /// <summary>
        /// Decodes the terminal-info block of a Modbus report-slave-ID reply as the Gate's Modbus
        /// protocol returns it (address, function, byte count, data). From the byte count on: the
        /// configuration name at 1, the identity block at 34 (byte count 133 or 155) or at 14.
        /// </summary>
        public static void ParseTerminalInfo(byte[] data, ref TermInfo info)
        {
            const int count = 2;
            var addr = count + ((data[count] == 133 || data[count] == 155) ? 34 : 14);
            info.CZG_NAME_ = GetString(data, count + 1);
            info.FUNC_CODE_ = data[addr + 1];
            info.CAPTION_ = GetString(data, addr + 5);
            info.NAME_ = GetString(data, addr + 37);
            info.NUM_ = BitConverter.ToUInt16(data, addr + 57);
            info.HALF_ = data[addr + 59];
            info.CVER_ = GetString(data, addr + 60);
            info.PROTECT_OBJ_ = GetString(data, addr + 68);
        }

        private static string GetString(byte[] data, int start)
        {
            if (start >= data.Length) return string.Empty;
            var end = Array.IndexOf(data, (byte)0, start);
            if (end < 0) end = data.Length;
            return Encoding.Default.GetString(data, start, end - start);
        }
    }
}
