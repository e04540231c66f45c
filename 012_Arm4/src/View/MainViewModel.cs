/*
 * View model for the main window. It holds the one current terminal, the page tree with its search
 * and bookmark filters, the selected page and the flags the window binds to. Opening a terminal
 * (CreateTerminal, RegisterHFTTerminal, LoadConfiguration, OpenConfigFile, OpenOfflineTerminal)
 * sets ITerminal, builds the information panel, subscribes to configuration changes and ends in
 * ConfigChanged, which resets the selection, search and bookmarks and re-raises every
 * terminal-dependent property. Close undoes this in the reverse order. OnTimer is the periodic
 * poll: under _termLockObj it refreshes the presence answer and pushes updates to the status bars,
 * the selected page and the information panel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Arm4.Model;
using Arm4.View.Mini;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.Base;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG;
using HFTProtocols.Classes;
using HFTransceiverClasses;
using HFTUIClasses;
using Telerik.Windows.Controls;
using ToolsAndServices;
using Logging = Arm4.Model.Logging;

namespace Arm4.View
{
    /// <summary>
    /// Single main-window view model. Its constructor publishes the instance through the static
    /// Instance property, which the static helpers read.
    /// </summary>
    internal sealed class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by ClickDeleteTextTree so that the next search task skips its 700 ms delay. The task
        /// flips it back to false when it consumes it.
        /// </summary>
        private bool _clickDeleteText;

        /// <summary>
        /// Коэффициент совпадения искомого текста и заголовка пика
        /// </summary>
        private const double OverlapCofficient = 0.4;

        /// <summary>
        /// Задача поиска
        /// </summary>
        private Task _searchTask;

        /// <summary>
        /// Задача обновления дерева
        /// </summary>
        private Task _updateTreeItemsTask;

        /// <summary>
        /// Holds the most recently constructed instance. T200Static, IsT200, IsHft and
        /// AllowUserPermission dereference it without a null check, so they throw if called before
        /// any instance exists.
        /// </summary>
        public static MainViewModel Instance { get; private set; }

        public static bool InDesignMode()
        {
            // Reads the default value of the design-mode dependency property. WPF reports true
            // when the view is hosted by a visual designer and false at run time.
            return (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
        }

        /// <summary>
        /// Serializes OnTimer polling against LoadConfiguration, WriteSettings, the dispose step of
        /// Close and the two change-detection queries, so they do not interleave on the same
        /// terminal.
        /// </summary>
        private readonly object _termLockObj = new object();

        public bool IsPrimaryDisplayMode { get; set; } = false;

        public ITerminal ITerminal { get; private set; }

        /// <summary>
        /// Goes through Instance, so it resolves to whatever terminal the current instance holds,
        /// or null when that terminal is not a T200.
        /// </summary>
        public static T200 T200Static => Instance.T200;

        /// <summary>
        /// The typed views below are all casts of the one ITerminal. Exactly the view matching the
        /// loaded terminal's type is non-null, and all are null when nothing is open.
        /// </summary>
        public HFTTerminal HftTerminal => ITerminal as HFTTerminal;

        public TerminalBase TerminalBase => ITerminal as TerminalBase;

        public T200 T200 => ITerminal as T200;

        public TerminalMini TerminalMini => ITerminal as TerminalMini;

        public TermUserSettings UserSettings { get; private set; }

        /// <summary>
        /// Evaluated once at construction. ContentHeight adds 10 pixels when the maximized primary
        /// screen is wider than 2000 pixels.
        /// </summary>
        public bool IsLargeScreen = SystemParameters.MaximizedPrimaryScreenWidth > 2000;

        public bool IsModified { get; private set; }

        public bool IsOpen => ITerminal != null;

        public bool IsAutotest { get; } = false;

        bool _hasIsPresentAnswer;

        /// <summary>
        /// Presence flag written by RefreshPresentAnswer and by the open methods. Assigning the
        /// same value returns early, so the "lost communication" message is logged only once, on a
        /// true-to-false transition. Each real change re-raises the properties derived from it.
        /// </summary>
        private bool HasIsPresentAnswer
        {
            get => _hasIsPresentAnswer;
            set
            {
                if (_hasIsPresentAnswer == value)
                    return;

                if (_hasIsPresentAnswer && !value)
                    Logging.InfoVisible(string.Format(Resources.LostCommunicationWithTerminal, ITerminal?.FullName));

                _hasIsPresentAnswer = value;
                OnPropertyChanged(nameof(ForceUpdateEnabled));
                OnPropertyChanged(nameof(IsConnected));
                OnPropertyChanged(nameof(IsLostConnecting));
                OnPropertyChanged(nameof(HasReports));
            }
        }

        #region Watermark

        private ObservableCollection<PageViewModelBase> _treeItem;
        /// <summary>
        /// Collection the tree view shows. Search and bookmark tasks replace it wholesale rather
        /// than editing it in place.
        /// </summary>
        public ObservableCollection<PageViewModelBase> TreeItem
        {
            get => _treeItem;
            set
            {
                if (_treeItem == value)
                    return;
                _treeItem = value;
                OnPropertyChanged(nameof(TreeItem));
            }
        }

        private string _searchTreeTextBox;
        public string SearchTreeTextBox
        {
            get => _searchTreeTextBox;
            set
            {
                // Normalises the text to trimmed lower case so that matching ignores case. A null
                // value would throw on Trim, which is why ClickDeleteTextTree and ConfigChanged
                // clear it with string.Empty.
                _searchTreeTextBox = value.Trim().ToLower();
                OnPropertyChanged(nameof(SearchTreeTextBox));
                ShowAdditionalInformation = ViewBookmarks || !string.IsNullOrEmpty(SearchTreeTextBox);
                // Only one search task runs at a time. While one is sleeping, new keystrokes just
                // update the field, and the task reads _searchTreeTextBox after its delay. Typing
                // within 700 ms is therefore folded into a single search.
                if (_searchTask == null || _searchTask.IsCompleted)
                    _searchTask = Task.Factory.StartNew(() =>
                    {
                        // A cleared search, signalled by the delete button, is applied at once
                        // instead of waiting out the typing delay.
                        if (!_clickDeleteText)
                            Thread.Sleep(700);
                        else
                            _clickDeleteText = !_clickDeleteText;
                        if (string.IsNullOrEmpty(_searchTreeTextBox))
                        {
                            // An empty query restores the full top-level menu with its hierarchy.
                            TreeItem = ManagerMenu.Menu?.Pages;
                        }
                        else
                        {
                            var query = _searchTreeTextBox;
                            // Flattens the whole tree and keeps pages whose lower-cased title has
                            // a similarity of at least 0.4 to the query, best match first. For
                            // example, scores of 0.35, 0.6 and 0.45 yield the 0.6 page, then the
                            // 0.45 page. The result is a flat list without parent nesting, and
                            // similarity is computed again for sorting.
                            var result = CollectAllPages(ManagerMenu.Menu.Pages)
                                .Where(x =>
                                {
                                    var src = x.Title.ToLower();
                                    var a = FuncHelper.CalculateSimilarity(src, query);
                                    return a >= OverlapCofficient;
                                })
                                .OrderByDescending(y => FuncHelper.CalculateSimilarity(y.Title.ToLower(), query));
                            TreeItem = new ObservableCollection<PageViewModelBase>(result);
                        }
                    });
            }
        }

        private bool _viewBookmarks = false;
        /// <summary>
        /// The setter always refreshes the tree, even when the value does not change.
        /// </summary>
        public bool ViewBookmarks
        {
            get => _viewBookmarks;
            set
            {
                _viewBookmarks = value;
                OnPropertyChanged(nameof(ViewBookmarks));
                UpdateTreeItem();
            }
        }

        private bool _showAdditionalInformation = false;
        public bool ShowAdditionalInformation
        {
            get => _showAdditionalInformation;
            set
            {
                _showAdditionalInformation = value;
                OnPropertyChanged(nameof(ShowAdditionalInformation));
            }
        }
        /// <summary>
        /// Rebuilds the tree on a background task: top-level pages normally, or a flat list of
        /// favorite pages in bookmark mode. It does nothing when no menu exists. A request made
        /// while a previous rebuild is still running is dropped.
        /// </summary>
        public void UpdateTreeItem()
        {
            if (ManagerMenu.Menu?.Pages == null)
                return;
            if (_updateTreeItemsTask == null || _updateTreeItemsTask.IsCompleted)
                _updateTreeItemsTask = Task.Factory.StartNew(() =>
                {
                    // Keeps the extra-information flag in step with both filters. It is shown when
                    // bookmarks are on or a search is active.
                    ShowAdditionalInformation = ViewBookmarks || !string.IsNullOrEmpty(SearchTreeTextBox);
                    IEnumerable<PageViewModelBase> page;
                    if (!_viewBookmarks)
                    {
                        var tmp = ManagerMenu.Menu?.Pages;
                        page = tmp;
                    }
                    else
                        page = CollectAllPages(ManagerMenu.Menu?.Pages).Where(x => x.IsFavorite == true);
                    TreeItem = new ObservableCollection<PageViewModelBase>(page);
                });
        }

        public List<DropDownItemViewModel> ThemeItems { get; set; } = new List<DropDownItemViewModel>();

        /// <summary>
        /// A new command object is created on each read. The flag is set before the text is cleared
        /// so the search task started by the setter skips its delay.
        /// </summary>
        public ICommand ClickDeleteTextTree => new DelegateCommand(o =>
        {
            _clickDeleteText = true;
            SearchTreeTextBox = string.Empty;
        });

        public ICommand BookmarksClick => new DelegateCommand(o =>
        {
            ViewBookmarks = !ViewBookmarks;
        });

        /// <summary>
        /// Flattens the page tree depth-first, with each parent placed before its children.
        /// Enumerating a null sequence throws, so callers pass an existing menu.
        /// </summary>
        private List<PageViewModelBase> CollectAllPages(IEnumerable<PageViewModelBase> treePages)
        {
            var list = new List<PageViewModelBase>();

            foreach (var treePage in treePages)
                CollectPages(treePage, list);
            return list;
        }

        private void CollectPages(PageViewModelBase page, IList<PageViewModelBase> result)
        {
            // A null entry is skipped together with everything that would sit below it.
            if (page == null)
                return;
            result.Add(page);
            foreach (var pageViewModelBase in page.Pages)
                CollectPages(pageViewModelBase, result);
        }

        /// <summary>
        /// After confirmation, this unmarks every favorite page in the tree and clears the stored
        /// favorites list. It then saves the user settings and rebuilds the tree so bookmark mode
        /// shows the emptied list.
        /// </summary>
        public ICommand DeleteAllFromBookmarks => new DelegateCommand(o =>
        {
            if (!Message.Question(Resources.AccuratelyRemoveAllFromBookmarks))
                return;
            var pages = CollectAllPages(ManagerMenu.Menu.Pages);
            foreach (var p in pages.Where(p => p.IsFavorite))
            {
                p.IsFavorite = false;
            }
            Arm4UserSettings.Inst.FavoritePages.Clear();
            BaseUserSettings.Save();
            UpdateTreeItem();
        });

        #endregion

        /// <summary>
        /// Connected means a connection object exists and the last presence poll answered.
        /// HasConnection only checks the object, and IsOffline is a terminal opened without any
        /// connection, for example from a configuration file.
        /// </summary>
        public bool IsConnected => ITerminal?.IConnection != null && HasIsPresentAnswer;

        public bool HasConnection => ITerminal?.IConnection != null;

        public bool IsOffline => ITerminal != null && ITerminal.IConnection == null;

        /// <summary>
        /// A connection that stopped answering is reported as lost only while polling is not
        /// paused.
        /// </summary>
        public bool IsLostConnecting => ITerminal?.IConnection != null && !HasIsPresentAnswer && !Pause;

        public bool IsMini => ITerminal is TerminalMini;

        public static bool IsT200 => Instance.ITerminal is T200;

        public static bool IsHft => Instance.ITerminal is HFTTerminal;

        public bool CanSave => IsOffline && IsModified;

        /// <summary>
        /// The whole &amp;&amp; chain is the condition of the ?: operator. For an online T200 whose
        /// config does not report the extended service function as unsupported (null counts as
        /// supported), the result is WriteControlTestEnabled. In every other case it is true.
        /// </summary>
        public bool CanEnabledWriteSettings
        {
            get
            {
                return IsT200 && !IsOffline
                && T200Static.Config?.ExtendedServiceFunctionSupported() != false
                ? T200Static.WriteControlTestEnabled
                : true;
            }
        }

        /// <summary>
        /// The empty setter lets two-way bindings write the property without effect. The value
        /// always comes from IsOpen. TerminalInfoHidden and VectorDiagramHidden follow the same
        /// pattern.
        /// </summary>
        public bool IsClosed
        {
            get => !IsOpen;
            set
            {
            }
        }

        public ManagerMenu ManagerMenu { get; set; }

        /// <summary>
        /// Writes go through SelectPage, which deactivates the old page and raises the dependent
        /// properties.
        /// </summary>
        public PageViewModelBase SelectedPage
        {
            get => _selectedPage;
            set => SelectPage(value);
        }

        PageViewModelBase _selectedPage;
        PageViewModelBase _selectedMenuItem;

        public PageViewModelBase SelectedMenuItem
        {
            get
            {
                return _selectedMenuItem;
            }
            set
            {
                _selectedMenuItem = value;
                OnPropertyChanged(nameof(SelectedMenuItem));
            }
        }

        PageViewModelBase _mainPaneContent;
        public PageViewModelBase MainPaneContent
        {
            get => _mainPaneContent;
            set
            {
                _mainPaneContent = value;
                OnPropertyChanged(nameof(MainPaneContent));
            }
        }

        PageViewModelBase _mainLogicPaneContent;
        public PageViewModelBase MainLogicPaneContent
        {
            get => _mainLogicPaneContent;
            set
            {
                _mainLogicPaneContent = value;
                OnPropertyChanged(nameof(MainLogicPaneContent));
            }
        }

        PageViewModelBase _mainSlowLogicPaneContent;
        public PageViewModelBase MainSlowLogicPaneContent
        {
            get => _mainSlowLogicPaneContent;
            set
            {
                _mainSlowLogicPaneContent = value;
                OnPropertyChanged(nameof(MainSlowLogicPaneContent));
            }
        }

        PageViewModelBase _mainLogicFlexPaneContent;
        public PageViewModelBase MainLogicFlexPaneContent
        {
            get => _mainLogicFlexPaneContent;
            set
            {
                _mainLogicFlexPaneContent = value;
                OnPropertyChanged(nameof(MainLogicFlexPaneContent));
            }
        }

        public List<PageViewModelBase> SelectedPagePath => _selectedPage?.GetPathFromPage();

        public StatesBarViewModel StatesBar { get; } = new StatesBarViewModel();
        public StatesAndCommandsHftViewModel StatesAndCommandsHft { get; private set; } = new StatesAndCommandsHftViewModel();
        public StartTerminalModeViewModel TerminalModeBar { get; } = new StartTerminalModeViewModel();
        public SimulationTerminalViewModel SimulationModeBar { get; } = new SimulationTerminalViewModel();

        /// <summary>
        /// Whether the warning bar is allowed is decided once, when the view model is created.
        /// </summary>
        public WarningBarViewModel WarningBar { get; } = new WarningBarViewModel(ServiceFuncManager.FuncAllowed(FuncExtentions.WarningBar));

        public NavigationViewModel Nav { get; }

        public PageViewModelBase TerminalInfo { get; set; }

        public bool TerminalInfoHidden
        {
            get => ITerminal == null || Arm4UserSettings.Inst.InfoPanelHidden;
            set
            {
            }
        }

        public bool VectorDiagramHidden
        {
            get => !(SelectedPage is IVectorDiagramPage);
            set
            {
            }
        }

        bool _pause;
        /// <summary>
        /// While true, OnTimer skips the status bars and the page and panel refreshes, and
        /// IsLostConnecting stays false. Every assignment is traced to the log.
        /// </summary>
        public bool Pause
        {
            get
            {
                return _pause;
            }
            set
            {
                _pause = value;
                Logging.TraceApp($"Pause = {value}");
                OnPropertyChanged(nameof(Pause));
            }
        }

        public bool ForceUpdateEnabled => IsConnected && SelectedPage != null && SelectedPage.IsForceUpdateAllowed;

        public string ProductVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public string ProductNameWithVersion => string.Format(Resources.ProductName0, ProductVersion);

        public string ProductName => Resources.ProductName;

        /// <summary>
        /// Picks one of three title forms. With a connection it is "Caption - Address -
        /// ProductName". For an offline terminal it is "&lt;config file name&gt; - ProductName".
        /// With no terminal it is the product name alone.
        /// </summary>
        public string Title => IsOpen
            ? HasConnection
                ? string.Format("{0} - {1} - {2}", ITerminal.Caption, ITerminal.Address, ProductName)
              : string.Format("{0} - {1}", Path.GetFileName(ITerminal.ConfigFileName), ProductName)
            : ProductName;

        public bool HaveSettingsGroups => T200?.UseSettingGroups ?? false;

        public bool HasUserPanel => HasConnection && ITerminal?.IsUserEnabled == true;

        public bool HasStateBar => HasConnection && TerminalBase?.HasStateBar == true;

        public bool HasReports => (IsOffline || IsConnected) && TerminalBase?.HasReports == true;

        public bool HasUser => ITerminal?.HasUser ?? false;

        /// <summary>
        /// A TerminalBase terminal decides through its user object, where a missing user means
        /// false. Otherwise the flag is true only for an HFT terminal authorised with the admin
        /// role.
        /// </summary>
        public bool IsAdminIcon => (TerminalBase != null)
            ? TerminalBase.User?.IsAdminIcon ?? false
            : HftTerminal?.AutorizedRole == HFTProtocols.Enums.UserRoles.admin;

        public bool CanAdminister => TerminalBase?.User?.CanAdminister == true;

        public bool CanChangePassword => TerminalBase?.CanChangePassword ?? false;

        /// <summary>
        /// CanLogoutButton and CanWriteButton use the same rule. For a TerminalBase terminal they
        /// are true unless it has connection protection. For an HFT terminal they are always true,
        /// and with no terminal they are false.
        /// </summary>
        public bool CanLogoutButton => TerminalBase != null
            ? !TerminalBase.HasConnectionProtect
            : (HftTerminal != null);

        public bool CanWriteButton => TerminalBase != null
            ? !TerminalBase.HasConnectionProtect
            : (HftTerminal != null);

        public bool IsReadonlyPage
        {
            get
            {
                // True when no page is selected. Otherwise it needs the page to either not require
                // authorization or have a logged-in user, and the page's CheckReadonly must return
                // false.
                return SelectedPage == null || ((!SelectedPage.IsAutorization || HasUser) && !SelectedPage.CheckReadonly());
            }
        }

        public bool IsLogicPage => SelectedPage?.IsLogic ?? false;

        public bool IsSlowLogicPage => SelectedPage?.IsSlowLogic ?? false;

        public bool IsLogicFlexPage => SelectedPage?.IsLogicFlex ?? false;

        public bool HasDisplaySettingsMode => T200Static?.Cfg08 ?? false;

        public bool ExportSCLFileVisible => T200Static?.Config?.EthernetProtocols.Iec61850IsPresent == true;

        public bool HasTerminalMode => T200Static?.Cfg11And8003 ?? false;

        /// <summary>
        /// The base height is 112 with terminal mode and 92 without, plus 10 on a large screen,
        /// plus 10 unless the theme matches "Office2013". For example, terminal mode on a large
        /// screen with a dark theme gives 112 + 10 + 10 = 132.
        /// </summary>
        public int ContentHeight => //Ярлыки на главной странице
            (HasTerminalMode ? 112 : 92) + (IsLargeScreen ? 10 : 0) + (!BaseUserSettings.Instance.Theme.In("Office2013") ? 10 : 0);

        public bool IsLogicHandCursorMode
        {
            get => Arm4UserSettings.Inst.IsLogicHandCursorMode;
            set => Arm4UserSettings.Inst.IsLogicHandCursorMode = value;
        }

        public bool IsSecurityLogMenuItemVisible => T200Static?.Cfg7109And8002 ?? false;

        public bool DecryptLogAllowed => ServiceFuncManager.FuncAllowed(FuncExtentions.SecurityLog);

        /// <summary>
        /// Activation is refused whenever Utility.DateTimeIsFake reports true.
        /// </summary>
        public bool ServiceFuncActivationAllowed => !Utility.DateTimeIsFake();

        /// <summary>
        /// Import is disabled only for a T200 with a Der object in two cases. The first is when its
        /// SDI report level is Simulation and primary settings are not used. The second is when
        /// CFG41 is false while the menu is activated. Without a T200 or without Der, import stays
        /// enabled.
        /// </summary>
        public bool ImportSettingsEnabled
        {
            get
            {
                var der = T200Static?.Der;
                if (der != null)
                {
                    if (der.SdiReportLevel == SdiReportLevels.Simulation &&
                        !der.UsePrimarySettings)
                    {
                        return false;
                    }
                    if (T200Static?.CFG41 == false && ManagerMenu.Activated)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public string ImportSettingsText => IsT200 ? Resources.ImportSettingsXmlMenuItem : Resources.ImportSettingsProgress;

        public bool _documentVisible = true;
        /// <summary>
        /// Показывать документацию
        /// </summary>
        public bool DocumentVisible
        {
            get => _documentVisible;
            set
            {
                if (_documentVisible == value)
                    return;
                _documentVisible = value;
                OnPropertyChanged(nameof(DocumentVisible));
            }
        }

        /// <summary>
        /// Returns false for anything but a T200, and for a T200 whose Cfg08AndDisabledInterface is
        /// set. The per-role check applies only online, with Cfg7109And8002 set, and when the
        /// permission's enum name appears in the configured permission list. It then asks the user
        /// object, falling back to HasUser when there is none. In all other cases it returns true.
        /// </summary>
        public static bool AllowUserPermission(Terminal200Permissions permission)
        {
            //Проверяем, поддерживает ли терминал многоролевую систему, наличие текущего пользователя и права на просмотр этой страницы.
            if (!(Instance.ITerminal is T200 t200) || t200.Cfg08AndDisabledInterface)
                return false;
            if (t200.Cfg7109And8002 && !Instance.IsOffline && t200.Config.LZGConfig.SystemPermissionsList.CheckExistPermissionByName(permission.ToString()))
            {
                if (t200.User == null)
                {
                    return Instance.HasUser;
                }

                return t200.User.HasPermission(permission);
            }
            return true;
        }

        #region Constructors

        public MainViewModel() : this(false)
        {
        }

        /// <summary>
        /// Instance is assigned first because ManagerMenu receives this object, and the static
        /// accessors need Instance while the menu is being built. In design mode a bare T200 is
        /// created so the designer has a terminal to bind to.
        /// </summary>
        public MainViewModel(bool isAutotest)
        {
            Instance = this;
            IsAutotest = isAutotest;
            if (InDesignMode())
            {
                Nav = new NavigationViewModel(this);
                ITerminal = new T200();
                T200.InitDesignMode();
            }
            else
            {
                Nav = new NavigationViewModel(this);
            }
            ManagerMenu = new ManagerMenu(this, ProfileSettings.Instance.SelectedProfileName);
            SetMenuItem();
            CzgConfig2.InitLibraryPath(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Rebuilds the six theme entries. Each entry receives the active tag so it can mark itself
        /// as current. Without an argument, the tag is the saved theme.
        /// </summary>
        public void SetMenuItem(string activeTag = null)
        {
            activeTag = activeTag ?? BaseUserSettings.Instance.Theme;
            ThemeItems.Clear();
            ThemeItems.Add(new DropDownItemViewModel(Resources.ThemeDarkOneMenuItem, "Expression_Dark", activeTag));
            ThemeItems.Add(new DropDownItemViewModel(Resources.ThemeDarkTwoMenuItem, "Green", activeTag));
            ThemeItems.Add(new DropDownItemViewModel(Resources.ThemeLightMenuItem, "Office2013", activeTag));
            ThemeItems.Add(new DropDownItemViewModel(Resources.ThemeGrayOneMenuItem, "Summer", activeTag));
            ThemeItems.Add(new DropDownItemViewModel(Resources.ThemeGrayTwoMenuItem, "VisualStudio2013", activeTag));
            ThemeItems.Add(new DropDownItemViewModel(Resources.ThemeBlueMenuItem, "Windows7", activeTag));

        }

        #endregion

        /// <summary>
        /// Called periodically to poll the terminal. The thread culture is reset on every tick to
        /// the localization manager's default culture, with "ru" as the fallback.
        /// </summary>
        public void OnTimer()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture =
                Telerik.Windows.Controls.LocalizationManager.DefaultCulture ??
                CultureInfo.GetCultureInfo("ru"); //KZALOG-798. У всех нумерическая индикация отличается
            // в зависимости от выставленного системного часового пояса
            lock (_termLockObj)
            {
                // Presence is refreshed first so that IsConnected, used by every branch below,
                // reflects this tick's answer.
                RefreshPresentAnswer();
                OnPropertyChanged(nameof(IsConnected));
                OnPropertyChanged(nameof(HasConnection));
                if (T200?.HasStateBar == true && !Pause)
                {
                    StatesBar.UpdateTimerFull(T200, IsConnected);
                    if (WarningBar.IsAllowed)
                        WarningBar.UpdateTimer(T200, IsConnected);
                }
                if (HftTerminal != null && !Pause)
                {
                    StatesAndCommandsHft.UpdateTimer(HftTerminal, IsConnected);
                }
                // The mode bars, the selected page and the information panel are refreshed only
                // while connected. Pause suppresses the page and panel, and a hidden panel is not
                // refreshed at all.
                if (IsConnected)
                {
                    if (T200 != null && HasTerminalMode)
                    {
                        TerminalModeBar.UpdateTimerFull(T200, IsConnected);
                        SimulationModeBar.UpdateTimerFull(T200, IsConnected);
                    }
                    if (!Pause)
                    {
                        SelectedPage?.OnUpdateTimer(ITerminal);
                        if (!Arm4UserSettings.Inst.InfoPanelHidden)
                            TerminalInfo?.OnUpdateTimer(ITerminal);
                    }
                }
            }
        }

        /// <summary>
        /// For a TerminalBase terminal, presence is the client's IsPresent answer, and any missing
        /// link in the chain counts as absent. For an HFT terminal it first requests the current
        /// state, then reads IsOnline. With no terminal the flag keeps its last value.
        /// </summary>
        public void RefreshPresentAnswer()
        {
            if (TerminalBase != null)
            {
                HasIsPresentAnswer = TerminalBase.Connection?.Client?.IsPresent() == true;
            }
            else if (HftTerminal != null)
            {
                HftTerminal.CommandManager.ReadCurrentState(null);
                HasIsPresentAnswer = HftTerminal.IsOnline;
            }
        }

        /// <summary>
        /// Uninitializes the previous terminal before replacing it. A description marked IsUso
        /// yields a TerminalMini, and anything else yields a T200. No property change or
        /// ConfigChanged is raised here.
        /// </summary>
        public TerminalBase CreateTerminal(TermConnection connection, TermDescription description)
        {
            ITerminal?.OnUninitializing();

            ITerminal = description.IsUso ? new TerminalMini(connection) : (TerminalBase)new T200(connection);
            return TerminalBase;
        }

        /// <summary>
        /// Pause is held during the swap so OnTimer skips updates while the menu is rebuilt for the
        /// new terminal. Presence is set to true last, after ConfigChanged, so the connected
        /// indicators switch on together with the new configuration.
        /// </summary>
        public void RegisterHFTTerminal(HFTTerminal terminal)
        {
            Pause = true;
            ITerminal?.OnUninitializing();
            ITerminal = terminal;
            TerminalInfo = new HftTerminalInfoViewModel(terminal)
            {
                Title = Resources.Information,
                ImageFile = "information.png",
            };

            ManagerMenu.CreateMenu();
            Pause = false;
            ConfigChanged();
            Logging.InfoVisible(string.Format(Resources.TerminalLoaded0, terminal.FullName));
            HasIsPresentAnswer = true;
        }

        /// <summary>
        /// Runs under the terminal lock so a timer tick cannot poll a half-loaded terminal. In the
        /// T200 branch, T200Static resolves through Instance to the terminal just assigned, so
        /// ITerminal must be set before that branch runs. The per-terminal settings.xml is loaded
        /// from the terminal's data path before ConfigChanged resets the view.
        /// </summary>
        public void LoadConfiguration(TerminalBase terminal)
        {
            lock (_termLockObj)
            {
                ITerminal = terminal;
                if (terminal is TerminalMini)
                {
                    terminal.LoadConfigurationCommand();
                    ((TerminalMini)ITerminal).MiniCfg.OnConfigChanged += OnConfigChanged;
                    TerminalInfo = new TerminalInfoMini()
                    {
                        Title = Resources.Information,
                        ImageFile = "information.png",
                    };
                }
                else
                {
                    terminal.LoadConfigurationCommand();
                    T200Static.Config.OnConfigChanged += OnConfigChanged;
                    T200Static.EnabledCheckConfigurationChanged = true;
                    TerminalInfo = new TerminalInfoViewModel()
                    {
                        Title = Resources.Information,
                        ImageFile = "information.png",
                    };
                }
                ManagerMenu.IsOnline = true;
                UserSettings = TermUserSettings.LoadUserSettings(terminal.GetDataPath("settings.xml"));
                HasIsPresentAnswer = true;
                ConfigChanged();
            }
        }

        /// <summary>
        /// For a TerminalMini, the configuration counts as modified if its Settings or DspSettings
        /// report a change, and a missing DspSettings counts as changed. For any other terminal,
        /// the ?? true fallbacks make every configuration-change event set IsModified to true.
        /// </summary>
        private void OnConfigChanged(object sender, EventArgs e)
        {
            IsModified = ((ITerminal as TerminalMini)?.MiniCfg?.Settings.IsChanged ?? true) ||
                         (((ITerminal as TerminalMini)?.MiniCfg?.DspSettings)?.IsChanged ?? true);
            OnPropertyChanged("CanWriteSettings");
            OnPropertyChanged(nameof(CanSave));
        }

        /// <summary>
        /// Recomputes the modified state on demand through the same path the configuration event
        /// uses.
        /// </summary>
        public void NotifyConfigChanged()
        {
            OnConfigChanged(null, null);
        }

        /// <summary>
        /// Only a path whose extension exactly equals Features.ArhFileExtension is opened, and any
        /// other path throws NotSupportedException. The file is opened, then
        /// LoadConfigurationBefore and the equipment correction run, before the view switches to
        /// offline mode and subscribes to changes.
        /// </summary>
        public void OpenConfigFile(string filepath, string lgzFileName)
        {
            if (Path.GetExtension(filepath) == Features.ArhFileExtension)
            {
                ITerminal = new T200();
                T200Static.OpenConfiguration(filepath, false, lgzFileName);
                T200Static.LoadConfigurationBefore();
                T200Static.CorrectEquipmentImosSettings();
                TerminalInfo = new TerminalInfoViewModel()
                {
                    Title = Resources.Information,
                    ImageFile = "information.png",
                };
                ManagerMenu.IsOnline = false;
                UserSettings = TermUserSettings.LoadUserSettings(TerminalBase.GetDataPath("settings.xml"));
                T200Static.Config.OnConfigChanged += OnConfigChanged;
                ConfigChanged();
            }
            else
                throw new NotSupportedException();
        }

        /// <summary>
        /// Adopts an already created T200 as an offline terminal. It prepares its configuration,
        /// loads its settings.xml and subscribes to configuration changes before resetting the
        /// view.
        /// </summary>
        public void OpenOfflineTerminal(T200 t200)
        {
            ITerminal = t200;
            TerminalInfo = new TerminalInfoViewModel()
            {
                Title = Resources.Information,
                ImageFile = "information.png",
            };
            t200.LoadConfigurationBefore();
            ManagerMenu.IsOnline = false;
            UserSettings = TermUserSettings.LoadUserSettings(t200.GetDataPath("settings.xml"));
            t200.Config.OnConfigChanged += OnConfigChanged;
            ConfigChanged();
        }

        /// <summary>
        /// Requires a TerminalBase terminal; with none loaded, the call dereferences null. The lock
        /// keeps the write from interleaving with timer polling.
        /// </summary>
        public void WriteSettings()
        {
            lock (_termLockObj)
            {
                TerminalBase.WriteSettings();
            }
        }

        /// <summary>
        /// Clears the selection field directly, without Deactivate or a SelectedPage change event.
        /// Clearing the search starts a delayed task that restores the full tree. Resetting
        /// ViewBookmarks rebuilds the tree at once.
        /// </summary>
        public void ConfigChanged()
        {
            _selectedPage = null;
            IsModified = false;
            SearchTreeTextBox = string.Empty;
            ViewBookmarks = false;
            ShowAdditionalInformation = false;
            UpdateConfigProperty();
            Nav.Clear();
        }

        /// <summary>
        /// Re-raises every property that depends on the current terminal. The user-related names
        /// are raised only while a terminal exists.
        /// </summary>
        public void UpdateConfigProperty()
        {
            OnPropertyChanged(nameof(IsOpen));
            OnPropertyChanged(nameof(ITerminal));
            OnPropertyChanged(nameof(IsConnected));
            OnPropertyChanged(nameof(HasConnection));
            OnPropertyChanged("CanWriteSettings");
            OnPropertyChanged(nameof(IsOffline));
            OnPropertyChanged(nameof(IsClosed));
            OnPropertyChanged(nameof(Title));
            OnPropertyChanged(nameof(VectorDiagramHidden));
            OnPropertyChanged(nameof(HaveSettingsGroups));
            if (ITerminal != null)
            {
                OnPropertyChanged("UserName");
                OnPropertyChanged(nameof(HasUser));
                OnPropertyChanged("IsUserEnabled");
            }
            OnPropertyChanged(nameof(HasUserPanel));
            OnPropertyChanged(nameof(HasStateBar));
            OnPropertyChanged(nameof(HasReports));
            OnPropertyChanged(nameof(IsMini));
            OnPropertyChanged(nameof(HasDisplaySettingsMode));
            OnPropertyChanged(nameof(TerminalInfo));
            OnPropertyChanged(nameof(TerminalInfoHidden));
            OnPropertyChanged(nameof(ForceUpdateEnabled));
            OnPropertyChanged(nameof(IsSecurityLogMenuItemVisible));
            OnPropertyChanged(nameof(IsLostConnecting));
            OnPropertyChanged(nameof(ExportSCLFileVisible));
            OnPropertyChanged(nameof(HasTerminalMode));
            OnPropertyChanged(nameof(ContentHeight));
            OnPropertyChanged(nameof(HftTerminal));
            OnPropertyChanged(nameof(TerminalBase));
            OnPropertyChanged(nameof(T200));
            OnPropertyChanged(nameof(IsT200));
            OnPropertyChanged(nameof(IsHft));
            OnPropertyChanged(nameof(ImportSettingsText));
            OnPropertyChanged(nameof(ImportSettingsEnabled));
            OnPropertyChanged(nameof(TerminalMini));
            OnPropertyChanged(nameof(IsAdminIcon));
            OnPropertyChanged(nameof(CanAdminister));
            OnPropertyChanged(nameof(CanChangePassword));
            OnPropertyChanged(nameof(CanLogoutButton));
        }

        public void UpdateContentHeight()
        {
            OnPropertyChanged(nameof(ContentHeight));
        }

        /// <summary>
        /// Empties the menu, the main panes and navigation, and disposes the information panel. The
        /// terminal itself is left open.
        /// </summary>
        public void CloseWithDispatcher()
        {
            Logging.TraceAppMethod();
            ManagerMenu.Clear();
            MainPaneContent = null;
            MainLogicPaneContent = null;
            MainLogicFlexPaneContent = null;
            Nav?.Clear();
            TerminalInfo?.Dispose();
            TerminalInfo = null;
            OnPropertyChanged(nameof(TerminalInfo));
        }

        /// <summary>
        /// Settings are saved before Disconnect because SaveTermSettings returns early once
        /// IsConnected is false. Disposal and nulling run under the lock, so a tick that holds it
        /// finishes before the terminal goes away. ConfigChanged then runs with a null terminal so
        /// every bound flag falls back to its closed state.
        /// </summary>
        public void Close()
        {
            Logging.TraceAppMethod();
            ITerminal?.Logout();
            SaveTermSettings();
            UserSettings = null;
            _selectedPage?.Deactivate();
            _selectedPage = null;
            OnPropertyChanged(nameof(SelectedPage));
            ITerminal?.Disconnect();
            lock (_termLockObj)
            {
                ITerminal?.Dispose();
                ITerminal = null;
                ConfigChanged();
            }
            StatesBar?.Clear();
            base.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Saves settings and deactivates the current page but keeps the terminal open.
        /// </summary>
        public void Exit()
        {
            SaveTermSettings();
            _selectedPage?.Deactivate();
        }

        /// <summary>
        /// Saves only for a connected TerminalBase terminal. Offline and HFT sessions are not
        /// written by this method.
        /// </summary>
        public void SaveTermSettings()
        {
            if (!IsConnected || TerminalBase == null)
                return;

            UserSettings?.SaveUserSettings(TerminalBase.GetDataPath("settings.xml"));
        }

        internal delegate void SelectPageDelegate(PageViewModelBase page);

        internal static event SelectPageDelegate OnSelectPage;

        /// <summary>
        /// Raises the static OnSelectPage event for its subscribers. With none attached, nothing
        /// happens.
        /// </summary>
        static internal void SelectionPage(PageViewModelBase page)
        {
            OnSelectPage?.Invoke(page);
        }

        /// <summary>
        /// Selecting the already selected page does nothing. The old page is deactivated with
        /// false, and the new page is updated and recorded in navigation before it becomes current.
        /// The dependent properties are then raised.
        /// </summary>
        private void SelectPage(PageViewModelBase newPage)
        {
            if (_selectedPage == newPage)
                return;
            _selectedPage?.Deactivate(false);
            if (newPage != null)
            {
                newPage.Update();
                Nav.OnPageSelect(newPage);
            }
            _selectedPage = newPage;
            UpdateSelectPageProperty();
            Nav.Invalidate();
        }
        public void UpdateSelectPageProperty()
        {
            OnPropertyChanged(nameof(SelectedPage));
            OnPropertyChanged(nameof(SelectedPagePath));
            OnPropertyChanged(nameof(VectorDiagramHidden));
            OnPropertyChanged(nameof(IsReadonlyPage));
            OnPropertyChanged(nameof(IsLogicPage));
            OnPropertyChanged(nameof(IsLogicFlexPage));
            OnPropertyChanged(nameof(IsSlowLogicPage));
            OnPropertyChanged(nameof(ForceUpdateEnabled));
        }

        /// <summary>
        /// An empty or null action is ignored. Nothing is written when no instance exists or the
        /// terminal is not a TerminalBase.
        /// </summary>
        public static void WriteUserAction(string action, string desc = null)
        {
            if (!string.IsNullOrEmpty(action))
                Instance?.TerminalBase?.ActionTerminalLog.Write(action, desc);
        }

        /// <summary>
        /// The checks short-circuit, so the T200 is queried only when it has a configuration and is
        /// connected. Otherwise the result is false.
        /// </summary>
        public bool IsActiveSettingsGroupChanged()
        {
            lock (_termLockObj)
                return ITerminal is T200 t200 && t200.Config != null && IsConnected && t200.DetectChangedActiveGroup();
        }

        /// <summary>
        /// Загруженная конфигурация отличается от той, которую считал терминал
        /// </summary>
        public bool IsConfigurationChanged()
        {
            // Uses the same guards as IsActiveSettingsGroupChanged, under the lock, before asking
            // the T200 to compare configurations.
            lock (_termLockObj)
                return ITerminal is T200 t200 && t200.Config != null && IsConnected && t200.DetectChangedConfiguration();
        }

        /// <summary>
        /// Re-evaluates whether the information panel is hidden after the user setting changes.
        /// </summary>
        public void UpdateInformationBarHiddenProperty()
        {
            OnPropertyChanged(nameof(TerminalInfoHidden));
        }

    }
}
