/*
 * Lets a user view, calculate, edit, save, load and write ADC coefficients and zero offsets for
 * the analog input blocks of one terminal. Assigning Term builds one coefficient control per
 * analog input block that has outputs and a zero-offset grid, creates an ADCParamsManager, and
 * subscribes to the progress and completion events of its coefficient and offset calculators.
 * Toolbar handlers start those calculations, save or load a two-section text file, reset values,
 * or copy the grid and controls into the config and start writing settings to the terminal.
 * Completion handlers fill the grid and re-enable the toolbar. Two in-progress flags and
 * coefficient validation decide whether the form may close. Most handlers dereference _terminal
 * and _adcParamsManager, which only the Term setter assigns.
 */
namespace Melrevio.ARMForms.ADCServices
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using Melrevio.ARM;
    using Melrevio.ARMForms.ADCServices;
    using Melrevio.ARMForms.Forms2;
    using Melrevio.ARMLib;
    using Melrevio.ARMLib.ADCParamCalc;
    using Melrevio.ARMLib.Data;
    using Melrevio.ARMLib.Terminals;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.Common;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGLib.LZG.Memory;
    using Melrevio.CZGLib.LZG2.Blocks;
    using Melrevio.UUtils;
    using Resources = Melrevio.Common.Properties.Resources;

    /// <summary>
    /// Acts as the terminal-bound ADC service window; the zero-offset grid has 13 rows and two
    /// columns per analog input block, with the even column holding the rough offset and the odd
    /// column the precise one.
    /// </summary>
    public class ADCServiceForm : Form, ITerminalSupport
    {
        public const int MaxADCChannel = 32;
        /// <summary>
        /// Sets the number of lines in each section of the coefficient file. Grid rows are half of
        /// it (13), because each row holds a rough and a precise value. So 13 rows × 2 values = 26
        /// entries per block.
        /// </summary>
        public const int MaxUsingChannel = 26;
        /// <summary>
        /// Index into Matrix.ImosList that toolStripButtonCalcOffset_Click checks before it allows
        /// an offset calculation.
        /// </summary>
        public const int OscilKeyboardStartupIndex = 1;

        /// <summary>
        /// Supplies the user name to ADCParamsManager and to the settings writer, and is passed to
        /// CreateSettingFile.
        /// </summary>
        private readonly UserRecord _user;
        /// <summary>
        /// Holds one control per analog input block that has outputs. InitializeForm keeps them in
        /// the same order as _sensorBlocks. Many methods use a control's position here as the block
        /// index.
        /// </summary>
        private readonly List<ADCSettingUC> _adcBlockCoeffsControls = new List<ADCSettingUC>();
        private ADCParamsManager _adcParamsManager;
        /// <summary>
        /// Copy of _sensorBlocks.Count taken when Term is set; the grid column count is twice this
        /// value.
        /// </summary>
        private int blockCount;
        private Terminal _terminal;
        /// <summary>
        /// Chains chosen in the last offset dialog. The offset completion handler writes results
        /// only for these chains.
        /// </summary>
        private List<CzgChain2> _selectedChainsForCalcOffset = new List<CzgChain2>();
        /// <summary>
        /// Analog input blocks of the current terminal, in block-list order; their positions define
        /// grid column pairs.
        /// </summary>
        private List<CzgSensorBlock2> _sensorBlocks;
        /// <summary>
        /// Guards SaveCoeffsToFile against being entered again while a save is running.
        /// </summary>
        private bool _isSaving;

        /// <summary>
        /// Признак, что выполняется расчет смещения нуля для каналов АЦП по цепям осциллографирования
        /// </summary>
        private bool _isOffsetCalculationInProgress;

        /// <summary>
        /// Признак, что выполняется рассчет коэффициентов АЦП по цепям осциллографирования
        /// </summary>
        private bool _isAdcCalculationInProgress;

        #region WindowsForms
        private IContainer components = null;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusMsg;
        private ToolStripProgressBar toolStripProgressBar;
        private TabControl tabControl;
        private TabPage tabPageCoeff;
        private TabPage tabPageZeroOffset;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonRunCoeffs;
        private ToolStripButton toolStripButtonCalcOffset;
        private DataGridView dataGridViewZeroOffset;
        private ToolStripButton toolStripButtonWriteCoeffs;
        private ToolStripButton toolStripButtonSave;
        private ToolStripButton toolStripButtonReset;
        private Panel panel1;
        private Label label1;
        private ToolStripButton toolStripButtonLoad;
        #endregion
        /// <summary>
        /// Drop-down that InitializeForm fills with one item per Modbus sensor block; it is
        /// disabled when there are none.
        /// </summary>
        private ToolStripDropDownButton NetworkBlocksButton;

        /// <summary>
        /// Builds the controls only; the form stays empty until Term is assigned.
        /// </summary>
        public ADCServiceForm(UserRecord user)
        {
            this.InitializeComponent();
            _user = user;
        }

        /// <summary>
        /// Выбранный терминал
        /// </summary>
        public Terminal Term
        {
            get
            {
                return _terminal;
            }

            // Assigning the same terminal does nothing, and assigning null only clears the field.
            // Any other terminal rebuilds the controls, the grid and the manager subscriptions.
            set
            {
                if (_terminal == value)
                    return;
                _terminal = value;

                if (_terminal == null)
                    return;

                // The caption is appended, not replaced, so each new terminal adds another
                // bracketed caption to the title.
                Text += "   [" + _terminal.GetCaption() + "]";

                // Must come before InitializeForm, which builds one control per entry of
                // _sensorBlocks.
                _sensorBlocks = _terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).Cast<CzgSensorBlock2>().ToList();
                // InitializeForm creates the controls first; InitializeConfig then binds each
                // control to its block, so this order is required.
                InitializeForm(_terminal.Config as CzgConfig2);
                InitializeConfig(_terminal.Config as CzgConfig2);

                blockCount = _sensorBlocks.Count;
                _adcParamsManager = new ADCParamsManager(_terminal, _user.Name);
                _adcParamsManager.adcCoeffCalculater.ProgressHandler += this.adcCoeffCalculater_ProgressHandler;
                _adcParamsManager.adcCoeffCalculater.CompleteProcessHandler += this.adcCoeffCalculater_CompleteProcessHandler;

                // Sizes the grid to 13 rows and two columns per block; for example, 3 blocks give
                // 6 columns.
                dataGridViewZeroOffset.Rows.Clear();
                dataGridViewZeroOffset.RowCount = MaxUsingChannel / 2;
                dataGridViewZeroOffset.ColumnCount = blockCount * 2;
                foreach (DataGridViewColumn column in dataGridViewZeroOffset.Columns)
                {
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                for (int i = 0; i < blockCount; i++)
                {
                    // Column pair for block i is (2i, 2i+1); for example, the second block (i = 1)
                    // uses rough column 2 and precise column 3.
                    int offset = i << 1;
                    dataGridViewZeroOffset.Columns[offset + 1].HeaderText = string.Format(Resources.Melrevio_ARM_ExactADCChannel, i + 1);
                    dataGridViewZeroOffset.Columns[offset + 1].ValueType = typeof(int);
                    dataGridViewZeroOffset.Columns[offset].HeaderText = string.Format(Resources.Melrevio_ARM_RoughADCChannel, i + 1);
                    dataGridViewZeroOffset.Columns[offset].ValueType = typeof(int);
                }

                // UpdateZeroOffsetValuesView reads grid cells and row 0, so it runs only when at
                // least one analog block exists.
                if (_sensorBlocks.Any())
                    UpdateZeroOffsetValuesView();

                _adcParamsManager.adcOffsetCalc.CompleteProcessHandler += this.adcOffsetCalc_CompleteProcessHandler;
                _adcParamsManager.adcOffsetCalc.ProgressHandler += this.adcOffsetCalc_ProgressHandler;

                // Save, load and reset need only analog blocks. Calculating and writing also
                // require that the terminal allows writing.
                toolStripButtonSave.Enabled = _sensorBlocks.Any();
                toolStripButtonLoad.Enabled = _sensorBlocks.Any();
                toolStripButtonReset.Enabled = _sensorBlocks.Any();
                toolStripButtonRunCoeffs.Enabled = _terminal.WriteEnabled && _sensorBlocks.Any();
                toolStripButtonCalcOffset.Enabled = toolStripButtonRunCoeffs.Enabled && _sensorBlocks.Any();
                toolStripButtonWriteCoeffs.Enabled = toolStripButtonRunCoeffs.Enabled && _sensorBlocks.Any();
            }
        }

        /// <summary>Обновление конфигурации</summary>
        public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            this.InitializeConfig(newconfig as CzgConfig2);
        }

        /// <summary>
        /// Листенер на конец расчета смещения нуля
        /// </summary>
        private void adcOffsetCalc_CompleteProcessHandler(object sender, EventArgs e)
        {
            // The event can arrive from a worker thread, so the handler re-queues itself on the UI
            // thread before touching the grid.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(adcOffsetCalc_CompleteProcessHandler), sender, e);
                return;
            }
            ControlUtils.InvokeControlAction(
                this,
                () =>
                {
                    toolStripProgressBar.Value = 0;
                    statusMsg.Text = string.Empty;
                    toolStripProgressBar.Visible = false;
                    statusMsg.Visible = false;
                    toolStrip1.Enabled = true;
                });

            int nZeroOffset = 0;
            bool outOfRange = false;
            // Offset magnitude threshold: a value of 25 or −21 is flagged red, while 20 or −12 is
            // only highlighted yellow.
            int maxOffset = 20;

            // Index n in zeroOffsets corresponds to the n-th chain of this list.
            var phases = _terminal.Config91.ChainList.Where(chain => chain is CzgRealChain2 && ((chain as CzgRealChain2).SensorOutput.LzgSensorOutput.Parameters.SensorOutputEnabled)).Cast<CzgRealChain2>().ToList();
            
            foreach (var phase in phases)
            {
                // если значение расчитано
                if (this._adcParamsManager.adcOffsetCalc.zeroOffsets.Count <= nZeroOffset)
                {
                    break;
                }

                ICzgSensorOutput2 output = phase.SensorOutput;
                // Unselected chains still advance nZeroOffset so that later chains stay aligned
                // with their computed values.
                if (!_selectedChainsForCalcOffset.Contains(phase))
                {
                    nZeroOffset++;
                    continue;
                }

                int value = this._adcParamsManager.adcOffsetCalc.zeroOffsets[nZeroOffset];
                // Row is the output index and column is twice the block's position among analog
                // blocks; for example, output 4 of the second block lands in row 4, precise column
                // 3.
                int row = output.Index;
                int sensorIndex = _terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).IndexOf(output.Sensor);
                int column = sensorIndex << 1;
                dataGridViewZeroOffset.Rows[row].Cells[column + 1].Value = value;
                dataGridViewZeroOffset.Rows[row].Cells[column + 1].Style.BackColor = Math.Abs(value) > maxOffset ? Color.Red : Color.Yellow;
                dataGridViewZeroOffset.Rows[row].Cells[column + 1].Style.ForeColor = Math.Abs(value) > maxOffset ? Color.White : Color.Red;
                // Puts 6 in the rough cell; the second pass may overwrite it.
                dataGridViewZeroOffset.Rows[row].Cells[column].Value = 6;

                if (Math.Abs(value) > maxOffset)
                    outOfRange = true;
                nZeroOffset++;
            }

            if (this.Term.MemMapManager.CountBlocks > 93)
            {
                nZeroOffset = 0;
                foreach (var phase in phases)
                {
                    // если значение расчитано
                    if (this._adcParamsManager.adcOffsetCalc.zeroOffsetsRought.Count <= nZeroOffset)
                    {
                        break;
                    }

                    ICzgSensorOutput2 output = phase.SensorOutput;

                    // Filter outputs keep the rough value written by the first pass.
                    if (!_selectedChainsForCalcOffset.Contains(phase) || phase.SensorOutput.LzgSensorOutput.Parameters.IsFilter)
                    {
                        nZeroOffset++;
                        continue;
                    }

                    int value = this._adcParamsManager.adcOffsetCalc.zeroOffsetsRought[nZeroOffset];
                    int row = output.Index;
                    int sensorIndex = _terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).IndexOf(phase.SensorOutput.Sensor);
                    int column = sensorIndex << 1;
                    dataGridViewZeroOffset.Rows[row].Cells[column].Value = value;
                    dataGridViewZeroOffset.Rows[row].Cells[column].Style.BackColor = Math.Abs(value) > maxOffset ? Color.Red : Color.Yellow;
                    dataGridViewZeroOffset.Rows[row].Cells[column].Style.ForeColor = Math.Abs(value) > maxOffset ? Color.White : Color.Red;
                    nZeroOffset++;
                }
            }

            // Clearing the flag lets FormClosing allow the form to close.
            _isOffsetCalculationInProgress = false;
            if (outOfRange)
                Common.ShowError(Resources.Melrevio_ARM_ChannelOffsetBigValue);
        }

        /// <summary>
        /// Листенер на конец расчета каэффициентов мгновенных значений для АЦП
        /// </summary>
        private void adcCoeffCalculater_CompleteProcessHandler(object sender, CompleteEventArgs e)
        {
            toolStrip1.Enabled = true;
            toolStripProgressBar.Value = 0;
            statusMsg.Text = string.Empty;
            toolStripProgressBar.Visible = false;
            statusMsg.Visible = false;
            _isAdcCalculationInProgress = false;
        }
        
        /// <summary>
        /// Detaches all four calculator handlers and drops the manager. It clears both in-progress
        /// flags so FormClosing will not cancel because of a running calculation, then closes the
        /// form on the UI thread. FormClosing still cancels the close if any coefficient control
        /// fails validation.
        /// </summary>
        public void ApplicationCore_BeforeDeleteTerminalHandler(object sender, BaseTerminal terminal)
        {
            if (Term != null && this._adcParamsManager != null)
            {
                this._adcParamsManager.adcCoeffCalculater.ProgressHandler -= this.adcCoeffCalculater_ProgressHandler;
                this._adcParamsManager.adcCoeffCalculater.CompleteProcessHandler -= this.adcCoeffCalculater_CompleteProcessHandler;
                this._adcParamsManager.adcOffsetCalc.CompleteProcessHandler -= this.adcOffsetCalc_CompleteProcessHandler;
                this._adcParamsManager.adcOffsetCalc.ProgressHandler -= this.adcOffsetCalc_ProgressHandler;
                this._adcParamsManager = null;
            }
            _isOffsetCalculationInProgress = false;
            _isAdcCalculationInProgress = false;
            ControlUtils.InvokeControlAction(this, (ADCServiceForm f) => f.Close());
        }

        #region Private Methods

        /// <summary>
        /// Листенер на прогресс в расчете каэффициентов мгновенных значений для АЦП
        /// </summary>
        private void adcCoeffCalculater_ProgressHandler(object sender, ProgressEventArgs e)
        {
            toolStripProgressBar.Visible = true;
            statusMsg.Visible = true;
            statusMsg.Text = e.Message;
            toolStripProgressBar.Style = ProgressBarStyle.Continuous;

            if (e.Pos > 1)
            {
                toolStripProgressBar.Style = ProgressBarStyle.Continuous;
                toolStripProgressBar.Value = 0;

                // For example, Pos 5000 gives 50 ms per step, about 5 s over a 100-step bar.
                int step = (int)e.Pos / 100;
                while (toolStripProgressBar.Value < toolStripProgressBar.Maximum)
                {
                    Thread.Sleep(step);
                    Application.DoEvents();
                    toolStripProgressBar.Value++;
                }
            }
            else if (e.Pos == 0)
            {
                toolStripProgressBar.Style = ProgressBarStyle.Marquee;
                toolStripProgressBar.Value = 30;
            }
            else
            {
                // For example, 0.35 sets the bar to 35.
                toolStripProgressBar.Value = Convert.ToInt32(e.Pos * 100);
                if (_adcParamsManager.adcCoeffCalculater.LastChannel != null)
                {
                    string errText = string.Empty;
                    string firstErrText = string.Empty;
                    var channel = _adcParamsManager.adcCoeffCalculater.LastChannel;
                    // A DC-mode result carries several phases. Each phase gets rough coefficient 1
                    // and its own precise value in the control of that phase's block. Other
                    // channel types set one control from SensorBlockIndexInModules.
                    var phases = channel as ADCDCModeChannelsProps;
                    if (phases != null)
                    {
                        int i = 0;
                        foreach (double precise in phases.PreciseValues)
                        {
                            var indexOfBlock = _terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).IndexOf(phases.Phases[i].SensorOutput.Sensor);
                            _adcBlockCoeffsControls[indexOfBlock].SetChannellValue(phases.Phases[i].SensorOutput.Index, 1, precise, ref errText);
                            // Only the first error text is kept, so at most one error dialog
                            // appears per event.
                            if (firstErrText == string.Empty && errText != string.Empty)
                                firstErrText = errText;
                            i++;
                        }
                    }
                    else
                        _adcBlockCoeffsControls[channel.SensorBlockIndexInModules].SetChannellValue(channel.SensorOutputIndex, channel.RoughtCoeff, channel.PreciseCoeff, ref firstErrText);

                    if (firstErrText != string.Empty)
                        Common.ShowError(firstErrText);
                }
            }

            // Builds "<terminal dir>\<title> <caption> " and appends "_" plus IndexFileWriting.
            // The counter is incremented after every write, so successive progress events produce
            // _3, _4, and so on, and files are not overwritten.
            var baseFileName = string.Format(@"{0}\{1} {2} ", _terminal.FullTerminalDir, Common.RemoveInvalidFileNameChars(Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButtonWriteCoeffs_Click_Coefficients_of_ADC), Common.RemoveInvalidFileNameChars(_terminal.GetCaption()));
            var fileName = baseFileName + "_" + _terminal.IndexFileWriting + Features.TxtFileExtension;
            SaveCoeffsToFile(fileName);
            _terminal.IndexFileWriting++;
        }

        /// <summary>
        /// Walks the blocks backwards and inserts each control at index 0, so
        /// _adcBlockCoeffsControls ends in forward block order. Each control gets a splitter docked
        /// left beside it. The index passed to ADCSettingUC counts down from Count − 1; with three
        /// blocks that all have outputs, the controls get 2, 1, 0. Blocks without outputs get no
        /// control. The method also lists Modbus sensor blocks in the network drop-down.
        /// </summary>
        private void InitializeForm(CzgConfig2 config)
        {
            _adcBlockCoeffsControls.Clear();
            this.tabPageCoeff.Controls.Clear();
            int count = 0;
            for (int i = _sensorBlocks.Count - 1; i >= 0; i--)
            {
                var sensor = _sensorBlocks[i];
                if (sensor.Outputs.Count > 0)
                {
                    var horizontalSplitter = new Splitter { Dock = DockStyle.Left };
                    tabPageCoeff.Controls.Add(horizontalSplitter);
                    var adcSensorControl = new ADCSettingUC(_sensorBlocks.Count - count++ - 1, sensor.Name + ":" + sensor.LzgName, this.Term) { Dock = DockStyle.Left };
                    tabPageCoeff.Controls.Add(adcSensorControl);
                    _adcBlockCoeffsControls.Insert(0, adcSensorControl);
                }
            }
            var networkBlocks = _terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Sensor2WireModbus).OfType<CzgSensorBlockSMV2>().Where(b => b != null).ToList();
            this.NetworkBlocksButton.Enabled = networkBlocks.Count > 0;
            int index2 = 0;
            foreach(var smv in networkBlocks)
            {
                this.NetworkBlocksButton.DropDownItems.Add(smv.Name);
                // Each item's Tag carries its block, which OnNetworkBlockItemClick reads back.
                this.NetworkBlocksButton.DropDownItems[index2].Tag = smv;
                this.NetworkBlocksButton.DropDownItems[index2].Click += OnNetworkBlockItemClick;
                index2++;
            }
        }

        /// <summary>
        /// Opens a modal view for the block stored in the clicked item's Tag and disposes it on
        /// return; it ignores items without such a block.
        /// </summary>
        private void OnNetworkBlockItemClick(object sender, EventArgs e)
        {
            var smv = (sender as ToolStripDropDownItem)?.Tag as CzgSensorBlockSMV2;
            if (smv == null)
                return;
            using(NetworkBlockView nbv = new NetworkBlockView(smv))
            {
                nbv.ShowDialog();
            }
        }

        /// <summary>
        /// Pairs the i-th analog input block of the config with the i-th control. Extra blocks
        /// beyond the control count are ignored. A config that is not CzgConfig2 arrives as null
        /// and changes nothing.
        /// </summary>
        private void InitializeConfig(CzgConfig2 config)
        {
            if (config == null)
            {
                return;
            }

            int i = 0;
            foreach (CzgSensorBlock2 block in ((IEnumerable<CzgBlock2>)config.BlockList).OfType<CzgSensorBlock2>().Where(x => x.BlockType == LzgBlockType2.Module_AnalogInput))
            {
                if (_adcBlockCoeffsControls.Count > i)
                {
                    _adcBlockCoeffsControls[i++].Block = block;
                }
            }
        }

        /// <summary>
        /// Обновление значений слвига нуля
        /// </summary>
        private void UpdateZeroOffsetValuesView()
        {
            for (int i = 0; i < MaxUsingChannel / 2; i++)
            {
                this.dataGridViewZeroOffset.Rows[i].HeaderCell.Value = (i + 1).ToString();
                for (int j = 0; j < this._sensorBlocks.Count; j++)
                {
                    int x = j << 1;
                    this.dataGridViewZeroOffset.Rows[i].Cells[x + 1].Value = _sensorBlocks[j].Outputs.Count > i ? this._sensorBlocks[j].Outputs[i].PreciseAdcChannelZeroOffset : 0;
                    this.dataGridViewZeroOffset.Rows[i].Cells[x].Value = _sensorBlocks[j].Outputs.Count > i ? this._sensorBlocks[j].Outputs[i].RoughAdcChannelZeroOffset : 0;
                    if (_sensorBlocks[j].Outputs.Count > i)
                    {
                        this.dataGridViewZeroOffset.Rows[i].Cells[x].Tag = this._sensorBlocks[j].Outputs[i];
                        this.dataGridViewZeroOffset.Rows[i].Cells[x + 1].Tag = this._sensorBlocks[j].Outputs[i];
                    }
                }
            }

            // Fits the row header width to the header of row 0.
            this.dataGridViewZeroOffset.RowHeadersWidth = this.dataGridViewZeroOffset.Rows[0].HeaderCell.PreferredSize.Width;
        }

        /// <summary>
        /// Листенер для кнопки "запуск расчета коэффициентов"
        /// </summary>
        private void toolStripButtonRunCoeffs_Click(object sender, EventArgs e)
        {
            this.CheckChainsOscillographyCoeff();
            List<CzgChain2> phases = null;
            using (var form = new SelectChainsForm(Term))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    phases = form.SelectedPhases;
                    phases.Sort(new PhaseComparerByADCChannel());
                    phases = phases.OrderBy(p => (int)p.SensorInputMode).ToList();
                }
                else
                    return;
            }

            if (phases == null || phases.Count == 0)
                return;

            tabControl.SelectedTab = tabPageCoeff;
            this.toolStrip1.Enabled = false;
            _isAdcCalculationInProgress = true;
            this._adcParamsManager.RunCoeffCalc(phases);
        }

        /// <summary>
        /// Листенер для кнопки "Расчет смещения нуля"
        /// </summary>
        private void toolStripButtonCalcOffset_Click(object sender, EventArgs e)
        {
            if (_terminal.Config91.Matrix.ImosList[OscilKeyboardStartupIndex] != null &&
                !_terminal.Config91.Matrix.ImosList[OscilKeyboardStartupIndex].OscillographyStart0to1)
            {
                //требуется переход режим Цепи Осциллографирования.
                MessageBox.Show(Resources.Melrevio_ARM_ZeroOffsetError, Resources.Melrevio_Common_ErrorText);
                return;
            }

            using (var form = new SelectChainsForm(Term))
            {
                form.SelectAll();
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    _selectedChainsForCalcOffset = form.SelectedPhases;
                }
                else
                    return;
            }

            if (_selectedChainsForCalcOffset.Count <= 0)
                return;

            var answer = MessageBox.Show(Resources.Melrevio_ARM_toolStripButtonCalcOffset_Click, Resources.Melrevio_ARM_ZeroOffset, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (answer != DialogResult.Yes)
            {
                return;
            }
            tabControl.SelectedTab = tabPageZeroOffset;
            this.toolStrip1.Enabled = false;
            this._isOffsetCalculationInProgress = true;
            // The toolbar is re-enabled and the flag cleared in
            // adcOffsetCalc_CompleteProcessHandler.
            _adcParamsManager.RunOffsetCalc(_terminal.Config91.ChainList.ToList<CzgChain2>());
        }

        /// <summary>
        /// Листенер для кнопки "Записать коэффициенты АЦП в БС"
        /// </summary>
        private void toolStripButtonWriteCoeffs_Click(object sender, EventArgs e)
        {
            if (_terminal == null)
                return;
            this.CheckChainsOscillographyCoeff();

            if (MessageBox.Show(Resources.Melrevio_ARM_ConfirmWriteADCCoeffs, Resources.Melrevio_ARM_AdvBit4, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }


            // The backup name is "<terminal dir>\<title> <caption> " plus a timestamp formatted as
            // year_month_day_hour_minute_second with the 12-hour clock.
            var fileName = Common.RemoveInvalidPathChars(string.Format(@"{0}\{1} {2} {3}.txt", _terminal.FullTerminalDir, Common.RemoveInvalidFileNameChars(Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButtonWriteCoeffs_Click_Coefficients_of_ADC), Common.RemoveInvalidFileNameChars(_terminal.GetCaption()), DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss")));        

            // сохранение коэффициентов в файле
            if (!SaveCoeffsToFile(fileName))
                return;

            _terminal.AddMessage(string.Format("{0} {1}", Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButtonWriteCoeffs_Click_Автоматическое_сохранение_коэффициентов_в_файле, fileName));

            if (_adcBlockCoeffsControls.Any(adcSetting => !adcSetting.ValidateCoefValues()))
            {
                return;
            }

            IList<CzgBlock2> sensorList = _terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput);

            foreach (ADCSettingUC adcSetting in this._adcBlockCoeffsControls)
                adcSetting.SaveSettings();

            // Grid column 2j+1 feeds the precise offset and column 2j the rough offset of output i
            // of block j. Rows beyond a block's output count are skipped.
            for (int i = 0; i < MaxUsingChannel / 2; i++)
            {
                for (int j = 0; j < blockCount; j++)
                {
                    if (((CzgSensorBlock2)sensorList[j]).Outputs.Count > i)
                    {
                        ((CzgSensorBlock2)sensorList[j]).Outputs[i].PreciseAdcChannelZeroOffset = Convert.ToInt32(dataGridViewZeroOffset.Rows[i].Cells[2 * j + 1].Value);
                        ((CzgSensorBlock2)sensorList[j]).Outputs[i].RoughAdcChannelZeroOffset = Convert.ToInt32(dataGridViewZeroOffset.Rows[i].Cells[2 * j].Value);
                    }
                }
            }

            try
            {
                string path = _terminal.CreateSettingFile(_user, "ARM", true);
                // An empty path means no settings file was created, so the method stops before
                // subscribing or starting the writer.
                if (string.IsNullOrEmpty(path))
                    return;

                // The handler is attached before writing starts so the completion event cannot be
                // missed.
                _terminal.SettingsWriterObject.WaitCompleteHandler += SettingsWriterObject_WaitCompleteHandler;
                _terminal.SettingsWriterObject.StartSettingsWriting(path, _user.Name);

                _terminal.ADCCalculated = false;

                toolStripButtonCalcOffset.Enabled = toolStripButtonRunCoeffs.Enabled = toolStripButtonWriteCoeffs.Enabled = false;
            }
            catch (Exception ex)
            {
                Common.ShowError(Resources.Melrevio_ARM_MFWriteSettingsError, ex);
                toolStripButtonWriteCoeffs.Enabled = true;
            }
        }

        /// <summary>
        /// Detaches itself so that each write produces one notification. It reports success or
        /// failure, reinitialises the config wait object and re-enables the three calculation
        /// buttons.
        /// </summary>
        private void SettingsWriterObject_WaitCompleteHandler(object sender, SettingsWriterOperationEventArgs e)
        {
            _terminal.SettingsWriterObject.WaitCompleteHandler -= SettingsWriterObject_WaitCompleteHandler;

            Common.ShowInfo(e.Status == SettingsWriterOperation.Success ? Resources.Melrevio_ARM_WriteADCCoeffSuccess : Resources.Melrevio_ARM_WriteADCCoeffError);
            _terminal.ConfigFilesWaitObject.ReInit();

            toolStripButtonCalcOffset.Enabled = toolStripButtonRunCoeffs.Enabled = toolStripButtonWriteCoeffs.Enabled = true;
        }

        /// <summary>
        /// Листенер на прогресс в расчете смещения нуля
        /// </summary>
        private void adcOffsetCalc_ProgressHandler(object sender, ProgressEventArgs e)
        {
            int waitTimeStep = (int)e.Pos / 100;
            ControlUtils.InvokeControlAction(
                this,
                (ADCServiceForm f) =>
                {
                    f.statusMsg.Text = e.Message;
                    f.statusMsg.Visible = true;
                    f.toolStripProgressBar.Visible = true;
                    f.toolStripProgressBar.Style = e.Pos > 0 ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
                    f.toolStripProgressBar.Value = 0;
                    f.toolStripProgressBar.Maximum = 100;

                    if (e.Pos > 0)
                    {
                        while (toolStripProgressBar.Value < toolStripProgressBar.Maximum)
                        {
                            toolStripProgressBar.Value++;
                            Application.DoEvents();
                            Thread.Sleep(waitTimeStep);
                        }
                    }
                });
        }

        /// <summary>
        /// A successful parse stores an int, which CellEndEdit later casts. On failure
        /// ParsingApplied is false, so the grid falls back to its own parsing.
        /// </summary>
        private void dataGridViewZeroOffset_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                int val;
                e.ParsingApplied = int.TryParse(e.Value.ToString(), out val);
                e.Value = val;
            }
        }

        /// <summary>
        /// Cells without an output Tag are greyed. A changed rough parameter (even column) or
        /// precise parameter (odd column) gets red text, unless the background is already red from
        /// the completion handler, which set white text there.
        /// </summary>
        private void dataGridViewZeroOffset_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            var currentOption = dataGridViewZeroOffset.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag as CzgSensorOutput2;
            if (currentOption != null)
            {
                var param = e.ColumnIndex % 2 == 0 ? currentOption.RoughAdcChannelZeroOffset_Param : currentOption.PreciseAdcChannelZeroOffset_Param;
                if ((param as ICzgParameter).IsChanged)
                    if(e.CellStyle.BackColor != Color.Red)
                        e.CellStyle.ForeColor = Color.Red;
            }
            else
            {
                e.CellStyle.BackColor = Color.Gray;
            }
        }

        /// <summary>
        /// Copies the edited int back into the output: odd columns set the precise offset and even
        /// columns the rough one.
        /// </summary>
        private void dataGridViewZeroOffset_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.ColumnIndex < dataGridViewZeroOffset.ColumnCount && dataGridViewZeroOffset.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != null)
            {
                CzgSensorOutput2 currentOption = dataGridViewZeroOffset.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag as CzgSensorOutput2;

                if (currentOption != null)
                {
                    if (e.ColumnIndex % 2 != 0)
                        currentOption.PreciseAdcChannelZeroOffset = (int)dataGridViewZeroOffset.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                    else
                        currentOption.RoughAdcChannelZeroOffset = (int)dataGridViewZeroOffset.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                }
            }
        }

        /// <summary>
        /// Rejects any text that is not an integer and keeps the user in the cell until it is
        /// corrected.
        /// </summary>
        private void dataGridViewZeroOffset_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.ColumnIndex < dataGridViewZeroOffset.ColumnCount)
            {
                string msg = string.Empty;
                int val;
                if (!int.TryParse(e.FormattedValue.ToString(), out val))
                {
                    msg = Resources.Melrevio_ARM_InvalidZeroOffset;
                }
                if (!string.IsNullOrEmpty(msg))
                {
                    e.Cancel = true;
                    MessageBox.Show(msg, Resources.Melrevio_ARM_ARMRelayZeroOffset, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Only cells tagged with a real output may be edited; all others cancel editing.
        /// </summary>
        private void dataGridViewZeroOffset_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 &&
                e.ColumnIndex < dataGridViewZeroOffset.ColumnCount &&
                dataGridViewZeroOffset.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != null)
            {

            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Листенер для кнопки "Сохранить коэффициенты АЦП в файл"
        /// </summary>
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sd = new SaveFileDialog())
            {
                sd.Filter = "txt files|*.txt";
                sd.CheckFileExists = sd.CheckPathExists = false;
                sd.InitialDirectory = Path.GetDirectoryName(Term.FullTerminalDir);
                sd.FileName = string.Format(Resources.Melrevio_ADCCoeffCab, Term.Config91.Client.Name.Replace("/", "-"));
                sd.FileOk -= Common.OpenSaveDialogFileOk;
                sd.FileOk += Common.OpenSaveDialogFileOk;

                if (sd.ShowDialog() == DialogResult.OK)
                {
                    SaveCoeffsToFile(sd.FileName);
                }
            }
        }

        /// <summary>сохранить коэффициенты в файле</summary>
        /// <returns>удалось ли сохранить</returns>
        private bool SaveCoeffsToFile(string filename)
        {
            filename = Common.RemoveInvalidPathChars(filename);

            // A second call while saving returns false without any message.
            if (this._isSaving)
                return false;
            this._isSaving = true;
            try
            {
                foreach (var adcSetting in _adcBlockCoeffsControls)
                    if (!adcSetting.ValidateCoefValues())
                        return false;

                var coeffs = new Dictionary<string, List<double>>();
                var offsets = new Dictionary<string, List<int>>();

                foreach (var sensor in _sensorBlocks)
                {
                    // Blocks are keyed by name, so blocks sharing a name share one column in the
                    // file.
                    if (!coeffs.ContainsKey(sensor.Name))
                        coeffs.Add(sensor.Name, new List<double>());
                    if(!offsets.ContainsKey(sensor.Name))
                        offsets.Add(sensor.Name, new List<int>());
                }

                foreach (var sensorSet in _adcBlockCoeffsControls)
                {
                    coeffs[sensorSet.Block.Name] = sensorSet.GetCoeffs();
                    // For example, 13 coefficients from a control get 13 ones appended to reach
                    // 26.
                    int toFill = ADCServiceForm.MaxUsingChannel - coeffs[sensorSet.Block.Name].Count;
                    for (int i = 0; i < toFill; i++)
                        coeffs[sensorSet.Block.Name].Add(1);
                }

                for (int i = 0; i < MaxUsingChannel / 2; i++)
                {
                    for (int j = 0; j < _sensorBlocks.Count; j++)
                    {
                        if (_sensorBlocks[j].Outputs.Count > i)
                        {
                            int column = j<<1;
                            // Skips outputs whose precise column does not exist in the grid.
                            if (i > dataGridViewZeroOffset.Rows.Count - 1 || column + 2 > dataGridViewZeroOffset.Rows[i].Cells.Count )
                                continue;

                            offsets[_sensorBlocks[j].Name].Add(Convert.ToInt32(dataGridViewZeroOffset.Rows[i].Cells[column].Value));
                            offsets[_sensorBlocks[j].Name].Add(Convert.ToInt32(dataGridViewZeroOffset.Rows[i].Cells[column + 1].Value));
                        }
                        else
                        {
                            offsets[_sensorBlocks[j].Name].Add(6);
                            offsets[_sensorBlocks[j].Name].Add(0);
                        }
                    }
                }

                using (TextWriter tw = new StreamWriter(filename))
                {
                    tw.WriteLine(@"[KoefChanelAdc]");
                    // Each line is the padded number, "=", then " value;" per block with the last
                    // ";" removed. For example, two blocks with coefficients 1 and 0.5 give " 1=
                    // 1.0000; 0.5000".
                    for (int i = 0; i < MaxUsingChannel; i++)
                    {
                        string text = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0}=", (i + 1).ToString().PadLeft(2, ' '));
                        text = coeffs.Keys.Aggregate(text, (current, block) => current + String.Format(CultureInfo.InvariantCulture.NumberFormat, " {0:F4};", coeffs[block][i]));
                        text = text.Remove(text.Length - 1);
                        tw.WriteLine(text);
                    }
                    tw.WriteLine(@"[OfsZeroChanelAdc]");
                    for (int i = 0; i < MaxUsingChannel; i++)
                    {
                        string text = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0}=", (i + 1).ToString().PadLeft(2, ' '));
                        text = offsets.Keys.Aggregate(text, (current, block) => current + String.Format(CultureInfo.InvariantCulture.NumberFormat, " {0};", offsets[block][i].ToString().PadLeft(2, ' ')));
                        text = text.Remove(text.Length - 1);
                        tw.WriteLine(text);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                Common.ShowError(Melrevio.ARMForms.Properties.Resources.AccessDeniedError);
                return false;
            }
            catch (Exception ex)
            {
                Common.ShowError(string.Format(Melrevio.ARMLib.Properties.Resources.ADCServiceForm_ErrorSavingFile, ex.Message));
                // Removes a partly written file after a failure and reports that the save failed.
                try
                {
                    if (File.Exists(filename))
                        File.Delete(filename);
                }
                catch (IOException)
                {
                    // The file stays when another program still holds it.
                }
                return false;
            }
            finally
            {
                // Clears the guard on every path, including the early validation return.
                this._isSaving = false;
            }

            return true;
        }

        /// <summary>
        /// Tab index 1 is the coefficient page, so the method resets the controls and clears
        /// ADCCalculated. On the zero-offset page, every grid cell and its tagged output is reset
        /// instead.
        /// </summary>
        private void toolStripButtonReset_Click(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex == 1)
            {
                foreach (var adcBlockCoeffsControl in _adcBlockCoeffsControls)
                {
                    adcBlockCoeffsControl.Reset();
                }
                this._terminal.ADCCalculated = false;
            }
            else
            {
                foreach (DataGridViewRow row in dataGridViewZeroOffset.Rows)
                {
                    for (int i = 0; i < row.Cells.Count; i++)
                    {
                        CzgSensorOutput2 currentOption = dataGridViewZeroOffset.Rows[row.Index].Cells[i].Tag as CzgSensorOutput2;
                        // Even (rough) cells become 6 when memory segment 93 is absent and 0
                        // otherwise; odd (precise) cells always become 0.
                        row.Cells[i].Value = (i % 2 == 0) && Term.MemMapManager[93] == null ? 6 : 0;
                        if (currentOption != null)
                        {
                            if (i % 2 != 0)
                                currentOption.PreciseAdcChannelZeroOffset = (int)row.Cells[i].Value;
                            else
                                currentOption.RoughAdcChannelZeroOffset = (int)row.Cells[i].Value;
                        }
                    }
                }
            }
        }

        private void ADCServiceForm_Shown(object sender, EventArgs e)
        {
            var czgVersion = Term.Config.CzgVersion;
            if (czgVersion >= (CZGVersion) "4.2.0.0")
            {
                var memorySegment = this.Term.MemMapManager[93];
                if (memorySegment == null)
                    MessageBox.Show(this, Resources.Melrevio_ARM_ADCServiceFormWarningMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>проверка на корректность восстановления диапозонов цепей осциллографирования АЦП</summary>
        private void CheckChainsOscillographyCoeff()
        {
            if (_adcParamsManager != null && _adcParamsManager.adcCoeffCalculater != null)
            {
                // была проблема с невосстановленными усилениями в АЦП при ошибке при записи - сигналим
                if (!_adcParamsManager.adcCoeffCalculater.IsChainsOscillographyRestored)
                {
                    if (MessageBox.Show(Melrevio.ARMForms.Properties.Resources.ADCServiceForm_ADCServiceForm_FormClosing_Требуется_восстановить_параметры_осциллографирования__Возможно_последнее_вычисление_коэффициентов_проведено_с_ошибкой_, Melrevio.Common.Properties.Resources.Melrevio_ARM_Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
                    {
                        _adcParamsManager.adcCoeffCalculater.RestoreChannelsOscillography();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Parses a file in the SaveCoeffsToFile layout. Every data line must have the same number
        /// of ";" as the first coefficient line and exactly one "=". The text after "= " is split
        /// on ";". Lines before [OfsZeroChanelAdc] become coefficient rows and lines after it
        /// become offset rows. Column k of both goes to control k and block k. Any format error
        /// shows one error message and stops; blocks before a failing one stay loaded.
        /// </summary>
        private void toolStripButtonLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog
            {
                InitialDirectory = Path.GetDirectoryName(Term.FullTerminalDir),
                Filter = "TXT file|*.txt",
                Multiselect = false
            };

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            string fileName = ofd.FileName;
            List<string> text = File.ReadLines(fileName).ToList();
            int indexOfKoef = text.FindIndex(x => x.Equals("[KoefChanelAdc]"));
            int indexOfZero = text.FindIndex(x => x.Equals("[OfsZeroChanelAdc]"));

            if (indexOfKoef < 0 || indexOfZero < 0)
            {
                MessageBox.Show(Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_1, Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Files written by SaveCoeffsToFile have one ";" fewer than blocks, so three blocks
            // give 2.
            int maxRange = text[indexOfKoef + 1].Count(x => x.Equals(';'));

            List<List<string>> coeffsText = new List<List<string>>();
            List<List<string>> zeroText = new List<List<string>>();

            for (int i = indexOfKoef + 1; i < text.Count; i++)
            {
                if (i == indexOfZero)
                    continue;

                var list = new List<string>();

                string currentString = text[i];

                if (currentString.Count(x => x.Equals(';')) != maxRange || currentString.Count(x => x.Equals('=')) != 1)
                {
                    MessageBox.Show(Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_1, Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                int pos = currentString.IndexOf('=');
                if (pos < 0 || pos == currentString.Count() - 1)
                {
                    MessageBox.Show(Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_1, Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Drops the "=" and the one character after it; " 1= 1.0000; 0.5000" becomes
                // "1.0000; 0.5000", giving items "1.0000" and " 0.5000".
                currentString = currentString.Remove(0, pos + 2);

                // A ";" at position 0, meaning an empty field, ends the split, and the remainder
                // is added as one item.
                while ((pos = currentString.IndexOf(';')) > 0)
                {
                    list.Add(currentString.Substring(0, pos));
                    currentString = currentString.Remove(0, pos + 1);
                }

                if (!string.IsNullOrEmpty(currentString.Trim()))
                    list.Add(currentString);

                if (i < indexOfZero)
                    coeffsText.Add(list);
                else
                    zeroText.Add(list);
            }

            // The first coefficient line must hold at least one value per control.
            if (coeffsText.Count <= 0 || coeffsText[0].Count < _adcBlockCoeffsControls.Count)
            {
                MessageBox.Show(Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_1, Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            int index = 0;
            foreach (var adcSetting in _adcBlockCoeffsControls)
            {
                if (!adcSetting.LoadADCCoeffs(coeffsText, index))
                {
                    MessageBox.Show(Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_1, Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (!LoadADCZeroOffsets(zeroText, index))
                {
                    MessageBox.Show(Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_1, Melrevio.ARMForms.Properties.Resources.ADCServiceForm_toolStripButton1_Click_2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                index++;
            }

            // Refreshes the grid from the outputs just updated by LoadADCZeroOffsets.
            UpdateZeroOffsetValuesView();
        }

        /// <summary>
        /// Reads offset rows in pairs for one block column: row 2k is the rough offset and row 2k+1
        /// the precise offset of output k. The first pass only checks that every value it would
        /// read parses, and the second pass writes them. So a block's outputs are updated only when
        /// all of its values are valid. Both passes stop when the rows run out.
        /// </summary>
        private bool LoadADCZeroOffsets(List<List<string>> offsetADC, int block)
        {
            var sensor = _sensorBlocks[block];
            int pos = 0;
            foreach (CzgSensorOutput2 output in sensor.Outputs)
            {
                if (pos >= offsetADC.Count)
                {
                    break;
                }

                int val;
                if (!Int32.TryParse(offsetADC[pos++][block], NumberStyles.Any, NumberFormatInfo.InvariantInfo, out val))
                    return false;

                if (pos >= offsetADC.Count)
                {
                    break;
                }

                if (!Int32.TryParse(offsetADC[pos++][block], NumberStyles.Any, NumberFormatInfo.InvariantInfo, out val))
                    return false;
            }
            pos = 0;
            foreach (CzgSensorOutput2 output in sensor.Outputs)
            {
                if (pos >= offsetADC.Count)
                {
                    break;
                }

                int val;
                Int32.TryParse(offsetADC[pos++][block], NumberStyles.Any, NumberFormatInfo.InvariantInfo, out val);
                output.RoughAdcChannelZeroOffset = val;

                if (pos >= offsetADC.Count)
                {
                    break;
                }

                Int32.TryParse(offsetADC[pos++][block], NumberStyles.Any, NumberFormatInfo.InvariantInfo, out val);
                output.PreciseAdcChannelZeroOffset = val;
            }
            return true;
        }

        /// <summary>
        /// Skips all checks when there is no terminal or the owner is closing. Otherwise it first
        /// offers to restore oscillography parameters, then cancels the close if any coefficient
        /// control is invalid or either calculation is still running.
        /// </summary>
        private void ADCServiceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Term == null || e.CloseReason == CloseReason.FormOwnerClosing)
                return;

            CheckChainsOscillographyCoeff();

            if (!_adcBlockCoeffsControls.Any(adcSetting => !adcSetting.ValidateCoefValues()) &&
                !_isOffsetCalculationInProgress &&
                !_isAdcCalculationInProgress) //немогу закрывать, пока идёт процесс
                return;

            e.Cancel = true; //недам закрыться
        }

        /// <summary>
        /// Detaches the coefficient calculator handlers and clears the static FormADCOpened flag.
        /// </summary>
        private void ADCServiceForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_adcParamsManager != null)
            {
                this._adcParamsManager.adcCoeffCalculater.ProgressHandler -= this.adcCoeffCalculater_ProgressHandler;
                this._adcParamsManager.adcCoeffCalculater.CompleteProcessHandler -= this.adcCoeffCalculater_CompleteProcessHandler;
            }

            BaseTerminal.FormADCOpened = false;
        }

        /// <summary>
        /// Disposes the designer components container before the base form.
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
        /// Designer layout: the zero-offset page is added first (index 0) and the coefficient page
        /// second (index 1), which toolStripButtonReset_Click relies on. It also wires the five
        /// grid edit events and the form's closing, closed and shown events.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ADCServiceForm));
            this.statusStrip1 = new StatusStrip();
            this.statusMsg = new ToolStripStatusLabel();
            this.toolStripProgressBar = new ToolStripProgressBar();
            this.tabControl = new TabControl();
            this.tabPageZeroOffset = new TabPage();
            this.dataGridViewZeroOffset = new DataGridView();
            this.tabPageCoeff = new TabPage();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonCalcOffset = new ToolStripButton();
            this.toolStripButtonRunCoeffs = new ToolStripButton();
            this.toolStripButtonWriteCoeffs = new ToolStripButton();
            this.toolStripButtonSave = new ToolStripButton();
            this.toolStripButtonLoad = new ToolStripButton();
            this.toolStripButtonReset = new ToolStripButton();
            this.NetworkBlocksButton = new ToolStripDropDownButton();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.statusStrip1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageZeroOffset.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewZeroOffset).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.statusMsg, this.toolStripProgressBar });
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statusMsg
            // 
            this.statusMsg.Name = "statusMsg";
            resources.ApplyResources(this.statusMsg, "statusMsg");
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageZeroOffset);
            this.tabControl.Controls.Add(this.tabPageCoeff);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageZeroOffset
            // 
            this.tabPageZeroOffset.Controls.Add(this.dataGridViewZeroOffset);
            resources.ApplyResources(this.tabPageZeroOffset, "tabPageZeroOffset");
            this.tabPageZeroOffset.Name = "tabPageZeroOffset";
            this.tabPageZeroOffset.UseVisualStyleBackColor = true;
            // 
            // dataGridViewZeroOffset
            // 
            this.dataGridViewZeroOffset.AllowUserToAddRows = false;
            this.dataGridViewZeroOffset.AllowUserToDeleteRows = false;
            this.dataGridViewZeroOffset.AllowUserToResizeRows = false;
            this.dataGridViewZeroOffset.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewZeroOffset, "dataGridViewZeroOffset");
            this.dataGridViewZeroOffset.Name = "dataGridViewZeroOffset";
            this.dataGridViewZeroOffset.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridViewZeroOffset.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridViewZeroOffset_CellBeginEdit);
            this.dataGridViewZeroOffset.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewZeroOffset_CellEndEdit);
            this.dataGridViewZeroOffset.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewZeroOffset_CellFormatting);
            this.dataGridViewZeroOffset.CellParsing += new DataGridViewCellParsingEventHandler(this.dataGridViewZeroOffset_CellParsing);
            this.dataGridViewZeroOffset.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewZeroOffset_CellValidating);
            // 
            // tabPageCoeff
            // 
            resources.ApplyResources(this.tabPageCoeff, "tabPageCoeff");
            this.tabPageCoeff.Name = "tabPageCoeff";
            this.tabPageCoeff.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButtonCalcOffset, this.toolStripButtonRunCoeffs, this.toolStripButtonWriteCoeffs, this.toolStripButtonSave, this.toolStripButtonLoad, this.toolStripButtonReset, this.NetworkBlocksButton });
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonCalcOffset
            // 
            this.toolStripButtonCalcOffset.Image = Melrevio.ARMForms.Properties.Resources.CalcZeroOffsetImage;
            resources.ApplyResources(this.toolStripButtonCalcOffset, "toolStripButtonCalcOffset");
            this.toolStripButtonCalcOffset.Name = "toolStripButtonCalcOffset";
            this.toolStripButtonCalcOffset.Click += new EventHandler(this.toolStripButtonCalcOffset_Click);
            // 
            // toolStripButtonRunCoeffs
            // 
            resources.ApplyResources(this.toolStripButtonRunCoeffs, "toolStripButtonRunCoeffs");
            this.toolStripButtonRunCoeffs.Image = Melrevio.ARMForms.Properties.Resources.CalcCoeffImage;
            this.toolStripButtonRunCoeffs.Name = "toolStripButtonRunCoeffs";
            this.toolStripButtonRunCoeffs.Click += new EventHandler(this.toolStripButtonRunCoeffs_Click);
            // 
            // toolStripButtonWriteCoeffs
            // 
            this.toolStripButtonWriteCoeffs.Image = Melrevio.ARMForms.Properties.Resources.WriteCoeffsImage;
            resources.ApplyResources(this.toolStripButtonWriteCoeffs, "toolStripButtonWriteCoeffs");
            this.toolStripButtonWriteCoeffs.Name = "toolStripButtonWriteCoeffs";
            this.toolStripButtonWriteCoeffs.Click += new EventHandler(this.toolStripButtonWriteCoeffs_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.Image = Melrevio.ARMForms.Properties.Resources.SaveCoeffADC;
            resources.ApplyResources(this.toolStripButtonSave, "toolStripButtonSave");
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Click += new EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripButtonLoad
            // 
            this.toolStripButtonLoad.Image = Melrevio.ARMForms.Properties.Resources.load;
            resources.ApplyResources(this.toolStripButtonLoad, "toolStripButtonLoad");
            this.toolStripButtonLoad.Name = "toolStripButtonLoad";
            this.toolStripButtonLoad.Click += new EventHandler(this.toolStripButtonLoad_Click);
            // 
            // toolStripButtonReset
            // 
            this.toolStripButtonReset.Image = Melrevio.ARMForms.Properties.Resources.ResetADCParams;
            resources.ApplyResources(this.toolStripButtonReset, "toolStripButtonReset");
            this.toolStripButtonReset.Name = "toolStripButtonReset";
            this.toolStripButtonReset.Click += new EventHandler(this.toolStripButtonReset_Click);
            // 
            // NetworkBlocksButton
            // 
            resources.ApplyResources(this.NetworkBlocksButton, "NetworkBlocksButton");
            this.NetworkBlocksButton.Name = "NetworkBlocksButton";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ADCServiceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "ADCServiceForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.ADCServiceForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.ADCServiceForm_FormClosed);
            this.Shown += new EventHandler(this.ADCServiceForm_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageZeroOffset.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridViewZeroOffset).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
