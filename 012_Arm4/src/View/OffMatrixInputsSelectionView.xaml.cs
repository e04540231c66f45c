/*
 * A modal window for choosing inputs, which edits the OffMatrixPageViewModel it receives through
 * its data context.
 */
namespace Arm4.View
{
    using System.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// OffMatrixInputsSelectionView.xaml
    /// </summary>
    public partial class OffMatrixInputsSelectionView : Window
    {
        /// <summary>
        /// ссылка модель представления
        /// </summary>
        private OffMatrixPageViewModel ViewModel => (OffMatrixPageViewModel)this.DataContext;
        internal OffMatrixInputsSelectionView(OffMatrixPageViewModel model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }

        /// <summary>
        /// Setting DialogResult to true makes ShowDialog report acceptance to the caller.
        /// </summary>
        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Обработка чек-бокса по одному клику
        /// </summary>
        private void GridViewDataControl_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            // Committing right after a check-box cell enters edit mode saves the toggled value at
            // once, instead of waiting for the cell to lose focus.
            if (e.Column is GridViewCheckBoxColumn)
                ((RadGridView)sender).CommitEdit();
        }
    }
}
