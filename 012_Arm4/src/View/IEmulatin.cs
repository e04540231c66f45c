namespace Arm4.View
{
    /// <summary>
    /// Emulation state of a page.
    /// </summary>
    interface IEmulatin
    {
        /// <summary>
        /// режим тестирования
        /// </summary>
        bool AlreadyRunning { get; }
        /// <summary>
        /// запущен ли режим тестирования
        /// </summary>
        bool TestMode { get; }
        /// <summary>
        /// отключить активность
        /// </summary>
        void OffEmulation();
    }
}
