/*
 * Code-behind for the IEC 61850 report block screen. Its view model is created without the
 * configuration, which CreateViewModel receives but does not use.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Логика взаимодействия для Iec61850ReportBlockView.xaml
    /// </summary>
    public partial class Iec61850ReportBlockView
    {
        public Iec61850ReportBlockView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CzgConfig2 config)
        {
            return new Iec61850ReportBlockViewModel();
        }   
      
    }
}
