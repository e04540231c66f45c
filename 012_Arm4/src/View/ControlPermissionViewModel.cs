/*
 * View model for a settings page that shows the control-permission entries of the shared config
 * held by MainViewModel.T200Static, one ControlPermissionItem per entry. OnUpdate rebuilds Items
 * from the config it receives. Add and Delete change the config's permission collection directly,
 * call ForceUpdate, and then choose a selection from the resulting Items. Each row writes edits
 * straight into its wrapped CzgControlPermission and reports the matching Param.IsChanged flag for
 * that field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.Helpers;

namespace Arm4.View
{
    internal class ControlPermissionViewModel : PageViewModel
    {
        /// <summary>
        /// Options for a row's ManagementLevel, where false is shown as Dispatching and true as
        /// Station.
        /// </summary>
        public List<KeyValuePair<bool,string>> ManagementLevelValues { get; private set; } = new List<KeyValuePair<bool, string>>
        {
            new KeyValuePair<bool, string>(false, Cfg.Properties.Resources.Dispatching),
            new KeyValuePair<bool, string>(true, Cfg.Properties.Resources.Station)
        };

        
        /// <summary>
        /// Read on every access, so a later permission change shows after the property is
        /// re-raised. OnUpdate also copies this value into each row's AllowEdit.
        /// </summary>
        public bool AllowMmsControl { get { return MainViewModel.AllowUserPermission(Model.Terminal200Permissions.MmsControl); } }

        public List<ControlPermissionItem> Items { get; private set; }

        public void Add()
        {
            MainViewModel.T200Static.Config.CzgControlPermissions.AddIp(new CzgControlPermission());
            ForceUpdate();
            SelectedItem = Items.LastOrDefault();
        }

        public void Delete()
        {
            // Row Index is 1-based, hence i - 1 below. Removing in descending order keeps the
            // earlier positions valid. For example, selected rows 2 and 4 remove position 3 first
            // and then position 1.
            var indexes = SelectedItems.Select(x => x.Index).OrderByDescending(ind => ind).ToList();
            foreach (var i in indexes)
                MainViewModel.T200Static.Config.CzgControlPermissions.RemoveAt(i - 1);
            ForceUpdate();
            // The rows have been rebuilt by this point, so the selection moves to the first new
            // row, or to null if the list is empty.
            SelectedItem = Items.FirstOrDefault();
        }

        private ControlPermissionItem _selectedItem;
        public ControlPermissionItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
                OnPropertyChanged("DeleteEnabled");
            }
        }

        private ObservableCollection<ControlPermissionItem> _selectedItems;
        public ObservableCollection<ControlPermissionItem> SelectedItems
        {
            get
            {
                // Created on first access, with the handler attached only once, so any change to
                // the selection re-evaluates DeleteEnabled.
                if (_selectedItems == null)
                {
                    _selectedItems = new ObservableCollection<ControlPermissionItem>();
                    _selectedItems.CollectionChanged += SelectedItemsOnCollectionChanged;
                }
                return _selectedItems;
            }
        }

        private void SelectedItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("DeleteEnabled");
        }

        /// <summary>
        /// Delete is offered only when at least one row is selected and the user holds the
        /// MmsControl permission.
        /// </summary>
        public bool DeleteEnabled { get { return SelectedItems.Any() && AllowMmsControl; } }

        public bool ManagementLevelVisible { get { return !MainViewModel.T200Static.Cfg11And8003; } }

        protected override void OnUpdate(CzgConfig2 config)
        {
            // Each call builds new row objects, so any references to previous rows no longer match
            // Items. AllowEdit is fixed when the row is built, and the position i becomes Index i
            // + 1.
            Items = config.CzgControlPermissions.Select((item, i) => new ControlPermissionItem(this, i, item) { AllowEdit = AllowMmsControl }).ToList();
            OnPropertyChanged("Items");

            OnPropertyChanged("AllowMmsControl");
            OnPropertyChanged("DeleteEnabled");
            OnPropertyChanged("AllowMmsControl");
        }

        public bool UseIpAddrList
        {
            // Reads and writes the shared config directly, so a change applies to the config at
            // once.
            get { return MainViewModel.T200Static.Config.CzgControlPermissions.UseIpAddrList; }
            set
            {
                MainViewModel.T200Static.Config.CzgControlPermissions.UseIpAddrList = value;
                OnPropertyChanged("UseIpAddrList");
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Items is still null if OnUpdate never ran.
            if (Items != null)
            {
                foreach (var controlPermissionItem in Items)
                {
                    controlPermissionItem.Dispose();
                }
            }
        }
    }

    internal class ControlPermissionItem : ViewModelBase<ControlPermissionViewModel>
    {
        #region private fields

        private CzgControlPermission _item;
        
        #endregion

        #region public properties

        public int Index { get; }

        public bool AllowEdit { get; set; }

        public string IpAddress
        {
            get { return _item.IpAddress.ToString(); }
            set
            {
                // Leading zeros are stripped before IPAddress.Parse, which throws on text that is
                // not an address. Setting an equal address returns early and raises no
                // notification.
                var ip = System.Net.IPAddress.Parse(value.RemoveLeadingZerosFromIpAddress());
                if (_item.IpAddress.Equals(ip)) return;

                _item.IpAddress = ip;
                // Only the change flag is raised here, not IpAddress itself.
                OnPropertyChanged("IpAddressChanged");
            }
        }

        public bool IpAddressChanged
        {
            get { return _item.IpAddress_Param.IsChanged; }
        }

        public string Name
        {
            get { return _item.Name; }
            set
            {
                // Name, like ManagementLevel below, skips the write and the notification when the
                // value is unchanged.
                if (_item.Name == value) return;
                _item.Name = value;
                OnPropertyChanged("NameChanged");
            }
        }

        public bool NameChanged
        {
            get { return _item.Name_Param.IsChanged; }
        }

        public bool ManagementLevel
        {
            get { return _item.ManagementLevel; }
            set
            {
                if (_item.ManagementLevel == value) return;
                _item.ManagementLevel = value;
                OnPropertyChanged("ManagementLevelChanged");
            }
        }

        public bool ManagementLevelChanged
        {
            get { return _item.ManagementLevel_Param.IsChanged; }
        }

        #endregion

        #region ctor

        public ControlPermissionItem(ControlPermissionViewModel owner, int index, CzgControlPermission item) : base(owner)
        {
            // Stored 1-based, and Delete subtracts 1 to find the config position.
            Index = index + 1;
            _item = item;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Releases the row's reference to the config entry after base disposal.
            _item = null;
        }

        #endregion
    }
}
