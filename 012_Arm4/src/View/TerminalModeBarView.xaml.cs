/*
 * Code-behind for the terminal-mode bar; it only loads the control's XAML-defined content.
 */
using System.Windows.Controls;

namespace Arm4.View
{
    public partial class TerminalModeBarView : UserControl
    {
        #region [ Public Constructors ] 

        public TerminalModeBarView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
