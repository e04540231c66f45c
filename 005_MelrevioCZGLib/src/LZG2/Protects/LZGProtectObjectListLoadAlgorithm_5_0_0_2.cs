/*
 * Adds nothing: files of this version load protection objects the same way as 4.1.0.9.
 */
namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectObjectListLoadAlgorithm_5_0_0_2 : LzgProtectObjectListLoadAlgorithm_4_1_0_9
    {
    }
}
