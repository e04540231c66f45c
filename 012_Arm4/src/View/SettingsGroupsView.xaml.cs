using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для SettingsGroupsView.xaml
    /// </summary>
    public partial class SettingsGroupsView : UserControl
    {
        /// <summary>
        /// Code-behind holds only component setup; the grid columns are defined in XAML.
        /// </summary>
        public SettingsGroupsView()
        {
            InitializeComponent();
        }
    }
}
