/*
 * Five command kinds valued 0, 1, 2, 3 and 6.
 */
namespace Arm4.View
{
    public enum ArmIdCommandType
    {
        None = 0,
        Configuration = 1,
        Firmware = 2,
        Settings = 3,
        TryWritingOlderConf = 6,
    }
}
