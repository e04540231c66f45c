namespace Melrevio.CZGLib.CZG2.SlowLogic
{
    /// <summary>
    /// Номера параметров элемента выхода медленной логики в секциях CpLogicBinaryOut,
    /// CpLogicDbitOut и CpLogicAnalogOut, в том порядке, в каком их пишет
    /// CzgSlowLogicOutputsSaveAlgorithm и читает CzgSlowLogicOutputsLoadAlgorithm.
    /// </summary>
    internal static class Par
    {
        public const int Name = 0;
        public const int SdDsGoDoAddr = 1;
        public const int OscStartAny = 2;
        public const int OscStart01 = 3;
        public const int OscStart10 = 4;
        public const int OscRecord = 5;
        public const int Id = 6;
        public const int SendToFp = 7;
        public const int IsService = 8;
    }
}
