/*
 * Chooses double or float for analogue inputs; Double is the default.
 */
namespace Melrevio.CzgServices.Reports
{
    public enum ModBusReportAnalogueInputDataType
    {
        Double,
        Float
    }
}
