using System.Collections.Generic;
using System.Windows;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Interaction logic for InGooseImportSourceView.xaml: the IED / packet / entry tree of an
    /// InGOOSE import; OK hands the checked packets to the view model.
    /// </summary>
    public partial class InGooseImportSourceView : Window
    {
        public InGooseImportSourceView(List<InGoosePacketSettings> packetSettingsList)
        {
            InitializeComponent();
            DataContext = new InGooseImportSourceViewModel(packetSettingsList);
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            ((InGooseImportSourceViewModel)DataContext).ProcessResult();
            DialogResult = true;
        }
    }
}
