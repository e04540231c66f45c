using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для BlockDiagnosticsView.xaml
    /// </summary>
    public partial class BlockDiagnosticsView : UserControl
    {
        /// <summary>
        /// Designer-generated layout only; the view model is supplied from outside.
        /// </summary>
        public BlockDiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
