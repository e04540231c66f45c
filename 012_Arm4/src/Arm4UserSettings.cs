/*
 * Holds per-user application settings that are serialized to a file: recent file and folder lists,
 * known terminal connection descriptions, window sizes and UI flags. Load replaces the shared
 * Instance from that file, sets zero terminal ports to 502, collapses duplicate terminals and
 * re-picks LastTermDescr if it no longer matches a stored terminal; any exception falls back to
 * the constructor defaults. Each Add method deduplicates Terminals by its own set of key fields,
 * and the TerminalsIp, TerminalsCom and TerminalsMoxa views filter that same list each time they
 * are enumerated. LastFileNameList keeps paths most-recent-first, capped at seven, and raises
 * HasItems itself for bindings.
 */
using Arm4.View;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using Melrevio.Base;
using Arm4.Model;

namespace Arm4
{
    public class Arm4UserSettings : BaseUserSettings
    {
        private bool _isBackstageOpen;

        /// <summary>
        /// XmlIgnore keeps this accessor out of the saved file; the "as" cast yields null if
        /// Instance holds an object of another type.
        /// </summary>
        [XmlIgnore]
        public static new Arm4UserSettings Inst { get { return Instance as Arm4UserSettings; } }

        /// <summary>
        /// Ordinal, case-sensitive substring test: true when DefaultOscViewer appears anywhere
        /// inside OscViewer.
        /// </summary>
        public bool IsRecViewer2OscViewer => OscViewer.IndexOf(DefaultOscViewer, System.StringComparison.Ordinal) != -1;
        /// <summary>Сохраняемые в настройках переменные</summary>     
        public LastFileNameList LastFileNames { get; set; }
        public LastFileNameList LastArchiveFolderNames { get; set; }

        /// <summary>Список IP адресов ранее использованных при подключении</summary>
        public List<TermDescription> Terminals { get; set; }
        public List<string> FavoritePages { get; set; }
        
        public bool SaveCzgCompressed { get; set; }
        /// <summary>
        /// These filters are lazy, so each enumeration reflects the current contents of Terminals.
        /// </summary>
        public IEnumerable<TermDescription> TerminalsIp => Terminals.Where(t => t.ConnectionType == ConnectionType.TcpIp);
        public IEnumerable<TermDescription> TerminalsCom => Terminals.Where(t => t.ConnectionType == ConnectionType.Com);
        public IEnumerable<TermDescription> TerminalsMoxa => Terminals.Where(t => t.ConnectionType == ConnectionType.UdpMoxa);
       
        public TermDescription LastTermDescr { get; set; }
        public bool TermWasConnectedOnClose { get; set; }
        public WindowSettings MainWindowSettings { get; set; }
                
        public WindowSettings SettingsWindowSettings { get; set; }
        
        public WindowSettings SendErrorWindowSettings { get; set; }
        
        public WindowSettings ConnectWindowSettings { get; set; }
        
        public WindowSettings UserAdministrationViewSettings { get; set; }
        
        public bool AutoConnectOnStartup { get; set; }
        public int ConnectViewTabIndex { get; set; }
        /// <summary>
        /// Unlike the collections set in the constructor, this starts as null, so readers must
        /// handle a missing sort layout.
        /// </summary>
        public List<SortDataGridViewItem> OscDataGridViewItems { get; set; } = null;
                
        public bool VectorDiagramPinned { get; set; }
       
        public bool InfoPanelPinned { get; set; }
               
        public bool InfoPanelHidden { get; set; }

        public bool IsLogicHandCursorMode { get; set; }
        
        public bool ExpandLogic { get; set; }
                       
        public bool IsInstallSubmit { get; set; }
                
        public bool IsJumboFrameViewVisible { get; set; }

        /// <summary>Необходимо для перерисовки страниц при открытии полной бекстейджи</summary>
        [XmlIgnore]
        public bool IsBackstageOpen
        {
            get { return _isBackstageOpen; }
            set
            {
                _isBackstageOpen = value;
                // Raised on every set, even when the value does not change.
                OnPropertyChanged("IsBackstageOpen");
            }
        }

        /// <summary>
        /// These defaults are what a fresh install gets and also what Load falls back to after any
        /// failure.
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

        /// <summary>Метод добавления описателя о терминале</summary>
        public void AddTerminalDescription(TermDescription descr)
        {
            // Only TcpIp descriptors are stored, and other connection types are ignored. An entry
            // with the same address, port, gateway address and gateway port is removed and the new
            // one is appended, so the latest connection moves to the end of the list.
            if (descr.ConnectionType == ConnectionType.TcpIp)
            {
                var d = Terminals.FirstOrDefault(t => t.Address == descr.Address && t.Port == descr.Port && t.GateIpAddress == descr.GateIpAddress && t.GatePort == descr.GatePort);
                if (d != null) Terminals.Remove(d);
                Terminals.Add(descr);
            }
        }

        public void AddTerminalComFound(TermDescription descr)
        {
            // Unlike the other Add methods, an existing match is kept and the new descriptor is
            // dropped, so the stored entry is never overwritten here.
            var d = Terminals.FirstOrDefault(t => t.Address == descr.Address && t.TermAddr == descr.TermAddr && t.IsHft == descr.IsHft);
            if (d == null) Terminals.Add(descr);
        }

        public void AddTerminalHFT(TermDescription descr)
        {
            // Matches on address and IsHft only, ignoring port and connection type, so any entry
            // with the same address and flag is replaced.
            var d = Terminals.FirstOrDefault(t => t.Address == descr.Address && t.IsHft == descr.IsHft);
            if (d != null) Terminals.Remove(d);
            Terminals.Add(descr);
        }

        public void AddTerminalRtuByTcp(TermDescription descr)
        {
            // The key is address, terminal address and port; a match is replaced by the new
            // descriptor, which is appended at the end.
            var d = Terminals.FirstOrDefault(t => t.Address == descr.Address && t.TermAddr == descr.TermAddr && t.Port == descr.Port);
            if (d != null) Terminals.Remove(d);
            Terminals.Add(descr);
        }

        /// <summary>Метод загрузки настроек приложения</summary>
        public static new void Load()
        {
            // Any exception in this block discards everything loaded and resets to defaults. This
            // covers a missing or unreadable file, a failed cast, or a failure in the clean-up
            // steps.
            try
            {
                Instance = (Arm4UserSettings)Cfg.IO.Serializer.Load(typeof(Arm4UserSettings), GetFileName());

                // Ports are corrected before grouping, so an entry saved with port 0 and an
                // otherwise identical one saved with 502 collapse into one entry.
                Inst.CorrectionTerminalPort();
                // Keeps the first of the entries that match in every connection field.
                Inst.Terminals = Inst.Terminals.GroupBy(x => new { x.ConnectionType, x.Address, x.Port, x.TermAddr, x.GateIpAddress, x.GatePort, x.IsHft }).Select(x => x.First()).ToList();

                // The last terminal must match a stored entry on address and gateway address. If
                // none does, it falls back to the first terminal, or to null when the list is
                // empty.
                if (Inst.LastTermDescr == null || !Inst.Terminals.Any(x => x.Address.Equals(Inst.LastTermDescr.Address) && x.GateIpAddress == Inst.LastTermDescr.GateIpAddress))
                    Inst.LastTermDescr = Inst.Terminals.FirstOrDefault();
            }
            catch (System.Exception) { Instance = new Arm4UserSettings(); }
        }

        /// <summary>Panelinin sadece InfoPage'deki göstergesini tekrar yazmak amacıyla</summary>
        public void UpdateInfoPanelInInfoPageOnlyProperty()
        {
            // Raises the notification without changing the value, so bindings re-read
            // InfoPanelHidden.
            OnPropertyChanged("InfoPanelHidden");
        }

        /// <summary>Исправление порта терминала при загрузке настроек и переносах папки с настройками между программами (ARM3 и Программа 4.0)</summary>
        private void CorrectionTerminalPort()
        {
            // Mutates the stored descriptors in place; zero is treated as unset.
            foreach (var term in Terminals.Where(t => t.Port == 0))
            {
                term.Port = 502;
            }
        }
    }

    public class LastFileName
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
    }

    public class LastFileNameList : Telerik.Windows.Controls.ViewModelBase
    {
        /// <summary>
        /// Upper bound on the recent list, enforced in AddLastOpenedFilePath.
        /// </summary>
        private static readonly int MaxLastFilesCount = 7;

        /// <summary>
        /// Computed rather than stored, so it does not notify on its own; the add and remove
        /// methods raise it explicitly.
        /// </summary>
        public bool HasItems => Items.Any();

        public ObservableCollection<LastFileName> Items { get; set; } = new ObservableCollection<LastFileName>();

        public void AddLastOpenedFilePath(string path)
        {
            // A path already present moves to index 0 and keeps its FileName. Example for a new
            // path with seven items: the last (oldest) item is dropped and the new one is inserted
            // at index 0.
            LastFileName item = Items.FirstOrDefault(l => l.FilePath == path);
            if (item != null)
            {
                Items.Remove(item);
                Items.Insert(0, item);
            }
            else
            {
                // Trimming happens only when Count equals the cap exactly, and only through this
                // method.
                if (Items.Count == MaxLastFilesCount)
                    Items.RemoveAt(Items.Count - 1);
                Items.Insert(0, new LastFileName { FilePath = path, FileName = System.IO.Path.GetFileName(path) });
            }
            OnPropertyChanged("HasItems");

        }

        public void RemoveLastOpenedFilePath(string path)
        {
            // An absent path leaves Items unchanged, but HasItems is still raised.
            LastFileName item = Items.FirstOrDefault(l => l.FilePath == path);
            if (item != null)
                Items.Remove(item);            
            OnPropertyChanged("HasItems");
        }
    }

    /// <summary>
    /// Public fields so the serializer stores one column's sort state for OscDataGridViewItems.
    /// </summary>
    public class SortDataGridViewItem
    {
        public string ColumnUniqueName;
        public ListSortDirection Direction;
    }
}
