/*
 * Code-behind for the operational-control page. It hands the page view model a callback that
 * rebuilds a Telerik grid for the selected matrix. Three pairs of toggle handlers show or collapse
 * the virtual-key, variable and matrix panels. The grid has one row-name column followed by one
 * rotated-header checkbox column per matrix column. Each checkbox column binds to the matching
 * index of a row's Bits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public partial class OpCtrlControl : UserControl
    {
        #region Properties
        /// <summary>
        /// A DataContext of any other type makes this cast throw, while a null DataContext gives
        /// null.
        /// </summary>
        private OpControlPageViewModel ViewModel => (OpControlPageViewModel) DataContext;
        #endregion

        #region Constructor
        public OpCtrlControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // Replaces any earlier callback, so only the current view model drives this grid.
            ViewModel.UpdateView = UpdateView;
        }
        #endregion

        #region Private Method

        private void UpdateView()
        {
            // The old columns and source are removed first, so nothing from the previous matrix
            // stays bound.
            MatrixGrid.Columns.Clear();
            MatrixGrid.ItemsSource = null;
            MatrixGrid.Columns.Add(new GridViewDataColumn
            {
                Width = 150,
                IsReadOnly = true,
                DataMemberBinding = new Binding("RowName"),
                Header = new TextBlock { Text = string.Empty },
            });
            // The lambda increments i once per column name, so three names bind Bits[0], Bits[1]
            // and Bits[2] in header order.
            var i = 0;
            ViewModel.MatrixColNames?.ForEach(c =>
                MatrixGrid.Columns.Add(
                    new GridViewCheckBoxColumn
                    {
                        Header = new TextBlock { LayoutTransform = new RotateTransform(-90), HorizontalAlignment = HorizontalAlignment.Center, Text = c },
                        MaxWidth = 27,
                        MinWidth = 27,
                        DataMemberBinding = new Binding(string.Format("Bits[{0}]", i++)),
                        CellTemplate = (DataTemplate)FindResource("CheckBoxWithTextTemplate"),
                        EditTriggers = GridViewEditTriggers.CurrentCellClick
                    })); // чекбоксы-биты
            // The source is assigned after the columns exist; with no matrix selected it is null
            // and only the row-name column remains.
            MatrixGrid.ItemsSource = ViewModel.MatrixBits;
        }
        #endregion

        #region Methods

        private void RtbVk_Checked(object sender, RoutedEventArgs e)
        {
            // The handler returns early when the named panel has not been created yet, for example
            // if the event fires while the XAML is still loading.
            if (PgVKeys == null)
                return;
            PgVKeys.Visibility = Visibility.Visible;
        }

        private void RtbVk_UnChecked(object sender, RoutedEventArgs e)
        {
            if (PgVKeys == null)
                return;
            PgVKeys.Visibility = Visibility.Collapsed;
        }

        private void RtbVar_Checked(object sender, RoutedEventArgs e)
        {
            if (PgVariables == null)
                return;
            PgVariables.Visibility = Visibility.Visible;
        }

        private void RtbVar_UnChecked(object sender, RoutedEventArgs e)
        {
            if (PgVariables == null)
                return;
            PgVariables.Visibility = Visibility.Collapsed;
        }

        private void RtbMatrix_Checked(object sender, RoutedEventArgs e)
        {
            if (PgMatrix == null)
                return;
            PgMatrix.Visibility = Visibility.Visible;
        }

        private void RtbMatrix_UnChecked(object sender, RoutedEventArgs e)
        {
            if (PgMatrix == null)
                return;
            PgMatrix.Visibility = Visibility.Collapsed;
        }
        #endregion
        }
}
