using System.IO;
using AutoUnionOscilCore.Model;
using AutoUnionOscilCore.Services;
using Cfg.IO;
using HealthMonitor.ViewModel;

namespace HealthMonitor
{
    /// <summary>
    /// Шаблоны автоматического объединения осциллограмм: читаются из своего файла
    /// (AutoUnionSettingsViewModel.GetFileNameUnionSettings) при первом обращении, сохраняются окном при закрытии.
    /// Пока включено автообъединение (HealthMonitorUserSettings.AutoUnionOscillEnable), UniteOscillsService (037)
    /// следит за папками устройств шаблонов и объединяет новые осциллограммы.
    /// </summary>
    public class HealthMonitorAutoUnionSettings
    {
        private static HealthMonitorAutoUnionSettings _inst;

        public static HealthMonitorAutoUnionSettings Inst => _inst ?? (_inst = new HealthMonitorAutoUnionSettings { PatternSettings = Load() });

        private PatternSettings _patternSettings;
        private UniteOscillsService _service;

        /// <summary>Replacing the patterns while the union runs restarts it over the new ones.</summary>
        public PatternSettings PatternSettings
        {
            get => _patternSettings;
            set
            {
                _patternSettings = value;
                if (_service != null)
                    Run(true);
            }
        }

        /// <summary>Starts the automatic union over the patterns' device folders, or stops it.</summary>
        public void Run(bool enable)
        {
            _service?.Cancel();
            _service = null;
            if (!enable)
                return;
            _service = new UniteOscillsService();
            _service.StartAsync(PatternSettings);
        }

        private static PatternSettings Load()
        {
            var fileName = AutoUnionSettingsViewModel.GetFileNameUnionSettings();
            return (File.Exists(fileName) ? Serializer.Load(typeof(PatternSettings), fileName) as PatternSettings : null) ?? new PatternSettings();
        }
    }
}
