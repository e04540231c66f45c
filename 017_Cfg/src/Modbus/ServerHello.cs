using System.Collections.Generic;
using Melrevio.Common;

namespace Cfg.Modbus
{
    /// <summary>
    /// The terminal's answer to ClientHello (tag 0xA1). Its field layout is not given in the tree:
    /// it is read like ClientHello is written, fields of a tag byte, a Pdu100 length and the value,
    /// tagged in the order the session takes them: 0x80 Realm, 0x81 Nonce, 0x82 Uid, 0x83 Qop,
    /// 0x84 ErrorCode, 0x85 BlockDelay (numbers low byte first, Pdu100.GetIntFromBytes). Unknown
    /// tags are skipped; a missing field keeps its default.
    /// </summary>
    public class ServerHello : BaseServerMsg
    {
        public byte[] Realm = new byte[0];
        public byte[] Nonce = new byte[0];
        public byte Uid;
        public ModbusProtectLevel Qop;
        public ClientMsgResultCodes ErrorCode = ClientMsgResultCodes.Ok;
        /// <summary>Seconds the terminal blocks new sessions after failed ones.</summary>
        public int BlockDelay;

        /// <summary>Reads the fields in bytes[offset..offset + length); null when one overruns.</summary>
        public static ServerHello FromBytes(byte[] bytes, int length, int offset)
        {
            var fields = ReadFields(bytes, length, offset);
            if (fields == null) return null;
            var hello = new ServerHello();
            byte[] value;
            if (fields.TryGetValue(0x80, out value)) hello.Realm = value;
            if (fields.TryGetValue(0x81, out value)) hello.Nonce = value;
            if (fields.TryGetValue(0x82, out value)) hello.Uid = (byte)Pdu100.GetIntFromBytes(value);
            if (fields.TryGetValue(0x83, out value)) hello.Qop = (ModbusProtectLevel)Pdu100.GetIntFromBytes(value);
            if (fields.TryGetValue(0x84, out value)) hello.ErrorCode = (ClientMsgResultCodes)Pdu100.GetIntFromBytes(value);
            if (fields.TryGetValue(0x85, out value)) hello.BlockDelay = Pdu100.GetIntFromBytes(value);
            return hello;
        }

        /// <summary>Tag-length-value fields of a server message; null when one overruns.</summary>
        internal static Dictionary<byte, byte[]> ReadFields(byte[] bytes, int length, int offset)
        {
            var end = offset + length;
            if (end > bytes.Length) return null;
            var fields = new Dictionary<byte, byte[]>();
            while (offset < end)
            {
                var tag = bytes[offset++];
                if (offset >= end) return null;
                var fieldLength = Pdu100.GetFieldLenght(bytes, ref offset);
                if (fieldLength < 0 || offset + fieldLength > end) return null;
                var value = new byte[fieldLength];
                System.Buffer.BlockCopy(bytes, offset, value, 0, fieldLength);
                fields[tag] = value;
                offset += fieldLength;
            }
            return fields;
        }
    }
}
