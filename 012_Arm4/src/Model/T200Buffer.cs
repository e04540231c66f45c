/*
 * Reads and writes T200 memory blocks through the connection held by a View.T200, returning false
 * when there is no T200 or no connection.
 */
using Cfg.Modbus;
using HFTransceiverClasses;

namespace Arm4.Model
{
    class T200Buffer
    {
        private readonly View.T200 _t200;

        public T200Buffer(View.T200 t200)
        {
            _t200 = t200;
        }

        public bool ReadMemoryBlock(MemoryBlock memoryBlock)
        {
            if (_t200?.Connection == null) return false;
            // A read counts only if the returned data is exactly twice Size bytes long, so Size 8
            // needs 16 bytes.
            return _t200.Connection.ReadMemoryIntoBlock(memoryBlock) && memoryBlock.Data != null && memoryBlock.Data.Length == (memoryBlock.Size << 1);
        }
        public bool WriteWord(MemoryBlock memoryBlock, int value)
        {
            return _t200?.Connection?.Client.WriteWord(memoryBlock.Address, value) ?? false;
        }
    }
}
