/*
 * Splits a framed response into header fields and payload. The frame is a 4-byte BitConverter
 * Int32 size, then size bytes holding a 2-byte task id, a 2-byte message code and the payload.
 * Input of 4 bytes or fewer, or whose length is not exactly size + 4, throws ARMException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.UUtils;

namespace Melrevio.ARMLib
{
    public class GetModBusPacket
    {
        public int Size;
        public ushort TaskId;
        public ushort TerminalId;
        public Messages Message;
        public List<byte> Data;

        public GetModBusPacket(List<byte> data)
        {
            Size = 0;
            TaskId = 0; 
            TerminalId = 0;
            Message = Messages.None;
            Data = new List<byte>();
            if (data.Count > 4)
            {
                var obj = new byte[4];
                data.CopyTo(0, obj, 0, 4);
                Size = BitConverter.ToInt32(obj, 0);
                if (data.Count == Size + 4)
                {
                    data.CopyTo(4, obj, 0, 2);
                    TaskId = Utils.ByteArrayToUShort(obj);
                    data.CopyTo(6, obj, 0, 2);
                    Message = (Messages)Utils.ByteArrayToUShort(obj);
                    // The payload starts at offset 8. A 10-byte packet with size 6 leaves 2
                    // payload bytes, and size 4 leaves none.
                    Data.AddRange(data.Skip(8));
                }
                else
                    throw new Common.ARMException(Melrevio.Common.Properties.Resources.Melrevio_ARM_PacketError_NotEnoughtData);
            }
            else
                throw new Common.ARMException(Melrevio.Common.Properties.Resources.Melrevio_ARM_PacketError_NoLen);
        }
    }
}
