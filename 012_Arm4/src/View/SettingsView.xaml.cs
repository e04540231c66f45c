/*
 * Modal settings dialog that copies user settings into its controls when built and writes them
 * back only on OK. Closing any other way leaves settings untouched. Two check boxes show the
 * negation of their stored setting, and the scale is edited as a percentage. The profile editor is
 * opened from here, and its outcome is exposed to the caller.
 */
using Arm4.Utilites;
#region

using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Arm4.Model;
using Arm4.View.Classes;
using Melrevio.CZGLib;
using Cfg.Properties;

using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

#endregion

namespace Arm4.View
{
    /// <summary>
    ///     Логика взаимодействия для SettingsView.xaml
    /// </summary>
    public partial class SettingsView
    {
        #region Properties

        /// <summary>
        /// Reflects only the last profile editor session: a later cancelled edit resets it to
        /// false.
        /// </summary>
        public bool HasProfileChanged { get; private set; }

        #endregion Properties

        #region .ctors

        public SettingsView()
        {
            InitializeComponent();
            Model.Utility.ResizeWindow(this);
            
            AutoConnectCheckBox.IsChecked           = Arm4UserSettings.Inst.AutoConnectOnStartup;
            ExpandLogicCheckBox.IsChecked           = Arm4UserSettings.Inst.ExpandLogic;
            // Shown in percent, e.g. a stored 1.25 appears as 125.
            ScaleUpDown.Value                       = Arm4UserSettings.Inst.MainScale * 100;
            // The box is inverted: ticked means extended file functions are off.
            ExtendedFileFuncsCheckBox.IsChecked     = !Arm4UserSettings.Inst.ExtendedFileFuncs;
            TextBoxOscViewer.Text                   = Arm4UserSettings.Inst.OscViewer;
            ComboBoxLanguage.ItemsSource            = Arm4UserSettings.Inst.Langs;
            ComboBoxLanguage.SelectedItem           = Arm4UserSettings.Inst.Language;
            SignalNameDisplay.ItemsSource           = Arm4UserSettings.Inst.SignalNamesSource;
            SignalNameDisplay.SelectedIndex         = Arm4UserSettings.Inst.DisplayMethod;
            SubmitStatisticsCheckBox.IsChecked      = Arm4UserSettings.Inst.IsSubmitStatistics;
            // Ticked means the info panel is shown, i.e. InfoPanelHidden is false.
            InfoPanelVisible.IsChecked              = !Arm4UserSettings.Inst.InfoPanelHidden;
            RecordCzgInCompressedFormatCheckBox.IsChecked = Arm4UserSettings.Inst.SaveCzgCompressed;
        }

        #endregion .ctors

        #region Event Processing

        private void OkClick(object sender, RoutedEventArgs e)
        {
            Arm4UserSettings.Inst.AutoConnectOnStartup  = AutoConnectCheckBox.IsChecked == true;
            Arm4UserSettings.Inst.ExpandLogic           = ExpandLogicCheckBox.IsChecked == true;
            // Converts back from percent, e.g. 125 → 1.25; an empty field falls back to 1.0.
            Arm4UserSettings.Inst.SetScale(ScaleUpDown.Value.HasValue ? ScaleUpDown.Value.Value * 0.01 : 1.0);
            // Inverted back the same way it was loaded.
            Arm4UserSettings.Inst.ExtendedFileFuncs     = !(ExtendedFileFuncsCheckBox.IsChecked == true);
            Arm4UserSettings.Inst.OscViewer             = TextBoxOscViewer.Text;

            // Must run before the assignment below, because it compares against the old language.
            if (Arm4UserSettings.Inst.Language != (string)ComboBoxLanguage.SelectedItem)
                Message.Info(Cfg.Properties.Resources.LanguageChange, this);
            Arm4UserSettings.Inst.Language              = (string) ComboBoxLanguage.SelectedItem;
            Arm4UserSettings.Inst.DisplayMethod         = SignalNameDisplay.SelectedIndex;
            // The chained assignment updates the live sending switch and the stored setting
            // together.
            Arm4UserSettings.Inst.IsSubmitStatistics    = SendServer.IsSubmitStatistics = SubmitStatisticsCheckBox.IsChecked == true;
            // Only an explicit false hides the panel; an indeterminate box keeps it visible.
            Arm4UserSettings.Inst.InfoPanelHidden       = InfoPanelVisible.IsChecked == false;
            Arm4UserSettings.Inst.SaveCzgCompressed     = RecordCzgInCompressedFormatCheckBox.IsChecked == true;

            // Closes the dialog with a true result.
            DialogResult = true;
        }

        private void SelectOscViewer(object sender, RoutedEventArgs e)
        {
            // ReSharper disable once UseObjectOrCollectionInitializer
            using (var dialog = new OpenFileDialog{Filter = Features.StringExeFilter})
            {
                // Attaches the shared path check that runs when the user confirms a file.
                dialog.FileOk += ExtendedPath.OpenSaveDialogFileOk;

                // The path box changes only when the user confirms a file.
                if (DialogService.ShowDialog(dialog) == System.Windows.Forms.DialogResult.OK)
                    TextBoxOscViewer.Text = dialog.FileName;
            }
        }

        private void ProfileEdit_OnClick(object sender, RoutedEventArgs e)
        {
            var profileEdit = new Modals.ProfileEdiorView {Owner = this};
            HasProfileChanged = DialogService.ShowDialog(profileEdit) == true;
        }

        #endregion Event Processing
    }
}
