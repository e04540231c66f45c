/*
 * Ushort parameter for AclBuffer requests, encoded as a size word of 1 followed by the value's 2
 * bytes.
 */
using System;
using System.Collections.Generic;

namespace Arm4.Model
{
    public class UshortCmdParam : ICmdParam
    {
        public UInt16 Value { get; }

        public UshortCmdParam(UInt16 val)
        {
            Value = val;
        }

        public List<byte> GetBytes()
        {
            List<byte> ListBytes = new List<byte>();

            // The size counts 16-bit words, and one word holds the value.
            ListBytes.AddRange(BitConverter.GetBytes((UInt16)1));
            ListBytes.AddRange(BitConverter.GetBytes(Value));

            return ListBytes;
        }
    }
}
