/*
 * Code-behind that only builds the view's XAML-defined content on construction.
 */
namespace Arm4.View
{
    public partial class UpaskDigitalMeasuringsView
    {
        public UpaskDigitalMeasuringsView()
        {
            InitializeComponent();
        }
    }
}
