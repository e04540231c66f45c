/*
 * Models one operational-control matrix as RowCnt rows of bits by ColumnCnt named columns, plus a
 * MatrixState that holds live and last-synced bit states. Both counts are stored in CZG
 * parameters, and changing either one runs UpdateMatrix, which grows or trims the row and
 * column-name lists, resizes each row's bits and then notifies the owning list. In the shared
 * buffer, each matrix takes RowCnt × ColumnCnt cells placed after the matrices with a lower Index.
 * InitStatesBuffer creates MatrixState on demand, and it keeps its bits row-major in flat arrays.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class MatrixOcsItem : OcsItemBase<MatrixOcsItemList>
    {
        public CZGParameter<int> RowCnt_Param;
        public CZGParameter<int> ColumnCnt_Param;
        public OcsMatrixRowList Rows { get; private set; }
        public CzgStringList ColumnNames { get; private set; }

        public int RowCnt
        {
            get => GetCzgParameterValue(RowCnt_Param);
            set
            {
                // Values below 1 and unchanged values are dropped here, so setting 0 neither
                // touches the parameter nor runs UpdateMatrix.
                if (RowCnt == value || value < 1) return;
                SetCzgParameterValue(RowCnt_Param, value);
                UpdateMatrix();
            }
        }

        public int ColumnCnt
        {
            get => GetCzgParameterValue(ColumnCnt_Param);
            set
            {
                if (ColumnCnt == value || value < 1) return;
                SetCzgParameterValue(ColumnCnt_Param, value);
                UpdateMatrix();
            }
        }

        public MatrixOcsItem(MatrixOcsItemList owner) : base(owner)
        {
            // Both counts start at 1, so a new matrix ends up with one row and one column name.
            RowCnt_Param = CreateCzgParameter<int>(1);
            ColumnCnt_Param = CreateCzgParameter<int>(1);
            RegisterChildEntities(
                Rows = new OcsMatrixRowList(this),
                ColumnNames = new CzgStringList(owner.Owner)
            );
            // This must run after Rows and ColumnNames exist, because UpdateMatrix reads and fills
            // both lists.
            UpdateMatrix();
        }

        private void UpdateMatrix()
        {
            // New rows get fresh vacant names, and rows are only removed from the end, so the rows
            // that remain keep their names and bits; for example, shrinking from 4 rows to 2 drops
            // rows 3 and 4.
            while (Rows.Count < RowCnt)
                AddRow();
            while (Rows.Count > RowCnt)
                Rows.RemoveAt(Rows.Count - 1);

            Rows.ToList().ForEach(r => r.SetBitCount(ColumnCnt));

            while (ColumnNames.Count < ColumnCnt)
                AddColumn();
            while (ColumnNames.Count > ColumnCnt)
                ColumnNames.RemoveAt(ColumnNames.Count - 1);

            Owner.OnParametersChanged();
        }

        public OcsMatrixRowItem AddRow()
        {
            var lineNames = Rows.Select(x => x.Name);
            var freeName = Melrevio.Common.Common.FindVacantNumeredName(Resources.MatrixOcsItemLine, lineNames);
            var line = new OcsMatrixRowItem { Name = freeName };
            Rows.Add(line);
            return line;
        }

        public CzgStringItem AddColumn()
        {
            var columnNames = ColumnNames.Select(x => x.Name);
            var freeName = Melrevio.Common.Common.FindVacantNumeredName(Resources.MatrixOcsItemColumn, columnNames);
            var column = new CzgStringItem { Name = freeName };
            ColumnNames.Add(column);
            return column;
        }

        public bool GetBit(int row, int column)
        {
            // Coordinates outside RowCnt × ColumnCnt read as false instead of throwing.
            if (row < 0 || row >= RowCnt ||
                column < 0 || column >= ColumnCnt) return false;
            return Rows[row].GetBit(column);
        }

        public void SetBit(int row, int column, bool value)
        {
            if (row < 0 || row >= RowCnt ||
                column < 0 || column >= ColumnCnt) return;
            Rows[row].SetBit(column, value);
        }

        public override int OccupiedSpaceInBuffer => RowCnt * ColumnCnt;

        /// <summary>
        /// Example: with earlier matrices of 2×3 and 4×1, this matrix starts at 6 + 4 = 10.
        /// </summary>
        public override int StartAddressInBuffer =>
            Owner.Where(x => x.Index < Index).Sum(x => x.OccupiedSpaceInBuffer);

        public MatrixState State { get; private set; }
        /// <summary>
        /// Stays false until InitStatesBuffer has created State.
        /// </summary>
        public override bool StateIsChanged => State?.IsChanged() ?? false;

        public void InitStatesBuffer()
        {
            State = State ?? new MatrixState();
            State.InitStatesBuffer(RowCnt, ColumnCnt);
        }
    }

    public class MatrixState
    {
        public int RowCnt { get; private set; }
        public int ColumnCnt { get; private set; }

        public bool[] Bits { get; private set; }
        public bool[] TermBits { get; private set; }

        /// <summary>
        /// The arrays are only replaced when the cell count changes; otherwise they keep their
        /// contents, so 2×3 re-initialised as 3×2 reuses the same six cells under the new column
        /// count.
        /// </summary>
        public void InitStatesBuffer(int r, int c)
        {
            RowCnt = r; ColumnCnt = c;
            if (Bits != null && Bits.Length == RowCnt * ColumnCnt) return;
            Bits = new bool[RowCnt * ColumnCnt];
            TermBits = new bool[RowCnt * ColumnCnt];
        }
        public bool GetBitState(int row, int col)
        {
            // Row-major index: with ColumnCnt 4, row 2 column 1 is cell 9.
            return Bits[row * ColumnCnt + col];
        }

        public void SetBitState(int row, int col, bool value)
        {
            Bits[row * ColumnCnt + col] = value;
        }

        public void SetTermBitState(int row, int col, bool value)
        {
            TermBits[row * ColumnCnt + col] = value;
        }

        /// <summary>
        /// After this copy, IsChanged returns false until a live bit is changed again.
        /// </summary>
        public void Sync() { Array.Copy(Bits, TermBits, Bits.Length); }

        public bool IsBitChanged(int row, int col)
        {
            return Bits[row * ColumnCnt + col] != TermBits[row * ColumnCnt + col];
        }

        public bool IsChanged()
        {
            return !Bits.SequenceEqual(TermBits);
        }
    }
}
