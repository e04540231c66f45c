/*
 * Backs the file manager page: it enables context-menu items according to the current grid
 * selection and passes open, save, upload, rename and delete actions to the view model taken from
 * DataContext. It also lets the user drag selected rows from the file grid onto a directory tree
 * item to move them there. Selected rows are turned into FileViewModel objects or their FilePath
 * strings before they are handed over. The view keeps no state of its own apart from its controls.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Arm4.View.Classes;
using Arm4.ViewModel;
using Cfg;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

#endregion

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for FileManagerView.xaml
    /// </summary>
    public partial class FileManagerView
    {
        /// <summary>
        /// Casts DataContext on every access, so it throws if DataContext holds another type and
        /// returns null if DataContext is unset.
        /// </summary>
        FileManagerViewModel ViewModel => (FileManagerViewModel) DataContext;

        public FileManagerView()
        {
            InitializeComponent();
        }

        private void FileContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ControlUtils.RadContextMenuOpened(sender);

            // Save and Delete work on any non-empty selection. Open and Rename need exactly one
            // item whose name does not end with RegFileExtension; the "!= true" test lets an item
            // that is not a FileViewModel pass.
            SaveMenuItem.IsEnabled = DeleteMenuItem.IsEnabled = FileList.SelectedItems.Count >= 1;
            OpenMenuItem.IsEnabled = RenameMenuItem.IsEnabled = FileList.SelectedItems.Count == 1 &&
                                       FileList.SelectedItems.All((x) =>
                                           (x as FileViewModel)?.FileName.EndsWith(Melrevio.CZGLib.Features.RegFileExtension) != true);
        }

        private void OpenFileClick(object sender, RadRoutedEventArgs e)
        {
            if (FileList.SelectedItems.Count != 1)
                Message.Info(Cfg.Properties.Resources.Choose1File);
            else
                ViewModel.OpenFile(FileList.SelectedItem as FileViewModel);
        }

        private void FileList_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left double-click inside a grid row opens the file, so clicks on the header
            // or on empty space do nothing. OpenMenuItemEnabled applies the same
            // registry-extension rule, set by the selection-changed command.
            if ((e.ChangedButton != MouseButton.Left) ||
                (e.OriginalSource as FrameworkElement)?.ParentOfType<GridViewRow>() == null ||
                FileList.SelectedItems.Count != 1 || !ViewModel.OpenMenuItemEnabled)
                return;

            ViewModel.OpenFile(FileList.SelectedItem as FileViewModel);
        }

        private void SaveFileClick(object sender, RadRoutedEventArgs e)
        {
            FileManagerViewModel.SaveFiles(FileList.SelectedItems.OfType<FileViewModel>().
                Select((FileViewModel f) => f.FilePath).ToList());
        }

        private void UploadClick(object sender, RadRoutedEventArgs e)
        {
            ViewModel.Upload();
        }

        private void RenameClick(object sender, RadRoutedEventArgs e)
        {
            if (FileList.SelectedItems.Count != 1)
                Message.Info(Cfg.Properties.Resources.Choose1File);
            else
            {
                // Fills the dialog with the current name; the rename runs only when the dialog
                // returns true, not on false or null.
                var dlgRename = new RenameDialog { Value = (FileList.SelectedItem as FileViewModel)?.FileName };
                if (DialogService.ShowDialog(dlgRename) != true)
                    return;

                ViewModel.Rename(FileList.SelectedItem as FileViewModel, dlgRename.Value);
            }
        }

        private void DeleteClick(object sender, RadRoutedEventArgs e)
        {
            ViewModel.DeleteFiles(FileList.SelectedItems.OfType<FileViewModel>().
                Select((FileViewModel f) => f.FilePath).ToList());
        }

        #region Перетаскивание файлов из таблицы в папку

        private void FileMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if ((e.OriginalSource as FrameworkElement)?.ParentOfType<GridViewRow>() == null ||
                    !FileList.SelectedItems.Any())
                    return;
                // Passes a copy of the selection as a List<FileViewModel>. DirDragDrop reads the
                // data by exactly this type, so changing the payload type stops drops from
                // working.
                DragDrop.DoDragDrop(
                    FileList, 
                    new List<FileViewModel>(FileList.SelectedItems.OfType<FileViewModel>()), 
                    DragDropEffects.Move);
            }
        }

        private void DirDragEnter(object sender, DragEventArgs e)
        {
            ((RadTreeViewItem)sender).Background = Brushes.LightSlateGray;
        }

        private void DirDragLeave(object sender, DragEventArgs e)
        {
            // Walks up the ParentItem chain and clears the highlight on the item and every
            // ancestor.
            for (var tvi = (RadTreeViewItem)sender; tvi != null; tvi = tvi.ParentItem)
                tvi.Background = null;
        }

        private void DirDragDrop(object sender, DragEventArgs e)
        {
            // Clears the highlight first, so it is removed even when the drop is then ignored.
            DirDragLeave(sender, e);
            var dropTo = ((RadTreeViewItem)sender).DataContext as FileViewModel;
            var files = e.Data.GetData(typeof(List<FileViewModel>)) as List<FileViewModel>;

            if (dropTo != null && files != null)
                ViewModel.Move(files, dropTo);
            // Marks the drop as handled even when nothing was moved, so ancestor tree items do not
            // handle the same bubbling drop again.
            e.Handled = true;
        }

        #endregion
    }
}
