/*
 * Nine connection states numbered 0 to 8 in declaration order; Disconnected is the default.
 */
namespace HealthMonitor.View
{
    internal enum ConnectedTerminalState
    {
        Disconnected,
        QueueСonnection,
        Connecteding,
        ErrorLoad,
        Connected,
        LostConncetion,
        Reconnecting,
        Disconnecting,
        Autorization
    }
}
