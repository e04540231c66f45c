using System;
using System.Collections.Generic;
using System.Linq;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.ConvertToComtrade;

namespace Arm4.View
{
    class ReservingSettingsViewModel : ParametersViewModelBase
    {
        protected override void OnUpdate(CzgConfig2 config)
        {
            Settings = new List<ParameterViewModelBase>();
            // The permission is read once and ANDed into every row at the end.
            bool enabledSettings = MainViewModel.AllowUserPermission(Model.Terminal200Permissions.S_Link);

            CzgNetwork network = config.Network;

            bool hirshmann = config.HirschmannInstalled;
            bool ht2 = (config.CzgVersion >= "5.0.0.1" && !hirshmann);

            var allEthernetInterfaces = config.InterfaceList.GetEthernetInterfaces();

            // Both bits of 48 (16 and 32) must be set in the CPU block's interface mask, so 0x30
            // or 0x3F qualifies and 0x10 does not. The result decides which name is excluded
            // below: names containing "Ethernet 1" when set, "Ethernet 0" otherwise.
            bool ethernet13Enabled = hirshmann && (config.BlockList.CpuBlock.LzgBlock.InterfacesMask & 48) == 48;
            var exceptEthernet = ethernet13Enabled ? "1" : "0";

            // Only enabled interfaces that are not excluded count as candidates for a reservation
            // pair.
            var activeInputsEhternet = allEthernetInterfaces.Where(i => !i.Name.Contains("Ethernet " + exceptEthernet) && i.Enable).ToList();

            bool switchEnabled = (!hirshmann || ethernet13Enabled) && config.CzgVersion >= "4.5.0.2" && (activeInputsEhternet.Count > 1 || network.EnableSwitchMode) && !ht2;
            bool prpEnabled = (!hirshmann || ethernet13Enabled) && config.CzgVersion >= "4.5.0.3" && (activeInputsEhternet.Count > 1 || network.EnablePRP) && !ht2;

            if (hirshmann)
            {
                UpdateHirchmanParams(config);
            }
            else
            {
                // Each choice's Value is the interface's position in the full Ethernet list, not
                // in the filtered list, so stored indices stay aligned with all interfaces.
                var ifaceList = activeInputsEhternet.Select(i => new { Name = i.Name, Value = allEthernetInterfaces.IndexOf(i) }).ToList();

                if (switchEnabled)
                {
                    string sGroup = Resources.ChannelReservationLinkBackup;
                    // Toggling the mode writes the network object and reruns UpdateSwitchControls.
                    // The rows below take their enabled state from the mode at build time, so
                    // UpdatePage is needed to rebuild them.
                    Settings.Add(new BoolParameterCheckBoxViewModel(network.EnableSwitchMode_Param, sGroup, Resources.EnableReserving, "")
                    {
                        UpdatePage = true,
                        SetValueFunc = (i, o) => network.EnableSwitchMode = (bool)o,
                        AfterChange = (bool val) => UpdateSwitchControls(),
                    });
                    Settings.Add(new ParameterComboBoxViewModel<int>(network.PrimaryInterfaceIndex_Param, ifaceList,
                        sGroup, "LAN 1", null, "")
                    {
                        UpdatePage = true,
                        Enabled = network.EnableSwitchMode,
                        SetValueFunc = (i, o) => network.PrimaryInterfaceIndex = (int)o,
                        AfterChange = (int val) => UpdateSwitchControls(),
                    });
                    Settings.Add(new ParameterComboBoxViewModel<int>(network.SecondaryInterfaceIndex_Param, ifaceList,
                        sGroup, "LAN 2", null, "")
                    {
                        UpdatePage = true,
                        Enabled = network.EnableSwitchMode,
                        SetValueFunc = (i, o) => network.SecondaryInterfaceIndex = (int)o,
                        AfterChange = (int val) => UpdateSwitchControls(),
                    });
                    Settings.Add(new BoolParameterCheckBoxViewModel(network.UsePing_Param, sGroup, Resources.UsePing, "")
                    {
                        UpdatePage = true,
                        Enabled = network.EnableSwitchMode,
                    });
                    // Ping address and timeout are editable only when backup and ping are both on.
                    // The timeout is limited to 5000 to 120000 ms.
                    Settings.Add(new IpAddrParameterViewModel<System.Net.IPAddress>(network.PingIP_Param, sGroup, Resources.PingIP, null, "")
                    {
                        Enabled = network.EnableSwitchMode && network.UsePing,
                    });
                    Settings.Add(new ParameterRangeViewModel<int>(network.PingTimeout_Param, 5000, 120000, sGroup, Resources.PingTimeout, Resources.UnitMs, "")
                    {
                        Enabled = network.EnableSwitchMode && network.UsePing,
                    });
                }
                if (prpEnabled)
                {
                    string sGroup = Resources.PrpReservation;
                    // Follows the same pattern as the link-backup block, using the PRP flag and
                    // the LAN A and LAN B indices.
                    Settings.Add(new BoolParameterCheckBoxViewModel(network.EnablePRP_Param, sGroup, Resources.EnableReserving, "")
                    {
                        UpdatePage = true,
                        SetValueFunc = (i, o) => network.EnablePRP = (bool)o,
                        AfterChange = (bool val) => UpdateSwitchControls(),
                    });
                    Settings.Add(new ParameterComboBoxViewModel<int>(network.LanAIndex_Param, ifaceList,
                        sGroup, "LAN A", null, "")
                    {
                        UpdatePage = true,
                        Enabled = network.EnablePRP,
                        SetValueFunc = (i, o) => network.LanAIndex = (int)o,
                        AfterChange = (int val) => UpdateSwitchControls(),
                    });
                    Settings.Add(new ParameterComboBoxViewModel<int>(network.LanBIndex_Param, ifaceList,
                        sGroup, "LAN B", null, "")
                    {
                        UpdatePage = true,
                        Enabled = network.EnablePRP,
                        SetValueFunc = (i, o) => network.LanBIndex = (int)o,
                        AfterChange = (int val) => UpdateSwitchControls(),
                    });
                    Settings.Add(new BoolParameterCheckBoxViewModel(network.EnableSupervision_Param, sGroup, Resources.EnableControlPackets, "")
                    {
                        UpdatePage = true,
                        Enabled = network.EnablePRP,
                    });
                    // ValidateMacAddress runs before the value is applied. The row is editable
                    // only when PRP and supervision are both on.
                    Settings.Add(new StringParameterViewModel(network.SupervisionMAC_Param, sGroup, Resources.SupervisionMAC, null, "")
                    {
                        BeforeChange = (val) =>

                        {
                            PageViewModelBase.ValidateMacAddress(val);
                        },
                        Enabled = network.EnablePRP && network.EnableSupervision,
                    });
                }
            }

            if (ht2)
            {
                // Each Ethernet port with PRP settings gets its own group, and ports whose PRP is
                // null are skipped.
                for (var i = 0; i < config.Soft.TerminalNetworkSettings.EthernetPorts.Count; i++)
                {
                    var tcpIpSettings = config.Soft.TerminalNetworkSettings.EthernetPorts[i];
                    if (tcpIpSettings.PRP != null)
                    {
                        // The group name falls back in turn to the configured interface name at
                        // the same index, then the name from the interface list, then the bare
                        // index, such as "2".
                        string name = (config.LZGConfig.EthernetInterfaceList.Count > i) ? config.LZGConfig.EthernetInterfaceList[i].Name : string.Empty;
                        if (string.IsNullOrEmpty(name)) name = i < allEthernetInterfaces.Count ? allEthernetInterfaces[i].Name : i.ToString();

                        foreach (var prpSetting in tcpIpSettings.PRP.PRPSettings)
                        {
                            // Only IP, range and enable-bool limits get an editor, so other PRP
                            // settings are not shown.
                            switch (prpSetting.LzgLimit.LimitType)
                            {
                                case Melrevio.CZGLib.LZG2.LzgLimitType.IpAddr:
                                    Settings.Add(new IpAddrParameterViewModel<object>(prpSetting.Value_Param, name, prpSetting.Name, null, ""));
                                    break;
                                case Melrevio.CZGLib.LZG2.LzgLimitType.Range:
                                    Settings.Add(new ParameterRangeObjectToDoubleViewModel(prpSetting.Value_Param, (Melrevio.CZGLib.LZG2.LzgLimitRange)prpSetting.LzgLimit, name));
                                    break;
                                case Melrevio.CZGLib.LZG2.LzgLimitType.EnableBool:
                                    Settings.Add(new BoolObjStrParamCheckBoxViewModel(prpSetting.Value_Param, name, prpSetting.Name));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            // Each row keeps its own enabled state but is locked when the user lacks S_Link.
            Settings.ForEach(x => x.Enabled = x.Enabled & enabledSettings);

            OnPropertyChanged(() => Settings);
        }


        /// <summary>
        /// Recomputes the switch controls from the global config after an edit, and any non-empty
        /// returned text is shown as an info message.
        /// </summary>
        private void UpdateSwitchControls()
        {
            var result = MainViewModel.T200Static.Config.SwitchControls.UpdateSwitchControls();
            if (!string.IsNullOrEmpty(result)) Message.Info(result);
        }

        private void UpdateHirchmanParams(CzgConfig2 config)
        {
            // The selector is the enum-limit parameter with the limit name given here. First
            // throws InvalidOperationException if no such parameter exists.
            var protParam = config.Hirschmann.Parameters.First(
                x => x != null && x.Limit.Name == "Hirschmann_redundancy" &&
                    x.Limit is Melrevio.CZGLib.LZG2.LzgLimitEnum);

            // The groups kept are networkParms and redundancy, interfaces when the selector is
            // "none", and the group named by the selector's value. For "rstp", stp, stpPort1 and
            // stpPort2 are also kept. Example: selector "rstp" keeps networkParms, redundancy,
            // rstp, stp, stpPort1 and stpPort2.
            var availableParams = config.Hirschmann.Parameters.Where(
                p => p.Group.Key == "networkParms"
                || p.Group.Key == "redundancy"
                || (protParam.Value.ToString() == "none" && p.Group.Key == "interfaces")
                || (p.Group.Key == protParam.Value.ToString()
                || protParam.Value.ToString() == "rstp" && p.Group.Key == "stp"
                || protParam.Value.ToString() == "rstp" && p.Group.Key == "stpPort1"
                || protParam.Value.ToString() == "rstp" && p.Group.Key == "stpPort2")
                && p.Limit.IsVisible).ToList();

            foreach (var param in availableParams)
            {
                switch (param.Limit.LimitType)
                {
                    case Melrevio.CZGLib.LZG2.LzgLimitType.IpAddr:
                        Settings.Add(new IpAddrParameterViewModel<object>(param.ValueParam, param.Group.Name, param.Limit.ParamName, null, ""));
                        break;
                    case Melrevio.CZGLib.LZG2.LzgLimitType.Range:
                        Settings.Add(new ParameterRangeObjectToDoubleViewModel(param.ValueParam, (Melrevio.CZGLib.LZG2.LzgLimitRange)param.Limit, param.Group.Name));
                        break;
                    case Melrevio.CZGLib.LZG2.LzgLimitType.EnableBool:
                        // A check box change calls UpdateHirschmanParameter on its own parameter
                        // and rebuilds the page.
                        Settings.Add(new BoolObjStrParamCheckBoxViewModel(param.ValueParam, param.Group.Name, param.Limit.ParamName)
                        {
                            UpdatePage = true,
                            AfterChange = (object val) =>
                            {
                                param.UpdateHirschmanParameter();
                            }
                        });
                        break;
                    case Melrevio.CZGLib.LZG2.LzgLimitType.Enum:
                    case Melrevio.CZGLib.LZG2.LzgLimitType.EnumWithValue:

                        // Only the selector's combo box rebuilds the page, so choosing another
                        // redundancy value swaps the visible groups. Other combo boxes only call
                        // UpdateHirschmanParameter.
                        Settings.Add(new ParameterComboBoxViewModel<object>(param.ValueParam, param.Limit, param.Group.Name, null, "")
                        {
                            UpdatePage = param == protParam,
                            AfterChange = (object val) =>
                            {
                                param.UpdateHirschmanParameter();
                            },
                        });
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
