using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.LZG2.Memory
{
    /// <summary>
    /// Памя
    /// </summary>
    [Serializable]
    public static class ModbusMemoryBlockIndexes
    {
        /// <summary>
        /// Признак чтения кнопок управления по последним измерениям
        /// </summary>
        public const int OnlyRoughtChannelsReadingSwitchCmd = 93;
        
        /// <summary>
        /// Конфигурация модулей. Блок 95
        /// </summary>
        public const int HardwareConfigurationOfBlocks = 95;

        /// <summary>
        /// Хранилище (раздел 117) для буферов, которые не имеет смысл класть в память каждый цикл
        /// Памяти последовательные (для последовательных ОЗУ от 95 до 116 включительно)
        /// </summary>
        public const int StorageSizeMemRegion = 117;
    }
}
