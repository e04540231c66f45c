/*
 * A user control whose code-behind does nothing but load its XAML-defined layout.
 */
namespace Arm4.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Представление осциллограмм.
    /// </summary>
    public partial class ReportsWaveFaultLocationView : UserControl
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public ReportsWaveFaultLocationView()
        {
            // Builds the visual tree declared in the markup; without it the control shows nothing.
            this.InitializeComponent();
        }
    }
}
