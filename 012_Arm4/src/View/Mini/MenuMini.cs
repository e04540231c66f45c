/*
 * Builds the navigation tree for a Mini terminal. The terminal info page is always added; when
 * online, pages generated from the configured menu items follow, then a Tools group. GenerateMenu
 * walks the menu configuration recursively. Entries without a TabId become expanded groups with
 * their children generated beneath them. Entries with a TabId are looked up among the configured
 * tabs and become table pages. Tabs flagged as setting or DSP setting tables get a settings view
 * model, and all other tabs get a plain table view model.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Cfg.Properties;

#endregion

namespace Arm4.View.Mini
{
    internal class MenuMini : PageViewModelBase
    {
        public MenuMini(TerminalMini term, bool online)
        {
            Pages = new System.Collections.ObjectModel.ObservableCollection<PageViewModelBase>();

            Add(MainViewModel.Instance.TerminalInfo);

            if (online)
            {
                GenerateMenu(this, term, term.MiniCfg.MenuItems);

                var tools = new PageViewModelBase
                {
                    Title = Resources.Tools,
                    IsExpanded = true,
                    ImageFile = "tools.png"
                };
                Add(tools);
                // The Vectors page appears only when the configuration defines vectors.
                if (term.MiniCfg.Vectors != null)
                    tools.Add(new VectorsViewModel(term.MiniCfg.Vectors) { Title = Resources.Vectors });
                tools.Add(new FileManagerViewModel
                {
                    Title = Resources.FileManager,
                    IsAutorization = true
                });
				tools.Add(new RegistratorViewModel
				{
					Title = Resources.Registrator,
					IsAlwaysUpdate = true,
					IsForceUpdateAllowed = true
				});
				tools.Add(new OscListMiniViewModel
				{
					Title = Resources.Oscillograms,
					IsAlwaysUpdate = true,
					IsForceUpdateAllowed = true
				});
			}
		}

		private static void GenerateMenu(PageViewModelBase basePage, TerminalMini term, List<MenuItem> menuItems)
        {
            // An empty list ends the recursion; Any throws on a null list.
            if (!menuItems.Any())
                return;
            foreach (var menuCfg in menuItems)
            {
                if (menuCfg.TabId == null)
                {
                    var group = new PageViewModelBase
                    {
                        Title = menuCfg.Title,
                        IsExpanded = true,
                        ImageFile = "chart_organisation.png"
                    };
                    basePage?.Add(@group);

                    GenerateMenu(group, term, menuCfg.Items);
                }
                else
                {
                    var page = GetTabOfPageView(term, menuCfg.Title, menuCfg.TabId);
                    // Menu entries whose TabId matches no tab are dropped without notice.
                    if (page != null)
                        basePage?.Add(page);
                }
            }
        }

        private static PageViewModelBase GetTabOfPageView(TerminalMini term, string title, string tabId)
        {
            // If tab ids repeat, the first matching tab is used.
            var tab = term.MiniCfg.Tabs.FirstOrDefault(t => t.TabId == tabId);
            if (tab == null)
                return null;
            if (tab.IsSettingTable || tab.IsDspSettingTable)
                return new SettingTableViewModel(tab)
                {
                    Title = title,
                    Terminal = term
                };
            return new TableViewModel(tab)
            {
                Title = title,
                Terminal = term
            };
        }
    }
}
