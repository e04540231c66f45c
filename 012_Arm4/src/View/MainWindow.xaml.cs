/*
 * Code-behind for the main window. It connects to networked terminals through TermConnection or to
 * serial HFT terminals, loads their configuration, opens offline files and archives, and closes
 * them again with a save prompt. Window_Loaded picks a startup source from command-line arguments
 * or saved settings, and the work lands in LoadConfig: read the description, authorise, load,
 * build the menu and persist settings. ReloadConfig reruns that path after writes, setting-group
 * switches and changes spotted by the polling timers. Each timer is one-shot and re-arms itself
 * from its handler. Menu choices reach the panes through _requestedSelectedPage and
 * OnSelPageTimer.
 */
using Arm4.Utilites;
using Melrevio.Common;
using Properties = Cfg.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shell;
using System.Windows.Threading;
using Arm4.Model;
using Arm4.View.Classes;
using Arm4.View.Mini;
using Arm4.View.Modals;
using Arm4.ViewModel.NetworkDiagnostics;
using Cfg;
using Cfg.Modbus;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.Export;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.СhangeLog;
using HFTProtocols.Classes;
using HFTransceiverClasses;
using winForms = System.Windows.Forms;

namespace Arm4.View
{
	using Properties = Cfg.Properties;

	public partial class MainWindow
	{
		/// <summary>
		/// Set in the constructor, so it refers to the most recently created window. Other code
		/// reaches the window through it.
		/// </summary>
		public static MainWindow Instance { get; private set; }
		/// <summary>
		/// Shorthand for the view-model singleton. It is read afresh on each access, so after a
		/// reload it reflects whatever instance MainViewModel then holds.
		/// </summary>
		private static MainViewModel ViewModel => MainViewModel.Instance;

		/// <summary>
		/// Every timer is created with period Timeout.Infinite, so it fires once. Its handler
		/// decides when it runs next by calling Change, which means a slow handler can never
		/// overlap its own next run.
		/// </summary>
		private readonly System.Threading.Timer _timer;
		/// <summary>
		/// Created with no due time, so it stays inert until RequestToChangedSelectedPage arms it
		/// with a 100 ms delay.
		/// </summary>
		private readonly System.Threading.Timer _selPageTimer;
		private readonly System.Threading.Timer _timerActiveGroupChange;
		private readonly System.Threading.Timer _timerConfigurationChange;
		/// <summary>
		/// Intervals in milliseconds. The main tick and the active-group check run about once a
		/// second, and the full configuration-change check runs every 30 seconds.
		/// </summary>
		private const int TimerMainInterval = 1000;
		private const int TimerActiveGroupInterval = 1000;
		private const int TimerConfigurationChangedInterval = 30000;
		/// <summary>
		/// Page the user or code asked for, applied later by OnSelPageTimer. A null value makes
		/// that handler do nothing.
		/// </summary>
		private PageViewModelBase _requestedSelectedPage;
		/// <summary>
		/// Measures how long OnTimer itself takes, so the next due time can subtract it and keep
		/// the tick near TimerMainInterval.
		/// </summary>
		private Stopwatch _timerStopwatch = new Stopwatch();

		public MainWindow()
		{
			Instance = this;
			// The window opens above other windows. Window_Loaded clears Topmost once loading
			// finishes, so it does not stay pinned.
			this.Topmost = true;
			// Must run before any line that touches named XAML elements such as Menu.
			InitializeComponent();
			InitializeJumpList();
			DialogService.DialogManager = new DialogManager();
			Arm4.Model.Utility.ResizeWindow(this);
			// Static event, so view-model code that asks for a page is routed to SelectPage on
			// this window.
			MainViewModel.OnSelectPage += SelectPage;
			TreeMenu.Attach(Menu);
			ThemeManager.ApplyTheme();
			// Starts with no due time. See _selPageTimer.
			_selPageTimer = new System.Threading.Timer(OnSelPageTimer);
			// The first active-group check runs one interval after construction and re-arms itself
			// from there.
			_timerActiveGroupChange = new System.Threading.Timer(OnActiveGroupTimer, null, TimerActiveGroupInterval, Timeout.Infinite);
			// The first configuration-change check waits the full 30 s.
			_timerConfigurationChange = new System.Threading.Timer(OnDetectConfigurationChangedTimer, null, TimerConfigurationChangedInterval, Timeout.Infinite);
			// The main tick starts last, after every other timer exists.
			_timer = new System.Threading.Timer(OnTimer, null, TimerMainInterval, Timeout.Infinite);
			WindowActivityTracing.Attach(this);
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Counterpart of the Topmost set in the constructor.
			Topmost = false;

			var argsStr = Environment.GetCommandLineArgs();
			// Contains here is the LINQ exact-element match over the argument array. A plain
			// "-afterInstall" argument maximises and activates the window, and the startup checks
			// below still run.
			if (argsStr.Contains("-afterInstall"))
			{
				Activate();
				WindowState = WindowState.Maximized;
			}

			{	// ecmcsp arguments
				string ip;
				int port;
				bool hasGate;
				string gateIp;
				int gatePort;
				// Parse fills the out values only when its parameters are present. A match loads
				// that terminal and skips every later source.
				if (EcmcspParam.Parse(out ip, out port, out hasGate, out gateIp, out gatePort))
				{
					LoadConfigAtStartup(ip, port, hasGate, gateIp, gatePort);
					return;
				}
			}

			{	// cmdxml arguments
				string ip;
				int port;
				bool hasGate;
				string gateIp;
				int gatePort;
				List<int> indexPath;
				// Same as the block above, plus an index path that LoadConfigAtStartup uses to
				// open a specific menu page after loading.
				if (PathCmdParam.Parse(out ip, out port, out hasGate, out gateIp, out gatePort, out indexPath))
				{
					LoadConfigAtStartup(ip, port, hasGate, gateIp, gatePort, indexPath);
					return;
				}
			}
			
			// "-ip" counts only when another argument follows it, so an index of i needs a length
			// of at least i + 2. The jump-list entries built in InitializeJumpList use this form,
			// and only the address is passed, so the port falls back to 502.
			int i = Array.IndexOf(argsStr, "-ip");
			if (i >= 0 && argsStr.Length > i + 1)
			{
				LoadConfigAtStartup(argsStr[i + 1]);
				return;
			}

			var userSettings = Arm4UserSettings.Inst;
			var termDescr = userSettings.LastTermDescr;
			// Reconnects automatically only when the user enabled it, a terminal was connected
			// when the app last closed (Window_Closing stores that flag), and the last description
			// has an address.
			if (userSettings.AutoConnectOnStartup && userSettings.TermWasConnectedOnClose && !string.IsNullOrEmpty(termDescr?.Address))
				Dispatcher.BeginInvoke((Action) (() =>
				{
					Model.TermConnection connection = new Model.TermConnection(termDescr);
					// On success the connection belongs to the terminal that LoadConfig created.
					// On failure nothing holds it, so it is disposed here.
					if (LoadConfig(connection))
						SelectInformationPage();
					else
						connection.Dispose();
				}), DispatcherPriority.ContextIdle);
			else Dispatcher.BeginInvoke((Action) (() => { ButtonConnectClick(sender, e); }), DispatcherPriority.ContextIdle);
		}

		/// <summary>
		/// Builds the taskbar jump list: a last-connection entry, then up to ten remembered
		/// terminals. Each entry relaunches this executable with "-ip &lt;address&gt;", which
		/// Window_Loaded handles.
		/// </summary>
		private void InitializeJumpList()
		{
			JumpList jumpList = new JumpList();
			// The list is attached to the application before items are added. Apply at the end
			// commits them.
			JumpList.SetJumpList(Application.Current, jumpList);

			// The null-conditional chain turns missing settings or a missing description into an
			// empty string, which skips the entry.
			string lastAddress = Arm4UserSettings.Inst?.LastTermDescr?.Address ?? string.Empty;
			if (!string.IsNullOrEmpty(lastAddress))
			{
				JumpTask jumpTask = new JumpTask
				{
					Title = Properties.Resources.LastСonnection, 
					ApplicationPath = Assembly.GetExecutingAssembly().Location, 
					Arguments = $"-ip {lastAddress}", 
					CustomCategory = Properties.Resources.Terminals
				};
				jumpList.JumpItems.Add(jumpTask);
			}

			// Take(10) caps the category. A shorter list simply yields fewer entries.
			foreach (TermDescription t in Arm4UserSettings.Inst.TerminalsIp.Take(10))
			{
				JumpTask jumpTask = new JumpTask
				{
					Title = t.AddressFull, 
					ApplicationPath = Assembly.GetExecutingAssembly().Location, 
					Arguments = $"-ip {t.Address}", 
					CustomCategory = Properties.Resources.Terminals
				};
				jumpList.JumpItems.Add(jumpTask);
			}

			jumpList.Apply();
		}

		/// <summary>
		/// The connect dialog returns either a network Connection or an HFTTerminal. Nothing
		/// happens unless the dialog returns true and RequestClose closes the current
		/// configuration, which may first save it.
		/// </summary>
		private void ButtonConnectClick(object sender, RoutedEventArgs e)
		{
			var dlg = new ConnectView {Owner = this};
			bool? res = DialogService.ShowDialog(dlg);
			if (res != true) return;

			if (RequestClose())
			{
				// A null HFTTerminal marks the network path. LoadConfig does the loading, and the
				// handler returns only when it succeeds.
				if (dlg.HFTTerminal == null && LoadConfig(dlg.Connection))
				{
					SelectInformationPage();
					return;
				}

				// Serial path. The terminal is already connected and read by the dialog, so it
				// only needs registering.
				if (dlg.HFTTerminal != null) 
				{
					ViewModel.RegisterHFTTerminal(dlg.HFTTerminal);
					SelectInformationPage();
					return;
				}
			}

			// Reached when RequestClose refused or LoadConfig failed, so the unused connection is
			// released. Connection is null on the HFT path.
			dlg.Connection?.Dispose();
		}

		/// <summary>
		/// Port 502 is the standard Modbus TCP port, used when the caller gives none. With hasGate,
		/// the connection goes through the gateway address and port. Otherwise a direct Ethernet
		/// connection is built.
		/// </summary>
		private void LoadConfigAtStartup(string terminalIp, int terminalPort = 502, bool hasGate = false, string gateIp = null,
			int gatePort = 0, List<int> indexPath = null)
		{
			// An invalid address stops here with a message and no connection is created.
			if (!IpAddressViewModel.Validation(terminalIp))
			{
				Message.Info(Properties.Resources.ErrorValidationIpAddress);
				return;
			}

			// Deferred to ContextIdle like the other startup paths, because it runs from
			// Window_Loaded.
			Dispatcher.BeginInvoke((Action) (() =>
			{
				Model.TermConnection connection = hasGate ? new Model.TermConnection(terminalIp, terminalPort, 0, gateIp, gatePort) 
					: new Model.TermConnection(Melrevio.Base.ConnectionType.Ethernet, terminalIp, 0, 0, terminalPort);
				if (LoadConfig(connection))
				{
					// The menu is built before the index path is searched, because
					// SearchPageByIndexPath walks the menu.
					ViewModel.ManagerMenu.CreateMenu();
					if (indexPath != null)
					{
						// When the path no longer matches a page, the first page is used. First
						// throws if the menu has no pages.
						var item = ViewModel.ManagerMenu.SearchPageByIndexPath(indexPath) ?? ViewModel.ManagerMenu.Menu.Pages.First();
						SelectPage(item);
					}
					else SelectInformationPage();
				}
				else connection.Dispose();

			}), DispatcherPriority.ContextIdle);
		}

		private bool LoadConfig(Model.TermConnection connection, bool isRead = false)
		{
			ViewModel.Pause = true;
			Arm4.Model.TermDescription termDescription = null;
			// termDescription is assigned inside the progress action, so it is meaningful only
			// when ok is true.
			bool ok = ProgressView.Execute(Properties.Resources.LoadConfig, () => { termDescription = connection.GetDescription(); });
			if (ok)
			{
				if (!termDescription.IsUso && Arm4UserSettings.Inst.IsJumboFrameViewVisible && (CZGVersion)termDescription.CoreVersion >= (CZGVersion)"8.0.0.0")
					DialogService.ShowDialog(new JumboFrameInfoView());

				TerminalBase terminal = ViewModel.CreateTerminal(connection, termDescription);

				// IndexOfWarn starts at 1 and is set to 0 below only when the loaded terminal has
				// a terminal mode.
				ViewModel.StatesBar.IndexOfWarn = 1;
				// Authorisation is asked for only when the terminal reports a protection level and
				// the client is not using a protected session.
				if (connection.Description.ProtectLevel != ModbusProtectLevel.None
				    && !connection.Client.UseProtectedSession)
				{
					AuthorizationResult authRes = RequestAuthorization(terminal);
					if ((CZGVersion)termDescription.CoreVersion >= (CZGVersion) "7.1.0.9") authRes.AclBuffer?.GetUniqueKey(ViewModel.T200.User.Password);
					// Password-change outcomes. A forced change that the user refuses closes and
					// fails. Any successful change also closes and fails, and the user must
					// reconnect with the new password. Only a declined optional change continues
					// loading.
					if (authRes.ChangePassword)
					{
						bool hasChangePass = RequestChangePassword(authRes);
						if (authRes.ForceChangePassword && !hasChangePass)
						{
							DoClose();
							return false;
						}

						if (hasChangePass)
						{
							Message.Info(Properties.Resources.PasswordChangedSuccessReconnectNewPassword);
							DoClose();
							return false;
						}
					}

					// With no user after the dialog, as when it is cancelled, the view model is
					// closed and the load fails.
					if (terminal?.User == null)
					{
						ViewModel.Close();
						return false;
					}
				}

				// Second progress step: the full configuration load. Its third argument is true
				// only for Ethernet connections when isRead is false.
				if (ProgressView.Execute(Properties.Resources.LoadConfig,
				    () => { ViewModel.LoadConfiguration(terminal); },
				    connection.Client.ConnectionType == Melrevio.Base.ConnectionType.Ethernet && !isRead))
				{
					ViewModel.ManagerMenu.CreateMenu();
					if (ViewModel.HasTerminalMode)
					{
						// The terminal-mode bar is initialised only when
						// StartTerminalModeViewModel.Modes is still empty, so a reload does not
						// add the modes again.
						if (!StartTerminalModeViewModel.Modes.Any())
							ViewModel.TerminalModeBar.Init(ViewModel.T200);
						ViewModel.StatesBar.IndexOfWarn = 0;
					}
					else ViewModel.StatesBar.IndexOfWarn = 1;

					ViewModel.T200.UpdateCommandsProperties();

					// Records the terminal in the recent list and as the last terminal. The jump
					// list and automatic reconnection read these on the next start.
					TermDescription d = ViewModel.TerminalBase.Connection.Description;
					Arm4UserSettings.Inst.AddTerminalDescription(d);
					Arm4UserSettings.Inst.LastTermDescr = d;
					BaseUserSettings.Save();

					ViewModel.Pause = false;

					Logging.InfoVisible(string.Format(Properties.Resources.TerminalLoaded0,
						MainViewModel.Instance.TerminalBase.Connection.Description.FullName));

					LogLoadErrors();

					// A failed read of the DSP time block is only logged. The load still counts as
					// successful.
					if (!connection.ReadMemoryIntoBlock(ViewModel.T200.MemoryMap.DspTime))
						Logging.ErrorVisible(Properties.Resources.DspError);

					return true;
				}
			}

			// Reached when the description read or the configuration load failed.
			DoClose();
			ViewModel.Pause = false;
			return false;
		}

		/// <summary>
		/// Opens a COM connection with the given port and speed. It then reads passwords and all
		/// data, with a modal progress window that a callback closes. The terminal is returned and
		/// added to the HFT recent list. Null is returned when Connect fails or the password read
		/// reports failure.
		/// </summary>
		public HFTTerminal ConnectHftTerminal(string port, int speed)
		{
			HFTTerminal terminal = new HFTTerminal();

			terminal.InitConnection(Melrevio.Base.ConnectionType.COM, new List<object> { port, speed });
			if (terminal.Connect())
			{
				// Keeps a reference for cleanup, because the password callback may set terminal to
				// null.
				var connectedTerminal = terminal;
				var progress = new ProgressView {Owner = this, Title = Properties.Resources.Connecteding };
				terminal.CommandManager.ReadPasswords(delegate(HFTModbusCommand cmd, bool result)
				{
					if (!result)
					{
						terminal = null;
						// Callbacks may come from another thread, so DialogResult is set through
						// the progress window's dispatcher. The null check ensures only the first
						// callback to finish sets it.
						progress.Dispatcher.Invoke(() => { if (progress.DialogResult == null) progress.DialogResult = true; });
					}

				});

				// ReadAll is skipped if a failed password read has already nulled terminal. Inside
				// the callback, the local copy guards against the same thing happening later.
				terminal?.CommandManager.ReadAll(delegate (HFTModbusCommand cmd, bool result)
				{
					var readTerminal = terminal;
					if (readTerminal == null) return;
					// Copies settings between the terminal's two settings models before the
					// progress window is released.
					readTerminal.TermDataModel.Settings.Copy(readTerminal.LocalDataModel.Settings);
					progress.Dispatcher.Invoke(() => { if (progress.DialogResult == null) progress.DialogResult = true; });
				});

				// Blocks until one of the callbacks sets DialogResult, or until the user closes
				// the window.
				progress.ShowDialog();

				// After a failed password read, the connection opened above is torn down through
				// the saved reference.
				if (terminal == null)
				{
					connectedTerminal.Disconnect();
					connectedTerminal.Dispose();
				}

				if (terminal != null)
					Arm4UserSettings.Inst.AddTerminalHFT(new TermDescription
					{
						Caption = terminal.FullName,
						ProtectedObj = terminal.Caption,
						Name = terminal.DataModel.Settings.HftInfo.LineName,
						Num = terminal.DataModel.Settings.HftInfo.FactoryNumber,
						CoreVersion = terminal.DataModel.Settings.HftInfo.SwVersion,
						IsHft = true,
						ConnectionType = Melrevio.Base.ConnectionType.COM,
						Address = port,
						ComSpeed = speed
					});
				return terminal;
			}

			return null;
		}

		/// <summary>
		/// Works only when the view model is disconnected but still holds a terminal with a
		/// connection. Network terminals reconnect through the client, honouring NeedToScan. HFT
		/// terminals call Connect.
		/// </summary>
		private void ButtonReconnectClick(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			if (ViewModel.IsConnected || ViewModel.ITerminal?.IConnection == null) return;
			bool connected = false;
			string caption = string.Format("{0}...", Properties.Resources.Connection);

			Action connect = () =>
			{
				if (ViewModel.TerminalBase != null)
				{
					connected = ViewModel.TerminalBase.Connection.Client.Connect(ViewModel.TerminalBase.Connection.Client.NeedToScan);
				}
				else if (ViewModel.HftTerminal != null)
				{
					connected = ViewModel.HftTerminal.Connect();
				}
			};

			// Execute returning true means the action finished. connected says whether the link
			// actually came back.
			if (ProgressView.Execute(caption, connect, ViewModel.TerminalBase?.Connection.Client.ConnectionType == Melrevio.Base.ConnectionType.Ethernet))
			{
				if (!connected)
				{
					if (Message.Question(Properties.Resources.ConnectionNotRestored, this,
						    Properties.Resources.Repeat))
					{
						// Each "repeat" answer nests another call with null arguments. Retrying
						// continues until the link returns or the user declines.
						ButtonReconnectClick(null, null);
					}
				}
				else
				{
					Logging.InfoVisible(string.Format(Properties.Resources.ReconnectedToTerminal0,
						MainViewModel.Instance.TerminalBase?.Connection?.Description?.FullName));

					// A protected session, or a mini terminal whose configuration changed while
					// disconnected, needs a full reload after logging out and disposing the
					// connection. If the reload fails, the view model closes.
					if (ViewModel.TerminalBase?.Connection.Client.UseProtectedSession == true || (ViewModel.TerminalMini?.CheckConfigHasChanged() ?? false))
					{
						ViewModel.TerminalBase.Logout();
						ViewModel.TerminalBase.Connection.Dispose();
						if (!ReloadConfig())
							ViewModel.Close();
					}
					else
					{
						ViewModel.TerminalMini?.Logout();
						// Runs the configuration-change check at once. Because that handler
						// re-arms _timerConfigurationChange, the 30 s countdown also restarts.
						OnDetectConfigurationChangedTimer(null);
						ViewModel.UpdateConfigProperty();
					}
				}
			}
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			Logging.TraceAppMethod();

			// Stored before RequestClose, which closes the terminal. Window_Loaded reads it on the
			// next start to decide on reconnecting.
			Arm4UserSettings.Inst.TermWasConnectedOnClose = ViewModel.IsConnected;

			// A cancelled prompt or a failed save keeps the window open. Profile settings are
			// saved whether or not closing proceeds.
			if (RequestClose(true) == false)
				e.Cancel = true;
			else BaseUserSettings.Save();
			ProfileSettings.Save();
		}

		private void ButtonExitClick(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			Ribbon.IsBackstageOpen = false;
			// Close raises Window_Closing, so the unsaved-changes prompt still applies.
			Close();
		}

		/// <summary>
		/// Returns false when the user cancels or the save fails. Otherwise the configuration is
		/// closed and true is returned. "No" discards changes. When isExit is true, DoExit runs
		/// before DoClose.
		/// </summary>
		private bool RequestClose(bool isExit = false)
		{
			if (ViewModel.CanSave)
			{
				RadWindowYesNoCancel dlg = new RadWindowYesNoCancel(Properties.Resources.MainWindowRequestClose);
				DialogService.ShowDialog(dlg);
				YesNoCancelDialogResult result = (YesNoCancelDialogResult) dlg.GetResult;
				if (result == YesNoCancelDialogResult.Cancel) return false;

				if (result == YesNoCancelDialogResult.Yes)
				{
					if (!ProgressView.Execute(Properties.Resources.SavingConfiguration, () => { ViewModel.ITerminal.SaveConfigFile(); }))
						return false;
				}
			}

			if (isExit) DoExit();
			DoClose();
			return true;
		}

		private void DoClose()
		{
			// Returns at once when nothing is open, so repeated calls from failure paths are
			// harmless.
			if (ViewModel.IsClosed) return;

			// Suppresses timer update errors while the terminal shuts down. The finally block
			// restores the flag even if closing throws.
			ErrorPageManager.IsIgnoreTimerUpdateError = true;

			try
			{
				bool isOffLine = MainViewModel.Instance.IsOffline;
				// Offline configurations are named by their file and online terminals by their
				// full name. Only online closes are written to the user-action log.
				string name = isOffLine
					? MainViewModel.Instance.ITerminal.ConfigFileName
					: MainViewModel.Instance.ITerminal.FullName;
				if (!isOffLine)
					MainViewModel.WriteUserAction(
						string.Format(Properties.Resources.DisabledTerminal0, name));
				// ViewModel.Close runs under the progress window. CloseWithDispatcher then runs
				// synchronously on the UI thread at Send priority before the ribbon is reset.
				ProgressView.Execute(Properties.Resources.DisconnectProcess, () => ViewModel.Close(), false);
				Dispatcher.Invoke(() => ViewModel.CloseWithDispatcher(), DispatcherPriority.Send);
				LogicRibbonContextualGroup.IsActive = false;
				Logging.InfoVisible(isOffLine
					? string.Format(Properties.Resources.ClosedConfiguration0, name)
					: string.Format(Properties.Resources.DisabledTerminal0, name));
			}
			finally
			{
				ErrorPageManager.IsIgnoreTimerUpdateError = false;
			}
		}

		private void DoExit()
		{
			if (ViewModel.IsClosed) return;
			// Same IsClosed guard as DoClose. Exit runs under a progress window before
			// RequestClose calls DoClose.
			ProgressView.Execute(Properties.Resources.DisconnectProcess, () => ViewModel.Exit(), false);
		}

		public void UpdateConfigClick(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			// isRead true makes the configuration-load progress call pass false as its last
			// argument.
			ReloadConfig(true);
			ViewModel.UpdateConfigProperty();
		}

		/// <summary>
		/// Network path: captures the current page path and user, saves terminal settings, closes
		/// the view model and reruns LoadConfig on the same connection. It then restores the cached
		/// user and reselects the page, falling back to the first page. Exceptions are sent through
		/// SendServer and give false. HFT terminals re-read their data instead. With no terminal,
		/// false is returned.
		/// </summary>
		public bool ReloadConfig(bool isRead = false)
		{
			Logging.TraceAppMethod();
			if (ViewModel.TerminalBase != null)
			{
				// IsUpdating makes OnActiveGroupTimer skip its check during the reload.
				if (MainViewModel.T200Static != null)
					MainViewModel.T200Static.IsUpdating = true;

				try
				{
					if (ViewModel.IsClosed) return false;

					DialogService.Close();
					WindowActivityTracing.Reset();
					// The page path is taken before SelectedPage is cleared two lines down. A null
					// SelectedPage here would throw into the catch.
					var indexPath = MainViewModel.Instance.SelectedPage.GetPathFromIndex();
					UserTerminal terminalUserCache = ViewModel.TerminalBase.User;
					ViewModel.SaveTermSettings();
					ViewModel.SelectedPage = null;
					ViewModel.CloseWithDispatcher();

					if (!LoadConfig(ViewModel.TerminalBase.Connection, isRead)) return false;

					// Putting the cached user back means the user does not have to log in again
					// after an ordinary reload.
					if (terminalUserCache != null)
						ViewModel.TerminalBase.User = terminalUserCache;

					// Blocks the calling thread for 750 ms before the page is selected again.
					Thread.Sleep(750);

					SelectPage(GetPageByPath(indexPath));

					return true;
				}
				catch (Exception exception)
				{
					SendServer.Send(exception);
					return false;
				}
				finally
				{
					// Clears the flag on whichever T200Static exists after the reload, including
					// when LoadConfig failed or threw.
					if (MainViewModel.T200Static != null)
					{
						MainViewModel.T200Static.IsUpdating = false;
					}
				}
			}

			if (ViewModel.HftTerminal != null)
			{
				return ReloadHftTerminal();
			}

			return false;
		}

		/// <summary>
		/// Re-reads all HFT data under a progress window. The callback syncs the settings models,
		/// closes the window and forces the current page to redraw. The method returns true
		/// whatever the read result.
		/// </summary>
		private bool ReloadHftTerminal()
		{
			var progress = new ProgressView {Owner = this, Title=Properties.Resources.Connecteding};
			ViewModel.HftTerminal.CommandManager.ReadAll(delegate (HFTModbusCommand cmd, bool result)
			{
				ViewModel.HftTerminal.TermDataModel.Settings.Copy(ViewModel.HftTerminal.LocalDataModel.Settings);

				progress.Dispatcher.Invoke(() =>
				{
					progress.DialogResult = true;
					ViewModel.SelectedPage.ForceUpdate();
				});
			});

			progress.ShowDialog();
			return true;
		}

		private void ThemeMenuItemClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			// The theme name comes from the clicked item's Tag. A missing Tag reports an error,
			// then re-applies the current theme.
			string selTheme = ((DropDownItemViewModel) ((FrameworkElement) sender).DataContext).Tag?.ToString();
			if (selTheme == null)
			{
				selTheme = BaseUserSettings.Instance.Theme;
				Message.Error(Properties.Resources.ChangeThemeError, (Window)null);
			}

			Logging.TraceUserMethod(selTheme);
			// The page and its path are captured before the theme change rebuilds visuals. The
			// callback reselects the page and recomputes content height once the new theme is
			// applied.
			bool hasPage = MainViewModel.Instance.SelectedPage != null;
			var indexPath = MainViewModel.Instance.SelectedPage?.GetPathFromIndex();
			ThemeManager.ChangeTheme(Dispatcher, selTheme, () =>
			{
				if (hasPage && ViewModel.ManagerMenu.Menu != null)
					SelectPage(GetPageByPath(indexPath));

				ViewModel.UpdateContentHeight();
			});

			ViewModel.SetMenuItem(selTheme);
		}

		internal void SelectInformationPage()
		{
			// FirstOrDefault yields null when the menu has no pages, and SelectPage then clears
			// the selection.
			SelectPage(ViewModel.ManagerMenu.Menu.Pages.FirstOrDefault());
		}

		private PageViewModelBase GetPageByPath(List<int> indexPath)
		{
			// Unlike SelectInformationPage, this falls back with First, which throws if the menu
			// is empty.
			var item = ViewModel.ManagerMenu.SearchPageByIndexPath(indexPath) ??
			           ViewModel.ManagerMenu.Menu.Pages.First();
			return item;
		}

		internal void SelectPage(PageViewModelBase page)
		{

			Dispatcher.Invoke(() =>
			{
				// The chained assignment runs right to left, setting SelectedPage, then the
				// pending request, then the menu highlight. OnSelPageTimer is then called
				// directly, so the page is shown without waiting for the timer.
				ViewModel.SelectedMenuItem = _requestedSelectedPage = ViewModel.SelectedPage = page;
				OnSelPageTimer(null);
				
			}, DispatcherPriority.Send);
		}

		private void AboutButton_Click(object sender, RoutedEventArgs e)
		{
			var dlg = new AboutView(ViewModel.ProductNameWithVersion) {Owner = this};
			DialogService.ShowDialog(dlg);
		}

		private void SettingsClick(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod("click");
			var dlg = new SettingsView {Owner = this};
			bool? res = DialogService.ShowDialog(dlg);

			if (res == true)
			{
				Logging.TraceUserMethod("ok");
				// Profile menus are always rebuilt after a profile change. The full menu update
				// runs only for an open, online configuration.
				if (dlg.HasProfileChanged)
				{
					ViewModel.ManagerMenu?.UpdateProfileMenus();
					if (ViewModel.IsOpen && !ViewModel.IsOffline)
						ViewModel.ManagerMenu?.UpdateMenu();
				}

				ViewModel.UpdateInformationBarHiddenProperty();
				Arm4UserSettings.Inst.UpdateInfoPanelInInfoPageOnlyProperty();
			}
		}

		/// <summary>
		/// Checks whether the terminal's current mode is one of modes. It returns true without
		/// checking when the configuration is neither Cfg7109And8002 nor Cfg11And8003. Throws when
		/// no T200 is loaded.
		/// </summary>
		private bool CheckModeTerminal(params TerminalModes[] modes)
		{
			T200 term = MainViewModel.T200Static;
			if (term == null)
				throw new NullReferenceException(nameof(term));
			if (!term.Cfg7109And8002 && !term.Cfg11And8003)
				return true;

			MemoryMap memoryMap = term.MemoryMap;
			// On Cfg11And8003 the mode is the first active start mode, or null if none is active.
			// Otherwise DSP state bit 1 decides: set means Work, clear means Block.
			TerminalModes? mode = term.Cfg11And8003
				? (TerminalModes?) StartTerminalModeViewModel.Modes.FirstOrDefault(mod => mod.State)?.Mode
				: (TerminalModes?) (memoryMap.DspStates.GetBitValue(1) ? TerminalModes.Work : TerminalModes.Block);
			
			// Missing PSW data or PSW bit 4 set counts as automatic mode and passes every check.
			// Example: a Cfg7109And8002 terminal with DSP bit 1 clear and PSW bit 4 clear is in
			// Block, so CheckModeTerminal(Output) returns false.
			bool isAutoMode = memoryMap.PSW.Data == null || memoryMap.PSW.GetBitValue(4);
			return modes == null || isAutoMode || (mode.HasValue && mode.Value.In(modes));
		}

		private void ModeClick(object sender, RoutedEventArgs e)
		{
			if (!ViewModel.HasUser || !MainViewModel.AllowUserPermission(Terminal200Permissions.E_TerminalManage))
			{
				Message.Error(Properties.Resources.UserRightsRequired);
				return;
			}

			bool isSimulationMode = SimulationTerminalViewModel.ReadState(MainViewModel.T200Static.MemoryMap.SimulationMode?.Data);
			LzgService btn = (LzgService) ((DropDownItemViewModel) ((FrameworkElement) sender).DataContext).Tag;
			// The button's signal order is one-based and the mode enum zero-based, so
			// OrderOfSignal 1 maps to enum value 0. The value actually written to the terminal is
			// btn.Index + 1.
			var mode = (TerminalModes) (btn.OrderOfSignal - 1);
			// CheckModeTerminal also returns true when no mode check applies or the terminal is in
			// automatic mode, and then confirmation follows the target-mode tests alone. Otherwise
			// confirmation is needed when the terminal is in TestBlock and the target is not
			// Output, or in Output and the target is not TestBlock.
			var needConfirm = (CheckModeTerminal(TerminalModes.TestBlock) && mode.NotIn(TerminalModes.Output)) ||
			                  (CheckModeTerminal(TerminalModes.Output) && mode.NotIn(TerminalModes.TestBlock));
			
			// A password is asked for only while simulation is on. Work, Block and Test get a
			// specific prompt. Other target modes pass an empty message.
			if (isSimulationMode && needConfirm)
			{
				string confirmPasswordMessage = string.Empty;
				switch (mode)
				{
					case TerminalModes.Work:
						confirmPasswordMessage = string.Format(Properties.Resources.ChangeOperatingModeForPass, Properties.Resources.Work);
						break;
					case TerminalModes.Block:
						confirmPasswordMessage = string.Format(Properties.Resources.ChangeOperatingModeForPass, Properties.Resources.Blocking);
						break;
					case TerminalModes.Test:
						confirmPasswordMessage = string.Format(Properties.Resources.ChangeOperatingModeForPass, Properties.Resources.Test);
						break;
				}

				if (!MainViewModel.T200Static.RequestCheckRichDescPassword(
						Properties.Resources.ChangeOperatingMode, Properties.Resources.ChangeOperatingModeDesc,
						confirmPasswordMessage))
					return;
			}

			// A test page in test mode is deactivated first when the new mode leaves TestBlock and
			// Test, or when an emulation page is open and the target is not TestBlock. The
			// one-second pause separates deactivation from the mode write.
			if (ViewModel.SelectedPage.IsTestPage && ((TestPageViewModel) ViewModel.SelectedPage).TestMode && 
			    (mode.NotIn(TerminalModes.TestBlock, TerminalModes.Test) ||  ((ViewModel.SelectedPage is LogicEmulationViewModel || ViewModel.SelectedPage is ImosEmulationViewModel) && !(mode == TerminalModes.TestBlock))))
			{
				ViewModel.SelectedPage.Deactivate(false);
				Thread.Sleep(1000);
			}

			MainViewModel.T200Static.WriteTerminalMode(btn.Index + 1);
		}

		private void SimulationModeClick(object sender, RoutedEventArgs e)
		{
			if (!ViewModel.HasUser || !MainViewModel.AllowUserPermission(Terminal200Permissions.E_TerminalManage))
			{
				Message.Error(Properties.Resources.UserRightsRequired);
				return;
			}

			bool simulationMode = SimulationTerminalViewModel.ReadState(MainViewModel.T200Static.MemoryMap.SimulationMode?.Data);
			// Turning simulation on needs a password when the terminal is in Work, Block or Test,
			// or when no mode check applies. Turning it off never asks.
			if (!simulationMode && CheckModeTerminal(new[] {TerminalModes.Work, TerminalModes.Block, TerminalModes.Test}))
			{
				if (!MainViewModel.T200Static.RequestCheckRichDescPassword(Properties.Resources.EnablingSimulation,
					    Properties.Resources.EnablingSimulationDesc,
					    Properties.Resources.EnablingSimulationForPass))
					return;
			}

			// Writes 1 to enable and 0 to disable. A failed write only shows an error.
			if (!MainViewModel.T200Static.WriteSimulationMode(!simulationMode ? 1 : 0))
			{
				Message.Error(Properties.Resources.CommandExecuteError);
			}
		}

		private void WriteSettings_Click(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			// Pending grid edits are committed first, so values still being typed are part of what
			// gets saved or written.
			CommitEditableGridView();
			if (ViewModel.IsOffline)
			{
				// Offline: a T200 configuration must pass VerifyConfig before the file is saved.
				// Afterwards the information page is selected, then the page the user was on is
				// restored by its saved path.
				if (MainViewModel.IsT200 && !MainViewModel.T200Static.VerifyConfig()) return;
				var indexPath = MainViewModel.Instance.SelectedPage.GetPathFromIndex();
				bool res = ProgressView.Execute(Properties.Resources.SavingConfiguration, () =>
				{
					ViewModel.ITerminal.SaveConfigFile();
					ViewModel.ConfigChanged();
					SelectInformationPage();
				});
				if (res)
					SelectPage(GetPageByPath(indexPath));
			}
			else
			{
				if (ViewModel.TerminalBase != null)
				{
					if (!ViewModel.HasUser)
					{
						Message.Error(Properties.Resources.LoginRequired);
						return;
					}

					if (ViewModel.ITerminal is T200 t200)
					{
						// The online T200 path requires the S_Save permission and a password
						// check, then shows at most one restart warning before writing.
						if (!MainViewModel.AllowUserPermission(Terminal200Permissions.S_Save))
						{
							Message.Error(Properties.Resources.UserRightsRequired);
							return;
						}

						if (!t200.RequestCheckPassword(Properties.Resources.WritingSettingsToTheTerminal)) return;
						ShowChangedConfigWarning();
						// The early return after VerifyConfig below clears IsUpdating first.
						MainViewModel.T200Static.IsUpdating = true;

						if (!MainViewModel.T200Static.VerifyConfig())
						{
							MainViewModel.T200Static.IsUpdating = false;
							return;
						}
						// Turning this off stops both polling timers from treating the terminal's
						// changed configuration as an outside edit and prompting. No code in this
						// file sets it back to true.
						MainViewModel.T200Static.EnabledCheckConfigurationChanged = false;

						if (ProgressView.Execute(Properties.Resources.WriteSettingsProgress, () =>
						{
							// Each changed parameter goes on its own tab-indented line in the
							// user-action entry, written before the settings are sent.
							string fullMessage = string.Join(Environment.NewLine,
								Melrevio.CzgServices.СhangeLog.СhangeLog.GetChangesParam(MainViewModel.T200Static.Config)
									.Select(x => "\t" + x));
							MainViewModel.WriteUserAction(Properties.Resources.MainWindow_SettingsRecorded, fullMessage);
							ViewModel.WriteSettings();
						}))
						{
							// A successful write reloads the configuration from the terminal. A
							// failed one only logs that nothing was recorded.
							ReloadConfig();
						}
						else
							MainViewModel.WriteUserAction(Properties.Resources.MainWindow_SettingsNotRecorded);

						if (MainViewModel.T200Static != null)
						{
							MainViewModel.T200Static.IsUpdating = false;
						}
					}
					else if (ViewModel.ITerminal is TerminalMini mini)
					{
						// Mini terminals authorise against their save command. After the write,
						// ApplyChanged is called on both settings sets that exist.
						if (mini.Authorization(mini.MiniCfg.SaveConfigCommand))
						{
							MainViewModel.WriteUserAction(Properties.Resources.MainWindow_SettingsRecorded);
							ProgressView.Execute(Properties.Resources.WriteSettingsProgress2, () => { ViewModel.WriteSettings(); });
							mini.MiniCfg.Settings?.ApplyChanged();
							mini.MiniCfg.DspSettings?.ApplyChanged();
						}
					}
				}
				else if (ViewModel.HftTerminal != null)
				{
					if (!Message.Question(Properties.Resources.MainWindow_WriteSettings_Click_Write_parameters_)) return;

					var progress = new ProgressView {Owner = this, Title=Properties.Resources.Connecteding};
					// HFT write sequence, chained through callbacks. Groups 2 and 3 are read with
					// UseCfgDataModel off. Group 3 is written with it on, and group 2 as well only
					// in Test work mode. Both groups are then read back with it off, and the
					// progress window is closed.
					ViewModel.HftTerminal.UseCfgDataModel = false;
					ViewModel.HftTerminal.CommandManager.ReadGroup2Param();
					ViewModel.HftTerminal.CommandManager.ReadGroup3Param(delegate(HFTModbusCommand cmd, bool result)
					{
						ViewModel.HftTerminal.UseCfgDataModel = true;
						if (ViewModel.HftTerminal.States.WorkMode == StateEnums.WorkModeTypes.Test)
							ViewModel.HftTerminal.CommandManager.WriteGroup2Param();
						ViewModel.HftTerminal.CommandManager.WriteGroup3Param(delegate(HFTModbusCommand cmd1, bool result1)
						{
							ViewModel.HftTerminal.UseCfgDataModel = false;
							ViewModel.HftTerminal.CommandManager.ReadGroup2Param();
							ViewModel.HftTerminal.CommandManager.ReadGroup3Param(delegate(HFTModbusCommand cmd2,
								bool result2)
							{
								ViewModel.HftTerminal.UseCfgDataModel = true;
								progress.Dispatcher.Invoke(() =>
								{
									progress.DialogResult = true;
									ViewModel.UpdateConfigProperty();
								});
							});

						});
					});

					progress.ShowDialog();
					// Returns early so UpdateConfigProperty runs in the final callback rather than
					// before the chain finishes.
					return;
				}

				ViewModel.UpdateConfigProperty();
			}
		}

		private void ShowChangedConfigWarning()
		{
			if (!(ViewModel.ITerminal is T200)) return;

			CzgConfig2 config = ((T200) ViewModel.ITerminal).Config;

			if (config.IndicationMeasurings.IsChanged && config.VerCore < (CZGVersion) "7.1.0.7")
				Message.Warning(Properties.Resources.HaveChangesInItemMeasurementsIndication);
			else if (config.BlockList.IsDigitalBlocksParamsChanged)
				Message.Warning(config.VerCore >= (CZGVersion)"7.1.0.7" ? Properties.Resources.BlocksParamsChangedTerminalOutputFromWork : Properties.Resources.BlocksParamsChangedNeedRestartDevice);
			else if ((config.LogicElements.IsNeedRestartAfterUpdateConfig || config.Soft.IsTimeCorrectionChanged) &&
			         config.VerCore < (CZGVersion) "7.1.0.7")
				Message.Warning(Properties.Resources.NeedRestartAfterUpdate);
			else if (config.SwitchControls.IsNeedRestartAfterUpdateConfig && config.VerCore < (CZGVersion) "7.1.0.7")
				Message.Warning(Properties.Resources.NeedRestartAfterUpdateSwitchControl);
			else if (MainViewModel.T200Static.Config.Iec61850Settings.DataSets.Any(dataSet => dataSet.IsAnalogInputsChanged) ||
			   ((T200)ViewModel.ITerminal).Config.TermRestartAfterUpdateConfigFlag)
				Message.Warning(Melrevio.Common.Properties.Resources.NeedRestartAfterDataSetUpdate);
			else if (config.VisibleOMPSupported() && config.WaveFaultLocationParameters?.IsChanged == true)
				Message.Warning(Melrevio.Common.Properties.Resources.NeedRestartAfterParametersTwflUpdate);
			else if (config.EthernetProtocols?.Iec61850?.AdditionalParameters?.FirstOrDefault(e => e.Index == 5)?.IsChanged == true)
				Message.Warning(Melrevio.Common.Properties.Resources.NeedRestartAfterParametersIEDName61850);
			else if (!ViewModel.IsOffline && config.IsCpSvVersion() && config.BlockList.SVSensorBlocks.Any(s => s.VirtualBlocksCount != s.VirtualBlocksOnLoadingFromCzgCount))
				Message.Warning(Properties.Resources.CurrentStreamChangesRequireTerminalReboot);
		}

		private void Menu_OnItemClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			RequestToChangedSelectedPage();
		}

		private void Menu_OnKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Down || e.Key == Key.Up)
				RequestToChangedSelectedPage();
		}

		/// <summary>
		/// Clicks and Up/Down keys end here. Each call re-arms _selPageTimer for 100 ms, so only
		/// the last of several quick selections is applied. Three Down presses 50 ms apart apply
		/// only the third page, 100 ms after the last press.
		/// </summary>
		private void RequestToChangedSelectedPage()
		{
			_requestedSelectedPage = Menu.SelectedItem as PageViewModelBase;
			// Re-selecting the current page does nothing.
			if (ViewModel.SelectedPage == _requestedSelectedPage) return;

			// The pane is cleared at once and loading starts right away. The timer only switches
			// the visible content.
			ViewModel.MainPaneContent = null;
			_selPageTimer.Change(100, Timeout.Infinite);
			_requestedSelectedPage?.LoadPage();
		}

		private void OnSelPageTimer(object state)
		{
			// The timer thread cannot touch WPF objects, so the work is marshalled to the UI
			// thread at ContextIdle.
			Dispatcher.Invoke(() =>
			{	
				if(_requestedSelectedPage==null)
					return;
				ViewModel.SelectedPage = _requestedSelectedPage;
				// Logic, flexible-logic and slow-logic pages each have their own pane. Every other
				// page goes into the main pane.
				if (ViewModel.SelectedPage.IsLogic)
					ViewModel.MainLogicPaneContent = ViewModel.SelectedPage;
				else if (ViewModel.SelectedPage.IsLogicFlex)
					ViewModel.MainLogicFlexPaneContent = ViewModel.SelectedPage;
				else if (ViewModel.SelectedPage.IsSlowLogic)
					ViewModel.MainSlowLogicPaneContent = ViewModel.SelectedPage;
				else
					ViewModel.MainPaneContent = ViewModel.SelectedPage;
				
				// The logic ribbon tab is active only for the three logic page kinds. When it is,
				// the hand-cursor setting is re-applied to the newly shown logic view.
				LogicRibbonContextualGroup.IsActive = ViewModel.SelectedPage.IsLogic || ViewModel.SelectedPage.IsLogicFlex || ViewModel.SelectedPage.IsSlowLogic;
				if (LogicRibbonContextualGroup.IsActive)
					CurrentLogicPanel?.GetChildrenByType<LogicView>().FirstOrDefault()?.ChangedCursorHandMode(ViewModel.IsLogicHandCursorMode);
			}, DispatcherPriority.ContextIdle);
		}

		private void ExportSCLFile(object sender, RoutedEventArgs e)
		{
			Dispatcher.BeginInvoke((Action) (() =>
			{
				if (ViewModel.ITerminal is T200 terminal)
				{
					terminal.ExportSCLFile();
				}
			}), DispatcherPriority.ContextIdle);
		}

		private void UpdatePage_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.SelectedPage?.ForceUpdate();
		}

		private void SaveConfig_Click(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;
			// The default name is the current configuration's file name. The filter depends on
			// whether an HFT terminal is open.
			winForms.SaveFileDialog sfd = new winForms.SaveFileDialog
			{
				FileName = System.IO.Path.GetFileName(ViewModel.ITerminal.ConfigFileName),
				Filter = MainViewModel.IsHft ? Features.StringHftFilter : Features.StringArhFilter
			};

			string fileName;
			using (sfd)
			{
				sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;

				if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
					return;

				fileName = sfd.FileName;
			}

			Logging.TraceUserMethod(fileName);
			try
			{
				// HFT terminals serialise themselves. Other configurations are copied byte for
				// byte from the current config file, replacing any existing target.
				if (MainViewModel.IsHft)
					MainViewModel.Instance.HftTerminal.SaveToFile(fileName);
				else
					File.Copy(ViewModel.ITerminal.ConfigFileName, fileName, true);
				Message.Info(Properties.Resources.SaveConfigSuccess);
			}
			catch (Exception exc)
			{
				Message.Error(exc);
			}
		}

		private void UploadConfig_Click(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			Dispatcher.BeginInvoke((Action) (() =>
			{
				// Uploading a configuration requires the S_Save permission and the Output mode.
				// The error message names mode 4 from the terminal's mode list, or the StatesOut
				// text when that list is missing.
				if (!ViewModel.HasUser || !MainViewModel.AllowUserPermission(Terminal200Permissions.S_Save))
				{
					Message.Error(Properties.Resources.UserRightsRequired);
					return;
				}

				if (!CheckModeTerminal(TerminalModes.Output))
				{
					Message.Error(string.Format(System.Globalization.CultureInfo.CurrentCulture,
						Properties.Resources.TerminalModeRequired,
						MainViewModel.T200Static?.Modes?[4].Name.Trim() ?? Properties.Resources.StatesOut));
					return;
				}

				SoftwareUpdateView dlg = new SoftwareUpdateView {Owner = this};

				dlg.DataContext = new SoftwareUpdateViewModel(ViewModel, UpdateType.Cfg, isUploadConfig:true);
				DialogService.ShowDialog(dlg);
			}), DispatcherPriority.ContextIdle);
		}

		private void SaveCore_Click(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;
			// Only for an open T200. The terminal's firmware files are gathered in a Core data
			// folder, zipped to the chosen path, and the folder is removed.
			if (!ViewModel.IsOpen || !(ViewModel.ITerminal is T200)) return;
			var t200 = MainViewModel.T200Static;
			winForms.SaveFileDialog sfd = new winForms.SaveFileDialog {Filter = Features.StringZipFilter, FileName = "firmware"};

			string zipFilepath, corePath;
			using (sfd)
			{
				sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
				if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
					return;

				Logging.TraceUserMethod(sfd.FileName);
				zipFilepath = sfd.FileName;
				corePath = t200.GetDataPath("Core");
			}

			try
			{
				if (ProgressView.Execute(Properties.Resources.DownloadTerminalSoftware, () =>
				{
					// The folder is emptied first, so files left from an earlier run are not
					// zipped.
					if (Directory.Exists(corePath))
						Directory.Delete(corePath, true);
					Directory.CreateDirectory(corePath);

					// Если файл не загружен - ошибка
					if (!t200.Connection.DownloadFile("C:\\core.arh", Path.Combine(corePath, "core.arh"), null, null, true))
					{
						// A failed download throws inside the progress action. The surrounding
						// catch shows any exception that leaves Execute.
						throw new InfoException(string.Format(Properties.Resources.File0NotUploaded, "core.arh"));
					}

					// Для 300х нет файла
					if (!t200.Cfg300 && !t200.Connection.DownloadFile("C:\\sh.rtb", Path.Combine(corePath, "sh.rtb"), null, null, true))
					{
						throw new InfoException(string.Format(Properties.Resources.File0NotUploaded, "sh.rtb"));
					}

					// An existing archive at the target path is deleted before the new one is
					// created.
					if (File.Exists(zipFilepath))
						File.Delete(zipFilepath);
					Model.Utility.CreateZipArchiveFromPath(corePath, zipFilepath);
					Model.Utility.DeleteRecursiveFolder(corePath, true);
				}, !t200.HasConnectionProtect))
					Message.Info(Properties.Resources.FilesToSendArchieved);
			}
			catch (Exception ex)
			{
				Message.Error(ex);
			}
		}


		private void UploadCore_Click(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			Dispatcher.BeginInvoke((Action) (() =>
			{
				if (!ViewModel.HasUser || !MainViewModel.AllowUserPermission(Terminal200Permissions.S_Save))
				{
					Message.Error(Properties.Resources.UserRightsRequired);
					return;
				}

				// Same permission and Output-mode checks as UploadConfig_Click. This one opens the
				// software update dialog for the core instead of the configuration.
				if (!CheckModeTerminal(TerminalModes.Output))
				{
					Message.Error(string.Format(System.Globalization.CultureInfo.CurrentCulture,
						Cfg.Properties.Resources.TerminalModeRequired,
						MainViewModel.T200Static?.Modes?[4].Name.Trim() ?? Cfg.Properties.Resources.StatesOut));
					return;
				}

				SoftwareUpdateView dlg = new SoftwareUpdateView {Owner = this};
				dlg.DataContext = new SoftwareUpdateViewModel(ViewModel, UpdateType.Core);
				DialogService.ShowDialog(dlg);
			}), DispatcherPriority.ContextIdle);
		}

		private void OpenFileClick(object sender, RoutedEventArgs e)
		{
			winForms.OpenFileDialog dlg = new winForms.OpenFileDialog
			{
				Filter = Cfg.Properties.Resources.MainWindow_OpenFileClick_Configuration_files_arh_hft
			};
			using (dlg)
			{
				dlg.FileOk += ExtendedPath.OpenSaveDialogFileOk;
				// Cancelling or returning an empty name leaves the current configuration
				// untouched.
				if (DialogService.ShowDialog(dlg) != winForms.DialogResult.OK || string.IsNullOrEmpty(dlg.FileName))
					return;
				OpenFile(dlg.FileName);
			}
		}
		
		private void OpenZipClick(object sender, RoutedEventArgs e)
		{
			winForms.OpenFileDialog dlg = new winForms.OpenFileDialog {Filter = Features.StringZipFilter};
			using (dlg)
			{
				dlg.FileOk += ExtendedPath.OpenSaveDialogFileOk;
				if (DialogService.ShowDialog(dlg) != winForms.DialogResult.OK)
					return;
				Logging.TraceUserMethod(dlg.FileName);
				// The archive is unpacked first. Only a successful unpack, which supplies the
				// folder path, goes on to open it.
				if (T200.UnZipOfflineTerminal(dlg.FileName, out string path))
				{
					OpenOfflineFolder(path);
				}
			}
		}


		/// <summary>
		/// Loads an HFT configuration file into a new terminal, registers it with the view model
		/// and adds the file to the recent list.
		/// </summary>
		protected void OpenHFTTerminalConfiguration(string fileName)
		{
			HFTTerminal terminal = new HFTTerminal();
			terminal.LoadFromFile(fileName);
			ViewModel.RegisterHFTTerminal(terminal);
			Arm4UserSettings.Inst.LastFileNames.AddLastOpenedFilePath(fileName);
		}

		private void OpenOfflineFolder(string folder)
		{
			// The current configuration is closed before the folder is examined. A folder without
			// an archive file therefore leaves nothing open.
			if (!RequestClose()) return;
			if (T200.LocationArhFileOfOfflineTerminalFolder(folder, out string arhFileName))
			{
				Ribbon.IsBackstageOpen = false;
				// A successful import builds the menu, opens the information page, reports load
				// errors and records the folder in the recent-archives list. A failure closes
				// whatever was partly opened.
				if (ProgressView.Execute(Properties.Resources.ProgressWindowTitle, () =>
					    MainViewModel.Instance.OpenOfflineTerminal(T200.ImportOfflineTerminalsOfFolder(folder, arhFileName))))
				{
					ViewModel.ManagerMenu.CreateMenu();
					SelectInformationPage();
					LogLoadErrors();
					Logging.InfoVisible(string.Format(Properties.Resources.OpenArchiveForOfflineViewing0, folder));
					Arm4UserSettings.Inst.LastArchiveFolderNames.AddLastOpenedFilePath(folder);
				}
				else
				{
					DoClose();
				}
			}
		}

		/// <summary>
		/// Входные файлы - конфиги .czg.arh/ .hft / .czg
		/// </summary>
		/// <param name="filename">путь к файлу конфига .czg.arh/ .hft / .czg</param>
		private void OpenFile(string filename)
		{
			NLog.LogManager.ReconfigExistingLoggers(); // изменение области видимости логера
			Logging.TraceUserMethod(filename);
			// закрываем меню файлы
			Ribbon.IsBackstageOpen = false;
			// закрываем открытую конфигурацию
			if (!RequestClose()) return;
			// The extension is lower-cased before comparison, so an upper-case HFT extension still
			// takes the HFT branch.
			if (Path.GetExtension(filename)?.ToLower() == Features.HFTFileExtension)
			{
				OpenHFTTerminalConfiguration(filename);
				SelectInformationPage();
				Logging.InfoVisible(string.Format(Properties.Resources.ConfigurationOpen0, filename));
				LogLoadErrors();
			}
			else
			{
				var lzgFileName = Path.Combine(Path.GetDirectoryName(filename), Features.LzgFileName); // путь к lzg файлу рядом с файлом конфига
				// Если lzg рядом не найден, то найти lzg
				if (!File.Exists(lzgFileName))
				{
					// Without a library file beside the configuration, a library version is looked
					// for. If one is found, the user must confirm opening with it.
					lzgFileName = T200.FindLibraryLzgFileName(filename);
					if (!File.Exists(lzgFileName))
					{
						Message.Error(string.Format(Properties.Resources.FileNotFoundInTheRootDir,
							Features.LzgFileName));
						return;
					}

					if (!Message.Question(string.Format(
						    Properties.Resources.FileNotFoundInTheRootDirOpenUsingLibVersion,
						    Features.LzgFileName))) return;
				}

				// A successful open also records the file in the recent list. A failure closes the
				// partial configuration.
				if (ProgressView.Execute(Properties.Resources.ProgressWindowTitle, () =>
				{
					MainViewModel.Instance.OpenConfigFile(filename, lzgFileName);
				}))
				{
					ViewModel.ManagerMenu.CreateMenu();
					SelectInformationPage();
					Logging.InfoVisible(string.Format(Properties.Resources.ConfigurationOpen0, filename));
					LogLoadErrors();
					Arm4UserSettings.Inst.LastFileNames.AddLastOpenedFilePath(filename);
				}
				else
				{
					DoClose();
				}
			}
		}

		private void LogLoadErrors()
		{
			// The == true comparison treats a missing configuration like an empty error list. Each
			// error is logged visibly, followed by a single summary dialog.
			if (ViewModel.T200.Config?.LoadErrorsList.Any() == true)
			{
				foreach (var str in ViewModel.T200.Config.LoadErrorsList)
					Logging.ErrorVisible(str);
				Message.Error(Properties.Resources.LoadErrorsFound);
			}
		}

		private void OpenFolderExplorerClick(object sender, RoutedEventArgs e)
		{
			// The button's DataContext is the recent-list entry. A path that no longer exists
			// offers to remove the entry instead of opening Explorer.
			LastFileName filePathItem = (LastFileName)((Telerik.Windows.Controls.RadButton) sender).DataContext;
			if (File.Exists(filePathItem.FilePath))
			{
				Model.Utility.ExploreFileInFolder(filePathItem.FilePath);
			}
			else
			{
				RequestRemovePathFromOpenList(filePathItem.FilePath);
			}
		}

		private void RecentFileClick(object sender, RoutedEventArgs e)
		{
			LastFileName filePathItem = (LastFileName)((Hyperlink) sender).DataContext;
			// A missing file offers removal from the recent list. An existing one goes through
			// OpenFile with its close prompt.
			if (!File.Exists(filePathItem.FilePath))
			{
				RequestRemovePathFromOpenList(filePathItem.FilePath);
			}
			else OpenFile(filePathItem.FilePath);
		}

		private void RequestRemovePathFromOpenList(string fileName)
		{
			if (Message.Question(string.Format(Properties.Resources.File0NotFoundDeleteFilePathFromList, fileName)))
				Arm4UserSettings.Inst.LastFileNames.RemoveLastOpenedFilePath(fileName);
		}

		private void OpenOfflineFolderExplorerClick(object sender, RoutedEventArgs e)
		{
			// Same as the file variant, but for the recent offline archive folders, checked with
			// Directory.Exists.
			LastFileName dirPathItem = (LastFileName)((Telerik.Windows.Controls.RadButton) sender).DataContext;
			if (Directory.Exists(dirPathItem.FilePath))
			{
				Model.Utility.ExploreFolder(dirPathItem.FilePath);
			}
			else
			{
				RequestRemoveOfflinePathFromOpenList(dirPathItem.FilePath);
			}
		}

		private void RecentOfflineFolderClick(object sender, RoutedEventArgs e)
		{
			LastFileName dirPathItem = (LastFileName)((Hyperlink) sender).DataContext;
			if (!Directory.Exists(dirPathItem.FilePath))
			{
				RequestRemoveOfflinePathFromOpenList(dirPathItem.FilePath);
			}
			else OpenOfflineFolder(dirPathItem.FilePath);
		}

		private void RequestRemoveOfflinePathFromOpenList(string fileName)
		{
			if (Message.Question(string.Format(Properties.Resources.Directory0NotFoundRemovePathFromList, fileName)))
				Arm4UserSettings.Inst.LastArchiveFolderNames.RemoveLastOpenedFilePath(fileName);
		}

		private void SettingsGroupClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			Dispatcher.BeginInvoke((Action) (() =>
			{
				// Changing the setting group requires the S_Ctrl permission. Clicking the group
				// that is already checked does nothing.
				if (!ViewModel.HasUser || !MainViewModel.AllowUserPermission(Terminal200Permissions.S_Ctrl))
				{
					Message.Error(Properties.Resources.UserRightsRequired);
					return;
				}

				Telerik.Windows.Controls.RadMenuItem item = (Telerik.Windows.Controls.RadMenuItem) sender;
				if (item.IsChecked == true) return;
				string sGroup = item.Header.ToString();

				Logging.TraceUserMethod(sGroup);
				// On Cfg07 the group changes only when the switch source is Group and local/remote
				// control is off. The chosen item's index in SettingGroups selects the matching
				// suite, whose electronic-key signal is written true.
				if (MainViewModel.T200Static.Cfg07)
				{
					CzgConfig2 cfg = MainViewModel.T200Static.Config;
					if (cfg.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.Group)
					{
						if (((TerminalInfoViewModel) MainViewModel.Instance.TerminalInfo).LocalRemoteControl)
							Message.Info(Properties.Resources.SettingsGroupLocalControl);
						else
						{
							if (!Message.Question(string.Format(Properties.Resources.SettingsGroupChangeConfirmation,
								sGroup))) return;
							MainViewModel.WriteUserAction(
								string.Format(Properties.Resources.ChangeTheActiveSettingGroupTo0, sGroup));
							var item1 = cfg.SettingSuiteList[ViewModel.TerminalBase.SettingGroups.IndexOf((DropDownItemViewModel) item.DataContext)];
							ElectronicKeyControlItem.WriteValue(true, item1.SourceSignalEck.Index);
						}
					}
					else Message.Info(Properties.Resources.SettingsGroupChangeInfo);
				}
				else
				{
					// Other configurations send the group name to the terminal and reload the
					// configuration only when that succeeds.
					if (!Message.Question(string.Format(Properties.Resources.SettingsGroupChangeConfirmation,
						sGroup))) return;
					MainViewModel.WriteUserAction(
						string.Format(Properties.Resources.ChangeTheActiveSettingGroupTo0, sGroup));
					if (ProgressView.Execute(Properties.Resources.SettingsGroupChangeProgress,
					    () => { MainViewModel.T200Static.ChangeSettingsGroup(sGroup); }))
						ReloadConfig();
				}
			}), DispatcherPriority.ContextIdle);
		}

		private void ExportSettings_Click(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;
			// Only for an open T200. The default file name is the terminal caption with invalid
			// file-name characters removed.
			if (!ViewModel.IsOpen || !(ViewModel.ITerminal is T200)) return;

			winForms.SaveFileDialog sfd = new winForms.SaveFileDialog
			{
				Filter = Features.StringXmlFilter,
				FileName = MainViewModel.T200Static.Connection.Description.Caption.RemoveInvalidFileNameChars()
			};

			string fileName;
			using (sfd)
			{
				sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;

				if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
					return;

				fileName = sfd.FileName;
			}

			Logging.TraceUserMethod(fileName);
			try
			{
				Melrevio.CZGLib.Export.ExportXml.Save(MainViewModel.T200Static.Config, fileName);
				Message.Info(Properties.Resources.ExportSettingsSuccess);
			}
			catch (Exception exc)
			{
				Message.Error(exc);
				// A failed export deletes the partly written file.
				Model.Utility.DeleteFile(fileName);
			}
		}

		private void ImportSettings_Click(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;
			T200 t200 = ViewModel.T200;
			// A T200 imports settings from XML. An HFT terminal imports from an HFT file.
			if (t200 != null || ViewModel.HftTerminal != null)
			{
				winForms.OpenFileDialog ofd =
					new winForms.OpenFileDialog {Filter = t200 != null ? Features.StringXmlFilter : Features.StringHftFilter};

				string fileName;
				using (ofd)
				{
					ofd.FileOk += ExtendedPath.OpenSaveDialogFileOk;

					if (DialogService.ShowDialog(ofd) != winForms.DialogResult.OK)
						return;

					fileName = ofd.FileName;
				}

				Logging.TraceUserMethod(fileName);

				if (t200 != null)
				{
					IList<string> msgs = null;
					var res = false;
					try
					{
						// rethrow true lets exceptions from the import reach the catch below,
						// where they are logged. msgs holds the import's problem messages, and an
						// empty list means a clean import.
						res = ProgressView.Execute(Properties.Resources.ImportSettingsProgress,
							() => { msgs = Melrevio.CZGLib.Export.ImportXml.Import(MainViewModel.T200Static.Config, fileName); }, rethrow: true);

						if (res && !msgs.Any())
							Message.Info(Properties.Resources.ImportSettingsComplete);
					}
					catch (Exception exception)
					{
						Logging.Error(exception);
					}

					// The configuration is marked changed even after a failed import. Any messages
					// are shown together, or a generic error when there are none but the import
					// failed.
					MainViewModel.Instance.NotifyConfigChanged();
					if (!res || msgs == null || msgs.Any())
						Message.ScrollError(msgs != null && msgs.Any() ? string.Join("\n", msgs) : Properties.Resources.ImportSettingsError);
				}

				if (ViewModel.HftTerminal != null)
				{
					// The file is loaded into a temporary terminal, copied into the open one, then
					// disposed.
					HFTTerminal terminal = new HFTTerminal();
					terminal.LoadFromFile(fileName);
					ViewModel.HftTerminal.Copy(terminal);
					terminal.Dispose();
				}

				ViewModel.SelectedPage?.ForceUpdate();
			}
		}

		private void FilesToSend_Click(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;
			// Builds a support archive. It holds the terminal's archive files and local data
			// files, with app data files split into ToMail and ToMail/Log by .txt extension. It
			// also holds the action log, a settings report, communication diagnostics and two
			// diagnostic RT targets. missingFiles gathers "name, " entries for anything that could
			// not be produced.
			if (!ViewModel.IsOpen || !(ViewModel.ITerminal is T200)) return;
			var t200 = MainViewModel.T200Static;

			winForms.SaveFileDialog sfd = new winForms.SaveFileDialog
			{
				Filter = Features.StringZipFilter,
				FileName = t200.Connection.Description.GetZipFileName(false).RemoveInvalidFileNameChars()
			};

			string zipFilepath;
			using (sfd)
			{
				sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
				if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
					return;

				Logging.TraceUserMethod(sfd.FileName);
				zipFilepath = sfd.FileName;
			}

			string missingFiles = string.Empty;
			// nameof yields the identifier text "FilesToSend", not the resource's translated
			// value, so the folder name is the same in every language.
			string filesToSendPath = t200.GetDataPath(nameof(Properties.Resources.FilesToSend));
			try
			{
				bool isZipDone = ProgressView.Execute(Properties.Resources.FilesToSendGeneration, () =>
				{
					if (Directory.Exists(filesToSendPath))
						Directory.Delete(filesToSendPath, true);
					Directory.CreateDirectory(filesToSendPath);

					string mailDataPath = Path.Combine(filesToSendPath, "ToMail");
					Directory.CreateDirectory(mailDataPath);
					var logDataPath = Path.Combine(mailDataPath, "Log");
					Directory.CreateDirectory(logDataPath);

					t200.CreateDiagnosticRtTarget(mailDataPath, out string path);
					CheckFile(path);

					// Запрашиваем аварийные файлы
					var fileList = t200.GetTerminalFileListForArchive(false).Files;
					var dataPath = t200.GetDataPath("");
					foreach (var s in fileList)
					{
						string name = Path.GetFileName(s.FileName);
						string tempFilePath = Path.Combine(mailDataPath, name);
						// Optional files are downloaded with the last flag false, and a failure is
						// not counted. A required file that fails to download is added to
						// missingFiles.
						if (!t200.Connection.DownloadFile(s.FileName, tempFilePath, null, null, !s.MayNotBe) && !s.MayNotBe)
							missingFiles += $"{name}, ";
					}

					foreach (var file in Directory.GetFiles(dataPath))
					{
						var str = Path.Combine(filesToSendPath, Path.GetFileName(file));
						File.Copy(file, str);
						CheckFile(str);
					}

					foreach (var file in Directory.GetFiles(Model.Utility.GetAppDataPath()))
					{
						var str = Path.Combine(file.EndsWith(".txt") ? logDataPath : mailDataPath, Path.GetFileName(file));
						File.Copy(file, str);
						CheckFile(str);
					}

					if (t200.ActionTerminalLog.HasActionLog())
					{
						var str = string.Empty;
						// Administrators get the plain action log. Other users get the encrypted
						// one, which DecryptUserActionLog_Click can decode.
						if (t200.User?.IsAdmin ?? false)
						{
							str = Path.Combine(filesToSendPath, Path.GetFileName("ActionLog.txt"));
							t200.ActionTerminalLog.GenerateUserActionLog(str);
						}
						else
						{
							str = Path.Combine(filesToSendPath, Path.GetFileName("EncryptedActionLog.txt"));
							t200.ActionTerminalLog.GenerateEncryptedUserActionLog(str);
						}

						CheckFile(str);
					}

					var settingTxtReportFile = t200.GetReportSettingsFileName(t200.Config) + ".txt";
					var tempFiles = new List<string>();
					t200.CreateSettingTxtReport(Path.Combine(filesToSendPath, settingTxtReportFile), tempFiles);
					// Each temporary file the report step lists must exist, or
					// FileNotFoundException aborts the archive. An empty list passes.
					var isReportCreated = tempFiles.Cast<string>().All(File.Exists);
					if (!isReportCreated)
						throw new FileNotFoundException();

					GeneratCommunicationDiagnosticsFile(mailDataPath, out string communicationDiagnosticsFile);
					CheckFile(communicationDiagnosticsFile);

					t200.CreateDiagnosticRtTarget(mailDataPath, out path);
					CheckFile(path);
					if (File.Exists(zipFilepath))
						File.Delete(zipFilepath);

					// After a lost connection no zip is produced, but the working folder is still
					// deleted.
					if (!MainViewModel.Instance.IsLostConnecting)
						Model.Utility.CreateZipArchiveFromPath(filesToSendPath, zipFilepath);

					Model.Utility.DeleteRecursiveFolder(filesToSendPath, true);
				}, !t200.HasConnectionProtect);

				// Messages in order of priority. A complete archive with nothing missing is
				// reported as success. Otherwise a lost connection is reported, and then the list
				// of missing names. For entries "a.bin, b.log, ", TrimEnd removes the final ", "
				// and shows "a.bin, b.log".
				if (isZipDone && string.IsNullOrEmpty(missingFiles))
					Message.Info(Properties.Resources.FilesToSendArchieved);
				else if (MainViewModel.Instance.IsLostConnecting)
					Message.Info(Properties.Resources.FilesToSendGenerationError);
				else if(!string.IsNullOrEmpty(missingFiles))
					Message.Info($"{Properties.Resources.FilesToSendArchievedWithout}\n{missingFiles.TrimEnd(',', ' ')}");
			}
			catch (Exception ex)
			{
				Message.Error(ex);
			}

			// Local function sharing missingFiles. A null or empty path counts as nothing to
			// check.
			void CheckFile(string path)
			{
				if (!string.IsNullOrEmpty(path) && !File.Exists(path))
					missingFiles += $"{Path.GetFileName(path)}, ";
			}
		}

		/// <summary>
		/// Регистрация терминала - архив с отчетом настроек и файлами терминала
		/// </summary>
		private void OfflineArhiveGeneration(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;
			if (!ViewModel.IsOpen || !(ViewModel.ITerminal is T200)) return;
			var t200 = MainViewModel.T200Static;

			winForms.SaveFileDialog sfd = new winForms.SaveFileDialog
			{
				Filter = Features.StringZipFilter,
				FileName = t200.Connection.Description.GetZipFileName(true).RemoveInvalidFileNameChars()
			};

			string zipFilepath;
			using (sfd)
			{
				sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
				if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
					return;

				Logging.TraceUserMethod(sfd.FileName);
				zipFilepath = sfd.FileName;
			}

			// The file list is fetched before the progress window opens. Inside it, the report is
			// written, .ini and archive-extension files are copied from the local data folder when
			// present, and other files are downloaded from the terminal.
			string dataPath = t200.GetDataPath("");
			string filesOffRegPath = t200.GetDataPath(nameof(Properties.Resources.FilesToReg));
			IEnumerable<TerminalFile> fileList = t200.GetTerminalFileListForArchive(true).Files;

			if (ProgressView.Execute(Properties.Resources.RegOfflineGeneration, () =>
			{
				if (Directory.Exists(filesOffRegPath))
					Directory.Delete(filesOffRegPath, true);
				Directory.CreateDirectory(filesOffRegPath);

				var name = t200.GetReportSettingsFileName(t200.Config) + ".txt";
				t200.CreateSettingTxtReport(Path.Combine(filesOffRegPath, name));

				foreach (var file in fileList)
				{
					var fileName = Path.GetFileName(file.FileName);
					var str = Path.Combine(filesOffRegPath, fileName);
					if (file.FileName.EndsWith(".ini") || file.FileName.EndsWith(Features.ArhFileExtension))
					{
						if (File.Exists(Path.Combine(dataPath, fileName)))
							File.Copy(Path.Combine(dataPath, fileName), str);
					}
					else
					{
						t200.Connection.DownloadFile(file.FileName, str, null, null, !file.MayNotBe);
					}
				}

				if (File.Exists(zipFilepath))
					File.Delete(zipFilepath);
				Model.Utility.CreateZipArchiveFromPath(filesOffRegPath, zipFilepath);
				Model.Utility.DeleteRecursiveFolder(filesOffRegPath, true);
			}, !t200.HasConnectionProtect))
				Message.Info(Properties.Resources.FilesToSendArchieved);
		}

		private void GeneratCommunicationDiagnosticsFile(string directory, out string fileName)
		{
			// Builds an HTML report: for each protocol, an h3 heading followed by its table HTML.
			// The combined text is inserted as {0} into the resource template and written to
			// CommunicationDiagnostics.html, replacing any earlier file. The path is returned
			// through fileName.
			NetworkDiagnosticsViewModel netDiagVM = new NetworkDiagnosticsViewModel();
			netDiagVM.Update(MainViewModel.T200Static.Config);
			string diagnosticsTable = string.Empty;
			foreach (NetworkDiagnosticsProtocol netDiagProtocol in netDiagVM.Protocols)
			{
				netDiagProtocol.Update(MainViewModel.T200Static.Connection, MainViewModel.T200Static.MemoryMap);

				//Заголовок таблицы и начало контейнера
				diagnosticsTable += $"<br><h3 style=\"margin-bottom: 5px\">{netDiagProtocol.Name}</h3>";

				// Связи
				diagnosticsTable += netDiagProtocol.GenerateTableHtml();
			}

			//Вставка таблицы в целый файл
			string messageText = string.Format(Properties.Resources.CommunicationDiagnosticsHtmlTemplate, diagnosticsTable);
			fileName = Path.Combine(directory, "CommunicationDiagnostics.html");
			if (File.Exists(fileName))
				File.Delete(fileName);
			StreamWriter outMessageFile = new StreamWriter(fileName);
			outMessageFile.WriteLine(messageText);
			outMessageFile.Close();
		}

		private void SaveShlibLzg_Click(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;

			// Only for an open T200. The terminal's library file is downloaded to the chosen path.
			if (!ViewModel.IsOpen || ViewModel.T200 == null) return;

			winForms.SaveFileDialog sfd = new winForms.SaveFileDialog
			{
				FileName = Features.LzgFileName,
				Filter = Features.StringLzgFilter
			};

			string fileName;
			using (sfd)
			{
				sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
				if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
					return;
				fileName = sfd.FileName;
			}

			// An existing target is first copied to Shlib_dump.lzg in the same folder. A failed
			// download moves that copy back over the target. A successful one deletes it.
			var backupFilePath = Path.GetDirectoryName(fileName) + @"\Shlib_dump.lzg";
			if (CheckFilePermission(fileName))
			{
				if (File.Exists(fileName))
					File.Copy(fileName, backupFilePath);
				Logging.TraceUserMethod(fileName);
				bool isLzgLoaded = ProgressView.LoadFile(ViewModel.T200.Connection,
					ViewModel.T200.FullLzgName, fileName, hasErrorMsg: false);

				if (!isLzgLoaded)
				{
					Message.Error(string.Format(Properties.Resources.FileUploadError,
						Features.LzgFileName));
					if (File.Exists(backupFilePath))
					{
						if (File.Exists(fileName))
							File.Delete(fileName);
						File.Move(backupFilePath, fileName);
					}
				}
				else if (File.Exists(backupFilePath))
				{
					// default(FileAttributes) is zero, which clears flags such as ReadOnly that
					// would make File.Delete fail.
					File.SetAttributes(backupFilePath, default(FileAttributes));
					File.Delete(backupFilePath);
				}
			}
		}

		private bool CheckFilePermission(string fileName)
		{
			try
			{
				// Checks that the folder is writable by creating and deleting test.txt. CreateNew
				// also fails when test.txt already exists, and any failure is reported as the
				// read-only error and returns false.
				string filePath = Path.GetDirectoryName(fileName) + @"\test.txt";
				using (FileStream fs = new FileStream(filePath, FileMode.CreateNew)) // return true если можно создать
				{
					fs.Close();
					File.Delete(filePath);
				}

				return true;
			}
			catch
			{
				Message.Error(string.Format(Properties.Resources.FileReadOnlyError,
					Features.LzgFileName));
				return false;
			}
		}

		private void SaveUserActionLog_Click(object sender, RoutedEventArgs e)
		{
			if (ViewModel.TerminalBase == null) return;
			
			Ribbon.IsBackstageOpen = false;
			Dispatcher.BeginInvoke((Action) (() =>
			{
				// On Cfg7109And8002 saving the action log requires E_Read_IS_Log. Otherwise the
				// current user must be an administrator. An empty log stops with a notice before
				// any dialog.
				if (MainViewModel.T200Static?.Cfg7109And8002 == true)
				{
					if (!MainViewModel.AllowUserPermission(Terminal200Permissions.E_Read_IS_Log))
					{
						Message.Error(Properties.Resources.UserRightsRequired);
						return;
					}
				}
				else if (MainViewModel.T200Static?.User?.IsAdmin != true)
				{
					Message.Error(Properties.Resources.LoginRequiredAsAdmin);
					return;
				}

				if (ViewModel.TerminalBase != null && !ViewModel.TerminalBase.ActionTerminalLog.HasActionLog())
				{
					Message.Info(Properties.Resources.UserActionEmpty);
					return;
				}
				winForms.SaveFileDialog sfd = new winForms.SaveFileDialog
				{
					FileName = "UserActionLog_" 
							   + Model.Utility.PreparePathToSaveFileDialog(ViewModel.TerminalBase?.ActionTerminalLog
								   .UserLogFileName),
					Filter = Features.StringTxtFilter
				};

				string fileName;
				using (sfd)
				{
					sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;

					if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
						return;

					fileName = sfd.FileName;
				}

				// Generating the log is itself recorded as a user action before the file is
				// written.
				MainViewModel.WriteUserAction(string.Format(Properties.Resources.MainWindow_UserGeneratedInformationSecurityLog,
					ViewModel.ITerminal?.UserName));
				
				if (ProgressView.Execute(Properties.Resources.FormationUserActionLog,
				    () =>
				    {
					    if (ViewModel.TerminalBase != null)
						    ViewModel.TerminalBase.ActionTerminalLog.GenerateUserActionLog(fileName);
				    }))
				{
					Message.Info(Properties.Resources.UserActionLogGenerated);
				}
			}));
		}

		private void SaveTerminalSecurityLog_Click(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;
			Dispatcher.BeginInvoke((Action) (() =>
			{
				// The security log files are downloaded and unpacked into a temporary folder
				// first. The save dialog appears only if any were found. The chosen path receives
				// a zip of that folder.
				if (!ViewModel.HasUser || !MainViewModel.AllowUserPermission(Terminal200Permissions.E_Read_IS_Log))
				{
					Message.Error(Properties.Resources.UserRightsRequired);
					return;
				}
				if (!(ViewModel.ITerminal is T200 t200)) return;
				
				string folderPath = string.Empty;
				bool hasFile = false;
				if (ProgressView.Execute(Properties.Resources.Wait, () =>
				{
					folderPath = Model.Utility.CreateTempFolder();
					var fileNames = t200.GetSecurityLogFiles();
					if (fileNames.Any())
					{
						t200.DownloadAndUnpackingSecurityLogFiles(fileNames, folderPath);
						hasFile = true;
					}
				}))
				{
					if (!hasFile)
					{
						Message.Info(Properties.Resources.SecurityLogNotFound);
					}
					else
					{
						winForms.SaveFileDialog sfd = new winForms.SaveFileDialog
						{
							FileName = Model.Utility.PreparePathToSaveFileDialog("SecurityLog.zip"),
							Filter = Features.StringZipFilter,
						};

						string fileName;
						using (sfd)
						{
							sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
							if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
								return;
							fileName = sfd.FileName;
						}

						if (ProgressView.Execute(Properties.Resources.Wait,
							() =>
							{
								Model.Utility.CreateZipArchiveFromPath(folderPath, fileName);
							}))
						{
							Message.Info(Properties.Resources.FileSuccessGenerated);
							MainViewModel.WriteUserAction(Properties.Resources.LoadedSecurityLog);
						}
					}
				}
				Model.Utility.DeleteRecursiveFolder(folderPath, true);
			}));
		}

		private void ActivateServiceFunction_Click(object sender, RoutedEventArgs e)
		{
			Dispatcher.BeginInvoke((Action)(() =>
			{
				RenameDialog dlg = new RenameDialog {Title = Properties.Resources.MainWindow_ActivateServiceFunction_EnterKey, Label = {Text = Properties.Resources.MainWindow_ActivateServiceFunction_Key}};

				if (DialogService.ShowDialog(dlg)!=true)
					return;
				string passkey = dlg.Value;
				// Keys are loaded before checking. A key already activated, or one that fails
				// TryParseServiceFuncKey, is rejected. Only then is the text the user entered
				// saved.
				ServiceFuncManager.InitKeys();
				if (ServiceFuncManager.KeyAlreadyActivated(dlg.Value))
					Message.Error(Properties.Resources.SameKeyAlreadyActivated);
				else if(!ServiceFuncManager.TryParseServiceFuncKey(dlg.Value, out byte[] bytes))
					Message.Error(Properties.Resources.MainWindow_ActivateServiceFunction_IncorrectKey);
				else
				{
					ServiceFuncManager.SaveServiceKey(passkey);
					Message.Info(Properties.Resources.KeyHasBeenActivated);
				}

			}));
			
		}

		private void DecryptUserActionLog_Click(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;
			Dispatcher.BeginInvoke((Action) (() =>
			{
				winForms.OpenFileDialog ofd = new winForms.OpenFileDialog {Filter = Features.StringTxtFilter};
				string fileName;
				using (ofd)
				{
					ofd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
					if (DialogService.ShowDialog(ofd) != winForms.DialogResult.OK)
						return;
					fileName = ofd.FileName;
				}

				string res = string.Empty;
				// The chosen file is decoded to text in memory. The text is written to a temporary
				// file, which is then moved to the save location through the free-space-checked
				// move.
				if (ProgressView.Execute(Properties.Resources.FormationUserActionLog, () =>
				{
					res = ActionTerminalLog.DecodeFile(fileName);
				}))
				{
					winForms.SaveFileDialog sfd = new winForms.SaveFileDialog
                    {
                        FileName = "ActionLog.txt",
                        Filter = Features.StringTxtFilter
                    };
					using (sfd)
					{
						sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
						if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
							return;

						fileName = sfd.FileName;
					}

					if (ProgressView.Execute(Properties.Resources.FormationUserActionLog, () =>
					{
						string tempFileName = Path.GetTempFileName();
						File.WriteAllText(tempFileName, res);
						Model.Utility.MoveTempFileWithCheckFreeSpace(tempFileName, fileName);
					}))
					{
						Message.Info(Properties.Resources.UserActionLogGenerated);
					}
				}
			}));
		}

		private void SaveProgrammLog_Click(object sender, RoutedEventArgs e)
		{
			Ribbon.IsBackstageOpen = false;
			Dispatcher.BeginInvoke((Action) (() =>
			{
				// Without a current log file there is nothing to archive.
				if (!File.Exists(Logging.LogFileName))
				{
					Message.Info(Properties.Resources.LogEmpty);
					return;
				}
				
				winForms.SaveFileDialog sfd = new winForms.SaveFileDialog
				{
					FileName = Model.Utility.PreparePathToSaveFileDialog("Logs.zip"),
					Filter = Features.StringZipFilter
				};

				string fileName;
				using (sfd)
				{
					sfd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
					if (DialogService.ShowDialog(sfd) != winForms.DialogResult.OK)
						return;

					fileName = sfd.FileName;
				}

				if (ProgressView.Execute(Properties.Resources.FormationLog,
				    () =>
				    {
					    // The current log is copied into the archive folder, replacing an earlier
					    // copy. The whole folder, including earlier archives, is then zipped to
					    // the chosen path after any existing file there is deleted.
					    if (!Directory.Exists(Logging.LogArchivesFolder))
						    Directory.CreateDirectory(Logging.LogArchivesFolder);
					    string tempLatestLog = Path.Combine(Logging.LogArchivesFolder, Path.GetFileName(Logging.LogFileName));
					    Model.Utility.DeleteFile(tempLatestLog);
					    File.Copy(Logging.LogFileName, tempLatestLog);
					    Model.Utility.DeleteFile(fileName);
					    Model.Utility.CreateZipArchiveFromPath(Logging.LogArchivesFolder, fileName);
				    }))
				{
					Message.Info(Properties.Resources.LogGenerated);
				}
			}));
		}

		private void UpClick(object sender, RoutedEventArgs e)
		{
			ViewModel.Nav.Up();
		}

		private void BackClick(object sender, RoutedEventArgs e)
		{
			ViewModel.Nav.Back();
		}

		private void ForwardClick(object sender, RoutedEventArgs e)
		{
			ViewModel.Nav.Forward();
		}

		private void CommandClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			Dispatcher.BeginInvoke((Action) (() =>
			{
				DropDownItemViewModel btn = (DropDownItemViewModel) ((FrameworkElement) sender).DataContext;

				// Every command needs a logged-in user. For non-mini terminals, a Tag that parses
				// as a Terminal200Permissions name also requires that permission. Tags that do not
				// parse need only a user.
				if (!ViewModel.HasUser || 
				    (!ViewModel.IsMini && btn.Tag != null && Enum.TryParse(btn.Tag.ToString(), out Terminal200Permissions p) 
				                                                && !MainViewModel.AllowUserPermission(p)))
				{
					Message.Error(Properties.Resources.UserRightsRequired);
				}
				else
				{
					Logging.TraceUser(Properties.Resources.CommandSpace0 + btn.Name);
					try
					{
						// Exceptions from the command are shown to the user, not propagated out of
						// the dispatcher callback.
						btn.Action();
					}
					catch (Exception ex)
					{
						Message.Error(Properties.Resources.CommandExecutionError, ex);
					}
				}
			}), DispatcherPriority.ContextIdle);
		}

		private void ReportClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			Dispatcher.BeginInvoke((Action) (() =>
			{
				// Reports run with no permission check, unlike commands.
				DropDownItemViewModel btn = (DropDownItemViewModel) ((FrameworkElement) sender).DataContext;
				Logging.TraceUser(string.Format(Properties.Resources.Report0, btn.Name));
				btn.Action();
			}), DispatcherPriority.ContextIdle);
		}

		private void AdministrationClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			Dispatcher.BeginInvoke((Action) (() =>
			{
				// The dialog gets true only when a terminal exists without connection protection.
				// With no terminal, the null-conditional yields null, which is not equal to false.
				var dlg = new UserAdministrationView(ViewModel.TerminalBase?.HasConnectionProtect == false) {Owner = this};
				dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				DialogService.ShowDialog(dlg);
				if (ViewModel.ITerminal == null) return;

				// Logs out when the dialog asked to, or when a protected connection is left
				// without a user. Losing the user or the right to administer triggers a reload,
				// which discards local changes.
				if (dlg.isLogOut || (!ViewModel.ITerminal.HasUser && ViewModel.TerminalBase.HasConnectionProtect))
					ViewModel.ITerminal.Logout();

				if (!ViewModel.ITerminal.HasUser || !ViewModel.TerminalBase.User.CanAdminister)
				{
					Message.Info(Properties.Resources.TheConfigurationWillBeUpdatedFromTheTerminalAllChangesWillBeLost);
					ReloadConfig();
				}

				ViewModel.SelectedPage.Update();
			}), DispatcherPriority.ContextIdle);
		}

		private void ChangePasswordUserClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			if (MainViewModel.T200Static == null) return;
			// Works on a fresh ACL buffer built from the memory map. An administrator who changed
			// their password must pass a password check again, and failing it logs them out.
			var changedPassword = ChangePasswordUser(new AclBuffer(MainViewModel.T200Static.MemoryMap.AclBuffer, MainViewModel.T200Static));
			if (MainViewModel.T200Static.User.CanAdminister && changedPassword)
			{
				if (!MainViewModel.T200Static.RequestCheckPassword(Properties.Resources.RequiredReAuthentication))
					LogoutUserClick(null, null);
			}

			// On a protected connection, a changed password ends the session, because the user
			// must reconnect with it.
			if (changedPassword && ViewModel.TerminalBase.HasConnectionProtect)
			{
				Message.Info(Properties.Resources.PasswordChangedSuccessReconnectNewPassword);
				DoClose();
			}
		}

		private bool ChangePasswordUser(AclBuffer aclBuffer)
		{
			bool changedPass = false;
			// Only for a T200 with a logged-in user. The validation handler runs on each submit of
			// the dialog and returns false to keep the dialog open.
			if (!(ViewModel.ITerminal is T200) || ViewModel.T200.User == null) return false;

			var currentUser = ViewModel.T200.User;
			UserAdministrationViewModel administrationViewModel =
				new UserAdministrationViewModel(aclBuffer, currentUser.Name);
			WriteConfirmView confirmDialog = new WriteConfirmView(Properties.Resources.NewPassword, isNewPassword:true) {Owner=this};

			confirmDialog.UserDataValidationHandler += (string login, string newPassword, out string msg) =>
			{
				msg = string.Empty;
				try
				{
					// A password that another entry in the ACL buffer already uses is rejected
					// before anything is changed.
					if (aclBuffer.CheckDuplicatePassword(newPassword))
					{
						Message.Error(Properties.Resources.UserAdministrationViewModel_PasswordAlreadyExists, confirmDialog);
						return false;
					}

					bool resultChangePassword = administrationViewModel.ChangePasswordOfUser(currentUser, newPassword);

					if (resultChangePassword)
					{
						// The change counts only if the administration model also saves. A failed
						// save throws InfoException, caught below and shown.
						if (!administrationViewModel.CloseSave(out _))
							throw new InfoException(Properties.Resources.ErrorSaving);

						// Возможность самому пользователю поменять пароль
						changedPass = true;
						// The stored password follows the buffer's format, a hash when AclVersion
						// is set and plain text otherwise, so later checks against it match.
						MainViewModel.T200Static.User.Password = aclBuffer.t200.AclVersion
							? TermPassword.GetPasswordHash(newPassword)
							: newPassword;
					}

					return resultChangePassword;
				}
				catch (InfoException e)
				{
					Message.Error(e.Message, e);
					return false;
				}
				catch (AclBufferException e)
				{
					Message.Error(Properties.Resources.CommandExecutionError, e);
					return false;
				}
			};

			DialogService.ShowDialog(confirmDialog);
			// The result comes from the handler's captured flag, not from the dialog's return
			// value.
			return changedPass;
		}

		private void LogoutUserClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			// Recorded before Logout, while UserName still names the user.
			MainViewModel.WriteUserAction(
				string.Format(Properties.Resources.UserAdministrationView_ExitUser, ViewModel.ITerminal?.UserName));
			ViewModel.ITerminal?.Logout();
			AfterLogout();
		}

		private void AfterLogout()
		{
			Dispatcher.BeginInvoke((Action) (() =>
			{
				UserContextMenu.IsOpen = false;
				if (ViewModel.SelectedPage?.IsAutorization ?? false)
					ViewModel.SelectedPage.Deactivate(false);

				// A modified T200 configuration is reloaded after logout, discarding changes.
				// Otherwise only the properties, page state and current page are refreshed.
				if (ViewModel.ITerminal is T200 && ViewModel.IsModified)
				{
					Message.Info(Properties.Resources.TheConfigurationWillBeUpdatedFromTheTerminalAllChangesWillBeLost);
					ReloadConfig();
				}
				else
				{
					ViewModel.UpdateConfigProperty();
					ViewModel.UpdateSelectPageProperty();
					MainViewModel.Instance.ManagerMenu.ResetAllUpdatePage();
					ViewModel.SelectedPage.Update();
				}
			}), DispatcherPriority.ContextIdle);
		}

		private AuthorizationResult RequestAuthorization(TerminalBase terminal)
		{
			AuthorizationResult authRes = new AuthorizationResult();
			WriteConfirmView confirmDialog = new WriteConfirmView(Properties.Resources.User)
				{Terminal = terminal};
			// Authorization fills authRes during validation. authRes is returned even if the
			// dialog is cancelled, and LoadConfig then sees no user.
			confirmDialog.UserDataValidationHandler += (string login, string password, out string msg) =>
				terminal.Authorization(authRes, login, password, out msg);
			DialogService.ShowDialog(confirmDialog);
			return authRes;
		}

		private bool RequestChangePassword(AuthorizationResult authRes)
		{
			bool changedPass = false;
			// A forced change logs out once it succeeds. An optional one is offered with the
			// remaining day count, using nominative, genitive or plural wording as GetDeclension
			// chooses from the count.
			if (authRes.ForceChangePassword)
			{
				Message.Warning(Properties.Resources.PasswordIsOutDateChangeRequired);
				changedPass = ChangePasswordUser(authRes.AclBuffer);
				if (changedPass)
				{
					ViewModel.ITerminal.Logout();
				}
			}
			else
			{
				if (Message.Question(string.Format(Properties.Resources.PasswordWillSatisfiedDaysChange, authRes.DayCount,
					ResourceHelper.GetDeclension(
						(int) authRes.DayCount, Properties.Resources.Day_nominative, Properties.Resources.Day_genetiv,
						Properties.Resources.Days_plural))))
				{
					changedPass = ChangePasswordUser(authRes.AclBuffer);
				}
			}

			return changedPass;
		}

		private void LoginUserClick(object sender, RoutedEventArgs e)
		{
			if (ViewModel.TerminalBase != null)
			{
				// Login is not offered when the T200 has Cfg08AndDisabledInterface set.
				if (ViewModel.T200?.Cfg08AndDisabledInterface == true)
				{
					Message.Info(Properties.Resources.AuthorizationNotAvailable_Cfg08AndDisabledInterface);
					return;
				}
				
				
				WriteConfirmView confirmDialog = new WriteConfirmView(Properties.Resources.User)
					{Terminal = ViewModel.TerminalBase};

				AuthorizationResult authRes = new AuthorizationResult();
				confirmDialog.UserDataValidationHandler += (string login, string password, out string msg) =>
					ViewModel.TerminalBase.Authorization(authRes, login, password, out msg);
				DialogService.ShowDialog(confirmDialog);
				if (authRes.ChangePassword)
				{
					bool success = RequestChangePassword(authRes);
					// Refusing a forced password change leaves the screens as they were. Any other
					// outcome refreshes them.
					if (!success && authRes.ForceChangePassword)
						return;
				}

				ViewModel.UpdateConfigProperty();
				ViewModel.UpdateSelectPageProperty();
				MainViewModel.Instance.ManagerMenu.ResetAllUpdatePage();
				ViewModel.SelectedPage.Update();
			}

			// Checked separately, not as an else branch. The HFT dialog refreshes the screens only
			// when it returns true.
			if (ViewModel.HftTerminal != null)
			{
				WriteConfirmView confirmDialog = new WriteConfirmView(Properties.Resources.User);

				confirmDialog.UserDataValidationHandler += (string login, string password, out string msg) =>
					ViewModel.HftTerminal.Authorization(login, password, out msg);

				bool? res = DialogService.ShowDialog(confirmDialog);
				if (res != true) return;
				ViewModel.UpdateConfigProperty();
				ViewModel.UpdateSelectPageProperty();
				MainViewModel.Instance.ManagerMenu.ResetAllUpdatePage();
				ViewModel.SelectedPage.Update();
			}
		}

		private void CloseConfigClick(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			// Same unsaved-changes prompt as RequestClose, but without the exit step.
			if (ViewModel.CanSave)
			{
				RadWindowYesNoCancel dlg = new RadWindowYesNoCancel(Properties.Resources.MainWindowRequestClose);
				DialogService.ShowDialog(dlg);
				YesNoCancelDialogResult result = (YesNoCancelDialogResult) dlg.GetResult;
				if (result == YesNoCancelDialogResult.Cancel) return;

				if (result == YesNoCancelDialogResult.Yes)
				{
					if (!ProgressView.Execute(Properties.Resources.SavingConfiguration,
						() => { ViewModel.ITerminal.SaveConfigFile(); }))
						return;
				}
			}

			DoClose();
		}

		private void TitlePagePath_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var btn = (PageViewModelBase) ((TextBlock) sender).DataContext;
			SelectPage(btn);
		}

		private void OnTimer(object state)
		{
			_timerStopwatch.Restart();
			// Timer callbacks run on pool threads, which do not carry the UI thread's culture, so
			// it is set on each tick.
			Model.Utility.SetCurrentCulture(Arm4UserSettings.Inst.Language);
			// Re-authentication starts when the terminal supports it, no password check or
			// progress operation is running, and the user has been inactive longer than the login
			// timeout. With a 300 s timeout, it starts on the first tick more than 300 s after the
			// last activity.
			if (ViewModel.TerminalBase != null && ViewModel.TerminalBase.CanReAuthorization &&
			    !ViewModel.TerminalBase.IsRequestCheckPasswordState && !ProgressView.IsProcessing &&
			    WindowActivityTracing.LastActivityDateTime.AddSeconds(ViewModel.TerminalBase.LoginTimeoutInSeconds) <
			    DateTime.Now)
			{
				Dispatcher.BeginInvoke((Action) (() =>
				{
					ViewModel.TerminalBase.ReAuthentication((succes =>
					{
						WindowActivityTracing.Reset();
						// A failed re-authentication closes open dialogs. On a protected
						// connection it closes the terminal. Otherwise it runs the logout refresh.
						if (!succes)
						{
							DialogService.Close();
							if (ViewModel.TerminalBase.HasConnectionProtect)
							{
								Dispatcher.Invoke(() => ViewModel.CloseWithDispatcher(), DispatcherPriority.Send);
								ViewModel.Close();
							}
							else AfterLogout();
						}
					}));
				}));
			}

			ViewModel.OnTimer();
			_timerStopwatch.Stop();
			// Reschedules from the time the tick took. A 300 ms tick gives a 700 ms wait. Anything
			// of 1000 ms or more gives zero.
			_timer.Change(Math.Max(0, (TimerMainInterval-_timerStopwatch.ElapsedMilliseconds)), Timeout.Infinite);
		}

		/// <summary>
		/// Проверка изменений конфигурации, а-ля состояние группы настройки
		/// </summary>
		private void OnActiveGroupTimer(object state)
		{
			Model.Utility.SetCurrentCulture(Arm4UserSettings.Inst.Language);
			// While a reload is in progress the check is skipped and the timer is re-armed.
			if (MainViewModel.T200Static?.IsUpdating == true) // Если конфиг перезаливается
			{
				_timerActiveGroupChange.Change(TimerActiveGroupInterval, Timeout.Infinite);
				return;
			}

			// When nothing has changed, or the window is busy or closed, the check is simply
			// re-armed. When a change is found, the timer is re-armed only after the prompt and
			// reload, so no second check runs in the meantime.
			if (ViewModel.IsClosed || DialogManager.HasOpenDialog || ProgressView.IsProcessing || !ViewModel.IsActiveSettingsGroupChanged())			
				_timerActiveGroupChange.Change(TimerActiveGroupInterval, Timeout.Infinite);
			else Dispatcher.BeginInvoke((Action) (() =>
			{
				// The check flag is cleared before the message box, so later ticks see it off and
				// do not prompt again.
				if (MainViewModel.T200Static.EnabledCheckConfigurationChanged)
				{
					MainViewModel.T200Static.EnabledCheckConfigurationChanged = false;
					Message.Info(Properties.Resources.ActiveGroupOfSettingsChangedClickOkToReloadTheConfiguration);
					Logging.InfoVisible(
						Properties.Resources.ActiveGroupOfSettingsChangedClickOkToReloadTheConfiguration);
					Logging.TraceAppMethod();
					ReloadConfig();
				}

				_timerActiveGroupChange.Change(TimerActiveGroupInterval, Timeout.Infinite);
			}));
		}

		/// <summary>
		/// Проверка изменений конфигурации
		/// </summary>
		private void OnDetectConfigurationChangedTimer(object state)
		{
			Model.Utility.SetCurrentCulture(Arm4UserSettings.Inst.Language);

			// The same pattern on a 30 s period. The message depends on whether the active
			// settings group changed or the configuration file itself changed.
			if (ViewModel.IsClosed || DialogManager.HasOpenDialog || ProgressView.IsProcessing ||
			    !ViewModel.IsConfigurationChanged())
				_timerConfigurationChange.Change(TimerConfigurationChangedInterval, Timeout.Infinite);
			else Dispatcher.BeginInvoke((Action) (() =>
			{
				if (MainViewModel.T200Static.EnabledCheckConfigurationChanged)
				{
					MainViewModel.T200Static.EnabledCheckConfigurationChanged = false;
					string message = ViewModel.IsActiveSettingsGroupChanged()
						? Properties.Resources.ActiveGroupOfSettingsChangedClickOkToReloadTheConfiguration
						: Properties.Resources.TheConfigurationFileHasChangedClickOkToReloadTheConfiguration;
					Message.Info(message);
					Logging.InfoVisible(message);
					Logging.TraceAppMethod();
					ReloadConfig();
				}

				_timerConfigurationChange.Change(TimerConfigurationChangedInterval, Timeout.Infinite);
			}));
		}

		/// <summary>
		/// Maps the selected page to its pane with the same logic-kind priority as OnSelPageTimer.
		/// The result is null when no page is selected or the page is not a logic page.
		/// </summary>
		private ContentControl CurrentLogicPanel =>
			ViewModel.SelectedPage == null
				? null
				: ViewModel.SelectedPage.IsLogic
					? MainLogicPane
					: ViewModel.SelectedPage.IsLogicFlex
						? MainLogicFlexPane
						: ViewModel.SelectedPage.IsSlowLogic
							? MainSlowLogicPane
							: null;

		private void ScaleLogicUp_Click(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();
			CurrentLogicPanel?.GetChildrenByType<LogicView>().FirstOrDefault()?.ScaleRelativeCenterScreen(true);
		}

		private void ScaleLogicDown_Click(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();
			CurrentLogicPanel?.GetChildrenByType<LogicView>().FirstOrDefault()?.ScaleRelativeCenterScreen(false);
		}
		private void ScaleLogicOriginal_Click(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();
			CurrentLogicPanel?.GetChildrenByType<LogicView>().FirstOrDefault()?.ScaleToOriginal();
		}
		private void SearchLogic_Click(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();
			CurrentLogicPanel?.GetChildrenByType<LogicPage>().FirstOrDefault()?.OpenSearchPanel();
		}
		private void HandTools_OnChecked(object sender, RoutedEventArgs e)
		{
			// The hand-tool toggle reaches only the first LogicView in the current logic pane.
			if (CurrentLogicPanel == null)
				return;
			CurrentLogicPanel?.GetChildrenByType<LogicView>().FirstOrDefault()?.ChangedCursorHandMode(true);
		}

		private void HandTools_OnUnchecked(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			if (CurrentLogicPanel == null)
				return;
			CurrentLogicPanel?.GetChildrenByType<LogicView>().FirstOrDefault()?.ChangedCursorHandMode(false);
		}

		private void MainWindow_OnKeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+F opens the logic search only when Control is the only modifier and a logic
			// page is shown.
			if (e.Key == Key.F && Keyboard.Modifiers == ModifierKeys.Control && ViewModel.SelectedPage != null &&
			    (ViewModel.SelectedPage.IsLogic || ViewModel.SelectedPage.IsLogicFlex ||
			     ViewModel.SelectedPage.IsSlowLogic) && CurrentLogicPanel != null)
				CurrentLogicPanel?.GetChildrenByType<LogicPage>().FirstOrDefault()?.OpenSearchPanel();
		}

		private void SecondaryItem_OnClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			UpdateDisplaySettingsMode(false);
		}

		private void PrimaryItem_OnClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			UpdateDisplaySettingsMode(true);
		}

		private void UpdateDisplaySettingsMode(bool isPrimary)
		{
			Logging.TraceUserMethod(isPrimary.ToString());
			// Grid edits are committed before the mode flips, so the values being edited are kept.
			// Only pages that support display modes are redrawn. The menu is told in every case.
			CommitEditableGridView();
			DisplayModeButton.Text = isPrimary ? Properties.Resources.Primary : Properties.Resources.Secondary;
			ViewModel.IsPrimaryDisplayMode = isPrimary;
			if (MainViewModel.Instance.SelectedPage.HasSelectDisplayMode)
				MainViewModel.Instance.SelectedPage.ForceUpdate();
			MainViewModel.Instance.ManagerMenu.ChangedDisplayMode();
		}

		private void CommitEditableGridView()
		{
			// Commits only grids inside the main pane. The logic panes are not searched.
			var grids = MainPane.GetChildrenByType<Telerik.Windows.Controls.RadGridView>();
			foreach (Telerik.Windows.Controls.RadGridView grid in grids)
				grid.CommitEdit();
		}

		private void ConvertToComtrade(object sender, RoutedEventArgs e)
		{
			
			using (winForms.OpenFileDialog dlg = new winForms.OpenFileDialog() { Filter = Cfg.Properties.Resources.OpenOscillFileFilter })
			{
				if (DialogService.ShowDialog(dlg) == winForms.DialogResult.OK)

				{
					try
					{
						ProgressView.Execute(Cfg.Properties.Resources.ProgressWindowTitle, () =>
						{
							string folder = Path.Combine(Path.GetDirectoryName(dlg.FileName), "Comtrade");
							string oscillFile;
							// An extension that contains the letter "a" anywhere is treated as an
							// archive and unpacked first. Other files are converted directly.
							// Output goes to a Comtrade folder beside the source file.
							if (Path.GetExtension(dlg.FileName).ToLower().IndexOf("a", StringComparison.Ordinal) != -1)
								oscillFile = Melrevio.Archiver.ArhHelper.UnPackOscillogramm(dlg.FileName, null);
							else
								oscillFile = dlg.FileName;

							CzgConfigBase config = null;
							Melrevio.ConvertToComtrade.OscillConverter.ServerConvert(oscillFile, folder, out config, null, null);
						}, false, true);
						// The completion message is shown once Execute returns without throwing,
						// whatever its return value.
						Message.Info(Cfg.Properties.Resources.EndConvertingToComtrade);
					}
					catch (Exception ex)
					{
						Message.Error(Cfg.Properties.Resources.ErrorConvertingToComtrade, ex);
					}
				}
			}
		}
		
		private void SendErrorButtonClick(object sender, RoutedEventArgs e)
		{
			Logging.TraceUserMethod();

			List<string> files;
			// With a terminal open, the error report attaches its configuration file and the
			// application log. Otherwise no files are attached.
			if (ViewModel.ITerminal == null)
				files = new List<string>();
			else
			{
				files = new List<string> {ViewModel.ITerminal.ConfigFileName, Logging.LogFileName};
			}

			var sendErrorView = new SendErrorView(files);
			DialogService.ShowDialog(sendErrorView);
		}

		private void ClearEventLog_OnClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			Logging.Clear();
		}

		private void ResetErrorEventLog_OnClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			Logging.ResetError();
		}

		private void Ribbon_ApplicationMenuOpenStateChanged(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			// Document content is hidden while the ribbon's application menu is open, and shown
			// again when it closes.
			ViewModel.DocumentVisible = !Ribbon.IsApplicationMenuOpen;
		}
	}
}
