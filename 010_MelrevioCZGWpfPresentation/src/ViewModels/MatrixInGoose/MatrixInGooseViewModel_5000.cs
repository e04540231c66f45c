/*
 * Presents a matrix for linking GOOSE packet data entries (rows) to the circuits of the
 * configuration's virtual input block (columns), with a cell marking each link. Columns are built
 * only from circuits that are unbound or bound to a GOOSE source. OnInit builds columns, then
 * rows, then sizes, and OnUpdate re-syncs the columns with the block before refreshing rows, cells
 * and widths. A click goes through SetData, which changes the circuit's Source and SourceParam
 * inside an ExecuteCommand action. It then adds or removes the cell, or rebuilds all cells when
 * only assigned columns are shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose;

namespace Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose
{
    public class MatrixInGooseViewModel_5000 : MatrixInGooseViewModel
    {
        /// <summary>
        /// Builds a new list on each read, so adding to or removing from the result never changes
        /// Columns.
        /// </summary>
        public List<MatrixColumnViewModel_5000> Columns5000 => Columns.OfType<MatrixColumnViewModel_5000>().ToList();

        public CzgVirtualInputsBlock VInputBlock;
        
        /// <summary>
        /// The block comes from the config's block list and may be null; InitColumns and
        /// UpdateColumns then do nothing.
        /// </summary>
        public MatrixInGooseViewModel_5000(CzgConfig2 config) : base(config, null)
        {
            VInputBlock = config.BlockList.VInputBlock;
        }
        
        public override void OnInit()
        {
            InitColumns(Config);
            InitRows();

            InitDesignElementsSize();
        }

        public override void OnUpdate()
        {
            UpdateColumns(Config);
            UpdateActive();
            UpdateListBoxColumns();
            NotifyPropertyChanged("IndexRowHeight");
        }

        protected override void InitColumns(CzgConfig2 config)
        {
            // With no circuits, no column group is added, so a later UpdateColumns returns at its
            // group check without adding columns.
            if (VInputBlock == null || !VInputBlock.Circuits.Any())
                return;

            var columns = VInputBlock.Circuits
                .Where(c => c.Source == null || c.Source.SourceType == SignalSourceType.Goose)
                .Select(c => new MatrixColumnViewModel_5000(this, c, VInputBlock.Name, c.Index + 1)).ToList();

            Columns.AddRange(columns);

            ColumnGroups.Add(new MatrixColumnGroupViewModel(VInputBlock, Columns));
        }

        protected override void UpdateColumns(CzgConfig2 config)
        {
            if (VInputBlock == null || !ColumnGroups.Any())
                return;

            // Same filter as InitColumns, kept in block order; the join below uses this order.
            var circuits = VInputBlock.Circuits.Where(c => c.Source == null || c.Source.SourceType == SignalSourceType.Goose).ToList();

            // 1. Добавление столбцов
            var addCircuits = circuits.Except(Columns5000.Select(a => a.Circuit5000)).ToArray();
            if (addCircuits.Any())
            {
                // New column numbers use Index + 1, the same as in InitColumns, so they do not
                // depend on which circuits with other source types are filtered out.
                var addColumns = addCircuits.Select(c => new MatrixColumnViewModel_5000(this, c, VInputBlock.Name, c.Index + 1)).ToList();
                addColumns.ForEach(c => Columns.Add(c));
            }

            // 2. Удаление столбцов
            var removeCircuits = Columns.Select(a => a.Circuit).Except(circuits).ToArray();
            if (removeCircuits.Any())
            {
                var removeColumns = Columns.Where(a => removeCircuits.Contains(a.Circuit)).ToList();
                removeColumns.ForEach(c => Columns.Remove(c));
            }
            
            // -1. Обновить сортировку
            var sortColumns = circuits.Join(Columns, c => c, column => column.Circuit, (circuit2, col) => col).ToList();
            // Returns here when the order is unchanged, even after columns were added or removed
            // in place, so the header refresh below only runs on a reorder.
            if (Columns.SequenceEqual(sortColumns))
            return;
            Columns = sortColumns;
            var group = ColumnGroups.First();
            // Columns now refers to a new list, so the group gets the new reference.
            group.Columns = Columns;
            
            NotifyPropertyChanged("IndexRowHeight");  // при удалении строки, обновить заголовки столбцов 
            InitDesignElementsSize();
        }

        public override void UpdateCell()
        {
            Cells = new ObservableCollection<MatrixCellViewModel>();

            // In active mode a cell's column is its position among assigned columns only.
            // Otherwise it is its position in all columns, and only columns for the current packet
            // settings get cells.
            var columns = IsActiveColumnsFlag
                ? Columns5000.Where(c => c.IsAssignedInGoose).ToList()
                : Columns5000.Where(c => c.InGoosePacketSettings != null && c.InGoosePacketSettings.Equals(InGoosePacketSettings)).ToList();

            foreach (var i in Enumerable.Range(0, columns.Count))
            {
                // A column whose source matches no displayed row gets no cell.
                var row = DisplayRows.FirstOrDefault(r => r.DataEntry == columns[i].Circuit5000.Source);
                if (row != null)
                {
                    Cells.Add(new MatrixCellViewModel(row.Index, IsActiveColumnsFlag ? i : Columns5000.IndexOf(columns[i]), GetSourceParamOfChar(columns[i].Circuit5000.SourceParam)));
                }
            }
            NotifyPropertyChanged("Cells");
            NotifyPropertyChanged("AssignedInGoosesColumns");
        }

        public override void UpdateActive()
        {
            UpdateRows();
            UpdateRowsHeight();
            ColumnGroups.Each(a => a.UpdateGroup(IsActiveColumnsFlag));
            UpdateCell();
            UpdateColumnsWidth();
        }
        
        /// <summary>
        /// Turns the stored SourceParam into the cell mark that SetData uses: 1 gives "1", 2 gives
        /// "2", and any other value, including 0, gives "+".
        /// </summary>
        private string GetSourceParamOfChar(int sourceParamIndex)
        {
            switch (sourceParamIndex)
            {
                case 1:
                case 2:
                    return sourceParamIndex.ToString();
                default:
                    return "+";
            }
        }

        public override void Click(int row, int col)
        {
            // This list is built before SetData runs, so columns[col] below still names the
            // clicked column even if the change alters which columns count as assigned.
            var columns = IsActiveColumnsFlag
                ? Columns.Where(c => c.IsAssignedInGoose).ToList()
                : Columns;

            if (row >= Rows.Count || col >= columns.Count) return;

            string ch = string.Empty;
            var cell = Cells.FirstOrDefault(c => c.Row == row && c.Column == col);

            // Nothing changes on screen when SetData refuses the link.
            if (!SetData(col, row, ref ch)) return;

            // An existing cell means SetData has just unbound this circuit, so the cell is
            // removed. Otherwise the new mark from ch is placed.
            if (cell != null)
                Cells.Remove(cell);
            else
                Cells.Add(new MatrixCellViewModel(row, col, ch));


            if (IsActiveColumnsFlag)
            {
                ColumnGroups.Each(a =>
                {
                    a.UpdateColumn(columns[col]);
                    a.UpdateParameters(IsActiveColumnsFlag);
                }); 
                // The assigned-column set changed, so cell column positions are rebuilt rather
                // than patched.
                UpdateCell();
                UpdateColumnsWidth();
            }
            else
                Columns[col].UpdateToolTip(true);

            NotifyPropertyChanged("AssignedInGoosesColumns");
        }

        /// <summary>
        /// Returns true only when a binding was added or removed. On adding, ch receives the cell
        /// mark.
        /// </summary>
        public bool SetData(int colIndex, int rowIndex, ref string ch)
        {
            var row = Rows[rowIndex];

            if (row.DataEntry == null) return false;

            List<MatrixColumnViewModel_5000> columns = IsActiveColumnsFlag
                ? Columns5000.Where(c => c.IsAssignedInGoose).ToList()
                : Columns5000;

            MatrixColumnViewModel_5000 model = columns[colIndex];

            // Timestamp entries and entries not allowed to link to a block cannot be bound.
            if (!row.DataEntry.AllowedLinkToBlock || row.DataEntry.DataType == InGoosePacketDataEntryType.timestamp) return false;

            CzgReceptBlockCircuit2 circuit = model.Circuit5000;

            //Если сигнал был назначен, то от него отвязываем
            if (circuit.Source == row.DataEntry)
            {
                ExecuteCommand(Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals).Action(() =>
                {
                    circuit.Source = null;
                });
                return true;
            }

            //Если сигнал не был назначен и в данной ячейке уже есть элемент, то ничего не делаем
            if (circuit.Source != null) return false;

            //Назначение
            var collection = Columns5000.ToList().Where(c => c.Circuit5000.Source == row.DataEntry).ToList();
            if (row.DataEntry.DataType != InGoosePacketDataEntryType.bitstring2 &&
                row.DataEntry.DataType != InGoosePacketDataEntryType.dps)
            {
                // A single-valued entry gets SourceParam 0, unless another circuit already holds 0
                // for it. An unbound entry passes, since All on an empty list is true.
                if (collection.All(c => c.Circuit5000.SourceParam != 0))
                {
                    ExecuteCommand(Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals).Action(() =>
                    {
                        circuit.Source = row.DataEntry;
                        circuit.SourceParam = 0;
                    });
                    ch = "+";
                    return true;
                }
            }
            else
            {
                // Two-position entries (bitstring2, dps) can feed two circuits: the first takes 1,
                // the second takes 2. For example, with circuit A bound at 1, circuit B gets 2,
                // and a third circuit gets false.
                if (!collection.Any() || collection.All(c => c.Circuit5000.SourceParam != 1))
                {
                    ExecuteCommand(Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals).Action(() =>
                    {
                        circuit.Source = row.DataEntry;
                        circuit.SourceParam = 1;
                    });
                    ch = "1";
                    return true;
                }
                else if (collection.Any(c => c.Circuit5000.SourceParam == 1) &&
                         collection.All(c => c.Circuit5000.SourceParam != 2))
                {
                    ExecuteCommand(Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals).Action(() =>
                    {
                        circuit.Source = row.DataEntry;
                        circuit.SourceParam = 2;
                    });
                    ch = "2";
                    return true;
                }
            }

            return false;
        }

        public override Thickness GetFirstAssignedDigitalBlockCircuitColMargin()
        {
            // Shifts the column left by one font height.
            return new Thickness(-UserFont.Instance.Height, 0, 0, 0);
        }
    }
}
