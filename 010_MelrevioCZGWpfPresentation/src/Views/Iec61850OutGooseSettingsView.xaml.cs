/*
 * Code-behind for the outgoing GOOSE settings screen. It creates a fresh
 * Iec61850OutGooseSettingsViewModel from the configuration it is given.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Логика взаимодействия для Iec61850OutGooseSettingsView.xaml
    /// </summary>
    public partial class Iec61850OutGooseSettingsView
    {
        public Iec61850OutGooseSettingsView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CzgConfig2 config)
        {
            return new Iec61850OutGooseSettingsViewModel(config);
        }
    }
}
