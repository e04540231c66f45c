/*
 * Handles MainForm menu and toolbar commands for the selected terminal and for the application:
 * opening user administration, downloading firmware or configuration files from a terminal and
 * saving them locally, paging text for printing, collecting logs, saving and restoring settings,
 * toggling auto-test mode, building and importing offline archives, deleting terminals, COMTRADE
 * conversion and XML exports. Firmware and configuration saving each run in two steps. A click
 * handler fills a file list and starts a DownLoadFilesManager. Its completion handler then saves
 * the downloaded copies, clears the list and drops the manager. While the manager field is
 * non-null, a second click only shows a message. _terminalUserAdminInUse and _printLines are
 * likewise shared between the handlers that set them and the handlers that consume them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Crad.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.ARM.Forms2;
using Melrevio.ARM.Properties;
using Melrevio.ARMForms;
using Melrevio.ARMForms.TerminalUsersAdmin;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using static Melrevio.Common.Types;
using Melrevio.Common.ZIP;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.Export;
using Melrevio.CZGWpfPresentation;
using Melrevio.Licensing;
using Melrevio.UUtils;
using Ionic.Zip;
using NLog;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARM {
  /// <summary>
  /// Главная форма работы с устройствами
  /// </summary>
  public sealed partial class MainForm : Form, ISettingsSupport, ICommandSubscriber {

    /// <summary>
    /// Opens the user administration window for the selected terminal. _terminalUserAdminInUse
    /// allows only one such window at a time and is cleared by AclBufferOnFormClosed when the
    /// window closes.
    /// </summary>
    void toolStripMenuItemUserControl_Click(object sender, EventArgs e) {
      if (_terminalUserAdminInUse) {
        Melrevio.Common.Common.ShowWarning(Melrevio.ARM.Properties.Resources.MainForm_toolStripMenuItemUserControl_Click_Окно_администрирования_пользователей_уже_открыто_);
        return;
      }

      var terminal = CurrTreeSelTerminal as Terminal;
      if (terminal == null) {
        return;
      }

      // Refreshes the terminal's write-enable state before it is checked below, so the decision
      // uses current values.
      terminal.UpdateIsCurrentInterfaceDisabledAndWriteEnable();
      var oldConfigVersion = terminal.Config91?.CzgVersion <= (CZGVersion)"4.5.0.8";
      if (oldConfigVersion && !terminal.SetWriteEnable) {
        Melrevio.Common.Common.ShowInfo(Melrevio.ARM.Properties.Resources.UserAdministrationNotAvailable_ConnectNotServicePortCfg08AndDown);
        return;
      }

      ACLBufferForm aclBuffer = new ACLBufferForm(terminal);

      _terminalUserAdminInUse = true;
      aclBuffer.Show(this);
      // Removing the handler before adding it keeps TerminalWasLost from being subscribed twice to
      // the terminal-deletion event.
      ApplicationCore.BeforeDeleteTerminalHandler -= aclBuffer.TerminalWasLost;
      ApplicationCore.BeforeDeleteTerminalHandler += aclBuffer.TerminalWasLost;
      aclBuffer.FormClosed += AclBufferOnFormClosed;
    }

    private void AclBufferOnFormClosed(object sender, FormClosedEventArgs formClosedEventArgs) {
      _terminalUserAdminInUse = false;
    }

    void toolStripMenuItemSaveFirmware_Click(object sender, EventArgs e) {
      var terminal = CurrTreeSelTerminal as Terminal;
      if (terminal == null)
        return;

      Log.Info(ARM.Properties.Resources.MainForm_toolStripMenuItemSaveFirmware_Click_Started, terminal.GetCaption());

      var lzgFilePath = Path.Combine(terminal.HDD[0], Features.LzgFileName);
      var czgConfig = terminal.Config;
      var lzgVersion = czgConfig.LZGConfig.LZGVersion;

      // A non-null manager means a firmware download is still running. _firmwareFiles is only
      // emptied by the completion handler, so skipping this check would append a second set of
      // paths.
      if (_firmwareDownloadManager == null) {

        if (lzgVersion <= "3.6.0.1") {
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "MAIN.MAP"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "main.run"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "sh.exe"));
          _firmwareFiles.Add(lzgFilePath);
        }

        if (lzgVersion > "3.6.0.1" && lzgVersion <= "3.8.0.1") {
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "m.mnu"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "m.mvn"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "MAIN.MAP"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "main.run"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "sh.RTB"));
          _firmwareFiles.Add(lzgFilePath);
        }

        if (lzgVersion > "3.8.0.1" && lzgVersion <= "3.8.2.0") {
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "adc.bnm"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "LoadADC.run"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "m.mnu"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "m.mvn"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "MAIN.MAP"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "main.run"));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "sh.RTB"));
          _firmwareFiles.Add(lzgFilePath);
        }

        if (lzgVersion > "3.8.2.0") {
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], MainForm.CoreArhFile));
          _firmwareFiles.Add(Path.Combine(terminal.HDD[0], "sh.rtb"));
        }

        _firmwareDownloadManager = new DownLoadFilesManager(this._firmwareFiles.ToArray(), true);

        this._firmwareDownloadManager.LoadCompleteHandler += DownLoadFilesManager_LoadCompleteHandler;
        // Files land in FullTerminalFirmwareDir. The completion handler looks for the downloaded
        // copies in that same directory.
        this._firmwareDownloadManager.BeginLoad(terminal, terminal.FullTerminalFirmwareDir);

      } else
        Melrevio.Common.Common.ShowInfo(Melrevio.ARM.Properties.Resources.MainForm_toolStripMenuItemSaveFirmware_Click_AllreadyRunning);
    }

    void DownLoadFilesManager_LoadCompleteHandler(object sender, EventArgs e) {
      // The terminal is re-read from the current tree selection when loading completes, not taken
      // from the one that started the download. If nothing is selected, the shared state is reset
      // and nothing is archived.
      var terminal = CurrTreeSelTerminal as Terminal;
      if (terminal == null) {
        _firmwareFiles.Clear();
        _firmwareDownloadManager.LoadCompleteHandler -= DownLoadFilesManager_LoadCompleteHandler;
        _firmwareDownloadManager = null;
        return;
      }
      Log.Info(ARM.Properties.Resources.MainForm_DownLoadFilesManager_LoadCompleteHandler_ArchivingFirmware, terminal.GetCaption());

      // Maps each terminal-side path to the same file name in the local firmware directory. Only
      // files that actually arrived are kept, so files absent on the terminal are skipped
      // silently.
      var localPaths = _firmwareFiles.Select(x => Path.Combine(terminal.FullTerminalFirmwareDir, Path.GetFileName(x))).Where(File.Exists).ToList();
      var saveFileDialog = new SaveFileDialog {
        Filter = ARM.Properties.Resources.MainForm_DownLoadFilesManager_LoadCompleteHandler_zip,
        FileName = @"firmware.zip"
      };

      // Cancelling the dialog skips archiving, but the shared state is still reset below.
      if (saveFileDialog.ShowDialog()== DialogResult.OK) {
        try {
          using (var zip = new ZipPacker(saveFileDialog.FileName)) {
            zip.AddFiles(localPaths).Zip();
          }
          Log.Info(ARM.Properties.Resources.MainForm_DownLoadFilesManager_LoadCompleteHandler_FirmwareSaved,
            terminal.GetCaption());
        } catch (Exception exc) {
          Log.Error(ARM.Properties.Resources.MainForm_DownLoadFilesManager_LoadCompleteHandler_ErrorArchiving, exc.Message);
          Melrevio.Common.Common.ShowError(ARM.Properties.Resources.MainForm_DownLoadFilesManager_LoadCompleteHandler_ErrorArchiving,
            exc.Message.TrimEnd(Environment.NewLine.ToCharArray()));
        }
      }

      // Resetting the list and the manager is what allows the next firmware save to start.
      _firmwareFiles.Clear();
      _firmwareDownloadManager.LoadCompleteHandler -= DownLoadFilesManager_LoadCompleteHandler;
      _firmwareDownloadManager = null;
    }

    void toolStripMenuItemSaveConfig_Click(object sender, EventArgs e) {
      var terminal = CurrTreeSelTerminal as Terminal;
      if (terminal == null)
        return;

      Log.Info(ARM.Properties.Resources.MainForm_toolStripMenuItemSaveConfig_Click_Started, terminal.GetCaption());

      var lzgFilePath = Path.Combine(terminal.HDD[0], Path.GetFileNameWithoutExtension(terminal.TerminalInfo.CZG_NAME_));

      // Uses the same "already running" message as the firmware save, but a separate manager and
      // list, so a config and a firmware download can run at the same time.
      if (_configDownloadFileManager == null) {

        if (terminal.Config.LZGConfig.LZGVersion > "3.8.2.0") {
          _configFiles.Add(lzgFilePath + Features.ArhFileExtension);
        } else {
          _configFiles.Add(lzgFilePath + Features.CzgFileExtension);
          _configFiles.Add(lzgFilePath + Features.XmlFileExtension);
          _configFiles.Add(lzgFilePath + Features.DzgFileExtension);
          _configFiles.Add(lzgFilePath + ".8");
          _configFiles.Add(lzgFilePath + ".log");
        }

        _configDownloadFileManager = new DownLoadFilesManager(this._configFiles.ToArray(), true);

        this._configDownloadFileManager.LoadCompleteHandler += ConfigDownLoadFilesManager_LoadCompleteHandler;
        this._configDownloadFileManager.BeginLoad(terminal, terminal.FullTerminalConfigBackupDir);

      } else
        Melrevio.Common.Common.ShowInfo(Melrevio.ARM.Properties.Resources.MainForm_toolStripMenuItemSaveFirmware_Click_AllreadyRunning);
    }

    /// <summary>
    /// Completes a configuration download. If an archive file arrived, it is copied out as-is;
    /// otherwise the downloaded files are zipped. In every path that leaves normally, the list and
    /// manager are reset at the end.
    /// </summary>
    void ConfigDownLoadFilesManager_LoadCompleteHandler(object sender, EventArgs e) {
      var terminal = CurrTreeSelTerminal as Terminal;
      if (terminal == null) {
        _configFiles.Clear();
        _configDownloadFileManager.LoadCompleteHandler -= ConfigDownLoadFilesManager_LoadCompleteHandler;
        _configDownloadFileManager = null;
        return;
      }

      var localPaths = _configFiles.Select(x => Path.Combine(terminal.FullTerminalConfigBackupDir, Path.GetFileName(x))).Where(File.Exists).ToList();
      var saveFileDialog = new SaveFileDialog();

      // The first downloaded file with the archive extension selects the copy branch over the zip
      // branch.
      var arhFilePath = localPaths.FirstOrDefault(x => x.EndsWith(Features.ArhFileExtension));

      if (arhFilePath != null) {
        saveFileDialog.Filter = ARM.Properties.Resources.MainForm_ConfigDownLoadFilesManager_LoadCompleteHandler_arhfileFilter;
        saveFileDialog.FileName = Path.GetFileNameWithoutExtension(arhFilePath);
        if (saveFileDialog.ShowDialog() == DialogResult.OK) {
          try {
            // The third argument lets the copy overwrite an existing file at the chosen
            // destination.
            File.Copy(arhFilePath, saveFileDialog.FileName, true);
            Log.Info(ARM.Properties.Resources.MainForm_ConfigDownLoadFilesManager_LoadCompleteHandler_ConfigSaved,
              terminal.GetCaption());
          } catch (Exception) {
            // On a copy failure, the state is reset before rethrowing, so the exception still
            // propagates but a later config save can start.
            _configFiles.Clear();
            _configDownloadFileManager.LoadCompleteHandler -= ConfigDownLoadFilesManager_LoadCompleteHandler;
            _configDownloadFileManager = null;
            throw;
          }
        }
      } else {
        saveFileDialog.Filter = ARM.Properties.Resources.MainForm_DownLoadFilesManager_LoadCompleteHandler_zip;
        saveFileDialog.FileName = @"config.zip";
        // Zipping also requires at least one downloaded file, so an empty download produces no
        // archive. The firmware handler has no such count check.
        if (saveFileDialog.ShowDialog() == DialogResult.OK && localPaths.Count > 0) {
          try {
            using (var zip = new ZipPacker(saveFileDialog.FileName)) {
              zip.AddFiles(localPaths).Zip();
            }
            Log.Info(
              ARM.Properties.Resources.MainForm_ConfigDownLoadFilesManager_LoadCompleteHandler_ConfigSaved, terminal.GetCaption());
          } catch (Exception exc) {
            // An archiving error is logged and shown to the user.
            Log.Error(ARM.Properties.Resources.MainForm_DownLoadFilesManager_LoadCompleteHandler_ErrorArchiving +
              exc.Message);
            Melrevio.Common.Common.ShowError(ARM.Properties.Resources.MainForm_DownLoadFilesManager_LoadCompleteHandler_ErrorArchiving,
              exc.Message.TrimEnd(Environment.NewLine.ToCharArray()));
          }
        }
      }
      // Resetting the list and the manager is what allows the next configuration save to start.
      _configFiles.Clear();
      _configDownloadFileManager.LoadCompleteHandler -= ConfigDownLoadFilesManager_LoadCompleteHandler;
      _configDownloadFileManager = null;
    }

    /// <summary>
    /// Splits print lines longer than 125 characters. The first 125 characters stay in place, and
    /// the remainder is held back until the run of equal-length lines ends. Example: lengths [130,
    /// 130, 10] give A(125), B(125), A's 5, B's 5, then C(10). A remainder is not split again, so a
    /// 300-character line leaves a 175-character tail.
    /// </summary>
    private List<string> RebuildPrintLines(List<string> printLines) {
      var checkSize = 0;
      var nextLines = new List<string>();
      var result = new List<string>();
      for (var i = 0; i < printLines.Count; i++) {
        // A change in line length ends the current block and flushes its held-back remainders
        // ahead of the new line.
        if (checkSize != printLines[i].Length) {
          result.AddRange(nextLines);
          nextLines.Clear();
        }
        checkSize = printLines[i].Length;
        if (printLines[i].Length > 125) {
          var oneString = printLines[i].Substring(0, 125);
          result.Add(oneString);
          oneString = printLines[i].Substring(125, printLines[i].Length - 125);
          nextLines.Add(oneString);
        } else {
          result.Add(printLines[i]);
        }
      }
      result.AddRange(nextLines);
      return result;
    }

    /// <summary>
    /// Prints one page by consuming _printLines from the front. The list is drained across
    /// successive calls, and HasMorePages stays true until it is empty. Drawing stops once y comes
    /// within 20 pixels of the bottom margin.
    /// </summary>
    private void printDocument_PrintPage(object sender, PrintPageEventArgs e) {
      var y = e.MarginBounds.Top;
      while (_printLines.Count > 0 && y < e.MarginBounds.Bottom - 20) {
        // An empty line adds an extra 20-pixel gap, because measuring an empty string gives little
        // or no height.
        if (String.IsNullOrEmpty(_printLines[0])) {
          y += 20;
        }
        using (var font = new Font("Courier New", 9)) {
          // Measuring with the margin width as the limit makes the returned height cover text that
          // wraps inside the margins. y then advances by that height.
          var s1 = e.Graphics.MeasureString(_printLines[0], font, e.MarginBounds.Width);
          e.Graphics.DrawString(_printLines[0], font, Brushes.Black,
              new RectangleF(e.MarginBounds.Left, y, s1.Width, s1.Height));
          y += (int)Math.Round(s1.Height);
          _printLines.RemoveAt(0);
        }
      }
      e.HasMorePages = _printLines.Count > 0;
    }

    /// <summary>
    /// Collects log files for every E3 terminal. Progress is reported through
    /// OnArchProgressHandler, which is attached before GetLogFiles starts.
    /// </summary>
    private void toolStripMenuItemGetLogs_Click(object sender, EventArgs e) {
      var archMaker = new AppLogsMaker();
      foreach (var terminal in ApplicationCore.Terminals.E3TerminalsArray()) {
        archMaker.AddTerminal(terminal);
      }
      archMaker.ArchProgressHandler -= OnArchProgressHandler;
      archMaker.ArchProgressHandler += OnArchProgressHandler;
      archMaker.GetLogFiles();
    }

    private void toolStripMenuItemSaveOptions_Click(object sender, EventArgs e) {
      using (
        var saveFileDialog = new SaveFileDialog {
          Filter = Melrevio.ARM.Properties.Resources.DialogFilterConfig,
          CheckFileExists = false
          ,
          CheckPathExists = false
        }) {
        // OpenSaveDialogFileOk is attached so the dialog's confirmation goes through the shared
        // common handler.
        saveFileDialog.FileOk += Melrevio.Common.Common.OpenSaveDialogFileOk;
        saveFileDialog.FileName = @"ArmSettings";
        if (saveFileDialog.ShowDialog() == DialogResult.OK) {
          ArmSettings.SaveTo(saveFileDialog.FileName);
        }
      }
    }

    private void toolStripMenuItemLoadOptions_Click(object sender, EventArgs e) {
      using (var openFileDialog = new OpenFileDialog { Filter = Melrevio.ARM.Properties.Resources.DialogFilterConfig }) {
        if (openFileDialog.ShowDialog() != DialogResult.OK)
          return;
        // The information message is shown only when Restore reports success.
        if (ArmSettings.Restore(openFileDialog.FileName)) {
          Melrevio.Common.Common.ShowInfo(
            Melrevio.ARM.Properties.Resources.MainForm_toolStripMenuItemLoadOptions_Click_Настройки_будут_применены_после_перезапуска_программы_);
        }
      }
    }

    /// <summary>
    /// Toggles auto-test mode. The completion handler is attached first so the result of
    /// ChangeAutoTestMode is reflected in the status label and menu check.
    /// </summary>
    void toolStripMenuItemTestMode_Click(object sender, EventArgs e) {
      var terminal = CurrTreeSelTerminal as Terminal;
      if (terminal?.AutoTestController == null) {
        return;
      }

      terminal.AutoTestController.AutoTestModeCompleteHandler += this.TerminalOnAutoTestModeCompleteHandler;
      terminal.AutoTestController.ChangeAutoTestMode();
    }

    /// <summary>
    /// Updates the indicator and menu check from the terminal's mode only when the completing
    /// controller belongs to the currently selected terminal, and only then unsubscribes. In any
    /// other case both are reset to off, and the handler stays attached to that controller.
    /// </summary>
    private void TerminalOnAutoTestModeCompleteHandler(object sender, AutoTestModeCompleteEventArgs autoTestModeCompleteEventArgs) {
      var terminal = CurrTreeSelTerminal as Terminal;
      if (terminal != null) {
        var controller = (sender as AutoTestModeController);
        if (controller?.Terminal == terminal) {
          terminal.AutoTestController.AutoTestModeCompleteHandler -= this.TerminalOnAutoTestModeCompleteHandler;
          this.toolStripStatusLabelAutoTestMode.Visible = terminal.AutoTestMode;
          this.toolStripMenuItemTestMode.Checked = terminal.AutoTestMode;
          return;
        }
      }
      this.toolStripStatusLabelAutoTestMode.Visible = false;
      this.toolStripMenuItemTestMode.Checked = false;
    }

    /// <summary>
    /// Clears the previous selection before a node collapses. For nodes of E1 terminals, it also
    /// resets the node and selected image to index 0.
    /// </summary>
    private void treeViewTerminalMenu_BeforeCollapse(object sender, TreeViewCancelEventArgs e) {
      treeViewTerminalMenu_ClearPreviousSelection(sender, e);

      var armMenuInfo = e.Node.Tag as ARMMenuInfo;

      if (armMenuInfo != null && armMenuInfo.Terminal is TerminalE1) {
        e.Node.ImageIndex = e.Node.SelectedImageIndex = 0;
      }
    }

    void toolStripMenuItemDocuments_Click(object sender, EventArgs e) {
      // Opens the message document form in all-modes view for the selected terminal.
      OpenForm(CurrTreeSelTerminal, new ARMMenuInfo(new XmlForm(string.Empty, TerminalForm.TassMessageForm.ToString()), FormMode.All, CurrTreeSelTerminal));
    }

    /// <summary>
    /// Writes a Modbus parameter report for the selected terminal's configuration to an XML file
    /// the user chooses.
    /// </summary>
    private void MenuItemExportModbusXml_Click(object sender, EventArgs e) {
      var terminal = m_CurrTreeSelTerminal as Terminal;

      if (terminal == null) {
        return;
      }
      var sfd = new SaveFileDialog {
        FileName = terminal.GetCaption() + "_modbus",
        Filter = ARM.Properties.Resources.DialogFilerXML
      };
      sfd.FileOk -= Melrevio.Common.Common.OpenSaveDialogFileOk;
      sfd.FileOk += Melrevio.Common.Common.OpenSaveDialogFileOk;

      try {
        // A terminal without a configuration ends the command silently after the dialog.
        if (sfd.ShowDialog() != DialogResult.OK || terminal.Config == null) {
          return;
        }

        var doc = new CzgServices.Reports.ModbusReportXml().CreateReport(terminal.Config);

        string newXmlFile = sfd.FileName;

        //провека на длину пути к файлу
        if (newXmlFile.Length > 259) {
          Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.ExplorerDirPathTooLong + " {0} ", newXmlFile);

          return;
        }

        doc.Save(newXmlFile);
        Log.Info(ARM.Properties.Resources.Melrevio_ARM_GeneratedModbusParameterXmlFile, terminal.GetCaption());
      } catch (Exception ex) {
        Melrevio.Common.Common.ShowError(ARMLib.Properties.Resources.ADCServiceForm_ErrorSavingFile + ex.Message, "");

        // After any failure, a file that may be partly written is deleted. A failed deletion is
        // only logged as a warning.
        try {
          if (File.Exists(sfd.FileName))
            File.Delete(sfd.FileName);
        }
        catch (Exception) {
          Log.Warn(Melrevio.Common.Properties.Resources.FileDeletionError, sfd.FileName);
        }
      }
    }

    /// <summary>
    /// Builds an offline archive for an online terminal with a loaded configuration. Only one
    /// archive may be in progress, as tracked by filesToSendArchMaker.
    /// </summary>
    private void ToolStripMenuItemMakeOfflineArchiv_Click(object sender, EventArgs e) {
      var terminal = m_CurrTreeSelTerminal as Terminal;
      if ((terminal == null) || (terminal.WorkMode != TerminalWorkMode.Online) || (terminal.Config == null)) {
        return;
      }

      if (filesToSendArchMaker != null && filesToSendArchMaker.InProcess) {
        Melrevio.Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.Melrevio_ARM_ReportStr55);
        return;
      }

      string buf = terminal.GetCaption();
      // Double quotes and '#' in the caption are replaced by underscores so the suggested file
      // name is usable.
      buf = buf.Replace(@"""", "_").Replace("#", "_");
      var dialog = new SaveFileDialog {
        FileName = buf,
        Filter = Features.StringZipFilter
      };
      dialog.FileOk += Melrevio.Common.Common.OpenSaveDialogFileOk;
      if (dialog.ShowDialog() != DialogResult.OK)
        return;
      var reportSettingsFile = GetReportSettingsFileName(terminal);
      // Report generation starts only when none is already pending for this terminal.
      if (terminal.ReportWaitObject == null)
        BeginReportGenerating(terminal, reportSettingsFile, false, false);
      // The background task blocks until ReportWaitObjectIsNullEvent is signalled, so the archive
      // is built only after report generation has finished, without blocking the UI thread.
      Task.Factory.StartNew(() => {
        terminal.ReportWaitObjectIsNullEvent.Wait();
        new FilesOfflineArchMaker(terminal, dialog.FileName, reportSettingsFile).Make();
      });
    }

    private void ToolStripMenuItemOpenOfflineArchiv_Click(object sender, EventArgs e) {
      using (
        var dialog = new OpenFileDialog {
          Filter = Features.StringZipFilter
        }) {
        if (dialog.ShowDialog() != DialogResult.OK)
          return;
        // Extracts offline terminal directories from the chosen zip. A null or empty result means
        // there is nothing to load.
        var dirs = Core.ImportOfflineTerminalsFromZip(dialog.FileName);
        if (dirs == null || !dirs.Any()) {
          return;
        }
        // Loads each extracted terminal on a background thread. Its UI culture is set to the
        // configured language, so text produced on that thread matches the application language.
        var th = new Thread(() => {
          foreach (var offlineDir in dirs) {
            ApplicationCore.LoadOffline(offlineDir, true, false);
          }
        })
        {
          IsBackground = true,
          CurrentUICulture = CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString())
        };
        th.Start();
      }
    }

    /// <summary>
    /// Sizes the info label to the form width minus 70 minus the progress bar width, capped at 524.
    /// Example: a width of 800 with a 100-pixel bar gives 630, so 524 is used; a width of 600 gives
    /// 430.
    /// </summary>
    private void MainForm_ResizeEnd(object sender, EventArgs e) {
      if ((this.Width - 70 - this.toolStripProgressBar.Width) < 524) {
        this.toolStripStatusLabelInfo.Size = new Size((this.Width - 70 - this.toolStripProgressBar.Width), this.toolStripStatusLabelInfo.Size.Height);
      } else {
        this.toolStripStatusLabelInfo.Size = new Size(524, this.toolStripStatusLabelInfo.Size.Height);
      }
    }


    private void tsStripMenuDeleteTerminal_Click(object sender, EventArgs e) {
      var terminal = m_CurrTreeSelTerminal as Terminal;
      if (terminal == null) {
        return;
      }
      // After confirmation, the terminal's forms are closed first, then it is removed from
      // ApplicationCore, and finally the folder holding its local CZG file is deleted recursively.
      if (Melrevio.Common.Common.ShowInfoYesNoWarning(Melrevio.ARM.Properties.Resources.DeleteTerminalRequest) == DialogResult.Yes) {
        _forms.CloseByTerminal(terminal);
        ApplicationCore.DeleteTerminal(terminal);
        Melrevio.Common.Common.DeleteRecursiveFolder(Path.GetDirectoryName(terminal.FullLocalCzgName), true);
      }
    }

    private void toolStripButtonConvertComtrade_Click(object sender, EventArgs e) {
      using (var form = new OscRecordsForm2(CurrentSettingsProfile)) {
        // The button stays disabled until the form raises CancelOrEndConvertOscillHandler.
        // Removing the handler before adding it avoids a double subscription.
        toolStripButtonConvertComtrade.Enabled = false;
        form.CancelOrEndConvertOscillHandler -= oscRecord_CanсelOrEndConvertOscillHandler;
        form.CancelOrEndConvertOscillHandler += oscRecord_CanсelOrEndConvertOscillHandler;
        // Starts conversion by calling the form's convert handler directly with null arguments.
        // The form is disposed when the using block ends.
        form.toolStripButtonConvert_Click(null, null);
      }
    }

    private void oscRecord_CanсelOrEndConvertOscillHandler(object sender, EventArgs e) {
      // Re-enables the button through InvokeControlAction on the form.
      this.InvokeControlAction<MainForm>(() => {
        toolStripButtonConvertComtrade.Enabled = true;
      });
    }

    /// <summary>
    /// Returns the widest preferred width of any item's text, measured with a temporary Label. The
    /// result is 0 for an empty combo box.
    /// </summary>
    private static int PreferredDropDownWidth(ComboBox myCombo) {
      int maxwidth = 0;
      int temp = 0;
      Label label1 = new Label();
      foreach (var obj in myCombo.Items) {
        label1.Text = obj.ToString();
        temp = label1.PreferredWidth;
        if (temp > maxwidth) {
          maxwidth = temp;
        }
      }
      label1.Dispose();
      return maxwidth;
    }

    private void UpdateToolStripCBSettingsGroup() {
      var czg = (CurrTreeSelTerminal as Terminal)?.Config91;

      if (czg == null) {
        return;
      }

      // Shows the name of the active setting group, indexed by ActiveSettingsIndex. Terminals
      // without Config91 leave the label unchanged.
      toolStripActiveSettingGroup.Text = string.Format(Melrevio.ARM.Properties.Resources.MainForm_SettingGroup, czg.SettingSuiteList[czg.SettingSuiteList.ActiveSettingsIndex].Name);
    }

    private void exportToXmlToolStripMenuItem_Click(object sender, EventArgs e) {
      var terminal = CurrTreeSelTerminal as Terminal;
      if (terminal == null) {
        return;
      }

      var sfd = new SaveFileDialog() {
        Filter = @"XML|*.xml",
        FileName = Path.GetFileNameWithoutExtension(terminal.Config.FileName)
      };

      if (sfd.ShowDialog() != DialogResult.OK) {
        return;
      }

      try {
        // Config91 configurations go through ExportXml; all others export Config81 through
        // ExportXml100.
        if (terminal.Config91 != null) {
          ExportXml.Save(terminal.Config91, sfd.FileName);
        } else {
          ExportXml100.Save(terminal.Config81, sfd.FileName);
        }
        MessageBox.Show(Melrevio.ARM.Properties.Resources.MainForm_exportSettingsToolStripMenuItem_Click_Уставки_успешно_экспортированы);
      }
      catch (Exception exception) {
        // Export errors are logged and shown in an error box instead of propagating.
        Log.Error(CultureInfo.CurrentCulture, exception.Message);
        ArmMessageBox.Show(string.Format(CultureInfo.CurrentCulture, Melrevio.ARM.Properties.Resources.MainForm_exportToXmlToolStripMenuItem_Click_Ошибка_экспорта, exception.Message), Melrevio.ARM.Properties.Resources.ADCSettingUC_ValidateCoefValues_Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
  }
}
