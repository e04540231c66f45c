/*
 * Loads the view's markup, then attaches CollapseMenu to its SignalsList.
 */
using System.Windows.Controls;

namespace Arm4.View
{
    public partial class DiscreteOutputsView : UserControl
    {
        public DiscreteOutputsView()
        {
            InitializeComponent();
            CollapseMenu.Attach(SignalsList);
        }
    }
}
