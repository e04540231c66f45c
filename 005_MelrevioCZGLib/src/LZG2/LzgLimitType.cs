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
        RadioButton = 8
    }
}
