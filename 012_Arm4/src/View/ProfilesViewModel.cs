/*
 * Edits a list of named profiles, each a ProfileViewModel. The list is built from ProfileXml
 * entries and turned back into them by GenerateProfileXmlList. The add and delete commands keep a
 * selection: adding selects the new profile and deleting selects a neighbour. Each selection
 * change also refreshes DeleteEnabled.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Melrevio.Common;
using Telerik.Windows.Controls;
using Arm4.Model;
using REF = Cfg.Properties.Resources;

namespace Arm4.View
{
    // Модель профилей
    internal class ProfilesViewModel : ViewModelBase
    {
        private ProfileViewModel _selectedProfile;

        public ObservableCollection<ProfileViewModel> ProfileItems { get; }

        public ProfileViewModel SelectedProfile
        {
            get { return _selectedProfile; }
            set
            {
                _selectedProfile = value;
                OnPropertyChanged("SelectedProfile");
                OnPropertyChanged("DeleteEnabled");
            }
        }
        public bool DeleteEnabled => SelectedProfile != null;

        public ICommand DeleteCommand => new DelegateCommand(o =>
        {
            int index = ProfileItems.IndexOf(SelectedProfile);
            ProfileItems.Remove(SelectedProfile);
            if (ProfileItems.Any())
            {
                // Keeps the same position if possible, otherwise the previous one. With three
                // profiles, deleting index 1 selects the former third profile, now at index 1.
                // Deleting index 2 leaves Count at 2, so index 1 is selected.
                SelectedProfile = index < ProfileItems.Count ? ProfileItems[index] : ProfileItems[index - 1];
            }
            else
            {
                SelectedProfile = null;
            }
        });

        public ICommand AddCommand => new DelegateCommand(o =>
        {
            List<string> profileNames = ProfileItems.Select(m => m.Name).ToList();
            int i = 1;
            // Finds the lowest unused number, not the highest plus one: if the names for 1 and 3
            // exist, the new profile gets number 2.
            while (profileNames.IndexOf(string.Format(REF.Profile0, i)) != -1)
            {
                i++;
            }
            // New profiles start with the default menu and no delete items.
            ProfileViewModel profileViewModel = new ProfileViewModel(this, string.Format(REF.Profile0, i),
              MenuViewModel.DefaultMenu, null);
            ProfileItems.Add(profileViewModel);
            SelectedProfile = profileViewModel;
        });

        // Конструктор из настроек
        public ProfilesViewModel(List<ProfileXml> xmlMenu)
        {
            ProfileItems = new ObservableCollection<ProfileViewModel>();
            foreach (ProfileXml profxml in xmlMenu)
            {
                ProfileItems.Add(new ProfileViewModel(this, profxml.Name, profxml.Items, profxml.DeleteItems));
            }
            // Selecting the first profile at load enables Delete immediately when the list is not
            // empty.
            if (ProfileItems.Any())
                SelectedProfile = ProfileItems.First();
        }

        public List<ProfileXml> GenerateProfileXmlList()
        {
            List<ProfileXml> listXml = new List<ProfileXml>();
            foreach (ProfileViewModel profvm in ProfileItems)
            {
                // Each profile is written back with its name, menu items and delete items,
                // matching the fields the constructor reads.
                ProfileXml profxml = new ProfileXml
                {
                    Name = profvm.Name,
                    Items = profvm.GenerateMenuItemXml(profvm.Items),
                    DeleteItems = profvm.GenerateDeleteItemsXml()
                };
                listXml.Add(profxml);
            }
            return listXml;
        }
    }
}
