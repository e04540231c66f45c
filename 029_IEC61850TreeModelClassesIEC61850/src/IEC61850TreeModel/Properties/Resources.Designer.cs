namespace IEC61850TreeModel.Properties {
    // Strongly typed resources of this assembly; the texts are in Resources.resx beside this file.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("IEC61850TreeModel.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to APPID (dec).
        /// </summary>
        internal static string GooseInMsg_Propertie_appId_dec_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Propertie_appId_dec_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to APPID (hex).
        /// </summary>
        internal static string GooseInMsg_Propertie_appId_hex_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Propertie_appId_hex_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Control block reference.
        /// </summary>
        internal static string GooseInMsg_Properties_CBRef_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Properties_CBRef_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration revision.
        /// </summary>
        internal static string GooseInMsg_Properties_ConfRev_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Properties_ConfRev_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data set reference.
        /// </summary>
        internal static string GooseInMsg_Properties_DSref_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Properties_DSref_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to GOOSE ID.
        /// </summary>
        internal static string GooseInMsg_Properties_GooseId_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Properties_GooseId_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MAC address.
        /// </summary>
        internal static string GooseInMsg_Properties_MAC_Address_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Properties_MAC_Address_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Behaviour when no data.
        /// </summary>
        internal static string GooseInMsg_Properties_noDataBeh_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Properties_noDataBeh_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fixed length encoding.
        /// </summary>
        internal static string GooseInMsg_Properties_useFixedLengthEncoding_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Properties_useFixedLengthEncoding_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use VLAN.
        /// </summary>
        internal static string GooseInMsg_Properties_useVlan_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Properties_useVlan_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VLAN ID.
        /// </summary>
        internal static string GooseInMsg_Properties_valnId_Text {
            get {
                return ResourceManager.GetString("GooseInMsg_Properties_valnId_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while linking the inner objects of the IEC 61850 structure.
        /// </summary>
        internal static string IEC61850StructureBuilder_LinkInnerObjects_ErrorMsg {
            get {
                return ResourceManager.GetString("IEC61850StructureBuilder_LinkInnerObjects_ErrorMsg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string LogicalDevice_DescProperty_Name {
            get {
                return ResourceManager.GetString("LogicalDevice_DescProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        internal static string LogicalDevice_PathProperty_Name {
            get {
                return ResourceManager.GetString("LogicalDevice_PathProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element type.
        /// </summary>
        internal static string LogicalDevice_TypeElementProperty_Name {
            get {
                return ResourceManager.GetString("LogicalDevice_TypeElementProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data set settings.
        /// </summary>
        internal static string MMS_DS_DataSetSettingsCategory_Name {
            get {
                return ResourceManager.GetString("MMS_DS_DataSetSettingsCategory_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Buffered.
        /// </summary>
        internal static string MMS_DS_MmsReportBufferedProperty_Name {
            get {
                return ResourceManager.GetString("MMS_DS_MmsReportBufferedProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report name.
        /// </summary>
        internal static string MMS_DS_MmsReportNameProperty_Name {
            get {
                return ResourceManager.GetString("MMS_DS_MmsReportNameProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report path.
        /// </summary>
        internal static string MMS_DS_MmsReportPathProperty_Name {
            get {
                return ResourceManager.GetString("MMS_DS_MmsReportPathProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report settings.
        /// </summary>
        internal static string MMS_DS_MmsReportSettingsCategory_Name {
            get {
                return ResourceManager.GetString("MMS_DS_MmsReportSettingsCategory_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string MMS_DS_NameProperty_Name {
            get {
                return ResourceManager.GetString("MMS_DS_NameProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data buffering time, ms.
        /// </summary>
        internal static string MMS_DataBuffTime {
            get {
                return ResourceManager.GetString("MMS_DataBuffTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Extended.
        /// </summary>
        internal static string MMS_IED_Extended_Category {
            get {
                return ResourceManager.GetString("MMS_IED_Extended_Category", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IP address.
        /// </summary>
        internal static string MMS_IED_IpAddressProperty_name {
            get {
                return ResourceManager.GetString("MMS_IED_IpAddressProperty_name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        internal static string MMS_IED_IsEnabledProperty_Name {
            get {
                return ResourceManager.GetString("MMS_IED_IsEnabledProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Periodic general interrogation of reports.
        /// </summary>
        internal static string MMS_IED_IsRcbPeriodicGiEnabledProperty_Name {
            get {
                return ResourceManager.GetString("MMS_IED_IsRcbPeriodicGiEnabledProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Main.
        /// </summary>
        internal static string MMS_IED_Main_Category {
            get {
                return ResourceManager.GetString("MMS_IED_Main_Category", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string MMS_IED_NameProperty_name {
            get {
                return ResourceManager.GetString("MMS_IED_NameProperty_name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report enable interval, ms.
        /// </summary>
        internal static string MMS_IED_RcbEnableIntervalMsProperty_Name {
            get {
                return ResourceManager.GetString("MMS_IED_RcbEnableIntervalMsProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to General interrogation interval, ms.
        /// </summary>
        internal static string MMS_IED_RcbGiIntervalMsProperty_Name {
            get {
                return ResourceManager.GetString("MMS_IED_RcbGiIntervalMsProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reconnect period, ms.
        /// </summary>
        internal static string MMS_IED_ReconnectPeriodMsProperty_Name {
            get {
                return ResourceManager.GetString("MMS_IED_ReconnectPeriodMsProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server port.
        /// </summary>
        internal static string MMS_IED_ServerPortProperty_name {
            get {
                return ResourceManager.GetString("MMS_IED_ServerPortProperty_name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Socket receive timeout, ms.
        /// </summary>
        internal static string MMS_IED_SocketRecvTimeoutProperties_Name {
            get {
                return ResourceManager.GetString("MMS_IED_SocketRecvTimeoutProperties_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Instance.
        /// </summary>
        internal static string MMS_LD_InstProperty_Name {
            get {
                return ResourceManager.GetString("MMS_LD_InstProperty_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Presentation selector.
        /// </summary>
        internal static string MMS_PresentationSelector {
            get {
                return ResourceManager.GetString("MMS_PresentationSelector", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send period, ms.
        /// </summary>
        internal static string MMS_SendPeriod {
            get {
                return ResourceManager.GetString("MMS_SendPeriod", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session selector.
        /// </summary>
        internal static string MMS_SessionSelector {
            get {
                return ResourceManager.GetString("MMS_SessionSelector", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transport selector.
        /// </summary>
        internal static string MMS_TransportSelector {
            get {
                return ResourceManager.GetString("MMS_TransportSelector", resourceCulture);
            }
        }
    }
}
