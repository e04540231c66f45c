/*
 * Terminal list that creates HealthDataTerminal items and reports whether any connected one has
 * OscillSettings.OscLoadEnable set.
 */
using System.Linq;

namespace HealthMonitor.View
{
    /// <summary>Лист всех терминалов</summary>
    class HealthListTerminal : ListTerminal
    {
        /// <summary>Терминал с включенным автовызовом</summary>
        public bool HasTerminalAutoOscillEnabled
        {
            get
            {
                // Only HealthDataTerminal items count, and only while their state is Connected.
                return Terminals.OfType<HealthDataTerminal>().Any(t => t.State.IsConnected && t.LineSettings.OscillSettings.OscLoadEnable);
            }
        }

        /// <summary>Создать объект DataTerminal</summary>
        /// <param name="lineSettings">Настройки линии</param>
        /// <returns>DataTerminal</returns>
        protected override DataTerminal CreateDataTerminal(LineSettings lineSettings)
        {
                return new HealthDataTerminal(this, lineSettings);
        }

        protected override void ChangedTerminalsCollection()
        {
            base.ChangedTerminalsCollection();
            // The flag is raised again after every collection change.
            UpdateHasTerminalAutoOscillEnabled();
        }

        /// <summary>
        /// Public so code outside the list can refresh the flag when a terminal's state or settings
        /// change.
        /// </summary>
        public void UpdateHasTerminalAutoOscillEnabled()
        {
            OnPropertyChanged("HasTerminalAutoOscillEnabled");
        }
    }
}
