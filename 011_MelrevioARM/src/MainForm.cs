/*
 * Main window of the workstation application: construction builds the controls, then reads stored
 * settings, picks a settings profile, parses the licence and creates the application Core with its
 * event subscriptions. Login first fills the user name and password from the command line or a
 * login dialog. EnterToSystem then checks them against the local database in a retry loop, loads
 * the user's permissions, adds the terminal status panel and connects to the server.
 * ExitUserFromSystem undoes that state. Recursive helpers walk the XML menu model and the menu
 * tree to collect forms and groups or to attach form modes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Melrevio.ARM.ARMCZGForms;
using Melrevio.ARM.Forms;
using Melrevio.ARM.Registrator;
using Melrevio.ARMForms.Registrator;
using Melrevio.ARMForms.User;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.AntiFlickerControls;
using Melrevio.Common.Dialogs;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.CZGLib;
using Melrevio.Licensing;
using Melrevio.UUtils;
using Ionic.Zip;
using NLog;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARM
{
	/// <summary> Главная форма</summary>
	public sealed partial class MainForm : Form, ISettingsSupport, ICommandSubscriber
	{
		/// <summary> Главная форма: controls, then the settings, licence and application core. </summary>
		public MainForm()
		{
			// Controls must exist before InitializeSystem, because it sets the timer interval and
			// tool strip styles on designer-created components.
			InitializeComponent();
			ConfigureOutputWindow();
			InitializeSystem();
		}

		#region Выполнение
		/// <summary> Инициализация системы. </summary>
		private void InitializeSystem()
		{
			// Exceptions are not caught here, so they reach the constructor; the finally block
			// still writes the end-of-initialisation debug message.
			DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_StartInitSystem, DebugLevel.SystemMessage);
			try
			{
				// Compares the system default font size with 8.25 within a 0.005 tolerance, so a
				// size of 9 differs by 0.75 and asks the question. The stored flag is whatever the
				// dialog returns, so the question comes back on later starts until that result is
				// true.
				if (Math.Abs(System.Drawing.SystemFonts.DefaultFont.Size - 8.25) > 0.005 && !Melrevio.ARM.Properties.Settings.Default.IsFontNotStandardChecked)
				{
					Melrevio.ARM.Properties.Settings.Default.IsFontNotStandardChecked = CheckboxDialog.Show(Resources.Melrevio_ARM_MFFontNotStandard + Environment.NewLine + Resources.Melrevio_ARM_MFMayBeNotCorrectTexts, null, string.Empty);
					Melrevio.ARM.Properties.Settings.Default.Save();
				}

				// Обновление путей к внешним файлам в настройках
				var startupPath = AppDomain.CurrentDomain.BaseDirectory;
				// Runs only on first start: the viewer path goes into a RecViewer folder beside
				// the application folder (via its parent), the editor path into the application
				// folder itself. The flag is saved so user edits are not overwritten later.
				if (!Melrevio.ARM.Properties.Settings.Default.Initialized)
				{
					var dirInfo = new DirectoryInfo(startupPath);
					Melrevio.ARM.Properties.Settings.Default.RecViewerPath = dirInfo.Parent.FullName + @"\RecViewer\RecViewer.exe";
					Melrevio.ARM.Properties.Settings.Default.LogicEditorPath = startupPath + @"\LogicEditor.exe";
					Melrevio.ARM.Properties.Settings.Default.Initialized = true;
					Melrevio.ARM.Properties.Settings.Default.Save();
				}

				// Проверяем наличие каталога пользователей
				var userDataPath = ResourceHelper.GetParameter(CommonParamType.ProfilesDir).ToString();
				if (!Directory.Exists(userDataPath))
					Directory.CreateDirectory(userDataPath);

				// The profile name is appended by plain concatenation, so any separator between
				// the two parts must already be in the stored values.
				var settingsPath = userDataPath + ResourceHelper.GetParameter(CommonParamType.Profile);
				// Проверяем наличие каталога настроек пользователя
				if (!Directory.Exists(settingsPath))
				{
					Directory.CreateDirectory(settingsPath);
				}
				else // Если каталог существует, проверяем профиль пользователя: если он по умолчанию, но у пользователя изменилось разрешение экрана - используем новый профиль.
				{
					// The stored profile is replaced only when the default profile differs from
					// DefaultProfile and the resolution read from the settings file is not the
					// primary screen's "WidthxHeight" string, for example "1920x1080".
					var currentResolution = TryReadResolution(settingsPath + Path.DirectorySeparatorChar + SettingsFileName);
					if (GetDefaultProfile() != DefaultProfile && !currentResolution.Equals(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width + @"x" + System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height))
						settingsPath = userDataPath + GetDefaultProfile();

					if (!Directory.Exists(settingsPath))
						Directory.CreateDirectory(settingsPath);

					// Stored persistently on every start that finds an existing directory, even
					// when the path above was not switched.
					ResourceHelper.SetParameter(CommonParamType.Profile, GetDefaultProfile(), true);
				}

				// Later handed to the terminal status panel, so it must be set before any login
				// opens that panel.
				CurrentSettingsProfile = settingsPath;
				Core.UserTerminalNames = LoadUserTerminalNamesSettings(UserTerminalNamesFile);

				var licBuffer = ResourceHelper.GetParameter(CommonParamType.License).ToString();

				_licenseInfo = LicenseInfo.Parse(licBuffer);

				// Enum.Parse throws on a stored name that is not a member, and that exception
				// leaves initialisation before the Core is created.
				SetToolStripButtonDisplayStyles((ToolStripItemDisplayStyle)Enum.Parse(typeof(ToolStripItemDisplayStyle), Melrevio.ARM.Properties.Settings.Default.ToolStripButtonStyle), (TextImageRelation)Enum.Parse(typeof(TextImageRelation), Melrevio.ARM.Properties.Settings.Default.ToolStripButtonTextRelation));
				timerConnectServers.Interval = Melrevio.ARM.Properties.Settings.Default.ServersListenPeriod;

				// Maps the host type: Terminal8 gives Sybenor8, Terminal5 gives Sybenor5, and any
				// other value gives Melrevio.
				var type = HostApplicationType == HostApplicationType.Terminal8
							 ? TerminalHostApp.Sybenor8
							 : HostApplicationType == HostApplicationType.Terminal5
								? TerminalHostApp.Sybenor5
								: TerminalHostApp.Melrevio;
				// The Core receives the licence parsed above, the current user (null at this point
				// unless already set), and ThisHandleMethod as its packet callback.
				ApplicationCore = new Core(new CoreVariables
				{
					License = _licenseInfo,
					ConfigUpdatesPeriod =
						Melrevio.ARM.Properties.Settings.Default.
						ConfigUpdatesPeriod,
					DownLoadFileList =
						Melrevio.ARM.Properties.Settings.Default.
						DownLoadFileList, IsARM3050 = GateAuthorization
				   ,
				   MeasurePeriod =
					   Melrevio.ARM.Properties.Settings.Default.MeasurePeriod,
					TrafficToLogEnable =
						Melrevio.ARM.Properties.Settings.Default.TrafficToLogEnable
					   ,
					ServerList =
						Melrevio.ARM.Properties.Settings.Default.ServerList,
					CurrentUser = CurrentUser,
					PacketDelegate =
						ThisHandleMethod
				}, this, type);

				// Handlers are attached after the Core constructor returns, so events raised
				// inside that constructor reach none of them.
				ApplicationCore.BeforeDeleteTerminalHandler +=
					ApplicationCore_BeforeDeleteTerminalHandler;
				ApplicationCore.BeforeInitializeTerminal +=
					ApplicationCore_BeforeInitializeTerminal;
				ApplicationCore.DebugShModeHandler +=
					ApplicationCore_DebugShModeHandler;
				ApplicationCore.BeginOperationHandler +=
					ApplicationCore_BeginOperationHandler;
				ApplicationCore.EndOperationHandler +=
					ApplicationCore_EndOperationHandler;
				ApplicationCore.ConfigLoadedHandler +=
					ApplicationCore_ConfigLoadedHandler;
				ApplicationCore.MessageHandler += ApplicationCore_MessageHandler
															 ;
				ApplicationCore.VerifyCoreHandler +=
					ApplicationCore_VerifyCoreHandler;
				ApplicationCore.Terminals.AutonomicInitHandler +=
					Terminals_AutonomicInitHandler;
				// Terminal list changes are forwarded to every open form that supports a terminal
				// list.
				ApplicationCore.Terminals.UpdateTerminalListAction +=
					UpdateTerminalList;

				// The saved terminal selection is applied last, after all subscriptions are in
				// place.
				ApplicationCore.ApplyFilter(Melrevio.ARM.Properties.Settings.
												  Default.SelectedTerminals);
			}
			finally
			{
				DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_EndInitSystem, DebugLevel.SystemMessage);
			}
		}

		/// <summary>
		/// Обновляет список терминлов в активных формах, поддерживающих список терминалов.
		/// </summary>
		private void UpdateTerminalList()
		{
			// _forms is copied before filtering, so the loop works on a snapshot rather than on
			// the live collection.
			_forms.ToList().OfType<ITerminalListSupport>().ToList().ForEach(a => a.UpdateTerminalList(ApplicationCore.Terminals));
		}


		/// <summary> Вход пользователя </summary>
		private bool Login()
		{
			// Element 0 is the executable path, so more than two elements means a name and
			// password were passed. They are used only when not changing user, and the password is
			// cut to its first 100 characters.
			var args = Environment.GetCommandLineArgs();
			if (!IsChangingUser && args.Length > 2)
			{
				userName = args[1];
				userPassword = args[2].Length > 100 ? args[2].Substring(0, 100) : args[2];
				return true;
			}

			// Credentials already held are accepted without a dialog. This method only fills the
			// fields; EnterToSystem checks them against the database.
			if (String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(userPassword))
			{
				using (var f = new UserForm { TopMost = true, Style = FormStyle.DisableCancelButton })
				{
					if (f.ShowDialog(this) == DialogResult.OK)
					{
						var record = f.userRecord;
						userName = record.Name;
						userPassword = record.Password;
						return true;
					}
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Percent is bytes transferred times 100 over the total, for example 512 of 2048 gives 25;
		/// a zero total gives 0 instead of dividing. DoEvents after each event lets the progress
		/// bar and status label repaint.
		/// </summary>
		private void OnArchProgressHandler(object sender, SaveProgressEventArgs e)
		{
			switch (e.EventType)
			{
				case ZipProgressEventType.Saving_Started:
					Log.Info(ARM.Properties.Resources.ArchivingFile, Path.GetFileName(e.ArchiveName));
					break;
				case ZipProgressEventType.Saving_EntryBytesRead:
					Melrevio.Common.ProgressBar.SetVisible(true);
					Melrevio.Common.ProgressBar.SetProgress((int)(e.TotalBytesToTransfer > 0 ? e.BytesTransferred * 100 / e.TotalBytesToTransfer : 0));
					StatusLabel.SetStatusText(String.Format(ARM.Properties.Resources.ArchivingFile, Path.GetFileName(e.CurrentEntry.FileName)));
					break;
				case ZipProgressEventType.Saving_Completed:
					Melrevio.Common.ProgressBar.SetVisible(false);
					StatusLabel.SetStatusText(String.Empty);
					break;
			}
			Application.DoEvents();
		}


		/// <summary> Вход АРМ в систему </summary>
		private void EnterToSystem(TCPConnection connection)
		{
			// Nothing is sent over a blocked connection or without both credentials. The request
			// is an AskGateSaltID packet with an empty payload, and IsChangingUser is cleared only
			// after the send succeeds.
			if (connection.Blocked)
				return;
			if (String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(userPassword))
				return;
			try
			{
				connection.Send(PutModBusPacket.ToArray(0, Commands.AskGateSaltID, 0, 0, new List<byte>()), 0);
			}
			catch (Exception ex)
			{
				Melrevio.Common.Common.ShowError(Resources.MainForm_EnterToSystem_ErrorEnterToServer, ex);
				return;
			}
			IsChangingUser = false;
		}

		/// <summary>
		/// Returns at once when a user is logged in and no user change was asked for.
		/// </summary>
		private void EnterToSystem(bool changeUserMode, bool firstConnect = false)
		{
			if (CurrentUser != null && !changeUserMode)
				return;
			// A missing database path falls back to Data\ARMDB.mdb under the common folder; if
			// that is also missing, the user picks a file. A cancelled dialog leaves the missing
			// path, and the open below then fails into the catch block.
			if (!File.Exists(ResourceHelper.GetParameter(CommonParamType.Database).ToString()))
				ResourceHelper.SetParameter(CommonParamType.Database, Path.Combine(Melrevio.Common.Common.GetCommonComplexPath(), "Data", "ARMDB.mdb"), true);
			if (!File.Exists(ResourceHelper.GetParameter(CommonParamType.Database).ToString()))
			{
				Melrevio.Common.Common.ShowInfo(Resources.Melrevio_ARM_DBFileNotFound + ResourceHelper.GetParameter(CommonParamType.Database) + Environment.NewLine + Resources.Melrevio_ARM_SetDBFile);
				openFileDialog.InitialDirectory = Path.Combine(Melrevio.Common.Common.GetCommonComplexPath(), "Data");
				openFileDialog.FileName = "ARMDB.mdb";
				openFileDialog.FilterIndex = 3;
				if (openFileDialog.ShowDialog() == DialogResult.OK)
					ResourceHelper.SetParameter(CommonParamType.Database, openFileDialog.FileName, true);
			}
			ConnectionString = string.Format(System.Threading.Thread.CurrentThread.CurrentCulture,
					@"Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password={0};Data Source=""" +
					Melrevio.Common.ResourceHelper.GetParameter(
						Melrevio.Common.CommonParamType.Database) + @""";",
					Melrevio.Common.Common.DBPass);
			var connection = new OleDbConnection(ConnectionString);
			// Это флаг удачного завершения входа пользователя.
			//true - завершилась вход успешно (пользователь есть в БД, с имеем введенными паолем).
			//false - Пользователь отменил ввод или был введен не верный пароль.
			bool exitLooping = false;
			bool canceled = false;
			try
			{
				// The stored credentials are tried silently only on a normal login or when
				// offline; in change-user mode online, control goes straight to the dialog loop.
				connection.Open();
				if (!changeUserMode || IsOffline)
				{
					// Попытка входа пользователя в АРМ.
					var user = Melrevio.ARMLib.Data.User.Find(connection, userName, userPassword);
					if (user != null)
					{
						exitLooping = true;
						CurrentUser = user;
						SetMainFormAllows(CurrentUser);
						// Marshals the panel creation onto the form's thread.
						ControlUtils.InvokeControlAction(this, form => form.AppendTerminalStatusPanel());
					}
					else if (!firstConnect)
					{
						Melrevio.Common.Common.ShowInfo(Resources.Melrevio_ARM_UserNotExists);
					}
				}
				// Если вход пользователя провалился, показываем окно входа пользователя и ищем пользователя, которого задал пользователь.
				while (!exitLooping && !canceled && !firstConnect)
				{
					// The dialog repeats until a matching user is found or it returns anything but
					// OK. The entered name and password are kept even when no match is found, so a
					// later call reuses them. With firstConnect set, neither the message nor the
					// dialog appears, and a failed silent attempt returns without connecting.
					using (var userform = new UserForm(connection) { TopMost = true, Style = FormStyle.DisableCancelButton, Owner = this })
					{
						if (userform.ShowDialog() == DialogResult.OK)
						{
							var record = userform.userRecord;
							userName = record.Name;
							userPassword = record.Password;
							record = ARMLib.Data.User.Find(connection, record.Name,
														   record.Password);
							if (record == null)
							{
								Melrevio.Common.Common.ShowInfo(Resources.Melrevio_ARM_UserNotExists);
							}
							else
							{
								exitLooping = true;
								CurrentUser = record;
								SetMainFormAllows(CurrentUser);
								ControlUtils.InvokeControlAction(this,
															form => form.AppendTerminalStatusPanel());
							}
						}
						else
							canceled = true;
					}
				}
			}
			catch (Exception exp)
			{
				// Any failure while opening or searching is shown to the user and skips
				// ConnectToServer; finally still closes the connection.
				Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBOpenError, exp);
				return;
			}
			finally
			{
				connection.Close();
			}
			// The server connection is started only after a user record was found.
			if (exitLooping)
				ConnectToServer();
		}

		private void AppendTerminalStatusPanel()
		{
			// Creates the panel only once per login; logout sets the field back to null.
			if (m_TerminalsStatusForm != null)
				return;

			m_TerminalsStatusForm = new TerminalsStatusForm(CurrentSettingsProfile);
			m_TerminalsStatusForm.Show(dockPanelMain, DockState.Document);
			toolStripMenuItemTermStatesPanel.Checked =
				m_TerminalsStatusForm.Visible;
			m_TerminalsStatusForm.VisibleChanged +=
				TerminalsStatusForm_VisibleChanged
												  ;
		}

		private void TerminalsStatusForm_VisibleChanged(object sender, EventArgs e)
		{
			if (m_TerminalsStatusForm == null)
				return;
			// The Click handler is detached while Checked is set from code, so syncing the menu
			// item with the panel's visibility is not treated as a user click.
			toolStripMenuItemTermStatesPanel.CheckedChanged -=
				toolStripMenuItemTermStatesPanel_Click;
			toolStripMenuItemTermStatesPanel.Checked =
				m_TerminalsStatusForm.Visible;
			toolStripMenuItemTermStatesPanel.CheckedChanged +=
				toolStripMenuItemTermStatesPanel_Click
												;
		}


		#region Формы
		/// <summary>
		/// Закрывает форму.
		/// </summary>
		/// <remarks>
		/// Закрывать другими способами рекомендуется закрывать форму через этот метод.
		/// </remarks>
		/// <param name="form"><see cref="BaseForm"/></param>
		private void CloseForm(BaseForm form)
		{
			// WPF-backed forms are closed through the form they expose, not the wrapper.
			if ((form is IWpfSupportForm))
				form = ((IWpfSupportForm)form).Form;

			if (form != null)
				form.Close();
		}

		#endregion

		/// <summary> Выход пользователя из системы </summary>
		private void ExitUserFromSystem()
		{
			// The name is logged only when a user was logged in, then cleared.
			if (CurrentUser != null)
				Log.Info(ARM.Properties.Resources.UserUnauthorized, _exitUserName);
			_exitUserName = String.Empty;
			try
			{
				DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_TermFormsClosing, DebugLevel.SystemMessage);
				// Always closes the first entry, so the loop ends only because closing a form
				// removes it from _forms.
				if (_forms != null)
					while (_forms.Count > 0)
						CloseForm(_forms[0]);

				CurrTreeSelTerminal = null;
				ApplicationCore.CloseUserResources();

				if (m_TerminalsStatusForm != null)
				{
					// Удаление терминалов из плагина отображения состояния.
					m_TerminalsStatusForm.RemoveTerminals();
					// Устанавливаем флаг HideOnClose в False,
					// чтобы TerminalsStatusForm не скрывалась при закрытии
					m_TerminalsStatusForm.HideOnClose = false;
					m_TerminalsStatusForm.Close();
					// Clearing the field lets the next login create a new panel.
					m_TerminalsStatusForm = null;
				}

				CurrentUser = null;
				if (FormAllowsModes != null)
				{
					FormAllowsModes.UserAdminMode = FormMode.None;
					FormAllowsModes.MenuEditorFormMode = FormMode.None;
				}
				if (treeViewTerminalMenu != null)
					treeViewTerminalMenu.Nodes.Clear();
				UpdateTerminalsCountLabel();
				if (treeViewTermStates != null)
					treeViewTermStates.Nodes.Clear();
				m_UsualUser = false;
				if (ApplicationCore.TaskList != null)
					ApplicationCore.TaskList.Clear();
			}
			catch (Exception exp)
			{
				// Errors are only logged, so logout never throws to its caller; the success
				// message in finally is written in both cases.
				DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_ClosingError, exp, DebugLevel.SystemMessage);
			}
			finally
			{
				DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_ClosingSuccess, DebugLevel.SystemMessage);
			}
		}


		/// <summary> Все формы узлов меню </summary>
		private void GetXmlForms(ref List<XmlForm> xmlforms, XmlCommon xmlnode)
		{
			// Depth-first collection: a form already in the list is not added twice, and subgroups
			// are visited before the group's own forms.
			if (xmlnode is XmlForm)
				if (xmlforms.IndexOf((XmlForm)xmlnode) < 0)
					xmlforms.Add((XmlForm)xmlnode);
			var xmlGroup = xmlnode as XmlGroup;
			if (xmlGroup == null)
				return;
			for (int i = 0; i < xmlGroup.XmlGroups.Count; i++)
				GetXmlForms(ref xmlforms, xmlGroup.XmlGroups[i]);
			for (int i = 0; i < xmlGroup.XmlForms.Count; i++)
				GetXmlForms(ref xmlforms, xmlGroup.XmlForms[i]);
		}

		/// <summary> Группы без форм </summary>
		private void GetEmptyXmlGroups(ref List<XmlGroup> xmlgroups, XmlCommon xmlnode)
		{
			// Post-order walk: children are checked first, so a group counts as empty when it has
			// no forms and every subgroup is already in the list. A group A whose only child B has
			// no forms and no subgroups adds B, then A; one form in B keeps both out.
			var xmlGroup = xmlnode as XmlGroup;
			if (xmlGroup == null)
				return;
			for (int i = 0; i < xmlGroup.XmlGroups.Count; i++)
				GetEmptyXmlGroups(ref xmlgroups, xmlGroup.XmlGroups[i]);
			bool flag = true;
			for (int j = 0; j < xmlGroup.XmlGroups.Count; j++)
				if (!xmlgroups.Contains(xmlGroup.XmlGroups[j] as XmlGroup))
				{
					flag = false;
					break;
				}
			if (xmlGroup.XmlForms.Count == 0 & flag)
				xmlgroups.Add(xmlGroup);
		}

		/// <summary> Заменить XmlForm в Tree </summary>
		private void SetMenuFormProps(ref Dictionary<XmlCommon, FormMode> formmodes, TreeNode treenode)
		{
			// Form nodes whose XmlForm has a mode in the dictionary get an ARMMenuInfo tag with
			// that mode and no terminal. Recursion goes only through group nodes, and unmatched
			// forms keep their tag.
			if (treenode.Tag == null)
				return;
			if (treenode.Tag is XmlForm)
			{
				if (formmodes.ContainsKey((XmlForm)treenode.Tag))
					treenode.Tag = new ARMMenuInfo((XmlForm)treenode.Tag, formmodes[(XmlForm)treenode.Tag], null);
			}
			else if (treenode.Tag is XmlGroup)
				for (int i = 0; i < treenode.Nodes.Count; i++)
					SetMenuFormProps(ref formmodes, treenode.Nodes[i]);
		}

		/// <summary>
		/// Все ARMMenuInfo с Terminal=null
		/// </summary>
		private void GetTerminalFormsFromTree(ref List<ARMMenuInfo> forms, TreeNode treenode)
		{
			// Visits every node, including children of form nodes, and collects menu entries not
			// bound to a terminal.
			if (treenode.Tag is ARMMenuInfo && ((ARMMenuInfo)treenode.Tag).Terminal == null)
				forms.Add((ARMMenuInfo)treenode.Tag);
			for (int i = 0; i < treenode.Nodes.Count; i++)
				GetTerminalFormsFromTree(ref forms, treenode.Nodes[i]);
		}

		/// <summary> Установить основные разрешения формы </summary>
		private void SetMainFormAllows(UserRecord user)
		{
			var connection = new OleDbConnection(ConnectionString);
			try
			{
				connection.Open();
				// The permission query runs inside the action marshalled to the form's thread,
				// while the connection opened above is still open.
				ControlUtils.InvokeControlAction(this, f =>
				{
					f.FormAllowsModes = CommonFunctions.GetMainFormAllows(connection, user);
				});
			}
			catch (Exception exp)
			{
				Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_DBOpenError, exp);
				return;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary> Открытие формы по SelNode </summary>
		private void OpenFormBySelectedNode()
		{
			if (treeViewTerminalMenu.SelectedNode != null)
			{
				// The terminal comes from the root node's tag, so every node in a terminal's
				// subtree opens its forms against that terminal.
				TreeNode root = treeViewTerminalMenu.SelectedNode;
				while (root.Parent != null)
					root = root.Parent;
				try
				{
					BaseTerminal term = null;
					if (root.Tag is ARMMenuInfo)
						term = ((ARMMenuInfo)root.Tag).Terminal;
					if (treeViewTerminalMenu.SelectedNode.Tag is ARMMenuInfo)
					{
						// Closes the oldest form only when the count is already above the limit.
						// With a limit of 10, ten open forms become eleven; the next open closes
						// one first, so the count stays at eleven.
						if (_forms.Count > CZGLib.Features.MaxOpenFormsCount)
							CloseForm(_forms[0]);
						OpenForm(term, (ARMMenuInfo)treeViewTerminalMenu.SelectedNode.Tag);
					}
				}
				catch (Exception exp)
				{
					// Open failures are only logged with the node text and message; focus goes
					// back to the tree either way.
					Log.Info(ARM.Properties.Resources.ErrorOpenForm,
								   treeViewTerminalMenu.SelectedNode.Text, exp.Message);
				}
			}
			treeViewTerminalMenu.Focus();
		}

		private void RegistratorFormOnMaxEventsChangedHandler(object sender, RegistratorForm2.RegMaxCountChangeEventArgs eventArgs)
		{
			// The new maximum reaches only terminals whose registrator is Registrator_3_0_0_1;
			// other registrators are left unchanged.
			foreach (var terminal in ApplicationCore.TerminalE3Array)
				if (terminal.Registrator is Registrator_3_0_0_1)
					((Registrator_3_0_0_1)terminal.Registrator).MaxFilterCountEvents = eventArgs.NewValue;
		}

		#endregion
	}
}
