/*
 * Pairs each state of the measuring HF set with a localized display name from the resources. The
 * list has one entry per `State` member, in declaration order. Each entry's `Value` is the member
 * name produced by `ToString()`, so a stored state string can be matched back to its caption.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
    /// <summary>
    /// Состояния измерительного ВЧ-комплекта
    /// </summary>
    public static class HfMeasuringStates
    {
        /// <summary>
        /// Значения приема управляющих сигналов телеуправления
        /// </summary>
        public static LzgLimitEnumWithValue MeasureStateNames = new LzgLimitEnumWithValue()
        {
            Values = new List<EnumWithValue>()
            {
                new EnumWithValue(){Name = Properties.Resources.FirstState, Value = State.FirstState.ToString()},
                new EnumWithValue(){Name = Properties.Resources.ControlState, Value = State.Control.ToString()},
                new EnumWithValue(){Name = Properties.Resources.StartState, Value = State.Start.ToString()},
                new EnumWithValue(){Name = Properties.Resources.HfWorkState, Value = State.Work.ToString()},
                new EnumWithValue(){Name = Properties.Resources.Reserv, Value = State.Reserv.ToString()},
                new EnumWithValue(){Name = Properties.Resources.FaultState, Value = State.Fault.ToString()},
                new EnumWithValue(){Name = Properties.Resources.RemoteStart, Value = State.RemoteStart.ToString()},
                new EnumWithValue(){Name = Properties.Resources.RemoteManualStart, Value = State.RemoteManualStart.ToString()},
                new EnumWithValue(){Name = Properties.Resources.OperatorStart, Value = State.OperatorStart.ToString()},
                new EnumWithValue(){Name = Properties.Resources.OperatorManualStart, Value = State.OperatorManualStart.ToString()},
                new EnumWithValue(){Name = Properties.Resources.OutputState, Value = State.Output.ToString()}
            }
        };

        /// <summary>
        /// Each member except `FirstState` owns one bit, from `Control` at 0x001 up to `Output` at
        /// 0x200, so states can be combined. For example, `Start | Work` = 0x006 turns into "Start,
        /// Work" with `ToString()`, and that string matches no single `Value` in
        /// `MeasureStateNames`.
        /// </summary>
        [System.Flags]
        public enum State : int
        {
            /// <summary>
            /// Zero means no bit is set, so `FirstState` is also what an empty combination prints
            /// as. `HasFlag(FirstState)` is true for every value.
            /// </summary>
            FirstState = 0x000,
            Control = 0x001,
            Start = 0x002,
            Work = 0x004,
            Reserv = 0x008,
            Fault = 0x010,
            RemoteStart = 0x020,
            RemoteManualStart = 0x040,
            OperatorStart = 0x080,
            OperatorManualStart = 0x100,
            Output = 0x200
        } 
    }
}
