/*
 * Two-value enum in which Input is the zero, default value.
 */
namespace Melrevio.ARM.ARMGraph2
{
    public enum MeasureVectorType
    {
        Input = 0,
        ProtectVector = 1
    }
}
