/*
 * Builds the data behind a grid that links signals (rows, taken from the configuration's matrix)
 * to output circuits (columns). OnUpdate rebuilds the rows on every call, but builds the columns
 * only on the first call; it then scans every row and column to fill three lists of cells: those
 * that are set, changed and differing. Click toggles one cell and keeps those three lists in step
 * with the row. SetSelPos places the selection overlays at 20 units per cell, and
 * GenerateChangeReport prints ChangedCells. InitColumns fills Blocks, and OnUpdate reads it for
 * the active-signals filter, so the columns must exist before the rows are filtered.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Arm4.Model;
using Melrevio.CZGLib.CZG.Version;

namespace Arm4.View
{
  internal class MatrixPageViewModel : PageViewModel
  {
    // Fields ==========================================

    private readonly IList<CzgProtect2> _protectList;

    /// <summary>
    /// Stays null when the list constructor is used; its presence makes OnUpdate add logic-scheme
    /// rows instead of ungrouped rows.
    /// </summary>
    private readonly string _protectGroupName;

    private bool _selBoxVisible;

    /// <summary>
    /// Set by OnUpdate only when separate per-setting-group cells are built.
    /// </summary>
    public int ActiveGroup;

    private bool _showActiveSignalsOnly;


    // Properties ==========================================

    public List<MatrixRowViewModel> Rows { get; private set; }

    public ObservableCollection<MatrixRowViewModel> RowsReadonly { get; set; }

    public List<MatrixColumnViewModel> Columns { get; private set; }

    public ObservableCollection<MatrixColumnViewModel> ColumnsReadonly { get; set; }

    public List<MatrixColumnGroupViewModel> ColumnGroups { get; private set; }

    public double ColumnsWidth { get; set; }

    public double RowsHeight { get; set; }

    public ObservableCollection<MatrixCellViewModel> Cells { get; set; }

    public ObservableCollection<MatrixCellViewModel> ChangedCells { get; set; }

    public ObservableCollection<MatrixCellViewModel> DiffCells { get; set; }

    public Thickness SelBoxMargin { get; set; }

    public Thickness SelColMargin { get; set; }

    public Thickness SelRowMargin { get; set; }

    public bool SelBoxVisible
    {
      get { return _selBoxVisible; }
      set
      {
        _selBoxVisible = value;
        OnPropertyChanged("SelBoxVisible");
      }
    }

    public bool GroupBoxVisible { get; set; }

    public Thickness GroupBoxMargin { get; set; }

    public List<MatrixCellGroupViewModel> CellGroups { get; set; }

    /// <summary>
    /// Reads true only while the button is enabled as well; setting a different value calls
    /// OnUpdate() again, and setting the same value does nothing.
    /// </summary>
    public bool ShowActiveSignalsOnly
    {
      get
      {
        return ActiveSignalsButtonEnable && _showActiveSignalsOnly;
      }
      set
      {
        if (_showActiveSignalsOnly == value)
          return;
        _showActiveSignalsOnly = value;
        OnUpdate();
      }
    }

    public bool ActiveSignalsButtonEnable { get; set; }

    /// <summary>
    /// A false value makes every non-flex row read-only in OnUpdate.
    /// </summary>
    public bool AllowMatrixHardEditing { get => MainViewModel.AllowUserPermission(Terminal200Permissions.S_MatrixR); }

    /// <summary>
    /// A false value makes every flex row read-only in OnUpdate.
    /// </summary>
    public bool AllowMatrixFlexEditing { get => MainViewModel.AllowUserPermission(Terminal200Permissions.S_MatrixA); }

    public static string ProtectLogicImosGroup = Cfg.Properties.Resources.LogicSignals;

    /// <summary>
    /// Starts empty, so before InitColumns assigns it, the active-signals filter matches no row.
    /// </summary>
    protected List<CzgDigitalBlock> Blocks { get; set; } = [];


    // Construction ==========================================

    public MatrixPageViewModel(CzgProtectGroup protectGroup)
    {
      _protectList = protectGroup.Protects;
      _protectGroupName = protectGroup.Name;
    }

    public MatrixPageViewModel(IList<CzgProtect2> protectList)
    {
      _protectList = protectList;
    }



    // Methods ==========================================

    protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
    {
      // The rebuild runs through the application dispatcher's BeginInvoke, so it is queued rather
      // than run inline; if there is no current Application or dispatcher, nothing is rebuilt.
      ProgressView.Execute(Cfg.Properties.Resources.LoadingTableProgress, () =>
      Application.Current?.Dispatcher?.BeginInvoke(
        new Action(() =>
        {

          // Per-group cells need all three conditions: the version check, more than one setting
          // suite, and a matrix that is not shared across suites. Otherwise CellGroups keeps its
          // earlier value (null at first), and SetSelPos then skips the group box.
          if (config.CzgVersion >= "4.5.0.7")
          {
            if (config.SettingSuiteList.Count > 1)
            {
              if (!config.SettingSuiteList.CommonMatrixForAllSettingGroups)
              {
                CellGroups = config.SettingSuiteList.Select(s => new MatrixCellGroupViewModel(s.Name)).ToList();
                OnPropertyChanged(nameof(CellGroups));
                ActiveGroup = config.SettingSuiteList.ActiveSettingsIndex;
              }
            }
          }




          // Rows are discarded and rebuilt from scratch on each update.
          Rows = new List<MatrixRowViewModel>();
          // ColumnsReadonly is created here once and filled only by an InitColumns override. Because
          // InitColumns runs only once, later updates keep the existing ColumnsReadonly.
          RowsReadonly = [];
          ColumnsReadonly ??= [];

          // Columns and groups are built once; later updates reuse them and the Blocks that
          // InitColumns set.
          if (Columns == null || ColumnGroups == null)
          {
            ColumnGroups = new List<MatrixColumnGroupViewModel>();
            Columns = new List<MatrixColumnViewModel>();

            InitColumns(config);
          }

          foreach (var protect in _protectList)
          {
            // With the filter on, a signal is kept only if it has active links into at least one
            // of Blocks.
            Rows.AddRange(GetProtectImosList(config, protect).Where(x => !ShowActiveSignalsOnly || Blocks.Any(x.HasActiveLinks)).Select(imos => new MatrixRowViewModel(this, protect.Name, imos)));
          }

          if (!string.IsNullOrEmpty(_protectGroupName))
          {
            // Elements of type "Protect" inside the named logic block are left out of this group's
            // rows.
            foreach (var imos in GetLogicProtectImoses(config, _protectGroupName, new[] { "Protect" })
              .Where(x => !ShowActiveSignalsOnly || Blocks.Any(x.HasActiveLinks)))
            {
              Rows.Add(new MatrixRowViewModel(this, ProtectLogicImosGroup, imos));
            }
          }
          else
          {
            // Without a group name, every signal that has no protection group and is not already a
            // row is added under the no-group heading.
            foreach (var i in config.Matrix.ImosList.Where(i => i.ProtectionGroup == null &&
              Rows.All(r => r.Imos != i) && (!ShowActiveSignalsOnly || Blocks.Any(i.HasActiveLinks))))
            {
              Rows.Add(new MatrixRowViewModel(this, Cfg.Properties.Resources.NoGroup, i));
            }
          }


          OnPropertyChanged("ColumnGroups");
          OnPropertyChanged("Rows");
          OnPropertyChanged("Columns");

          // Each cell is 20 units square; for example, 12 columns give a width of 240, and 5 rows
          // give a height of 101.
          ColumnsWidth = Columns.Count * 20;
          RowsHeight = Rows.Count * 20 + 1;

          OnPropertyChanged("ColumnsWidth");
          OnPropertyChanged("RowsHeight");

          Cells = new ObservableCollection<MatrixCellViewModel>();
          ChangedCells = new ObservableCollection<MatrixCellViewModel>();
          DiffCells = new ObservableCollection<MatrixCellViewModel>();

          // Each of the three checks is independent: a cell that is set and changed but equal goes
          // into Cells and ChangedCells only.
          for (int row = 0; row < Rows.Count; row++)
          {
            var r = Rows[row];
            for (int column = 0; column < Columns.Count; column++)
            {
              if (r[column])
              {
                Cells.Add(new MatrixCellViewModel(row, column, ""));
              }

              if (r.IsChanged[column])
              {
                ChangedCells.Add(new MatrixCellViewModel(row, column, ""));

              }

              if (!r.IsEquals[column])
              {
                DiffCells.Add(new MatrixCellViewModel(row, column, ""));
              }
            }
          }
          OnPropertyChanged("Cells");
          OnPropertyChanged("ChangedCells");
          OnPropertyChanged("DiffCells");

          // A row is read-only if it is the diagnostic LEDs row, or if the user lacks the
          // permission for its kind of signal (flex or hard).
          RowsReadonly.AddItems(Rows.Where(r => r.Imos == config.Matrix.GetImosDiagnosticLEDs() || (r.Imos.IsFlex && !AllowMatrixFlexEditing) || (!r.Imos.IsFlex && !AllowMatrixHardEditing)));

          OnPropertyChanged("RowsReadonly");
        })));
    }

    /// <summary>
    /// Keeps only the signals whose discrete signal belongs to the given protect, and excludes
    /// calculated protect signals.
    /// </summary>
    public static List<CzgImos2> GetProtectImosList(Melrevio.CZGLib.CZG2.CzgConfig2 config, CzgProtect2 protect) => [.. config.Matrix.ImosList.Where(imos => imos.DiscreteSignal is CzgProtectDiscreteSignal and not CzgProtectCalculatedDiscreteSignal && ((CzgProtectDiscreteSignal)imos.DiscreteSignal).Protect == protect)];

    /// <summary>
    /// Finds the logic block of type "ProtectLogicBlock" with the given name, and returns an empty
    /// list if there is none. It then takes the elements without a grandparent whose rectangles
    /// overlap that block. From their children that lie outside that set, it collects the Label of
    /// every "Out" Blockconnector. The result is each matrix signal whose FSAddress equals one of
    /// those labels.
    /// </summary>
    public static List<CzgImos2> GetLogicProtectImoses(Melrevio.CZGLib.CZG2.CzgConfig2 config, string protectGroupName, string[] ignoreTypes = null)
    {
      var b = MainViewModel.T200Static.HardLogicScheme;
      var group = b.Elements.FirstOrDefault(e => e.Name == protectGroupName && e.Type == "ProtectLogicBlock");
      if (group == null)
        return [];

      // The first element of the scheme list is never considered.
      var groupElements = b.Elements.Skip(1).Where(e => e.Parent?.Parent == null && Rect.Intersect(group.Rect, e.Rect) != Rect.Empty).ToArray();

      var labels = new List<string>();

      foreach (var logicSchemeElement in groupElements)
      {
        // The group element itself is skipped, and so is any element whose Type exactly matches an
        // entry in ignoreTypes.
        if (logicSchemeElement == group || (ignoreTypes != null && ignoreTypes.Any(t => t.Equals(logicSchemeElement.Type))))
          continue;
        foreach (
          var logicSchemeElement2 in
            b.Elements.Where(e => e.Parent == logicSchemeElement && !groupElements.Contains(e)))
          if (logicSchemeElement2.Type == "Blockconnector" && logicSchemeElement2.Attributes["ConnectorType"].Equals("Out"))
            labels.Add(logicSchemeElement2.Attributes["Label"]);
      }

      // Results follow the order of ImosList, not the order of the labels, and a label collected
      // twice adds nothing extra.
      return [.. config.Matrix.ImosList.Where(i => labels.Contains(i.FSAddress))];
    }

    /// <summary>
    /// Works like GetLogicProtectImoses, but over every "ProtectLogicBlock" at once, and returns
    /// the signals not reached by any collected label. With no such block at all, it returns an
    /// empty list rather than every signal.
    /// </summary>
    public static List<CzgImos2> GetNonLogicProtectImosesAll(Melrevio.CZGLib.CZG2.CzgConfig2 config)
    {
      var b = MainViewModel.T200Static.HardLogicScheme;
      var groups = b.Elements.Where(e => e.Type == "ProtectLogicBlock").ToList();
      if (!groups.Any())
        return [];

      var groupsElements = b.Elements.Skip(1).Where(e => e.Parent?.Parent == null && groups.Any(g => Rect.Intersect(g.Rect, e.Rect) != Rect.Empty)).ToArray();

      var labels = new List<string>();

      foreach (var logicSchemeElement in groupsElements)
      {
        // Any element that is itself one of the group blocks is not searched for connectors.
        if (groups.Contains(logicSchemeElement))
          continue;
        foreach (
          var logicSchemeElement2 in
            b.Elements.Where(e => e.Parent == logicSchemeElement && !groupsElements.Contains(e)))
          if (logicSchemeElement2.Type == "Blockconnector" && logicSchemeElement2.Attributes["ConnectorType"].Equals("Out"))
            labels.Add(logicSchemeElement2.Attributes["Label"]);
      }

      return [.. config.Matrix.ImosList.Where(i => !labels.Contains(i.FSAddress))];
    }

    /// <summary>
    /// Creates one column per digital output circuit, numbered OutputIndex + 1 (so output 0 is
    /// shown as 1). A block with no such circuits gets no column group, but it stays in Blocks and
    /// still counts for the active-signals filter.
    /// </summary>
    protected virtual void InitColumns(Melrevio.CZGLib.CZG2.CzgConfig2 config)
    {
      Blocks = config.BlockList.GetDigitalOutputsBlocks;

      foreach (var block in Blocks)
      {
        var cs = block.Circuits.OfType<CzgDigitalOutputBlockCircuit>().Select(
          c => new MatrixColumnViewModel(this, c, block.Name, c.OutputIndex + 1)).ToList();
        if (!cs.Any())
          continue;
        Columns.AddRange(cs);
        ColumnGroups.Add(new MatrixColumnGroupViewModel { Name = block.Name, Columns = cs });
      }
    }


    /// <summary>
    /// Out-of-range positions and cells in a read-only row or column are ignored. Otherwise the
    /// row's value is flipped, and its IsChanged and IsEquals flags are read back so the three cell
    /// lists match it.
    /// </summary>
    public void Click(int row, int col)
    {

      if (row >= Rows.Count || col >= Columns.Count)
        return;

            // These lookups scan the whole lists, and they run before the read-only check.
            var cell = Cells.FirstOrDefault(c => c.Row == row && c.Column == col);
            var chCell = ChangedCells.FirstOrDefault(c => c.Row == row && c.Column == col);
            var diffCell = DiffCells.FirstOrDefault(c => c.Row == row && c.Column == col);

            if ((RowsReadonly.Contains(Rows[row])) || (ColumnsReadonly.Contains(Columns[col])))            
              return;



            if (cell != null)
      {
        // Clicked on Checked
        Rows[row][col] = false;
        Cells.Remove(cell);
      }
      else
      {// Clicked on not Checked
        Rows[row][col] = true;
        Cells.Add(new MatrixCellViewModel(row, col, ""));
      }

      // For example, clicking an originally set cell off adds it to ChangedCells; clicking it on
      // again restores the original value and removes it.
      if (Rows[row].IsChanged[col])
      {
        if (chCell == null)
          ChangedCells.Add(new MatrixCellViewModel(row, col, ""));
      }
      else
      {
        if (chCell != null)
          ChangedCells.Remove(chCell);
      }
      if (Rows[row].IsEquals[col])
      {

        if (diffCell != null)
          DiffCells.Remove(diffCell);
      }
      else
      {
        if (diffCell == null)
          DiffCells.Add(new MatrixCellViewModel(row, col, ""));

      }
      Columns[col].UpdateTooltip();
    }

    /// <summary>
    /// Moves the selection box, column marker and row marker to the cell at 20 units per cell; the
    /// column offsets are shifted left by 1, and the column marker sits at a fixed top of 19.
    /// </summary>
    public void SetSelPos(int row, int col, Size groupBoxSize)
    {
      if (row >= Rows.Count || col >= Columns.Count)
        return;

      SelBoxMargin = new Thickness(col * 20 - 1, row * 20, 0, 0);
      SelColMargin = new Thickness(col * 20 - 1, 19, 0, 0);
      SelRowMargin = new Thickness(0, row * 20, 0, 0);

      OnPropertyChanged("SelBoxMargin");
      OnPropertyChanged("SelColMargin");
      OnPropertyChanged("SelRowMargin");


      if (CellGroups != null)
      {
        // The needed width includes the size of the current left margin. For example, with a box
        // 70 wide, a margin of 0, 10 columns and col 8: 70/20 = 3.5 exceeds the 2 remaining
        // columns, so left = 20 - 70 = -50.
        var w = groupBoxSize.Width + System.Math.Abs(GroupBoxMargin.Left);
        var left = w / 20 > Columns.Count - col ? 20 - w : 0;

        GroupBoxMargin = new Thickness(left, 20, 0, 0);
        OnPropertyChanged("GroupBoxMargin");

        if (CellGroups != null)
        {
          // Copies this cell's value for each setting group, indexed by group, and shows the box
          // only when the row reports the cell as not equal.
          for (int i = 0; i < CellGroups.Count; i++)
            CellGroups[i].Value = Rows[row].Values[col][i];
          GroupBoxVisible = !Rows[row].IsEquals[col];
          OnPropertyChanged("GroupBoxVisible");
        }

      }

    }

    /// <summary>
    /// Returns an empty string when nothing has changed. Each line shows the old value as the
    /// opposite of the current one, because a changed boolean cell always held the other value
    /// before.
    /// </summary>
    public string GenerateChangeReport()
    {
      var s = string.Empty;

      if (ChangedCells.Any())
      {
        s += string.Format("\t{0}{1}", Cfg.Properties.Resources.OutputsMatrix, System.Environment.NewLine);
        foreach (var cell in ChangedCells)
        {
          var row = Rows[cell.Row];
          var column = Columns[cell.Column];
          var b = row[cell.Column];
          s += string.Format("\t\t[{0}. {1}]-[{2} {3}] {4} -> {5}{6}", row.Index, row.Name, column.Group, column.Name, !b, b, System.Environment.NewLine);
        }
      }

      return s;
    }
  }

  /// <summary>
  /// Uses the indication block's LED columns instead of digital output circuits, and marks
  /// read-only every column whose circuit does not allow signal-setting changes.
  /// </summary>
  internal class MatrixIndicationPageVm : MatrixPageViewModel
  {
    // Construction ==========================================

    public MatrixIndicationPageVm(CzgProtectGroup protectGroup)
      : base(protectGroup)
    {
    }

    public MatrixIndicationPageVm(IList<CzgProtect2> protectList)
      : base(protectList)
    {
    }


    // Methods ==========================================

    protected override void InitColumns(Melrevio.CZGLib.CZG2.CzgConfig2 config)
    {
      CzgIndicationBlock indicationBlock = config.BlockList.IndicationBlock;
      if (indicationBlock == null)
        return;

      Blocks = new List<CzgDigitalBlock> { indicationBlock };
      // x runs across all LED columns, so circuits are used in sequence: LED columns of 4 and 3
      // take circuits 0–3 and 4–6, shown as 1–4 and 1–3.
      var x = 0;
      foreach (var c in indicationBlock.LzgBlock.Columns)
      {
        var group = new List<MatrixColumnViewModel>();

        for (int i = 0; i < c.LedsCount; i++, x++)
          group.Add(new MatrixColumnViewModel(this, indicationBlock.Circuits[x], c.ColumnName, i + 1));

        Columns.AddRange(group);
        ColumnGroups.Add(new MatrixColumnGroupViewModel { Name = c.ColumnName, Columns = group });
      }

      // Replaces the collection created in OnUpdate.
      ColumnsReadonly = new ObservableCollection<MatrixColumnViewModel>(
        Columns.Where(c => !c.Circuit.SignalSettingChangeEnabled).ToList());
    }
  }

  // Classes ==========================================

  internal class MatrixColumnGroupViewModel : ViewModelBase
  {
    public string Name { get; set; }

    /// <summary>
    /// Uses the same 20 units per column as ColumnsWidth, so a group spans exactly its columns.
    /// </summary>
    public double Width { get { return Columns.Count * 20; } }

    public List<MatrixColumnViewModel> Columns { get; set; }


    // Construction ==========================================

    public MatrixColumnGroupViewModel()
    {
    }
  }
}
