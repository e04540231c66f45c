/*
 * Builds the navigation tree for a terminal: the shared terminal-info page first, then an expanded
 * folder of terminal pages in a fixed order. The state, work-mode, management and oscillogram
 * pages appear only if the terminal is online when the menu is built, and the state and work-mode
 * pages allow forced updates.
 */
using System.Collections.ObjectModel;
using HFTTerminal = HFTransceiverClasses.HFTTerminal;

namespace Arm4.View
{
    internal class MenuHFT : PageViewModelBase
    {

        public MenuHFT(HFTTerminal term)
        {
            Pages = new ObservableCollection<PageViewModelBase>();
            this.Add(MainViewModel.Instance.TerminalInfo);
            PageViewModelBase menu = new PageViewModelBase() { Title = Cfg.Properties.Resources.Menu_HFT, IsExpanded = true, ImageFile = "folder16.png" };
            menu.Add(new HFTInfoViewModel(term));
            if (term.IsOnline)
            {
                menu.Add(new HFTStateViewModel(term) { IsForceUpdateAllowed = true });
                menu.Add(new HFTWorkModeViewModel(term) { IsForceUpdateAllowed = true });
                menu.Add(new HFTManageViewModel(term));
            }
            menu.Add(new HFTParamsViewModel(term));
            menu.Add(new HFTSysParamsViewModel(term));
            menu.Add(new HFTEventsViewModel(term));
            if (term.IsOnline) menu.Add(new HFTOscillViewModel(term));
            this.Add(menu);
        }
    }
}
