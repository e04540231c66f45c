// Stand-in for Telerik UI for WPF (not served here): members the SmartMonitor (012) code uses.
namespace Telerik.Windows.Controls
{
    public enum ValueFormat { Numeric }

    public partial class RadNumericUpDown
    {
        /// <summary>The value, null when the box is empty (the range's value otherwise).</summary>
        public new double? Value
        {
            get => base.Value;
            set { if (value.HasValue) base.Value = value.Value; }
        }

        /// <summary>Whole numbers only: the value is rounded when set.</summary>
        public bool IsInteger { get; set; }

        public ValueFormat ValueFormat { get; set; }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            if (IsInteger && newValue != System.Math.Round(newValue)) base.Value = System.Math.Round(newValue);
            else base.OnValueChanged(oldValue, newValue);
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>A block of grid cells shown merged: its first row (the stand-in grid merges no cells).</summary>
    public class MergedCellInfo
    {
        public int VerticalStart { get; }
    }

    /// <summary>The cell that shows a merged block.</summary>
    public class GridViewMergedCell : GridViewCellBase { }
}

namespace Telerik.Windows.Controls
{
    public partial class RadContextMenu
    {
        /// <summary>Raised as the menu opens, before it is shown (handlers may still change its items).</summary>
        public event RadRoutedEventHandler Opening;

        protected override void OnOpened(System.Windows.RoutedEventArgs e)
        {
            Opening?.Invoke(this, new RadRoutedEventArgs(e.RoutedEvent, this));
            base.OnOpened(e);
        }
    }
}

namespace Telerik.Windows.Controls
{
    public partial class RadComboBox
    {
        /// <summary>Lets several items be chosen at once; they are then held in SelectedItems.</summary>
        public bool AllowMultipleSelection { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<object> SelectedItems { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
    }
}

namespace Telerik.Windows.Controls
{
    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);

    public partial class RadTabControl
    {
        /// <summary>Raised when another tab is chosen, with the tabs removed from and added to the selection.</summary>
        public new event RadSelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new RadSelectionChangedEventArgs(e.RoutedEvent, e.RemovedItems, e.AddedItems));
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>Base of the data controls: names the items-source property the grids share.</summary>
    public class DataControl : GridView.BaseItemsControl
    {
        public static readonly System.Windows.DependencyProperty ItemsSourceProperty = GridView.GridViewDataControl.ItemsSourceProperty;
    }
}

namespace Telerik.Windows.Controls
{
    public static class GridViewDocumentExportExtensions
    {
        /// <summary>The grid's visible bound columns and its rows as a workbook of one worksheet (headers on the first row when asked).</summary>
        public static Telerik.Windows.Documents.Spreadsheet.Model.Workbook ExportToWorkbook(this GridView.GridViewDataControl grid, GridViewDocumentExportOptions options = null)
        {
            var workbook = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
            var sheet = workbook.ActiveWorksheet;
            var columns = new System.Collections.Generic.List<GridViewBoundColumnBase>();
            foreach (var c in grid.Columns)
                if (c is GridViewBoundColumnBase b && c.IsVisible && (options == null || !options.ExcludedColumns.Contains(c))) columns.Add(b);
            var row = 0;
            if (options?.ShowColumnHeaders ?? true)
            {
                for (var i = 0; i < columns.Count; i++) sheet.Cells[row, i].SetValue(System.Convert.ToString(columns[i].Header));
                row++;
            }
            foreach (var item in grid.Items)
            {
                for (var i = 0; i < columns.Count; i++)
                {
                    var path = columns[i].DataMemberBinding?.Path?.Path;
                    var value = string.IsNullOrEmpty(path) ? item : item?.GetType().GetProperty(path)?.GetValue(item);
                    sheet.Cells[row, i].SetValue(System.Convert.ToString(value));
                }
                row++;
            }
            return workbook;
        }
    }
}

namespace Telerik.Windows.Data
{
    using System.Collections;
    using System.Collections.Specialized;

    /// <summary>The grid's items: a copy of its ItemsSource that follows the source's own changes
    /// when the source reports them (items added there are added here, with the same event).</summary>
    public class DataItemCollection : System.Collections.ObjectModel.ObservableCollection<object>
    {
        private IEnumerable _source;

        internal void SetSource(IEnumerable source)
        {
            if (_source is INotifyCollectionChanged old) old.CollectionChanged -= OnSourceChanged;
            _source = source;
            if (source is INotifyCollectionChanged changing) changing.CollectionChanged += OnSourceChanged;
            Reload();
        }

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex >= 0 && e.NewStartingIndex <= Count)
            {
                var index = e.NewStartingIndex;
                foreach (var item in e.NewItems) InsertItem(index++, item);
            }
            else Reload();
        }

        private void Reload()
        {
            Items.Clear();
            if (_source != null) foreach (var item in _source) Items.Add(item);
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>A row of an items control; its item is the row's data context.</summary>
    public class RadRowItem : System.Windows.Controls.Control
    {
        public object Item => DataContext;
    }
}
