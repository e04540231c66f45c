/*
 * Code-behind for the switch-unit settings panel. The constructor attaches number-editing and
 * clipboard behaviour to DegreesGridView. Window resizes and splitter drags keep SwList's maximum
 * and minimum widths in step. Loading swaps some headers for alternate resource texts when
 * IsMergeSwitchResource is set, and groups ParamsRadGridView by "Group" when Cfg7109And8002 is
 * true.
 */
namespace Arm4.View
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Cfg.Properties;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;

    /// <summary>
    /// Interaction logic for SwitchUnitsSettingsView.xaml
    /// </summary>
    public partial class SwitchUnitsSettingsView
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public SwitchUnitsSettingsView()
        {
            InitializeComponent();
            
            // Runs after InitializeComponent, because DegreesGridView is only assigned there.
            ParseDoubleRadGridViewEdit.Attach(DegreesGridView);
            ClipboardRadGridViewSettings.Attach(DegreesGridView);
        }

        private void SwitchUnitsSettingsView_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Reserves 300 pixels for the rest of the layout; a 250 pixel width gives -50, which
            // is clamped to 0.
            var mw = ActualWidth - 300;
            if (mw < 0)
                SwList.MaxWidth = 0;
            else
                SwList.MaxWidth = mw;

            // Recomputed after each resize so the grid's minimum stays tied to its current column
            // widths.
            SetMinGridWidth(SwList);
        }

        private void SwitchUnitsSettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The "== true" comparison makes a null anywhere in the chain count as false, so the
            // XAML headers stay.
            if (MainViewModel.T200Static?.Config?.SwitchControls?.IsMergeSwitchResource == true)
            {
                this.PhaseOnOffFactorsTable.Header = Cfg.Properties.Resources.PhaseOnOffFactorsTableHeader;
                OffImosColumn.Header = Cfg.Properties.Resources.OffImosColumnHeader;
                OnImosColumn.Header = Cfg.Properties.Resources.OnImosColumnHeader;
                SignalizationGroupBox.Header = Cfg.Properties.Resources.Signaling;
                DegreesGridViewNameColumn.Header = Cfg.Properties.Resources.DegreesGridViewNameColumnHeader;
                SignalsDelayGroupBox.Header = Cfg.Properties.Resources.SignalsDelayGroupBoxHeader;
            }

            if (MainViewModel.T200Static?.Cfg7109And8002 == true
                && !this.ParamsRadGridView.GroupDescriptors.OfType<GroupDescriptor>().Any(d => d.Member == "Group"))
            {
                // The descriptor is added only once, so a view that is loaded again keeps a
                // single grouping by "Group".
                this.ParamsRadGridView.GroupDescriptors.Add(new GroupDescriptor
                {
                    Member = "Group"
                });
            }
        }

        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            SetMinGridWidth(SwList);
        }

        /// <summary>
        /// Установливает минимальную ширину grid
        /// </summary>
        public void SetMinGridWidth(RadGridView grid)
        {
            // Only bound columns are counted, yet the first two widths are read by index over all
            // columns. With widths 100 and 80 and a widest bound column of 150, MinWidth becomes
            // 330. With one or no bound column, MinWidth is left unchanged.
            var cols = grid.Columns.OfType<GridViewBoundColumnBase>();
            if (cols.Count() > 1)
                grid.MinWidth = grid.Columns[0].ActualWidth + grid.Columns[1].ActualWidth + cols.Max(c => c.ActualWidth);
        }
    }
}
