namespace Arm4.View.Settings
{
    /// <summary>
    /// Статус записи уставок.
    /// </summary>
    public enum WriteSettingsStatus
    {
        /// <summary>
        /// Неизвестная ошибка.
        /// </summary>
        ECSR_UNKNOWN_ERROR = 0,
        /// <summary>
        /// Записаны успешно.
        /// </summary>
        ECSR_SETTINGS_CHANGED = 2,
        /// <summary>
        /// В процессе.
        /// </summary>
        ECSR_PROCESS_OF_CHANGE = 1,
        /// <summary>
        /// Терминал находится в неправильном состоянии.
        /// </summary>
        ECSR_ERROR_STATE = -2,
        /// <summary>
        /// Ошибка записи в ДСП.
        /// </summary>
        ECSR_ERROR_WRITE_TO_DSP = -3,
        /// <summary>
        /// Уставки не сохранены(для записи конфигурации).
        /// </summary>
        ECSR_NOT_SAVE_SETTINGS = -10,
        /// <summary>
        /// Таймаут выполнения команды при записи конфигурации.
        /// </summary>
        ECSR_WAITING_TIMEOUT = -20,
        /// <summary>
        /// Перехвачена ошибка.
        /// </summary>
        ECSR_EXEPTION = -99,
        /// <summary>
        /// A negative value, so it is treated alongside the failure codes.
        /// </summary>
        ECSR_CFG_CREATED_FROM_OLD_CFG = -4,
    }
}
