/*
 * Static protocol tables and extension helpers for HFTModbusCommands. MajorCommand folds
 * oscillogram subcommands into READ_OSCILL before any lookup, CommandAnswerLen tells
 * HFTModbusCommand.Execute and ParsePacket how many bytes an answer has and where its content
 * begins, StaticAnswerControlSumCommands turns off checksum checking, and CommandsNames gives
 * display text.
 */
using System.Collections.Generic;
using HFTProtocols.Classes;
using System.Linq;
using static HFTProtocols.Enums;

namespace HFTProtocols
{
    public static class Dictionaries
    {
        /// <summary>
        /// Maps READ_OSCILL through READ_OSCILL+14 (0x21 to 0x2F) to READ_OSCILL and returns any
        /// other command unchanged, e.g. 0x25 becomes 0x21 and 0x03 stays 0x03.
        /// </summary>
        public static HFTModbusCommands MajorCommand(this HFTModbusCommands cmd)
        {
            return CombinedCommandsDict.ContainsKey(cmd) ? CombinedCommandsDict[cmd] : cmd;
        }

        /// <summary>
        /// True only for the fifteen oscillogram commands, READ_OSCILL itself included.
        /// </summary>
        public static bool CombinedCommand(this HFTModbusCommands cmd)
        {
            return CombinedCommandsDict.ContainsKey(cmd);
        }

        /// <summary>
        /// True for the three error answers UNKNOW_COMMAND, IN_WORK_CHANGING_ERROR and
        /// CONTROL_SUMM_ERROR.
        /// </summary>
        public static bool IsError(this HFTModbusCommands cmd)
        {
            return ErrorCommands.Contains(cmd);
        }

        #region Словари

        /// <summary>
        /// Keys are major commands read with the indexer, so a command missing here makes Execute
        /// or ParsePacket throw and report OtherError. A fixed answer totals 3 + 1 + Param + 1
        /// bytes: READ_CURRENT_STATE 36, READ_INFO 113; a dynamic one totals 3 + CountParamSize +
        /// AdditionalBytes + count * Param + 1. Event reads carry a one-byte count, one additional
        /// byte and 10-byte records, oscillogram data a two-byte count and 4-byte records, and
        /// error answers have Param 0 and are 5 bytes long.
        /// </summary>
        public static Dictionary<HFTModbusCommands, PacketStructure> CommandAnswerLen = new Dictionary<HFTModbusCommands, PacketStructure>
        {
            {HFTModbusCommands.READ_CURRENT_STATE, new PacketStructure(31, 1)},
            {HFTModbusCommands.WRITE_WORK_MODE, new PacketStructure(2, 1)},
            {HFTModbusCommands.WRITE_GROUP2_PARAMS, new PacketStructure(26, 1)},
            {HFTModbusCommands.READ_GROUP2_PARAMS, new PacketStructure(26, 1)},
            {HFTModbusCommands.WRITE_GROUP3_PARAMS, new PacketStructure(27, 1)},
            {HFTModbusCommands.READ_GROUP3_PARAMS, new PacketStructure(27, 1)},
            {HFTModbusCommands.SET_DATE_TIME, new PacketStructure(6, 1)},
            {HFTModbusCommands.WRITE_PASSWORDS, new PacketStructure(6, 1)},
            {HFTModbusCommands.READ_PASSWORDS, new PacketStructure(8, 1)},
            {HFTModbusCommands.REMOTE_CONTROL, new PacketStructure(1, 1)},
            {HFTModbusCommands.WRITE_INFO, new PacketStructure(108, 1)},
            {HFTModbusCommands.READ_INFO, new PacketStructure(108, 1)},
            {HFTModbusCommands.READ_WARNING_EVENTS, new PacketStructure(10, 1, true){ AdditionalBytes = 1 } },
            {HFTModbusCommands.READ_OPERATIONAL_EVENTS, new PacketStructure(10, 1, true){ AdditionalBytes = 1 } },
            {HFTModbusCommands.READ_TECHNOLOGICAL_EVENTS, new PacketStructure(10, 1, true){ AdditionalBytes = 1 } },
            {HFTModbusCommands.READ_AC_EVENTS, new PacketStructure(10, 1, true){ AdditionalBytes = 1 } },
            {HFTModbusCommands.READ_OSCILL_PARAMS, new PacketStructure(12, 1, true)},
            {HFTModbusCommands.READ_OSCILL, new PacketStructure(4,2, true)},
            {HFTModbusCommands.UNKNOW_COMMAND, new PacketStructure(0, 1)},
            {HFTModbusCommands.IN_WORK_CHANGING_ERROR, new PacketStructure(0, 1)},
            {HFTModbusCommands.CONTROL_SUMM_ERROR, new PacketStructure(0, 1)},
        };

        /// <summary>
        /// MajorCommand and this key list depend on the fifteen oscillogram commands being
        /// consecutive byte values; READ_OSCILL maps to itself, so CombinedCommand is true for it
        /// as well.
        /// </summary>
        private static readonly Dictionary<HFTModbusCommands, HFTModbusCommands> CombinedCommandsDict = new Dictionary<HFTModbusCommands, HFTModbusCommands>
        {
            {HFTModbusCommands.READ_OSCILL, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+1, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+2, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+3, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+4, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+5, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+6, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+7, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+8, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+9, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+10, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+11, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+12, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+13, HFTModbusCommands.READ_OSCILL},
            {HFTModbusCommands.READ_OSCILL+14, HFTModbusCommands.READ_OSCILL}
        };

        /// <summary>
        /// Used by IsError; these three commands also have zero-size bodies in CommandAnswerLen.
        /// </summary>
        public static readonly List<HFTModbusCommands> ErrorCommands = new List<HFTModbusCommands>
        {
            HFTModbusCommands.CONTROL_SUMM_ERROR,
            HFTModbusCommands.IN_WORK_CHANGING_ERROR,
            HFTModbusCommands.UNKNOW_COMMAND
        };

        /// <summary>
        /// Answers to these commands are accepted without checksum verification;
        /// NeedCheckControlSum looks them up after MajorCommand, so every oscillogram subcommand
        /// skips the check too. None is included, so a raw packet too short to name a command is
        /// not checked either.
        /// </summary>
        public static readonly List<HFTModbusCommands> StaticAnswerControlSumCommands = new List<HFTModbusCommands>
        {
            HFTModbusCommands.READ_WARNING_EVENTS,
            HFTModbusCommands.READ_OPERATIONAL_EVENTS,
            HFTModbusCommands.READ_TECHNOLOGICAL_EVENTS,
            HFTModbusCommands.READ_AC_EVENTS,
            HFTModbusCommands.READ_OSCILL,
            HFTModbusCommands.READ_OSCILL_PARAMS,
            HFTModbusCommands.None
        };

        /// <summary>
        /// Display names are built once, when the class is first initialised: the resource strings
        /// are read in the UI culture current at that moment, and later culture changes don't reach
        /// them. Oscillogram subcommand READ_OSCILL+k is labelled with number k + 1.
        /// </summary>
        public static readonly Dictionary<HFTModbusCommands, string> CommandsNames = new Dictionary<HFTModbusCommands, string>
        {
            {HFTModbusCommands.WRITE_WORK_MODE, Properties.Resources.WorkModeChanging},
            {HFTModbusCommands.WRITE_GROUP2_PARAMS,Properties.Resources.GroupParamsWriting+"2"},
            {HFTModbusCommands.WRITE_GROUP3_PARAMS,Properties.Resources.GroupParamsWriting+"3"},
            {HFTModbusCommands.WRITE_INFO,Properties.Resources.TermInfoWriting},
            {HFTModbusCommands.WRITE_PASSWORDS,Properties.Resources.PasswordsWriting},
            {HFTModbusCommands.SET_DATE_TIME,Properties.Resources.SettingLocalTime_},
            {HFTModbusCommands.REMOTE_CONTROL,Properties.Resources.RemoteControlCommandWriting_},
            {HFTModbusCommands.READ_INFO, Properties.Resources.TermInfoReading},
            {HFTModbusCommands.READ_WARNING_EVENTS, Properties.Resources.ReadingWarningEvents},
            {HFTModbusCommands.READ_OPERATIONAL_EVENTS, Properties.Resources.ReadingOperationalEvents},
            {HFTModbusCommands.READ_TECHNOLOGICAL_EVENTS, Properties.Resources.ReadingTechnologicalEvents},
            {HFTModbusCommands.READ_AC_EVENTS, Properties.Resources.ReadingACEvents},
            {HFTModbusCommands.READ_OSCILL_PARAMS, Properties.Resources.ReadingOscillParams},
            {HFTModbusCommands.READ_CURRENT_STATE, Properties.Resources.ReadingCurrentState},
            {HFTModbusCommands.READ_GROUP2_PARAMS, Properties.Resources.ReadingGroupParameters+"2"},
            {HFTModbusCommands.READ_GROUP3_PARAMS, Properties.Resources.ReadingGroupParameters+ " 3"},
            {HFTModbusCommands.READ_PASSWORDS, Properties.Resources.ReadingPasswords},
            {HFTModbusCommands.READ_OSCILL, Properties.Resources.ReadingOscillogramm+"1"},
            {HFTModbusCommands.READ_OSCILL+1, Properties.Resources.ReadingOscillogramm+"2"},
            {HFTModbusCommands.READ_OSCILL+2, Properties.Resources.ReadingOscillogramm+"3"},
            {HFTModbusCommands.READ_OSCILL+3, Properties.Resources.ReadingOscillogramm+"4"},
            {HFTModbusCommands.READ_OSCILL+4, Properties.Resources.ReadingOscillogramm+"5"},
            {HFTModbusCommands.READ_OSCILL+5, Properties.Resources.ReadingOscillogramm+"6"},
            {HFTModbusCommands.READ_OSCILL+6, Properties.Resources.ReadingOscillogramm+"7"},
            {HFTModbusCommands.READ_OSCILL+7, Properties.Resources.ReadingOscillogramm+"8"},
            {HFTModbusCommands.READ_OSCILL+8, Properties.Resources.ReadingOscillogramm+"9"},
            {HFTModbusCommands.READ_OSCILL+9, Properties.Resources.ReadingOscillogramm+"10"},
            {HFTModbusCommands.READ_OSCILL+10, Properties.Resources.ReadingOscillogramm+"11"},
            {HFTModbusCommands.READ_OSCILL+11, Properties.Resources.ReadingOscillogramm+"12"},
            {HFTModbusCommands.READ_OSCILL+12, Properties.Resources.ReadingOscillogramm+"13"},
            {HFTModbusCommands.READ_OSCILL+13, Properties.Resources.ReadingOscillogramm+"14"},
            {HFTModbusCommands.READ_OSCILL+14, Properties.Resources.ReadingOscillogramm+"15"},
        };
        #endregion
    }
}
