/*
 * Code-behind with no logic beyond loading the view's XAML-defined component.
 */
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for CalculatedValuesView.xaml
    /// </summary>
    public partial class CalculatedValuesView : UserControl
    {
        public CalculatedValuesView()
        {
            InitializeComponent();
        }
    }
}
