/*
 * Import dialog whose tree lists packets and their entries, each with a Selected flag. The Import
 * button closes it with DialogResult true. The Space key toggles the flag of the focused tree
 * item, so items can be checked from the keyboard.
 */
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;


namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for PacketImportDialog.xaml
    /// </summary>
    public partial class PacketImportDialog : Window
    {
        public PacketImportDialog()
        {
            this.InitializeComponent();
            // Both dimensions are scaled by the user's main scale setting.
            this.Width *= BaseUserSettings.Instance.MainScale;
            this.Height *= BaseUserSettings.Instance.MainScale;
        }

        private void ImportClick(object sender, RoutedEventArgs e)
        {
            DialogResult = new bool?(true);
            Close();
        }

        private void SelectCheckBoxSpace(object sender, KeyEventArgs e)
        {
            // Every key except Space is ignored.
            if (e.Key != Key.Space)
                return;
            if (sender is RadTreeView radTreeView)
            {
                // The selected item may be a packet or an entry, and each toggles its own flag;
                // any other item is left unchanged.
                if (radTreeView.SelectedItem is Iec61850InGoosePacketViewModel selectedItem1)
                    selectedItem1.Selected = !selectedItem1.Selected;
                if (radTreeView.SelectedItem is Iec61850InGoosePacketEntryViewModel selectedItem2)
                    selectedItem2.Selected = !selectedItem2.Selected;
            }
        }
    }
}
