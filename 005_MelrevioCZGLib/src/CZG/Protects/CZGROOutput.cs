/*
 * Represents an RO protection output tied to one reaction bit. It carries its own name and bit
 * instead of a library output and derives its FS label from the bit number.
 */
using System.Globalization;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>
    /// Выход защиты, соответствующий 
    /// конкретному биту реакции срабатывания.
    /// </summary>
    [System.Serializable]
    public class CZGROOutput : CZGProtectOutput
    {
        private readonly string m_Name;
        private readonly int m_SRAB_ZA_Bit;

        public override string Name
        {
            get { return m_Name; }
        }

        public override ProtectOutputType OutputType
        {
            get
            {
                return ProtectOutputType.Real;
            }
        }

        public override int SRAB_ZA_Bit
        {
            get{ return m_SRAB_ZA_Bit; }
        }

        public override ProtectOutputLCDShowing LCDShowing
        {
            get{ return ProtectOutputLCDShowing.Show;}
        }

        public override string FSLabel
        {
            get
            {
                // Bits below 31 give "(51+bit).1", so bit 0 gives "51.1" and bit 30 gives "81.1".
                // Bits 31 to 47 give "(51+bit).4", so bit 31 gives "82.4". From bit 48 on, the
                // first number cycles through 71 to 86 every 16 bits and the second counts the
                // group: bit 48 gives "71.1", bit 63 gives "86.1" and bit 64 gives "71.2".
                if (SRAB_ZA_Bit < 31)
                    return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", 51 + SRAB_ZA_Bit, 1);
                if (SRAB_ZA_Bit < 48)
                    return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", 51 + SRAB_ZA_Bit, 4);
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", 71 + (SRAB_ZA_Bit - 48) % 16,
                                     (SRAB_ZA_Bit - 48) / 16 + 1);
            }
        }

        public CZGROOutput(CZGProtectOutputList owner, string name, int srabZABit)
            : base(owner, null)
        {
            m_Name = name;
            m_SRAB_ZA_Bit = srabZABit;
        }
    }
}
