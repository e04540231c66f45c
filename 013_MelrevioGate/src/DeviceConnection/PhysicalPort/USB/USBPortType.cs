/*
 * Names the USB adapter kind; UNKNOWN is zero, the default value.
 */
namespace Melrevio.Gate.DeviceConnection.PhysicalPort.USB
{
    internal enum USBPortType
    {
        UNKNOWN = 0,
        FTDI,
        MicroChip
    }
}
