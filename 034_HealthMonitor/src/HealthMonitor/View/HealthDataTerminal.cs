/*
 * Keeps one terminal's view data and, on each payload tick, refreshes its status bar and pulls new
 * oscillograms from the device to local folders. PayloadAction reads status signals first, then
 * calls DownloadOscill, which starts at most one background pass per configured period; the pass
 * takes the T200 or the TerminalMini path by terminal type. Each path lists the terminal's
 * oscillograms and moves already downloaded files whose target folder has changed. Any other entry
 * is downloaded, renamed into place, optionally mailed, and recorded in
 * LineSettings.DownloadedOscillograms and OscStatistic. Progress and errors go through OscLogging,
 * and IsDownloadOscillProgress and _lastDownloadOscillDateTime carry state from one tick to the
 * next.
 */
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Linq;
using System.Windows;
using Arm4.Model;
using Arm4.View;
using Arm4.View.Mini;
using Cfg.Modbus;
using Melrevio.ConvertToComtrade;
using HealthMonitor.Model;

namespace HealthMonitor.View
{
  /// <summary>Данные терминала, отображаемые в View</summary>
  internal class HealthDataTerminal : DataTerminal
  {
    #region Properties, indexers

    /// <summary>Выполняется загрузка осциллограмм</summary>
    public bool IsDownloadOscillProgress
    {
      get { return this._isDownloadOscillProgress; }
      set
      {
        // The setter is called from the download task as well as from the view side.
        this._isDownloadOscillProgress = value;
        this.OnPropertyChanged("IsDownloadOscillProgress");
        // StatusDownloadOscill is computed from this flag and has no setter of its own, so its
        // change is announced here too.
        this.OnPropertyChanged("StatusDownloadOscill");
      }
    }

    /// <summary>
    /// Filled from a T200's status memory by UpdateTerminalState, and cleared whenever the terminal
    /// is not connected, a read fails or the terminal begins disconnecting.
    /// </summary>
    public StatesBarViewModel StatesBar { get; private set; }

    /// <summary>View model списка осциллограмм Т200</summary>
    public OscListViewModelBase OscListViewModel { get; private set; }

    /// <summary>
    /// List used on the TerminalMini path, while OscListViewModel serves the T200 path.
    /// </summary>
    public OscListMiniViewModelBase OscListMiniViewModel { get; private set; }
    /// <summary>View model статистики осцилллоrpамм</summary>
    public OscStatisticViewModel OscStatistic { get; private set; }

    /// <summary>
    /// Collects download messages for the view and forwards them to the task log.
    /// </summary>
    public OscLogging OscLogging { get; private set; }

    /// <summary>
    /// All three conditions must hold, and none of them raises a change for this property, so
    /// Update re-announces it on every call.
    /// </summary>
    public bool OscStatisticVisible => this.State.IsConnected
      && this.LineSettings.OscillSettings.OscLoadEnable
      && HealthMonitorUserSettings.Inst.OscStatisticVisible;

    /// <summary>
    /// Text shown for the download state, switching between the progress and waiting resources.
    /// </summary>
    public string StatusDownloadOscill => this.IsDownloadOscillProgress ? Cfg.Properties.Resources.progress : Cfg.Properties.Resources.waiting;

    #endregion

    #region Construct

    /// <summary>Данные терминала, отображаемые в View</summary>
    /// <param name="healthListTerminal">Present.VM</param>
    /// <param name="lineSettings">Настройки терминала</param>
    public HealthDataTerminal(HealthListTerminal healthListTerminal, LineSettings lineSettings) : base(lineSettings)
    {
      // OscStatistic is built before OscLogging, because logging callbacks read Owner.OscStatistic
      // to refresh the error state.
      this._owner = healthListTerminal;
      this.StatesBar = new StatesBarViewModel();
      this.OscListViewModel = new OscListViewModelBase();
      this.OscListMiniViewModel = new OscListMiniViewModelBase();
      this.OscStatistic = new OscStatisticViewModel(this);
      this.OscLogging = new OscLogging(this);
    }

    #endregion
    #region Events
    #endregion
    #region Commands
    #endregion

    #region Actions

    /// <summary>
    /// The base handler runs first, then the owning list recomputes whether any terminal is active.
    /// Only settled transitions are written to the task log.
    /// </summary>
    protected override void ChangedStateTerminalAction(ConnectedTerminalState oldState, ConnectedTerminalState newState)
    {
      base.ChangedStateTerminalAction(oldState, newState);
      this._owner.UpdateHasActiveTerminals();
      // For example, a change from Connected to Disconnecting gives "Connected -> Disconnecting",
      // using the enum member names.
      var str = $"{oldState} -> {newState}";
      switch (newState)
      {
        case ConnectedTerminalState.QueueСonnection:
        case ConnectedTerminalState.Connecteding:
        case ConnectedTerminalState.ErrorLoad:
        case ConnectedTerminalState.Reconnecting:
        case ConnectedTerminalState.Autorization:
          break;
        case ConnectedTerminalState.Disconnected:
          this.WriteInfoInTaskLog(Cfg.Properties.Resources.TerminalDisconnected, str);
          break;
        case ConnectedTerminalState.Connected:
          this.WriteInfoInTaskLog(Cfg.Properties.Resources.TerminalConnected, str);
          break;
        // A lost connection is logged only when it ends an established session, so losses reported
        // while still connecting or reconnecting add no entries.
        case ConnectedTerminalState.LostConncetion:
          if (oldState == ConnectedTerminalState.Connected)
            this.WriteInfoInTaskLog(Cfg.Properties.Resources.LostConncetion, str);
          break;
        case ConnectedTerminalState.Disconnecting:
          this.WriteInfoInTaskLog(Cfg.Properties.Resources.TerminalDisconnecting, str);
          // The status bar is emptied here so it shows no values from the session being closed.
          this.StatesBar?.Clear();
          break;
      }
    }

    /// <summary>
    /// Status signals are refreshed on every tick. A download is only attempted when loading is
    /// enabled and the terminal is connected, and DownloadOscill applies its own throttle on top of
    /// this.
    /// </summary>
    protected override void PayloadAction()
    {
      this.UpdateTerminalState();
      if (this.LineSettings.OscillSettings.OscLoadEnable
          && this.HasConnected)
        this.DownloadOscill();
    }

    /// <summary>
    /// After the base refresh, the visibility flag, the statistic's log state and the owner's
    /// auto-download summary are brought up to date.
    /// </summary>
    public override void Update()
    {
      base.Update();
      this.OnPropertyChanged("OscStatisticVisible");
      this.OscStatistic?.UpdateHasLog();
      this._owner.UpdateHasTerminalAutoOscillEnabled();
    }

    /// <summary>
    /// Only a T200 has a status bar. Both memory reads must succeed before UpdateState runs. If
    /// either read fails, the bar is cleared and an error is logged, so a partial read never mixes
    /// with old values.
    /// </summary>
    private void UpdateTerminalState()
    {
      if (this.Terminal is T200 t200)
      {
        if (!this.HasConnected)
        {
          this.StatesBar.Clear();
          return;
        }

        if (!this.StatesBar.ReadMemoryPsw(t200, out var pswValues))
        {
          this.StatesBar.Clear();
          this.WriteErrorInTaskLog(Cfg.Properties.Resources.ErrorReadingterminalStatusSignals);
          return;
        }
        if (!this.StatesBar.ReadMemoryDspStates(t200, out var dspStates))
        {
          this.StatesBar.Clear();
          this.WriteErrorInTaskLog(Cfg.Properties.Resources.ErrorReadingterminalStatusSignals);
          return;
        }

        this.StatesBar.UpdateState(t200, pswValues, dspStates);
      }
    }


    /// <summary>
    /// A pass is skipped while one is running or before the period has elapsed since the last
    /// start. For example, with a period of 60000 ms and a last start at 10:00:00, a tick at
    /// 10:00:30 gives 10:01:00 &gt; now and returns. ResetOscillDateTime sets the time to MinValue
    /// so the next tick passes.
    /// </summary>
    private void DownloadOscill()
    {
      if (!this.HasConnected
          || this.IsDownloadOscillProgress
          || this._lastDownloadOscillDateTime.AddMilliseconds(this.LineSettings.OscillSettings.OscLoadUpdatesPeriod)
          > DateTime.Now)
        return;


      // The pass runs inside the task started by this utility call. The progress flag and the
      // timestamp are therefore set inside the task, not before the check above.
      Arm4.Model.Utility.StartNewTaskWithSaveCulture(() =>
      {
        this.IsDownloadOscillProgress = true;
        // The period is measured from the start of a pass, so a long pass can be followed by the
        // next one almost at once.
        this._lastDownloadOscillDateTime = DateTime.Now;
        try
        {
          // A terminal matching neither type does nothing, but the finally block still clears the
          // progress flag.
          if (this.Terminal is T200 t200)
            this.DownloadOscillT200(t200);

          if (this.Terminal is TerminalMini terminalMini)
            this.DownloadOscillTerminalMini(terminalMini);
        }
        catch (NotEnoughSpaceDiskException e)
        {
          this.OscLogging?.Add(Cfg.Properties.Resources.ErrorDownloadedOscillograms, e);
          Arm4.Model.Logging.ErrorVisible($"{Cfg.Properties.Resources.ErrorDownloadedOscillograms} : {e.Message}", e);
        }
        catch (Exception e)
        {
          this.OscLogging?.Add(Cfg.Properties.Resources.ErrorDownloadedOscillograms, e);
        }
        finally
        {
          // This runs on every exit path, so a failed pass still refreshes the error indicator and
          // frees the flag for the next period.
          this.OscStatistic.UpdateIsError();
          this.IsDownloadOscillProgress = false;
        }
      });
    }

    /// <summary>
    /// Lists the terminal's oscillograms, syncs the statistic with that list, then walks it from
    /// the last index down to zero, reusing, moving or downloading each entry.
    /// </summary>
    private void DownloadOscillT200(T200 t200)
    {
      this.OscLogging.Add(Cfg.Properties.Resources.RequestOscillograms, OscLoggingMsgType.Default);
      this.OscListViewModel.UpdateOscList(t200, false);
      this.OscLogging.Add(string.Format(Cfg.Properties.Resources.DetectedOscillogramTerminal, this.OscListViewModel.Oscills.Count), OscLoggingMsgType.Default);


      // The statistic is refreshed with the terminal's current file infos before any file is
      // handled, so counts reflect the listing even if the loop stops early.
      this.OscStatistic.CheckExistDownloadedFile();
      this.OscStatistic.SetTerminalFileInfoList(this.OscListViewModel.Oscills.Select(item => item.FileInfo).ToList());
      this.OscStatistic.Update();

      for (var i = this.OscListViewModel.Oscills.Count - 1; i >= 0; i--)
      {
        //Загрузка осц осуществляется на отдельном потоке и пользователь получ возможность удалять  осц.
        // Из-за этого коллекция меняется, что повлекает exception при след итерации
        if (i >= this.OscListViewModel.Oscills.Count)
          return;

        var oscill = this.OscListViewModel.Oscills[i];

        // The target folder depends on the oscillogram's date and the terminal description, and it
        // is created if it does not exist.
        var folderPath = HealthMonitorUserSettings.Inst.OscillFolderSettings
          .GetPath(oscill.Date, this.Terminal.Connection.Description);
        if (!Directory.Exists(folderPath))
          Directory.CreateDirectory(folderPath);

        // Earlier downloads are matched by FileInfo equality; null means this oscillogram has no
        // record.
        var downloadedOscillPath = this
          .LineSettings
          .DownloadedOscillograms
          .Items
          .FirstOrDefault(item => item.FileInfo.Equals(oscill.FileInfo));

        // A record is reused only when every file still exists and the naming format is unchanged.
        // The "== true" makes a null record fall through to a fresh download, so files follow the
        // current naming format.
        if ((downloadedOscillPath?.ExistsAllFiles() == true)
            && (downloadedOscillPath.OscNameFormat == this.LineSettings.OscillSettings.OscNameFormat))
        {
          // When the folder setting has changed, every file is copied first, each after a
          // free-space check. A full disk therefore stops the move before any original is deleted.
          if (!downloadedOscillPath.FolderPath.Equals(folderPath))
          {
            this.OscLogging.Add(
              string.Format(Cfg.Properties.Resources.OscillogramDownloadedToOldPath, oscill.AFileName,
                downloadedOscillPath.FolderPath, folderPath), OscLoggingMsgType.Extended);
            foreach (var fileName in downloadedOscillPath.ComtradeFiles)
            {
              if (!Utility.CheckFreeSpaceForMoveFile(fileName, folderPath))
                throw new NotEnoughSpaceDiskException(Path.GetPathRoot(folderPath));
              Utility.CopyFileToFolder(fileName, folderPath);
            }

            // A snapshot is needed because ComtradeFiles is cleared and refilled below. For
            // example, D:\A\x.cfg moved to folder E:\B is recorded as E:\B\x.cfg.
            var oldComtradeFiles = downloadedOscillPath.ComtradeFiles.ToList();
            downloadedOscillPath.ComtradeFiles.Clear();
            foreach (var fileName in oldComtradeFiles)
            {
              downloadedOscillPath.ComtradeFiles.Add(Path.Combine(folderPath, Path.GetFileName(fileName)));
              File.Delete(fileName);
            }

            this.OscLogging.Add(
              string.Format(Cfg.Properties.Resources.MovedToNewPathOscillorgamFiles, oscill.AFileName, folderPath),
              OscLoggingMsgType.Default);
          }
        }
        else
        {
          // A stale record, with missing files or an old format, is dropped from settings and
          // statistic before the new download, so a failed download leaves no record behind.
          if (downloadedOscillPath != null)
          {
            this.LineSettings.DownloadedOscillograms.Items.Remove(downloadedOscillPath);
            this.OscStatistic.RemoveDownloadedOscillPath(downloadedOscillPath);
          }
          


          // Each oscillogram gets its own temporary folder. The config is declared outside the try
          // so the finally block can dispose it.
          var tempFolderName = Utility.CreateTempFolder();
          Melrevio.CZGLib.CZG.CzgConfigBase czgConfigBase = null;
          try
          {
            var tempLocalFileName = Path.Combine(tempFolderName, oscill.AFileName);
            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.OscillogramDownloadStarted0, oscill.AFileName),
              OscLoggingMsgType.Extended);

            // A failed download ends the whole loop, and the remaining entries wait for the next
            // pass. The finally block still removes the temporary folder, and the end message
            // below is still written.
            if (!this.Terminal.Connection.DownloadFile(oscill.APath, tempLocalFileName, null))
            {
              this.OscLogging.Add(string.Format(Cfg.Properties.Resources.FileUploadError, oscill.AFileName),
                OscLoggingMsgType.Error);
              break;
            }

            this.OscLogging.Add(
              string.Format(Cfg.Properties.Resources.SuccessDownloadOscillogram0, oscill.AFileName),
              OscLoggingMsgType.Default);

            string unpackOscillogramm;
            // Unpack and conversion failures are wrapped with a specific message. The general
            // catch below logs them and the loop continues with the next entry.
            try
            {
              unpackOscillogramm = Melrevio.Archiver.ArhHelper.UnPackOscillogramm(tempLocalFileName);
            }
            catch (Exception e)
            {
              throw new InfoException(Cfg.Properties.Resources.ErrorUnpackOacillogram, e);
            }

            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.StartConvertingtoComtrade0, oscill.AFileName),
              OscLoggingMsgType.Extended);

            try
            {
              OscillConverter.ServerConvert(unpackOscillogramm, tempFolderName, out czgConfigBase, null, null);
            }
            catch (Exception e)
            {
              throw new InfoException(Cfg.Properties.Resources.ErrorConvertingToComtrade, e);
            }

            this.OscLogging.Add(Cfg.Properties.Resources.EndConvertingToComtrade, OscLoggingMsgType.Extended);

            // The CfgDarHdrInf format writes cfg, dat, hdr and inf as separate files, while any
            // other format writes one cff file. The txt file is moved in both cases.
            var oscFileFormatComtrade = this.LineSettings.OscillSettings.OscFileFormat == OscFileFormat.CfgDarHdrInf;

            // An older configuration (not CzgConfig2) names the file from the terminal's description.
            var newBaseName = czgConfigBase is Melrevio.CZGLib.CZG2.CzgConfig2 czgConfig2
              ? OscNameFormatting.GetName(this.LineSettings.OscillSettings, Path.GetFileNameWithoutExtension(oscill.AFileName), oscill.Date, czgConfig2)
              : OscNameFormatting.GetName(this.LineSettings.OscillSettings, Path.GetFileNameWithoutExtension(oscill.AFileName), oscill.Date, this.Terminal.Connection.Description);

            // Only the file names are taken from these paths and joined with the temporary folder,
            // because conversion wrote its output there.
            var pathes = OscillogrammPathes.CreatePathes(tempFolderName, unpackOscillogramm);
            // All destination files share newBaseName in folderPath and differ only by extension.
            var newLocalCfgFileName = Path.Combine(folderPath, newBaseName + Melrevio.CZGLib.Features.CfgFileExtension);
            var newLocalDatFileName = Path.Combine(folderPath, newBaseName + Melrevio.CZGLib.Features.DatFileExtension);
            var newLocalHdrFileName = Path.Combine(folderPath, newBaseName + Melrevio.CZGLib.Features.HdrFileExtension);
            var newLocalInfFileName = Path.Combine(folderPath, newBaseName + Melrevio.CZGLib.Features.InfFileExtension);
            var newLocalTxtFileName = Path.Combine(folderPath, newBaseName + Melrevio.CZGLib.Features.TxtFileExtension);
            var newLocalCffFileName = Path.Combine(folderPath, newBaseName + Melrevio.CZGLib.Features.CffFileExtension);

            if (oscFileFormatComtrade)
            {
              var tempLocalCfgFileName = Path.Combine(tempFolderName, Path.GetFileName(pathes.CfgFileName));
              this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovingFile01, tempLocalCfgFileName, newLocalCfgFileName), OscLoggingMsgType.Extended);
              // The moves run in order, so if a later move throws, files already moved stay in
              // folderPath without a record.
              Utility.MoveTempFileWithCheckFreeSpace(tempLocalCfgFileName, newLocalCfgFileName);

              var tempLocalDatFileName = Path.Combine(tempFolderName, Path.GetFileName(pathes.DatFileName));
              this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovingFile01, tempLocalDatFileName, newLocalDatFileName), OscLoggingMsgType.Extended);
              Utility.MoveTempFileWithCheckFreeSpace(tempLocalDatFileName, newLocalDatFileName);

              var tempLocalHdrFileName = Path.Combine(tempFolderName, Path.GetFileName(pathes.HdrFileName));
              this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovingFile01, tempLocalHdrFileName, newLocalHdrFileName), OscLoggingMsgType.Extended);
              Utility.MoveTempFileWithCheckFreeSpace(tempLocalHdrFileName, newLocalHdrFileName);

              var tempLocalInfFileName = Path.Combine(tempFolderName, Path.GetFileName(pathes.InfFileName));
              this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovingFile01, tempLocalInfFileName, newLocalInfFileName), OscLoggingMsgType.Extended);
              Utility.MoveTempFileWithCheckFreeSpace(tempLocalInfFileName, newLocalInfFileName);
            }
            else
            {
              var tempLocalCffFileName = Path.Combine(tempFolderName, Path.GetFileName(pathes.CffFileName));
              this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovingFile01, tempLocalCffFileName, newLocalCffFileName), OscLoggingMsgType.Extended);
              Utility.MoveTempFileWithCheckFreeSpace(tempLocalCffFileName, newLocalCffFileName);
            }

            var tempLocalTxtFileName = Path.Combine(tempFolderName, Path.GetFileName(pathes.TxtFileName));
            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovingFile01, tempLocalTxtFileName, newLocalTxtFileName), OscLoggingMsgType.Extended);
            Utility.MoveTempFileWithCheckFreeSpace(tempLocalTxtFileName, newLocalTxtFileName);

            // A mail failure is logged but does not stop the record from being saved.
            if (this.LineSettings.OscillSettings.OscMailSettings.OscMailEnable)
            {
              this.OscLogging.Add(Cfg.Properties.Resources.StartSendingOscillogramByEmail, OscLoggingMsgType.Default);
              try
              {
                if (oscFileFormatComtrade)
                  this.SendMail(newBaseName, oscill.Date, newLocalCfgFileName, newLocalDatFileName, newLocalHdrFileName, newLocalInfFileName, newLocalTxtFileName);
                else
                  this.SendMail(newBaseName, oscill.Date, newLocalCffFileName);
                this.OscLogging.Add(Cfg.Properties.Resources.SuccessSendingOscillogramByEmail, OscLoggingMsgType.Default);
              }
              catch (Exception exception)
              {
                this.OscLogging.Add(Cfg.Properties.Resources.ErrorSendingOscillogramByEmail, exception);
              }
            }

            // The record stores the naming format in use, which later passes compare against the
            // current setting.
            DownloadedOscillPath newDownloadedOscillPath = oscFileFormatComtrade ?
              new DownloadedOscillPath(this.LineSettings.OscillSettings.OscNameFormat, oscill.FileInfo, newLocalCfgFileName, newLocalDatFileName, newLocalHdrFileName, newLocalInfFileName, newLocalTxtFileName) :
              new DownloadedOscillPath(this.LineSettings.OscillSettings.OscNameFormat, oscill.FileInfo, newLocalCffFileName);

            this.LineSettings.DownloadedOscillograms.Add(newDownloadedOscillPath);
            this.OscStatistic.AddDownloadedOscillPath(newDownloadedOscillPath);
            this.OscStatistic.Update();
          }
          catch (NotEnoughSpaceDiskException e)
          {
            ExceptionDispatchInfo.Capture(e).Throw();
          }
          catch (Exception e)
          {
            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.ErrorWorkOscillogram0, oscill.AFileName), e);
          }
          finally
          {
            // This runs on every exit, including the break above, so neither the temporary files
            // nor the config outlive the entry.
            Utility.DeleteRecursiveFolder(tempFolderName);
            czgConfigBase?.Dispose();
          }
        }

        // The statistic is refreshed after each entry, including reused and moved ones.
        this.OscStatistic.Update();
      }

      this.OscLogging.Add(Cfg.Properties.Resources.EndRequestOscillograms, OscLoggingMsgType.Default);
    }

    /// <summary>
    /// Follows the same flow as the T200 path, but the terminal serves cfg, dat and hdr directly,
    /// so there is no unpack or conversion step. The name always comes from the terminal
    /// description, and the failure of any of the three downloads ends the loop.
    /// </summary>
    private void DownloadOscillTerminalMini(TerminalMini terminalMini)
    {
      this.OscLogging.Add(Cfg.Properties.Resources.RequestOscillograms, OscLoggingMsgType.Default);
      this.OscListMiniViewModel.UpdateOscList(terminalMini);
      this.OscLogging.Add(string.Format(Cfg.Properties.Resources.DetectedOscillogramTerminal, this.OscListMiniViewModel.Oscills.Count), OscLoggingMsgType.Default);

      this.OscStatistic.CheckExistDownloadedFile();
      this.OscStatistic.SetTerminalFileInfoList(this.OscListMiniViewModel.Oscills.Select(item => item.FileInfo).ToList());
      this.OscStatistic.Update();

      for (int i = this.OscListMiniViewModel.Oscills.Count - 1; i >= 0; i--)
      {
        var oscill = this.OscListMiniViewModel.Oscills[i];

        var folderPath = HealthMonitorUserSettings.Inst.OscillFolderSettings
          .GetPath(oscill.Date, this.Terminal.Connection.Description);
        if (!Directory.Exists(folderPath))
          Directory.CreateDirectory(folderPath);
        
        var downloadedOscillPath = this.LineSettings.DownloadedOscillograms.Items.FirstOrDefault(item => item.FileInfo.Equals(oscill.FileInfo));

        // The same reuse rule applies as on the T200 path: all files must exist and the naming
        // format must be unchanged.
        if ((downloadedOscillPath?.ExistsAllFiles() == true) 
            && (downloadedOscillPath.OscNameFormat == this.LineSettings.OscillSettings.OscNameFormat))
        {
          if (!downloadedOscillPath.FolderPath.Equals(folderPath))
          {
            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.OscillogramDownloadedToOldPath, oscill.CfgFileName, downloadedOscillPath.FolderPath, folderPath), OscLoggingMsgType.Extended);
            foreach (var fileName in downloadedOscillPath.ComtradeFiles)
            {
              if(!Utility.CheckFreeSpaceForMoveFile(fileName, folderPath))
                throw new NotEnoughSpaceDiskException(Path.GetPathRoot(folderPath));
              Utility.CopyFileToFolder(fileName, folderPath);
            }

            // A snapshot is needed because the list is rebuilt with new-folder paths while the old
            // files are deleted.
            var oldComtradeFiles = downloadedOscillPath.ComtradeFiles.ToList();
            downloadedOscillPath.ComtradeFiles.Clear();
            foreach (var fileName in oldComtradeFiles)
            {
              downloadedOscillPath.ComtradeFiles.Add(Path.Combine(folderPath, Path.GetFileName(fileName)));
              File.Delete(fileName);
            }

            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovedToNewPathOscillorgamFiles, oscill.CfgFileName, folderPath), OscLoggingMsgType.Default);
          }
        }
        else
        {
          if (downloadedOscillPath != null)
          {
            this.LineSettings.DownloadedOscillograms.Items.Remove(downloadedOscillPath);
            this.OscStatistic.RemoveDownloadedOscillPath(downloadedOscillPath);
          }

          var tempFolderName = Utility.CreateTempFolder();
          try
          {
            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.OscillogramDownloadStarted0, oscill.CfgFileName), OscLoggingMsgType.Extended);

            // The temporary names keep the terminal's own file names, and the final names are set
            // only after all three downloads succeed.
            var tempLocalCfgFileName = Path.Combine(tempFolderName, oscill.CfgFileName);
            var tempLocalDatFileName = Path.Combine(tempFolderName, oscill.DatFileName);
            var tempLocalHdrFileName = Path.Combine(tempFolderName, oscill.HdrFileName);

            if (!this.Terminal.Connection.DownloadFile(oscill.CfgPath, tempLocalCfgFileName, null))
            {
              this.OscLogging.Add(string.Format(Cfg.Properties.Resources.FileUploadError, oscill.CfgFileName), OscLoggingMsgType.Error);
              break;
            }

            if (!this.Terminal.Connection.DownloadFile(oscill.DatPath, tempLocalDatFileName, null))
            {
              this.OscLogging.Add(string.Format(Cfg.Properties.Resources.FileUploadError, oscill.CfgFileName), OscLoggingMsgType.Error);
              break;
            }

            if (!this.Terminal.Connection.DownloadFile(oscill.HdrPath, tempLocalHdrFileName, null))
            {
              this.OscLogging.Add(string.Format(Cfg.Properties.Resources.FileUploadError, oscill.CfgFileName), OscLoggingMsgType.Error);
              break;
            }

            this.OscLogging.Add(
              string.Format(Cfg.Properties.Resources.SuccessDownloadOscillogram0, oscill.CfgFileName),
              OscLoggingMsgType.Default);

            // The base name uses the terminal description, because there is no converted
            // configuration on this path.
            var newBaseName = OscNameFormatting.GetName(this.LineSettings.OscillSettings, oscill.FileNameWithoutExtension, oscill.Date, terminalMini.Connection.Description);
            var newLocalCfgFileName = Path.Combine(folderPath, newBaseName + Melrevio.CZGLib.Features.CfgFileExtension);
            var newLocalDatFileName = Path.Combine(folderPath, newBaseName + Melrevio.CZGLib.Features.DatFileExtension);
            var newLocalHdrFileName = Path.Combine(folderPath, newBaseName + Melrevio.CZGLib.Features.HdrFileExtension);

            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovingFile01, tempLocalCfgFileName, newLocalCfgFileName), OscLoggingMsgType.Extended);
            Utility.MoveTempFileWithCheckFreeSpace(tempLocalCfgFileName, newLocalCfgFileName);
            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovingFile01, tempLocalDatFileName, newLocalDatFileName), OscLoggingMsgType.Extended);
            Utility.MoveTempFileWithCheckFreeSpace(tempLocalDatFileName, newLocalDatFileName);
            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.MovingFile01, tempLocalHdrFileName, newLocalHdrFileName), OscLoggingMsgType.Extended);
            Utility.MoveTempFileWithCheckFreeSpace(tempLocalHdrFileName, newLocalHdrFileName);

            if (this.LineSettings.OscillSettings.OscMailSettings.OscMailEnable)
            {
              this.OscLogging.Add(Cfg.Properties.Resources.StartSendingOscillogramByEmail, OscLoggingMsgType.Default);
              try
              {
                this.SendMail(newBaseName, oscill.Date, newLocalCfgFileName, newLocalDatFileName, newLocalHdrFileName); 
                this.OscLogging.Add(Cfg.Properties.Resources.SuccessSendingOscillogramByEmail, OscLoggingMsgType.Default);
              }
              catch (Exception exception)
              {
                this.OscLogging.Add(Cfg.Properties.Resources.ErrorSendingOscillogramByEmail, exception);
              }
            }

            var newDownloadedOscillPath = new DownloadedOscillPath(this.LineSettings.OscillSettings.OscNameFormat, oscill.FileInfo, newLocalCfgFileName, newLocalDatFileName);
            this.LineSettings.DownloadedOscillograms.Add(newDownloadedOscillPath);
            this.OscStatistic.AddDownloadedOscillPath(newDownloadedOscillPath);
            this.OscStatistic.Update();
          }
          catch (NotEnoughSpaceDiskException e)
          {
            ExceptionDispatchInfo.Capture(e).Throw();
          }
          catch (Exception e)
          {
            this.OscLogging.Add(string.Format(Cfg.Properties.Resources.ErrorWorkOscillogram0, oscill.CfgFileName), e);
          }
          finally
          {
            Utility.DeleteRecursiveFolder(tempFolderName);
          }
        }

        this.OscStatistic.Update();
      }
      this.OscLogging.Add(Cfg.Properties.Resources.EndRequestOscillograms, OscLoggingMsgType.Default);
    }

    /// <summary>
    /// Copies the given files into a new temporary folder, zips them there as oscName.zip, fills
    /// the subject and body tags, and sends the archive. The finally block removes the folder even
    /// when sending throws, and the exception reaches the caller, which logs it.
    /// </summary>
    private void SendMail(string oscName, DateTime date, params string[] oscFileNames)
    {
      var settings = this.LineSettings.OscillSettings.OscMailSettings;
      var tempFolder = Utility.CreateTempFolder();
      try
      {
        foreach (var oscFileName in oscFileNames) 
          Utility.CopyFileToFolder(oscFileName, tempFolder);

        // For example, oscName "X" gives an archive tempFolder\X.zip next to the copied files.
        var archiveFullFileName = Path.Combine(tempFolder, $"{oscName}.zip");
        Utility.CreateZipArchiveFromPath(tempFolder, archiveFullFileName);

        var mailSubject = this.ReplaceTagInMail(settings.OscMailSubject, date, oscName);
        var msgBody = this.ReplaceTagInMail(settings.OscMailBody, date, oscName);

        ResponseSmtpConnector.SendMail(settings.OscMailEnableSsl, settings.OscMailServer, settings.OscMailPort,
          settings.OscMailEnableAuthentication, settings.OscMailLogin,
          settings.OscMailPassword,
          mailSubject,
          msgBody,
          archiveFullFileName,
          settings.OscEmailFrom,
          settings.GetCompressedOscEmailTo());
      }
      finally
      {
        Utility.DeleteRecursiveFolder(tempFolder);
      }
    }

    #endregion

    #region   Functions

    /// <summary>
    /// Fills the mail tags from the terminal description, the oscillogram name and the date. The
    /// date is split into a day.month.year part and a 24-hour time part.
    /// </summary>
    private string ReplaceTagInMail(string str, DateTime date, string oscName)
    {
      var description = this.Terminal.Connection.Description;
      return OscMailSettings.ReplaceTag(str, description.Caption, description.ProtectedObj, description.Name,
        date.ToString("dd.MM.yyyy"), date.ToString("HH:mm:ss"), oscName);
    }

    #endregion

    #region LocalData

    /// <summary>
    /// The list that holds this terminal; it is told to recompute its summaries on state changes
    /// and on updates.
    /// </summary>
    private HealthListTerminal _owner;
    /// <summary>Дата/время последней загрузки списка осц.</summary>
    private DateTime _lastDownloadOscillDateTime;
    /// <summary>Загр осц в прогрессе</summary>
    private bool _isDownloadOscillProgress;

    #endregion
    /// <summary>
    /// MinValue makes the period check in DownloadOscill pass on the next tick unless a pass is
    /// already running.
    /// </summary>
    public void ResetOscillDateTime()
    { 
      this._lastDownloadOscillDateTime = DateTime.MinValue;
    }

    /// <summary>
    /// The base object is disposed first, then each child view model created in the constructor.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      this.OscListViewModel.Dispose();
      this.OscListMiniViewModel.Dispose();
      this.OscStatistic.Dispose();
      this.OscLogging.Dispose();
      this.StatesBar.Dispose();
    }

    protected override void Close()
    {
      base.Close();
      // The list clear is queued to the application dispatcher, so it runs later than the calls
      // below. The null checks skip it when no application or dispatcher exists.
      Application.Current?.Dispatcher?.BeginInvoke(new Action(() =>
      {
        this.OscListViewModel?.Oscills?.Clear();
        this.OscListMiniViewModel?.Oscills?.Clear();
      }));
      this.OscListViewModel?.NullabledTerm();
      this.OscListMiniViewModel?.NullabledTerm();
      this.OscLogging?.ClearLogs();
      this.OscStatistic?.Clear();
    }
  }
}
