/*
 * Models one MMS server connection in the IEC 61850 project tree. It holds the connection
 * endpoint, OSI selectors, timing intervals and report-setting switches, most of them in Parameter
 * objects exposed through typed pass-through properties. An instance can be built with defaults or
 * seeded from a parsed IED. UpdateProperties publishes a subset of the values as editable entries
 * whose setter callbacks report success as a bool. Save writes an IED element that Load reads back
 * by the same attribute names, and both recurse into MMS_LD children, so the IED and its logical
 * devices round-trip through one XML subtree.
 */
#region

using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Properties;
using MementoMaster.Classes;
using System.Linq;
using System.Xml;
using IEC61850.Cid;
#endregion

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Save writes out only sub-elements of type MMS_LD, each nested inside the IED element.
    /// </summary>
    public class MMS_IED : BaseElement61850
    {


        #region Swtiches : ServiceSettingsEnum

        /// <summary>
        /// Seven report-setting switches, each starting at Fix. They are plain auto-properties
        /// rather than Parameters and have no entry in UpdateProperties. They travel only through
        /// Save and Load, under attribute names with a lower-case first letter such as
        /// intgPdRSType.
        /// </summary>
        public IEC61850.CidEnums.ServiceSettingsEnum IntgPdRSType { get; set; } = IEC61850.CidEnums.ServiceSettingsEnum.Fix;
        public IEC61850.CidEnums.ServiceSettingsEnum OptFieldsRSType { get; set; } = IEC61850.CidEnums.ServiceSettingsEnum.Fix;
        public IEC61850.CidEnums.ServiceSettingsEnum TrgOpsRSType { get; set; } = IEC61850.CidEnums.ServiceSettingsEnum.Fix;
        public IEC61850.CidEnums.ServiceSettingsEnum BufTimeRSType { get; set; } = IEC61850.CidEnums.ServiceSettingsEnum.Fix;
        public IEC61850.CidEnums.ServiceSettingsEnum CBNameRSType { get; set; } = IEC61850.CidEnums.ServiceSettingsEnum.Fix;
        public IEC61850.CidEnums.ServiceSettingsEnum DatSetRSType { get; set; } = IEC61850.CidEnums.ServiceSettingsEnum.Fix;
        public IEC61850.CidEnums.ServiceSettingsEnum RptIDRSType { get; set; } = IEC61850.CidEnums.ServiceSettingsEnum.Fix;


        #endregion

        #region Parameters

        /// <summary>
        /// Backing stores for the typed properties below. Each is created in the parameterless
        /// constructor, which the IED-based constructor also runs first.
        /// </summary>
        public Parameter<string> IPAddressParam;
        public Parameter<bool> IsEnabledParam;
        public Parameter<int> ServerPortParam;
        public Parameter<int> SocketRecvTimeoutParam;
        /// <summary>
        /// The selectors are unsigned: transport and session are 16-bit and presentation is 32-bit.
        /// The unboxing casts in UpdateProperties must match these exact types.
        /// </summary>
        public Parameter<ushort> TransportSelectorParam;
        public Parameter<ushort> SessionSelectorParam;
        public Parameter<uint> PresentationSelectorParam;
        public Parameter<int> SocketSendTimeoutParam;
        public Parameter<int> ReconnectPeriodMsParam;

        public Parameter<bool> UseBinFileParam;
        public Parameter<int> WorkCycleMsParam;
        public Parameter<int> EventQueueSizeParam;
        public Parameter<bool> IsPeriodicGetNameListEnabledParam;

        public Parameter<int> GetNameListIntervalMsParam;
        public Parameter<int> RcbEnableIntervalMsParam;
        public Parameter<bool> IsRcbPeriodicGiEnabledParam;
        public Parameter<int> RcbGiIntervalMsParam;
        public Parameter<bool> IsPollingEnabledParam;

        #endregion

        #region Properties

        /// <summary>
        /// Every property in this region is a pass-through to the Value of the matching Parameter
        /// field. No range checks are made here, so, for example, ServerPort accepts any int.
        /// </summary>
        public string IpAddress
        {
            get
            {
                return IPAddressParam.Value;
            }
            set
            {
                IPAddressParam.Value = value;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return IsEnabledParam.Value;
            }
            set
            {
                IsEnabledParam.Value = value;
            }
        }

        public int ServerPort
        {
            get
            {
                return ServerPortParam.Value;
            }
            set
            {
                ServerPortParam.Value = value;
            }
        }

        public int SocketRecvTimeout
        {
            get
            {
                return SocketRecvTimeoutParam.Value;
            }
            set
            {
                SocketRecvTimeoutParam.Value = value;
            }
        }

        public ushort TransportSelector
        {
            get
            {
                return TransportSelectorParam.Value;
            }
            set
            {
                TransportSelectorParam.Value = value;
            }
        }

        public ushort SessionSelector
        {
            get
            {
                return SessionSelectorParam.Value;
            }
            set
            {
                SessionSelectorParam.Value = value;
            }
        }

        public uint PresentationSelector
        {
            get
            {
                return PresentationSelectorParam.Value;
            }
            set
            {
                PresentationSelectorParam.Value = value;
            }
        }

        public int SocketSendTimeout
        {
            get
            {
                return SocketSendTimeoutParam.Value;
            }
            set
            {
                SocketSendTimeoutParam.Value = value;
            }
        }

        public int ReconnectPeriodMs
        {
            get
            {
                return ReconnectPeriodMsParam.Value;
            }
            set
            {
                ReconnectPeriodMsParam.Value = value;
            }
        }

        /// <summary>
        /// UseBinFile, WorkCycleMs, EventQueueSize, the name-list settings, SocketSendTimeout and
        /// IsPollingEnabled are saved and loaded but get no entry in UpdateProperties.
        /// </summary>
        public bool UseBinFile
        {
            get
            {
                return UseBinFileParam.Value;
            }
            set
            {
                UseBinFileParam.Value = value;
            }
        }

        public int WorkCycleMs
        {
            get
            {
                return WorkCycleMsParam.Value;
            }
            set
            {
                WorkCycleMsParam.Value = value;
            }
        }

        public int EventQueueSize
        {
            get
            {
                return EventQueueSizeParam.Value;
            }
            set
            {
                EventQueueSizeParam.Value = value;
            }
        }

        public bool IsPeriodicGetNameListEnabled
        {
            get
            {
                return IsPeriodicGetNameListEnabledParam.Value;
            }
            set
            {
                IsPeriodicGetNameListEnabledParam.Value = value;
            }
        }

        public int GetNameListIntervalMs
        {
            get
            {
                return GetNameListIntervalMsParam.Value;
            }
            set
            {
                GetNameListIntervalMsParam.Value = value;
            }
        }

        public int RcbEnableIntervalMs
        {
            get
            {
                return RcbEnableIntervalMsParam.Value;
            }
            set
            {
                RcbEnableIntervalMsParam.Value = value;
            }
        }

        public bool IsRcbPeriodicGiEnabled
        {
            get
            {
                return IsRcbPeriodicGiEnabledParam.Value;
            }
            set
            {
                IsRcbPeriodicGiEnabledParam.Value = value;
            }
        }

        public int RcbGiIntervalMs
        {
            get
            {
                return RcbGiIntervalMsParam.Value;
            }
            set
            {
                RcbGiIntervalMsParam.Value = value;
            }
        }

        public bool IsPollingEnabled
        {
            get
            {
                return IsPollingEnabledParam.Value;
            }
            set
            {
                IsPollingEnabledParam.Value = value;
            }
        }

        #endregion

        #region BaseElement61850 Members
        /// <summary>
        /// Path is just the Name, with no parent prefix.
        /// </summary>
        public override string Path
        {
            get { return Name; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts from the defaults set by the parameterless constructor, then overrides the name
        /// and only those connection values the IED supplies in usable form. Anything null, empty
        /// or unparsable keeps its default.
        /// </summary>
        public MMS_IED(IED ied) : this()
        {
            Name = ied.Name;

            // Any non-empty string is taken as the address; null or empty keeps 127.0.0.1.
            string strProp11 = ied.GetIp();
            if (!string.IsNullOrEmpty(strProp11))
                IpAddress = strProp11;

            // The value must parse as ushort. For example, "3" gives 3, while "70000" or "0x03"
            // fails TryParse and TransportSelector stays 0. ushRedInt is reused for the session
            // selector and is read only after TryParse succeeds.
            strProp11 = ied.GetTransportSelector();
            ushort ushRedInt;
            if (!string.IsNullOrEmpty(strProp11) && ushort.TryParse(strProp11, out ushRedInt))
                TransportSelector = ushRedInt;

            strProp11 = ied.GetSessionSelector();
            if (!string.IsNullOrEmpty(strProp11) && ushort.TryParse(strProp11, out ushRedInt))
                SessionSelector = ushRedInt;

            // Parsed as ushort and widened to uint, so only 0 to 65535 is accepted here even
            // though the property itself is a uint.
            strProp11 = ied.GetPresentationSelector();
            ushort ushPresRedInt;
            if (!string.IsNullOrEmpty(strProp11) && ushort.TryParse(strProp11, out ushPresRedInt))
                PresentationSelector = ushPresRedInt;
        }

        /// <summary>
        /// Sets the node type through the base constructor, then creates each Parameter with its
        /// default: port 102, 10000 ms socket timeouts and reconnect period, a 200 ms work cycle
        /// and a 60000 ms GI interval.
        /// </summary>
        public MMS_IED() : base(Node61850Type.MMS_IED)
        {
            Name = "IED";
            IPAddressParam = CreateParameter("127.0.0.1");
            IsEnabledParam = CreateParameter(true);
            ServerPortParam = CreateParameter(102);
            SocketRecvTimeoutParam = CreateParameter(10000);
            SocketSendTimeoutParam = CreateParameter(10000);
            ReconnectPeriodMsParam = CreateParameter(10000);
            // The explicit type arguments keep these parameters at ushort, and 0u makes the
            // presentation selector a uint parameter, matching the property types.
            TransportSelectorParam = CreateParameter<ushort>(0);
            SessionSelectorParam = CreateParameter<ushort>(0);
            PresentationSelectorParam = CreateParameter(0u);

            UseBinFileParam = CreateParameter(false);
            WorkCycleMsParam = CreateParameter(200);
            EventQueueSizeParam = CreateParameter(32768);
            IsPeriodicGetNameListEnabledParam = CreateParameter(true);

            GetNameListIntervalMsParam = CreateParameter(15000);
            RcbEnableIntervalMsParam = CreateParameter(10000);
            IsRcbPeriodicGiEnabledParam = CreateParameter(true);
            RcbGiIntervalMsParam = CreateParameter(60000);
            IsPollingEnabledParam = CreateParameter(false);

            // Must run after the Parameters exist, because UpdateProperties evaluates expressions
            // such as IsEnabled.GetType() immediately, and those read the Parameter values.
            UpdateProperties();
        }

        #endregion

        /// <summary>
        /// Registers the editable entries, each with a getter that reads the live value and a
        /// setter callback that returns false when the incoming object cannot be applied.
        /// base.UpdateProperties runs first, so the entries added here and the final Path removal
        /// act on whatever the base registered.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();

            // The value type given to each entry comes from the current value's GetType(), for
            // example typeof(string) for Name, so Name must be non-null when this runs.
            AddReplaceProperty(new PropParameter(this, Resources.MMS_IED_NameProperty_name,
                o =>
                {
                    try
                    {
                        // A cast that does not match the boxed type throws and is turned into a
                        // false result, for example when an int is passed for Name.
                        Name = (string)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => Name,
                Name.GetType(), false)
            {
                Category = Resources.MMS_IED_Main_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_IED_IsEnabledProperty_Name,
                o =>
                {
                    try
                    {
                        IsEnabled = (bool)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => IsEnabled,
                IsEnabled.GetType(), false)
            {
                Category = Resources.MMS_IED_Main_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_IED_IpAddressProperty_name,
                o =>
                {
                    try
                    {
                        System.Net.IPAddress ip;
                        // Only text accepted by IPAddress.TryParse changes IpAddress, and it is
                        // stored in normalized form: "0:0:0:0:0:0:0:1" becomes "::1". A non-string
                        // argument throws on the cast and yields false.
                        if (System.Net.IPAddress.TryParse((string)o, out ip))
                            IpAddress = ip.ToString();
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => IpAddress,
                IpAddress.GetType(), false)
            {
                Category = Resources.MMS_IED_Main_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_IED_ServerPortProperty_name,
                o =>
                {
                    try
                    {
                        // Unboxing needs the exact type. A boxed long or the string "102" throws
                        // InvalidCastException here, so the callback returns false and ServerPort
                        // is unchanged.
                        ServerPort = (int)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => ServerPort,
                ServerPort.GetType(), false)
            {
                // Entries are split between the Main and Extended categories. The report GI
                // settings sit in Main alongside the name, the enable flag and the address.
                Category = Resources.MMS_IED_Extended_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_IED_ReconnectPeriodMsProperty_Name,
                o =>
                {
                    try
                    {
                        ReconnectPeriodMs = (int)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => ReconnectPeriodMs,
                ReconnectPeriodMs.GetType(), false)
            {
                Category = Resources.MMS_IED_Extended_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_IED_RcbEnableIntervalMsProperty_Name,
                o =>
                {
                    try
                    {
                        RcbEnableIntervalMs = (int)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => RcbEnableIntervalMs,
                RcbEnableIntervalMs.GetType(), false)
            {
                Category = Resources.MMS_IED_Extended_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_IED_IsRcbPeriodicGiEnabledProperty_Name,
                o =>
                {
                    try
                    {
                        IsRcbPeriodicGiEnabled = (bool)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => IsRcbPeriodicGiEnabled,
                IsRcbPeriodicGiEnabled.GetType(), false)
            {
                Category = Resources.MMS_IED_Main_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_IED_RcbGiIntervalMsProperty_Name,
                o =>
                {
                    try
                    {
                        RcbGiIntervalMs = (int)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => RcbGiIntervalMs,
                RcbGiIntervalMs.GetType(), false)
            {
                Category = Resources.MMS_IED_Main_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_IED_SocketRecvTimeoutProperties_Name,
                o =>
                {
                    try
                    {
                        SocketRecvTimeout = (int)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => SocketRecvTimeout,
                SocketRecvTimeout.GetType(), false)
            {
                Category = Resources.MMS_IED_Extended_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_TransportSelector,
                o =>
                {
                    try
                    {
                        // A boxed int such as 5 also fails this cast, because unboxing to ushort
                        // requires a boxed ushort.
                        TransportSelector = (ushort)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => TransportSelector,
                TransportSelector.GetType(), false)
            {
                Category = Resources.MMS_IED_Extended_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_SessionSelector,
                o =>
                {
                    try
                    {
                        SessionSelector = (ushort)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => SessionSelector,
                SessionSelector.GetType(), false)
            {
                Category = Resources.MMS_IED_Extended_Category
            });

            AddReplaceProperty(new PropParameter(this, Resources.MMS_PresentationSelector,
                o =>
                {
                    try
                    {
                        // Requires a boxed uint, matching the uint Parameter created with 0u.
                        PresentationSelector = (uint)o;

                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => PresentationSelector,
                PresentationSelector.GetType(), false)
            {
                Category = Resources.MMS_IED_Extended_Category
            });

            // Removes the entry named Path after all registrations, so Path is not offered for
            // editing.
            RemoveProperty("Path");
        }

        #region PackToCid
        /// <summary>
        /// Builds a fresh CidDoi with a null argument and hands it to the PackToCid overload that
        /// takes that object, returning that overload's result as is.
        /// </summary>
        public override CidBase PackToCid()
        {
            CidDoi sr = new CidDoi(null);
            return PackToCid(sr);
        }
        #endregion

        #region Save

        /// <summary>
        /// Appends one IED element under xmlElement and writes each setting as an attribute. Each
        /// MMS_LD child then appends its own element inside it, in SubElements order. The attribute
        /// names must stay identical to those read in Load, including case, or the values fall back
        /// to Load's defaults.
        /// </summary>
        public override void Save(XmlDocument doc, XmlElement xmlElement)
        {
            XmlElement iedNode = doc.CreateElement("IED");
            xmlElement.AppendChild(iedNode);

            CidBase.AddAttr(doc, iedNode, "Name", Name);
            CidBase.AddAttr(doc, iedNode, "IPAddress", IpAddress);
            CidBase.AddAttr(doc, iedNode, "IsEnabled", IsEnabled);
            CidBase.AddAttr(doc, iedNode, "ServerPort", ServerPort);
            CidBase.AddAttr(doc, iedNode, "SocketRecvTimeout", SocketRecvTimeout);
            CidBase.AddAttr(doc, iedNode, "SocketSendTimeout", SocketSendTimeout);
            CidBase.AddAttr(doc, iedNode, "ReconnectPeriodMs", ReconnectPeriodMs);
            CidBase.AddAttr(doc, iedNode, "TransportSelector", TransportSelector);
            CidBase.AddAttr(doc, iedNode, "SessionSelector", SessionSelector);
            CidBase.AddAttr(doc, iedNode, "PresentationSelector", PresentationSelector);

            // Only the switch attributes use a lower-case first letter; Load reads them with the
            // same spelling.
            CidBase.AddAttr(doc, iedNode, "intgPdRSType", IntgPdRSType);
            CidBase.AddAttr(doc, iedNode, "optFieldsRSType", OptFieldsRSType);
            CidBase.AddAttr(doc, iedNode, "trgOpsRSType", TrgOpsRSType);
            CidBase.AddAttr(doc, iedNode, "bufTimeRSType", BufTimeRSType);
            CidBase.AddAttr(doc, iedNode, "cbNameRSType", CBNameRSType);
            CidBase.AddAttr(doc, iedNode, "datSetRSType", DatSetRSType);
            CidBase.AddAttr(doc, iedNode, "rptIDRSType", RptIDRSType);
            CidBase.AddAttr(doc, iedNode, "UseBinFile", UseBinFile);
            CidBase.AddAttr(doc, iedNode, "WorkCycleMs", WorkCycleMs);
            CidBase.AddAttr(doc, iedNode, "EventQueueSize", EventQueueSize);
            CidBase.AddAttr(doc, iedNode, "IsPeriodicGetNameListEnabled", IsPeriodicGetNameListEnabled);
            CidBase.AddAttr(doc, iedNode, "GetNameListIntervalMs", GetNameListIntervalMs);
            CidBase.AddAttr(doc, iedNode, "RcbEnableIntervalMs", RcbEnableIntervalMs);
            CidBase.AddAttr(doc, iedNode, "IsRcbPeriodicGiEnabled", IsRcbPeriodicGiEnabled);
            CidBase.AddAttr(doc, iedNode, "RcbGiIntervalMs", RcbGiIntervalMs);
            CidBase.AddAttr(doc, iedNode, "IsPollingEnabled", IsPollingEnabled);
            // child nodes
            foreach (MMS_LD logicalDevice in SubElements.OfType<MMS_LD>())
                logicalDevice.Save(doc, iedNode);
        }

        #endregion

        #region Load

        /// <summary>
        /// Reads each attribute, using a fallback when the attribute is absent. It then builds one
        /// MMS_LD per direct child element named LD and adds it. Nothing here removes existing
        /// sub-elements first.
        /// </summary>
        public override void Load(XmlElement node)
        {
            // A missing Name becomes an empty string, not the "IED" that the constructor sets.
            Name = CidBase.GetAttrValue<string>(node, "Name", "");
            IpAddress = CidBase.GetAttrValue(node, "IPAddress", "127.0.0.1");
            IsEnabled = CidBase.GetAttrValue(node, "IsEnabled", true);
            ServerPort = CidBase.GetAttrValue(node, "ServerPort", 102);
            SocketRecvTimeout = CidBase.GetAttrValue(node, "SocketRecvTimeout", 10000);
            SocketSendTimeout = CidBase.GetAttrValue(node, "SocketSendTimeout", 10000);
            ReconnectPeriodMs = CidBase.GetAttrValue(node, "ReconnectPeriodMs", 10000);
            TransportSelector = CidBase.GetAttrValue<ushort>(node, "TransportSelector", 0);
            SessionSelector = CidBase.GetAttrValue<ushort>(node, "SessionSelector", 0);
            PresentationSelector = CidBase.GetAttrValue<uint>(node, "PresentationSelector", 0u);
            UseBinFile = CidBase.GetAttrValue(node, "UseBinFile", false);
            WorkCycleMs = CidBase.GetAttrValue(node, "WorkCycleMs", 200);
            EventQueueSize = CidBase.GetAttrValue(node, "EventQueueSize", 32768);
            IsPeriodicGetNameListEnabled = CidBase.GetAttrValue(node, "IsPeriodicGetNameListEnabled", true);
            GetNameListIntervalMs = CidBase.GetAttrValue(node, "GetNameListIntervalMs", 30000);
            RcbEnableIntervalMs = CidBase.GetAttrValue(node, "RcbEnableIntervalMs", 10000);
            IsRcbPeriodicGiEnabled = CidBase.GetAttrValue(node, "IsRcbPeriodicGiEnabled", true);
            RcbGiIntervalMs = CidBase.GetAttrValue(node, "RcbGiIntervalMs", 60000);
            IsPollingEnabled = CidBase.GetAttrValue(node, "IsPollingEnabled", true);
            // Each switch falls back to Fix when its attribute is absent.
            IntgPdRSType = CidBase.GetAttrValue<IEC61850.CidEnums.ServiceSettingsEnum>(node, "intgPdRSType", IEC61850.CidEnums.ServiceSettingsEnum.Fix);
            OptFieldsRSType = CidBase.GetAttrValue<IEC61850.CidEnums.ServiceSettingsEnum>(node, "optFieldsRSType", IEC61850.CidEnums.ServiceSettingsEnum.Fix);
            TrgOpsRSType = CidBase.GetAttrValue<IEC61850.CidEnums.ServiceSettingsEnum>(node, "trgOpsRSType", IEC61850.CidEnums.ServiceSettingsEnum.Fix);
            BufTimeRSType = CidBase.GetAttrValue<IEC61850.CidEnums.ServiceSettingsEnum>(node, "bufTimeRSType", IEC61850.CidEnums.ServiceSettingsEnum.Fix);
            CBNameRSType = CidBase.GetAttrValue<IEC61850.CidEnums.ServiceSettingsEnum>(node, "cbNameRSType", IEC61850.CidEnums.ServiceSettingsEnum.Fix);
            DatSetRSType = CidBase.GetAttrValue<IEC61850.CidEnums.ServiceSettingsEnum>(node, "datSetRSType", IEC61850.CidEnums.ServiceSettingsEnum.Fix);
            RptIDRSType = CidBase.GetAttrValue<IEC61850.CidEnums.ServiceSettingsEnum>(node, "rptIDRSType", IEC61850.CidEnums.ServiceSettingsEnum.Fix);

            // child nodes 
            foreach (XmlElement attrLDNode in node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "LD"))
            {
                // Only direct element children named exactly LD reach here. Each one gets a fresh
                // MMS_LD that is loaded before it is attached, and the MMS_LD constructor has
                // already added that device's own reports folder.
                MMS_LD ld = new MMS_LD();
                ld.Load(attrLDNode);
                AddElement(ld);
            }
        }
        #endregion
    }

}
