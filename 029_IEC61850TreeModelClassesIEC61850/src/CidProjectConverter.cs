/*
 * Turns a parsed CID node tree (CidBase objects) into the project's BaseElement61850 model, and
 * hands a DevContainer back to the ICD generator for the reverse direction. ConvertProject calls
 * ExtractElement on the root and then calls IEC61850StructureBuilder.LinkInnerObjects once on the
 * finished tree. ExtractElement switches on each node's NodeType and calls the matching class's
 * static factory. For most types it then converts every CID child recursively, depth-first, and
 * attaches the results in child order. The class is static and keeps no state, so the only thing
 * shared between calls is the genByTemplate flag passed down the recursion.
 */
#region using

using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;

#endregion

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public static class CidProjectConverter
    {
        /// <summary>
        /// Entry point for converting a whole tree. genByTemplate is passed unchanged to every
        /// level, but only the IED, LDevice, LN0 and LN factories take it. A null root, or a root
        /// of an unhandled type, gives a null element, and that null is still passed to
        /// LinkInnerObjects.
        /// </summary>
        public static BaseElement61850 ConvertProject(CidBase cidElement, bool genByTemplate = false)
        {
            BaseElement61850 element = ExtractElement(cidElement, genByTemplate);
            // Runs only after ExtractElement has returned, so the linker works on the complete
            // tree rather than on a partly built one.
            IEC61850StructureBuilder.LinkInnerObjects(element);

            return element;
        }

        /// <summary>
        /// Converts one node and, unless its case returns early, all of its descendants. Cases that
        /// end in "break" fall through to the child loop after the switch. Cases that end in
        /// "return" hand back the factory result without this method visiting the CID children.
        /// </summary>
        public static BaseElement61850 ExtractElement(CidBase cidElement, bool genByTemplate = false)
        {
            BaseElement61850 elem;

            // Checked before NodeType is read, so a null input returns null instead of throwing.
            if (cidElement == null)
                return null;

            switch (cidElement.NodeType)
            {
                case CidNodeTypes.Communication:
                    elem = Communication.GetCommunication((CidCommunication) cidElement);
                    break;
                case CidNodeTypes.SubNetwork:
                    elem = SubNetwork.GetSubNetwork((CidSubNetwork) cidElement);
                    break;
                case CidNodeTypes.CID:
                    elem = DevContainer.GetDevContainer(null, (Cid) cidElement);
                    break;
                case CidNodeTypes.Header:
                    elem = Header.GetHeader((CidHeader) cidElement);
                    break;
                case CidNodeTypes.HItem:
                    elem = Hitem.GetHitem((CidHItem) cidElement);
                    // HItem returns here, so this method never walks the CID children of an HItem
                    // node.
                    return elem;
                case CidNodeTypes.History:
                    elem = History.GetHistory((CidHistory) cidElement);
                    break;
                case CidNodeTypes.IED:
                    // IED, LDevice, LN0 and LN all return right after their factory call and skip
                    // the child loop below. Only these four factories receive genByTemplate.
                    elem = IED.GetIed((CidIed) cidElement, genByTemplate);
                    return elem;
                case CidNodeTypes.AccessPoint:
                    elem = AP.GetAp((CidAccessPoint) cidElement);
                    break;
                case CidNodeTypes.Server:
                    elem = Server.GetServer((CidServer) cidElement);
                    break;
                case CidNodeTypes.ServerAt:
                    elem = ServerAt.GetServerAt((CidServerAt) cidElement);
                    break;
                case CidNodeTypes.LDevice:
                    elem = LogicalDevice.GetLogicalDevice((CidLDevice) cidElement, genByTemplate);
                    return elem;
                case CidNodeTypes.LN0:
                    elem = LN0.GetLN0((CidLn0) cidElement, genByTemplate);
                    return elem;
                case CidNodeTypes.LN:
                    elem = LN.GetLN((CidLn) cidElement, genByTemplate);
                    return elem;
                case CidNodeTypes.DataSet:
                    elem = DS.GetDS((CidDataSet) cidElement);
                    break;
                case CidNodeTypes.FCDA:
                    elem = FCDA.GetFCDA((CidFcda) cidElement);
                    break;
                case CidNodeTypes.FCCB:
                    elem = FCCB.GetFCCB((CidFccb) cidElement);
                    break;
                case CidNodeTypes.GSEControl:
                    elem = GseControl.GetGseControl((CidGseControl) cidElement);
                    break;
                case CidNodeTypes.SampledValueControl:
                    elem = SVControl.GetSvControl((CidSampledValueControl) cidElement);
                    break;
                case CidNodeTypes.SettingControl:
                    elem = SettingControl.GetSettingControl((CidSettingControl) cidElement);
                    break;
                case CidNodeTypes.ReportControl:
                    elem = Report.GetReportControl((CidReportControl) cidElement);
                    break;
                case CidNodeTypes.RptEnabled:
                    elem = RptEnabled.GetRptEnabled((CidRptEnabled) cidElement);
                    break;
                case CidNodeTypes.Inputs:
                    elem = Inputs.GetInputs((CidInputs) cidElement);
                    break;
                case CidNodeTypes.ExtRef:
                    elem = ExtRef.GetExtRef((CidExtRef) cidElement);
                    break;
                case CidNodeTypes.BitRate:
                    elem = BitRate.GetBitRate((CidBitRate) cidElement);
                    break;
                case CidNodeTypes.ConnectedAP:
                    elem = ConnectedAP.GetConnectedAP((CidConnectedAp) cidElement);
                    break;
                // The same CID type maps to two model classes depending on the parent: under a
                // PhysConn it becomes P_PhysConn, anywhere else it becomes P. The cast to
                // BaseElement61850 gives both branches of the conditional one common type. This
                // line reads cidElement.Parent, so a P node needs a non-null parent.
                case CidNodeTypes.P:
                    elem = cidElement.Parent.NodeType == CidNodeTypes.PhysConn
                        ? (BaseElement61850) P_PhysConn.GetP((CidP) cidElement)
                        : P.GetP((CidP) cidElement);
                    break;
                case CidNodeTypes.PhysConn:
                    elem = PhysConn.GetPhysConn((CidPhysConn) cidElement);
                    break;
                case CidNodeTypes.Address:
                    elem = Address.GetAddres((CidAddress) cidElement);
                    break;
                case CidNodeTypes.SMV:
                    elem = SMV.GetSMV((CidSmv) cidElement);
                    break;
                case CidNodeTypes.GSE:
                    elem = GSE.GetGSE((CidGse) cidElement);
                    break;
                case CidNodeTypes.MinTime:
                    elem = MinTime.GetMinTime((CidDurationInMilliSec) cidElement);
                    break;
                case CidNodeTypes.MaxTime:
                    elem = MaxTime.GetMaxTime((CidDurationInMilliSec) cidElement);
                    break;
                case CidNodeTypes.OptFields:
                    elem = OptFields.GetOptFields((CidOptFields) cidElement);
                    break;
                case CidNodeTypes.LogControl:
                    elem = LogControl.GetLogControl((CidLogControl) cidElement);
                    break;
                case CidNodeTypes.TrgOps:
                    elem = TrgOps.GetTrgOps((CidTrgOps) cidElement);
                    break;
                case CidNodeTypes.ClientLN:
                    elem = ClientLN.GetClientLn((CidClientLN) cidElement);
                    break;
                case CidNodeTypes.Private:
                {
                    CidPrivate privatrelem = cidElement as CidPrivate;
                    // A Private node is converted only if it really is a CidPrivate and its type
                    // is not SclVoltageMapping. In every other case the method returns null, so
                    // the parent's loop below passes null to AddElement for that child.
                    if (privatrelem != null && privatrelem.type != PrivateTypes.SclVoltageMapping)
                        elem = Private.GetPrivate(privatrelem);
                    else
                        return null;
                }
                    break;
                case CidNodeTypes.Association:
                    elem = Association.GetAssociation((CidAssociation) cidElement);
                    break;
                case CidNodeTypes.Services:
                    elem = Services.GetServices((CidServices) cidElement);
                    break;
                case CidNodeTypes.Authentication:
                    elem = Authentication.GetAuthentication((CidAuthentication) cidElement);
                    break;
                case CidNodeTypes.DynAssociation:
                    // Service capability nodes share a few generic classes
                    // (ServiceWithOptionalMax, ServiceYesNo, ServiceWithMax and others). The
                    // Node61850Type argument is the only thing that tells the resulting elements
                    // apart. For example, SGEdit and ConfSG both become ServiceYesNo, tagged
                    // SGEdit and ConfSG respectively.
                    elem = ServiceWithOptionalMax.GeServiceWithOptionalMax(
                        (CidServiceWithOptionalMax) cidElement, Node61850Type.DynAssociation);
                    break;
                case CidNodeTypes.SettingGroups:
                    elem = SettingGroups.GetSettingGroups((CidSettingGroups) cidElement);
                    break;
                case CidNodeTypes.SGEdit:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.SGEdit);
                    break;
                case CidNodeTypes.ConfSG:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.ConfSG);
                    break;
                case CidNodeTypes.GetDirectory:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.GetDirectory);
                    break;
                case CidNodeTypes.GetDataObjectDefinition:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement,
                        Node61850Type.GetDataObjectDefinition);
                    break;
                case CidNodeTypes.DataObjectDirectory:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.DataObjectDirectory);
                    break;
                case CidNodeTypes.GetDataSetValue:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.GetDataSetValue);
                    break;
                case CidNodeTypes.SetDataSetValue:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.SetDataSetValue);
                    break;
                case CidNodeTypes.DataSetDirectory:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.DataSetDirectory);
                    break;
                case CidNodeTypes.ConfDataSet:
                    elem = ServiceForConfDataSet.GetServiceForConfDataSet((CidServiceForConfDataSet) cidElement,
                        Node61850Type.ConfDataSet);
                    break;
                case CidNodeTypes.DynDataSet:
                    elem =
                        ServiceWithMaxAndMaxAttributes.GetServiceWithMaxAndMaxAttributes(
                            (CidServiceWithMaxAndMaxAttributes) cidElement, Node61850Type.DynDataSet);
                    break;
                case CidNodeTypes.ReadWrite:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.ReadWrite);
                    break;
                case CidNodeTypes.TimerActivatedControl:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement,
                        Node61850Type.TimerActivatedControl);
                    break;
                case CidNodeTypes.ConfReportControl:
                    elem =
                        ServiceConfReportControl.GetServiceConfReportControl(
                            (CidServiceConfReportControl) cidElement, Node61850Type.ConfReportControl);
                    break;
                case CidNodeTypes.GetCBValues:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.GetCBValues);
                    break;
                case CidNodeTypes.ConfLogControl:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement,
                        Node61850Type.ConfLogControl);
                    break;
                case CidNodeTypes.ReportSettings:
                    elem = ReportSettings.GetReportSettings((CidReportSettings) cidElement);
                    break;
                case CidNodeTypes.LogSettings:
                    elem = LogSettings.GetLogSettings((CidLogSettings) cidElement);
                    break;
                case CidNodeTypes.GSESettings:
                    elem = GSESettings.GetGSESettings((CidGSESettings) cidElement);
                    break;
                case CidNodeTypes.SMVSettings:
                    elem = SMVSettings.GetSMVSettings((CidSMVSettings) cidElement);
                    break;
                case CidNodeTypes.GSEDir:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.GSEDir);
                    break;
                case CidNodeTypes.GOOSE:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement, Node61850Type.GOOSE);
                    break;
                case CidNodeTypes.GSSE:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement, Node61850Type.GSSE);
                    break;
                case CidNodeTypes.SMVsc:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement, Node61850Type.SMVsc);
                    break;
                case CidNodeTypes.FileHandling:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.FileHandling);
                    break;
                case CidNodeTypes.ConfLNs:
                    elem = ConfLNs.GetConfLNs((CidConfLNs) cidElement);
                    break;
                case CidNodeTypes.ClientServices:
                    elem = ClientServices.GetClientServices((CidClientServices) cidElement);
                    break;
                case CidNodeTypes.ConfLdName:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.ConfLdName);
                    break;
                case CidNodeTypes.SupSubscription:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement,
                        Node61850Type.SupSubscription);
                    break;
                case CidNodeTypes.ConfSigRef:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement, Node61850Type.ConfSigRef);
                    break;
                case CidNodeTypes.GoosePublisher:                
                    elem = GoosePublisher.GetGoosePublisher((CidGoosePublisher) cidElement);
                    break;
                case CidNodeTypes.GooseOutMsg:
                    elem = GooseOutMsg.GetGooseOutMsg((CidGooseOutMsg) cidElement);
                    break;
                case CidNodeTypes.GooseSubscriber:
                    elem = GooseSubscriber.GetGooseSubscriber((CidGooseSubscriber) cidElement);
                    break;
                case CidNodeTypes.GooseInMsg:
                    elem = GooseInMsg.GetGooseInMsg((CidGooseInMsg) cidElement);
                    break;
                case CidNodeTypes.GooseInMsgItem:
                    elem = GooseInMsgItem.GetGooseInMsgItem((CidGooseInMsgItem) cidElement);
                    break;
                case CidNodeTypes.DataSetList:
                    elem = DataSetList.GetDataSetList((CidDataSetList)cidElement);
                    break;
                case CidNodeTypes.DataSetPrivate:
                    elem = DataSetPrivate.GetDataSetPrivate((CidDataSetPrivate)cidElement);
                    break;
                case CidNodeTypes.DataSetItem:
                    elem = DataSetItem.GetDataSetItem((CidDataSetItem)cidElement);
                    break;
                case CidNodeTypes.Signal:
                    elem = Signal.GetSignal((CidSignal)cidElement);
                    break;
                case CidNodeTypes.ControlPrivate:
                    elem = ControlPrivate.GetControlPrivate((CidControlPrivate)cidElement);
                    break;
                // None and any NodeType not listed above return null, and the node's whole subtree
                // is dropped.
                case CidNodeTypes.None:
                default:
                    return null;
            }

            cidElement.Childs.ForEach(x => elem.AddElement(ExtractElement(x, genByTemplate)));

            return elem;
        }

        /// <summary>
        /// Reverse direction: the whole DevContainer is handed to ICDFileGenerator.GenerateICD, and
        /// its result is returned without further work.
        /// </summary>
        public static CidBase PackElement(DevContainer element)
        {
            return ICDFileGenerator.GenerateICD(element);
        }
    }
}
