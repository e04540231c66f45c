/*
 * Returns a ushort's two bytes swapped from BitConverter's machine order.
 */
using System;

namespace Melrevio.Common
{
    public class WordReverter
    {
        public static byte[] Revert(ushort word)
        {
            byte[] bytes = BitConverter.GetBytes(word);
            byte temp = bytes[1];
            bytes[1] = bytes[0];
            bytes[0] = temp;
            return bytes;
        }
    }
}
