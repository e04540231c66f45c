/*
 * Holds the transceiver settings as typed Parameter objects, each created in the constructor with
 * a default and either a range check, a list of allowed values or no check. Public properties read
 * and write those parameters' values, and a few setters also adjust related settings: changing the
 * line type or remote device picks a matching ParameterAC1, and lowering RecordTime pulls
 * PreRecordTime down with it. Save writes each setting as a child element with one attribute. Load
 * and Copy restore values through the same setters, so the order in which those setters run
 * decides which value is kept.
 */
using System.Xml;
using System;
using System.Linq;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace HFTransceiverClasses
{
    /// <summary>
    /// Задает все настройки передатчика
    /// </summary>
    public class HFTParamtersSettings : HFTSettingsUnit, ICopying
    {
        #region Параметры

        /// <summary>
        /// Each field is assigned exactly once, in the constructor, which gives it a default value
        /// and its check; the matching property only reads or writes its Value.
        /// </summary>
        private readonly Parameter<ushort> CenterFrequencyParam;
        private readonly Parameter<SettingsEnums.LineTypes> LineTypeParam;
        private readonly Parameter<byte> DeviceNumberParam;
        private readonly Parameter<bool> ClockHFSynchronizationParam;
        private readonly Parameter<SettingsEnums.ProtectTypes> ProtectionTypeParam;
        private readonly Parameter<SettingsEnums.RemoteDeviceCodes> RemoteDeviceParam;
        private readonly Parameter<byte> ImpulseOverlapParam;
        private readonly Parameter<byte> LineDelayParam;
        private readonly Parameter<byte> ManipulationTypeParam;
        private readonly Parameter<byte> ACWarningLevelParam;
        private readonly Parameter<bool> ProtectionSignalsWarningParam;
        private readonly Parameter<byte> AllowedTimeWithoutManipulationParam;
        private readonly Parameter<ushort> RecordTimeParam;
        private readonly Parameter<byte> PreRecordTimeParam;
        private readonly Parameter<ushort> AdminPasswordParam;
        private readonly Parameter<ushort> ServicePasswordParam;
        private readonly Parameter<ushort> UserPasswordParam;
        private readonly Parameter<ushort> DefaultPasswordParam;

        /// <summary>
        /// Values for the fields from here down are checked either against a fixed list of allowed
        /// bytes or by a DiapasonVerify range, as set up in the constructor.
        /// </summary>
        private readonly Parameter<byte> ACWorkModeParam;
        private readonly Parameter<byte> ParameterAC1Param;
        private readonly Parameter<byte> ParameterAC2Param;
        private readonly Parameter<byte> ParameterAC3Param;
        private readonly Parameter<byte> CoarseStepSensitivityParam;
        /// <summary>
        /// Despite its name, this field backs the SmoothStepSensivity property, not a coarse
        /// setting.
        /// </summary>
        private readonly Parameter<byte> CoarseSmoothSensitivityParam;
        private readonly Parameter<sbyte> AdjustOutputVoltageParam;
        private readonly Parameter<short> CorrectOutputVoltageParam;
        private readonly Parameter<short> CorrectOutputCurrentParam;


        #endregion

        #region Свойства-параметры

        /// <summary>
        /// Defaults to 17, and the constructor's check accepts 17 to 999.
        /// </summary>
        public ushort CenteralFrequency
        {
            get { return CenterFrequencyParam.Value; }
            set { CenterFrequencyParam.Value = value; }
        }

        public SettingsEnums.LineTypes LineType
        {
            get { return LineTypeParam.Value; }
            set
            {
                // An unchanged value returns here, so assigning the current line type again leaves
                // ParameterAC1 and DeviceNumber as they are.
                if (LineTypeParam.Value == value) return;   //подразумеваем, что RemoteDevice та же
                // The new line type is passed explicitly because LineTypeParam still holds the old
                // one at this point; RemoteDevice is the current remote device.
                var acs = SettingsEnums.GetAC1ParamValues(RemoteDevice, value);
                // If the lookup yields nothing, ParameterAC1 keeps its current value; otherwise
                // the first listed value replaces it.
                if (acs.Any()) ParameterAC1 = acs.First();
                // Device number 3 is kept only for LineType_0x03. Switching to any other line type
                // while DeviceNumber is 3 resets it to 1, while 1 and 2 stay unchanged.
                if (value != SettingsEnums.LineTypes.LineType_0x03 && DeviceNumber == 3) DeviceNumber = 1;

                LineTypeParam.Value = value;
            }
        }

        /// <summary>
        /// The constructor's check limits this to 1 to 3, with a default of 1; the LineType setter
        /// may reset 3 to 1.
        /// </summary>
        public byte DeviceNumber
        {
            get { return DeviceNumberParam.Value; }
            set { DeviceNumberParam.Value = value; }
        }

        public bool ClockHFSynchronization
        {
            get { return ClockHFSynchronizationParam.Value; }
            set { ClockHFSynchronizationParam.Value = value; }
        }

        public SettingsEnums.ProtectTypes ProtectionType
        {
            get { return ProtectionTypeParam.Value; }
            set { ProtectionTypeParam.Value = value; }
        }

        /// <summary>
        /// Тип выносного устройства
        /// </summary>
        public SettingsEnums.RemoteDeviceCodes RemoteDevice
        {
            get { return RemoteDeviceParam.Value; }
            set
            {
                // Mirrors the LineType setter: an unchanged value returns at once, and otherwise
                // ParameterAC1 is chosen for the new remote device and the current line type.
                if (RemoteDeviceParam.Value == value) return;   //подразумеваем, что LineType та же
                // The new value is passed explicitly because RemoteDeviceParam is updated only
                // after ParameterAC1 has been chosen.
                var acs = SettingsEnums.GetAC1ParamValues(value, LineType);
                if (acs.Any()) ParameterAC1 = acs.First();

                RemoteDeviceParam.Value = value;
            }
        }

        /// <summary>
        /// Перекрытие импульсов в мс
        /// </summary>
        public byte ImpulseOverlap
        {
            get { return ImpulseOverlapParam.Value; }
            set { ImpulseOverlapParam.Value = value; }
        }

        /// <summary>
        /// Задержка линии в мс
        /// </summary>
        public byte LineDelay
        {
            get { return LineDelayParam.Value; }
            set { LineDelayParam.Value = value; }
        }
        /// <summary>
        /// Тип манипуляции
        /// </summary>
        public byte ManipulationType
        {
            get { return ManipulationTypeParam.Value; }
            set { ManipulationTypeParam.Value = value; }
        }
        /// <summary>
        /// Порог предупреждения АС
        /// </summary>
        public byte ACWarningLevel
        {
            get { return ACWarningLevelParam.Value; }
            set { ACWarningLevelParam.Value = value; }
        }
        /// <summary>
        /// Признак предупреждения о сигналах защиты
        /// </summary>
        public bool ProtectionSignalsWarning
        {
            get { return ProtectionSignalsWarningParam.Value; }
            set { ProtectionSignalsWarningParam.Value = value; }
        }
        /// <summary>
        /// Время отсутсвия манипуляции в минутах
        /// </summary>
        public byte AllowedTimeWithoutManipulation
        {
            get { return AllowedTimeWithoutManipulationParam.Value; }
            set { AllowedTimeWithoutManipulationParam.Value = value; }
        }
        /// <summary>
        /// Время записи осц.
        /// </summary>
        public ushort RecordTime
        {
            get { return RecordTimeParam.Value; }
            set
            {
                // RecordTime is checked as 0 to 600. It is stored first, and PreRecordTime is then
                // capped by it.
                RecordTimeParam.Value = value;
                //предзапись имеет границу доступных величин, зависящую от записи
                PreRecordTime = (byte) Math.Min(value, PreRecordTime);
            }
        }
        /// <summary>
        /// Предзапись осцилографа в % (0-100)
        /// %предзаписи=Предзапись*100/<см RecordTime>
        /// </summary>
        public byte PreRecordTime
        {
            get { return PreRecordTimeParam.Value; }
            // Clamps before storing, so 150 becomes 100 rather than being handed on out of range;
            // a byte is never below 0, so the lower bound changes nothing.
            set { PreRecordTimeParam.Value = (byte) Math.Max(0, Math.Min(100, (int)value)); }
        }
        /// <summary>
        /// Данные уч-их в аутентификации
        /// </summary>
        public ushort AdminPassword
        {
            get { return AdminPasswordParam.Value; }
            set { AdminPasswordParam.Value = value; }
        }

        public ushort ServicePassword
        {
            get { return ServicePasswordParam.Value; }
            set { ServicePasswordParam.Value = value; }
        }

        public ushort UserPassword
        {
            get { return UserPasswordParam.Value; }
            set { UserPasswordParam.Value = value; }
        }

        public ushort DefaultPassword
        {
            get { return DefaultPasswordParam.Value; }
            set { DefaultPasswordParam.Value = value; }
        }

        /// <summary>
        /// Режим работы АС
        /// </summary>
        public byte ACWorkMode
        {
            get { return ACWorkModeParam.Value; }
            set { ACWorkModeParam.Value = value; }
        }

        /// <summary>
        /// Allowed values are 1, 2, 3 and 8 to 16. The LineType and RemoteDevice setters may
        /// overwrite this with the first value from SettingsEnums.GetAC1ParamValues.
        /// </summary>
        public byte ParameterAC1
        {
            get { return ParameterAC1Param.Value; }
            set { ParameterAC1Param.Value = value; }
        }

        public byte ParameterAC2
        {
            get { return ParameterAC2Param.Value; }
            set { ParameterAC2Param.Value = value; }
        }
        /// <summary>
        /// Период подстройки тока АС
        /// </summary>
        public byte ParameterAC3
        {
            get { return ParameterAC3Param.Value; }
            set { ParameterAC3Param.Value = value; }
        }

        /// <summary>
        /// Only the values 0 to 4 from the constructor's list are allowed.
        /// </summary>
        public byte CoarseStepSensivity
        {
            get { return CoarseStepSensitivityParam.Value; }
            set { CoarseStepSensitivityParam.Value = value; }
        }

        public byte SmoothStepSensivity
        {
            get { return CoarseSmoothSensitivityParam.Value; }
            set { CoarseSmoothSensitivityParam.Value = value; }
        }
        /// <summary>
        /// Подстройка выходного напряжения (-16..16)
        /// </summary>
        public sbyte AdjustOutputVoltage
        {
            get { return AdjustOutputVoltageParam.Value; }
            set { AdjustOutputVoltageParam.Value = value; }
        }
        /// <summary>
        /// Поправка измерения выходного напряж. (0-500)
        /// </summary>
        public short CorrectOutputVoltage
        {
            get { return CorrectOutputVoltageParam.Value; }
            set { CorrectOutputVoltageParam.Value = value; }
        }
        /// <summary>
        /// Поправка измерения выходного тока (0-999)
        /// </summary>
        public short CorrectOutputCurrent
        {
            get { return CorrectOutputCurrentParam.Value; }
            set { CorrectOutputCurrentParam.Value = value; }
        }
        #endregion

        /// <summary>
        /// Each CreateParameter call receives the default first, then its check. A lambda runs
        /// DiapasonVerify with max, min and step in that order, while a collection lists every
        /// allowed value. The casts on the lambda arguments choose the DiapasonVerify overload, so
        /// each check matches the parameter's type.
        /// </summary>
        public HFTParamtersSettings()
        {
            // Arguments are max 999, min 17, step 1, so 17 to 999 pass and the default 17 is the
            // lowest valid value.
            CenterFrequencyParam = CreateParameter<ushort>(17, (object value, out string str) => DiapasonVerify(value, out str, (ushort)999, (ushort)17, (ushort)1));
            // Every member of the LineTypes enum is allowed; the default is LineType_0x01.
            LineTypeParam = CreateParameter<SettingsEnums.LineTypes>(SettingsEnums.LineTypes.LineType_0x01, Enum.GetValues(typeof(SettingsEnums.LineTypes)).OfType<SettingsEnums.LineTypes>());
            DeviceNumberParam = CreateParameter<byte>(1, (object value, out string str) => DiapasonVerify(value, out str, (byte)3, (byte)1, (byte)1));
            // The bool settings get a null verifier, since any value is acceptable; the cast
            // chooses the CreateParameter overload that takes an IValueVerifyer.
            ClockHFSynchronizationParam = CreateParameter<bool>(false, (IValueVerifyer)null);

            ProtectionTypeParam = CreateParameter<SettingsEnums.ProtectTypes>(SettingsEnums.ProtectTypes.Type_0x00, Enum.GetValues(typeof(SettingsEnums.ProtectTypes)).OfType<SettingsEnums.ProtectTypes>());
            // The generic type is inferred from the enum default, so no explicit type argument is
            // needed here.
            RemoteDeviceParam = CreateParameter(SettingsEnums.RemoteDeviceCodes.Code_0x00, Enum.GetValues(typeof(SettingsEnums.RemoteDeviceCodes)).OfType<SettingsEnums.RemoteDeviceCodes>());
            ImpulseOverlapParam = CreateParameter<byte>(0, (object value, out string message) => DiapasonVerify(value, out message, (byte)36, (byte)0, (byte)2));
            LineDelayParam = CreateParameter<byte>(0, (object value, out string message) => DiapasonVerify(value, out message, (byte)36, (byte)0, (byte)2));
            ManipulationTypeParam = CreateParameter<byte>(0, (object value, out string message) => DiapasonVerify(value, out message, (byte)1, (byte)0, (byte)1));
            ACWarningLevelParam = CreateParameter<byte>(0, (object value, out string message) => DiapasonVerify(value, out message, (byte)15, (byte)0, (byte)1));
            ProtectionSignalsWarningParam = CreateParameter<bool>(false, (IValueVerifyer)null);
            AllowedTimeWithoutManipulationParam = CreateParameter<byte>(0, (object value, out string message) => DiapasonVerify(value, out message, (byte)99, (byte)0, (byte)1));
            RecordTimeParam = CreateParameter<ushort>(0, (object value, out string message) => DiapasonVerify(value, out message, (ushort)600, (ushort)0, (ushort)1));
            PreRecordTimeParam = CreateParameter<byte>(0, (object value, out string message) => DiapasonVerify(value, out message, (byte)100, (byte)0, (byte)1));
            // The four password lambdas capture this local, so all of them check against the same
            // upper bound of 9999.
            ushort passMaxValue = 9999;
            const ushort passInitValue = 100;
            AdminPasswordParam = CreateParameter(passInitValue, (object value, out string message) => DiapasonVerify(value, out message, passMaxValue, (ushort)0, (ushort)1));
            ServicePasswordParam = CreateParameter(passInitValue, (object value, out string message) => DiapasonVerify(value, out message, passMaxValue, (ushort)0, (ushort)1));
            UserPasswordParam = CreateParameter(passInitValue, (object value, out string message) => DiapasonVerify(value, out message, passMaxValue, (ushort)0, (ushort)1));
            DefaultPasswordParam = CreateParameter(passInitValue, (object value, out string message) => DiapasonVerify(value, out message, passMaxValue, (ushort)0, (ushort)1));
            // Default 1 out of the modes 0, 1 and 2.
            ACWorkModeParam = CreateParameter<byte>(1, new byte[] { 0, 1, 2 });
            ParameterAC1Param = CreateParameter<byte>(1, new byte[] { 1, 2, 3, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
            ParameterAC2Param = CreateParameter<byte>(0, new byte[] { 0, 1 });
            ParameterAC3Param = CreateParameter<byte>(0, new byte[] { 0, 1, 2 });
            CoarseStepSensitivityParam = CreateParameter<byte>(0, new byte[] { 0, 1, 2, 3, 4 });
            CoarseSmoothSensitivityParam = CreateParameter<byte>(0, (object value, out string message) => DiapasonVerify(value, out message, (byte)10, (byte)0, (byte)1));
            // Min is -16, so an argument such as 5 or -17 is checked against both bounds; -17
            // yields the message "-16-16".
            AdjustOutputVoltageParam = CreateParameter<sbyte>(0, (object value, out string message) => DiapasonVerify(value, out message, (sbyte)16, (sbyte)(-16), (sbyte)1));
            CorrectOutputVoltageParam = CreateParameter<short>(0, (object value, out string message) => DiapasonVerify(value, out message, (short)500, (short)0, (short)1));
            CorrectOutputCurrentParam = CreateParameter<short>(0, (object value, out string message) => DiapasonVerify(value, out message, (short)999, (short)0, (short)1));


        }

        /// <summary>
        /// A value passes only if it is a boxed byte within minValue..maxValue and a multiple of
        /// step. An int-typed box fails the type test, and short-circuiting then skips the cast,
        /// returning the range message. With max 36, min 0 and step 2: 40 gives "0-36", 7 gives the
        /// step message, and 8 passes with an empty message.
        /// </summary>
        private bool DiapasonVerify(object value, out string message, byte maxValue, byte minValue = 0, byte step = 1)
        {
            if (!(value is byte && (byte)value >= minValue) || (byte)value > maxValue)
            {
                message = $"{minValue}-{maxValue}";
                return false;
            }

            // Step 1 skips the multiple test entirely; the remainder is measured from 0, not from
            // minValue.
            if (step > 1 && (byte)value % step != 0)
            {
                message = $"шаг не равен {step}";
                return false;
            }
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Same rules as the byte overload, but for sbyte, so negative minimums such as -16 work.
        /// With step 2, the remainder test also accepts negative even values, since for example -4
        /// % 2 is 0.
        /// </summary>
        private bool DiapasonVerify(object value, out string message, sbyte maxValue, sbyte minValue = 0, sbyte step = 1)
        {
            if (!(value is sbyte && (sbyte)value >= minValue) || (sbyte)value > maxValue)
            {
                message = $"{minValue}-{maxValue}";
                return false;
            }

            if (step > 1 && (sbyte)value % step != 0)
            {
                message = $"шаг не равен {step}";
                return false;
            }
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Same rules for ushort; used for the centre frequency, record time and password ranges.
        /// </summary>
        private bool DiapasonVerify(object value, out string message, ushort maxValue, ushort minValue = 0, ushort step = 1)
        {
            if (!(value is ushort && (ushort)value >= minValue) || (ushort)value > maxValue)
            {
                message = $"{minValue}-{maxValue}";
                return false;
            }

            if (step > 1 && (ushort)value % step != 0)
            {
                message = $"шаг не равен {step}";
                return false;
            }
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Same rules for short; used for the output voltage and current corrections.
        /// </summary>
        private bool DiapasonVerify(object value, out string message, short maxValue, short minValue = 0, short step = 1)
        {
            if (!(value is short && (short)value >= minValue) || (short)value > maxValue)
            {
                message = $"{minValue}-{maxValue}";
                return false;
            }

            if (step > 1 && (short)value % step != 0)
            {
                message = $"шаг не равен {step}";
                return false;
            }
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Creates an element named HFTParamtersSettings under the given element and returns it.
        /// Each setting becomes a child element whose tag matches a case in Load and whose value
        /// goes into the attribute named by NameOfAttribute.
        /// </summary>
        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            XmlElement xmlNodeSettingsHFT = AddXmlNode(doc, xmlElement, "HFTParamtersSettings");

            XmlElement nodeCenteralFrequency = AddXmlNode(doc, xmlNodeSettingsHFT, "CenteralFrequency");
            AddXmlAttr(doc, nodeCenteralFrequency, NameOfAttribute, CenteralFrequency);

            // LineType and RemoteDevice are written before ParameterAC1, so on reload their
            // setters run first and the saved ParameterAC1 replaces the value they choose.
            XmlElement nodeLineType = AddXmlNode(doc, xmlNodeSettingsHFT, "LineType");
            AddXmlAttr(doc, nodeLineType, NameOfAttribute, LineType);

            XmlElement nodeDeviceNumber = AddXmlNode(doc, xmlNodeSettingsHFT, "DeviceNumber");
            AddXmlAttr(doc, nodeDeviceNumber, NameOfAttribute, DeviceNumber);

            XmlElement nodeClockHFSynchronization = AddXmlNode(doc, xmlNodeSettingsHFT, "ClockHFSynchronization");
            AddXmlAttr(doc, nodeClockHFSynchronization, NameOfAttribute, ClockHFSynchronization);

            XmlElement nodeProtectionType = AddXmlNode(doc, xmlNodeSettingsHFT, "ProtectionType");
            AddXmlAttr(doc, nodeProtectionType, NameOfAttribute, ProtectionType);

            XmlElement nodeRemoteDevice = AddXmlNode(doc, xmlNodeSettingsHFT, "RemoteDevice");
            AddXmlAttr(doc, nodeRemoteDevice, NameOfAttribute, RemoteDevice);

            XmlElement nodeImpulseOverlap = AddXmlNode(doc, xmlNodeSettingsHFT, "ImpulseOverlap");
            AddXmlAttr(doc, nodeImpulseOverlap, NameOfAttribute, ImpulseOverlap);

            XmlElement nodeLineDelay = AddXmlNode(doc, xmlNodeSettingsHFT, "LineDelay");
            AddXmlAttr(doc, nodeLineDelay, NameOfAttribute, LineDelay);

            XmlElement nodeManipulationType = AddXmlNode(doc, xmlNodeSettingsHFT, "ManipulationType");
            AddXmlAttr(doc, nodeManipulationType, NameOfAttribute, ManipulationType);

            XmlElement nodeACWarningLevel = AddXmlNode(doc, xmlNodeSettingsHFT, "ACWarningLevel");
            AddXmlAttr(doc, nodeACWarningLevel, NameOfAttribute, ACWarningLevel);

            XmlElement nodeProtectionSignalsWarning = AddXmlNode(doc, xmlNodeSettingsHFT, "ProtectionSignalsWarning");
            AddXmlAttr(doc, nodeProtectionSignalsWarning, NameOfAttribute, ProtectionSignalsWarning);

            XmlElement nodeAllowedTimeWithoutManipulation = AddXmlNode(doc, xmlNodeSettingsHFT, "AllowedTimeWithoutManipulation");
            AddXmlAttr(doc, nodeAllowedTimeWithoutManipulation, NameOfAttribute, AllowedTimeWithoutManipulation);

            // RecordTime comes before PreRecordTime, so on reload the saved RecordTime cap is
            // applied before the saved PreRecordTime is set.
            XmlElement nodeRecordTime = AddXmlNode(doc, xmlNodeSettingsHFT, "RecordTime");
            AddXmlAttr(doc, nodeRecordTime, NameOfAttribute, RecordTime);

            XmlElement nodePreRecordTime = AddXmlNode(doc, xmlNodeSettingsHFT, "PreRecordTime");
            AddXmlAttr(doc, nodePreRecordTime, NameOfAttribute, PreRecordTime);

            XmlElement nodeAdminPassword = AddXmlNode(doc, xmlNodeSettingsHFT, "AdminPassword");
            AddXmlAttr(doc, nodeAdminPassword, NameOfAttribute, AdminPassword);

            XmlElement nodeServicePassword = AddXmlNode(doc, xmlNodeSettingsHFT, "ServicePassword");
            AddXmlAttr(doc, nodeServicePassword, NameOfAttribute, ServicePassword);

            XmlElement nodeUserPassword = AddXmlNode(doc, xmlNodeSettingsHFT, "UserPassword");
            AddXmlAttr(doc, nodeUserPassword, NameOfAttribute, UserPassword);

            XmlElement nodeDefaultPassword = AddXmlNode(doc, xmlNodeSettingsHFT, "DefaultPassword");
            AddXmlAttr(doc, nodeDefaultPassword, NameOfAttribute, DefaultPassword);

            XmlElement nodeACWorkMode = AddXmlNode(doc, xmlNodeSettingsHFT, "ACWorkMode");
            AddXmlAttr(doc, nodeACWorkMode, NameOfAttribute, ACWorkMode);

            XmlElement nodeParameterAC1 = AddXmlNode(doc, xmlNodeSettingsHFT, "ParameterAC1");
            AddXmlAttr(doc, nodeParameterAC1, NameOfAttribute, ParameterAC1);

            XmlElement nodeParameterAC2 = AddXmlNode(doc, xmlNodeSettingsHFT, "ParameterAC2");
            AddXmlAttr(doc, nodeParameterAC2, NameOfAttribute, ParameterAC2);

            XmlElement nodeParameterAC3 = AddXmlNode(doc, xmlNodeSettingsHFT, "ParameterAC3");
            AddXmlAttr(doc, nodeParameterAC3, NameOfAttribute, ParameterAC3);

            XmlElement nodeCoarseStepSensivity = AddXmlNode(doc, xmlNodeSettingsHFT, "CoarseStepSensivity");
            AddXmlAttr(doc, nodeCoarseStepSensivity, NameOfAttribute, CoarseStepSensivity);

            XmlElement nodeSmoothStepSensivity = AddXmlNode(doc, xmlNodeSettingsHFT, "SmoothStepSensivity");
            AddXmlAttr(doc, nodeSmoothStepSensivity, NameOfAttribute, SmoothStepSensivity);

            XmlElement nodeAdjustOutputVoltage = AddXmlNode(doc, xmlNodeSettingsHFT, "AdjustOutputVoltage");
            AddXmlAttr(doc, nodeAdjustOutputVoltage, NameOfAttribute, AdjustOutputVoltage);

            XmlElement nodeCorrectOutputVoltage = AddXmlNode(doc, xmlNodeSettingsHFT, "CorrectOutputVoltage");
            AddXmlAttr(doc, nodeCorrectOutputVoltage, NameOfAttribute, CorrectOutputVoltage);

            XmlElement nodeCorrectOutputCurrent = AddXmlNode(doc, xmlNodeSettingsHFT, "CorrectOutputCurrent");
            AddXmlAttr(doc, nodeCorrectOutputCurrent, NameOfAttribute, CorrectOutputCurrent);

            return xmlNodeSettingsHFT;
        }

        /// <summary>
        /// Expects the element that Save returns, since it matches the setting names against that
        /// element's direct children. Children are handled in document order, unknown names are
        /// ignored, and a setting with no element keeps its current value. Each value goes through
        /// its property setter, so the cross-setting adjustments apply while loading.
        /// </summary>
        public override void Load(XmlNode xmlNode)
        {
            if (xmlNode == null) throw new ArgumentNullException(nameof(xmlNode));

            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                // Read once here for the first six cases, which fall back to the constructor
                // defaults when the attribute is absent; the later cases index the attributes
                // inline.
                XmlAttribute attribute = node.Attributes?[NameOfAttribute];
                switch (node.Name)
                {
                    case "CenteralFrequency":
                        // Numbers are parsed with the invariant culture, so the result does not
                        // depend on the machine's regional settings.
                        CenteralFrequency = Convert.ToUInt16((attribute != null ? attribute.Value : 17.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "LineType":
                        // Enum.Parse accepts either a member name or its numeric value as text;
                        // text matching neither throws.
                        LineType = (SettingsEnums.LineTypes) Enum.Parse(typeof (SettingsEnums.LineTypes), attribute != null ? attribute.Value : SettingsEnums.LineTypes.LineType_0x01.ToString());
                        break;
                    case "DeviceNumber":
                        DeviceNumber = Convert.ToByte((attribute != null ? attribute.Value : 1.ToString()), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ClockHFSynchronization":
                        ClockHFSynchronization = bool.Parse(attribute != null ? attribute.Value : false.ToString());
                        break;
                    case "ProtectionType":
                        ProtectionType = (SettingsEnums.ProtectTypes) Enum.Parse(typeof (SettingsEnums.ProtectTypes), attribute != null ? attribute.Value : SettingsEnums.ProtectTypes.Type_0x00.ToString());
                        break;
                    case "RemoteDevice":
                        RemoteDevice = (SettingsEnums.RemoteDeviceCodes) Enum.Parse(typeof (SettingsEnums.RemoteDeviceCodes), attribute != null ? attribute.Value : SettingsEnums.RemoteDeviceCodes.Code_0x00.ToString());
                        break;
                    case "ImpulseOverlap":
                        ImpulseOverlap = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "LineDelay":
                        LineDelay = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ManipulationType":
                        ManipulationType = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ACWarningLevel":
                        ACWarningLevel = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ProtectionSignalsWarning":
                        // The setting is true only if the text equals bool.TrueString ("True")
                        // exactly; any other text, or no attribute, gives false.
                        ProtectionSignalsWarning = attribute != null && attribute.Value == bool.TrueString;
                        break;
                    case "AllowedTimeWithoutManipulation":
                        AllowedTimeWithoutManipulation = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RecordTime":
                        RecordTime = Convert.ToUInt16(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "PreRecordTime":
                        // If the file has PreRecordTime before RecordTime, the later RecordTime
                        // setter can still lower it to the record time.
                        PreRecordTime = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "AdminPassword":
                        AdminPassword = Convert.ToUInt16(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ServicePassword":
                        ServicePassword = Convert.ToUInt16(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "UserPassword":
                        UserPassword = Convert.ToUInt16(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ACWorkMode":
                        ACWorkMode = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ParameterAC1":
                        // Because this is assigned directly, a ParameterAC1 element that follows
                        // LineType and RemoteDevice overrides the value their setters chose.
                        ParameterAC1 = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ParameterAC2":
                        ParameterAC2 = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ParameterAC3":
                        ParameterAC3 = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "CoarseStepSensivity":
                        CoarseStepSensivity = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SmoothStepSensivity":
                        SmoothStepSensivity = Convert.ToByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "AdjustOutputVoltage":
                        AdjustOutputVoltage = Convert.ToSByte(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "CorrectOutputVoltage":
                        CorrectOutputVoltage = Convert.ToInt16(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "CorrectOutputCurrent":
                        CorrectOutputCurrent = Convert.ToInt16(node.Attributes?[NameOfAttribute].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Does nothing unless obj is an HFTParamtersSettings. Otherwise values are copied through
        /// the property setters, so the order below matters for settings that depend on each other.
        /// </summary>
        public void Copy(ICopying obj)
        {
            var sett = obj as HFTParamtersSettings;
            if (sett == null) return;

            CenteralFrequency = sett.CenteralFrequency;
            // LineType runs before DeviceNumber, so a reset of DeviceNumber from 3 to 1 is then
            // replaced by the source's own DeviceNumber.
            LineType = sett.LineType;
            DeviceNumber = sett.DeviceNumber;
            ClockHFSynchronization = sett.ClockHFSynchronization;
            ProtectionType = sett.ProtectionType;
            RemoteDevice = sett.RemoteDevice;
            ImpulseOverlap = sett.ImpulseOverlap;
            LineDelay = sett.LineDelay;
            ACWarningLevel = sett.ACWarningLevel;
            ProtectionSignalsWarning = sett.ProtectionSignalsWarning;
            AllowedTimeWithoutManipulation = sett.AllowedTimeWithoutManipulation;
            // RecordTime is copied first so that its cap on PreRecordTime runs before the source's
            // PreRecordTime is written; the reverse order could cut a valid value down.
            RecordTime = sett.RecordTime;
            PreRecordTime = sett.PreRecordTime;
            ManipulationType = sett.ManipulationType;
            ACWorkMode = sett.ACWorkMode;
            // This follows LineType and RemoteDevice, so the source's ParameterAC1 replaces
            // whatever their setters picked from SettingsEnums.GetAC1ParamValues.
            ParameterAC1 = sett.ParameterAC1;
            ParameterAC2 = sett.ParameterAC2;
            ParameterAC3 = sett.ParameterAC3;
            CoarseStepSensivity = sett.CoarseStepSensivity;
            SmoothStepSensivity = sett.SmoothStepSensivity;
            AdjustOutputVoltage = sett.AdjustOutputVoltage;
            CorrectOutputVoltage = sett.CorrectOutputVoltage;
            CorrectOutputCurrent = sett.CorrectOutputCurrent;
        }

    }
}
