using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для TermInfoView.xaml
    /// </summary>
    public partial class TermInfoView
    {
        /// <summary>
        /// Holds no logic of its own; the view is defined entirely in its markup.
        /// </summary>
        public TermInfoView()
        {
            InitializeComponent();
        }
    }
}
