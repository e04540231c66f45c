/*
 * Keeps the main window's menus, toolbars and docked tool panels in step with the active
 * configuration document and its active view. It also keeps a most-recently-used file list in two
 * menus that mirror each other and persists that list in the current user's registry. When the
 * active document changes, OnActiveDocumentChanged refreshes the logic library panels and then
 * calls UpdateUserCommandsAvailability. That method sets command visibility from the host
 * application type, the configuration version and the config type, and re-joins toolbars that
 * became visible. Activating a logic scheme editor merges its toolbar into the main logic toolbar,
 * and deactivating it reverts the merge. Opening a file goes through ExecuteOpenDocumentCommand,
 * which compares the output window's error count before and after opening to choose the message.
 */
namespace Melrevio.CZGGenerator
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using System.Globalization;
	using System.IO;

	using Microsoft.Win32;

	using NLog;

	using Crad.Windows.Forms.Actions;
	
	using Melrevio.CZGForms;
	using Melrevio.CZGForms.Views;
	using Melrevio.CZGLib.CZG;
	using Melrevio.CZGLib.CZG.Version;
	using Melrevio.CZGLib.CZG2;
	using Melrevio.CZGLib.CZG2.Blocks;
	using Melrevio.CZGLib.CZG2.Protects;
	using Melrevio.CZGLib.CZGFileIO;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGWpfPresentation.Views;

	using Melrevio.Common;

	using Melrevio.ARMLib;

	using LogicEditor;
	using LogicEditor.Graph.LogicElements;

	using WeifenLuo.WinFormsUI.Docking;

	using System.Collections.Concurrent;
	using Melrevio.CzgServices;
	using Application = System.Windows.Forms.Application;
	using Syrotec.AltFXtension;

	public partial class MainForm : Form, ICzgDocumentHostApplication
	{
		/// <summary>
		/// Recomputes visibility and enabled state of commands from HostApplicationType and
		/// ActiveDocument; any exception inside the try is logged at Info level with the
		/// configuration file name rather than passed to the caller.
		/// </summary>
		private void UpdateUserCommandsAvailability()
        {
			bool isARM = HostApplicationType == HostApplicationType.ARM;
			// True for ARM, SEditor and Projecter hosts; it gates the IEC 61850 import items
			// below.
			bool isSchemeEditor = HostApplicationType.In(HostApplicationType.ARM, HostApplicationType.SEditor) || HostApplicationType == HostApplicationType.Projecter;
			bool czgConfigOpened = ActiveDocument?.CzgConfig != null;
            try
            {
				this.actionNewProject.Visible = isARM;
				this.toolStripFlexLogic.Visible =
					czgConfigOpened
					&& ActiveDocument.CzgConfig.CzgVersion >= (CZGVersion)"4.4.0.1"
					&& ((HostApplicationType == HostApplicationType.Projecter && ((CzgConfig2)ActiveDocument.CzgConfig).UseFlexLogic)
						|| HostApplicationType == HostApplicationType.MnemoDialogsEditor
						|| HostApplicationType == HostApplicationType.SEditor
						|| isARM)
					|| (isARM && czgConfigOpened && ActiveDocument.CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.7");

	            // The flex and hard logic buttons turn red when the matching mode is on and light
	            // gray when it is off; they are only recolored for CzgConfig2 configurations.
	            if (czgConfigOpened && ActiveDocument.CzgConfig is CzgConfig2)
	            {
		            this.toolStripButtonFlexLogicEnable.BackColor = ((CzgConfig2)ActiveDocument.CzgConfig).UseFlexLogic ? Color.Red : Color.LightGray;
		            this.toolStripButtonHardLogicEnable.BackColor = ((CzgConfig2)ActiveDocument.CzgConfig).Project.EditHardLogic ? Color.Red : Color.LightGray;
	            }

				this.toolStripCzgConfig.Visible = (ActiveDocument != null);
                this.toolStripMenuItemCzgConfig.Visible = (ActiveDocument != null);

				// Holds for config types up to and including v05_Cf_Target_FreqIndependent in enum
				// order; the IMOS list, diagnostic bits and call editors are shown only for these
				// types.
				bool czgConfigIsOK = (czgConfigOpened && (ActiveDocument.CzgConfig.ConfigType <= CzgConfigType.v05_Cf_Target_FreqIndependent));
                this.actExecuteCzgConfigImosListEditor.Visible = this.actExecuteCzgConfigDiagnosticBitsEditor.Visible = this.actExecuteCzgConfigCallIzmEditor.Visible = czgConfigIsOK;
				this.actGenerateTestProtocols.Visible = czgConfigIsOK
					&& ActiveDocument.CzgConfig.CzgVersion >= (CZGVersion)"4.0.3.0";

                // Recomputed after the items are set so that the strip hides when every one of its
                // items is hidden, overriding the plain document check above.
                this.toolStripCzgConfig.Visible = this.toolStripCzgConfig.Items.Cast<ToolStripItem>().Any(item => item.Visible);
                this.toolStrpMnuItmImport.Visible = this.импортДанныхПротоколаIEC61850ToolStripMenuItem.Visible = (ActiveDocument != null) && isSchemeEditor;
                this.toolStrpMnuItmExport.Visible = this.ImportXmlMenuItem.Visible = (ActiveDocument != null) && isARM;
				this.toolStripSeparator1.Visible = czgConfigIsOK;
				this.actImportDataFromShkafInputTable.Visible = (ActiveDocument != null) && isARM;
				this.mnuItmModBusData.Visible = (ActiveDocument != null);
				// The settings sheet and the protocol 103 Excel report are offered from
				// v06_Cf_Target_FreqIndependent upward.
				this.settingSheetToolStripMenuItem.Visible = this.actGenerateProtocol103DataExcelReport.Visible = czgConfigOpened && ActiveDocument.CzgConfig.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent;
                this.mnuItmOPCDataReportToolStripMenuItem.Visible = czgConfigOpened && ActiveDocument.CzgConfig.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent;
                this.mnuItem104.Visible = this.mnuItem6185081.Visible = czgConfigOpened && ActiveDocument.CzgConfig.CzgVersion >= (CZGVersion)"4.1.0.0";
                this.mnuItem6185081.Enabled = false;
                this.mnuItemReports.Visible = ActiveDocument != null;
                this.toolStripButtonTxtReport.Enabled = ActiveDocument != null;
                this.toolStripButtonXlsReport.Enabled = ActiveDocument != null;
                this.toolStripButtonHardLogicEnable.Visible =
                    czgConfigOpened && ActiveDocument.CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.7"
                    && isARM;

		        // Despite its name, this is true when the flex logic toolbar has an entry in
		        // _locationToolStripList and that entry is marked as not shown.
		        var toolStripFlexIsShow = _locationToolStripList.FirstOrDefault(t => t.ToolStrip == this.toolStripFlexLogic) != null && !_locationToolStripList.FirstOrDefault(t => t.ToolStrip == this.toolStripFlexLogic).IsShow;
				// When the Reports toolbar sits to the right of a pending flex toolbar on the same
				// row, it is marked not shown so that the loop below joins it again at its stored
				// point together with the flex toolbar.
				if (this.toolStripReports.Location.X > this.toolStripFlexLogic.Location.X 
		            && this.toolStripReports.Location.Y == this.toolStripFlexLogic.Location.Y 
		            && this.toolStripFlexLogic.Visible 
		            && toolStripFlexIsShow
		            && _locationToolStripList.FirstOrDefault(t => t.ToolStrip == this.toolStripReports) != null)
		        {
			        _locationToolStripList.FirstOrDefault(t => t.ToolStrip == toolStripReports).IsShow = false;
		        }
		        if (this.toolStripFile.Location.X > this.toolStripFlexLogic.Location.X 
		            && this.toolStripFile.Location.Y == this.toolStripFlexLogic.Location.Y 
		            && this.toolStripFlexLogic.Visible
		            && toolStripFlexIsShow
		            && _locationToolStripList.FirstOrDefault(t => t.ToolStrip == this.toolStripFile) != null)
		        {
					_locationToolStripList.FirstOrDefault(t => t.ToolStrip == this.toolStripFile).IsShow = false;
		        }


				// Each visible strip marked not shown is joined to the top panel at its stored
				// Point, in the order Sort returns, and then marked shown, so it is joined only
				// once until something clears its flag again.
				var sorted = _locationToolStripList.Sort();
				foreach (var item in sorted)
				{
					if (item.ToolStrip.Visible && !item.IsShow)
					{
						toolStripContainer1.TopToolStripPanel.Join(item.ToolStrip, item.Point);
						item.IsShow = true;
					}
				}

				var modeChangeCzgVersionOk = czgConfigOpened && ActiveDocument.CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.8";
				toolStripSettingDisplayMode.Enabled = modeChangeCzgVersionOk;

				var useSettingsMode = modeChangeCzgVersionOk && Convert.ToBoolean(ResourceHelper.GetParameter(CommonParamType.PrimaryDisplayMode));
				UpdateToolsSettingsDisplayMode(useSettingsMode);

				// The primary-values image is used only while the switch is enabled and primary
				// mode is checked; otherwise the secondary-values image is used.
				toolStripSettingDisplayMode.Image = toolStripSettingDisplayMode.Enabled && SettingsMode_PrimaryValues.Checked
					? Melrevio.CZGGenerator.Properties.Resources.PrimaryValues
					: Melrevio.CZGGenerator.Properties.Resources.SecondValues;

				ToolStripMenuItemConfigsLibrary.Visible = false;

				// The comparison with true treats a missing document or a non-CzgConfig2
				// configuration (a null result) as false.
				toolStripButtonSyncIec61850.Visible = (ActiveDocument?.CzgConfig as CzgConfig2)?.IsAuto61850DataModelEnabled() == true;

	            toolStripMenuItem16.Enabled = ActiveDocumentView is MMSClientSettingsForm;
	            библиотекаЛогикиToolStripMenuItem.Enabled = ActiveDocumentView is LogicView2;
			}
			catch (Exception)
            {
                // The FileOpeningError text is logged with its trailing period trimmed, followed
                // by the configuration file name, or by an empty string when no configuration is
                // open.
                _log.Info(Melrevio.Common.Properties.Resources.FileOpeningError.TrimEnd('.') + " {0}.", czgConfigOpened ? ActiveDocument.CzgConfig.FileName : string.Empty);
            }
        }

        #region Events

        public event EventHandler ActiveDocumentChanged;
        /// <summary>
        /// Does nothing unless a document with a configuration is active. Otherwise it raises the
        /// event, configures both logic library panels, then refreshes commands.
        /// </summary>
        private void OnActiveDocumentChanged()
        {
            if (ActiveDocument?.CzgConfig != null)
			{
				ActiveDocumentChanged?.Invoke(this, EventArgs.Empty);
				// The pro hard logic features of the library are enabled only for a CzgConfig2
				// whose project has EditHardLogic set.
				LogicLibraryForm.LogicLibraryControl.HardLogicProVersionEnabled = (ActiveDocument != null && ActiveDocument.CzgConfig != null && ActiveDocument.CzgConfig is CzgConfig2 && ((CzgConfig2)ActiveDocument.CzgConfig).Project.EditHardLogic);
				LogicLibraryForm.LogicLibraryControl.License = activeDocumentView.License;
				// The nullable version cannot be null here because the outer check already
				// guarantees a configuration exists.
				LogicLibraryForm.LogicLibraryControl.SetLogicLibrary(CzgDocumentBase.LogicLibrary, (ActiveDocument?.CzgConfig.CzgVersion).Value);

				FlexLogicLibraryForm.SetLogicLibrary(CzgDocumentBase.LogicLibrary, (ActiveDocument?.CzgConfig.CzgVersion).Value, ActiveDocument?.CzgConfig as CzgConfig2);

				this.UpdateUserCommandsAvailability();

				// The selection is logged only when the configuration file differs from the last
				// one remembered, so re-activating the same configuration adds no log line.
				if (this.ActiveDocument.CzgConfig.FileName != this.configFileName && _isLogging)
					this.Log.Info(CultureInfo.CurrentCulture, Melrevio.CZGGenerator.Properties.Resources.MainForm_OnActiveDocumentChanged_Выбрана_конфигурация__0, this.ActiveDocument.FileName);

				// Remembered after the check so the next activation compares against this
				// configuration.
				this.configFileName = this.ActiveDocument.CzgConfig.FileName;
			}
        }

        public event EventHandler ActiveDocumentViewChanged;
        /// <summary>
        /// Raises the event, decides which of the three docked library panels should be visible for
        /// the new view and applies that, then shows or hides the library and SCL file panels by
        /// view type.
        /// </summary>
        private void OnActiveDocumentViewChanged()
        {
			ActiveDocumentViewChanged?.Invoke(this, EventArgs.Empty);

			var docIsActive = ActiveDocument != null;

			// Maps each panel to whether it should be visible. The logic library shows for
			// LogicViewForm, or for a subsystem logic view from v06 upward. The general library
			// shows for any view except LogicViewForm. The flex library needs a flex-capable view,
			// v06 or later and UseFlexLogic on.
			var dockContentDict = new Dictionary<DockContent, bool>
	        {
		        {LogicLibraryForm, (ActiveDocumentView is LogicViewForm) || (docIsActive && ActiveDocumentView is SubSystemLogicViewForm && 
										ActiveDocument.CzgConfig?.Maybe(x => (int)x.ConfigType >= (int)CzgConfigType.v06_Cf_Target_FreqIndependent) == true)},
				{LibraryForm, docIsActive && (!(ActiveDocumentView is LogicViewForm))},
				{FlexLogicLibraryForm, docIsActive && (ActiveDocument.CzgConfig != null && 
					((ActiveDocumentView is LogicViewFP) || ((ActiveDocumentView is LogicViewForm) && !(ActiveDocumentView is LogicViewCP))
						|| ((ActiveDocumentView is SubSystemLogicViewForm) && 
		                    ((LogicSchemeObject)(ActiveDocumentView as SubSystemLogicViewForm).SchemeParentElement).IsFlex) 
						) && (int)ActiveDocument.CzgConfig.ConfigType >= (int)CzgConfigType.v06_Cf_Target_FreqIndependent && ((CzgConfig2)ActiveDocument.CzgConfig).UseFlexLogic)}
	        };

			// For scheme editors on CzgConfig2 configurations, the library learns the editor's
			// logic type, and the flex controls and triggers are refreshed.
			if (docIsActive && ActiveDocumentView is LogicSchemeEditor && ActiveDocument.CzgConfig is CzgConfig2)
	        {
				this.LogicLibraryForm.SetUsageInScheme((ActiveDocumentView as LogicSchemeEditor)?.LogicType ?? LogicType.CP);
		        UpdateFlexLogicControls();
		        if (this.ActiveDocumentView is LogicViewForm)
			        (this.ActiveDocumentView as LogicViewForm).UpdateFlexTriggers();
	        }

	        // A mnemo dialogs view is hosted in a WpfViewHost; its WPF view recomputes its render
	        // size on activation.
	        if (docIsActive && ActiveDocumentView.ViewType == CzgDocumentViewTypes2.MnemoDialogsView)
	        {
		        ((Melrevio.CZGWpfPresentation.Views.MnemoDialogsView)((Melrevio.CZGForms.Views.WpfViewHost)ActiveDocumentView).WpfView).SetRenderSize();
	        }

			// Panels that should be visible are shown before the others are hidden.
			dockContentDict.Where(pair => pair.Value).Each(pair => SetDockContentVisibility(pair.Key, true));
	        dockContentDict.Where(pair => !pair.Value).Each(pair => SetDockContentVisibility(pair.Key, false));

	        // The library panel is bound to the view and its menu item enabled only for block and
	        // protection views, whatever the dictionary above decided.
	        if (ActiveDocumentView is BlocksForm || ActiveDocumentView is CZGProtectsForm || ActiveDocumentView is BlocksView2 || ActiveDocumentView is ProtectsView2)
	        {
				this.LibraryForm.Show(dockPanel);
				this.LibraryForm.DocumentView = this.ActiveDocumentView;
				this.ToolStripMenuItemLibraryForm.Enabled = true;
	        }
	        else
	        {
		        this.LibraryForm.Hide();
		        this.ToolStripMenuItemLibraryForm.Enabled = false;
	        }

	        // The SCL file panel follows MMS client settings views and has its view cleared
	        // otherwise, so it keeps no reference to a view that is no longer active.
	        if (this.ActiveDocumentView is MMSClientSettingsForm)
	        {
				this.SclFileForm.Show(dockPanel);
				this.SclFileForm.DocumentView = this.ActiveDocumentView;
	        }
	        else
	        {
				this.SclFileForm.Hide();
				this.SclFileForm.DocumentView = null;
			}

			// The unused outputs command appears only in CP logic editors.
			this.ToolStripMenuItemUnusedOutputs.Visible = (ActiveDocumentView as LogicSchemeEditor)?.LogicType == LogicType.CP;
		}


		/// <summary>
		/// For a logic scheme editor, merges its element toolbar into the main logic toolbar and,
		/// in Scheme mode, asks the user to pick a scheme version if none is selected yet.
		/// </summary>
		private void OnDocumentViewActivated(ICzgDocumentView docView)
        {
			if (docView is LogicSchemeEditor scheme)
			{
				System.Windows.Forms.ToolStripManager.Merge(scheme.toolStripElementEditor, this.toolStripLogic);
				this.toolStripLogic.Visible = true;

				if (scheme.Mode == SchemeMode.Scheme && !scheme.SchemeVersionSelected)
					scheme.SelectSchemeVersionByAskingUser();

				CzgConfig2 config = docView.CZGConfig as CzgConfig2;
				if (config != null)
				{
					// Unsubscribing before subscribing keeps a single handler when the same view
					// is activated repeatedly.
					config.FlexLogicUsableChanged -= this.OnFlexLogicUsableChanged;
					config.FlexLogicUsableChanged += this.OnFlexLogicUsableChanged;
				}
			}
			// Localization is enabled only for CzgConfig2 documents; the view is then asked to
			// refresh itself.
			this.LanguageLocalize.Enabled = ActiveDocument != null && ActiveDocument.CzgConfig is CzgConfig2;
            docView.UpdateView();
       }

	    /// <summary>
	    /// Re-syncs the flex logic controls whenever a configuration reports that flex logic
	    /// usability changed.
	    /// </summary>
	    private void OnFlexLogicUsableChanged(object sender, EventArgs eventArgs)
	    {
		    UpdateFlexLogicControls();
	    }

        /// <summary>
        /// Undoes what activation did: the merge is reverted unless the editor's toolbar is already
        /// being disposed, and localization is disabled for every view type.
        /// </summary>
        private void OnDocumentViewDeactivated(ICzgDocumentView docView)
        {
			LogicSchemeEditor scheme = docView as LogicSchemeEditor;
            if (scheme != null)
            {
				if (!scheme.toolStripElementEditor.Disposing)
					System.Windows.Forms.ToolStripManager.RevertMerge(this.toolStripLogic, scheme.toolStripElementEditor);

                this.toolStripLogic.Visible = false;
            }
            this.LanguageLocalize.Enabled = false;
        }

        #endregion

        #region Document Methods
        /// <summary>
        /// Loads recent file list from the registry.
        /// </summary>
        private void LoadRecentFilesList()
        {
            this.tlStrpBtnOpen.DropDown.Items.Clear();
            this.tlStrpMnuItmRecentFiles.DropDown.Items.Clear();

            // A missing key just leaves both recent-file menus empty.
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MruRegistryKeyName);
            if (key == null)
                return;

            try
            {
                int fileCount = 0;

                const int maxFilesCount = MaxMRUFilesCount;
                // Reads values MRU1 through MRU<max>, skipping absent entries and files no longer
                // on disk; numbering counts only kept files, so with MRU2 missing, MRU3 appears as
                // number 2.
                for (int i = 1; i <= maxFilesCount; ++i)
                {
                    string mruFileName = (string)key.GetValue("MRU" + i);

                    if (mruFileName == null || !File.Exists(mruFileName))
                        continue;

                    fileCount++;
                    // The "{0, 3}" format right-aligns the number in three characters, so entry 1
                    // reads as two spaces, "1", a space, then the path.
                    ToolStripItem menuItem = this.tlStrpBtnOpen.DropDown.Items.Add(string.Format(CultureInfo.CurrentCulture, "{0, 3} {1}", fileCount, mruFileName));
                    menuItem.Tag = mruFileName;
                    menuItem.Click += this.OpenRecentFileMenuItem_Click;
                    // The second menu gets an item with the same text and Tag, keeping the two
                    // lists aligned index by index.
                    ToolStripItem menuItem1 = this.tlStrpMnuItmRecentFiles.DropDown.Items.Add(menuItem.Text);
                    menuItem1.Tag = menuItem.Tag;
                    menuItem1.Click += this.OpenRecentFileMenuItem_Click;
                }

                UpdateRecentFileListTitles();
            }
            finally
            {
                key.Close();
            }
        }

        private void OpenRecentFileMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem menuItem = (ToolStripItem) sender;
            string fileName = (string) menuItem.Tag;
            this.ExecuteOpenDocumentCommand(fileName);
        }

        /// <summary>
        /// Saves recent file list in the registry.
        /// </summary>
        private void SaveRecentFilesList()
        {
            // A "locker" value of "1" means a save is already marked as in progress, and this save
            // is skipped.
            RegistryKey temp = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MruRegistryKeyName);
            if (temp?.GetValue("locker")?.ToString() == "1") return;

            // The whole key is deleted and rebuilt so that entries beyond the current list length
            // do not survive; false suppresses an error when the key is absent.
            Registry.CurrentUser.DeleteSubKey(MruRegistryKeyName, false);

            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(MruRegistryKeyName);
            if (key == null)
                throw new InvalidOperationException();

            // The lock is raised before writing and lowered in finally, so it returns to "0" even
            // when a write throws.
            key.SetValue("locker", "1", RegistryValueKind.String);
            try
            {
                // Only the open button's list is written, as MRU1 upward in menu order; the
                // recent-files menu is its mirror.
                for (int i = 0; i < this.tlStrpBtnOpen.DropDown.Items.Count; ++i)
                {
                    ToolStripItem menuItem = this.tlStrpBtnOpen.DropDown.Items[i];
                    key.SetValue("MRU" + (i + 1), menuItem.Tag, RegistryValueKind.String);
                }
            }
            finally
            {
                key.SetValue("locker", "0", RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Pushes file name to recent file list.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        private void PushFileNameToRecentFileList(string fileName)
        {
            // Any existing entry for the file is removed first, so a reopened file moves to the
            // top instead of appearing twice.
            this.RemoveFileNameFromRecentFileList(fileName);

            // New items get their text later from UpdateRecentFileListTitles.
            ToolStripItem menuItem = new ToolStripMenuItem();
            menuItem.Tag = fileName;
            menuItem.Click += this.OpenRecentFileMenuItem_Click;
            this.tlStrpBtnOpen.DropDown.Items.Insert(0, menuItem);

            ToolStripItem menuItem1 = new ToolStripMenuItem();
            menuItem1.Tag = fileName;
            menuItem1.Click += this.OpenRecentFileMenuItem_Click;
            this.tlStrpMnuItmRecentFiles.DropDown.Items.Insert(0, menuItem1);

            // Remove excessively mru items.
            while (this.tlStrpBtnOpen.DropDown.Items.Count > MaxMRUFilesCount)
            {
                // Trimming at index MaxMRUFilesCount drops the oldest entries from the bottom of
                // both lists.
                this.tlStrpBtnOpen.DropDown.Items.RemoveAt(MaxMRUFilesCount);
                this.tlStrpMnuItmRecentFiles.DropDown.Items.RemoveAt(MaxMRUFilesCount);
            }

            this.UpdateRecentFileListTitles();
        }

        /// <summary>
        /// Updates menu items with indices.
        /// </summary>
        private void UpdateRecentFileListTitles()
        {
            // Numbers items by position, starting at 1, and copies each text to the mirror item at
            // the same index, which requires both lists to have equal length.
            for (int i = 0; i < this.tlStrpBtnOpen.DropDown.Items.Count; ++i)
            {
				ToolStripItem menuItem = this.tlStrpBtnOpen.DropDown.Items[i];
                string fileName;
                if ((fileName = menuItem.Tag as string) != null)
                    menuItem.Text = string.Format(CultureInfo.CurrentCulture, "{0, 3} {1}", i + 1, fileName);

				ToolStripItem menuItem1 = this.tlStrpMnuItmRecentFiles.DropDown.Items[i];
				menuItem1.Text = menuItem.Text;
            }
        }

        private void RemoveFileNameFromRecentFileList(string fileName)
        {
            for (int i = 0; i < this.tlStrpBtnOpen.DropDown.Items.Count; ++i)
            {
                // Matching entries are removed from both lists at the same index, relying on the
                // lists staying aligned.
                if (this.tlStrpBtnOpen.DropDown.Items[i].Tag.Equals(fileName))
                {
                    this.tlStrpBtnOpen.DropDown.Items.RemoveAt(i);
                    this.tlStrpMnuItmRecentFiles.DropDown.Items.RemoveAt(i);
                }
            }

            this.UpdateRecentFileListTitles();
        }

        /// <summary>
        /// Executes the open document command.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        private void ExecuteOpenDocumentCommand(string fileName)
        {
            this.Log.Info(CultureInfo.CurrentCulture, Melrevio.CZGGenerator.Properties.Resources.MainForm_ExecuteOpenDocumentCommand_Открытие_конфигурации__0_____, fileName);
			// Three outcomes: a missing file is logged and reported, a file already open in the
			// project tree gets a warning, and anything else is opened.
			if (!File.Exists(fileName))
            {
                LogErrorAndNotifyUser(Log, string.Format(CultureInfo.CurrentCulture, Melrevio.CZGGenerator.Properties.Resources.MainForm_ExecuteOpenDocumentCommand_Ошибка_открытия_файла_конфигурации__0___файл_не_найден_, fileName));
            }
            else if (_projectTreeFrom.ConfigFileAlredyOpened(fileName))
            {
                Common.ShowWarning(Melrevio.CZGGenerator.Properties.Resources.ThisConfigAlreadyOpened);
            }
            else
            {
                // Snapshot of the output window's error count; any increase means errors were
                // reported while opening, e.g. 3 before and 5 after gives the "opened with errors"
                // path.
                int errorsCount = this.OutputForm.ErrorsCount;
                try
                {
                    ICzgDocument document = OpenDocument(fileName);

                    // Starts empty so that documents that are not CzgConfig2 count as having no
                    // protection version problems.
                    var protects = new CzgProtect2[0];
                    if ((document?.CzgConfig as CzgConfig2)?.CheckProtectsVersions(out protects) == false)
                    {
                        this.Log.Warn(Melrevio.CZGLib.Properties.Resources.ProtectVersionsInfo);
                        Common.ShowWarning(Melrevio.CZGLib.Properties.Resources.ProtectVersionsInfo + "." + "\n\n" + Melrevio.CZGGenerator.Properties.Resources.ConfigSaveBlocked);
                    }

                    if (this.OutputForm.ErrorsCount > errorsCount)
                    {
						this.Log.Info(CultureInfo.CurrentCulture, Melrevio.CZGGenerator.Properties.Resources.MainForm_ExecuteOpenDocumentCommand_Конфигурация__0__открыта_с_ошибками__см__выше__, fileName);
						System.Windows.Forms.MessageBox.Show(Melrevio.CZGGenerator.Properties.Resources.MainForm_ExecuteOpenDocumentCommand_Конфигурация_открыта_с_ошибки__Подробности_смотрите_в_окне_вывода_, Melrevio.CZGGenerator.Properties.Resources.MainForm_ExecuteOpenDocumentCommand_CZG_generator, MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.OutputForm.Show();
					}
                    else if (protects.IsEmpty())
                    {
                        this.Log.Info(CultureInfo.CurrentCulture, Melrevio.CZGGenerator.Properties.Resources.MainForm_ExecuteOpenDocumentCommand_Конфигурация__0__открыта_без_ошибок_, fileName);
                    }
                }
                catch (CzgVersionNotSupportedException ex)
                {
                    // An unsupported version is shown as information only and is not logged as an
                    // error.
                    Common.ShowInfo(ex.Message);
                }
                catch (Exception ex)
                {
					// CZG and LZG library exceptions are reported in full; any other exception
					// gets a composed generic explanation.
					string message = ex is CzgException || ex is LzgException 
						? ex.ToString() 
						: Melrevio.CZGGenerator.Properties.Resources.MainForm_ExecuteOpenDocumentCommand_ConfigurationWasNotOpenedBecauseError + " "
						  + Melrevio.CZGGenerator.Properties.Resources.MainFormPerhapsPatchLibrarySpecifyNotCorrect + " "
						  + Melrevio.CZGGenerator.Properties.Resources.MainForm_MoreDetailedErrorInformationIsAvailableInFile;
                    // While the form is closing, failures are not logged or shown.
                    if (!isClosing)
                    {
                        // The message is the format for both lines: the error line gets the
                        // exception message, or the generic opening error when that message is
                        // empty, and the trace line gets the stack trace.
                        this.Log.Error(CultureInfo.CurrentCulture, message, fileName, String.IsNullOrEmpty(ex.Message) ? Melrevio.Common.Properties.Resources.FileOpeningError : ex.Message);
                        this.Log.Trace(CultureInfo.CurrentCulture, message, fileName, ex.StackTrace);
                        System.Windows.Forms.MessageBox.Show(
							Melrevio.CZGGenerator.Properties.Resources.MainForm_ExecuteOpenDocumentCommand_Конфигурация_не_была_открыта_из_за_ошибок__Подробности_смотрите_в_окне_вывода_, Melrevio.CZGGenerator.Properties.Resources.MainForm_ExecuteOpenDocumentCommand_CZG_generator, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The output window is shown only if it still exists and has not been
                        // disposed.
                        if (this.OutputForm != null && !this.OutputForm.IsDisposed)
                            this.OutputForm.Show();
                    }
                }
            }
        }
        #endregion
    }
}
