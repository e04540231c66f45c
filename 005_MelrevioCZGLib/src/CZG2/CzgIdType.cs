namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Группы идентификаторов пользовательских данных (номера групп, как в CzgUserData.GetSignalsList).
    /// </summary>
    public static class CzgIdType
    {
        public const int DSP = 1;
        public const int MatrixIMOS = 2;
        public const int DiscreteSignal = 3;
        public const int ProtectList = 4;
        public const int SSF = 5;
        public const int CalculatedMeasuringList = 6;
        public const int ChainList = 7;
    }
}
