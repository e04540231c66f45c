/*
 * Turns a raw AC event code byte into a registered event. For four request and answer codes, the
 * low two bits carry a device number, which Parse splits off and Name appends. For three level
 * codes, State shows Data2 followed by a unit string from resources.
 */
using HFTransceiverClasses.Properties;
using Syrotec.AltFXtension;

namespace HFTransceiverClasses
{
    public class ACEvent : RegEvent
    {
        private byte DeviceNumber { get; set; }

        public new EventEnums.AcEventCodes EventCode
        {
            get
            {
                return (EventEnums.AcEventCodes)base.EventCode;
            }
        }

        public ACEvent(byte code)
            : base(EventEnums.RegEventTypes.AC)
        {
            Parse(code);
        }

        public override string Name
        {
            get
            {
                // A code missing from AcEventsNames falls back to the base name, and a device
                // number of 0 gives the plain table name with no suffix.
                return EventEnums.AcEventsNames.ContainsKey(EventCode) ?
                    DeviceNumber > 0 ? 
                    EventEnums.AcEventsNames[EventCode] + " " + DeviceNumber :
                    EventEnums.AcEventsNames[EventCode]
                    : base.Name;
            }
        }

        public override string State
        {
            get
            {
                switch (EventCode)
                {
                    case EventEnums.AcEventCodes.EvLevelAC_Upper:
                    case EventEnums.AcEventCodes.EvLevelAC_Nn:
                    case EventEnums.AcEventCodes.EvLevelAC_TooLow:
                        return string.Format(System.Globalization.CultureInfo.CurrentCulture, 
                            "{0} {1}", Data2, Resources.ACEvent_State_dB);
                }
                return string.Empty;
            }
        }

        private void Parse(byte code)
        {
            // Masking with 0xFC clears the low two bits. If the result is one of the listed codes,
            // low bits 10 give DeviceNumber 2. Any other result keeps the whole byte as the event
            // code.
            var ev = (EventEnums.AcEventCodes)(byte)(code & 0xFC);
            if (ev.In(new[] { 
                EventEnums.AcEventCodes.SendingRequestToAc00, 
                EventEnums.AcEventCodes.SendingAnswerAc00, 
                EventEnums.AcEventCodes.EvAK_PrmZapros, 
                EventEnums.AcEventCodes.EvAK_PrmAnsver }))
            {
                base.EventCode = (byte)ev;
                DeviceNumber = (byte)(code & 0x03);
            }
            else base.EventCode = code;
        }
    }
}
