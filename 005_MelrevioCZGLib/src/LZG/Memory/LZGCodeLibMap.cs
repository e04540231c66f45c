/*
 * Holds the memory-block map read from the CodeLibMap component as a list of LZGMemoryBlock
 * entries. Load or Load4000 fills the list from an IETALReader, and callers then look blocks up by
 * position, either by raw number or through CodeLibMapBlockIndex. Load reads element parameters
 * directly, and Owner.LZGVersion decides whether it reads the buffer fields. Load4000 reads
 * through a section reader and moves blocks with address 0 past the blocks they would overlap.
 * Both append to the same list, which the indexers and GetCodeBlock read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.LZG.Memory
{
    /// <summary>
    /// Представляет часть описания аспекта "Memory" содержащего карту блоков памяти.
    /// </summary>	
    [Serializable]
    public class LZGCodeLibMap : LzgComponent
    {
        public override string ComponentName
        {
            get
            {
                // Section name passed to every reader call in Load and Load4000.
                return "CodeLibMap";
            }
        }

        public int CodeBlocksCount
        {
            get { return _codeMap.Count; }
        }

        /// <summary>
        /// Возвращает информацию о блоке памяти по заданному индексу.
        /// </summary>
        /// <param name="index">Индекс описания блока в lzg компоненте аспекта "Memory".</param>
        public LZGMemoryBlock this[int index]
        {
            get
            {
                return GetCodeBlock(index);
            }
        }

        /// <summary>
        /// Возвращает информацию о блоке памяти по заданному типу содержимого блока.
        /// </summary>
        /// <param name="index">Тип содержимого блока памяти.</param>
        public LZGMemoryBlock this[CodeLibMapBlockIndex index]
        {
            get
            {
                // The enum value is used as the list position, so its numbering must match the
                // order of elements in the component.
                return GetCodeBlock((int)index);
            }
        }

        /// <summary>
        /// Filled only by Load and Load4000; position n holds element n+1 of the component.
        /// </summary>
        readonly List<LZGMemoryBlock> _codeMap =
            new List<LZGMemoryBlock>();

        public LZGCodeLibMap(LZGConfig owner)
            : base(owner)
        {
        }

        internal void Load(IETALReader lzgLoader)
        {
            int blocksCount = lzgLoader.GetElementsCount(ComponentName);

            for (int i = 0; i < blocksCount; i++)
            {
                // Element names are 1-based strings, so list position 0 comes from element "1".
                string currentBlock = (i + 1).ToString(CultureInfo.InvariantCulture);

                string addrString =
                    lzgLoader.ReadElementParameterAsString(ComponentName, currentBlock, 0, "0x0");
                // Parameter 0 is hex. The default "0x0" gives 0, and a value that is not hex makes
                // Convert throw FormatException.
                int addr = Convert.ToInt32(addrString, 16);

                int count = lzgLoader.ReadElementParameterAsInt(ComponentName, currentBlock, 1, 0);

                // 17.07.2012 Проврека совместимости с версией LZG.Version >= 3.8.1.0
                int bufferIndex = 0;
                int offsetInBuffer = 0;

                if (Owner.LZGVersion >= (CZGVersion)"3.8.1.0")
                {
                    bufferIndex = lzgLoader.ReadElementParameterAsInt(ComponentName, currentBlock, 2, 0);
                    string offsetInBufferInt =
                        lzgLoader.ReadElementParameterAsString(ComponentName, currentBlock, 3, "0");
                    offsetInBuffer = Convert.ToInt32(offsetInBufferInt, 16);
                }

                LZGMemoryBlock block = new LZGMemoryBlock(addr, count, bufferIndex, offsetInBuffer);

                // Each call appends; entries already in the list stay ahead of the new ones.
                _codeMap.Add(block);
            }
        }

        internal void Load4000(IETALReader lzgLoader)
        {
            IETALSectionReader ce = lzgLoader.Section(ComponentName);
            
            int cnt = ce.GetElementsCount();
            // The array keeps element order, so the second pass can fill the gaps left for
            // address-0 elements at their own positions.
            LZGMemoryBlock[] blocks = new LZGMemoryBlock[cnt];

            foreach (int i in Enumerable.Range(0, cnt))
            {
                IETALElementReader el = ce.Element(i + 1);

                string addrString = el.Parameter(0).AsString("0x0");
                int addr = Convert.ToInt32(addrString, 16);

                // Blocks with address 0 are left null here and placed in the second pass, once all
                // fixed blocks are known.
                if (addr == 0)
                    continue;

                {
                    string sizeString = el.Parameter(1).AsString("0");
                    // Size may be hex with a 0x prefix or decimal; for example, "0x10" and "16"
                    // both give 16.
                    int size = sizeString.StartsWith("0x") ? Convert.ToInt32(sizeString, 16) : Convert.ToInt32(sizeString);

                    int bufferIndex = el.Parameter(2).AsInt(0);

                    string offsetInBufferInt = el.Parameter(3).AsString("0x0");
                    int offsetInBuffer = Convert.ToInt32(offsetInBufferInt, 16);

                    blocks[i] = new LZGMemoryBlock(addr, size, bufferIndex, offsetInBuffer);
                }
            }

            foreach (int i in Enumerable.Range(0, cnt))
            {
                if (blocks[i] != null)
                    continue;

                IETALElementReader el = ce.Element(i + 1);
                
                int addr = 0;

                string sizeString = el.Parameter(1).AsString("0");
                int size = sizeString.StartsWith("0x") ? Convert.ToInt32(sizeString, 16) : Convert.ToInt32(sizeString);

                int bufferIndex = el.Parameter(2).AsInt(0);

                string offsetInBufferInt = el.Parameter(3).AsString("0x0");
                int offsetInBuffer = Convert.ToInt32(offsetInBufferInt, 16);

                bool resolved = false;
                // Moves the block up past any block it overlaps and rescans from the start until
                // nothing overlaps. For example, a fixed block at 4 of size 8 and this block of
                // size 6 at 0 give min(12, 6) - max(4, 0) = 2 > 0, so addr becomes 12. The rescan
                // against the same block gives min(12, 18) - max(4, 12) = 0, so there is no
                // overlap.
                while (!resolved)
                {
                    resolved = true;

                    foreach (var block in blocks)
                    {
                        if (block == null)
                            continue;

                        int inters = Math.Min(block.Address + block.Size, addr + size) - Math.Max(block.Address, addr);
                        if (inters > 0)
                        {
                            addr = block.Address + block.Size;
                            resolved = false;

                            break;
                        }
                    }
                }

                // The block is stored at once, so later address-0 blocks in this pass are also
                // kept clear of it.
                blocks[i] = new LZGMemoryBlock(addr, size, bufferIndex, offsetInBuffer);
            }

            _codeMap.AddRange(blocks);
        }

        /// <summary>
        /// Возвращает описание блока памяти по заданному индексу.
        /// </summary>
        /// <param name="index">Номер описания блока в компоненте CodeLibMap.</param>
        /// <returns>Описание блока памяти.</returns>
        public LZGMemoryBlock GetCodeBlock(int index)
        {
            // A negative index throws; an index past the end returns null rather than throwing.
            if (index < 0) throw new ArgumentOutOfRangeException("index");
            return index < _codeMap.Count ? _codeMap[index] : null;
        }

        /// <summary>
        /// Проверяет наличие блока с заданным индексом в списке.
        /// </summary>
        /// <param name="index">Индекс блока</param>
        /// <returns>True - если блок присутствует, false - в противном случае</returns>
        public bool ContainsBlockWithIndex(int index)
        {
            if (index < 0) throw new ArgumentOutOfRangeException("index");
            return index < _codeMap.Count;
        }

        public bool ContainsAnalogInputInFloatBlock()
        {
            return Owner.Maybe(lzgConfig => lzgConfig.LZGVersion > (CZGVersion)"3.8.4.1" ||
                (lzgConfig.LZGVersion == (CZGVersion)"3.8.4.1" && lzgConfig.LzgBuildNumber >= 3), false);
        }
    }
}
