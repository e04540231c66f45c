/*
 * Holds the user-defined impedance vectors for the current device configuration. Update splits the
 * configuration's chains into current and voltage lists and rebuilds Items from the saved
 * UserZVectors entries. OnUpdateTimer then recalculates every item and rebuilds the flat
 * UserZItemsInfo snapshot. Add and Remove keep Items and the saved entries at matching positions,
 * because each item addresses its settings entry by its own position.
 */
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{
    internal class UserZViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        /// <summary>
        /// Must be set before OnUpdateTimer runs with any items, because each snapshot reads its
        /// CurrentBit.
        /// </summary>
        public AnalogInputViewModel AnalogInputViewModel;

        UserZItemViewModel _selectedZ;
        public UserZItemViewModel SelectedZ
        {
            get { return _selectedZ; }
            set
            {
                _selectedZ = value;
                OnPropertyChanged("SelectedZ");
            }
        }

        public List<UserZItemInfo> UserZItemsInfo = new List<UserZItemInfo>();
        public List<ChainViewModel> Currents { get; set; }
        public List<ChainViewModel> Voltages { get; set; }
        /// <summary>
        /// Recomputed on every read, and includes only items that have both chains and a color
        /// other than Transparent.
        /// </summary>
        public List<UserZItemViewModel> Vectors => Items.Where(s => s.ShowOnVectorDiagram).ToList();

        public void Update(CzgConfig2 config)
        {
            Currents = config.ChainList.Where(c => c.SensorInputType == Melrevio.CZGLib.LZG.SensorInputType.Current).Select(c => new ChainViewModel(c)).ToList();
            Voltages = config.ChainList.Where(c => c.SensorInputType == Melrevio.CZGLib.LZG.SensorInputType.Voltage).Select(c => new ChainViewModel(c)).ToList();
            // A new collection replaces the old one without any change notification here, so
            // bindings must read the Items reference again.
            Items = new System.Collections.ObjectModel.ObservableCollection<UserZItemViewModel>();
            foreach (var item in MainViewModel.Instance.UserSettings.UserZVectors.Items)
            {
                Items.Add(new UserZItemViewModel(this, item.UIndex, item.IIndex));
            }
        }

        public void OnUpdateTimer(double baseAngle)
        {
            foreach (var vector in Items)
            {
                vector.UpdateValues(baseAngle);
                // Each time the snapshot is built it covers all items, pairing each item's values
                // with the analog input's current bit.
                UserZItemsInfo =
                    Items.Select(item => new UserZItemInfo
                    {
                        IndexZ = item.Index,
                        CurrentNameZ = item.Current?.Name,
                        VoltageNameZ = item.Voltage?.Name,
                        ValueZ = item.ZValue,
                        AngleZ = item.Angle,
                        P = item.P,
                        Q = item.Q,
                        BitIndex = AnalogInputViewModel.CurrentBit
                    })
                      .ToList();
            }
            // With no items the loop never runs, so the previous snapshot is emptied here.
            if (!Items.Any() && UserZItemsInfo != null)
                UserZItemsInfo.Clear();
        }

        public System.Collections.ObjectModel.ObservableCollection<UserZItemViewModel> Items { get; set; } = new System.Collections.ObjectModel.ObservableCollection<UserZItemViewModel>();

        public void Add()
        {
            var item = new UserZItemViewModel(this);
            Items.Add(item);
            // The saved entry uses the new item's chain indices, which are -1 where a chain list
            // was empty, and Transparent so the vector stays off the diagram.
            MainViewModel.Instance.UserSettings.UserZVectors.Add(item.VoltageIndex, item.CurrentIndex, System.Windows.Media.Colors.Transparent);
        }
        public void Remove()
        {
            if (SelectedZ == null) return;
            // The position is read before removal so that the matching settings entry is deleted.
            // For example, with Z1, Z2 and Z3 and Z2 selected, n is 1, Z1 becomes selected and the
            // former Z3 becomes Z2.
            var n = Items.IndexOf(SelectedZ);
            MainViewModel.Instance.UserSettings.UserZVectors.Remove(n);
            Items.Remove(SelectedZ);
            SelectedZ = n > 0 ? Items[n - 1] : Items.FirstOrDefault();

            // Removing an item shifts the positions after it, so each item re-announces its Index,
            // name and color.
            foreach (var item in Items)
            {
                item.UpdateVector();
            }
        }
    }
}
