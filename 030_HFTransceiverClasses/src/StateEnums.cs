/*
 * Holds the enums that describe a transceiver's reported state, work mode and alarm and warning
 * bit flags. Each enum is paired with a static dictionary that maps its members to display texts,
 * mostly taken from the resource file. Callers turn a raw value or a single flag into readable
 * text through these dictionaries.
 */
using System;
using System.Collections.Generic;
using HFTransceiverClasses.Properties;

namespace HFTransceiverClasses
{
    public class StateEnums
    {
        /// <summary>
        /// Implicit byte values run from 0 for Initialization to 8 for Waiting, matching the order
        /// of StateTypesNames.
        /// </summary>
        public enum StateTypes : byte
        {
            Initialization,
            Control,
            Start,
            Work,
            Restart,
            Failure,
            RemoteStart,
            RemoteManipStart,
            Waiting
        }
        /// <summary>
        /// The first five members take the implicit values 0 to 4, so Enabled is 0 and Error is 4.
        /// </summary>
        public enum WorkModeTypes : byte
        {
            Enabled,
            Disabled,
            TestTransmitter,
            TestReceiver,
            Error,//Работа с ошибкой
            // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
            ErrorState = 5,
            Normal = 6,
            Test = 7
        }


        /// <summary>
        /// Each member is one bit of a 16-bit word. RelayProtectout sits on the top bit, and no
        /// member holds 0x0080, 0x2000 or 0x4000.
        /// </summary>
        [Flags]
        public enum SystemAlarmFlagTypes : ushort
        {
            ErrorWritingToBszBlock = 0x01,
            ErrorWritingToDd5FPgaBcoBlock = 0x02,
            ErrorWritingToDd12FramBcoBlock = 0x04,
            ErrorReadingFromDd12FramBcoBlock = 0x08,
            NoAnswerAc = 0x10,
            LineInterference = 0x20,
            FailureProtectHFT = 0x40,

            RelayProtectout = 0x8000,
            FailureRemoteHft = 0x0100,
            LineInterferenceAtRemoteHft = 0x0200,
            NoAcResponseAtRemoteHft = 0x0400,
            FailureDfzAtRemoteHft = 0x0800,
            FailureOutPrmAtRemoteHft = 0x1000,
        }

        [Flags]
        public enum WarningFlagTypes : int
        {
            ReducingReserveFadingFromAc = 0x01,
            NoSignalAnalogManipulation = 0x02,
            WarningAtSignalsProtects = 0x04,
            LineInterference = 0x08,
        }

        [Flags]
        public enum BlocksAlarmFlagTypes : int
        {
            NoHfSignalAtOutputBiumBlock = 0x01,
            FalseHfSignalAtOutputBiumBlock = 0x02,
            NoFreqAtInputBium = 0x04,
            FalseFreqAtInputBium = 0x08,
            NoSignalOutPrmAtBlockBsz = 0x10,
            FalseSignalOutPrmAtBlockBsz = 0x20,
        }



        /// <summary>
        /// Keyed only by the first five modes, so looking up ErrorState, Normal or Test with the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<WorkModeTypes, string> WorkModeTypeNames { get; } = new Dictionary<WorkModeTypes, string>
        {
            { WorkModeTypes.Enabled, Resources.OperationalEvent_OperationMode0x00_Name},
            { WorkModeTypes.Disabled, Resources.OperationalEvent_OperationMode0x01_Name}, 
            { WorkModeTypes.TestTransmitter, Resources.OperationalEvent_OperationMode0x02_Name},
            { WorkModeTypes.TestReceiver, Resources.OperationalEvent_OperationMode0x03_Name},
            { WorkModeTypes.Error, Resources.WorkModeFault},
        };
        public static Dictionary<StateTypes, string> StateTypesNames { get; } = new Dictionary<StateTypes, string>
        {
            { StateTypes.Initialization, Resources.StateEnums_StateType_0x00},
            { StateTypes.Control, Resources.StateEnums_StateType_0x01}, 
            { StateTypes.Start, Resources.StateEnums_StateType_0x02},
            { StateTypes.Work, Resources.StateEnums_StateType_0x03},
            { StateTypes.Restart, Resources.StateEnums_StateType_0x04},
            { StateTypes.Failure, Resources.StateEnums_StateType_0x05},
            { StateTypes.RemoteStart, Resources.StateEnums_StateType_0x06},
            { StateTypes.RemoteManipStart, Resources.StateEnums_StateType_0x07},
            { StateTypes.Waiting, Resources.StateEnums_StateType_0x08},
        };

        /// <summary>
        /// The keys are single flags. A combined value such as 0x0011 is not a key, so callers must
        /// test each bit and look it up separately. Two entries are literal Russian strings rather
        /// than resources, so they stay the same under every UI culture.
        /// </summary>
        public static Dictionary<SystemAlarmFlagTypes, string> SystemAlarmFlagTypesNames { get; } = new Dictionary<SystemAlarmFlagTypes, string>
        {
            { SystemAlarmFlagTypes.ErrorWritingToBszBlock, Resources.StateEnums_SystemAlarmFlagTypes_0x0001},
            { SystemAlarmFlagTypes.ErrorWritingToDd5FPgaBcoBlock, Resources.StateEnums_SystemAlarmFlagTypes_0x0002}, 
            { SystemAlarmFlagTypes.ErrorWritingToDd12FramBcoBlock, Resources.StateEnums_SystemAlarmFlagTypes_0x0004},
            { SystemAlarmFlagTypes.ErrorReadingFromDd12FramBcoBlock, Resources.StateEnums_SystemAlarmFlagTypes_0x0008},
            { SystemAlarmFlagTypes.NoAnswerAc, Resources.StateEnums_SystemAlarmFlagTypes_0x0010},
            { SystemAlarmFlagTypes.LineInterference, Resources.StateEnums_SystemAlarmFlagTypes_0x0020},
            { SystemAlarmFlagTypes.FailureProtectHFT, "Неисправность канала ВЧ защит: Отказ АК 2"},
            { SystemAlarmFlagTypes.RelayProtectout, "Срабатывание реле «Вывод защиты»"},
            { SystemAlarmFlagTypes.FailureRemoteHft, Resources.StateEnums_SystemAlarmFlagTypes_0x0100},
            { SystemAlarmFlagTypes.LineInterferenceAtRemoteHft, Resources.StateEnums_SystemAlarmFlagTypes_0x0200},
            { SystemAlarmFlagTypes.NoAcResponseAtRemoteHft, Resources.StateEnums_SystemAlarmFlagTypes_0x0400},
            { SystemAlarmFlagTypes.FailureDfzAtRemoteHft, Resources.StateEnums_SystemAlarmFlagTypes_0x0800},
            { SystemAlarmFlagTypes.FailureOutPrmAtRemoteHft, Resources.StateEnums_SystemAlarmFlagTypes_0x1000},
         
        };
        /// <summary>
        /// Keyed by single bits only, like the other flag dictionaries; combined values have to be
        /// split into bits before lookup.
        /// </summary>
        public static Dictionary<BlocksAlarmFlagTypes, string> BlocksAlarmFlagTypesNames { get; } = new Dictionary<BlocksAlarmFlagTypes, string>
        {
            { BlocksAlarmFlagTypes.NoHfSignalAtOutputBiumBlock, Resources.StateEnums_BlocksAlarmFlagTypes_0x0001},
            { BlocksAlarmFlagTypes.FalseHfSignalAtOutputBiumBlock, Resources.StateEnums_BlocksAlarmFlagTypes_0x0002}, 
            { BlocksAlarmFlagTypes.NoFreqAtInputBium, Resources.StateEnums_BlocksAlarmFlagTypes_0x0004},
            { BlocksAlarmFlagTypes.FalseFreqAtInputBium, Resources.StateEnums_BlocksAlarmFlagTypes_0x0008},
            { BlocksAlarmFlagTypes.NoSignalOutPrmAtBlockBsz, Resources.StateEnums_BlocksAlarmFlagTypes_0x0010},
            { BlocksAlarmFlagTypes.FalseSignalOutPrmAtBlockBsz, Resources.StateEnums_BlocksAlarmFlagTypes_0x0020},
         
        };
        /// <summary>
        /// Covers the four defined warning bits; a value with several bits set needs one lookup per
        /// bit.
        /// </summary>
        public static Dictionary<WarningFlagTypes, string> WarningFlagTypesNames { get; } = new Dictionary<WarningFlagTypes, string>
        {
            { WarningFlagTypes.ReducingReserveFadingFromAc, Resources.StateEnums_WarningFlagTypes_0x0001},
            { WarningFlagTypes.NoSignalAnalogManipulation, Resources.StateEnums_WarningFlagTypes_0x0002}, 
            { WarningFlagTypes.WarningAtSignalsProtects, Resources.StateEnums_WarningFlagTypes_0x0004},
            { WarningFlagTypes.LineInterference, Resources.StateEnums_WarningFlagTypes_0x0008},
        };
    }
}
