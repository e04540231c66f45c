/*
 * Abstract base for page view models that hold a list of items with one current item, adding and
 * deleting them only with MMS control permission. Subclasses give Add(object) and may override
 * CanAdd; because AddEnabled is computed, callers raise its change through AfterAdd, AfterDelete
 * or UpdateAddEnabled. Adding and deleting each move the selection and tell the main view model
 * that the configuration changed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Arm4.Model;

namespace Arm4.View
{
    internal abstract class ItemListViewModel : PageViewModel
    {
        public abstract void Add(object val = null);

        public bool IsMenuEnabled => MainViewModel.AllowUserPermission(Terminal200Permissions.MmsControl);

        private ObservableCollection<ItemViewModel> _items;

        public ObservableCollection<ItemViewModel> Items
        {
            get => _items;
            // Replacing the list selects its first item, or null when the list is empty.
            protected set
            {
                _items = value;
                SelectedItem = Items?.FirstOrDefault();
                OnPropertyChanged(() => Items);
            }
        }

        protected ItemViewModel _selectedItem;

        public virtual ItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Null is accepted only when the current item is no longer in the list, so a grid
                // clearing its selection cannot drop a still-valid item. With no list yet, the value
                // is taken as it is.
                if (value != null || Items == null || !Items.Contains(_selectedItem)) _selectedItem = value;
                OnPropertyChanged(() => SelectedItem);
                // Update runs on every assignment, so a rejected null refreshes the item that is
                // still selected.
                SelectedItem?.Update();
                OnPropertyChanged(() => DeleteEnabled);
            }
        }

        /// <summary>
        /// Raised again from the SelectedItem setter, so it follows the selection.
        /// </summary>
        public bool DeleteEnabled => SelectedItem != null && IsMenuEnabled;

        protected void Add(ItemViewModel item)
        {
            Items.Add(item);
            SelectedItem = item;
            MainViewModel.Instance.NotifyConfigChanged();
        }

        public virtual bool CanAdd()
        {
            return true;
        }

        public void AfterAdd()
        {
            OnPropertyChanged(() => AddEnabled);
        }

        public bool AddEnabled => CanAdd() && IsMenuEnabled;

        public virtual void Delete()
        {
            int i = Items.IndexOf(SelectedItem);
            Items.Remove(SelectedItem);
            // Selects the item before the removed one, for example removing position 3 selects
            // position 2; removing the first item selects the new first, or null if the list is
            // empty.
            SelectedItem = i > 0 ? Items[i - 1] : Items.FirstOrDefault();
            MainViewModel.Instance.NotifyConfigChanged();
        }

        public virtual void Delete(List<ItemViewModel> removeItem)
        {
            if (!removeItem.Any()) return;

            int index = 0;

            foreach (var item in removeItem)
            {
                // Only the position of the last removed item counts, so the selection lands just
                // before where that item was; an item not in the list gives -1 and selects the
                // first item.
                index = Items.IndexOf(item);
                Items.Remove(item);
            }

            SelectedItem = index > 0 ? Items[index - 1] : Items.FirstOrDefault();
            MainViewModel.Instance.NotifyConfigChanged();
        }

        public void AfterDelete()
        {
            UpdateAddEnabled();
        }

        public void UpdateAddEnabled()
        {
            OnPropertyChanged(() => AddEnabled);
        }

        protected string GetDefaultName(string defaultName)
        {
            int i = 1;
            string name = defaultName;
            // Tries defaultName, then defaultName_1, defaultName_2 and so on, so it fills the
            // first free slot: with "Item" and "Item_2" taken it returns "Item_1".
            List<ItemViewModel> list = Items?.Reverse().ToList() ?? new List<ItemViewModel>();

            while (list.Any(item => item.Name == name)) name = $"{defaultName}_{i++}";

            return name;
        }
    }
}
