/*
 * Names the protocol a variable element is attached to, with None at 0 and the five protocol kinds
 * at 1 to 5 in declaration order.
 */
using MementoMaster;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.Protocols.MMSClient
{
    /// <summary>
    /// Тип подключаемого протокола.
    /// </summary>
    public enum VariableElementTypes
    {
        None,
        Iec103SlaveType,
        Iec104ClientType,
        ModbusType,
        MmsClientType,
        MmsServerType
    }
}
