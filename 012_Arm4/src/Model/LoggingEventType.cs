/*
 * Three event kinds for logging: none, error and user action.
 */
namespace Arm4.Model
{
    internal enum LoggingEventType
    {
        None,
        Error,
        UserAction,
    }
}
