/*
 * Wraps another Encoding and, unless that encoding is UTF-8 (code page 65001), maps four symbols
 * to single bytes when encoding and back when decoding. Counting and size queries pass straight to
 * the wrapped encoding. GetBytes and GetChars first let the wrapped encoding do the work, then
 * overwrite the positions of mapped characters. The GetString overrides also drop trailing NUL
 * characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melrevio.UUtils
{
    public class TermEncoding : Encoding
    {
        /// <summary>
        /// Decoding only looks at bytes in [ExtendedCharsBase, ExtendedCharsBase +
        /// ExtendedCharsCount), so any byte added to the map must lie in that range.
        /// </summary>
        private const byte ExtendedCharsBase = (byte) '±';
        private const byte ExtendedCharsCount = 32;
        private static readonly IDictionary<char, byte> _extendedCharCodes = new Dictionary<char, byte>()
                                                                                 {
                                                                                     {'∑', (byte) '±'},
                                                                                     {'≡', (byte) '´'},
                                                                                     {'∆', (byte) 'Ì'},
                                                                                     {'Δ', (byte) 'Ì'},
                                                                                 };

        /// <summary>
        /// Reverse map with one entry per distinct byte, pointing to the first character found with
        /// that byte. Of the two deltas that share a byte, only one comes back on decoding.
        /// </summary>
        private static readonly IDictionary<byte, char> bytesToExtendedChars =
            _extendedCharCodes.Values.Distinct().ToDictionary(item => item,
                                                              item =>
                                                              _extendedCharCodes.Where(item2 => item2.Value == item)
                                                                  .Select(item2 => item2.Key).First());

        public Encoding Encoding { get; private set; }

        public bool IsUtf8
        {
            get
            {
                return Encoding != null && Encoding.CodePage == 65001;
            }
        }

        public override bool IsSingleByte { get { return Encoding.IsSingleByte; } }

        public TermEncoding(Encoding encoding)
        {
            Encoding = encoding;
        }

        public override int GetByteCount(char[] chars, int index, int count)
        {
            return Encoding.GetByteCount(chars, index, count);
        }

        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            int n = Encoding.GetBytes(chars, charIndex, charCount, bytes, byteIndex);
            if (IsUtf8)
                return n;
            // Patches position byteIndex + (i - charIndex), which is where char i lands when every
            // char takes one byte. Only characters above 255 that are keys of the map are changed.
            for (int i = charIndex; i < charIndex + charCount; i++)
            {
                if (chars[i] > 255 && _extendedCharCodes.ContainsKey(chars[i]))
                {
                    bytes[byteIndex + i - charIndex] = _extendedCharCodes[chars[i]];
                }
            }
            return n;
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            // Negative arguments return 0 instead of reaching the wrapped encoding.
            if (index < 0 || count<0) return 0;
            return Encoding.GetCharCount(bytes, index, count);
        }

        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            // A negative argument returns 0 and leaves chars untouched.
            if(byteIndex<0 || byteCount<0 || charIndex<0) return 0;
            int n = Encoding.GetChars(bytes, byteIndex, byteCount, chars, charIndex);
            if (IsUtf8)
                return n;

            for (int i = byteIndex; i < byteIndex + byteCount; i++)
            {
                // A byte is replaced only if it lies in the extended range and also has a
                // reverse-map entry. Every other byte keeps what the wrapped encoding decoded.
                if (bytes[i] >= ExtendedCharsBase && bytes[i] < ExtendedCharsBase + ExtendedCharsCount) if (bytesToExtendedChars.ContainsKey(bytes[i]))
                chars[charIndex + i - byteIndex] = bytesToExtendedChars[bytes[i]];
            }
            return n;
        }

        public override int GetMaxByteCount(int charCount)
        {
            return Encoding.GetMaxByteCount(charCount);
        }

        public override int GetMaxCharCount(int byteCount)
        {
            return Encoding.GetMaxCharCount(byteCount);
        }

        public override string GetString(byte[] bytes)
        {
            // The base implementation decodes through the overridden GetChars, so the symbol
            // mapping applies before trailing NULs are stripped: "AB" followed by two NULs becomes
            // "AB".
            string s = base.GetString(bytes);
            for (; s.Length > 0 && s[s.Length - 1] == (char)0x00; s = s.Remove(s.Length - 1))
                ;
            return s;
        }

        public override string GetString(byte[] bytes, int index, int count) 
        {
            string s = base.GetString(bytes, index, count);
            for (; s.Length > 0 && s[s.Length - 1] == (char)0x00; s = s.Remove(s.Length - 1))
                ;
            return s;
        }

        public string GetString(string terminalString)
        {
            if (IsUtf8) return terminalString;
            // Every character that is a key of the map, including '∑' and '≡', becomes 'd'.
            // Replace changes all occurrences at once and keeps the length, so the index stays
            // valid.
            for (int i = 0; i < terminalString.Length; i++)
            {
                if (_extendedCharCodes.ContainsKey(terminalString[i]))
                    terminalString = terminalString.Replace(terminalString[i], 'd');
            }
            return terminalString;
        }

    }
}
