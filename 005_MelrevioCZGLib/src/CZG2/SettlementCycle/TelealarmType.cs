/*
 * Source kinds for telealarm signals, stored as a byte, with none as zero.
 */
namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    public enum TelealarmType: byte
    {
        none = 0,
        BlockDiscreteInputs = 1,
        mAInput = 2,
        GOOSE = 3,
        MMS = 4,
        Modbus = 5,
        Iek104Client = 6
    }
}
