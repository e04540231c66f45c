// Part of Melrevio.Base, the maker's own library, written from its callers.
using System.Globalization;
using Melrevio.Common;

namespace Melrevio.Base
{
    /// <summary>
    /// Identification block read from a terminal (Cfg.Modbus.ModbusClient.GetTermInfo).
    /// </summary>
    public class TermInfo
    {
        /// <summary>Name of the configuration file loaded in the terminal.</summary>
        public string CZGName { get; set; }

        /// <summary>1 - serial/ethernet, 2 - Modbus slave, 4 - TCP master.</summary>
        public byte InterfaceIndex { get; set; }

        /// <summary>Functional code of the terminal.</summary>
        public byte FuncCodeByte { get; set; }

        /// <summary>The functional code as shown to the user.</summary>
        public string FuncCodeCaption => FuncCodeByte.ToString(CultureInfo.InvariantCulture);

        public ModbusProtectLevel ModbusProtectLevel { get; set; }

        public string Caption { get; set; }

        /// <summary>Facility name.</summary>
        public string Name { get; set; }

        /// <summary>Facility serial number.</summary>
        public ushort Num { get; set; }

        /// <summary>Facility half serial number.</summary>
        public byte HalfNum { get; set; }

        /// <summary>Software version of the terminal.</summary>
        public string CVer { get; set; }

        /// <summary>Name of the protected object.</summary>
        public string ProtectedObj { get; set; }

        /// <summary>Modbus slave address of the terminal.</summary>
        public byte TermAddr { get; set; }
    }
}
