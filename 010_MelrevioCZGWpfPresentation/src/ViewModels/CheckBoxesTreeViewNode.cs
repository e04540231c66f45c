using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    /// <summary>
    /// Node of a tree of check boxes. Checking a node checks its whole subtree; a parent shows
    /// true or false when all its children agree and null (partly checked) otherwise.
    /// </summary>
    public class CheckBoxesTreeViewNode : INotifyPropertyChanged
    {
        private bool? _isChecked = false;

        public string Text { get; set; }

        public List<CheckBoxesTreeViewNode> Parent { get; } = new List<CheckBoxesTreeViewNode>();

        public ObservableCollection<CheckBoxesTreeViewNode> Children { get; } = new ObservableCollection<CheckBoxesTreeViewNode>();

        public bool? IsChecked
        {
            get { return _isChecked; }
            set { SetIsChecked(value, true, true); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            if (_isChecked == value)
                return;
            _isChecked = value;
            // Null only arises from the children's mix, so it is not pushed down.
            if (updateChildren && value.HasValue)
                foreach (var child in Children)
                    child.SetIsChecked(value, true, false);
            if (updateParent)
                foreach (var parent in Parent)
                    parent.VerifyCheckState();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
        }

        private void VerifyCheckState()
        {
            var states = Children.Select(c => c.IsChecked).Distinct().ToList();
            SetIsChecked(states.Count == 1 ? states[0] : null, false, true);
        }
    }
}
