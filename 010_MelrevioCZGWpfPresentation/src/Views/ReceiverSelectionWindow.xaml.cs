/*
 * A modal dialog for picking entries from a tree into a selection list, with the work delegated to
 * ReceiverSelectionViewModel. The tree and the list box feed their current selections to the view
 * model's Add and Remove commands through drag-and-drop, the Right arrow and Delete. Each action
 * checks CanExecute first. The caller reads Result after ShowDialog returns true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Логика взаимодействия для ReceiverSelectionWindow.xaml
    /// </summary>
    public partial class ReceiverSelectionWindow : Window
    {
        private readonly ReceiverSelectionViewModel _viewModel;

        /// <summary>
        /// Starts empty and is filled only by OK, so a cancelled or closed dialog leaves an empty
        /// list.
        /// </summary>
        public List<string> Result = new List<string>();

        public ReceiverSelectionWindow(CzgConfig2 config, List<string> selectedLns)
        {
            InitializeComponent();
            _viewModel = new ReceiverSelectionViewModel(config, selectedLns);
            DataContext = _viewModel;
            DataModelTree.Focus();
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            // Copies the selection into a new list, so later changes in the view model do not
            // touch Result; setting DialogResult also closes the dialog.
            Result = _viewModel.SelectedLns.ToList();
            DialogResult = true;
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void SelectLnListBox_OnDrop(object sender, DragEventArgs e)
        {
            // The drop adds the tree's current selection, not the dragged data object, and it
            // relies on the drag having started from that selection.
            if (_viewModel.AddCommand.CanExecute(DataModelTree.SelectedItem))
                _viewModel.AddCommand.Execute(DataModelTree.SelectedItem);
        }

        private void UIElement_OnMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is held and the tree has a selection;
            // DoDragDrop blocks until the drop ends.
            if (e.LeftButton == MouseButtonState.Pressed && DataModelTree.SelectedItem != null)
                DragDrop.DoDragDrop(DataModelTree, DataModelTree.SelectedItem, DragDropEffects.Copy | DragDropEffects.Move);
        }

        private void DataModelTree_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Right && _viewModel.AddCommand.CanExecute(DataModelTree.SelectedItem))
                _viewModel.AddCommand.Execute(DataModelTree.SelectedItem);
        }

        private void SelectLnListBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete && _viewModel.RemoveCommand.CanExecute(SelectLnListBox.SelectedItem))
                _viewModel.RemoveCommand.Execute(SelectLnListBox.SelectedItem);
        }
    }
}
