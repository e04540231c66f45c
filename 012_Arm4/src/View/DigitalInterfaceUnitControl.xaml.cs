/*
 * Code-behind that only loads the control's XAML-defined content through InitializeComponent.
 */
using System.Windows.Controls;

namespace Arm4.View
{
    public partial class DigitalInterfaceUnitControl
    {
        public DigitalInterfaceUnitControl()
        {
            InitializeComponent();
        }
    }
}
