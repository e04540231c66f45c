namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Индексы параметров интерфейса в файле конфигурации (the same positions the interface
    /// loaders and CZGInterfacesSaveAlgorithm_4_5_1_3 use: slot 2 holds the "r" marker).
    /// </summary>
    public static class CZGInterfaceParameters
    {
        public enum Id
        {
            Enable = 0,
            Syncronization = 1,
            ServiceEnable = 2,
            SerialProtocol = 3,
            SWConfService = 4,
            EditParams = 5,
            ISTestService = 6,
            Dynamic = 7
        }
    }
}
