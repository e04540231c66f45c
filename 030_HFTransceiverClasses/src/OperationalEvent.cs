/*
 * Represents an operational register event. It reads the base class's raw code byte as
 * OperationalEventCodes and turns code and data into display text through the EventEnums tables.
 * Name looks up the code's shared name, with a fallback for unknown codes, and appends Data1 for
 * commands sent to the remote device. State either decodes Data as a group-2 or group-3
 * changed-parameter mask or fetches a fixed state text.
 */
namespace HFTransceiverClasses
{
    public class OperationalEvent : RegEvent
    {
        /// <summary>
        ///     Код события
        /// </summary>
        public new EventEnums.OperationalEventCodes EventCode => (EventEnums.OperationalEventCodes)base.EventCode;

        /// <summary>
        /// Any byte is accepted. An unlisted code gives "Неизвестное событие" as Name and an empty
        /// State.
        /// </summary>
        public OperationalEvent(byte code) : base(EventEnums.RegEventTypes.Operational)
        {
            // The base qualifier is required because EventCode in this class hides the base member
            // with a read-only cast.
            base.EventCode = code;
        }

        /// <summary>
        /// Состояние (может отсутсвовать)
        /// </summary>
        public override string State
        {
            get
            {
                switch (EventCode)
                {
                    // Data is cast to the 16-bit mask. Example: 0x0003 gives the central-frequency
                    // and line-type names.
                    case EventEnums.OperationalEventCodes.ChangingParamsGroup2:
                        return EventEnums.GetGroup2ChangedByFlags((EventEnums.Group2ParamsFlags)Data);
                    case EventEnums.OperationalEventCodes.ChangingParamsGroup3:
                        return EventEnums.GetGroup3ChangedByFlags((EventEnums.Group3ParamsFlags)Data);
                    case EventEnums.OperationalEventCodes.WorkMode00:
                    case EventEnums.OperationalEventCodes.WorkMode01:
                    case EventEnums.OperationalEventCodes.WorkMode02:
                    case EventEnums.OperationalEventCodes.WorkMode03:
                    case EventEnums.OperationalEventCodes.OurDeviceExecutingCommand01:
                    case EventEnums.OperationalEventCodes.OurDeviceExecutingCommand02:
                    case EventEnums.OperationalEventCodes.OurDeviceExecutingCommand03:
                    case EventEnums.OperationalEventCodes.SendingCommand01ToRemoteDevice:
                    case EventEnums.OperationalEventCodes.SendingCommand02ToRemoteDevice:
                    case EventEnums.OperationalEventCodes.SendingCommand03ToRemoteDevice:
                    case EventEnums.OperationalEventCodes.ReceivingCommand01FromRemoteDevice:
                    case EventEnums.OperationalEventCodes.ReceivingCommand02FromRemoteDevice:
                    case EventEnums.OperationalEventCodes.ReceivingCommand03FromRemoteDevice:
                        // Each of the 13 codes reaching this line has an entry in the state table,
                        // so the indexer does not throw here.
                        return EventEnums.OperationalEventsStatesDictionary[EventCode];
                    // Covers passwords, start-button press and release, and any unlisted code.
                    default: return string.Empty;
                }
            }
        }

        /// <summary>
        /// Название (может отсутсвовать)
        /// </summary>
        public override string Name
        {
            get
            {
                // The ContainsKey check keeps an unknown code from throwing.
                var nm = !EventEnums.OperationalEventsDictionary.ContainsKey(EventCode) ? "Неизвестное событие" :
                    EventEnums.OperationalEventsDictionary[EventCode];

                // Only the sending triple 0x0d–0x0f gets Data1 after a space. Executed and
                // received command names stay bare.
                if (EventCode == EventEnums.OperationalEventCodes.SendingCommand01ToRemoteDevice ||
                    EventCode == EventEnums.OperationalEventCodes.SendingCommand02ToRemoteDevice ||
                    EventCode == EventEnums.OperationalEventCodes.SendingCommand03ToRemoteDevice)
                    nm += " " + Data1;

                return nm;
            }
        }
    }
}
