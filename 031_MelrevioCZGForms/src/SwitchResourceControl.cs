  /*
   * Shows and edits one switch resource table in a grid. Below two fixed header rows, each row is
   * a point with a current value, a switch count and a starting count for each phase. Assigning
   * the switch or the table type rebuilds the grid through UpdateView, which reads the switch
   * table chosen by SwitchTableType and the start tables of the phases. A committed edit goes from
   * CellParsing and the external validation hook into CellEndEdit, which picks a method by column.
   * Each of those methods wraps its change in a CzgCommand that runs through CzgCommandsManager
   * when one is set, or directly otherwise, and redraws the grid after execute and after undo.
   * Adding or removing a point changes the switch table and each phase table at the same index, so
   * row positions stay aligned.
   */
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using Melrevio.Common.Dialogs;
  using System.Globalization;
  using Melrevio.CZGLib.CZG;
  using Melrevio.CZGLib.CZG.Switch;
  using Melrevio.CZGForms.Controls;
  using Melrevio.CZGForms.Properties;
  using Melrevio.CZGForms.Utils;
  using Melrevio.CzgServices.TransactionService;
  using System.Drawing;

  namespace Melrevio.CZGForms
  {
      public partial class SwitchResourceControl : UserControl
      {
          #region consts
          /// <summary>
          /// Column layout: column 0 holds the current value, column 1 the point's switch count,
          /// and columns 2 to 4 the starting switch counts of phases one to three. Phase index j
          /// therefore maps to column 2 + j.
          /// </summary>
          private const int CurrentValue_ColIndex = 0;
          private const int SwitchCount_ColIndex = 1;
          private const int FirstSwitchPhaseSwitchCount_ColIndex = 2;

          private const int FirstPhase_RowIndex = 2;
          /// <summary>
          /// Rows 0 and 1 are frozen header rows, so data row r is table point r - 2. For example,
          /// grid row 4 is point 2.
          /// </summary>
          private const int HeaderRowCount = 2;
          #endregion consts

          #region members
          /// <summary>
          /// The switch whose tables are shown. When it is null, the grid is disabled and holds
          /// only the two header rows.
          /// </summary>
          private CZGSwitch m_CzgSwitch;
          /// <summary>
          /// Selects which of the switch's tables the grid reads and edits. It also picks the
          /// header labels and the table name used in command names.
          /// </summary>
          private SwitchTableInfoType m_SwitchTableType = SwitchTableInfoType.Off;
          private bool _allowUserToAddRemovePoints;
          #endregion members

          #region props
          /// <summary>
          /// Optional hook that CellValidating calls with this control as sender. With no hook set,
          /// no range checks run before CellEndEdit reads the value. CheckCell is public and takes
          /// the same event args, so a hook can forward to it.
          /// </summary>
          public Action<object, DataGridViewCellValidatingEventArgs> SwitchCellValidatingAction { get; set; }

          /// <summary>
          /// Each assignment rebuilds the whole grid through UpdateView.
          /// </summary>
          public CZGSwitch CzgSwitch
          {
              get { return m_CzgSwitch; }
              set
              {
                  m_CzgSwitch = value;
                  UpdateView();
              }
          }

          /// <summary>
          /// Changing the table type also rebuilds the grid, replacing the header labels and all
          /// data rows.
          /// </summary>
          public SwitchTableInfoType SwitchTableType
          {
              get{return m_SwitchTableType;}
              set
              {
                  m_SwitchTableType = value;
                  UpdateView();
              }
          }

          /// <summary>
          /// Only shows or hides the toolbar. The context menu reads the flag each time it opens,
          /// but the toolbar button handlers do not check it.
          /// </summary>
          public bool AllowUserToAddRemovePoints
          {
              get { return _allowUserToAddRemovePoints; }
              set
              {
                  _allowUserToAddRemovePoints = value;
                  toolStrip.Visible = value;
              }
          }

          /// <summary>
          /// When null, ExecuteCommand runs each command directly instead of handing it to a
          /// manager.
          /// </summary>
          public CzgCommandManager CzgCommandsManager { get; set; }

          /// <summary>
          /// Walks two owner levels up from the switch. Returns null when the switch or its direct
          /// owner is missing.
          /// </summary>
          public CzgConfigBase CzgConfig
          {
              get
              {
                  if (CzgSwitch != null && CzgSwitch.Owner != null)
                  {
                      return CzgSwitch.Owner.Owner;
                  }
                  else
                      return null;
              }
          }
          #endregion props

          #region .ctor
          public SwitchResourceControl()
          {
              // Must run first, because the following lines use the grid, toolbar and columns that
              // it creates.
              InitializeComponent();

              // Set through the property so that the toolbar becomes visible.
              AllowUserToAddRemovePoints = true;

              dataGridView1.ColumnHeadersVisible = false; //чтобы конечный пользователь не видел заголовков столбца

              // Creates the two header rows and freezes them so they stay in view while data rows
              // scroll.
              dataGridView1.RowCount = HeaderRowCount;
              dataGridView1.Rows[0].Frozen = true;
              dataGridView1.Rows[1].Frozen = true;

              dataGridView1[CurrentValue_ColIndex, 0].Value = Resources.SwitchResourceControl_SwitchResourceControl_Ток__кА;
              // These value types drive the grid's conversion of typed text. CellEndEdit later
              // casts column 0 values to double and all other columns to int.
              dataGridView1.Columns[0].ValueType = typeof(double);
              dataGridView1[SwitchCount_ColIndex, 0].Value = Resources.SwitchResourceControl_SwitchResourceControl_Кол_во_переключений;
              dataGridView1.Columns[SwitchCount_ColIndex].ValueType = typeof(int);
              dataGridView1[FirstSwitchPhaseSwitchCount_ColIndex, 0].Value = Resources.SwitchResourceControl_SwitchResourceControl_Начальное_количество_переключений;
              dataGridView1.Columns[FirstSwitchPhaseSwitchCount_ColIndex].ValueType = typeof(int);
              dataGridView1.Columns[3].ValueType = typeof(int);
              dataGridView1.Columns[4].ValueType = typeof(int);

              // Fills the header labels that depend on the table type. With no switch yet, the
              // grid is disabled and holds only the header rows.
              UpdateView();
          }
          #endregion .ctor

          #region UI Update & LogicLink
          /// <summary>
          /// Rebuilds the grid from the model: header texts for the current table type, one row per
          /// point in the switch table, per-phase start counts and phase column visibility. Every
          /// command calls this after execute and after undo, so the grid always reflects the model
          /// rather than being patched cell by cell.
          /// </summary>
          public void UpdateView()
          {
              dataGridView1[SwitchCount_ColIndex, 0].Value =
                  SwitchTableType == SwitchTableInfoType.Off ?
                  Resources.SwitchResourceControl_UpdateView_Кол_во_отключений :
                  Resources.SwitchResourceControl_UpdateView_Кол_во_включений;

              dataGridView1[FirstSwitchPhaseSwitchCount_ColIndex, 0].Value =
                  SwitchTableType == SwitchTableInfoType.Off ?
                  Resources.SwitchResourceControl_UpdateView_Начальное_кол_во_отключений :
                  Resources.SwitchResourceControl_UpdateView_Начальное_кол_во_включений;

              dataGridView1.Enabled = CzgSwitch != null;

              int rowCount = 0, phaseCount = 0;
              if(CzgSwitch != null)
              {
                  rowCount = CzgSwitch.GetSwitchTable(SwitchTableType).Count;
                  phaseCount = CzgSwitch.PhaseCount;
              }

              // Resizing RowCount adds or drops rows at the end. For example, a table of 3 points
              // gives 5 rows.
              dataGridView1.RowCount = HeaderRowCount + rowCount;

              // Both header rows are grayed and made read-only, so the user can edit data rows
              // only.
              for (int c = 0; c < dataGridView1.Columns.Count; c++)
              {
                  dataGridView1[c, 0].Style.BackColor = System.Drawing.SystemColors.Control;
                  dataGridView1[c, 0].ReadOnly = true;
                  dataGridView1[c, 1].Style.BackColor = System.Drawing.SystemColors.Control;
                  dataGridView1[c, 1].ReadOnly = true;
              }

              if(CzgSwitch != null)
              {
                  // Row 1 holds a label for each phase under the merged row-0 header. A null phase
                  // leaves only the prefix text.
                  for (int i = 0; i < CzgSwitch.PhaseCount; i++)
                  {
                      dataGridView1[FirstSwitchPhaseSwitchCount_ColIndex + i, 1].Value =
                          Resources.SwitchResourceControl_UpdateView_фаза_+ CzgSwitch.GetPhase(i)?.Name;
                  }

                  CZGSwitchTable switchTable = CzgSwitch.GetSwitchTable(SwitchTableType);
                  // Points fill rows from index 2 onward: the current value goes in column 0 and
                  // the switch count in column 1.
                  for (int i = 0; i < switchTable.Count; i++)
                  {
                      SwitchTableInfo ti = switchTable[i];

                      dataGridView1[CurrentValue_ColIndex, HeaderRowCount + i].Value =
                        ti.SwitchValue;
                      dataGridView1[SwitchCount_ColIndex, HeaderRowCount + i].Value =
                        ti.SwitchesCount;

                      for (int j = 0; j < phaseCount; j++)
                      {
                          // When the phase is null, the comparison with null is false, so the skip
                          // is not taken and the null-conditional chain writes null into the cell.
                          CZGSwitchPhase switchPhase = CzgSwitch.GetPhase(j);
                          //если в таблице этой фазы нет столько строк, оставляем поле фаза в строке пустым
                          if (switchPhase?.GetStartSwitchTable(SwitchTableType)?.Count <= i)
                              continue;

                          dataGridView1[FirstSwitchPhaseSwitchCount_ColIndex + j, HeaderRowCount + i].Value =
                              CzgSwitch.GetPhase(j)?.GetStartSwitchTable(SwitchTableType)[i];
                      }
                  }

                  // Shows phase columns 2, 3 and 4 only for phases that exist; for example,
                  // PhaseCount 2 hides column 4. The loop bound of three matches the three phase
                  // columns in the grid.
                  for (int i = 1; i <= 3; i++)
                  {
                      dataGridView1.Columns[FirstSwitchPhaseSwitchCount_ColIndex + i - 1].Visible = CzgSwitch.PhaseCount >= i;
                  }
              }
          }
          #endregion UI Update & LogicLink

          #region PRIVATE service methods

          /// <summary>
          /// Hands the command to the manager when one is set; otherwise runs it once directly.
          /// </summary>
          protected void ExecuteCommand(ICzgCommand czgCommand)
          {
              if (CzgCommandsManager != null)
                  CzgCommandsManager.Execute(czgCommand);
              else
                  czgCommand.Execute();
          }
          #endregion PRIVATE service methods

          #region private methods

          /// <summary>
          /// Appends a zero point (current 0, count 0) to the selected switch table and a zero
          /// start count to each phase table, keeping every phase table as long as the switch
          /// table. This needs a non-null CzgSwitch; the Add toolbar button is enabled only when a
          /// switch is set.
          /// </summary>
          private void AddPoint()
          {
              CZGSwitch czgSwitch = CzgSwitch;
              string switchTableName = SwitchTableType == SwitchTableInfoType.Off ? Resources.SwitchResourceControl_AddPoint_Отключения : Resources.SwitchResourceControl_AddPoint_Включения;
              string commandName =
                  string.Format(CultureInfo.CurrentCulture,
                                Resources.SwitchResourceControl_AddPoint_Добавление_точки_в_таблицу__0__переключателя__1_, switchTableName, czgSwitch.Name);

              var czgCommand = new CzgCommand(commandName);
              // The table is taken before the command runs, so the action changes the table of the
              // type selected when the point was added.
              CZGSwitchTable switchTable = czgSwitch.GetSwitchTable(SwitchTableType);

              czgCommand.Action = () =>
              {
                  switchTable.Add(new SwitchTableInfo(0, 0));

                  for (int i = 0; i < CzgSwitch.PhaseCount; i++)
                  {
                      CZGSwitchPhase switchPhase = czgSwitch.GetPhase(i);
                      CZGSwitchStartSwitchesList phaseTable = switchPhase.GetStartSwitchTable(SwitchTableType);
                      phaseTable.Add(0);
                  }
              };

              // Refreshing after both execute and undo keeps the grid in step with the model in
              // either direction.
              czgCommand.AfterExecute += (sender, e) =>
              {
                  UpdateView();
              };

              czgCommand.AfterUndo += (sender, e) =>
              {
                  UpdateView();
              };

              ExecuteCommand(czgCommand);
          }

          /// <summary>
          /// Removes index pointIndex from the switch table and the same index from each phase
          /// table, keeping them aligned. Both callers derive pointIndex from the current grid row
          /// minus the two header rows.
          /// </summary>
          private void RemovePoint(int pointIndex)
          {
              CZGSwitch czgSwitch = CzgSwitch;
              string switchTableName = SwitchTableType == SwitchTableInfoType.Off ? Resources.SwitchResourceControl_AddPoint_Отключения : Resources.SwitchResourceControl_AddPoint_Включения;
              string commandName =
                  string.Format(CultureInfo.CurrentCulture,
                                Resources.SwitchResourceControl_RemovePoint_Удаление_точки_из_таблицы__0__переключателя__1_, switchTableName, czgSwitch.Name);

              var czgCommand = new CzgCommand(commandName);
              CZGSwitchTable switchTable = czgSwitch.GetSwitchTable(SwitchTableType);

              czgCommand.Action = () =>
              {
                  switchTable.RemoveAt(pointIndex);

                  for (int i = 0; i < CzgSwitch.PhaseCount; i++)
                  {
                      CZGSwitchPhase switchPhase = czgSwitch.GetPhase(i);
                      CZGSwitchStartSwitchesList phaseTable = switchPhase.GetStartSwitchTable(SwitchTableType);

                      phaseTable.RemoveAt(pointIndex);
                  }
              };

              czgCommand.AfterExecute += (sender, e) =>
              {
                  UpdateView();
              };

              CzgMemento memento = null;

              if (CzgConfig != null)
              {
                  memento = CzgConfig.GetMemento();
              }

              czgCommand.AfterUndo += (sender, e) =>
              {
                  UpdateView();
              };

              ExecuteCommand(czgCommand);
          }

          /// <summary>
          /// Replaces the point with a new SwitchTableInfo that carries the new current and the
          /// point's existing switch count. Values that differ by less than Double.Epsilon count as
          /// unchanged, so no command is created.
          /// </summary>
          private void ChangeCzgSwitchTablePointCurrentValue(int pointIndex, double newValue)
          {
              CZGSwitchTable switchTable = CzgSwitch.GetSwitchTable(SwitchTableType);
              if (Math.Abs(switchTable[pointIndex].SwitchValue - newValue) < Double.Epsilon)
                  return;

              string switchTableName = SwitchTableType == SwitchTableInfoType.Off ? Resources.SwitchResourceControl_AddPoint_Отключения : Resources.SwitchResourceControl_AddPoint_Включения;
              string commandName =
                  string.Format(CultureInfo.CurrentCulture,
                                Resources.SwitchResourceControl_ChangeCzgSwitchTablePointCurrentValue_Изменение_тока_точки_в_таблице__0__переключателя__1_, switchTableName,
                                CzgSwitch.Name);

              var czgCommand = new CzgCommand(commandName);
              czgCommand.Action = () =>
              {
                  switchTable[pointIndex] = new SwitchTableInfo(newValue, switchTable[pointIndex].SwitchesCount);
              };

              czgCommand.AfterExecute += (sender, e) => UpdateView();
              czgCommand.AfterUndo += (sender, e) => UpdateView();

              ExecuteCommand(czgCommand);
          }

          /// <summary>
          /// Same pattern for the switch count: a new SwitchTableInfo keeps the current value, and
          /// an equal count returns without creating a command.
          /// </summary>
          private void ChangeCzgSwitchTablePointSwitchesCount(int pointIndex, int newValue)
          {
              CZGSwitchTable switchTable = CzgSwitch.GetSwitchTable(SwitchTableType);
              if (switchTable[pointIndex].SwitchesCount == newValue)
                  return;

              string switchTableName = SwitchTableType == SwitchTableInfoType.Off ? Resources.SwitchResourceControl_AddPoint_Отключения : Resources.SwitchResourceControl_AddPoint_Включения;
              string commandName =
                  string.Format(CultureInfo.CurrentCulture,
                                Resources.SwitchResourceControl_ChangeCzgSwitchTablePointSwitchesCount_Изменение_количества_переключений_точки_в_таблице__0__переключателя__1_, switchTableName,
                                CzgSwitch.Name);

              var czgCommand = new CzgCommand(commandName);
              czgCommand.Action = () =>
              {
                  switchTable[pointIndex] = new SwitchTableInfo(switchTable[pointIndex].SwitchValue, newValue);
              };

              czgCommand.AfterExecute += (sender, e) =>
              {
                  UpdateView();
              };

              czgCommand.AfterUndo += (sender, e) =>
              {
                  UpdateView();
              };

              ExecuteCommand(czgCommand);
          }

          /// <summary>
          /// Keeps each phase's starting count no larger than the point's switch count. It collects
          /// the phase tables whose value at pointIndex exceeds newValue and lowers them all in one
          /// command. For example, counts A=3, B=7, C=10 with a new switch count of 5 become A=3,
          /// B=5, C=5. If no phase exceeds the new count, no command is created.
          /// </summary>
          private void ChangeCzgSwitchPhaseABCSetValidatedCount(CZGSwitch czgSwitch, int pointIndex, int newValue)
          {
              var phaseTables = new List<CZGSwitchStartSwitchesList>();
              bool corrected = false;
              for (int i = 0; i < czgSwitch.PhaseCount; i++)
              {
                  CZGSwitchStartSwitchesList phaseTable = czgSwitch.GetPhase(i)?.GetStartSwitchTable(SwitchTableType);
                  if (phaseTable != null && phaseTable[pointIndex] > newValue)
                  {
                      corrected = true;
                      phaseTables.Add(phaseTable);
                  }
              }

              if (!corrected)
                  return;

              string switchTableName = SwitchTableType == SwitchTableInfoType.Off ?
                  Resources.SwitchResourceControl_AddPoint_Отключения : Resources.SwitchResourceControl_AddPoint_Включения;
              string commandName = string.Format(CultureInfo.CurrentCulture,
                      Resources.SwitchResourceControlNewValueForAllPhases, switchTableName, CzgSwitch.Name);

              var czgCommand = new CzgCommand(commandName);
              czgCommand.Action = () =>
              {
                  foreach (var phaseTable in phaseTables)
                  {
                      phaseTable[pointIndex] = Math.Min(newValue, phaseTable[pointIndex]);
                  }
              };

              czgCommand.AfterExecute += (sender, e) =>
              {
                  UpdateView();
              };

              czgCommand.AfterUndo += (sender, e) =>
              {
                  UpdateView();
              };

              ExecuteCommand(czgCommand);
          }

          /// <summary>
          /// Sets one phase's starting count at pointIndex. A null phase or an unchanged value
          /// returns without a command. The upper bound against the point's switch count is checked
          /// in CheckCell, not here.
          /// </summary>
          private void ChangeCzgSwitchPhaseStartSwitchesCount(CZGSwitchPhase switchPhase, int pointIndex, int newValue)
          {
              if (switchPhase == null)
                  return;

              CZGSwitchStartSwitchesList phaseTable = switchPhase.GetStartSwitchTable(SwitchTableType);
              if (phaseTable[pointIndex] == newValue)
                  return;

              string switchTableName = SwitchTableType == SwitchTableInfoType.Off ? Resources.SwitchResourceControl_AddPoint_Отключения : Resources.SwitchResourceControl_AddPoint_Включения;
              string commandName =
                  string.Format(CultureInfo.CurrentCulture,
                                Resources.SwitchResourceControl_ChangeCzgSwitchPhaseStartSwitchesCount_Изменение_начального_количества_переключений_в_таблице__0__переключателя__1__фазы__2_, switchTableName,
                                CzgSwitch.Name, switchPhase.Name);

              var czgCommand = new CzgCommand(commandName);
              czgCommand.Action = () =>
              {
                  phaseTable[pointIndex] = newValue;
              };

              czgCommand.AfterExecute += (sender, e) =>
              {
                  UpdateView();
              };

              czgCommand.AfterUndo += (sender, e) =>
              {
                  UpdateView();
              };

              ExecuteCommand(czgCommand);
          }
          #endregion

          /// <summary>
          /// Context menu entry for adding a point; it has the same effect as the Add toolbar
          /// button.
          /// </summary>
          private void добавитьТочкуЗависимостиToolStripMenuItem_Click(object sender, EventArgs e)
          {
              AddPoint();
          }

          /// <summary>
          /// CancelEdit discards any value still being typed and EndEdit leaves edit mode, so no
          /// pending edit is committed into the row being removed. CurrentRow is not checked here;
          /// the Opening handler shows this item only while a data row is current.
          /// </summary>
          private void mnuItmDelPoint_Click(object sender, EventArgs e)
          {
              dataGridView1.CancelEdit();
              dataGridView1.EndEdit();

              int pointIndex = dataGridView1.CurrentRow.Index - HeaderRowCount;
              RemovePoint(pointIndex);
          }

          /// <summary>
          /// Recomputed every time the menu opens. Delete appears only when add/remove is allowed
          /// and the current row is a data row (index 2 or more). Add appears whenever add/remove
          /// is allowed.
          /// </summary>
          private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
          {
              mnuItmDelPoint.Enabled = mnuItmDelPoint.Visible = AllowUserToAddRemovePoints && dataGridView1.CurrentRow != null &&
                  !(dataGridView1.CurrentRow.Index < HeaderRowCount);
              mnuItmAddPoint.Visible = mnuItmAddPoint.Enabled = AllowUserToAddRemovePoints;
          }

          /// <summary>
          /// Pushes a committed edit into the model, choosing the method by column. Header rows and
          /// negative column indices are ignored. The casts rely on the column value types and on
          /// CellParsing converting column 0 to a double.
          /// </summary>
          private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
          {
              DataGridView dataGridView = sender as DataGridView;
              if (e.RowIndex < HeaderRowCount || e.ColumnIndex < 0 ||
                  dataGridView == null)
                  return;

              int pointIndex = e.RowIndex - HeaderRowCount;

              if (e.ColumnIndex == CurrentValue_ColIndex)
              {
                  ChangeCzgSwitchTablePointCurrentValue(pointIndex, (double)dataGridView[e.ColumnIndex, e.RowIndex].Value);
              }
              else if (e.ColumnIndex == SwitchCount_ColIndex)
              {
                  // Changing a switch count makes two commands: the count change itself, then a
                  // clamp that lowers any phase starting count above the new value.
                  int switchCount = (int)dataGridView[e.ColumnIndex, e.RowIndex].Value;
                  ChangeCzgSwitchTablePointSwitchesCount(pointIndex, switchCount);
                  ChangeCzgSwitchPhaseABCSetValidatedCount(CzgSwitch, pointIndex, switchCount);
              }
              else
              {
                  // Columns 2 to 4 map to phases 0 to 2.
                  int switchPhaseIndex = e.ColumnIndex - FirstSwitchPhaseSwitchCount_ColIndex;
                  ChangeCzgSwitchPhaseStartSwitchesCount(CzgSwitch.GetPhase(switchPhaseIndex), pointIndex,
                      (int)dataGridView[e.ColumnIndex, e.RowIndex].Value);
              }
          }

          /// <summary>
          /// Validation is left entirely to the external hook; without one, nothing is checked
          /// here.
          /// </summary>
          private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
          {
              if (SwitchCellValidatingAction != null)
                  SwitchCellValidatingAction(this, e);
          }

          /// <summary>
          /// Checks a typed value in a data row. Column 0 must parse as a non-negative double,
          /// column 1 as a non-negative integer, and columns 2 to 4 as a non-negative integer no
          /// greater than the row's switch count. On failure the edit is cancelled and a message
          /// shows the allowed range; e.Cancel is not set. For example, with a switch count of 100,
          /// typing 120 in a phase column gives a range message of 0 to 100.
          /// </summary>
          public void CheckCell(DataGridViewCellValidatingEventArgs e)
          {
              if (e.RowIndex < HeaderRowCount || e.ColumnIndex < 0)
                  return;
              String str = String.Empty;

              if (e.ColumnIndex == 0)
              {
                  double d;
                  if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out d) ||
                      d < 0)
                      str = String.Format(CultureInfo.CurrentCulture,
                                          Resources.ARMVectorsForm_dtGrdVectors_CellValidating_ValueMustBeInRange,
                                          "0", Double.MaxValue);
              }
              else
              {
                  int testCount;
                  if (!Int32.TryParse(e.FormattedValue.ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out testCount) ||
                      testCount < 0)
                  {
                      // For an unparsable or negative phase value, the message takes its upper
                      // bound from the switch count cell of the same row.
                      if (e.ColumnIndex == SwitchCount_ColIndex)
                          str = String.Format(CultureInfo.CurrentCulture,
                              Resources.SwitchResourceControl_MustBeInRange,
                              "0", Int32.MaxValue);
                      else if(e.ColumnIndex < 5)
                          str = String.Format(Resources.SwitchResourceControl_MustBeInRange, "0", DataParser.ParseDouble(dataGridView1[SwitchCount_ColIndex, e.RowIndex].Value.ToString()));
                  }
                  else
                      if (e.ColumnIndex > SwitchCount_ColIndex && e.ColumnIndex < 5)
                      {
                          double switchCount = DataParser.ParseDouble(dataGridView1[1, e.RowIndex].Value.ToString());
                          if (testCount > switchCount)
                              str = String.Format(CultureInfo.CurrentCulture,
                                                  Resources.ARMVectorsForm_dtGrdVectors_CellValidating_ValueMustBeInRange,
                                                  "0", switchCount);
                      }
              }

              if (!String.IsNullOrEmpty(str))
              {
                  dataGridView1.CancelEdit();

                  ArmMessageBox.Show(str,
                                     Resources.SwitchResourceControl_dataGridView1_CellValidating_Редактирование_переключателя,
                                     MessageBoxButtons.OK, MessageBoxIcon.Hand);
                  return;
              }
          }

          private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
          {
              DataGridView dataGridView;
              if ((dataGridView = sender as DataGridView) != null)
              {
                  // Updates a static minimum height on CollapsablePanel on every paint: (first row
                  // height + 1) times the row count, plus the scroll bar height. For example,
                  // 22-pixel rows, 5 rows and a 17-pixel scroll bar give 23 × 5 + 17 = 132.
                  CollapsablePanel.MinDataGridViewHeight = (dataGridView1.Rows[0].Height + 1) * dataGridView1.RowCount + SystemInformation.HorizontalScrollBarHeight;
                  //объединяем ячейки "Фаза"
                  if (e.ColumnIndex >= FirstSwitchPhaseSwitchCount_ColIndex && e.RowIndex == 0)
                  {
                      int wholeCellWidth = 0;
                      // The row-0 cells from column 2 onward are painted as one merged cell. Each
                      // phase column is first widened to fit its row-1 label plus 9 pixels. If
                      // their total width is still narrower than the row-0 text, every phase
                      // column gets an equal share plus 9; for example, text 240 pixels wide over
                      // 3 columns gives 89 each.
                      int cell00minWidth = TextRenderer.MeasureText(dataGridView.Rows[0].Cells[FirstSwitchPhaseSwitchCount_ColIndex].Value.ToString(), Font).Width;
                      for (int i = FirstSwitchPhaseSwitchCount_ColIndex; i < dataGridView1.Columns.Count; i++)
                      {
                          int cellMinWidth = 0;
                          if (dataGridView.Rows[1].Cells[i].Value != null)
                              cellMinWidth = TextRenderer.MeasureText(dataGridView.Rows[1].Cells[i].Value.ToString(), Font).Width + 9;
                          if (dataGridView.Columns[i].Width < cellMinWidth)
                              dataGridView.Columns[i].Width = cellMinWidth;
                          wholeCellWidth += dataGridView.Columns[i].Width;
                      }
                      if (wholeCellWidth < cell00minWidth)
                      {
                          int cellMinWidth = cell00minWidth / (dataGridView1.Columns.Count - FirstSwitchPhaseSwitchCount_ColIndex) + 9;
                          for (int i = FirstSwitchPhaseSwitchCount_ColIndex; i < dataGridView1.Columns.Count; i++)
                              dataGridView.Columns[i].Width = cellMinWidth;
                      }
                      // The rectangle starts at column 2's row-0 cell, moves up 1 pixel and grows
                      // 1 taller to cover the top border, and spans the summed column widths. It
                      // is drawn for each of these cells and marked handled, so the default
                      // painting does not split it.
                      var cellBounds = dataGridView.GetCellDisplayRectangle(FirstSwitchPhaseSwitchCount_ColIndex, 0, false);
                      cellBounds.Location = new System.Drawing.Point(cellBounds.Left, cellBounds.Top - 1);
                      cellBounds.Height += 1;
                      cellBounds.Width = wholeCellWidth;
                      DataGridViewPainter.DrawCell(e.Graphics, cellBounds, e.CellStyle.BackColor, dataGridView1.GridColor, true);
                      TextRenderer.DrawText(e.Graphics, (dataGridView[FirstSwitchPhaseSwitchCount_ColIndex, 0].Value ?? String.Empty).ToString(), e.CellStyle.Font, cellBounds, e.CellStyle.ForeColor);
                      e.Handled = true;
                  }
                  else if ((e.ColumnIndex == CurrentValue_ColIndex || e.ColumnIndex == SwitchCount_ColIndex)
                      && (e.RowIndex == 0 || e.RowIndex == 1))
                  {
                      // объединяем ячейки "Ток (А)" и "Кол-во отключений"
                      var cellBounds = dataGridView.GetCellDisplayRectangle(e.ColumnIndex, 0, false);
                      // Columns 0 and 1 merge their two header rows: the rectangle grows by row
                      // 1's height, and the row-0 text is drawn vertically centred with word wrap.
                      // The value in row 1 of these columns is never painted.
                      cellBounds.Location = new System.Drawing.Point(cellBounds.Left, cellBounds.Top - 1);
                      cellBounds.Height += 1;
                      cellBounds.Height += dataGridView.GetCellDisplayRectangle(e.ColumnIndex, 1, false).Height;
                      DataGridViewPainter.DrawCell(e.Graphics, cellBounds, e.CellStyle.BackColor, dataGridView1.GridColor, true);
                      var textFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;
                      TextRenderer.DrawText(e.Graphics, (dataGridView[e.ColumnIndex, 0].Value ?? String.Empty).ToString(), e.CellStyle.Font, cellBounds, e.CellStyle.ForeColor, textFlags);
                      //линия разделения ячейки "Кол-во отключений"
                      if (e.ColumnIndex == SwitchCount_ColIndex)
                      {
                          // Redraws the column 1 divider with its own width, because the merged
                          // drawing paints over the grid's divider. The line sits 2 pixels in from
                          // the right edge.
                          int dividerWidth = dataGridView.Columns[SwitchCount_ColIndex].DividerWidth;
                          using (Pen pen = new Pen(dataGridView1.GridColor, dividerWidth))
                          {
                              e.Graphics.DrawLine(pen, cellBounds.Right - 1 - 1, cellBounds.Top, cellBounds.Right - 1 - 1, cellBounds.Bottom);
                          }
                      }
                      e.Handled = true;
                  }
              }
              //активируем кнопки
              toolStripButtonRemove.Enabled = dataGridView1.CurrentRow != null && dataGridView1.CurrentRow.Index > 1;
              // The toolbar buttons are re-evaluated on every cell paint. Remove needs a data row
              // to be current (index above 1), and Add needs a switch.
              toolStripButtonAdd.Enabled = CzgSwitch != null;
          }

          /// <summary>
          /// Column 0 text goes through DataParser.ParseDouble, and setting ParsingApplied stops
          /// the grid's own parsing. Other columns fall back to the grid's conversion to their int
          /// value type.
          /// </summary>
          private void dataGridView1_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
          {
              if (e.RowIndex < HeaderRowCount ||
                  e.ColumnIndex < 0)
                  return;

              if (e.ColumnIndex == CurrentValue_ColIndex)
              {
                  e.Value = DataParser.ParseDouble(e.Value.ToString());
                  e.ParsingApplied = true;
              }

          }

          private void toolStripButtonAdd_Click(object sender, EventArgs e)
          {
              AddPoint();
          }

          /// <summary>
          /// Unlike the context menu handler, this checks the current row itself, because the
          /// Remove button's enabled state is refreshed only when cells repaint.
          /// </summary>
          private void toolStripButtonRemove_Click(object sender, EventArgs e)
          {
              if (dataGridView1.CurrentRow != null && !(dataGridView1.CurrentRow.Index < HeaderRowCount))
              {
                  dataGridView1.CancelEdit();
                  dataGridView1.EndEdit();

                  var pointIndex = dataGridView1.CurrentRow.Index - HeaderRowCount;
                  RemovePoint(pointIndex);
              }
          }
      }
  }
