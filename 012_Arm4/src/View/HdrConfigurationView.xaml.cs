/*
 * Code-behind for a Telerik-based WPF user control: the constructor loads the XAML layout, and the
 * cell-validating handler for the logical-signals grid is empty, so it changes nothing about an
 * edit.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для HdrConfigurationView.xaml
    /// </summary>
    public partial class HdrConfigurationView : UserControl
    {
        public HdrConfigurationView()
        {
            InitializeComponent();
        }

        private void RgvLogicalSignalsList_OnCellValidating(object sender, GridViewCellValidatingEventArgs e)
        {
        }
    }
}
