/*
 * Length-value framing for the protected session, with lengths in the ASN.1 BER definite form: up
 * to 0x7F in one byte, longer ones as 0x80 + n followed by n big-endian bytes. GetPdu100Bytes puts
 * such a length in front of a client message; GetMsgFromBytes reads an outer length, a tag byte
 * and an inner length, then hands the rest to ServerHello or ServerMsg.
 */
using System;
using System.Linq;
using System.Collections.Generic;
namespace Cfg.Modbus
{
        public class Pdu100
        {
            //Length-Value
            public static byte[] GetPdu100Bytes(IClientMsg clientMes)
            {
                // A null message gives an empty array, not a zero length byte.
                if (clientMes == null) return new byte[0];
                var valuePart = clientMes.ToBytes();
                var lengthPart = new List<byte>();
                lengthPart.AddRange(GetBytesForLenght(valuePart));

                var bytes = new List<byte>();
                bytes.AddRange(lengthPart);
                bytes.AddRange(valuePart);
                return bytes.ToArray();
            }

            //Length-Value
            public static BaseServerMsg GetMsgFromBytes(byte[] bytes)
            {
                int offset = 0;
                int lenth = GetFieldLenght(bytes, ref offset);
                // An outer length beyond the remaining bytes gives null; tags other than 0xA1
                // (server hello) and 0xA3 (message) give null too.
                if (lenth > bytes.Length - offset) return null;
                byte flag = bytes[offset++];
                int payloadLenth = GetFieldLenght(bytes, ref offset);

                switch (flag)
                {
                    case 0xA1:
                        return ServerHello.FromBytes(bytes, payloadLenth, offset);
                    case 0xA3:
                       return ServerMsg.FromBytes(bytes, payloadLenth, offset);
                }
                return null;
            }

            public static bool ArraysAreEqual<T>(T[] arr1, T[] arr2) where T : IComparable<T>
            {                
                // Elements are compared with Equals; null arrays or different lengths are never
                // equal.
                if (arr1 == null || arr2 == null || arr1.Length != arr2.Length) return false;
                for (int i = 0; i < arr1.Length; i++)
                    if(!arr1[i].Equals(arr2[i]))
                        return false;
                return true;
            }

        public static int GetFieldLenght(byte[] bytes, ref int offset)
            {
                // Example 0x82 0x01 0x2C: p is 2, res takes 0x01, shifts to 0x100, then ORs 0x2C
                // for 300, and offset moves by 3. A first byte of 0x80, or 0x85 and above,
                // consumes one byte and gives 0.
                int res = bytes[offset];
                offset++;
                if (res <= 0x7F)
                    return res;
                else
                {
                    int p = res & 0x7F;
                    res = 0;
                    while (p > 0 && p <= 4)
                    {
                        res = res | bytes[offset++];
                        if(p ==1)
                            break;
                        res <<= 8;
                        p--;
                    }
                    return res;
                }
            }

            //get int value from 1-,2-, ... 4-bytes array
            public static int GetIntFromBytes(byte[] bytes)
            {
                // Little-endian over at most the first 4 bytes; {0x2C, 0x01} gives 300, and null
                // or empty gives 0.
                int res = 0;
                if (bytes == null || bytes.Length == 0) return 0;
                int length = bytes.Length;
                res = bytes[0];
                if (length > 1) res |= bytes[1] << 8;
                if (length > 2) res |= bytes[2] << 16;
                if (length > 3) res |= bytes[3] << 24;
                return res;
            }

            //get length bytes
            public static byte[] GetBytesForLenght(byte[] bytes)
            {
                // Inverse of GetFieldLenght: 300 becomes 0x82 0x01 0x2C, 200 becomes 0x81 0xC8;
                // null or empty becomes the single byte 0.
                if (bytes == null || bytes.Length == 0) return new byte[1];
                int length = bytes.Length;
                if (length <= 0x7F) return (new byte[] { (byte)(length & 0xFF) });
                if (length < 0x100) return (new byte[] { 0x81, (byte)(length & 0xFF) });
                if ((length & 0x00FFFF) == length) return (new byte[] { 0x82, (byte)((length >> 8) & 0xFF), (byte)(length & 0xFF) });
                if ((length & 0x00FFFFFF) == length) return (new byte[] { 0x83, (byte)((length >> 16) & 0xFF), (byte)((length >> 8) & 0xFF), (byte)(length & 0xFF) });
                else return (new byte[] { 0x84, (byte)((length >> 24) & 0xFF), (byte)((length >> 16) & 0xFF), (byte)((length >> 8) & 0xFF), (byte)(length & 0xFF) });
            }
        }
}
