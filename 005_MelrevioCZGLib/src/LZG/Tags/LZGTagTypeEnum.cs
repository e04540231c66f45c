namespace Melrevio.CZGLib.LZG.Tags
{
    /// <summary>
    /// Value kinds of the tags that ARMLib's calibration manager builds. The codes are the SYS_TT
    /// tag-type codes that a tag's TagType byte carries (Boolean 1, Integer 2, Real 5,
    /// AnsiString 9).
    /// </summary>
    public enum LZGTagTypeEnum : byte
    {
        Bool = 1,
        Int16 = 2,
        Double = 5,
        Str = 9
    }
}
