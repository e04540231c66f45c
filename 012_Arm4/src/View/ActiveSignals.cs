/*
 * Nine signal names with implicit values 0 to 8, in order.
 */
namespace Arm4.View
{
    public enum ActiveSignals
    {
        LocalControl,
        RemoteControl,
        Output,
        Block,
        TestBlock,
        Test,
        Work,
        FallEmerg,
        Warning
    }
}
