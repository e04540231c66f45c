/*
 * Holds the IP address, mask, gateway, timing and port-level parameters of one terminal Ethernet
 * port owned by a CzgTerminalNetworkSettings. The constructor seeds defaults from the LZG limits
 * list, choosing newer or older key names by LZG version, with literal fallbacks when a limit is
 * absent. Setting the address, mask or gateway copies the value between paired ports when switch
 * mode or PRP is enabled in the config's network section. ResetAddressParams picks an address in
 * the next subnet-sized block that no port of the owner already covers and derives a .254 gateway
 * from it.
 */
namespace Melrevio.CZGLib.CZG2
{
    using System;
    using System.Net;
    using CZG;
    using LZG2;

    [Serializable]
    public class CzgTerminalTcpIpSettings : CZGObject<CzgTerminalNetworkSettings>, IInterfaceSettings
    {
        #region Field

        /// <summary>
        /// Set through LinkedInterface, which also points the interface back at this object via
        /// LinkedSetting.
        /// </summary>
        private CZGInterface _linkedInterface;
        private const int MinValidPrefix = 0;     // /0
        private const int MaxHostPrefix = 30;     // /30  (оставляем минимум 2 доступных адреса)
        private const int AddressBits = 32;
        private const int BitsPerOctet = 8;
        private const int OctetsCount = 4;
        /// <summary>
        /// Also used as the literal 1 in GetPrefixLength's bit test, so changing it would change
        /// that method too.
        /// </summary>
        private const int FirstHostOffset = 1;  // skip network address
        /// <summary>
        /// Also serves as the offset from the end of the byte array in BuildGateway.
        /// </summary>
        private const int BroadcastOffset = 1;  // skip broadcast address
        private const byte GatewayLastOctet = 254;

        #endregion

        #region Property

        public ICzgParameter<IPAddress> Address_Param { get; private set; }
        public ICzgParameter<IPAddress> NetworkMask_Param { get; private set; }
        public ICzgParameter<IPAddress> GatewayAddress_Param { get; private set; }
        public ICzgParameter<int> ConnectionCheckPeriod_Param { get; private set; }
        public ICzgParameter<int> BetweenPacketSendTime_Param { get; private set; }
        public ICzgParameter<int> SendPacketTime_Param { get; private set; }
        public ICzgParameter<int> MaxTimeFromReqToResp_Param { get; private set; }
        public ICzgParameter<int> MinTimeFromReqToResp_Param { get; private set; }
        public ICzgParameter<int> ReqRetransmissionTime_Param { get; private set; }
        public ICzgParameter<bool> IsActiveGateway_Param { get; private set; }
        public ICzgParameter<int> Speed_Param { get; private set; }
        public ICzgParameter<string> MacAddress_Param { get; private set; }
        public ICzgParameter<int> SelectedPots_Param { get; private set; }
        public ICzgParameter<string> Redundancy_Param { get; private set; }
        public ICzgParameter<CzgPRPSettings> PRP_param { get; private set; }

        /// <summary>
        /// Walks up the owner chain on every access; it is null when no CzgConfig2 is found, and
        /// the address setters then stop after storing their own value.
        /// </summary>
        private CzgConfig2 Cfg => OwnerHelper.GetOwner<CzgConfig2>(this);

        /// <summary>Настройки PRP. Указатель на null, если резервирование не используется</summary>
        public CzgPRPSettings PRP
        {
            get => GetCzgParameterValue(PRP_param);
            set => SetCzgParameterValue(PRP_param, value);
        }

        public IPAddress Address
        {
            get => GetCzgParameterValue(Address_Param);
            set
            {
                // Null is rejected before anything is stored, so a failed call changes neither
                // this port nor its pair.
                if (value == null) throw new ArgumentNullException("value");

                SetCzgParameterValue(Address_Param, value);
                
                CzgNetwork network = Cfg?.Network;
                if (network == null) return;
                
                // In switch mode the primary port's value is written into the secondary through
                // its parameter directly, skipping the secondary's setter. The copy always runs
                // primary to secondary, so a new address set on the secondary is replaced by the
                // primary's.
                if (network.EnableSwitchMode) {
                    var ethInterfaces = Cfg.InterfaceList.GetEthernetInterfaces();
                    // Both indexed interfaces must be linked to CzgTerminalTcpIpSettings; Equals
                    // compares address values, so an equal pair is left as is.
                    if (ethInterfaces[network.PrimaryInterfaceIndex].LinkedSetting is CzgTerminalTcpIpSettings pi &&
                        ethInterfaces[network.SecondaryInterfaceIndex].LinkedSetting is CzgTerminalTcpIpSettings si &&
                        !Equals(si.Address, pi.Address)) {
                        SetCzgParameterValue(si.Address_Param, pi.Address);
                    }
                }

                if (network.EnablePRP)
                {
                    var ethInterfaces = Cfg.InterfaceList.GetEthernetInterfaces();
                    if (ethInterfaces[network.LanAIndex].LinkedSetting is CzgTerminalTcpIpSettings a &&
                        ethInterfaces[network.LanBIndex].LinkedSetting is CzgTerminalTcpIpSettings b &&
                        !Equals(b.Address, a.Address))
                    {
                        // Unlike the switch-mode branch, this goes through LAN B's own setter, so
                        // LAN B repeats the switch-mode and PRP checks; the recursion stops
                        // because on re-entry the two addresses are already equal.
                        b.Address = a.Address;
                    }
                }
            }
        }

        public IPAddress NetworkMask
        {
            get => GetCzgParameterValue(NetworkMask_Param);
            set
            {
                if (value == null) throw new ArgumentNullException("value");

                SetCzgParameterValue(NetworkMask_Param, value);
                
                CzgNetwork network = Cfg?.Network;
                if (network == null) return;

                // Same pairing as the address: the primary's mask overwrites the secondary's when
                // they differ.
                if (network.EnableSwitchMode) {
                    var ethInterfaces = Cfg.InterfaceList.GetEthernetInterfaces();
                    if (ethInterfaces[network.PrimaryInterfaceIndex].LinkedSetting is CzgTerminalTcpIpSettings pi &&
                        ethInterfaces[network.SecondaryInterfaceIndex].LinkedSetting is CzgTerminalTcpIpSettings si &&
                        !Equals(si.NetworkMask, pi.NetworkMask)) {
                        SetCzgParameterValue(si.NetworkMask_Param, pi.NetworkMask);
                    }
                }

                // Under PRP, LAN A's mask is copied into LAN B through the parameter directly,
                // without re-entering LAN B's setter.
                if (network.EnablePRP)
                {
                    var ethInterfaces = Cfg.InterfaceList.GetEthernetInterfaces();
                    if (ethInterfaces[network.LanAIndex].LinkedSetting is CzgTerminalTcpIpSettings a &&
                        ethInterfaces[network.LanBIndex].LinkedSetting is CzgTerminalTcpIpSettings b &&
                        !Equals(b.NetworkMask, a.NetworkMask))
                    {
                        SetCzgParameterValue(b.NetworkMask_Param, a.NetworkMask);
                    }
                }
            }
        }

        public IPAddress GatewayAddress
        {
            get => GetCzgParameterValue(GatewayAddress_Param);
            set
            {
                if (value == null) throw new ArgumentNullException("value");

                SetCzgParameterValue(GatewayAddress_Param, value);

                CzgNetwork network = Cfg?.Network;
                if (network == null)
                    return;

                // The gateway follows the same rule as the mask: primary to secondary in switch
                // mode, LAN A to LAN B under PRP, each written through the parameter.
                if (network.EnableSwitchMode) {
                    var ethInterfaces = Cfg.InterfaceList.GetEthernetInterfaces();
                    if (ethInterfaces[network.PrimaryInterfaceIndex].LinkedSetting is CzgTerminalTcpIpSettings pi &&
                        ethInterfaces[network.SecondaryInterfaceIndex].LinkedSetting is CzgTerminalTcpIpSettings si &&
                        !Equals(si.GatewayAddress, pi.GatewayAddress)) {
                        SetCzgParameterValue(si.GatewayAddress_Param, pi.GatewayAddress);
                    }
                }

                if (network.EnablePRP)
                {
                    var ethInterfaces = Cfg.InterfaceList.GetEthernetInterfaces();
                    if (ethInterfaces[network.LanAIndex].LinkedSetting is CzgTerminalTcpIpSettings a &&
                        ethInterfaces[network.LanBIndex].LinkedSetting is CzgTerminalTcpIpSettings b &&
                        !Equals(b.GatewayAddress, a.GatewayAddress))
                    {
                        SetCzgParameterValue(b.GatewayAddress_Param, a.GatewayAddress);
                    }
                }
            }
        }

        public int Speed
        {
            get => GetCzgParameterValue(Speed_Param);
            set => SetCzgParameterValue(Speed_Param, value);
        }

        public string MacAddress
        {
            get => GetCzgParameterValue(MacAddress_Param);
            set => SetCzgParameterValue(MacAddress_Param, value);
        }

        public string Redundancy
        {
            get => GetCzgParameterValue(Redundancy_Param);
            set => SetCzgParameterValue(Redundancy_Param, value);
        }

        public int SelectedPots
        {
            get => GetCzgParameterValue(SelectedPots_Param);
            set => SetCzgParameterValue(SelectedPots_Param, value);
        }

        public int ConnectionCheckPeriod
        {
            get => GetCzgParameterValue(ConnectionCheckPeriod_Param);
            set => SetCzgParameterValue(ConnectionCheckPeriod_Param, value);
        }

        public int BetweenPacketSendTime
        {
            get => GetCzgParameterValue(BetweenPacketSendTime_Param);
            set => SetCzgParameterValue(BetweenPacketSendTime_Param, value);
        }

        public int SendPacketTime
        {
            get => GetCzgParameterValue(SendPacketTime_Param);
            set => SetCzgParameterValue(SendPacketTime_Param, value);
        }

        public int MaxTimeFromReqToResp
        {
            get => GetCzgParameterValue(MaxTimeFromReqToResp_Param);
            set => SetCzgParameterValue(MaxTimeFromReqToResp_Param, value);
        }

        public int MinTimeFromReqToResp
        {
            get => GetCzgParameterValue(MinTimeFromReqToResp_Param);
            set => SetCzgParameterValue(MinTimeFromReqToResp_Param, value);
        }

        public int ReqRetransmissionTime
        {
            get => GetCzgParameterValue(ReqRetransmissionTime_Param);
            set => SetCzgParameterValue(ReqRetransmissionTime_Param, value);
        }

        public bool IsActiveGateWay
        {
            get => GetCzgParameterValue(IsActiveGateway_Param);
            set => SetCzgParameterValue(IsActiveGateway_Param, value);
        }

        public CZGInterface LinkedInterface
        {
            get => _linkedInterface;
            // A non-null interface gets its LinkedSetting pointed at this object, which is how the
            // address setters find the settings of paired ports; setting null only clears this
            // side.
            set {
                _linkedInterface = value;
                if (value != null)
                    _linkedInterface.LinkedSetting = this;
            }
        }

        #endregion

        #region Construct

        public CzgTerminalTcpIpSettings(CzgTerminalNetworkSettings owner) : base(owner)
        {           
            // Expects the owner chain to reach a CzgConfig2 three levels up; a null link there
            // throws before any parameter is created.
            CzgConfig2 cfg = Owner.Owner.Owner;
            LzgConfig2 lzg = cfg.LZGConfig;
            bool cTET = lzg != null && lzg.LZGVersion >= (CZG.Version.CZGVersion)"5.0.0.1";
            LzgLimitRange range0 = null;
            LzgLimitRange range1 = null;
            LzgLimitRange range2 = null;

            // Without an LZG config or limits list, this block and the later one are skipped: the
            // address, mask, gateway and the parameters created in the later block stay null,
            // while the three timing values below fall back to 5, 3 and 5.
            if (lzg != null && lzg.LimitsList != null)
            {
                // A limit whose DefaultValue is not a valid address makes IPAddress.Parse throw;
                // only a missing limit falls back to the literal address.
                Address_Param = CreateCzgParameter(IPAddress.Parse(lzg.LimitsList[cTET ? "Network_Eth1_0" : "EthernetInterface_0"]?.DefaultValue ?? "192.168.3.101"));
                NetworkMask_Param = CreateCzgParameter(IPAddress.Parse(lzg.LimitsList[cTET ? "Network_Eth1_1" : "EthernetInterface_1"]?.DefaultValue ?? "255.255.255.0"));
                GatewayAddress_Param = CreateCzgParameter(IPAddress.Parse(lzg.LimitsList[cTET ? "Network_Eth1_2" : "EthernetInterface_2"]?.DefaultValue ?? "192.168.3.237"));

                // The as casts keep only range-type limits; any other limit kind counts as missing
                // and its fallback is used.
                range0 = lzg.LimitsList[cTET ? "Network_TCP_IP_0" : "EthernetInterface_3"] as LzgLimitRange;
                range1 = lzg.LimitsList[cTET ? "Network_TCP_IP_1" : "EthernetInterface_4"] as LzgLimitRange;
                range2 = lzg.LimitsList[cTET ? "Network_TCP_IP_2" : "EthernetInterface_5"] as LzgLimitRange;
            }
            
            // int.Parse throws if a range's DefaultValue is not an integer.
            ConnectionCheckPeriod_Param = CreateCzgParameter(range0 == null ? 5 : int.Parse(range0.DefaultValue));
            BetweenPacketSendTime_Param = CreateCzgParameter(range1 == null ? 3 : int.Parse(range1.DefaultValue));
            SendPacketTime_Param = CreateCzgParameter(range2 == null ? 5 : int.Parse(range2.DefaultValue));
            int range3_value = 60000;        // 1 minute
            int range4_value = 6000;         // 6 seconds
            int range5_value = 180000;       // 3 minutes

            if (lzg?.LimitsList != null)
            {
                // These three are overridden only by range-type limits, as above; otherwise the
                // literal values remain.
                if (cfg.LZGConfig.LimitsList[cTET ? "Network_TCP_IP_3" : "EthernetInterface_6"] is LzgLimitRange range3)
                    range3_value = int.Parse(range3.DefaultValue);
                if (cfg.LZGConfig.LimitsList[cTET ? "Network_TCP_IP_4" : "EthernetInterface_7"] is LzgLimitRange range4)
                    range4_value = int.Parse(range4.DefaultValue);
                if (cfg.LZGConfig.LimitsList[cTET ? "Network_TCP_IP_5" : "EthernetInterface_8"] is LzgLimitRange range5)
                    range5_value = int.Parse(range5.DefaultValue);

                MaxTimeFromReqToResp_Param = CreateCzgParameter(range3_value);
                MinTimeFromReqToResp_Param = CreateCzgParameter(range4_value);
                ReqRetransmissionTime_Param = CreateCzgParameter(range5_value);
                // The MAC, speed, port selection and redundancy keys use the same Network_Eth1_3
                // to _6 names whatever the LZG version.
                MacAddress_Param = CreateCzgParameter(lzg.LimitsList["Network_Eth1_3"]?.DefaultValue ?? "00-26-57-F0-00-00");
                Speed_Param = CreateCzgParameter(int.Parse(lzg.LimitsList["Network_Eth1_4"]?.DefaultValue ?? "0"));
                SelectedPots_Param = CreateCzgParameter(int.Parse(lzg.LimitsList["Network_Eth1_5"]?.DefaultValue ?? "3"));
                Redundancy_Param = CreateCzgParameter(lzg.LimitsList["Network_Eth1_6"]?.DefaultValue ?? string.Empty);
                // Reads the LZG Ethernet interface entry whose index equals the number of ports
                // the owner already has, so a port built while EthernetPorts is empty reads entry
                // 0; it is false when the list is empty or every entry is already used.
                bool isActiveGateway = lzg.EthernetInterfaceList.Count > 0 && owner.EthernetPorts.Count < lzg.EthernetInterfaceList.Count && lzg.EthernetInterfaceList[owner.EthernetPorts.Count].IsActiveGateWay;
                IsActiveGateway_Param = CreateCzgParameter(isActiveGateway);                
            }
            PRP_param = CreateCzgParameter<CzgPRPSettings>(null);
        }

        #endregion

        #region Public methods

        public override string GetPath()
        {
            // Uses the object's Name as the last path segment.
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }

        public void ResetAddressParams()
        {
            // The address is stored first because BuildGateway reads the new Address; both values
            // go straight to the parameters, so the switch-mode and PRP copying in the setters
            // does not run.
            SetCzgParameterValue(Address_Param, GetFreeAddress());
            SetCzgParameterValue(GatewayAddress_Param, BuildGateway(Address));
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Подбирает первый свободный IP-адрес, отличный от всех адресов на порту.
        /// Вернёт текущий Address, если ничего не нашёл.
        /// </summary>
        private IPAddress GetFreeAddress()
        {
            // Masks of /0, /30 and longer, and non-contiguous masks (prefix -1), leave the address
            // unchanged.
            int prefix = GetPrefixLength(NetworkMask);
            if (prefix <= MinValidPrefix || prefix >= MaxHostPrefix)
                return Address; // Size < 4, no host address

            uint totalHosts = 1u << (AddressBits - prefix);   
            uint ip = ToUInt32(Address);
            uint mask = ToUInt32(NetworkMask);
            uint network = ip & mask;
            uint networkCount = (uint.MaxValue - network) / totalHosts;

            // Only higher blocks are searched, in ascending order; blocks below the current
            // network are never tried.
            for (uint networkIteration = 1; networkIteration <= networkCount; networkIteration++)
            {
                uint candidateBase = network + (networkIteration * totalHosts);

                if (candidateBase == network)
                {
                    continue;
                }

                uint firstHost = candidateBase + FirstHostOffset;
                uint broadcast = candidateBase + totalHosts - FirstHostOffset - BroadcastOffset;
                var candidateMask = mask;

                for (uint candidate = firstHost;candidate <= broadcast;candidate++) {
                    var address = FromUInt32(candidate);
                    if (!IsOccupied(address, candidateMask))
                        return address;
                }
            }

            return Address; //  no free Ip
        }
        
        /// <summary>
        /// Кол-во единичных бит в маске (/N уже с учётом ведущих единиц).
        /// </summary>
        private static int GetPrefixLength(IPAddress mask)
        {
            byte[] bytes = mask.GetAddressBytes();
            int prefix = 0;
            bool zeroSeen = false;

            foreach (byte b in bytes)
            {
                // BitsPerOctet - FirstHostOffset is 7 and FirstHostOffset << bit is 1 << bit, so
                // this walks bits 7 down to 0.
                for (int bit = BitsPerOctet - FirstHostOffset; bit >= 0; bit--)
                {
                    bool isOne = (b & (FirstHostOffset << bit)) != 0;

                    if (isOne)
                    {
                        if (zeroSeen)
                            return -1; // Некорректная сетевая маска

                        prefix++;
                    }
                    else
                    {
                        zeroSeen = true;
                    }
                }
            }

            return prefix;
        }
        
        /// <summary>
        /// Занят ли candidate ip хостом на текущем порту?
        /// </summary>
        private bool IsOccupied(IPAddress candidate, uint candidateMask)
        {
            uint candidateNetwork = ToUInt32(candidate) & candidateMask;

            foreach (CzgTerminalTcpIpSettings set in Owner.EthernetPorts) {
                // Ports without an address or mask are ignored.
                if (set.Address == null || set.NetworkMask == null)
                    continue;

                uint otherIp = ToUInt32(set.Address);
                uint otherMask = ToUInt32(set.NetworkMask);
                uint otherNetwork = otherIp & otherMask;

                if ((candidateNetwork & otherMask) == otherNetwork) return true;
            }

            return false;
        }

        #region Conversions

        private static uint ToUInt32(IPAddress address) {
            byte[] bytes = address.GetAddressBytes();
            return (uint)bytes[0] << (BitsPerOctet * 3)         
                 | (uint)bytes[1] << (BitsPerOctet * 2)   
                 | (uint)bytes[2] << BitsPerOctet              
                 | bytes[3];
        }

        /// <summary>
        /// Inverse of ToUInt32, emitting the most significant byte first.
        /// </summary>
        private static IPAddress FromUInt32(uint value)
        {
            return new IPAddress(new[] {
                (byte)(value >> BitsPerOctet * 3),
                (byte)(value >> BitsPerOctet * 2),
                (byte)(value >> BitsPerOctet),
                (byte)value
            });
        }
        
        private IPAddress BuildGateway(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            bytes[bytes.Length - BroadcastOffset] = GatewayLastOctet;

            return new IPAddress(bytes);
        }
        #endregion 
        #endregion
    }
}
