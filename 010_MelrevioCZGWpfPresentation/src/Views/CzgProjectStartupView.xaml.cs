/*
 * Hosts the project startup view and gives it a startup view model that is built without the
 * configuration passed to CreateViewModel.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Логика взаимодействия для CzgProjectStartupView.xaml
    /// </summary>
    public partial class CzgProjectStartupView : WpfView
    {
        public CzgProjectStartupView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CzgConfig2 config)
        {
            return new CzgProjectStartupViewModel();
        }
    }
}
