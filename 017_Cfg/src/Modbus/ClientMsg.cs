using System.Collections.Generic;
using Melrevio.Common;

namespace Cfg.Modbus
{
    /// <summary>
    /// A request inside the session: the payload is the function code and its data, the MAC
    /// covers it. The layout is not given in the tree; it is written like ClientHello: tag 0xA2
    /// (between ClientHello 0xA0 and the replies 0xA1, 0xA3) over the fields 0x80 Uid, 0x81
    /// Payload, 0x82 Mac, 0x83 Qop, each with a Pdu100 length.
    /// </summary>
    public class ClientMsg : IClientMsg
    {
        public byte Uid;
        public byte[] Payload;
        public byte[] Mac;
        public ModbusProtectLevel Qop = ModbusProtectLevel.Low;

        public byte[] ToBytes()
        {
            var fields = new List<byte> { 0x80, 1, Uid };
            AddField(fields, 0x81, Payload ?? new byte[0]);
            AddField(fields, 0x82, Mac ?? new byte[0]);
            fields.AddRange(new byte[] { 0x83, 1, (byte)Qop });
            var buffer = new List<byte>();
            AddField(buffer, 0xA2, fields.ToArray());
            return buffer.ToArray();
        }

        private static void AddField(List<byte> buffer, byte tag, byte[] value)
        {
            buffer.Add(tag);
            buffer.AddRange(Pdu100.GetBytesForLenght(value));
            buffer.AddRange(value);
        }
    }
}
