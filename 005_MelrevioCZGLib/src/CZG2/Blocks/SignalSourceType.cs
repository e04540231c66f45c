using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.CZG2.Measurings;
using MementoMaster;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Тип событий, которые становятся источником сигнала
    /// </summary>
    public enum SignalSourceType
    {
        /// <summary>
        /// None is zero, so a default-initialized source has no type.
        /// </summary>
        None,
        Goose,
        Switch,
        QualityGoose,
        ValidityGoose,
        CalcMeas,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Binputs = 6,
        Blocks = 7,
        Iec61850Goose = 8,
        InGoose = 9,
        Led = 10
    }
}
