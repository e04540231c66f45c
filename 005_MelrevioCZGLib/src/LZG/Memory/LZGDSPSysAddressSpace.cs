using System;
using System.Collections.Generic;


using Melrevio.CZGLib.ETAL;
using System.Globalization;

namespace Melrevio.CZGLib.LZG.Memory
{
    /// <summary>
    /// Представляет компонент аспекта "Memory" LZG-файла, в котром хранится информация 
    /// о блоках памяти DSP. Определяет блоки памяти для переменных трубы данных.
    /// </summary>
    [Serializable]
    public class LZGDSPSysAddressSpace : LzgComponent
    {
        public const string _ComponentName = "AdrDSPSys";
        public override string ComponentName
        {
            get
            {
                return _ComponentName;
            }
        }

        public LZGMemoryBlock this[int index]
        {
            get
            {
                return GetMemoryBlock(index);
            }
        }
        public LZGMemoryBlock this[DSPSysAddressSpaceBlockIndex index]
        {
            get
            {
                return GetMemoryBlock(index);
            }
        }

        public int BlockCount
        {
            get { return m_MemoryBlocks.Count; }
        }

        List<LZGMemoryBlock> m_MemoryBlocks = new List<LZGMemoryBlock>();

        public LZGDSPSysAddressSpace(LZGConfig owner)
            : base(owner)
        {
        }

        internal void Load(IETALReader loader)
        {
            int blocksCount = loader.GetElementsCount(ComponentName);

            for (int i = 0; i < blocksCount; i++)
            {
                string currentBlock = (i + 1).ToString(CultureInfo.InvariantCulture);

                string initAddressString =
                    loader.ReadElementParameterAsString(ComponentName, currentBlock,
                    0, "0");
                // Address and size are both hex text here, unlike the other maps where the size is
                // decimal.
                int initAddress = Convert.ToInt32(initAddressString, 16);

                string countString =
                   loader.ReadElementParameterAsString(ComponentName, currentBlock,
                   1, "0");
                int count = Convert.ToInt32(countString, 16);

                // Blocks of this map have no buffer index or offset, so both stay 0.
                LZGMemoryBlock block = new LZGMemoryBlock(initAddress, count);

                m_MemoryBlocks.Add(block);
            }
        }

        /// <summary>
        /// Возвращает параметры блока памяти по его номеру в файле AdrDSPSys.ini.
        /// </summary>
        /// <param name="index">Номер блока в файле AdrDSPSys.ini. Счет с 0.</param>
        /// <returns>Параметры блока памяти.</returns>        
        public LZGMemoryBlock GetMemoryBlock(int index)
        {
            if (index < m_MemoryBlocks.Count)
                return m_MemoryBlocks[index];
            else
                return null;
        }
        /// <summary>
        /// The enum value is used directly as the list position, so its order must match the order
        /// of blocks in the file.
        /// </summary>
        public LZGMemoryBlock GetMemoryBlock(DSPSysAddressSpaceBlockIndex index)
        {
            if ((int)index < m_MemoryBlocks.Count)
                return m_MemoryBlocks[(int)index];
            else
                return null;
        }
    }

    /// <summary>
    /// Представляет информацию о блоке памяти.
    /// </summary>
    [Serializable]
    public class LZGMemoryBlock
    {
        int m_Address;
        int m_Size;
        int m_BufferIndex;
        int m_OffsetInBuffer;

        /// <summary>
        /// Адрес первого элемента, содержащегося в блоке.
        /// </summary>
        public int Address
        {
            get { return m_Address; }
        }

        /// <summary>
        /// Размер блока в ячейках 2 байта.
        /// </summary>
        public int Size
        {
            get { return m_Size; }
        }

        /// <summary>
        /// Частота формирования события, кратная 600 мкс.
        /// </summary>
        public int BufferIndex
        {
            get { return m_BufferIndex; }
        }

        /// <summary>
        /// Смещение в буфере
        /// </summary>
        public int OffsetInBuffer
        {
            get { return m_OffsetInBuffer; }
        }

        /// <summary>
        /// Buffer index and offset stay 0 with this constructor.
        /// </summary>
        public LZGMemoryBlock(int address, int size)
        {
            m_Address = address;
            m_Size = size;
        }

        // 14.07.2012 Конструкор провнрки совместимости с версией LZG.Version >= 3.8.1.0.
        public LZGMemoryBlock(int address, int size, int bufferIndex, int offsetInBuffer):
            this(address, size)
        {
            m_BufferIndex = bufferIndex;
            m_OffsetInBuffer = offsetInBuffer;
        }

        // Numbers of the measurement blocks in the terminal's memory map (counted from 0, block n of
        // AdrDSPSys.ini less one), as the ARM's measurement reader asks for them. Where no file shows
        // a number, int.MaxValue: the ARM's map reports such a block as absent.
        public const int RG_Analogs = 26;
        public const int RG_FrequencyGroups = int.MaxValue;
        public const int RG_AnalogInp_Values = 71;
        public const int RG_AnalogInp_PS = 72;
        public const int Vectors_Update_Flag = int.MaxValue;
        public const int CalculatedMeasures = 0x71;
        public const int CalculatedMeasures_v3 = 64;
    }


    /// <summary>
    /// Тхранит информацию об описанном проектом блоке памяти
    /// </summary>
    /// <remarks>
    /// Float
    /// </remarks>
    [Serializable]
    public class LZGModbusCodeLibMapBlock
    {
        private int codeLibMapIndex;
        private string comment;

        /// <summary>
        /// Индекс блока в компоненте ModBusCodeLibMap.
        /// </summary>
        public int CodeLibMapIndex
        {
            get { return codeLibMapIndex; }
        }
        /// <summary>
        /// Комментарий, сопровождающий блок.
        /// </summary>
        public string Comment
        {
            get { return comment; }
        }

        /// <summary>
        /// Stores the block number read from parameter 0, not the element's position in the list.
        /// </summary>
        public LZGModbusCodeLibMapBlock(int index, string _comment)
        {
            codeLibMapIndex = index;
            comment = _comment;
        }
    }

}
