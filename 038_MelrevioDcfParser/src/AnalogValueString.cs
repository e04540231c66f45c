/*
 * Models one analog value or setting line, plus a name/id pair used to offer enumerated choices.
 * Parse reads the name and secondary unit differently before and after format version 4 and
 * decodes hexadecimal attribute, conversion and GIN columns. The SerialChanelVal setter turns a
 * comma list into two views: raw strings indexed from zero, used by Interprete and Uninterprete,
 * and EnumSettingValue entries numbered from StrMin; conversion type 16 replaces both with fixed
 * port speeds. Value1 and Value2 carry values that GetSettings writes to XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.UUtils;

namespace Melrevio.DcfParser {
    /// <summary>
    /// Pairs a display name with an id object: an int from SerialChanelVal or a double from
    /// SetPortSpeedSettings. ToString returns the name alone.
    /// </summary>
    public class EnumSettingValue
    {
        public string Name { get; set; }
        public object Id { get; set; }

        public EnumSettingValue(string name, object id)
        {
            Name = name;
            Id = id;
        }

        public override string ToString() {
            return Name;
        }
    }

    public sealed class AnalogValueString : ConfigElem {
        public string SpaCommand { get; set; }
        public string SmsName { get; set; }
        public string IndName { get; set; }
        public string ChanelCount { get; set; }
        public UInt16 TypeOfConversion
        {
            get { return _typeOfConversion; }
            set { _typeOfConversion = value; }
        }
        public string StrMin { get; set; }
        public string StrMax { get; set; }
        public AttribA AttribA { get; set; }
        public AttribB AttribB { get; set; }
        public string InnerName { get; set; }
        public string IndValue { get; set; }
        public byte VarType { get; set; }
        public string UnitSecondary { get; set; }
        public string UnitPrimary { get; set; }

        /// <summary>
        /// Setting either value, even to null, marks gotValue.
        /// </summary>
        public object Value1
        {
            get { return _Value1; }
            set { _Value1 = value; gotValue = true; }
        }

        public object Value2
        {
            get { return _Value2; }
            set { _Value2 = value; gotValue = true; }
        }

        public bool gotValue;

        /// <summary>
        /// A non-null string rebuilds both option lists; null is only stored and the previous
        /// options stay. Ids start at StrMin when it parses as an int, else 0, and advance for
        /// every position, empty ones included: StrMin "1" with "Off,,On" gives raw Off, empty, On
        /// and setting values Off id 1, On id 3.
        /// </summary>
        public string SerialChanelVal {
            get { return _serialChanelVal; }
            set {
                _serialChanelVal = value;
                if (null == value) return;
                possibleValues.Clear();
                possibleValues.AddRange(value.Split(','));
                // A wholly empty string splits to one empty entry, which is dropped so the list
                // ends up empty.
                if (possibleValues.Count == 1 && string.IsNullOrEmpty(possibleValues[0]))
                    possibleValues.Clear();
                int idx = 0;
                if (!int.TryParse(StrMin, out idx))
                    idx = 0;
                PossibleSettingValues.Clear();
                foreach (var p in possibleValues)
                {
                    if (!string.IsNullOrEmpty(p))
                        PossibleSettingValues.Add(new EnumSettingValue(DcfRegex.DeTrash(p), idx));
                    idx++;
                }

            }
        }

        public string IndShortName { get; set; }
        public GIN Gin { get; set; }
        public Ieeec372 C37 { get; set; }
        public byte Protection { get; set; }
        public bool OnlyFirst { get; set; }
        public bool OnlySecond { get; set; }
        public bool IsEdited { get; set; }
        private readonly List<string> possibleValues = new List<string>();
        private byte _version = 2;
        private string _serialChanelVal;
        private ushort _typeOfConversion;
        private object _Value1;
        private object _Value2;

        /// <summary>
        /// The constructor points this at the private list the setter fills; once reassigned it no
        /// longer follows SerialChanelVal.
        /// </summary>
        public IList<string> PossibleValues { get; set; }
        public List<EnumSettingValue> PossibleSettingValues { get; set; }

        public AnalogValueString() {
            OnlyFirst = false;
            OnlySecond = false;
            PossibleValues = possibleValues;
            PossibleSettingValues = new List<EnumSettingValue>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the lists exist before Parse fills them; the
        /// version is stored first because Parse reads it.
        /// </summary>
        public AnalogValueString(string s, byte version) : this() {
            _version = version;
            LaunchVirtFunct(s);
        }

        private void LaunchVirtFunct(string s) {
            Parse(s);
        }

        /// <summary>
        /// Only a boxed UInt16 within range is mapped, by zero-based position rather than the
        /// StrMin-based ids: 2 gives the third raw string. Any other type, int included, and
        /// out-of-range numbers come back unchanged.
        /// </summary>
        public object Interprete(object val) {
            if (val is UInt16 && (UInt16)val < possibleValues.Count)
                return possibleValues[(UInt16)val];
            return val;
        }

        /// <summary>
        /// Reverses Interprete: an exact match against the raw strings gives its position as
        /// ushort; an unmatched string, a non-string or any input while the list is empty is
        /// returned as is.
        /// </summary>
        public object Uninterprete(object interpretedValue) {
            if (interpretedValue is string && possibleValues.Count > 0) {
                int idx = possibleValues.IndexOf((string)interpretedValue);
                if (idx >= 0)
                    return (ushort)idx;
            }
            return interpretedValue;
        }

        public override void Parse(string s) {
            string[] tmp = Split(s);
            SpaCommand = tmp[0];
            // From version 4 column 1 is the bare name; before it holds "name, unit/...", so "Ia,
            // A/kA" gives SmsName "Ia" and UnitSecondary "A". An empty column leaves both unset.
            if (_version >= 4)
                SmsName = tmp[1]; else {
                    if (!string.IsNullOrEmpty(tmp[1])) {
                        var parts = tmp[1].Split(',');
                        if (parts.Length > 0)
                            SmsName = parts[0].Trim();
                        if (parts.Length > 1) {
                            var unitparts = parts[1].Split('/');
                            if (unitparts.Length > 0)
                                UnitSecondary = unitparts[0].Trim();
                        }
                    }
                }
            IndName = tmp[2];
            ChanelCount = tmp[3];
            // Hexadecimal: the column "10" gives 16, which later triggers SetPortSpeedSettings.
            _typeOfConversion = Convert.ToUInt16(tmp[4].Equals(string.Empty) ? "0" : tmp[4], 16);
            AttribA = new AttribA(!string.IsNullOrEmpty(tmp[7]) ? Convert.ToUInt16(tmp[7], 16) : (UInt16)0);
            // StrMin must be set before SerialChanelVal below, because the setter numbers ids from
            // it.
            StrMin = tmp[5];
            StrMax = tmp[6];
            AttribB = new AttribB(!string.IsNullOrEmpty(tmp[9]) ? Convert.ToUInt16(tmp[9], 16) : (UInt16)0);
            InnerName = tmp[10];
            IndValue = tmp[11];
            VarType = Convert.ToByte(Convert.ToByte(tmp[12].Equals(string.Empty) ? "0" : tmp[12]));
            SerialChanelVal = tmp[13];
            IndShortName = tmp[14];
            // From version 4 the secondary unit comes from column 14, the same column as
            // IndShortName.
            if (_version >= 4)
                UnitSecondary = tmp[14].Trim();
            // Only the secondary unit "В" is mapped, to "кВ"; any other unit, null included, is
            // copied.
            UnitPrimary = (UnitSecondary == "В") ? "кВ" : UnitSecondary;
            UInt16 chanelNumber = Convert.ToUInt16(tmp[15].Equals(string.Empty) ? "0" : tmp[15], 16);
            // The hexadecimal GIN column packs two bytes: "0102" is 0x0102, split into high byte 1
            // and low byte 2.
            Gin = new GIN((byte)((chanelNumber & 0xFF00) >> 8), (byte)(chanelNumber & 0x00FF));
            C37 = new Ieeec372 {
                                   Function = Convert.ToUInt16(tmp[16].Equals(string.Empty) ? "0" : tmp[16]),
                                   FuncType = tmp[17],
                                   Order = Convert.ToUInt16(tmp[18].Equals(string.Empty) ? "0" : tmp[18]),
                                   DataNumber = Convert.ToUInt16(tmp[19].Equals(string.Empty) ? "0" : tmp[19])
                               };
            // Read as UInt16 and cut to a byte, so 300 becomes 44.
            Protection = (byte)Convert.ToUInt16(tmp[20].Equals(string.Empty) ? "0" : tmp[20]);
            if (TypeOfConversion == 16) {
                SetPortSpeedSettings();
            }    
        }

        /// <summary>
        /// Replaces any options from SerialChanelVal with nine speeds divided by 1000, formatted
        /// with one decimal in the current culture, such as "1.2" or "921.6"; each id is the
        /// double, unlike the int ids from SerialChanelVal.
        /// </summary>
        private void SetPortSpeedSettings()
        {
            PossibleSettingValues.Clear();
            possibleValues.Clear();
            var speeds = new double[] { 1200.0 / 1000, 2400.0 / 1000, 4800.0 / 1000, 9600.0 / 1000, 19200.0 / 1000, 38400.0 / 1000, 57600.0 / 1000, 115200.0 / 1000, 921600.0 / 1000 };
            foreach (var val in speeds)
            {
                possibleValues.Add(string.Format("{0:F1}", val));
                PossibleSettingValues.Add(new EnumSettingValue(possibleValues[possibleValues.Count - 1], val));
            }
        }


        protected override int GetMaxElemCount() {
            return 21;
        }

        /// <summary>
        /// Name takes SmsName. Initializer assignments run in written order, so StrMin precedes
        /// SerialChanelVal and the clone's lists are rebuilt from that string; Parse and
        /// SetPortSpeedSettings do not run, and C37 and the attribute objects are shared.
        /// </summary>
        public override ConfigElem GetClone() {
            AnalogValueString retval = new AnalogValueString {
                                                                 Name = SmsName,
                                                                 SpaCommand = SpaCommand,
                                                                 SmsName = SmsName,
                                                                 IndName = IndName,
                                                                 ChanelCount = ChanelCount,
                                                                 TypeOfConversion = TypeOfConversion,
                                                                 StrMin = StrMin,
                                                                 StrMax = StrMax,
                                                                 AttribA = AttribA,
                                                                 AttribB = AttribB,
                                                                 InnerName = InnerName,
                                                                 IndValue = IndValue,
                                                                 VarType = VarType,
                                                                 SerialChanelVal = SerialChanelVal,
                                                                 IndShortName = IndShortName,
                                                                 Gin = Gin,
                                                                 C37 = C37,
                                                                 Protection = Protection,
                                                                 OnlyFirst = OnlyFirst,
                                                                 OnlySecond = OnlySecond
                                                             };
            return retval;
        }

        /// <summary>
        /// Returns null when both GIN parts are zero, so BaseHeader.GetSettings leaves the value
        /// out; Gin must be non-null. The element belongs to a throwaway XmlDocument and the caller
        /// imports it. When both values are written, Type ends up with Value2's type code.
        /// </summary>
        public override XmlElement GetSettings()
        {
            XmlDocument xml = new XmlDocument();
            if (Gin.Entry == 0 && Gin.Group == 0)
                return null;
            XmlElement node =
                xml.CreateElement("AnalogValueString");
            node.SetAttribute("Name", SmsName);
            if (Value1 != null && !OnlySecond)
            {
                if (Value1 is string)
                    node.SetAttribute("Value1", Value1 as string);
                else
                    node.SetAttribute("Value1", Value1.ToString());
                TypeCode code = Type.GetTypeCode(Value1.GetType());
                node.SetAttribute("Type", code.ToString());
            }
            if (Value2 != null && !OnlyFirst)
            {
                if (Value2 is string)
                    node.SetAttribute("Value2", Value2 as string);
                else                    
                    node.SetAttribute("Value2", Value2.ToString());
                TypeCode code = Type.GetTypeCode(Value2.GetType());
                node.SetAttribute("Type", code.ToString());
            }
            return node;
        }

        /// <summary>
        /// Range checks apply only to edited values; both bounds are inclusive and an empty or
        /// unparsable bound is ignored. With StrMin "0" and StrMax "10", 10 passes and 10.5 fails.
        /// </summary>
        public bool ValueInDiapason(double value)
        {
            if (!IsEdited) return true;
            double min, max;
            if (!string.IsNullOrEmpty(StrMin)) {
                if (Utils.TryParseDouble(StrMin, out min))
                {
                    if (value < min) return false;                    
                }
            }
            if (!string.IsNullOrEmpty(StrMax)) {
                if (Utils.TryParseDouble(StrMax, out max))
                {
                    if (value > max) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True exactly for conversion types 0x77, 0x78 and 0x87; the first test is a negated pair
        /// of inequalities, so 0x78 gives true and 0x10 gives false.
        /// </summary>
        public static bool HaveAngle(AnalogValueString value) {
            if (!((value.TypeOfConversion != 0x0077) && (value.TypeOfConversion != 0x0078)) || (value.TypeOfConversion == 0x0087)) return true;
            return false;
        }
    }
}
