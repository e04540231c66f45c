using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;
using System.Text.RegularExpressions;
using System.Globalization;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG.Version;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    /// <summary>
    /// Settings of one outgoing GOOSE packet; values are read and written through the base class
    /// helpers, and the class limits are looked up in the config's limit list on each call rather
    /// than cached.
    /// </summary>
    [Serializable]
    public class OutGoosePacketSettings : GoosePacketSettings
    {
        /// <summary>
        /// Fallback sending period of 2000 ms, used when the config has no limit entries and as the
        /// loaders' default for parameter 6.
        /// </summary>
        public static readonly TimeSpan DefaultGooseSendingPeriod = TimeSpan.FromMilliseconds(2000);
        /// <summary>
        /// Fallback minimum period of 4 ms, used by the constructor when the
        /// Iec61850GooseOutParams9I limit entry is absent.
        /// </summary>
        public static readonly TimeSpan DefaultGooseSendingMinPeriod = TimeSpan.FromMilliseconds(4);
        /// <summary>
        /// Minimum-period message count for class None, used both at construction and by SetClass;
        /// every other class gets DefaultMessageGooseMinPeriodCount.
        /// </summary>
        public static readonly int DefaultMessageGooseMinPeriodCountNoneClass = 2;
        public static readonly int DefaultMessageGooseMinPeriodCount = 4;
        /// <summary>
        /// Count SetClass writes to MessageGooseDoubleIncreasePeriodCount for every class; the
        /// constructor also starts with it.
        /// </summary>
        public static readonly int DefaultMessageDoubleIncreasePeriodCount = 3;

        /// <summary>
        /// Names the constructor gives a packet only when the config or one of its limit entries is
        /// missing.
        /// </summary>
        public const string DefaultControlBlockName = "Goose_Out";
        public const string DefaultDataSetName = "Goose_DataSet";

        public const string HeaderApplicationIdName = "AppID";
        public const string HeaderControlBlockName = "GocbRef";
        public const string HeaderDataSetName = "DataSet";
        public const string HeaderGooseIdName = "GoID";
        public const string HeaderConfVersionName = "ConfRev";
        public const string HeaderVlanIdnName = "VlanID";

        public const int MaxVlanId = 4094;  //стандарт 4094
        public const int MinVlanId = 2;
        public const int MaxVlanPriority = 7;

        /// <summary>
        /// Each *_Param property holds the parameter object, and the matching plain property reads
        /// and writes its value through GetCzgParameterValue and SetCzgParameterValue, so callers
        /// can use either form.
        /// </summary>
        public ICzgParameter<TimeSpan> GooseSendingPeriod_Param { get; private set; }

        public TimeSpan GooseSendingPeriod
        {
            get { return GetCzgParameterValue(GooseSendingPeriod_Param); }
            set { SetCzgParameterValue(GooseSendingPeriod_Param, value); }
        }

        /// <summary>
        /// The GooseClass setter changes only the class; SetClass changes it together with the
        /// class defaults.
        /// </summary>
        public ICzgParameter< GooseClassType> GooseClass_Param { get; private set; }

        public GooseClassType GooseClass
        {
            get { return GetCzgParameterValue(GooseClass_Param); }
            set { SetCzgParameterValue(GooseClass_Param, value); }
        }

        public ICzgParameter<TimeSpan> GooseSendingMinPeriod_Param { get; private set; }

        public TimeSpan GooseSendingMinPeriod
        {
            get { return GetCzgParameterValue(GooseSendingMinPeriod_Param); }
            set { SetCzgParameterValue(GooseSendingMinPeriod_Param, value); }
        }

        /// <summary>
        /// Unlike the earlier parameters, this one and the next two have public setters, so the
        /// parameter objects themselves can be replaced from outside.
        /// </summary>
        public ICzgParameter<int> MessageGooseMinPeriod_Param { get; set; }
        public int MessageGooseMinPeriodCount
        {
            get { return GetCzgParameterValue(MessageGooseMinPeriod_Param); }
            set { SetCzgParameterValue(MessageGooseMinPeriod_Param, value); }
        }
        public int MessageGooseMinPeriodMinCount = 2;
        public int MessageGooseMinPeriodMaxCount = 10;

        public ICzgParameter<bool> DoubleIncreasePeriod_Param { get; set; }
        public bool DoubleIncreasePeriodEnabled
        {
            get { return GetCzgParameterValue(DoubleIncreasePeriod_Param); }
            set { SetCzgParameterValue(DoubleIncreasePeriod_Param, value); }
        }

        public ICzgParameter<int> MessageDoubleIncreasePeriod_Param { get; set; }
        public int MessageGooseDoubleIncreasePeriodCount
        {
            get { return GetCzgParameterValue(MessageDoubleIncreasePeriod_Param); }
            set { SetCzgParameterValue(MessageDoubleIncreasePeriod_Param, value); }
        }
        public int MessageDoubleIncreasePeriodMinCount = 1;
        public int MessageDoubleIncreasePeriodMaxCount = 10;

        /// <summary>
        /// Builds the parameters from the default values in the config's limit list, or from the
        /// constants above when the config or any of limit entries 0 to 6 is missing.
        /// </summary>
        public OutGoosePacketSettings(CzgConfig2 czgConfig)
        {
            // Stored before any parameter is created; SetClass, the range properties, validation
            // and Index all read it later.
            this._config = czgConfig;

            #region Создание параметров

            // All seven entries must be present for this branch; entry 5 only takes part in the
            // check, since the configuration version starts at 0.
            if (CzgConfig != null
                && czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams0 != null
                && CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams1 != null
                && czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams2 != null
                && czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams3 != null
                && czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams4 != null
                && czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams5 != null
                && czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6 != null)
            {
                MulticastMacAddress = CreateCzgParameter<string>(czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams0.DefaultValue);
                // Limit default values go through Convert.ToInt32, so a default that cannot be
                // converted throws here.
                ApplicationId = CreateCzgParameter(Convert.ToInt32(czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams1.DefaultValue));
                ControlBlockName = CreateCzgParameter<string>(czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams2.DefaultValue);
                DataSetName = CreateCzgParameter<string>(czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams3.DefaultValue);
                GooseId = CreateCzgParameter<string>(czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams4.DefaultValue);
                GooseConfigurationVersion = CreateCzgParameter(0);
                // Period defaults are milliseconds, e.g. a default of 1000 becomes a one-second
                // TimeSpan.
                GooseSendingPeriod_Param = CreateCzgParameter(TimeSpan.FromMilliseconds(Convert.ToInt32(czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6.DefaultValue)));
                GooseSendingMinPeriod_Param = CreateCzgParameter(TimeSpan.FromMilliseconds(czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9I == null ? DefaultGooseSendingMinPeriod.TotalMilliseconds : Convert.ToInt32(czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9I.DefaultValue)));
                // The count starts at the class None value, matching the class assigned below.
                MessageGooseMinPeriod_Param = CreateCzgParameter<int>(DefaultMessageGooseMinPeriodCountNoneClass);
                DoubleIncreasePeriod_Param = CreateCzgParameter<bool>(true);
                MessageDoubleIncreasePeriod_Param = CreateCzgParameter(DefaultMessageDoubleIncreasePeriodCount);
            }
            else
            {
                // Only the sending period, control block name and data set name are set on this
                // path; the other parameters are not created here.
                GooseSendingPeriod_Param = CreateCzgParameter<TimeSpan>(DefaultGooseSendingPeriod);
                ControlBlockName = DefaultControlBlockName;
                DataSetName = DefaultDataSetName;
            }

            // Every packet starts as class None whichever branch ran, and AcceptChanges is called
            // only after all parameters exist.
            this.GooseClass_Param = CreateCzgParameter(GooseClassType.None);
            AcceptChanges();
            #endregion Создание параметров
        }

        /// <summary>
        /// Switches the packet to a GOOSE class and reloads the class-dependent values, raising
        /// OnConfigChanged once at the end rather than per value.
        /// </summary>
        public void SetClass(GooseClassType newClass)
        {
            // The class is written first because the range properties used in the None case read
            // GooseClass to pick their limits. Without a config only the class changes.
            GooseClass = newClass;

            if (_config== null) 
                return;

            // Class None gets the minimum-period count of 2 and every other class 4; the
            // double-increase count and flag are reset for all classes.
            bool isVersion_5_7_5_0 = newClass == GooseClassType.None;
            MessageGooseMinPeriodCount = isVersion_5_7_5_0 ? DefaultMessageGooseMinPeriodCountNoneClass : DefaultMessageGooseMinPeriodCount;
            MessageGooseDoubleIncreasePeriodCount = DefaultMessageDoubleIncreasePeriodCount;
            DoubleIncreasePeriodEnabled = true;

            switch (newClass)
            {
                case GooseClassType.None:
                    // For class None the current period is kept but clamped into the None limits,
                    // e.g. with limits 10..60000 a period of 5 ms becomes 10 ms and 70000 ms
                    // becomes 60000 ms.
                    if (GooseSendingPeriod.TotalMilliseconds < GetGooseSendingPeriodMin)
                        GooseSendingPeriod = TimeSpan.FromMilliseconds(GetGooseSendingPeriodMin);
                    if (GooseSendingPeriod.TotalMilliseconds > GetGooseSendingPeriodMax)
                        GooseSendingPeriod = TimeSpan.FromMilliseconds(GetGooseSendingPeriodMax);
                    break;

                // Each class case overwrites the application ID, both periods and the MAC address
                // with that class's defaults from the limit list; class None leaves them
                // unchanged.
                case GooseClassType.I_Type1A:
                    ApplicationId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1I.DefaultValue);
                    GooseSendingPeriod = TimeSpan.FromMilliseconds(Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams6I.DefaultValue));
                    GooseSendingMinPeriod = TimeSpan.FromMilliseconds(Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams9I.DefaultValue));
                    MulticastMacAddress = _config.LZGConfig.LimitsList.Iec61850GooseOutParams0I.DefaultValue;
                    break;

                case GooseClassType.II_Type1B:
                    ApplicationId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1Ii.DefaultValue);
                    GooseSendingPeriod = TimeSpan.FromMilliseconds(Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams6Ii.DefaultValue));
                    GooseSendingMinPeriod = TimeSpan.FromMilliseconds(Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams9Ii.DefaultValue));
                    MulticastMacAddress = _config.LZGConfig.LimitsList.Iec61850GooseOutParams0Ii.DefaultValue;
                    break;

                case GooseClassType.III_Type1B:
                    ApplicationId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1Iii.DefaultValue);
                    GooseSendingPeriod = TimeSpan.FromMilliseconds(Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams6Iii.DefaultValue));
                    GooseSendingMinPeriod = TimeSpan.FromMilliseconds(Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams9Iii.DefaultValue));
                    MulticastMacAddress = _config.LZGConfig.LimitsList.Iec61850GooseOutParams0Iii.DefaultValue;
                    break;

                default:
                    // An undefined enum value throws, but only after the class and the counts have
                    // been written, so those changes remain.
                    throw new ArgumentOutOfRangeException("newClass");
            }
            // Reached only when the switch completed; the null check keeps this a no-op without a
            // handler.
            if (_config?.OnConfigChanged != null)
                _config.OnConfigChanged(this, default(EventArgs));
        }

        /// <summary>
        /// Each range property reads the limit entry of the current class and falls back to the
        /// class-independent entry for None or any other value; entry 6 holds the sending period in
        /// milliseconds.
        /// </summary>
        public int GetGooseSendingPeriodMin
        {
            get
            {
                switch (GooseClass)
                {
                    case GooseClassType.I_Type1A:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6I.Min);
                    case GooseClassType.II_Type1B:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6Ii.Min);
                    case GooseClassType.III_Type1B:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6Iii.Min);
                    default:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6.Min);
                }
            }
        }

        public int GetGooseSendingPeriodMax
        {
            get
            {
                switch (GooseClass)
                {
                    case GooseClassType.I_Type1A:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6I.Max);
                    case GooseClassType.II_Type1B:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6Ii.Max);
                    case GooseClassType.III_Type1B:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6Iii.Max);
                    default:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams6.Max);
                }
            }
        }

        public int GetGooseSendingMinPeriodMin
        {
            get
            {
                switch (GooseClass)
                {
                    case GooseClassType.I_Type1A:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9I.Min);
                    case GooseClassType.II_Type1B:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9Ii.Min);
                    case GooseClassType.III_Type1B:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9Iii.Min);
                    default:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9I?.Min ?? 4);
                }
            }
        }

        /// <summary>
        /// The default case borrows the class III maximum, or 1000 when that entry is missing.
        /// </summary>
        public int GetGooseSendingMinPeriodMax
        {
            get
            {
                switch (GooseClass)
                {
                    case GooseClassType.I_Type1A:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9I.Max);
                    case GooseClassType.II_Type1B:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9Ii.Max);
                    case GooseClassType.III_Type1B:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9Iii.Max);
                    default:
                        return Convert.ToInt32(CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams9Iii?.Max ?? 1000);
                }
            }
        }

        #region Проверки диапозонов

        /// <summary>
        /// Returns null when the ID is acceptable, otherwise the allowed range as text for an error
        /// message; isHex only changes how the bounds are printed, e.g. 4095 prints as FFF with "X"
        /// and 4095 with "D".
        /// </summary>
        public string ValidatingRangeApplicationId(int id, bool isHex)
        {
            if (GooseClass != GooseClassType.None
                || _config.CzgVersion < (CZGVersion)"4.5.0.9"
                || _config.CzgVersion == (CZGVersion)"5.0.0.0"
                || _config.CzgVersion == (CZGVersion)"5.0.0.1")
            {
                int minId = 0, maxId = 0;

                // With no default case, any other enum value keeps both bounds at 0, so only ID 0
                // passes.
                switch (GooseClass)
                {
                    case GooseClassType.I_Type1A:
                        minId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1I.Min);
                        maxId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1I.Max);
                        break;
                    case GooseClassType.II_Type1B:
                        minId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1Ii.Min);
                        maxId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1Ii.Max);
                        break;
                    case GooseClassType.III_Type1B:
                        minId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1Iii.Min);
                        maxId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1Iii.Max);
                        break;
                    case GooseClassType.None:
                        minId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1.Min);
                        maxId = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1.Max);
                        break;
                }

                // Bounds are inclusive, and the returned text has the form [min..max].
                if (id > maxId || id < minId)
                {
                    return string.Format(CultureInfo.CurrentCulture, "[{0}..{1}]",
                        minId.ToString(isHex ? "X" : "D"),
                        maxId.ToString(isHex ? "X" : "D"));
                }
            }
            else
            {
                int RangeIdI_Min = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1.Min),
                    RangeIdI_Max = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1.Max),
                    RangeIdIII_Min = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1I.Min),
                    RangeIdIII_Max = Convert.ToInt32(_config.LZGConfig.LimitsList.Iec61850GooseOutParams1I.Max);
                // An ID is rejected only when it lies outside both ranges, e.g. with ranges 0..100
                // and 200..300, ID 150 fails while 250 passes.
                if ((id < RangeIdI_Min || id > RangeIdI_Max) && (id < RangeIdIII_Min || id > RangeIdIII_Max))
                {
                    return isHex ?
                        string.Format(CultureInfo.CurrentCulture, Resources.RangeDoubleOr, RangeIdI_Min.ToString("X"),  RangeIdI_Max.ToString("X"), RangeIdIII_Min.ToString("X"), RangeIdIII_Max.ToString("X"))
                        : string.Format(CultureInfo.CurrentCulture, Resources.RangeDoubleOr, RangeIdI_Min.ToString("D"),  RangeIdI_Max.ToString("D"), RangeIdIII_Min.ToString("D"),  RangeIdIII_Max.ToString("D"));
                }
            }
            // A null result means the ID is valid.
            return null;
        }

        /// <summary>
        /// Checks the MAC format first and then the class range, returning null when both pass or
        /// the message of the first failure; a null address makes Regex.IsMatch throw.
        /// </summary>
        public string ValidatingMacAddress(string address)
        {
            // Accepts six hex octets, each after the first optionally preceded by a dash, so
            // 01-0C-CD-01-00-00, 010CCD010000 and mixed forms all match, in either letter case.
            var regex = new Regex("^([0-9a-fA-F]{2}(?:[-]?[0-9a-fA-F]{2}){5})$");
            if (!regex.IsMatch(address))
                return Resources.MulticastMacAddress_Validating;

            // The range text is discarded here; callers that need it call
            // ValidatingRangeMacAddress directly.
            string strRange = string.Empty;

            string result = ValidatingRangeMacAddress(address, ref strRange);

            return result;
        }

        /// <summary>
        /// Returns null or an error message and passes back the allowed range as [min..max] text in
        /// Range; the address must already match the format regex, because the octet parse below
        /// needs at least ten hex digits once dashes are removed.
        /// </summary>
        public string ValidatingRangeMacAddress(string address, ref string Range)
        {
            // Class None has no MAC restriction and leaves Range unchanged.
            if (GooseClass == GooseClassType.None)
                return null;

            string rangeMinMac = string.Empty, rangeMaxMac = string.Empty;

            bool isLzgVersion_4_5_0_9 = _config.CzgVersion >= (CZGVersion)"4.5.0.9";

            // This takes the two hex digits at positions 8 and 9 once dashes are removed, which are
            // positions 12 and 13 of a 17-character dashed address. An even octet marks an even
            // address. Dashed and undashed addresses give the same octet.
            bool isGroupNecessary = long.Parse(address.Replace("-", string.Empty).Substring(8, 2), NumberStyles.HexNumber,
                    CultureInfo.CurrentCulture) % 2 == 0;

            // An empty message means no parity rule was broken.
            string message = string.Empty;

            switch (GooseClass)
            {
                case GooseClassType.I_Type1A:
                    rangeMinMac = _config.LZGConfig.LimitsList.Iec61850GooseOutParams0I.DefaultValue.ToUpper(CultureInfo.InvariantCulture);
                    rangeMaxMac = _config.LZGConfig.LimitsList.Iec61850GooseOutParams0IMax.DefaultValue.ToUpper(CultureInfo.InvariantCulture);
                    if (isLzgVersion_4_5_0_9 && !isGroupNecessary)
                        message = Resources.MacAddressGooseClassOne;
                    break;

                case GooseClassType.II_Type1B:
                    rangeMinMac = _config.LZGConfig.LimitsList.Iec61850GooseOutParams0Ii.DefaultValue.ToUpper(CultureInfo.InvariantCulture);
                    rangeMaxMac = _config.LZGConfig.LimitsList.Iec61850GooseOutParams0IiMax.DefaultValue.ToUpper(CultureInfo.InvariantCulture);
                    if (isLzgVersion_4_5_0_9 && isGroupNecessary)
                        message = Resources.MacAddressGooseClassTwo;
                    break;

                case GooseClassType.III_Type1B:
                    rangeMinMac = _config.LZGConfig.LimitsList.Iec61850GooseOutParams0Iii.DefaultValue.ToUpper(CultureInfo.InvariantCulture);
                    rangeMaxMac = _config.LZGConfig.LimitsList.Iec61850GooseOutParams0IiiMax.DefaultValue.ToUpper(CultureInfo.InvariantCulture);
                    break;
            }

            // Range is filled before any early return, so the caller gets it even when the result
            // is null.
            Range = string.Format(CultureInfo.CurrentCulture, "[{0}..{1}]", rangeMinMac, rangeMaxMac);
            // Missing bounds leave nothing to check against; this also covers any class outside
            // the three cases.
            if (string.IsNullOrEmpty(rangeMinMac) || string.IsNullOrEmpty(rangeMaxMac))
                return null;

            // The parity message is formatted with the range and a two-space string as its
            // arguments.
            if (!string.IsNullOrEmpty(message))
                return string.Format(CultureInfo.CurrentCulture, message, Range, " ".PadRight(2));

            // The numeric range check runs for every class on older versions but only for class
            // III on newer ones.
            if (!isLzgVersion_4_5_0_9 || GooseClass.NotIn(GooseClassType.I_Type1A, GooseClassType.II_Type1B))
            {
                // Address and bounds all pass through ConvertMacToLong, which converts only the
                // uppercase dashed form and gives 0 for anything else.
                long conversionMac = ConvertMacToLong(address.ToUpper(CultureInfo.InvariantCulture)),
                    min = ConvertMacToLong(rangeMinMac),
                    max = ConvertMacToLong(rangeMaxMac);
                if (conversionMac < min || conversionMac > max)
                    return string.Format(CultureInfo.CurrentCulture, Resources.TheValidRange, Range);
            }

            return null;
        }

        /// <summary>
        /// Turns a dashed uppercase MAC into its 48-bit value, e.g. 00-00-00-00-01-0A becomes 266;
        /// any other form, including lowercase or undashed text, yields 0 instead of throwing.
        /// Twelve hex digits always fit in a long.
        /// </summary>
        public static long ConvertMacToLong(string mac)
        {
            var regex = new Regex("^[0-9A-F]{2}-[0-9A-F]{2}-[0-9A-F]{2}-[0-9A-F]{2}-[0-9A-F]{2}-[0-9A-F]{2}$");
            Match match = regex.Match(mac);
            if (!match.Success)
                return 0;
            string s = mac.Replace("-", string.Empty);
            return long.Parse(s, NumberStyles.HexNumber);
        }
        #endregion

        /// <summary>
        /// Titles are 1-based: the packet at index 0 is GOOSE_OUT_1.
        /// </summary>
        public override string Title
        {
            get { return "GOOSE_OUT_" + (Index + 1); }
        }

        /// <summary>
        /// Looked up in the owner's list on each call, so it shifts when earlier packets are
        /// removed, and is -1 when the packet is not in the list.
        /// </summary>
        public override int Index
        {
            get { return _config.Iec61850Settings.OutGooseSettings.PacketSettingsList.IndexOf(this); }
        }

        public string GetTitle(int index)
        {
            return "GOOSE_OUT_" + (index + 1);
        }

        /// <summary>
        /// Uses the packet's position in the list's OldList when it is there and the current title
        /// otherwise, e.g. a packet at OldList index 2 gives GOOSE_OUT_3 even if it now sits at
        /// index 0.
        /// </summary>
        public override string GetPath()
        {
            var goosesettings = _config.Iec61850Settings.OutGooseSettings.PacketSettingsList;
            int indexInOldList = goosesettings.OldList.IndexOf(this);
            if (indexInOldList < 0)
                return Title;
            return GetTitle(indexInOldList);
        }
    }

    /// <summary>
    /// Component holding all outgoing GOOSE packets in one child list, which the constructor
    /// registers with RegisterChildEntities.
    /// </summary>
    [Serializable]
    public class OutGooseSettings : CzgComponent2
    {
        public override string ComponentName
        {
            get { return "IEC61850_GOOSE_OUT"; }
        }

        public CzgOutGoosePacketSettingsList PacketSettingsList { get; private set; }

        /// <summary>
        /// Callers check this before adding; neither the list's Add nor
        /// CreateAndAddOutGoosePacketSettings consults it.
        /// </summary>
        public bool CanAddPacketSettings()
        {
            return PacketSettingsList.Count < MaxCount;
        }

        public int MaxCount
        {
            get
            {
                // A component without an owner also gets the limit of 1.
                CzgConfig2 config = Owner;
                int max = 1;
                if (config != null
                    && config.CzgVersion >= (CZGVersion)"4.5.0.2")
                {
                    if (config.EthernetProtocols.Iec61850 != null
                        && config.EthernetProtocols.Iec61850.AdditionalParameters.Count > 8
                        && config.EthernetProtocols.Iec61850.AdditionalParameters[8].Limit != null)
                    {
                        var limRange = config.EthernetProtocols.Iec61850.AdditionalParameters[8].Limit as LzgLimitRange;
                        max = limRange != null ? (int) limRange.Max : 5;
                    }
                }

                return max;
            }
        }

        public OutGooseSettings(CzgConfig2 czgConfig)
            : base(czgConfig)
        {
            PacketSettingsList = new CzgOutGoosePacketSettingsList(this);

            if (CzgConfig.LZGConfig?.LZGVersion < (CZGVersion)"4.1.0.2")
                PacketSettingsList.Add(new OutGoosePacketSettings(czgConfig) { GooseIndexBindingDataModel = 1 });

            // Called after the initial packet, if any, has been added.
            czgConfig?.EthernetProtocols?.CorrectOutGooseCounter();

            // AcceptChanges and registration run last, once the initial contents are final.
            PacketSettingsList.AcceptChanges();
            RegisterChildEntities(PacketSettingsList);
        }

        /// <summary>
        /// Adds the packet first and then picks its name, application ID and binding; because the
        /// new packet is already in the list, its own constructor values count as taken in each
        /// search.
        /// </summary>
        public OutGoosePacketSettings CreateAndAddOutGoosePacketSettings()
        {
            var outGoosePacketSettings = new OutGoosePacketSettings(Owner);
            PacketSettingsList.Add(outGoosePacketSettings);

            // Lowest positive n with no packet named Goose_Out_n, e.g. with Goose_Out_1 and
            // Goose_Out_3 present n is 2; the range is lazy, so only candidates up to the first
            // free one are tried.
            int controlBlockNameCounter = Enumerable.Range(1, Int32.MaxValue)
                .FirstOrDefault(
                    x => PacketSettingsList.All(p => p.ControlBlockName != "Goose_Out" + "_" + x));
            
            outGoosePacketSettings.ControlBlockName = "Goose_Out" + "_" + controlBlockNameCounter;

            // Counts down from the packet's current application ID to 1 and takes the first value
            // no packet uses, so a start of 16383 with no other packets gives 16382. No free value
            // gives 0, and a negative start makes Enumerable.Range throw.
            int applicationIdCounter = Enumerable.Range(1, outGoosePacketSettings.ApplicationId).Reverse()
                .FirstOrDefault(
                    x => PacketSettingsList.All(p => p.ApplicationId != x));
            outGoosePacketSettings.ApplicationId = applicationIdCounter;

            // Lowest positive binding number no packet uses, e.g. with 1 and 2 taken the result is
            // 3.
            int indexBindingDataModelCounter = Enumerable.Range(1, Int32.MaxValue)
                .FirstOrDefault(
                    x => PacketSettingsList.All(p => p.GooseIndexBindingDataModel != x));
            outGoosePacketSettings.GooseIndexBindingDataModel = indexBindingDataModelCounter;

            // The counter is corrected only after every field of the new packet is set.
            Owner.EthernetProtocols.CorrectOutGooseCounter();

            return outGoosePacketSettings;
        }
    }

    /// <summary>
    /// Child list that raises an event after each add, insert or successful remove made through
    /// this type.
    /// </summary>
    [Serializable]
    public class CzgOutGoosePacketSettingsList : CzgChildObjectList<OutGoosePacketSettings>
    {
        public CzgOutGoosePacketSettingsList(CZGObject owner) : base(owner)
        {

        }

        /// <summary>
        /// These methods hide rather than override the base ones, so the events fire only when the
        /// call goes through this type.
        /// </summary>
        public void Add(OutGoosePacketSettings packet)
        {
            base.Add(packet);
            OnAddPacketSetting(packet);
        }

        public void Insert(int index, OutGoosePacketSettings packet)
        {
            base.Insert(index, packet);
            OnAddPacketSetting(packet);
        }

        /// <summary>
        /// The remove event is raised only when the item was actually in the list.
        /// </summary>
        public bool Remove(OutGoosePacketSettings item)
        {
            bool result = base.Remove(item);
            if (result)
            {
                OnRemovePacketSetting(item);
            }
            return result;
        }

        #region события

        /// <summary>
        /// The field target keeps the handlers out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<OutGoosePacketSettings>> RemovePacketSettingEventHandler;

        private void OnRemovePacketSetting(OutGoosePacketSettings item)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
            EventHandler<CzgObjectEventArgs<OutGoosePacketSettings>> tmpHandler = RemovePacketSettingEventHandler;
            tmpHandler?.Invoke(this, new CzgObjectEventArgs<OutGoosePacketSettings>(item));
        }

        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<OutGoosePacketSettings>> AddPacketSettingEventHandler;
        
        private void OnAddPacketSetting(OutGoosePacketSettings item)
        {
                EventHandler<CzgObjectEventArgs<OutGoosePacketSettings>> tmpHandler = AddPacketSettingEventHandler;
                tmpHandler?.Invoke(this, new CzgObjectEventArgs<OutGoosePacketSettings>(item));
        }

        #endregion события
    }

    /// <summary>
    /// Oldest loader: fills a single packet from the Params element of the component's own section,
    /// reusing the first packet or creating one bound to data model 1.
    /// </summary>
    class OutGooseSettingsLoadAlgorithm : CzgComponentLoadAlgorithm2<OutGooseSettings>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, OutGooseSettings component)
        {
            IETALElementReader gooseOutParam = czgLoader.Section(componentName).Element("Params");
            // Only the first packet is filled; any others in the list are left untouched.
            OutGoosePacketSettings gooseOut = component.PacketSettingsList.FirstOrDefault();
            if (gooseOut == null)
            {
                gooseOut = new OutGoosePacketSettings(component.PacketSettingsList.Owner.GetOwner<CzgConfig2>()) { GooseIndexBindingDataModel = 1 };
                component.PacketSettingsList.Add(gooseOut);
            }
            // Each parameter index maps to one field, and the argument is the default passed to
            // the reader; GooseId gets no default.
            gooseOut.MulticastMacAddress = gooseOutParam.Parameter(0).AsString("01-0c-cd-01-00-00");
            gooseOut.ApplicationId = gooseOutParam.Parameter(1).AsInt(16383);
            gooseOut.ControlBlockName = gooseOutParam.Parameter(2).AsString("Goose_Out");
            gooseOut.DataSetName = gooseOutParam.Parameter(3).AsString("Goose_DataSet");
            gooseOut.GooseId = gooseOutParam.Parameter(4).AsString();
            gooseOut.GooseConfigurationVersion = gooseOutParam.Parameter(5).AsInt(0);
            gooseOut.GooseSendingPeriod = TimeSpan.FromMilliseconds(gooseOutParam.Parameter(6).AsInt((int)OutGoosePacketSettings.DefaultGooseSendingPeriod.TotalMilliseconds));
        }
    }

    /// <summary>
    /// Reads one packet per numbered section, componentName_1, componentName_2 and so on, replacing
    /// the list's contents.
    /// </summary>
    class OutGooseSettingsLoadAlgorithm_4_5_0_2 : OutGooseSettingsLoadAlgorithm
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, OutGooseSettings component)
        {
            // Clearing first means packets created by the constructor do not survive a load; Clear
            // is the base method, so no remove events fire.
            component.PacketSettingsList.Clear();

            var innerName = componentName + "_";
            var num = 1;
            // Stops at the first missing number, so with sections _1, _2 and _4 only two packets
            // are loaded.
            while (true)
            {
                var fullName = innerName + num;
                if (!czgLoader.SectionExists(fullName))
                    return;
                var packet = new OutGoosePacketSettings(component.PacketSettingsList.Owner.GetOwner<CzgConfig2>());
                // Each packet goes into the list through the list's Add before its fields are
                // read, so the add event sees the constructor values.
                component.PacketSettingsList.Add(packet);

                IETALElementReader outGooseParams = czgLoader.Section(fullName).Element("Params");
                LoadParams(packet, outGooseParams);

                // The VLAN defaults are disabled, priority 4 and ID 0.
                outGooseParams = czgLoader.Section(fullName).Element("VLan");
                packet.VLanEnabled = outGooseParams.Parameter(0).AsBool(false);
                packet.VLanPriority = outGooseParams.Parameter(1).AsInt(4);
                packet.VLanID = outGooseParams.Parameter(2).AsInt(0);

                outGooseParams = czgLoader.Section(fullName).Element("NetworkInterface");
                packet.NetworkInterfaceIndex = outGooseParams.Parameter(0).AsInt(0);

                num++;
            }
        }

        protected virtual void LoadParams(OutGoosePacketSettings outGoosePacketSettings
            , IETALElementReader element)
        {
            outGoosePacketSettings.MulticastMacAddress = element.Parameter(0).AsString("01-0c-cd-01-00-00");
            outGoosePacketSettings.ApplicationId = element.Parameter(1).AsInt(16383);
            outGoosePacketSettings.ControlBlockName = element.Parameter(2).AsString("Goose_Out");
            outGoosePacketSettings.DataSetName = element.Parameter(3).AsString("Goose_DataSet");
            outGoosePacketSettings.GooseId = element.Parameter(4).AsString();
            outGoosePacketSettings.GooseConfigurationVersion = element.Parameter(5).AsInt(0);
            outGoosePacketSettings.GooseSendingPeriod = TimeSpan.FromMilliseconds(element.Parameter(6).AsInt((int)OutGoosePacketSettings.DefaultGooseSendingPeriod.TotalMilliseconds));
        }
    }

    class OutGooseSettingsLoadAlgorithm_4_5_0_7 : OutGooseSettingsLoadAlgorithm_4_5_0_2
    {
        protected override void LoadParams(OutGoosePacketSettings outGoosePacketSettings, IETALElementReader element)
        {
            base.LoadParams(outGoosePacketSettings, element);
            outGoosePacketSettings.FixedEncoding = element.Parameter(7).AsBool(false);
        }
    }
}
