using System;

namespace Melrevio.CZGLib.LZG.Memory
{
    /// <summary>
    /// Перечисление, содержащее номера блоков кодовой библиотеки, которые необходимо
    /// считать настройками терминала
    /// </summary>
    public enum ARMCodeLibMapBlockIndex
    {
        /// <summary>
        /// Образ DSP
        /// </summary>
        DSPImage                            = 0,

        /// <summary>
        /// Образ программ сопряжения
        /// </summary>
        ProtectInOut                        = 1,

        /// <summary>
        /// Текущее время DSP
        /// </summary>
        DSPCurrentTime                      = 2,

        /// <summary>
        /// Блок для команды сброса и записи уставок в DSP
        /// </summary>
        WriteUstavkaAndDSPResetCommand      = 3,

        /// <summary>
        /// Блок для операций с OPC сервером
        /// </summary>
        OPCServerData                       = 36
    }

    /// <summary>
    /// Class
    /// </summary>
    [Serializable]
    public static class CodeLibMapBlockIndexes2
    {
        /// <summary>
        /// Конфигурация модулей. Блок 52
        /// </summary>
        public const int HardwareConfigurationOfBlocks = 52;
    }

    /// <summary>
    /// Class
    /// </summary>
    public enum CodeLibMapBlockIndex
    {
        /// <summary>
        /// Формат для измерений, вычисляемых в ARM
        /// </summary>
        MeasurementComputingFormat = 46,
        
        /// <summary>
        /// Векторные измерения в формате DOUBLE
        /// </summary>
        VectorMeasurementInDouble = 47,

        /// <summary>
        /// Векторные измерения в формате FLOAT
        /// </summary>
        VectorMeasurementsInFloat = 52        
    }

    /// <summary>
    /// Block numbers in the DSP system address space.
    /// </summary>
    public enum DSPSysAddressSpaceBlockIndex
    {
        /// <summary>
        /// Fixed numbers that must stay in step with the device's memory layout.
        /// </summary>
        XY_MPC_BUFFER     = 14,
        MASK_MATR         = 32,
        /// <summary>
        /// BUF_LOGIC and BUF_LOGIC_VECT_MATR share the value 35, so a name lookup from the value
        /// can return either one.
        /// </summary>
        BUF_LOGIC         = 35,
        BUF_LOGIC_VECT_MATR       = 35,        
    }
}
