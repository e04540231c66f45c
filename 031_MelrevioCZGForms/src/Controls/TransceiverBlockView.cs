/*
 * A WinForms control that shows a two-column grid of four parameters (function, signal count,
 * transfer method, location stripes) for one of three block kinds: transceiver, digital processing
 * or line interface. Setting any of the three block properties stores the block, rebuilds the
 * value cells through InitBlockViewParams and refreshes them with UpdateView. The three is-flags
 * are recomputed from which properties are non-null, and they choose the option lists, the default
 * values and which change method a handler calls. User edits reach the blocks in two ways.
 * EditingControlShowing attaches a SelectionChangeCommitted handler for rows 0, 1 and 3, and
 * CellEndEdit handles the transfer method row. Each change is applied through
 * ExecuteCommand(...).WithArguments(...).Action(...), and the grid is refreshed afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib.StatusFormManager;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Контрол - настройка параметров блока приёма/передачи
    /// </summary>
    public class TransceiverBlockView : ViewPartBase
    {
        #region Поля, конструктор

        /// <summary>
        /// Блок приема-передачи UPASK
        /// </summary>
        private CzgTransceiverBlock _transceiverBlock = null;

        /// <summary>
        /// Line interface block; when it is set, the function row becomes a grey read-only text
        /// cell instead of a combo box.
        /// </summary>
        private CzgLineInterfaceBlock _lineInterfaceBlock = null;

        /// <summary>
        /// Digital processing block; it is the only kind for which the location stripes row gets
        /// its own combo box.
        /// </summary>
        private CzgDigitalProcessBlock _digitalprocessBlock = null;

        /// <summary>
        /// Варианты значений числа сигналов
        /// </summary>
        private static int[] arrCmdCountLineInterfaceBlock = new int[] { 32, 48, 64, 80, 96 };
        /// <summary>
        /// The signal count lists have these lengths: digital processing 4, transceiver 5, line
        /// interface 5. The build loop in InitBlockViewParams takes its count from either the
        /// digital or the transceiver array.
        /// </summary>
        private static int[] arrCmdCountDigitalProcessBlock = new int[] { 16, 32, 48, 64 };
        private static int[] arrCmdCountTransceiverBlock = new int[] { 8, 16, 24, 32, 64 };

        /// <summary>
        /// Список параметров
        /// </summary>
        private readonly List<string> paramsName = new List<string>()
            {
                Resources.TrancieverBlockView_Function, 
                Resources.TrancieverBlockView_SignalsCount, 
                Resources.TrancieverBlockView_TransferMethod, 
                Resources.TrancieverBlockView_LocationStripes,
            };

        /// <summary>
        /// Варианты способов передачи
        /// </summary>
        private readonly List<KeyValuePair<TransferMethod, string>> TransferMethods = new List<KeyValuePair<TransferMethod, string>>
            {
                new KeyValuePair<TransferMethod, string>(TransferMethod.SingleFreq, Melrevio.CZGLib.Properties.Resources.OneFrequency),
                new KeyValuePair<TransferMethod, string>(TransferMethod.DoubleFreqSerial, Melrevio.CZGLib.Properties.Resources.TwoFrequencyCons),
                new KeyValuePair<TransferMethod, string>(TransferMethod.DoubleFreqParallel,  Melrevio.CZGLib.Properties.Resources.TwoFrequencyParall)
            };

        /// <summary>
        /// Row indices in the grid, in the same order as paramsName. The handlers below also
        /// compare against the literal rows 0, 1 and 3, so these must stay in step.
        /// </summary>
        private const int funcIndex = 0;
        private const int signalsIndex = 1;
        private const int methodIndex = 2;
        private const int locationIndex = 3;

        /// <summary>
        /// Set only in InitBlockViewParams from which block properties are non-null; the edit
        /// handlers read them to pick the target block.
        /// </summary>
        bool isTransceiverBlock;
        bool isDigitalProcessBlock;
        bool isLineInterfaceBlock;

        public CzgTransceiverBlock TransceiverBlock
        {
            get { return _transceiverBlock; }
            set
            {
                // Assigning the same reference again neither rebuilds the cells nor refreshes the
                // view.
                if (_transceiverBlock == value) return;
                _transceiverBlock = value;
                InitBlockViewParams();
                UpdateView();
            }
        }


        public CzgLineInterfaceBlock LineInterfaceBlock
        {
            get { return _lineInterfaceBlock; }
            set
            {
                if (_lineInterfaceBlock == value) return;
                _lineInterfaceBlock = value;
                InitBlockViewParams();
                UpdateView();
            }
        }

        public CzgDigitalProcessBlock DigitalProcessBlock
        {
            get { return _digitalprocessBlock; }
            set
            {
                // Unlike the other two setters, assigning the same digital block still calls
                // UpdateView, but it skips rebuilding the cells.
                if (_digitalprocessBlock == value)
                    UpdateView();
                else
                {
                    _digitalprocessBlock = value;
                    InitBlockViewParams();
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Инициализация всех возможных элементов в DataGridView
        /// </summary>
        public void InitBlockViewParams() 
        {
            // Recomputed on every call, so setting a property back to null clears its flag on the
            // next rebuild.
            isTransceiverBlock = TransceiverBlock != null;
            isDigitalProcessBlock = DigitalProcessBlock != null;
            isLineInterfaceBlock = LineInterfaceBlock != null;

            #region Инициализация поля выбора функции(в зависимости от типа блока)
            // The function cell is replaced on each call. Transceiver blocks get the transceiver
            // function list; digital blocks get the digital list. The default is L5L1 for a
            // digital block and Buffer otherwise.
            if (!isLineInterfaceBlock)
                dtGrdViewParams[1, funcIndex] = new DataGridViewComboBoxCell
                {
                    DisplayMember = "Value",
                    ValueMember = "Key",
                    DataSource = isTransceiverBlock ? DigitalProcessingData.UpaskFunctions : DigitalProcessingData.UpaskDigitalFunctions,
                    ReadOnly = false,
                    DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox,
                    Value = isDigitalProcessBlock ? UPASKFunction.L5L1 : UPASKFunction.Buffer
                };
            else
            {
                // The cell is placed into the grid first and then configured; the fixed text comes
                // from resources.
                DataGridViewTextBoxCell gridviewTextCell = new DataGridViewTextBoxCell();
                dtGrdViewParams[1, funcIndex] = gridviewTextCell;
                gridviewTextCell.ReadOnly = true;
                gridviewTextCell.Style.BackColor = System.Drawing.Color.LightGray;
                gridviewTextCell.Value = Resources.UpaskLineInterfaceTranceiver;
            }
            #endregion

            #region Инициализация поля выбора числа сигналов(в зависимости от типа блока)
            // Each option pairs the count (Key, used as the selected value) with its text in the
            // current culture. For example, a digital block gets 16, 32, 48 and 64, while a line
            // interface block gets 32 through 96 in steps of 16.
            var SignalsKeyValuePairList = new List<KeyValuePair<int, string>>();
            int count = isDigitalProcessBlock
                            ? arrCmdCountDigitalProcessBlock.Length
                            : arrCmdCountTransceiverBlock.Length;
            for (int i = 0; i < count; i++)
            {
                // Transceiver takes precedence, then digital processing, then the line interface
                // array. Each array has at least as many entries as count, so index i stays in
                // range.
                int value = isTransceiverBlock ? arrCmdCountTransceiverBlock[i] : isDigitalProcessBlock ? arrCmdCountDigitalProcessBlock[i] : arrCmdCountLineInterfaceBlock[i];
                SignalsKeyValuePairList.Add(new KeyValuePair<int, string>(value, Convert.ToString(value, CultureInfo.CurrentCulture)));
            }
            // The default of 32 appears in all three lists, so the initial value is valid for
            // every block kind.
            dtGrdViewParams[1, signalsIndex] = new DataGridViewComboBoxCell
            {
                DataSource = SignalsKeyValuePairList,
                ReadOnly = false,
                Value = 32,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox,
                DisplayMember = "Value",
                ValueMember = "Key",
            };
            #endregion

            #region Инициализация поля выбора полосы локации(Только для блока Цифровой обработки)
            // Only a digital block replaces the location cell, disposing the old one first. For
            // other kinds the cell created by the column stays in place.
            if (isDigitalProcessBlock)
            {
                this.dtGrdViewParams[1, locationIndex].Dispose();
                this.dtGrdViewParams[1, locationIndex] = new DataGridViewComboBoxCell
                {
                    DisplayMember = "Value",
                    ValueMember = "Key",
                    DataSource = DigitalProcessingData.LocStripes.ToList(),
                    ReadOnly = false,
                    DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox,
                    Value = DigitalProcessingData.LocationStripes.INS_1030_MHz_3_std
                };
            }
            #endregion
        }

        /// <summary>
        /// Adds one row per parameter name, writes the labels into column 0 and disposes the first
        /// three value cells. Row 3 keeps its column cell until InitBlockViewParams runs.
        /// </summary>
        public TransceiverBlockView()
        {
            InitializeComponent();
            int ind = 0;
            dtGrdViewParams.AutoGenerateColumns = false;
            dtGrdViewParams.Rows.Add(paramsName.Count);
            foreach (var param in paramsName)
            {
                dtGrdViewParams[0, ind].Value = param;
                ind++;
            }

            // Удаляем ненужные ячейки
            this.dtGrdViewParams[1, 0].Dispose();
            this.dtGrdViewParams[1, 1].Dispose();
            this.dtGrdViewParams[1, 2].Dispose();

            // Инициализация поля выбора способ передачи
            this.dtGrdViewParams[1, 2] = new DataGridViewComboBoxCell
            {
                DisplayMember = "Value",
                ValueMember = "key",
                DataSource = TransferMethods.ToList(),
                ReadOnly = false,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox
            };
        }

        #endregion

        #region Вызов комманд
        /// <summary>
        /// Изменить функцию блока
        /// </summary>
        private void ChangeUpaskFunction(UPASKFunction func)
        {
            // Returns early when the value is unchanged, so no command is issued for a repeated
            // selection.
            if (_transceiverBlock.Function == func)
                return;
            // The block and the new value are passed as arguments, and the lambda assigns them.
            // Afterwards all value cells are rebuilt and then refreshed.
            ExecuteCommand(Resources.TrancieverBlockView_ChangeDestination)
                .WithArguments(_transceiverBlock, func)
                .Action((argBlock, argFunc) => { argBlock.Function = argFunc; });

            InitBlockViewParams();
            UpdateView();
        }

        private void ChangeDigitalUpaskFunction(UPASKFunction func)
        {
            // The digital counterpart of ChangeUpaskFunction; it uses the same command caption and
            // also rebuilds the cells.
            if (_digitalprocessBlock.Function == func)
                return;
            ExecuteCommand(Resources.TrancieverBlockView_ChangeDestination)
                .WithArguments(_digitalprocessBlock, func)
                .Action((argBlock, argFunc) => { argBlock.Function = argFunc; });

            InitBlockViewParams();
            UpdateView();
        }

        /// <summary>
        /// Задать число сигналов в блоке
        /// </summary>
        private void ChangeSignalsCount(int signalsCount)
        {
            // The early return applies only when the transceiver flag is set.
            if (isTransceiverBlock && _transceiverBlock.SignalsCount == signalsCount)
                return;

            // A status dialog is shown on a separate thread only for counts above 32. For example,
            // choosing 64 shows the dialog and choosing 16 does not. The thread copies the current
            // UI culture so the dialog text is localized the same way.
            var statusForm = new StatusFormManager(null);

            if (signalsCount > 32)
                new System.Threading.Thread((() => statusForm.CreateShowDialogForm(30, Resources.TrancieverBlockView_ChangingNumberSignals)))
                    { CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture }.Start();

            // Runs on the calling thread while the dialog thread is running. CloseForm is called
            // afterwards whether or not the dialog was started.
            ExecuteCommand(Resources.TrancieverBlockView_ChangingNumberSignals)
                .WithArguments(_transceiverBlock, signalsCount)
                .Action((argBlock, argSignals) => { argBlock.SignalsCount = argSignals; });
            statusForm.CloseForm();

            // Only refreshes; unlike a function change, the value cells are not rebuilt.
            UpdateView();
        }

        private void ChangeDigitalSignalsCount(int signalsCount)
        {
            if (isDigitalProcessBlock && _digitalprocessBlock.SignalsCount == signalsCount)
                return;

            var statusForm = new StatusFormManager(null);

            // Unlike the transceiver path, this method shows the status dialog for every count.
            new System.Threading.Thread((() => statusForm.CreateShowDialogForm(30, Resources.TrancieverBlockView_ChangingNumberSignals)))
                { CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture }.Start();

            ExecuteCommand(Resources.TrancieverBlockView_ChangingNumberSignals)
                .WithArguments(_digitalprocessBlock, signalsCount)
                .Action((argBlock, argSignals) => { argBlock.SignalsCount = argSignals; });
            statusForm.CloseForm();

            UpdateView();
        }

        private void ChangeLineInterfaceSignalsCount(int signalsCount)
        {
            if (isLineInterfaceBlock && _lineInterfaceBlock.SignalsCount == signalsCount)
                return;

            var statusForm = new StatusFormManager(null);

            // Like the digital path, this method shows the status dialog for any count.
            new System.Threading.Thread((() => statusForm.CreateShowDialogForm(30, Resources.TrancieverBlockView_ChangingNumberSignals)))
                { CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture }.Start();

            ExecuteCommand(Resources.TrancieverBlockView_ChangingNumberSignals)
                .WithArguments(_lineInterfaceBlock, signalsCount)
                .Action((argBlock, argSignals) => { argBlock.SignalsCount = argSignals; });
            statusForm.CloseForm();

            UpdateView();
        }

        /// <summary>
        /// Задать способ передачи
        /// </summary>
        private void ChangeTransferMethod(TransferMethod method)
        {
            // This path neither rebuilds the cells nor shows a status dialog; it issues the
            // command and then refreshes.
            if (_transceiverBlock.TransferMethod == method)
                return;

            ExecuteCommand(Resources.TrancieverBlockView_ChangeTransferMethod)
                .WithArguments(_transceiverBlock, method)
                .Action((argBlock, argMethod) => { argBlock.TransferMethod = argMethod; });

            UpdateView();
        }

        private void ChangeLocationStripes(DigitalProcessingData.LocationStripes mode)
        {
            // Applies only to the digital block; the caller reaches this method only from row 3.
            if (_digitalprocessBlock.LocStripes == mode)
                return;

            ExecuteCommand(Resources.TrancieverBlockView_ChangeTransferMethod)
                .WithArguments(_digitalprocessBlock, mode)
                .Action((argBlock, argMode) => { argBlock.LocStripes = argMode; });

            UpdateView();
        }

        #endregion

        #region Обработчики DataGridView
        /// <summary>
        /// Выбрали какой-то элемент в выпадающем списке
        /// </summary>
        private void dtGrdViewParams_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Throws as soon as any cell edit ends while no block of any kind is assigned.
            if (!isTransceiverBlock && !isDigitalProcessBlock && !isLineInterfaceBlock)
                throw new ArgumentException("TransceiverBlock");

            // Only the transfer method row of a transceiver block is handled here; the other rows
            // are handled through SelectionChangeCommitted.
            if (isTransceiverBlock && e.RowIndex == methodIndex && e.ColumnIndex == 1)
            {
                var newValue = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value;
                ChangeTransferMethod((TransferMethod)newValue);
            }
        }

        /// <summary>
        /// Событие возникает когда мы раскрываем выпадетельный список
        /// </summary>
        private void dtGrdViewParams_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Text cells produce a different editing control and are ignored.
            var comboBox = e.Control as DataGridViewComboBoxEditingControl;
            if (comboBox == null) return;

            // The grid can reuse one editing control across rows, so each handler is removed
            // before it is added to avoid duplicate subscriptions. Each handler also checks the
            // current row itself, in case a handler from another row is still attached.
            if (dtGrdViewParams.CurrentCell.RowIndex == 1)
            {
                comboBox.SelectionChangeCommitted -= comboSignals_SelectedIndexChanged;
                comboBox.SelectionChangeCommitted += comboSignals_SelectedIndexChanged;
            }
            else if (dtGrdViewParams.CurrentCell.RowIndex == 0)
            {
                comboBox.SelectionChangeCommitted -= comboFunction_SelectedIndexChanged;
                comboBox.SelectionChangeCommitted += comboFunction_SelectedIndexChanged;
            }
            else if(dtGrdViewParams.CurrentCell.RowIndex == 3)
            {
                comboBox.SelectionChangeCommitted -= comboLocationStripes_SelectedIndexChanged;
                comboBox.SelectionChangeCommitted += comboLocationStripes_SelectedIndexChanged;
            }
        }

        private void comboSignals_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dtGrdViewParams.CurrentCell.RowIndex != 1)
                return;

            var combobox = sender as DataGridViewComboBoxEditingControl;
            if (combobox == null)
                return;

            // SelectedValue is the Key of the option pair, which is the integer signal count.
            var choosenSignal = (int)combobox.SelectedValue;
            if (isTransceiverBlock)
                ChangeSignalsCount(choosenSignal);
            else if (isDigitalProcessBlock)
                ChangeDigitalSignalsCount(choosenSignal);
            else if (isLineInterfaceBlock)
                ChangeLineInterfaceSignalsCount(choosenSignal);
        }

        private void comboFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dtGrdViewParams.CurrentCell.RowIndex != 0)
                return;

            var combobox = sender as DataGridViewComboBoxEditingControl;
            if (combobox == null)
                return;

            // Every non-transceiver case goes to the digital block. A line interface block has a
            // read-only text cell in row 0, so it never produces a combo selection here.
            var func = (UPASKFunction)combobox.SelectedValue;
            if (isTransceiverBlock)
                ChangeUpaskFunction(func);
            else
                ChangeDigitalUpaskFunction(func);
        }

        private void comboLocationStripes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dtGrdViewParams.CurrentCell.RowIndex != 3)
                return;

            var combobox = sender as DataGridViewComboBoxEditingControl;
            if (combobox == null)
                return;

            // The value is the Key of the LocStripes pair.
            var mode = (DigitalProcessingData.LocationStripes)combobox.SelectedValue;
            ChangeLocationStripes(mode);
        }

        private void dtGrdViewParams_DataError(object sender, DataGridViewDataErrorEventArgs e) { }
        #endregion

        #region Component

        private System.Windows.Forms.DataGridView dtGrdViewParams;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnParam;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnValue;

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a grid docked to fill the control, with a read-only label column and an editable
        /// value column. It disallows adding or deleting rows and hooks up CellEndEdit and
        /// EditingControlShowing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransceiverBlockView));
            System.Windows.Forms.DataGridViewCellStyle paramCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dtGrdViewParams = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewParams)).BeginInit();
            this.SuspendLayout();
            // 
            // dtGrdViewParams
            // 
            this.dtGrdViewParams.AllowUserToAddRows = false;
            this.dtGrdViewParams.AllowUserToDeleteRows = false;
            this.dtGrdViewParams.AllowUserToOrderColumns = true;
            this.dtGrdViewParams.AllowUserToResizeRows = false;
            this.dtGrdViewParams.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdViewParams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnParam,
            this.clmnValue});
            this.dtGrdViewParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtGrdViewParams.Location = new System.Drawing.Point(0, 0);
            this.dtGrdViewParams.MultiSelect = false;
            this.dtGrdViewParams.Name = "dtGrdViewParams";
            this.dtGrdViewParams.RowHeadersVisible = false;
            this.dtGrdViewParams.Size = new System.Drawing.Size(536, 374);
            this.dtGrdViewParams.TabIndex = 1;
            this.dtGrdViewParams.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdViewParams_CellEndEdit);
            this.dtGrdViewParams.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dtGrdViewParams_EditingControlShowing);
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 180;
            // 
            // dataGridViewComboBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.ReadOnly = true;
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewComboBoxColumn1.Width = 150;
            // 
            // clmnParam
            // 
            paramCellStyle.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.clmnParam, "clmnParam");
            this.clmnParam.DefaultCellStyle = paramCellStyle;
            this.clmnParam.Name = "clmnParam";
            this.clmnParam.ReadOnly = true;
            this.clmnParam.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmnParam.Width = 180;
            // 
            // clmnValue
            // 
            resources.ApplyResources(this.clmnValue, "clmnValue");
            this.clmnValue.Name = "clmnValue";
            this.clmnValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnValue.Width = 200;
            // 
            // TransceiverBlockView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtGrdViewParams);
            this.Name = "TransceiverBlockView";
            this.Size = new System.Drawing.Size(536, 374);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdViewParams)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
