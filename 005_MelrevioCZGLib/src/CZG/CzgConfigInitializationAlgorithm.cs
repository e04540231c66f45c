namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Определяет методы алгоритма инициализации настроек КЗГ.
    /// </summary>
    internal abstract class CzgConfigInitializationAlgorithm
    {
        /// <summary>
        /// Applies the default settings of one version to the given config.
        /// </summary>
        public abstract void InitializeConfig(ICzgConfig czgConfig);
    }
}
