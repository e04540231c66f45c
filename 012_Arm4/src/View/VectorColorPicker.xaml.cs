/*
 * Code-behind of a color picker cell used inside a grid of vectors. Clicking toggles the
 * drop-down, and choosing a new color tells the vector diagram page behind the nearest RadGridView
 * that its vectors changed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для VectorColorPicker.xaml
    /// </summary>
    public partial class VectorColorPicker : UserControl
    {
        /// <summary>
        /// Write-only property that sets the inner grid's height.
        /// </summary>
        public double HeightControl
        {
            set { this.MainGrid.Height = value; }
        }

        public VectorColorPicker()
        {
            InitializeComponent();
        }
        private void ColorPicker_Click(object sender, RoutedEventArgs e)
        {
            ColorPicker.IsDropDownOpen = !ColorPicker.IsDropDownOpen;
        }

        private void ColorPicker_SelectedColorChanged(object sender, EventArgs e)
        {
            // Nothing happens when there is no RadGridView ancestor or when its DataContext is not
            // an IVectorDiagramPage.
            if (this.GetVisualParent<RadGridView>()?.DataContext is IVectorDiagramPage vector)
                vector.NotifyVectorsChanged();
        }
    }
}
