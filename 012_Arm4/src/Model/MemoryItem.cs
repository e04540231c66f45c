/*
 * Plain record pairing a memory address and a byte size with a MemMapMode value.
 */
using Cfg.Modbus;

namespace Arm4.Model
{
    public class MemoryItem
    {
        public uint Address;
        public ushort Size;
        public MemMapMode Mode;
    }
}
