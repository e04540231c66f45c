/*
 * Declares ModbusRTUOptions, which holds nothing but an empty constructor.
 */
namespace Melrevio.Gate.DeviceProtocols.Modbus.RTU
{
    internal class ModbusRTUOptions
    {
        public ModbusRTUOptions()
        {
        }
    }
}
