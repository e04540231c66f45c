namespace Arm4.View
{
    // Codes of the calibration buffer exchange (word 0 the semaphore, word 2 the terminal's module
    // state), with the values UpaskAlarmSettingsView writes and reads in the same exchange.

    /// <summary>Семафор буфера калибровки: 0 - буфер свободен</summary>
    public enum Semaphore : ushort
    {
        /// <summary>Хост открывает буфер</summary>
        HostIsReady = 1,
        /// <summary>Данные в буфере, работа завершена</summary>
        WorkComplete = 3,
        /// <summary>Отмена, буфер освобождается</summary>
        Canceled = 4,
    }

    /// <summary>Команда клиента в буфере калибровки</summary>
    public enum MembBufferCalibClientCmd : short
    {
        /// <summary>Коррекция измерителя (за командой - напряжение и ток)</summary>
        Correct = 2,
    }

    /// <summary>Состояние модуля терминала во втором слове буфера калибровки</summary>
    public enum Modules : short
    {
        /// <summary>Транзит: терминал нужно вывести из работы</summary>
        Transit = 3,
    }
}
