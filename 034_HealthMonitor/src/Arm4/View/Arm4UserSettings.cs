/*
 * Holds the per-user UI and connection settings, with XmlIgnore marking the members kept out of
 * the saved file. Load replaces the shared Instance with the file's contents and then cleans the
 * terminal list. It sets port 0 to 502, drops exact duplicates and makes sure LastTermDescr points
 * at a listed terminal. All terminals live in one list, which the TerminalsIp, TerminalsCom and
 * TerminalsMoxa views filter by connection type. Each Add method uses its own key to decide
 * whether a new description replaces an existing entry, is skipped, or is appended.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Arm4.Model;
using Melrevio.Base;
using Cfg.IO;


namespace Arm4.View
{

    public class Arm4UserSettings : BaseUserSettings
    {
        /// <summary>
        /// Backing field for IsBackstageOpen, which is marked XmlIgnore and so always starts false
        /// after a load.
        /// </summary>
        private bool _isBackstageOpen;

        #region UI parameters

        /// <summary>
        /// True when DefaultOscViewer occurs anywhere inside OscViewer, compared ordinally and so
        /// case-sensitively; both values must be non-null for IndexOf to return.
        /// </summary>
        public bool IsRecViewer2OscViewer => OscViewer.IndexOf(DefaultOscViewer, System.StringComparison.Ordinal)!=-1;


        public LastFileNameList LastFileNames { get; set; }

        /// <summary>
        /// Unlike the other lists this one starts as null, so readers must check it before use.
        /// </summary>
        public List<SortDataGridViewItem> OscDataGridViewItems { get; set; } = null;

        public LastFileNameList LastArchiveFolderNames { get; set; }


        public List<TermDescription> Terminals { get; set; }

        public List<string> FavoritePages { get; set; }

        public bool SaveCzgCompressed { get; set; }

        /// <summary>
        /// These views are re-filtered on each enumeration, so they follow later changes to
        /// Terminals rather than holding a snapshot.
        /// </summary>
        public IEnumerable<TermDescription> TerminalsIp
            => Terminals.Where(t => t.ConnectionType == ConnectionType.TcpIp);

        public IEnumerable<TermDescription> TerminalsCom
            => Terminals.Where(t => t.ConnectionType == ConnectionType.Com);

        public IEnumerable<TermDescription> TerminalsMoxa
            => Terminals.Where(t => t.ConnectionType == ConnectionType.Moxa);

        /// <summary>
        /// Load resets this to the first terminal when it is missing or no longer matches a listed
        /// terminal.
        /// </summary>
        public TermDescription LastTermDescr { get; set; }

        public bool TermWasConnectedOnClose { get; set; }

        // Высота и ширина основного окна
        public WindowSettings MainWindowSettings { get; set; }

        /// <summary>
        /// Настройки окна с размерами окна настроек
        /// </summary>
        public WindowSettings SettingsWindowSettings { get; set; }

        /// <summary>
        /// Настройки окна с размерами окна отправки данных об ошибке
        /// </summary>
        public WindowSettings SendErrorWindowSettings { get; set; }

        /// <summary>
        /// Настройки окна с размерами окна подключения
        /// </summary>
        public WindowSettings ConnectWindowSettings { get; set; }

        /// <summary>
        /// Настройки окна с размерами окна управления пользователями
        /// </summary>
        public WindowSettings UserAdministrationViewSettings { get; set; }

        // Автоматически подключаться при запуске
        public bool AutoConnectOnStartup { get; set; }

        public int ConnectViewTabIndex { get; set; }
               
        public bool VectorDiagramPinned { get; set; }

        public bool InfoPanelPinned { get; set; }

        public bool InfoPanelHidden { get; set; }

        // тип курсора: рука или карандаш в логической схеме
        public bool IsLogicHandCursorMode { get; set; }

        public bool ExpandLogic { get; set; }

        public bool IsInstallSubmit { get; set; }
        public bool IsJumboFrameViewVisible { get; set; }
		
		/// <summary>
		/// Raises a change notification on every set, even when the value is unchanged, so bound UI
		/// re-reads it.
		/// </summary>
		[XmlIgnore]
		public bool IsBackstageOpen
        {
            set
            {
                _isBackstageOpen = value;
                OnPropertyChanged("IsBackstageOpen");
            }
            get { return _isBackstageOpen; }
        }

        /// <summary>
        /// Null if Instance holds a settings object of another type.
        /// </summary>
        [XmlIgnore]
        public static Arm4UserSettings Inst => Instance as Arm4UserSettings;
	    #endregion
        /// <summary>
        /// Defaults used when Load falls back to a fresh object and by anything constructing
        /// through this parameterless constructor.
        /// </summary>
        public Arm4UserSettings()
        {

            LastFileNames = new LastFileNameList();
            LastArchiveFolderNames = new LastFileNameList();
            Terminals = new List<TermDescription>();
            FavoritePages = new List<string>();
            MainWindowSettings = new WindowSettings();
            SettingsWindowSettings = new WindowSettings(680, 400);
            SendErrorWindowSettings = new WindowSettings(800, 920);
            ConnectWindowSettings = new WindowSettings(950, 550);
            UserAdministrationViewSettings = new WindowSettings(800, 600);
            IsInstallSubmit = false;
            InfoPanelPinned = true;
            InfoPanelHidden = false;
            IsLogicHandCursorMode = true;
            IsJumboFrameViewVisible = true;
		    SaveCzgCompressed = false;

        }

        public void AddTerminalDescription(TermDescription descr)
        {
            if (descr.ConnectionType == ConnectionType.TcpIp)
            {
                var term = Terminals.FirstOrDefault(t => (t.Address == descr.Address 
                                                          && t.Port == descr.Port 
                                                          && t.GateIpAddress == descr.GateIpAddress
                                                          && t.GatePort == descr.GatePort));
                if (term != null)
                    Terminals.Remove(term);
                Terminals.Add(descr);
            }
        }

        /// <summary>
        /// The key here is Address, TermAddr and IsHft, and ConnectionType is not part of it. If a
        /// match exists, the new description is dropped and the old entry is kept unchanged.
        /// </summary>
        public void AddTerminalComFound(TermDescription descr)
        {
            var found = Terminals.FirstOrDefault(t => (t.Address == descr.Address 
                                                       && t.TermAddr == descr.TermAddr
                                                       && t.IsHft == descr.IsHft));
            if (found == null)
                Terminals.Add(descr);
        }

        /// <summary>
        /// Replaces any entry with the same Address and IsHft and appends the new one at the end.
        /// </summary>
        public void AddTerminalHFT(TermDescription descr)
        {
            var found = Terminals.FirstOrDefault(t => (t.Address == descr.Address && t.IsHft == descr.IsHft));
            if (found != null)
                Terminals.Remove(found);
            Terminals.Add(descr);
        }

        /// <summary>
        /// Replaces any entry with the same Address, TermAddr and Port and appends the new one at
        /// the end.
        /// </summary>
        public void AddTerminalRtuByTcp(TermDescription descr)
        {
            var found =
                Terminals.FirstOrDefault(
                    t => (t.Address == descr.Address && t.TermAddr == descr.TermAddr && t.Port == descr.Port));
            if (found != null)
                Terminals.Remove(found);
            Terminals.Add(descr);
        }

        public static void Load()
        {
            try
            {
                Instance = (Arm4UserSettings) Cfg.IO.Serializer.Load(typeof (Arm4UserSettings), GetFileName());
                // Ports are corrected before the GroupBy below, so an entry saved with port 0 and
                // an otherwise identical one with 502 collapse into one, keeping the first in list
                // order. The last-terminal check that follows matches only on Address and
                // GateIpAddress, so a port difference alone does not reset it.
                Inst.CorrectionTerminalPort();
                // Удаляем дубликаты написания ip адреса
                Inst.Terminals = Inst.Terminals.GroupBy(x => new { x.ConnectionType, x.Address, x.Port, x.TermAddr, x.GateIpAddress, x.GatePort, x.IsHft }).Select(x => x.First()).ToList();
                // A missing last terminal is replaced by the first in the list.
                if (Inst.LastTermDescr == null || !Inst.Terminals.Any(x => x.Address.Equals(Inst.LastTermDescr.Address) && x.GateIpAddress == Inst.LastTermDescr.GateIpAddress)) //последний подключенный аппарат не добавлен в список доступных
                    Inst.LastTermDescr = Inst.Terminals.FirstOrDefault();
            }
            catch (System.Exception)
            {
                // Any failure, such as an unreadable file, a null Terminals list or a null
                // Address, discards the file's contents and starts from constructor defaults.
                Instance = new Arm4UserSettings();
            }
        }

		/// <summary>
		/// Raises a notification for InfoPanelHidden without changing it, forcing bindings to
		/// re-read the current value.
		/// </summary>
		public void UpdateInfoPanelInInfoPageOnlyProperty()
        {
            OnPropertyChanged("InfoPanelHidden");
        }

        /// <summary>
        /// Mutates the stored TermDescription objects in place, and only those whose Port is
        /// exactly 0.
        /// </summary>
        private void CorrectionTerminalPort()
        {
            foreach (var term in Terminals.Where(t => t.Port == 0))
            { 
                term.Port = 502;
            }
        }
    }
}
