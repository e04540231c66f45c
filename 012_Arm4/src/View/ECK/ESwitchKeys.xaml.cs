using System.Windows.Controls;

namespace Arm4.View.ECK
{
    /// <summary>
    /// Логика взаимодействия для ESwitchKeys.xaml
    /// </summary>
    public partial class ESwitchKeys : UserControl
    {
        /// <summary>
        /// Code-behind only; everything on the control is defined in XAML.
        /// </summary>
        public ESwitchKeys()
        {
            InitializeComponent();
        }
    }
}
