/*
 * Describes one terminal for display, storage and XML serialization: connection type and address,
 * identity and version fields, protection level, and port and gateway settings. One constructor
 * fills it from a Modbus client plus terminal info; another fills it for a local connection from
 * an address and optional info. Both copy the info fields through InitOfTermInfo. ConnType builds
 * a connection key from the type, address, port and terminal address. With invalid characters
 * replaced, that key names the terminal's data folder under the application data path.
 * GetZipFileName builds timestamped archive names from the caption, name and protected object.
 */
using Melrevio.Common;
using Cfg;
using Cfg.Modbus;
using Melrevio.Base;
using TermInfo = Melrevio.Base.TermInfo;
using System;
using System.Xml.Serialization;

namespace Arm4.Model
{
    /// <summary>
    /// Инфо терминала.
    /// </summary>
    public class TermDescription
    {
        public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Excluded from XML serialization because it is derived from ConnectionType.
        /// </summary>
        [XmlIgnore]
        public string ConnectionTypeStr { get { return ConnectionType.ToString(); } }

        public string Address { get; set; } //Determines port or host
        public ushort TermAddr { get; set; }
        public string Caption { get; set; }
        public string CoreVersion { get; set; } //У ОИ и УСО дата в формате Ymd, у ЦУ строка с версией
        public string CoreVersionStr { get; set; }
        public string AdvVersion { get; set; }
        public byte HalfNum { get; set; }
        public string Name { get; set; }
        public string Num { get; set; }
        public string ProtectedObj { get; set; }        
        public string Func { get; set; }
        public string ConfigFile { get; set; } //Конфиг файл.
        public int ComSpeed { get; set; }

        /// <summary>
        /// A terminal counts as USO only when its config file name is exactly "uso.conf"
        /// (case-sensitive). This also decides how CoreVersion is derived.
        /// </summary>
        public bool IsUso => ConfigFile == "uso.conf";        

        public bool IsHft { get; set; }

        /// <summary>
        /// The format depends on the type. Local gives address and terminal address with no type
        /// prefix. UdpGate gives type, address, port and terminal address. Tcp gives type, address
        /// and port. Any other type gives type and address only. For example, Tcp with host "host1"
        /// and port 502 gives "Tcp_host1_502".
        /// </summary>
        public string ConnType =>
            ConnectionType == ConnectionType.Local ? 
                $"{Address}_{TermAddr}" :
                ConnectionType == ConnectionType.UdpGate ?
                    $"{ConnectionType}_{Address}_{string.Format(@"{0}", Port)}_{string.Format(@"{0}", TermAddr)}" :
                    $"{ConnectionType}_{Address}{(ConnectionType == ConnectionType.Tcp ? string.Format(@"_{0}", Port) : string.Empty)}";
        /// <summary>
        /// Used as a folder name by GetDataPath, so path-invalid characters and \ / | * ? " &lt;
        /// &gt; are replaced with underscores.
        /// </summary>
        public string ConnTypeWithoutInvalidPathChar => Utility.RemoveInvalidFileNameChars(ConnType);
        public string FullName => $"{ConnType} ({Caption}_{Name}_{ProtectedObj})";

        public ModbusProtectLevel ProtectLevel { get; set; }
        public int InterfaceIndex { get; set; }

        /// <summary>
        /// Localized text for ProtectLevel. A level that is not covered by the switch yields an
        /// empty string.
        /// </summary>
        public string ProtectLevelStr
        {
            get
            {
                var str = string.Empty;
                switch (ProtectLevel)
                {
                    case ModbusProtectLevel.None:
                        str = Cfg.Properties.Resources.TermDescription_ProtectLevel_None;
                        break;
                    case ModbusProtectLevel.Low:
                        str = Cfg.Properties.Resources.TermDescription_ProtectLevel_Low;
                        break;
                    case ModbusProtectLevel.Medium:
                        str = Cfg.Properties.Resources.TermDescription_ProtectLevel_Medium;
                        break;
                    case ModbusProtectLevel.High:
                        str = Cfg.Properties.Resources.TermDescription_ProtectLevel_High;
                        break;
                }                
                return str;
            }
        }

        /// <summary>
        /// Getter-only. Only the local-address constructor sets it, and only when info is non-null;
        /// the client constructor leaves it null.
        /// </summary>
        public TermInfo TermInfo { get; }

        public int Port { get; set; }
        public bool HasGate { get; set; }
        public string GateIpAddress { get; set; }
        public int GatePort { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances.
        /// </summary>
        public TermDescription()
        {
        }

        /// <summary>
        /// Only Tcp appends ":port"; every other type returns the bare address.
        /// </summary>
        public string AddressFull => ConnectionType == ConnectionType.Tcp ? $"{Address}:{Port}" : Address;

        /// <summary>
        /// This path does not check info for null before InitOfTermInfo reads it, so info must be
        /// non-null here. The type-specific settings are chosen by the client's runtime type.
        /// </summary>
        public TermDescription(ModbusClient client, TermInfo info)
        {
            ConnectionType = client.ConnectionType;
            Address = client.Address;
            InitOfTermInfo(info);
            // Only an RTU client sets ComSpeed, and only the RTU-over-TCP and TCP clients set
            // Port. Any other client type leaves both at zero.
            switch (client)
            {
                case ModbusRtuClient modbusClient:
                    ComSpeed = modbusClient.Speed;
                    break;
                case ModbusRtuByTcpClient rtuByTcpClient:
                    Port = rtuByTcpClient.Port;
                    break;
                case ModbusTcpClient tcpClient:
                    Port = tcpClient.Port;
                    // The gate fields are filled only when the TCP client reports a gate;
                    // otherwise HasGate stays false.
                    if (tcpClient.HasGate)
                    {
                        HasGate = true;
                        GateIpAddress = tcpClient.GateIp;
                        GatePort = tcpClient.GatePort;
                    }
                    break;
            }
        }

        public TermDescription(string address, TermInfo info, int speed = 0)
        {
            ConnectionType = ConnectionType.Local;
            Address = address;
            ComSpeed = speed;
            // With null info, only the connection type, address and speed are set. The identity
            // fields stay null and TermAddr stays zero.
            if (info == null)
                return;
            TermInfo = info;
            InitOfTermInfo(info);
        }

        private void InitOfTermInfo(TermInfo info)
        {
            TermAddr = info.TermAddr;
            Caption = info.Caption;
            // ConfigFile must be assigned before CoreVersion, because IsUso reads it.
            ConfigFile = info.CZGName;
            AdvVersion = info.CVer;
            //CoreVersion содержит год выпуска
            CoreVersion = IsUso ? info.CVer : VersionHistory.GetCoreByAdv(info.CVer);
            CoreVersionStr = CoreVersion;
            Name = info.Name;
            Num = info.Num.ToString();
            HalfNum = info.HalfNum;
            ProtectedObj = info.ProtectedObj;
            Func = info.FuncCodeCaption;
            ProtectLevel = info.ModbusProtectLevel;
            InterfaceIndex = info.InterfaceIndex;
        }

        /// <summary>
        /// Path.GetFileName strips any directory part of filename, so the result stays inside this
        /// terminal's folder. The default empty name yields the folder path itself.
        /// </summary>
        public string GetDataPath(string filename = "") => System.IO.Path.Combine(Utility.GetAppDataPath(), "Terminals", ConnTypeWithoutInvalidPathChar, System.IO.Path.GetFileName(filename));

        public string GetZipFileName(bool offlineMode = false)
        {
            // The optional "Offline_" prefix is added before sanitizing. Spaces and dots then
            // become underscores, so the only dot left is the one before ".zip". A local-time
            // stamp in the form _yyyy-MM-dd--HH-mm-ss is appended.
            var baseName = Utility.RemoveInvalidFilenameChars((offlineMode ? "Offline_" : string.Empty) + Caption + "_" + Name + "_" + ProtectedObj);
            
            return baseName.Replace(' ', '_').Replace('.', '_') + DateTime.Now.ToString("_yyyy-MM-dd--HH-mm-ss") + ".zip";
        }
    }
}
