/*
 * View models for operational control settings, wrapping virtual-key, variable and matrix items of
 * the same base item type. Each reads and writes the item's live State directly, without raising
 * change notifications. Items without a group share one static placeholder group. Matrix bits sit
 * in one flat row-major array: a row and column map to row × ColumnCnt + column, and the row, bits
 * and single-bit wrappers all use that layout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    #region Base classes
    /// <summary>
    /// Shared base: Group falls back to the one static NoGroup, so every ungrouped item reports the
    /// same instance.
    /// </summary>
    abstract class OpControlItemViewModel<T> : ViewModelBase where T : CZGComponent
    {
        public static OcsGroup NoGroup = new OcsGroup("<без группы>");

        /// <summary>
        /// Subclasses cast this to their concrete item type; their constructors assign the same
        /// object the base already stored.
        /// </summary>
        public OcsItemBase<T> _item = null;

        public int Num { get; set; }

        public OcsGroup Group { get { return _item.Group ?? NoGroup; } }

        public string Name { get { return _item.Name; } }

        protected OpControlItemViewModel(OcsItemBase<T> ocsItem)
        {
            _item = ocsItem;
        }
    }
    #endregion

    #region Виртуалки
    class OpVKeyItemViewModel : OpControlItemViewModel<VirtualKeyOcsItemList>
    {
        /// <summary>
        /// Throws InvalidCastException if _item is replaced with another item type.
        /// </summary>
        private VirtualKeyOcsItem _vKeyItem { get { return (VirtualKeyOcsItem)_item; } }

        public List<CzgStringItem> Outputs
        {
            get
            {
                // Each read returns a new list copy, so adding to it does not change the item.
                return _vKeyItem.Outputs.ToList();
            }
        }

        public CzgStringItem ActiveOutput
        {
            get
            {
                // Reads and writes the live state; no notification is raised on set.
                return _vKeyItem.State.ActiveOutput;
            }
            set
            {
                _vKeyItem.State.ActiveOutput = value;
            }
        }

        public OpVKeyItemViewModel(VirtualKeyOcsItem ocsItem)
            : base(ocsItem)
        {
            _item = ocsItem;
        }
    }
    #endregion

    #region Переменные
    class OpVariableItemViewModel : OpControlItemViewModel<VariableOcsItemList>
    {
        private VariableOcsItem _variable { get { return (VariableOcsItem)_item; } }

        public float Value
        {
            get
            {
                return _variable.State.Value;
            }
            set
            {
                _variable.State.Value = value;
            }
        }

        public string Range
        {
            get
            {
                // Formats the limits, e.g. Min 0 and Max 100 give "[0..100]".
                return $"[{_variable.Min}..{_variable.Max}]";
            }
        }

        public string Unit
        {
            get
            {
                return _variable.Unit;
            }
        }

        public OpVariableItemViewModel(VariableOcsItem ocsItem)
            : base(ocsItem)
        {
            _item = ocsItem;
        }        
    }
    #endregion

    #region матрицы
    class OpMatrixItemViewModel : OpControlItemViewModel<MatrixOcsItemList>
    {
        public MatrixOcsItem Matrix { get { return (MatrixOcsItem)_item; } }
        
        public OpMatrixItemViewModel(MatrixOcsItem ocsItem)
            : base(ocsItem)
        {
            _item = ocsItem;
        }
    }

    /// <summary>
    /// One matrix row, exposing its name and an indexer over its bits.
    /// </summary>
    public class MatrixRowVM
    {
        private MatrixOcsItem _matrix;
        private int _rowIndex;

        public string RowName
        {
            get
            {
                return _matrix.Rows[_rowIndex].Name;
            }
        }

        public MatrixBitsVM Bits { get; }

        public MatrixRowVM(MatrixOcsItem matrix, int rowIndex)
        {
            _matrix = matrix;
            _rowIndex = rowIndex;
            Bits = new MatrixBitsVM(_matrix, rowIndex);
        }
    }

    public class MatrixBitsVM
    {
        private MatrixOcsItem _matrix;
        private int _rowIndex;
        public MatrixBitsVM(MatrixOcsItem matrix, int rowIndex)
        {
            _matrix = matrix;
            _rowIndex = rowIndex;
        }
        /// <summary>
        /// Flat index row × ColumnCnt + i, e.g. ColumnCnt 8, row 2, i 3 gives 19; i is not checked,
        /// so callers must keep it below ColumnCnt or it reaches the next row.
        /// </summary>
        public bool this[int i]
        {
            get
            {
                return _matrix.State.Bits[_rowIndex * _matrix.ColumnCnt + i];
            }
            set
            {
                _matrix.State.Bits[_rowIndex * _matrix.ColumnCnt + i] = value;
            }
        }
    }

    /// <summary>
    /// One cell of the matrix for check-box binding, using the same row-major index.
    /// </summary>
    public class MatrixBitVM
    {
        private MatrixOcsItem _matrix;
        private int _rowIndex;
        private int _colIndex;
        public MatrixBitVM(MatrixOcsItem matrix, int rowIndex, int colIndex)
        {
            _matrix = matrix;
            _rowIndex = rowIndex;
            _colIndex = colIndex;
        }
        public bool Checked
        {
            get
            {
                return _matrix.State.Bits[_rowIndex * _matrix.ColumnCnt + _colIndex];
            }
            set
            {
                _matrix.State.Bits[_rowIndex * _matrix.ColumnCnt + _colIndex] = value;
            }
        }
    }

    #endregion
}
