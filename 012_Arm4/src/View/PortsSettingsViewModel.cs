using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ComponentModel.DataAnnotations;
using Arm4.Model;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.Base.Extensions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    internal class PortsSettingsViewModel: ParametersViewModelBase
    {
        private bool _isAbove4509, _isBelow5000;

        protected override void OnUpdate(CzgConfig2 config)
        {
            _isAbove4509 = config.CzgVersion >= "4.5.0.9";
            _isBelow5000 = config.CzgVersion < "5.0.0.0";

            var ns = config.Soft.TerminalNetworkSettings;
            // S_Link gates the whole page through the AND at the end of OnUpdate. S_ControlPort
            // only enables the turn-port checkboxes.
            var settingsEnabled = MainViewModel.AllowUserPermission(Terminal200Permissions.S_Link);
            var portManageEnabled = MainViewModel.AllowUserPermission(Terminal200Permissions.S_ControlPort);

            // The as cast yields null when the entry is not an LzgLimitRange. In that case no
            // global address row is added.
            var addressLimit = config.LZGConfig.LimitsList["TerminalAddress_0"] as LzgLimitRange;
            // A new list is built on every update, so rows from an earlier config never carry
            // over.
            Settings = new List<ParameterViewModelBase>();
            if (addressLimit != null)
            {
                // The address row is added only when the address limit exists.
                if (!_isAbove4509 || !_isBelow5000)
                    Settings.Add(new ParameterRangeViewModel<int>(ns.NetworkAddress_Param, addressLimit, Resources.AddressModbus));
            }
                

            UpdateEthernetSettings(config, ns, portManageEnabled);

            // TCP/IP and serial rows exist only from 4.4.0.0. The rows are appended after the
            // Ethernet rows, in this order.
            if (config.CzgVersion >= "4.4.0.0")
            {
                UpdateTcpIpSettings(config, ns);
                UpdateComPortsSettings(config, addressLimit, portManageEnabled);
            }
            // This ANDs rather than assigns, so a row that a helper disabled stays disabled.
            // Without S_Link every row ends up disabled.
            Settings.ForEach(x=>x.Enabled = x.Enabled && settingsEnabled);
            OnPropertyChanged(() => Settings);
        }

        private void UpdateEthernetSettings(CzgConfig2 config, CzgTerminalNetworkSettings ns, bool portManageEnabled = false)
        {
            // czgInters are the configured Ethernet interfaces, paired with ns.EthernetPorts by
            // position. lzgInters are the IP-capable Ethernet interfaces from the LZG description
            // and are used only for group names.
            var czgInters = config.InterfaceList.GetEthernetInterfaces();
            var lzgInters = config.LZGConfig.InterfaceList.Where(interf => interf.IsIpAvailable && interf.IsEthernet).ToList();
            // One counter is shared three ways. The Where lambda advances it, the ethName fallback
            // reads it, and each dynamic-IP interface advances it again.
            int czgEnableIndex = 0;

            var lzgEthernetInterfaces = config.LZGConfig.EthernetInterfaceList;

            // With no LZG Ethernet interfaces the method adds no Ethernet rows at all.
            if (!lzgEthernetInterfaces.Any()) return;

            // In switch or PRP mode one interface is secondary, and its address rows are added but
            // disabled. PRP takes precedence, using LanBIndex; switch mode uses
            // SecondaryInterfaceIndex.
            var switchOrPrp = config.Network.EnableSwitchMode || config.Network.EnablePRP;
            CZGInterface secondaryEth = null;
            if (switchOrPrp)
                secondaryEth = config.Network.EnablePRP ? czgInters[config.Network.LanBIndex] 
                    : czgInters[config.Network.SecondaryInterfaceIndex];

            // The && stops the index from advancing past the LZG list. Port k is kept only if LZG
            // interface k exists and has IsIpAvailable, and afterwards czgEnableIndex equals
            // min(port count, LZG count). For example, 3 ports and LZG interfaces [IP, no IP] keep
            // only port 0 and leave the counter at 2.
            var ethPorts = ns.EthernetPorts.Where(port => lzgEthernetInterfaces.Count > czgEnableIndex && lzgEthernetInterfaces[czgEnableIndex++].IsIpAvailable)
                                           .ToList();

            for (int i = 0; i < ns.EthernetPorts.Count; i++)
            {
                // Skips disabled interfaces, positions that have no interface and ports left out
                // of ethPorts. A skipped i still uses up its index, so ns.EthernetPorts[i] stays
                // aligned with czgInters[i].
                if (czgInters.Count <= i || !czgInters[i].Enable || !ethPorts.Contains(ns.EthernetPorts[i]))
                    continue;

                var port = ns.EthernetPorts[i];
                var interfac = czgInters[i];

                bool enabled = !switchOrPrp || interfac != secondaryEth;
                // The name comes from lzgInters[i] when it exists, then from czgInters at the
                // shared counter, then from "Ethernet" plus i. For example, with i=1, one
                // lzgInter, the counter at 2 and three czgInters, the name is czgInters[2].Name.
                string ethName = lzgInters.Count > i ? lzgInters[i].Name : czgEnableIndex < czgInters.Count ? czgInters[czgEnableIndex].Name : ("Ethernet" + i);

                // Each setter writes the typed property straight onto this port. UpdatePage marks
                // the row as one that updates the page when edited.
                Settings.Add(new IpAddrParameterViewModel<IPAddress>(port.Address_Param, ethName, Resources.IpAddress)
                {
                    UpdatePage = true,
                    Enabled = enabled,
                    SetValueFunc = (v, o) => port.Address = (IPAddress)o
                });
                Settings.Add(new MaskIpAddrParameterViewModel<IPAddress>(port.NetworkMask_Param, ethName, Resources.NetworkMask)
                {
                    UpdatePage = true,
                    Enabled = enabled,
                    SetValueFunc = (v, o) => port.NetworkMask = (IPAddress)o
                });
                Settings.Add(new IpAddrParameterViewModel<IPAddress>(port.GatewayAddress_Param, ethName, Resources.GateAddress)
                {
                    UpdatePage = true,
                    Enabled = enabled,
                    SetValueFunc = (v, o) => port.GatewayAddress = (IPAddress)o
                });
                // The active-gateway radio button is added only when config.Is4511Not5000 is true.
                if (config.Is4511Not5000)
                    Settings.Add(new BoolParameterRadioButtonViewModel(port.IsActiveGateway_Param, ethName, Resources.ActiveGateway)
                    {
                        UpdatePage = true
                    });

                // This row is read-only. It shows EditParamsServiceEnabled when dynamic IP is
                // supported and WriteEnable otherwise.
                Settings.Add(new BoolParameterCheckBoxViewModel(config.DynamicIPSupported() ? interfac.EditParamsServiceEnabled_Param : interfac.WriteEnable_Param, ethName, Resources.ServiceFunctions)
                {
                    Enabled = false,
                });

                // CheckEnableTurnPort runs before the value changes. AfterChange only logs a
                // visible message naming the interface.
                if (config.CzgVersion >= "4.5.0.9")
                    Settings.Add(new BoolParameterCheckBoxViewModel(interfac.TurnEnable_Param, ethName, Resources.TurnPort)
                    {
                        Enabled = portManageEnabled,
                        BeforeChange = val => CheckEnableTurnPort(val, interfac),
                        AfterChange = val =>
                        {
                            if (val)
                                Logging.InfoVisible(string.Format(Resources.PortEnabled, interfac.Name));
                            else
                                Logging.InfoVisible(string.Format(Resources.PortDisabled, interfac.Name));
                        }
                    });

                if (config.DynamicIPSupported())
                {
                    // At most one interface among those allowed in system network parameters is
                    // meant to use dynamic IP. This checkbox is enabled only if no such interface
                    // has it or this interface already has it, and service editing is enabled on
                    // this interface.
                    var isExistsDynamicIpEnabled = config.InterfaceList.EnabledInterfaces.Where(x => x.IsAllowInSystemNetworkParameters)
                                                                                          .Any(x => x.IsDynamicEnabled);
                    Settings.Add(new BoolParameterCheckBoxViewModel(interfac.EnableDynamic_Param, ethName, Resources.DynamicIpEnable)
                    {
                        Enabled = (!isExistsDynamicIpEnabled || interfac.IsDynamicEnabled) && interfac.EditParamsServiceEnabled,
                        AfterChange = val =>
                        {
                            // The check is recomputed after the toggle, and every dynamic-IP row
                            // is re-evaluated. Each row's Group is matched back to its interface
                            // by name. Enabling dynamic IP on one port disables the other rows,
                            // and disabling it re-enables them. A row whose group matches no
                            // interface is disabled.
                            bool currentIsExistsDynamicIpEnabled = config.InterfaceList.EnabledInterfaces.Where(x => x.IsAllowInSystemNetworkParameters)
                                                                                                .Any(x => x.IsDynamicEnabled);
                            Settings.Where(x => x.Name.Value.Equals(Resources.DynamicIpEnable)).Each(x=>
                            {
                                var curInterf = config.InterfaceList.GetEthernetInterfaces().FirstOrDefault(inter => inter.Name.Equals(x.Group));
                                x.Enabled = curInterf != null
                                    && (!currentIsExistsDynamicIpEnabled || curInterf.IsDynamicEnabled)
                                    && curInterf.EditParamsServiceEnabled;
                                OnPropertyChanged("Enabled");
                            });
                        }
                    });
                    // The counter advances once per interface that got a dynamic-IP row, which
                    // shifts the name fallback for later ports.
                    czgEnableIndex++;
                }
            }
        }

        private void UpdateTcpIpSettings(CzgConfig2 config, CzgTerminalNetworkSettings ns)
        {
            var isT5XXVersion = config.CzgVersion >= "5.0.0.1";
            var groupName = Resources.TcpIpSettings;

            // As with the address limit, the as cast yields null when an entry is not an
            // LzgLimitRange.
            Settings.Add(new ParameterRangeViewModel<int>(ns.TcpIpSettings.ConnectionCheckPeriod_Param, config.LZGConfig.LimitsList[isT5XXVersion ? "Network_TCP_IP_0" : "EthernetInterface_3"] as LzgLimitRange, groupName));
            Settings.Add(new ParameterRangeViewModel<int>(ns.TcpIpSettings.BetweenPacketSendTime_Param, config.LZGConfig.LimitsList[isT5XXVersion ? "Network_TCP_IP_1" : "EthernetInterface_4"] as LzgLimitRange, groupName));
            Settings.Add(new ParameterRangeViewModel<int>(ns.TcpIpSettings.SendPacketTime_Param, config.LZGConfig.LimitsList[isT5XXVersion ? "Network_TCP_IP_2" : "EthernetInterface_5"] as LzgLimitRange, groupName));
            Settings.Add(new ParameterRangeViewModel<int>(ns.TcpIpSettings.MaxTimeFromReqToResp_Param, config.LZGConfig.LimitsList[isT5XXVersion ? "Network_TCP_IP_3" : "EthernetInterface_6"] as LzgLimitRange, groupName));
            Settings.Add(new ParameterRangeViewModel<int>(ns.TcpIpSettings.MinTimeFromReqToResp_Param, config.LZGConfig.LimitsList[isT5XXVersion ? "Network_TCP_IP_4" : "EthernetInterface_7"] as LzgLimitRange, groupName));
            Settings.Add(new ParameterRangeViewModel<int>(ns.TcpIpSettings.ReqRetransmissionTime_Param, config.LZGConfig.LimitsList[isT5XXVersion ? "Network_TCP_IP_5" : "EthernetInterface_8"] as LzgLimitRange, groupName));
        }

        private void UpdateComPortsSettings(CzgConfig2 config, LzgLimitRange addressLimit, bool portManageEnabled = false)
        {
            // This repeats the caller's version check.
            if (config.CzgVersion < "4.4.0.0")
                return;
            
            // This is the Index of the first SPA-bus protocol, or -1 when there is none.
            var spa_busIndex = config.SerialProtocols.FirstOrDefault(x => x.LzgProgramProtocol.IsSPAbus)?.Index ?? -1;
            
            // SerialPorts[i] is paired with InterfaceList[i] by position.
            for (var i = 0; i < config.SerialPorts.Count; i++)
            {
                var port = config.SerialPorts[i];
                var interf = config.InterfaceList[i];

                // SerialProtocolIndex is 1-based and 0 means none, while spa_busIndex is 0-based
                // and is -1 when absent, so a missing SPA-bus protocol never matches.
                bool isSPA_bus = spa_busIndex >= 0 && (interf.SerialProtocolIndex - 1 == spa_busIndex);

                // This is 1-based, with 0 meaning no protocol. It is used to look up the IEC 103
                // flag for the symbol delay row.
                var interfaceNum = config.InterfaceList[i].SerialProtocolIndex;
                // Any type other than Port485 is labelled "USB". The port number in the name is
                // 1-based.
                var portName = port.Type == Terminal.Port.Port485 ? ("RS-485-" + (i + 1)) : "USB";
                if (_isAbove4509 && _isBelow5000)
                {
                    Settings.Add(new ParameterRangeViewModel<int>(config.SerialPorts[port.Index].NetworkAddress_Param, addressLimit, portName)
                    {
                        Enabled = !isSPA_bus
                    });
                }

                if (port.Type == Terminal.Port.Port485)
                {
                    // The offered protocols are those whose Interfaces list contains the 1-based
                    // port number. Each value is the protocol's 1-based position, matching
                    // SerialProtocolIndex.
                    var prots = config.SerialProtocols.Where(x => x.LzgProgramProtocol.Interfaces.Contains(i + 1)).Select(x => new NameValuePair<string, int>(x.Name, config.SerialProtocols.IndexOf(x) + 1)).ToList();
                    // Once any interface uses SPA-bus, SPA-bus is offered only on the port that
                    // uses it. For example, if port 2 runs SPA-bus, port 1's list drops it. When
                    // there is no SPA-bus protocol, the filter keeps the same list.
                    if (config.InterfaceList.Any(intef => intef.SerialProtocolIndex - 1 == spa_busIndex))
                    {
                        prots = config.SerialProtocols.Where(x => (!x.LzgProgramProtocol.IsSPAbus || isSPA_bus) && x.LzgProgramProtocol.Interfaces.Contains(i + 1)).Select(x => new NameValuePair<string, int>(x.Name, config.SerialProtocols.IndexOf(x) + 1)).ToList();
                    }
                    Settings.AddRange(
                        new List<ParameterViewModelBase>
                        {
                            new ParameterComboBoxViewModel<int>(port.PortSpeed_Param, port.SpeedLimit, portName, Resources.UnitBitS)
                            {
                                // On a SPA-bus port all line parameters are locked.
                                Enabled = !isSPA_bus
                            },
                            new ParameterRangeViewModel<int>(port.DataBytes_Param, port.DataBytesLimit, portName)
                            {
                                Enabled = !isSPA_bus
                            },
                            new ParameterComboBoxViewModel<string>(port.Parity_Param, port.ParityLimit, portName, null)
                            {
                                Enabled = !isSPA_bus
                            },
                            new ParameterRangeViewModel<int>(port.StopBits_Param, port.StopBitsLimit, portName)
                            {
                                Enabled = !isSPA_bus
                            },
                            new ParameterRangeViewModel<int>(port.SymbDelay_Param, port.SymbDelayLimit, portName)
                            {
                                UpdatePage = true,
                                Enabled = (config.InterfaceList[i].SerialProtocolIndex <= 0 || !config.SerialProtocols[interfaceNum - 1].LzgProgramProtocol.IsIec103) && !isSPA_bus
                            },
                            new ParameterComboBoxViewModel<int>(interf.ProtocolIndex_Param, prots, portName, Resources.Protocol)
                            {
                                UpdatePage = true,
                                BeforeChange = val =>
                                {
                                    // The value is the 1-based protocol position, and 0 or
                                    // out-of-range values are ignored. Choosing an IEC 103
                                    // protocol zeroes SymbDelay first, and the symbol delay row
                                    // above is disabled for IEC 103. For example, val=3 checks
                                    // SerialProtocols[2].
                                    int ind = val - 1;
                                    if (ind >= 0 && ind < config.SerialProtocols.Count)
                                        if (config.SerialProtocols[ind].LzgProgramProtocol.IsIec103)
                                            port.SymbDelay = 0;
                                }
                            },
                            new BoolParameterCheckBoxViewModel(config.DynamicIPSupported() ? interf.EditParamsServiceEnabled_Param : interf.WriteEnable_Param, portName, Resources.ServiceFunctions)
                            {
                                Enabled = false,
                            }
                        });

                    // This is the same turn-port checkbox as on Ethernet, with the same pre-check
                    // and logging.
                    if (config.CzgVersion >= "4.5.0.9")
                        Settings.Add(new BoolParameterCheckBoxViewModel(interf.TurnEnable_Param, portName, Resources.TurnPort)
                        {
                            Enabled = portManageEnabled,
                            BeforeChange = val => CheckEnableTurnPort(val, interf),
                            AfterChange = val =>
                            {
                                if (val)
                                    Logging.InfoVisible(string.Format(Resources.PortEnabled, interf.Name));
                                else
                                    Logging.InfoVisible(string.Format(Resources.PortDisabled, interf.Name));
                            }
                        });
                    
                    // Dynamic IP is shown for serial ports but is never editable here.
                    if (config.DynamicIPSupported())
                        Settings.Add(new BoolParameterCheckBoxViewModel(interf.EnableDynamic_Param, portName, Resources.DynamicIpEnable)
                        {
                            Enabled = false,
                        });
                }
                else if (port.Type == Terminal.Port.Usb)
                {
                    // USB rows are all read-only. Speed and parity use plain display rows rather
                    // than combo boxes.
                    Settings.AddRange(new List<ParameterViewModelBase>
                    {
                        new ParameterViewModel<int>(port.PortSpeed_Param, portName, port.SpeedLimit.ParamName, Resources.UnitBitS)
                        {
                            Enabled = false,
                        },
                        new ParameterRangeViewModel<int>(port.DataBytes_Param, port.DataBytesLimit, portName)
                        {
                            Enabled = false
                        },
                        new ParameterViewModel(portName, port.ParityLimit.ParamName, port.DisplayParity)
                        {
                            Enabled = false
                        },
                        new ParameterRangeViewModel<int>(port.StopBits_Param, port.StopBitsLimit, portName)
                        {
                            Enabled = false
                        },
                        new ParameterRangeViewModel<int>(port.SymbDelay_Param, port.SymbDelayLimit, portName)
                        {
                            Enabled = false
                        },
                        new ParameterViewModel(portName, Resources.Protocol, config.SerialProtocols.FirstOrDefault(x => x.LzgProgramProtocol.Interfaces.Contains(i + 1))?.Name)
                        {
                            Enabled = false
                        }
                    });
                }
            }
        }

        private void CheckEnableTurnPort(bool val, CZGInterface inter)
        {
            // The non-short-circuit | returns whenever val is true or the value is unchanged, so
            // only switching off a port that is currently on gets checked. For example,
            // TurnEnable=true and val=false gives false|false, so the check continues.
            if (inter.TurnEnable == val | val)
                return;

            // This reads the global T200Static config rather than the config passed to OnUpdate.
            // The change is refused when the interface is service-enabled and enabled, and exactly
            // one enabled serial/Ethernet interface has both ServiceEnable and TurnEnable. It is
            // also refused when the interface is not service-enabled and exactly one such
            // interface has TurnEnable.
            if ((MainViewModel.T200Static.Config.InterfaceList.EnabledInterfaces.Count(
                    i => (i.IsSerial || i.IsEthernet) && i.ServiceEnable && i.TurnEnable) == 1
                    && inter.ServiceEnable && inter.Enable)
                || (!inter.ServiceEnable &&
                    MainViewModel.T200Static.Config.InterfaceList.EnabledInterfaces.Count(
                        i => (i.IsSerial || i.IsEthernet) && i.TurnEnable) == 1))
                throw new ValidationException(Melrevio.CZGLib.Properties.Resources.CannotDisableAllInterface);
        }

        /// <summary>Тип последовательного порта терминала (CzgSerialPort.Type): 0 - RS-485 (Com), иначе USB.</summary>
        private static class Terminal
        {
            public static class Port
            {
                /// <summary>
                /// These values are compared with port.Type. A type that is neither 0 nor 1 gets a
                /// "USB" name but no rows beyond the address row.
                /// </summary>
                public const int Port485 = 0;
                public const int Usb = 1;
            }
        }
    }
}
