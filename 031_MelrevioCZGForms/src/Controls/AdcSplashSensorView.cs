/*
 * Shows an ADC sensor block as a sensor on/off check box plus a grid with one row per sensor
 * output and an enable flag for each. Block must be assigned before UpdateView does anything.
 * UpdateView copies the block's state into the controls, rebuilds the grid's row models and
 * colours the cells. Changes made in the check box or in a grid cell are sent as named commands
 * through the command manager and then redrawn by calling UpdateView again.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Controls
{
    public partial class AdcSplashSensorView : ViewPartBase
    {
        private delegate void UpdateDelegate();

        /// <summary>
        /// Holds the block that is shown; while it is null, UpdateView returns at once.
        /// </summary>
        private CzgSensorBlock2 block = null;
        public CzgSensorBlock2 Block
        {
            get
            {
                return block;
            }
            // Assigning the same reference does nothing, and a new block is not drawn until
            // UpdateView is called.
            set
            {
                if (block == value)
                {
                    return;
                }
                block = value;
            }
        }
         
        public AdcSplashSensorView()
        {
            InitializeComponent();

            // Columns are bound by property name to DgViewModel.Num and DgViewModel.State, so
            // renaming those properties breaks the binding without a compile error.
            clmnNum.DataPropertyName = "Num";
            clmnNum.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;

            clmnEnabled.DataPropertyName = "State";
            
            dgvChannels.AutoGenerateColumns = false;
            dgvChannels.DataSource = bindingSource;
        }

        public override void UpdateView()
        {
            if (block == null)
            {
                return;
            }

            pnHeader.BackColor = pnOnOff.BackColor = System.Drawing.SystemColors.Control;

            // The handler is removed while Checked is set from the block, so a refresh does not
            // send a command back to the block.
            cbEnabledSensor.CheckedChanged -= cbEnabledSensor_CheckedChanged; // Тихо 
            cbEnabledSensor.Checked = block.AdcSensorEnabled;
            cbEnabledSensor.CheckedChanged += cbEnabledSensor_CheckedChanged;

            // The current cell is saved before the grid is rebuilt; when there is no current cell,
            // both indexes default to 0.
            var prevColIndex = dgvChannels.CurrentCell?.ColumnIndex ?? 0;
            var prevRowIndex = dgvChannels.CurrentCell?.RowIndex ?? 0;

            bindingSource.Clear();
            // Row models are rebuilt on every refresh, each given a posted call of UpdateView so
            // that an edit in the grid redraws the panel after the grid's commit ends.
            block.Outputs.Select(x => new DgViewModel(CzgCommandManager, x, () => BeginInvoke(new UpdateDelegate(UpdateView)))).ToList()
                .ForEach(x => bindingSource.Add(x));

            // While the sensor is off, the whole channel grid is read-only.
            dgvChannels.ReadOnly = !block.AdcSensorEnabled;

            block.Outputs.ToList().ForEach(x =>
            {
                // The row is looked up by the output's Index, so the rows added in Outputs order
                // must match each output's Index.
                var targetCell = dgvChannels.Rows[x.Index].Cells[clmnEnabled.Index];
                // A changed parameter is always painted in the changed colour; otherwise the
                // cell's colour shows whether the grid can be edited.
                targetCell.Style.BackColor = ((ICzgParameter)x.AdcSensorWorkEnabled_Param).IsChanged
                    ? Features.ChangedCellBackColor
                    : (block.AdcSensorEnabled ? Features.ReadWriteCellBackColor : Features.ReadOnlyCellBackColor);
            });

            
            // The saved cell is restored only if it still exists: a saved row 5 with only 4 rows
            // now is skipped.
            if (dgvChannels.RowCount > prevRowIndex && dgvChannels.ColumnCount > prevColIndex)
            {
                dgvChannels.CurrentCell = dgvChannels.Rows[prevRowIndex].Cells[prevColIndex];
            }
        }

        private void cbEnabledSensor_CheckedChanged(object sender, System.EventArgs e)
        {
            // Nothing is done when the box already matches the block, so no empty command is
            // recorded.
            if (cbEnabledSensor.Checked == block.AdcSensorEnabled)
            {
                return;
            }
            ExecuteCommand(Melrevio.CZGLib.Properties.Resources.DgViewModel_State_SensorStateChanging)
                .WithArguments(block, cbEnabledSensor.Checked)
                .Action((adcBlock, isOn) =>
                {
                    adcBlock.AdcSensorEnabled = isOn;
                }
                );

            // A redraw follows so that the grid's read-only state and cell colours match the new
            // sensor state.
            UpdateView();
        }

        /// <summary>
        /// Модель без событий для датагрида.
        /// </summary>
        private class DgViewModel
        {
            /// <summary>
            /// Row model for one output; it reads straight from the output and writes changes
            /// through commands.
            /// </summary>
            CzgCommandManager _commandManager;
            private CzgSensorOutput2 _output;
            private UpdateDelegate _updFunc;
            /// <summary>
            /// Shown as a 1-based number, so the output with Index 0 appears as 1.
            /// </summary>
            public int Num => _output.Index + 1;

            public bool State
            {
                get
                {
                    return _output.AdcSensorWorkEnabled;
                }
                set
                {
                    // Writing an unchanged value issues no command and no redraw.
                    if (_output.AdcSensorWorkEnabled == value)
                    {
                        return;
                    }

                    _commandManager.Execute(
                            CreateCommand(Melrevio.CZGLib.Properties.Resources.DgViewModel_State_SensorStateChanging,
                            () => _output.AdcSensorWorkEnabled = value));
                    // The callback given by UpdateView posts a new UpdateView, so the grid is not
                    // rebuilt while it is still committing this edit.
                    _updFunc?.Invoke();
                }
            }

            public DgViewModel(CzgCommandManager commandManager, CzgSensorOutput2 output, UpdateDelegate updFunc)
            {
                _commandManager = commandManager;
                _output = output;
                _updFunc = updFunc;
            }
        }

    }
}
