/*
 * Checks the network-related settings of a CzgConfig2 and records warnings and errors in the
 * verification result; some errors carry resolvers that can repair the configuration. Verify runs
 * in a fixed order: it checks the protocols of enabled interfaces, then applies one of three
 * service-function rules chosen by version and extended-function support, then clamps the terminal
 * address. It then checks each port's mask, address and gateway, applies the same checks to an
 * optional parameter block, warns about primary/secondary service access, looks for duplicate
 * addresses and a shared subnet, and finally counts active gateways. The public static helpers do
 * the byte-level IP arithmetic. The private factories build delegates that change whatever
 * configuration they are later applied to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
	public class CzgConfigEthernetPortsVerificationRule : CzgConfigVerificationRule
	{
        /* Проверка на правильностей IP-адресов настроек Ethernet-порта One, Two в СЦ
         * */

        public sealed override void Verify(Melrevio.CZGLib.CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // Filled only by the TryParse calls in the optional block near the end, and read only
            // after all three parses have succeeded.
            IPAddress hirMask = null, hirAddress, hirGateway;

            // The cast throws if any other ICzgConfig implementation is passed, so this rule works
            // only with CzgConfig2.
            var czgCfg = (CzgConfig2)czgConfig;

            // ports and portNames are parallel lists, so entry i of one always belongs to entry i
            // of the other; any removal must hit both at the same index, as is done after the
            // service warnings.
            List<CzgTerminalTcpIpSettings> ports = new List<CzgTerminalTcpIpSettings>();
            List<string> portNames = new List<string>();//имена портов. Нужны для вывода сообщения об ошибке.

            // The match on "Ethernet" is case-sensitive and keeps list order; position i here is
            // paired with EthernetPorts[i] in the collection loop, so the two orders must agree.
            var ethernets = czgCfg.InterfaceList.Where(i => i.Name.Contains("Ethernet")).ToList();
            // A value of -1 means no port is excluded from the duplicate-address and subnet
            // checks.
            int ethernetPrimaryPortIndex = -1;

            // в версиях ниже 4.5.0 был баг с галочками, поэтому правило проверки формировалось чуть иное
            var czgVersionOldAndEthernetPortsExists = czgCfg.CzgVersion < "4.5.0.0" && czgCfg.EthernetProtocols.Any(prot => prot.WriteEnabled);

            var port3Enabled = czgCfg.InterfaceList.EnabledInterfaces.Any(x => x.IsEthernet && (x.ServiceEnable || czgVersionOldAndEthernetPortsExists));
            if (port3Enabled && !czgCfg.EthernetProtocols.Any(x => x.IsModbusTCP && x.Enabled))
            {
                verificationResult.AddWarningMessage(Resources.CzgConfigEthernetPortsVerificationRule_ModBusTcpNotExists);
            }

            czgCfg.InterfaceList.EnabledInterfaces.Where(x => x.IsSerial && x.ServiceEnable).Each(ser =>
            {
                // The interface is found again by name in the full list to read
                // SerialProtocolIndex, which is 1-based; an index of 0 gives -1 and means no
                // protocol, so it is skipped. For example, index 3 reads SerialProtocols[2].
                var ind = czgCfg.InterfaceList[czgCfg.InterfaceList.ToList().FindIndex(x => x.Name == ser.Name)].SerialProtocolIndex - 1;
                if (ind >= 0)
                {
                    var prot = czgCfg.SerialProtocols[ind].LzgProgramProtocol;
                    if (!prot.IsModbusRTU)
                        verificationResult.AddWarningMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_IncorrectProtocol, ser.Name, prot.Name));
                }
            });

            if (CzgConfigExtension.ExtendedServiceFunctionSupported(czgCfg))
            {
                //второе правило проверки.
                if (czgCfg.InterfaceList.EnabledInterfaces.Any())
                {
                    //1.проверяет есть ли интерфейсы с SWConfServiceEnabled = TurnEnable = true
                    var listSwConf = czgCfg.InterfaceList.EnabledInterfaces.Where(intrf => intrf.SWConfServiceEnabled && intrf.TurnEnable).ToList();
                    //2.проверяет есть ли интерфейсы с EditParamsServiceEnabled = TurnEnable = true
                    var listEditParams = czgCfg.InterfaceList.EnabledInterfaces.Where(intrf => intrf.EditParamsServiceEnabled && intrf.TurnEnable).ToList();
                    //3.проверяет есть ли интерфейсы с ISTestingServiceEnabled = TurnEnable = true
                    var listIsTesting = czgCfg.InterfaceList.EnabledInterfaces.Where(intrf => intrf.ISTestingServiceEnabled && intrf.TurnEnable).ToList();

                    //сценарии каждой из 1,2,3 проверок.если хотьодни не сработал, то проверку нельзя считать успешной. 
                    if (!listSwConf.Any() || !listEditParams.Any() || !listIsTesting.Any())
                    {
                        //выводится сообщение об ошибке
                        verificationResult.AddErrorMessage(Resources.CzgConfigEthernetPortsVerificationRule_AllInterfaceDisabledOrNoService, ServiceFunctionInterfaceProblemResolver(), true);
                    }
                }
            }
            else if (czgCfg.CzgVersion >= "4.5.0.9" && czgCfg.InterfaceList.EnabledInterfaces.Any() && !czgCfg.InterfaceList.EnabledInterfaces.Any(x => x.TurnEnable && x.ServiceEnable))
            {
                // This resolver turns on one interface and enables its service, which satisfies
                // this version's rule.
                verificationResult.AddErrorMessage(Resources.CzgConfigEthernetPortsVerificationRule_AllInterfaceDisabledOrNoService, EnabledInterfacesProblemResolver(), true);
            }
            else if (czgCfg.CzgVersion < "4.5.0.9" && czgCfg.InterfaceList.EnabledInterfaces.Any() && !czgCfg.InterfaceList.EnabledInterfaces.Any(x => x.ServiceEnable))
            {
                verificationResult.AddErrorMessage(Resources.CzgConfigEthernetPortsVerificationRule_AllInterfaceDisabledOrNoService, EnabledInterfacesProblemResolver(), true);
            }

            // The as-cast yields null when the limit is not an LzgLimitRange, and the bounds then
            // fall back to the Features constants.
            var ethernetTerminalAddrLimit = czgCfg.LZGConfig.LimitsList["TerminalAddress_0"] as LzgLimitRange;
            int terminalAddrValue = czgCfg.Soft.TerminalNetworkSettings.NetworkAddress;

            int minValue = ethernetTerminalAddrLimit == null ? Features.MinTerminalAddress : (int)ethernetTerminalAddrLimit.Min;
            int maxValue = ethernetTerminalAddrLimit == null ? Features.MaxTerminalAddress : (int)ethernetTerminalAddrLimit.Max;
            if (terminalAddrValue.NotInRange(minValue, maxValue))
            {
                // The configuration is changed here, during verification, and the warning only
                // reports it. With bounds 1..100, a value of 250 becomes 100 and a value of 0
                // becomes 1.
                czgCfg.Soft.TerminalNetworkSettings.NetworkAddress = Math.Min(maxValue, Math.Max(minValue, terminalAddrValue));

                verificationResult.AddWarningMessage(Resources.MainForm_UpdateTerminalInfo_TermAddr);
            }
            for (int i = 0; i < czgCfg.Soft.TerminalNetworkSettings.EthernetPorts.Count; i++)
            {
                // A port is collected only if its paired interface exists, is enabled and has IP
                // available; EthernetPorts entries beyond the count of ethernets are skipped.
                if (ethernets.Count > i && ethernets[i].Enable && ethernets[i].LzgInterface.IsIpAvailable)
                {
                    if (czgCfg.Network.EnableSwitchMode && i == czgCfg.Network.SecondaryInterfaceIndex)
                    {
                        // Stores the position within ports, not i. It marks the secondary
                        // interface in switch mode; if the LAN B test below also matches, that
                        // later assignment wins.
                        ethernetPrimaryPortIndex = ports.Count;
                    }
                    //галка secondary
                    if (czgCfg.Network.EnablePRP && i == czgCfg.Network.LanBIndex)
                    {
                        ethernetPrimaryPortIndex = ports.Count;
                    }

                    ports.Add(czgCfg.Soft.TerminalNetworkSettings.EthernetPorts[i]);
                    portNames.Add(ethernets[i].Name);
                }
            }

            foreach (var port in ports)
            {//проверяется адрес одного порта

                // The name comes from the parallel list at the position IndexOf finds for this
                // port.
                string name = portNames[ports.IndexOf(port)];

                // The mask is checked first, because the other three checks all depend on it; an
                // invalid mask gives one error and skips them.
                if (!IsMaskValid(port.NetworkMask))
                    verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_Verify_MaskError, name));
                else
                {
                    // This fails when the host part is zero, that is, when the address equals the
                    // network address itself.
                    if (!IsIPAndMaskValid(port.Address, port.NetworkMask))
                        verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_Verify_AddrAndMaskError, name));
                    if (!IsIPAndMaskValid(port.GatewayAddress, port.NetworkMask))
                        verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_Verify_GatewayAndMaskError, name));
                    // The address and gateway must give the same network when masked;
                    // GatewayResolver receives the port and its name to offer a correction.
                    if (!Equals(GetSubnet(port.Address, port.NetworkMask), GetSubnet(port.GatewayAddress, port.NetworkMask)))
                        verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_Verify_AddrAndGatewaySubnet, name), new GatewayResolver(port, name));
                }
            }

            #region Hirschmann
            // The parameters are found by limit name, and all three must be present and must parse
            // as IP addresses; otherwise the block is skipped without any message.
            if (czgCfg.Hirschmann != null)
            {
                var HIR_address = czgCfg.Hirschmann.Parameters.FirstOrDefault(p => p.Limit.Name == "Hirschmann_networkParms_0");
                var HIR_mask = czgCfg.Hirschmann.Parameters.FirstOrDefault(p => p.Limit.Name == "Hirschmann_networkParms_1");
                var HIR_gateway = czgCfg.Hirschmann.Parameters.FirstOrDefault(p => p.Limit.Name == "Hirschmann_networkParms_2");
                if (HIR_address != null && HIR_mask != null && HIR_gateway != null)
                {
                    if (IPAddress.TryParse(HIR_address.Value.ToString(), out hirAddress) && IPAddress.TryParse(HIR_mask.Value.ToString(), out hirMask) && IPAddress.TryParse(HIR_gateway.Value.ToString(), out hirGateway))
                    {
                        if (!IsMaskValid(hirMask))
                            verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_Verify_MaskError, Resources.CzgConfigEthernetPortsVerificationRule_Verify_Hirschmann));
                        else
                        {
                            if (!IsIPAndMaskValid(hirAddress, hirMask))
                                verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_Verify_AddrAndMaskError, Resources.CzgConfigEthernetPortsVerificationRule_Verify_Hirschmann));
                            if (!IsIPAndMaskValid(hirGateway, hirMask))
                                verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_Verify_GatewayAndMaskError, Resources.CzgConfigEthernetPortsVerificationRule_Verify_Hirschmann));
                            if (!Equals(GetSubnet(hirAddress, hirMask), GetSubnet(hirGateway, hirMask)))
                                verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_Verify_AddrAndGatewaySubnet, Resources.CzgConfigEthernetPortsVerificationRule_Verify_Hirschmann));
                        }
                    }
                }
            }
            #endregion

            var eth = czgCfg.InterfaceList.GetEthernetInterfaces();
            // Switch mode takes names from Primary/SecondaryInterfaceIndex, otherwise from
            // LanA/LanBIndex; these index eth directly, so they must be below its count.
            if (eth.Any(a => a.ServiceEnable) && (czgCfg.Network.EnableSwitchMode || czgCfg.Network.EnablePRP))
            {
                var primaryName = czgCfg.Network.EnableSwitchMode ? eth[czgCfg.Network.PrimaryInterfaceIndex].Name : eth[czgCfg.Network.LanAIndex].Name;
                var secondaryName = czgCfg.Network.EnableSwitchMode ? eth[czgCfg.Network.SecondaryInterfaceIndex].Name : eth[czgCfg.Network.LanBIndex].Name;
                if ((czgCfg.CzgVersion >= "4.5.0.8") && czgCfg.InterfaceList.EnabledInterfaces.Count(a => a.ServiceEnable).In(1, 2) && eth.Any(a => a.ServiceEnable && a.Name == secondaryName) && !eth.Any(a => a.ServiceEnable && a.Name == primaryName))
                    verificationResult.AddWarningMessage(string.Format(CultureInfo.CurrentCulture, czgCfg.Network.EnableSwitchMode ? Resources.CzgConfigEthernetPortsVerificationRule_ServiceFunctionsOfTerminalUnavailable_new_Switch : Resources.CzgConfigEthernetPortsVerificationRule_ServiceFunctionsOfTerminalUnavailable_new_ERP, primaryName));
                else if (czgCfg.InterfaceList.EnabledInterfaces.Count(a => a.ServiceEnable) == 1 && string.Equals(secondaryName, eth.First(a => a.ServiceEnable).Name))
                    verificationResult.AddWarningMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_ServiceFunctionsOfTerminalUnavailable, primaryName));
            }

            // The removal comes after the per-port checks, so this port is still validated but
            // left out of the duplicate and subnet comparisons below.
            if (ethernetPrimaryPortIndex >= 0)
            {
                ports.RemoveAt(ethernetPrimaryPortIndex);
                portNames.RemoveAt(ethernetPrimaryPortIndex);
            }

            // Each group of equal addresses is reported once. With A and C sharing an address, A's
            // pass reports "A, C" and records both; on C's pass no unrecorded members remain, so
            // the count is 0.
            var checkedEqualPorts = new List<CzgTerminalTcpIpSettings>();
            foreach (var port in ports)
            {
                var equalsPorts = ports.Where(p => p.Address.Equals(port.Address)).ToList();
                if (equalsPorts.Count(p => !checkedEqualPorts.Contains(p)) > 1)
                {
                    checkedEqualPorts.AddRange(equalsPorts);
                    verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigEthernetPortsVerificationRule_Verify_The_IP_addresses_of_the_ports__0__are_the_same, string.Join(", ", equalsPorts.Select(x => portNames[ports.IndexOf(x)]))));
                }
            }

            var subnets = ports.Select(p => GetSubnet(p.Address, p.NetworkMask)).ToList();
            // Only the first remaining port's subnet is compared with the subnets from index 1
            // onward.
            if (1.UpTo(subnets.Count - 1).Select(index => subnets[index]).Any(addr => addr.Equals(subnets[0])))
            {
                verificationResult.AddErrorMessage(Resources.IPMustBeInDifferentSubnets);
            }

            CheckActiveGateWay(czgCfg, verificationResult);
        }

        private void CheckActiveGateWay(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
        {
            if ((config.CzgVersion <= "4.5.0.9" || config.CzgVersion >= "5.0.0.0")
                || config.InterfaceList.EnabledInterfaces.IsEmpty())
                return;

            // An enabled Ethernet interface whose linked setting is not CzgTerminalTcpIpSettings
            // counts as not selected; exactly one must be selected to pass.
            var countSelectedGateWays =
                config.InterfaceList.EnabledInterfaces.Where(i => i.IsEthernet)
                    .Count(x => (x.LinkedSetting as CzgTerminalTcpIpSettings)?.IsActiveGateWay ?? false);
            if (countSelectedGateWays > 1) verificationResult.AddErrorMessage(Resources.GateWay_ManySelectedError, IsActiveGateWayProblemResolver());
            if (countSelectedGateWays == 0) verificationResult.AddErrorMessage(Resources.GateWay_NotSelectError, IsActiveGateWayProblemResolver());
        }

        private CzgConfigVerificationErrorResolver IsActiveGateWayProblemResolver()
        {
            // Clears the flag on every configured Ethernet port, then sets it on the first enabled
            // Ethernet interface's settings, leaving one selected when such an interface exists.
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                conf.Soft.TerminalNetworkSettings.EthernetPorts.Each(x => x.IsActiveGateWay = false);
                var first = conf.InterfaceList.EnabledInterfaces.FirstOrDefault(i => i.IsEthernet);
                var setting = first?.LinkedSetting as CzgTerminalTcpIpSettings;
                if (setting != null) setting.IsActiveGateWay = true;
            }, Resources.GateWay_Changed);
        }

        private CzgConfigVerificationErrorResolver EnabledInterfacesProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver((CzgConfig2 conf) =>
            {
                // Prefers the first enabled interface with service on, else the first enabled one;
                // an empty list leaves the configuration unchanged.
                var intrf = conf.InterfaceList.EnabledInterfaces.All(x => !x.ServiceEnable) ? conf.InterfaceList.EnabledInterfaces.FirstOrDefault() : conf.InterfaceList.EnabledInterfaces.FirstOrDefault(x => x.ServiceEnable);

                if (intrf != null)
                {
                    intrf.ServiceEnable = true;
                    intrf.TurnEnable = true;
                }
            }, Resources.CzgConfigEthernetPorts_ServiceOrTurnedPortsProblemResolver);
        }

        private CzgConfigVerificationErrorResolver ServiceFunctionInterfaceProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver((CzgConfig2 conf) =>
            {
                var interfaces = conf.InterfaceList.EnabledInterfaces;

                // Falls back to a case-insensitive name match when no interface has IsService.
                // Enabling all three services on one turned-on interface satisfies every check of
                // the extended rule at once.
                var intrf = interfaces.FirstOrDefault(x => x.IsService) ?? interfaces.FirstOrDefault(x => x.Name.ToLower().Contains("ethernet"));

                if (intrf != null)
                {
                    intrf.TurnEnable = true;
                    intrf.EditParamsServiceEnabled = intrf.ISTestingServiceEnabled = intrf.SWConfServiceEnabled = true;
                }
            }, Resources.ServiceFuncParamsChanging);
        }

        private CzgConfigVerificationErrorResolver ServiceEnabledInterfacesProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver((CzgConfig2 conf) =>
            {
                // Turns on every enabled interface that has service on.
                var interfaces = conf.InterfaceList.EnabledInterfaces.Where(x => x.ServiceEnable);
                interfaces.Each(inter => inter.TurnEnable = true);
            }, Resources.CzgConfigEthernetPorts_ServiceOrTurnedPortsProblemResolver);
        }

        public static IPAddress GetSubnet(IPAddress addr, IPAddress mask)
        {
            var addrBytes = addr.GetAddressBytes();
            var maskBytes = mask.GetAddressBytes();
            for (int i = 0; i < addrBytes.Length; i++)
            {
                addrBytes[i] &= maskBytes[i];
            }
            return new IPAddress(addrBytes);
        }

        /// <summary>
        ///     Проверяет, что IP-адрес не совпадает с адресом сети, определяемой маской сети. Если совпадает - return false.
        /// </summary>
        public static bool IsIPAndMaskValid(IPAddress addr, IPAddress mask)
        {
            var addrBytes = addr.GetAddressBytes();
            var maskBytes = mask.GetAddressBytes();
            for (int i = 0; i < addrBytes.Length; i++)
            {
                addrBytes[i] &= (byte)~maskBytes[i];
            }
            return addrBytes.Any(b => b != 0);
        }

        /// <summary>
        /// Проверяет, идут ли единичные биты маски подряд начиная со старших разрядов
        /// </summary>
        public static bool IsMaskValid(IPAddress mask)
        {
            var bits = new BitArray(Enumerable.Reverse(mask.GetAddressBytes()).ToArray());
            bool firstOne = false;
            for (int i = 0; i < bits.Length; i++)
            {
                if (!firstOne)
                {
                    if (bits[i]) firstOne = true;
                }
                else if (!bits[i])
                {
                    return false;
                }
            }
            return true;
        }
	}
}
