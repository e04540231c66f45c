/*
 * Loads update files and starts the update through the SoftwareUpdateViewModel held as
 * DataContext. Each row's button picks a file for that row, parses it and then refreshes and
 * revalidates the view model. Loading sets the title and section order by update type. Closing is
 * refused until the view model reports that it may exit.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Threading;
using Cfg.Properties;
using Melrevio.Archiver;
using Encoding = System.Text.Encoding;

namespace Arm4.View
{
    /// <summary>
    /// Интерактивная логика для SoftwareUpdateView.xaml
    /// </summary>
    public partial class SoftwareUpdateView : Window
    {
        SoftwareUpdateViewModel ViewModel => (SoftwareUpdateViewModel)DataContext;
        public SoftwareUpdateView()
        {
            InitializeComponent();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Only buttons whose DataContext is a file row act, and any other sender is ignored.
            if (!((sender as Button)?.DataContext is FileDataRowViewModel row)) return;

            using (System.Windows.Forms.OpenFileDialog fd = new System.Windows.Forms.OpenFileDialog())
            {
                fd.FileOk += new CancelEventHandler(Classes.ExtendedPath.OpenSaveDialogFileOk);
                fd.FileName = row.Title;
                // The filter shows only files named exactly as the row's title, and the dialog's
                // own existence checks are turned off.
                fd.Filter = $@"{row.Title}|{row.Title}";
                fd.CheckFileExists = fd.CheckPathExists = false;

                if (DialogService.ShowDialog(fd) != System.Windows.Forms.DialogResult.OK) return;

                // An empty file is rejected before parsing and returns without Update or
                // Validation, as a cancelled dialog does.
                if (new FileInfo(fd.FileName).Length == 0L)
                {
                    Message.Error(Cfg.Properties.Resources.TheSelectedFileIsEmpty);
                    return;
                }
                if (!row.ParseFile(fd.FileName)) Message.Error(row.Error, this);
            }

            // Reached even when parsing fails, so the view model refreshes and revalidates after
            // every chosen non-empty file.
            ViewModel.Update();
            ViewModel.Validation();
        }

        private void SoftwareUpdateView_OnLoaded(object sender, RoutedEventArgs e)
        {
            Title = ViewModel.UpdateType == UpdateType.Cfg ? Cfg.Properties.Resources.UpdateCfgFile : Cfg.Properties.Resources.UpdateSoftwareTerminal;
            // For a core update the core section moves to grid row 0 and the cfg section to row 2,
            // which puts core first.
            if (ViewModel.UpdateType == UpdateType.Core)
            {
                CoreMain.SetValue(Grid.RowProperty, 0);
                CfgMain.SetValue(Grid.RowProperty, 2);
            }
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Start(this);
        }

        private void ResetClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Reset();
        }

        private void SoftwareUpdateView_OnClosing(object sender, CancelEventArgs e)
        {

            // While an action runs, the close is cancelled and a wait message is posted at
            // ContextIdle from a new task, so this handler returns first. Once exit is allowed,
            // IsExit is set and the window closes.
            if (!ViewModel.HasExit)
            {
                e.Cancel = true;
                Model.Utility.StartNewTaskWithSaveCulture(() =>
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,(Action) (() => Message.Info(Cfg.Properties.Resources.WaitForTheActionToExpire, this)));
                });
            }
            else ViewModel.IsExit = true;
        }
    }
}
