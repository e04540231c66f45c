using Arm4.View;
using Melrevio.CZGLib.LZG.Memory;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// Pairs read and write memory blocks with buffers of an emulated device.
    /// </summary>
    public class EmulationDescriptor
    {
        public EmulBufferType Type;
        public LZGMemoryBlock MemoryBlockRead;
        public LZGMemoryBlock MemoryBlockWrite;

        /// <summary>
        /// буфер полного адресного пространства эмулируемой цифры
        /// </summary>
        public ushort[] EmulBuffer;

        /// <summary>
        /// Буфер сохранения эмулируемых параметров.
        /// </summary>
        public ushort[] EmulSaveBuffer;
    }
}
