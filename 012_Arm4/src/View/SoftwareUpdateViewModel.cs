/*
 * Drives a software-update window in which the user picks a new core file, new configuration
 * files, or both. The window checks that the files fit each other and the terminal, then uploads
 * them. The constructor and Reset build the rows through Init and then call Update. Update
 * decides, from the terminal's versions and the chosen files' versions, which configuration rows
 * exist or are visible and whether ShRtbRow is shown. Validation and Start both run their work
 * through WaitCommand, which locks the rows, turns exceptions into ErrorMessage and then calls a
 * completion callback. Start checks rights and terminal mode, then WriteNewFile uploads the files
 * and, on newer cores, triggers and polls an apply step on the terminal.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Xml;
using Cfg.Modbus;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Syrotec.AltFXtension;
using Arm4.Model;
using Arm4.ViewModel;
using Melrevio.CZGLib.CZG;

namespace Arm4.View
{
  internal class SoftwareUpdateViewModel : ViewModelBase<MainViewModel>
  {
    /// <summary>
    /// Index of the terminal's active settings group, read once in the constructor, or 0 when there
    /// is no ini file. It selects the configuration row that keeps its title index removed and
    /// stays visible when other rows are hidden.
    /// </summary>
    private readonly int _currentActiveSettingsGroup;

    /// <summary>
    /// Set only after a successful download of the full logic archive, so later Validation runs
    /// skip the download and a failed one is retried. Reset does not clear it.
    /// </summary>
    private bool _fullLzgLoaded;
            
    /// <summary>
    /// When true, Start skips the user-rights and terminal-mode checks.
    /// </summary>
    private bool _isUploadConfig;

    /// <summary>
    /// Null when the owner's terminal is not a T200; the members below dereference it without a
    /// null check.
    /// </summary>
    public T200 Terminal => Owner.ITerminal as T200;

    public UpdateType UpdateType { get; }

    /// <summary>
    /// Init always adds the CoreRowViewModel before the optional ShRtbRow, so index 0 is the real
    /// core row.
    /// </summary>
    public CoreRowViewModel CoreRow => CoreRows[0];

    public ShRtbRowViewModel ShRtbRow { get; private set; }

    public bool IsExit { get; set; }

    private bool _isCfgSuccess;
    public bool IsCfgSuccess
    {
      get => _isCfgSuccess;
      set
      {
        _isCfgSuccess = value;
        OnPropertyChanged(nameof(IsCfgSuccess));
      }
    }

    private bool _isCoreSuccess;
    public bool IsCoreSuccess
    {
      get => _isCoreSuccess;
      set
      {
        _isCoreSuccess = value;
        OnPropertyChanged(nameof(IsCoreSuccess));
      }
    }

    private string _errorMessage;
    public string ErrorMessage
    {
      get => _errorMessage;
      set
      {
        // Equal values are ignored, so the derived HasErrorMessage is re-raised only on a real
        // change.
        if (_errorMessage == value) return;
        _errorMessage = value;
        OnPropertyChanged(nameof(ErrorMessage));
        OnPropertyChanged(nameof(HasErrorMessage));
      }
    }

    public bool HasErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

    private bool _isReadyUpdate;
    public bool IsReadyUpdate
    {
      get => _isReadyUpdate;
      set
      {
        if (_isReadyUpdate == value) return;
        _isReadyUpdate = value;
        OnPropertyChanged(nameof(IsReadyUpdate));
      }
    }

    private bool _progressVisible;
    public bool ProgressVisible
    {
      get => _progressVisible;
      set
      {
        _progressVisible = value;
        OnPropertyChanged(nameof(ProgressVisible));
      }
    }

    private string _progressMessage;
    public string ProgressMessage
    {
      get => _progressMessage;
      set
      {
        _progressMessage = value;
        OnPropertyChanged(nameof(ProgressMessage));
      }
    }

    private bool _hasExit;
    public bool HasExit
    {
      get => _hasExit;
      set
      {
        _hasExit = value;
        OnPropertyChanged(nameof(HasExit));
      }
    }

    private bool _hasCancel;
    public bool HasCancel
    {
      get => _hasCancel;
      set
      {
        _hasCancel = value;
        OnPropertyChanged(nameof(HasCancel));
      }
    }


    private bool _isForceCoreEditVisible;

    public bool IsForceCoreEditVisible
    {
      get => _isForceCoreEditVisible;
      private set
      {
        _isForceCoreEditVisible = value;
        OnPropertyChanged(nameof(IsForceCoreEditVisible));
      }
    }

    private bool _isForceCoreEdit;

    public bool IsForceCoreEdit
    {
      get => _isForceCoreEdit;
      set
      {
        _isForceCoreEdit = value;
        OnPropertyChanged(nameof(IsForceCoreEdit));
        // The old core file is dropped before Update so rows are recomputed without it. The error
        // is cleared only when the override is turned off. Readiness comes last because it reads
        // HasErrorMessage and HasAllCore.
        CoreRow?.ClearData();
        Update();
        if (!value) ErrorMessage = string.Empty;
        UpdateIsReadyUpdate();
      }
    }

    private bool _isForceCfgEditVisible;

    public bool IsForceCfgEditVisible
    {
      get => _isForceCfgEditVisible;
      private set
      {
        _isForceCfgEditVisible = value;
        OnPropertyChanged(nameof(IsForceCfgEditVisible));
      }
    }

    private bool _isForceCfgEdit;

    public bool IsForceCfgEdit
    {
      get => _isForceCfgEdit;
      set
      {
        _isForceCfgEdit = value;
        OnPropertyChanged(nameof(IsForceCfgEdit));
        // Same sequence as IsForceCoreEdit, applied to every configuration row, hidden ones
        // included.
        foreach (var con in CfgRows) con?.ClearData();
        Update();
        if (!value) ErrorMessage = string.Empty;
        UpdateIsReadyUpdate();
      }
    }

    /// <summary>
    /// Expands to: a Core update, or a Cfg update where every visible config row has a file and row
    /// 0's LzgVersion differs from the terminal's, or forced. For example, a Cfg update with config
    /// files built for another core version turns core editing on.
    /// </summary>
    public bool IsCoreEdit => 
      !(UpdateType != UpdateType.Core 
      && !(UpdateType == UpdateType.Cfg && HasAllCfg && VisibleCfgRows[0].LzgVersion != Terminal.Config.LzgVersion))
      || IsForceCoreEdit;

    /// <summary>
    /// Expands to: a Cfg update, or a Core update where all core rows have files and either the
    /// core Is1102 on a terminal without Cfg7109And8002, or a non-1102 core whose LzgVersion
    /// differs from the terminal's, or forced.
    /// </summary>
    public bool IsCfgEdit => !(UpdateType != UpdateType.Cfg
      && !(UpdateType == UpdateType.Core && HasAllCore && (CoreRow.Is1102 && !Terminal.Cfg7109And8002 || !CoreRow.Is1102 && CoreRow.LzgVersion != Terminal.Config.LzgVersion)))
      || IsForceCfgEdit;

    /// <summary>
    /// True when no rows are visible, since All is true on an empty sequence.
    /// </summary>
    private bool HasAllCfg => VisibleCfgRows.All(r => r.HasFile);

    private bool HasAllCore => CoreRows.All(f => f.HasFile);

    /// <summary>
    /// Write-only switch: true adds ShRtbRow to CoreRows unless it is already there; false removes
    /// it and clears its loaded data every time.
    /// </summary>
    private bool ShRtbVisible
    {
      set
      {
        if (value)
        {
          if (!CoreRows.Contains(ShRtbRow)) CoreRows.Add(ShRtbRow);
        }
        else
        {
          if (CoreRows.Contains(ShRtbRow)) CoreRows.Remove(ShRtbRow);
          ShRtbRow.ClearData();
        }
      }
    }
    
    public ObservableCollection<CfgRowViewModel> CfgRows { get;  set; } = new ObservableCollection<CfgRowViewModel>();

    /// <summary>
    /// Built anew on each access, so IsVisible changes show up at once and every use filters
    /// CfgRows again.
    /// </summary>
    private System.Collections.Generic.List<CfgRowViewModel> VisibleCfgRows => CfgRows.Where(r => r.IsVisible).ToList();

    public ObservableCollection<CoreRowViewModel> CoreRows { get;  set; } = new ObservableCollection<CoreRowViewModel>();

    internal SoftwareUpdateViewModel(MainViewModel owner, UpdateType updateType, bool isUploadConfig = false)
      : base(owner)
    {
      ExecuteFromThread.InitializeWithDispatcher();
      UpdateType = updateType;
      _currentActiveSettingsGroup = Terminal.ShIniFile?.ActiveSettingsGroup ?? 0;
      // Created before Init because Init may add it to CoreRows.
      ShRtbRow = new ShRtbRowViewModel(this);
      _isUploadConfig = isUploadConfig;
      Init();
      Update();
              
    }

    private void Init()
    {
      HasExit = true;
      ProgressVisible = false;
      HasCancel = true;
      ProgressVisible = false;
      ErrorMessage = string.Empty;
      IsReadyUpdate = false;
      if (Terminal.Config.CzgVersion < (CZGVersion)"4.5.0.7" && Terminal.ShIniFile.SettingsGroups.Any())
      {
        foreach (var file in Terminal.ShIniFile.SettingsGroups)
          CfgRows.Add(new CfgRowViewModel(this)
          {
            Title = Path.ChangeExtension(file.FileName, Features.ArhFileExtension)
          });

        // The count check guards against an active-group index beyond the list.
        if (CfgRows.Count > _currentActiveSettingsGroup) CfgRows[_currentActiveSettingsGroup].RemoveIndexOfTitle();
      }

      if (!CfgRows.Any())
        CfgRows.Add(new CfgRowViewModel(this)
        {
          Title = Path.GetFileName(Terminal.ConfigFileName)
        });
      CoreRows.Add(new CoreRowViewModel(this));
      // On Cfg7109And8002 terminals the ShRtb row is shown from the start; Update may later remove
      // it.
      if (Terminal.Cfg7109And8002) CoreRows.Add(ShRtbRow);
    }

    internal void Reset()
    {
      CfgRows.Clear();
      CoreRows.Clear();
      ShRtbRow.ClearData();
      // Fields are written directly because the setters call CoreRow, which indexes the
      // just-cleared CoreRows, and Update. Change events are raised by hand instead.
      _isForceCoreEdit = false;
      OnPropertyChanged(nameof(IsForceCoreEdit));
      IsForceCoreEditVisible = false;
      _isForceCfgEdit = false;
      OnPropertyChanged(nameof(IsForceCfgEdit));
      IsForceCfgEditVisible = false;
      Init();
      Update();
    }

    public void Update()
    {
      if (UpdateType == UpdateType.Cfg)
      {
        // ShRtb is shown only when exactly one config row is visible and that row IsUp7109Or8002.
        ShRtbVisible = VisibleCfgRows.Count == 1 && VisibleCfgRows[0].IsUp7109Or8002;

        if (Terminal.Config.CzgVersion >= (CZGVersion)"4.5.0.7")
        {
          if (CfgRows[0].IsDown7107 && CfgRows.Count < 2)
          {
            UpdateConfigTableDown4507();
          }

          // RemoveAt(1) is repeated once for each row after row 0, so only row 0
          // remains. For example, 4 rows lead to 3 removals.
          if (CfgRows[0].CzgVersion >= (CZGVersion)"4.5.0.7")
          {
            for (int i = CfgRows.Count - 1; i >= 1; i--)
              CfgRows.RemoveAt(1);
          }
        }
        else
        {
          // On an older terminal, a file that IsUp7107 in the active group's row hides every other
          // row. The hidden rows are kept so WriteNewFile can upload the same file under their
          // titles.
          if (CfgRows.Count > _currentActiveSettingsGroup && CfgRows[_currentActiveSettingsGroup].IsUp7107)
          {
            for (int i = 0; i < CfgRows.Count; i++)
            {
              if (i != _currentActiveSettingsGroup)
                CfgRows[i].IsVisible = false;
            }
          }

          if (CfgRows.Count > _currentActiveSettingsGroup && CfgRows[_currentActiveSettingsGroup].HasFile
            && CfgRows[_currentActiveSettingsGroup].CzgVersion < (CZGVersion)"4.5.0.7"
            && CfgRows.Any(r => !r.IsVisible)) CfgRows.ToList().ForEach(r => r.IsVisible = true);
        }
      }
      else
      {
        // Expands to: a Cfg7109And8002 terminal with no core file chosen yet, or a chosen core
        // file that Is1102. For example, choosing a non-1102 core on such a terminal removes and
        // clears the ShRtb row.
        ShRtbVisible = !(!Terminal.Cfg7109And8002 || CoreRow.HasFile)
            || CoreRow.HasFile && CoreRow.Is1102;

        if (Terminal.Config.LzgVersion >= (CZGVersion)"4.1.0.7")
        {
          if (CoreRow.HasFile && !CoreRow.Is1102 
            && CoreRow.LzgVersion < (CZGVersion)"4.1.0.7" 
            && CfgRows.Count < 2)
          {
            UpdateConfigTableDown4507();
          }

          if (CoreRow.HasFile && CoreRow.LzgVersion >= (CZGVersion)"4.1.0.7")
          {
            for (int i = CfgRows.Count - 1; i >= 1; i--)
              CfgRows.RemoveAt(1);
          }
        }
        else
        {
          // Older terminal core with a chosen core file that IsUp7107: every config row except the
          // active group's is hidden.
          if (CoreRow.IsUp7107)
          {
            for (int i = 0; i < CfgRows.Count; i++)
            {
              if (i != _currentActiveSettingsGroup)
                CfgRows[i].IsVisible = false;
            }
          }

          if (CoreRow.HasFile 
            && CoreRow.LzgVersion < (CZGVersion)"4.1.0.7"
            && CfgRows.Any(r => !r.IsVisible)) CfgRows.ToList().ForEach(r => r.IsVisible = true);
        }
      }

      // The success flags are computed after rows may have been added, trimmed or hidden. The edit
      // flags are re-raised because they are computed properties with no setter.
      IsCfgSuccess = VisibleCfgRows.All(r => r.HasFile);
      IsCoreSuccess = HasAllCore;
      OnPropertyChanged(nameof(IsCoreEdit));
      OnPropertyChanged(nameof(IsCfgEdit));
    }

    /// <summary>
    /// Locks the rows, hides progress-blocking controls and starts action through
    /// Utility.StartNewTaskWithSaveCulture, returning without waiting. ValidationException only
    /// sets ErrorMessage. InfoException also shows its message in a box. Any other exception is
    /// logged, and exceptionMessage is shown instead. With hasExit false, Exit stays available
    /// during the work.
    /// </summary>
    public void WaitCommand(string title, Action action, Action<Exception> actionExit, string exceptionMessage, bool  hasExit = true)
    {
      // Captured by the lambda and left null on success, so actionExit can tell success from
      // failure.
      Exception exc = null;
            
      ProgressMessage = title;
      CfgRows.ToList().ForEach(r => r.IsReadonly = true);
      CoreRows.ToList().ForEach(r => r.IsReadonly = true);
      IsReadyUpdate = false;
      ProgressVisible = true;
      HasCancel = false;
      ErrorMessage = string.Empty;
      if (hasExit)
        HasExit = false;
      Utility.StartNewTaskWithSaveCulture(() =>
      {
        try
        {
          action();
        }
        catch (System.ComponentModel.DataAnnotations.ValidationException e)
        {
          if (IsExit) return;
          exc = e;
          ErrorMessage = e.Message;
        }
        catch (InfoException e)
        {
          if (IsExit) return;
          exc = e;
          ExecuteFromThread.OnUIThread(() => Message.Error(e.Message));
          ErrorMessage = e.Message;
        }
        catch (Exception e)
        {
          if (IsExit) return;
          exc = e;
          Logging.Error(e);
          ExecuteFromThread.OnUIThread(() => Message.Error(exceptionMessage));
          ErrorMessage = exceptionMessage;
        }
        finally
        {
          // When IsExit is set, neither the catch blocks nor this block do anything, so a closed
          // window gets no callback. Otherwise IsReadyUpdate is set true whatever the outcome, and
          // Validation's callback recomputes it.
          if (!IsExit)
          {
            HasCancel = true;
            HasExit = true;
            CfgRows.ToList().ForEach(r => r.IsReadonly = false);
            CoreRows.ToList().ForEach(r => r.IsReadonly = false);
            ProgressVisible = false;
            IsReadyUpdate = true;
            actionExit(exc);
          }
        }
      });
    }

    private void UpdateConfigTableDown4507()
    {
      // Starts at group 1 because row 0 already stands for group 0; with zero or one group nothing
      // is added.
      for (var i = 1; i < Terminal.ShIniFile.SettingsGroups.Count; i++)
        CfgRows.Add(new CfgRowViewModel(this)
        {
          Title = Path.ChangeExtension(Terminal.ShIniFile.SettingsGroups[i].FileName, Features.ArhFileExtension)
        });
    }

    public void Validation()
    {
      // Each check throws ValidationException, so only the first failure becomes ErrorMessage.
      // hasExit is false, so Exit stays enabled during validation.
      WaitCommand(Resources.ValidationProgress,
          () =>
          {
            // For an Is1102 core only the pairing with the config is checked: a missing config on
            // a terminal without Cfg7109And8002 fails, as does a chosen config whose row 0 is not
            // IsUp7109Or8002.
            if (IsCoreEdit && CoreRow.Is1102)
            {
              if (HasAllCore && !HasAllCfg && !Terminal.Cfg7109And8002)
                throw new ValidationException(Resources.NewSoftwareFileNotCompatibleWithTerminalCfgAndSelectNewFile);
              if (HasAllCore && IsCfgEdit && HasAllCfg && !VisibleCfgRows[0].IsUp7109Or8002)
                throw new ValidationException(Resources.NewCfgFileNotCompatibleWithNewTerminalSoftware);
              return;
            }

            // Config files are checked against the new core's LZG file when a core file is chosen
            // for installation, and otherwise against the terminal's current one.
            var lzgFileName = IsCoreEdit && CoreRow.HasFile ? CoreRow.LzgFileName : Terminal.Config.LZGConfig.FileName;

            if (IsCfgEdit && HasAllCfg)
            {
              if (!_fullLzgLoaded)
              {
                if (!Terminal.Connection.DownloadFile(Terminal.FullLzgName, Terminal.Config.LZGConfig.FileName))
                  throw new FileUploadException(Terminal.Config.LZGConfig.FileName);
                _fullLzgLoaded = true;
              }

              // Every visible row must share row 0's versions; for example, two groups built with
              // different LZG versions fail here.
              if (!VisibleCfgRows.TrueForAll(r => r.LzgVersion == VisibleCfgRows[0].LzgVersion) ||
                  !VisibleCfgRows.TrueForAll(r => r.CzgVersion == VisibleCfgRows[0].CzgVersion))
                throw new ValidationException(Resources.NewConfigurationFilesAreNotCompatible);

              // If ShIniFile is null, the lifted comparison null < 2 is false, so this check does
              // not fire.
              if (VisibleCfgRows[0].IsDown7107
                  && Terminal.Config.SettingsGroupCount > 1
                  && Terminal.ShIniFile?.SettingsGroups.Count < 2)
                throw new ValidationException(Resources.UpdatingToAnOldVersionUsingThisMethodIsNotPossible);

              // Logic files are compared only with several rows; a single row has nothing to match
              // against.
              if (VisibleCfgRows.Count > 1 && !CheckLogicFiles (lzgFileName)) throw new ValidationException(Resources.LogicFileDiffer);
              var cfgLZGVersion = VisibleCfgRows[0].LzgVersion;

              if (IsCoreEdit && CoreRow.HasFile && cfgLZGVersion != CoreRow.LzgVersion)
                throw new ValidationException(Resources.NewCfgFileNotCompatibleWithNewTerminalSoftware);
              if (IsCoreEdit && !CoreRow.HasFile && cfgLZGVersion != Terminal.Config.LzgVersion)
                throw new ValidationException(Resources
                  .NewCfgFileNotCompatibleWithNewTerminalSoftwareAndSelectNewFile);
              if (VisibleCfgRows.Any(r => !r.CheckLoadConfig(lzgFileName)))
                throw new ValidationException(Resources.ErrorCheckCfgFileAndUploadFailed);
            }

            // A core change without a config change must keep the terminal's current LZG version.
            if (IsCoreEdit && !IsCfgEdit && CoreRow.LzgVersion != Terminal.Config.LzgVersion)
            {
              throw new ValidationException(Resources.NewSoftwareFileNotCompatibleWithTerminalCfgAndSelectNewFile);
            }

            // Config editing is on but not every config file is chosen, so the existing config
            // stays and must match the new core.
            if (IsCoreEdit && IsCfgEdit && !HasAllCfg && CoreRow.LzgVersion != Terminal.Config.LzgVersion)
            {
              throw new ValidationException(Resources.NewSoftwareFileNotCompatibleWithTerminalCfgAndSelectNewFile);
            }
          },
          ex =>
          {
            // Readiness is recomputed first because the visibility of the force options reads
            // IsReadyUpdate. For example, a Cfg update that passes and needs no core change offers
            // the force-core option, and the option stays visible while forced.
            UpdateIsReadyUpdate();            
            OnPropertyChanged(nameof(IsCoreEdit));
            OnPropertyChanged(nameof(IsCfgEdit));
            OnPropertyChanged(nameof(IsCfgSuccess));
            OnPropertyChanged(nameof(IsCoreSuccess));
            IsForceCoreEditVisible = UpdateType == UpdateType.Cfg && IsReadyUpdate && !IsCoreEdit || IsForceCoreEdit;
            IsForceCfgEditVisible = UpdateType == UpdateType.Core && IsReadyUpdate && !IsCfgEdit || IsForceCfgEdit;
          },
          Resources.AnErrorOccurredWhileValidatingTheData, false);
    }

    private void UpdateIsReadyUpdate()
    {
      // Ready only with no error and with every file present for each part being edited. The
      // forced part must also be complete: a Cfg update forced to edit core with no core file
      // chosen stays not ready.
      var anyPropVisible = !HasErrorMessage && (!IsCfgEdit || HasAllCfg) && (!IsCoreEdit || HasAllCore);
      if (UpdateType == UpdateType.Cfg)
      {
        IsReadyUpdate = anyPropVisible && (!IsForceCoreEdit || HasAllCore);
      }
      else
      {
        IsReadyUpdate = anyPropVisible && (!IsForceCfgEdit || HasAllCfg);
      }      
    }

    private bool CheckLogicFiles(string lzgFileName)
    {
      // Opens row 0's CZG against lzgFileName to learn the logic file names, then compares each
      // other row's hard file and, when named, flex file with row 0's copy. A file missing in
      // another row is skipped, but EqualsLogicFiles returns false when row 0 lacks it.
      var config = CzgConfigFactory.Open(lzgFileName, VisibleCfgRows[0].CzgFileName);
      var logicFile = config.Project.LogicFile;
      for (int i = 1; i < VisibleCfgRows.Count; i++)
      {
        if (File.Exists(Path.Combine(VisibleCfgRows[i].TempFolder, logicFile.HardFileName)))
        {
          if (!EqualsLogicFiles(Path.Combine(VisibleCfgRows[i].TempFolder, logicFile.HardFileName),
          Path.Combine(VisibleCfgRows[0].TempFolder, logicFile.HardFileName), config)) return false;
        }
        if (!string.IsNullOrEmpty(logicFile.FlexFileName) && File.Exists(Path.Combine(VisibleCfgRows[i].TempFolder, logicFile.FlexFileName)))
        {
          if (!EqualsLogicFiles(Path.Combine(VisibleCfgRows[i].TempFolder, logicFile.FlexFileName),
          Path.Combine(VisibleCfgRows[0].TempFolder, logicFile.FlexFileName), config)) return false;
        }
      }

      return true;
    }

    private static bool EqualsLogicFiles(string nameFile1, string nameFile2, CzgConfigBase config)
    {
      if (!File.Exists(nameFile1) || !File.Exists(nameFile2)) return false;
      if (config.VerCore < (CZGVersion)"7.1.0.2")
        return File.ReadAllText(nameFile1).Equals(File.ReadAllText(nameFile2));

      ParseLogicFile(nameFile1, out var firstFile, out var firstFileAddr);
      ParseLogicFile(nameFile2, out var secondFile, out var secondFileAddr);

      return firstFile == secondFile && firstFileAddr == secondFileAddr;
    }

    private static void ParseLogicFile(string fileName, out string dspLogic, out string adressMap)
    {
      XmlDocument xmlDocument = new XmlDocument();
      // With no resolver, external resources referenced by the file are not fetched.
      xmlDocument.XmlResolver = null;
      xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "utf-8", string.Empty));
      xmlDocument.Load(fileName);

      // A missing element, or a first child without a value such as a nested element, yields null.
      // Two files that both lack an element therefore compare equal.
      var childNode = xmlDocument.GetElementsByTagName("Logic").Cast<XmlNode>().FirstOrDefault();
      dspLogic = childNode?.FirstChild?.Value;

      var addressNode = xmlDocument.GetElementsByTagName("Map").Cast<XmlNode>().FirstOrDefault();
      adressMap = addressNode?.FirstChild?.Value;
    }

    public void Start(Window window)
    {
      // A failed rights or mode check only sets ErrorMessage and starts nothing.
      if (!_isUploadConfig)
      {
        if (!MainViewModel.Instance.HasUser
          || !MainViewModel.AllowUserPermission(Terminal200Permissions.S_Save))
        {
          ErrorMessage = Resources.UserRightsRequired;
          return;
        }

        if (!CheckModeTerminal(TerminalModes.Output))
        {
          // Falls back to Resources.StatesOut when T200Static or its Modes is null.
          ErrorMessage = string.Format(CultureInfo.CurrentCulture, Resources.TerminalModeRequired, MainViewModel.T200Static?.Modes?[4].Name.Trim() ?? Resources.StatesOut);
          return;
        }
      }
      WaitCommand(Resources.UpdateProgress,
        () =>
        {
          ErrorMessage = string.Empty;
          WriteNewFile();
        },
        ex =>
        {
          if (ex == null)
          {
            // Closing the window and showing messages are marshalled to the UI thread. Each edited
            // part gets its own user-action log entry.
            ExecuteFromThread.OnUIThread(() =>
            {
              window.Close();
              MainViewModel.T200Static.EnabledCheckConfigurationChanged = false;
              Message.Info(Resources.FilesCopiedToTheTerminalRestartTheTerminalToApplyTheProgram);
              if (IsCoreEdit) MainViewModel.WriteUserAction(string.Format(Resources.UpdateSoftwareSuccess, Terminal.User?.Name, CoreRows.Any() ? CoreRows[0].LzgVersion.ToString() : string.Empty, Terminal.Connection.Description.AddressFull));
              if (IsCfgEdit) MainViewModel.WriteUserAction(string.Format(Resources.UpdateCfgSuccess, Terminal.User?.Name, CfgRows.Any() ? CfgRows[0].LzgVersion.ToString() : string.Empty, Terminal.Connection.Description.AddressFull));
            });
          }
          else
          {
            if (IsCoreEdit) MainViewModel.WriteUserAction(string.Format(Resources.SoftwareUpdateViewModel_AnErrorOccurredWhileUpdatingTerminalSoftware, Terminal.User?.Name, CoreRows.Any() ? CoreRows[0].LzgVersion.ToString() : string.Empty, Terminal.Connection.Client.Address));
            if (IsCfgEdit) MainViewModel.WriteUserAction(string.Format(Resources.SoftwareUpdateViewModel_AnErrorOccurredWhileUpdatingConfiguration, Terminal.User?.Name, CfgRows.Any() ? CfgRows[0].LzgVersion.ToString() : string.Empty, Terminal.Connection.Client.Address));
          }
        }, Resources.AnErrorOccurredWhileUpdating
      );
    }

    public void WriteNewFile()
    {
      // The identification command is sent before any upload. Its type is Firmware when core
      // editing is on, even if config is edited as well.
      if (!Terminal.ArmIdentificator.SendIdentificationCommand(IsCoreEdit ? ArmIdCommandType.Firmware : ArmIdCommandType.Configuration, MainViewModel.Instance.ITerminal?.UserName))
        throw new InfoException(Resources.AnErrorOccurredWhileWritingToArmId);

      var newSoftwareUpdate = (CZGVersion)Terminal.Connection.Description.CoreVersion >= new CZGVersion(7, 1, 0, 1) &&
                              Terminal.MemoryMap.SoftwareUpdate != null;

      string newSwPath = newSoftwareUpdate ? @"C:\NewSW\" : @"C:\";

      if (IsCfgEdit)
      {
        foreach(var row in VisibleCfgRows)
        {
          if (!Terminal.Connection.UploadFile(row.FileName, Path.Combine(newSwPath, Path.GetFileName(row.FileName))))
            throw new InfoException(Resources.ErrorWritingFiles);
        }
        // One visible row that IsUp7107 means Update hid the other groups. The same file is
        // uploaded again under each hidden row's title, so every settings group receives it.
        if (VisibleCfgRows.Count == 1 && VisibleCfgRows.First().IsUp7107)
        {
          foreach (var row in CfgRows.Where(r => !r.IsVisible))
          {
            if (!Terminal.Connection.UploadFile(VisibleCfgRows.First().FileName, Path.Combine(newSwPath, Path.GetFileName(row.Title))))
              throw new InfoException(Resources.ErrorWritingFiles);
          }
        }
      }
      
      if (IsCoreEdit)
      {
        if (!Terminal.Connection.UploadFile(CoreRow.FileName, Path.Combine(newSwPath, Path.GetFileName(CoreRow.FileName))))
          throw new InfoException(Resources.ErrorWritingFiles);

        if (!CoreRow.Is1102 && CoreRow.LzgVersion < (CZGVersion)"5.0.0.0")
            if (!Terminal.Connection.UploadFile(CoreRow.ShRtbFileName, Path.Combine(newSwPath, Path.GetFileName(CoreRow.ShRtbFileName))))
              throw new InfoException(Resources.ErrorWritingFiles);

        if (CoreRow.Is1102)
        {
          if (ShRtbRow.HasFile)
            if (!Terminal.Connection.UploadFile(ShRtbRow.FileName, Path.Combine(newSwPath, Path.GetFileName(ShRtbRow.FileName))))
              throw new InfoException(Resources.ErrorWritingFiles);
        }
      }

      if (newSoftwareUpdate)
      {
        // The value written is 3 when both parts changed, 2 for core only, and 1 for config only.
        var swUpdateWord = IsCfgEdit && IsCoreEdit ? 3 : IsCoreEdit ? 2 : 1;
        if (!Terminal.Connection.Client.WriteWord(Terminal.MemoryMap.SoftwareUpdate.Address, swUpdateWord))
          throw new InfoException(Resources.AnErrorOccurredWhileApplyingTheConfiguration);

        // The register is polled every 2 seconds for up to 300 seconds, and a disconnect ends the
        // method with no error. A null read retries. Byte 1 equal to 2 stops polling, 1 keeps
        // polling, and any other value fails.
        var timeoutSpan = TimeSpan.FromSeconds(300);
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();

        byte[] dataArea1702 = null;
        while (stopwatch.Elapsed < timeoutSpan)
        {
          if (!Terminal.Connection.Client.Connected)
            return;

          Thread.Sleep(2000);
          dataArea1702 = Terminal.Connection.Client.ReadMemory(
            (ushort) Terminal.MemoryMap.SoftwareUpdate.Address, 2);
          if (dataArea1702 == null)
            continue;
          if (dataArea1702[1] == 2)
            break;
          else if (dataArea1702[1] != 1)
            throw new InfoException(Resources.AnErrorOccurredWhileApplyingTheConfiguration);
        }

        // dataArea1702 holds the last read, so a timeout fails here whether that read was null or
        // still 1. A non-zero byte 3 is mapped to a message.
        if (dataArea1702 == null || dataArea1702[1] != 2)
          throw new InfoException(Resources.AnErrorOccurredWhileApplyingTheConfiguration);
        if (dataArea1702[3] != 0)
          throw new InfoException(string.Format(Resources.ErrorFromterminal0, GetErrorMsgByCode(dataArea1702[3])));
      }
    }

    private static string GetErrorMsgByCode(int code)
    {
      // Codes 1 to 7 have their own texts; any other code, including negative ones, falls back to
      // the generic apply error.
      switch (code)
      {
        case 1:
          return Resources.ErrorMsgCode1;
        case 2:
          return Resources.ErrorMsgCode2;
        case 3:
          return Resources.ErrorMsgCode3;
        case 4:
          return Resources.ErrorMsgCode4;
        case 5:
          return Resources.ErrorMsgCode5;
        case 6:
          return Resources.ErrorMsgCode6;
        case 7:
          return Resources.ErrorMsgCode7;
        default:
          return Resources.AnErrorOccurredWhileApplyingTheConfiguration;
      }
    }

    private bool CheckModeTerminal(params TerminalModes[] modes)
    {
      // Returns true without a mode check on terminals that are neither Cfg7109And8002 nor
      // Cfg11And8003, when PSW data is missing or its bit 4 is set, or when modes is null. On
      // Cfg11And8003 terminals the mode is the first entry of StartTerminalModeViewModel.Modes
      // whose State is set. Otherwise a set DspStates bit 1 gives mode 0 and a clear one gives
      // mode 4. No selected mode fails the check.
      var term = MainViewModel.T200Static ?? throw new NullReferenceException("term");
      if (!term.Cfg7109And8002 && !term.Cfg11And8003)
        return true;
      var mm = term.MemoryMap;
      var currentMode = term.Cfg11And8003
        ? StartTerminalModeViewModel.Modes
          .FirstOrDefault(mod => mod.State)?.Mode
        : (TerminalModes) (mm.DspStates.GetBitValue(1) ? 0 : 4);
      bool notControlPassword = mm.PSW.Data == null || mm.PSW.GetBitValue(4);
      return modes == null || notControlPassword || (currentMode != null && currentMode.Value.In(modes));
    }
  }
}
