/*
 * Code-behind for the oscillogram list: it passes grid and menu events on to the view model held
 * in DataContext. Each selection change is copied into the items' IsSelected flags, which the view
 * model's Open and Save read. A left double-click opens the selected row directly. The context
 * menu enables its open entry only when exactly one row is selected.
 */
using Telerik.Windows;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melrevio.CZGLib;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View.Mini
{
    /// <summary>
    /// Логика взаимодействия для OscListMiniView.xaml
    /// </summary>
    public partial class OscListMiniView
    {
        /// <summary>
        /// Casts DataContext on every access, so each handler needs an OscListMiniViewModel bound
        /// there or it throws InvalidCastException.
        /// </summary>
        OscListMiniViewModel ViewModel => ((OscListMiniViewModel)DataContext);

        public OscListMiniView()
        {
            InitializeComponent();
        }

        private void OscList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(e.ChangedButton != MouseButton.Left || OscList.SelectedItem == null)
                return;

            ViewModel.OpenOscill((OscMiniListItemViewModel)OscList.SelectedItem);
        }

        private void OscList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Rewrites the flag on every item, not only the changed ones, so IsSelected always
            // matches the grid's current multi-selection.
            foreach(var osc in ViewModel.Oscills)
                osc.IsSelected = OscList.SelectedItems.Contains(osc);
        }

        /// <summary>
        /// Commits the edit as soon as a cell is prepared for editing, so no cell is left in edit
        /// mode.
        /// </summary>
        private void OscList_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            ((RadGridView)sender).CommitEdit();
        }

        private void OpenFileClick(object sender, RadRoutedEventArgs e)
        {
            ViewModel.Open();
        }

        private void SaveFileClick(object sender, RadRoutedEventArgs e)
        {
            ViewModel.Save();
        }

        void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ControlUtils.RadContextMenuOpened(sender);
            // A single selection is required because opening launches one viewer for one record.
            OpenMenuItem.IsEnabled = OscList.SelectedItems.Count == 1;
        }
    }
}
