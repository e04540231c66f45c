/*
 * Int parameter for AclBuffer requests, encoded as a size word followed by the int's bytes.
 */
using System;
using System.Collections.Generic;

namespace Arm4.Model
{
    public class IntCmdParam : ICmdParam
    {
        public int Value { get; }

        public IntCmdParam(int val)
        {
            Value = val;
        }

        public List<byte> GetBytes()
        {
            List<byte> ListBytes = new List<byte>();

            // The size is counted in 16-bit words: 2 words for the 4-byte int, 6 bytes in total.
            ListBytes.AddRange(BitConverter.GetBytes((UInt16)2));
            ListBytes.AddRange(BitConverter.GetBytes(Value));

            return ListBytes;
        }
    }
}
