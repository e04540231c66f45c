using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для NetworkDiagnosticsView.xaml
    /// </summary>
    public partial class NetworkDiagnosticsView : UserControl
    {
        /// <summary>
        /// Empty diagnostics view; it only loads its markup.
        /// </summary>
        public NetworkDiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
