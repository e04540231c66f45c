using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for MatrixView.xaml
    /// </summary>
    public partial class MatrixView : UserControl
    {
        /// <summary>
        /// Code-behind only; the view has no logic.
        /// </summary>
        public MatrixView()
        {
            this.InitializeComponent();
        }
    }
}
