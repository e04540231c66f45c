/*
 * Holds shared, read-only lookup data for line interface settings. This covers the interface type
 * enumeration, lists and dictionaries that pair stored integer codes with localized display text,
 * and LzgLimitRange or LzgLimitEnumWithValue objects that give each editable value its default,
 * bounds and step. The codes match the integers that LineInterfaceParams holds and that the load
 * and save algorithms write, so renumbering an entry changes how existing files are read.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    public class LineInterfaceData
    {
        #region Enums

        /// <summary>
        /// Kept in files as its integer value, so the first four members carry their implicit
        /// numbers 0 to 3 in declaration order. IsSFPModuleSupported and IsTimeSlotUpdateSupported
        /// in LineInterfaceParams branch on C37_ST and C37_SFP.
        /// </summary>
        public enum TypeLineInterface
        {
            OB_SFP_100,
            E1_SFP_2,
            C37_SFP,
            C37_ST,
            // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
            Emulation = 4
        }
        #endregion

        #region Types

        /// <summary>
        /// Keyed by the stored Speed code. Code 0 carries a resource label instead of a rate and is
        /// the value LineInterfaceParams assigns when an interface is disabled, while codes 1 to 13
        /// name rates from 150 to 57600.
        /// </summary>
        public static readonly List<KeyValuePair<int, string>> SpeedValues = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(0,Resources.UpaskStaticData_TelemechanicOf),
            new KeyValuePair<int, string>(1,$"150 {Resources.Bps}"),
            new KeyValuePair<int, string>(2,$"300 {Resources.Bps}"),
            new KeyValuePair<int, string>(3,$"600 {Resources.Bps}"),
            new KeyValuePair<int, string>(4,$"1200 {Resources.Bps}"),
            new KeyValuePair<int, string>(5,$"1800 {Resources.Bps}"),
            new KeyValuePair<int, string>(6,$"2400 {Resources.Bps}"),
            new KeyValuePair<int, string>(7,$"4800 {Resources.Bps}"),
            new KeyValuePair<int, string>(8,$"7200 {Resources.Bps}"),
            new KeyValuePair<int, string>(9,$"9600 {Resources.Bps}"),
            new KeyValuePair<int, string>(10,$"14400 {Resources.Bps}"),
            new KeyValuePair<int, string>(11,$"19200 {Resources.Bps}"),
            new KeyValuePair<int, string>(12,$"38400 {Resources.Bps}"),
            new KeyValuePair<int, string>(13,$"57600 {Resources.Bps}")
        };

        /// <summary>
        /// Bounds the DataBytes property itself to 5 to 8 with default 8, while files keep the
        /// value minus 5, so the stored range is 0 to 3.
        /// </summary>
        public static readonly LzgLimitRange DataBytesLimit = new LzgLimitRange
        {
            DefaultValue = "8",
            Min = 5, Max = 8, Step = 1
        };

        /// <summary>
        /// Both reserve tables share keys 0 to 2 but swap the level numbers passed into the format
        /// strings: here key 1 formats the TC label with 1 and key 2 formats the LI label with 2,
        /// while CommandReservValuesTwo uses 2 and 1.
        /// </summary>
        public static readonly Dictionary<int, string> CommandReservValues = new Dictionary<int, string>
        {
            {0, Resources.LineInterface_CommandReserv_ValOff},
            {1, string.Format(Resources.LineInterface_CommandReserv_TC_Level, 1)},
            {2, string.Format(Resources.LineInterface_CommandReserv_LI_Level, 2)}
        };

        /// <summary>
        /// Key 2 is the value LineInterfaceParams looks for when one interface is disabled; any
        /// such entry also resets the other interface's time slots.
        /// </summary>
        public static readonly Dictionary<int, string> CommandReservValuesTwo = new Dictionary<int, string>
        {
            {0, Resources.LineInterface_CommandReserv_ValOff },
            {1, string.Format(Resources.LineInterface_CommandReserv_TC_Level, 2)},
            {2, string.Format(Resources.LineInterface_CommandReserv_LI_Level, 1)}
        };

        public static readonly Dictionary<int, string> TransferMode = new Dictionary<int, string>
        {
            {0, Resources.TransferMode_FixedDuration },
            {1, Resources.TransferMode_Following }
        };

        /// <summary>
        /// Keys 0 to 4 order the SFP module measurement groups in the same order as the threshold
        /// ranges below: temperature, voltage, current, transmitter power, receiver power.
        /// </summary>
        public static readonly List<KeyValuePair<int, string>> SfpModuleGroupNames = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int,string>(0, Resources.LineInterfaceUnit_SfpModule_Temperature),
            new KeyValuePair<int,string>(1, Resources.LineInterfaceUnit_SfpModule_Voltage),
            new KeyValuePair<int,string>(2, Resources.LineInterfaceUnit_SfpModule_Current),
            new KeyValuePair<int,string>(3, Resources.LineInterfaceUnit_SfpModule_TransmitterPower),
            new KeyValuePair<int,string>(4, Resources.LineInterfaceUnit_SfpModule_ReceiverPower)
        };

        /// <summary>
        /// Code 0 selects automatic and code 1 manual signalization settings.
        /// </summary>
        public static readonly List<KeyValuePair<int, string>> SfpModuleSignalizationSettings = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int,string>(0, Resources.Automatically),
            new KeyValuePair<int,string>(1, Resources.Manually),
        };

        /// <summary>
        /// The range 0 to 255 spans one byte, with default 1.
        /// </summary>
        public static readonly LzgLimitRange CommandSetParamAddres_Limit = new LzgLimitRange
        {
            DefaultValue = "1",
            Min = 0, Max = 255, Step = 1
        };

        /// <summary>
        /// Each SFP group has four thresholds that share one Min and Max. Their defaults nest as
        /// lower error &lt; lower warning &lt; upper warning &lt; upper error, which for
        /// temperature is -5.00 &lt; 0.00 &lt; 75.00 &lt; 80.00. Defaults are strings with two
        /// decimals to match the 0.01 step.
        /// </summary>
        public static readonly LzgLimitRange SFPModules_Temp_ThresHoldUppErrLimit = new LzgLimitRange
        {
            DefaultValue = "80.00",
            Min = -128, Max = 128, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_Temp_ThresHoldDownErrLimit = new LzgLimitRange
        {
            DefaultValue = "-5.00",
            Min = -128, Max = 128, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_Temp_ThresHoldUppWarnLimit = new LzgLimitRange
        {
            DefaultValue = "75.00",
            Min = -128, Max = 128, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_Temp_ThresHoldDownWarnLimit = new LzgLimitRange
        {
            DefaultValue = "0.00",
            Min = -128, Max = 128, Step = 0.01
        };
        /// <summary>
        /// Voltage defaults nest as 3.00 &lt; 3.10 &lt; 3.50 &lt; 3.70 inside 0 to 6.55.
        /// </summary>
        public static readonly LzgLimitRange SFPModules_Voltage_ThresHoldUppErrLimit = new LzgLimitRange
        {
            DefaultValue = "3.70",
            Min = 0, Max = 6.55, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_Voltage_ThresHoldDownErrLimit = new LzgLimitRange
        {
            DefaultValue = "3.00",
            Min = 0, Max = 6.55, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_Voltage_ThresHoldUppWarnLimit = new LzgLimitRange
        {
            DefaultValue = "3.50",
            Min = 0, Max = 6.55, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_Voltage_ThresHoldDownWarnLimit = new LzgLimitRange
        {
            DefaultValue = "3.10",
            Min = 0, Max = 6.55, Step = 0.01
        };
        /// <summary>
        /// Current defaults nest as 3.00 &lt; 5.00 &lt; 11.00 &lt; 12.00 inside 0 to 131.
        /// </summary>
        public static readonly LzgLimitRange SFPModules_Current_ThresHoldUppErrLimit = new LzgLimitRange
        {
            DefaultValue = "12.00",
            Min = 0, Max = 131, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_Current_ThresHoldDownErrLimit = new LzgLimitRange
        {
            DefaultValue = "3.00",
            Min = 0, Max = 131, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_Current_ThresHoldUppWarnLimit = new LzgLimitRange
        {
            DefaultValue = "11.00",
            Min = 0, Max = 131, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_Current_ThresHoldDownWarnLimit = new LzgLimitRange
        {
            DefaultValue = "5.00",
            Min = 0, Max = 131, Step = 0.01
        };
        /// <summary>
        /// Transmitter power defaults nest as -20.00 &lt; -18.00 &lt; -1.00 &lt; 0.00 inside -40 to
        /// 8.16, and receiver power below shares that range with -12.00 &lt; -9.50 &lt; -3.00 &lt;
        /// -2.00.
        /// </summary>
        public static readonly LzgLimitRange SFPModules_TransmitterPower_ThresHoldUppErrLimit = new LzgLimitRange
        {
            DefaultValue = "0.00",
            Min = -40, Max = 8.16, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_TransmitterPower_ThresHoldDownErrLimit = new LzgLimitRange
        {
            DefaultValue = "-20.00",
            Min = -40, Max = 8.16, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_TransmitterPower_ThresHoldUppWarnLimit = new LzgLimitRange
        {
            DefaultValue = "-1.00",
            Min = -40, Max = 8.16, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_TransmitterPower_ThresHoldDownWarnLimit = new LzgLimitRange
        {
            DefaultValue = "-18.00",
            Min = -40, Max = 8.16, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_ReceiverPower_ThresHoldUppErrLimit = new LzgLimitRange
        {
            DefaultValue = "-2.00",
            Min = -40, Max = 8.16, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_ReceiverPower_ThresHoldDownErrLimit = new LzgLimitRange
        {
            DefaultValue = "-12.00",
            Min = -40, Max = 8.16, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_ReceiverPower_ThresHoldUppWarnLimit = new LzgLimitRange
        {
            DefaultValue = "-3.00",
            Min = -40, Max = 8.16, Step = 0.01
        };
        public static readonly LzgLimitRange SFPModules_ReceiverPower_ThresHoldDownWarnLimit = new LzgLimitRange
        {
            DefaultValue = "-9.50",
            Min = -40, Max = 8.16, Step = 0.01
        };
        /// <summary>
        /// The range is 25 to 50, with the default at its top.
        /// </summary>
        public static readonly LzgLimitRange DPU_TestThresHold_Limit = new LzgLimitRange
        {
            DefaultValue = "50",
            Min = 25, Max = 50, Step = 1
        };
        /// <summary>
        /// Display names for the four physical types in enum order; Emulation has no entry, so a
        /// list built from this omits it.
        /// </summary>
        public static readonly List<KeyValuePair<TypeLineInterface, string>> DIO_TypeLineInterface = new List<KeyValuePair<TypeLineInterface, string>>
        {
            new KeyValuePair<TypeLineInterface,string>(TypeLineInterface.OB_SFP_100, Resources.TypeLineInterface_OB_SFP),
            new KeyValuePair<TypeLineInterface,string>(TypeLineInterface.E1_SFP_2, Resources.TypeLineInterface_E1_SFP),
            new KeyValuePair<TypeLineInterface,string>(TypeLineInterface.C37_SFP, Resources.TypeLineInterface_C37_SFP),
            new KeyValuePair<TypeLineInterface,string>(TypeLineInterface.C37_ST, Resources.TypeLineInterface_C37_ST)
        };
        /// <summary>
        /// Values are the strings 0 and 1, matching the integer SyncLineInterface codes, whose
        /// default 0 is the internal entry.
        /// </summary>
        public static readonly LzgLimitEnumWithValue DIO_SyncLineInterface = new LzgLimitEnumWithValue
        {
            Values = new List<EnumWithValue>
            {
                new EnumWithValue{Name = Resources.Internal, Value = "0"},
                new EnumWithValue{Name = Resources.External, Value = "1"}
            }
        };

        /// <summary>
        /// The range is 0 to 30 in steps of 1, and the default of 10 is the same number
        /// LineInterfaceParams and the loader use for TimeThresHold.
        /// </summary>
        public static readonly LzgLimitRange DIO_LoopTestingTime = new LzgLimitRange
        {
            DefaultValue = "10",
            Min = 0, Max = 30, Step = 1
        };

        /// <summary>
        /// Codes 0 and 1 as strings, the first labeled reliability and the second security.
        /// </summary>
        public static readonly LzgLimitEnumWithValue DIO_CommandCountValues = new LzgLimitEnumWithValue
        {
            Values = new List<EnumWithValue>
            {
                new EnumWithValue{Name = Resources.CommandValue_Reliability, Value = "0"},
                new EnumWithValue{Name = Resources.CommandValue_Security, Value = "1"}
            }
        };
        /// <summary>
        /// Codes 0 and 1 for the two interface standards; TypeInterface defaults to 0.
        /// </summary>
        public static readonly List<KeyValuePair<int, string>> DIO_TypeInterface = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int,string>(0, Resources.DIO_TypeInterface_422),
            new KeyValuePair<int,string>(1, Resources.DIO_TypeInterface_485)
        };
        /// <summary>
        /// ControlParity codes are 0 off, 1 even and 2 odd, and 0 is the default in both the
        /// constructor and the loader.
        /// </summary>
        public static readonly List<KeyValuePair<int, string>> DIO_ControlParity = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int,string>(0, Resources.Off),
            new KeyValuePair<int,string>(1, Resources.DIO_LineInterfaceEven),
            new KeyValuePair<int,string>(2, Resources.DIO_LineInterfaceOdd)
        };

        /// <summary>
        /// Four parameter types, coded 0 to 3 as strings in list order.
        /// </summary>
        public static readonly LzgLimitEnumWithValue DPU_ParameterType = new LzgLimitEnumWithValue
        {
            Values = new List<EnumWithValue>
            {
                new EnumWithValue{Name = Resources.RemoteDevice,Value = "0"},
                new EnumWithValue{Name = Resources.AutocontrolMode,Value = "1"},
                new EnumWithValue{Name = Resources.DeviceNumber,Value = "2"},
                new EnumWithValue{Name = Resources.ProtectionType,Value = "3"}
            }
        };
        #endregion
    }
}
