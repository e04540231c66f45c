namespace Arm4.View
{
    using System.Windows.Controls;

    using Melrevio.Comtrade.ViewModels.Hdr;

    using Melrevio.Common;

    using Telerik.Windows;
    using Telerik.Windows.Controls;

    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// Логика взаимодействия для ImosToHdrView.xaml
    /// </summary>
    public partial class ImosToHdrView : UserControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImosToHdrView"/> class.
        /// </summary>
        public ImosToHdrView()
        {
            // Only loads the XAML. The grid content comes from bindings.
            this.InitializeComponent();
        }

        #endregion
    }
}
