using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    /// <summary>
    /// Represents the <see cref="CzgIec104ClientServer" /> save algorithm for format 4.5.1.3.
    /// </summary>
    internal class CzgIec104ClientServerSaveAlgorithm_4_5_1_3 : CzgIec104ClientServerSaveAlgorithm_4_5_1_2
    {
        /// <summary>
        /// Saves the signal server specific data.
        /// </summary>
        /// <param name="saver">The CZG file saver.</param>
        /// <param name="server">The IEC 60870-5-104 client server.</param>
        /// <param name="index">The parameter index.</param>
        protected override void SaveSignals(IETALWriter saver, CzgIec104ClientServer server, int index)
        {
            // The base class writes the other signal parameters first; this override only adds
            // parameter 4 for each signal element.
            base.SaveSignals(saver, server, index);

            var num = 1;
            // Element numbers start at 1 and follow the order of SignalsItems, so they must match
            // the numbering used by the base writer.
            var componentName = $"Iec104SignalServer_{index}";
            try
            {
                var componentData = server.GetOwner<CzgConfig2>();
                if (componentData == null)
                    return;

                foreach (var signalItem in server.SignalsItems)
                {
                    var czgSettlementCycleSignal = componentData
                        .SettlementCycle.SettlementCycleSignals
                        .OfType<ReceivingSettlementCycleSignal>()
                        .FirstOrDefault(x => x.SourceReceivingSignal?.Equals(signalItem) ?? false);
                    // The value is the index of the settlement cycle signal that receives this
                    // item, or 0 when no signal refers to it.
                    saver.WriteElementParameter(componentName, num++, 4, czgSettlementCycleSignal?.IndexOfType ?? 0);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
