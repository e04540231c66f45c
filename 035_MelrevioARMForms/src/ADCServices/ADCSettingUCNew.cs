/*
 * Shows one grid row per sensor output of a block, each with a select checkbox and two editable
 * values, rough and precise. The values are float coefficients or 16-bit zero offsets, depending
 * on the mode fixed at construction. Values come in from device byte buffers, from parsed text
 * tables, or as reset defaults. They go out as typed lists or packed bytes. Cell parsing keeps
 * edits in the mode's type, and formatting colours invalid cells and cells that differ from a
 * baseline snapshot taken when a buffer is loaded. The typed getters and setters must match the
 * mode, because every read unboxes the cell value with a direct cast.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.UUtils;

namespace Melrevio.ARMForms.ADCServices
{
    public partial class ADCSettingUCNew : UserControl
    {
        /// <summary>
        /// Chooses the type stored in the rough and precise cells (float for Coeffs, short for
        /// ZeroOffset) and the validation rule that IsValidCellValue applies.
        /// </summary>
        public enum Mode
        {
            Coeffs,
            ZeroOffset
        }

        private readonly Mode _mode;
        /// <summary>
        /// Per-row baselines that CellFormatting compares against to mark changed values; they
        /// start at zero and are filled only by SetADCCoeffs or SetZeroOffsets when modifyFlag is
        /// false.
        /// </summary>
        private readonly float[] _roughVals;
        private readonly float[] _preciceVals;

        public ADCSettingUCNew(string name, Mode mode, CzgSensorBlock2 block, IList<CzgRealChain2> chains)
        {
            InitializeComponent();
            groupBoxADC.Text += name;
            _mode = mode;

            if (_mode == Mode.ZeroOffset)
            {
                // Offsets are whole numbers, so the N4 format from the designer is replaced by N0.
                ColumnPrecise.DefaultCellStyle.Format = "N0";
                ColumnRough.DefaultCellStyle.Format = "N0";
            }

            dataGridViewADC.CancelEdit();
            dataGridViewADC.Rows.Clear();
            foreach (var sensorOutput in block.Outputs)
            {
                var rowIdx = dataGridViewADC.Rows.Add();
                var row = dataGridViewADC.Rows[rowIdx];
                row.Cells[ColumnCheck.Index].Value = true;
                // The label is 1-based and two digits, so the first output, if named "T", is shown
                // as "01 T".
                row.Cells[ColumnNo.Index].Value = string.Format("{0:d2} {1}", rowIdx + 1, sensorOutput.Name);
                // The initial cell type must match the mode, because GetCoeffs, GetOffsets and the
                // Set methods unbox with direct casts; a float in a ZeroOffset cell would make the
                // (short) cast throw.
                if (_mode == Mode.Coeffs)
                {
                    row.Cells[ColumnRough.Index].Value = 0.0f;
                    row.Cells[ColumnPrecise.Index].Value = 0.0f;
                }
                else
                {
                    row.Cells[ColumnRough.Index].Value = (short) 0;
                    row.Cells[ColumnPrecise.Index].Value = (short) 0;
                }

                // The first chain whose SensorOutput equals this output wins; the row Tag keeps
                // that chain, or null when there is none.
                CzgRealChain2 rchain = chains.FirstOrDefault(c => c.SensorOutput == sensorOutput);
                row.Tag = rchain;
                // Rows without a chain start unchecked and locked; the select-all and select-none
                // buttons skip read-only rows, so these rows stay unchecked.
                if (rchain == null)
                {
                    row.Cells[ColumnCheck.Index].Value = false;
                    row.ReadOnly = true;
                    row.DefaultCellStyle.BackColor = SystemColors.Control;
                }
                else
                {
                    // The cast assumes the chain's output is a CzgSensorOutput2; only the rough
                    // cell is locked when no rough channel exists.
                    if (!((CzgSensorOutput2) rchain.SensorOutput).RoughAdcChannelExists)
                    {
                        row.Cells[ColumnRough.Index].ReadOnly = true;
                        row.Cells[ColumnRough.Index].Style.BackColor = SystemColors.Control;
                    }
                }
            }

            // The arrays are created after all rows are added, so their length equals RowCount and
            // row indexes can address them directly.
            _roughVals = new float[dataGridViewADC.RowCount];
            _preciceVals = new float[dataGridViewADC.RowCount];
        }

        /// <summary>
        /// Returns rough then precise for each row, in row order, giving 2 × RowCount values; this
        /// works only in Coeffs mode, where the cells hold floats.
        /// </summary>
        public List<float> GetCoeffs()
        {
            var coeffs = new List<float>();
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                coeffs.Add((float) row.Cells[ColumnRough.Index].Value);
                coeffs.Add((float) row.Cells[ColumnPrecise.Index].Value);
            }
            return coeffs;
        }

        /// <summary>
        /// Same pairing as GetCoeffs, for ZeroOffset mode, where the cells hold shorts.
        /// </summary>
        public List<short> GetOffsets()
        {
            var coeffs = new List<short>();
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                coeffs.Add((short)row.Cells[ColumnRough.Index].Value);
                coeffs.Add((short)row.Cells[ColumnPrecise.Index].Value);
            }
            return coeffs;
        }

        /// <summary>
        /// In Coeffs mode the text must parse and satisfy |value| ≤ 1, so 0.5 passes and 1.2 fails.
        /// In ZeroOffset mode it must fit Int16, so "40000" fails. On failure fval is 0.
        /// </summary>
        private bool IsValidCellValue(object val, out float fval)
        {
            if (_mode == Mode.Coeffs)
            {
                fval = 0.0f;
                return val != null && Utils.TryParseFloat(val.ToString(), out fval) && Math.Abs(fval) <= 1.0f;
            }
            else
            {
                short sval = 0;
                var ret = val != null && Int16.TryParse(val.ToString(), out sval);
                fval = sval;
                return ret;
            }
        }

        private void dataGridViewADC_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the rough and precise cells of data rows are styled; header cells have row
            // index -1.
            if (e.RowIndex < 0 || e.ColumnIndex != ColumnRough.Index && e.ColumnIndex != ColumnPrecise.Index)
                return;

            float val;
            var isValid = IsValidCellValue(e.Value, out val);
            var isUpdated = false;
            // Changes from the baseline count only above 0.0001, so a baseline of 0.25 shown as
            // 0.26 is flagged, while any integer change to an offset is flagged.
            if (e.Value != null)
                isUpdated = (e.ColumnIndex == ColumnRough.Index
                                 ? Math.Abs(val - _roughVals[e.RowIndex]) > 0.0001
                                 : Math.Abs(val - _preciceVals[e.RowIndex]) > 0.0001);

            // Read-only cells get a grey background, invalid cells a red background with yellow
            // text, valid changed cells red text, and other valid cells black text.
            e.CellStyle.BackColor = dataGridViewADC.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly
                                ? SystemColors.Control
                                : isValid ? Color.White : Color.Red;
            e.CellStyle.ForeColor = isValid
                            ? isUpdated ? Color.Red : Color.Black
                            : Color.Yellow;
        }

        /// <summary>
        /// Checks both value cells of every row, including locked rows and rows without a chain; an
        /// empty grid counts as valid.
        /// </summary>
        public bool IsValid()
        {
            float val;
            for (int i = 0; i < dataGridViewADC.RowCount; i++)
            {
                if (!IsValidCellValue(dataGridViewADC.Rows[i].Cells[ColumnRough.Index].Value, out val) ||
                    !IsValidCellValue(dataGridViewADC.Rows[i].Cells[ColumnPrecise.Index].Value, out val))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Converts typed text back into the mode's type, so edited cells keep holding float or
        /// short. The ±1 coefficient limit is not enforced here; it shows only through colouring
        /// and IsValid.
        /// </summary>
        private void dataGridViewADC_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != ColumnPrecise.Index && e.ColumnIndex != ColumnRough.Index)
                return;
            double val = 0;
            if (_mode == Mode.Coeffs)
            {
                e.ParsingApplied = Utils.TryParseDouble(e.Value.ToString(), out val);
                e.Value = (float)val;
            } else
            {
                short sval;
                e.ParsingApplied = Int16.TryParse(e.Value.ToString(), out sval);
                e.Value = sval;
            }
        }

        private void dataGridViewADC_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits of the rough or precise columns are forwarded, so toggling a checkbox
            // raises no CellEndEdit event.
            if (e.RowIndex < 0 || e.ColumnIndex != ColumnPrecise.Index && e.ColumnIndex != ColumnRough.Index) return;

            OnCellEndEdit(e);
        }

        /// <summary>
        /// Вызывается при загрузке файла коэффициентов ЦАП
        /// для установки полученных значений в датагрид
        /// coefADC - прочитанные данные из инишки
        /// adcnumber - порядковый номер ЦАП (сенсора)
        /// </summary>
        public bool LoadADCCoeffs(List<List<string>> coefADC, int adcnumber)
        {
            // The first pass only validates, so a short or malformed table returns false and
            // leaves the grid untouched. Each grid row uses two consecutive table rows, rough then
            // precise, at column adcnumber; grid row 2 reads table rows 4 and 5. Numbers use
            // invariant culture, so the decimal separator is a dot.
            var ind = 0;
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                double valr;
                if (
                    !(coefADC.Count > ind && coefADC[ind].Count > adcnumber &&
                      Double.TryParse(coefADC[ind++][adcnumber], NumberStyles.Any,
                                      CultureInfo.InvariantCulture.NumberFormat, out valr)))
                    return false;

                if (
                    !(coefADC.Count > ind && coefADC[ind].Count > adcnumber &&
                      Double.TryParse(coefADC[ind++][adcnumber], NumberStyles.Any,
                                      CultureInfo.InvariantCulture.NumberFormat, out valr)))
                    return false;
            }

            // The second pass re-parses values already known to succeed and narrows them to float;
            // baselines are not changed, so loaded values that differ from them show in red.
            ind = 0;
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                double val;
                Double.TryParse(coefADC[ind++][adcnumber], NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                out val);
                row.Cells[ColumnRough.Index].Value = (float)val;

                Double.TryParse(coefADC[ind++][adcnumber], NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                out val);
                row.Cells[ColumnPrecise.Index].Value = (float) val;
            }
            return true;
        }

        /// <summary>
        /// Uses the same two-pass, two-rows-per-grid-row layout as LoadADCCoeffs, parsing Int32.
        /// The values are then narrowed with a (short) cast and are not rejected when they fall
        /// outside the short range.
        /// </summary>
        public bool LoadZeroOffsets(List<List<string>> coefADC, int adcnumber)
        {
            var ind = 0;
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                int valr;
                if (
                    !(coefADC.Count > ind && coefADC[ind].Count > adcnumber &&
                      Int32.TryParse(coefADC[ind++][adcnumber], NumberStyles.Any,
                                      CultureInfo.InvariantCulture.NumberFormat, out valr)))
                    return false;

                if (
                    !(coefADC.Count > ind && coefADC[ind].Count > adcnumber &&
                      Int32.TryParse(coefADC[ind++][adcnumber], NumberStyles.Any,
                                      CultureInfo.InvariantCulture.NumberFormat, out valr)))
                    return false;
            }

            ind = 0;
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                int val;
                Int32.TryParse(coefADC[ind++][adcnumber], NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                out val);
                row.Cells[ColumnRough.Index].Value = (short)val;

                Int32.TryParse(coefADC[ind++][adcnumber], NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                out val);
                row.Cells[ColumnPrecise.Index].Value = (short) val;
            }
            return true;
        }

        /// <summary>
        /// The buffer holds n rough floats followed by n precise floats, 4 bytes each; row i reads
        /// offsets 4i and 4(n+i). With n = 8, row 2 reads bytes 8 and 40. The buffer needs at least
        /// (n + RowCount) × 4 bytes, or BitConverter throws.
        /// </summary>
        public void SetADCCoeffs(byte[] data, int n, bool modifyFlag)
        {
            for (int i = 0; i < dataGridViewADC.RowCount; i++)
            {
                dataGridViewADC.Rows[i].Cells[ColumnRough.Index].Value = BitConverter.ToSingle(data, i << 2);
                dataGridViewADC.Rows[i].Cells[ColumnPrecise.Index].Value = BitConverter.ToSingle(data, (n + i) * 4);
                if (!modifyFlag)
                {
                    _roughVals[i] = (float) dataGridViewADC.Rows[i].Cells[ColumnRough.Index].Value;
                    _preciceVals[i] = (float) dataGridViewADC.Rows[i].Cells[ColumnPrecise.Index].Value;
                }
            }
            // Repaints so CellFormatting runs again against the new values and baselines.
            dataGridViewADC.Invalidate();
        }

        public void ResetADCCoeffs()
        {
            for (int i = 0; i < dataGridViewADC.RowCount; i++)
            {
                // 1.0 is at the edge of the valid coefficient range; baselines are left as they
                // were, so the reset values show as changed.
                dataGridViewADC.Rows[i].Cells[ColumnRough.Index].Value = 1.0f;
                dataGridViewADC.Rows[i].Cells[ColumnPrecise.Index].Value = 1.0f;
            }
            dataGridViewADC.Invalidate();
        }

        /// <summary>
        /// Same layout as SetADCCoeffs with 2-byte shorts: row i reads offsets 2i and 2(n+i).
        /// Baselines store these shorts widened to float.
        /// </summary>
        public void SetZeroOffsets(byte[] data, int n, bool modifyFlag)
        {
            for (int i = 0; i < dataGridViewADC.RowCount; i++)
            {
                dataGridViewADC.Rows[i].Cells[ColumnRough.Index].Value = BitConverter.ToInt16(data, i << 1);
                dataGridViewADC.Rows[i].Cells[ColumnPrecise.Index].Value = BitConverter.ToInt16(data, (n + i) << 1);
                if (!modifyFlag)
                {
                    _roughVals[i] = (short) dataGridViewADC.Rows[i].Cells[ColumnRough.Index].Value;
                    _preciceVals[i] = (short) dataGridViewADC.Rows[i].Cells[ColumnPrecise.Index].Value;
                }
            }
            dataGridViewADC.Invalidate();
        }

        public void ResetZeroOffsets()
        {
            for (int i = 0; i < dataGridViewADC.RowCount; i++)
            {
                dataGridViewADC.Rows[i].Cells[ColumnRough.Index].Value = (short)0;
                dataGridViewADC.Rows[i].Cells[ColumnPrecise.Index].Value = (short)0;
            }
            dataGridViewADC.Invalidate();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Commits any cell being edited before the checkboxes are overwritten.
            dataGridViewADC.EndEdit();
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                if (!row.ReadOnly)
                    row.Cells[ColumnCheck.Index].Value = true;
            }
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            dataGridViewADC.EndEdit();
            foreach (DataGridViewRow row in dataGridViewADC.Rows)
            {
                if (!row.ReadOnly)
                    row.Cells[ColumnCheck.Index].Value = false;
            }
        }

        /// <summary>
        /// Relies on every checkbox cell holding a non-null value, which the constructor sets for
        /// each row.
        /// </summary>
        public int GetSelectedCount()
        {
            dataGridViewADC.EndEdit();
            var cnt = 0;
            for (var i = 0; i < dataGridViewADC.RowCount; i++)
            {
                if (dataGridViewADC.Rows[i].Cells[ColumnCheck.Index].Value.Equals(true))
                    cnt++;
            }
            return cnt;
        }

        /// <summary>
        /// Emits 4 bytes per checked row, the block index then the row index, each as Int16. With
        /// blockIndex 3 and rows 0 and 5 checked, the result is (3,0),(3,5). Rows without a chain
        /// are skipped only in Coeffs mode.
        /// </summary>
        public List<byte> GetSelectedList(int blockIndex)
        {
            var list = new List<byte>();
            for (var i = 0; i < dataGridViewADC.RowCount; i++)
            {
                if (!dataGridViewADC.Rows[i].Cells[ColumnCheck.Index].Value.Equals(true)) continue;
                if (_mode == Mode.Coeffs && dataGridViewADC.Rows[i].Tag == null) continue;
                list.AddRange(BitConverter.GetBytes((Int16) blockIndex));
                list.AddRange(BitConverter.GetBytes((Int16) i));
            }
            return list;
        }

        public List<CzgRealChain2> GetSelectedChains()
        {
            var list = new List<CzgRealChain2>();
            for (var i = 0; i < dataGridViewADC.RowCount; i++)
            {
                // Rows without a chain are skipped even if checked; the result follows row order.
                if (dataGridViewADC.Rows[i].Tag == null) continue;
                if (dataGridViewADC.Rows[i].Cells[ColumnCheck.Index].Value.Equals(true))
                    list.Add((CzgRealChain2)dataGridViewADC.Rows[i].Tag);
            }
            return list;
        }

        /// <summary>
        /// Appends n values from a single column: precice is added to ColumnRough's index, so 0
        /// selects rough and 1 precise, given the column order set in the designer. Indexes past
        /// RowCount are padded with zero. Calls with 0 and then 1 build the n-then-n layout that
        /// the Set methods read.
        /// </summary>
        public void AddValuesToList(List<byte> lst, int n, int precice)
        {
            for (int i = 0; i < n; i++)
            {
                if (_mode == Mode.ZeroOffset)
                {
                    short val = 0;
                    if (i < dataGridViewADC.RowCount)
                        val = (short)dataGridViewADC.Rows[i].Cells[ColumnRough.Index + precice].Value;
                    lst.AddRange(BitConverter.GetBytes(val));
                }
                else
                {
                    float val = 0.0f;
                    if (i < dataGridViewADC.RowCount)
                        val = (float)dataGridViewADC.Rows[i].Cells[ColumnRough.Index + precice].Value;
                    lst.AddRange(BitConverter.GetBytes(val));
                }
            }
        }

        /// <summary>
        /// Raised after a rough or precise cell finishes editing; the args passed on are the grid's
        /// DataGridViewCellEventArgs.
        /// </summary>
        public event EventHandler CellEndEdit;

        protected virtual void OnCellEndEdit(EventArgs args)
        {
            if (CellEndEdit != null)
                CellEndEdit(this, args);
        }
    }
}
