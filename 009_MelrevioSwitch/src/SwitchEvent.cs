/*
 * Decodes one switch operation record from a raw byte list into a SwitchEvent and turns raw state
 * codes into SwitchState values. ParseEvent reads a BCD timestamp, four single-byte fields and a
 * float or double at fixed offsets from the record start. It hands the state byte to
 * GetSwitchStateFromCode, which picks one of two code tables by the ver4503 flag.
 */
namespace Melrevio.Switch
{
    using System;
    using System.Collections.Generic;

    using Melrevio.CZGLib.CZG.Switch;
    using Melrevio.UUtils;

    /// <summary>
    /// Срабатывание выключателя
    /// </summary>
    public class SwitchEvent
    {
        public int SwitchOffCount;
        public int SwitchOnCount;

        public DateTime Date = DateTime.Now;
        /// <summary>
        /// The -1 and Unknown defaults remain only when the parameterless constructor is used,
        /// since ParseEvent and the full constructor assign all of these.
        /// </summary>
        public int SwitchNo = -1;
        public int SwitchPhaseNo = -1;
        public SwitchState State = SwitchState.Unknown;
        public int VectorIndex = -1;
        public double Value;
        
        public double Ktr = 1;
        public double LostResource;
        public double RestResource;

        public DateTime Duration = new DateTime(0);
        public DateTime StateChangeTime = new DateTime(0);

        public ushort DateQuality = 0;

        public bool IsTestEvent
        {
            get
			{
				// Tests bit 0x80 of the enum's numeric value, not of the raw code: an underlying
				// value of 0x81 gives true, 0x01 gives false.
				return ((int)State & 0x80) > 0;
			}
        }

        /// <summary>
        /// Byte offsets relative to index: an 8-byte timestamp (six BCD bytes plus a 2-byte
        /// millisecond field), single bytes at 8 to 11, then the value from 12.
        /// </summary>
        private const int DateTimeIndex = 0;
        private const int SwitchNoIndex = 8;
        private const int SwitchPhaseNoIndex = 9;
        private const int StateIndex = 10;
        private const int VectorNoIndex = 11;
        private const int ValueIndex = 12;

        public SwitchEvent()
        {
        }

        public SwitchEvent(
            DateTime date,
            int switchno,
            int switchphaseno,
            SwitchState state,
            int vectorindex,
            double value)
        {
            this.Date = date;
            this.SwitchNo = switchno;
            this.SwitchPhaseNo = switchphaseno;
            this.State = state;
            this.VectorIndex = vectorindex;
            this.Value = value;
        }

        public static SwitchEvent ParseEvent(List<byte> data, int index, int sliceSize, bool ver4503)
        {
            var e = new SwitchEvent();

            int gg1 = index;
            // Each BCD byte keeps tens in the high nibble and units in the low nibble, so 0x59
            // becomes 5*10+9 = 59.
            int ss = ((data[gg1] & 0xF0) >> 4) * 10 + (data[gg1] & 0x0F);
            int mm = ((data[gg1 + 1] & 0xF0) >> 4) * 10 + (data[gg1 + 1] & 0x0F);
            int hh = ((data[gg1 + 2] & 0xF0) >> 4) * 10 + (data[gg1 + 2] & 0x0F);
            int DD = ((data[gg1 + 3] & 0xF0) >> 4) * 10 + (data[gg1 + 3] & 0x0F);
            int MM = ((data[gg1 + 4] & 0xF0) >> 4) * 10 + (data[gg1 + 4] & 0x0F);
            int YY = ((data[gg1 + 5] & 0xF0) >> 4) * 10 + (data[gg1 + 5] & 0x0F);
            int ms = Utils.ByteArrayToUShort(data, gg1 + 6);

            // The year is two-digit, offset from 2000; an out-of-range month, day, hour or
            // millisecond makes this DateTime constructor throw ArgumentOutOfRangeException.
            e.Date = new DateTime(2000 + YY, MM, DD, hh, mm, ss, ms);
            e.SwitchNo = data[index + SwitchNoIndex];
            e.SwitchPhaseNo = data[index + SwitchPhaseNoIndex];
            e.State = GetSwitchStateFromCode(data[index + StateIndex], ver4503);
            e.VectorIndex = data[index + VectorNoIndex];
            // sliceSize << 1 exceeds 16 only for sliceSize above 8: 9 gives 18 and reads an 8-byte
            // double, while 8 gives 16 and reads a 4-byte float widened to double.
            e.Value = ((sliceSize << 1) > 16) ? BitConverter.ToDouble(data.ToArray(), index + ValueIndex) : BitConverter.ToSingle(data.ToArray(), index + ValueIndex);

            return e;
        }

        /// <summary>
        /// Used when ver4503 is true: Off, On, CmdOff and CmdOn codes are one higher than in the
        /// other table, 0x0F and 0x8F match, and adding 0x80 gives each Test counterpart.
        /// </summary>
        private static readonly Dictionary<int, SwitchState> SwitchStateCode4503 = new Dictionary<int, SwitchState>
        {
            { 0x01, SwitchState.Off },
            { 0x02, SwitchState.On },
            { 0x09, SwitchState.CmdOff },
            { 0x0A, SwitchState.CmdOn },
            { 0x0F, SwitchState.ResetPhase },
            { 0x81, SwitchState.TestOff },
            { 0x82, SwitchState.TestOn },
            { 0x89, SwitchState.TestCmdOff },
            { 0x8A, SwitchState.TestCmdOn },
            { 0x8F, SwitchState.TestResetPhase }
        };

        private static readonly Dictionary<int, SwitchState> SwitchStateCode = new Dictionary<int, SwitchState>
        {
            { 0x00, SwitchState.Off },
            { 0x01, SwitchState.On },
            { 0x08, SwitchState.CmdOff },
            { 0x09, SwitchState.CmdOn },
            { 0x0F, SwitchState.ResetPhase },
            { 0x80, SwitchState.TestOff },
            { 0x81, SwitchState.TestOn },
            { 0x88, SwitchState.TestCmdOff },
            { 0x89, SwitchState.TestCmdOn },
            { 0x8F, SwitchState.TestResetPhase }
        };

        public static SwitchState GetSwitchStateFromCode(int state, bool ver4503)
        {
            var dict = ver4503 ? SwitchStateCode4503 : SwitchStateCode;

            // An absent code yields Unknown instead of throwing: 0x00 is Off without ver4503 but
            // Unknown with it, and 0x01 is On without it but Off with it.
            return dict.ContainsKey(state) ? (SwitchState)dict[state] : SwitchState.Unknown;
        }
    }
}
