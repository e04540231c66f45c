/*
 * Holds the configuration's operational-control matrices in list order, and that order fixes each
 * matrix's buffer position and its place in both flattened bit lists. Add, and every matrix
 * change, send a notification up to the configuration's OperationalControlSettings.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class MatrixOcsItemList : CzgElementListComponent2<MatrixOcsItem>
    {
        public override string ComponentName => "OperationalControlMatrix";

        public MatrixOcsItemList(CzgConfig2 config) : base(config)
        { }

        public MatrixOcsItem Add()
        {
            var matrixItem = new MatrixOcsItem(this);
            Add(matrixItem);
            OnParametersChanged();
            return matrixItem;
        }

        public void OnParametersChanged()
        {
            // Does nothing when the list has no owning configuration.
            Owner?.OperationalControlSettings.OnParametersChanged();
        }

        public int OccupiedSpaceInBuffer => this.Sum(x => x.OccupiedSpaceInBuffer);

        /// <summary>
        /// Формирует список состояний матриц в порядке обхода строк и столбцов
        /// </summary>
        public System.Collections.Generic.List<bool> GetDefaultStateBufferBits()
        {
            // Bits are read through GetBit row by row, then column by column; a 2×2 matrix yields
            // (0,0), (0,1), (1,0), (1,1).
            var result = new List<bool>();
            foreach (var matrix in this)
            {
                for (int rowInMatrix = 0; rowInMatrix < matrix.RowCnt; rowInMatrix++)
                {
                    for (int columnIndex = 0; columnIndex < matrix.ColumnCnt; columnIndex++)
                        result.Add(matrix.GetBit(rowInMatrix, columnIndex));
                }
            }
            return result;
        }

        public System.Collections.Generic.List<bool> GetStateBufferBits()
        {
            // InitStatesBuffers must run first, because State is only created there; Bits is
            // already row-major, so this list lines up cell for cell with the default list.
            var result = new List<bool>();
            foreach (var matrix in this)
                result.AddRange(matrix.State.Bits);
            return result;
        }

        public void InitStatesBuffers()
        {
            // Each parallel call touches only its own matrix's State.
            this.AsParallel().ForAll(x => x.InitStatesBuffer());
        }
    }
}
