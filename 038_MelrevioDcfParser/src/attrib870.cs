using System;
using System.Xml.Serialization;

namespace Melrevio.DcfParser
{
    /// <summary>
    /// Атрибут 870 (ASDU-температура) из CFG (промышленный формат)
    /// </summary>
    public class Attrib870
    {
        // Значения byte в xml десериализировались в строки, а именно в 48 - "0", поэтому сделал так
        [XmlElement(DataType = "unsignedShort", ElementName = "value")]
        private readonly UInt32 _value;
        /// <summary>
        /// All fields are packed into one word: bits 0 and 1 are the flags, bits 8 to 15 are Inf,
        /// and bits 16 to 23 are Fun.
        /// </summary>
        public Attrib870(UInt32 value)
        {
            _value = value;
            
        }

        /// <summary>
        /// A zero word makes both flags false and Inf and Fun zero.
        /// </summary>
        public Attrib870()
        {
            _value = 0;
        }

        /// <summary>
        /// true: ASDU-1 no compression in flections to channels
        /// </summary>
        public  bool IsAsdu1 
        {
            get
            {
                return ((_value & 0x0001) != 0);
            }
        }

        /// <summary>
        /// true: ASDU-2 compression in flections to channels
        /// </summary>
        public bool IsAsdu2 
        {
            get
            {
                return ((_value & 0x0002) != 0);
            }
        }

        /// <summary>
        /// Номер первичного информационного слова из 64 возможных
        /// </summary>
        public byte Inf 
        {
            get
            {
                // Bits 8 to 15. For example, 0x00123400 gives Inf 0x34.
                return (byte) ((_value & 0xFF00) >> 8);
            }
        }

        /// <summary>
        /// Раширенный тип информационного слова
        /// </summary>
        public byte Fun
        {
            get
            {
                // Bits 16 to 23. For the same 0x00123400, Fun is 0x12; bits 24 and up are ignored.
                return (byte) ((_value & 0xFF0000) >> 16);
            }
        }
    }
}
