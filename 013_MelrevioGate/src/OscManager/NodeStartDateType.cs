/*
 * Start-date subnode layout; SubNodeYMpD is zero, so it is the default.
 */
namespace Melrevio.Gate.OscManager
{
    public enum NodeStartDateType
    {
        SubNodeYMpD = 0,
        SubNodeYpMpD,
        SubNodeYMD
    }
}
