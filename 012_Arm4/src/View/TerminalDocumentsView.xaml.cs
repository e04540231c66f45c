/*
 * Code-behind for a document file list that turns mouse and menu events into calls on the
 * TerminalDocumentsViewModel held in DataContext. Open, save and delete first require a selection
 * and otherwise show an info message; each passes only SelectedItem to the view model. Upload
 * passes every FileViewModel in the list instead. The context menu's enabled state is recomputed
 * from the current selection each time it opens.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for TerminalDocumentsView.xaml
    /// </summary>
    public partial class TerminalDocumentsView : UserControl
    {
        private TerminalDocumentsViewModel ViewModel
        {
            get { return (TerminalDocumentsViewModel) DataContext; }
        }

        public TerminalDocumentsView()
        {
            InitializeComponent();
        }

        private void FileContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ControlUtils.RadContextMenuOpened(sender);
            UpdateContextMenu();
        }

        private void FileList_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left double-click with exactly one selected file opens it; other buttons and
            // multi-selections are ignored.
            if (e.ChangedButton != MouseButton.Left || FileList.SelectedItems.Count != 1) return;
            ViewModel.OpenFile((FileViewModel) FileList.SelectedItem);
        }

        private void DeleteFileClick(object sender, RadRoutedEventArgs e)
        {
            if (FileList.SelectedItems.Count < 1)
            {
                Message.Info(Cfg.Properties.Resources.TerminalDocumentsView_SelectFile);
                return;
            }
            ViewModel.DeleteFiles((FileViewModel) FileList.SelectedItem);
        }

        private void OpenFileClick(object sender, RadRoutedEventArgs e)
        {
            if (FileList.SelectedItems.Count < 1)
            {
                Message.Info(Cfg.Properties.Resources.TerminalDocumentsView_SelectFile);
                return;
            }
            ViewModel.OpenFile((FileViewModel) FileList.SelectedItem);
        }

        private void SaveFileClick(object sender, RadRoutedEventArgs e)
        {
            if (FileList.SelectedItems.Count < 1)
            {
                Message.Info(Cfg.Properties.Resources.TerminalDocumentsView_SelectFile);
                return;
            }
            ViewModel.SaveFiles((FileViewModel) FileList.SelectedItem);
        }

        private void UploadFileClick(object sender, RadRoutedEventArgs e)
        {
            // Takes all items shown in the list, not just the selected ones.
            var devFileList = FileList.Items.OfType<FileViewModel>().ToList();
            ViewModel.Upload(devFileList);
        }

        private void UpdateContextMenu()
        {
            var sf = FileList?.SelectedItem as FileViewModel;
            // Delete is allowed only for a selected file whose GroupType is "Storage"; open and
            // save need just a selected file.
            MenuDelete.IsEnabled = sf != null && sf.GroupType == "Storage";
            MenuOpen.IsEnabled = MenuSave.IsEnabled = sf != null;
        }
    }
}
