/*
 * Builds and edits a grid that links receiver commands (rows) to line-interface transmitter
 * signals (columns), using the current configuration. OnUpdate rebuilds everything on the UI
 * dispatcher: the rows, columns and their per-interface groups, plus three coordinate lists
 * (linked cells, changed cells and locked cells). Click toggles a link in the row model and keeps
 * the linked and changed lists in step. The locked list covers only the cells of the visible
 * window, so scrolling must call UpdateRowReadOnlyCells or UpdateColumnReadOnlyCells to shift it.
 * GetMatrixCellReadOnly reads Config, so it needs an OnUpdate to have run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cfg.Properties;
using Melrevio.Base;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Telerik.Windows.Controls;

namespace Arm4.View.DigitalInterfaceUnit
{
  /// <summary>
  /// Each cell is a 20-pixel square: the screen counts, ColumnsWidth, RowsHeight and the selection
  /// margins all multiply or divide by 20.
  /// </summary>
  class MatrixLineInterfaceViewModel : PageViewModel
  {
    public event EventHandler ColumnsChanged;
    public List<MatrixLineInterfaceRowViewModel> Rows { get; private set; }

    public List<MatrixLineInterfaceColumnViewModel> Columns { get; private set; }

    public List<MatrixLineInterfaceColumnGroupViewModel> ColumnGroups { get; private set; }

    public double ColumnsWidth { get; set; }

    public double RowsHeight { get; set; }

    /// <summary>
    /// This is the height of the visible window in rows; ReadOnlyCells holds only cells inside a
    /// window of this many rows and columnsScreenCount columns.
    /// </summary>
    public int rowscreenCount { get; set; }

    public int columnsScreenCount { get; set; }

    /// <summary>
    /// Cells, ChangedCells and ReadOnlyCells store positions as indexes into Rows and Columns, so
    /// they are only valid for the lists built by the same OnUpdate.
    /// </summary>
    public ObservableCollection<MatrixLineInterfaceCellViewModel> Cells { get; set; }

    public ObservableCollection<MatrixLineInterfaceCellViewModel> ChangedCells { get; set; }

    public ObservableCollection<MatrixLineInterfaceCellViewModel> ReadOnlyCells { get; set; }

    public MatrixCommandList FirstUserCommands { get; set; }

    public IEnumerable<CzgImos2> TransmitterCommands { get; set; }

    public IEnumerable<CzgImos2> ReceiverCommands { get; set; }

    public DelegateCommand MouseEnterCommand { get; set; }

    public DelegateCommand MouseLeaveCommand { get; set; }

    public DelegateCommand EnableLineInterfaceOpenCommand { get; set; }

    private readonly IList<CzgProtect2> _protectList;
    private readonly string _protectGroupName;

    public Thickness SelBoxMargin { get; set; }

    public Thickness SelColMargin { get; set; }

    public Thickness SelRowMargin { get; set; }

    private bool _selBoxVisible;

    /// <summary>
    /// The mouse enter and leave commands set this, showing the selection box only while the
    /// pointer is over the grid.
    /// </summary>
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

    /// <summary>
    /// This is false when no line interface is enabled, including when the list is empty.
    /// </summary>
    public bool MatrixEnabled => Config.UpaskInterfaceSettings.LineInterfaces.Any(x => x.GeneralParams.EnableLineInterface);

    public int ActiveGroup;

    public Thickness GroupBoxMargin { get; set; }

    protected List<CzgDigitalBlock> Blocks { get; set; } = new List<CzgDigitalBlock>();

    public List<MatrixLineInterfaceCellGroupViewModel> CellGroups { get; set; }

    public List<MatrixLineInterfaceColumnGroupViewModel> Cell_Groups { get; private set; }

    public List<MatrixLineInterfaceRowGroupViewModel> RowsGroups { get; set; }

    public bool ActiveSignalsButtonEnable { get; set; }

    private bool _showActiveSignalsOnly;

    public MatrixLineInterfaceViewModel()
    {
      // With a 1080×1920 screen, (1080−535)/20 = 27.25 rounds up to 28 rows and (1920−935)/20 =
      // 49.25 rounds up to 50 columns.
      rowscreenCount = (int)Math.Ceiling((SystemParameters.PrimaryScreenHeight - 535.0) / 20.0);
      columnsScreenCount = (int)Math.Ceiling((SystemParameters.PrimaryScreenWidth - 935.0) / 20.0);
      Columns = new List<MatrixLineInterfaceColumnViewModel>();
      MouseEnterCommand = new DelegateCommand(MouseEnterFunc);
      MouseLeaveCommand = new DelegateCommand(MouseLeaveFunc);
      EnableLineInterfaceOpenCommand = new DelegateCommand(EnableLineInterfaceOpenFunc);
    }

    /// <summary>
    /// OnUpdate sets this inside the dispatched callback; until that callback runs it stays null.
    /// </summary>
    public Melrevio.CZGLib.CZG2.CzgConfig2 Config;
    protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
    {
      ProgressView.Execute(Resources.LoadingTableProgress, () =>
      {
        // The rebuild is queued on the UI dispatcher, so it runs asynchronously from the progress
        // callback; if there is no Application or Dispatcher, nothing is rebuilt.
        Application.Current?.Dispatcher?.BeginInvoke(new Action(() =>
        {
          Config = config;
          // Receiver line-interface signals are kept only when their own interface is enabled; the
          // signal's LineInterface value indexes the LineInterfaces list directly.
          var commands = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgReceiverLineInterfaceSignal t &&
            config.UpaskInterfaceSettings.LineInterfaces[t.LineInterface].GeneralParams.EnableLineInterface).ToList();
          // The copy of the user commands is made only on the first update, so later updates keep
          // the first snapshot.
          if (FirstUserCommands == null)
          {
            FirstUserCommands = new MatrixCommandList(config);
            FirstUserCommands.AddRange(config.UpaskInterfaceSettings.MatrixCommand.UserCommands);
          }
          // Column grouping starts at interface 0 when the first interface is enabled and at 1
          // otherwise, including when the list is empty.
          var activeLineIface = config.UpaskInterfaceSettings.LineInterfaces.FirstOrDefault()?.GeneralParams.EnableLineInterface == true ? 0 : 1;
          var signalsTrue = config.Matrix.ImosList.Where(x => !x.IsCPSignal && x.UsedByMatrixCommand && !x.IsFlex && !(x.DiscreteSignal is CzgLineInterfaceDiscreteSignal));
          // Union removes duplicates and keeps the line-interface receivers ahead of the plain
          // matrix-command signals.
          ReceiverCommands = commands.Union(signalsTrue).ToList();
          Rows = new List<MatrixLineInterfaceRowViewModel>();
          ColumnGroups = new List<MatrixLineInterfaceColumnGroupViewModel>();
          Cell_Groups = new List<MatrixLineInterfaceColumnGroupViewModel>();
          RowsGroups = new List<MatrixLineInterfaceRowGroupViewModel>();
          Columns = new List<MatrixLineInterfaceColumnViewModel>();
          // This is a deferred query, so each enumeration re-reads the configuration; Columns and
          // GetMatrixCellReadOnly both rely on it keeping the same order.
          TransmitterCommands = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgTransmitterLineInterfaceSignal t && config.UpaskInterfaceSettings.LineInterfaces[t.LineInterface].GeneralParams.EnableLineInterface);
          int lineIface = activeLineIface;
          int indexColumn = 0;
          // When there is no line-interface block, cnt is null, the comparison below is always
          // false, and every column stays in the starting group.
          int? cnt = config.BlockList.LineInterfaceBlock?.SignalsCount;
          int index = 1;
          // With SignalsCount 16 and interface 0 enabled, columns 0–15 get group 0, and the
          // seventeenth column starts group 1 with local index 0.
          TransmitterCommands.Each(c =>
          {
            if (indexColumn >= cnt)
            {
              lineIface++;
              indexColumn = 0;
            }
            Columns.Add(
              new MatrixLineInterfaceColumnViewModel(this, c, lineIface, indexColumn++, index++));
          });
          index = 1;
          // Rows that are not line-interface receivers get group 2, which puts them in the final
          // row group built below.
          Rows.AddRange(ReceiverCommands.Select(imos => new MatrixLineInterfaceRowViewModel(this,
            imos,
            (imos.DiscreteSignal as CzgReceiverLineInterfaceSignal)?.LineInterface ?? 2, index++)));
          OnPropertyChanged("ColumnGroups");
          OnPropertyChanged("Rows");
          OnPropertyChanged("Columns");
          OnPropertyChanged("MatrixEnabled");
          // For example, 30 columns give 600 pixels; the row height gets one extra pixel.
          ColumnsWidth = Columns.Count * 20;
          RowsHeight = Rows.Count * 20 + 1;
          OnPropertyChanged("ColumnsWidth");
          OnPropertyChanged("RowsHeight");
          Cells = new ObservableCollection<MatrixLineInterfaceCellViewModel>();
          ChangedCells = new ObservableCollection<MatrixLineInterfaceCellViewModel>();
          // Each row's indexer gives the current link and IsChanged marks a difference from the
          // stored state; both are copied into flat cell lists for the view.
          for (int i = 0; i < Rows.Count; i++)
          {
            MatrixLineInterfaceRowViewModel row = Rows[i];
            for (int j = 0; j < Columns.Count; j++)
            {
              if (row[j])
                Cells.Add(new MatrixLineInterfaceCellViewModel(i, j, Columns[j].Group, ""));
              if (row.IsChanged[j])
                ChangedCells.Add(new MatrixLineInterfaceCellViewModel(i, j, Columns[j].Group, ""));
            }
          }
          // Column and row groups are built per enabled interface in configuration order, and the
          // header shows the one-based interface number.
          config.UpaskInterfaceSettings.LineInterfaces.Where(x => x.GeneralParams.EnableLineInterface).Each(lineInterface =>
          {
            ColumnGroups.Add(new MatrixLineInterfaceColumnGroupViewModel
            {
              Name = string
                .Format(System.Globalization.CultureInfo.CurrentCulture, Resources.LineInterface,
                  lineInterface.Index + 1),
              Columns = Columns.Where(x => x.Group == lineInterface.Index).ToList()
            });
            Cell_Groups.Add(new MatrixLineInterfaceColumnGroupViewModel
            {
              Columns =  Columns.Where(x => x.Group == lineInterface.Index).ToList()
            });
            RowsGroups.Add(new MatrixLineInterfaceRowGroupViewModel
            {
              MatrixCellRows = Rows.Where(x => x.Group == lineInterface.Index).ToList()
            });
          });
          // The trailing group collects rows with group above 1, which are the plain signals given
          // group 2 above.
          RowsGroups.Add(
            new MatrixLineInterfaceRowGroupViewModel
            {
              MatrixCellRows = Rows.Where(x => x.Group > 1).ToList()
            });
          ReadOnlyCells = new ObservableCollection<MatrixLineInterfaceCellViewModel>();
          // Only the initial window (top-left rowscreenCount × columnsScreenCount cells) is
          // filled; the scroll methods extend it later.
          for (int rowIndex = 0; rowIndex < Rows.Count; ++rowIndex)
          {
            for (int columnIndex = 0; columnIndex < Columns.Count; ++columnIndex)
              if (GetMatrixCellReadOnly(rowIndex, columnIndex) && rowIndex < rowscreenCount && columnIndex < columnsScreenCount)
                ReadOnlyCells.Add(new MatrixLineInterfaceCellViewModel(rowIndex, columnIndex, Columns[columnIndex].Group, ""));
          }

          OnPropertyChanged("ColumnGroups");
          OnPropertyChanged("Cells");
          OnPropertyChanged("ChangedCells");
          OnPropertyChanged("ReadOnlyCells");
        }));
      });
    }
    private void MouseEnterFunc(object obj) =>
      SelBoxVisible = true;

    private void MouseLeaveFunc(object obj) =>
      SelBoxVisible = false;

    /// <summary>
    /// This opens the page whose title matches the common-parameters resource; if no page matches,
    /// null is passed.
    /// </summary>
    private void EnableLineInterfaceOpenFunc(object obj) =>
      MainViewModel.SelectionPage(Parent.Pages.FirstOrDefault(x =>
        x.Title.Equals(Resources.CommonParameters)));



    /// <summary>
    /// startY is the top row before the scroll and delta is the number of rows scrolled. With 28
    /// visible rows, startY 10 and delta 3, it drops rows below 13 or at or above 38 and adds rows
    /// 38–40; with delta −3 it drops rows below 10 or at or above 35 and adds rows 7–9.
    /// </summary>
    public void UpdateRowReadOnlyCells(int delta, int startX, int startY)
    {
      ReadOnlyCells.RemoveItems(delta > 0
        ? ReadOnlyCells.Where(x =>
          x.Row < startY + delta || !(x.Row < startY + rowscreenCount))
          .ToList()
        : ReadOnlyCells.Where(x =>
          x.Row < startY || !(x.Row < startY + rowscreenCount + delta))
          .ToList());
      // startY + delta must not be negative, because row numbers go straight into the list lookups
      // in GetMatrixCellReadOnly.
      int firstRow = startY + (delta > 0 ? rowscreenCount : delta);
      int endRow = Math.Min(firstRow + Math.Abs(delta), Rows.Count);
      int endColumn = Math.Min(startX + columnsScreenCount, Columns.Count);
      for (int row = firstRow; row < endRow; ++row)
      {
        for (int column = startX; column < endColumn; ++column)
        {
          if (GetMatrixCellReadOnly(row, column))
            ReadOnlyCells.Add(new MatrixLineInterfaceCellViewModel(row, column, Columns[column].Group, ""));
        }
      }
    }
    /// <summary>
    /// This mirrors UpdateRowReadOnlyCells for horizontal scrolling: startX is the left column
    /// before the scroll, and only rows of the current vertical window are checked.
    /// </summary>
    public void UpdateColumnReadOnlyCells(int delta, int startX, int startY)
    {
      ReadOnlyCells.RemoveItems(delta > 0
        ? ReadOnlyCells.Where(x =>
          x.Column < startX + delta || !(x.Column < startX + columnsScreenCount))
          .ToList()
        : ReadOnlyCells
          .Where(x => x.Column < startX || !(x.Column < startX + columnsScreenCount + delta))
          .ToList());
      int endRow = Math.Min(startY + rowscreenCount, Rows.Count);
      int firstColumn = startX + (delta > 0 ? columnsScreenCount : delta);
      int endColumn = Math.Min(firstColumn + Math.Abs(delta), Columns.Count);
      for (int row = startY; row < endRow; ++row)
      {
        for (int column = firstColumn; column < endColumn; ++column)
        {
          if (GetMatrixCellReadOnly(row, column))
            ReadOnlyCells.Add(new MatrixLineInterfaceCellViewModel(row, column, Columns[column].Group, ""));
        }
      }
    }

    /// <summary>
    /// Positions past the grid and locked cells are ignored. Otherwise the link is flipped in the
    /// row model and in Cells together, so the two stay matched.
    /// </summary>
    public void Click(int row, int col)
    {
      if (row >= Rows.Count || col >= Columns.Count || GetMatrixCellReadOnly(row, col))
        return;
      var nCell = Cells.FirstOrDefault(c => c.Row == row && c.Column == col);
      var changedCell = ChangedCells.FirstOrDefault(c => c.Row == row && c.Column == col);
      if (nCell != null)
      {
        Rows[row][col] = false;
        Cells.Remove(nCell);
      }
      else
      {
        Rows[row][col] = true;
        Cells.Add(new MatrixLineInterfaceCellViewModel(row, col, Columns[col].Group, ""));

      }
      // After the toggle, ChangedCells follows the row's IsChanged flag, so flipping a cell back
      // to its stored value removes it from the changed list.
      if (Rows[row].IsChanged[col])
      {
        if (changedCell == null)
          ChangedCells.Add(new MatrixLineInterfaceCellViewModel(row, col, Columns[col].Group, ""));
      }
      else
      {
        if (changedCell != null)
          ChangedCells.Remove(changedCell);
      }
      Columns[col].UpdateTooltip();
      MainViewModel.Instance.NotifyConfigChanged();
    }

    /// <summary>
    /// Margins place the selection box and highlights at 20-pixel cell positions; the column
    /// highlight sits 19 pixels down, below the header row.
    /// </summary>
    public void SetSelPos(int row, int col, Size groupBoxSize)
    {
      if (row >= Rows.Count || col >= Columns.Count)
        return;
      SelBoxMargin = new Thickness(col * 20 - 1, row * 20, 0.0, 0.0);
      SelColMargin = new Thickness(col * 20 - 1, 19.0, 0.0, 0.0);
      SelRowMargin = new Thickness(0.0, row * 20, 0.0, 0.0);
      OnPropertyChanged("SelBoxMargin");
      OnPropertyChanged("SelColMargin");
      OnPropertyChanged("SelRowMargin");
      if (CellGroups == null)
        return;
      double left = groupBoxSize.Width + Math.Abs(GroupBoxMargin.Left);
      // The group box shifts left when it would pass the last column. Starting from a zero margin,
      // a 100-pixel box needs 5 columns; at col 27 of 30 only 3 remain, so the margin becomes
      // 20−100 = −80.
      double groupBoxLeft = left / 20.0 > Columns.Count - col ? 20.0 - left : 0.0;
      GroupBoxMargin = new Thickness(groupBoxLeft, 20.0, 0.0, 0.0);
      OnPropertyChanged("GroupBoxMargin");
      // CellGroups[i] takes the i-th per-group value of the selected cell, and the box shows only
      // when those values differ.
      for (int index = 0; index < CellGroups.Count; ++index)
        CellGroups[index].Value = Rows[row].Values[col][index];
      GroupBoxVisible = !Rows[row].IsEquals[col];
      OnPropertyChanged("GroupBoxVisible");
    }

    /// <summary>
    /// Returns an empty string when nothing changed; otherwise it returns a header line followed by
    /// one line per changed cell.
    /// </summary>
    public string GenerateChangeReport()
    {
      string report = string.Empty;
      if (ChangedCells.Any())
      {
        report += string.Format("\t{0}{1}", Resources.OutputsMatrix, Environment.NewLine);
        foreach (var changedCell in ChangedCells)
        {
          MatrixLineInterfaceRowViewModel row = Rows[changedCell.Row];
          MatrixLineInterfaceColumnViewModel column = Columns[changedCell.Column];
          bool isLinked = row[changedCell.Column];
          // Each changed cell counts as a toggle, so the old state is written as the negation of
          // the current link, for example "False -> True" for a newly linked cell.
          report += string.Format("\t\t[{0}. {1}]-[{2} {3}] {4} -> {5}{6}", row.Index, row.Name, column.Group, column.Name,
            !isLinked, isLinked, Environment.NewLine);
        }
      }
      return report;
    }

    /// <summary>
    /// Decides whether a cell is locked, going by the user commands already assigned to the
    /// column's transmitter.
    /// </summary>
    public bool GetMatrixCellReadOnly(int receiverIndex, int transmitterIndex)
    {
      LineInterfaceMatrixCommands matrixCommand = Config.UpaskInterfaceSettings.MatrixCommand;
      CzgTransmitterLineInterfaceSignal transmitterImos= TransmitterCommands.ToList()[transmitterIndex].DiscreteSignal as CzgTransmitterLineInterfaceSignal;
      if (transmitterImos == null)
        return false;
      var currentSignal = ReceiverCommands.ToList()[receiverIndex];
      bool isReceiverImos = currentSignal.DiscreteSignal is CzgReceiverLineInterfaceSignal;
      // This turns the grid column into the transmitter's index within its own interface: with
      // SignalsCount 16 and interface 0 enabled, column 18 on interface 1 becomes local index 2.
      int _transmitterIndex = transmitterIndex - ((transmitterImos.LineInterface > 0 && matrixCommand.Owner.UpaskInterfaceSettings.LineInterfaces[0].GeneralParams.EnableLineInterface) ? matrixCommand.Owner.BlockList.LineInterfaceBlock.SignalsCount:0);
      IEnumerable<MatrixCommand> sourceSignals = matrixCommand.UserCommands.Where(x => x.LineInterface == transmitterImos.LineInterface && x.TransmitterCommandIndex == _transmitterIndex);
      // Line-interface receiver rows are never locked. A plain-signal row is locked only if it is
      // not already linked to this transmitter and the transmitter already has MaxMatrixCommands
      // or more plain-signal links. For example, with a limit of 4 and four links, the linked rows
      // stay editable so they can be cleared.
      return !isReceiverImos && (!sourceSignals.Any(x => x.UserCommand==currentSignal) && !(sourceSignals.Count(x => !(x.UserCommand.DiscreteSignal is CzgReceiverLineInterfaceSignal)) < matrixCommand.MaxMatrixCommands));
    }

  }
}
