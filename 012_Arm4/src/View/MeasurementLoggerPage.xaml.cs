/*
 * Pressing Return in a text box on this page writes its text to the bound source at once, if a
 * Text binding exists.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Arm4.View
{
    public partial class MeasurementLoggerPage
    {
        public MeasurementLoggerPage() => InitializeComponent();

        private void UIElement_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ((TextBox) sender).GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }
    }
}
