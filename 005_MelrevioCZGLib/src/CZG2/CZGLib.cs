/*
 * Converts the values of a multi-valued configuration parameter to and from a single
 * separator-joined key string, and defines versioned load and save algorithms for serial ports,
 * clients and user functions of a CzgConfig2. Each versioned algorithm overrides its predecessor,
 * runs the base step first and then reads or writes its own extra fields, so the inheritance chain
 * fixes the order of data in the file. Serial-port loading links each port to the serial interface
 * at the same position in the owner configuration's interface list.
 */
namespace Melrevio.CZGLib.CZG2 {
    using System;
    using System.Linq;

    using Syrotec.AltFXtension;

    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Measurings;
    using Melrevio.CZGLib.CZG;

    public static class SettingGroupsKeyHelper {

        public const char ValueSeparatorOld = '≡';

        public const char ValueSeparator = '|';

        /// <summary>
        /// Joins all ValuesCount values with the owner config's separator, or '|' when no
        /// CzgConfig2 owner is found. Doubles get digitsCount fixed decimals, bools become 1 or 0,
        /// and other types use ToString. Example: double values 1.5 and 2 with the default 4 digits
        /// give "1.5000|2.0000".
        /// </summary>
        public static string GetKeyFromValue<T>(this CZGParameter<T> param, int digitsCount = 4) {
            var owner = param.Owner.GetOwner<CzgConfig2>();
            var paramType = typeof(T);
            var key = string.Join(owner?.ValueSeparator.ToString() ?? SettingGroupsKeyHelper.ValueSeparator.ToString(), Enumerable.Range(0, param.ValuesCount).ToList().Select(x =>
            {
                var valueString = String.Empty;
                var value = (object)param.GetValue(x);
                if (paramType == typeof(double)) valueString = SettingGroupsKeyHelper.DoubleToString((double)value, digitsCount);
                else if (paramType == typeof(bool)) valueString = SettingGroupsKeyHelper.BoolToString((bool)value);
                else valueString = param.GetValue(x).ToString();
                return valueString;
            }).ToList());

            return key;
        }

        /// <summary>
        /// Formats with the invariant culture, then maps the current culture's decimal separator
        /// character to '.', so 3.14159 with 2 digits gives "3.14".
        /// </summary>
        private static string DoubleToString(double d, int digitsCount = 4) {
            return d.ToString("F" + digitsCount, System.Globalization.CultureInfo.InvariantCulture).Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0], '.');
        }

        private static string BoolToString(bool d) {
            return d ? "1" : "0";
        }

        /// <summary>
        /// Unlike GetKeyFromValue, this returns without change when the parameter is null or has no
        /// CzgConfig2 owner, since it needs the owner's separator. ValuesCount is set to the number
        /// of parts before parsing, so "1|0|1" yields three values. For types other than double,
        /// bool, int and string, only the count changes.
        /// </summary>
        public static void GetValueFromKey<T>(this CZGParameter<T> param, string key) {
            if (param == null) return;
            var owner = param.Owner.GetOwner<CzgConfig2>();
            if (owner == null) return;

            var strings = key.Split(owner.ValueSeparator).ToList();
            param.ValuesCount = strings.Count;
            var paramType = typeof(T);

            if (paramType == typeof(double)) {
                // Both '.' and ',' are turned into the current culture's decimal separator, so
                // "2.25" and "2,25" both parse. A part that fails to parse is skipped, and its
                // slot keeps the value it already had.
                var doublestrings = strings.Select(x => x.Replace('.', ',').Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)).ToList();

                for (int i = 0; i < doublestrings.Count; i++) {
                    double value = 0;
                    if (Double.TryParse(doublestrings[i], out value)) param.SetValue(i, (T)(Object)value, true);
                }
            } else if (paramType == typeof(bool)) {
                var boolstrings = strings.Select(x => x.Trim()).ToList();

                // Only an exact "1" after trimming gives true; any other text, including an empty
                // part, gives false.
                for (int i = 0; i < boolstrings.Count; i++) param.SetValue(i, (T)(Object)(boolstrings[i] == "1"), true);
            } else if (paramType == typeof(int)) {
                var intstrings = strings.Select(x => x.Trim()).ToList();

                for (int i = 0; i < intstrings.Count; i++) {
                    int value = 0;
                    // Parts that are not valid integers are skipped, leaving the existing value in
                    // that slot.
                    if (Int32.TryParse(intstrings[i], out value)) param.SetValue(i, (T)(Object)value, true);
                }
            } else if (paramType == typeof(string)) {
                var stringstrings = strings.ToList();

                for (int i = 0; i < stringstrings.Count; i++) {
                    param.SetValue(i, (T)(Object)stringstrings[i], true);
                }
            }

            // The owner subscribes to the parameter only when the key held more than one value.
            if (param.ValuesCount > 1) owner.SubscribeParam(param);
        }
    }

    /// <summary>
    /// Holds one string parameter, empty by default, kept through the CZGObject parameter mechanism
    /// instead of a plain field.
    /// </summary>
    public class SyncDataSet : CZGObject {
        private ICzgParameter<string> FullPathSignal_Param { get; set; }

        public string FullPathSignal {
            get => this.GetCzgParameterValue(this.FullPathSignal_Param);
            set => this.SetCzgParameterValue(this.FullPathSignal_Param, value);
        }

        public SyncDataSet() {
            FullPathSignal_Param = CreateCzgParameter(string.Empty);
        }
    }

    class CzgSerialPortsLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgSerialPorts, CzgSerialPort> {
        /// <summary>
        /// Clearing first means that a repeated load does not add to the ports of an earlier load.
        /// One new port is created per element in the section.
        /// </summary>
        protected override void CreateElements(IETALSectionReader componentReader, CzgSerialPorts component) {
            component.Clear();
            componentReader.GetElementsCount().Times(() => component.AddPort(new CzgSerialPort()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgSerialPort element) {
            // With no owner config the array is empty, so every port loads with a null
            // LinkedInterface.
            var czgInterfaces = element.GetOwner<CzgConfig2>()?.InterfaceList.SerialInterfaces.ToArray() ?? new CZGInterface[0];

            element.PortIndex = elementReader.ParameterAsInt(0);
            element.Type = elementReader.ParameterAsInt(1);
            element.PortSpeed = elementReader.ParameterAsInt(2);
            element.DataBytes = elementReader.ParameterAsInt(3);
            element.Parity = elementReader.ParameterAsString(4);
            element.StopBits = elementReader.ParameterAsInt(5);
            element.SymbDelay = elementReader.ParameterAsInt(6);
            // The port index selects the serial interface by position. An index at or beyond the
            // interface count gives null.
            element.LinkedInterface = czgInterfaces.Length > element.PortIndex ? czgInterfaces[element.PortIndex] : null;
        }
    }

    class CZGConfigLoadAlgorithm_4_5_0_0 : CZGConfigLoadAlgorithm_4_4_0_2 {
        /// <summary>
        /// User functions are added after all components that the base version loads.
        /// </summary>
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config) {
            base.BuildConfigLoadAlogrithm(reader, config);
            AddLoadingComponent(config.UserFunctions, GetCzgUserFunctionLoadAlgorithm());
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm() {
            return new CzgSoftSettingsLoadAlgorithm_4_5_0_0();
        }

        protected virtual CzgUserFunctionsLoadAlgorithm GetCzgUserFunctionLoadAlgorithm() {
            return new CzgUserFunctionsLoadAlgorithm();
        }

        /// <summary>
        /// Picks the name of interface 2 from the indication block's flags. Ethernet and USB
        /// together give the combined name, and Ethernet alone gives the Ethernet name and links it
        /// to the LZG Ethernet interface. A missing block or no Ethernet falls to the USB name.
        /// </summary>
        protected override void CorrectServicePortName(CzgConfig2 czgConfig) {
            CzgIndicationBlock indBlock = czgConfig.BlockList.IndicationBlock;
            if (indBlock != null
                && indBlock.LzgBlock.HasEthernet && indBlock.LzgBlock.HasUSB) {
                czgConfig.InterfaceList[2].Name = Properties.Resources.CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_Ethernet_USB_;
            } else if (indBlock != null
                       && indBlock.LzgBlock.HasEthernet) {
                czgConfig.InterfaceList[2].Name = Properties.Resources.CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_ServicePortEthernet;
                czgConfig.InterfaceList[2].SetLzgInterface(czgConfig.LZGConfig.InterfaceList.Ethernet);
            } else {
                czgConfig.InterfaceList[2].Name = Properties.Resources.CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_ServicePortUsb;
            }
            // AcceptChanges runs on every branch, after the rename.
            czgConfig.InterfaceList[2].AcceptChanges();
        }

        protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm() {
            return new CalculatedMeasuringListLoadAlgorithm_4_5_0_0();
        }
    }

    class CzgClientSaveAlgorithm_4_5_0_7 : CzgClientSaveAlgorithm_4_5_0_3 {
        /// <summary>
        /// The CubicleName part is written after the base data, with the Russian text in parameter
        /// 0 and the English text in parameter 1.
        /// </summary>
        protected override void SaveClientData(IETALWriter etalSaver, string componentName, CZGClient client) {
            base.SaveClientData(etalSaver, componentName, client);

            etalSaver.NewComponentPart(componentName, "CubicleName");
            etalSaver.WriteElementParameter(componentName, "CubicleName", 0, client.CubicleName_Param.Ru);
            etalSaver.WriteElementParameter(componentName, "CubicleName", 1, client.CubicleName_Param.En);
        }
    }

    class CzgSerialPortsLoadAlgorithm_4_5_0_9 : CzgSerialPortsLoadAlgorithm {
        protected override void LoadElementData(IETALElementReader elementReader, CzgSerialPort element) {
            base.LoadElementData(elementReader, element);

            // The version comes from the port list's owning configuration.
            var cver = element.Owner.Owner.CzgVersion;

            // В версиях начиная с 5.0.0.0 в комплексе больше нет последовательных интерфейсов
            if (cver < (CZGVersion)"5.0.0.0") {
                element.NetworkAddress = elementReader.ParameterAsInt(7, 1);
            }
        }
    }

    class CzgSerialPortsSaveAlgorithm_4_5_0_9 : CzgSerialPortsSaveAlgorithm {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSerialPort element) {
            base.SaveElementData(elementWriter, element);

            IETALWriter writer = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string ekey = elementWriter.ElementKey;

            var cver = element.Owner.Owner.CzgVersion;

            // В версиях начиная с 5.0.0.0 в комплексе больше нет последовательных интерфейсов
            if (cver < (CZGVersion)"5.0.0.0") {
                writer.WriteElementParameter(sectionName, ekey, 7, element.NetworkAddress);
            }
        }
    }

    class CzgClientLoadAlgorithm_4_1_0_0 : CZGClientLoadAlgorithm {
        protected override void LoadComponentData(IETALReader loader, string componentName, CZGClient component) {
            base.LoadComponentData(loader, componentName, component);

            this.LoadProtectSubObjects(loader, component);
        }

        /// <summary>
        /// Element keys are 1-based, so Enumerable.Range starts at 1, and a count of 0 adds
        /// nothing. Each sub-object is added to the client before its name fields are set from
        /// parameters 3 and 4.
        /// </summary>
        protected virtual void LoadProtectSubObjects(IETALReader loader, CZGClient client) {
            var protectSubObjCount = loader.GetElementsCount("ProtectSubObjects");
            foreach (var i in Enumerable.Range(1, protectSubObjCount)) {
                var PSO = new CzgProtectSubObject();
                client.ProtectSubObjects.Add(PSO);
                PSO.Name = loader.ReadElementParameterAsString("ProtectSubObjects", i, 3);
                PSO.ShortName = loader.ReadElementParameterAsString("ProtectSubObjects", i, 4);
            }
        }
    }

    class CzgClientSaveAlgorithm_4_1_0_0 : CZGClientSaveAlgorithm {
        protected override void SaveClientData(IETALWriter etalSaver, string componentName, CZGClient client) {
            base.SaveClientData(etalSaver, componentName, client);

            this.SaveProtectSubObjects(etalSaver, client);
        }

        /// <summary>
        /// Keys are written as i + 1 to match the loader's 1-based keys. Columns 0 to 2 hold the
        /// fixed text "r", which the loader does not read, and columns 3 and 4 are left-aligned.
        /// </summary>
        protected virtual void SaveProtectSubObjects(IETALWriter etalSaver, CZGClient client) {
            var sectionName = "ProtectSubObjects";
            etalSaver.SetElementParameterAlignment(sectionName, 3, ETALParameterAlignment.Left);
            etalSaver.SetElementParameterAlignment(sectionName, 4, ETALParameterAlignment.Left);

            for (int i = 0; i < client.ProtectSubObjects.Count; i++) {
                var ind = i + 1;
                var PSO = client.ProtectSubObjects[i];
                etalSaver.WriteElementParameter(sectionName, ind, 0, "r");
                etalSaver.WriteElementParameter(sectionName, ind, 1, "r");
                etalSaver.WriteElementParameter(sectionName, ind, 2, "r");
                etalSaver.WriteElementParameter(sectionName, ind, 3, PSO.Name);
                etalSaver.WriteElementParameter(sectionName, ind, 4, PSO.ShortName);
            }
        }
    }

    [Serializable]
    public abstract class CzgComponent2 : CZGComponent {
        /// <summary>
        /// Hides the base Owner with a cast to CzgConfig2. The constructor only accepts a
        /// CzgConfig2, so for instances built through it the cast holds.
        /// </summary>
        new public CzgConfig2 Owner { get { return (CzgConfig2)base.Owner; } }

        protected CzgComponent2(CzgConfig2 owner) : base(owner) { }
    }

    /// <summary>
    /// Fixes the configuration type of the generic component load algorithm to CzgConfig2.
    /// </summary>
    abstract class CzgComponentLoadAlgorithm2<TComponent> : CzgComponentLoadAlgorithmBase<TComponent, CzgConfig2> where TComponent : ICzgComponent { }
}
