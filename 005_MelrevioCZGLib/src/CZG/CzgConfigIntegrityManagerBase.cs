using System;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Представляет базовый класс для менеджеров, обеспечивающих целостность КЗГ.
    /// </summary>
    public abstract class CzgConfigIntegrityManagerBase : ICzgConfigIntegrityManager
    {
        /// <summary>Получает спроектированную КЗГ.</summary>
        protected ICzgConfig CzgConfig { get; private set; }
        /// <summary>Выполняет присоединение менеджера целостности к конфигурации.</summary>
        /// <param name="config">Спроектированная КЗГ, к которой присоединяется менеджер целостно.</param>
        public void AttachToConfig(ICzgConfig config)
        {
            // A null config is rejected before the property is set, so CzgConfig is never replaced
            // by null.
            if (config == null)
                throw new ArgumentNullException("config");

            CzgConfig = config;
            // Called after CzgConfig is set, so derived classes can already read the config here.
            OnAttachingToConfig();
        }
        /// <summary>Выполняет присоединение к конфигурации.</summary>
        protected abstract void OnAttachingToConfig();
    }
}
