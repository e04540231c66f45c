/*
 * Settings window that copies values from HealthMonitorUserSettings.Inst into its controls on load
 * and writes them back on OK. OK saves nothing while the oscillogram base path names no existing
 * directory. The folder-layout radio buttons and check boxes are turned into an
 * OscillFolderSettings by CreateCurentOscillFolderSettings. That object serves both for saving and
 * for the path-template preview, which is rebuilt whenever a layout control is checked or a folder
 * is chosen. Auto-union pattern settings are held in the PatternSettings property, replaced only
 * when the pattern dialog returns true and copied to HealthMonitorAutoUnionSettings on OK.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Arm4.Model;
using Arm4.View;
using Arm4.View.Classes;
using Arm4.Utilites;
using AutoUnionOscilCore.Model;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.Gate.OscManager;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Message = Arm4.View.Message;
using WinForm = System.Windows.Forms;

namespace HealthMonitor.View
{
    /// <summary>
    /// Логика взаимодействия для Settings.xaml
    /// </summary>
    public partial class SettingsView : Window
    {
        /// <summary>
        /// Конструктор окна настроек
        /// </summary>
        public SettingsView()
        {
            InitializeComponent();
            // The check box and the settings button take the same stored flag, so the button
            // starts enabled exactly when auto-union is on.
            AutoUnionEnable.IsChecked = AutoUnionSettingsButton.IsEnabled = HealthMonitorUserSettings.Inst.AutoUnionOscillEnable;
            // Edits from the pattern dialog change only this property until OkClick copies it
            // back.
            PatternSettings = HealthMonitorAutoUnionSettings.Inst.PatternSettings;
        }

        public PatternSettings PatternSettings
        {
            get; set;
        }

        private void SettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            AutoRunCheckBox.IsChecked = HealthMonitorUserSettings.Inst.AutoRun;
            ExitOnCloseCheckBox.IsChecked = HealthMonitorUserSettings.Inst.ExitOnClose;
            ComboBoxLanguage.ItemsSource = HealthMonitorUserSettings.Inst.Langs;
            ComboBoxLanguage.SelectedItem = HealthMonitorUserSettings.Inst.Language;
            // The scale is stored as a factor and shown as a percent: a stored 1.25 displays as
            // 125.
            ScaleUpDown.Value = HealthMonitorUserSettings.Inst.MainScale*100;
            // Inverted: the box is checked when ExtendedFileFuncs is false, and OkClick inverts it
            // back.
            ExtendedFileFuncsCheckBox.IsChecked = !HealthMonitorUserSettings.Inst.ExtendedFileFuncs;
            SubmitStatisticsCheckBox.IsChecked = HealthMonitorUserSettings.Inst.IsSubmitStatistics;
            SubmitStatisticsCheckBox.Visibility = Visibility.Visible;
            OscStatisticVisibleCheckBox.IsChecked = HealthMonitorUserSettings.Inst.OscStatisticVisible;
            TextBoxOscViewer.Text = HealthMonitorUserSettings.Inst.OscViewer;
            QueueByConnectionIntervalUpDown.Value = HealthMonitorUserSettings.Inst.QueueByConnectionInterval;
            LostConnectionIntervalUpDown.Value = HealthMonitorUserSettings.Inst.LostConnectionInterval;

            OscillFolderSettings folderSettings = HealthMonitorUserSettings.Inst.OscillFolderSettings;
            TextBoxBasePath.Text = folderSettings.BasePath;

            // The preview is built from the controls as they are now; the radio buttons and check
            // boxes below are set only after this call.
            UpdateOscillFolderTemplate();

            // For any other value no radio button is checked here, and
            // CreateCurentOscillFolderSettings then falls back to PlaceStartDate.
            switch (folderSettings.Ierarchy)
            {                
                case TreeIerarchy.PlaceStartDate:
                    RadioButtonPlaceStartDate.IsChecked = true;
                    break;                
                case TreeIerarchy.StartDatePlace:
                    RadioButtonStartDatePlace.IsChecked = true;
                    break;               
                case TreeIerarchy.Place:
                    RadioButtonPlace.IsChecked = true;
                    break;                
                default:
                    break;
            }

            // PlaceType is a bit set; each box is checked when its bit is present, e.g. Station |
            // Device checks two boxes.
            CheckBoxStation.IsChecked = (folderSettings.PlaceType & NodePlaceType.Station) > 0 ;            
            CheckBoxProtectObject.IsChecked = (folderSettings.PlaceType & NodePlaceType.ProtectObject) > 0 ;            
            CheckBoxDevice.IsChecked = (folderSettings.PlaceType & NodePlaceType.Device) > 0 ;
            
            switch (folderSettings.StartDateType)
            {
                case NodeStartDateType.SubNodeYMpD:
                    RadioButtonYMpD.IsChecked = true;
                    break;
                case NodeStartDateType.SubNodeYpMpD:
                    RadioButtonYpMpD.IsChecked = true;
                    break;
                case NodeStartDateType.SubNodeYMD:
                    RadioButtonYMD.IsChecked = true;
                    break;
                default:
                    break;
            }
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // DialogResult is left unset, so the window stays open and the user is moved to the
            // folder tab to fix the path.
            if (!Directory.Exists(TextBoxBasePath.Text))
            {
                Message.Info(Cfg.Properties.Resources.ErrorSetBasePathSaveOscill, this);
                RadTabControl.SelectedItem = OscillFolderSettingsTab;
                TextBoxBasePath.Focus();
            }
            else
            {
                HealthMonitorUserSettings.Inst.AutoRun = AutoRunCheckBox.IsChecked == true;
                HealthMonitorUserSettings.Inst.ExitOnClose = ExitOnCloseCheckBox.IsChecked == true;
                HealthMonitorUserSettings.Inst.ExtendedFileFuncs = ExtendedFileFuncsCheckBox.IsChecked != true;

                // Compares with the saved language before it is overwritten, so the notice appears
                // only on an actual change.
                if (HealthMonitorUserSettings.Inst.Language != (string)ComboBoxLanguage.SelectedItem)
                {
                    Message.Info(Cfg.Properties.Resources.LanguageChange, this);
                }
                HealthMonitorUserSettings.Inst.Language = (string)ComboBoxLanguage.SelectedItem;
                // Percent back to factor: 125 gives 1.25, and an empty spinner (null) gives 1.
                HealthMonitorUserSettings.Inst.SetScale((ScaleUpDown.Value * 0.01) ?? 1);

                // The chained assignment saves the choice and passes the same value to SendServer.
                bool isSubmitStatistics = HealthMonitorUserSettings.Inst.IsSubmitStatistics = SubmitStatisticsCheckBox.IsChecked == true;
                SendServer.IsSubmitStatistics = isSubmitStatistics;

                HealthMonitorUserSettings.Inst.OscViewer = TextBoxOscViewer.Text;
                HealthMonitorUserSettings.Inst.QueueByConnectionInterval = (int)QueueByConnectionIntervalUpDown.Value;
                HealthMonitorUserSettings.Inst.LostConnectionInterval = (int)LostConnectionIntervalUpDown.Value;
                // Built from the current controls, the same way the preview is built.
                HealthMonitorUserSettings.Inst.OscillFolderSettings = CreateCurentOscillFolderSettings();
                HealthMonitorUserSettings.Inst.OscStatisticVisible = OscStatisticVisibleCheckBox.IsChecked == true;

                HealthMonitorAutoUnionSettings.Inst.PatternSettings = PatternSettings;
                HealthMonitorUserSettings.Inst.AutoUnionOscillEnable = AutoUnionEnable.IsChecked == true;

                // Setting DialogResult closes the modal window and returns true to its caller.
                DialogResult = true;
            }
        }

        private void BaseOscillFolder_OnClick(object sender, RoutedEventArgs e)
        {
            WinForm.FolderBrowserDialog fb = new WinForm.FolderBrowserDialog();
            // The browser opens at the stored base path, not at whatever is typed in the text box.
            fb.SelectedPath = HealthMonitorUserSettings.Inst.OscillFolderSettings.BasePath;
            if (fb.ShowDialog() == WinForm.DialogResult.OK)
            {
                HealthMonitorUserSettings.Inst.OscillFolderSettings.BasePath = TextBoxBasePath.Text = fb.SelectedPath;
                // The base path is part of the template, so the preview is rebuilt.
                this.UpdateOscillFolderTemplate();
            }
        }

        private OscillFolderSettings CreateCurentOscillFolderSettings()
        {
            OscillFolderSettings newSettings = new OscillFolderSettings();

            newSettings.BasePath = TextBoxBasePath.Text;

            // Checked in order: Place first, then StartDatePlace; if neither is checked, including
            // when no radio button is, the result is PlaceStartDate.
            newSettings.Ierarchy = (RadioButtonPlace.IsChecked == true) ? TreeIerarchy.Place
                : (RadioButtonStartDatePlace.IsChecked == true) ? TreeIerarchy.StartDatePlace : TreeIerarchy.PlaceStartDate;


            // Starts empty and ORs in one flag per checked box; with no box checked PlaceType
            // stays None.
            NodePlaceType placeType = NodePlaceType.None;

            if (CheckBoxStation.IsChecked == true) placeType |= NodePlaceType.Station;
            if (CheckBoxProtectObject.IsChecked == true) placeType |= NodePlaceType.ProtectObject;
            if (CheckBoxDevice.IsChecked == true) placeType |= NodePlaceType.Device;

            newSettings.PlaceType = placeType;

            // If several were checked the last test wins; with none checked StartDateType keeps
            // the value a new OscillFolderSettings gets.
            if (RadioButtonYMpD.IsChecked == true) newSettings.StartDateType = NodeStartDateType.SubNodeYMpD;
            if (RadioButtonYpMpD.IsChecked == true) newSettings.StartDateType = NodeStartDateType.SubNodeYpMpD;
            if (RadioButtonYMD.IsChecked == true) newSettings.StartDateType = NodeStartDateType.SubNodeYMD;

            return newSettings;
        }

        private void UpdateOscillFolderTemplate()
        {
            OscillFolderSettings folderSettings = this.CreateCurentOscillFolderSettings();
            TemplateFolderTextBlock.Text = folderSettings?.GetPathTemplate();
        }

        private void OscillFolderSettings_OnChecked(object sender, RoutedEventArgs e)
        {
            // The start-date options are disabled only while the Place layout is chosen.
            GridStartDateNode.IsEnabled = RadioButtonPlace.IsChecked == false;
            UpdateOscillFolderTemplate();
        }

        private void SelectOscViewer(object sender, RoutedEventArgs e)
        {
            // The using block disposes the dialog after the chosen file name is read.
            using (var ofd = new WinForm.OpenFileDialog { Filter = Features.StringExeFilter })
            {
                // The FileOk handler is attached before the dialog is shown, so it runs on the
                // user's confirmation.
                ofd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                if (DialogService.ShowDialog(ofd) == WinForm.DialogResult.OK) TextBoxOscViewer.Text = ofd.FileName;
            }
        }

        private void ButtonClickSettingsUnionOscill(object sender, RoutedEventArgs e)
        {
            try 
            { 
                // The dialog starts from the window's current PatternSettings, which may already
                // hold unsaved edits.
                var unionSettings = new AutoUnionOscills.AutoUnionOscillSettingsView(this.PatternSettings) { Owner = this };
                var result = DialogService.ShowDialog(unionSettings);
                if (result != true) return;
                // Runs only on a true result, replacing the held patterns with those rebuilt by
                // the dialog's view model.
                this.PatternSettings = unionSettings.ViewModel.UpdatePatterns();
            }
            catch (System.Exception ex)
            {
                // Any exception from the dialog is shown in full in a message box and also logged,
                // and the held patterns stay as they were.
                System.Windows.MessageBox.Show(Cfg.Properties.Resources.HealthMonitorErrorMessageAutoUnionLookLog + Environment.NewLine + ex.ToString(), Cfg.Properties.Resources.Error);
                Logging.ErrorVisible(ex.ToString());
            }
        }

        private void AutoUnionEnable_OnChecked(object sender, RoutedEventArgs e)
        {
            // A null IsChecked counts as unchecked and disables the button.
            AutoUnionSettingsButton.IsEnabled = AutoUnionEnable.IsChecked.HasValue && AutoUnionEnable.IsChecked.Value;
        }
    }
}
