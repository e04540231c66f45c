namespace Arm4.Model
{
    /// <summary>
    /// Состояния pcap анализатора
    /// </summary>
    internal enum NetLogPcapStates
    {
        /// <summary>
        /// Терминал не готов
        /// </summary>
        NotReady = 0,

        /// <summary>
        /// Терминал готов
        /// </summary>
        Ready = 1,

        /// <summary>
        /// Терминал записал pcap файл
        /// </summary>
        Alarm = 2,
    }
}
