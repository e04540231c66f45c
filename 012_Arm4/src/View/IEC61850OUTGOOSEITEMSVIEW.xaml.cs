/*
 * Code-behind for a grid of outgoing GOOSE items. The constructor loads localized images, shows or
 * hides columns and the add/delete buttons by configured CZG version and a config flag, and wires
 * events. On load it attaches grid behaviors and selects the first item if one exists. Add and
 * delete hand off to the view model, each followed by its After call. A preview mouse handler
 * switches the grid between cell and full-row selection depending on where the click lands.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Melrevio.CZGLib.CZG;
using IO = System.IO;
using Version = Melrevio.CZGLib.CZG.Version;

namespace Arm4.View
{
    public partial class Iec61850OutGooseItemsView
    {
        private Iec61850OutGooseViewModel ViewModel
        {
            get { return (Iec61850OutGooseViewModel)DataContext; }
        }

        public Iec61850OutGooseItemsView()
        {
            InitializeComponent();
            (FindResource("MmessageGooseMinPeriodCountImage") as Image).Source = Model.Utility.CreateLocalizedResourceBitmapImage("messageGooseMinPeriodCount.png");
            (FindResource("MessageGooseDoubleIncreasePeriodCountImage") as Image).Source = Model.Utility.CreateLocalizedResourceBitmapImage("messageGooseDoubleIncreasePeriodCount.png");

            FixedEncodingColumn.IsVisible = MainViewModel.T200Static.Config.CzgVersion >= (Version.CZGVersion)"4.5.0.7";
            NetworkInterfaceColumn.IsVisible = MainViewModel.T200Static.Config.CzgVersion >= (Version.CZGVersion)"4.5.0.2" && MainViewModel.T200Static.Config.CzgVersion < (Version.CZGVersion)"5.0.0.1";
            VLANEnableColumn.IsVisible = VLANIDColumn.IsVisible = VLanPriorityColumn.IsVisible = MainViewModel.T200Static.Config.CzgVersion >= (Version.CZGVersion)"4.5.0.2";
            AddButton.Visibility = DeleteButton.Visibility = MainViewModel.T200Static.Config.CzgVersion >= (Version.CZGVersion)"4.5.0.2" ? Visibility.Visible : Visibility.Collapsed;
            // These five columns depend only on the Cfg7109And8002 flag, not on the version.
            ClassGooseColumn.IsVisible = GooseSendingMinPeriodColumn.IsVisible = MessageGooseMinPeriodCountColumn.IsVisible = DoubleIncreasePeriodEnabledColumn.IsVisible = MessageGooseDoubleIncreasePeriodCountColumn.IsVisible = MainViewModel.T200Static.Cfg7109And8002;
            this.Loaded += new RoutedEventHandler(Iec61850OutGooseItemsView_OnLoaded);
            AddButton.Click += AddClick;
            DeleteButton.Click += DeleteClick;
        }

        private void Iec61850OutGooseItemsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            ScrollToNewItemBehavior.Attach(GooseList);
            ClipboardRadGridViewSettings.Attach(GooseList);
            GooseList.SelectionUnit = GridViewSelectionUnit.FullRow;
            // An empty list leaves the selection untouched.
            if (ViewModel.Items.Any()) ViewModel.SelectedItem = ViewModel.Items.First();
        }

        private void AddClick(object sender, RoutedEventArgs e)
        {
            // Row selection is restored first, because the mouse handler may have left the grid in
            // cell mode.
            GooseList.SelectionUnit = GridViewSelectionUnit.FullRow;
            ViewModel.Add(null);
            ViewModel.AfterAdd();
        }

        private void DeleteClick(object sender, RoutedEventArgs e)
        {
            // OfType keeps only ItemViewModel entries, and ToList takes a snapshot before the view
            // model removes them.
            ViewModel.Delete(GooseList.SelectedItems.OfType<ItemViewModel>().ToList());
            ViewModel.AfterDelete();
        }

        private void GooseList_OnPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var originalSource = e.OriginalSource as System.Windows.DependencyObject;

            // A click whose source is not a DependencyObject leaves the selection settings
            // unchanged.
            if (originalSource == null)
                return;

            var cell = originalSource.FindVisualParent<GridViewCell>();
	        // A cell click outside display column 0, in a row other than the selected one,
	        // switches to cell selection. Any other click inside a row, including one on column 0
	        // or on the selected row, falls back to full-row selection. Both branches use extended
	        // selection mode.
	        if (cell != null && cell.Column.DisplayIndex != 0 && ((FrameworkElement)cell.ParentRow).DataContext != GooseList.SelectedItem)
            {
				((RadGridView)sender).SelectionUnit = GridViewSelectionUnit.Cell;
	            ((RadGridView) sender).SelectionMode = SelectionMode.Extended;
            }
            else
            {
                var row = originalSource.FindVisualParent<GridViewRow>();
                if (row != null)
                {
                    ((RadGridView)sender).SelectionUnit = GridViewSelectionUnit.FullRow;
                    ((RadGridView)sender).SelectionMode = SelectionMode.Extended;
                }
            }
        }
    }
}
