namespace LogicEditor
{
    /// <summary>
    /// Состояние доступа редактора схемы.
    /// </summary>
    public enum LogicSchemeEditorState
    {
        /// <summary>
        /// Полный доступ.
        /// </summary>
        Normal,
        /// <summary>
        /// Эмуляция схемы.
        /// </summary>
        Simulation,
        /// <summary>
        /// Эмуляция с доступом без записи (режим отладки).
        /// </summary>
        EmulationReadOnly,
        /// <summary>
        /// Эмуляция с доступом для записи (отключает отладку).
        /// </summary>
        Emulation,
        /// <summary>
        /// Только чтение.
        /// </summary>
        ReadOnly,
        // named by 019 LogicEditor; only a name is known
        ReadOnlySoftware,
        ReadOnlyHardware,
        OnlyUsedOnlineElements, // named by 031's SubSystemLogicViewForm
    }
}
