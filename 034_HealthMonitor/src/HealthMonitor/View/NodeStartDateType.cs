/*
 * Three start-date node layouts numbered 0 to 2; SubNodeYMpD is the default.
 */
namespace HealthMonitor.View
{
    public enum NodeStartDateType {
        SubNodeYMpD,
        SubNodeYpMpD,
        SubNodeYMD
    }
}
