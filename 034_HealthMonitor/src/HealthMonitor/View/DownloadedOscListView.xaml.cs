/*
 * Shows a connection's downloaded oscillograms in a grid sorted by date, oldest first, and lets
 * the user open the selected one in the viewer or show its file in a folder. A left double-click
 * and the open command share one path, which checks that the selected record's cfg file still
 * exists on disk before launching the viewer. The folder command makes the same check. Errors are
 * reported in a message box owned by this window.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Cfg.Properties;
using Arm4.Model;
using Arm4.View;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace HealthMonitor.View
{
    /// <summary>
    /// Логика взаимодействия для DownloadedOscListView.xaml
    /// </summary>
    public partial class DownloadedOscListView : Window
    {
        public DownloadedOscListView(string connectionName)
        {
            InitializeComponent();
            // The connection name is appended to the title text set in XAML.
            Title += connectionName;

            OscList.SortDescriptors.Add(new Telerik.Windows.Controls.GridView.ColumnSortDescriptor
            {
                Column = DateDataColumn,
                SortDirection = ListSortDirection.Ascending
            });
        }

        private void OscList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicks with any other mouse button are ignored.
            if (e.ChangedButton != MouseButton.Left) return;
            OpenOscill();
        }

        private void OpenFileClick(object sender, RadRoutedEventArgs e)
        {
            OpenOscill();
        }

        private void OpenOscill()
        {
            if (OscList.SelectedItem == null) return;

            var cfgFileName = ((DownloadedOscillPath) OscList.SelectedItem).CfgFileNamePath;
            // The file may have been deleted since the list was built, so it is checked on each
            // request.
            if (!File.Exists(cfgFileName))
            {
                Message.Error(string.Format(Cfg.Properties.Resources.FileNotFound0, cfgFileName), this);
                return;
            }

            // InfoException messages are shown as plain text, while any other exception is passed
            // whole to the message helper.
            try
            {
                OscListViewModelBase.StartOscViewer(cfgFileName);
            }
            catch (InfoException ex)
            {
                Message.Error(ex.Message, this);
            }
            catch (Exception ex)
            {
                Message.Error(ex, this);
            }
        }

        private void OpenFolderClick(object sender, RadRoutedEventArgs e)
        {
            if (OscList.SelectedItem == null) return;
            var cfgFileName = ((DownloadedOscillPath)OscList.SelectedItem).CfgFileNamePath;
            if (File.Exists(cfgFileName))
            {
                Utility.ExploreFileInFolder(cfgFileName);
            }
            else
            {
                Message.Error(string.Format(Cfg.Properties.Resources.FileNotFound0, cfgFileName), this);
            }
        }
    }
}
