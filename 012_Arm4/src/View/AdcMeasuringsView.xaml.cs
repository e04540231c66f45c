/*
 * Code-behind that lets the user pick the base channel for angle calculation: a mouse press on a
 * row's grid, or a right click that selects a list item, sets IsBase on that AdcInputViewModel.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для AdcMeasuringsView.xaml
    /// </summary>
    public partial class AdcMeasuringsView
    {
        public AdcMeasuringsView()
        {
            InitializeComponent();
        }

        private void RadioGrid_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (((Grid)sender).DataContext is AdcInputViewModel input)
                input.IsBase = true;
        }

        private void SignalsList_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When SelectOnClick returns false, the base channel stays as it was.
            if (!ControlUtils.SelectOnClick(e))
                return;
            
            if (SignalsList.SelectedItem is AdcInputViewModel input)
                input.IsBase = true;
        }
    }
}
