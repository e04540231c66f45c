/*
 * Edits the oscillography part of the loaded configuration through three grids. The group grid
 * picks a signal group. The matrix control then shows that group's signals against five checkbox
 * columns, and the parameter grid edits timing and count values. Choosing a group rebuilds the
 * matrix rows; the painting and formatting handlers read each cell's flag and change state
 * straight from the configuration objects. Clicks, name edits and context-menu items all go
 * through SetSignalsColumnIndex inside a CzgCommand passed to ExecuteCommand, which then refreshes
 * the parameter grid. Shift and row-header selection state (shiftlist,
 * currentRowIndexSignalsGroups, selectedRow, the paint rows) is shared by the mouse, click and
 * formatting handlers and by CheckStatuses. Parameter edits pass CellValidating and CellParsing
 * before CellEndEdit hands them to the Change* methods, which clamp to limits and undo a value
 * when GetMaximumOscillogrammsCount returns zero.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using System.Drawing;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;

namespace Melrevio.CZGForms {
    public partial class OscillographyView2 : CzgDocumentView2
    {
        /// <summary>
        /// Set by MatrixMouseDown when the press lands on a row header (column below zero). While
        /// true, CheckStatuses reports no shift selection and MatrixFormattingCell paints the whole
        /// row at rowIndexPaint.
        /// </summary>
        private bool selectedRow = false;
        /// <summary>
        /// Shift selection: maps a matrix row index to the clicked matrix column plus one, because
        /// MatrixCellClick passes e.ColumnIndex + 1 to KeyDownShift. Keys are unique, so a range
        /// holds one column only; callers compare contextMenu.Tag with the first stored value minus
        /// one.
        /// </summary>
        private Dictionary<int, int> shiftlist = new Dictionary<int, int>();
        /// <summary>
        /// DataGridView row indices (matrix row plus one) of the row-header highlight now and
        /// before. Zero means no highlight, since every paint step requires a value above zero.
        /// </summary>
        private int rowIndexPaint, rowIndexOldPaint;
        /// <summary>
        /// Group index in which the last mouse-down or first shift-click happened, -1 until then. A
        /// shift selection only counts while this equals CurrentSignalsGroupIndex, so switching
        /// groups disables it.
        /// </summary>
        private int currentRowIndexSignalsGroups = -1;
        /// <summary>
        /// Anchor row of a shift range: the row of the shift-click that found shiftlist empty.
        /// KeyDownShift builds the range from here to the newly clicked row.
        /// </summary>
        int pervRowIndex;
        /// <summary>
        /// Row of the current cell in the group grid, -1 when there is none. OnUpdatingView fills
        /// group rows in key order, so the row number is compared directly with the
        /// SignalsGroupIndex_* constants.
        /// </summary>
        private int CurrentSignalsGroupIndex
        {
            get { return dtGrdVwSignalsGroups.CurrentCellAddress.Y; }
        }
        /// <summary>
        /// Group titles keyed by group row. OnUpdatingView shows only the first rowCnt keys, so
        /// this order decides which groups disappear when fewer rows are shown.
        /// </summary>
        private static readonly Dictionary<int, string> MSignalsGroupsTitles = new Dictionary<int, string>
                                                                 {
                                                                     {0, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_SignalsGroupsTitles_Цепи},
                                                                     {1, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_SignalsGroupsTitles_Входы_матрицы},
                                                                     {2, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_SignalsGroupsTitles_Вычисляемые_измерения},
                                                                     {3, Melrevio.CZGForms.Properties.Resources.PhysicalValueSignals},
                                                                     {4, Melrevio.CZGForms.Properties.Resources.OscillographyView2_SlowLogicOutputs},
                                                                     {5, Melrevio.CZGForms.Properties.Resources.OscillographyView2_SlowLogicInputs},
                                                                     {6, Melrevio.CZGLib.Properties.Resources.SettlementCycleSignals}
                                                                 };
        /// <summary>
        /// Group indices used by every switch in this view. They must match the keys of
        /// MSignalsGroupsTitles, because a row's title and its meaning both come from the row
        /// number.
        /// </summary>
        private const int SignalsGroupIndex_Chains = 0;
        private const int SignalsGroupIndex_Imos = 1;
        private const int SignalsGroupIndex_CalcIzm = 2;
        private const int SignalsGroupIndex_PhysSignals = 3;
        private const int SignalsGroupIndex_SlowLogicOutputs = 4;
        private const int SignalsGroupIndex_SlowLogicInputs = 5;
        private const int SignalsGroupIndex_SettlementCycleSignals = 6;

        /// <summary>
        /// Matrix column indices given to DataGridViewMatrix; the constructor makes
        /// SignalsColumnsCount columns, so every index must stay below it. Visibility per group is
        /// set in UpdateCurrentSignalsGroupView.
        /// </summary>
        private static int SignalsColumnsCount = 5;
        private static int SignalsColumnIndex_OscillographyStartEnabled = 0;
        private static int SignalsColumnIndex_OscillographyEnabled = 1;
        private static int SignalsColumnIndex_Oscillography = 2;
        private static int SignalsColumnIndex_OscillographyStart0to1 = 3;
        private static int SignalsColumnIndex_OscillographyStart1to0 = 4;

        /// <summary>
        /// Column headers keyed by the column constants. The constructor looks up every index from
        /// 0 to SignalsColumnsCount - 1, so a missing key throws KeyNotFoundException there. On
        /// newer versions the Start0to1 header is replaced later.
        /// </summary>
        private static readonly Dictionary<int, string> m_SignalsColumnsTitles = new Dictionary<int, string>
                                                                 {
                                                                        {
                                                                            SignalsColumnIndex_OscillographyStartEnabled,
                                                                            Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_SignalsColumnsTitles_Разрешение_пуска_осциллографа
                                                                            },
                                                                             {
                                                                            SignalsColumnIndex_OscillographyEnabled,
                                                                            Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_SignalsColumnsTitles_OscillEnabled
                                                                            },
                                                                     {SignalsColumnIndex_Oscillography, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_SignalsColumnsTitles_Осциллографирование},
                                                                     {
                                                                            SignalsColumnIndex_OscillographyStart0to1,
                                                                            Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_SignalsColumnsTitles_Пуск_осциллографирования},
                                                                     {SignalsColumnIndex_OscillographyStart1to0, Melrevio.CZGForms.Properties.Resources.OscillDownStart}
                                                                 };

        /// <summary>
        /// Lower bounds for the three time rows, used by the Change* methods and CellValidating
        /// only when the matching LimitsList entry is null.
        /// </summary>
        private const double DefaultMinTimeBeforeCrash = 0.2; //времени предаварии, сек
        private const double DefaultMinTimeAfterCrash = 0.2; // время после аварии, сек
        private const double DefaultMinCrashTime = 0.5; // максимальное время аварии, сек

        /// <summary>
        /// Layout of the parameter grid: column 0 holds titles and column 1 holds values. Rows 0 to
        /// 2 are seconds as double, row 3 a read-only computed maximum, row 4 the count as int, row
        /// 5 a read-only maximum count, and row 6 a checkbox.
        /// </summary>
        private const int OscillographyParametersRowsCount = 7;
        private const int OscillographyParameterRowIndex_TimeBeforCrashInSeconds = 0;
        private const int OscillographyParameterRowIndex_MaximumCrashTimeInSeconds = 1;
        private const int OscillographyParameterRowIndex_TimeAfterCrashInSeconds = 2;
        private const int OscillographyParameterRowIndex_MaxOscillographyTime = 3;
        private const int OscillographyParameterRowIndex_OscillogramsCount = 4;
        private const int OscillographyParameterRowIndex_MaxOscillogramsCount = 5;
        private const int OscillographyParameterRowIndex_OverwriteOscillogramsEnabled = 6;

        /// <summary>
        /// Titles keyed by parameter row; the constructor writes them into column 0 for rows 0 to
        /// OscillographyParametersRowsCount - 1, so a key is needed for each row.
        /// </summary>
        private static readonly Dictionary<int, string> m_OscillographyParametersTitles =
            new Dictionary<int, string>
                {
                    {0, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_OscillographyParametersTitles_Время_предаварии__с},
                    {1, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_OscillographyParametersTitles_Максимальное_время_аварии__с},
                    {2, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_OscillographyParametersTitles_Время_после_аварии__с},
                    {3, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_OscillographyParametersTitles_Макс__длительность_осциллограммы__с},
                    {4, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_OscillographyParametersTitles_Количество_осциллограмм},
                    {5, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_OscillographyParametersTitles_Макс__кол_во_осциллограмм},
                    {6, Melrevio.CZGForms.Properties.Resources.OscillographyView2_m_OscillographyParametersTitles_Перезапись_осциллограмм_разрешена}
                };

        /// <summary>
        /// Text color for parameter cells whose _Param.IsChanged is true;
        /// dtGrdVwOscillographyParameters_CellFormatting applies it.
        /// </summary>
        private static readonly Color ChangedCellForeColor = Color.Red;

        /// <summary>
        /// Builds a new filtered list on every access, leaving out entries with IsCPSignal. Matrix
        /// rows of the Imos group are positions in this list, not CzgImos2.Index. The painting and
        /// formatting handlers rebuild it for every cell.
        /// </summary>
        private List<CzgImos2> ImosList
        {
            get { return CZGConfig.Matrix.ImosList.Where(x => !x.IsCPSignal).ToList(); }
        }

        /// <summary>
        /// Sets up the matrix columns and gives each parameter cell a value type before any
        /// configuration is loaded.
        /// </summary>
        public OscillographyView2() {
            InitializeComponent();

            //Заголовок вкладки Осциллографирование
            ViewName = Resources.OscillographyView2_m_SignalsColumnsTitles_Осциллографирование;

            // The column count must be set before the header loop below, which addresses each
            // column by index.
            dtGrdVwSignals.MatrixColumnsCount = SignalsColumnsCount;
            // The grid as a whole is editable, but the checkbox columns are made read-only. Checks
            // change only through the MatrixCellClick command; the one editable column, the
            // control signal name, commits through MatrixCellEdit.
            dtGrdVwSignals.DataGridView.ReadOnly = false;
            dtGrdVwSignals.SetMatrixColumnsReadOnly(true);
            dtGrdVwSignals.GetMatrixControlSignalColumn().ReadOnly = false;
            dtGrdVwSignals.DataGridView.AllowUserToResizeColumns = true;
            dtGrdVwSignals.SetMatrixControlSignalColumnHeader(Resources.ControlSignalName);

            for (int i = 0; i < SignalsColumnsCount; i++)
                dtGrdVwSignals.SetMatrixColumnHeader(i, m_SignalsColumnsTitles[i]);

            // RowCount comes first so that the indexer [0, i] exists for each title row.
            dtGrdVwOscillographyParameters.RowCount = OscillographyParametersRowsCount;
            for (int i = 0; i < OscillographyParametersRowsCount; i++)
            {            
                dtGrdVwOscillographyParameters[0, i].Value = m_OscillographyParametersTitles[i];
            }

            // Rows 0 to 2 must hold boxed doubles: UpdateMaxOscillographyTimeView and
            // CellValidating unbox them with a (double) cast, which would throw on a boxed int.
            // The N3 format shows three decimals.
            var doubleCell0 = dtGrdVwOscillographyParameters[1, 0];
            doubleCell0.ValueType = typeof (Double);
            doubleCell0.Style.Format = Features.DoubleParameterFormatN3;
            doubleCell0.Value = 1.0;

            var doubleCell1 = dtGrdVwOscillographyParameters[1, 1];
            doubleCell1.ValueType = typeof(Double);
            doubleCell1.Style.Format = Features.DoubleParameterFormatN3;
            doubleCell1.Value = 1.0;

            var doubleCell2 = dtGrdVwOscillographyParameters[1, 2];
            doubleCell2.ValueType = typeof(Double);
            doubleCell2.Style.Format = Features.DoubleParameterFormatN3;
            doubleCell2.Value = 1.0;

            // Row 3 shows the computed maximum oscillogram length. It is read-only and shaded, and
            // it is rewritten by UpdateOscillographyParametersView and
            // UpdateMaxOscillographyTimeView.
            var doubleCell3 = dtGrdVwOscillographyParameters[1, 3];
            doubleCell3.ValueType = typeof (Double);
            doubleCell3.Style.Format = Features.DoubleParameterFormatN3;
            doubleCell3.Value = 1.0;
            doubleCell3.Style.BackColor = SystemColors.Control;
            doubleCell3.ReadOnly = true;
            doubleCell3.ToolTipText = Resources.OscillographyView2_OscillographyView2_;

            // Row 4 is typed int, which the (int) cast in CellEndEdit needs; its value comes from
            // default parsing, since CellParsing leaves this row alone.
            var cell4 = dtGrdVwOscillographyParameters[1, 4];
            cell4.ValueType = typeof (int);
            cell4.Value = 1;

            // Row 5 shows GetMaximumOscillogrammsCount and is read-only; CellValidating uses the
            // same maximum to bound row 4.
            var cell5 = dtGrdVwOscillographyParameters[1, 5];
            cell5.ValueType = typeof(int);
            cell5.Value = 1;
            cell5.ReadOnly = true;
            cell5.Style.BackColor = SystemColors.Control;
            cell5.ToolTipText = Resources.OscillographyView2_OscillographyView2_Количество_осциллограмм_не_должно_превышать_данное_значение_;           

            // Row 6 becomes a checkbox cell. The text cell made by RowCount is disposed and
            // replaced in place. CellValueChanged later casts this cell's value to bool, so it is
            // set to false at once.
            dtGrdVwOscillographyParameters[1,6].Dispose();
            var cell6 = new DataGridViewCheckBoxCellNoCache();
            dtGrdVwOscillographyParameters[1, 6] = cell6;
            cell6.Value = false;
            cell6.ValueType = typeof (bool);
            cell6.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            cell6.Value = false;
            cell6.ValueType = typeof(bool);
            cell6.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // Whole-column texts are the default; MatrixMouseDown switches to the single-selection
            // texts while a shift selection is active.
            toolStripMenuItem1.Text = Resources.OscillographyView2_InstallAll;
            toolStripMenuItem2.Text = Resources.OscillographyView2_ResetAll;
            this.KeyPreview = true;
        }

        /// <summary>
        /// Makes the parameter grid visible and checks the three time rows against the current
        /// maximum. It then freezes the matrix header row so it stays on top while scrolling.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            dtGrdVwOscillographyParameters.Visible = true;

            UpdateMaxOscillographyTimeView();

            dtGrdVwSignals.GetMatrixHeaderRow().Frozen = true;
        }

        /// <summary>
        /// Empties both grids and hides the parameter grid before the base class runs, so no rows
        /// remain whose handlers would index the configuration lists.
        /// </summary>
        protected override void OnUninitalizing()
        {
            dtGrdVwSignalsGroups.RowCount = 0;
            dtGrdVwSignals.MatrixRowsCount = 0;
            dtGrdVwOscillographyParameters.Visible = false;

            base.OnUninitalizing();
        }

        /// <summary>
        /// Chooses how many signal groups to offer, fills their titles, and then rebuilds the
        /// matrix and the parameter grid.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            // Chains and matrix inputs are always shown. The checks go from the most capable
            // configuration down, so the first match wins. For example, a configuration with slow
            // logic support but no slow logic input oscillography gets 5 rows, keys 0 to 4.
            var rowCnt = 2;

            if (CZGConfig.SlowLogicInputsOscillography())
                rowCnt = 6;
            else if (CZGConfig.SlowLogicSupported())
                rowCnt = 5;
            else if (CZGConfig.CzgVersion >= "4.5.1.1")
                rowCnt = 4;
            else if (CZGConfig.CzgVersion >= "4.5.0.2")
                rowCnt = 3;
            
            // Settlement cycle support adds one more row; the new row's title and its group index
            // are both taken from its row number, like every other row.
            if (CZGConfig.SettlementCycleSupported())
                rowCnt++;

            dtGrdVwSignalsGroups.RowCount = rowCnt;
            for (int i = 0; i < rowCnt; i++)
                dtGrdVwSignalsGroups[0, i].Value = MSignalsGroupsTitles[i];

            // The matrix is rebuilt first; UpdateOscillographyParametersView then reloads the
            // parameter grid from the settings.
            UpdateCurrentSignalsGroupView();
            UpdateOscillographyParametersView();
        }

        /// <summary>
        /// Sets the font, decides which checkbox columns the current group shows, and refills the
        /// matrix rows from that group's source list. Called when the view updates and whenever the
        /// current cell of the group grid changes.
        /// </summary>
        private void UpdateCurrentSignalsGroupView()
        {
            dtGrdVwSignals.SetFont = Font;

            // The OscillographyEnabled column needs Is4512Not5000, and it is hidden for the slow
            // logic input, slow logic output and settlement groups, whose handlers never read it.
            dtGrdVwSignals.GetMatrixColumn(SignalsColumnIndex_OscillographyEnabled).Visible =
                CZGConfig.Is4512Not5000 &&
                CurrentSignalsGroupIndex != SignalsGroupIndex_SlowLogicInputs &&
                 CurrentSignalsGroupIndex != SignalsGroupIndex_SlowLogicOutputs &&
                 CurrentSignalsGroupIndex != SignalsGroupIndex_SettlementCycleSignals;

            // Rising-edge start is shown for matrix inputs, slow logic outputs and settlement
            // signals, the groups whose painting handlers read OscillographyStart0to1.
            dtGrdVwSignals.GetMatrixColumn(SignalsColumnIndex_OscillographyStart0to1).Visible =
                  (CurrentSignalsGroupIndex == SignalsGroupIndex_Imos || CurrentSignalsGroupIndex == SignalsGroupIndex_SlowLogicOutputs )|| 
                  CurrentSignalsGroupIndex == SignalsGroupIndex_SettlementCycleSignals;

            // Emptying the matrix here means every group starts from zero rows; each case below
            // sets the count for its own list.
            dtGrdVwSignals.MatrixRowsCount = 0;

            // The start-permission column is shown only for matrix inputs and only when one of the
            // listed generator-version flags is set.
            dtGrdVwSignals.GetMatrixColumn(SignalsColumnIndex_OscillographyStartEnabled).Visible = CurrentSignalsGroupIndex == SignalsGroupIndex_Imos &&
                (IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeBCIntGeneratorVersion || IsFreeBCGeneratorVersion || IsFreeRPAIntGeneratorVersion);


            dtGrdVwSignals.GetMatrixColumn(SignalsColumnIndex_OscillographyStart1to0).Visible =
                    (CurrentSignalsGroupIndex == SignalsGroupIndex_Imos && CZGConfig.CzgVersion >= "4.5.0.6") ||
                     CurrentSignalsGroupIndex == SignalsGroupIndex_SlowLogicOutputs ||
                    CurrentSignalsGroupIndex == SignalsGroupIndex_SettlementCycleSignals;

            // The control signal name column depends on CZGConfig.Client.IsRAS and on the current
            // group index.
            dtGrdVwSignals.GetMatrixControlSignalColumn().Visible =
                CZGConfig.Client.IsRAS && CurrentSignalsGroupIndex.In(new[] { SignalsGroupIndex_Imos, SignalsGroupIndex_Chains });

            if (CZGConfig.CzgVersion >= "4.5.0.6")
                dtGrdVwSignals.SetMatrixColumnHeader(SignalsColumnIndex_OscillographyStart0to1, Resources.OscillFrontStart);

            // In every case, matrix row i stands for item i of the group's source list. Painting,
            // formatting and SetSignalsColumnIndex index the same lists by row, so the filters and
            // order used here must match theirs.
            switch (CurrentSignalsGroupIndex)
            {
                case SignalsGroupIndex_Chains:
                    {
                        // Формирование записей для вкладки "Цепи"
                        dtGrdVwSignals.BeginUpdate();
                        // BeginUpdate and EndUpdate stay paired even if a title or header call
                        // throws.
                        try
                        {
                            // Rows are addressed by chainPhase.Index, while the handlers read
                            // ChainList[rowIndex]. Each chain's Index must therefore equal its
                            // position in ChainList.
                            dtGrdVwSignals.MatrixRowsCount = CZGConfig.ChainList.Count;
                            foreach (CzgChain2 chainPhase in CZGConfig.ChainList)
                            {
                                dtGrdVwSignals.SetMatrixRowHeader(chainPhase.Index, GetChainPhaseTitle(chainPhase),
                                                                  chainPhase.ControlSignalName);
                            }
                        }
                        finally
                        {
                            dtGrdVwSignals.EndUpdate();
                        }

                        break;
                    }
                case SignalsGroupIndex_Imos:
                    {
                        // Формирование записей для вкладки "Входы матрицы"
                        dtGrdVwSignals.BeginUpdate();
                        try
                        {
                            // ImosList is built twice here, once for Count and once for the loop.
                            // Both builds use the same filter, so they agree as long as the
                            // configuration does not change in between.
                            dtGrdVwSignals.MatrixRowsCount = ImosList.Count;
                            int index = 0;
                            foreach (CzgImos2 imos in ImosList)
                            {
                                // A running counter is used because the list is filtered. The
                                // title still shows imos.Index + 1, so if the entry with Index 0
                                // is a CP signal, the first row reads "2:name".
                                dtGrdVwSignals.SetMatrixRowHeader(index++, GetImosTitle(imos),
                                                                  imos.OscillographyControlSignalName);
                            }
                            dtGrdVwSignals.SetMatrixRowHeightWidth();
                        }
                        finally
                        {
                            dtGrdVwSignals.EndUpdate();
                        }

                        break;
                    }

                // Unlike the two cases above, this one has no BeginUpdate. Rows are addressed by
                // calculatedMeasuring.Index, so Index must equal the list position.
                case SignalsGroupIndex_CalcIzm:
                    {
                        // Формирование записей для вкладки "Вычисляемые измерения"
                        dtGrdVwSignals.MatrixRowsCount = CZGConfig.CalculatedMeasuringList.Count;
                        foreach (CalculatedMeasuring calculatedMeasuring in CZGConfig.CalculatedMeasuringList)
                            dtGrdVwSignals.SetMatrixRowHeader(calculatedMeasuring.Index, GetCalculatedMeasuringTitle(calculatedMeasuring));
                        dtGrdVwSignals.SetMatrixRowHeightWidth();
                        break;
                    }
                // The row header is just the signal name, taken from CZGConfig.OscillSignals,
                // which the handlers index by row.
                case SignalsGroupIndex_PhysSignals:
                    {
                        // Формирование записей для вкладки "Физические величины"
                        List<IPhysicalValue> signals = CZGConfig.OscillSignals;
                        dtGrdVwSignals.MatrixRowsCount = signals.Count;
                        for (int i = 0; i < signals.Count; i++)
                            dtGrdVwSignals.SetMatrixRowHeader(i, signals[i].Name);
                        dtGrdVwSignals.SetMatrixRowHeightWidth();
                        break;
                    }
                // The header has the form "position (type): name" with a 1-based position; for
                // example, the third input of type T named N reads "3 (T): N".
                case SignalsGroupIndex_SlowLogicInputs:
                    {
                        CzgSlowLogicInputItemList signals = CZGConfig.SlowLogicInputs;
                        dtGrdVwSignals.MatrixRowsCount = signals.Count;
                        for (int i = 0; i < signals.Count; i++)
                            dtGrdVwSignals.SetMatrixRowHeader(i, string.Format("{0} ({1}): {2}", i + 1, signals[i].SignalType, signals[i].Name));
                        dtGrdVwSignals.SetMatrixRowHeightWidth();
                        break;
                    }
                // Same layout as inputs, but shows Description instead of Name.
                case SignalsGroupIndex_SlowLogicOutputs:
                    {
                        CzgSlowLogicOutputItemList signals = CZGConfig.SlowLogicOutputs;
                        dtGrdVwSignals.MatrixRowsCount = signals.Count;
                        for (int i = 0; i < signals.Count; i++)
                            dtGrdVwSignals.SetMatrixRowHeader(i, string.Format("{0} ({1}): {2}", i + 1, signals[i].SignalType, signals[i].Description));
                        dtGrdVwSignals.SetMatrixRowHeightWidth();
                        break;
                    }
                // Filters Matrix.ImosList by IsSettlementCycleSignal without the IsCPSignal
                // exclusion used by ImosList. Painting and SetSignalsColumnIndex repeat this
                // filter, so their row positions agree.
                case SignalsGroupIndex_SettlementCycleSignals:
                    {
                        var signals = CZGConfig.Matrix.ImosList.Where(x => x.IsSettlementCycleSignal).ToList();
                        dtGrdVwSignals.MatrixRowsCount = signals.Count;
                        for (int i = 0; i < signals.Count; i++)
                            dtGrdVwSignals.SetMatrixRowHeader(i, string.Format("{0} ({1}): {2}", i + 1, signals[i].DiscreteSignal.SchemeSignalType, signals[i].Name));
                        dtGrdVwSignals.SetMatrixRowHeightWidth();
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds a "number:group name" title from the zero-based index; for example, Index 0 in
        /// group G named P gives "1:G P".
        /// </summary>
        private static string GetChainPhaseTitle(CzgChain2 chainPhase)
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "{0}:{1} {2}",
                chainPhase.Index + 1,
                chainPhase.ChainGroup.Name,
                chainPhase.Name);
        }

        /// <summary>
        /// Builds "Index + 1:Name"; for example, an input with Index 4 named X gives "5:X".
        /// </summary>
        private static string GetImosTitle(CzgImos2 imos)
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "{0}:{1}",
                imos.Index + 1,
                imos.Name);
        }

        /// <summary>
        /// Same "Index + 1:Name" layout as GetImosTitle.
        /// </summary>
        private static string GetCalculatedMeasuringTitle(CalculatedMeasuring calculatedMeasuring)
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "{0}:{1}",
                calculatedMeasuring.Index + 1,
                calculatedMeasuring.Name);
        }

        /// <summary>
        /// Writes the settings into column 1, raises time values that are below their minimum, and
        /// clamps the oscillogram count to the allowed range. It is called after every committed
        /// change, including from inside the Change* methods.
        /// </summary>
        private void UpdateOscillographyParametersView()
        {
            CzgOscillographySettings oscillographySettings = CZGConfig.Soft.OscillographySettings;

            // Drops any pending cell edit so the values written below are not replaced when the
            // editing control commits.
            dtGrdVwOscillographyParameters.CancelEdit();

            // Each time row is written and then passed to its Change* method. Because the value
            // equals the setting, that method returns early unless the setting is below the
            // minimum. In that case it raises the setting through a command and calls this method
            // again, and the repeat call stops at the equality check.
            dtGrdVwOscillographyParameters[1, 0].Value = oscillographySettings.TimeBeforeCrash.TotalSeconds;
            ChangeOscillographyTimeBeforCrash(oscillographySettings.TimeBeforeCrash);

            dtGrdVwOscillographyParameters[1, 1].Value = oscillographySettings.MaximumCrashTime.TotalSeconds;
            ChangeOscillographyMaximumCrashTime(oscillographySettings.MaximumCrashTime);

            dtGrdVwOscillographyParameters[1, 2].Value = oscillographySettings.TimeAfterCrash.TotalSeconds;
            ChangeOscillographyTimeAfterCrash(oscillographySettings.TimeAfterCrash);

            // Row 3 is always recomputed from the settings, never edited.
            dtGrdVwOscillographyParameters[1, 3].Value = oscillographySettings.GetMaxOscillographyTime();

            int maxOscillogrammsCount = GetMaximumOscillogrammsCount();

            dtGrdVwOscillographyParameters[1, 5].Value = maxOscillogrammsCount;
            // Clamps the count to [1, max] by assigning the setting directly, without a command.
            // For example, with max 10, a count of 15 becomes 10 and a count of 0 becomes 1; with
            // max 0 the first branch sets the count to 0.
            int minCount = 1;

            if (oscillographySettings.OscillogramsCount > maxOscillogrammsCount || maxOscillogrammsCount < minCount)
                oscillographySettings.OscillogramsCount = maxOscillogrammsCount;
            else if (oscillographySettings.OscillogramsCount < minCount)
            {
                if (maxOscillogrammsCount >= minCount)
                {
                    oscillographySettings.OscillogramsCount = minCount;
                }
            }

            dtGrdVwOscillographyParameters[1, 4].Value = oscillographySettings.OscillogramsCount;

            if (CZGConfig.Versions[CZGLib.CZG.Version.CZGVersionType.CZG] < "4.5.0.1")
            {
                dtGrdVwOscillographyParameters.Rows[6].Visible = true;
                dtGrdVwOscillographyParameters[1, 6].Value = oscillographySettings.OverwrittngOscillogramsAvailability;
            }
            else
            {
                dtGrdVwOscillographyParameters.Rows[6].Visible = false;
            }
        }

        /// <summary>
        /// Virtual so derived views can supply their own maximum; this version passes a fixed
        /// constant to the settings object. The Change* methods treat a result of 0 as a rejected
        /// value.
        /// </summary>
        protected virtual int GetMaximumOscillogrammsCount()
        {
            return CZGConfig.Soft.OscillographySettings.GetMaximumOscillogrammsCount(1048576);
        }

        /// <summary>
        /// Writes the computed maximum into row 3. If the three time rows together exceed it, the
        /// method splits the maximum evenly between them. It reads the grid cells, not the
        /// settings, so the rows must already hold doubles.
        /// </summary>
        private void UpdateMaxOscillographyTimeView()
        {
            int maxOscillographyTime = CZGConfig.Soft.OscillographySettings.GetMaxOscillographyTime();
            dtGrdVwOscillographyParameters[1, 3].Value = maxOscillographyTime;

            var timeBefore = (double)dtGrdVwOscillographyParameters[1, 0].Value;
            var TimeAfter = (double)dtGrdVwOscillographyParameters[1, 2].Value;
            var oscCR = (double)dtGrdVwOscillographyParameters[1, 1].Value;

            if(timeBefore + oscCR + TimeAfter > maxOscillographyTime)
            {
                // Thirds are rounded down to whole milliseconds so the three together never exceed
                // the maximum: a maximum of 10 s gives floor(10000 / 3) / 1000 = 3.333 s each,
                // 9.999 s in total.
                var time = Math.Floor(maxOscillographyTime * 1000.0 / 3) / 1000.0;

                // Each call raises its value to that row's minimum when needed and may reject it
                // if GetMaximumOscillogrammsCount becomes zero, so the final times are not always
                // exact thirds.
                ChangeOscillographyTimeBeforCrash(TimeSpan.FromSeconds(time));
                ChangeOscillographyTimeAfterCrash(TimeSpan.FromSeconds(time));
                ChangeOscillographyMaximumCrashTime(TimeSpan.FromSeconds(time));
            }
        }


        private void OnCurrentSignalsGroupChanged()
        {
            UpdateCurrentSignalsGroupView();
        }

        /// <summary>
        /// Takes the lower bound from Soft_Oscill_0 or DefaultMinTimeBeforeCrash and raises smaller
        /// values to it. An unchanged value is ignored. The new value is tried on the settings; if
        /// no oscillogram fits, the old value is restored in the settings and in row 0, otherwise a
        /// command records it and the grid is refreshed.
        /// </summary>
        private void ChangeOscillographyTimeBeforCrash(TimeSpan newValue)
        {
            double minTimeBeforeCrash = CZGConfig.LZGConfig.LimitsList.Soft_Oscill_0 !=
                                        null
                                            ? CZGConfig.LZGConfig.LimitsList.Soft_Oscill_0
                                                  .Min
                                            : DefaultMinTimeBeforeCrash;

            CzgOscillographySettings oscillographySettings = CZGConfig.Soft.OscillographySettings;
            if (newValue.TotalSeconds < minTimeBeforeCrash)
                newValue = TimeSpan.FromSeconds(minTimeBeforeCrash);
            if (newValue == oscillographySettings.TimeBeforeCrash)
                return;

            TimeSpan oldValue = oscillographySettings.TimeBeforeCrash;

            // The trial assignment is needed because GetMaximumOscillogrammsCount reads the
            // current settings. On the accepted path the command action assigns the same value
            // again.
            oscillographySettings.TimeBeforeCrash = newValue;
            if (GetMaximumOscillogrammsCount() == 0)
            {
                oscillographySettings.TimeBeforeCrash = oldValue;
                dtGrdVwOscillographyParameters[1,0].Value = oscillographySettings.TimeBeforeCrash.TotalSeconds;
            }
            else
            {
                // The settings object and the clamped value are passed as command arguments, and
                // the action writes the value into the settings it receives.
                ExecuteCommand(Resources.OscillographyView2_ChangeOscillographyTimeBeforCrash_Change_time_before_accident)
                    .WithArguments(oscillographySettings, newValue)
                    .Action((CzgOscillographySettings paramOscillographySettings, TimeSpan value) =>
                        {
                            paramOscillographySettings.TimeBeforeCrash = value;
                        });

                // The refresh calls this method again with the now-equal value, which returns at
                // the equality check.
                UpdateOscillographyParametersView();
            }
        }

        /// <summary>
        /// Same flow as ChangeOscillographyTimeBeforCrash, for the maximum crash time, with the
        /// bound from Soft_Oscill_1 or DefaultMinCrashTime and row 1 as the cell to restore.
        /// </summary>
        private void ChangeOscillographyMaximumCrashTime(TimeSpan newValue)
        {
            double minCrashTime = CZGConfig.LZGConfig.LimitsList.Soft_Oscill_1 != null ? CZGConfig.LZGConfig.LimitsList.Soft_Oscill_1.Min : DefaultMinCrashTime;

            CzgOscillographySettings oscillographySettings = CZGConfig.Soft.OscillographySettings;
            if (newValue.TotalSeconds < minCrashTime)
                newValue = TimeSpan.FromSeconds(minCrashTime);
            if (newValue == oscillographySettings.MaximumCrashTime)
                return;

            TimeSpan oldValue = oscillographySettings.MaximumCrashTime;

            oscillographySettings.MaximumCrashTime = newValue;

            if (GetMaximumOscillogrammsCount() == 0)
            {
                oscillographySettings.MaximumCrashTime = oldValue;
                dtGrdVwOscillographyParameters[1, 1].Value = oscillographySettings.MaximumCrashTime.TotalSeconds;
            }
            else
            {
                string actionTitle = string.Format(CultureInfo.CurrentCulture, Resources.OscillographyView2_ChangeOscillographyMaximumCrashTime_Изменение_максимального_времени_аварии);
                // The lambda captures newValue after the minimum clamp, so the command always
                // stores the clamped value.
                var command = new CzgCommand(actionTitle)
                                  {
                                      Action = () => { oscillographySettings.MaximumCrashTime = newValue; }
                                  };
                ExecuteCommand(command);

                UpdateOscillographyParametersView();
            }
        }

        /// <summary>
        /// Same flow again for the time after the crash, with the bound from Soft_Oscill_2 or
        /// DefaultMinTimeAfterCrash and row 2 as the cell to restore.
        /// </summary>
        private void ChangeOscillographyTimeAfterCrash(TimeSpan newValue)
        {           

            double minTimeAfterCrash = CZGConfig.LZGConfig.LimitsList.Soft_Oscill_2 !=
                                        null
                                            ? CZGConfig.LZGConfig.LimitsList.Soft_Oscill_2
                                                  .Min
                                            : DefaultMinTimeAfterCrash;

            CzgOscillographySettings oscillographySettings = CZGConfig.Soft.OscillographySettings;
            if (newValue.TotalSeconds < minTimeAfterCrash)
                newValue = TimeSpan.FromSeconds(minTimeAfterCrash);
            if (newValue == oscillographySettings.TimeAfterCrash)
                return;

            TimeSpan oldValue = oscillographySettings.TimeAfterCrash;

            oscillographySettings.TimeAfterCrash = newValue;
            if (GetMaximumOscillogrammsCount() == 0)
            {
                oscillographySettings.TimeAfterCrash = oldValue;
                dtGrdVwOscillographyParameters[1, 2].Value = oscillographySettings.TimeAfterCrash.TotalSeconds;
            }
            else
            {
                string actionTitle = string.Format(CultureInfo.CurrentCulture, Resources.OscillographyView2_ChangeOscillographyTimeAfterCrash_Changing_time_after_accident);
                var command = new CzgCommand(actionTitle)
                                  {
                                      Action = () => { oscillographySettings.TimeAfterCrash = newValue; }
                                  };
                ExecuteCommand(command);

                UpdateOscillographyParametersView();
            }
        }


        /// <summary>
        /// Records a new oscillogram count through a command without checking its range. The range
        /// is enforced earlier by CellValidating and afterwards by the clamp in
        /// UpdateOscillographyParametersView.
        /// </summary>
        private void ChangeOscillgramsCount(int newValue)
        {
            CzgOscillographySettings oscillographySettings = CZGConfig.Soft.OscillographySettings;
            if (newValue == oscillographySettings.OscillogramsCount)
                return;

            string actionTitle = string.Format(CultureInfo.CurrentCulture, Resources.OscillographyView2_ChangeOscillgramsCount_Изменение_количества_осциллограмм);
            var command = new CzgCommand(actionTitle)
                              {
                                  Action = () => { oscillographySettings.OscillogramsCount = newValue; }
                              };
            ExecuteCommand(command);

            UpdateOscillographyParametersView();
        }

        /// <summary>
        /// Records the overwrite flag through a command when it differs from the setting. The
        /// equality check also absorbs the CellValueChanged event raised when the refresh writes
        /// the same value back into row 6.
        /// </summary>
        private void ChangeOverwrittngOscillogramsAvailability(bool newValue)
        {
            CzgOscillographySettings oscillographySettings = CZGConfig.Soft.OscillographySettings;
            if (newValue == oscillographySettings.OverwrittngOscillogramsAvailability)
                return;

            string actionTitle = string.Format(CultureInfo.CurrentCulture, Resources.OscillographyView2_ChangeOverwrittngOscillogramsAvailability_Изменение_разрешения_перезаписи_осциллограмм);
            var command = new CzgCommand(actionTitle)
                              {
                                  Action = () => { oscillographySettings.OverwrittngOscillogramsAvailability = newValue; }
                              };
            ExecuteCommand(command);

            UpdateOscillographyParametersView();
        }

        /// <summary>
        /// Fires whenever the current cell of the group grid moves, including moves caused by
        /// changing its RowCount, and rebuilds the matrix for the group now current.
        /// </summary>
        private void dtGrdVwSignalsGroups_CurrentCellChanged(object sender, EventArgs e)
        {
            OnCurrentSignalsGroupChanged();
        }

        /// <summary>
        /// True when an action aims at signalColumnIndex. This holds if the column from the last
        /// mouse-down (contextMenu.Tag) matches and there is either no shift list or an active
        /// selection in that column (stored value minus one). It also holds if the clicked column
        /// matches and no selection is active. CheckStatuses may clear shiftlist while this is
        /// evaluated.
        /// </summary>
        private bool IsCurrentColumn(int columnIndex,int  signalColumnIndex)
        {
            return (contextMenu.Tag != null && (int)contextMenu.Tag == signalColumnIndex && (shiftlist.Count == 0 || CheckStatuses() && (int)contextMenu.Tag == shiftlist.Values.First() - 1)) || columnIndex == signalColumnIndex && !CheckStatuses();
        }

        /// <summary>
        /// Draws a check mark when the configuration flag behind a cell is set; unchecked cells are
        /// left to the default painting. Header rows and calls during updates are skipped.
        /// </summary>
        private void dtGrdVwSignals_MatrixCellContentPainting(object sender,
                                                              MatrixCellContentPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || IsUpdating)
                return;

            bool isChecked = false;

            switch (CurrentSignalsGroupIndex)
            {
                case SignalsGroupIndex_Chains:
                    {
                        int index = e.RowIndex;
                        // The chain list is indexed by matrix row directly, which relies on the
                        // row order built in UpdateCurrentSignalsGroupView.
                        CzgChain2 chainPhase = CZGConfig.ChainList[index];

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                           isChecked = chainPhase.Oscillography;
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyEnabled)
                            isChecked = chainPhase.ChangeOscillographyEnabled;                                                       

                        break;
                    }
                case SignalsGroupIndex_Imos:
                    {
                        int index = e.RowIndex;
                        // ImosList is rebuilt for every painted cell, so the row refers to the
                        // same filtered position used when the rows were created.
                        CzgImos2 imos = ImosList[index];

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                        {
                            isChecked = imos.Oscillography;
                        }
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyEnabled)
                            isChecked = imos.ChangeOscillographyEnabled;
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStartEnabled)
                            isChecked = imos.OscillographyStartEnabled;
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStart0to1)
                            isChecked = imos.OscillographyStart0to1;
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStart1to0)
                            isChecked = imos.OscillographyStart1to0;
                        break;
                    }
                case SignalsGroupIndex_CalcIzm:
                    {
                        int index = e.RowIndex;
                        var calculatedMeasuring = CZGConfig.CalculatedMeasuringList[index];

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                        {
                            isChecked = calculatedMeasuring.Oscillography;
                        }
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyEnabled)
                            isChecked = calculatedMeasuring.ChangeOscillographyEnabled;
                        break;
                    }
                case SignalsGroupIndex_PhysSignals:
                    {
                        int index = e.RowIndex;
                        var signal = CZGConfig.OscillSignals[index];

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                        {
                            isChecked = signal.Oscillography;
                        }
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyEnabled)
                            isChecked = signal.ChangeOscillographyEnabled;
                        break;
                    }
                case SignalsGroupIndex_SlowLogicInputs:
                    {
                        int index = e.RowIndex;
                        CzgSlowLogicInputItem signal = CZGConfig.SlowLogicInputs[index];

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                            isChecked = signal.Oscillography;
                        break;
                    }
                case SignalsGroupIndex_SlowLogicOutputs:
                    {
                        // A slow logic output keeps its flags on the matrix input whose
                        // DiscreteSignal is a CzgSlowLogicOutputSignal wrapping this output. If
                        // there is no such input, or Matrix or ImosList is null, the cell stays
                        // unchecked.
                        var chainsItem = CZGConfig.Matrix?.ImosList?.FirstOrDefault(x => x.DiscreteSignal is CzgSlowLogicOutputSignal && ((CzgSlowLogicOutputSignal)x.DiscreteSignal).Signal == CZGConfig.SlowLogicOutputs[e.RowIndex]);

                        if (chainsItem == null)
                            break;

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                            isChecked = chainsItem.Oscillography;
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStart0to1)
                            isChecked = chainsItem.OscillographyStart0to1;
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStart1to0)
                            isChecked = chainsItem.OscillographyStart1to0;
                        break;
                    }
                case SignalsGroupIndex_SettlementCycleSignals:
                    {
                        // The null-conditional chain skips the row index as well when Matrix or
                        // ImosList is null, giving null and an unchecked cell. Otherwise the row
                        // indexes the same settlement filter used to build the rows.
                        var chainsItem = CZGConfig.Matrix?.ImosList?.Where(x => x.IsSettlementCycleSignal).ToList()[e.RowIndex];

                        if (chainsItem == null)
                            break;

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                            isChecked = chainsItem.Oscillography;
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStart0to1)
                            isChecked = chainsItem.OscillographyStart0to1;
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStart1to0)
                            isChecked = chainsItem.OscillographyStart1to0;
                        break;
                    }
            }

            if (isChecked)
                DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
        }

        /// <summary>
        /// Row-header clicks (negative column) and clicks during updates are ignored. The shift
        /// selection is updated first, so CheckStatuses inside the command already sees the current
        /// selection; then the toggle runs as one command.
        /// </summary>
        private void dtGrdVwSignals_MatrixCellClick(object sender, MatrixCellClickEventArgs e)
        {
            if (IsUpdating | e.ColumnIndex < 0)
                return;
            // The column is passed plus one, which is the form shiftlist stores and that
            // IsCurrentColumn and SetSignalsColumnIndex subtract back.
            KeyDownShift(e.ColumnIndex + 1, e.RowIndex);
            // Copies into locals so the command lambda captures this click's row and column.
            int index = e.ColumnIndex;
            int row = e.RowIndex;
            var command = new CzgCommand(Resources.OscillographyView2_OscillParamsChanging) { Action = () => SetSignalsColumnIndex(sender, row, index) };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Commits an edited control signal name for the row in e.RowIndex. Names longer than
        /// Features.MaxControlSignalNameLength are cut to that length in the cell before the
        /// command reads them; for example, with a limit of 20, a 25-character name keeps its first
        /// 20 characters.
        /// </summary>
        private void dtGrdVwSignals_CellEndEdit(object sender, MatrixCellClickEventArgs e)
        {
            if (IsUpdating)
                return;
            int index = e.RowIndex;
            var controll = dtGrdVwSignals.DataGridView[1, index].Value as string;
            if (controll != null && controll.Length > Features.MaxControlSignalNameLength)
                dtGrdVwSignals.DataGridView[1, index].Value =
                    controll.Substring(0, Math.Min(controll.Length, Features.MaxControlSignalNameLength));

            // Row index - 1 with column -1 selects the name-edit path of SetSignalsColumnIndex,
            // which reads DataGridView[1, rowIndex + 1], the cell just edited.
            var command = new CzgCommand(Resources.OscillographyView2_ControlSignalNameChanging) { Action = () => SetSignalsColumnIndex(sender, index -1, -1) };
            ExecuteCommand(command);
            // Widens or narrows the header column to fit the new name.
            dtGrdVwSignals.AdjustSignalNameRowsHeaderColumnWidth();            
        }

        /// <summary>
        /// Applies one change to the signals of the current group. It serves three callers: a cell
        /// click (sender, row and column, no menu args) toggles flags; a name edit (row, column -1)
        /// sets names; a menu item (no sender, row -1, column and args) sets or resets flags.
        /// Afterwards it repaints and refreshes the parameter views.
        /// </summary>
        private void SetSignalsColumnIndex(object sender = null, int rowIndex = -1, int columnIndex = -1, ToolStripItemClickedEventArgs e = null)
        {
            // With a column, the value is true for toolStripMenuItem1, false for any other item,
            // and null on a click because e is null, where null means toggle. With column -1 it is
            // the edited name from the DataGridView cell.
            object newValue = columnIndex >= 0 ? e?.ClickedItem.Equals(toolStripMenuItem1) : dtGrdVwSignals.DataGridView[1, rowIndex + 1].Value;

            // Grouped as (value present and Tag targets Oscillography with no list or a matching
            // selection) or (clicked column is Oscillography and no selection is active). This is
            // the same test as IsCurrentColumn with a non-null value required on the menu side.
            bool isShift = newValue != null && (contextMenu?.Tag != null && (int)contextMenu.Tag == SignalsColumnIndex_Oscillography && (shiftlist.Count == 0 || CheckStatuses() && (int)contextMenu.Tag == shiftlist.Values.First() - 1)) || columnIndex == SignalsColumnIndex_Oscillography && !CheckStatuses();
            // The same test for the OscillographyEnabled column.
            bool isEnabledShift = newValue != null && (contextMenu?.Tag != null && (int)contextMenu.Tag == SignalsColumnIndex_OscillographyEnabled && (shiftlist.Count == 0 || CheckStatuses() && (int)contextMenu.Tag == shiftlist.Values.First() - 1)) || columnIndex == SignalsColumnIndex_OscillographyEnabled && !CheckStatuses();

            // In every group the target set is the clicked row when a row is given and no
            // selection is active. It is the shift selection when one is active in this group and
            // a value exists, and every row when no selection is active and a value exists.
            // Otherwise the list stays empty and nothing changes.
            switch (CurrentSignalsGroupIndex)
            {
                case SignalsGroupIndex_Chains:
                    List<CzgChain2> chainsPhaseArray = new List<CzgChain2> { };
                    if (rowIndex >= 0 && !CheckStatuses())
                    {
                        chainsPhaseArray.Add(CZGConfig.ChainList[rowIndex]);
                    }
                    else if (CheckStatuses() && currentRowIndexSignalsGroups == SignalsGroupIndex_Chains && newValue != null)
                    {
                        chainsPhaseArray = shiftlist.Keys.Select(a => CZGConfig.ChainList[a]).ToList();
                    }
                    else if (!CheckStatuses() && newValue != null)
                    {
                        chainsPhaseArray = CZGConfig.ChainList.ToList();
                    }

                    // Only chains with ChangeOscillographyEnabled are touched. Each new value is
                    // copied to the matrix input that is an analog input on the same chain,
                    // leaving out CzgAngAnalogInputSignal.
                    if (isShift)
                    {
                        foreach (
                            var chainPhase in chainsPhaseArray.Where(x => x.ChangeOscillographyEnabled))
                        {
                            chainPhase.Oscillography = newValue != null ? (bool)newValue : !chainPhase.Oscillography;
                            bool isOscillographyEnabled = chainPhase.Oscillography;
                            CzgImos2 chainsItem = CZGConfig.Matrix?.ImosList.FirstOrDefault
                                (x => x.DiscreteSignal is CzgBaseAnalogInputSignal &&
                                      ((CzgBaseAnalogInputSignal) x.DiscreteSignal).Chain == chainPhase &&
                                      !(x.DiscreteSignal is CzgAngAnalogInputSignal));

                            if (chainsItem != null)
                            {
                                chainsItem.Oscillography = isOscillographyEnabled;
                            }

                            // If enabling pushes the slice past its maximum, the error is shown,
                            // this chain is switched back off and the loop stops. For example,
                            // installing on ten chains where the fourth overflows leaves chains
                            // one to three on and five to ten unchanged.
                            if (chainPhase.Oscillography && CZGConfig.OscillographySliceSizeTooLarge())
                            {
                                Common.Common.ShowError(
                                    string.Format(CultureInfo.CurrentUICulture,
                                                  Resources.SizeOfOscillographySlice,
                                                  CZGConfig.MaxOscillographySliceSize));
                                chainPhase.Oscillography = false;
                                break;
                            }
                        }
                    }
                    else if (isEnabledShift)
                    {
                        // Chains with UsedTwflParameters keep their permission; for the others the
                        // permission is set or toggled and copied to the matching matrix input.
                        foreach (var chainPhase in chainsPhaseArray.Where(x => !x.UsedTwflParameters))
                        {
                            var isChangeOscillographyEnabled = newValue != null ? (bool)newValue : !chainPhase.ChangeOscillographyEnabled;
                            chainPhase.ChangeOscillographyEnabled = isChangeOscillographyEnabled;
                            CzgImos2 chainsItem = CZGConfig.Matrix?.ImosList.FirstOrDefault
                                (x => x.DiscreteSignal is CzgBaseAnalogInputSignal &&
                                      ((CzgBaseAnalogInputSignal)x.DiscreteSignal).Chain == chainPhase &&
                                      !(x.DiscreteSignal is CzgAngAnalogInputSignal));

                            if (chainsItem != null)
                                chainsItem.ChangeOscillographyEnabled = isChangeOscillographyEnabled;
                        }
                    }
                    else if (columnIndex == -1 && newValue != null)
                        chainsPhaseArray.Each(x => x.ControlSignalName = newValue.ToString());
                    break;
                case SignalsGroupIndex_Imos:

                    List<CzgImos2> imosArray = new List<CzgImos2>() { };
                    if (rowIndex >= 0 && !CheckStatuses())
                        imosArray.Add(ImosList[rowIndex]);
                    else if (CheckStatuses() && currentRowIndexSignalsGroups == SignalsGroupIndex_Imos && newValue != null)
                        imosArray = shiftlist.Keys.Select(a => ImosList[a]).ToList();
                    else if (!CheckStatuses() && newValue != null)
                        imosArray = ImosList.ToList();
                    if (isShift)
                    {
                        foreach (var imos in imosArray)
                        {
                            // Inputs that may not change, or whose DiscreteSignal reports
                            // OscillographyEnabled() as false, are skipped. A null DiscreteSignal
                            // counts as allowed, because null compares unequal to false.
                            if (!imos.ChangeOscillographyEnabled || imos.DiscreteSignal?.OscillographyEnabled() == false)
                                continue;
                            imos.Oscillography = newValue != null ? (bool)newValue : !imos.Oscillography;

                            if (imos.Oscillography && CZGConfig.OscillographySliceSizeTooLarge())
                            {
                                Common.Common.ShowError(
                                    string.Format(CultureInfo.CurrentUICulture,
                                                  Resources.SizeOfOscillographySlice,
                                                  CZGConfig.MaxOscillographySliceSize));
                                imos.Oscillography = false;
                                break;
                            }
                        }
                    }
                    else if (isEnabledShift)
                    {
                        // Permission changes skip inputs that use Twfl parameters and inputs whose
                        // signal reports oscillography as not allowed.
                        foreach (var imos in imosArray.Where(x => !x.UsedTwflParameters && x.DiscreteSignal?.OscillographyEnabled() != false))
                            imos.ChangeOscillographyEnabled = newValue != null ? (bool)newValue : !imos.ChangeOscillographyEnabled;
                    }
                    else if (IsCurrentColumn(columnIndex, SignalsColumnIndex_OscillographyStartEnabled))
                    {
                        // Clearing start permission also clears both edge flags, so an input never
                        // keeps an edge start without permission.
                        foreach (var imos in imosArray.Where(x => x.DiscreteSignal?.OscillographyStartEnabled() != false))
                        {
                            imos.OscillographyStartEnabled = newValue != null ? (bool)newValue : !imos.OscillographyStartEnabled;
                            if (!imos.OscillographyStartEnabled)
                                imos.OscillographyStart1to0 = imos.OscillographyStart0to1 = false;
                            if (!imos.OscillographyStartEnabled && imos.OscillographyStart0to1)
                                imos.OscillographyStart0to1 = false;
                        }
                    }
                    else if (IsCurrentColumn(columnIndex, SignalsColumnIndex_OscillographyStart0to1))
                    {
                        // Keeps inputs that either allow start or already have the flag set, and
                        // whose signal does not report start as disallowed. A flag left set after
                        // start was disabled can therefore still be cleared.
                        foreach (var imos in imosArray.Where(x => !(!(x.OscillographyStartEnabled || x.OscillographyStart0to1) || x.DiscreteSignal?.OscillographyStartEnabled() == false)))
                            imos.OscillographyStart0to1 = newValue != null ? (bool)newValue : !imos.OscillographyStart0to1;
                    }
                    else if (IsCurrentColumn(columnIndex, SignalsColumnIndex_OscillographyStart1to0))
                    {
                        foreach (var imos in imosArray.Where(x => !(!(x.OscillographyStartEnabled || x.OscillographyStart1to0) || x.DiscreteSignal?.OscillographyStartEnabled() == false)))
                            imos.OscillographyStart1to0 = newValue != null ? (bool)newValue : !imos.OscillographyStart1to0;
                    }
                    // Stands apart from the chain above, so the name is applied whenever a name
                    // edit carries a value, whatever branch ran.
                    if (columnIndex == -1 && newValue != null)
                        imosArray.Each(x => x.OscillographyControlSignalName = newValue?.ToString());
                    break;
                case SignalsGroupIndex_CalcIzm:
                    List<CalculatedMeasuring> calculatedMeasurings = new List<CalculatedMeasuring> { };
                    if (rowIndex >= 0 && !CheckStatuses())
                    {
                        calculatedMeasurings.Add(CZGConfig.CalculatedMeasuringList[rowIndex]);
                    }
                    else if (CheckStatuses() && currentRowIndexSignalsGroups == SignalsGroupIndex_CalcIzm && newValue != null)
                    {
                        calculatedMeasurings = shiftlist.Keys.Select(a => CZGConfig.CalculatedMeasuringList[a]).ToList();
                    }
                    else if (!CheckStatuses() && newValue != null)
                    {
                        calculatedMeasurings = CZGConfig.CalculatedMeasuringList.ToList();
                    }
                    if (isShift)
                    {
                        // Same pattern as chains: only changeable measurings, with the value
                        // copied to the CzgCalcMeasFloatSignal matrix input wrapping the measuring
                        // and the slice-size check stopping the loop.
                        foreach (CalculatedMeasuring calculatedMeasuring in calculatedMeasurings.Where(x => x.ChangeOscillographyEnabled))
                        {
                            calculatedMeasuring.Oscillography = newValue != null ? (bool)newValue : !calculatedMeasuring.Oscillography;
                            bool isOscillographyEnabled = calculatedMeasuring.Oscillography;
                            CzgImos2 chainsItem = CZGConfig.Matrix?.ImosList.FirstOrDefault
                                (x => x.DiscreteSignal is CzgCalcMeasFloatSignal &&
                                      ((CzgCalcMeasFloatSignal)x.DiscreteSignal).Signal == calculatedMeasuring);

                            if (chainsItem != null)
                            {
                                chainsItem.Oscillography = isOscillographyEnabled;
                            }

                            if (calculatedMeasuring.Oscillography && CZGConfig.OscillographySliceSizeTooLarge())
                            {
                                Common.Common.ShowError(
                                    string.Format(CultureInfo.CurrentUICulture,
                                                  Resources.SizeOfOscillographySlice,
                                                  CZGConfig.MaxOscillographySliceSize));
                                calculatedMeasuring.Oscillography = false;
                                break;
                            }
                        }
                    }
                    else if (isEnabledShift)
                    {
                        // Unlike chains, no item is filtered out here; each permission is set or
                        // toggled and copied to the matching matrix input.
                        foreach (var calculatedMeasuring in calculatedMeasurings)
                        {
                            var isChangeOscillographyEnabled = newValue != null ? (bool)newValue : !calculatedMeasuring.ChangeOscillographyEnabled;
                            calculatedMeasuring.ChangeOscillographyEnabled = isChangeOscillographyEnabled;

                            CzgImos2 chainsItem = CZGConfig.Matrix?.ImosList.FirstOrDefault
                                (x => x.DiscreteSignal is CzgCalcMeasFloatSignal &&
                                      ((CzgCalcMeasFloatSignal)x.DiscreteSignal).Signal == calculatedMeasuring);

                            if (chainsItem != null)
                                chainsItem.ChangeOscillographyEnabled = isChangeOscillographyEnabled;
                        }
                    }
                    break;
                case SignalsGroupIndex_PhysSignals:
                    List<IPhysicalValue> signals = CZGConfig.OscillSignals;

                    List<IPhysicalValue> signalsArray = new List<IPhysicalValue> { };
                    if (rowIndex >= 0 && !CheckStatuses())
                        signalsArray.Add(signals[rowIndex]);
                    else if (CheckStatuses() && currentRowIndexSignalsGroups == SignalsGroupIndex_PhysSignals && newValue != null)
                        signalsArray = shiftlist.Keys.Select(a => CZGConfig.OscillSignals[a]).ToList();
                    else if (!CheckStatuses() && newValue != null)
                        signalsArray = signals;
                    if (isShift)
                    {
                        foreach (IPhysicalValue signal in signalsArray.Where(x => x.ChangeOscillographyEnabled))
                        {
                            signal.Oscillography = newValue != null ? (bool)newValue : !signal.Oscillography;
                            if (signal.Oscillography && CZGConfig.OscillographySliceSizeTooLarge())
                            {
                                Common.Common.ShowError(
                                    string.Format(CultureInfo.CurrentUICulture,
                                                  Resources.SizeOfOscillographySlice,
                                                  CZGConfig.MaxOscillographySliceSize));
                                signal.Oscillography = false;
                                break;
                            }
                        }
                    }
                    else if (isEnabledShift)
                    {
                        foreach (var signal in signalsArray)
                            signal.ChangeOscillographyEnabled = newValue != null ? (bool)newValue : !signal.ChangeOscillographyEnabled;
                    }
                    break;
                case SignalsGroupIndex_SlowLogicInputs:
                    CzgSlowLogicInputItemList signalSlowLogicInputs = CZGConfig.SlowLogicInputs;

                    List<CzgSlowLogicInputItem> inputSignalArray = new List<CzgSlowLogicInputItem> { };
                    if (rowIndex >= 0 && !CheckStatuses())
                        inputSignalArray.Add(signalSlowLogicInputs[rowIndex]);
                    else if (CheckStatuses() && currentRowIndexSignalsGroups == SignalsGroupIndex_SlowLogicInputs && newValue != null)
                        inputSignalArray = shiftlist.Keys.Select(a => signalSlowLogicInputs[a]).ToList();
                    else if (!CheckStatuses() && newValue != null)
                        inputSignalArray = signalSlowLogicInputs.ToList();
                    // Slow logic inputs carry only the Oscillography flag; no permission filter
                    // applies, only the slice-size check.
                    if (isShift)
                    {
                        foreach (CzgSlowLogicInputItem signal in inputSignalArray)
                        {
                            signal.Oscillography = newValue != null ? (bool)newValue : !signal.Oscillography;
                            if (signal.Oscillography && CZGConfig.OscillographySliceSizeTooLarge())
                            {
                                Common.Common.ShowError(
                                    string.Format(CultureInfo.CurrentUICulture,
                                                  Resources.SizeOfOscillographySlice,
                                                  CZGConfig.MaxOscillographySliceSize));
                                signal.Oscillography = false;
                                break;
                            }
                        }
                    }
                    break;
                case SignalsGroupIndex_SlowLogicOutputs:

                    CzgSlowLogicOutputItemList signalsSlowLogicOut = CZGConfig.SlowLogicOutputs;

                    List<CzgSlowLogicOutputItem> outputSignalArray = new List<CzgSlowLogicOutputItem> { };
                    if (rowIndex >= 0 && !CheckStatuses())
                        outputSignalArray.Add(signalsSlowLogicOut[rowIndex]);
                    else if (CheckStatuses() && currentRowIndexSignalsGroups == SignalsGroupIndex_SlowLogicOutputs && newValue != null)
                        outputSignalArray = shiftlist.Keys.Select(a => signalsSlowLogicOut[a]).ToList();
                    else if (!CheckStatuses() && newValue != null)
                        outputSignalArray = signalsSlowLogicOut.ToList();

                    if (isShift)
                    {
                        foreach (CzgSlowLogicOutputItem signal in outputSignalArray)
                        {
                            // The flags live on the matrix input wrapping this output; outputs
                            // without one are skipped. Matrix is dereferenced here without the
                            // null check used in painting.
                            CzgImos2 chains = CZGConfig.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgSlowLogicOutputSignal && ((CzgSlowLogicOutputSignal)x.DiscreteSignal).Signal == signal);

                            if (chains != null)
                            {
                                chains.Oscillography = newValue != null ? (bool)newValue : !chains.Oscillography;
                                if (chains.Oscillography && CZGConfig.OscillographySliceSizeTooLarge())
                                {
                                    Common.Common.ShowError(
                                        string.Format(CultureInfo.CurrentUICulture,
                                                      Resources.SizeOfOscillographySlice,
                                                      CZGConfig.MaxOscillographySliceSize));
                                    chains.Oscillography = false;
                                    break;
                                }
                            }
                        }
                    }
                    else if (IsCurrentColumn(columnIndex, SignalsColumnIndex_OscillographyStart0to1))
                    {
                        foreach (var signal in outputSignalArray)
                        {
                            CzgImos2 chains = CZGConfig.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgSlowLogicOutputSignal && ((CzgSlowLogicOutputSignal)x.DiscreteSignal).Signal == signal);

                            // Skips when there is no input, when it has neither start permission
                            // nor this flag set, or when its signal reports start as disallowed.
                            if (!(chains == null || (!chains.OscillographyStartEnabled && !chains.OscillographyStart0to1 || chains.DiscreteSignal?.OscillographyStartEnabled() == false)))
                                chains.OscillographyStart0to1 = newValue != null ? (bool)newValue : !chains.OscillographyStart0to1;
                        }
                    }
                    else if (IsCurrentColumn(columnIndex, SignalsColumnIndex_OscillographyStart1to0))
                    {
                        foreach (CzgSlowLogicOutputItem signal in outputSignalArray)
                        {
                            CzgImos2 chains = CZGConfig.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgSlowLogicOutputSignal && ((CzgSlowLogicOutputSignal)x.DiscreteSignal).Signal == signal);

                            if (!(chains == null || (!chains.OscillographyStartEnabled && !chains.OscillographyStart1to0 || chains.DiscreteSignal?.OscillographyStartEnabled() == false)))
                                chains.OscillographyStart1to0 = newValue != null ? (bool)newValue : !chains.OscillographyStart1to0;
                        }
                    }
                    break;
                // Settlement signals are matrix inputs themselves, so flags change on the selected
                // CzgImos2 items directly. GetRange(rowIndex, 1) is the one-item list for a click.
                // The edge branches compare columnIndex directly, which menu actions also supply.
                case SignalsGroupIndex_SettlementCycleSignals:
                    var settlementSignals = CZGConfig.Matrix?.ImosList?.Where(x => x.IsSettlementCycleSignal).ToList();
                    if (settlementSignals == null)
                        break;
                    // A menu action (row -1) applies to the shift selection of this group, or else to
                    // every settlement signal, as in the other groups.
                    foreach (CzgImos2 imos2 in rowIndex >= 0 ? settlementSignals.GetRange(rowIndex, 1)
                        : CheckStatuses() && currentRowIndexSignalsGroups == SignalsGroupIndex_SettlementCycleSignals ? shiftlist.Keys.Select(a => settlementSignals[a]).ToList()
                        : settlementSignals)
                    {
                    if (imos2 == null)
                        continue;

                    if (isShift)
                    {
                        imos2.Oscillography = newValue != null ? (bool)newValue : !imos2.Oscillography;
                        if (imos2.Oscillography && CZGConfig.OscillographySliceSizeTooLarge())
                        {
                            Common.Common.ShowError(
                                string.Format(CultureInfo.CurrentUICulture,
                                              Resources.SizeOfOscillographySlice,
                                              CZGConfig.MaxOscillographySliceSize));
                            imos2.Oscillography = false;
                            // Stops the foreach over the target set, as in the other groups,
                            // leaving items already changed in place.
                            break;
                        }
                    }
                    else if (columnIndex == SignalsColumnIndex_OscillographyStart0to1)
                        imos2.OscillographyStart0to1 = newValue != null ? (bool)newValue : !imos2.OscillographyStart0to1;
                    else if (columnIndex == SignalsColumnIndex_OscillographyStart1to0)
                        imos2.OscillographyStart1to0 = newValue != null ? (bool)newValue : !imos2.OscillographyStart1to0;
                    }
                    break;
            }
            // A click or name edit has a sender and repaints only the given row. Menu actions pass
            // no sender and may touch many rows, so every row is repainted.
            if (sender != null)
                ((DataGridViewMatrix)sender).InvalidateMatrixRow(rowIndex);
            else
            {
                for (int index2 = 0; index2 < dtGrdVwSignals.MatrixRowsCount; ++index2)
                    dtGrdVwSignals.InvalidateMatrixRow(index2);
            }
            // After any signal change, the parameter grid is reloaded and then the time rows are
            // checked against the recomputed maximum.
            UpdateOscillographyParametersView();
            UpdateMaxOscillographyTimeView();
        }

        /// <summary>
        /// Chooses each matrix cell's background: selection blue for shift-selected cells, the
        /// changed-value color for modified flags, and the disabled color for cells that may not
        /// change. Selection blue always wins over the other two.
        /// </summary>
        private void dtGrdVwSignals_MatrixCellFormatting(object sender, MatrixCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || IsUpdating)
                return;

            // Holds only while a selection is active in this same group. Stored values are the
            // column plus one, and the DataGridView cell sits one row and one column past the
            // matrix cell.
            if (CheckStatuses() && shiftlist.Count > 0 && shiftlist.Values.Contains(e.ColumnIndex + 1) && shiftlist.Keys.Contains(e.RowIndex) && currentRowIndexSignalsGroups == CurrentSignalsGroupIndex)
            {
                dtGrdVwSignals.DataGridView[e.ColumnIndex + 1, e.RowIndex + 1].Style.BackColor = Color.DodgerBlue;
            }

            // The defaults (unchanged, enabled) leave the color alone, which is what groups
            // without a case below get.
            bool isChanged = false;
            bool isChangeOscillographyEnabled = true;

            switch (CurrentSignalsGroupIndex)
            {
                case SignalsGroupIndex_Chains:
                    int index = e.RowIndex;
                    // The guard covers rows being formatted while the matrix still has more rows
                    // than the list, for example during a rebuild.
                    if (index < CZGConfig.ChainList.Count)
                    {
                        CzgChain2 chainPhase = CZGConfig.ChainList[index];

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                        {
                            isChanged = chainPhase.Oscillography_Param.IsChanged;
                            isChangeOscillographyEnabled = chainPhase.ChangeOscillographyEnabled;
                        }
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyEnabled)
                        {
                            isChanged = chainPhase.ChangeOscillographyEnabled_Param.IsChanged;
                            isChangeOscillographyEnabled = !chainPhase.UsedTwflParameters;
                        }
                    }
                    break;
                case SignalsGroupIndex_Imos:
                    {
                        int index2 = e.RowIndex;
                        if (index2 < ImosList.Count)
                        {
                            CzgImos2 imos = ImosList[index2];
                            if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                            {
                                // Greyed when the signal reports oscillography as not allowed or
                                // its permission flag is off, matching the skip rule in
                                // SetSignalsColumnIndex.
                                if (imos.DiscreteSignal?.OscillographyEnabled() == false || !imos.ChangeOscillographyEnabled)
                                    isChangeOscillographyEnabled = false;
                                isChanged = imos.Oscillography_Param.IsChanged;
                            }
                            if (e.ColumnIndex == SignalsColumnIndex_OscillographyEnabled)
                            {
                                isChanged = imos.ChangeOscillographyEnabled_Param.IsChanged;
                                if (imos.DiscreteSignal?.OscillographyEnabled() == false || imos.UsedTwflParameters)
                                    isChangeOscillographyEnabled = false;
                            }
                            else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStartEnabled)
                            {
                                // Change marking is suppressed, and the cell greyed, when the
                                // signal reports start as not allowed.
                                if (imos.DiscreteSignal?.OscillographyStartEnabled() != false)
                                    isChanged = imos.OscillographyStartEnabled_Param.IsChanged;
                                if (imos.DiscreteSignal?.OscillographyStartEnabled() == false)
                                    e.CellStyle.BackColor = SystemColors.Control;
                            }
                            else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStart0to1)
                            {
                                if (imos.DiscreteSignal?.OscillographyStartEnabled() != false)
                                    isChanged = imos.OscillographyStart0to1_Param.IsChanged;
                                // Edge-start cells are greyed while start permission is off,
                                // unless they are currently selection blue.
                                if (!imos.OscillographyStartEnabled && !e.CellStyle.BackColor.Equals(Color.DodgerBlue))
                                    e.CellStyle.BackColor = SystemColors.Control;
                            } 
                            else if (e.ColumnIndex == SignalsColumnIndex_OscillographyStart1to0)
                            {
                                if (imos.DiscreteSignal?.OscillographyStartEnabled() != false)
                                    isChanged = imos.OscillographyStart1to0_Param.IsChanged;
                                if (!imos.OscillographyStartEnabled && !e.CellStyle.BackColor.Equals(Color.DodgerBlue))
                                    e.CellStyle.BackColor = SystemColors.Control;
                            }                                
                        }
                        break;
                    }
                case SignalsGroupIndex_CalcIzm:
                    int index3 = e.RowIndex;
                    if (index3 < CZGConfig.CalculatedMeasuringList.Count)
                    {
                        CalculatedMeasuring calculatedMeasuring = CZGConfig.CalculatedMeasuringList[index3];

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                        {
                            isChanged = calculatedMeasuring.Oscillography_Param.IsChanged;
                            isChangeOscillographyEnabled = calculatedMeasuring.ChangeOscillographyEnabled;
                        }
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyEnabled)
                            isChanged = calculatedMeasuring.ChangeOscillographyEnabled_Param.IsChanged;
                    }
                    break;
                case SignalsGroupIndex_PhysSignals:
                    int index4 = e.RowIndex;
                    var signals = CZGConfig.OscillSignals;
                    if (index4 < signals.Count)
                    {
                        IPhysicalValue signal = signals[index4];

                        if (e.ColumnIndex == SignalsColumnIndex_Oscillography)
                        {
                            isChanged = signal.OscillographyChanged;
                            isChangeOscillographyEnabled = signal.ChangeOscillographyEnabled;
                        }
                        else if (e.ColumnIndex == SignalsColumnIndex_OscillographyEnabled)
                            isChanged = signal.ChangeOscillographyEnabledChanged;
                    }
                    break;
            }

            // Enabled cells get the changed color only when modified; disabled cells always get
            // the disabled color. In both cases a selection-blue cell keeps its blue.
            if (isChangeOscillographyEnabled)
            {
                if (isChanged && !e.CellStyle.BackColor.Equals(Color.DodgerBlue))
                {
                    e.CellStyle.BackColor = Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
                }

            }
            else if (!e.CellStyle.BackColor.Equals(Color.DodgerBlue))
            {
                e.CellStyle.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
            }            
        }

        /// <summary>
        /// Empty hook called after each committed time or count edit; derived views can override
        /// it.
        /// </summary>
        protected virtual void CheckOscillCount() { }

        /// <summary>
        /// Commits column 1 edits for the editable rows. Rows 0 to 2 hold doubles in seconds turned
        /// into TimeSpan, and row 4 holds an int. Row 6 is handled in CellValueChanged, and rows 3
        /// and 5 are read-only.
        /// </summary>
        private void dtGrdVwOscillographyParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var dataGrid = ((DataGridView)sender);
            if (e.ColumnIndex != 1)
                return;
            switch (e.RowIndex)
            {
                case 0: // Время предаварии
                    ChangeOscillographyTimeBeforCrash(TimeSpan.FromSeconds((double)dataGrid[e.ColumnIndex, e.RowIndex].Value));
                    CheckOscillCount();
                    break;
                case 1: // Максимальное время аварии
                    ChangeOscillographyMaximumCrashTime(TimeSpan.FromSeconds((double)dataGrid[e.ColumnIndex, e.RowIndex].Value));
                    CheckOscillCount();
                    break;
                case 2: // Время после аварии
                    ChangeOscillographyTimeAfterCrash(TimeSpan.FromSeconds((double)dataGrid[e.ColumnIndex, e.RowIndex].Value));
                    CheckOscillCount();
                    break;
                case 4: // Количество осциллограмм
                    ChangeOscillgramsCount((int)dataGrid[e.ColumnIndex, e.RowIndex].Value);
                    CheckOscillCount();
                    break;
                default:
                    break;
            }
        }

        private void dtGrdVwOscillographyParameters_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if(!(sender is DataGridView dataGrid)
                || e.ColumnIndex != 1)
                return;

            if (CZGConfig !=null &&
                CZGConfig.Versions[CZGLib.CZG.Version.CZGVersionType.CZG] < "4.5.0.1" &&
                e.RowIndex == 6) // Перезапись осциллограмм разрешена
            {
                   ChangeOverwrittngOscillogramsAvailability((bool)dataGrid[e.ColumnIndex,e.RowIndex].Value);
            }
        }

        /// <summary>
        /// Checks a column 1 entry before it is committed. Time rows must parse as non-negative,
        /// reach their minimum, and keep the three-time sum within GetMaxOscillographyTime. The
        /// count must lie in the computed range. On failure the edit is cancelled and a message box
        /// explains why.
        /// </summary>
        private void dtGrdVwOscillographyParameters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != 1)
                return;

            var message = string.Empty;
            var dataGridView = (DataGridView)sender;
            switch (e.RowIndex)
            {
                case OscillographyParameterRowIndex_TimeBeforCrashInSeconds:
                case OscillographyParameterRowIndex_MaximumCrashTimeInSeconds:
                case OscillographyParameterRowIndex_TimeAfterCrashInSeconds:
                    {
                        double val;
                        // Format and sign are checked first; the later checks run only for a
                        // parsed, non-negative value.
                        if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out val) || val < 0)
                            message = Resources.OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_неотрицательное_число_;
                        else
                        {
                            double curMaxOscillographyTime = 0;
                            // The two rows not being edited are read from the grid, so the sum
                            // combines the new value with the values currently shown.
                            double curTimeBeforeCrash = (double)dataGridView[e.ColumnIndex, OscillographyParameterRowIndex_TimeBeforCrashInSeconds].Value;
                            double curTimeAfterCrash = (double)dataGridView[e.ColumnIndex, OscillographyParameterRowIndex_TimeAfterCrashInSeconds].Value;
                            double curMaximumCrashTime = (double)dataGridView[e.ColumnIndex, OscillographyParameterRowIndex_MaximumCrashTimeInSeconds].Value;

                            switch (e.RowIndex)
                            {
                                case OscillographyParameterRowIndex_TimeBeforCrashInSeconds:
                                    double minTimeBeforeCrash = DefaultMinTimeBeforeCrash;
                                    if (CZGConfig.LZGConfig.LimitsList.Soft_Oscill_0 !=
                                        null)
                                    {
                                        minTimeBeforeCrash =
                                            CZGConfig.LZGConfig.LimitsList.Soft_Oscill_0
                                            .Min;
                                    }
                                    // For example, with crash time 5 s, time after 2 s and a
                                    // maximum of 10 s, entering 3.5 s before gives 10.5 s and is
                                    // rejected below.
                                    curMaxOscillographyTime = val + curMaximumCrashTime + curTimeAfterCrash;
                                    if (val < minTimeBeforeCrash)
                                        message = Resources.OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_1;
                                    break;
                                case OscillographyParameterRowIndex_MaximumCrashTimeInSeconds:
                                    double minCrashTime = DefaultMinCrashTime;
                                    if (CZGConfig.LZGConfig.LimitsList.Soft_Oscill_1 !=
                                        null)
                                    {
                                        minCrashTime =
                                            CZGConfig.LZGConfig.LimitsList.Soft_Oscill_1
                                            .Min;
                                    }
                                    curMaxOscillographyTime = val + curTimeBeforeCrash + curTimeAfterCrash;
                                    if (val < minCrashTime)
                                        message = Resources.OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_;
                                    break;
                                case OscillographyParameterRowIndex_TimeAfterCrashInSeconds:
                                    double minTimeAfterCrash = DefaultMinTimeAfterCrash;
                                    if (CZGConfig.LZGConfig.LimitsList.Soft_Oscill_2 !=
                                        null)
                                    {
                                        minTimeAfterCrash =
                                            CZGConfig.LZGConfig.LimitsList.Soft_Oscill_2
                                            .Min;
                                    }
                                    curMaxOscillographyTime = val + curTimeBeforeCrash + curMaximumCrashTime;
                                    if (val < minTimeAfterCrash)
                                        message = Resources.OscillographyView2_dtGrdVwOscillographyParameters_CellValidating__;
                                    break;
                            }

                            // Rounding to milliseconds keeps tiny floating-point excess from
                            // failing the comparison; for example, 3.333 + 3.333 + 3.334 compares
                            // as exactly 10.
                            curMaxOscillographyTime = Math.Round(curMaxOscillographyTime, 3, MidpointRounding.AwayFromZero);
                            // Assigned last, so an over-limit sum replaces any minimum message set
                            // above.
                            if (curMaxOscillographyTime > CZGConfig.Soft.OscillographySettings.GetMaxOscillographyTime())
                            {
                                message =
                                    Resources.OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Permissible_Value_Exceeded;
                            }
                        }
                        break;
                    }
                case OscillographyParameterRowIndex_OscillogramsCount:
                    {
                        // The upper bound is Soft_Oscill_3.Max, or 100 when there is no limit,
                        // further capped by GetMaximumOscillogrammsCount. For example, a limit of
                        // 50 and a fitting count of 8 give the range 1 to 8.
                        LzgLimitRange limitRange =
                            CZGConfig.LZGConfig.LimitsList.Soft_Oscill_3;

                        var minOscillogrammsCount = 1;
                        var maxOscillogrammsCount = limitRange != null ? (int)limitRange.Max : 100;
                        maxOscillogrammsCount = Math.Min(maxOscillogrammsCount,
                                                         GetMaximumOscillogrammsCount());
                        // When no oscillogram fits, the minimum drops to the maximum, so the range
                        // becomes 0 to 0.
                        minOscillogrammsCount = Math.Min(minOscillogrammsCount, maxOscillogrammsCount);

                        var newValue = 0;
                        // Text that is not an integer leaves newValue at 0, which then fails the
                        // range check whenever the minimum is 1.
                        int.TryParse(e.FormattedValue.ToString(), out newValue);

                        // A one-value range gets its own message: "greater than maximum" for
                        // larger values, or "must equal N" otherwise. For example, with max 0,
                        // entering 3 gives the first message.
                        if (maxOscillogrammsCount == minOscillogrammsCount &&
                            newValue != maxOscillogrammsCount)
                        {
                            message = newValue > maxOscillogrammsCount
                                                          ? Resources.OscillView_ValueCannotBeGreaterMaximum
                                                          : string.Format(CultureInfo.CurrentCulture,
                                                              Resources.ValueMustBeEqual,
                                                              maxOscillogrammsCount);
                        }
                        else if (newValue > maxOscillogrammsCount ||
                            newValue < minOscillogrammsCount)
                        {
                            message = string.Format(CultureInfo.CurrentCulture,
                                Resources.OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_IntegerAndInRange,
                                minOscillogrammsCount, maxOscillogrammsCount);
                        }
                    }
                    break;
            }

            // The validating event itself is not cancelled; CancelEdit restores the cell's
            // previous value before the message box appears.
            if (!string.IsNullOrEmpty(message))
            {
                dtGrdVwOscillographyParameters.CancelEdit();
                ArmMessageBox.Show(
                    message,
                    Resources.
                        OscillographyView2_dtGrdVwOscillographyParameters_CellValidating_Редактирование_параметров_осциллографирования,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Rows 0 to 2 are parsed with DataParser.ParseDouble, and ParsingApplied stops the grid's
        /// default parsing. Rows that failed CellValidating were already cancelled, so the text
        /// reaching this point parsed there. Row 4 uses default parsing into its int ValueType.
        /// </summary>
        private void dtGrdVwOscillographyParameters_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex != 1)
                return;

            switch (e.RowIndex)
            {
                case OscillographyParameterRowIndex_TimeBeforCrashInSeconds:
                case OscillographyParameterRowIndex_MaximumCrashTimeInSeconds:
                case OscillographyParameterRowIndex_TimeAfterCrashInSeconds:
                    e.Value = DataParser.ParseDouble(e.Value.ToString());
                    e.ParsingApplied = true;
                    break;                                        
            }
        }

        /// <summary>
        /// Shows modified parameters in ChangedCellForeColor. Row 6 counts only on the old versions
        /// where it is visible; rows 3 and 5 are never marked.
        /// </summary>
        private void dtGrdVwOscillographyParameters_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex != 1 || CZGConfig == null)
                return;

            var isChanged = false;

            CzgOscillographySettings settings = CZGConfig.Soft.OscillographySettings;
            switch (e.RowIndex)
            {
                case OscillographyParameterRowIndex_TimeBeforCrashInSeconds:
                    isChanged = settings.TimeBeforeCrash_Param.IsChanged;
                    break;
                case OscillographyParameterRowIndex_MaximumCrashTimeInSeconds:
                    isChanged = settings.MaximumCrashTime_Param.IsChanged;
                    break;
                case OscillographyParameterRowIndex_TimeAfterCrashInSeconds:
                    isChanged = settings.TimeAfterCrash_Param.IsChanged;
                    break;
                case OscillographyParameterRowIndex_OscillogramsCount:
                    isChanged = settings.OscillogramsCount_Param.IsChanged;
                    break;
                case OscillographyParameterRowIndex_OverwriteOscillogramsEnabled:
                    if(CZGConfig.Versions[CZGLib.CZG.Version.CZGVersionType.CZG] < "4.5.0.1")
                        isChanged = settings.OverwrittngOscillogramsAvailability_Param.IsChanged;
                    break;
            }
            if (isChanged)
                e.CellStyle.ForeColor = ChangedCellForeColor;
        }

        /// <summary>
        /// Keeps one frozen row, the matrix header, after each resize by way of DataGridViewHelper.
        /// </summary>
        private void dtGrdVwSignals_Resize(object sender, EventArgs e)
        {
            var dataGridView = ((DataGridViewMatrix)sender).DataGridView;

            DataGridViewHelper.SetFrozenRowsOnResizeDataGridView(dataGridView, 1);
        }

        /// <summary>
        /// Runs the menu choice as a command for the current matrix column: row -1 and no sender
        /// select the menu path of SetSignalsColumnIndex. The handler then unsubscribes, pairing
        /// with the subscription made on each right-click.
        /// </summary>
        private void contextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var command = new CzgCommand(Resources.OscillographyView2_OscillParamsChanging) { Action = () => SetSignalsColumnIndex(null, -1, dtGrdVwSignals.CurrentMatrixColumnIndex, e) };
            ExecuteCommand(command);
            contextMenu.ItemClicked -= contextMenu_ItemClicked;
        }

        /// <summary>
        /// Reports whether a shift selection is active and clears shiftlist when it is not, so
        /// every call can reset the selection. The selection is active only when the list is
        /// non-empty and no row header is selected. Its group must still be current, and Shift is
        /// held, the current cell is missing, or that cell lies inside the selection.
        /// </summary>
        private bool CheckStatuses()
        {
            // Current-cell coordinates are DataGridView ones, so the row is reduced by one to
            // match the stored matrix rows, while the column is compared with the stored
            // column-plus-one value. For example, a selection of rows 2 to 4 stored with value 4
            // stays active when the current cell is at row 3, column 4.
            if (!(!selectedRow && currentRowIndexSignalsGroups == CurrentSignalsGroupIndex && (ModifierKeys.Equals(Keys.Shift) || shiftlist.Count <= 0 || dtGrdVwSignals.DataGridView.CurrentCell == null || (shiftlist.ContainsKey(dtGrdVwSignals.DataGridView.CurrentCell.RowIndex - 1) && shiftlist.ContainsValue(dtGrdVwSignals.DataGridView.CurrentCell.ColumnIndex)))) || shiftlist.Count.Equals(0))
            {
                ResetShiftBox();
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Clears the shift selection; the anchor in pervRowIndex is kept, and the next shift-click
        /// into an empty list replaces it.
        /// </summary>
        private void ResetShiftBox()
        {
            if (shiftlist.Count > 0)
                shiftlist.Clear();
        }

        /// <summary>
        /// A right press on a matrix column opens the menu, worded for the selection or for the
        /// whole column. Every press records its column in contextMenu.Tag, its group, whether it
        /// hit a row header, and the row to highlight.
        /// </summary>
        private void dtGrdVwSignals_MatrixMouseDown(object sender, MatrixMouseDownEventArgs e)
        {
            if (e.Button.Equals(MouseButtons.Right) && !(e.ColumnIndex < SignalsColumnIndex_OscillographyStartEnabled))
            {
                var dataGridView = (DataGridViewMatrix)sender;

                // Install and Reset apply to the active selection; InstallAll and ResetAll apply
                // to every row of the group.
                if (CheckStatuses())
                {
                    toolStripMenuItem1.Text = Resources.OscillographyView2_Install;
                    toolStripMenuItem2.Text = Resources.OscillographyView2_Reset;
                }
                else
                {
                    toolStripMenuItem1.Text = Resources.OscillographyView2_InstallAll;
                    toolStripMenuItem2.Text = Resources.OscillographyView2_ResetAll;
                }

                contextMenu.ItemClicked += contextMenu_ItemClicked;
                // Users in Prohibition access mode do not get the menu shown.
                if(UserAccessMode != CzgViewUserAccessMode.Prohibition)
                    contextMenu.Show(sender as Control, dataGridView.PointToClient(Control.MousePosition));
            }
            // Tag is what IsCurrentColumn and SetSignalsColumnIndex read to know which column the
            // menu targets.
            contextMenu.Tag = e.ColumnIndex;
            currentRowIndexSignalsGroups = CurrentSignalsGroupIndex;
            // A row-header press (negative column) starts a row highlight. For example, pressing
            // the header of matrix row 2 sets rowIndexPaint to 3 and moves the old value into
            // rowIndexOldPaint.
            selectedRow = e.ColumnIndex < 0;
            rowIndexOldPaint = rowIndexPaint;
            rowIndexPaint = e.ColumnIndex < 0 ? e.RowIndex + 1 : rowIndexPaint;
        }

        /// <summary>
        /// Builds a shift-click range in shiftlist. columnIndex arrives as the matrix column plus
        /// one, and only presses with Shift on a real row count. The first one into an empty list
        /// sets the anchor; a later left-click in the same column and group on another row replaces
        /// the list with every row from anchor to click.
        /// </summary>
        private void KeyDownShift(int columnIndex, int rowIndex_)
        {
            if (ModifierKeys.Equals(Keys.Shift) && !(rowIndex_ < 0))
            {
                // The group is fixed at the first shift-click, so ranges cannot span groups.
                currentRowIndexSignalsGroups = currentRowIndexSignalsGroups < 0 ? CurrentSignalsGroupIndex : currentRowIndexSignalsGroups;

                if (shiftlist.Count == 0)
                {
                    shiftlist.Add(rowIndex_, columnIndex);
                    pervRowIndex = rowIndex_;
                }

                // For example, anchor 2 and a shift-click on row 5 with stored column 4 give keys
                // 2, 3, 4 and 5, each mapped to 4. A click on row 0 instead gives 0, 1 and 2.
                if (shiftlist.Values.Contains(columnIndex) && currentRowIndexSignalsGroups == CurrentSignalsGroupIndex && !pervRowIndex.Equals(rowIndex_) && MouseButtons.Equals(MouseButtons.Left))
                {
                    ResetShiftBox();
                    if (pervRowIndex < rowIndex_)
                        foreach (var a in Enumerable.Range(pervRowIndex, rowIndex_ + 1 - pervRowIndex))
                        {
                            shiftlist.Add(a, columnIndex);
                        }
                    else
                        foreach (int a in Enumerable.Range(rowIndex_, pervRowIndex + 1 - rowIndex_))
                        {
                            shiftlist.Add(a, columnIndex);
                        }
                }
            }
        }

        /// <summary>
        /// Maintains the row-header highlight and removes stray selection blue while each cell is
        /// formatted. It paints by changing DataGridView cell styles directly, so a color set here
        /// lasts until a later pass resets it.
        /// </summary>
        private void dtGrdVwSignals_MatrixFormattingCell(object sender, MatrixCellFormattingEventArgs e)
        {
            if (IsUpdating || e.ColumnIndex < 0)
                return;
            // Moving to another group drops the row highlight.
            if (!(currentRowIndexSignalsGroups == CurrentSignalsGroupIndex))
                selectedRow = false;

            if (selectedRow)
            {
                // Paints the highlighted row blue in every formatted column except index 1, as
                // long as the row exists and is not the header.
                if (rowIndexPaint < dtGrdVwSignals.DataGridView.Rows.Count && rowIndexPaint > 0 && !(e.ColumnIndex == 1))
                {
                    dtGrdVwSignals.DataGridView.Rows[rowIndexPaint].Cells[e.ColumnIndex].Style.BackColor =
                        Color.DodgerBlue;
                }
                // When the highlight has moved, the old row is reset: columns above 0 return to
                // Color.Empty, and column 0 goes back to the Control color.
                if (!rowIndexOldPaint.Equals(rowIndexPaint) && rowIndexOldPaint < dtGrdVwSignals.DataGridView.Rows.Count && rowIndexOldPaint > 0)
                {
                    dtGrdVwSignals.DataGridView.Rows[rowIndexOldPaint].Cells[e.ColumnIndex].Style.BackColor =
                        e.ColumnIndex > 0 ? Color.Empty : SystemColors.Control;
                }                
            }
            else if (rowIndexPaint > 0 && rowIndexPaint < dtGrdVwSignals.DataGridView.Rows.Count && (!CheckStatuses() || (CheckStatuses() && shiftlist.Count > 0 && !shiftlist.ContainsKey(rowIndexPaint))))
            {
                dtGrdVwSignals.DataGridView.Rows[rowIndexPaint].Cells[e.ColumnIndex].Style.BackColor =
                e.ColumnIndex > 0 ? Color.Empty : SystemColors.Control;
            }
            // With no active selection, any blue cell is cleared unless it is on the highlighted
            // row while row selection is on.
            if (!CheckStatuses())
                if (dtGrdVwSignals.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor.Equals(Color.DodgerBlue) &&!(e.RowIndex == rowIndexPaint && selectedRow))
                {
                    dtGrdVwSignals.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.Empty;
                }
            // With an active selection, a blue cell on a row whose matrix row (DataGridView row
            // minus one) is not selected has the cell in the selection's column reset.
            if (CheckStatuses() && dtGrdVwSignals.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor.Equals(Color.DodgerBlue) && e.RowIndex > 0 && !shiftlist.Keys.Contains(e.RowIndex - 1))
            {
                dtGrdVwSignals.DataGridView.Rows[e.RowIndex].Cells[shiftlist.Values.First()].Style.BackColor = Color.Empty;
            }
        }

        /// <summary>
        /// Tab, Up and Down end the row highlight: the current row becomes the old one and
        /// rowIndexPaint drops to 0, so the next formatting pass clears it and paints none.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                rowIndexOldPaint = rowIndexPaint;
                rowIndexPaint = 0;
            }
        }
    }
}
