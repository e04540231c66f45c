/*
 * Two system-info versions whose values, 21 and 31, match their names.
 */
namespace Arm4.Model
{
    internal enum SystemInfoVersion
    {
        V21 = 21,
        V31 = 31
    }
}
