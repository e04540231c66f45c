/*
 * Edits a counter element in a dialog. Assigning CounterElement fills the input and output grids
 * and the name, type and count fields, and each grid row is tagged with its existing connector;
 * pressing OK writes everything back. Edits stay in the grids until save: untagged rows become new
 * connectors, tagged rows update their connector, and connectors of rows the user deleted are
 * queued and removed from the element last. ReadOnly locks the controls, and the count field is
 * checked against the element's setting limits when it is validated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;
using Melrevio.UUtils;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Views.LogicElementPropertiesViews;
using System.Linq;
using LogicEditor.Properties;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZG.Matrix;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public partial class CounterElementPropertiesForm : BaseElementLabelsPropertiesForm
    {
        #region Constants
        
        const int InputNumberIndex = 0;
        const int InputModeIndex = 1;
        const int InputLabelIndex = 2;

        const int OutputNumberIndex = 0;
        const int OutputModeIndex = 1;
        const int OutputLabelIndex = 2;  
        
        #endregion

        #region Fields

        CounterElement _counterElement;

        /// <summary>
        /// True while LoadElementProperties fills the grids, so the RowsAdded handlers leave the
        /// loaded connector numbers untouched.
        /// </summary>
        bool _initData;
        bool _readOnly;

        /// <summary>
        /// Connectors of existing rows the user deleted. They are removed from the element only at
        /// the end of SaveElementProperties, after the remaining rows have been written.
        /// </summary>
        readonly List<BlockConnector> _deletedConnectors = new List<BlockConnector>();

        private LzgLimitRange _lzgLimit;
        
        #endregion

        #region Properties

        public LzgLimitRange LzgLimit
        {
            get { return _lzgLimit; }
            set
            {
                // A null assignment is ignored, so a limit cannot be cleared once it is set.
                // Whether a limit is set only decides which error text the count validation shows.
                if (value == null) return;
                _lzgLimit = value;
            }
        }

        public CounterElement CounterElement
        {
            get { return _counterElement; }
            set
            {
                // The field must be set before loading, because LoadElementProperties reads it.
                // Rows are appended to whatever the grids already hold.
                _counterElement = value;
                LoadElementProperties();
                logicalElement = value;
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                UpdateOperationsEnabled();
            }
        }
        #endregion

        #region Constructor
        public CounterElementPropertiesForm() : base(2, 1)
        {
            InitializeComponent();

            // Registers the designer's grids with the base class properties before any element is
            // loaded.
            DataGridViewOutputs = dataGridViewOutputs;
            DataGridViewInputs = dataGridViewInputs;

            comboBoxCommonElemTypes.Items.AddRange(Enum.GetNames(typeof(CommonElementType)));
            // The full int range lets any CountValue load into the control, and the (int) cast on
            // save always fits. The element's narrower limits are enforced in the Validating
            // handler instead.
            numericUpDownCountValue.Minimum = int.MinValue;
            numericUpDownCountValue.Maximum = int.MaxValue;

            UpdateOperationsEnabled();
        }
        #endregion

        #region Methods

        #region Private Methods
        /// <summary>
        /// Applies ReadOnly to every editing control. The constructor calls this with the default
        /// false, so a new form starts editable.
        /// </summary>
        private void UpdateOperationsEnabled()
        {
            textBoxName.ReadOnly = ReadOnly;
            numericUpDownCountValue.Enabled = !ReadOnly;
            comboBoxCommonElemTypes.Enabled = !ReadOnly;

            dataGridViewInputs.ReadOnly = ReadOnly;
            dataGridViewOutputs.ReadOnly = ReadOnly;
        }

        private void LoadElementProperties()
        {
            if (_counterElement == null) return;

            _initData = true;

            foreach (var input in _counterElement.Inputs)
            {
                int ind = dataGridViewInputs.Rows.Add(input.InOutNumber, input.connectLineMode,
                    input.Label);
                dataGridViewInputs.Rows[ind].Tag = input;
            }

            foreach (var output in _counterElement.Outputs)
            {
                int ind = dataGridViewOutputs.Rows.Add(output.InOutNumber, output.connectLineMode,
                                                       output.Label);
                dataGridViewOutputs.Rows[ind].Tag = output;
            }

            textBoxName.Text = _counterElement.Name;
            comboBoxCommonElemTypes.Text = _counterElement.CommonElementType.ToString();
            numericUpDownCountValue.Value = _counterElement.CountValue;

            _initData = false;

            // Runs after _initData is cleared. The protect editor keeps this element for the
            // Commit at the end of SaveElementProperties.
            logicElementOwningProtectEditor.SetLogicalElement(_counterElement);
        }

        private void SaveElementProperties()
        {
            if (_counterElement == null) return;
            _counterElement.Name = textBoxName.Text.Trim(); //убираем пробелы в вводимом имени
            // Enum.Parse needs the combo text to be a CommonElementType name; the constructor's
            // item list and the text set on load supply one.
            _counterElement.CommonElementType = (CommonElementType)Enum.Parse(typeof(CommonElementType), comboBoxCommonElemTypes.Text);
            _counterElement.CountValue = (int)numericUpDownCountValue.Value;

            foreach (DataGridViewRow row in dataGridViewInputs.Rows)
            {
                if (row.Index >= dataGridViewInputs.Rows.Count) continue;
                // Empty cells fall back to number 1, an empty label and mode -1. The mode is cast
                // through int so that a null cell can map to -1.
                int number = row.Cells[InputNumberIndex].Value != null ?
                             Convert.ToInt32(row.Cells[InputNumberIndex].Value) : 1;
                var label = row.Cells[InputLabelIndex].Value != null
                                 ? row.Cells[InputLabelIndex].Value.ToString() : "";
                var mode = (ConnectLineMode)
                                 (row.Cells[InputModeIndex].Value != null ?
                                 (int)(ConnectLineMode)row.Cells[InputModeIndex].Value : -1);

                // A row with no tag was never loaded from the element, so it becomes a new input.
                // A tagged row updates its connector in place, keeping BitNumber and InOutName and
                // taking the edited number, label and mode.
                if (row.Tag == null) // если был создан новый input
                    _counterElement.AddInput(label, mode);
                else if (row.Tag is BlockConnector)
                {
                    (row.Tag as BlockConnector)
                        .UpdateProperties(label,
                        (row.Tag as BlockConnector).BitNumber,
                        (row.Tag as BlockConnector).InOutName,
                        number,
                        null,
                        true);
                    (row.Tag as BlockConnector).connectLineMode = mode;
                }
            }
            foreach (DataGridViewRow row in dataGridViewOutputs.Rows)
            {
                if (row.Index >= dataGridViewOutputs.Rows.Count) continue;
                int number = row.Cells[OutputNumberIndex].Value != null ?
                            Convert.ToInt32(row.Cells[OutputNumberIndex].Value) : 1;
                var label = row.Cells[OutputLabelIndex].Value != null
                                  ? row.Cells[OutputLabelIndex].Value.ToString() : "";
                var mode = (ConnectLineMode)
                                  (row.Cells[OutputModeIndex].Value != null ?
                                  (int)(ConnectLineMode)row.Cells[OutputModeIndex].Value : -1);
                if (row.Tag == null) // если был создан новый output
                    _counterElement.AddOutput(label, mode);
                else if (row.Tag is BlockConnector)
                {
                    (row.Tag as BlockConnector)
                        .UpdateProperties(label,
                        (row.Tag as BlockConnector).BitNumber,
                        (row.Tag as BlockConnector).InOutName,
                        number,
                        null,
                        true);
                    (row.Tag as BlockConnector).connectLineMode = mode;
                }
            }

            // Deletions run after both grids have updated their connectors. The protect editor
            // commit then writes the chosen owning protect or group.
            foreach (var connector in _deletedConnectors)
                _counterElement.RemoveConnector(connector);
            
            logicElementOwningProtectEditor.Commit();
        }

        #endregion

        #region Events Handling
        private void dataGridViewInputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Numbering is 1-based: an event reporting row index 3 writes 3 into the row at index
            // 2. The step is skipped during loading so that stored numbers stay as they are.
            if (!_initData)
                dataGridViewInputs.Rows[e.RowIndex - 1].Cells[InputNumberIndex].Value = e.RowIndex;
        }

        private void dataGridViewOutputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (!_initData)
                dataGridViewOutputs.Rows[e.RowIndex - 1].Cells[OutputNumberIndex].Value = e.RowIndex;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            SaveElementProperties();
        }
        #endregion

        /// <summary>
        /// Shared by both grids, which works because the number column is index 0 in each. Example:
        /// deleting the row at index 1 from rows numbered 1,2,3,4 turns the later rows' 3 and 4
        /// into 2 and 3.
        /// </summary>
        private void dataGridViewInputs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            //деламе перенумерацию inputov при удалении
            for (int i = e.Row.Index + 1; i < dataGridView.Rows.Count; i++ )
                if (dataGridView.Rows[i].Cells[InputNumberIndex].Value != null)
                    dataGridView.Rows[i].Cells[InputNumberIndex].Value =
                        Convert.ToInt32(dataGridView.Rows[i].Cells[InputNumberIndex].Value) - 1;
            
            if (e.Row.Tag != null) // если был удален существующий input
                _deletedConnectors.Add(e.Row.Tag as BlockConnector);
        }

        private void numericUpDownCountValue_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            NumericUpDown numericUpDown = (NumericUpDown)sender;
            // Without a linked CZG element there are no limits, so any value is accepted. The
            // handler still requires CounterElement to be assigned.
            if (_counterElement.CzgLogicalElement == null) return;

            double res;
            // The allowed range is the overlap of the current and default limits. For example, min
            // 0 and default min -10 give 0, and max 100 and default max 50 give 50.
            var min = Math.Max(_counterElement.CzgLogicalElement.MinSettingValue, _counterElement.CzgLogicalElement.MinSettingValueDefault);
            var max = Math.Min(_counterElement.CzgLogicalElement.MaxSettingValue, _counterElement.CzgLogicalElement.MaxSettingValueDefault);
            if (!Utils.TryParseDouble(numericUpDown.Text, out res) || res.NotInRange(new RealRange(min, max)))
            {
                string mess = LzgLimit != null ? string.Format(Resources.ValueMustBeInRange, min, max) : Resources.ValueNotInRange;
                MessageBox.Show(mess, Resources.Error,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the field reverts to the element's stored SettingValue, and setting
                // Cancel keeps the focus in the field until a valid value is entered.
                numericUpDown.Value = (decimal)(_counterElement.CzgLogicalElement?.SettingValue);
                numericUpDown.Focus();
                e.Cancel = true;
            }
        }

        #endregion
    }
}
