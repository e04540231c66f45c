/*
 * Builds and maintains a grid that binds the data entries of one incoming GOOSE packet (rows) to
 * the circuits of virtual digital input blocks and the inputs of virtual analog input blocks
 * (columns). OnInit creates column groups from the config's "VInput_GOOSE" and
 * "VAnalogInput_GOOSE" blocks and a fixed set of empty rows. OnUpdate reconciles the groups with
 * the current block list, refills rows from InGoosePacketSettings and rebuilds the cell lists. A
 * click toggles a binding through SetData, and GetData then turns each entry's Block/BitIndex or
 * VirtualAnalogInput into a cell mark. Cells whose binding differs from the stored old value are
 * collected separately, and all layout margins and widths scale with the user font height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.Common;
using Melrevio.CZGWpfPresentation.Properties;

namespace Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose
{
    /// <summary>
    ///Представляет собой потомка от <see cref="ViewModelBase"/>.
    ///Является обёрткой для молели <see cref="CzgInGoose"/> для View <see cref="MatrixInGooseView"/>.
    /// Предназначен для отображения и настройки входящих сигналов.
    ///</summary>
    public class MatrixInGooseViewModel : ViewModelBase
    {
        /// <summary>
        /// The parameterised constructor dereferences this config at once, so it must not be null
        /// there; UpdateRows, InitRows and the column builders read it again.
        /// </summary>
        public CzgConfig2 Config;
        /// <summary>
        /// Dereferenced without a null check: it receives the chosen first free circuit and
        /// supplies the CzgConfig that gates Click.
        /// </summary>
        public Iec61850InGooseSettingsViewModel Owner;
        /// <summary>
        /// Fixed-size list built by InitRows; rows past the packet's entries keep a null DataEntry.
        /// With validity support, index 0 holds the validity row and packet entries start at index
        /// 1.
        /// </summary>
        public List<MatrixRowViewModel> Rows { get; protected set; }
        /// <summary>
        /// Builds a new list on every read; the rows keep their Index, which is what cell
        /// coordinates use.
        /// </summary>
        public List<MatrixRowViewModel> DisplayRows => Rows.Where(r => r.DataEntry != null).ToList();
        public List<MatrixColumnViewModel> Columns { get; protected set; }
        public ObservableCollection<MatrixColumnGroupViewModel> ColumnGroups { get; protected set; }
        public double ColumnsWidth { get; set; }
        public double RowsHeight { get; set; }
        public double ColumnWidth => UserFont.Instance.Height + 10;
        public ObservableCollection<MatrixCellViewModel> Cells { get; set; }
        /// <summary>
        /// Rebuilt by UpdateCell; holds a "+" cell for every grid position whose binding differs
        /// from the binding's stored old value.
        /// </summary>
        public ObservableCollection<MatrixCellViewModel> ChangedCells { get; set; }
        public Thickness SelBoxMargin { get; set; }
        public Thickness SelColMargin { get; set; }
        public Thickness SelRowMargin { get; set; }
        public bool GroupBoxVisible { get; set; }
        public Thickness GroupBoxMargin { get; set; }
        private bool _selBoxVisible;
        public bool SelBoxVisible
        {
            get { return _selBoxVisible; }
            set
            {
                _selBoxVisible = value;
                NotifyPropertyChanged(nameof(SelBoxVisible));
            }
        }
        public List<MatrixRowViewModel> NotAllowedBindingRows => Rows.Where(r => !r.IsAllowedBinding).ToList();
        public double IndexRowHeight => 14 + UserFont.Instance.Height;
        /// <summary>
        /// With IsActiveColumnsFlag set, only columns already assigned in goose are shown; every
        /// column index the view sends back then refers to this filtered list.
        /// </summary>
        public List<MatrixColumnViewModel> AssignedInGoosesColumns => IsActiveColumnsFlag ? Columns.Where(c => c.IsAssignedInGoose).ToList() : Columns.ToList();
        /// <summary>
        /// Also decides, in Click, SetData and UpdateCell, whether column indexes address the
        /// filtered list or the full Columns list.
        /// </summary>
        public bool IsActiveColumnsFlag;
        /// <summary>
        /// Yields false when Config is null, so row offsets then assume no validity row.
        /// </summary>
        public bool ValiditySupported => Config?.InGooseValiditySupported() ?? false;
        /// <summary>
        /// Holds the Columns position of the last column that UpdateChangedCell found changed;
        /// UpdateFirstAssignedDigitalBlockCircuitUser takes that column's circuit as its starting
        /// point.
        /// </summary>
        private int _changedColumnCount;
        private double _firstRowHeight = 200;
        public double FirstRowHeight
        {
            get { return _firstRowHeight; }
            set
            {
                if (System.Math.Abs(_firstRowHeight - value) > double.Epsilon)
                    _firstRowHeight = value;
                NotifyPropertyChanged(nameof(FirstRowHeight));
            }
        }
        private double _userControlActualHeight;
        /// <summary>
        /// Changes smaller than double.Epsilon are ignored; a real change calls
        /// NotifyPropertiesChanged. OnGridSplitterDragDelta uses this value as the upper limit for
        /// RowActualHeight.
        /// </summary>
        public double UserControlActualHeight
        {
            get { return _userControlActualHeight; }
            set
            {
                if (System.Math.Abs(_userControlActualHeight - value) > double.Epsilon)
                {
                    _userControlActualHeight = value;
                    NotifyPropertiesChanged();
                }
            }
        }
        private double _rowActualHeight;
        /// <summary>
        /// Written by OnGridSplitterDragDelta after clamping the dragged height.
        /// </summary>
        public double RowActualHeight
        {
            get { return _rowActualHeight; }
            set {
                _rowActualHeight = value;
                NotifyPropertyChanged(nameof(RowActualHeight));
            }
        }
        private double _minFirstRowHeight = 100;
        public double MinFirstRowHeight
        {
            get { return _minFirstRowHeight; }
            set
            {
                if (Math.Abs(_minFirstRowHeight - value) > double.Epsilon)
                    _minFirstRowHeight = value;
                NotifyPropertyChanged(nameof(MinFirstRowHeight));
            }
        }

        private int _assignedInGooseCount;

        /// <summary>
        /// Built from the first selected display row. For example, with title "P1", the validity
        /// row named "Q" gives "P1. Q", while an ordinary row with IndName "3" gives "P1. 3; Q".
        /// Empty when nothing is selected.
        /// </summary>
        public string HeaderName
        {
            get
            {
                var selectedDisplayRow = DisplayRows.FirstOrDefault(a => a.IsSelected);
                if (selectedDisplayRow == null)
                {
                    return string.Empty;
                }
                return InGoosePacketSettings.ValiditySignal == selectedDisplayRow.DataEntry ? InGoosePacketSettings.Title + ". " + selectedDisplayRow.PacketName : InGoosePacketSettings.Title + ". " + selectedDisplayRow.IndName + "; " + selectedDisplayRow.PacketName;
            }
        }

        /// <summary>
        /// Supplies the DataEntries that fill the rows. The constructor accepts null, but
        /// UpdateRows, the paste and replace methods and the data-type checks dereference it.
        /// </summary>
        public InGoosePacketSettings InGoosePacketSettings;
        private CzgDigitalBlockCircuit _firstAssignedDigitalBlockCircuitUser;
        /// <summary>
        /// Invoked on every write through the FirstAssignedDigitalBlockCircuitUser property; direct
        /// writes to the backing field skip it.
        /// </summary>
        public Action<CzgDigitalBlockCircuit> FirstAssignedDigitalBlockCircuitUsersDelegate;

        /// <summary>
        /// Writing through this property invokes the delegate and refreshes the column marker
        /// margin; writing the backing field does neither.
        /// </summary>
        public CzgDigitalBlockCircuit FirstAssignedDigitalBlockCircuitUser
        {
            get { return _firstAssignedDigitalBlockCircuitUser; }
            set
            {
                _firstAssignedDigitalBlockCircuitUser = value;
                FirstAssignedDigitalBlockCircuitUsersDelegate?.Invoke(value);
                NotifyPropertyChanged(nameof(FirstAssignedDigitalBlockCircuitColMargin));
            }
        }

        /// <summary>
        /// Picks the next free digital circuit. If none is chosen yet, it takes the first column
        /// with a circuit that is not assigned in goose, otherwise the last column with a circuit.
        /// It then restarts from the column at _changedColumnCount and, if that circuit is
        /// assigned, moves to the next unassigned circuit after it. For example, columns A
        /// (assigned), B (assigned), C (free) with _changedColumnCount 0: the field becomes A,
        /// Owner receives A, A is assigned, and the scan moves on to C.
        /// </summary>
        private void UpdateFirstAssignedDigitalBlockCircuitUser()
        {
            if (Columns == null) return;
            // Initial choice only: a value kept from earlier calls is not replaced here.
            if (_firstAssignedDigitalBlockCircuitUser == null)
            {
                var firstNotNullChild = Columns.FirstOrDefault(c => c.Circuit != null && !c.IsAssignedInGoose);
                if (firstNotNullChild != null) FirstAssignedDigitalBlockCircuitUser = firstNotNullChild.Circuit;
                else if (Columns.Any(c => c.Circuit != null)) FirstAssignedDigitalBlockCircuitUser = Columns.Last(c => c.Circuit != null).Circuit;
            }
            // Owner receives the value before the advance below, so it can differ from the final
            // choice. An index past the end keeps the current value, and an analog column yields
            // its Circuit, which may be null.
            Owner.FirstAssignedDigitalBlockCircuit = _firstAssignedDigitalBlockCircuitUser = (_changedColumnCount < Columns.Count) ? Columns[_changedColumnCount].Circuit : _firstAssignedDigitalBlockCircuitUser; 
            var oldValue = _firstAssignedDigitalBlockCircuitUser;
            var col = Columns.FirstOrDefault(c => c.Circuit == oldValue);
            // Only an assigned circuit triggers the search; a free one stays chosen.
            if (col != null && col.IsAssignedInGoose)
            {
                bool isCurrentPassed = false;
                bool isFreeCircuitFound = false;
                // isCurrentPassed becomes true after the current circuit's column is reached, so
                // only later columns qualify.
                foreach (var column in Columns)
                {
                    if (isCurrentPassed && column.Circuit != null && !column.IsAssignedInGoose)
                    {
                        FirstAssignedDigitalBlockCircuitUser = column.Circuit;
                        isFreeCircuitFound = true;
                        break;
                    }
                    if (column.Circuit == oldValue) isCurrentPassed = true;
                }

                // No free circuit after the current one falls back to the last column with a
                // circuit, even if that circuit is assigned.
                if (!isFreeCircuitFound)
                {
                    var column =  Columns.LastOrDefault(c => c.Circuit != null);
                    if (column != null) FirstAssignedDigitalBlockCircuitUser = column.Circuit;
                }
            }
        }

        public Thickness FirstAssignedDigitalBlockCircuitColMargin => GetFirstAssignedDigitalBlockCircuitColMargin();

        /// <summary>
        /// With Height 16 and the chosen circuit at column index 3, a matrix host gets left margin
        /// 47 and top 18, matching SelColMargin. Without a matching column, or in other hosts, the
        /// marker is shifted left by one font height.
        /// </summary>
        public virtual Thickness GetFirstAssignedDigitalBlockCircuitColMargin()
        {
            var column = FirstAssignedDigitalBlockCircuitUser != null ? Columns.FirstOrDefault(c => c.Circuit == FirstAssignedDigitalBlockCircuitUser) : null;
            if (column != null && HostApplicationType.In(HostApplicationType.CzgMatrix, HostApplicationType.LzgMatrix))
                return new Thickness((Columns.IndexOf(column) * UserFont.Instance.Height) - 1, 18, 0, 0);
            return new Thickness(-UserFont.Instance.Height, 0, 0, 0);
        }

        /// <summary>
        /// Leaves Config, Columns, ColumnGroups and Rows null; they must be set before any update
        /// method runs.
        /// </summary>
        public MatrixInGooseViewModel(){}

        public MatrixInGooseViewModel(CzgConfig2 config, InGoosePacketSettings inGoosePacketSettings = null)
        {
            InGoosePacketSettings = inGoosePacketSettings;
            Config = config;

            // Same version comparison as PacketNameVisibility.
            SignalNameColumnVisible = Config.CzgVersion >= (CZGLib.CZG.Version.CZGVersion)"4.5.0.8";

            ColumnGroups = new ObservableCollection<MatrixColumnGroupViewModel>();
            Columns = new List<MatrixColumnViewModel>();
        }

        /// <summary>
        /// With the default argument it stores the number of columns not assigned in goose; passing
        /// false stores 0.
        /// </summary>
        public void UpdateAssignedInGooseCount(bool param = true)
        {
            _assignedInGooseCount = param ? Columns.Count(a => !a.IsAssignedInGoose) : 0;
        }

        /// <summary>
        /// Width multiplier for DataColumnsWidth in MainColumnMaxWidth and
        /// PacketNameVisibilityWidth.
        /// </summary>
        private int _dataColumnsCount = 20;

        #region main actions

        /// <summary>
        /// InitRows must run before InitDesignElementsSize, because the width check there reads
        /// IndNameWidth, which counts DisplayRows. Rows stay empty placeholders until OnUpdate
        /// fills them.
        /// </summary>
        public virtual void OnInit()
        {
            InitColumns(Config);
            InitRows();
            InitDesignElementsSize();
        }

        /// <summary>
        /// Columns are reconciled first, because UpdateActive builds cells and widths from them.
        /// </summary>
        public virtual void OnUpdate()
        {
            UpdateColumns(Config);
            UpdateActive();
            UpdateListBoxColumns();
            UpdateLineMatrixColumnGroup();
            NotifyPropertyChanged(nameof(IndexRowHeight));
            NotifyPropertyChanged(nameof(ColumnsWidth));
            NotifyPropertyChanged(nameof(RowsHeight));
            NotifyPropertyChanged(nameof(HeaderName));
        }

        public void UpdateLineMatrixColumnGroup()
        {
            // Pulls the row list header up by one index row height to line up with the column
            // header.
            RowListColumnNameMargin = new Thickness(0, -1 * IndexRowHeight, 0, 0);
            NotifyPropertyChanged(nameof(RowListColumnNameMargin));
        }

        /// <summary>
        /// Recomputes the row's IsChanged flags from scratch. For non-float entries, a changed
        /// first binding marks the new position. If the old type was bool, sps or bitstring2 and
        /// the new one is bool or sps, it also marks the old position. For float entries, a changed
        /// analog input marks both the new and the old input's column. The second binding is
        /// compared for every type.
        /// </summary>
        private void SetChangedCell(MatrixRowViewModel row)
        {
            row.ResetArrayChanged();
            var dataEntry = row.DataEntry;
            if (dataEntry == null || !dataEntry.AllowedLinkToBlock) return;
            if (dataEntry.DataType != InGoosePacketDataEntryType.@float)
            {
                if (dataEntry.Block1_Param.OldValue != dataEntry.Block1 || dataEntry.BitIndex1_Param.OldValue != dataEntry.BitIndex1)
                {
                    SetChanged(dataEntry.Block1, dataEntry.BitIndex1, row);
                    if (ChangedDataTypeVisible(dataEntry.DataType_Param.OldValue, dataEntry.DataType))
                    {
                        SetChanged(dataEntry.Block1_Param.OldValue, dataEntry.BitIndex1_Param.OldValue, row);
                    }
                }
            }
            else if (dataEntry.VirtualAnalogInput_Param.OldValue != dataEntry.VirtualAnalogInput)
            {
                // Index + 1 turns the analog input's zero-based Index into the 1-based bit index
                // that SetChanged expects.
                if (dataEntry.VirtualAnalogInput != null) SetChanged(dataEntry.Block1, dataEntry.VirtualAnalogInput.Index + 1, row);
                if (dataEntry.VirtualAnalogInput_Param.OldValue != null) SetChanged(dataEntry.Block1_Param.OldValue, dataEntry.VirtualAnalogInput_Param.OldValue.Index + 1, row);
            }
            if (dataEntry.Block2_Param.OldValue != dataEntry.Block2 || dataEntry.BitIndex2_Param.OldValue != dataEntry.BitIndex2)
            {
                SetChanged(dataEntry.Block2, dataEntry.BitIndex2, row);
                if (ChangedDataTypeVisible(dataEntry.DataType_Param.OldValue, dataEntry.DataType))
                {
                    SetChanged(dataEntry.Block2_Param.OldValue, dataEntry.BitIndex2_Param.OldValue, row);
                }
            }
        }

        /// <summary>
        /// The IsChanged lookup, the recorded _changedColumnCount and the search for an old cell
        /// use the column's position in Columns. The new cell uses its position in the list passed
        /// in. The two positions agree when IsActiveColumnsFlag is false.
        /// </summary>
        private void UpdateChangedCell(IList<MatrixColumnViewModel> columns, MatrixColumnViewModel column, MatrixRowViewModel row)
        {
            int indexCol = Columns.IndexOf(column);
            if (row.IsChanged[indexCol])
            {
                ChangedCells.Add(new MatrixCellViewModel(row.Index, columns.IndexOf(column), "+"));
                _changedColumnCount = indexCol;
            }
            else
            {
                var oldCell = ChangedCells.FirstOrDefault(a => a.Column == indexCol && a.Row == row.Index);
                if (oldCell != null)
                    ChangedCells.Remove(oldCell);
            }
        }

        /// <summary>
        /// Rows are filled before heights and cells are computed from them. Groups update before
        /// UpdateCell, and the first-free-circuit update runs last so it can read
        /// _changedColumnCount set during UpdateCell.
        /// </summary>
        public virtual void UpdateActive()
        {
            UpdateRows();
            UpdateRowsHeight();
            ColumnGroups.Each(a => a.UpdateGroup(IsActiveColumnsFlag));
            UpdateCell();
            UpdateColumnsWidth();
            UpdateAssignedInGoosesColumns();
        }

        /// <summary>
        /// Example: bitstring2 changed to sps gives true, so the old position is also marked; sps
        /// changed to dps gives false.
        /// </summary>
        private bool ChangedDataTypeVisible(InGoosePacketDataEntryType dataTypeOld, InGoosePacketDataEntryType dataType)
        {
            return dataTypeOld.In(InGoosePacketDataEntryType.@bool,
                                   InGoosePacketDataEntryType.sps,
                                   InGoosePacketDataEntryType.bitstring2)
                   && dataType.In(InGoosePacketDataEntryType.@bool,
                                   InGoosePacketDataEntryType.sps);
        }

        /// <summary>
        /// bitIndex is 1-based, and 0 means unbound, so nothing is marked. A digital block maps to
        /// the column whose circuit is at bitIndex - 1, with a bounds check. Otherwise the column's
        /// analog input is compared with the analog block's input at bitIndex - 1.
        /// </summary>
        private void SetChanged(CzgBlock2 block, int bitIndex, MatrixRowViewModel row)
        {
            if (block == null || bitIndex == 0) return;
            var column = block is CzgVirtualInputsBlock czgBlock
                ? Columns.FirstOrDefault(c => czgBlock.Circuits.Count > bitIndex - 1 && c.Circuit == czgBlock.Circuits[bitIndex - 1])
                : Columns.FirstOrDefault(c =>
                {
                    CzgVirtualAnalogInput input = c.AnalogInput;
                    var ainBlock = block as CzgVirtualAnalogInputBlock;
                    return input == ainBlock?.Inputs[bitIndex - 1];
                });
            if (column != null)
            {
                int indexCol = Columns.IndexOf(column);
                // IsChanged is indexed by position in the full Columns list.
                row.IsChanged[indexCol] = true;
            }
        }

        public void UpdateNotAllowedBindingRows()
        {
            NotifyPropertyChanged(nameof(NotAllowedBindingRows));
        }

        /// <summary>
        /// Runs after cells are rebuilt, so the chosen circuit reflects the latest changed column.
        /// </summary>
        public void UpdateAssignedInGoosesColumns()
        {
            UpdateFirstAssignedDigitalBlockCircuitUser();
            NotifyPropertyChanged(nameof(AssignedInGoosesColumns));
        }

        /// <summary>
        /// Replaces both collections with new instances and then notifies. Cell column numbers are
        /// positions in the filtered or full column array, and cell row numbers are the rows'
        /// Index.
        /// </summary>
        public virtual void UpdateCell()
        {
            Cells = new ObservableCollection<MatrixCellViewModel>();
            ChangedCells = new ObservableCollection<MatrixCellViewModel>();

            MatrixColumnViewModel[] columns = IsActiveColumnsFlag ? Columns.Where(c => c.IsAssignedInGoose).ToArray() : Columns.ToArray();
            foreach (MatrixRowViewModel row in DisplayRows)
            {
                // Runs for every display row so that the row's IsChanged flags are current before
                // they are read.
                SetChangedCell(row);

                // Rows without changes skip the per-column change work.
                bool isChanged = row.IsChanged.Any(a => a);
                for (int i = 0; i < columns.Length; i++)
                {
                    string ch = string.Empty;
                    if (GetData(columns, i, row.Index, ref ch))
                        Cells.Add(new MatrixCellViewModel(row.Index, i, ch));
                    if (isChanged)
                        UpdateChangedCell(columns, columns[i], row);
                }
            }
            NotifyPropertyChanged(nameof(Cells));
            NotifyPropertyChanged(nameof(ChangedCells));
            NotifyPropertyChanged(nameof(FirstAssignedDigitalBlockCircuitColMargin));
        }

        #endregion

        #region init/update control

        /// <summary>
        /// Builds placeholder rows with no entry. For example, a maximum of 64 entries with
        /// validity support gives 65 rows indexed 0 to 64.
        /// </summary>
        protected void InitRows()
        {
            Rows = new List<MatrixRowViewModel>();

            int count = Config.MaxInGooseDataEntryCount();
            if (ValiditySupported) count++;
            Enumerable.Range(0, count).Each(i => Rows.Add(new MatrixRowViewModel(this, null, i)));
        }

        /// <summary>
        /// Fills the validity row only when the config has packet settings, then maps DataEntries
        /// onto the following rows. For example, with validity support, 3 entries and 65 rows:
        /// Rows[1] to Rows[3] get entries and Rows[4] to Rows[64] get null.
        /// </summary>
        protected void UpdateRows()
        {
            bool validitySupport = Config.InGooseValiditySupported();
            if (validitySupport && Config?.Iec61850Settings?.InGooseSettings?.PacketSettings?.Any() == true)
                Rows[0].UpdateRow(InGoosePacketSettings.ValiditySignal);
            Enumerable.Range(0, Rows.Count - (validitySupport ? 1 : 0)).Each(i =>
                Rows[i + (validitySupport ? 1 : 0)].UpdateRow(i < InGoosePacketSettings.DataEntries.Count
                    ? InGoosePacketSettings.DataEntries[i]
                    : null));
            NotifyPropertyChanged(nameof(Rows));
            NotifyPropertyChanged(nameof(DisplayRows));
            UpdateNotAllowedBindingRows();
        }

        /// <summary>
        /// One font height per filled row plus 1; for example, 3 entries with Height 16 give 49.
        /// </summary>
        protected void UpdateRowsHeight()
        {
            RowsHeight = Rows.Where(a => a.DataEntry != null).ToArray().Length * UserFont.Instance.Height + 1;
            NotifyPropertyChanged(nameof(RowsHeight));
        }

        public void UpdateHeaderName()
        {
            NotifyPropertyChanged(nameof(HeaderName));
        }

        /// <summary>
        /// Descending name order places "VInput_GOOSE" groups before "VAnalogInput_GOOSE" groups.
        /// Blocks that produce no columns get no group, and Columns is the groups' columns
        /// flattened in group order.
        /// </summary>
        protected virtual void InitColumns(CzgConfig2 config)
        {
            CzgBlock2[] czgBlocks = config.BlockList.Where(b => b.LzgBlock.Name == "VInput_GOOSE"
                                   || b.LzgBlock.Name == "VAnalogInput_GOOSE").OrderByDescending(b => b.LzgBlock.Name).ToArray();

            foreach (CzgBlock2 czgBlock in czgBlocks)
            {
                var columns = CreateColumnsByInputBlock(czgBlock);
                if (!columns.Any())
                {
                    continue;
                }
                ColumnGroups.Add(new MatrixColumnGroupViewModel(czgBlock, columns));
            }
            Columns = ColumnGroups.SelectMany(a => a.Columns).ToList();
        }

        /// <summary>
        /// Column numbers are 1-based (Index + 1). Only CzgDigitalBlockCircuit circuits become
        /// digital columns, and any other block type yields an empty list.
        /// </summary>
        private List<MatrixColumnViewModel> CreateColumnsByInputBlock(CzgBlock2 block)
        {
            if (block is CzgVirtualAnalogInputBlock analogInputBlock)
            {
                return analogInputBlock.Inputs.Select(input =>
                {
                    var column = new MatrixColumnViewModel(this, input, input.Name, input.Index + 1);
                    return column;
                }).ToList();
            }

            if (block is CzgVirtualInputsBlock czgBlock)
            {
                return czgBlock.Circuits.OfType<CzgDigitalBlockCircuit>().Select(c =>
                {
                    var column = new MatrixColumnViewModel(this, c, czgBlock.Name, c.Index + 1);
                    return column;
                }).ToList();
            }

            return new List<MatrixColumnViewModel>();
        }

        /// <summary>
        /// Groups for blocks that have appeared are appended at the end, so their order can differ
        /// from InitColumns. Groups whose block is gone are removed. Analog groups are rebuilt and
        /// receive new columns when the built columns' Circuit sequence differs. Digital groups
        /// keep their existing columns.
        /// </summary>
        protected virtual void UpdateColumns(CzgConfig2 config)
        {
            CzgBlock2[] vBlocks = config.BlockList.Where(b => b.LzgBlock.Name == "VInput_GOOSE"
                                              || b.LzgBlock.Name == "VAnalogInput_GOOSE").OrderByDescending(b => b.LzgBlock.Name).ToArray();
            CzgBlock2[] newBlocks = vBlocks.Except(ColumnGroups.Select(group => group.Block)).ToArray();
            if (newBlocks.Any())
            {
                foreach (CzgBlock2 newBlock in newBlocks)
                {
                    List<MatrixColumnViewModel> columns = CreateColumnsByInputBlock(newBlock);
                    if (!columns.Any())
                    {
                        continue;
                    }
                    ColumnGroups.Add(new MatrixColumnGroupViewModel(newBlock, columns));
                }
            }
            // Materialised with ToList before removal, so ColumnGroups is not changed while the
            // query enumerates it.
            var deleteNameGroup = ColumnGroups.Where(group => !vBlocks.Contains(group.Block)).ToList();
            deleteNameGroup.ForEach(c => ColumnGroups.Remove(c));
            // Copied to an array because the loop may remove groups from ColumnGroups.
            var notEqualColumnGroups = ColumnGroups.Where(c => c.IsAnalog).ToArray();
            foreach (var group in notEqualColumnGroups)
            {
                var columns = CreateColumnsByInputBlock(group.Block);
                if (!columns.Any())
                {
                    ColumnGroups.Remove(group);
                    continue;
                }
                if (!columns.Select(c => c.Circuit)
                             .SequenceEqual(group.Columns.Select(c => c.Circuit)))
                    group.SetColumns(columns);
            }

            Columns = ColumnGroups.SelectMany(c => c.Columns).ToList();
            foreach (MatrixColumnGroupViewModel group in ColumnGroups)
                group.UpdateName();
        }

        /// <summary>
        /// One font height per shown column; for example, 12 assigned columns with Height 16 give
        /// 192 in filtered mode.
        /// </summary>
        protected void UpdateColumnsWidth()
        {
            ColumnsWidth = (IsActiveColumnsFlag ? Columns.Count(c => c.IsAssignedInGoose) : Columns.Count) * UserFont.Instance.Height;
            NotifyPropertyChanged(nameof(ColumnsWidth));
        }

        #endregion

        #region Set Data to Chria and logical

        /// <summary>
        /// Toggles the binding at a cell and updates the cell lists. The mark is read before and
        /// after SetData: a cell that was present and still resolves is left as is, a vanished one
        /// is removed, and a new one is added. In filtered mode, the set of shown columns can
        /// change, so groups, all cells and the width are rebuilt. Otherwise only this row's change
        /// flags and the column tooltip are refreshed.
        /// </summary>
        public virtual void Click(int row, int col)
        {
            if (Owner.CzgConfig?.Iec61850Settings == null) return;
            MatrixColumnViewModel[] columns = IsActiveColumnsFlag ? Columns.Where(c => c.IsAssignedInGoose).ToArray() : Columns.ToArray();
            // Out-of-range indexes and placeholder rows are ignored.
            if (!(row < Rows.Count && col < columns.Length) || Rows[row].DataEntry == null)
                return;
            string cell = string.Empty;
            MatrixCellViewModel matrixCell = Cells.FirstOrDefault(c => c.Row == row && c.Column == col);
            SetData(col, row);
            if (matrixCell != null)
            {
                // A cell that still resolves after SetData means the binding did not change its
                // mark, so no refresh follows.
                if (GetData(columns, col, row, ref cell)) return;
                Cells.Remove(matrixCell);
            }
            else
            {
                // No mark before and none after means SetData made no visible change, so the
                // method stops here.
                if (!GetData(columns, col, row, ref cell))
                    return;
                Cells.Add(new MatrixCellViewModel(row, col, cell));
            }
            if (IsActiveColumnsFlag)
            {
                ColumnGroups.Where(a => a.Name.Equals(columns[col].Group)).Each(a=>
                                                                                {
                    
                                                                                   a.UpdateColumn(columns[col]) ;
                                                                                   a.UpdateParameters(IsActiveColumnsFlag);
                                                                                });
                UpdateCell();
                UpdateColumnsWidth();
            }
            else
            {
                Columns[col].UpdateToolTip(true);
                SetChangedCell(Rows[row]);
                UpdateChangedCell(columns, Columns[col], DisplayRows[row]);
                NotifyPropertyChanged(nameof(ChangedCells));
                NotifyPropertyChanged(nameof(FirstAssignedDigitalBlockCircuitColMargin));
            }

            UpdateAssignedInGoosesColumns();
        }

        /// <summary>
        /// With Height 16, col 2 and row 3, the selection box gets margin (31, 48), the column
        /// marker (31, 18) and the row marker top fixRow × 16. The bounds check uses the full
        /// Columns count.
        /// </summary>
        public void SetSelPos(int row, int col, int fixRow)
        {
            if (row >= Rows.Count || col >= Columns.Count)
                return;

            {
                SelBoxMargin = new Thickness((col * UserFont.Instance.Height)-1, row * UserFont.Instance.Height,
                    0, 0);
                SelColMargin = new Thickness((col * UserFont.Instance.Height)-1, 18, 0, 0);
                SelRowMargin = new Thickness(0, fixRow * UserFont.Instance.Height, 0, 0);
            }
            
            NotifyPropertyChanged(nameof(SelBoxMargin));
            NotifyPropertyChanged(nameof(SelColMargin));
            NotifyPropertyChanged(nameof(SelRowMargin));
        }

        /// <summary>
        /// Placeholder rows are skipped even when selected.
        /// </summary>
        public List<InGoosePacketDataEntry> GetSelectedEntry() => Rows.Where(r => r.IsSelected && r.DataEntry != null).Select(r => r.DataEntry).ToList();

        /// <summary>
        /// Converts row indexes to DataEntries indexes; with validity support, row Index 4 becomes
        /// entry index 3.
        /// </summary>
        public List<int> GetSelectedEntryIndex() =>
            Rows.Where(r => r.IsSelected && r.DataEntry != null).Select(r => r.Index - (ValiditySupported ? 1 : 0))
                .ToList();

        /// <summary>
        /// Inserts copies carrying only DataType, DefaultValue and PacketName, so bindings are not
        /// copied. In matrix hosts, linkable entries go through InsertByUser with the current free
        /// circuit. The returned list is filled only as the command body runs.
        /// </summary>
        public List<InGoosePacketDataEntry> PasteDataEntryList(int index,
            List<InGoosePacketDataEntry> copiedInGoosePacketDataEntry)
        {
            var addDataEntryList = new List<InGoosePacketDataEntry>();
            ExecuteCommand(Resources.MatrixInGooseViewModel_InsertingMessages).WithArguments(copiedInGoosePacketDataEntry).Action(
                dataEntryList =>
                {
                    foreach (var dataEntry in dataEntryList)
                    {
                        var newDataEntry = new InGoosePacketDataEntry(InGoosePacketSettings)
                        {
                            DataType = dataEntry.DataType,
                            DefaultValue = dataEntry.DefaultValue,
                            PacketName = dataEntry.PacketName
                        };
                        addDataEntryList.Add(newDataEntry);

                        // Recomputed from the advancing index on each pass; for example, index 5
                        // with validity inserts at 4, 5 and 6.
                        var i = index - (ValiditySupported ? 1 : 0);
                        if (HostApplicationType.In(HostApplicationType.CzgMatrix, HostApplicationType.LzgMatrix) && newDataEntry.AllowedLinkToBlock)
                            InGoosePacketSettings.DataEntries.InsertByUser(i, newDataEntry,
                                null, _firstAssignedDigitalBlockCircuitUser);
                        else
                            InGoosePacketSettings.DataEntries.Insert(i, newDataEntry);
                        index++;
                    }

                });
            return addDataEntryList;
        }

        /// <summary>
        /// Inserts the copies starting at the target entry and then removes the same number of
        /// entries that follow them. For example, entries [a,b,c,d], index 1 without validity and
        /// two copies x, y give [a,x,y,b,c,d] with i = 3; two removals leave [a,x,y,d]. Removal
        /// stops once i passes the end.
        /// </summary>
        public List<InGoosePacketDataEntry> ReplaceDataEntryList(int index,
            List<InGoosePacketDataEntry> copiedInGoosePacketDataEntry)
        {
            var addDataEntryList = new List<InGoosePacketDataEntry>();
            ExecuteCommand(Resources.MatrixInGooseViewModel_ReplaceMessages).WithArguments(copiedInGoosePacketDataEntry).Action(
                dataEntryList =>
                {
                    // Converts the row index to an entry index, and the clamp keeps the validity
                    // row position at 0.
                    var i = ValiditySupported ? --index : index;
                    i = Math.Max(i, 0);

                    foreach (var dataEntry in dataEntryList)
                    {
                        var newDataEntry = new InGoosePacketDataEntry(InGoosePacketSettings)
                        {
                            DataType = dataEntry.DataType,
                            DefaultValue = dataEntry.DefaultValue,
                            PacketName = dataEntry.PacketName
                        };
                        addDataEntryList.Add(newDataEntry);

                        if (HostApplicationType.In(HostApplicationType.CzgMatrix, HostApplicationType.LzgMatrix) && newDataEntry.AllowedLinkToBlock)
                            InGoosePacketSettings.DataEntries.InsertByUser(i++, newDataEntry,
                                null, _firstAssignedDigitalBlockCircuitUser);
                        else
                            InGoosePacketSettings.DataEntries.Insert(i++, newDataEntry);
                    }
                    // After the insert loop, i points just past the inserted copies, at the first
                    // replaced entry.
                    for (int j = 0; j < dataEntryList.Count; j++)
                        if (InGoosePacketSettings.DataEntries.Count > i) InGoosePacketSettings.DataEntries.RemoveAt(i);

                });
            return addDataEntryList;
        }

        /// <summary>
        /// Checks the packet size for the new type first, and on refusal writes the old type back
        /// into the caller's ref value. Columns bound to the entry are captured before the change,
        /// so their groups are refreshed even if the new type drops those bindings.
        /// </summary>
        public void СhangeDataType(InGoosePacketDataEntry dataEntry, ref InGoosePacketDataEntryType valueDataType)
        {
            if (dataEntry.DataType == valueDataType) return;
            if (!dataEntry.Owner.CheckReplaceGooseSize(valueDataType, new List<InGoosePacketDataEntry> { dataEntry }))
            {
                Common.Common.ShowError(Resources.OperationInGooseMessageCancelled);
                valueDataType = dataEntry.DataType;
                return;
            }
            var columns = Columns.Where(c => c.GetBitValue(dataEntry) != null).ToList();
            // A local copy is needed because a ref parameter cannot be captured in a lambda.
            var type = valueDataType;
            ExecuteCommand(Resources.InGoosePacketSettingsViewModel_ExecuteChangeGoosePacketDataEntryDataType_Изменение_типа_данных_входящего_пакета_GOOSE_).Action(
                () => { dataEntry.ChangeGoosePacketDataEntryDataType(type); }
            );

            var columnGroup = columns.Select(a => a.Group);
            ColumnGroups.Where(a => columnGroup.Contains(a.Name)).Each(a =>
            {
                
                columns.ForEach(a.UpdateColumn);
                a.UpdateParameters(IsActiveColumnsFlag);
            });

            UpdateColumnsWidth();
            UpdateCell();
            UpdateNotAllowedBindingRows();
            UpdateAssignedInGoosesColumns();
        }

        /// <summary>
        /// Looks the entry up in the packet by Equals, and does nothing if it is absent or the name
        /// is unchanged.
        /// </summary>
        public void СhangePacketName(InGoosePacketDataEntry dataEntry, string valuePacketName)
        {
            var dataEntryEntity =
                InGoosePacketSettings.DataEntries.FirstOrDefault(a => a.Equals(dataEntry));
            if (dataEntryEntity == null || dataEntryEntity.PacketName == valuePacketName)
            {
                return;
            }
            ExecuteCommand(Resources.MatrixInGooseViewModel_EditSignalNameOfGooseMessage).Action(
                () =>
                {
                    dataEntryEntity.PacketName = valuePacketName;
                });
        }

        /// <summary>
        /// Событие на раздвижение границ матрицы.
        /// </summary>
        /// <param name="delta">Дельта текущего положения и последнего.</param>
        /// <param name="minHeight">Минимальный размер первой строки.</param>
        public void OnGridSplitterDragDelta(double delta, double minHeight = 0)
        {
            double oldValueHeight = RowActualHeight;
            double value = oldValueHeight + delta;
            if (value < minHeight)
                value = minHeight;
            if (oldValueHeight + delta > UserControlActualHeight)
                value = UserControlActualHeight;
            RowActualHeight = value;
        }

        #endregion

        #region Settings Collumns List

        private bool _defaultValueColumnVisible;

        /// <summary>
        /// Setting it raises the width notifications so the list columns resize.
        /// </summary>
        public bool DefaultValueColumnVisible
        {
            get { return _defaultValueColumnVisible; }
            set
            {
                _defaultValueColumnVisible = value;
                UpdateListBoxColumns();
            }
        }

        public bool _isInputsDataColumnsVisible;

        /// <summary>
        /// Setting it raises the width notifications so the data columns appear or collapse.
        /// </summary>
        public bool IsInputsDataColumnsVisible
        {
            get { return _isInputsDataColumnsVisible; }
            set
            {
                _isInputsDataColumnsVisible = value;
                UpdateListBoxColumns();
            }
        }

        public Thickness RowListColumnNameMargin { get; set; }
        public bool SignalNameColumnVisible { get; set; }

        /// <summary>
        /// Base widths are multiplied by the font scale; at scale 1.25 this is 100.
        /// </summary>
        public double TypeColumnWidth => 80 * ScaleFromSizeFont.Instance.Scale;

        public double DefaultValueColumnWidth => DefaultValueColumnVisible ? 140 * ScaleFromSizeFont.Instance.Scale : 0;

        public double DataColumnsWidth => IsInputsDataColumnsVisible ? 60*ScaleFromSizeFont.Instance.Scale : 0;

        /// <summary>
        /// Setting it forwards the new width to ListWidthDelegate.
        /// </summary>
        public double MainListActualWidth
        {
            get { return _mainListActualWidth; }
            set
            {
                _mainListActualWidth = value;
                ListWidthDelegate?.Invoke(value);
            }
        }

        private double SignalNameMinWidth => SignalNameColumnVisible ? 100 * ScaleFromSizeFont.Instance.Scale : 0;

        private double SignalNameMaxWidth => SignalNameColumnVisible ? 230 *ScaleFromSizeFont.Instance.Scale : 0;

        public double MainColumnMinWidth => IndNameWidth + SignalNameMinWidth;

        /// <summary>
        /// Full width with every optional column. For example, at scale 1, with IndNameWidth 30 and
        /// all columns visible: 30 + 230 + 80 + 140 + 60 × 20 = 1680.
        /// </summary>
        public double MainColumnMaxWidth
            => IndNameWidth + SignalNameMaxWidth + TypeColumnWidth + DefaultValueColumnWidth
               + DataColumnsWidth * _dataColumnsCount;

        public Action<double> ListWidthDelegate;
        public double _mainListActualWidth;

        /// <summary>
        /// Width left for the packet name after the fixed columns; it can be negative when the list
        /// is narrower than their sum.
        /// </summary>
        public double PacketNameVisibilityWidth => MainListActualWidth - IndNameWidth - TypeColumnWidth - DefaultValueColumnWidth
                                          - DataColumnsWidth * _dataColumnsCount;

        public bool PacketNameVisibility => Config.CzgVersion >= (CZGLib.CZG.Version.CZGVersion)"4.5.0.8";

        /// <summary>
        /// Sized to the digits of the display row count; for example, 64 rows measures "64", plus
        /// 10 scaled units.
        /// </summary>
        public double IndNameWidth => UserFont.Instance.GetTextWidth(DisplayRows.Count.ToString()) + 10*ScaleFromSizeFont.Instance.Scale;

        #region UpdateConfig

        /// <summary>
        /// Widening through the property also calls ListWidthDelegate.
        /// </summary>
        public void InitDesignElementsSize()
        {
            NotifyPropertyChanged(nameof(IndexRowHeight)); 
            UpdateLineMatrixColumnGroup();
            if (MainListActualWidth < MainColumnMinWidth)
                MainListActualWidth = MainColumnMinWidth;
        }

        public void UpdateListBoxColumns()
        {
            NotifyPropertyChanged(nameof(MainColumnMinWidth));
            NotifyPropertyChanged(nameof(MainColumnMaxWidth));
            NotifyPropertyChanged(nameof(MainListActualWidth));
            NotifyPropertyChanged(nameof(DefaultValueColumnWidth));
            NotifyPropertyChanged(nameof(TypeColumnWidth));
            NotifyPropertyChanged(nameof(DataColumnsWidth));
            NotifyPropertyChanged(nameof(IsInputsDataColumnsVisible));
            NotifyPropertyChanged(nameof(DefaultValueColumnVisible));
            NotifyPropertyChanged(nameof(PacketNameVisibility));
            NotifyPropertyChanged(nameof(PacketNameVisibilityWidth));
        }

        #endregion

        #endregion

        #region Context Menu

        /// <summary>
        /// Offers the data types of the first row, with each item passing its type to
        /// SetSelectedRowDataType; null when there are no rows.
        /// </summary>
        public IEnumerable<MenuItemViewModel> SelectedDataTypeMenuItem => Rows.Count > 0
            ? Rows[0].AvailableDataTypes.Select(t =>
            {
                string title = t.ToString();
                return new MenuItemViewModel(title, t, SetSelectedRowDataType);
            })
            : null;

        /// <summary>
        /// Same list, but each item applies its type to all rows.
        /// </summary>
        public IEnumerable<MenuItemViewModel> AllDataTypeMenuItem => Rows.Count > 0
            ? Rows[0].AvailableDataTypes.Select(t =>
            {
                string title = t.ToString();
                return new MenuItemViewModel(title, t, SetAllRowDataType);
            })
            : null;

        public bool IsEnabledSelectedDataTypeMenuItem =>
            Rows.Any(r => r.IsSelected) && !IsUpdating;

        public bool IsEnabledAllDataTypeMenuItem => DisplayRows.Count > 0 && !IsUpdating;

        /// <summary>
        /// The size check receives the DataEntry of every selected row, including null entries of
        /// placeholder rows.
        /// </summary>
        private void SetSelectedRowDataType(object value)
        {
            var selectRows = Rows.Where(r => r.IsSelected).ToArray().Select(sel => sel.DataEntry)
                .ToList();
            var dataType = (InGoosePacketDataEntryType)value;
            if (!InGoosePacketSettings.CheckReplaceGooseSize(dataType, selectRows))
            {
                Common.Common.ShowError(Resources.OperationInGooseMessageCancelled);
                return;
            }
            SetRowDataType(Rows.Where(r => r.IsSelected).ToList(), dataType);
        }

        private void SetAllRowDataType(object value)
        {
            var dataType = (InGoosePacketDataEntryType)value;
            // Passing null asks the size check to consider the whole packet.
            if (!InGoosePacketSettings.CheckReplaceGooseSize(dataType, null))
            {
                Common.Common.ShowError(Resources.OperationInGooseMessageCancelled);
                return;
            }
            SetRowDataType(Rows, (InGoosePacketDataEntryType)value);
        }

        /// <summary>
        /// Rejects the none type under fixed encoding. Validity entries and placeholder rows are
        /// skipped, and only entries whose type differs are changed. OnUpdate rebuilds the grid,
        /// after which the affected rows are selected again.
        /// </summary>
        private void SetRowDataType(List<MatrixRowViewModel> rows,
            InGoosePacketDataEntryType type)
        {
            if (InGoosePacketSettings.FixedEncoding && type == InGoosePacketDataEntryType.none)
            {
                Common.Common.ShowError(Resources.MatrixInGooseViewModel_NotNoteType);
                return;
            }
            // A deferred query: it is enumerated only after OnUpdate, against the rows' DataEntry
            // values at that time.
            var selectedDataEntryList = rows.Where(r => r.DataEntry?.IsValidity == false)
                .Select(r => r.DataEntry);
            ExecuteCommand(Resources.MatrixInGooseViewModel_ChangeDataType).Action(
                () =>
                {
                    rows.Where(r => r.DataEntry?.IsValidity == false && r.DataEntry.DataType != type).ToList()
                        .ForEach(r => r.DataEntry.ChangeGoosePacketDataEntryDataType(type));
                }
            );
            OnUpdate();
            Rows.Where(r => selectedDataEntryList.Any(d => d == r.DataEntry)).ToList().ForEach(r => r.IsSelected = true);
        }

        public void UpdateContextMenu()
        {
            NotifyPropertyChanged(nameof(IsEnabledSelectedDataTypeMenuItem));
            NotifyPropertyChanged(nameof(SelectedDataTypeMenuItem));
            NotifyPropertyChanged(nameof(IsEnabledAllDataTypeMenuItem));
            NotifyPropertyChanged(nameof(AllDataTypeMenuItem));
        }
        #endregion

        #region Change matrix значение

        /// <summary>
        /// Toggles one binding. Digital columns bind a non-float entry: the first binding when it
        /// is free, otherwise the second one for dps and bitstring2, or clear whichever matches.
        /// Analog columns bind float entries through VirtualAnalogInput. Other combinations change
        /// nothing. Columns assigned in goose can be cleared but not newly bound, except through
        /// the multi-select branch. Every change runs through ExecuteCommand.
        /// </summary>
        public void SetData(int colIndex, int rowIndex)
        {
            var dataEntry = Rows[rowIndex].DataEntry;
            // Placeholder rows and entries that cannot link to a block are left alone.
            if (dataEntry == null || !dataEntry.AllowedLinkToBlock) return;
            MatrixColumnViewModel[] columns = IsActiveColumnsFlag
                ? Columns.Where(c => c.IsAssignedInGoose).ToArray()
                : Columns.ToArray();
            var column = columns[colIndex];
            var isAssignedInGoose = column.IsAssignedInGoose;
            if (dataEntry.DataType != InGoosePacketDataEntryType.@float && !column.IsAnalog)
            {
                var digitalBlockCircuit = column.Circuit;
                // Binds the first slot when it is empty, this circuit is not already the second
                // binding and the column is free.
                if ((dataEntry.Block1 == null || dataEntry.BitIndex1 < 1) &&
                    (dataEntry.Block2 != digitalBlockCircuit.Owner || dataEntry.BitIndex2 != digitalBlockCircuit.Index + 1) && !isAssignedInGoose)
                {
                    ExecuteCommand(
                            Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals)
                        .Action(() =>
                        {
                            dataEntry.Block1 = digitalBlockCircuit.Owner;
                            dataEntry.BitIndex1 = digitalBlockCircuit.Index + 1;
                        });
                }
                else if (Config.SupportMultiSelectMatrixInGoose() && (Config.Client.IsDigitalInterfaceUnit || Config.Client.IsUPASK) 
                    && ((rowIndex == 0 && !isAssignedInGoose) || (rowIndex > 0 && !column.Tooltip.Contains("GOOSE_IN_0"))) 
                    && ((dataEntry.Block1 == null || dataEntry.BitIndex1 < 1)
                        && (dataEntry.Block2 != digitalBlockCircuit.Owner || dataEntry.BitIndex2 != digitalBlockCircuit.Index + 1)))
                {
                    var examples = Config.Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(x=>x.DataEntries).Where(x=>x!=null).ToArray();
                    // Because the column is assigned here, a dps or bitstring2 entry always
                    // returns. Any other type returns if a dps or bitstring2 entry of any packet
                    // uses this circuit's bit number in either binding, comparing bit numbers
                    // only.
                    if (dataEntry.DataType.In(InGoosePacketDataEntryType.bitstring2, InGoosePacketDataEntryType.dps) &&
                        (examples.Any(x => x.Owner.Equals(dataEntry.Owner) && x.Block1 != null) || isAssignedInGoose)
                        || examples.Where(x => x.DataType.In(InGoosePacketDataEntryType.bitstring2, InGoosePacketDataEntryType.dps)).Any(x => x.BitIndex1 == digitalBlockCircuit.Index + 1 || x.BitIndex2 == digitalBlockCircuit.Index + 1))
                        return;
                    ExecuteCommand(
                            Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals).Action(()
                            =>
                        {
                            dataEntry.Block1 = digitalBlockCircuit.Owner;
                            dataEntry.BitIndex1 = digitalBlockCircuit.Index + 1;
                        });
                }
                else
                {
                    // Clears the first binding only when it points at this exact circuit.
                    if (dataEntry.Block1 == digitalBlockCircuit.Owner && dataEntry.BitIndex1 == digitalBlockCircuit.Index + 1)
                    {
                        ExecuteCommand(
                                Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals)
                            .Action(() =>
                            {
                                dataEntry.Block1 = null;
                                dataEntry.BitIndex1 = 0;
                            });
                    }

                    // Two-bit types use the second slot: an empty one binds to a free column, and
                    // one matching this circuit is cleared.
                    if (dataEntry.DataType == InGoosePacketDataEntryType.dps ||
                        dataEntry.DataType == InGoosePacketDataEntryType.bitstring2)
                        if (dataEntry.Block2 == null && !isAssignedInGoose)
                        {
                            ExecuteCommand(
                                Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals).Action(()
                                    =>
                                {
                                    dataEntry.Block2 = digitalBlockCircuit.Owner;
                                    dataEntry.BitIndex2 = digitalBlockCircuit.Index + 1;
                                });
                        }
                        else if (dataEntry.Block2 == digitalBlockCircuit.Owner && dataEntry.BitIndex2 == digitalBlockCircuit.Index + 1)
                        {
                            ExecuteCommand(
                                Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals).Action(()
                                    =>
                                {
                                    dataEntry.Block2 = null;
                                    dataEntry.BitIndex2 = 0;
                                });
                        }
                }
            }

            if (dataEntry.DataType == InGoosePacketDataEntryType.@float && column.IsAnalog)
            {
                var analogInput = column.AnalogInput;
                
                // Binds when the entry has no block and a different input, or has a block but no
                // input, and the column is free. An entry already bound to another input stays
                // unchanged until its current column is clicked to clear it.
                if (dataEntry.Block1 == null && dataEntry.VirtualAnalogInput != analogInput&&!isAssignedInGoose ||
                    (dataEntry.Block1 != null && dataEntry.VirtualAnalogInput == null) && !isAssignedInGoose)
                {
                    ExecuteCommand(
                            Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals)
                        .Action(() =>
                        {
                            dataEntry.Block1 = analogInput.Owner;
                            dataEntry.VirtualAnalogInput = analogInput;
                        });
                }
                else if (dataEntry?.Block1 == analogInput.Owner && dataEntry?.VirtualAnalogInput == analogInput)
                {
                    ExecuteCommand(
                            Resources.MatrixInGooseViewModel_EditingMatrixBindingSignals)
                        .Action(() =>
                        {
                            dataEntry.Block1 = null;
                            dataEntry.VirtualAnalogInput = null;
                        });
                }
            }
        }

        /// <summary>
        /// Returns true with an empty mark for placeholder rows. dps and bitstring2 entries show
        /// "1" or "2" for the first or second binding, other digital entries show "+", and analog
        /// columns show "+" when block and input both match. When the result is false, callers
        /// ignore ch.
        /// </summary>
        public bool GetData(MatrixColumnViewModel[] columns, int colIndex, int rowIndex, ref string ch)
        {
            var dataEntry = Rows[rowIndex].DataEntry;
            if (dataEntry == null)
                return true;

            var column = columns[colIndex];
            if (!column.IsAnalog)
            {
                var digitalBlockCircuit = column.Circuit;
                if (dataEntry.DataType == InGoosePacketDataEntryType.dps ||
                    dataEntry.DataType == InGoosePacketDataEntryType.bitstring2)
                {
                    if (dataEntry.Block1 == digitalBlockCircuit.Owner &&
                        dataEntry.BitIndex1 == digitalBlockCircuit.Index + 1)
                    {
                        ch = "1";
                        return true;
                    }
                    if (dataEntry.Block2 == digitalBlockCircuit.Owner &&
                        dataEntry.BitIndex2 == digitalBlockCircuit.Index + 1)
                    {
                        ch = "2";
                        return true;
                    }
                }
                else
                {
                    ch = "+";
                    if (dataEntry.Block1 == digitalBlockCircuit.Owner &&
                        dataEntry.BitIndex1 == digitalBlockCircuit.Index + 1)
                        return true;
                }
            }
            else
            {
                CzgVirtualAnalogInput analogInput = column.AnalogInput;
                if (dataEntry.Block1 == analogInput.Owner && dataEntry.VirtualAnalogInput == analogInput)
                {
                    ch = "+";
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
