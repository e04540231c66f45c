/*
 * Code-behind that only loads the control's XAML layout in the constructor.
 */
using System.Windows.Controls;

namespace Arm4.View
{
    public partial class OpControlView : UserControl
    {
        #region Constructor
        public OpControlView()
        {
            InitializeComponent();
        }
        #endregion

    }
}
