/*
 * Code-behind that only loads the view's XAML-defined content through InitializeComponent.
 */
namespace Arm4.View
{
    public partial class LineInterfaceStateView
    {
        public LineInterfaceStateView()
        {
            InitializeComponent();
        }
    }
}
