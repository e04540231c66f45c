/*
 * Chooses whether information goes to the server without a timestamp (0) or with one (1), values
 * following declaration order.
 */
using MementoMaster;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    /// <summary>
    /// Тип передачи инфомации на сервер
    /// </summary>
    public enum SendRequestType
    {
        WithoutTimestamp,
        WithATimestamp
    }
}
