/*
 * Settings-write states, declared in order: Idle, password, settings, apply, Quit.
 */
namespace Melrevio.Gate.SettingManager
{
    enum GateSettingWriteOpState
    {
        Idle = 0, // ожидание
        WritePassword,
        WriteSettings,
        ApplySettings,
        Quit
    }
}
