// Stand-in for Telerik UI for WPF (not served here): the Rad* controls as subclasses of the WPF controls.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button { }

    public enum DropPosition { Before, Inside, After }

    public class RadToggleButton : ToggleButton { }

    /// <summary>
    /// Nothing here opens a popup, so IsOpen only stores a value and DropDownContent is never
    /// shown. Telerik's drop-down button shows that content when it opens.
    /// </summary>
    public class RadDropDownButton : Button
    {
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(RadDropDownButton));
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(RadDropDownButton));

        public object DropDownContent { get => GetValue(DropDownContentProperty); set => SetValue(DropDownContentProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
    }

    public class RadMenu : Menu
    {
        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        /// <summary>Bound items are shown in RadMenuItems, which raise RadMenuItem.Click.</summary>
        protected override DependencyObject GetContainerForItemOverride() => new RadMenuItem();
    }

    public class RadMenuItem : MenuItem
    {
        /// <summary>Raised after MenuItem.Click, with Telerik's RadRoutedEventArgs.</summary>
        public static new readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadMenuItem));

        public new event RadRoutedEventHandler Click
        {
            add => AddHandler(ClickEvent, value);
            remove => RemoveHandler(ClickEvent, value);
        }

        protected override void OnClick()
        {
            base.OnClick();
            RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
        }

        /// <summary>The menu (RadMenu or RadContextMenu) that holds this item, through any parent items.</summary>
        public MenuBase Menu
        {
            get
            {
                var parent = ItemsControl.ItemsControlFromItemContainer(this);
                while (parent is MenuItem item)
                    parent = ItemsControl.ItemsControlFromItemContainer(item);
                return parent as MenuBase;
            }
        }
    }

    public partial class RadContextMenu : ContextMenu
    {
        /// <summary>
        /// The attached property has no change callback, so setting it on an element only stores
        /// the menu and nothing opens it there; EventName is never read either. In Telerik, the
        /// attached menu opens on that element.
        /// </summary>
        public static readonly DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu));

        public static RadContextMenu GetContextMenu(DependencyObject element) => (RadContextMenu)element.GetValue(ContextMenuProperty);

        public static void SetContextMenu(DependencyObject element, RadContextMenu value) => element.SetValue(ContextMenuProperty, value);

        public string EventName { get; set; }

        /// <summary>
        /// ItemClick and Opened are never raised in this stub, whereas Telerik raises ItemClick
        /// when a menu item is clicked.
        /// </summary>
        public event RadRoutedEventHandler ItemClick;

        public new event RadRoutedEventHandler Opened;

        /// <summary>The element of type T the menu was opened on: the one under the mouse, else the placement target.</summary>
        public T GetClickedElement<T>() where T : UIElement
            => (System.Windows.Input.Mouse.DirectlyOver as T) ?? (System.Windows.Input.Mouse.DirectlyOver as DependencyObject)?.ParentOfType<T>() ?? PlacementTarget as T;
    }

    public enum TextSearchMode { Contains }

    public partial class RadComboBox : ComboBox
    {
        /// <summary>
        /// These flags are only stored; typing does not filter the items as it does in Telerik's
        /// combo box.
        /// </summary>
        public bool IsFilteringEnabled { get; set; }
        public TextSearchMode TextSearchMode { get; set; }

        /// <summary>Opens the drop-down when the box gets keyboard focus.</summary>
        public bool OpenDropDownOnFocus { get; set; }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (OpenDropDownOnFocus) IsDropDownOpen = true;
        }
    }

    public class RadListBox : ListBox { }

    public class RadListBoxItem : ListBoxItem { }

    public partial class RadTabControl : TabControl { }

    public class RadTabItem : TabItem { }

    public class RadTreeView : TreeView
    {
        public static new readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(RadTreeView),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register(nameof(IsEditable), typeof(bool), typeof(RadTreeView));

        public new object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public bool IsEditable { get => (bool)GetValue(IsEditableProperty); set => SetValue(IsEditableProperty, value); }

        /// <summary>
        /// ItemClick is never raised and SelectedItems is never filled here. Setting SelectedItem
        /// from code or a binding does not select a tree item, unlike Telerik, whose selection
        /// follows these members.
        /// </summary>
        public event RadRoutedEventHandler ItemClick;

        public System.Collections.ObjectModel.ObservableCollection<object> SelectedItems { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();

        public void ExpandAll() => SetExpanded(this, true);

        public void CollapseAll() => SetExpanded(this, false);

        /// <summary>
        /// Only items whose containers already exist are reached, and children of an item expanded
        /// just now may not be generated yet, so deeper levels can stay as they were. Telerik's
        /// ExpandAll reaches every item.
        /// </summary>
        private static void SetExpanded(ItemsControl parent, bool expanded)
        {
            foreach (var item in parent.Items)
                if (parent.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem container)
                {
                    container.IsExpanded = expanded;
                    SetExpanded(container, expanded);
                }
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            SelectedItem = e.NewValue;
        }
    }

    public class RadTreeViewItem : TreeViewItem
    {
        public bool IsInEditMode { get; set; }

        /// <summary>The item one level up, or null at the root.</summary>
        public RadTreeViewItem ParentItem => ItemsControl.ItemsControlFromItemContainer(this) as RadTreeViewItem;

        public RadTreeView ParentTreeView => this.ParentOfType<RadTreeView>();
    }

    public class RadProgressBar : ProgressBar { }

    public partial class RadNumericUpDown : RadRangeBase { }

    public class RadWatermarkTextBox : TextBox
    {
        /// <summary>The text as typed so far (Text itself follows its binding's update rule).</summary>
        public string CurrentText { get => Text; set => Text = value; }
    }

    public class RadPasswordBox : Control
    {
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register(nameof(Password), typeof(string), typeof(RadPasswordBox));

        public string Password { get => (string)GetValue(PasswordProperty); set => SetValue(PasswordProperty, value); }
    }

    public class RadDateTimePicker : Control
    {
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(nameof(SelectedValue), typeof(DateTime?), typeof(RadDateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public DateTime? SelectedValue { get => (DateTime?)GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }
    }

    public class RadColorPicker : Control
    {
        public bool IsDropDownOpen { get; set; }

        public event RoutedEventHandler Click;

        public event EventHandler SelectedColorChanged;
    }

    public class Label : System.Windows.Controls.Label { }

    public class GroupBox : System.Windows.Controls.GroupBox { }

    public class RadWindow : Window
    {
        public static void Alert(DialogParameters p) => Show(p, MessageBoxButton.OK);

        public static void Confirm(DialogParameters p) => Show(p, MessageBoxButton.OKCancel);

        /// <summary>
        /// MessageBox.Show blocks, so Closed runs with a null sender before Alert or Confirm
        /// returns, and DialogResult is true only for OK. Telerik's predefined dialogs do not block
        /// the caller.
        /// </summary>
        private static void Show(DialogParameters p, MessageBoxButton buttons)
        {
            string text = p.Content is TextBlock tb ? tb.Text : p.Content is ContentControl cc ? cc.Content?.ToString() : p.Content?.ToString();
            var r = p.Owner != null ? MessageBox.Show(p.Owner, text, p.Header?.ToString(), buttons) : MessageBox.Show(text, p.Header?.ToString(), buttons);
            p.Closed?.Invoke(null, new WindowClosedEventArgs { DialogResult = r == MessageBoxResult.OK });
        }
    }

    public partial class RadSlider : Slider { }

    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator));

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
    }

    // ribbon
    public class RadRibbonView : ItemsControl
    {
        public static readonly DependencyProperty BackstageProperty =
            DependencyProperty.Register(nameof(Backstage), typeof(RadRibbonBackstage), typeof(RadRibbonView));

        public RadRibbonBackstage Backstage { get => (RadRibbonBackstage)GetValue(BackstageProperty); set => SetValue(BackstageProperty, value); }

        public System.Collections.ObjectModel.Collection<RadRibbonContextualGroup> ContextualGroups { get; } =
            new System.Collections.ObjectModel.Collection<RadRibbonContextualGroup>();

        public bool IsApplicationMenuOpen { get; set; }

        public bool IsBackstageOpen { get; set; }

        public event RadRoutedEventHandler ApplicationMenuOpenStateChanged;
    }

    public class RadRibbonTab : HeaderedItemsControl
    {
        public string ContextualGroupName { get; set; }
    }

    public class RadRibbonGroup : HeaderedItemsControl { }

    public class RadRibbonButton : Button
    {
        public string Text { get => Content as string; set => Content = value; }
    }

    public class RadRibbonToggleButton : ToggleButton
    {
        public string Text { get => Content as string; set => Content = value; }
    }

    public class RadRibbonDropDownButton : RadDropDownButton
    {
        public PlacementMode DropDownPlacement { get; set; } = PlacementMode.Bottom;
        public string Text { get => Content as string; set => Content = value; }
    }

    public class RadRibbonBackstage : ItemsControl { }

    public class RadRibbonBackstageItem : HeaderedContentControl
    {
        public bool IsSelectable { get; set; }

        public event RadRoutedEventHandler Click;
    }

    public class RadRibbonContextualGroup : ContentControl
    {
        public string GroupName { get; set; }
        public object Header { get; set; }
        public bool IsActive { get; set; }
    }

    // docking
    public class RadDocking : ItemsControl
    {
        public static readonly DependencyProperty DocumentHostProperty =
            DependencyProperty.Register(nameof(DocumentHost), typeof(object), typeof(RadDocking));

        public object DocumentHost { get => GetValue(DocumentHostProperty); set => SetValue(DocumentHostProperty, value); }
    }

    public class RadSplitContainer : ItemsControl
    {
        public Docking.DockState InitialPosition { get; set; }
        public Orientation Orientation { get; set; }
    }

    public class RadPaneGroup : TabControl { }

    public class RadPane : TabItem
    {
        /// <summary>A hidden pane is collapsed.</summary>
        public static readonly DependencyProperty IsHiddenProperty =
            DependencyProperty.Register(nameof(IsHidden), typeof(bool), typeof(RadPane),
                new PropertyMetadata(false, (d, e) => ((RadPane)d).Visibility = (bool)e.NewValue ? Visibility.Collapsed : Visibility.Visible));

        public bool IsHidden { get => (bool)GetValue(IsHiddenProperty); set => SetValue(IsHiddenProperty, value); }
    }

    // property grid
    public class RadPropertyGrid : Control
    {
        public static readonly DependencyProperty ItemProperty =
            DependencyProperty.Register(nameof(Item), typeof(object), typeof(RadPropertyGrid));

        public object Item { get => GetValue(ItemProperty); set => SetValue(ItemProperty, value); }
        public bool AutoGeneratePropertyDefinitions { get; set; }
        public Data.PropertyGrid.PropertyDefinitionCollection PropertyDefinitions { get; } = new Data.PropertyGrid.PropertyDefinitionCollection();
    }

    public class RadDataPager : Control
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(nameof(Source), typeof(System.Collections.IEnumerable), typeof(RadDataPager));

        public System.Collections.IEnumerable Source { get => (System.Collections.IEnumerable)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public int PageSize { get; set; }
        public PagerDisplayModes DisplayMode { get; set; }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    public enum DockState { DockedLeft, DockedRight }
}

namespace Telerik.Windows.Controls
{
    public enum PagerDisplayModes { All }
}

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    public class PropertyDefinition : DependencyObject
    {
        public object DisplayName { get; set; }
        public string GroupName { get; set; }
        public bool IsReadOnly { get; set; }
        public int? OrderIndex { get; set; }
        public System.Windows.Data.Binding Binding { get; set; }
        public DataTemplate EditorTemplate { get; set; }
        public Visibility Visibility { get; set; }
    }

    public class PropertyDefinitionCollection : System.Collections.ObjectModel.ObservableCollection<PropertyDefinition> { }
}
