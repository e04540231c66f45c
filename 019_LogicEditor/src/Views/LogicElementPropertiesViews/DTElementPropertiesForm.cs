/*
 * Edits one DTElement in a dialog. Assigning DTElement fills in the name, the setting value
 * (Ustavka), the type combo and the single input and output label rows, and clicking OK writes
 * them back and commits the owning-protect editor. The setting text is checked when it loses
 * focus, against limits from the element's CzgLogicalElement, from LzgLimit or from
 * Delay.SettingRange. It is then reformatted to the precision that GetPrecision derives from
 * LzgLimit. Set LzgLimit before DTElement, because loading already formats the value with that
 * precision.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.UUtils;
using Melrevio.CZGLib.LZG2;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public partial class DTElementPropertiesForm : BaseElementLabelsPropertiesForm
    {

        public LzgLimitRange LzgLimit { get; set; }

        private const int InputNumberIndex = 0;
        private const int InputLabelIndex = 1;

        private const int OutputNumberIndex = 0;
        private const int OutputLabelIndex = 1;


        private DTElement _dtElement;
        /// <summary>
        /// The setter stores the element before loading, because LoadElementProperties reads most
        /// values from _dtElement rather than from its argument; assigning null stores null and
        /// leaves the controls as they were.
        /// </summary>
        public DTElement DTElement
        {
            get { return _dtElement; }
            set
            {
                _dtElement = value;
                LoadElementProperties(_dtElement);
                logicalElement = value;
            }
        }

        /// <summary>
        /// List positions are the combo box indices: the constructor fills the combo in this order,
        /// loading looks up the position of the element's DTType, and saving indexes back into this
        /// list by SelectedIndex.
        /// </summary>
        private readonly List<KeyValuePair<DTType, string>> _dtTypeItems = new List<KeyValuePair<DTType, string>>
        {
            new KeyValuePair<DTType, string>(DTType.Work, Resources.cmbBxDTType_Operating),
            new KeyValuePair<DTType, string>(DTType.Back, Resources.cmbBxDTType_Return),
        };

        private bool _readOnly;
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                UpdateOperationsEnabled();
            }
        }

        public IEnumerable<Melrevio.CZGLib.CZG.Protects.ICzgProtect> Protects { get; set; }
        public IEnumerable<CzgProtectGroup> ProtectGroups { get; set; }
    
        public DTElementPropertiesForm()
            : base(1, -1)
        {
            InitializeComponent();

            DataGridViewOutputs = dataGridViewOutputs;
            DataGridViewInputs = dataGridViewInputs;

            // The designer fills the combo with resource strings; these are replaced by the
            // _dtTypeItems values so that indices match the list.
            cmbBxDTType.Items.Clear();
            cmbBxDTType.Items.AddRange(_dtTypeItems.Select(item => item.Value).Cast<object>().ToArray());
            
            // ReadOnly is still false here, so the form starts editable.
            UpdateOperationsEnabled();
        }

        private void UpdateOperationsEnabled()
        {
            var readonlyFlag = ReadOnly;

            textBoxName.ReadOnly = readonlyFlag;
            // ComboBox has no ReadOnly property, so it is disabled instead.
            cmbBxDTType.Enabled = !readonlyFlag;
            textBoxUstavka.ReadOnly = readonlyFlag;

            dataGridViewInputs.ReadOnly= ReadOnly;
            dataGridViewOutputs.ReadOnly = ReadOnly;
        }

        private void LoadElementProperties(DTElement dtElement)
        {
            if (dtElement == null)
                return;

            textBoxName.Text = _dtElement.Name;

            // Fixed-point format, e.g. precision 4 gives "F4", and 1.5 shows as 1.5000 in the
            // current culture.
            textBoxUstavka.Text = _dtElement.Ustavka.ToString(@"F" + GetPrecision());

            cmbBxDTType.SelectedIndex = _dtTypeItems.Select(item => item.Key).ToList().IndexOf(_dtElement.DTType);

            // Each grid is set to exactly one row, for connector 0; its label is read through a
            // PrimConnector cast.
            dataGridViewInputs.RowCount = 1;
            dataGridViewInputs[InputNumberIndex, 0].Value = dtElement.Inputs[0].InOutNumber;
            dataGridViewInputs[InputLabelIndex, 0].Value = ((PrimConnector)dtElement.Inputs[0]).Label;

            dataGridViewOutputs.RowCount = 1;
            dataGridViewOutputs[OutputNumberIndex, 0].Value = dtElement.Outputs[0].InOutNumber;
            dataGridViewOutputs[OutputLabelIndex, 0].Value = ((PrimConnector)dtElement.Outputs[0]).Label;
            
            logicElementOwningProtectEditor.SetLogicalElement(dtElement);
        }

        private void SaveElementProperties(DTElement dtElement)
        {
            if (dtElement == null)
                return;
            
            dtElement.Name = textBoxName.Text.Trim();
            // Commas become dots and the invariant culture is used, so "0,25" and "0.25" both give
            // 0.25.
            dtElement.Ustavka = Convert.ToDouble(textBoxUstavka.Text.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            dtElement.DTType = _dtTypeItems.Select(item => item.Key).ToList()[cmbBxDTType.SelectedIndex];

            var dtInput = dtElement.Input;
            // Only the label (column 1 of row 0, with null read as an empty string) comes from the
            // grid; the bit number, name and number are passed back unchanged.
            dtInput.UpdateProperties((dataGridViewInputs.Rows[0].Cells[1].Value ?? string.Empty).ToString(),
                                     dtInput.BitNumber,
                                     dtInput.InOutName,
                                     dtInput.InOutNumber,
                                     null,
                                     true);

            var dtOutput = dtElement.Output;
            dtOutput.UpdateProperties((dataGridViewOutputs.Rows[0].Cells[1].Value ?? string.Empty).ToString(),
                                      dtOutput.BitNumber,
                                      dtOutput.InOutName,
                                      dtOutput.InOutNumber,
                                      null,
                                      true);

            logicElementOwningProtectEditor.Commit();
        }

        /// <summary>
        /// buttonOK has DialogResult OK, so the form closes after this handler has saved.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SaveElementProperties(_dtElement);
        }

        private void textBoxUstavka_Validating(object sender, CancelEventArgs e)
        {
            // Accepted input is rewritten at the current precision, e.g. 3.14159 at precision 2
            // becomes 3.14.
            double val;
            // The range is the narrower of the element's actual and default bounds, e.g.
            // MinSettingValue 0.1 with a default of 0 and MaxSettingValue 10 with a default of 5
            // give 0.1 to 5. Without a CzgLogicalElement the range comes from LzgLimit, or is 0
            // when LzgLimit is also null.
            var min = _dtElement.CzgLogicalElement != null 
                ? Math.Max(_dtElement.CzgLogicalElement.MinSettingValue, _dtElement.CzgLogicalElement.MinSettingValueDefault)
                : LzgLimit != null ? LzgLimit.Min : 0;
            var max = _dtElement.CzgLogicalElement != null
                ? Math.Min(_dtElement.CzgLogicalElement.MaxSettingValue, _dtElement.CzgLogicalElement.MaxSettingValueDefault)
                : LzgLimit != null ? LzgLimit.Max : 0;
            // Without LzgLimit and without a CzgLogicalElement, the value is checked against
            // Delay.SettingRange rather than against min and max.
            if (!Utils.TryParseDouble(textBoxUstavka.Text, out val) || (LzgLimit == null && _dtElement.CzgLogicalElement == null ? val.NotInRange(Delay.SettingRange) : val.NotInRange(new RealRange(min, max))))
            {
                e.Cancel = true;
                // Only with LzgLimit does the message name the bounds. On rejection the text is
                // reset to the element's SettingValue, or emptied when there is no
                // CzgLogicalElement, and focus returns to the box.
                var logicErrorStr = LzgLimit != null ? string.Format(Resources.ValueMustBeInRange, min, max) : Resources.ValueNotInRange;
                MessageBox.Show(logicErrorStr, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxUstavka.Text = _dtElement.CzgLogicalElement?.SettingValue.ToString("F" + GetPrecision());
                textBoxUstavka.Focus();
            }
            else textBoxUstavka.Text = val.ToString("F" + GetPrecision());
        }

        /// <summary>
        /// Returns 4 unless LzgLimit has a step strictly between 0 and 1, in which case
        /// Utils.GetDoublePrecision(step) decides; a step of 0, a negative step or a step of 1 or
        /// more keeps 4.
        /// </summary>
        private int GetPrecision()
        {
            var precision = 4;
            if (LzgLimit != null)
            {
                if (LzgLimit.Step < 1 && 
                    LzgLimit.Step > 0)
                {
                    precision = Utils.GetDoublePrecision(LzgLimit.Step);
                }
            }

            return precision;
        }
    }
}
