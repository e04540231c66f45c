/*
 * Defines three fixed diagnostic bit sets: five UControl bits, ten controller bits and four
 * common-state bits. Each constructor builds its array once from localized resource names, and
 * each Count constant equals the length of the array that constructor builds.
 */
using System.Drawing;
using Melrevio.Common.Properties;

namespace Melrevio.ARM.Diagnostic
{
    public class UControlDiag
    {
        public const int Count = 5;
        public DiagBitInfo[] Bits;

        public UControlDiag()
        {
            // Bit indices run 0 to 4 in array order, so Bits[i].BitIndex equals i and the array
            // can be indexed directly by bit position.
            Bits = new[]{
                    new DiagBitInfo(Resources.Melrevio_ARM_UControlBit1, Color.Red, Color.Maroon, false, 0, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_UControlBit2, Color.Red, Color.Maroon, false, 1, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_UControlBit3, Color.Red, Color.Maroon, false, 2, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_UControlBit4, Color.Red, Color.Maroon, false, 3, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_UControlBit5, Color.Red, Color.Maroon, false, 4, string.Empty)
                }; 
        }
    }

    public class ControllerDiag
    {
        public const int Count = 10;
        public DiagBitInfo[] Bits;

        public ControllerDiag()
        {
            // As with UControlDiag, indices 0 to 9 follow array order, so the tenth entry has bit
            // index 9.
            Bits = new[]
                {
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit1, Color.Red, Color.Maroon, false, 0, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit2, Color.Red, Color.Maroon, false, 1, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit3, Color.Red, Color.Maroon, false, 2, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit4, Color.Red, Color.Maroon, false, 3, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit5, Color.Red, Color.Maroon, false, 4, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit6, Color.Red, Color.Maroon, false, 5, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit7, Color.Red, Color.Maroon, false, 6, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit8, Color.Red, Color.Maroon, false, 7, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit9, Color.Red, Color.Maroon, false, 8, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_ControllerBit10, Color.Red, Color.Maroon, false, 9, string.Empty)
                };
        }
    }

    /// <summary>
    /// Unlike the other sets, these bits have no bit position: every entry uses -1, so they cannot
    /// be matched to a word by index.
    /// </summary>
    public class CommonDiag
    {
        public DiagBitInfo[] Bits;
        public const int Count = 4;

        public CommonDiag()
        {
            // The first three bits use lime and green, while the fourth uses the red and maroon
            // pair that the other diagnostic sets use.
            Bits = new[]
                {
                    new DiagBitInfo(Resources.Melrevio_ARM_CommonStateBit1, Color.Lime, Color.Green, false, -1, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_CommonStateBit2, Color.Lime, Color.Green, false, -1, string.Empty),
                    new DiagBitInfo(Resources.Melrevio_ARM_CommonStateBit3, Color.Lime, Color.Green, false, -1, string.Empty),

                    new DiagBitInfo(Resources.Melrevio_ARM_CommonStateBit4, Color.Red, Color.Maroon, false, -1, string.Empty)
                };
        }
    }
}
