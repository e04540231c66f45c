/*
 * A circle check box that shows 1 in bold red for true and 0 in the theme's normal colour for
 * false.
 */
using System.Windows;
using System.Windows.Media;

namespace Arm4.View
{
    // ReSharper disable once InconsistentNaming
    internal class DiscreteSignalCheckBox : CircleCheckBox
    {
        protected override void Update(bool value)
        {
            Content = value ? "1" : "0";
            FontWeight = value ? FontWeights.Bold : FontWeights.Normal; 
            // The theme's DefaultForeground resource is used, with black if it cannot be found.
            Foreground = value ? Brushes.Red : (Brush)ThemeManager.FindResource("DefaultForeground", Brushes.Black);
        }
    }
}
