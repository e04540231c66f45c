/*
 * View models for a matrix page that links digital output circuits (columns) to imos entries
 * (rows), with each cell read from and written to the configuration matrix for the owner's active
 * group. A row's indexer reads a cell through GetMatrixValueEx, which also fills that row's
 * per-column IsChanged, IsEquals and Values arrays. Writing a cell stores the value, refreshes the
 * column's tooltip and star, then reads the cell again so those arrays match the new state.
 * Positions and margins use a fixed pitch of 20 units per row or column. The cell and group view
 * models only hold values for binding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Blocks;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Telerik.Windows.Controls.Docking;

namespace Arm4.View
{
    internal class MatrixColumnViewModel : ViewModelBase<MatrixPageViewModel>
    {
        private readonly int _index;
        public readonly CzgDigitalOutputBlockCircuit Circuit;

        /// <summary>
        /// Rebuilt by UpdateTooltip with one line per imos set for this circuit in the active
        /// group; Star shows "*" when it is non-empty. The constructor fills it, so it is never
        /// null afterwards.
        /// </summary>
        private string _assignedImoses;

        public string Group { get; set; }

        public string Name
        {
            // For example, index 3 and circuit "K1" give "03. K1".
            get { return $"{_index:D2}. {Circuit.Name}"; }
        }
        public string Star
        {
            get
            {
                if (_assignedImoses.Length > 0)
                    return "*";
                return "";
            }
        }
        public string Tooltip
        {
            get { return Name + _assignedImoses; }
        }
        public double X
        {
            // Here _index is treated as 1-based, so index 1 maps to X 0 and index 3 maps to X 40.
            get { return (_index - 1) * 20; }
        }
        public Thickness ReadonlyMargin
        {
            // Uses the column's current position in Owner.Columns rather than _index, so the
            // margin follows any reordering of the list.
            get { return new Thickness(Owner.Columns.IndexOf(this) * 20, 0, 0, 0); }
        }

        public MatrixColumnViewModel(MatrixPageViewModel owner, CzgDigitalOutputBlockCircuit circuit, string group, int index)
            : base(owner)
        {
            Circuit = circuit;
            _index = index;
            Group = group;
            UpdateTooltip();
        }

        /// <summary>
        /// Scans every imos in the matrix and appends "\n  +name" for each one set against this
        /// circuit in the owner's active group. It then raises change notifications so bound Star,
        /// Name and Tooltip refresh.
        /// </summary>
        public void UpdateTooltip()
        {
            var matrix = MainViewModel.T200Static.Config.Matrix;
            _assignedImoses = string.Empty;
            foreach (var imos in matrix.ImosList)
                if (matrix.GetMatrixValue(imos, Circuit, Owner.ActiveGroup))
                    _assignedImoses += "\n  +" + imos.Name;
            OnPropertyChanged("Star");
            OnPropertyChanged("Name");
            OnPropertyChanged("Tooltip");
        }
    }

    internal class MatrixRowViewModel : ViewModelBase<MatrixPageViewModel>
    {
        public readonly bool[] IsChanged;
        public readonly bool[] IsEquals;
        public bool[][] Values;
        public CzgImos2 Imos { get; private set; }
        public string Group { get; set; }
        public string Index { get; set; }
        public string Name { get; set; }
        public string IndName
        {
            get { return string.Format("{0}. {1}", Index, Name); }
        }

        /// <summary>
        /// Index is a position in Owner.Columns. The state arrays are sized to the column count at
        /// construction, so the index must stay below that count.
        /// </summary>
        public bool this[int index]
        {
            get
            {
                bool res;
                Imos.Owner.GetMatrixValueEx(Imos, Owner.Columns[index].Circuit, out res, out IsChanged[index], out IsEquals[index], Owner.ActiveGroup, out Values[index]);
                return res;
            }
            set
            {
                var column = Owner.Columns[index];
                Imos.Owner.SetMatrixValue(Imos, column.Circuit, value, Owner.ActiveGroup);
                // Refreshes the column's tooltip and star so they reflect the value just written.
                column.UpdateTooltip();
                bool tmp;
                // Reads the cell again after the write so IsChanged, IsEquals and Values describe
                // the new stored state.
                Imos.Owner.GetMatrixValueEx(Imos, Owner.Columns[index].Circuit, out tmp, out IsChanged[index], out IsEquals[index], Owner.ActiveGroup, out Values[index]);
            }
        }

        public Thickness ReadonlyMargin
        {
            get
            {
                // Adds 1 to the top offset, so the row at position 2 gets a top margin of 41.
                return new Thickness(0, Owner.Rows.IndexOf(this) * 20 + 1, 0, 0);
            }
        }

        public MatrixRowViewModel(MatrixPageViewModel owner, string group, CzgImos2 imos) : base(owner)
        {
            Imos = imos;
            // Shows the zero-based imos index as 1-based, so index 0 is displayed as "1".
            Index = (imos.Index + 1).ToString();
            Name = imos.Name;
            Group = group;
            IsChanged = new bool[Owner.Columns.Count];
            IsEquals = new bool[IsChanged.Length];
            Values = new bool[IsChanged.Length][];
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Imos = null;
        }
    }

    internal class MatrixCellViewModel : ViewModelBase
    {
        public readonly int Row;
        public readonly int Column;
        public double X { get; set; }
        public double Y { get; set; }
        public string Value { get; set; }

        public MatrixCellViewModel(int r, int c, string value = "")
        {
            Row = r;
            Column = c;
            // Cells sit on the 20-unit grid, so row 2, column 3 gives X 60 and Y 40.
            X = c*20;
            Y = r*20;
            Value = value;
        }
    }

    internal class MatrixCellGroupViewModel : ViewModelBase
    {
        private bool _value;
        public string Name { get; set; }
        public bool Value
        {
            get { return _value; }
            set { _value = value; OnPropertyChanged("Value"); }
        }

        public MatrixCellGroupViewModel(string name)
        {
            Name = name;
        }
    }
}
