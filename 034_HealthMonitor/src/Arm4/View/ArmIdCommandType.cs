/*
 * Command kinds numbered 0 to 3, then TryWritingOlderConf at 6; 4 and 5 have no name.
 */
namespace Arm4.View
{
    public enum ArmIdCommandType
    {
        None,
        Configuration,
        Firmware,
        Settings,
        TryWritingOlderConf = 6
    }
}
