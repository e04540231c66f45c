using System.Windows.Controls;

namespace HealthMonitor.View
{
    /// <summary>
    /// Логика взаимодействия для StartingView.xaml
    /// </summary>
    public partial class StartingView : UserControl
    {
        /// <summary>
        /// Shown while the monitor is starting.
        /// </summary>
        public StartingView()
        {
            InitializeComponent();
        }
    }
}
