/*
 * A system events view that gives a fixed SystemEventsViewModel to the WpfView initialization
 * sequence and colours its grid columns. Name columns get a light-grey background. Value columns
 * get grey or white depending on whether the grid is read-only. Both styles are built once, on the
 * grid's first Loaded event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Логика взаимодействия для SystemEventsView.xaml
    /// </summary>    
    public partial class SystemEventsView : WpfView
    {
        /// <summary>
        /// One Style instance is shared by all four name columns, and another by all four value
        /// columns.
        /// </summary>
        private readonly Style _nameStyle = new Style(typeof(DataGridCell));
        private readonly Style _valueStyle = new Style(typeof(DataGridCell));

        public SystemEventsView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CzgConfig2 config)
        {
            return new SystemEventsViewModel();
        }

        private void DataGridKeyboard_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again, for example after the view is re-attached. A Style is sealed
            // once it is in use, and adding setters to it then throws, so the setup runs only
            // once.
            if (_nameStyle.Setters.Count > 0)
                return;
            _nameStyle.Setters.Add(new Setter(BackgroundProperty, Brushes.LightGray));
            ColumnNameExtStatusBlock.CellStyle = ColumnNameDiagErrBlock.CellStyle = ColumnNameEventKp.CellStyle = ColumnNameEventFp.CellStyle = _nameStyle;
            // The read-only state is read only at first load, so a later change to IsReadOnly does
            // not recolour the value cells.
            _valueStyle.Setters.Add(new Setter(BackgroundProperty, (this.GridName.IsReadOnly ? Brushes.LightGray : Brushes.White)));
            ColumnValueExtStatusBlock.CellStyle = ColumnValueDiagErrBlock.CellStyle = ColumnValueEventKp.CellStyle = ColumnValueEventFp.CellStyle = _valueStyle;
        }
    }
}
