/*
 * Three capture states: not ready 0, ready 1, alarm 2.
 */
namespace Arm4.Model
{
    internal enum NetLogPcapStates
    {
        NotReady = 0,
        Ready = 1,
        Alarm = 2,
    }
}
