using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для HardwareConfigView.xaml
    /// </summary>
    public partial class HardwareConfigView
    {
        /// <summary>
        /// Page has no code-behind logic beyond loading its markup.
        /// </summary>
        public HardwareConfigView()
        {
            InitializeComponent();
        }
    }
}
