using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using MementoMaster;
using static IEC61850.CidEnums;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    /// <summary>
    /// Группа измерений
    /// </summary>
    public enum Iec104SignalGroup
    {
        /// <summary>
        /// The order is implicit from zero, so new groups go only at the end.
        /// </summary>
        SinglePointInformation,
        DoublePointInformation,
        ShortFloatingPointNumber,
        ValueWithTransientStateIndication,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        ChangeMoment
    }
}
