/*
 * Gives each device entry access to its owning PatternVM, which it needs to remove itself and to
 * check folders.
 */
using System.Linq;

namespace HealthMonitor.ViewModel
{
    /// <summary>
    /// Выводит сервисные функции в отдельный класс
    /// </summary>
    public class PatternService
    {
        public PatternVM Pattern { get; set; }

        public PatternService(PatternVM pattern)
        {
            Pattern = pattern;
        }

        public void RemoveDeviceInfo(object obj)
        {
            var deviceInfo = obj as DeviceInfoVM;
            if (deviceInfo != null)
            {
                Pattern.DeviceInfosVM.Remove(deviceInfo);
                // Drops the last label rather than one tied to the entry, because labels are
                // numbered 1..n and only their count must match.
                Pattern.LabelCatalog.Remove(Pattern.LabelCatalog.Last());
            }
        }

        public bool IsFolderUsed(string path)
        {
            return Pattern.DeviceInfosVM.Any((d) => d.FolderPath == path);
        }
    }
}
