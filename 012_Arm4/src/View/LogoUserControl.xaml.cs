using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для LogoUserControl.xaml
    /// </summary>
    public partial class LogoUserControl : UserControl
    {
        /// <summary>
        /// Only visual content, defined in XAML.
        /// </summary>
        public LogoUserControl()
        {
            InitializeComponent();
        }
    }
}
