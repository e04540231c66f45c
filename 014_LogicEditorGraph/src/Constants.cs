namespace LogicEditor.Graph
{
    /// <summary>
    /// Constants of the logic scheme emulation.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Signal values a logic element outputs while the scheme is emulated.
        /// </summary>
        public enum EmulationSignal
        {
            False = 0,
            True = 1
        }
    }
}
