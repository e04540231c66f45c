/*
 * Value types of an IEC-104 client signal: @bool is 0, float32 1 and unsigned32 2. The @ lets a
 * keyword serve as a member name.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using MementoMaster;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    /// <summary>
    /// Тип сигнала
    /// </summary>
    public enum SignalType
    {
        @bool,
        float32,
        unsigned32,
    }
}
