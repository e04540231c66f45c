/*
 * Extension methods map receiver and transmitter states to localized display names, next to fixed
 * buffer positions for analog and digital transceiver states. A state value with no case in its
 * switch maps to an empty string.
 */
using Cfg.Properties;

namespace Arm4.View
{
    static class TransceiverStates
    {
        /// <summary>
        /// Public mutable static fields, so other code can change these positions at run time.
        /// </summary>
        public static int RecieverStateBufferIndex = 28;
        public static int TransmitterStateBufferIndex = 29;
        public static int DigitalReceiverStateBufferIndex = 24;
        public static int DigitalTransmitterStateBufferIndex = 25;
        /// <summary>
        /// Receiver states with a case here are Work, Out, Ready, Test and Defect.
        /// </summary>
        public static string GetName(this RecieverStates recieverState)
        {
            switch (recieverState)
            {
                case RecieverStates.Work:
                    return Resources.Work;
                case RecieverStates.Out:
                    return Resources.StatesOut;
                case RecieverStates.Ready:
                    return Resources.Ready;
                case RecieverStates.Test:
                    return Resources.Test;
                case RecieverStates.Defect:
                    return Resources.StatesDefect;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// This map has no Ready case, unlike the receiver one, so any state without a case here
        /// returns an empty string.
        /// </summary>
        public static string GetName(this TransmitterStates transmitterStates)
        {
            switch (transmitterStates)
            {
                case TransmitterStates.Work:
                    return Resources.Work;
                case TransmitterStates.Out:
                    return Resources.StatesOut;
                case TransmitterStates.Test:
                    return Resources.Test;
                case TransmitterStates.Defect:
                    return Resources.StatesDefect;
                default:
                    return string.Empty;
            }
        }


    }
}
