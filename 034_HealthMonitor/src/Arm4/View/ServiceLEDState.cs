/*
 * LED states numbered from 0; an unset value reads as Unknown.
 */
namespace Arm4.View
{
    public enum ServiceLEDState
    {
        Unknown,
        Good,
        Bad,
        Warn
    }
}
