/*
 * Edits the configuration's user-data items on one page. OnUpdate builds the group and type lookup
 * lists and wraps each config item in a UserDataItem row. Add and Delete change the static
 * configuration, call ForceUpdate, and then select a row from the rebuilt Items. Rows carry a
 * one-based Index, which Delete turns back into the zero-based position the configuration expects.
 * Each row writes edits straight to its CzgUserDataItem and raises the matching *Changed property,
 * and SelectedItems drives DeleteEnabled through its CollectionChanged handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Melrevio.CZGLib.CZG2;
using Syrotec.AltFXtension;

namespace Arm4.View
{
    class UserDataViewModel : PageViewModel
    {
        public List<UserDataItem> Items { get; private set; }
        public List<KeyValuePair<int, string>> Groups { get; private set; }
        public List<KeyValuePair<int, string>> Types { get; private set; }

        private UserDataItem _selectedItem;

        public UserDataItem SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
                OnPropertyChanged("DeleteEnabled");
            }
        }

        private ObservableCollection<UserDataItem> _selectedItems;

        public ObservableCollection<UserDataItem> SelectedItems
        {
            get
            {
                // Created lazily on first read, so the handler is attached once.
                if (_selectedItems == null)
                {
                    _selectedItems = new ObservableCollection<UserDataItem>();
                    _selectedItems.CollectionChanged += SelectedItemsOnCollectionChanged;
                }
                return _selectedItems;
            }
        }

        /// <summary>
        /// Reads the field, not the property, so checking it never creates the collection; it is
        /// false until something has been selected.
        /// </summary>
        public bool DeleteEnabled => _selectedItems != null && _selectedItems.Any();

        /// <summary>
        /// When the integrity manager is a CzgConfigIntegrityManager2, empty identifiers are
        /// assigned before the lists are built.
        /// </summary>
        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            (config.IntegrityManager as CzgConfigIntegrityManager2)
                ?.With(x => { if (x.EmptyIdentifiersCount() > 0) x.AssignIdentifiers(); });

            // A (0, "") pair is appended to both lookups so that a value of 0 shows as blank.
            Groups = config.LZGConfig.UserData.DataGroups.Select(item => new KeyValuePair<int, string>(item.Num, item.Name))
                .Concat(new List<KeyValuePair<int, string>>()
                {
                    new KeyValuePair<int, string>(0, "")
                }).ToList();
            Types = config.LZGConfig.UserData.DataTypes.Select(item => new KeyValuePair<int, string>(item.Num, item.Name))
                .Concat(new List<KeyValuePair<int, string>>()
                {
                    new KeyValuePair<int, string>(0, "")
                }).ToList();
            OnPropertyChanged("Groups");
            OnPropertyChanged("Types");
            // Select passes the zero-based position; each row stores it plus one.
            Items = config.UserData.DataItems.Select((item, i) => new UserDataItem(this, i, item)).ToList();
            OnPropertyChanged("Items");
        }

        public void Add()
        {
            MainViewModel.T200Static.Config.UserData.CreateUserDataItem();
            ForceUpdate();
            // Picks the last row, or null when there are none.
            SelectedItem = Items.LastOrDefault();
        }

        public void Delete()
        {
            // Removal runs from the highest index down, so earlier removals don't shift positions
            // still to be removed; for example, selected rows 3 and 5 remove positions 4, then 2.
            var deleted = SelectedItems.Select(x => x.Index).OrderByDescending(ind => ind).ToList();
            // The last element is the smallest selected index, made zero-based; throws if nothing is selected.
            var selindex = deleted[deleted.Count - 1] - 1;
            deleted.ForEach(ind => MainViewModel.T200Static.Config.UserData.RemoveUserDataItem(ind - 1));
            ForceUpdate();
            // Selects the row that took the place of the lowest deleted one, e.g. deleting rows 3
            // and 5 selects Items[2], the old row 4 shifted; otherwise the last row.
            if (Items.Any())
                _selectedItems.Add(selindex < Items.Count ? Items[selindex] : Items.LastOrDefault());
        }

        private void SelectedItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("DeleteEnabled");
        }

        /// <summary>
        /// Disposes every row, and each row drops its reference to the config item.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (Items != null)
                foreach (var item in Items)
                    item.Dispose();
        }
    }

    /// <summary>
    /// One editable row over a CzgUserDataItem; each setter writes to the item and raises the
    /// matching *Changed flag.
    /// </summary>
    class UserDataItem : ViewModelBase<UserDataViewModel>
    {
        private CzgUserDataItem _item;
        public int Index { get; }

        public string Name
        {
            get { return _item.Name; }
            set
            {
                _item.Name = value;
                OnPropertyChanged("NameChanged");
            }
        }

        public bool NameChanged => _item.Name_Param.IsChanged;

        public int Group
        {
            get { return _item.Group; }
            set
            {
                // An unchanged group returns early, so reselecting it keeps the current signal.
                if (_item.Group == value)
                    return;
                _item.Group = value;
                // A new group resets the signal to 0 and rebuilds Signals for that group.
                Signal = 0;
                UpdSignals();
                OnPropertyChanged("GroupChanged");
            }
        }

        public bool GroupChanged => _item.Group_Param.IsChanged;

        public int Signal
        {
            // Returns 0 once Dispose has cleared the item.
            get { return _item?.Id ?? 0; }
            set
            {
                _item.Id = value;
                // The name is taken from the signal list; a value with no match yields a default
                // pair whose null Value leaves the name empty.
                _item.Name = _item.Owner.GetSignalsList(_item, true).ToArray()
                    .FirstOrDefault(x => x.Key == value).Value ?? string.Empty;
                OnPropertyChanged("Signal");
                OnPropertyChanged("SignalChanged");
            }
        }

        public bool SignalChanged => _item.Id_Param.IsChanged;

        public List<KeyValuePair<int, string>> Signals { get; private set; }

        public int SourceType => _item.SrcType;

        public int DestType
        {
            get { return _item.DstType; }
            set
            {
                _item.DstType = value;
                OnPropertyChanged("DestTypeChanged");
            }
        }

        public bool DestTypeChanged => _item.DstType_Param.IsChanged;

        public int Address
        {
            get { return _item.Address; }
            set
            {
                _item.Address = value;
                OnPropertyChanged("AddressChanged");
            }
        }

        public bool AddressChanged => _item.Address_Param.IsChanged;

        public UserDataItem(UserDataViewModel owner, int index, CzgUserDataItem item) : base(owner)
        {
            // Stored one-based; Delete subtracts one before removing the item from the
            // configuration.
            Index = index + 1;
            _item = item;
            UpdSignals();
        }

        private void UpdSignals()
        {
            // A null list becomes empty, and a (0, "") entry is added so that Signal 0 shows as
            // blank.
            Signals = _item.Owner.GetSignalsList(_item, false) ?? new List<KeyValuePair<int, string>>();
            Signals.Add(new KeyValuePair<int, string>(0, string.Empty));
            OnPropertyChanged("Signals");
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _item = null;
        }
    }
}
