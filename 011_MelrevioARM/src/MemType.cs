namespace Melrevio.ARM
{
    /// <summary>
    /// Indexes of the memory-map blocks (MemMapManager[...]) the discrete-signal screens read; the
    /// same blocks DiscreteSignalsForm takes by number.
    /// </summary>
    public static class MemType
    {
        public const int INOUT_PROTECT_SIGNAL = 1;
        public const int DC = 4;
        public const int OUT_LOG_SIGNAL = 5;
        public const int LOGIC_INPUT_SIGNAL = 11;
        public const int LOGIC_TMP = 12;
        public const int DT_STATUS = 14;
        public const int DT_OUT = 15;
        public const int MCO = 19;
        public const int SDWR = 22;
    }
}
