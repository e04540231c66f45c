/*
 * Describes one connected terminal: its identity and caption, the text encodings chosen from its
 * configuration version, the local folders for its files, and its connection, work mode and load
 * mode. Folder paths are built from TerminalInfo and the common application path, and most are
 * cached in protected fields on first read, so TerminalInfo must be filled before the first path
 * is requested. Setting WorkMode or Mode triggers work: going Offline runs the after-load hook and
 * raises WorkModeChangedEvent, and entering Init sets which configuration files WaitObjects
 * expects. The constructor hands this object to its status-form and file managers, and Dispose
 * releases them and detaches every subscriber of both events.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Melrevio.ARM.Registrator;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.StatusFormManager;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.ARMLib.Terminals
{
    
    public class BaseTerminal : IDisposable, IFileWaitObject
    {
        #region Поля и свойства класса

		/// <summary>
		/// Folder names relative to the common application path or to the terminal's own folder;
		/// the Full... properties below join them into absolute paths.
		/// </summary>
		public static string TerminalFilesDir = "Files";
		public static string TerminalExchangeDir = "Send";
		public static string TerminalMailDir = "ArcMail";
		public static string TerminalTempMailDir = "ToMail";
		public static string TerminalTempConfigFilesDir = "TempConfig";
        public static string TerminalOscillFSDir = "OscillFS";
        public static string TerminalOscillDir = "Oscill";
        public static string TerminalDebugADCChannelsDir = "AdcChannelsDebug";
        public static string TerminalFirmwareDir = "Firmware";
        public static string ConfigBackupDir = "ConfigBackup";

		private TermInfo		_terminalInfo;
		private string _userTerminalName = string.Empty;
        public TerminalE3.TerminalHostApp HostApp;
		public bool WriteEnabled = false;
		public bool emulation = false;
		public static bool FormADCOpened;
		public bool FormUpdateSoftwareOpened;

        /// <summary>
        /// Flags of the configuration files still awaited; the Mode setter fills them on entering
        /// Init and clears them on Ready.
        /// </summary>
        public TerminalE3.WaitFiles WaitObjects = TerminalE3.WaitFiles.None;
        protected TerminalE3.WaitFiles Current = TerminalE3.WaitFiles.None;

		public string IpAdress = string.Empty;

        
		public int TerminalMeasuresPeriod
		{ get; set; }

		public int ConfigUpdatePeriod
		{ get; set; }

		public int CheckChangeShIniPeriod
		{ get; set; }

		public Encoding Encoding
		{ get; private set; }

		public Encoding FileOperationEncoding
		{ get; set; }
		
		/// <summary>
		/// Параметры терминала
		/// </summary>
		public TermInfo TerminalInfo
		{
			get { return _terminalInfo; }
			set
			{
				_terminalInfo = value;
				// ConfigFileName keeps its previous value when the new TermInfo or its CZG_NAME_
				// is null.
				if (_terminalInfo != null && _terminalInfo.CZG_NAME_ != null)
					ConfigFileName = _terminalInfo.CZG_NAME_;
                Encoding = _terminalInfo != null && _terminalInfo.CVER_ >= new CZGVersion(7,1,0,9) && _terminalInfo.CVER_ != new CZGVersion(8, 0, 0, 0) && _terminalInfo.CVER_ != new CZGVersion(8, 0, 0, 1) ? (Encoding)new UTF8Encoding() : Encoding.GetEncoding(866);
				FileOperationEncoding = _terminalInfo != null && _terminalInfo.CVER_ >= new CZGVersion(6, 0, 0, 0) ? (Encoding)new UTF8Encoding() : Encoding.GetEncoding(866);
			}
		}

		/// <summary>
		/// Имя терминала, заданное пользователем
		/// </summary>
		public virtual string UserTerminalName
		{
			get
			{
				return _userTerminalName;
			}
			set
			{
				// A name equal to the default caption is stored as empty, so GetCaption keeps
				// following the default caption rather than a fixed copy of it.
				_userTerminalName = value.Equals(GetDefaultCaption()) ? string.Empty : value;
			}
		}

		/// <summary>
		/// Имя файла КСУ без пути
		/// </summary>
		public virtual string ConfigFileName
		{ get; set; }

		/// <summary>
		/// Идентификатор терминала
		/// </summary>
		public UInt16 TerminalId
		{
			get { return TerminalInfo.TERM_ID_; }
		}

		/// <summary>
		/// параметр отображает в каком режиме запущен терминал
		/// </summary>
		public bool Emulation
		{
			get { return emulation; }
			set
			{
				emulation = value;
                // Only the Terminal subclass reacts: changing emulation calls its config-update
                // completion with a null argument.
                if (this is Terminal) ((Terminal) this).OnUpdateConfigComplete(null);
			}
		}

		/// <summary>
		/// Идет процесс загрузки конфигурации
		/// </summary>
		public virtual bool LoadingConfig
		{
			get { return _loadingConfig; }
			set
			{
				_loadingConfig = value;
			}
		}

		protected TerminalWorkMode _workMode = TerminalWorkMode.None;
		protected TerminalMode _mode = TerminalMode.None;
        
		protected string terminalDir = string.Empty;
		protected string terminalMailDir = string.Empty;
        protected string terminalDebugADCChannelsDir = string.Empty;
		protected string terminalExchangeDir = string.Empty;
		protected string terminalOscillFSDir = string.Empty;
		protected string terminalOscillDir = string.Empty;

		protected int TerminalStatusPeriod = 3000; // 3 сек ожидания

		// Библиотека терминала
        private TCPConnection _tcpConnection;

		private FileManager.FileManager _fileManager;

		private StatusFormManager.StatusFormManager _statusFormManager;

        protected bool _loadingConfig;

        public Registratorr Registrator;

		#endregion

		#region Свойства

		/// <summary>
		/// Подключение к терминалу
		/// </summary>
		public TCPConnection tcpConnection
		{
			get { return _tcpConnection; }
			private set { _tcpConnection = value; }
		}

		public FileManager.FileManager fileManager
		{
			get { return _fileManager; }
			private set { _fileManager = value; }
		}

		public StatusFormManager.StatusFormManager StatusFormManager
		{
			get { return _statusFormManager; }
			private set { _statusFormManager = value; }
		}

		public TerminalWorkMode WorkMode
		{
			get { return _workMode; }
			set
			{
				// Side effects run only on a real change, so assigning the current mode again
				// neither reruns the offline hook nor raises the event.
				if (_workMode != value)
				{
					_workMode = value;
					if (_workMode == TerminalWorkMode.Offline)
					{
						// When the cached terminal folder does not exist and ends in '_', the
						// trailing underscore is dropped; the length check guards the index on an
						// empty path. Example: a folder 12_COM1_ built with an empty PORT_NAME
						// becomes 12_COM1.
						if (!Directory.Exists(terminalDir) && terminalDir.Length > 0 && terminalDir[terminalDir.Length-1] == '_')
							terminalDir = terminalDir.Remove(terminalDir.Length - 1);
						// The base hook does nothing; subclasses may override it to react to going
						// offline.
						InternalAfterLoadConfig(new AfterLoadConfigHandlerEventArgs());
					}
					// Raised for every change, and for Offline only after the hook above has run.
					WorkModeChanged(EventArgs.Empty);
				}
			}
		}

		public virtual void Dispose()
		{
			// Created in the constructor, so it is disposed without the null check used for the
			// file manager.
			StatusFormManager.Dispose();
			if (_fileManager != null)
				_fileManager.Dispose();

            if (WorkModeChangedEvent != null)
            {
                // GetInvocationList returns a separate array, so removing handlers while looping
                // over it is allowed; after both loops neither event has subscribers.
                var events = WorkModeChangedEvent.GetInvocationList().Cast<EventHandler>();
                foreach (var AnonymousEvent in events)
                {
                    WorkModeChangedEvent -= AnonymousEvent;
                }
            }

            if (AfterLoadConfigHandler != null)
            {
                var events = AfterLoadConfigHandler.GetInvocationList().Cast<AfterLoadConfigEventHandler>();
                foreach (var AnonymousEvent in events)
                {
                    AfterLoadConfigHandler -= AnonymousEvent;
                }
            }
		}

		/// <summary>
		/// событие наступает когда терминал изменяет свой режим работы на ONLINE, OFFLINE, UNKNOWN
		/// </summary>
		public event EventHandler WorkModeChangedEvent = null;

        private void WorkModeChanged(EventArgs e)
		{
			EventHandler handler = WorkModeChangedEvent;

			if (handler != null)
				handler(this, e);
		}


		public TerminalMode Mode
		{
			get { return _mode; }
			set
			{
				if (_mode != value)
				{
					_mode = value;
					switch (_mode)
					{
                        // Entering Init decides which files must arrive: the Terminal subclass
                        // waits for five configuration files, TerminalE1 for one, and any other
                        // subclass keeps its current WaitObjects. Modes other than Init and Ready
                        // leave WaitObjects untouched.
                        case TerminalMode.Init:
                            if (this is Terminal)
                                WaitObjects = WaitFiles.CzgFile | WaitFiles.LzgFile | WaitFiles.DzgFile |
                                              WaitFiles.TreeDirFile | WaitFiles.ShIniFile;
                            else if (this is TerminalE1)
                                WaitObjects = WaitFiles.DcfFile;
							break;

						case TerminalMode.Ready:
							WaitObjects = WaitFiles.None;
							break;
					}
				}
			}
		}

        /// <summary>
        /// Empty in the base class; subclasses override it and HandleError to process the outcome
        /// of a file task.
        /// </summary>
        public virtual void Handle(object filetask_)
        {
        }

        public virtual void HandleError(object filetask_)
        {
        }

		public string FullLocalConfigName
		{
			// FullTerminalDir already ends with a separator, so Path.Combine simply appends the
			// configuration file name.
			get { return Path.Combine(FullTerminalDir, TerminalInfo.CZG_NAME_); }
		}

	    public virtual CzgConfigLanguage Language { get; set; } 
        #endregion

		#region Конструктор / Деструктор

		/// <summary>
		/// Конструктор
		/// </summary>
		public BaseTerminal(TCPConnection connection, TerminalE3.TerminalHostApp hostapp, CzgConfigLanguage language)
		{
		    // Order matters: assigning TerminalInfo runs its setter, which sets both encodings
		    // from the empty TermInfo, and tcpConnection must be set before IpAdress reads it. The
		    // managers receive this object before the periods below are set.
		    Language = language;
			TerminalInfo = new TermInfo();
			tcpConnection = connection;
			HostApp = hostapp;
			IpAdress = tcpConnection != null ? tcpConnection.RemoteIPAddress : string.Empty;
			StatusFormManager = new StatusFormManager.StatusFormManager(this);
			fileManager = new FileManager.FileManager(this);
			// Default periods, in milliseconds judging by the 3-second and 10-second comments
			// nearby: 3 s for measures, 100 s for configuration updates, 10 s for the ShIni check.
			TerminalMeasuresPeriod = 3000;
			ConfigUpdatePeriod = 100000;
			CheckChangeShIniPeriod = 10000;    // 10 секунд
		}

        internal virtual void InternalAfterLoadConfig(AfterLoadConfigHandlerEventArgs e)
        {
        }
        public event AfterLoadConfigEventHandler AfterLoadConfigHandler = null;
		protected void OnAfterLoadConfigEventHandler(AfterLoadConfigHandlerEventArgs e)
		{
            // The delegate is copied to a local first, so a subscriber removed after the null
            // check cannot make the call hit null.
            var handler = AfterLoadConfigHandler;
			
            if (handler != null) handler(this, e);
		}

		#endregion

		#region Терминал
		/// <summary>
		/// Путь к терминалам записывается в фиде <код терминала> + <тиа устройства> + <имя последовательного порта>
		/// </summary>
		public string FullTerminalDir
		{
			get
			{
				// Computed once and cached, so later changes to TerminalInfo do not move it. The
				// name is FolderName as-is when TermFolderNotFormated is set, otherwise
				// identifier, port-type suffix and port name with invalid characters removed.
				// Example: TERM_ID_ 5, PORT_TYPE 3, PORT_NAME "A" gives Files/5_Ethernet_A under
				// the common path. The directory is not created here.
				if (string.IsNullOrEmpty(terminalDir))
				{
					terminalDir = Path.Combine(Common.Common.GetCommonPath(), TerminalFilesDir, TerminalInfo.TermFolderNotFormated ? TerminalInfo.FolderName : Common.Common.RemoveInvalidFileNameChars(TerminalInfo.TERM_ID_ + PortTypeSuffix() + TerminalInfo.PORT_NAME));
				}
				// terminalDir is cached without the separator, which lets the WorkMode setter test
				// its last character.
				return terminalDir + Path.DirectorySeparatorChar;
			}
		}

        public string FullTerminalDebugADCChannelsDir
        {
            get
            {
                if (string.IsNullOrEmpty(terminalDebugADCChannelsDir))
                {
                    terminalDebugADCChannelsDir = Path.Combine(FullTerminalDir, TerminalDebugADCChannelsDir);
                    terminalDebugADCChannelsDir = Common.Common.RemoveInvalidPathChars(terminalDebugADCChannelsDir);
                    // Unlike the other folders this one is created on its first read; later reads
                    // return the cached path without checking the disk.
                    if (!Directory.Exists(terminalDebugADCChannelsDir))
                        Directory.CreateDirectory(terminalDebugADCChannelsDir);
                }
                return terminalDebugADCChannelsDir + Path.DirectorySeparatorChar;
            }
        }

		public string FullTerminalExchangeDir
		{
			get
			{
				if (string.IsNullOrEmpty(terminalExchangeDir))
				{
					// Exchange and mail folders sit directly under the common path and are shared
					// by all terminals.
					terminalExchangeDir = Path.Combine(Common.Common.GetCommonPath(), TerminalExchangeDir);
					terminalExchangeDir = Common.Common.RemoveInvalidPathChars(terminalExchangeDir);
				}
				return terminalExchangeDir + Path.DirectorySeparatorChar;
			}
		}

		public string FullTerminalMailDir
		{
			get
			{
				if (string.IsNullOrEmpty(terminalMailDir))
				{
					terminalMailDir = Path.Combine(Common.Common.GetCommonPath(), TerminalMailDir);
					terminalMailDir = Common.Common.RemoveInvalidPathChars(terminalMailDir);
				}
				return terminalMailDir + Path.DirectorySeparatorChar;
			}
		}

		public string FullTerminalTempMailDir
		{
			get
			{
				// Temp mail, firmware and backup paths are rebuilt on every read, so they follow
				// FullTerminalDir, and they are never created here.
				return Path.Combine(FullTerminalDir, TerminalTempMailDir) + Path.DirectorySeparatorChar;
			}
		}

	    public string FullTerminalFirmwareDir
	    {
	        get
	        {
	            return Path.Combine(FullTerminalDir, TerminalFirmwareDir) + Path.DirectorySeparatorChar;
	        }
	    }

        public string FullTerminalConfigBackupDir
        {
            get
            {
                return Path.Combine(FullTerminalDir, ConfigBackupDir) + Path.DirectorySeparatorChar;
            }
        }
		
        public virtual string GetCaption()
		{
			if (!string.IsNullOrEmpty(UserTerminalName))
				return UserTerminalName;
			else
				return GetDefaultCaption();
		}

		public virtual string GetDefaultCaption()
		{
			return string.Empty;
		}

	    private string PortTypeSuffix()
	    {
            // Maps PORT_TYPE 0 to 3 to a suffix; any other value falls back to the COM1 suffix and
            // so shares a folder with type 0.
            if (TerminalInfo.PORT_TYPE == 0)
                return "_COM1_";
            if (TerminalInfo.PORT_TYPE == 1)
                return "_COM2_";
            if (TerminalInfo.PORT_TYPE == 2)
                return "_USB_";
            if (TerminalInfo.PORT_TYPE == 3)
                return "_Ethernet_";
	        return "_COM1_";
	    }

		public string FullTerminalTempConfigFilesDir
		{
			get
			{
				// Not cached: the per-terminal suffix is recomputed on every read and placed under
				// the shared exchange folder.
				var suffix = Common.Common.RemoveInvalidFileNameChars(TerminalInfo.TERM_ID_ + PortTypeSuffix() + TerminalInfo.PORT_NAME);
				return Path.Combine(FullTerminalExchangeDir, TerminalTempConfigFilesDir, suffix) + Path.DirectorySeparatorChar;
			}
		}

		public string FullTerminalOscillFSDir
		{
			get
			{
				if (string.IsNullOrEmpty(terminalOscillFSDir))
					terminalOscillFSDir = Path.Combine(Common.Common.GetCommonPath(), TerminalOscillFSDir);
				return terminalOscillFSDir + Path.DirectorySeparatorChar;
			}
		}

		public string FullTerminalOscillDir
		{
			get
			{
				if (string.IsNullOrEmpty(terminalOscillDir))
				{
				    var suffix =
				        Common.Common.RemoveInvalidFileNameChars(TerminalInfo.TERM_ID_ + PortTypeSuffix() +
				                                                 TerminalInfo.PORT_NAME);
					// Uses the same suffix as FullTerminalDir but never FolderName, even when
					// TermFolderNotFormated is set.
					terminalOscillDir = Path.Combine(Common.Common.GetCommonPath(), TerminalOscillDir, suffix);
				}
				return terminalOscillDir + Path.DirectorySeparatorChar;
			}
		}

		public string DefaultSettingReportsDirectory { get { return FullTerminalDir; } }

		public string ScreenshotsDirectory { get { return FullTerminalDir; } }
		#endregion

		/// <summary>
		/// Six fixed group names; subclasses may override the list.
		/// </summary>
		public virtual string[] GetGroups()
		{
			return new string[] { "Группа 1", "Группа 2", "Группа 3", "Группа 4", "Группа 5", "Группа 6" };
		}
	}
}
