/*
 * Code-behind of the discrete inputs view; it loads the XAML and attaches the collapse menu
 * behavior to the SignalsList grid.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для DiscreteInputsView.xaml
    /// </summary>
    public partial class DiscreteInputsView : UserControl
    {
        public DiscreteInputsView()
        {
            InitializeComponent();

            CollapseMenu.Attach(SignalsList);
        }
    }
}
