using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для OscPhysicalSignals.xaml
    /// </summary>
    public partial class OscPhysicalSignals : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML grid.
        /// </summary>
        public OscPhysicalSignals()
        {
            InitializeComponent();
        }
    }
}
