/*
 * Three naming choices numbered 0 to 2, with Default as value 0.
 */
namespace HealthMonitor.View
{
    public enum OscNameFormat
    {
        Default,
        Name_RAS,
        Custom
    }
}
