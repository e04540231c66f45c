/*
 * Bit flags that combine, so Station | Device equals 5; None is 0.
 */
namespace HealthMonitor.View
{
    [System.Flags]
    public enum NodePlaceType
    {
        None = 0,
        Station = 1,
        ProtectObject = 2,
        Device = 4
    }
}
