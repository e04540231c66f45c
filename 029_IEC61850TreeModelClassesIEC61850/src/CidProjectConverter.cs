#region using

using IEC61850.Cid;
using IEC61850.CidEnums;
using IEC61850.Extentions;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;

#endregion

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Maps parsed configuration-file nodes to editable tree elements and hands whole device
    /// containers to the ICD generator for writing back.
    /// </summary>
    public static class CidProjectConverter
    {
        /// <summary>
        /// Extracts the whole subtree first and links inner objects only afterwards, so that
        /// linking sees every element at once. Calling ExtractElement directly leaves references
        /// unlinked.
        /// </summary>
        public static BaseElement61850 ConvertProject(CidBase cidElement, bool genByTemplate = false)
        {
            BaseElement61850 element = ExtractElement(cidElement, genByTemplate);
            IEC61850StructureBuilder.LinkInnerObjects(element);

            return element;
        }

        /// <summary>
        /// Recursive mapping from one file node to one tree element. Returns null for a null input,
        /// an undefined or unknown node type, and a voltage-mapping private. The switch picks the
        /// factory, and the shared tail then converts and attaches the children.
        /// </summary>
        public static BaseElement61850 ExtractElement(CidBase cidElement, bool genByTemplate = false)
        {
            BaseElement61850 elem;

            if (cidElement == null)
                return null;

            // Cases that return straight from the switch skip the shared child loop at the end.
            // Their factories are expected to build their own children, so moving one of them to
            // break would add every child twice.
            switch (cidElement.NodeType)
            {
                case CidNodeTypes.CidNTCommunication:
                    elem = Communication.GetCommunication((CidCommunication) cidElement);
                    break;
                case CidNodeTypes.CidNTSubNetwork:
                    elem = SubNetwork.GetSubNetwork((CidSubNetwork) cidElement);
                    break;
                case CidNodeTypes.CidNTDevContainer:
                    // The device container is built with a null first argument, so it has no tree
                    // parent here. The parent is set when the result is attached by AddElement.
                    elem = DevContainer.GetDevContainer(null, (Cid) cidElement);
                    break;
                case CidNodeTypes.CidNTHeader:
                    elem = Header.GetHeader((CidHeader) cidElement);
                    break;
                // History items return early, so their file children are never converted by this
                // loop.
                case CidNodeTypes.CidNTHitem:
                    elem = Hitem.GetHitem((CidHItem) cidElement);
                    return elem;
                case CidNodeTypes.CidNTHistory:
                    elem = History.GetHistory((CidHistory) cidElement);
                    break;
                case CidNodeTypes.CidNTIED:
                    // IED, logical device, LN0 and LN all take genByTemplate and return early.
                    // Their factories must pass the flag down to the children themselves.
                    elem = IED.GetIed((CidIed) cidElement, genByTemplate);
                    return elem;
                case CidNodeTypes.CidNTAp:
                    elem = AP.GetAp((CidAccessPoint) cidElement);
                    break;
                case CidNodeTypes.CidNTServer:
                    elem = Server.GetServer((CidServer) cidElement);
                    break;
                case CidNodeTypes.CidNTServerAt:
                    elem = ServerAt.GetServerAt((CidServerAt) cidElement);
                    break;
                case CidNodeTypes.CidNTLDevice:
                    elem = LogicalDevice.GetLogicalDevice((CidLDevice) cidElement, genByTemplate);
                    return elem;
                case CidNodeTypes.CidNTLN0:
                    elem = LN0.GetLN0((CidLn0) cidElement, genByTemplate);
                    return elem;
                case CidNodeTypes.CidNTLN:
                    elem = LN.GetLN((CidLn) cidElement, genByTemplate);
                    return elem;
                case CidNodeTypes.CidNTDataSet:
                    elem = DS.GetDS((CidDataSet) cidElement);
                    break;
                case CidNodeTypes.CidNTFcda:
                    elem = FCDA.GetFCDA((CidFcda) cidElement);
                    break;
                case CidNodeTypes.CidNTFCCB:
                    elem = FCCB.GetFCCB((CidFccb) cidElement);
                    break;
                case CidNodeTypes.CidNTGseControl:
                    elem = GseControl.GetGseControl((CidGseControl) cidElement);
                    break;
                case CidNodeTypes.CidNTSampledValueControl:
                    elem = SVControl.GetSvControl((CidSampledValueControl) cidElement);
                    break;
                case CidNodeTypes.CidNTSettingControl:
                    elem = SettingControl.GetSettingControl((CidSettingControl) cidElement);
                    break;
                case CidNodeTypes.CidNTReportControl:
                    elem = Report.GetReportControl((CidReportControl) cidElement);
                    break;
                case CidNodeTypes.CidNTRptEnabled:
                    elem = RptEnabled.GetRptEnabled((CidRptEnabled) cidElement);
                    break;
                case CidNodeTypes.CidNTInputs:
                    elem = Inputs.GetInputs((CidInputs) cidElement);
                    break;
                case CidNodeTypes.CidNTExtRef:
                    elem = ExtRef.GetExtRef((CidExtRef) cidElement);
                    break;
                case CidNodeTypes.CidNTBitRate:
                    elem = BitRate.GetBitRate((CidBitRate) cidElement);
                    break;
                case CidNodeTypes.CidNTConnectedAp:
                    elem = ConnectedAP.GetConnectedAP((CidConnectedAp) cidElement);
                    break;
                // The same file node type P becomes a different tree class depending on its
                // parent. Under a physical connection it becomes P_PhysConn, and elsewhere it
                // becomes P. This reads cidElement.Parent, so a P node with a null Parent throws
                // here.
                case CidNodeTypes.CidNTP:
                    elem = cidElement.Parent.NodeType == CidNodeTypes.CidNTPhysConnType
                        ? (BaseElement61850) P_PhysConn.GetP((CidP) cidElement)
                        : P.GetP((CidP) cidElement);
                    break;
                case CidNodeTypes.CidNTPhysConn:
                    elem = PhysConn.GetPhysConn((CidPhysConn) cidElement);
                    break;
                case CidNodeTypes.CidNTAddress:
                    elem = Address.GetAddres((CidAddress) cidElement);
                    break;
                case CidNodeTypes.CidNTSMV:
                    elem = SMV.GetSMV((CidSmv) cidElement);
                    break;
                case CidNodeTypes.CidNTGSE:
                    elem = GSE.GetGSE((CidGse) cidElement);
                    break;
                case CidNodeTypes.CidNTMinTime:
                    elem = MinTime.GetMinTime((CidDurationInMilliSec) cidElement);
                    break;
                case CidNodeTypes.CidNTMaxTime:
                    elem = MaxTime.GetMaxTime((CidDurationInMilliSec) cidElement);
                    break;
                case CidNodeTypes.CidNTOptFields:
                    elem = OptFields.GetOptFields((CidOptFields) cidElement);
                    break;
                case CidNodeTypes.CidNTLogControl:
                    elem = LogControl.GetLogControl((CidLogControl) cidElement);
                    break;
                case CidNodeTypes.CidNTTrgOps:
                    elem = TrgOps.GetTrgOps((CidTrgOps) cidElement);
                    break;
                case CidNodeTypes.CidNTClientLN:
                    elem = ClientLN.GetClientLn((CidClientLN) cidElement);
                    break;
                // Voltage-mapping privates, and nodes of this type that are not CidPrivate, yield
                // null and drop their whole subtree. The parent still receives that null through
                // AddElement below.
                case CidNodeTypes.CidNTPrivate:
                {
                    CidPrivate privatrelem = cidElement as CidPrivate;
                    if (privatrelem != null && privatrelem.type != PrivateTypes.SclVoltageMapping)
                        elem = Private.GetPrivate(privatrelem);
                    else
                        return null;
                }
                    break;
                case CidNodeTypes.CidNTAssociation:
                    elem = Association.GetAssociation((CidAssociation) cidElement);
                    break;
                case CidNodeTypes.CidNTServices:
                    elem = Services.GetServices((CidServices) cidElement);
                    break;
                case CidNodeTypes.CidNTAuthentication:
                    elem = Authentication.GetAuthentication((CidAuthentication) cidElement);
                    break;
                // Several file node types share one service class, and the Node61850Type argument
                // is what tells them apart in the tree. A generic ServiceWithOptionalMax is always
                // tagged DynAssociation.
                case CidNodeTypes.CidNTServiceWithOptionalMax:
                    elem = ServiceWithOptionalMax.GeServiceWithOptionalMax(
                        (CidServiceWithOptionalMax) cidElement, Node61850Type.DynAssociation);
                    break;
                case CidNodeTypes.CidNTSettingGroups:
                    elem = SettingGroups.GetSettingGroups((CidSettingGroups) cidElement);
                    break;
                // ServiceYesNo nodes are told apart only by the type passed in, for example SGEdit
                // versus ConfSG. The matching case must be kept when a new yes/no service is
                // added.
                case CidNodeTypes.CidNTServiceYesNo:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.SGEdit);
                    break;
                case CidNodeTypes.CidNTConfSG:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.ConfSG);
                    break;
                case CidNodeTypes.CidNTGetDirectory:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.GetDirectory);
                    break;
                case CidNodeTypes.CidNTGetDataObjectDefinition:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement,
                        Node61850Type.GetDataObjectDefinition);
                    break;
                case CidNodeTypes.CidNTDataObjectDirectory:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.DataObjectDirectory);
                    break;
                case CidNodeTypes.CidNTGetDataSetValue:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.GetDataSetValue);
                    break;
                case CidNodeTypes.CidNTSetDataSetValue:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.SetDataSetValue);
                    break;
                case CidNodeTypes.CidNTDataSetDirectory:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.DataSetDirectory);
                    break;
                case CidNodeTypes.CidNTConfDataSet:
                    elem = ServiceForConfDataSet.GetServiceForConfDataSet((CidServiceForConfDataSet) cidElement,
                        Node61850Type.ConfDataSet);
                    break;
                case CidNodeTypes.CidNTDynDataSet:
                    elem =
                        ServiceWithMaxAndMaxAttributes.GetServiceWithMaxAndMaxAttributes(
                            (CidServiceWithMaxAndMaxAttributes) cidElement, Node61850Type.DynDataSet);
                    break;
                case CidNodeTypes.CidNTReadWrite:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.ReadWrite);
                    break;
                case CidNodeTypes.CidNTTimerActivatedControl:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement,
                        Node61850Type.TimerActivatedControl);
                    break;
                case CidNodeTypes.CidNTConfReportControl:
                    elem =
                        ServiceConfReportControl.GetServiceConfReportControl(
                            (CidServiceConfReportControl) cidElement, Node61850Type.ConfReportControl);
                    break;
                case CidNodeTypes.CidNTGetCBValues:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.GetCBValues);
                    break;
                case CidNodeTypes.CidNTConfLogControl:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement,
                        Node61850Type.ConfLogControl);
                    break;
                case CidNodeTypes.CidNTReportSettings:
                    elem = ReportSettings.GetReportSettings((CidReportSettings) cidElement);
                    break;
                case CidNodeTypes.CidNTLogSettings:
                    elem = LogSettings.GetLogSettings((CidLogSettings) cidElement);
                    break;
                case CidNodeTypes.CidNTGSESettings:
                    elem = GSESettings.GetGSESettings((CidGSESettings) cidElement);
                    break;
                case CidNodeTypes.CidNTSMVSettings:
                    elem = SMVSettings.GetSMVSettings((CidSMVSettings) cidElement);
                    break;
                case CidNodeTypes.CidNTGSEDir:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.GSEDir);
                    break;
                case CidNodeTypes.CidNTGOOSE:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement, Node61850Type.GOOSE);
                    break;
                case CidNodeTypes.CidNTGSSE:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement, Node61850Type.GSSE);
                    break;
                case CidNodeTypes.CidNTSMVsc:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement, Node61850Type.SMVsc);
                    break;
                case CidNodeTypes.CidNTFileHandling:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.FileHandling);
                    break;
                case CidNodeTypes.CidNTConfLNs:
                    elem = ConfLNs.GetConfLNs((CidConfLNs) cidElement);
                    break;
                case CidNodeTypes.CidNTClientServices:
                    elem = ClientServices.GetClientServices((CidClientServices) cidElement);
                    break;
                case CidNodeTypes.CidNTConfLdName:
                    elem = ServiceYesNo.GetServiceYesNo((CidServiceYesNo) cidElement, Node61850Type.ConfLdName);
                    break;
                case CidNodeTypes.CidNTSupSubscription:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement,
                        Node61850Type.SupSubscription);
                    break;
                case CidNodeTypes.CidNTConfSigRef:
                    elem = ServiceWithMax.GetServiceWithMax((CidServiceWithMax) cidElement, Node61850Type.ConfSigRef);
                    break;
                case CidNodeTypes.CidNTGoosePublisher:                
                    elem = GoosePublisher.GetGoosePublisher((CidGoosePublisher) cidElement);
                    break;
                case CidNodeTypes.CidNTGoOutMsg:
                    elem = GooseOutMsg.GetGooseOutMsg((CidGooseOutMsg) cidElement);
                    break;
                case CidNodeTypes.CidNTGoosesubscriber:
                    elem = GooseSubscriber.GetGooseSubscriber((CidGooseSubscriber) cidElement);
                    break;
                case CidNodeTypes.CidNTGoInMsg:
                    elem = GooseInMsg.GetGooseInMsg((CidGooseInMsg) cidElement);
                    break;
                case CidNodeTypes.CidNTGoInMsgItem:
                    elem = GooseInMsgItem.GetGooseInMsgItem((CidGooseInMsgItem) cidElement);
                    break;
                case CidNodeTypes.CidNTDataSetList:
                    elem = DataSetList.GetDataSetList((CidDataSetList)cidElement);
                    break;
                case CidNodeTypes.CidNTDataSetPrivate:
                    elem = DataSetPrivate.GetDataSetPrivate((CidDataSetPrivate)cidElement);
                    break;
                case CidNodeTypes.CidNTDataSetItem:
                    elem = DataSetItem.GetDataSetItem((CidDataSetItem)cidElement);
                    break;
                case CidNodeTypes.CidNTSignal:
                    elem = Signal.GetSignal((CidSignal)cidElement);
                    break;
                case CidNodeTypes.CidNTControlPrivate:
                    elem = ControlPrivate.GetControlPrivate((CidControlPrivate)cidElement);
                    break;
                // NotDefined and any unlisted type return null without visiting their children, so
                // unknown subtrees are dropped silently.
                case CidNodeTypes.CidNTNotDefined:
                default:
                    return null;
            }

            // Every child is passed to AddElement, including the null results for skipped nodes.
            // The flag is passed on so that template generation reaches the nested IEDs, devices
            // and LNs.
            cidElement.Childs.ForEach(x => elem.AddElement(ExtractElement(x, genByTemplate)));

            return elem;
        }

        /// <summary>
        /// Packing goes through the ICD generator for a whole DevContainer, not through
        /// ExtractElement in reverse.
        /// </summary>
        public static CidBase PackElement(DevContainer element)
        {
            return ICDFileGenerator.GenerateICD(element);
        }
    }
}
