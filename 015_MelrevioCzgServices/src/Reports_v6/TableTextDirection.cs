namespace Melrevio.CzgServices.Reports_v6
{
    /// <summary>
    /// Text rotation of a table cell; none keeps horizontal text.
    /// </summary>
    public enum TableTextDirection
    {
        none, 
        btLr, //снизу вверх
        tbRl  //сверху вниз
    }
}
