/*
 * Shows a configuration's seven checks in a grid and turns user edits into commands. Setting
 * CZGConfig fills the grid from its CheckList and enables it, while a null config disables it.
 * When an edit ends, the new cell value is compared with the matching check. If it differs, it is
 * wrapped in a CzgCommand whose action sets the property and whose AfterExecute and AfterUndo
 * handlers write the check's current value back into the cell. Validation runs first, so only
 * non-negative integers reach the period and error-count handlers, and row i stands for the check
 * (CZGCheckType)i.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Melrevio.CZGLib.CZG;

using Melrevio.CZGForms.Controls;

using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;
using System.Globalization;


namespace Melrevio.CZGForms.Controls
{
    public partial class CZGChecksControl : UserControl
    {
        /// <summary>
        /// Number of grid rows. Rows are matched to checks by casting the row index to
        /// CZGCheckType, so rows 0 to 6 must line up with that enum and with CheckNameList.
        /// </summary>
        private const int CheckCount = 7;
        private const int CheckName_ColumnIndex = 0;
        private const int CheckEnable_ColumnIndex = 1;
        private const int CheckPeriod_ColumnIndex = 2;
        private const int CheckErrorCount_ColumtIndex = 3;

        /// <summary>
        /// These are the rows whose period or error count can be edited. The constructor makes the
        /// same cells on every other row read-only and grey, and validation and UpdateChecksView
        /// use the same indices.
        /// </summary>
        private const int AllChecks_RowIndex = 0;
        private const int LS_SignalBlock_RowIndex = 2;
        private const int VS_SwitchOffBlock_RowIndex = 4;
        private const int VS_SignalBlock_RowIndex = 5;

        private CZGConfig m_CZGConfig;
        
        /// <summary>
        /// Assigning a config repopulates the whole grid at once; there is no per-check refresh.
        /// </summary>
        public CZGConfig CZGConfig
        {
            get { return m_CZGConfig; }
            set
            {
                m_CZGConfig = value;
                UpdateChecksView();
            }
        }
        /// <summary>
        /// This is null while no config is set. The edit handlers index it without a null test and
        /// rely on the grid being disabled in that state.
        /// </summary>
        public CZGCheckList CheckList { get { return m_CZGConfig != null ? m_CZGConfig.CheckList : null; } }

        /// <summary>
        /// Display names in row order, also looked up through czgCheck.Index to format command
        /// descriptions.
        /// </summary>
        private String[] CheckNameList = { Resources.CZGChecksControl_CheckNameList_Все_проверки,
                                            Resources.CZGChecksControl_CheckNameList_ЛС_блока_отключения,
                                            Resources.CZGChecksControl_CheckNameList_ЛС_блока_сигнализации,
                                            Resources.CZGChecksControl_CheckNameList_ЛС_блока_приёмных_цепей,
                                            Resources.CZGChecksControl_CheckNameList_ВС_блока_отключения,
                                            Resources.CZGChecksControl_CheckNameList_ВС_блока_сигнализации,
                                            Resources.CZGChecksControl_CheckNameList_ВС_блока_приёмных_цепей};

        public CZGChecksControl()
        {
            this.InitializeComponent();

            // Typing these columns as Int32 makes the grid parse edited text into Int32, which the
            // casts in dtGrdVwChecks_CellEndEdit depend on.
            this.dtGrdVwChecks.Columns[CheckPeriod_ColumnIndex].ValueType = typeof(Int32);
            this.dtGrdVwChecks.Columns[CheckErrorCount_ColumtIndex].ValueType = typeof(Int32);

            this.dtGrdVwChecks.RowCount = CheckCount;
            for (int i = 0; i < CheckCount; i++)
            {
                this.dtGrdVwChecks[CheckName_ColumnIndex, i].Value = this.CheckNameList[i];
                // Only rows 2, 4 and 5 keep an editable period; for example, row 1 gets a
                // read-only grey period cell.
                if ((i != LS_SignalBlock_RowIndex) && (i != VS_SwitchOffBlock_RowIndex) && (i != VS_SignalBlock_RowIndex))
                {
                    this.dtGrdVwChecks[CheckPeriod_ColumnIndex, i].ReadOnly = true;
                    this.dtGrdVwChecks[CheckPeriod_ColumnIndex, i].Style.BackColor = SystemColors.Control;
                }
                // The error count can be edited only on the all-checks row.
                if (i != AllChecks_RowIndex)
                {
                    this.dtGrdVwChecks[CheckErrorCount_ColumtIndex, i].ReadOnly = true;
                    this.dtGrdVwChecks[CheckErrorCount_ColumtIndex, i].Style.BackColor = SystemColors.Control;
                }
            }
            // The grid stays disabled until a config is assigned.
            this.dtGrdVwChecks.Enabled = false;
        }

        private void UpdateChecksView()
        {
            if (this.m_CZGConfig != null)
            {
                // Enabled is shown for all seven checks, but Period only for the three rows with
                // editable periods and ErrorCount only for row 0. The other cells keep whatever
                // they already held.
                for (int i = 0; i < CheckCount; i++) this.dtGrdVwChecks[CheckEnable_ColumnIndex, i].Value = this.CZGConfig.CheckList[(CZGCheckType)i].Enabled;
                this.dtGrdVwChecks[CheckPeriod_ColumnIndex, LS_SignalBlock_RowIndex].Value = this.CZGConfig.CheckList[(CZGCheckType)LS_SignalBlock_RowIndex].Period;
                this.dtGrdVwChecks[CheckPeriod_ColumnIndex, VS_SwitchOffBlock_RowIndex].Value = this.CZGConfig.CheckList[(CZGCheckType)VS_SwitchOffBlock_RowIndex].Period;
                this.dtGrdVwChecks[CheckPeriod_ColumnIndex, VS_SignalBlock_RowIndex].Value = this.CZGConfig.CheckList[(CZGCheckType)VS_SignalBlock_RowIndex].Period;
                this.dtGrdVwChecks[CheckErrorCount_ColumtIndex, AllChecks_RowIndex].Value = this.CZGConfig.CheckList[(CZGCheckType)AllChecks_RowIndex].ErrorCount;
                this.dtGrdVwChecks.Enabled = true;
            }
            else
            {
                this.dtGrdVwChecks.Enabled = false;
            }
        }

        #region CZGCommandManager для проверок

        public CzgCommandManager CzgCommandsManager { get; set; }
        /// <summary>
        /// Passes a command to CzgCommandsManager when one is set; without one, the command runs
        /// directly.
        /// </summary>
        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            if (this.CzgCommandsManager != null) this.CzgCommandsManager.Execute(czgCommand);
            else czgCommand.Execute();
        }

        private void ChangeCheckEnable(CZGCheck czgCheck, bool newValue)
        {
            // Ending an edit without changing the value creates no command.
            if (czgCheck.Enabled == newValue) return;

            string strSection = String.Format(CultureInfo.CurrentCulture, Resources.CZGChecksControl_ChangeCheckEnable_Изменение_разрешения_проверки__0_ , this.CheckNameList[czgCheck.Index]);
            CzgCommand czgCommand = new CzgCommand(strSection);
            czgCommand.Action = () => { czgCheck.Enabled = newValue; };

            // Both handlers read the check rather than newValue, so after an undo the cell shows
            // the restored value.
            czgCommand.AfterExecute += (sender, e) =>
            {
                this.dtGrdVwChecks[CheckEnable_ColumnIndex, czgCheck.Index].Value = czgCheck.Enabled;
            };
            czgCommand.AfterUndo += (sender, e) =>
            {
                this.dtGrdVwChecks[CheckEnable_ColumnIndex, czgCheck.Index].Value = czgCheck.Enabled;
            };

            this.ExecuteCommand(czgCommand);
        }

        private void ChangeCheckPeriod(CZGCheck czgCheck, int newValue)
        {
            // Same pattern as ChangeCheckEnable, applied to the period column.
            if (czgCheck.Period == newValue) return;

            string strSection = String.Format(CultureInfo.CurrentCulture, Resources.CZGChecksControl_ChangeCheckPeriod_Изменение_периода_проверки__0_, this.CheckNameList[czgCheck.Index]);
            CzgCommand czgCommand = new CzgCommand(strSection);
            czgCommand.Action = () => { czgCheck.Period = newValue; };

            czgCommand.AfterExecute += (sender, e) =>
            {
                this.dtGrdVwChecks[CheckPeriod_ColumnIndex, czgCheck.Index].Value = czgCheck.Period;
            };
            czgCommand.AfterUndo += (sender, e) =>
            {
                this.dtGrdVwChecks[CheckPeriod_ColumnIndex, czgCheck.Index].Value = czgCheck.Period;
            };

            this.ExecuteCommand(czgCommand);
        }

        private void ChangeCheckErrorCount(CZGCheck czgCheck, int newValue)
        {
            // Same pattern again, applied to the error count on row 0.
            if (czgCheck.ErrorCount == newValue) return;

            string strSection = String.Format(CultureInfo.CurrentCulture, Resources.CZGChecksControl_ChangeCheckErrorCount_Изменение_количества_ошибок_проверки__0_, this.CheckNameList[czgCheck.Index]);
            CzgCommand czgCommand = new CzgCommand(strSection);
            czgCommand.Action = () => { czgCheck.ErrorCount = newValue; };

            czgCommand.AfterExecute += (sender, e) =>
            {
                this.dtGrdVwChecks[CheckErrorCount_ColumtIndex, czgCheck.Index].Value = czgCheck.ErrorCount;
            };
            czgCommand.AfterUndo += (sender, e) =>
            {
                this.dtGrdVwChecks[CheckErrorCount_ColumtIndex, czgCheck.Index].Value = czgCheck.ErrorCount;
            };

            this.ExecuteCommand(czgCommand);
        }

        #endregion 

        #region DataGridView

        private void dtGrdVwChecks_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Negative row indices, which belong to header cells, are ignored. The row index
            // doubles as the CZGCheckType value.
            if (e.RowIndex >= 0)
            {
                int iSwitchPower = e.RowIndex;
                if (e.ColumnIndex == CheckEnable_ColumnIndex) {
                    // The checkbox value is cast to bool and the other two are unboxed as Int32,
                    // matching the column types set in the constructor.
                    this.ChangeCheckEnable(this.CheckList[(CZGCheckType)iSwitchPower], (bool)this.dtGrdVwChecks[e.ColumnIndex, e.RowIndex].Value);
                } else if (e.ColumnIndex == CheckPeriod_ColumnIndex)
                {
                    this.ChangeCheckPeriod(this.CheckList[(CZGCheckType)iSwitchPower], (Int32)this.dtGrdVwChecks[e.ColumnIndex, e.RowIndex].Value);
                } else if (e.ColumnIndex == CheckErrorCount_ColumtIndex)
                {
                    this.ChangeCheckErrorCount(this.CheckList[(CZGCheckType)iSwitchPower], (Int32)this.dtGrdVwChecks[e.ColumnIndex, e.RowIndex].Value);
                }
            }
        }

        private void dtGrdVwChecks_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                int iRow = e.RowIndex;
                String sErrorText = String.Empty;
                Int32 iValue;
                // Only editable cells are checked, and all other cells pass through. For example,
                // "12" is accepted, "-3" parses but fails the iValue < 0 test, and "abc" fails
                // TryParse.
                if ((e.ColumnIndex == CheckPeriod_ColumnIndex) && ((iRow == LS_SignalBlock_RowIndex) || (iRow == VS_SwitchOffBlock_RowIndex) || (iRow == VS_SignalBlock_RowIndex)))
                {
                    if (!Int32.TryParse(e.FormattedValue.ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out iValue) || (iValue < 0)) sErrorText = Resources.CZGChecksControl_dtGrdVwChecks_CellValidating_Неверно_введено_значение_интервала__Введите_целое_неотрицательное_число_;
                }
                else if ((e.ColumnIndex == CheckErrorCount_ColumtIndex) && (iRow == AllChecks_RowIndex))
                {
                    if (!Int32.TryParse(e.FormattedValue.ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out iValue) || (iValue < 0)) sErrorText = Resources.CZGChecksControl_dtGrdVwChecks_CellValidating_Неверно_введено_значение_количества_ошибок__Введите_целое_неотрицательное_число_;
                }

                if (!String.IsNullOrEmpty(sErrorText))
                {
                    MessageBox.Show(sErrorText, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Cancelling keeps the cell in edit mode, so CellEndEdit does not run with the
                    // bad value.
                    e.Cancel = true;
                }
            }
        }

        #endregion 
    }
}
