using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Настройки конфигурации, которые читает отчёт по уставкам АРМ: клиент (из конфигурации) и
    /// среда (последний активный дежурный слой).
    /// </summary>
    public class CzgConfigurationSettings
    {
        public CzgConfigurationSettings(CzgConfigBase config)
        {
            Settings = new SettingsData(config);
        }

        public SettingsData Settings { get; }

        public class SettingsData
        {
            private readonly CzgConfigBase _config;

            public SettingsData(CzgConfigBase config)
            {
                _config = config;
            }

            public CZGClient Client => _config.Client;

            public EnvironmentData Environment { get; } = new EnvironmentData();
        }

        public class EnvironmentData
        {
            /// <summary>1 - последний слой, 0 - первый.</summary>
            public int LastActiveDutyLayer { get; set; }
        }
    }
}
