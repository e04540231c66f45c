/*
 * Builds the client hello of the protected handshake as tagged fields 0x80 to 0x83, each with its
 * own length prefix: version, user name, client nonce and protection level. All of them are then
 * wrapped in one 0xA0 field whose length covers them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Security.Cryptography;
using Melrevio.Common;

namespace Cfg.Modbus
{
   public class ClientHello : IClientMsg
    
    {
        public byte Version;
        public string UserName;
        public byte[] Cnonce;
        public ModbusProtectLevel Qop = ModbusProtectLevel.Low;
        public byte[] ToBytes()
        {
            var buffer = new List<byte> {
                 0x80,
                1,
                Version
            };
            var name = Encoding.UTF8.GetBytes(UserName);
            // At High level the user name travels only as its 16-byte MD5 digest.
            if(Qop == ModbusProtectLevel.High)
                name = MD5.Create().ComputeHash(name);
            buffer.Add(0x81);
            buffer.AddRange(Pdu100.GetBytesForLenght(name));
            buffer.AddRange(name);
            buffer.Add(0x82);
            buffer.AddRange(Pdu100.GetBytesForLenght(Cnonce));
            buffer.AddRange(Cnonce);
            buffer.Add(0x83);
            buffer.Add(1);
            buffer.Add((byte)Qop);
            // The finished inner fields become the value of the outer 0xA0 field.
            name = buffer.ToArray();
            buffer.Clear();
            buffer.Add(0xA0);
            buffer.AddRange(Pdu100.GetBytesForLenght(name));
            buffer.AddRange(name);
            return buffer.ToArray();
        }
    }
}
