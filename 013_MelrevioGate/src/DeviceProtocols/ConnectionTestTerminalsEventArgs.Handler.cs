/*
 * Delegate type of the connection-test event that IDeviceProtocol exposes.
 */
namespace Melrevio.Gate.DeviceProtocols
{
    internal delegate void ConnectionTestTerminalHandler(object sender, ConnectionTestTerminalsEventArgs e);
}
