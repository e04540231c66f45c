using System.Collections.Generic;
using System;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Инициализатор КЗГ.
    /// </summary>
    internal static class CzgConfigInitializer
    {
        /// <summary>
        /// Словарь, с помощью которого устанавливается соответствие начальных 
        /// значений заводских настроек определённой версии.
        /// </summary>
        private static readonly Dictionary<CZGVersion, Type> m_ConfigInitializationAlgorithms = new Dictionary<CZGVersion, Type>()
        {
            { (CZGVersion)"0.0.0.0", typeof(CzgConfigInitializationAlgorithm_0_0_0_0) },
            { (CZGVersion)"4.1.0.0", typeof(CZG2.CzgConfigInitializationAlgorithm_4_1_0_0)},
            { (CZGVersion)"4.5.0.2", typeof(CZG2.CzgConfigInitializationAlgorithm_4_5_0_2)},
            { (CZGVersion)"4.5.1.1", typeof(CZG2.CzgConfigInitializationAlgorithm_4_5_1_1)},
            { (CZGVersion)"4.5.1.2", typeof(CZG2.CzgConfigInitializationAlgorithm_4_5_1_2)},
            { (CZGVersion)"4.5.1.3", typeof(CZG2.CzgConfigInitializationAlgorithm_4_5_1_3)},
            { (CZGVersion)"5.0.0.0", typeof(CZG2.CzgConfigInitializationAlgorithm_5_0_0_0)},
            { (CZGVersion)"5.0.0.1", typeof(CZG2.CzgConfigInitializationAlgorithm_5_0_0_1)},
            { (CZGVersion)"5.0.0.3", typeof(CZG2.CzgConfigInitializationAlgorithm_5_0_0_3)},
        };
        /// <summary>
        /// Возвращает алгоритм инициалиации настроек для указанной версии.
        /// </summary>
        /// <param name="czgVersion">Версия конфигурации.</param>
        /// <returns>Возвращает алгоритм инициалиации настроек для указанной версии.</returns>
        private static CzgConfigInitializationAlgorithm GetConfigInitializationAlgorithm(CZGVersion czgVersion)
        {
            Type algorithmType = null;
            var maxVersion = (CZGVersion)"0.0.0.0";

            foreach (KeyValuePair<CZGVersion, Type> entry in m_ConfigInitializationAlgorithms)
            {
                if (entry.Key <= czgVersion && entry.Key >= maxVersion)
                {
                    maxVersion = entry.Key;
                    algorithmType = entry.Value;
                }
            }

            // A fresh instance is created on every call, so algorithms hold no shared state.
            return algorithmType != null ? (CzgConfigInitializationAlgorithm) Activator.CreateInstance(algorithmType) : null;
        }
        
        /// <summary>
        /// Инициализирует настройки КЗГ.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ, которую нужно инициализировать.</param>
        /// <param name="czgVersion">Версия конфигурации.</param>
        public static void InitializeConfig(ICzgConfig czgConfig, CZGVersion czgVersion)
        {
            GetConfigInitializationAlgorithm(czgVersion).InitializeConfig(czgConfig);
        }
    }
}
