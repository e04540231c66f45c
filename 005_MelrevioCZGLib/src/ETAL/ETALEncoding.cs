/*
 * Encodes and decodes ETAL text on top of code page 866: counts and conversions are delegated to
 * the cp866 encoding, and GetBytes and GetChars then patch single positions using
 * ExtendedCharCodes and its reverse map. Encoding replaces characters above 0xFF, plus five listed
 * code points below it, with their table byte when the table has one; decoding replaces bytes
 * 0xB0–0xCF the same way. The patching writes at the same offset as the character, which relies on
 * cp866 producing one byte per character. GetStringWithoutControlSymbols and GetExtendedChars are
 * static helpers that need no instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melrevio.CZGLib.ETAL
{
    [Serializable]
    public class ETALEncoding : Encoding
    {
        /// <summary>
        /// The extended range starts at ExtendedCharsBase and ends before ExtendedCharsBase +
        /// ExtendedCharsCount: 0xB0 + 0x20 = 0xD0, so it covers bytes 0xB0 through 0xCF, which
        /// GetChars and GetExtendedChars both use.
        /// </summary>
        private const byte ExtendedCharsBase = 0xB0;
        private const byte ExtendedCharsCount = 0x20;
        private readonly Encoding _cp866Encoding;

        public ETALEncoding() {
            _cp866Encoding = GetEncoding(866);
        }
        
        /// <summary>
        /// Several characters may share one byte; encoding accepts any of them, while decoding can
        /// give back only one.
        /// </summary>
        private static readonly Dictionary<char, byte> ExtendedCharCodes = new Dictionary<char, byte> {
            {'∑', 0xB0} , {'Ω', 0xB1} , {'ࡎ', 0xB1} , {'Ψ', 0xB2} , {'≡', 0xB3} , {'€', 0xB4} , {'∞', 0xB5} , {'≥', 0xB6} , 
            {'≈', 0xB7} , {'÷', 0xB8} , {'±', 0xB9} , {'≤', 0xBA} , {'≌', 0xBB} , {'℃', 0xBC} , {'°', 0xBD} , {'•', 0xBE} , 
            {'↵', 0xBF} , {'∧', 0xC0} , {'Λ', 0xC1} , {'∨', 0xC2} , {'∠', 0xC3} , {'→', 0xC4} , {'←', 0xC5} , {'↓', 0xC6} , 
            {'↑', 0xC7} , {'…', 0xC8} , {'≠', 0xC9} , {'∃', 0xCA} , {'∀', 0xCB} , {'∆', 0xCC} , {'Δ', 0xCC} , {'∇', 0xCD} , 
            {'©', 0xCE} , {'®', 0xCF} 
        };

        private static char[] _controlSymbols = {
            '\x0000',
            '\x0001',
            '\x0002',
            '\x0003',
            '\x0004',
            '\x0005',
            '\x0006',
            '\x0007',
            '\x0008',
            '\x0009',
            '\x000A',
            '\x000B',
            '\x000C',
            '\x000D',
            '\x000E',
            '\x000F',
            '\x0010',
            '\x0011',
            '\x0012',
            '\x0013',
            '\x0014',
            '\x0015',
            '\x0016',
            '\x0017',
            '\x0018',
            '\x001A',
            '\x001B',
            '\x001C',
            '\x001D',
            '\x001E',
            '\x001F',
            '\x007F'
        };

        /// <summary>
        /// Reverse map built once: for each distinct byte value, it keeps the first character that
        /// the dictionary enumeration yields with that value.
        /// </summary>
        private static readonly IDictionary<byte, char> BytesToExtendedChars = ExtendedCharCodes.Values.Distinct().ToDictionary(
            item => item, 
            item => ExtendedCharCodes.Where(item2 => item2.Value == item).Select(item2 => item2.Key).First());

        public static string GetStringWithoutControlSymbols(string str) {
            // A null input gives an empty string rather than throwing.
            if (str == null) return String.Empty;
            String res = String.Empty;
            // Keeps every character not listed in _controlSymbols, in the original order.
            str.ToCharArray().ToList().Where(c => !_controlSymbols.Contains(c)).ToList().ForEach(c => res += c);
            return res;
        }

        #region Переопределённые методы
	
	    public override int GetByteCount(char[] chars, int index, int count)
	    {
            return _cp866Encoding.GetByteCount(chars, index, count);
	    }
	
	    public override int GetBytes(char[] chars,
				     int charIndex,
				     int charCount,
				     byte[] bytes, int byteIndex)
	    {
            int res = _cp866Encoding.GetBytes(chars,charIndex, charCount, bytes, byteIndex);
            for (int i = charIndex; i < charIndex + charCount; i++) {
                // cp866 has already written a byte for each character; only characters above 0xFF
                // and the five listed code points are looked up, and those absent from
                // ExtendedCharCodes keep the byte cp866 chose. Example: with charIndex 2 and
                // byteIndex 10, the character at chars[3] overwrites bytes[10 + 3 - 2] =
                // bytes[11].
                if (chars[i] > 0xFF || chars[i] == 0xA9 || chars[i] == 0xAE || chars[i] == 0xF7 || chars[i] == 0xB1 || chars[i] == 0xB0) {
                    if (ExtendedCharCodes.ContainsKey(chars[i])) {
                        bytes[byteIndex + i - charIndex] = ExtendedCharCodes[chars[i]];
                    }
				}
			}
            return res;
	    }
	
	    public override int GetCharCount(byte[] bytes, int index, int count)
	    {
            return _cp866Encoding.GetCharCount(bytes, index, count);
	    }
	
	    public override int GetChars(byte[] bytes,
				     int byteIndex,
				     int byteCount,
				     char[] chars, int charIndex)
	    {
            int res = _cp866Encoding.GetChars(bytes, byteIndex, byteCount, chars, charIndex);
            for (int i = byteIndex; i < byteIndex + byteCount; i++) {
                // Only bytes 0xB0–0xCF are checked; a byte with no reverse entry keeps the
                // character cp866 decoded.
                if (bytes[i] >= ExtendedCharsBase && bytes[i] < ExtendedCharsBase + ExtendedCharsCount) {
                    if (BytesToExtendedChars.ContainsKey(bytes[i]))
                        chars[charIndex + i - byteIndex] = BytesToExtendedChars[bytes[i]];
                }
            }
            return res;
	    }
	
	    public override int GetMaxByteCount(int charCount)
	    {
            return _cp866Encoding.GetMaxByteCount(charCount);
	    }

        public override int GetMaxCharCount(int byteCount)
	    {
            return _cp866Encoding.GetMaxCharCount(byteCount);
	    }

	    public override string WebName
	    {
	        get
	        {
	            return "oem 866";
	        }
	    }

        public override Int32 CodePage
        {
            get
            {
                return _cp866Encoding.CodePage;
            }
        }

        #endregion

        public static IEnumerable<char> GetExtendedChars() {
            // Yields one character per byte from 0xB0 to 0xCF in byte order; each of those 32
            // bytes needs an entry in BytesToExtendedChars, or the indexer throws
            // KeyNotFoundException while the result is enumerated.
            return Enumerable.Range(ExtendedCharsBase, ExtendedCharsCount).Select(item => (byte)item).Select(item => BytesToExtendedChars[item]);
        }
    }
}
