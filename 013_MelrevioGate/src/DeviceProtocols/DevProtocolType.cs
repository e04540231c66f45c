/*
 * Device protocol kinds; ModbusRTU comes first, so it is zero and the default.
 */
namespace Melrevio.Gate.DeviceProtocols
{
    public enum DevProtocolType
    {
        ModbusRTU,
        ModbusTCP,
        Iec103,
        Iec61850,
        ModbusRtuByTCP,
    }
}
