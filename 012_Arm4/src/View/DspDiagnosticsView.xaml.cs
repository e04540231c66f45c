/*
 * Code-behind for the diagnostics page. When the view first loads, it adds one grid column per
 * sample, headed from 1 upward and bound to the matching Values index of each row.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для DspDiagnosticsView.xaml
    /// Диагностика ЦОС
    /// </summary>
    public partial class DspDiagnosticsView
    {
        private DspDiagnosticsViewModel ViewModel { get { return (DspDiagnosticsViewModel)DataContext; } }
        private bool _sampleColumnsAdded;
        /// <summary>Диагностика ЦОС</summary>
        public DspDiagnosticsView()
        {
            InitializeComponent();
        }

        private void DspDiagnosticsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The flag keeps repeated Loaded events from adding the columns twice. SamplesCount is
            // read only on the first load, so DataContext must already be set by then.
            if (_sampleColumnsAdded)
                return;
            _sampleColumnsAdded = true;
            for (int i = 0; i < ViewModel.SamplesCount; i++)
            {
                DataGrid.Columns.Add(new GridViewDataColumn
                {
                    Header = (i + 1).ToString(),
                    Width = 50,
                    DataMemberBinding = new Binding(string.Format("Values[{0}]", i))
                });
            }
        }
    }
}
