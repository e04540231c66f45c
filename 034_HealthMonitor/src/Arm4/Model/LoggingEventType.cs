namespace Arm4.Model
{
    // ReSharper disable once InconsistentNaming
    internal enum LoggingEventType
    {
        /// <summary>
        /// Zero means no event type.
        /// </summary>
        None = 0,
        Error = 1,
        UserAction = 2
    }
}
