/*
 * Models a warning event: its state text is decoded from Data1 alone as warning bits, whatever the
 * code, and its name comes from a lookup table with the base name as fallback.
 */
namespace HFTransceiverClasses
{
    public class WarningEvent : RegEvent
    {
        public new EventEnums.WarningEventCodes EventCode { get { return (EventEnums.WarningEventCodes)base.EventCode; } }

        public WarningEvent(byte code) : base(EventEnums.RegEventTypes.Warning)
        {
            base.EventCode = code;
        }

        public override string State
        {
            get
            {
                switch (this.EventCode) {
                    default:
                        // Data2 is not used here, unlike TechnologicalEvent, which decodes the
                        // combined 16-bit Data.
                        return EventEnums.GetWarningEventStateNameByFlags((EventEnums.WarningEventBits)this.Data1);
                }
            }
        }

        public override string Name {
            get {
                return EventEnums.WarningEventNames.ContainsKey(EventCode) ? EventEnums.WarningEventNames[EventCode] : base.Name;
            }
        }
    }
}
