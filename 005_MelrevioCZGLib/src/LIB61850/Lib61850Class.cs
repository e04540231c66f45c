/*
 * Gives five classes fixed values 0 through 4, so a stored number casts back to one member.
 */
using ProjectDataProvider;
using Melrevio.Common;
using NLog;

namespace Melrevio.CZGLib.LIB61850
{
    /// <summary>
    /// class
    /// </summary>
    public enum Lib61850Class
    {
        DO = 0,
        SDA = 1,
        EDA = 2,
        BDA = 3,
        SDO = 4
    }
}
