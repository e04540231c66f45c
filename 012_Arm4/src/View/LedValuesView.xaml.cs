/*
 * Loads the view's markup, then attaches CollapseMenu to LedList.
 */
using System.Windows.Controls;

namespace Arm4.View
{
    public partial class LedValuesView : UserControl
    {
        public LedValuesView()
        {
            InitializeComponent();
            CollapseMenu.Attach(LedList);
        }
    }
}
