/*
 * Hosts custom content through a RadWindowsCustomViewModel that is built from the model, this
 * window and its StackPanelContent. It focuses the content element when that element is a
 * UIElement. Dispose passes disposal on to the view model.
 */
using Arm4.Model;
using Arm4.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System;

namespace Arm4.View.Models
{
    /// <summary>
    /// Interaction logic for RadWindowsCustom.xaml
    /// </summary>
    public partial class RadWindowsCustom : Window, IDisposable
    {
        public RadWindowsCustomViewModel ViewModel;

        public RadWindowsCustom(RadWindowsCustomModel model)
        {
            InitializeComponent();

            ViewModel = new RadWindowsCustomViewModel(model, this, StackPanelContent);

            (ViewModel.RadWindows.ContentUiElement as UIElement)?.Focus();

            // The DataContext is set only after the view model has been fully built.
            DataContext = ViewModel;
        }

        public void Dispose()
        {
            ViewModel.Dispose();
        }
    }
}
