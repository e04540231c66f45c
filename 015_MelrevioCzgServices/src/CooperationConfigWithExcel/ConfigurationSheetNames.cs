/*
 * Constant worksheet titles that the configuration sheet models return as SheetName.
 */
namespace Melrevio.CzgServices.CooperationConfigWithExcel
{
    internal static class ConfigurationSheetNames
    {
        public const string CalculatedMeasurings = "Вычисляемые величины";
        public const string ChainsNames = "Наименования цепей";
    }
}
