/*
 * View models behind the off-matrix editor. They read and write the shared
 * `MainViewModel.T200Static.Config`, mainly its `OffMatrix`, which links indicators (imos) to
 * off-matrix outputs. A row reads a cell through its owner's column list and writes it back into
 * `OffMatrix`. After a write it refreshes that column's tooltip and its own cached per-column
 * flags and per-group values. Rows size their arrays from `Owner.Columns.Count` when they are
 * built, so the owner's columns must be filled before any row is created. Further classes wrap
 * indicators, outputs, block circuits and digital blocks for selection lists, with enablement
 * decided by IsFlex and user permissions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Arm4.Model;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.Common;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    #region Колонка

    /// <summary>
    /// One column of the grid, one per off-matrix output; its text comes from cached lists that
    /// UpdateTooltip rebuilds from the config, so call it after the matrix or the output's circuits
    /// change.
    /// </summary>
    class OffMatrixColumnViewModel : ViewModelBase<OffMatrixPageViewModel>
    {
        /// <summary>
        /// One-based display number, e.g. output Index 4 gives 5, shown as "05." by the D2 format
        /// in Name.
        /// </summary>
        private readonly int _index;
        public readonly CZGOffMatrixOutput OffMatrixOutput;
        /// <summary>
        /// Newline-prefixed lines, one per indicator that sets or toggles this output; an empty
        /// string makes Star blank.
        /// </summary>
        private string _assignedImoses;
        private List<string> _assignedOutputs;

        public string Group { get; set; }

        public string Name { get { return string.Format("{0:D2}. {1}:{2}", _index, OffMatrixOutput.ShortName, OffMatrixOutput.Name); } }

        public string Star { get { return _assignedImoses.Length > 0 ? "*" : ""; } }

        public string Tooltip { get { return Name + _assignedImoses; } }

        public string TooltipName { get { return Name + (_assignedOutputs.Any() ? $"\n{string.Join("\n", _assignedOutputs)}" : ""); } }

        public string SelectedOutputs { get { return _assignedOutputs.Any() ? $"{string.Join(", ", _assignedOutputs)}" : ""; } }

        /// <summary>
        /// Horizontal position on a 20-unit grid from the one-based number: Index 0 gives X 0,
        /// Index 3 gives 60.
        /// </summary>
        public double X { get { return (_index - 1) * 20; } }

        /// <summary>
        /// Uses the column's position in Owner.Columns, not _index, so it follows list order.
        /// </summary>
        public Thickness ReadonlyMargin { get { return new Thickness((Owner.Columns.IndexOf(this) * 20), 0, 0, 0); } }

        public string OutputShortName { get; set; }

        public string OutputName { get; set; }

        public OffMatrixColumnViewModel(OffMatrixPageViewModel owner, CZGOffMatrixOutput offMatrixOutput) : base(owner)
        {
            OffMatrixOutput = offMatrixOutput;
            _index = offMatrixOutput.Index + 1;
            OutputShortName = offMatrixOutput.ShortName;
            OutputName = offMatrixOutput.Name;
            // Must run here because Star, Tooltip and TooltipName read _assignedImoses and
            // _assignedOutputs, which stay null until UpdateTooltip fills them.
            UpdateTooltip();
        }

        /// <summary>
        /// Rebuilds both cached lists from the global config and then raises change notifications
        /// so bound text refreshes.
        /// </summary>
        public void UpdateTooltip()
        {
            var matrix = MainViewModel.T200Static.Config.Matrix;
            var off_matrix = MainViewModel.T200Static.Config.OffMatrix;
            _assignedImoses = string.Empty;
            // Indicators are scanned only when the output has block circuits; otherwise
            // _assignedImoses stays empty.
            if (OffMatrixOutput.BlockCircuits.Any())
            {
                foreach (var imos in matrix.ImosList)
                {
                    var value = off_matrix.GetValue(imos, OffMatrixOutput);

                    // Set adds a "+" line and Toggle a "■" line; any other value adds nothing.
                    switch (value)
                    {
                        case CZGOffMatrixValue.Set:
                            {
                                _assignedImoses += $"\n+ {((CZGObject)imos).Name}";
                                break;
                            }
                        case CZGOffMatrixValue.Toggle:
                            {
                                _assignedImoses += $"\n■ {((CZGObject)imos).Name}";
                                break;
                            }
                    }
                }
            }

            // For each digital output block, lists this output's circuits in that block as
            // one-based numbers, e.g. block B with OutputIndex 0 and 2 gives "B: 1, 3"; blocks
            // without a match are skipped.
            var output_blocks = MainViewModel.T200Static.Config.BlockList.GetDigitalOutputsBlocks;
            _assignedOutputs = new List<string>();
            foreach (var block in output_blocks)
            {
                var output_circuits = block.Circuits.OfType<ICzgOutputBlockCircuit>().Where(x => OffMatrixOutput.BlockCircuits.Contains(x)).ToList();
                if (output_circuits.Any())
                    _assignedOutputs.Add(((CZGObject)block).Name + ": " + string.Join(", ", output_circuits.Select(x => x.OutputIndex + 1)));
            }

            OnPropertyChanged("Star");
            OnPropertyChanged("Name");
            OnPropertyChanged("Tooltip");
            OnPropertyChanged("TooltipName");
        }
    }

    #endregion

    #region Строка

    /// <summary>
    /// One grid row per indicator; IsChanged, IsEquals and Values are indexed by column position in
    /// Owner.Columns, so an index outside the count at construction is out of range.
    /// </summary>
    class OffMatrixRowViewModel : ViewModelBase<OffMatrixPageViewModel>
    {
        public readonly CzgImos2 Imos;

        /// <summary>
        /// IsChanged[i] is true when any circuit of column i reports a changed bit for this
        /// indicator.
        /// </summary>
        public readonly bool[] IsChanged;
        /// <summary>
        /// IsEquals[i] is true when every circuit of column i has equal bits across groups; a
        /// column with no circuits gives true, because All on an empty set is true.
        /// </summary>
        public readonly bool[] IsEquals;

        /// <summary>
        /// номер индикатора
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// Имя индикатора
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Имя индикатора для ListBox
        /// </summary>
        public string IndName { get { return string.Format("{0}. {1}", Index, Name); } }

        /// <summary>
        /// Значения матрицы
        /// </summary>
        public bool?[][] Values;

        /// <summary>
        /// Группа матрицы ради которой фиксируется состояние.
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Значения отключающей матрицы (по индексу)
        /// </summary>
        public bool? this[int index]
        {
            // Reads with the default group -1; only Reset and Set map to false and true, and any
            // other value, such as Toggle, shows as null.
            get
            {
                return GetOffMatrixValue(Imos, Owner.Columns[index].OffMatrixOutput);
            }
            set
            {
                // A null value is stored as false; the write comes first so the tooltip and cached
                // values below read the new state.
                MainViewModel.T200Static.Config.OffMatrix.SetValue(Imos, Owner.Columns[index].OffMatrixOutput, value.HasValue ? value.Value : false);
                Owner.Columns[index].UpdateTooltip();
                UpdateValues(index);
            }
        }

        /// <summary>
        /// Recomputes the cached flags and the per-group values for one column from the config.
        /// </summary>
        private void UpdateValues(int index)
        {
            IsChanged[index] = Owner.Columns[index].OffMatrixOutput.BlockCircuits.Any(circuit => MatrixValueChanged(Imos, circuit));
            IsEquals[index] = Owner.Columns[index].OffMatrixOutput.BlockCircuits.All(circuit => MatrixValueIsAllEqual(Imos, circuit));

            // At least one group slot: SettingsGroupCount 0 gives one slot, 3 gives slots 0 to 2.
            var groups_count = MainViewModel.T200Static.Config.SettingsGroupCount > 0 ? MainViewModel.T200Static.Config.SettingsGroupCount : 1;
            Values[index] = new bool?[groups_count];
            for (int i = 0; i < groups_count; i++)
            {
                Values[index][i] = GetOffMatrixValue(Imos, Owner.Columns[index].OffMatrixOutput, i);
            }
        }

        /// <summary>
        /// Получить значения матрицы на конкретный выходной ПЭВМ для источника
        /// </summary>
        private bool? GetOffMatrixValue(ICzgImos imos, CZGOffMatrixOutput offOutput, int group = -1)
        {
            // Tests the row's Imos field, not the parameter, so a row without an indicator yields
            // null for every cell.
            if (Imos != null)
            {
                var value = MainViewModel.T200Static.Config.OffMatrix.GetValue(imos, offOutput, group);

                if (value == CZGOffMatrixValue.Reset)
                    return false;
                else if (value == CZGOffMatrixValue.Set)
                    return true;
            }

            return null;
        }

        /// <summary>
        /// Vertical offset from row position on a 20-unit grid plus 1, e.g. the third row (position
        /// 2) gets a top margin of 41.
        /// </summary>
        public Thickness ReadonlyMargin { get { return new Thickness(0, Owner.Rows.IndexOf(this) * 20 + 1, 0, 0); } }

        public OffMatrixRowViewModel(OffMatrixPageViewModel owner, string group, CzgImos2 imos)
            : base(owner)
        {
            Imos = imos;
            Index = (imos.Index + 1).ToString();
            Name = imos.Name;
            Group = group;

            // Array lengths are fixed to the current column count; columns added later get no
            // entries.
            IsChanged = new bool[Owner.Columns.Count];
            IsEquals = new bool[IsChanged.Length];
            Values = new bool?[IsChanged.Length][];
            // Fills the flag and value caches for every column so bindings have data before the
            // first edit.
            for (int i = 0; i < Owner.Columns.Count; i++)
                UpdateValues(i);
        }

        /// <summary>
        /// Проверка, изменился ли бит. Переопределяется в подкласссах.
        /// </summary>
        /// <param name="imos">Индикатор</param>
        /// <param name="circuit">Точка выхода блока</param>
        protected virtual bool MatrixValueChanged(ICzgImos imos, ICzgOutputBlockCircuit circuit)
        {
            // A missing indicator or circuit counts as unchanged.
            if (imos == null || circuit == null)
                return false;

            // Requires the indicator to be a CzgImos2 and the circuit's Block a CzgDigitalBlock; a
            // block without stored values counts as unchanged.
            var matrixValues = (imos as CzgImos2).MatrixRow.GetBlockMatrixValues((CzgDigitalBlock)circuit.Block);
            return matrixValues != null && matrixValues.BitValueChanged(circuit.OutputIndex, 0);
        }

        /// <summary>
        /// Проверка, одинаковы ли значения в группах. Переопределяется в подкласссах.
        /// </summary>
        /// <param name="imos">Индикатор</param>
        /// <param name="circuit">Точка выхода блока</param>
        protected virtual bool MatrixValueIsAllEqual(ICzgImos imos, ICzgOutputBlockCircuit circuit)
        {
            // A missing indicator or circuit counts as not equal, which makes All in UpdateValues
            // false for that column.
            if (imos == null || circuit == null)
                return false;

            var matrixValues = (imos as CzgImos2).MatrixRow.GetBlockMatrixValues((CzgDigitalBlock)circuit.Block);
            // A block without stored values counts as not equal.
            return matrixValues != null && matrixValues.BitValueIsAllEquals(circuit.OutputIndex);
        }
    }

    #endregion

    #region Точки пересечения

    /// <summary>
    /// Точка пересечения строки и колонки
    /// </summary>
    class OffMatrixCellViewModel : ViewModelBase
    {
        /// <summary>
        /// Grid coordinates of the cell; X and Y are derived from them once in the constructor.
        /// </summary>
        public readonly int Row;
        public readonly int Column;
        public double X { get; set; }
        public double Y { get; set; }
        public bool? Value { get; set; }

        public bool HasValue { get { return Value.HasValue; } }

        public OffMatrixCellViewModel(int r, int c, bool? value = null)
        {
            Row = r;
            Column = c;
            // Pixel position on the 20-unit grid: row 2, column 3 gives X 60, Y 40.
            X = c * 20;
            Y = r * 20;
            Value = value;
        }
    }

    /// <summary>
    /// Суммарная точка пересечения группы индикаторов и столбца
    /// </summary>
    class OffMatrixCellGroupViewModel : ViewModelBase
    {
        /// <summary>
        /// Unlike the plain cell, Value raises a change notification so a group total can be
        /// updated after creation.
        /// </summary>
        private bool? _value;

        public string Name { get; set; }

        public bool? Value { get { return _value; } set { _value = value; OnPropertyChanged("Value"); } }

        public OffMatrixCellGroupViewModel(string name)
        {
            Name = name;
        }
    }

    #endregion

    #region Выбор индикатора

    /// <summary>
    /// Indicator entry for a selection list; Selected starts from UsedByOffMatrix.
    /// </summary>
    class ImosSelectionViewModel : ViewModelBase
    {
        public CzgImos2 Imos { get; set; }

        public bool Selected { get; set; }

        public string Name { get; set; }

        public string Id { get; set; }

        public bool Enabled { get; set; }

        public ImosSelectionViewModel(CzgImos2 imos)
        {
            Imos = imos;
            Name = imos.Name;
            Selected = imos.UsedByOffMatrix;
            Id = (imos.Index + 1).ToString();
            // Diagnostic indicators are enabled only if already used; then flex indicators need
            // S_MatrixA and others S_MatrixR, e.g. a non-flex, non-diagnostic indicator with only
            // S_MatrixA stays disabled.
            Enabled = (!imos.IsDiagnosticLEDs || imos.UsedByOffMatrix) &&                                                                       // диагностические индикаторы нельзя отметить самим, 
                (imos.IsFlex && MainViewModel.AllowUserPermission(Terminal200Permissions.S_MatrixA) ||                                          // но можно отметить через ПУИ
                !imos.IsFlex && MainViewModel.AllowUserPermission(Terminal200Permissions.S_MatrixR));
        }
    }

    #endregion

    #region Выходная точка

    /// <summary>
    /// Output entry for editing; IsNew is true when no CZGOffMatrixOutput is attached, as with the
    /// name-only constructor.
    /// </summary>
    class OffMatrixOutputViewModel : ViewModelBase
    {
        public CZGOffMatrixOutput CZGOffMatrixOutput { get; set; }
        public string _shortName;
        public string ShortName
        {
            get
            {
                return _shortName;
            }
            set
            {
                // Both constructors go through this setter, so an empty or null short name throws
                // ValidationException even when wrapping an existing output.
                if (string.IsNullOrEmpty(value))
                    throw new System.ComponentModel.DataAnnotations.ValidationException(Cfg.Properties.Resources.ValueCannotBeEmpty);
                else
                    _shortName = value;
            }
        }
        public string Name { get; set; }
        public bool _isSelected = false;
        public bool IsCut { get; set; }
        public bool IsNew { get { return CZGOffMatrixOutput == null; } }

        public OffMatrixOutputViewModel(string shortName, string name)
        {
            ShortName = shortName;
            Name = name;
        }

        public OffMatrixOutputViewModel(CZGOffMatrixOutput offCircuit)
        {
            CZGOffMatrixOutput = offCircuit;
            ShortName = offCircuit.ShortName;
            Name = offCircuit.Name;
        }

        public override string ToString()
        {
            return $"{ShortName}:{Name}";
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
            }
        }

        public bool Enabled
        {
            get
            {
                // A missing output counts as non-flex, so new entries need S_MatrixR.
                return CZGOffMatrixOutput?.IsFlex == true && MainViewModel.AllowUserPermission(Terminal200Permissions.S_MatrixA) ||
                    CZGOffMatrixOutput?.IsFlex != true && MainViewModel.AllowUserPermission(Terminal200Permissions.S_MatrixR);
            }
        }
    }

    #endregion

    #region Цепь блока

    /// <summary>
    /// Output circuit of a block with an optionally linked output entry; IsReadOnly decides whether
    /// it can be edited.
    /// </summary>
    class CzgDigitalBlockCircuitViewModel : ViewModelBase
    {
        public OffMatrixOutputViewModel OffMatrixOutputViewModel { get; set; }
        public ICzgOutputBlockCircuit OutputBlockCircuit { get; set; }

        public string Name
        {
            get
            {
                return OutputBlockCircuit.Name;
            }
        }

        public int Index { get; private set; }

        public CzgDigitalBlockCircuitViewModel(ICzgOutputBlockCircuit circuit, int index)
        {
            OutputBlockCircuit = circuit;
            Index = index;
        }

        public bool IsReadOnly
        {
            get
            {
                // A linked output that the user may not edit locks the circuit first.
                if (OffMatrixOutputViewModel != null && !OffMatrixOutputViewModel.Enabled)
                    return true;

                var diod = OutputBlockCircuit as CzgDigitalOutputBlockCircuit;
                // A circuit of an indication block is locked when its signal setting may not
                // change.
                if (diod?.Owner is CzgIndicationBlock && !diod.SignalSettingChangeEnabled)
                    return true;

                // Otherwise the circuit is read-only when it is missing, its output is disabled or
                // no output entry is linked.
                return
                    OutputBlockCircuit == null ||
                    OutputBlockCircuit.OutputEnabled == false ||
                    OffMatrixOutputViewModel == null;
            }
        }
    }

    #endregion

    #region Цифровой блок

    /// <summary>
    /// Digital block with its circuit entries for a selection tree.
    /// </summary>
    class DigitalBlockViewModel : ViewModelBase
    {
        public ICzgDigitalBlock Block { get; set; }
        public ObservableCollection<CzgDigitalBlockCircuitViewModel> BlockCircuts { get; private set; }

        public DigitalBlockViewModel(ICzgDigitalBlock block)
        {
            Block = block;
            // Starts empty; the circuit entries are added by the code that builds the tree.
            BlockCircuts = new CustomObservableCollection<CzgDigitalBlockCircuitViewModel>();
        }

        public override string ToString()
        {
            // Display text such as "Name(LzgName)".
            return $"{Block.Name}({Block.LzgName})";
        }
    }

    #endregion

    /// <summary>
    /// Interaction logic for OffMatrixView.xaml
    /// </summary>
    public partial class OffMatrixView : UserControl
    {
        public OffMatrixView()
        {
            InitializeComponent();
        }
    }
}
