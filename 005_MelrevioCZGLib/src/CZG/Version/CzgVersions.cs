namespace Melrevio.CZGLib.CZG.Version
{
    /// <summary>
    /// Версии формата ЦЗГ, с которых меняется состав данных.
    /// </summary>
    public static class CzgVersions
    {
        public static readonly CZGVersion V4_0_1_2 = new CZGVersion(4, 0, 1, 2);
        public static readonly CZGVersion V4_0_2_0 = new CZGVersion(4, 0, 2, 0);
        public static readonly CZGVersion V4_1_1_2 = new CZGVersion(4, 1, 1, 2);
        public static readonly CZGVersion V5_0_0_0 = new CZGVersion(5, 0, 0, 0);
    }
}
