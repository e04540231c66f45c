/*
 * Adds a T200 read for a size the caller chooses. It succeeds only when exactly twice that size in
 * bytes arrives, so size 4 needs 8 bytes.
 */
using Arm4.Model;
using HFTransceiverClasses;

namespace Arm4.View
{
    static class T200BufferExtension
    {
        public static bool ReadMemoryWithSize(this T200 t200, MemoryBlock memoryBlock, int size)
        {
            if (t200?.Connection == null) return false;
            return t200.Connection.ReadMemoryWithSize(memoryBlock, size) && memoryBlock.Data != null && memoryBlock.Data.Length == (size << 1);
        }
    }
}
