/*
 * Kinds of change reported for a terminal: found, lost or changed.
 */
namespace Melrevio.Gate.DeviceConnection
{
    internal enum TerminalChangeState
    {
        None,
        Found,
        Lost,
        Changed
    }
}
