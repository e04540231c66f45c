namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Инициализирует настройки КЗГ для версии 0.0.0.0.
    /// </summary>
    internal class CzgConfigInitializationAlgorithm_0_0_0_0 : CzgConfigInitializationAlgorithm
    {
        /// <summary> Инициализирует настройки КЗГ. </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        public override void InitializeConfig(ICzgConfig czgConfig)
        {
        }
    }
}
