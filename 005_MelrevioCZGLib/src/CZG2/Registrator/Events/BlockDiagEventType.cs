/*
 * Splits block diagnostic events into link errors (0) and block errors (1), numbered by
 * declaration order.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using MementoMaster;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CzgVerification;

namespace Melrevio.CZGLib.CZG2.Registrator.Events
{
    public enum BlockDiagEventType
    {
        LinkErrors,
        BlockErrors
    }
}
