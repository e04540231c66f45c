/*
 * Backs the switch-reset dialog with one checkable row per switch control that has a switch
 * assigned. Each row's IsCheck setter calls back into the owner so HasCheck is re-announced. Reset
 * writes one four-byte record per checked row to the terminal's switch-reset address and stops at
 * the first failed write.
 */
using Arm4.View;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGLib.CZG2;

namespace Arm4.ViewModel
{
    internal class SwitchResetViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        public ObservableCollection<SwitchResetItemViewModel> Switchs { get; set; }
        public bool HasCheck { get { return Switchs.Any(s => s.IsCheck); } }

        public SwitchResetViewModel(CzgSwitchControls switchControls)
        {
            Switchs = new ObservableCollection<SwitchResetItemViewModel>();

            // Controls without a Switch are skipped because a row's Index reads Switch.Index.
            foreach (var switchControl in switchControls.Where(s => s.Switch != null))
                Switchs.Add(new SwitchResetItemViewModel(this, switchControl));
        }

        internal bool Reset(T200 terminal)
        {
            foreach (var reset in Switchs.Where(s => s.IsCheck))
            {
                // The record holds the switch index cast to its low byte, then 0, 1, 0; switch 5
                // gives {5, 0, 1, 0}.
                var val = new byte[] { (byte)reset.Index, 0, 1, 0 };
                // On a failed write the method returns false at once, so earlier checked switches
                // have already been written and later ones are not.
                if (!terminal.Connection.WriteMemoryLaddr(MainViewModel.T200Static.MemoryMap.SwitchReset.Address, val))
                    return false;
            }
            return true;
        }

        public void UpdateHasCheck()
        {
            OnPropertyChanged("HasCheck");
        }
    }

    internal class SwitchResetItemViewModel : ViewModelBase<SwitchResetViewModel>
    {
        private CzgSwitchControl _switchControl;
        private bool _isCheck;
        public string Name { get { return _switchControl.SwitchName; } }
        public int Index { get { return _switchControl.Switch.Index; } }
        /// <summary>
        /// The owner is notified before this row's own change event, so HasCheck is recomputed with
        /// the new value.
        /// </summary>
        public bool IsCheck { get { return _isCheck; } set { _isCheck = value; Owner.UpdateHasCheck(); OnPropertyChanged("IsCheck"); } }

        public SwitchResetItemViewModel(SwitchResetViewModel switchResetViewModel, CzgSwitchControl switchControl) 
            : base(switchResetViewModel)
        {
            _switchControl = switchControl;
        }
    }
}
