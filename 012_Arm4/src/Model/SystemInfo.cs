/*
 * Decodes a binary system-information block read from a terminal into memory and storage sizes,
 * temperatures, a revision, start and stop times and a table of file versions, and turns the main
 * fields into name/value pairs for display. Parse walks the buffer with one running offset whose
 * layout depends on the structure version in the first four bytes and on flags taken from the
 * CzgConfig2 passed in. CreateSystemInformationList only reads fields that Parse filled, plus
 * TerminalMode, which Parse never sets.
 */
using Cfg;
using Cfg.Modbus;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CzgServices.Reports;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Arm4.Model
{
    internal class SystemInfo
    {
        public const int AclBufferOffset = 47;

        public string TerminalMode;

        public SystemInfoVersion SystemInfoVersion;
        public int Revision;
        public DateTime? TurnOnTime;
        public DateTime? TurnOffTime;
        public long MemSize;
        public long FreeMemory;
        public long CFSize;
        public long FreeCFSpace;
        public uint CPUTemperature;
        public float BoardTemperature;
        public int CfgAndHdrFileSize;

        /// <summary>
        /// Filled only by the first Parse that finds it empty; see the early return before the file
        /// loop.
        /// </summary>
        public List<TermFileVersionInfo> Data = new List<TermFileVersionInfo>();

        public List<string> TempAmplifierBlock = new List<string>();

        public bool Ver7, Ver7105;

        public DateTime? LastConfigUpdateData;
        public DateTime? LastCoreUpdateData;

        public void Parse(byte[] data, CzgConfig2 czgConfig)
        {
            CZGVersion czgVersion = czgConfig.CzgVersion;
            // Amplifier temperatures are read only when UPASK is supported, the client is a UPASK
            // or digital interface unit, and at least one power amplifier block exists.
            bool isPowerViewer = czgConfig.UpaskSupported() &&
                                (czgConfig.Client.IsUPASK || czgConfig.Client.IsDigitalInterfaceUnit) &&
                                czgConfig.BlockList.PowerAmplifierBlock.Any();
            // With Ver7 a 4-byte board temperature is inserted and the later skip shrinks from 60
            // to 56 bytes, so the file-count field sits at the same offset (4 + 56 = 0 + 60) in
            // both layouts.
            Ver7 = czgVersion >= (CZGVersion)"4.4.0.0";
            Ver7105 = czgVersion >= (CZGVersion)"4.5.0.5";

            bool is4513dNot5000 = czgConfig.Is4511Not5000;

            // The first four bytes are joined as decimal digits, so {0, 0, 3, 1} gives "0031" and
            // then 31. A byte above 9 adds extra digits, and an unparseable or undefined value
            // falls back to V21.
            SystemInfoVersion = ParseSystemInfoVersion(string.Join("", data.Take(4).Select(b => b.ToString())));

            int offset = 4;
            // After the four version bytes come two 8-byte BCD timestamps: turn-off first, then
            // turn-on.
            TurnOffTime = BitConv.ParseBCDDateTime(data, offset); offset += 8;
            TurnOnTime = BitConv.ParseBCDDateTime(data, offset); offset += 8;
            // MemSize and FreeMemory are long, so a uint value multiplied by 1024 cannot overflow.
            MemSize = BitConverter.ToUInt32(data, offset);
            if (SystemInfoVersion == SystemInfoVersion.V31)
                MemSize *= 1024; // Умножаем для V3.1 на 1024
            offset += 4;
            FreeMemory = BitConverter.ToUInt32(data, offset);
            if (SystemInfoVersion == SystemInfoVersion.V31)
                FreeMemory *= 1024; // Умножаем для V3.1 на 1024
            offset += 4;
            CFSize = BitConverter.ToInt64(data, offset); offset += 8;
            FreeCFSpace = BitConverter.ToInt64(data, offset); offset += 8;
            CPUTemperature = BitConverter.ToUInt16(data, offset); offset += 2;
            if (Ver7)
            {
                BoardTemperature = BitConverter.ToSingle(data, offset);
                offset += 4;
            }
            // Revision uses 2 bytes, but the offset jumps 16, skipping the 14 bytes after it.
            Revision = BitConverter.ToUInt16(data, offset);
            offset += 16;
            // The offset stops at the start of the second Int32 rather than past it, so the
            // amplifier and update-date reads below are measured from there.
            CfgAndHdrFileSize = BitConverter.ToInt32(data, offset);
            offset += 4;
            CfgAndHdrFileSize += BitConverter.ToInt32(data, offset);
            if (isPowerViewer)
            {
                // Amplifier temperatures follow the second size, one Int16 per block in BlockList
                // order. The offset is restored afterwards so the rest of the layout does not
                // depend on the block count.
                int savedOffset = offset;
                offset += 4;
                TempAmplifierBlock.Clear();
                czgConfig.BlockList.PowerAmplifierBlock.ToList().ForEach(bl =>
                {
                    TempAmplifierBlock.Add($"{bl.Name}: {BitConverter.ToInt16(data, offset)}{Resources.Celsiy}");
                    offset += 2;
                });
                offset = savedOffset;
            }
            if (is4513dNot5000)
            {
                // These dates sit 8 and 16 bytes after the start of the second size field.
                LastCoreUpdateData = BitConv.ParseBCDDateTime(data, offset + 8);
                LastConfigUpdateData = BitConv.ParseBCDDateTime(data, offset + 16);
            }
            offset += Ver7 ? 56 : 60;
            var filesheaders = BitConverter.ToInt16(data, offset);
            offset += 2;

            // Later calls still refresh the scalar fields but keep the file list from the first
            // parse.
            if (Data.Any()) return;

            // Each file entry takes 56 bytes: a 34-byte name, a 10-byte version, an 8-byte BCD
            // time and a 4-byte size. A time that does not parse is stored as DateTime.MinValue.
            for (int i = 0; i < filesheaders; i++)
            {
                var tfi = new TermFileVersionInfo() { Name = BitConv.GetString(data, offset) };
                offset += 34;
                tfi.Version = BitConv.GetString(data, offset);
                offset += 10;
                var bcddt = BitConv.ParseBCDDateTime(data, offset);
                tfi.ModifyTime = bcddt.HasValue ? bcddt.GetValueOrDefault() : DateTime.MinValue;
                offset += 8;
                tfi.Size = BitConverter.ToUInt32(data, offset);
                offset += 4;

                Data.Add(tfi);
            }
        }

        private static SystemInfoVersion ParseSystemInfoVersion(string versionStr)
        {
            int verInt;
            if (int.TryParse(versionStr, out verInt))
            {
                if (Enum.IsDefined(typeof(SystemInfoVersion), verInt))
                {
                    return (SystemInfoVersion)verInt;
                }
            }

            return SystemInfoVersion.V21;
        }

        public List<KeyValuePair<string, string>> CreateSystemInformationList()
        {
            List<KeyValuePair<string, string>> terminalInformationList = new List<KeyValuePair<string, string>>();
            terminalInformationList.Add(new KeyValuePair<string, string>("TerminalMode", TerminalMode));
            terminalInformationList.Add(new KeyValuePair<string, string>("StructVersion", SystemInfoVersion.ToString()));
            // A null time formats as an empty string, and the invariant culture keeps the
            // dd.MM.yyyy pattern independent of the user's locale.
            terminalInformationList.Add(new KeyValuePair<string, string>("TurnOffTime", string.Format(CultureInfo.InvariantCulture, "{0:dd.MM.yyyy HH:mm:ss}", TurnOffTime)));
            terminalInformationList.Add(new KeyValuePair<string, string>("TurnOnTime", string.Format(CultureInfo.InvariantCulture, "{0:dd.MM.yyyy HH:mm:ss}", TurnOnTime)));
            terminalInformationList.Add(new KeyValuePair<string, string>("MemSize", MemSize.ToString()));
            terminalInformationList.Add(new KeyValuePair<string, string>("FreeMemory", FreeMemory.ToString()));
            terminalInformationList.Add(new KeyValuePair<string, string>("CFSize", CFSize.ToString()));
            terminalInformationList.Add(new KeyValuePair<string, string>("FreeCFSpace", FreeCFSpace.ToString()));
            terminalInformationList.Add(new KeyValuePair<string, string>("CPUTemperature", CPUTemperature.ToString()));
            terminalInformationList.Add(new KeyValuePair<string, string>("BoardTemperature", BoardTemperature.ToString(CultureInfo.InvariantCulture)));
            terminalInformationList.Add(new KeyValuePair<string, string>("Revision", Revision.ToString()));

            return terminalInformationList;
        }
    }
}
