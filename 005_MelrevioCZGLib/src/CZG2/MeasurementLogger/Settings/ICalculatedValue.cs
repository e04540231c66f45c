namespace Melrevio.CZGLib.CZG2.MeasurementLogger.Settings
{
    /// <summary>
    /// A value that a registrator log measurement may record: a calculated measuring or a slow
    /// logic output.
    /// </summary>
    public interface ICalculatedValue
    {
    }
}
