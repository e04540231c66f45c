/*
 * Hosts the IEC 61850 data set screen. Its view model is built from a data set service over the
 * given configuration together with a dialog window service.
 */
using System.Windows;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.Services;
using Melrevio.CZGWpfPresentation.Services.Interfaces;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    public partial class Iec61850DataSetView
    {
        public Iec61850DataSetView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CzgConfig2 config)
        {
            // Each call creates a new service pair, so view models share no service instance.
            return new Iec61850DataSetViewModel(
                new Iec61850DataSetService(config),
                new DialogWindowService());
        }
    }
}
