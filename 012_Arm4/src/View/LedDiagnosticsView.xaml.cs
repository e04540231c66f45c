namespace Arm4.View
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;

    using Melrevio.CZGLib.CZG2.Blocks;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Логика взаимодействия для LedDiagnosticsView.xaml
    /// </summary>
    public partial class LedDiagnosticsView
    {
        #region Fields

        /// <summary>
        /// The is yellow led color supported.
        /// </summary>
        private static bool isYellowLedColorSupported;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LedDiagnosticsView"/> class.
        /// </summary>
        public LedDiagnosticsView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the view model.
        /// </summary>
        private LedDiagnosticsViewModel ViewModel
        {
            get
            {
                return (LedDiagnosticsViewModel)this.DataContext;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The led diagnostics view_ on loaded.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void LedDiagnosticsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Kept in a static field because CreateLedTemplate is static and reads it; it must be
            // set before the templates are built.
            isYellowLedColorSupported = this.ViewModel.IsYellowLedColorSupported;
            var count = this.ViewModel.Block.LzgBlock.Columns.Count;

            // One column is built per LED column of the block; the column index goes into Tag so
            // key handling can find the matching cell.
            for (var i = 0; i < count; ++i)
            {
                var template = CreateLedTemplate(i);
                this.Table.Columns.Add(new GridViewColumn
                                           {
                                               Header = this.ViewModel.Block.GetLedColumnName(i), 
                                               Width = 23, 
                                               CellTemplate = template, 
                                               Tag = i
                                           });
            }
        }

        /// <summary>
        /// The button_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.ChangeTestMode();
        }

        /// <summary>
        /// The create led template.
        /// </summary>
        /// <param name="i">
        /// The i.
        /// </param>
        /// <returns>
        /// The <see cref="DataTemplate"/>.
        /// </returns>
        private static DataTemplate CreateLedTemplate(int i)
        {
            var template = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(StateLedCheckBox)) };
            // The value binding is two-way, so clicking the LED writes back to the column view
            // model; the colour bindings are one-way and only display.
            template.VisualTree.SetBinding(
                CircleCheckBox.ValueProperty, 
                new Binding($"Columns[{i}].{nameof(LedDiagColViewModel.Value)}") { Mode = BindingMode.TwoWay });
            template.VisualTree.SetBinding(
                StateLedCheckBox.IsRedProperty, 
                new Binding($"Columns[{i}].{nameof(LedDiagColViewModel.IsRed)}") { Mode = BindingMode.OneWay });
            // The yellow binding is added only when the device supports it; otherwise the yellow
            // property keeps its default.
            if (isYellowLedColorSupported) template.VisualTree.SetBinding(
                StateLedCheckBox.IsYellowProperty, 
                new Binding($"Columns[{i}].{nameof(LedDiagColViewModel.IsYellow)}") { Mode = BindingMode.OneWay });

            // The template is sealed because it is complete once all bindings are set.
            template.Seal();
            return template;
        }

        private void Table_OnKeyDown(object sender, KeyEventArgs e)
        {
            GridViewCellInfo cell = this.Table.SelectedCells.FirstOrDefault();
            // Only generated LED columns carry an int Tag, so Space is ignored on other columns.
            if (cell != null && e.Key == Key.Space && cell.Column.Tag is int)
            {
                var row = (LedDiagnosticsRowViewModel)cell.Item;
                var vm = row.Columns[(int)cell.Column.Tag];
                vm.Value = !vm.Value;

                // The terminal is updated after the toggle, because setting Value only changes the
                // view model.
                this.ViewModel.UpdateData();
            }
        }
        #endregion
    }
}
