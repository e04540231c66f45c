/*
 * Owns the main view model's menu tree and the list of menu profiles the user can pick.
 * UpdateProfileMenus builds a Default entry followed by one entry per saved profile. CreateMenu
 * then chooses the menu type from the terminal kind, marks favorite pages and hands the page tree
 * to the main view model. Picking a profile goes through SetProfileDelegate, which reloads the
 * menu items, saves the chosen name and resets navigation. Clear disposes pages and cached nodes
 * and sets Menu to null, so CreateMenu has to run again before Menu is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Arm4.Model;

namespace Arm4.View
{
    using Arm4.View.Mini;

    sealed class ManagerMenu : ViewModelBase<MainViewModel>
    {
        #region Members

        string _selectedMenuName;
        MainViewModel _mainVM;
        bool _isOnline;

        #endregion

        #region Properties

        public PageViewModelBase Menu { get; set; }

        /// <summary>
        /// Set while the profile menu is activated on the terminal; MainViewModel then refuses to
        /// import settings into a terminal without CFG41.
        /// </summary>
        public bool Activated { get; set; }

        /// <summary>
        /// Profile menus are offered only for an online T200 terminal. The IsOnline setter raises
        /// this property's change notification.
        /// </summary>
        public bool HasMenus => IsOnline && Owner.ITerminal is T200;

        /// <summary>
        /// Each read rebuilds a ProfileViewModel from the saved items of the selected profile and
        /// is true when any drop item is flagged new. If no saved profile has the selected name, as
        /// with Default, the result is false.
        /// </summary>
        public bool IsError
        {
            get
            {
                var profileMenu = ProfileSettings.Instance.ProfileItems.FirstOrDefault(m => m.Name == _selectedMenuName);
                if (profileMenu != null)
                {
                    var profileMenuVM = new ProfileViewModel(null, null, profileMenu.Items, profileMenu.DeleteItems);
                    return profileMenuVM.DropItems.Any(i => i.IsNew);
                }

                return false;
            }
        }

        public bool IsOnline
        {
            get { return _isOnline; }
            set { _isOnline = value; OnPropertyChanged(nameof(HasMenus)); }
        }

        /// <summary>
        /// Cache of menu nodes keyed by item type. Clear disposes each cached node and then empties
        /// the list.
        /// </summary>
        public List<KeyValuePair<MenuItemType, MenuNodeViewModel>> MenuNodeViewModelCache = new List<KeyValuePair<MenuItemType, MenuNodeViewModel>>();

        public List<ProfileMenuItemViewModel> Menus { get; private set; } = new List<ProfileMenuItemViewModel>();

        #endregion

        #region Constructors

        public ManagerMenu(MainViewModel mainViewModel, string selectedMenuName) : base(mainViewModel)
        {
            _selectedMenuName = selectedMenuName;
            _mainVM = mainViewModel;

            UpdateProfileMenus();
        }

        #endregion

        #region Methods

        public void UpdateProfileMenus()
        {
            Menus = new List<ProfileMenuItemViewModel>();

            // Default is always the first entry, so Menus.First() falls back to it whenever the
            // selected name matches no saved profile.
            Menus.Add(new ProfileMenuItemViewModel(@"Default", new KeyValuePair<string, List<MenuXmlItem>>("Default", MenuViewModel.DefaultMenu), SetProfileDelegate));
            foreach (var profile in ProfileSettings.Instance.ProfileItems)
            {
                Menus.Add(new ProfileMenuItemViewModel(profile.Name, new KeyValuePair<string, List<MenuXmlItem>>(profile.Name, profile.Items), SetProfileDelegate));
            }

            OnPropertyChanged(nameof(Menus));
            OnPropertyChanged(nameof(HasMenus));
        }

        public void CreateMenu()
        {
            if (Owner.ITerminal is TerminalMini termMini)
            {
                Menu = new MenuMini(termMini, true);
            }
            else if (Owner.ITerminal is T200 term)
            {
                if (IsOnline)
                {
                    // The selected profile is used, or Default when the name matches none; that
                    // entry is checked and its items build the menu.
                    var profile = Menus.FirstOrDefault(m => m.Header == _selectedMenuName) ?? Menus.First();
                    profile.IsChecked = true;
                    Menu = new MenuViewModel(this, term, profile.Obj.Value);
                }
                else
                {
                    // An offline T200 always gets the fixed offline menu, whatever profile is
                    // selected.
                    Menu = new MenuViewModel(this, term, MenuViewModel.OfflineMenu);
                }
            }
            else if (Owner.HftTerminal != null)
            {
                Menu = new MenuHFT(Owner.HftTerminal);
            }

            // Walks the whole tree depth-first and marks each page whose path is in the user's
            // saved favorites.
            var pages = CollectAllPages(Menu.Pages);
            foreach (var page in pages)
                if (Arm4UserSettings.Inst.FavoritePages.Contains(page.GetPath()))
                    page.IsFavorite = true;

            _mainVM.TreeItem = Menu.Pages;
            OnPropertyChanged(nameof(Menu));
        }

        private List<PageViewModelBase> CollectAllPages(IEnumerable<PageViewModelBase> treePages)
        {
            var result = new List<PageViewModelBase>();
            foreach (var rootPage in treePages) 
                CollectPages(rootPage, result);
            return result;
        }

        private void CollectPages(PageViewModelBase page, IList<PageViewModelBase> result)
        {
            if (page == null)
                return;

            result.Add(page);

            foreach (var subPage in page.Pages)
                CollectPages(subPage, result);
        }

        public void UpdateMenu()
        {
            if (Owner.ITerminal is T200 && IsOnline)
            {
                var profile = Menus.FirstOrDefault(m => m.Header == _selectedMenuName) ?? Menus.First();
                // Applies the current profile again, which reloads the items and returns selection
                // to the first page.
                SetProfileDelegate(profile.Obj);
            }
        }

        /// <summary>
        /// Called by profile menu items and by UpdateMenu. Steps: load the items into the menu,
        /// save the name to settings, uncheck all entries and check the first one matching the
        /// name, clear navigation history, then select the first top-level page.
        /// </summary>
        void SetProfileDelegate(KeyValuePair<string, List<MenuXmlItem>> profile)
        {
            if (Menu is MenuViewModel menu)
                menu.SetItemXmlData(profile.Value);

            Logging.TraceUserMethod(profile.Key);

            _selectedMenuName = ProfileSettings.Instance.SelectedProfileName = profile.Key;
            ProfileSettings.Save();

            Menus.ForEach(m => m.IsChecked = false);

            var selectedMenu = Menus.FirstOrDefault(m => m.Header == _selectedMenuName);
            if (selectedMenu != null) selectedMenu.IsChecked = true;

            OnPropertyChanged(nameof(Menu));
            OnPropertyChanged(nameof(IsError));

            Owner.Nav.Clear();
            // Invoke runs the selection on the UI dispatcher and waits for it. If there is no
            // current application, nothing is selected.
            System.Windows.Application.Current?.Dispatcher?.Invoke(new Action(() => MainViewModel.SelectionPage(Menu.Pages.FirstOrDefault())));
        }

        /// <summary>
        /// Follows child indices from the menu root; for example, [2,0] picks the first child of
        /// the third top-level page. An empty path or any index out of range returns null.
        /// </summary>
        public PageViewModelBase SearchPageByIndexPath(List<int> indexPath)
        {
            if (!indexPath.Any()) return null;

            var result = Menu;
            foreach (var index in indexPath)
            {
                if (index >= 0 && index < result.Pages.Count)
                {
                    result = result.Pages[index];
                }
                else
                {
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Resets only pages that offer a display-mode choice.
        /// </summary>
        public void ChangedDisplayMode()
        {
            var pages = GetPageWhere(Menu, p => p.HasSelectDisplayMode);
            foreach (var page in pages)
                page.ResetUpdatedFlag();
        }

        public void ResetAllUpdatePage()
        {
            var pages = GetPageWhere(Menu, p => true);
            foreach (var page in pages)
                page.ResetUpdatedFlag();
        }

        /// <summary>
        /// Pre-order recursion that includes the root itself when it matches.
        /// </summary>
        static List<PageViewModelBase> GetPageWhere(PageViewModelBase rootPage, Func<PageViewModelBase, bool> condition)
        {
            var pages = new List<PageViewModelBase>();
            if (condition(rootPage))
                pages.Add(rootPage);
            foreach (var childPage in rootPage.Pages)
                pages.AddRange(GetPageWhere(childPage, condition));
            return pages;
        }

        /// <summary>
        /// Leaf pages are disposed. Each child is removed from its parent after its own subtree is
        /// cleared, and the loop runs over a copy because it removes items from Pages.
        /// </summary>
        static void ClearAll(PageViewModelBase rootPage)
        {
            if (rootPage.Pages == null || !rootPage.Pages.Any())
            {
                rootPage.Dispose();
                return;
            }

            foreach (var page in rootPage.Pages.ToList())
            {
                ClearAll(page);
                rootPage.Pages.Remove(page);
            }
        }

        internal void Clear()
        {
            if (Menu != null)
            {
                ClearAll(Menu);
                OnPropertyChanged(nameof(Menu.Pages));

                Menu?.Pages.Clear();
            }

            foreach (var kvp in MenuNodeViewModelCache)
            {
                kvp.Value.Dispose();
            }

            MenuNodeViewModelCache.Clear();

            Menu = null;
        }

        #endregion
    }

    public class ProfileMenuItemViewModel : MenuItemViewModel<KeyValuePair<string, List<MenuXmlItem>>>
    {
        public ProfileMenuItemViewModel(string header, KeyValuePair<string, List<MenuXmlItem>> menu, Action<KeyValuePair<string, List<MenuXmlItem>>> commandDelegate)
            : base(header, menu, commandDelegate)
        {
        }
    }
}
