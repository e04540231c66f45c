/*
 * A user control whose code only loads its layout from the XAML markup.
 */
namespace Arm4.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Представление осциллограмм.
    /// </summary>
    public partial class FilesWaveFaultLocationView : UserControl
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public FilesWaveFaultLocationView()
        {
            // Without this call the markup is never applied and the control stays empty.
            this.InitializeComponent();
        }
    }
}
