/*
 * Shows the configuration's vector list in an editable grid: one row per vector, a painted name
 * column, and two numeric columns for nominal and transformation. Rows are rebuilt from
 * CZGConfig.VectorList when the view initializes and whenever a vector is added or removed, and
 * each row's Tag holds its CZGVector. An edited cell passes through the validation, parsing and
 * end-of-edit handlers in that order. The end-of-edit handler writes the value back through the
 * vector's owner, which can also change other vectors of the same nominal group. The list
 * subscriptions made during initialization are removed when the form closes.
 */
using System;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.Common;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.LZG.Units;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;


namespace Melrevio.CZGForms
{
    public partial class ARMVectorsForm : CZGDocumentView
    {
        /// <summary>
        /// Grid column positions, which must match the column order set in InitializeComponent. The
        /// name column holds no value and is drawn entirely in CellPainting.
        /// </summary>
        private const int VectorName_ColIndex = 0;
        private const int VectorNominal_ColIndex = 1;
        private const int VectorTransformation_ColIndex = 2;

        public ARMVectorsForm()
        {
            InitializeComponent();
            // 2012.06.07: делаем этот код, чтобы по умолчанию не генерировалась неправильный ресурсный файл при компиляции (без инвариантного языка)
            ViewName = Melrevio.CZGForms.Properties.Resources.ARMVectorsForm_ARMVectorsForm_Вектора;
            // Typed as double so the grid stores numbers, shown with the N4 format, and
            // CellEndEdit can cast cell values straight to double.
            dtGrdVectors.Columns[1].ValueType = typeof(double);
            dtGrdVectors.Columns[2].ValueType = typeof(double);
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVectors, true); 
        }

        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            // Both handlers are removed again in ARMVectorsForm_FormClosed, so the list stops
            // calling into the form once it is closed.
            this.CZGConfig.VectorList.VectorAdded += this.VectorList_VectorAddedRemoved;
            this.CZGConfig.VectorList.VectorRemoved += this.VectorList_VectorAddedRemoved;
            
            this.UpdateVectorsView();
        }

        private void VectorList_VectorAddedRemoved(object sender, CzgElementEventArgs<CZGVector> e)
        {
            UpdateVectorsView();
        }


        /// <summary>
        /// Rebuilds every row from VectorList so that row i carries the vector at list index i in
        /// its Tag. The painting and editing handlers read the vector from that Tag.
        /// </summary>
        private void UpdateVectorsView()
        {
            // Discards any edit in progress first, because after RowCount changes the row under
            // the editor may hold a different vector.
            dtGrdVectors.CancelEdit(); 
            dtGrdVectors.RowCount = CZGConfig.VectorList.Count;            

            for(int i = 0; i < CZGConfig.VectorList.Count; i++)
            {
                CZGVector vector = CZGConfig.VectorList[i]; 
                
                dtGrdVectors.Rows[i].Tag = vector;
                dtGrdVectors[VectorNominal_ColIndex, i].Value = vector.Nominal;
                dtGrdVectors[VectorTransformation_ColIndex, i].Value = vector.Transformation;
            }

            // Name cells have no value to change, so they are repainted explicitly to pick up the
            // new Tags.
            dtGrdVectors.InvalidateColumn(VectorName_ColIndex);
        }

        private static string GetVectorTitle(CZGVector vector)
        {
            // Index is zero-based. For example, index 2 gives "3:" left-aligned in a
            // five-character field, then a space and the vector name. A measurand unit, when
            // present, is appended after a comma.
            string title = string.Format(CultureInfo.CurrentCulture, "{0, -5} {1}", (vector.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", vector.Name);

            LZGUnit measurandUnit = vector.MeasurandUnit;
            if (measurandUnit != null)
            {
                title += string.Format(CultureInfo.CurrentCulture, ", {0}", measurandUnit.Name);
            }

            return title;
        }

        protected override void ApplyUserPermissions()
        {
            base.ApplyUserPermissions();
            // In read-only access mode the whole grid refuses edits. Otherwise the nominal and
            // transformation columns are editable, and the name column keeps its own ReadOnly
            // setting.
            dtGrdVectors.ReadOnly = (UserAccessMode == CzgViewUserAccessMode.ReadOnly);
        }

        private void dtGrdVectors_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            // Only body cells of the name column are custom-drawn. The header (RowIndex -1) and
            // the other columns use default painting.
            if (e.ColumnIndex == VectorName_ColIndex && e.RowIndex >= 0)
            {
                CZGVector vector = (CZGVector)grid.Rows[e.RowIndex].Tag;
                Color backColor = e.CellStyle.BackColor;
                Color foreColor = e.CellStyle.ForeColor;

                // Unselected cells are colored by vector type, and types not listed keep the
                // style's ForeColor. Selected cells use the selection colors so the highlight
                // stays visible.
                if ((e.State & DataGridViewElementStates.Selected) != DataGridViewElementStates.Selected)
                {
                    switch (vector.VectorType)
                    {
                        case CZGVectorType.UA: foreColor = Color.Red; break;
                        case CZGVectorType.UB: foreColor = Color.Blue; break;
                        case CZGVectorType.UC: foreColor = Color.Green; break;
                        case CZGVectorType.Frequency: foreColor = Color.Gray; break;
                    }
                }
                else
                {
                    foreColor = e.CellStyle.SelectionForeColor;
                    backColor = e.CellStyle.SelectionBackColor;
                }

                DataGridViewPainter.DrawCell(e.Graphics, e.CellBounds, backColor, grid.GridColor, true);

                // Alternates between the two images by enum value: 1 gives 0, 2 gives 1, and 3
                // gives 0 again.
                int imgIndex = ((int)vector.VectorType - 1) % 2;

                // Centers the image vertically. For example, a 22-pixel cell and a 16-pixel image
                // give (21 - 16) / 2 = 2, so the image sits 2 pixels below the top.
                e.Graphics.DrawImage(imageList1.Images[imgIndex], e.CellBounds.Left, e.CellBounds.Top + ((e.CellBounds.Height - 1) - imageList1.ImageSize.Height) / 2);

                DataGridViewPainter.DrawStringInCell(GetVectorTitle(vector), e.Graphics, e.CellBounds, e.CellStyle.Font, foreColor, 16);
                
                // Marks the cell as painted so the grid does not draw over it.
                e.Handled = true;
            }
        }

        private void ARMVectorsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CZGConfig.VectorList.VectorAdded -= this.VectorList_VectorAddedRemoved;
            CZGConfig.VectorList.VectorRemoved -= this.VectorList_VectorAddedRemoved;
        }
        
        private void dtGrdVectors_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == VectorNominal_ColIndex ||  e.ColumnIndex == VectorTransformation_ColIndex))
            {
                string errMessage = string.Empty;
                double val;
                // Values must parse and lie within 0 to int.MaxValue inclusive. Setting e.Cancel
                // keeps the editor open on the bad text, so CellParsing and CellEndEdit only see
                // accepted input.
                if(!DataParser.TryParseDouble(e.FormattedValue.ToString(), out val) || val < 0 || val > int.MaxValue)
                {
                    errMessage = string.Format(Melrevio.CZGForms.Properties.Resources.ARMVectorsForm_dtGrdVectors_CellValidating_ValueMustBeInRange, "0",
                        int.MaxValue);
                    Common.Common.ShowError(errMessage + Melrevio.CZGForms.Properties.Resources.ARMVectorsForm_dtGrdVectors_CellValidating__Повторите_ввод_);
                    e.Cancel = true;
                }
            }
        }

        private void dtGrdVectors_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            if (rowIndex >= 0)
            {
                DataGridView grid = sender as DataGridView;
                if (grid == null) return;

                CZGVector vector = (CZGVector)grid.Rows[rowIndex].Tag;
                if (e.ColumnIndex == VectorNominal_ColIndex)
                {
                    // The owner applies the nominal, then each vector in the same nominal group is
                    // re-read so its row shows the new value. v.Index is used as the row number,
                    // which relies on the row order set by UpdateVectorsView.
                    vector.Owner.SetVectorNominal(vector, (double)grid[e.ColumnIndex, rowIndex].Value);

                    foreach (var v in vector.Owner.GetVectorsOfTheSameNominalGroup(vector))
                        grid[e.ColumnIndex, v.Index].Value = v.Nominal;
                }
                else if (e.ColumnIndex == VectorTransformation_ColIndex)
                {
                    // Same pattern as the nominal branch: the owner sets the value, then every
                    // vector in the nominal group has its transformation cell refreshed.
                    vector.Owner.SetVectorTransformation(vector, (double)grid[e.ColumnIndex, rowIndex].Value);
                    foreach (var v in vector.Owner.GetVectorsOfTheSameNominalGroup(vector))
                        grid[e.ColumnIndex, v.Index].Value = v.Transformation;
                }
            }
        }

        private void dtGrdVectors_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == VectorNominal_ColIndex || e.ColumnIndex == VectorTransformation_ColIndex))
            {
                // Uses DataParser's conversion in place of the grid's own. ParsingApplied tells
                // the grid to keep this double as the cell value.
                e.Value = DataParser.ParseDouble(e.Value.ToString());
                e.ParsingApplied = true;
            }
        }
    }
}
