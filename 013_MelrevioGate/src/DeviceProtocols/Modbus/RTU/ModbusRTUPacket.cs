/*
 * Models a minimal Modbus RTU frame made of a device address and a function code. ToArray builds a
 * four-byte frame: the two header bytes, then their checksum from CrcHelper.crc16, written by
 * BitConverter in the machine's byte order. FromArray reads back only the first two bytes and
 * ignores any checksum.
 */
using System;
using Melrevio.Common;
using System.Linq;
using System.Collections.Generic;

namespace Melrevio.Gate.DeviceProtocols.Modbus.RTU
{
 internal class ModbusRTUPacket
        {
            private readonly byte[] crc16;
            private byte DeviceID;
            public byte FunctionCode;

            public ModbusRTUPacket()
            {
                crc16 = new byte[2];
            }

            public byte[] ToArray()
            {
                const int unitMinSzie = 4;

                var output = new byte[unitMinSzie];

                var uCheckList = new List<byte> {DeviceID, FunctionCode};

                var uCrc16 = CrcHelper.crc16(uCheckList.ToArray());

                uCheckList.CopyTo(output);

                BitConverter.GetBytes(uCrc16).CopyTo(crc16, 0);
                crc16.CopyTo(output, output.Length - 2);

                return output;
            }

            /// <summary>
            /// Input must hold at least two bytes, or indexing throws.
            /// </summary>
            public static ModbusRTUPacket FromArray(byte[] input)
            {
                return new ModbusRTUPacket
                           {
                               DeviceID = input[0],
                               FunctionCode = input[1]
                           };
            }
        }
}
