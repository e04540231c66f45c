using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for LogsView.xaml
    /// </summary>
    public partial class LogsView : UserControl
    {
        public LogsView()
        {
            // Loads the (empty) XAML content for this control.
            InitializeComponent();
        }
    }
}
