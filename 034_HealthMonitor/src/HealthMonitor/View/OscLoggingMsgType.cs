namespace HealthMonitor.View
{
    // ReSharper disable once InconsistentNaming
    public enum OscLoggingMsgType
    {
        /// <summary>
        /// Error is 0, so it is the default value.
        /// </summary>
        Error,
        Default,
        Extended
    }
}
