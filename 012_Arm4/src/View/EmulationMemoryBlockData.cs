/*
 * Keeps a local byte copy of a device memory area and works on it bit by bit. SynchData copies the
 * read block into Data, and Get/SetBitValue act only on that copy. WriteBitValue also sends the
 * 16-bit word holding the bit to the write block. SynchData must succeed once before any bit
 * access, because Data stays null until then.
 */
using System;
using Arm4.Model;

namespace Arm4.View
{
    class EmulationMemoryBlockData
    {
        readonly MemoryBlock _blockRead;
        readonly MemoryBlock _blockWrite;
        public byte[] Data;

        public EmulationMemoryBlockData(MemoryBlock readMemoryBlock, MemoryBlock writeMemoryBlock)
        {
            _blockRead = readMemoryBlock;
            _blockWrite = writeMemoryBlock;
        }

        public void SynchData()
        {
            // After a failed read, Data keeps its previous contents.
            if (!MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(_blockRead)) return;

            Data = new byte[_blockRead.Data.Length];
            for (int i = 0; i < _blockRead.Data.Length; i++)
                Data[i] = _blockRead.Data[i];
        }

        public bool GetBitValue(int bitIndex)
        {
            int byteIndex = bitIndex/8;
            return ((Data[byteIndex] >> bitIndex%8) & 1) != 0;
        }

        public void SetBitValue(int bitIndex, Boolean value)
        {
            int byteIndex = bitIndex / 8;
            var v = 1 << bitIndex % 8; 
            if (value)
                Data[byteIndex] |= (byte)v;
            else
                Data[byteIndex] &= (byte)~v;

        }

        public void WriteBitValue(int bitIndex, Boolean value)
        {
            SetBitValue(bitIndex,value);
            // Example: bit 21 lies in byte 2, and bytes 2 and 3 form word 1. Bit 5 of that word is
            // set, and the word is written to the write address plus 1.
            var v = BitConverter.ToUInt16(Data, bitIndex/8/2*2);
            v = value ?  (ushort)(v | 1 << bitIndex % 16) :  (ushort)(v & ~(1 << bitIndex % 16));
           
            MainViewModel.T200Static.Connection.Client.WriteWord(_blockWrite.Address + bitIndex / 16, v);
        }

        public bool WriteValue()
        {
            return MainViewModel.T200Static.Connection.WriteMemoryLaddr(_blockWrite.Address, Data);
        }
    }
}
