/*
 * String parameter for AclBuffer requests. It is encoded as the text's bytes ending in a zero
 * byte, padded to an even length and prefixed with its size in 16-bit words.
 */
using Cfg.Modbus;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.Model
{
    public class StringCmdParam : ICmdParam
    {
        public string Value { get; }

        public StringCmdParam(string val)
        {
            Value = val;
        }

        public List<byte> GetBytes()
        {
            List<byte> ListBytes = new List<byte>();

            List<byte> paramBytes = BitConv.GetBytes(Value).ToList();

            paramBytes.Add((byte)0);

            // Padding keeps the length a whole number of words: "ab" gives 2 bytes plus the
            // terminator, 3 bytes, padded to 4, so the size is 2.
            if (paramBytes.Count % 2 > 0)
            {
                paramBytes.Add((byte)0);
            }

            int paramCount = paramBytes.Count / 2;

            ListBytes.AddRange(BitConverter.GetBytes((UInt16)paramCount));
            ListBytes.AddRange(paramBytes);

            return ListBytes;
        }
    }
}
