/*
 * Setting kinds numbered from 0 in declaration order; C# keywords need the @ prefix.
 */
namespace Arm4.Model.Mini
{
    internal enum SettingType
    {
        ip,
        mac,
        @bool,
        @float,
        @uint,
        comboBox,
        @int,
        String256,
        String128,
        @ushort,
        @short,
        @double 
    }
}
