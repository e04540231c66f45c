/*
 * Defines the display records for diagnostic bits. A base record holds a name, a bit index and
 * active/inactive colours, and three subclasses add a state with description, a counter, or two
 * operation flags. All fields are public: constructors set them, and callers then change them
 * directly.
 */
using System;
using System.Drawing;

namespace Melrevio.ARM.Diagnostic
{
    public class BitInfo
    {
        /// <summary>
        /// Position of the bit in its source word; the diagnostic sets here pass 0 upward in array
        /// order, or -1 for the common-state bits.
        /// </summary>
        public int BitIndex;
        public Color ActiveColor = Color.Red;
        public Color InActiveColor = Color.Gray;
        public String Name = string.Empty;

        /// <summary>
        /// The field defaults of red, gray and empty name are always replaced here, because every
        /// constructor passes explicit values.
        /// </summary>
        public BitInfo(String name, Color activecolor, Color inactivecolor, int bitindex)
        {
            Name = name;
            ActiveColor = activecolor;
            InActiveColor = inactivecolor;
            BitIndex = bitindex;
        }
    }

    public class DiagBitInfo : BitInfo
    {
        public bool State;
        public String Description = string.Empty;

        public DiagBitInfo(String name, Color activecolor, Color inactivecolor, bool state, int bitindex, String description)
            : base(name, activecolor, inactivecolor, bitindex)
        {
            State = state;
            Description = description;
        }
    }

    public class DiagCommBitInfo : BitInfo
    {
        /// <summary>
        /// Starts at 0 in every CommDiag bit.
        /// </summary>
        public int Counter;

        public DiagCommBitInfo(String name, Color activecolor, Color inactivecolor, int counter, int bitindex)
            : base(name, activecolor, inactivecolor, bitindex)
        {
            Counter = counter;
        }
    }

    public class DiagBlockBitInfo : BitInfo
    {
        /// <summary>
        /// Both flags start false for every circuit in BlockDiag.
        /// </summary>
        public bool FalseOperation;
        public bool PossibleOperation;

        public DiagBlockBitInfo(String name, Color activecolor, Color inactivecolor, bool falseoperation, bool possibleoperation, int bitindex)
            : base(name, activecolor, inactivecolor, bitindex)
        {
            FalseOperation = falseoperation;
            PossibleOperation = possibleoperation;
        }
    }


}
