/*
 * Code-behind for a user control that loads its XAML content and attaches CollapseMenu to its
 * SignalsList.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Arm4.View.Measurings
{
    /// <summary>
    /// Логика взаимодействия для DataSetMeasuringsView.xaml
    /// </summary>
    public partial class DataSetMeasuringsView : UserControl
    {
        public DataSetMeasuringsView()
        {
            InitializeComponent();
            CollapseMenu.Attach(SignalsList);
        }
    }
}
