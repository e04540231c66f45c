namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public partial class ConfigIec61850Synchronizer
    {
    }
}
