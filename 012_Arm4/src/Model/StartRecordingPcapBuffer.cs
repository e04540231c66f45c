/*
 * Maps the StartRecordingPcap state word to NetLogPcapStates, and maps each state to a localized
 * display name.
 */
using System.Collections.Generic;
using Cfg.Properties;

namespace Arm4.Model
{
    /// <summary>Value written to the StartRecordingPcap word: 2 starts recording (the state then reads Alarm, "recording").</summary>
    internal enum StartRecordingPcapStates
    {
        Launch = 2,
    }

    static class StartRecordingPcapBuffer
    {
        public static NetLogPcapStates ReadState(byte[] data)
        {
            // Reads only the first two bytes, mapping 0, 1 and 2 to NotReady, Ready and Alarm. Any
            // other value, a null buffer or a buffer shorter than two bytes raises InfoException.
            if (data == null || data.Length < 2) throw new InfoException(Resources.DataInBufferIncorrect);
            switch (System.BitConverter.ToUInt16(data, 0))
            {
                case 0: return NetLogPcapStates.NotReady;
                case 1: return NetLogPcapStates.Ready;
                case 2: return NetLogPcapStates.Alarm;
                default: throw new InfoException(Resources.DataInBufferIncorrect);
            }
        }

        /// <summary>
        /// The resource strings are read once, when the class initialises, so later culture changes
        /// do not alter the names. GetName throws for a state missing from this dictionary.
        /// </summary>
        public static Dictionary<NetLogPcapStates, string> NetLogPcapStateNames { get; } = new Dictionary<NetLogPcapStates, string>
        {
            { NetLogPcapStates.NotReady, Resources.NotReady },
            { NetLogPcapStates.Ready, Resources.Ready },
            { NetLogPcapStates.Alarm, Resources.RecordProcessPcap }
        };
        public static string GetName(this NetLogPcapStates state)
        {
            return NetLogPcapStateNames[state];
        }
    }
}
