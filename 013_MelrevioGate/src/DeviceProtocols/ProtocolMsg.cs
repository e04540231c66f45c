/*
 * Outcome of a protocol command, as held in IDeviceProtocol.Message; None is zero.
 */
namespace Melrevio.Gate.DeviceProtocols
{
    enum ProtocolMsg
    {
        None = 0,
        CommandTimeout,
        CommandExecuted,
        CommandCrcError,
        CommandError,
    }

}
