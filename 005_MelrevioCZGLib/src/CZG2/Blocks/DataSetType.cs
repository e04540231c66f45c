namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Тип набора данных: токи или напряжения.
    /// </summary>
    public enum DataSetType
    {
        I = 0,
        U = 1
    }
}
