
namespace Arm4.View
{
    /// <summary>
    /// Тип входного типа эмулятора
    /// </summary>
    public enum EmulBufferType
    {
        /// <summary>
        /// none is 0, so a default value means no buffer.
        /// </summary>
        none,
        /// <summary>
        /// Логический буфер
        /// </summary>
        Logic,
        /// <summary>
        /// Буфер реле
        /// </summary>
        Recept,
        /// <summary>
        /// Буфер маски реле
        /// </summary>
        ReceptMask,
        /// <summary>
        /// Буфер входов защит
        /// </summary>
        InOutProtect,
        /// <summary>
        /// Буфер сервисных сигналов
        /// </summary>
        Service,
        /// <summary>
        /// Буфер УРОВ
        /// </summary>
        VXN,
        /// <summary>
        /// The FlexLogic variant of VXN.
        /// </summary>
        VXNFlex,
        /// <summary>
        /// Буфер измерений ИМОС
        /// </summary>
        Imos,
        /// <summary>
        /// Буфер сигналов кнопок управления терминала
        /// </summary>
        KeybdEvents,
        /// <summary>
        /// буфер выключателей блоков MNEMONICS и FlexLogic, 
        /// закреплённых за универсальными одноуровневыми триггерами.
        /// 16 элемента
        /// </summary>
        Switches,
        /// <summary>
        /// 16 Входных сигналов терминала
        /// </summary>
        VirtualInputReady,
        /// <summary>
        /// Матрица прав доступа
        /// </summary>
        PermMatrix,
        /// <summary>
        /// Входной сигнал SMS
        /// </summary>
        SmvProperties,
        /// <summary>
        /// Входной сигнал DSP
        /// </summary>
        DspStates,
        /// <summary>
        /// Входной сигнал SSF
        /// </summary>
        SsfStates,
        /// <summary>
        /// Результаты ПКС, 16 ключей
        /// </summary>
        SwitchRes,
        /// <summary>
        /// Состояние группы уставок
        /// </summary>
        SettingsGroup,
    }
}
