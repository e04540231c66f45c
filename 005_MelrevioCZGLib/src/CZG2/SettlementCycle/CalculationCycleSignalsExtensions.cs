/*
 * Turns a service settlement-cycle signal type into its localized display text taken from the
 * library resources.
 */
using System;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    public static class CalculationCycleSignalsExtensions
    {
        /// <summary>
        /// Maps each of the three listed signal types to its own resource string, so a new enum
        /// member needs a case here.
        /// </summary>
        public static string GetString(this ServiceSettlementCycleSignalType signalType)
        {
            switch (signalType)
            {
                case ServiceSettlementCycleSignalType.Synchronization:
                    return Resources.CalculationCycleSignalsExtensions_Synchronization_of_the_settlement_cycle;
                case ServiceSettlementCycleSignalType.LockSynchronization:
                    return Resources.CalculationCycleSignalsExtensions_Blocking_the_synchronization_of_the_settlement_cycle;
                case ServiceSettlementCycleSignalType.SequenceNumber:
                    return Resources.CalculationCycleSignalsExtensions_Sequence_number_of_the_calculation_cycle_execution;
                // Any other value, such as an undefined integer cast to the enum, throws with the
                // offending value attached.
                default:
                    throw new ArgumentOutOfRangeException(nameof(signalType), signalType, Resources.TelealarmTypeExtensions_Unknown_signal_type);
            }
        }
    }
}
