using System;

namespace Arm4.Model
{
    /// <summary>
    /// расширение функций, определяется через конфигурационный файл
    /// </summary>
    [Flags]
    public enum FuncExtentions : uint
    {
        /// <summary>
        /// Bit flags. Several extensions combine with |. For example, FileManager | SecurityLog
        /// gives 5.
        /// </summary>
        None = 0,
        /// <summary>
        /// файловый менеджер
        /// </summary>
        FileManager = 1,
        /// <summary>
        /// карта памяти
        /// </summary>
        MemMap = 2,
        /// <summary>
        /// журнал безопасности
        /// </summary>
        SecurityLog = 4,
        /// <summary>
        /// терминальные журналы
        /// </summary>
        TerminalLogs = 8,
        /// <summary>
        /// диагностические журналы SV
        /// </summary>
        DiagnosticSvLogs = 16,
        /// <summary>
        /// диагностические журналы GOOSE
        /// </summary>
        DiagnosticGooseLogs = 32,
        /// <summary>
        /// предупреждающие сигналы
        /// </summary>
        WarningBar = 64
    }
}
