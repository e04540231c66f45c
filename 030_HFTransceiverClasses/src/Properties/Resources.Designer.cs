namespace HFTransceiverClasses.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("HFTransceiverClasses.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AC2ParamVal_Fast {
            get {
                return ResourceManager.GetString("AC2ParamVal_Fast", resourceCulture);
            }
        }
        
        internal static string AC2ParamVal_Slow {
            get {
                return ResourceManager.GetString("AC2ParamVal_Slow", resourceCulture);
            }
        }
        
        internal static string AcEvent_Code0x04to0x07 {
            get {
                return ResourceManager.GetString("AcEvent_Code0x04to0x07", resourceCulture);
            }
        }
        
        internal static string AcEvent_Code0x08to0x0b {
            get {
                return ResourceManager.GetString("AcEvent_Code0x08to0x0b", resourceCulture);
            }
        }
        
        internal static string AcEvent_Code0x0c {
            get {
                return ResourceManager.GetString("AcEvent_Code0x0c", resourceCulture);
            }
        }
        
        internal static string AcEvent_Code0x10to0x13 {
            get {
                return ResourceManager.GetString("AcEvent_Code0x10to0x13", resourceCulture);
            }
        }
        
        internal static string AcEvent_Code0x14to0x17 {
            get {
                return ResourceManager.GetString("AcEvent_Code0x14to0x17", resourceCulture);
            }
        }
        
        internal static string AcEvent_Code0x18to0x1b {
            get {
                return ResourceManager.GetString("AcEvent_Code0x18to0x1b", resourceCulture);
            }
        }
        
        internal static string ACEvent_State_dB {
            get {
                return ResourceManager.GetString("ACEvent_State_dB", resourceCulture);
            }
        }
        
        internal static string CommandError {
            get {
                return ResourceManager.GetString("CommandError", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ControlButton_0x01 {
            get {
                return ResourceManager.GetString("ControlEnums_ControlButton_0x01", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ControlButton_0x02 {
            get {
                return ResourceManager.GetString("ControlEnums_ControlButton_0x02", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ControlButton_0x03 {
            get {
                return ResourceManager.GetString("ControlEnums_ControlButton_0x03", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ControlButton_0x04 {
            get {
                return ResourceManager.GetString("ControlEnums_ControlButton_0x04", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ControlButton_0x05 {
            get {
                return ResourceManager.GetString("ControlEnums_ControlButton_0x05", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ControlButton_0x06 {
            get {
                return ResourceManager.GetString("ControlEnums_ControlButton_0x06", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ControlButton_0x07 {
            get {
                return ResourceManager.GetString("ControlEnums_ControlButton_0x07", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ControlButton_0x08 {
            get {
                return ResourceManager.GetString("ControlEnums_ControlButton_0x08", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ControlButton_0x09 {
            get {
                return ResourceManager.GetString("ControlEnums_ControlButton_0x09", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ReceiverTest_0x00 {
            get {
                return ResourceManager.GetString("ControlEnums_ReceiverTest_0x00", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ReceiverTest_0x01 {
            get {
                return ResourceManager.GetString("ControlEnums_ReceiverTest_0x01", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ReceiverTest_0x02 {
            get {
                return ResourceManager.GetString("ControlEnums_ReceiverTest_0x02", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ReceiverTest_0x04 {
            get {
                return ResourceManager.GetString("ControlEnums_ReceiverTest_0x04", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ReceiverTest_0x08 {
            get {
                return ResourceManager.GetString("ControlEnums_ReceiverTest_0x08", resourceCulture);
            }
        }
        
        internal static string ControlEnums_ReceiverTest_0x10 {
            get {
                return ResourceManager.GetString("ControlEnums_ReceiverTest_0x10", resourceCulture);
            }
        }
        
        internal static string ControlEnums_TransmitterTest_0x00 {
            get {
                return ResourceManager.GetString("ControlEnums_TransmitterTest_0x00", resourceCulture);
            }
        }
        
        internal static string ControlEnums_TransmitterTest_0x01 {
            get {
                return ResourceManager.GetString("ControlEnums_TransmitterTest_0x01", resourceCulture);
            }
        }
        
        internal static string ControlEnums_TransmitterTest_0x02 {
            get {
                return ResourceManager.GetString("ControlEnums_TransmitterTest_0x02", resourceCulture);
            }
        }

        internal static string ControlEnums_TransmitterTest_0x03 {
            get {
                return ResourceManager.GetString("ControlEnums_TransmitterTest_0x03", resourceCulture);
            }
        }
        
        internal static string ControlEnums_TransmitterTest_0x04 {
            get {
                return ResourceManager.GetString("ControlEnums_TransmitterTest_0x04", resourceCulture);
            }
        }
        
        internal static string ControlEnums_TransmitterTest_0x05 {
            get {
                return ResourceManager.GetString("ControlEnums_TransmitterTest_0x05", resourceCulture);
            }
        }
        
        internal static string ControlEnums_TransmitterTest_0x06 {
            get {
                return ResourceManager.GetString("ControlEnums_TransmitterTest_0x06", resourceCulture);
            }
        }

        internal static string ControlEnums_TransmitterTest_0x07 {
            get {
                return ResourceManager.GetString("ControlEnums_TransmitterTest_0x07", resourceCulture);
            }
        }

        internal static string HFTTerminal_AuthorizationError {
            get {
                return ResourceManager.GetString("HFTTerminal_AuthorizationError", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_Code0x01_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_Code0x01_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_Code0x02_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_Code0x02_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_Code0x03_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_Code0x03_Name", resourceCulture);
            }
        }

        internal static string OperationalEvent_Code0x04to0x07_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_Code0x04to0x07_Name", resourceCulture);
            }
        }

        internal static string OperationalEvent_Code0x08_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_Code0x08_Name", resourceCulture);
            }
        }

        internal static string OperationalEvent_Code0x09_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_Code0x09_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_Code0x0ato0x0c_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_Code0x0ato0x0c_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_Code0x0dto0x0f_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_Code0x0dto0x0f_Name", resourceCulture);
            }
        }

        internal static string OperationalEvent_Code0x10to0x12_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_Code0x10to0x12_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_DeviceCommand0x01_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_DeviceCommand0x01_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_DeviceCommand0x02_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_DeviceCommand0x02_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_DeviceCommand0x03_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_DeviceCommand0x03_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_OperationMode0x00_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_OperationMode0x00_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_OperationMode0x01_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_OperationMode0x01_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_OperationMode0x02_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_OperationMode0x02_Name", resourceCulture);
            }
        }
        
        internal static string OperationalEvent_OperationMode0x03_Name {
            get {
                return ResourceManager.GetString("OperationalEvent_OperationMode0x03_Name", resourceCulture);
            }
        }
        
        internal static string RemDevCode_Accelerated {
            get {
                return ResourceManager.GetString("RemDevCode_Accelerated", resourceCulture);
            }
        }
        
        internal static string RemDevCode_Auto {
            get {
                return ResourceManager.GetString("RemDevCode_Auto", resourceCulture);
            }
        }
        
        internal static string RemDevCode_AutoAccelerated {
            get {
                return ResourceManager.GetString("RemDevCode_AutoAccelerated", resourceCulture);
            }
        }
        
        internal static string RemDevCode_AutoNormal {
            get {
                return ResourceManager.GetString("RemDevCode_AutoNormal", resourceCulture);
            }
        }
        
        internal static string RemDevCode_Off {
            get {
                return ResourceManager.GetString("RemDevCode_Off", resourceCulture);
            }
        }
        
        internal static string RemDevCode_OneSided {
            get {
                return ResourceManager.GetString("RemDevCode_OneSided", resourceCulture);
            }
        }
        
        internal static string RemDevCode_Passing {
            get {
                return ResourceManager.GetString("RemDevCode_Passing", resourceCulture);
            }
        }
        
        internal static string RemDeviceAccelerated {
            get {
                return ResourceManager.GetString("RemDeviceAccelerated", resourceCulture);
            }
        }
        
        internal static string RemDeviceAuto {
            get {
                return ResourceManager.GetString("RemDeviceAuto", resourceCulture);
            }
        }
        
        internal static string StateEnums_AcWorkModeTypes_0x00 {
            get {
                return ResourceManager.GetString("StateEnums_AcWorkModeTypes_0x00", resourceCulture);
            }
        }
        
        internal static string StateEnums_AcWorkModeTypes_0x01 {
            get {
                return ResourceManager.GetString("StateEnums_AcWorkModeTypes_0x01", resourceCulture);
            }
        }
        
        internal static string StateEnums_AcWorkModeTypes_0x02 {
            get {
                return ResourceManager.GetString("StateEnums_AcWorkModeTypes_0x02", resourceCulture);
            }
        }
        
        internal static string StateEnums_AcWorkModeTypes_0x03 {
            get {
                return ResourceManager.GetString("StateEnums_AcWorkModeTypes_0x03", resourceCulture);
            }
        }
        
        internal static string StateEnums_BlocksAlarmFlagTypes_0x0001 {
            get {
                return ResourceManager.GetString("StateEnums_BlocksAlarmFlagTypes_0x0001", resourceCulture);
            }
        }
        
        internal static string StateEnums_BlocksAlarmFlagTypes_0x0002 {
            get {
                return ResourceManager.GetString("StateEnums_BlocksAlarmFlagTypes_0x0002", resourceCulture);
            }
        }

        internal static string StateEnums_BlocksAlarmFlagTypes_0x0004 {
            get {
                return ResourceManager.GetString("StateEnums_BlocksAlarmFlagTypes_0x0004", resourceCulture);
            }
        }

        internal static string StateEnums_BlocksAlarmFlagTypes_0x0008 {
            get {
                return ResourceManager.GetString("StateEnums_BlocksAlarmFlagTypes_0x0008", resourceCulture);
            }
        }

        internal static string StateEnums_BlocksAlarmFlagTypes_0x0010 {
            get {
                return ResourceManager.GetString("StateEnums_BlocksAlarmFlagTypes_0x0010", resourceCulture);
            }
        }

        internal static string StateEnums_BlocksAlarmFlagTypes_0x0020 {
            get {
                return ResourceManager.GetString("StateEnums_BlocksAlarmFlagTypes_0x0020", resourceCulture);
            }
        }

        internal static string StateEnums_StateType_0x00 {
            get {
                return ResourceManager.GetString("StateEnums_StateType_0x00", resourceCulture);
            }
        }
        
        internal static string StateEnums_StateType_0x01 {
            get {
                return ResourceManager.GetString("StateEnums_StateType_0x01", resourceCulture);
            }
        }
        
        internal static string StateEnums_StateType_0x02 {
            get {
                return ResourceManager.GetString("StateEnums_StateType_0x02", resourceCulture);
            }
        }
        
        internal static string StateEnums_StateType_0x03 {
            get {
                return ResourceManager.GetString("StateEnums_StateType_0x03", resourceCulture);
            }
        }
        
        internal static string StateEnums_StateType_0x04 {
            get {
                return ResourceManager.GetString("StateEnums_StateType_0x04", resourceCulture);
            }
        }
        
        internal static string StateEnums_StateType_0x05 {
            get {
                return ResourceManager.GetString("StateEnums_StateType_0x05", resourceCulture);
            }
        }
        
        internal static string StateEnums_StateType_0x06 {
            get {
                return ResourceManager.GetString("StateEnums_StateType_0x06", resourceCulture);
            }
        }
        
        internal static string StateEnums_StateType_0x07 {
            get {
                return ResourceManager.GetString("StateEnums_StateType_0x07", resourceCulture);
            }
        }
        
        internal static string StateEnums_StateType_0x08 {
            get {
                return ResourceManager.GetString("StateEnums_StateType_0x08", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0001 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0001", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0002 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0002", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0004 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0004", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0008 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0008", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0010 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0010", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0020 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0020", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0100 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0100", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0200 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0200", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0400 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0400", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x0800 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x0800", resourceCulture);
            }
        }
        
        internal static string StateEnums_SystemAlarmFlagTypes_0x1000 {
            get {
                return ResourceManager.GetString("StateEnums_SystemAlarmFlagTypes_0x1000", resourceCulture);
            }
        }
        
        internal static string StateEnums_WarningFlagTypes_0x0001 {
            get {
                return ResourceManager.GetString("StateEnums_WarningFlagTypes_0x0001", resourceCulture);
            }
        }
        
        internal static string StateEnums_WarningFlagTypes_0x0002 {
            get {
                return ResourceManager.GetString("StateEnums_WarningFlagTypes_0x0002", resourceCulture);
            }
        }
        
        internal static string StateEnums_WarningFlagTypes_0x0004 {
            get {
                return ResourceManager.GetString("StateEnums_WarningFlagTypes_0x0004", resourceCulture);
            }
        }
        
        internal static string StateEnums_WarningFlagTypes_0x0008 {
            get {
                return ResourceManager.GetString("StateEnums_WarningFlagTypes_0x0008", resourceCulture);
            }
        }
        
        internal static string TechnologicalEvent_Code0x01_Name {
            get {
                return ResourceManager.GetString("TechnologicalEvent_Code0x01_Name", resourceCulture);
            }
        }
        
        internal static string TechnologicalEvent_Code0x02_Name {
            get {
                return ResourceManager.GetString("TechnologicalEvent_Code0x02_Name", resourceCulture);
            }
        }
        
        internal static string TechnologicalEvent_Code0x03_Name {
            get {
                return ResourceManager.GetString("TechnologicalEvent_Code0x03_Name", resourceCulture);
            }
        }
        
        internal static string TechnologicalEvent_Code0x04_Name {
            get {
                return ResourceManager.GetString("TechnologicalEvent_Code0x04_Name", resourceCulture);
            }
        }
        
        internal static string TechnologicalEvent_Code0x05_Name {
            get {
                return ResourceManager.GetString("TechnologicalEvent_Code0x05_Name", resourceCulture);
            }
        }
        
        internal static string TechnologicalEvent_Code0x06_Name {
            get {
                return ResourceManager.GetString("TechnologicalEvent_Code0x06_Name", resourceCulture);
            }
        }
        
        internal static string WarningEvent_Code0x01_Name {
            get {
                return ResourceManager.GetString("WarningEvent_Code0x01_Name", resourceCulture);
            }
        }
        
        internal static string WarningEvent_Code0x02_Name {
            get {
                return ResourceManager.GetString("WarningEvent_Code0x02_Name", resourceCulture);
            }
        }
        
        internal static string WarningEvent_Code0x03_Name {
            get {
                return ResourceManager.GetString("WarningEvent_Code0x03_Name", resourceCulture);
            }
        }
        
        internal static string WarningEvent_Code0x04_Name {
            get {
                return ResourceManager.GetString("WarningEvent_Code0x04_Name", resourceCulture);
            }
        }
        
        internal static string WarningEvent_Code0x05_Name {
            get {
                return ResourceManager.GetString("WarningEvent_Code0x05_Name", resourceCulture);
            }
        }
        
        internal static string WarningEvent_Signal0bit_Name {
            get {
                return ResourceManager.GetString("WarningEvent_Signal0bit_Name", resourceCulture);
            }
        }
        
        internal static string WarningEvent_Signal1bit_Name {
            get {
                return ResourceManager.GetString("WarningEvent_Signal1bit_Name", resourceCulture);
            }
        }

        internal static string WarningEvent_Signal2bit_Name {
            get {
                return ResourceManager.GetString("WarningEvent_Signal2bit_Name", resourceCulture);
            }
        }
        
        internal static string WarningEvent_Signal3bit_Name {
            get {
                return ResourceManager.GetString("WarningEvent_Signal3bit_Name", resourceCulture);
            }
        }
        
        internal static string WorkModeFault {
            get {
                return ResourceManager.GetString("WorkModeFault", resourceCulture);
            }
        }
        
        internal static string HFTTerminal_Complectness {
            get {
                return ResourceManager.GetString("HFTTerminal_Complectness", resourceCulture);
            }
        }
        
        internal static string HFTTerminal_FuncPurpose {
            get {
                return ResourceManager.GetString("HFTTerminal_FuncPurpose", resourceCulture);
            }
        }
        
        internal static string HFTTerminal_Interface {
            get {
                return ResourceManager.GetString("HFTTerminal_Interface", resourceCulture);
            }
        }
        
        internal static string NameOfManufacturer {
            get {
                return ResourceManager.GetString("NameOfManufacturer", resourceCulture);
            }
        }
    }
}
