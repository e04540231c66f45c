using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для SvAsduValuesView.xaml
    /// </summary>
    public partial class SvAsduValuesView : UserControl
    {
        public SvAsduValuesView()
        {
            InitializeComponent();

        }
    }
}
