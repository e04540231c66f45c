/*
 * Builds and parses a binary frame with a fixed 14-byte header: an Int32 length at offset 0, a
 * UInt16 task id at 4, a UInt16 command at 6, an Int32 period at 8 and a UInt16 terminal id at 12,
 * followed by a variable payload. The length field counts every byte after itself, so a 6-byte
 * payload gives a 20-byte frame whose field holds 16. The static ToArray overloads compute that
 * length from the payload, while the instance ToArray writes whatever Size currently holds.
 * FromByteArray reads a frame back into the public fields.
 */
namespace Melrevio.ARMLib
{
    using System;
    using System.Collections.Generic;
    using Melrevio.Common;
    using static Melrevio.Common.Types;
    using Melrevio.UUtils;
    using Melrevio.ARMLib.Properties;
    
    public class PutModBusPacket
    {
        #region public methods

        /// <summary>
        /// Serialises the current field values in header order, then appends Data; Size is written
        /// as stored, not derived from Data.Count.
        /// </summary>
        public byte[] ToArray()
        {
            var data = new byte[14 + Data.Count]; //14 - размер всех данных кроме массива Data 

            Utils.ToByteArray(Size).CopyTo(data, 0);
            Utils.ToByteArray(TaskId).CopyTo(data, 4);
            Utils.ToByteArray((ushort)Command).CopyTo(data, 6);
            Utils.ToByteArray(Period).CopyTo(data, 8);
            Utils.ToByteArray(TerminalId).CopyTo(data, 12);

            Data.ToArray().CopyTo(data, 14);

            return data;
        }

        /// <summary>
        /// Reads the header with BitConverter, which uses the machine's byte order. Throws
        /// ARMException when data has 4 bytes or fewer.
        /// </summary>
        public static PutModBusPacket FromByteArray(byte[] data)
        {
            var modbusPacket = new PutModBusPacket();

            if (data.Length > 4)
            {
                modbusPacket.Size = BitConverter.ToInt32(data, 0);
                modbusPacket.TaskId = BitConverter.ToUInt16(data, 4);

                // If the total length is not Size + 4, only Size and TaskId are set and every
                // other field keeps its default.
                if (data.Length == modbusPacket.Size + 4)
                {
                    modbusPacket.Command = (Commands)BitConverter.ToUInt16(data, 6);
                    modbusPacket.Period = BitConverter.ToInt32(data, 8);
                    modbusPacket.TerminalId = BitConverter.ToUInt16(data, 12);

                    // Copies the whole frame and then drops the 14 header bytes, which leaves only
                    // the payload in Data.
                    modbusPacket.Data.AddRange(data);
                    modbusPacket.Data.RemoveRange(0, 14);
                }
            }
            else
                throw new ARMException(Resources.PutModBusPacket_FromByteArray_WrongSize);

            return modbusPacket;
        }

        /// <summary>
        /// Builds a frame directly from values. With null data the result is a header-only 14-byte
        /// frame whose length field is 10.
        /// </summary>
        public static byte[] ToArray(ushort task_id, ushort command, int period, ushort terminalid, List<byte> data)
        {
            var dataCount = 0;
            if (data != null)
                dataCount = data.Count;
            var bdata = new byte[14 + dataCount];
            int del = bdata.Length - 4;
            Utils.ToByteArray(del).CopyTo(bdata, 0);
            Utils.ToByteArray(task_id).CopyTo(bdata, 4);
            Utils.ToByteArray(command).CopyTo(bdata, 6);
            Utils.ToByteArray(period).CopyTo(bdata, 8);
            Utils.ToByteArray(terminalid).CopyTo(bdata, 12);
            if (data != null)
                data.ToArray().CopyTo(bdata, 14);

            return bdata;
        }

        /// <summary>
        /// Same layout as the ushort overload, with the command given as a Commands value.
        /// </summary>
        public static byte[] ToArray(ushort task_id, Commands command, int period, ushort terminalid, List<byte> data)
        {
            var dataCount = 0;
            if (data != null)
                dataCount = data.Count;
            var bdata = new byte[14 + dataCount];
            int del = bdata.Length - 4;
            Utils.ToByteArray(del).CopyTo(bdata, 0);
            Utils.ToByteArray(task_id).CopyTo(bdata, 4);
            Utils.ToByteArray((ushort)command).CopyTo(bdata, 6);
            Utils.ToByteArray(period).CopyTo(bdata, 8);
            Utils.ToByteArray(terminalid).CopyTo(bdata, 12);
            if (data != null)
                data.ToArray().CopyTo(bdata, 14);

            return bdata;
        }

        /// <summary>
        /// Same layout again, with a Messages value stored in the command slot.
        /// </summary>
        public static byte[] ToArray(ushort task_id, Messages command, int period,
                                     ushort terminalid, List<byte> data)
        {
            var dataCount = 0;
            if (data != null)
                dataCount = data.Count;
            var bdata = new byte[14 + dataCount];
            int del = bdata.Length - 4;
            Utils.ToByteArray(del).CopyTo(bdata, 0);
            Utils.ToByteArray(task_id).CopyTo(bdata, 4);
            Utils.ToByteArray((ushort)command).CopyTo(bdata, 6);
            Utils.ToByteArray(period).CopyTo(bdata, 8);
            Utils.ToByteArray(terminalid).CopyTo(bdata, 12);
            if (data != null)
                data.ToArray().CopyTo(bdata, 14);

            return bdata;
        }
        
        #endregion

        #region public fields

        /// <summary>
        /// Frame length minus 4, that is, the header after this field plus the payload.
        /// </summary>
        public Int32 Size = 0;
        public UInt16 TaskId = 0;
        public Commands Command = 0;
        public Int32 Period = 0;
        public UInt16 TerminalId = 0;
        public List<byte> Data = new List<byte>();

        #endregion
    }
}
