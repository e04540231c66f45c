using NLog;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Коректировщик КЗГ.
    /// </summary>
    internal sealed class CzgConfigCorrector
    {
        /// <summary>
        /// Журнал для записи сведений о коррекции.
        /// </summary>
        public Logger Logger { get; set; }
        /// <summary>
        /// Корректирует настройки текущей конфигурации.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        /// <param name="late">Признак того, что конфигурация загружается из архива.</param>
        public void Correct(ICzgConfig czgConfig, bool late = false)
        {
            // The algorithm is picked by the config's stored version; a true late flag marks a
            // config loaded from the archive and can change which algorithm, if any, is returned.
            ICzgConfigCorrectorAlgorithm algorithm = GetConfigCorrectorAlgorithm(czgConfig, late);

            // No algorithm means the config is left untouched and AcceptChanges is not called.
            if (algorithm == null)
                return;

            // Set the logger before Correct so every change made by the algorithm is written to
            // the same log.
            algorithm.Logger = Logger;
            // Changes are accepted only after correction, so the repairs become the config's
            // baseline state; the cast assumes every ICzgConfig here derives from CzgConfigBase.
            algorithm.Correct(czgConfig);
            ((CzgConfigBase)czgConfig).AcceptChanges();
        }
        /// <summary>
        /// Возвращает алгоритм коррекции настроек для указанной версии конфигурации.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        /// <param name="late">Признак того, что конфигурация загружается из архива.</param>
        /// <returns>Алгоритм коррекции настроек для указанной версии.</returns>
        private static ICzgConfigCorrectorAlgorithm GetConfigCorrectorAlgorithm(ICzgConfig czgConfig, bool late = false)
        {
            ICzgConfigCorrectorAlgorithm result = CZGConfigCorrectorAlgorithmRetriever.GetAlgorithm(czgConfig.CzgVersion, late);
            
            // Fallback used when the retriever has no algorithm for this version.
            if (result == null)
            {
                if (czgConfig.CzgVersion < (CZGVersion)"4.1.0.0" && !late)
                    result = new CzgConfigCorrectorAlgorithm();
                else
                    result = null;
            }

            return result;
        }
    }
}
