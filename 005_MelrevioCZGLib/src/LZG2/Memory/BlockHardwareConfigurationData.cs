/*
 * Fixed binary record of one block's hardware configuration, copied byte for byte from memory by
 * StructureReader. Pack = 1 keeps the fields back to back: a 6-byte barcode, then seven 16-bit
 * words, 20 bytes in all. The properties widen the raw values to int or ulong. The reserved word
 * has no property.
 */
using System;
using System.Runtime.InteropServices;

namespace Melrevio.CZGLib.LZG2.Memory
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct BlockHardwareConfigurationData
    {
        public UInt48 _barCode;
        public UInt16 _code;
        public UInt16 _blockType2;
        public UInt16 _blockSubType2;
        public UInt16 _cardVersion;
        public UInt16 _blockLoaderVersion;
        public UInt16 _blockAKVersion;
        public UInt16 _reserved;

        public ulong BarCode
        {
            get { return (ulong)_barCode; }
        }

        public int Code
        {
            get { return _code; }
        }

        public int BlockType2
        {
            get { return _blockType2; }
        }

        public int BlockSubType2
        {
            get { return _blockSubType2; }
        }

        public int CardVersion
        {
            get { return _cardVersion; }
        }

        public int BlockLoaderVersion
        {
            get { return _blockLoaderVersion; }
        }

        public int BlockAKVersion
        {
            get { return _blockAKVersion; }
        }
    }
}
