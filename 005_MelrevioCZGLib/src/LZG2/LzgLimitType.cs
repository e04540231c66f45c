using System;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// The kind of limit placed on a parameter's value.
    /// </summary>
    public enum LzgLimitType
    {
        Range = 0,
        Enum = 1,
        EnumWithValue = 2,
        Flag = 3,
        String = 4,
        IPAdress = 5,
        MacAdress = 6,
        FlagsSet = 7,
        RadioButton = 8,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        EnableBool = 9,
        EnumBool = 10,
        IpAddr = 11,
        MacAddress = 12,
        Str = 13
    }
}
