/*
 * Shows a list of verification messages in a dialog. OK is enabled only while no message is an
 * unresolved error and none sets DisableSaving. The grid's edit event commits each edit at once
 * and rechecks the same shared list, so the button follows the user's changes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    /// <summary>
    /// ConfigVerifyView.xaml
    /// </summary>
    public partial class ConfigVerifyView
    {
        private readonly List<VerificationMessage> _msgList;

        public ConfigVerifyView(List<VerificationMessage> messages, string title)
        {
            InitializeComponent();
            // The size set in XAML is multiplied by the user scale; for example, a width of 600 at
            // scale 1.5 becomes 900.
            Width *= BaseUserSettings.Instance.MainScale;
            Height *= BaseUserSettings.Instance.MainScale;
            Title = $"{Title} {title}";

            Owner = Application.Current.MainWindow;

            _msgList = messages;
            MessageList.ItemsSource = messages;

            OkButton.IsEnabled = !_msgList.Any(m => (m.IsError && !m.Resolve)||m.DisableSaving);
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void MessageList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
                ((RadGridView)sender).CommitEdit();
                OkButton.IsEnabled = !_msgList.Any(m => (m.IsError && !m.Resolve) || m.DisableSaving);
        }
    }
}
