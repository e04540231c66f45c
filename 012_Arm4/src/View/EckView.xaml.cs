using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for EckView.xaml
    /// </summary>
    public partial class EckView : UserControl
    {
        /// <summary>
        /// The view for the electronic key page; its behaviour lives in the view model.
        /// </summary>
        public EckView()
        {
            InitializeComponent();
        }
    }
}
