/*
 * Shows the rough and precise ADC channel coefficients of one analog input block in a three-column
 * grid, one row per sensor output, and keeps them in step with the model. Assigning Block rebuilds
 * the rows, tagging each with its output and filling values either from the terminal's backup
 * arrays or from the outputs themselves. Grid edits are parsed, coloured by range and written back
 * to the output with the same row index, while SetChannellValue, LoadADCCoeffs and Reset push
 * values in from outside. Rows, Block.Outputs and the flat list from GetCoeffs share one order,
 * and the index-based lookups depend on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMForms.Properties;
using Melrevio.UUtils;
using Melrevio.CZGLib.CZG;

namespace Melrevio.ARMForms.Forms2
{
	/// <summary>
	/// Класс управляющий представлением настроек АЦП
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public partial class ADCSettingUC : UserControl
	{
		/// <summary>
		/// Block whose outputs the rows mirror; null leaves the grid empty.
		/// </summary>
		private CzgSensorBlock2 _block;
		/// <summary>
		/// Supplies the ADCCalculated flag and the backup coefficient arrays that InitializeUC
		/// reads.
		/// </summary>
		private readonly Terminal _terminal;
		/// <summary>
		/// конструктор класса
		/// </summary>
		/// <param name="index">номер ADC ввода</param>
		/// <param name="name">Имя аналоговой платы, ид платы в группе</param>
		/// <param name="terminal">терминал</param>
		public ADCSettingUC(int index, String name, Terminal terminal)
		{
			InitializeComponent();
			// Appends the one-based input number and the bracketed name to the designer title, so
			// index 0 and name A add " 1[A]".
			groupBoxADC.Text += string.Format(" {0}{1}", index + 1, string.Format("[{0}]", name));
			_terminal = terminal;
			
		}
		/// <summary>
		/// Свойство связи с объектом модели
		/// </summary>
		public CzgSensorBlock2 Block
		{
			get { return _block; }
			set
			{
				// Reassigning the same block returns early, so a pending edit is not cancelled by
				// a needless rebuild; assigning null clears the rows.
				if(_block == value)
					return;
			    _block = value;
			    InitializeUC(_block);
			}
		}

        /// <summary>
        /// Отображение значений выбранного АЦП
        /// </summary>
        public void SetChannellValue(int sensorOutputIndex, double rought, double precise, ref String errMsg)
		{
            // Looks for the row tagged with the output whose Index equals sensorOutputIndex;
            // untagged rows are skipped and only the first match is updated.
            foreach (DataGridViewRow graph in dataGridViewADC.Rows)
            {
                CzgSensorOutput2 output = graph.Tag as CzgSensorOutput2;
                if (output == null) continue;
                if (output.Index == sensorOutputIndex)
                {
                    // For filter outputs the rough cell keeps its old value on screen, though the
                    // model still receives the new rough value below.
                    if (output.LzgSensorOutput.Parameters.IsFilter == false)
                    {
                        graph.Cells[ColumnRough.Index].Value = rought;
                        // Values above 1 are drawn yellow on red and all others red on white; the
                        // precise cell follows the same rule.
                        graph.Cells[ColumnRough.Index].Style.ForeColor = rought > 1 ? System.Drawing.Color.Yellow : System.Drawing.Color.Red;
                        graph.Cells[ColumnRough.Index].Style.BackColor = rought > 1 ? System.Drawing.Color.Red : System.Drawing.Color.White;
                    }
                    graph.Cells[ColumnPrecise.Index].Value = precise;
                    graph.Cells[ColumnPrecise.Index].Style.ForeColor = precise > 1 ? System.Drawing.Color.Yellow : System.Drawing.Color.Red;
                    graph.Cells[ColumnPrecise.Index].Style.BackColor = precise > 1 ? System.Drawing.Color.Red : System.Drawing.Color.White;

                    output.PreciseAdcChannelCoeff = precise;
                    output.RoughAdcChannelCoeff = rought;

                    // Checks the result against a limit that depends on the input kind. Filter
                    // outputs need rough at least 0.5 and precise at most 0.5. Relay inputs need
                    // both at least 0.8, and sampling inputs need both at least 0.9. A relay
                    // output measured at 0.75 rough therefore sets errMsg. The method only assigns
                    // errMsg here and never clears it, so a message from an earlier call survives.
                    if ((output.LzgSensorOutput.Parameters.IsFilter && (rought < 0.5 || precise > 0.5)) ||
                        (output.LzgSensorOutput.Parameters.InputType == SensorInputType.Relay && (rought < 0.8 || precise < 0.8)) ||
                        (output.LzgSensorOutput.Parameters.InputType == SensorInputType.Sampling && (rought < 0.9 || precise < 0.9)))
                        errMsg = Resources.ADCSettingUC_SetChannellValue_Err2;
                    break;
                }
            }
		}

		/// <summary>
		/// Сохранения значения выбранного АЦП
		/// </summary>
		public void SaveSettings()
		{
            foreach (DataGridViewRow graph in dataGridViewADC.Rows)
            {
                CzgSensorOutput2 output = graph.Tag as CzgSensorOutput2;
                if (output == null)
                    continue;

                output.RoughAdcChannelCoeff = Convert.ToDouble(graph.Cells[ColumnRough.Index].Value);
                output.PreciseAdcChannelCoeff = Convert.ToDouble(graph.Cells[ColumnPrecise.Index].Value);
            }
		}

        /// <summary>
        /// Возвращает варианты калибровки выбранного АЦП
        /// </summary>
        /// <returns>варианты калибровки</returns>
        public List<double> GetCoeffs()
        {
            // Builds a flat list with two entries per row, rough then precise, in row order; three
            // rows give six values, the same layout LoadADCCoeffs reads.
            List<double> result = new List<double>();

            foreach (DataGridViewRow graph in dataGridViewADC.Rows)
            {
                result.Add(Convert.ToDouble(graph.Cells[ColumnRough.Index].Value));
                result.Add(Convert.ToDouble(graph.Cells[ColumnPrecise.Index].Value));
            }
            
            return result;
        }
	
		
		/// <summary>
		/// Внутренняя инициализация элемента
		/// </summary>
		/// <param name="block">блок датчиков</param>
		private void InitializeUC(CzgSensorBlock2 block)
		{
            // Cancelling first keeps a pending cell edit from being committed into rows that are
            // about to be removed.
            dataGridViewADC.CancelEdit();
            dataGridViewADC.Rows.Clear();
			if(block == null)
				return;
		    int k = 0;
            // Position of this block among the owner's analog input module blocks; it selects the
            // first index of the terminal's backup arrays.
            int j = block.Owner.GetBlocksOfType(Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_AnalogInput).ToList().IndexOf(block);
			foreach(CzgSensorOutput2 czgSensorBlock2 in block.Outputs)
			{
				int newRowIndex = dataGridViewADC.Rows.Add();
				DataGridViewRow row = dataGridViewADC.Rows[newRowIndex];
				row.Cells[ColumnNo.Index].Value = newRowIndex + 1;
                // k advances only in this branch, pairing the n-th output with backup entry
                // [j][n].
                if (_terminal.ADCCalculated)
                {
                    row.Cells[ColumnRough.Index].Value = _terminal.RoughAdcChannelCoeffBakup[j][k];
                    row.Cells[ColumnPrecise.Index].Value = _terminal.PreciseAdcChannelCoeffBakup[j][k++];
                }
                else
                {
                    row.Cells[ColumnRough.Index].Value = czgSensorBlock2.RoughAdcChannelCoeff;
                    row.Cells[ColumnPrecise.Index].Value = czgSensorBlock2.PreciseAdcChannelCoeff;
                }
                // The tag links the row to its output for SetChannellValue and SaveSettings.
                row.Tag = czgSensorBlock2;
			}
		}


		private void dataGridViewADC_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Only the coefficient columns of data rows are styled; header cells have row index
			// -1.
			if ((e.ColumnIndex != ColumnRough.Index && e.ColumnIndex != ColumnPrecise.Index) || e.RowIndex < 0)
				return;
			int tag = e.RowIndex;
		    double value;
			bool success = Utils.TryParseDouble(e.Value.ToString(), out value);
            // Only the upper bound is checked here; ValidateCoefValues rejects negative values.
            if (success && value <= 1)
            {
                e.CellStyle.BackColor = System.Drawing.Color.White;
                e.CellStyle.ForeColor = System.Drawing.Color.Black;
            }

            // The row index doubles as the index into Block.Outputs, which relies on rows having
            // been added in Outputs order. A changed parameter turns the text red, and the next
            // check overrides both colours for unparsable or above-1 values. A changed 0.95
            // therefore shows red on white, while 1.2 shows yellow on red.
            if ((e.ColumnIndex == ColumnRough.Index && Block.Outputs[tag].RoughAdcChannelCoeff_Param.IsChanged) ||
                (e.ColumnIndex == ColumnPrecise.Index && Block.Outputs[tag].PreciseAdcChannelCoeff_Param.IsChanged))
			{
				e.CellStyle.ForeColor = System.Drawing.Color.Red;

			}
            if (!success || value > 1)
            {
                e.CellStyle.BackColor = System.Drawing.Color.Red;
                e.CellStyle.ForeColor = System.Drawing.Color.Yellow;

            }
		}

		private void dataGridViewADC_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			if ((e.ColumnIndex != ColumnPrecise.Index && e.ColumnIndex != ColumnRough.Index) || e.RowIndex < 0)
				return;
		    double value;
			// ParsingApplied reports whether the text was read as a number, and the cell then
			// stores a double instead of the typed string.
			e.ParsingApplied = Utils.TryParseDouble(e.Value.ToString(), out value);
			e.Value = value;
		}

		private void dataGridViewADC_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if ((e.ColumnIndex != ColumnPrecise.Index && e.ColumnIndex != ColumnRough.Index) || e.RowIndex < 0)
				return;
			int currentSensorOutputNumber = e.RowIndex;
		    double value;
			// The case labels are the designer column positions, 1 for ColumnRough and 2 for
			// ColumnPrecise, so inserting a column before them changes which coefficient is
			// written.
			switch (e.ColumnIndex)
			{
				case 1:
				{
					// A cell that does not parse leaves the model value unchanged.
					if (Utils.TryParseDouble(dataGridViewADC.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out value))
						Block.Outputs[currentSensorOutputNumber].RoughAdcChannelCoeff = value;
				}
					break;
				case 2:
				{
					if (Utils.TryParseDouble(dataGridViewADC.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out value))
						Block.Outputs[currentSensorOutputNumber].PreciseAdcChannelCoeff = value;
					break;
				}
			}
		}

        public void Reset()
        {
            // Dropping the current edit first keeps it from being committed over the reset values.
            dataGridViewADC.CancelEdit();

            foreach (DataGridViewRow graph in dataGridViewADC.Rows)
            {
                int index = graph.Index;
                // Every row, and the output at the same index, goes back to 1.0 with default
                // black-on-white cells.
                graph.Cells[ColumnRough.Index].Value = graph.Cells[ColumnPrecise.Index].Value = 1.0;
                graph.Cells[ColumnRough.Index].Style.BackColor = graph.Cells[ColumnPrecise.Index].Style.BackColor = System.Drawing.Color.White;
                graph.Cells[ColumnRough.Index].Style.ForeColor = graph.Cells[ColumnPrecise.Index].Style.ForeColor = System.Drawing.Color.Black;
                Block.Outputs[index].PreciseAdcChannelCoeff = 1.0;
                Block.Outputs[index].RoughAdcChannelCoeff = 1.0;
            }
        }
        /// <summary>
        /// Процедура проверки корректности введенных коэффициентов     
        /// </summary>
        /// <returns>true-значения верны, false-одно или несколько значений не верны</returns>
        public bool ValidateCoefValues()
        {
            bool FIsOk = true;
            // Clearing first means that, after the loop, only the cells failing this pass are
            // selected.
            dataGridViewADC.ClearSelection();
            double value;
            foreach (DataGridViewRow graph in dataGridViewADC.Rows)
            {
                // EditedFormattedValue includes text still being typed, so an uncommitted entry is
                // checked too; the accepted range is 0 to 1 inclusive.
                if (!Utils.TryParseDouble(graph.Cells[ColumnRough.Index].EditedFormattedValue.ToString(), out value) || 
                    (value < 0 || value > 1))
                {
                    graph.Cells[ColumnRough.Index].Selected = true;
                    FIsOk = false;
                }
                if (!Utils.TryParseDouble(graph.Cells[ColumnPrecise.Index].EditedFormattedValue.ToString(), out value) ||
                    (value < 0 || value > 1))
                {
                    graph.Cells[ColumnPrecise.Index].Selected = true;
                    FIsOk = false;
                }
            }
            // The edit is committed only when every cell passes; otherwise the message appears and
            // the edit stays open.
            if (!FIsOk)
            {
                MessageBox.Show(Resources.ADCSettingUC_ValidateCoefValues_Все_коэффициэнты_должны_входить_в_допустимый_диапазон__0___1_, Resources.ADCSettingUC_ValidateCoefValues_Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                dataGridViewADC.EndEdit();
            return FIsOk;
        }

        public bool LoadADCCoeffs(List<List<string>> coefADC, int adcnumber)
        {
            int i = 0;
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                double d;
                // The first pass only checks the input. Each row needs two consecutive entries of
                // coefADC, rough then precise, each with a parsable item at column adcnumber. Bad
                // input therefore returns false before anything is changed.
                if (coefADC.Count <= i || coefADC[i].Count <= adcnumber ||
                    !double.TryParse(coefADC[i++][adcnumber], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out d))
                    return false;
                if (coefADC.Count <= i || coefADC[i].Count <= adcnumber ||
                    !double.TryParse(coefADC[i++][adcnumber], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out d))
                    return false;

            }

            i = 0;
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                // i is even at the top of each pass, so i / 2 is the row index; the third row
                // reads coefADC[4] and coefADC[5] into output 2.
                CzgSensorOutput2 czgSensorOutput2 = _block.Outputs[i / 2];
                double d;
                double.TryParse(coefADC[i++][adcnumber], System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out d);
                // Columns 1 and 2 are ColumnRough and ColumnPrecise; each value goes to both the
                // cell and the output.
                row.Cells[1].Value = czgSensorOutput2.RoughAdcChannelCoeff = d;
                double.TryParse(coefADC[i++][adcnumber], System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out d);
                row.Cells[2].Value = czgSensorOutput2.PreciseAdcChannelCoeff = d;

            }

            return true;
        }

        private void dataGridViewADC_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string formattedValue = e.FormattedValue.ToString();
            // An empty entry cancels the edit, which restores the previous cell value, and shows
            // an error; e.Cancel is not set, so the user can still leave the cell.
            if (string.IsNullOrEmpty(formattedValue))
            {
                dataGridViewADC.CancelEdit();
                Common.Common.ShowError(Resources.NetworkBlockView_textBoxMacAdress_Validating_Неверное_значение);
            }

        }

	}
}
