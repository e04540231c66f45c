/*
 * Four terminal connection statuses; None is first and so is the default value.
 */
namespace Arm4.View
{
    public enum ConnectedTerminalStatus
    {
        None,
        Connected,
        Success,
        Error
    }
}
