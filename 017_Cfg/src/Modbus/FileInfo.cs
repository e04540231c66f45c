using System;

namespace Cfg.Modbus
{
    /// <summary>
    /// A terminal file as the file function's info operation (op 1) reports it.
    /// </summary>
    public class FileInfo
    {
        public string Path { get; set; }

        public uint Size { get; set; }

        /// <summary>Last write time, from the DOS date and time words.</summary>
        public DateTime Date { get; set; }

        /// <summary>The low 16 bits of FileAttributes.</summary>
        public ushort Attributes { get; set; }
    }
}
