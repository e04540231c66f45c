/*
 * Hosts the SV inputs view and gives it a view model built from the configuration passed to
 * CreateViewModel.
 */
using System.Windows.Controls;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Логика взаимодействия для SVInputsView.xaml
    /// </summary>
    public partial class SVInputsView : WpfView
    {
        public SVInputsView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CzgConfig2 config)
        {
            return new SvInputsViewModel(config);
        }
    }
}
