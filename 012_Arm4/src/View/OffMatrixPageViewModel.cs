/*
 * Builds and edits a grid view of the off matrix. Rows are discrete signals (imos) flagged
 * UsedByOffMatrix, columns are the outputs of config.OffMatrix, and each cell holds a nullable
 * boolean that can differ per setting group. OnUpdate rebuilds rows, columns, blocks and three
 * cell overlays from a CzgConfig2: current values, user changes, and group differences. Click and
 * SetSelPos then toggle cells and place the selection markers on a fixed 20-unit grid. Output
 * order, names and block-circuit links are edited on OutputSource and Blocks, and reach the
 * CZGOffMatrix component only when ApplySelectedOutputsCommand runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Arm4.Model;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.Switch;
using ICzgOutputBlockCircuit = Melrevio.CZGLib.CZGConceptModel.Blocks.ICzgOutputBlockCircuit;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// представление панели матрицы срабатывания выходов
    /// </summary>
    internal class OffMatrixPageViewModel : PageViewModel
    {
        /// <summary>
        /// Protections whose imos become row groups; set by both constructors. _protectGroupName is
        /// set only by the group constructor. When it is empty, OnUpdate instead adds imos that
        /// have no protection group.
        /// </summary>
        private readonly IList<CzgProtect2> _protectList;
        private readonly string _protectGroupName;

        /// <summary>
        /// Все строки матрицы
        /// </summary>
        public List<OffMatrixRowViewModel> Rows { get; private set; }

        /// <summary>
        /// Только для чтения строки матрицы
        /// </summary>
        public ObservableCollection<OffMatrixRowViewModel> RowsReadonly { get; set; }

        /// <summary>
        /// Все колонки матрицы
        /// </summary>
        public List<OffMatrixColumnViewModel> Columns { get; private set; }

        /// <summary>
        /// Только для чтения колонки матрицы
        /// </summary>
        public ObservableCollection<OffMatrixColumnViewModel> ColumnsReadonly { get; set; }

        /// <summary>
        /// Every candidate imos with a selection flag. ApplySelectedImosCommand copies the flags
        /// into UsedByOffMatrix, and only flagged imos become rows on the next OnUpdate.
        /// </summary>
        public ObservableCollection<ImosSelectionViewModel> ImosSource { get; set; }
        /// <summary>
        /// Editable, ordered list of outputs, created by InitColumns and reordered by the move
        /// commands. ApllyOutpustSettings makes the model's output order match it position by
        /// position.
        /// </summary>
        public ObservableCollection<OffMatrixOutputViewModel> OutputSource { get; set; }

        private ObservableCollection<OffMatrixOutputViewModel> _selectedItems;
        /// <summary>
        /// Created on first access so the change handler is attached exactly once. Every selection
        /// change re-raises the move command properties, so bound buttons re-read them.
        /// </summary>
        public ObservableCollection<OffMatrixOutputViewModel> SelectedItems
        {
            get
            {
                if (_selectedItems == null)
                {
                    _selectedItems = new ObservableCollection<OffMatrixOutputViewModel>();
                    _selectedItems.CollectionChanged += SelectedItemsOnCollectionChanged;
                }
                return _selectedItems;
            }
        }

        /// <summary>Ширина контрола отображения матрицы</summary>
        public double ColumnsWidth { get; set; }
        /// <summary>Высота контрола отображения матрицы </summary>
        public double RowsHeight { get; set; }
        /// <summary>Все текущие значения матрицы</summary>
        public ObservableCollection<OffMatrixCellViewModel> Cells { get; set; }
        /// <summary>Ячейки со значениями установленными пользователем, отличающимися от загруженных, для выделения</summary>
        public ObservableCollection<OffMatrixCellViewModel> ChangedCells { get; set; }
        /// <summary>Ячейки выбранной строки ИМОС, отличающиеся для выделения</summary>
        public ObservableCollection<OffMatrixCellViewModel> DiffCells { get; set; }
        /// <summary>Отступ элемента выделения выбранной ячейки матрицы на поверхности</summary>
        public Thickness SelBoxMargin { get; set; }
        /// <summary>Отступ элемента выделения выборной колоки матрицы в заголовке</summary>
        public Thickness SelColMargin { get; set; }
        /// <summary>Отступ элемента выделения выборной строки матрицы в левой колонке</summary>
        public Thickness SelRowMargin { get; set; }
        /// <summary>Флаг видимости элемента выделения выбранной ячейки матрицы</summary>
        public bool SelBoxVisible { get => _selBoxVisible; set { _selBoxVisible = value; OnPropertyChanged("SelBoxVisible"); } }
        private bool _selBoxVisible;
        /// <summary>
        /// Per-setting-group popup for the selected cell. It is positioned and filled by SetSelPos
        /// from CellGroups, which stays null unless OnUpdate finds separate matrices per settings
        /// suite.
        /// </summary>
        public bool GroupBoxVisible { get; set; }
        public Thickness GroupBoxMargin { get; set; }
        public List<OffMatrixCellGroupViewModel> CellGroups { get; set; }

        /// <summary>
        /// Отображать только активные сигналы
        /// </summary>
        public bool ShowActiveSignalsOnly
        {
            // Reads as false while ActiveSignalsButtonEnable is false, whatever value is stored.
            // The setter ignores an unchanged value; otherwise it stores the value and calls
            // OnUpdate. The row filter itself runs in OnUpdate(CzgConfig2).
            get { return ActiveSignalsButtonEnable && _showActiveSignalsOnly; }
            set
            {
                if (_showActiveSignalsOnly == value)
                    return;

                _showActiveSignalsOnly = value;
                OnUpdate();
            }
        }

        /// <summary>
        /// Index of the active settings suite; assigned only when per-group cell values exist.
        /// </summary>
        public int ActiveGroup;
        private bool _showActiveSignalsOnly;
        /// <summary>
        /// Список блоков
        /// </summary>
        public ObservableCollection<DigitalBlockViewModel> Blocks { get; set; }

        public DigitalBlockViewModel _selectedBlock;

        public DigitalBlockViewModel SelectedBlock
        {
            // Falls back to the first block when the stored block is null or no longer in Blocks,
            // and yields null when Blocks is empty.
            get { return _selectedBlock != null && Blocks.Contains(_selectedBlock) ? _selectedBlock : Blocks.FirstOrDefault(); }
            set
            {
                if (_selectedBlock == value)
                    return;
                _selectedBlock = value;
                OnPropertyChanged("SelectedBlock");
            }
        }

        /// <summary>
        /// Permissions are read on every access. OnUpdate uses them to mark rows read-only:
        /// non-flex rows need S_MatrixR, flex rows need S_MatrixA.
        /// </summary>
        public bool AllowMatrixHardEditing { get => MainViewModel.AllowUserPermission(Terminal200Permissions.S_MatrixR); }

        public bool AllowMatrixFlexEditing { get => MainViewModel.AllowUserPermission(Terminal200Permissions.S_MatrixA); }

        public bool ActiveSignalsButtonEnable { get; set; } = true;

        /// <summary>
        /// Output names from the previous update, compared with the new ones so columns are rebuilt
        /// only when names or order change.
        /// </summary>
        private List<string> oldNames = new List<string>();

        private List<string> oldShortNames = new List<string>();

        /// <summary>
        /// Group form: the group's logic imos are added as extra rows under ProtectLogicImosGroup.
        /// </summary>
        public OffMatrixPageViewModel(CzgProtectGroup protectGroup)
        {
            _protectList = protectGroup.Protects;
            _protectGroupName = protectGroup.Name;
        }

        /// <summary>
        /// List form: no group name is kept, so OnUpdate adds ungrouped imos under the NoGroup
        /// label.
        /// </summary>
        public OffMatrixPageViewModel(IList<CzgProtect2> protectList)
        {
            _protectList = protectList;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            ProgressView.Execute(Cfg.Properties.Resources.LoadingTableProgress, () =>
            {
                if (config.CzgVersion >= (CZGVersion)"4.5.0.7" && config.SettingSuiteList.Count > 1 && !config.SettingSuiteList.CommonMatrixForAllSettingGroups)
                {
                    CellGroups = config.SettingSuiteList.ToList().Select(s => new OffMatrixCellGroupViewModel(s.Name)).ToList();
                    OnPropertyChanged("CellGroups");

                    ActiveGroup = config.SettingSuiteList.ActiveSettingsIndex;
                }

                // These collections are recreated on every update. ColumnsReadonly is left empty
                // here, so Click blocks edits through read-only rows and columns without circuits.
                Rows = new List<OffMatrixRowViewModel>();
                RowsReadonly = new ObservableCollection<OffMatrixRowViewModel>();
                ColumnsReadonly = new ObservableCollection<OffMatrixColumnViewModel>();

                ImosSource = new ObservableCollection<ImosSelectionViewModel>();

                var outputNames = config.OffMatrix.ToList();
                var names = outputNames.Select(x => x.Name).ToList();
                var shortNames = outputNames.Select(x => x.ShortName).ToList();

                // Any difference in count, order or text of names or short names counts as
                // structural. Renaming one short name rebuilds all columns; changing only block
                // circuits does not.
                var structurallyChanged = !oldNames.SequenceEqual(names) || !oldShortNames.SequenceEqual(shortNames);

                // Rebuilding columns also recreates OutputSource in InitColumns, which drops any
                // reordering not yet applied.
                if (Columns == null || structurallyChanged)
                {
                    Columns = new List<OffMatrixColumnViewModel>();
                    InitColumns(config);
                }

                oldNames = names;
                oldShortNames = shortNames;

                // Blocks are built only once. InitBlocks links circuits through OutputSource, so
                // it needs InitColumns to have run first; on the first update Columns is null,
                // which guarantees this.
                if (Blocks == null) InitBlocks(config);

                // For each protection in list order, every matching imos is offered in ImosSource,
                // but only those flagged UsedByOffMatrix become rows.
                foreach (var protect in _protectList.ToList())
                {
                    foreach (var imos in GetProtectImosList(config, protect).ToList())
                    {
                        ImosSource.Add(new ImosSelectionViewModel(imos));
                        if (imos.UsedByOffMatrix)
                            Rows.Add(new OffMatrixRowViewModel(this, protect.Name, imos));
                    }
                }

                // With a group name, the group's logic imos of kind "Protect" are added. Without
                // one, imos lacking a protection group are added, and duplicates are skipped by
                // reference comparison.
                if (!string.IsNullOrEmpty(_protectGroupName))
                {
                    foreach (var imos in MatrixPageViewModel.GetLogicProtectImoses(config, _protectGroupName, new[] { "Protect" }).ToList())
                    {
                        ImosSource.Add(new ImosSelectionViewModel(imos));
                        if (imos.UsedByOffMatrix)
                            Rows.Add(new OffMatrixRowViewModel(this, ProtectLogicImosGroup, imos));
                    }
                }
                else
                {
                    foreach (var imos in config.Matrix.ImosList.Where(x => x.ProtectionGroup == null).ToList())
                    {
                        if (ImosSource.All(i => i.Imos != imos))
                            ImosSource.Add(new ImosSelectionViewModel(imos));
                        if (imos.UsedByOffMatrix && Rows.All(r => r.Imos != imos))
                            Rows.Add(new OffMatrixRowViewModel(this, Cfg.Properties.Resources.NoGroup, imos));
                    }
                }

                //удаляем строки без активных сигналов
                if (ShowActiveSignalsOnly)
                {
                    // Walks backwards so removals do not shift rows not yet visited. A row
                    // survives if some column with at least one block circuit holds, in any group,
                    // a value that is true or null. A row whose only true value lies in a column
                    // without circuits is removed.
                    for (int i = Rows.Count - 1; i >= 0; i--)
                    {
                        var hasActiveSignals = false;
                        for (int col = 0; col < Columns.Count; col++)
                        {
                            if (Columns[col].OffMatrixOutput.BlockCircuits.Any() && Rows[i].Values[col].Any(v => !v.HasValue || v.Value))
                                hasActiveSignals = true;
                        }
                        if (!hasActiveSignals)
                            Rows.Remove(Rows[i]);
                    }
                }

                OnPropertyChanged("Rows");
                OnPropertyChanged("Columns");
                // Each cell is 20 units square; height adds 1. Example: 12 rows and 30 columns
                // give RowsHeight 241 and ColumnsWidth 600.
                ColumnsWidth = Columns.Count * 20;
                RowsHeight = Rows.Count * 20 + 1;
                OnPropertyChanged("ColumnsWidth");
                OnPropertyChanged("RowsHeight");

                // Cells holds only positions whose combined value row[j] is true or null. False
                // cells are absent, which Click relies on when deciding which way to toggle.
                Cells = new ObservableCollection<OffMatrixCellViewModel>();
                ChangedCells = new ObservableCollection<OffMatrixCellViewModel>();
                DiffCells = new ObservableCollection<OffMatrixCellViewModel>();
                for (var i = 0; i < Rows.Count; i++)
                {
                    var row = Rows[i];
                    for (var j = 0; j < Columns.Count; j++)
                    {
                        var value = row[j];
                        if (!value.HasValue || value.Value)
                            Cells.Add(new OffMatrixCellViewModel(i, j, value));
                        // ChangedCells and DiffCells carry a null value; only their row and column
                        // are used.
                        if (row.IsChanged[j])
                            ChangedCells.Add(new OffMatrixCellViewModel(i, j, null));
                        if (!row.IsEquals[j])
                            DiffCells.Add(new OffMatrixCellViewModel(i, j, null));
                    }
                }
                OnPropertyChanged("Cells");
                OnPropertyChanged("ChangedCells");
                OnPropertyChanged("DiffCells");

                // Read-only rows are the diagnostic LED imos, plus rows whose kind (flex or not)
                // the user lacks permission to edit.
                RowsReadonly.AddItems(Rows.Where(r => r.Imos == config.Matrix.GetImosDiagnosticLEDs() ||
                                                      ((!r.Imos.IsFlex && !AllowMatrixHardEditing) ||
                                                       (r.Imos.IsFlex && !AllowMatrixFlexEditing))));

                OnPropertyChanged("RowsReadonly");
            });
        }

        /// <summary>
        /// Re-raises the move command properties so their enabled state is requeried when the
        /// selection changes.
        /// </summary>
        private void SelectedItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("MoveDownCommand");
            OnPropertyChanged("MoveUpCommand");
        }

        /// <summary>
        /// Keeps imos whose discrete signal is a protection signal but not a calculated one, and
        /// whose Protect is this exact protect object.
        /// </summary>
        public static List<CzgImos2> GetProtectImosList(CzgConfig2 config, CzgProtect2 protect)
        {
            return config.Matrix.ImosList.Where(imos => imos.DiscreteSignal is CzgProtectDiscreteSignal && !(imos.DiscreteSignal is CzgProtectCalculatedDiscreteSignal) &&
                                                        ((CzgProtectDiscreteSignal)imos.DiscreteSignal).Protect == protect).ToList();
        }

        /// <summary>
        /// Creates one column and one OutputSource entry per output, in config order. Column index
        /// and OutputSource index therefore match after this call.
        /// </summary>
        protected virtual void InitColumns(CzgConfig2 config)
        {
            OutputSource = new ObservableCollection<OffMatrixOutputViewModel>();

            foreach (var output in config.OffMatrix)
            {
                Columns.Add(new OffMatrixColumnViewModel(this, output));
                OutputSource.Add(new OffMatrixOutputViewModel(output));
            }
            OnPropertyChanged("Columns");
            OnPropertyChanged("OutputSource");
        }

        public string ProtectLogicImosGroup = Cfg.Properties.Resources.LogicSignals;

        /// <summary>
        /// Adds only digital output blocks that have at least one output circuit. Circuits are
        /// numbered from 1, and each is linked to the OutputSource entry of the first config output
        /// containing it.
        /// </summary>
        public virtual void InitBlocks(CzgConfig2 config)
        {
            Blocks = new CustomObservableCollection<DigitalBlockViewModel>();

            foreach (var block in config.BlockList.GetDigitalOutputsBlocks)
            {
                // внутренние прячем, иначе слишком громоздко
                var blockCircuits = Enumerable.Range(0, block.CircuitCount).Select(i => block.GetCircuit(i)).OfType<ICzgOutputBlockCircuit>().ToList();
                // OfType keeps only output circuits, and a block left with none is skipped.
                if (!blockCircuits.Any())
                    continue;
                var matrixBlock = new DigitalBlockViewModel(block);
                Blocks.Add(matrixBlock);
                for (var i = 0; i < blockCircuits.Count; i++)
                {
                    var blockCircuit = blockCircuits[i];
                    var circuitModel = new CzgDigitalBlockCircuitViewModel(blockCircuit, i + 1);
                    matrixBlock.BlockCircuts.Add(circuitModel);

                    // fill links
                    foreach (var offCircuit in config.OffMatrix)
                    {
                        // The first output containing the circuit wins and the search stops. If
                        // OutputSource has no matching entry, the link stays null.
                        if (offCircuit.BlockCircuits.Contains(blockCircuit))
                        {
                            circuitModel.OffMatrixOutputViewModel = OutputSource.FirstOrDefault(x => x.CZGOffMatrixOutput == offCircuit);
                            break;
                        }
                    }
                }
            }
            OnPropertyChanged("Blocks");
        }

        /// <summary>
        /// Установить сигнал в соответствии с выбранными блоками.
        /// </summary>
        public void Click(int row, int col)
        {
            if (row >= Rows.Count || col >= Columns.Count || row < 0 || col < 0)
                return; /*сигнал выбран за границами точек отображения*/

            // Overlay lookups happen before the read-only checks; a blocked click changes nothing.
            var cell = Cells.FirstOrDefault(c => c.Row == row && c.Column == col); /*ищем ячейку которая была изменена*/
            var changedCell = ChangedCells.FirstOrDefault(c => c.Row == row && c.Column == col); /*ищем выделенную ячейку изменения*/
            var differentCell = DiffCells.FirstOrDefault(c => c.Row == row && c.Column == col); /*ищем выделенную ячейку нахождения изменений в выбранной строке этой ИМС*/

            // Clicks on read-only rows or columns, and on columns whose output has no block
            // circuits, are ignored.
            if (RowsReadonly.Contains(Rows[row]) || ColumnsReadonly.Contains(Columns[col])) return;
            if (!Columns[col].OffMatrixOutput.BlockCircuits.Any()) return;

            // Toggles the cell. A displayed cell (true or null) becomes false and leaves Cells. An
            // absent cell becomes true and is added. So a null cell turns false on its first
            // click.
            if (cell != null)
            {
                Rows[row][col] = false; /*устанавливаем значение в матрице*/
                Cells.Remove(cell); /*удаляем с отображения*/
            }
            else /*если в ячейке нет значения, устанавливаем выбранный сигнал*/
            {
                Rows[row][col] = true; /*устанавливаем значение в матрице*/
                Cells.Add(new OffMatrixCellViewModel(row, col, true)); /*отображаем выбранный сигнал*/
            }
            // Keeps ChangedCells in step with the row's IsChanged flag without adding duplicates.
            if (Rows[row].IsChanged[col])
            {
                if (changedCell == null) ChangedCells.Add(new OffMatrixCellViewModel(row, col, null)); /*помечаем ячейку выделением - устанавливаем признак некорректной настройки*/
            }
            else
            {
                if (changedCell != null) ChangedCells.Remove(changedCell); /*снимаем выделение - устанавливаем признак корректной настройки*/
            }
            // DiffCells is kept in step with IsEquals the same way: the mark exists only while
            // group values differ.
            if (Rows[row].IsEquals[col])
            {
                if (differentCell != null) DiffCells.Remove(differentCell); /*если значения настройки совпадают с каким либо типом, то скрываем выделение*/
            }
            else
            {
                if (differentCell == null) DiffCells.Add(new OffMatrixCellViewModel(row, col, null));
            }
            // The column tooltip is refreshed after every accepted click.
            Columns[col].UpdateTooltip();
        }

        /// <summary>
        /// Установить позиции выделителей матрицы
        /// </summary>
        public void SetSelPos(int row, int col, Size groupBoxSize)
        {
            // Out-of-range positions leave the selection and markers unchanged.
            if (row >= Rows.Count || col >= Columns.Count || row < 0 || col < 0)
                return;

            // Writes the backing fields directly, so the index setters do not call back into this
            // method.
            _selectedRowIndex = row;
            _selectedColumnIndex = col;

            // Column margins start 1 unit left of the cell edge. Example: row 2, column 3 gives
            // SelBoxMargin (59, 40, 0, 0).
            SelBoxMargin = new Thickness(col * 20 - 1, row * 20, 0, 0);
            SelColMargin = new Thickness(col * 20 - 1, 0, 0, 0);
            SelRowMargin = new Thickness(0, row * 20, 0, 0);
            OnPropertyChanged("SelBoxMargin");
            OnPropertyChanged("SelColMargin");
            OnPropertyChanged("SelRowMargin");

            // Without per-group values there is no group popup to place or fill.
            if (CellGroups == null)
                return;

            var groupBoxWidth = groupBoxSize.Width + Math.Abs(GroupBoxMargin.Left);
            // Shifts the popup left when its width in cells exceeds the columns from the selection
            // to the end. Example: width 90, left margin 0, 10 columns, col 8: 4.5 > 2, so the
            // left margin becomes 20 - 90 = -70.
            var right = groupBoxWidth / 20d > Columns.Count - col ? 20d - groupBoxWidth : 0d;
            GroupBoxMargin = new Thickness(right, 20, 0, 0);
            OnPropertyChanged("GroupBoxMargin");

            if (CellGroups != null)
            {
                // Copies each group's value of the selected cell into CellGroups by group index.
                for (var i = 0; i < CellGroups.Count; i++)
                    CellGroups[i].Value = Rows[row].Values[col][i];
                // The popup shows only when the groups disagree for this cell.
                GroupBoxVisible = !Rows[row].IsEquals[col];
                OnPropertyChanged("GroupBoxVisible");
            }
        }

        int _selectedRowIndex = 0;

        public int SelectedRowIndex
        {
            get
            {
                return _selectedRowIndex;
            }

            set
            {
                // Ignores unchanged or out-of-range values, then repositions the markers, passing
                // Size.Empty as the popup size.
                if (_selectedRowIndex != value && value >= 0 && value < Rows.Count)
                {
                    _selectedRowIndex = value;
                    SetSelPos(SelectedRowIndex, SelectedColumnIndex, Size.Empty);
                    OnPropertyChanged("SelectedRowIndex");
                }
            }
        }

        int _selectedColumnIndex = 0;

        public int SelectedColumnIndex
        {
            get
            {
                return _selectedColumnIndex;
            }

            set
            {
                // Same guard and repositioning as SelectedRowIndex, bounded by Columns.Count.
                if (_selectedColumnIndex != value && value >= 0 && value < Columns.Count)
                {
                    _selectedColumnIndex = value;
                    SetSelPos(SelectedRowIndex, SelectedColumnIndex, Size.Empty);
                    OnPropertyChanged("SelectedColumnIndex");
                }
            }
        }

        /// <summary>Отчет для вкладки "отчеты//основные отчеты"</summary>
        public string GenerateChangeReport()
        {
            // Returns an empty string when there are no changes. Otherwise a tab-indented header
            // is followed by one line per changed cell: "[index. row]-[group column] old -> new".
            // The old value is derived as the negation of the current one, and null stays null.
            // Example: a cell now true prints "False -> True".
            string result = string.Empty;
            if (ChangedCells != null && ChangedCells.Any())
            {
                result += string.Format("\t{0}{1}", Cfg.Properties.Resources.OffMatrix, Environment.NewLine);
                foreach (var cell in ChangedCells)
                {
                    var row = Rows[cell.Row];
                    var col = Columns[cell.Column];
                    var cellValue = row[cell.Column];
                    result = result + string.Format("\t\t[{0}. {1}]-[{2} {3}] {4} -> {5}{6}", row.Index, row.Name, col.Group, col.Name,
                            cellValue != null ? !cellValue : (bool?)null,
                            cellValue, Environment.NewLine
                        );
                }
            }
            return result;
        }

        public ICommand _applySelectedImosCommand;
        public ICommand ApplySelectedImosCommand
        {
            // Created once on first access. It writes every item's Selected flag to its imos; the
            // rows change only on the next OnUpdate.
            get { return _applySelectedImosCommand ?? (_applySelectedImosCommand = new DelegateCommand(o =>
            {
                foreach (var item in ImosSource)
                {
                    item.Imos.UsedByOffMatrix = item.Selected;
                }
                OnPropertyChanged("ImosSource");
            })); }
        }

        public ICommand _applySelectedOutputsCommand;
        public ICommand ApplySelectedOutputsCommand
        {
            get { return _applySelectedOutputsCommand ?? (_applySelectedOutputsCommand = new DelegateCommand(o =>
            {
                ApllyOutpustSettings();
            })); }
        }

        /// <summary>
        /// Works on the component from the static main config rather than a config passed in, and
        /// does nothing when that component is absent.
        /// </summary>
        private void ApllyOutpustSettings()
        {
            var czg = MainViewModel.T200Static.Config.GetComponent<CZGOffMatrix>();
            if (czg == null)
                return;

            // All changes below sit between BeginBatchChanging and EndBatchChanging; no early exit
            // between them.
            czg.BeginBatchChanging();

            // The model order is made to match OutputSource position by position. New outputs are
            // inserted at index i, and existing ones are moved to index i. Everything beyond the view list's
            // length ends up at the tail.
            for (var i = 0; i < OutputSource.Count; i++)
            {
                var outputViewModel = OutputSource[i];
                CZGOffMatrixOutput offMatrixOutput;
                // A new entry gets a fresh output that is attached to its view model, so the
                // circuit mapping below can key on it.
                if (outputViewModel.IsNew) //создаем новый сигнал
                {
                    offMatrixOutput = new CZGOffMatrixOutput(czg);
                    outputViewModel.CZGOffMatrixOutput = offMatrixOutput;
                    czg.Insert(i, offMatrixOutput);
                }
                else
                {
                    offMatrixOutput = outputViewModel.CZGOffMatrixOutput;
                    // Example: model [A, B, C], view [B, A, C]. At i = 0, B has index 1, so it is
                    // removed and reinserted at 0, giving [B, A, C]. At i = 1, A already sits at 1
                    // and stays.
                    if (offMatrixOutput.Index != i)
                    {
                        czg.Remove(offMatrixOutput);
                        czg.Insert(i, offMatrixOutput);
                    }
                }
                // Names are copied on every pass, whether or not the output moved.
                offMatrixOutput.ShortName = outputViewModel.ShortName;
                offMatrixOutput.Name = outputViewModel.Name;
            }

            // Outputs beyond OutputSource's length are dropped from the end of the model.
            while (czg.Count > OutputSource.Count) //удаляем выходы, которых нет в рядах матрицы (например из другой группы)
                czg.RemoveAt(czg.Count - 1);

            // Groups the block circuits by their linked output; blocks that are null and circuits
            // without a link are skipped.
            var output2Cir = new Dictionary<CZGOffMatrixOutput, IList<ICzgOutputBlockCircuit>>();
            foreach (var block in Blocks.Where(c => c != null))
            {
                foreach (var blockCircuit in block.BlockCircuts)
                {
                    if (blockCircuit.OffMatrixOutputViewModel != null)
                    {
                        if (!output2Cir.Keys.Contains(blockCircuit.OffMatrixOutputViewModel.CZGOffMatrixOutput))
                            output2Cir[blockCircuit.OffMatrixOutputViewModel.CZGOffMatrixOutput] = new List<ICzgOutputBlockCircuit>();
                        output2Cir[blockCircuit.OffMatrixOutputViewModel.CZGOffMatrixOutput].Add(blockCircuit.OutputBlockCircuit);
                    }
                }
            }

            // Each output's circuits are made equal to the mapped set: unmapped ones are removed,
            // missing ones added. Outputs with no mapped circuits are cleared.
            foreach (var offMatrixOutput in czg)
            {
                if (output2Cir.Keys.Contains(offMatrixOutput))
                {
                    var blockCircuits = output2Cir[offMatrixOutput];
                    offMatrixOutput.BlockCircuits.RemoveAll(circuit => !blockCircuits.Contains(circuit));
                    foreach (var circuit in blockCircuits)
                        if (!offMatrixOutput.BlockCircuits.Contains(circuit))
                            offMatrixOutput.BlockCircuits.Add(circuit);
                }
                else
                {
                    offMatrixOutput.BlockCircuits.Clear();
                }
            }
            czg.EndBatchChanging();
        }

        public ICommand _moveDownCommand;
        public ICommand MoveDownCommand
        {
            get { return _moveDownCommand ?? (_moveDownCommand = new DelegateCommand(o =>
            {
                // Walks from the end so an item just moved down is not visited again, and adjacent
                // selected items move as a block. Example: [A, B, C, D] with B and C selected
                // becomes [A, B, D, C], then [A, D, B, C].
                for (var i = OutputSource.Count - 1; i >= 0; i--)
                {
                    if (SelectedItems.Contains(OutputSource[i]))
                        OutputSource.Move(i, i + 1);
                }
                OnPropertyChanged("OutputSource");
                OnPropertyChanged("SelectedItems");
                OnPropertyChanged("MoveDownCommand");
                OnPropertyChanged("MoveUpCommand");
            }, o =>
            {
                // Disabled when the list is empty or its last item is selected, which keeps i + 1
                // within range.
                var last = OutputSource.LastOrDefault();
                return last != null && !SelectedItems.Contains(last);
            })); }
        }

        public ICommand _moveUpCommand;
        public ICommand MoveUpCommand
        {
            get { return _moveUpCommand ?? (_moveUpCommand = new DelegateCommand(o =>
            {
                // Walks forward for the same reason as MoveDown. Example: [A, B, C, D] with B and
                // C selected becomes [B, A, C, D], then [B, C, A, D].
                for (var i = 0; i < OutputSource.Count; i++)
                {
                    if (SelectedItems.Contains(OutputSource[i]))
                        OutputSource.Move(i, i - 1);
                }
                OnPropertyChanged("OutputSource");
                OnPropertyChanged("SelectedItems");
                OnPropertyChanged("MoveUpCommand");
                OnPropertyChanged("MoveDownCommand");
            }, o =>
            {
                // Disabled when the list is empty or its first item is selected, which keeps i - 1
                // from going below zero.
                var first = OutputSource.FirstOrDefault();
                return first != null && !SelectedItems.Contains(first);
            })); }
        }
    }
}
