using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Arm4.Model;
using Arm4.View;
using HealthMonitor.View;
using Melrevio.Base;
using Melrevio.Gate.OscManager;
using Microsoft.Win32;

namespace HealthMonitor
{
    /// <summary>
    /// Persisted settings of HealthMonitor: the terminal connections it polls, the terminals found
    /// by a search, window sizes and the service options of the settings dialog.
    /// </summary>
    public class HealthMonitorUserSettings : BaseUserSettings
    {
        private const string AutoRunValueName = "HealthMonitor";

        [XmlIgnore]
        public static new HealthMonitorUserSettings Inst { get { return Instance as HealthMonitorUserSettings; } }

        /// <summary>Терминалы, опрашиваемые программой</summary>
        public TermConnectionList Connections { get; set; }

        /// <summary>Терминалы, найденные поиском</summary>
        public List<TermDescription> Terminals { get; set; }

        public IEnumerable<TermDescription> TerminalsCom => Terminals.Where(t => t.ConnectionType == ConnectionType.Com);

        public WindowSettings DownloadedOscListWindowSettings { get; set; }
        public WindowSettings OscLoggingWindowSettings { get; set; }

        /// <summary>Start with Windows (the Run key of the current user)</summary>
        public bool AutoRun { get; set; }
        /// <summary>Closing the main window ends the program instead of hiding it in the tray</summary>
        public bool ExitOnClose { get; set; }
        /// <summary>The first hide to the tray tells the user once where the program went</summary>
        public bool ShowFirstCloseInfo { get; set; }
        public bool DoNotDisplayConnectedConnections { get; set; }
        public bool OscStatisticVisible { get; set; }
        private bool _autoUnionOscillEnable;
        /// <summary>The tray's and the settings dialog's switch of the automatic union: starts and stops it</summary>
        public bool AutoUnionOscillEnable
        {
            get => _autoUnionOscillEnable;
            set
            {
                if (_autoUnionOscillEnable == value) return;
                _autoUnionOscillEnable = value;
                HealthMonitorAutoUnionSettings.Inst.Run(value);
            }
        }

        /// <summary>Seconds between polls of the queue of one connection</summary>
        public int QueueByConnectionInterval { get; set; }
        /// <summary>Seconds without an answer after which a terminal counts as lost</summary>
        public int LostConnectionInterval { get; set; }

        public double StateLabelFontSize { get; set; }
        public double StateNameColumnWidth { get; set; }

        /// <summary>Where downloaded oscillograms are written (base folder and its sub-folders)</summary>
        public OscillFolderSettings OscillFolderSettings { get; set; }

        public HealthMonitorUserSettings()
        {
            Connections = new TermConnectionList();
            Terminals = new List<TermDescription>();
            DownloadedOscListWindowSettings = new WindowSettings(800, 600);
            OscLoggingWindowSettings = new WindowSettings(800, 600);
            ShowFirstCloseInfo = true;
            OscStatisticVisible = true;
            QueueByConnectionInterval = 5;
            LostConnectionInterval = 30;
            StateLabelFontSize = 12;
            StateNameColumnWidth = 200;
            OscillFolderSettings = new OscillFolderSettings();
        }

        /// <summary>A terminal found on a port replaces an earlier one found on the same port and address.</summary>
        public void AddTerminalFound(TermDescription descr)
        {
            var d = Terminals.FirstOrDefault(t => t.Address == descr.Address && t.TermAddr == descr.TermAddr);
            if (d != null) Terminals.Remove(d);
            Terminals.Add(descr);
        }

        /// <summary>Writes or removes the Run value so that it follows AutoRun.</summary>
        public void CheckAutoRun()
        {
            using (var rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true))
            {
                if (rk == null) return;
                var value = rk.GetValue(AutoRunValueName, null);
                if (AutoRun && value == null)
                    rk.SetValue(AutoRunValueName, "\"" + Assembly.GetEntryAssembly()?.Location + "\"");
                else if (!AutoRun && value != null)
                    rk.DeleteValue(AutoRunValueName);
            }
        }

        /// <summary>Метод загрузки настроек приложения; a missing or broken file gives the defaults</summary>
        public static new void Load()
        {
            try
            {
                Instance = (HealthMonitorUserSettings)Cfg.IO.Serializer.Load(typeof(HealthMonitorUserSettings), GetFileName());
            }
            catch (System.Exception)
            {
                Instance = new HealthMonitorUserSettings();
            }
        }
    }
}
