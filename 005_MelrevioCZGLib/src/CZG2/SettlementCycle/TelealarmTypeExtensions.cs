/*
 * Turns a telealarm source kind into localized display text from the library resources.
 */
using System;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    public static class TelealarmTypeExtensions
    {
        /// <summary>
        /// Returns an empty string for none and a resource string for each of the six other
        /// members.
        /// </summary>
        public static string GetString(this TelealarmType telealarmType)
        {
            switch (telealarmType)
            {
                case TelealarmType.none:
                    return string.Empty;
                case TelealarmType.BlockDiscreteInputs:
                    return Resources.TelealarmTypeExtensions_Digital_input_block;
                case TelealarmType.mAInput:
                    return Resources.TelealarmTypeExtensions_mA_input;
                case TelealarmType.GOOSE:
                    return Resources.TelealarmTypeExtensions_GOOSE;
                case TelealarmType.MMS:
                    return Resources.TelealarmTypeExtensions_MMS;
                case TelealarmType.Modbus:
                    return Resources.TelealarmTypeExtensions_Modbus;
                case TelealarmType.Iek104Client:
                    return Resources.TelealarmTypeExtensions_МЭК_104;
                // Values outside the seven members, for example a byte 7 cast to the enum, throw
                // ArgumentException without naming the value, unlike the settlement-cycle signal
                // mapping.
                default:
                    throw new ArgumentException(Resources.TelealarmTypeExtensions_Unknown_signal_type);
            }
        }
    }
}
