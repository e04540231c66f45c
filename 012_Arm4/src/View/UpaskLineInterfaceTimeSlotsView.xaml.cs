/*
 * Labels the time-slot columns of two Telerik grids, one per line interface, and shows or hides
 * them once the view has loaded. Both grids are indexed with one layout: column 0, part columns 1
 * to 6, column 7, then two blocks of six reserve columns starting at 8 and 14. The load handler
 * reads everything from the view model's Config. The edit handler flips one flag of the row item
 * directly.
 */
using System.Linq;
using System.Windows;
using Arm4.View.DigitalInterfaceUnit;
using Syrotec.AltFXtension;

namespace Arm4.View
{
    public partial class UpaskLineInterfaceTimeSlotsView
    {
        /// <summary>
        /// A DataContext of another type makes this cast throw, and a null DataContext yields null.
        /// </summary>
        private UpaskLineInterfaceTimeSlotsViewModel ViewModel => (UpaskLineInterfaceTimeSlotsViewModel)DataContext;
        public UpaskLineInterfaceTimeSlotsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs as a cell enters edit mode. Checkbox columns are committed at once, then the row
        /// item's flag at the index held in the column's Tag is toggled.
        /// </summary>
        private void FirstTimeSlotList_OnPreparedCellForEdit(object sender, Telerik.Windows.Controls.GridViewPreparingCellForEditEventArgs e)
        {
            if (e.Column is Telerik.Windows.Controls.GridViewCheckBoxColumn)
                ((Telerik.Windows.Controls.RadGridView)sender).CommitEdit();

            // A column that is not a CustomGridViewCheckBoxColumn, or a Tag that doesn't parse,
            // leaves index at 0.
            int.TryParse((e.Column as CustomGridViewCheckBoxColumn)?.Tag.ToString(), out var index);
            var elem = ((Telerik.Windows.Controls.RadRowItem)e.Row).Item as UpaskLineInterfaceTimeSlotItem;
            elem[index] = !elem[index];
        }

        private void UpaskLineInterfaceTimeSlots_OnLoaded(object sender, RoutedEventArgs e)
        {
            var config = ViewModel.Config;
            // Without a Config nothing is relabelled or hidden, and the columns keep their XAML
            // state.
            if(config == null) return;
            // This is the fixed width of each column block. It serves as the stride between blocks
            // whatever PartSignalCount is.
            var maxPartCount = 6;
            Enumerable.Range(0, config.BlockList.LineInterfaceBlock.PartSignalCount).Each(ind =>
                          {
                              var secondColumn = ((Telerik.Windows.Controls.GridView.GridViewDataControl)SecondTimeSlotList).Columns[ind + 1];
                              var column = ((Telerik.Windows.Controls.GridView.GridViewDataControl)FirstTimeSlotList).Columns[ind + 1];
                              // Each part covers sixteen slots: ind 0 gives 1 to 16, and ind 1
                              // gives 17 to 32.
                              var header = string.Format(Cfg.Properties.Resources.LineInterfaceTimeSlot_CommandParams,
                                                        16 * ind + 1, 16 * (ind + 1));
                              secondColumn.Header = column.Header = header;

                              // The first reserve block starts at column 8 (6 + 2), so part ind
                              // maps to column 8 + ind. The format's first argument, 1, marks this
                              // block in the header.
                              var secondReservSecondColumn = ((Telerik.Windows.Controls.GridView.GridViewDataControl)SecondTimeSlotList).Columns[ind + maxPartCount+2];
                              var reservColumn = ((Telerik.Windows.Controls.GridView.GridViewDataControl)FirstTimeSlotList).Columns[ind + maxPartCount + 2];
                              string headerInd0And1 = string.Format(Cfg.Properties.Resources.LineInterfaceTimeSlot_ReservCommandParams,
                                1, 16 * ind + 1, 16 * (ind + 1));
                              reservColumn.Header = secondReservSecondColumn.Header = headerInd0And1;

                              // The second reserve block starts at column 14 (2 * 6 + 2) and is
                              // labelled with block number 2.
                              var secondReservThirdColumn = ((Telerik.Windows.Controls.GridView.GridViewDataControl)SecondTimeSlotList).Columns[ind + 2*maxPartCount+2];
                              var reservThirdColumn = ((Telerik.Windows.Controls.GridView.GridViewDataControl)FirstTimeSlotList).Columns[ind + 2 * maxPartCount + 2];
                              string headerInd2 = string.Format(Cfg.Properties.Resources.LineInterfaceTimeSlot_ReservCommandParams,
                                2, 16 * ind + 1, 16 * (ind + 1));
                              reservThirdColumn.Header = secondReservThirdColumn.Header = headerInd2;
                          });

            var CommandSetParams = config.UpaskInterfaceSettings?.LineInterfaces.Select(x => x.CommandSetParams).ToList();
            var isFirstInterfaceEnable = config.UpaskInterfaceSettings.LineInterfaces[0].GeneralParams.EnableLineInterface;
            var isSecondInterfaceEnable = config.UpaskInterfaceSettings.LineInterfaces[1].GeneralParams.EnableLineInterface;
            // Interface 1 fills FirstTimeSlotList, and every later interface fills
            // SecondTimeSlotList.
            for (var lineInterface = 1; lineInterface <= config.UpaskInterfaceSettings.LineInterfaceCount; lineInterface++)
            {
                var dataGrid = lineInterface == 1 ? FirstTimeSlotList : SecondTimeSlotList;
                // A part is selected when its reserve value in the first command set equals this
                // interface's number.
                bool ChangeTimeSource(int i) => CommandSetParams[0].CmdReserv_Param[i].Value == lineInterface;
                var firstReservCommands = Enumerable.Range(0, config.BlockList.LineInterfaceBlock.PartSignalCount).Where(ChangeTimeSource).ToList();

                // The second command set is matched against the mirrored number. With two
                // interfaces, interface 1 matches value 2 and interface 2 matches value 1.
                bool ChangeTimeReceiver(int x) => 
                    CommandSetParams[1].CmdReserv_Param[x].Value == config.UpaskInterfaceSettings.LineInterfaceCount - lineInterface + 1;

                var secondReservCommands = Enumerable.Range(0, config.BlockList.LineInterfaceBlock.PartSignalCount).Where(ChangeTimeReceiver).ToList();

                // Part columns beyond PartSignalCount are hidden. With PartSignalCount 4, columns
                // 1 to 4 show and columns 5 and 6 hide.
                Enumerable.Range(1, maxPartCount).Each(ind => { dataGrid.Columns[ind].IsVisible = config.BlockList.LineInterfaceBlock.PartSignalCount >= ind; } );
                // A reserve column shows only when the corresponding interface is enabled and its
                // part was selected above.
                Enumerable.Range(0, maxPartCount).Each(ind => dataGrid.Columns[maxPartCount + 2 + ind].IsVisible =
                                                                                                isFirstInterfaceEnable && firstReservCommands.Contains(ind));
                Enumerable.Range(0, maxPartCount).Each(ind => dataGrid.Columns[2 * maxPartCount + 2 + ind].IsVisible =
                                                                                                isSecondInterfaceEnable && secondReservCommands.Contains(ind));

                // Column 7 shows only when this interface's speed is above zero.
                dataGrid.Columns[maxPartCount + 1].IsVisible = config.UpaskInterfaceSettings.LineInterfaces[lineInterface - 1].GeneralParams.Speed > 0;
            }

            // Each grid gets half of the primary screen height minus 275; at a height of 1080 that
            // is 402.5.
            FirstTimeSlotList.MaxHeight = SecondTimeSlotList.MaxHeight = (SystemParameters.PrimaryScreenHeight - 275) / 2.0;
        }

    }
}
