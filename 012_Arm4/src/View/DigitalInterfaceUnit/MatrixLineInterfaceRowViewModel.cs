/*
 * Represents one matrix row for a single Imos and exposes, for each column, whether a user command
 * links that Imos to the column's transmitter index and group. The indexer reads and edits the
 * shared Matrix.UserCommands list in the owner's configuration. It then brings the owner's Cells,
 * ChangedCells and ReadOnlyCells and the rows' IsChanged flags in line with it, comparing against
 * the owner's FirstUserCommands snapshot. Per-column arrays are sized from Owner.Columns at
 * construction, so columns must exist before rows are built.
 */
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace Arm4.View.DigitalInterfaceUnit
{
    internal class MatrixLineInterfaceRowViewModel : ViewModelBase<MatrixLineInterfaceViewModel>
    {
        /// <summary>
        /// One flag per column: IsChanged[i] is true when column i's link differs from the
        /// FirstUserCommands snapshot.
        /// </summary>
        public readonly bool[] IsChanged;
        public readonly bool[] IsEquals;
        public bool[][] Values;
        public CzgImos2 Imos { get; private set; }
        public int Index { get; set; }

        public string Name { get; set; }

        public string IndName => $"{Index}. {Name}";
        public int Group { get; set; }
        public LineInterfaceMatrixCommands Matrix => Owner.Config.UpaskInterfaceSettings.MatrixCommand;
        

        public bool this[int index]
        {
            // A cell is set when a user command has this column's transmitter index and group and
            // its UserCommand equals this row's Imos.
            get
            {
                MatrixLineInterfaceColumnViewModel column = Owner.Columns[index];
                return Matrix.UserCommands.Any(x => x.TransmitterCommandIndex == column.TransmiterIndex && x.LineInterface == column.Group && x.UserCommand == Imos);
            }
            // The assigned value is ignored and the link is toggled: an existing matching command
            // is removed, otherwise a new one is added.
            set
            {
                MatrixLineInterfaceColumnViewModel column = Owner.Columns[index];
                // This is a deferred query over the live list. The lookups just below see the list
                // before the add or remove, while the count near the end sees it after.
                var collection = Matrix.UserCommands.Where(x => x.TransmitterCommandIndex == column.TransmiterIndex && x.LineInterface == column.Group);

                var userCommand = collection.FirstOrDefault(x => x.UserCommand == Imos);
                bool isNew = userCommand == null;

                // When a receiver-type signal is being added, the first receiver-type command
                // already in this column is picked up so it can be displaced.
                MatrixCommand receiverCommand =
                    (isNew && Imos.DiscreteSignal is CzgReceiverLineInterfaceSignal) ?
                    collection.FirstOrDefault(x => x.UserCommand.DiscreteSignal is CzgReceiverLineInterfaceSignal) :
                    null;  

                if (isNew)
                    Owner.Config.UpaskInterfaceSettings.MatrixCommand.UserCommands.Add(new MatrixCommand(column.TransmiterIndex, column.Group, Imos));
                else
                    Owner.Config.UpaskInterfaceSettings.MatrixCommand.UserCommands.Remove(userCommand);

                if (receiverCommand != null)
                {
                    Owner.Config.UpaskInterfaceSettings.MatrixCommand.UserCommands.Remove(receiverCommand);

                    MatrixLineInterfaceRowViewModel rowViewModel = Owner.Rows.FirstOrDefault(x => x.Imos.Equals(receiverCommand.UserCommand));
                    // Index is treated as one-based, so Index 3 maps to Owner.Rows[2]. A missing
                    // row gives -1 and skips the cell updates.
                    int row = rowViewModel == null ? -1 : rowViewModel.Index - 1;

                    if (row >= 0)
                    {
                        // Removing the displaced receiver counts as a change only if that link
                        // existed in the first snapshot.
                        bool isChanged = Owner.FirstUserCommands.Any(x => x.TransmitterCommandIndex == column.TransmiterIndex && x.LineInterface == column.Group && x.UserCommand == receiverCommand.UserCommand);

                        MatrixLineInterfaceCellViewModel cell = Owner.Cells.FirstOrDefault(c => c.Row == row && c.Column == index);
                        MatrixLineInterfaceCellViewModel changedCell = Owner.ChangedCells.FirstOrDefault(c => c.Row == row && c.Column == index);

                        Owner.Rows[row].IsChanged[index] = isChanged;
                        // The displaced row's cell marker is dropped, and its changed marker is
                        // added or removed to match isChanged without creating duplicates.
                        Owner.Cells.Remove(cell);
                        if (isChanged)
                        {
                            if (changedCell == null)
                                Owner.ChangedCells.Add(new MatrixLineInterfaceCellViewModel(row, index, Owner.Columns[index].Group, ""));
                        }
                        else
                        {
                            if (changedCell != null)
                                Owner.ChangedCells.Remove(changedCell);
                        }
                    }
                }

                // Changed means the new state differs from the snapshot. Adding a link that was in
                // FirstUserCommands gives false and adding one that was not gives true; removal
                // works the other way round.
                IsChanged[index] = !(Owner.FirstUserCommands.Any(x => x.TransmitterCommandIndex == column.TransmiterIndex && x.LineInterface == column.Group && x.UserCommand == Imos) == isNew);

                // Only non-receiver commands count toward the limit. With MaxMatrixCommands 4,
                // adding the fourth leaves a count of 4 and removing one of four leaves 3. Either
                // way the column has just crossed the limit, so its read-only cells are rebuilt
                // for every row from GetMatrixCellReadOnly.
                if (collection.Count(x => !(x.UserCommand.DiscreteSignal is CzgReceiverLineInterfaceSignal)) == (Matrix.MaxMatrixCommands - (isNew ? 0 : 1)))
                {
                    Owner.ReadOnlyCells.RemoveItems(Owner.ReadOnlyCells.Where(x => x.Column == index).ToList());

                    for (int i = 0; i < Owner.Rows.Count; i++)
                    {
                        if (Owner.GetMatrixCellReadOnly(i, index))
                            Owner.ReadOnlyCells.Add(new MatrixLineInterfaceCellViewModel(i, index, Owner.Columns[index].Group, ""));
                    }
                }
            }
        }

        /// <summary>
        /// Vertical offset is 20 per row position plus 1, so a row missing from Owner.Rows gets
        /// -19.
        /// </summary>
        public Thickness ReadonlyMargin => new Thickness(0, Owner.Rows.IndexOf(this) * 20 + 1, 0, 0);

        public MatrixLineInterfaceRowViewModel(MatrixLineInterfaceViewModel owner, CzgImos2 imos, int group, int index)
            : base(owner)
        {
            Imos = imos;
            Index = index;
            Name = imos.Name;
            // Values gets only its outer array; each inner array stays null.
            IsChanged = new bool[Owner.Columns.Count];
            IsEquals = new bool[IsChanged.Length];
            Values = new bool[IsChanged.Length][];
            Group = group;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Imos = null;
        }
    }
}
