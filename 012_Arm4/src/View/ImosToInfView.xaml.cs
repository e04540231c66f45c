namespace Arm4.View
{
    using System.Windows.Controls;

    using Melrevio.Common;
    using Melrevio.Comtrade.ViewModels.Inf;

    using Telerik.Windows;

    /// <summary>
    /// Логика взаимодействия для ImosToInfView.xaml
    /// </summary>
    public partial class ImosToInfView : UserControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImosToInfView"/> class.
        /// </summary>
        public ImosToInfView()
        {
            // Only loads the XAML. The list is filled through bindings.
            this.InitializeComponent();
        }
        #endregion
    }
}
