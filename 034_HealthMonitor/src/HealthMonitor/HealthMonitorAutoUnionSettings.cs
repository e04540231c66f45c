using System.IO;
using AutoUnionOscilCore.Model;
using Cfg.IO;
using HealthMonitor.ViewModel;

namespace HealthMonitor
{
    /// <summary>
    /// Шаблоны автоматического объединения осциллограмм: читаются из своего файла
    /// (AutoUnionSettingsViewModel.GetFileNameUnionSettings) при первом обращении, сохраняются окном при закрытии.
    /// </summary>
    public class HealthMonitorAutoUnionSettings
    {
        private static HealthMonitorAutoUnionSettings _inst;

        public static HealthMonitorAutoUnionSettings Inst => _inst ?? (_inst = new HealthMonitorAutoUnionSettings { PatternSettings = Load() });

        public PatternSettings PatternSettings { get; set; }

        private static PatternSettings Load()
        {
            var fileName = AutoUnionSettingsViewModel.GetFileNameUnionSettings();
            return (File.Exists(fileName) ? Serializer.Load(typeof(PatternSettings), fileName) as PatternSettings : null) ?? new PatternSettings();
        }
    }
}
