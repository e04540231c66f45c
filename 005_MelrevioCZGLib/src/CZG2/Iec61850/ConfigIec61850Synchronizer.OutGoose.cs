/*
 * Copies the outgoing GOOSE packet settings into the IEC 61850 model of the first IED and binds
 * switch-control records to logical nodes by stored index. SyncOutGoose first calls
 * CorrectElementDataModel so that each setting with a resolvable data set and LN0 has a GseControl
 * block. It then fills each block's fields and the communication section for that setting:
 * physical port, GSE address parameters and minimum and maximum times. Existing elements are
 * updated in place and missing ones are created. SyncControlModeToConfig runs SyncCtrlToConfig and
 * then the switch-control binding, which stores node references and Tag back-links.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public partial class ConfigIec61850Synchronizer
    {
        /// <summary>
        /// Returns without touching the model when there is no IED; when there is no SubNetwork it
        /// returns only after the control blocks have already been reconciled.
        /// </summary>
        public void SyncOutGoose()
        {
            var packetSettings = _config.Iec61850Settings.OutGooseSettings.PacketSettingsList;

            // Only the first IED is synchronized.
            var device = _config.IEDContainer.DevContainer.IEDs.FirstOrDefault();
            if (device == null)
                return;

            // The control blocks must be created or pruned first, so that the lookup by
            // binding or ControlBlockName below finds a block for each setting.
            CorrectElementDataModel(_config, device);

            // New ConnectedAP elements are attached only to this first subnetwork.
            var subnetwork = _config.IEDContainer.DevContainer.Communication.GetAllSubElements<SubNetwork>().FirstOrDefault();
            if (subnetwork == null)
                return;

            foreach (var goose in packetSettings)
            {
                // The data set is matched by exact name. When none matches, the control-block step
                // is skipped, but the communication part below still runs for this setting.
                var dataSet = _config.Iec61850Settings.DataSets.FirstOrDefault(x => x.Name.Equals(goose.DataSetName));
                if (dataSet != null)
                {
                    // The logical device and node are matched by reference equality with the data
                    // set's own objects, not by name.
                    var ld = device.GetElements<LogicalDevice>()
                        .FirstOrDefault(x => x == dataSet.LogicalDevice);
                    var ln = ld?.GetAllSubElements<AnyLN>().FirstOrDefault(x => x == dataSet.LogicalNode);
                    if (ln == null)
                        continue;

                    // A block matches on either the binding index or the name, so a setting whose
                    // name changed still finds its block through the binding index, and the name
                    // is then overwritten.
                    var gseControl = ln.GetElements<GseControl>()
                        .FirstOrDefault(x =>
                            x.GooseIndexBindingDataModel == goose.GooseIndexBindingDataModel ||
                            x.Name == goose.ControlBlockName);

                    gseControl.Name = goose.ControlBlockName;
                    // DatSet becomes the DS under this node that has the setting's data set name,
                    // or null when the node has none.
                    gseControl.DatSet = ln.GetAllSubElements<DS>()
                        .FirstOrDefault(x => x.Name.Equals(goose.DataSetName));
                    gseControl.ConfRev = (uint) goose.GooseConfigurationVersion;
                    gseControl.AppId = goose.GooseId;
                    gseControl.FixedOffs = goose.FixedEncoding;

                    gseControl.GooseIndexBindingDataModel = goose.GooseIndexBindingDataModel;
                }




                // The interface is chosen by position among Ethernet entries only. For example,
                // with interfaces [A (Ethernet), serial, B (Ethernet)], index 1 gives B. An index
                // outside that filtered list throws ArgumentOutOfRangeException.
                var eth = _config.InterfaceList.Where(x => x.IsEthernet).ToList()[goose.NetworkInterfaceIndex]
                    .Name;


                // Finds the PhysConn holding a port entry equal to that interface name; ca is then
                // the access point that contains that PhysConn.
                var elementPhysConn = _config.IEDContainer.DevContainer.Communication.GetAllSubElements<PhysConn>()
                    .FirstOrDefault(x =>
                        x.GetAllSubElements<P_PhysConn>()
                            .FirstOrDefault(a =>
                                a.Value == _config.InterfaceList.ElementList.Where(w => w.IsEthernet).ToList()[
                                    goose.NetworkInterfaceIndex].Name) !=
                        null);
                var ca = _config.IEDContainer.DevContainer.Communication.GetAllSubElements<ConnectedAP>()
                    .FirstOrDefault(x => x.GetAllSubElements<PhysConn>().Contains(elementPhysConn));
                // When no port matches, a new ConnectedAP with an empty PhysConn is created under
                // the subnetwork, and the port value is added just below.
                if (elementPhysConn == null)
                {
                    ca = new ConnectedAP();

                    subnetwork?.AddElement(ca);

                    elementPhysConn = new PhysConn();

                    ca.AddElement(elementPhysConn);
                }


                if (ca == null)
                    continue;

                // For a matched PhysConn the port is found again and rewritten with the same
                // value; for a newly created one it is absent and gets added.
                var p = elementPhysConn.GetAllSubElements<P_PhysConn>().FirstOrDefault(x => x.Value == eth);

                if(p == null)
                    elementPhysConn.AddElement(new P_PhysConn { Value = eth });
                else
                    p.Value = eth;

                // The GSE is located by its APPID parameter written as uppercase hex without
                // padding, e.g. ApplicationId 4097 gives "1001". Otherwise a new GSE is added.
                var gse = ca.GetAllSubElements<GSE>()
                    .FirstOrDefault(x =>
                        x.GetAllSubElements<P>()
                            .Where(w => w.Name.Equals(Resources.IcdParser_APPID))
                            .FirstOrDefault(f => f.Value.Equals(goose.ApplicationId.ToString("X"))) !=
                        null);
                if (gse == null)
                {
                    gse = new GSE();
                    ca?.AddElement(gse);
                }
                // Only the first Address is used. A new one receives all four parameters; an
                // existing one has each parameter updated or added individually.
                var address = gse.GetAllSubElements<Address>().FirstOrDefault();
                if (address == null)
                {
                    address = new Address();
                    gse.AddElement(address);
                    // The MAC address is stored in uppercase, converted with the current culture.
                    address.AddElement(new P {Type = Resources.IcdParser_MAC_Address, Value = goose.MulticastMacAddress.ToUpper(CultureInfo.CurrentCulture)});
                    address.AddElement(new P {Type = Resources.IcdParser_APPID, Value=goose.ApplicationId.ToString("X")});
                    // The VLAN ID is written as at least three uppercase hex digits: VLanID 100
                    // gives "064", and a disabled VLAN always gives "000".
                    address.AddElement(new P {Type = Resources.IcdParser_VLAN_ID, Value=goose.VLanEnabled ? goose.VLanID.ToString("X").PadLeft(3, '0') : 0.ToString("X").PadLeft(3, '0') });
                    address.AddElement(new P { Type = Resources.IcdParser_VLAN_PRIORITY, Value = goose.VLanPriority.ToString() });
                }
                else
                {
                    // Each parameter is found by name and either added or overwritten, using the
                    // same formatting as the creation branch.
                    var pMac =
                        address.GetAllSubElements<P>()
                            .FirstOrDefault(x => x.Name.Equals(Resources.IcdParser_MAC_Address));
                    if (pMac == null)
                        address.AddElement(new P { Type = Resources.IcdParser_MAC_Address, Value = goose.MulticastMacAddress.ToUpper(CultureInfo.CurrentCulture)});
                    else
                       pMac.Value = goose.MulticastMacAddress.ToUpper(CultureInfo.CurrentCulture);
                    var pAppID =
                        address.GetAllSubElements<P>()
                            .FirstOrDefault(x => x.Name.Equals(Resources.IcdParser_APPID));
                    if (pAppID == null)
                        address.AddElement(new P { Type = Resources.IcdParser_APPID, Value = goose.ApplicationId.ToString("X") });
                    else
                       pAppID.Value = goose.ApplicationId.ToString("X");
                    var pVLanID =
                        address.GetAllSubElements<P>()
                            .FirstOrDefault(x => x.Name.Equals(Resources.IcdParser_VLAN_ID));
                    if (pVLanID == null)
                        address.AddElement(new P { Type = Resources.IcdParser_VLAN_ID, Value = goose.VLanEnabled ? goose.VLanID.ToString("X").PadLeft(3, '0') : 0.ToString("X").PadLeft(3, '0') });
                    else
                        pVLanID.Value = goose.VLanEnabled ? goose.VLanID.ToString("X").PadLeft(3, '0') : 0.ToString("X").PadLeft(3, '0');
                    var pVLanPrior =
                        address.GetAllSubElements<P>()
                            .FirstOrDefault(x => x.Name.Equals(Resources.IcdParser_VLAN_PRIORITY));
                    if (pVLanPrior == null)
                        address.AddElement(new P { Type = Resources.IcdParser_VLAN_PRIORITY, Value = goose.VLanPriority.ToString() });
                    else
                        pVLanPrior.Value= goose.VLanPriority.ToString( );
                }

                // Times are stored in whole milliseconds; the uint cast drops the fraction, so 2.7
                // ms becomes 2. MaxTime comes from GooseSendingPeriod.
                var gMinTime = gse.GetAllSubElements<MinTime>().FirstOrDefault();
                if (gMinTime == null)
                    gse.AddElement(new MinTime { Value = (uint)goose.GooseSendingMinPeriod.TotalMilliseconds });
                else
                    gMinTime.Value = (uint)goose.GooseSendingMinPeriod.TotalMilliseconds;

                var gMaxTime = gse.GetAllSubElements<MaxTime>().FirstOrDefault();
                if (gMaxTime == null)
                    gse.AddElement(new MaxTime { Value = (uint)goose.GooseSendingPeriod.TotalMilliseconds });
                else
                    gMaxTime.Value = (uint)goose.GooseSendingPeriod.TotalMilliseconds;
            }
           
        }

        /// <summary>
        /// Reconciles the IED's GseControl blocks with the settings. All existing blocks start in a
        /// removal list. Each setting that matches a block by binding index or name takes that
        /// block off the list. A setting with no match gets a new block under the LN0 of its data
        /// set. Every block still on the list afterwards is deleted from its parent.
        /// </summary>
        private void CorrectElementDataModel(CzgConfig2 config, IED ied)
        {
            var packetSettings = config.Iec61850Settings.OutGooseSettings.PacketSettingsList;
            
            var list = ied.GetAllSubElements<GseControl>().ToList();

            foreach (var goose in packetSettings)
            {
                var dataSet =
                    _config.Iec61850Settings.DataSets.FirstOrDefault(x => x.Name.Equals(goose.DataSetName));
                if (dataSet == null)
                    continue;

                // New blocks are placed only under an LN0 equal to the data set's logical node. If
                // there is no such LN0, the setting keeps nothing, and a block matched only by it
                // stays on the list and is deleted.
                var ln = ied.GetAllSubElements<LN0>().FirstOrDefault(x => x == dataSet.LogicalNode);
                var element =
                    list.FirstOrDefault(
                        x =>
                            x.GooseIndexBindingDataModel == goose.GooseIndexBindingDataModel ||
                            x.Name == goose.ControlBlockName);

                if (ln == null)
                    continue;

                if (element != null)
                    list.Remove(element);
                else
                {
                    var gseControl = new GseControl
                    {
                        Name = goose.ControlBlockName,
                        GooseIndexBindingDataModel = goose.GooseIndexBindingDataModel
                    };
                    ln.AddElement(gseControl);
                }
            }

            // Deletion goes through each block's Parent, so blocks are removed wherever they sit
            // in the IED tree.
            foreach (var item in list) item.Parent.RemoveElement(item);
        }

        /// <summary>
        /// Binds control data first, then the switch-control nodes.
        /// </summary>
        private void SyncControlModeToConfig()
        {
            SyncCtrlToConfig();

            SyncSwitchControlDataModelToConfig();
        }

        /// <summary>
        /// Turns stored indexes into LN references, counting positions in the direct AnyLN children
        /// of the bay's logical device. An index that is negative, out of range, or points at
        /// something that is not an LN is skipped, and the previous reference stays.
        /// </summary>
        private void SyncSwitchControlDataModelToConfig()
        {
            foreach (var czgSwitchControl in _config.SwitchControls)
            {
                if (czgSwitchControl.CzgBay?.LogicalDevice == null)
                    continue;

                var anyLNList = czgSwitchControl.CzgBay.LogicalDevice.SubElements.OfType<AnyLN>().ToList();
                LN controlNode, interlockingNode;

                // связать индексы узлов с выключателями
                for (var vn = 0; vn < 4; vn++)
                {
                    // SwitchgearNodesIndexes must hold at least four entries. Each bound node's
                    // Tag points back to its switch control.
                    var nodeIndex = czgSwitchControl.SwitchgearNodesIndexes[vn];
                    LN sn;
                    if (nodeIndex >= 0 && nodeIndex < anyLNList.Count &&
                        (sn = anyLNList[nodeIndex] as LN) != null)
                    {
                        czgSwitchControl.SwitchgearNodes[vn] = sn;
                        sn.Tag = czgSwitchControl;
                    }
                }
                // The control and interlocking nodes use the same range and type check as the
                // switchgear nodes.
                if (czgSwitchControl.ControlNodeIndex >= 0 && czgSwitchControl.ControlNodeIndex < anyLNList.Count &&
                    ((controlNode = anyLNList[czgSwitchControl.ControlNodeIndex] as LN) != null))
                {
                    czgSwitchControl.ControlNode = controlNode;
                    controlNode.Tag = czgSwitchControl;
                }
                if (czgSwitchControl.InterlockingNodeIndex >= 0 &&
                    czgSwitchControl.InterlockingNodeIndex < anyLNList.Count &&
                    ((interlockingNode = anyLNList[czgSwitchControl.InterlockingNodeIndex] as LN) !=
                     null))
                {
                    czgSwitchControl.InterlockingNode = interlockingNode;
                    interlockingNode.Tag = czgSwitchControl;
                }
            }
        }
    }
}
