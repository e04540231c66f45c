/*
 * Models a technological event: its code chooses how the 16-bit Data value is decoded into a state
 * text, and its name comes from a lookup table when the code has an entry.
 */
using System;

namespace HFTransceiverClasses {
    public class TechnologicalEvent : RegEvent {
        /// <summary>
        /// Hides the byte property behind a typed enum view; the value stored is still the base
        /// byte.
        /// </summary>
        public new EventEnums.TechnologicalEventCodes EventCode { get { return (EventEnums.TechnologicalEventCodes)base.EventCode; } }
        public TechnologicalEvent(byte code) : base(EventEnums.RegEventTypes.Technological)
        {
            base.EventCode = code;
        }

        public override string State
        {
            get
            {
                // Only the three codes listed have state texts; every other code gives an empty
                // string.
                switch (EventCode) {
                    case EventEnums.TechnologicalEventCodes.FirstGroupFailure:
                        return EventEnums.GetGroup1FailureStateNamesByFlags((EventEnums.Group1FailureStateCodes)Data);
                    case EventEnums.TechnologicalEventCodes.SecondGroupFailure:
                        return EventEnums.GetGroup2FailureStateNamesByFlags((EventEnums.Group2FailureStateCodes)Data);
                    case EventEnums.TechnologicalEventCodes.WarningAlarmActivated:
                        return EventEnums.GetWarningAlarmActivatedStateNamesByFlags(
                            (EventEnums.WarningAlarmActivatedStateCodes) Data);
                    default:
                        return String.Empty;
                }
            }
        }

        public override string Name
        {
            // Falls back to the enum name of EventType when the code has no entry in the table.
            get { return EventEnums.TechnologicalEventNames.ContainsKey(this.EventCode) ? EventEnums.TechnologicalEventNames[this.EventCode] : base.Name; }
        }
    }
}
