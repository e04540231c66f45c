/*
 * Static lookup data for the UPASK settings: frequency ranges keyed by bandwidth, key and
 * display-label pairs for selection lists, a table of integer pairs, and numeric limit ranges.
 * Each limit range carries a text default with a numeric minimum, maximum and step. The labels
 * come from localized resources or from the key's own digits. All members are static readonly, and
 * none of this code changes them.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    public class UpaskStaticData
    {
        /// <summary>
        /// Keyed by the bandwidth values listed in BandWidths (2, 4, 8, 12); every minimum is 1.
        /// </summary>
        public static readonly Dictionary<int, int> FreqsMin = new Dictionary<int, int>
            {
                {2, 1},
                {4, 1},
                {8, 1},
                {12, 1},
            };

        /// <summary>
        /// Uses the same keys, and each maximum is the key times 1000, so bandwidth 8 allows up to
        /// 8000.
        /// </summary>
        public static readonly Dictionary<int, int> FreqsMax = new Dictionary<int, int>
            {
                {2, 2000},
                {4, 4000},
                {8, 8000},
                {12, 12000},
            };

        /// <summary>
        /// Key 0 and key 1 are each paired with a localized label.
        /// </summary>
        public static readonly List<KeyValuePair<int, string>> TelemechanicValues = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(0, Resources.UpaskStaticData_TelemechanicOf),
                new KeyValuePair<int, string>(1, Resources.UpaskStaticData_Telemechanic200bps),
            };

        public static readonly List<KeyValuePair<int, string>> LowTrackLevelValues = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(0, Resources.UpaskStaticData_LowTrackLevelValues_Off),
                new KeyValuePair<int, string>(1, Resources.UpaskStaticData_LowTrackLevelValues_Minus6),
            };

        /// <summary>
        /// Four rows of exactly two integers each.
        /// </summary>
        public static readonly int[][] CentralFreqs = new int[][] {
            new int[] { 17, 999 }, 
            new int[] { 18, 998 }, 
            new int[] { 20, 996 }, 
            new int[] { 22, 994 }
        };

        /// <summary>
        /// Each key's label is the key written as text, so 12 shows as "12".
        /// </summary>
        public static readonly List<KeyValuePair<int, string>> BandWidths = new List<KeyValuePair<int, string>>()
        {
            new KeyValuePair<int, string>(2, "2"), 
            new KeyValuePair<int, string>(4, "4"), 
            new KeyValuePair<int, string>(8, "8"), 
            new KeyValuePair<int, string>(12, "12"), 
        };

        /// <summary>
        /// Enumerable.Range(5, 11) starts at 5 and yields 11 values, so the entries run from 5
        /// through 15, each cast to byte and labeled with its digits.
        /// </summary>
        public static readonly List<KeyValuePair<byte, string>> SignalNoiseBlockingTimes = Enumerable.Range(5, 11).Select(x => new KeyValuePair<byte, string>((byte)x, x.ToString())).ToList();

        public static readonly List<KeyValuePair<int, string>> Groups = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(0, Resources.UpaskStaticData_Groups_A),
                new KeyValuePair<int, string>(1, Resources.UpaskStaticData_Groups_B),
            };

        /// <summary>
        /// Each label is a number followed by a localized unit text; for the hour entries that
        /// number is the key divided by 60, so 540 is labeled 9 and 1440 is labeled 24, while key 1
        /// is paired with the minute text.
        /// </summary>
        public static readonly KeyValuePair<int, string>[] AutotestIntervals = {
            new KeyValuePair<int, string>(1, 1 + Resources.UpaskStaticData_AutotestIntervals_Min) ,
            new KeyValuePair<int, string>(60, 1 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(120, 2 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(180, 3 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(240, 4 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(300, 5 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(360, 6 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(540, 9 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(720, 12 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(900, 15 + Resources.UpaskStaticData_AutotestIntervals__Hour),
            new KeyValuePair<int, string>(1080, 18 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(1260, 21 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
            new KeyValuePair<int, string>(1440, 24 + Resources.UpaskStaticData_AutotestIntervals__Hour) ,
        };

        /// <summary>
        /// Keys 0 through 4, each paired with a localized command label.
        /// </summary>
        public static readonly KeyValuePair<int, string>[] TermCommands = {
            new KeyValuePair<int, string>(0, Resources.UpaskStaticData_TermCommands_Reset) ,
            new KeyValuePair<int, string>(1, Resources.UpaskStaticData_TermCommands_Start) ,
            new KeyValuePair<int, string>(2, Resources.UpaskStaticData_TermCommands_Сброс_ResetIndication) ,
            new KeyValuePair<int, string>(3, Resources.UpaskStaticData_TermCommands_StartAutotest) ,
            new KeyValuePair<int, string>(4, Resources.UpaskStaticData_TermCommands_ResetAutotest)
        };

        // client's limits
        #region client's limits
        public static readonly Dictionary<int, string> SecureSignCmdLevels = new Dictionary<int, string>{ { -6, "-6" }, { -9, "-9" }, { -12, "-12" } };
        /// <summary>
        /// DefaultValue is stored as text while Min, Max and Step are numbers; here the default of
        /// -20.0 equals Min, and values move in steps of 0.1 between -20 and 10.
        /// </summary>
        public static readonly LzgLimitRange ReactionSensitivityLimit = new LzgLimitRange { DefaultValue = "-20.0", Min = -20, Max = 10, Step = 0.1 };
        public static readonly LzgLimitRange ReceiverLevelLimit = new LzgLimitRange { DefaultValue = "0.0", Min = -30, Max = 30, Step = 0.1 };
        public static readonly LzgLimitRange CmdLevelLimit = new LzgLimitRange { DefaultValue = "20.0", Min = 0, Max = 60, Step = 0.1 };
        /// <summary>
        /// The text default "5" parses as an integer and matches the reaction delay that
        /// UpaskReceiverSignal gives Upask blocks; the whole-number step of 1 keeps values between
        /// 0 and 20.
        /// </summary>
        public static readonly LzgLimitRange ReactionDelayLimit = new LzgLimitRange { DefaultValue = "5", Min = 0, Max = 20, Step = 1 };
        public static readonly LzgLimitRange TransferDurationLimit = new LzgLimitRange { DefaultValue = "50", Min = 40, Max = 100, Step = 1 };
        /// <summary>
        /// The default of 15000 sits at the top of the 3000..15000 range.
        /// </summary>
        public static readonly LzgLimitRange TransferDurationWithTrackingCmdLimit = new LzgLimitRange { DefaultValue = "15000", Min = 3000, Max = 15000, Step = 1 };
        public static readonly LzgLimitRange SecureSignStockWarningLevelLimit = new LzgLimitRange { DefaultValue = "12.0", Min = 6, Max = 22, Step = 0.1 };
        public static readonly LzgLimitRange WarningSignalNoiseLevelLimit = new LzgLimitRange { DefaultValue = "12.0", Min = 0, Max = 20, Step = 0.1 };
        /// <summary>
        /// Shares the 0..20 range and 0.1 step of the warning limit above, with a default of 6.0
        /// instead of 12.0.
        /// </summary>
        public static readonly LzgLimitRange BlockSignalNoiseLevelLimit = new LzgLimitRange { DefaultValue = "6.0", Min = 0, Max = 20, Step = 0.1 };
        public static readonly LzgLimitRange AlarmSecureSignLevelLimit = new LzgLimitRange { DefaultValue = "26.0", Min = 0, Max = 40, Step = 0.1 };
        public static readonly LzgLimitRange FaultSecureSignalLevelLimit = new LzgLimitRange { DefaultValue = "25.0", Min = 0, Max = 40, Step = 0.1 };
        #endregion      
    }
}
