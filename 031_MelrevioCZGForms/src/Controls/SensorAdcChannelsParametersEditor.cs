/*
 * Shows the ADC channel coefficients and zero offsets of each output of a sensor block in two
 * grids on two tabs, and lets the user edit them. Both grids are bound to one list of view models.
 * Setting SensorBlock rebuilds that list from the block's outputs. Grid edits go through the view
 * model setters to the Change methods, which wrap each assignment in a CzgCommand; the command
 * runs through CommandsLog when one is set. The tab context menu either writes default values or
 * loads values from a text file, which SetADCParameters applies as a single command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGForms.Utils;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Controls
{
    public class SensorAdcChannelsParametersEditor : UserControl
    {
        /// <summary>
        /// Column positions shared by both grids: output number, then rough channel, then precise
        /// channel. The constructor binds columns by these indexes, so the designer column order in
        /// both grids must match them.
        /// </summary>
        private const int ColumnIndex_SensorOutputNumber = 0;
        private const int ColumnIndex_PreciseChannel = 2;
        private const int ColumnIndex_RoughChannel = 1;

        /// <summary>
        /// Foreground used by the two CellFormatting handlers when the output's parameter reports
        /// IsChanged.
        /// </summary>
        private static readonly Color ChangedValueForeColor = Color.Red;
        /// <summary>
        /// This one list is the data source of both grids, so both tabs always show the same rows.
        /// Only UpdateView rebuilds it.
        /// </summary>
        private readonly BindingList<SensorOutputViewModel> _blockOutputVmList = new BindingList<SensorOutputViewModel>();

        /// <summary>
        /// Null means no block is shown. Handlers return early on null, and UpdateView empties the
        /// list.
        /// </summary>
        private CzgSensorBlock2 _sensorBlock;

        private IContainer components = null;
        private DataGridView dataGridView;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private TabControl tabControl;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private DataGridView dtGrdVwZeroOffset;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private ContextMenuStrip contextMenuStripADC;
        private ToolStripMenuItem toolStripMenuItemADC;
        private ToolStripMenuItem ToolStripMenuItemLoadFromFile;

        public SensorAdcChannelsParametersEditor() 
        {

            InitializeComponent();

            // DataPropertyName is taken from the lambda's member name, so the columns follow the
            // view model property names. The number column gets the one-based Number, not Index.
            dataGridView.Columns[ColumnIndex_SensorOutputNumber].DataPropertyName = StaticReflection.GetMemberName<SensorOutputViewModel>(e => e.Number);
            dataGridView.Columns[ColumnIndex_PreciseChannel].DataPropertyName = StaticReflection.GetMemberName<SensorOutputViewModel>(e => e.PreciseChannelCoeff);
            dataGridView.Columns[ColumnIndex_RoughChannel].DataPropertyName = StaticReflection.GetMemberName<SensorOutputViewModel>(e => e.RoughChannelCoeff);

            // With auto generation off, the grid uses only the three designer columns. Otherwise
            // binding would add a column for every public view model property, such as Index and
            // RoughAdcChannelExists.
            dataGridView.AutoGenerateColumns = false;
            dataGridView.DataSource = _blockOutputVmList;

            dtGrdVwZeroOffset.Columns[ColumnIndex_SensorOutputNumber].DataPropertyName = StaticReflection.GetMemberName<SensorOutputViewModel>(e => e.Number);
            dtGrdVwZeroOffset.Columns[ColumnIndex_PreciseChannel].DataPropertyName = StaticReflection.GetMemberName<SensorOutputViewModel>(e => e.PreciseChannelZeroOffset);
            dtGrdVwZeroOffset.Columns[ColumnIndex_RoughChannel].DataPropertyName = StaticReflection.GetMemberName<SensorOutputViewModel>(e => e.RoughChannelZeroOffset);

            dtGrdVwZeroOffset.AutoGenerateColumns = false;
            dtGrdVwZeroOffset.DataSource = _blockOutputVmList;
        }

        /// <summary>
        /// Builds one view model per block output. List events are turned off while Fill runs, so
        /// the grids get a single reset from ResetBindings instead of one notification per item.
        /// That reset also raises DataBindingComplete on the first grid.
        /// </summary>
        private void UpdateView()
        {
            if (_sensorBlock != null)
            {
                _blockOutputVmList.RaiseListChangedEvents = false;
                _blockOutputVmList.Fill(_sensorBlock.Outputs.Select(item => new SensorOutputViewModel(this, item)));
                _blockOutputVmList.RaiseListChangedEvents = true;
                _blockOutputVmList.ResetBindings();
            }
            else _blockOutputVmList.Clear();
        }

        public CzgSensorBlock2 SensorBlock 
        {
            get { return _sensorBlock; }
            set
            {
                // Assigning the same block again does nothing, so it does not refresh the view.
                // Call UpdateView directly after changing the model behind this control.
                if (value == _sensorBlock) return;
                _sensorBlock = value;
                OnSensorBlockChanged();
            }
        }

        /// <summary>
        /// Optional. When it is null, ExecuteCommand runs commands directly, so they are not
        /// logged.
        /// </summary>
        public CzgCommandManager CommandsLog { get; set; }

        private void ExecuteCommand(ICzgCommand czgCommand)
        {
            if (CommandsLog != null) CommandsLog.Execute(czgCommand);
            else czgCommand.Execute();
        }

        /// <summary>
        /// An equal value creates no command. The check uses exact double equality. The message is
        /// a resource string with no arguments, formatted under the current culture. The new value
        /// is assigned only when the command's Action runs.
        /// </summary>
        private void ChangePreciseAdcChannelCoeff(CzgSensorOutput2 sensorOutput, double newValue)
        {
            if (sensorOutput.PreciseAdcChannelCoeff == newValue) return;
            string msg = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.SensorAdcChannelsParametersEditor_ChangePreciseAdcChannelCoeff_Изменение_коэффициента_точного_канала_АЦП);
            ExecuteCommand(new CzgCommand(msg) { Action = delegate { sensorOutput.PreciseAdcChannelCoeff = newValue; } });
        }

        private void ChangeRoughAdcChannelCoeff(CzgSensorOutput2 sensorOutput, double newValue)
        {
            if (sensorOutput.RoughAdcChannelCoeff == newValue) return;
            string msg = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.SensorAdcChannelsParametersEditor_ChangeRoughAdcChannelCoeff_Изменение_коэффициента_грубого_канала_АЦП);
            ExecuteCommand(new CzgCommand(msg) { Action = delegate { sensorOutput.RoughAdcChannelCoeff = newValue; } });
        }

        private void ChangePreciseAdcChannelZeroOffset(CzgSensorOutput2 sensorOutput, int newValue)
        {
            if (sensorOutput.PreciseAdcChannelZeroOffset == newValue) return;
            string msg = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.SensorAdcChannelsParametersEditor_ChangePreciseAdcChannelZeroOffset_Изменение_смещения_нуля_точного_канала_АЦП);
            ExecuteCommand(new CzgCommand(msg) { Action = delegate { sensorOutput.PreciseAdcChannelZeroOffset = newValue; } });
        }

        private void ChangeRoughAdcChannelZeroOffset(CzgSensorOutput2 sensorOutput, int newValue)
        {
            if (sensorOutput.RoughAdcChannelZeroOffset == newValue) return;
            string msg = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.SensorAdcChannelsParametersEditor_ChangeRoughAdcChannelZeroOffset_Изменение_смещения_нуля_грубого_канала_АЦП);
            ExecuteCommand(new CzgCommand(msg) { Action = delegate { sensorOutput.RoughAdcChannelZeroOffset = newValue; } });
        }

        private void OnSensorBlockChanged()
        {
            UpdateView();
        }

        /// <summary>
        /// Returns false and changes nothing when no block or no channel data is given; otherwise
        /// it returns true. Both lists use a paired layout: entry 2n is the rough value of output n
        /// and entry 2n+1 is its precise value. For example, with two outputs and coefficients
        /// "0.5","0.9","0.3","0.8", output 0 gets rough 0.5 and precise 0.9, and output 1 gets
        /// rough 0.3 and precise 0.8. If output 1 has no rough channel, "0.3" is skipped. Entries
        /// beyond 2×Outputs.Count are ignored. Outputs without entries keep their values.
        /// </summary>
        public bool SetADCParameters(ADCChannel adcChannel)
        {
            if (_sensorBlock == null || adcChannel == null)
                return false;

            // Coefficients and offsets that will be written are parsed first, so bad text throws
            // before any value changes.
            int k = -1;
            // Take limits the check to the entries the write loop can reach. The condition mirrors
            // that loop's skip rule, so text in skipped rough slots is never checked. Here k is
            // pre-incremented, so index 0 is the first rough entry.
            foreach (string coef in adcChannel.AdcChannelCoeffs.Take(_sensorBlock.Outputs.Count * 2))
                if (++k % 2 != 0 || _sensorBlock.Outputs[k / 2].RoughAdcChannelExists)
                    DataParser.ParseDouble(coef);
            k = -1;
            foreach (string offset in adcChannel.AdcChannelZeroOffset.Take(_sensorBlock.Outputs.Count * 2))
                if (++k % 2 != 0 || _sensorBlock.Outputs[k / 2].RoughAdcChannelExists)
                    int.Parse(offset);
            // Both loops sit inside one command, so a load is logged and executed as one step
            // rather than one step per value.
            ExecuteCommand(new CzgCommand {Action = delegate
                {
                    int i = -1;
                    foreach (string coef in adcChannel.AdcChannelCoeffs)
                    {
                        i++;
                        // i / 2 is the output index. Entries past the last output stop the loop.
                        if (i / 2 >= _sensorBlock.Outputs.Count)
                            break;
                        if (i % 2 == 0)
                        {
                            if (!_sensorBlock.Outputs[i / 2].RoughAdcChannelExists)
                                continue;
                            _sensorBlock.Outputs[i / 2].RoughAdcChannelCoeff = DataParser.ParseDouble(coef);
                        }
                        else
                            _sensorBlock.Outputs[i / 2].PreciseAdcChannelCoeff = DataParser.ParseDouble(coef);                       
                    }
                    // The zero offsets use the same paired layout and their own counter. They were
                    // already parsed above, so int.Parse does not throw here.
                    i = -1;
                    foreach (string offset in adcChannel.AdcChannelZeroOffset)
                    {
                        i++;
                        if (i / 2 >= _sensorBlock.Outputs.Count)
                            break;
                        if (i % 2 == 0)
                        {
                            if (!_sensorBlock.Outputs[i / 2].RoughAdcChannelExists)
                                continue;
                            _sensorBlock.Outputs[i / 2].RoughAdcChannelZeroOffset = int.Parse(offset);
                        }
                        else
                            _sensorBlock.Outputs[i / 2].PreciseAdcChannelZeroOffset = int.Parse(offset);
                    }
            }});
            // The command assigns the model directly and bypasses the view model setters. The list
            // is rebuilt afterwards so the grids show the new values.
            UpdateView();
            return true;
        }

        /// <summary>
        /// Turns the edited coefficient text into a double with DataParser. Setting ParsingApplied
        /// stops the grid's own conversion. CellValidating runs before parsing, so text that
        /// reaches here has already passed TryParseDouble.
        /// </summary>
        private void dataGridView_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            // Если столбец - AdcChannel - парсим его
            if (e.ColumnIndex == ColumnIndex_PreciseChannel || e.ColumnIndex == ColumnIndex_RoughChannel)
            {
                e.Value = DataParser.ParseDouble(e.Value.ToString());
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Coefficients must parse and lie in the inclusive range 0 to 1. For example, 0 and 1 are
        /// accepted, while 1.5 and -0.1 are rejected. Setting Cancel keeps the edit open in the
        /// cell after the warning.
        /// </summary>
        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (_sensorBlock == null) return;
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == ColumnIndex_PreciseChannel || e.ColumnIndex == ColumnIndex_RoughChannel)
            {
                string errtext = string.Empty;
                double chlCoef;
                if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out chlCoef) || chlCoef < 0 || chlCoef > 1)
                {
                    errtext = Melrevio.CZGForms.Properties.Resources.SensorAdcChannelsParametersEditor_dataGridView_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_число_в_диапазоне_0__1_;
                }
                if (!string.IsNullOrEmpty(errtext))
                {
                    MessageBox.Show(errtext, Melrevio.CZGForms.Properties.Resources.SensorAdcChannelsParametersEditor_dataGridView_CellValidating_Редактирование_каналов_АЦП, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Colours a coefficient cell red when the underlying parameter is flagged as changed. Row
        /// indexes past the output count return early. For the number column, changed stays false.
        /// </summary>
        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (_sensorBlock == null) return;
            if (e.RowIndex < 0) return;
            bool changed = false;
            int rowIndex = e.RowIndex;
            if (rowIndex >= _sensorBlock.Outputs.Count) return;
            CzgSensorOutput2 sensorOutput = _sensorBlock.Outputs[rowIndex];
            if (e.ColumnIndex == ColumnIndex_PreciseChannel)
            {
                changed = sensorOutput.PreciseAdcChannelCoeff_Param.IsChanged;
            }
            else if (e.ColumnIndex == ColumnIndex_RoughChannel)
            {
                changed = sensorOutput.RoughAdcChannelCoeff_Param.IsChanged;
            }
            if (changed)
            {
                e.CellStyle.ForeColor = ChangedValueForeColor;
            }
        }

        /// <summary>
        /// Zero offsets only need to parse as an int. No range is enforced, so negative values
        /// pass.
        /// </summary>
        private void dtGrdVwZeroOffset_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (_sensorBlock == null) return;
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == ColumnIndex_PreciseChannel || e.ColumnIndex == ColumnIndex_RoughChannel)
            {
                string errtext = string.Empty;
                int chlOffset;
                if (!int.TryParse(e.FormattedValue.ToString(), out chlOffset))
                {
                    errtext = Melrevio.CZGForms.Properties.Resources.SensorAdcChannelsParametersEditor_dtGrdVwZeroOffset_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_целое_число_;
                }
                if (!string.IsNullOrEmpty(errtext))
                {
                    MessageBox.Show(errtext, Melrevio.CZGForms.Properties.Resources.SensorAdcChannelsParametersEditor_dataGridView_CellValidating_Редактирование_каналов_АЦП, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Same red marking as the coefficient grid, but read from the zero offset parameters. Rows
        /// are looked up by row index in the block's outputs.
        /// </summary>
        private void dtGrdVwZeroOffset_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (_sensorBlock == null) return;
            if (e.RowIndex < 0) return;
            bool changed = false;
            int rowIndex = e.RowIndex;
            CzgSensorOutput2 sensorOutput = _sensorBlock.Outputs[rowIndex];
            if (e.ColumnIndex == ColumnIndex_PreciseChannel)
            {
                changed = sensorOutput.PreciseAdcChannelZeroOffset_Param.IsChanged;
            }
            if (e.ColumnIndex == ColumnIndex_RoughChannel)
            {
                changed = sensorOutput.RoughAdcChannelZeroOffset_Param.IsChanged;
            }
            if (changed)
            {
                e.CellStyle.ForeColor = ChangedValueForeColor;
            }
        }

        /// <summary>
        /// Runs after each binding reset on the first grid. Per row, the rough coefficient cell is
        /// made editable with its column's background colour, or made read-only and grey when the
        /// output has no rough channel. The row is located by sensor.Index, which relies on an
        /// output's Index matching its position in the list.
        /// </summary>
        private void dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (var sensor in _blockOutputVmList)
            {
                int i = sensor.Index;
                if (sensor.RoughAdcChannelExists)
                {
                    dataGridView[ColumnIndex_RoughChannel, i].Style.BackColor = dataGridView[ColumnIndex_RoughChannel, i].OwningColumn.InheritedStyle.BackColor;
                    dataGridView[ColumnIndex_RoughChannel, i].ReadOnly = false;
                }
                else
                {
                    dataGridView[ColumnIndex_RoughChannel, i].Style.BackColor = SystemColors.Control;
                    dataGridView[ColumnIndex_RoughChannel, i].ReadOnly = true;
                }
            }

        }

        /// <summary>
        /// The tab control uses OwnerDrawFixed, so the tab headers are painted only by this shared
        /// helper.
        /// </summary>
        private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            Common.Common.DrawTabItem(sender, e, tabControl);
        }

        /// <summary>
        /// Writes 1, 1, 0 and 6 through the view model setters on every row, whatever
        /// RoughAdcChannelExists says. Each differing value becomes its own command. UpdateView
        /// then rebuilds the rows.
        /// </summary>
        private void toolStripMenuItemADC_Click(object sender, System.EventArgs e)
        {
            foreach (SensorOutputViewModel vm in this._blockOutputVmList)
            {
                vm.PreciseChannelCoeff = 1;
                vm.RoughChannelCoeff = 1;
                vm.PreciseChannelZeroOffset = 0;
                vm.RoughChannelZeroOffset = 6;
            }
            UpdateView();
        }

        /// <summary>
        /// The file dialog is disposed before the selection form opens. ADCNumber is this block's
        /// position among the owner's CzgSensorBlock2 blocks; for example, the third such block
        /// gives 2. A FormatException, which int.Parse throws in SetADCParameters' pre-check, is
        /// reported before any value is written.
        /// </summary>
        private void ToolStripMenuItemLoadFromFile_Click(object sender, EventArgs e)
        {
            var filename = string.Empty;
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "TXT file|*.txt";
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                filename = openFileDialog.FileName;
            }
            try
            {
                using (var adcPar = new ADCCoeffsSelectDialogForm(filename))
                {
                    adcPar.ADCNumber = SensorBlock.Owner.Where(block => block is CzgSensorBlock2).ToList().IndexOf(SensorBlock);
                    if (adcPar.ShowDialog() == DialogResult.OK)
                        SetADCParameters(adcPar.AdcChannel);
                }
            }
            catch (ARMException exc)
            {
                Melrevio.Common.Common.ShowError(exc.Message);
            }
            catch (FormatException exc)
            {
                Melrevio.Common.Common.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the context menu, and then the base control
        /// with its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Both grids forbid adding and deleting rows, so the rows match the
        /// block's outputs. The coefficient columns display in N4 format, with four decimals. All
        /// cell, binding, tab drawing and menu handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle numberCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SensorAdcChannelsParametersEditor));
            DataGridViewCellStyle roughCoeffCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle preciseCoeffCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle offsetNumberCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle spareNumberCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle spareCoeffCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle spareCoeffCellStyle2 = new DataGridViewCellStyle();
            this.dataGridView = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.tabControl = new TabControl();
            this.contextMenuStripADC = new ContextMenuStrip(this.components);
            this.toolStripMenuItemADC = new ToolStripMenuItem();
            this.ToolStripMenuItemLoadFromFile = new ToolStripMenuItem();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.dtGrdVwZeroOffset = new DataGridView();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
            this.tabControl.SuspendLayout();
            this.contextMenuStripADC.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.dtGrdVwZeroOffset)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column3,
            this.Column2});
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
            this.dataGridView.CellParsing += new DataGridViewCellParsingEventHandler(this.dataGridView_CellParsing);
            this.dataGridView.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            this.dataGridView.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridView_DataBindingComplete);
            // 
            // Column1
            // 
            numberCellStyle.BackColor = SystemColors.Control;
            this.Column1.DefaultCellStyle = numberCellStyle;
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            roughCoeffCellStyle.Format = "N4";
            this.Column3.DefaultCellStyle = roughCoeffCellStyle;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            preciseCoeffCellStyle.Format = "N4";
            this.Column2.DefaultCellStyle = preciseCoeffCellStyle;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // tabControl
            // 
            this.tabControl.ContextMenuStrip = this.contextMenuStripADC;
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.DrawItem += new DrawItemEventHandler(this.tabControl_DrawItem);
            // 
            // contextMenuStripADC
            // 
            this.contextMenuStripADC.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemADC,
            this.ToolStripMenuItemLoadFromFile});
            this.contextMenuStripADC.Name = "contextMenuStripADC";
            resources.ApplyResources(this.contextMenuStripADC, "contextMenuStripADC");
            // 
            // toolStripMenuItemADC
            // 
            this.toolStripMenuItemADC.Name = "toolStripMenuItemADC";
            resources.ApplyResources(this.toolStripMenuItemADC, "toolStripMenuItemADC");
            this.toolStripMenuItemADC.Click += new EventHandler(this.toolStripMenuItemADC_Click);
            // 
            // ToolStripMenuItemLoadFromFile
            // 
            this.ToolStripMenuItemLoadFromFile.Name = "ToolStripMenuItemLoadFromFile";
            resources.ApplyResources(this.ToolStripMenuItemLoadFromFile, "ToolStripMenuItemLoadFromFile");
            this.ToolStripMenuItemLoadFromFile.Click += new EventHandler(this.ToolStripMenuItemLoadFromFile_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dtGrdVwZeroOffset);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dtGrdVwZeroOffset
            // 
            this.dtGrdVwZeroOffset.AllowUserToAddRows = false;
            this.dtGrdVwZeroOffset.AllowUserToDeleteRows = false;
            this.dtGrdVwZeroOffset.AllowUserToResizeRows = false;
            this.dtGrdVwZeroOffset.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwZeroOffset.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwZeroOffset.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4,
            this.Column4,
            this.dataGridViewTextBoxColumn5});
            resources.ApplyResources(this.dtGrdVwZeroOffset, "dtGrdVwZeroOffset");
            this.dtGrdVwZeroOffset.Name = "dtGrdVwZeroOffset";
            this.dtGrdVwZeroOffset.RowHeadersVisible = false;
            this.dtGrdVwZeroOffset.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dtGrdVwZeroOffset_CellFormatting);
            this.dtGrdVwZeroOffset.CellValidating += new DataGridViewCellValidatingEventHandler(this.dtGrdVwZeroOffset_CellValidating);
            // 
            // dataGridViewTextBoxColumn4
            // 
            offsetNumberCellStyle.BackColor = SystemColors.Control;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = offsetNumberCellStyle;
            this.dataGridViewTextBoxColumn4.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn1
            // 
            spareNumberCellStyle.BackColor = SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = spareNumberCellStyle;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            spareCoeffCellStyle1.Format = "N4";
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = spareCoeffCellStyle1;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            spareCoeffCellStyle2.Format = "N4";
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = spareCoeffCellStyle2;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // SensorAdcChannelsParametersEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Name = "SensorAdcChannelsParametersEditor";
            ((ISupportInitialize)(this.dataGridView)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.contextMenuStripADC.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.dtGrdVwZeroOffset)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Wraps one sensor output for binding. Getters read the output directly. Setters route
        /// through the editor's Change methods, so every grid edit becomes a command. Values equal
        /// to the current one are dropped before any command is created.
        /// </summary>
        public class SensorOutputViewModel
        {
            private readonly SensorAdcChannelsParametersEditor _view;
            private readonly CzgSensorOutput2 _sensorOutput;

            public int Index { get { return _sensorOutput.Index; } }
            /// <summary>
            /// One-based output number shown in the first column. For example, Index 0 is shown as
            /// 1.
            /// </summary>
            public int Number { get { return _sensorOutput.Index + 1; } }

            public double PreciseChannelCoeff
            {
                get { return _sensorOutput.PreciseAdcChannelCoeff; }
                set { if (_sensorOutput.PreciseAdcChannelCoeff != value) _view.ChangePreciseAdcChannelCoeff(_sensorOutput, value); }
            }

            public double RoughChannelCoeff
            {
                get { return _sensorOutput.RoughAdcChannelCoeff; }
                set { if (_sensorOutput.RoughAdcChannelCoeff != value) _view.ChangeRoughAdcChannelCoeff(_sensorOutput, value); }
            }

            public int PreciseChannelZeroOffset
            {
                get { return _sensorOutput.PreciseAdcChannelZeroOffset; }
                set { if (_sensorOutput.PreciseAdcChannelZeroOffset != value) _view.ChangePreciseAdcChannelZeroOffset(_sensorOutput, value); }
            }

            public int RoughChannelZeroOffset
            {
                get { return _sensorOutput.RoughAdcChannelZeroOffset; }
                set { if (_sensorOutput.RoughAdcChannelZeroOffset != value) _view.ChangeRoughAdcChannelZeroOffset(_sensorOutput, value); }
            }

            /// <summary>
            /// Read by DataBindingComplete to decide whether the rough coefficient cell is
            /// editable.
            /// </summary>
            public bool RoughAdcChannelExists { get { return _sensorOutput.RoughAdcChannelExists; } }

            public SensorOutputViewModel(SensorAdcChannelsParametersEditor view, CzgSensorOutput2 sensorOutput)
            {
                _view = view;
                _sensorOutput = sensorOutput;
            }
        }
    }
}
