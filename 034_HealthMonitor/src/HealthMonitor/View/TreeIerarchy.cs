/*
 * Three tree layouts numbered 0 to 2; StartDatePlace is the default.
 */
namespace HealthMonitor.View
{
    public enum TreeIerarchy
    {
        StartDatePlace,
        PlaceStartDate,
        Place
    }
}
