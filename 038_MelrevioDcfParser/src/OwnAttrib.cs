/*
 * Read-only views over 16-bit attribute words parsed from hexadecimal columns: each property tests
 * one bit mask or extracts a bit range, and the word never changes after construction.
 */
namespace Melrevio.DcfParser {
    /// <summary>
    /// Bits 0 to 9 are single flags and the top six bits form ChanelNumber1.
    /// </summary>
    public class AttribA{
        private readonly ushort _value;

        public AttribA(ushort value) {
            _value = value;
        }
        public bool Read { get { return (0x0001 & _value) > 0; } }
        public bool Write { get { return (0x0002 & _value) > 0; } }
        public bool WriteOnPasword { get { return (0x0004 & _value) > 0; } }
        public bool DistanceChange { get { return (0x0008 & _value) > 0; } }
        public bool EightGroupSets { get { return (0x0010 & _value) > 0; } }

        public bool DspDivISquare { get { return (0x0020 & _value) > 0; } }//Доступ ДСП /sqrt3   
        public bool DspMulI { get { return (0x0040 & _value) > 0; } }//Доступ ДСП *sqrt3
        public bool DspDivI { get { return (0x0080 & _value) > 0; } }//Доступ ДСП /sqrt3
        public bool KtOwnLine { get { return (0x0100 & _value) > 0; } }//Kt собств.линии        
        public bool KtParallelLine { get { return (0x0200 & _value) > 0; } }//Kt параллельной линии

        /// <summary>
        /// Mask 0xFC00 shifted right by 10 gives 0 to 63: 0xFC03 yields 63, with Read and Write
        /// also true.
        /// </summary>
        public byte ChanelNumber1 { get { return (byte)((0xFC00 & _value) >> 10); } }
    }

    /// <summary>
    /// Flags sit in the high byte and the channel number in the low byte: 0xC005 has primary and
    /// secondary set and channel 5.
    /// </summary>
    public class AttribB {
        private readonly ushort value;

        public AttribB(ushort value) {
            this.value = value;
        }

        public bool HavePrimary { get { return (value & 0x8000) > 0; } }
        public bool HaveSecondary { get { return (value & 0x4000) > 0; } }
        public bool IsSquareSet { get { return (value & 0x2000) > 0; } }
        public bool IsDiv1000 { get { return (value & 0x1000) > 0; } }
        public bool IsDivSqrt3 { get { return (value & 0x0800) > 0; } }
        public bool IsSettingInSecondary { get { return (value & 0x0400) > 0; } }
        public bool IsMeasuredForScada { get { return (value & 0x0100) > 0; } }
        public byte ChanelNumber { get { return (byte)(value & 0x00FF); } }

        public ushort GetValue() {
            return value;
        }
    }

    /// <summary>
    /// Same layout as AttribB for most flags, but bit 0x2000 means IsSets and bit 0x0200 is also
    /// read.
    /// </summary>
    public class AttribC {
        private readonly ushort value;

        public AttribC(ushort value) {
            this.value = value;
        }
        public byte ChanelNumber { get { return (byte)(value & 0x00FF); } }
        public bool HavePrimary { get { return (value & 0x8000) > 0; } }
        public bool HaveSecondary { get { return (value & 0x4000) > 0; } }
        public bool IsSets { get { return (value & 0x2000) > 0; } }
        /// <summary>
        /// IsSets and IsUses read the same bit 0x2000, so exactly one of them is true.
        /// </summary>
        public bool IsUses { get { return ((value & 0x2000) == 0); } }
        public bool IsDivSqrt3 { get { return (value & 0x0800) > 0; } }
        public bool IsSecondaryEqualNominal { get { return (value & 0x0200) > 0; } }
        public bool IsMeasuredForScada { get { return (value & 0x0100) > 0; } }
        public bool IsDiv1000 { get { return (value & 0x1000) > 0; } }

        public ushort GetValue() {
            return value;
        }
    }
}
