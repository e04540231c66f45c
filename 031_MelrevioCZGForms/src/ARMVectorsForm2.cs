/*
 * Shows each chain of CZGConfig.ChainList as a grid row, with a painted name column and editable
 * nominal, transformation and sample-multiplier columns; each row's Tag holds its CzgChain2. The
 * view is filled during initialization and rebuilt after each applied edit. An edit goes through
 * the validation, parsing and end-of-edit handlers. Nominal and transformation are written to the
 * chain's ChainGroup, and the multiplier replaces the second operand of a calculated chain's
 * function. The multiplier cell is editable only for calculated chains whose function index is 8;
 * every other row gets a read-only grey cell.
 */
using System;
using System.Windows.Forms;
using Melrevio.Common;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    public partial class ARMVectorsForm2 : CzgDocumentView2
    {
        /// <summary>
        /// Column positions matching InitializeComponent. Column 0 carries no value and is drawn in
        /// CellPainting.
        /// </summary>
        private const int VectorName_ColIndex = 0;
        private const int VectorNominal_ColIndex = 1;
        private const int VectorTransformation_ColIndex = 2;
        private const int VectorSampleMul_ColIndex = 3;

        public ARMVectorsForm2()
        {
            InitializeComponent();
            
            // Typed as double so values display with the N4 format and CellEndEdit can cast them
            // to double.
            dtGrdVectors.Columns[1].ValueType = typeof(double);
            dtGrdVectors.Columns[2].ValueType = typeof(double);
            dtGrdVectors.Columns[3].ValueType = typeof(double);
        }

        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            UpdateVectorsView();
        }

        /// <summary>
        /// This form subscribes to no list events. CellEndEdit calls this after each applied change
        /// so every row is re-read from its chain.
        /// </summary>
        private void UpdateVectorsView()
        {
            dtGrdVectors.RowCount = CZGConfig.ChainList.Count;

            for (int i = 0; i < CZGConfig.ChainList.Count; i++)
            {
                CzgChain2 снp2 = CZGConfig.ChainList[i];
                dtGrdVectors.Rows[i].Tag = снp2;
                dtGrdVectors[VectorNominal_ColIndex, i].Value = снp2.Nominal;
                dtGrdVectors[VectorTransformation_ColIndex, i].Value = снp2.Transformation;
                // The multiplier is read from operand 1 of the chain's function. It is filled only
                // for calculated chains with function index 8.
                if (снp2 is CzgCalculatedChain2 && ((CzgCalculatedChain2)снp2).Function.LzgFunction.Index == 8) // Id Типовой функции с коэффициентом дискретизации
                    dtGrdVectors[VectorSampleMul_ColIndex, i].Value = (double)((CzgCalculatedChain2)снp2).Function.Operands[1].Value;
                else
                {
                    // Rows without a multiplier get a locked, greyed cell. CellValidating skips
                    // read-only cells in this column.
                    dtGrdVectors[VectorSampleMul_ColIndex, i].ReadOnly = true;
                    dtGrdVectors[VectorSampleMul_ColIndex, i].Style.BackColor = SystemColors.Control;
                }
            }

            // Repaints the name cells, whose text comes from the Tags rather than from cell
            // values.
            dtGrdVectors.InvalidateColumn(VectorName_ColIndex);
        }

        private static string GetVectorTitle(CzgChain2 сzgChain2)
        {
            // Index is zero-based. For example, Index 0 gives "1:" padded to five characters, then
            // the group name and the chain name. Sensor inputs A and B append ", A" or ", B"; any
            // other input type appends nothing.
            string title = string.Format(CultureInfo.CurrentCulture, "{0, -5} {1} {2}", (сzgChain2.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", сzgChain2.ChainGroup.Name, сzgChain2.Name);
            switch (сzgChain2.SensorInputType)
            {
                case SensorInputType.InputA:
                    title += string.Format(CultureInfo.CurrentCulture, ", {0}", "A");
                    break;
                case SensorInputType.InputB:
                    title += string.Format(CultureInfo.CurrentCulture, ", {0}", "B");
                    break;
            }

            return title;
        }
        // 2012.04.30: отрисовка с добавлением изображении входа сигнала
        private void dtGrdVectors_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (e.ColumnIndex == VectorName_ColIndex && e.RowIndex >= 0)
            { 
                if (grid != null)
                {
                    CzgChain2 vector = (CzgChain2) grid.Rows[e.RowIndex].Tag;
                    Color backColor = e.CellStyle.BackColor;
                    Color foreColor = e.CellStyle.ForeColor;

                    // Unselected names are colored by chain group type, and types not listed keep
                    // the style's ForeColor. Selected cells take the selection colors.
                    if ((e.State & DataGridViewElementStates.Selected) != DataGridViewElementStates.Selected)
                    {
                        switch (vector.ChainGroup.ChainType)
                        {
                            case CzgChainType2.InputU: foreColor = Color.Red; break;
                            case CzgChainType2.InputI: foreColor = Color.Blue; break;
                            case CzgChainType2.InputDiscrete: foreColor = Color.Green; break;
                            case CzgChainType2.CalculatedVector: foreColor = Color.Black; break;
                        }
                    }
                    else
                    {
                        foreColor = e.CellStyle.SelectionForeColor;
                        backColor = e.CellStyle.SelectionBackColor;
                    }

                    DataGridViewPainter.DrawCell(e.Graphics, e.CellBounds, backColor, grid.GridColor, true);

                    // Alternates between the two images by enum value: 1 gives 0, 2 gives 1, and 3
                    // gives 0.
                    int imgIndex = ((int) vector.ChainGroup.ChainType - 1)%2;

                    // Vertically centered. For example, a 22-pixel cell and a 16-pixel image give
                    // an offset of (21 - 16) / 2 = 2.
                    e.Graphics.DrawImage(imageList1.Images[imgIndex], e.CellBounds.Left,
                                         e.CellBounds.Top + (e.CellBounds.Height - 1 - imageList1.ImageSize.Height)/2);

                    DataGridViewPainter.DrawStringInCell(GetVectorTitle(vector), e.Graphics, e.CellBounds, e.CellStyle.Font, foreColor, 16);
                    
                }
                // Set even when the sender is not a DataGridView, so default painting never runs
                // for name cells.
                e.Handled = true;
            }
        }

        // 2012.04.30: проверка корректности для введенного значения при потере фокуса ячейкой таблицы
        private void dtGrdVectors_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {

            // The multiplier column is checked only where the cell is editable, which matches the
            // rows UpdateVectorsView leaves unlocked.
            if (e.RowIndex >= 0 && (e.ColumnIndex == VectorNominal_ColIndex
                || e.ColumnIndex == VectorTransformation_ColIndex
                || (e.ColumnIndex == VectorSampleMul_ColIndex && !dtGrdVectors.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)))
            {
                string err = string.Empty;
                double val;
                // Text that is not a number is rejected outright. Otherwise the multiplier must
                // lie in -1 to 1 inclusive: for example, 1.5 fails, while -0.5 passes and also
                // skips the negative check below.
                if (DataParser.TryParseDouble(e.FormattedValue.ToString(), out val))
                {
                    if (e.ColumnIndex == VectorSampleMul_ColIndex)
                    {
                        if (val < -1 || val > 1)
                            err = Resources.ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение__выход_из_диапазона___1_0__1_0__;
                                
                    }
                    // The nominal is checked against the sensor's own input range from the row's
                    // chain. The negative check in the else branch covers transformation
                    // values, which have no upper limit here.
                    if (string.IsNullOrEmpty(err) && e.ColumnIndex == VectorNominal_ColIndex)
                    {
                        // The chain comes from the row Tag. If it cannot be obtained, the nominal
                        // range check is skipped.
                        var chain = (CzgChain2)(sender as DataGridView)?.Rows[e.RowIndex].Tag;
                        if (chain != null && (val < chain.SensorMinInputValue || val > chain.SensorMaxInputValue))
                            err = string.Format(
                                Resources.ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение_номинал_должен_быть_не_меньше_0_05_и_не_больше_40_номинала_датчика__0___1___,
                                        chain.SensorMinInputValue, chain.SensorMaxInputValue);
                    }
                    else if (val < 0 && e.ColumnIndex != VectorSampleMul_ColIndex)
                        err = Resources.ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_отрицательное_число_;
                }
                else
                {
                    err = Resources.ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_не_число_;
                }

                // On any error the edit is discarded so the cell shows its previous value, and
                // e.Cancel stays false so focus can move on. The message is shown after that.
                if (!string.IsNullOrEmpty(err))
                {
                    dtGrdVectors.CancelEdit(); 
                    // 2012.06.22: добавить значения "Повторите_ввод."
                    Common.Common.ShowError(err + Resources.ARMVectorsForm2_dtGrdVectors_CellValidating__Повторите_ввод_);
                }
            }
        }

        // 2012.04.30: заполнение содержимого вектора при его изменении
        private void dtGrdVectors_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                var grid = sender as DataGridView;
                if (grid != null)
                {
                    var chain = (CzgChain2)grid.Rows[e.RowIndex].Tag;

                    switch (e.ColumnIndex)
                    {
                        case VectorNominal_ColIndex:
                            // Written to the chain group rather than to the chain itself. The
                            // whole view is then rebuilt so every row is re-read.
                            chain.ChainGroup.Nominal = (double)grid[e.ColumnIndex, e.RowIndex].Value;
                            UpdateVectorsView();
                            break;
                        case VectorTransformation_ColIndex:
                            chain.ChainGroup.Transformation = (double)grid[e.ColumnIndex, e.RowIndex].Value;
                            UpdateVectorsView();
                            break;
                        case VectorSampleMul_ColIndex:
                            // Only calculated chains with function index 8 take a multiplier. The
                            // new value replaces operand 1 as a double parameter; on any other row
                            // the edit has no effect.
                            if (chain is CzgCalculatedChain2 && ((CzgCalculatedChain2)chain).Function.LzgFunction.Index == 8) // id Типовой функции с коэффициентом дискретизации
                            {
                                ((CzgCalculatedChain2)chain).Function.SetOperand(1, new CzgChainFunctionOperand2(ChainFunctionOperandType.ParameterDouble, (double)grid[e.ColumnIndex, e.RowIndex].Value));
                                UpdateVectorsView();
                            }
                            break;
                    }
                }
            }
        }

        // 2012.04.30: разбор содержимого ячейки и преобразование ее текстового представления в требуемое значение double
        private void dtGrdVectors_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Also covers the multiplier column. ParsingApplied makes the grid keep the double
            // from DataParser instead of using its own conversion.
            if (e.RowIndex >= 0 && (e.ColumnIndex == VectorNominal_ColIndex || e.ColumnIndex == VectorTransformation_ColIndex || e.ColumnIndex == VectorSampleMul_ColIndex))
            {
                e.Value = DataParser.ParseDouble(e.Value.ToString());
                e.ParsingApplied = true;
            }
        }
    }
}
