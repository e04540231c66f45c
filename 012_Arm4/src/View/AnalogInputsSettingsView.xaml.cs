/*
 * On load, adapts the analog-input grid to the bound AnalogInputsSettings. When OscColumnsVisible
 * is false, the correction checkbox columns are attached. When it is true, clipboard support is
 * attached only if HasClipboard is set, the parameters panel and splitter are hidden, and no
 * columns stay frozen. One view-model flag sets the visibility of three grid columns together.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для AnalogInputsSettingsView.xaml
    /// </summary>
    public partial class AnalogInputsSettingsView
    {
        public AnalogInputsSettingsView()
        {
            InitializeComponent();
        }

        void AnalogInputsSettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            AnalogInputsSettings viewModel = DataContext as AnalogInputsSettings;
            if (viewModel != null)
            {
                if (!viewModel.OscColumnsVisible)
                {
                    ClipboardRadGridViewSettings.AttachCorrectionHeaderCheckboxColumn(SignalsList);
                    ClipboardRadGridViewSettings.AttachCorrectionCheckboxColumn(SignalsList);
                }
                else
                {
                    if (viewModel.HasClipboard)
                        ClipboardRadGridViewSettings.Attach(SignalsList);
                }

                if (viewModel.OscColumnsVisible)
                {
                    // Removing only when exactly three columns are present keeps a repeated Loaded
                    // event from removing columns a second time.
                    if (MainGrid.ColumnDefinitions.Count() == 3)
                        MainGrid.ColumnDefinitions.RemoveRange(1, 2);
                    ParametersGrid.Visibility = Visibility.Hidden;
                    GridSplitter.Visibility = Visibility.Hidden;
                    SignalsList.FrozenColumnCount = 0;
                }


                clmnBaseValueShort.IsVisible = clmnTransformationCoeffShort.IsVisible = clmnHarmonic.IsVisible =
                    viewModel.BaseValShrt_TransfCoeff_HarmonicClmnsVis;
            }
        }
    }
}
