// Stand-in for Telerik UI for WPF (not served here): RadGridView and its columns, cells and events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadGridView : GridViewDataControl { }

    /// <summary>
    /// Settings such as Width, IsVisible and IsResizable are plain properties that no stub grid
    /// lays out. ActualWidth is never computed and SortingStateChanged is never raised.
    /// </summary>
    public class GridViewColumn : FrameworkContentElement
    {
        public object Header { get; set; }
        public string UniqueName { get; set; }
        public string ColumnGroupName { get; set; }
        public GridViewLength Width { get; set; }
        public double MinWidth { get; set; }
        public double ActualWidth { get; set; }
        public bool IsReadOnly { get; set; }
        public Binding IsReadOnlyBinding { get; set; }
        public bool IsResizable { get; set; } = true;
        public bool IsSortable { get; set; } = true;
        public bool IsFilterable { get; set; } = true;
        public bool IsGroupable { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public int DisplayIndex { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public TextTrimming HeaderTextTrimming { get; set; }
        public TextWrapping HeaderTextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public DataTemplate CellTemplate { get; set; }
        public Telerik.Windows.Data.AggregateFunctionCollection AggregateFunctions { get; } = new Telerik.Windows.Data.AggregateFunctionCollection();
        public DataTemplate CellEditTemplate { get; set; }
        public Style CellStyle { get; set; }
        public Style HeaderCellStyle { get; set; }
        public GridViewDataControl DataControl { get; internal set; }

        public event EventHandler<RadRoutedPropertyChangedEventArgs<Telerik.Windows.Data.SortingState>> SortingStateChanged;

        public virtual FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
            => CellTemplate?.LoadContent() as FrameworkElement ?? new TextBlock { DataContext = dataItem };
    }

    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }
        public string DataFormatString { get; set; }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            if (CellTemplate != null || DataMemberBinding == null) return base.CreateCellElement(cell, dataItem);
            var text = new TextBlock { DataContext = dataItem };
            text.SetBinding(TextBlock.TextProperty, DataMemberBinding);
            return text;
        }

        /// <summary>
        /// Every bound column edits through a TextBox here, the check-box and combo-box columns
        /// included, and GetNewValueFromEditor returns its text as a string. Telerik gives those
        /// columns a CheckBox or ComboBox editor.
        /// </summary>
        public virtual FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            var box = new TextBox { DataContext = dataItem };
            if (DataMemberBinding != null) box.SetBinding(TextBox.TextProperty, DataMemberBinding);
            return box;
        }

        public virtual object GetNewValueFromEditor(object editor) => (editor as TextBox)?.Text;
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
        public Type DataType { get; set; }
    }

    public class GridViewCheckBoxColumn : GridViewBoundColumnBase
    {
        public bool AutoSelectOnEdit { get; set; }
        public GridViewEditTriggers EditTriggers { get; set; }
        public double MaxWidth { get; set; } = double.PositiveInfinity;
    }

    /// <summary>
    /// ItemsSource, DisplayMemberPath and SelectedValueMemberPath are never used, so cells show the
    /// raw bound value instead of the matching display text that Telerik's column shows.
    /// </summary>
    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
        public Binding ItemsSourceBinding { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public string DisplayMemberPath { get; set; }
        public string SelectedValueMemberPath { get; set; }
    }

    public class GridViewColumnGroup : DependencyObject
    {
        public string Name { get; set; }
        public object Header { get; set; }
    }

    [System.ComponentModel.TypeConverter(typeof(GridViewLengthConverter))]
    public struct GridViewLength
    {
        public GridViewLength(double value) { Value = value; }
        public double Value { get; }
        public static implicit operator GridViewLength(double value) => new GridViewLength(value);
    }

    public class GridViewLengthConverter : System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext c, Type t) => t == typeof(string) || base.CanConvertFrom(c, t);

        /// <summary>
        /// Only a number in invariant culture converts; any other text, such as Auto or a star
        /// width, becomes a length of NaN. Telerik's GridViewLength also accepts Auto and star
        /// widths.
        /// </summary>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext c, System.Globalization.CultureInfo culture, object value)
            => value is string s && double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d)
                ? new GridViewLength(d) : new GridViewLength(double.NaN);
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn> { }

    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column) { Item = item; Column = column; }
        public object Item { get; }
        public GridViewColumn Column { get; }
    }

    /// <summary>
    /// Nothing in this stub handles these commands, so they act only where the program binds them
    /// itself, whereas RadGridView handles its own copy and paste.
    /// </summary>
    public static class RadGridViewCommands
    {
        public static RoutedUICommand Copy { get; } = new RoutedUICommand("Copy", "Copy", typeof(RadGridViewCommands));
        public static RoutedUICommand Paste { get; } = new RoutedUICommand("Paste", "Paste", typeof(RadGridViewCommands));
    }

    public class GridViewSelectedCellsChangedEventArgs : EventArgs { }

    public class GridViewSortedEventArgs : EventArgs
    {
        public GridViewColumn Column { get; set; }
    }

    public class GridViewCellValidatingEventArgs : EventArgs
    {
        public GridViewCell Cell { get; set; }
        public object NewValue { get; set; }
        public object OldValue { get; set; }
        public bool IsValid { get; set; } = true;
        public object Row { get; set; }
    }

    public class GridViewCellEditEndedEventArgs : EventArgs
    {
        public GridViewCell Cell { get; set; }
        public object NewData { get; set; }
        public FrameworkElement EditingElement { get; set; }
    }

    public class GridViewBeginningEditRoutedEventArgs : RadRoutedEventArgs
    {
        public GridViewCell Cell { get; set; }
        public GridViewRow Row { get; set; }
        public bool? Cancel { get; set; }
    }

    public class GridViewPreparingCellForEditEventArgs : EventArgs
    {
        public GridViewColumn Column { get; set; }
        public FrameworkElement EditingElement { get; set; }
        public GridViewRowItem Row { get; set; }
    }

    public class GridViewCellClipboardEventArgs : EventArgs
    {
        public GridViewCellInfo Cell { get; set; }
        public object Value { get; set; }
        public bool Cancel { get; set; }
    }

    public class GridViewElementExportingToDocumentEventArgs : EventArgs
    {
        public object DataContext { get; set; }
        public object Value { get; set; }
        public bool Cancel { get; set; }
    }

    public class GridViewExportOptions
    {
        public bool ShowColumnHeaders { get; set; } = true;
    }

    public class GridViewDocumentExportOptions
    {
        public System.Collections.Generic.List<GridViewColumn> ExcludedColumns { get; } = new System.Collections.Generic.List<GridViewColumn>();
        public bool ShowColumnHeaders { get; set; } = true;
        public bool AutoFitColumnsWidth { get; set; }
    }

    public class SelectionChangeEventArgs : RadRoutedEventArgs
    {
        public IList<object> RemovedItems { get; set; } = new List<object>();
    }

    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent id, IList removedItems, IList addedItems) : base(id, removedItems, addedItems) { }
    }

    public class RadRoutedPropertyChangedEventArgs<T> : RoutedPropertyChangedEventArgs<T>
    {
        public RadRoutedPropertyChangedEventArgs(T oldValue, T newValue) : base(oldValue, newValue) { }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>Sorts the grid by one column.</summary>
    public class ColumnSortDescriptor : Telerik.Windows.Data.ISortDescriptor
    {
        public GridViewColumn Column { get; set; }
        public System.ComponentModel.ListSortDirection SortDirection { get; set; }
    }

    public enum GridViewSelectionUnit { FullRow, Cell }

    [Flags]
    public enum GridViewEditTriggers { CurrentCellClick = 2, F2 = 4, TextInput = 8, CheckBoxSingleClick = 16, Custom = 32 }

    [Flags]
    public enum GridViewClipboardPasteMode { Cells = 1, InsertNewRows = 2, AllowPasteToReadOnlyCell = 16, ValueForClipboardOnly = 32 }

    public enum GroupRenderMode { Flat }

    public class BaseItemsControl : Control
    {
        public static readonly DependencyProperty GroupRenderModeProperty =
            DependencyProperty.Register(nameof(GroupRenderMode), typeof(GroupRenderMode), typeof(BaseItemsControl));
        public GroupRenderMode GroupRenderMode { get => (GroupRenderMode)GetValue(GroupRenderModeProperty); set => SetValue(GroupRenderModeProperty, value); }
    }

    /// <summary>
    /// The stub derives from Control and has no template, so it draws no rows or cells, and none of
    /// the events below is ever raised.
    /// </summary>
    public class GridViewDataControl : BaseItemsControl
    {
        public static readonly DependencyProperty AutoExpandGroupsProperty =
            DependencyProperty.Register(nameof(AutoExpandGroups), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));
        public static readonly DependencyProperty AutoGenerateColumnsProperty =
            DependencyProperty.Register(nameof(AutoGenerateColumns), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
        public static readonly DependencyProperty CanUserDeleteRowsProperty =
            DependencyProperty.Register(nameof(CanUserDeleteRows), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));
        public static readonly DependencyProperty CanUserFreezeColumnsProperty =
            DependencyProperty.Register(nameof(CanUserFreezeColumns), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));
        public static readonly DependencyProperty CanUserInsertRowsProperty =
            DependencyProperty.Register(nameof(CanUserInsertRows), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));
        public static readonly DependencyProperty ClipboardPasteModeProperty =
            DependencyProperty.Register(nameof(ClipboardPasteMode), typeof(GridViewClipboardPasteMode), typeof(GridViewDataControl));
        public static readonly DependencyProperty EditTriggersProperty =
            DependencyProperty.Register(nameof(EditTriggers), typeof(GridViewEditTriggers), typeof(GridViewDataControl));
        public static readonly DependencyProperty RowIndicatorVisibilityProperty =
            DependencyProperty.Register(nameof(RowIndicatorVisibility), typeof(Visibility), typeof(GridViewDataControl), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register(nameof(SelectionMode), typeof(SelectionMode), typeof(GridViewDataControl), new PropertyMetadata(SelectionMode.Single));
        public static readonly DependencyProperty SelectionUnitProperty =
            DependencyProperty.Register(nameof(SelectionUnit), typeof(GridViewSelectionUnit), typeof(GridViewDataControl));
        /// <summary>
        /// ShowGroupPanel defaults to false here, while Telerik shows the group panel by default.
        /// </summary>
        public static readonly DependencyProperty ShowGroupPanelProperty =
            DependencyProperty.Register(nameof(ShowGroupPanel), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));
        // Set by styles only (012's CustomGridViewStyle), so they have no property wrappers.
        public static readonly DependencyProperty CanUserSortColumnsProperty =
            DependencyProperty.Register("CanUserSortColumns", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
        public static readonly DependencyProperty CanUserReorderColumnsProperty =
            DependencyProperty.Register("CanUserReorderColumns", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
        public static readonly DependencyProperty CanUserSortGroupsProperty =
            DependencyProperty.Register("CanUserSortGroups", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
        public static readonly DependencyProperty EnableColumnGroupsVirtualizationProperty =
            DependencyProperty.Register("EnableColumnGroupsVirtualization", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
        public static readonly DependencyProperty EnableColumnVirtualizationProperty =
            DependencyProperty.Register("EnableColumnVirtualization", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
        public static readonly DependencyProperty EnableRowVirtualizationProperty =
            DependencyProperty.Register("EnableRowVirtualization", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
        public static readonly DependencyProperty IsFilteringAllowedProperty =
            DependencyProperty.Register("IsFilteringAllowed", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
        public static readonly DependencyProperty RowHeightProperty =
            DependencyProperty.Register(nameof(RowHeight), typeof(double), typeof(GridViewDataControl), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(GridViewDataControl),
                new PropertyMetadata(null, (d, e) => ((GridViewDataControl)d).Items.SetSource((IEnumerable)e.NewValue)));
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(GridViewDataControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(GridViewDataControl));
        public static readonly DependencyProperty RowStyleProperty =
            DependencyProperty.Register(nameof(RowStyle), typeof(Style), typeof(GridViewDataControl));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
        public Style RowStyle { get => (Style)GetValue(RowStyleProperty); set => SetValue(RowStyleProperty, value); }
        public bool AutoExpandGroups { get => (bool)GetValue(AutoExpandGroupsProperty); set => SetValue(AutoExpandGroupsProperty, value); }
        public bool AutoGenerateColumns { get => (bool)GetValue(AutoGenerateColumnsProperty); set => SetValue(AutoGenerateColumnsProperty, value); }
        public bool CanUserDeleteRows { get => (bool)GetValue(CanUserDeleteRowsProperty); set => SetValue(CanUserDeleteRowsProperty, value); }
        public bool CanUserFreezeColumns { get => (bool)GetValue(CanUserFreezeColumnsProperty); set => SetValue(CanUserFreezeColumnsProperty, value); }
        public bool CanUserInsertRows { get => (bool)GetValue(CanUserInsertRowsProperty); set => SetValue(CanUserInsertRowsProperty, value); }
        public GridViewClipboardPasteMode ClipboardPasteMode { get => (GridViewClipboardPasteMode)GetValue(ClipboardPasteModeProperty); set => SetValue(ClipboardPasteModeProperty, value); }
        public GridViewEditTriggers EditTriggers { get => (GridViewEditTriggers)GetValue(EditTriggersProperty); set => SetValue(EditTriggersProperty, value); }
        public Visibility RowIndicatorVisibility { get => (Visibility)GetValue(RowIndicatorVisibilityProperty); set => SetValue(RowIndicatorVisibilityProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public GridViewSelectionUnit SelectionUnit { get => (GridViewSelectionUnit)GetValue(SelectionUnitProperty); set => SetValue(SelectionUnitProperty, value); }
        public bool ShowGroupPanel { get => (bool)GetValue(ShowGroupPanelProperty); set => SetValue(ShowGroupPanelProperty, value); }
        public double RowHeight { get => (double)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }

        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();
        public ObservableCollection<GridViewCellInfo> SelectedCells { get; } = new ObservableCollection<GridViewCellInfo>();
        public GridViewCell CurrentCell { get; set; }
        public Telerik.Windows.Data.DataItemCollection Items { get; } = new Telerik.Windows.Data.DataItemCollection();
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
        public ObservableCollection<GridViewColumnGroup> ColumnGroups { get; } = new ObservableCollection<GridViewColumnGroup>();
        public Telerik.Windows.Data.GroupDescriptorCollection GroupDescriptors { get; } = new Telerik.Windows.Data.GroupDescriptorCollection();
        public Telerik.Windows.Data.SortDescriptorCollection SortDescriptors { get; } = new Telerik.Windows.Data.SortDescriptorCollection();
        public GridViewLength ColumnWidth { get; set; }
        public Telerik.Windows.Data.FilteringMode FilteringMode { get; set; }
        public bool ShowColumnFooters { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowColumnWhenGrouped { get; set; }
        public bool ShowGroupFooters { get; set; }
        public int FrozenColumnCount { get; set; }

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;
        public event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;
        public event EventHandler<GridViewCellValidatingEventArgs> CellValidating;
        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;
        public event EventHandler<GridViewCellClipboardEventArgs> CopyingCellClipboardContent;
        public event EventHandler<GridViewCellClipboardEventArgs> PastingCellClipboardContent;
        public event EventHandler<GridViewElementExportingToDocumentEventArgs> ElementExportingToDocument;
        public event EventHandler<GridViewPreparingCellForEditEventArgs> PreparedCellForEdit;
        public event EventHandler<GridViewPreparingCellForEditEventArgs> PreparingCellForEdit;
        public event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;
        public event EventHandler<GridViewSortedEventArgs> Sorted;

        /// <summary>
        /// CommitEdit and CancelEdit do nothing and report success, and ScrollIntoView does
        /// nothing. ScrollIntoViewAsync never calls scrollFinishedCallback, which Telerik calls
        /// once the item is in view.
        /// </summary>
        public bool CommitEdit() => true;
        public bool CancelEdit() => true;
        public void ScrollIntoView(object item) { }
        public void ScrollIntoViewAsync(object item, GridViewColumn column, Action<FrameworkElement> scrollFinishedCallback) => ScrollIntoView(item);
        public void ScrollIndexIntoView(int index) { if (index >= 0 && index < Items.Count) ScrollIntoView(Items[index]); }
        public void ExpandAllGroups() => AutoExpandGroups = true;
        public void CollapseAllGroups() => AutoExpandGroups = false;
        /// <summary>
        /// Values are joined with no quoting or escaping, so a value holding a comma or a line
        /// break shifts the columns.
        /// </summary>
        public void Export(System.IO.Stream stream, GridViewExportOptions options) => ExportText(stream, ",", options.ShowColumnHeaders);

        /// <summary>
        /// This writes tab-separated text, not an xlsx workbook as Telerik does. It ignores
        /// ExcludedColumns and AutoFitColumnsWidth and never raises ElementExportingToDocument.
        /// </summary>
        public void ExportToXlsx(System.IO.Stream stream, GridViewDocumentExportOptions options) => ExportText(stream, "\t", options.ShowColumnHeaders);

        /// <summary>
        /// Only visible bound columns are written, each value read by reflection from the property
        /// the binding path names. A dotted or unknown path gives an empty field, and a column with
        /// no path writes the item itself. For example, columns Name and Age with an item whose
        /// Name is Ann and Age is 3 give Name,Age then Ann,3.
        /// </summary>
        private void ExportText(System.IO.Stream stream, string sep, bool headers)
        {
            var w = new System.IO.StreamWriter(stream, System.Text.Encoding.UTF8);
            var cols = new List<GridViewBoundColumnBase>();
            foreach (var c in Columns) if (c is GridViewBoundColumnBase b && c.IsVisible) cols.Add(b);
            if (headers) w.WriteLine(string.Join(sep, cols.ConvertAll(c => Convert.ToString(c.Header))));
            foreach (var item in Items)
                w.WriteLine(string.Join(sep, cols.ConvertAll(c =>
                    Convert.ToString(c.DataMemberBinding?.Path?.Path is string p && p.Length > 0 ? item?.GetType().GetProperty(p)?.GetValue(item) : item))));
            // The writer is flushed but not disposed, so the stream stays open for the caller.
            w.Flush();
        }
    }

    public class GridViewCellBase : ContentControl
    {
        public GridViewColumn Column { get; set; }
    }

    public class GridViewCell : GridViewCellBase
    {
        public object Value { get; set; }
        public bool IsInEditMode { get; set; }
        public bool IsCurrent { get; set; }
        public bool IsSelected { get; set; }
        public GridViewRow ParentRow => this.ParentOfType<GridViewRow>();
        public GridViewDataControl DataControl => this.ParentOfType<GridViewDataControl>();
        public GridViewBoundColumnBase DataColumn => Column as GridViewBoundColumnBase;
        /// <summary>
        /// Leaving edit mode only clears the flag; no value is written back to the item.
        /// </summary>
        public void CommitEdit() => IsInEditMode = false;
        public void CancelEdit() => IsInEditMode = false;
    }

    public class GridViewHeaderCell : GridViewCellBase { }

    public class GridViewRowItem : Telerik.Windows.Controls.RadRowItem { }

    public class GridViewRow : GridViewRowItem
    {
        public bool IsSelected { get; set; }
        public IEnumerable<GridViewCellBase> Cells => this.ChildrenOfType<GridViewCellBase>();
        public GridViewDataControl GridViewDataControl => this.ParentOfType<GridViewDataControl>();
    }

    public class GridViewScrollViewer : ScrollViewer { }
}
