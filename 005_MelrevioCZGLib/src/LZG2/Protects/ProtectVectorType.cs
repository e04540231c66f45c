/*
 * Vector types 0 to 3; None is 0, so a default value reads as None.
 */
namespace Melrevio.CZGLib.LZG2.Protects
{
    public enum ProtectVectorType
    {
        None = 0,

        Real = 1,

        OwnedByProtect = 2,

        Virtual = 3
    }
}
