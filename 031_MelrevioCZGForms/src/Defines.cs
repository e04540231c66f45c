namespace Melrevio.CZGForms
{
    /// <summary>
    /// Номера цепей блоков, к которым обращаются виды по смыслу.
    /// </summary>
    internal static class Defines
    {
        /// <summary>
        /// Цепь пуска в выходном блоке волнового ОМП: цепь 0 несёт общий сигнал блока
        /// (см. CzgWaveFaultCalcBlock.UpdateReceptCircuits), цепи линий идут с 1.
        /// </summary>
        public const int DLineStart = 0;
    }
}
