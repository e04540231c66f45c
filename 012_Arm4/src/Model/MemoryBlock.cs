/*
 * Holds a raw byte buffer with its address, size and alignment, read and written bit by bit with
 * the least significant bit first.
 */
namespace Arm4.Model {
    internal class MemoryBlock {
        /// <summary>
        /// Not allocated by the constructor, so it must be assigned before any bit access.
        /// </summary>
        public byte[] Data;
        public int Address;
        public int Size;
        public int Align;

        public MemoryBlock(int address, int size, int align = 1) {
            Address = address;
            Size = size;
            Align = align;
        }

        public bool GetBitValue(int bitIndex) {
            var byteIndex = bitIndex / 8;
            // Bit 11 reads byte 1, bit 3.
            return (Data[byteIndex] >> bitIndex % 8 & 0x1) != 0;
        }

        public bool GetBitValue2(int posBitInByte, int indexItem) {
            // Each byte packs two items: even indexes use the low nibble and odd indexes the high
            // nibble. The result is true if any bit in that nibble is set.
            return indexItem % 2 == 0
                ? (byte)(Data[posBitInByte] & 0xF) != 0
                : (byte)(Data[posBitInByte] >> 4 & 0xF) != 0;
        }

        public void SetBitValue(int bitIndex, bool value) {
            Data[bitIndex / 8] = value
                ? (byte)(Data[bitIndex / 8] | 1 << bitIndex % 8)
                : (byte)(Data[bitIndex / 8] & ~(1 << bitIndex % 8));
        }
    }
}
