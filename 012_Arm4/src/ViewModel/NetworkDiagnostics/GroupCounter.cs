/*
 * Holds a tree node of protocol counters for the diagnostics view, with a name, visibility and a
 * collapsed flag that notify bindings when they change. Each group has its own counters and nested
 * subgroups. UpdateValue pushes one memory block's bytes down the tree, and only counters whose
 * Region matches that block receive the data. A click command on the group name toggles the
 * collapsed state of whichever group is passed as its parameter.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;

namespace Arm4.ViewModel.NetworkDiagnostics
{
    internal class GroupCounter : ViewModelBase
    {
        private bool _isVisible = true;
        private bool _isCollapsed = false;

        public List<ProtocolCounterViewModel> Counters { get; } = new List<ProtocolCounterViewModel>();
        public GroupCounterList SubGroups { get; } = new GroupCounterList();
        private string _name;

        public string Name
        {
            get => _name;
            set
            {
                // Setting the same value again raises no PropertyChanged, which avoids redundant
                // UI refreshes.
                if (_name == value)
                    return;
                _name = value;
                OnPropertyChanged("Name");
            }

        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value)
                    return;
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public bool IsCollapsed
        {
            get => _isCollapsed;
            set
            {
                if (_isCollapsed == value)
                    return;
                _isCollapsed = value;
                OnPropertyChanged("IsCollapsed");
            }
        }

        public bool HasSubGroup => SubGroups.Any();
        public DelegateCommand GroupNameOnMouseDownDlgCommand { get; }

        public GroupCounter(string name)
        {
            Name = name;
            // _isVisible already starts as true, so this assignment raises no notification.
            IsVisible = true;
            GroupNameOnMouseDownDlgCommand = new DelegateCommand(GroupName_OnMouseDownCommand);
        }

        /// <summary>
        /// The target group comes from the command parameter, not from this instance, so the view
        /// must pass the clicked group; any other object is ignored.
        /// </summary>
        private void GroupName_OnMouseDownCommand(object obj)
        {
            if (obj is GroupCounter groupViewModel)
                groupViewModel.IsCollapsed = !groupViewModel.IsCollapsed;
        }

        /// <summary>
        /// Recurses depth-first through all subgroups, and each one filters its own counters by
        /// region again, so a single read of a block updates every matching counter in the tree.
        /// </summary>
        public void UpdateValue(byte[] data, Cfg.ArmSybenor.MemBlockNumber region)
        {
            foreach (var counter in Counters.Where(c => c.Region == region))
                counter.UpdateValue(data);

            foreach (var group in SubGroups)
                group.UpdateValue(data, region);
        }

        public void UpdateCounter()
        {
        }
    }

    /// <summary>
    /// Named list type for subgroups; it adds no behaviour to List.
    /// </summary>
    class GroupCounterList : List<GroupCounter>
    {

    }
}
