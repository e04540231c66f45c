/*
 * Shows the calculated results of one protect function in a grid, with one row per called
 * function; only rows with oscillography enabled are visible and numbered. Assigning Protect
 * rebuilds the rows through UpdateView. When the user edits an oscillography checkbox, the new
 * value is first tried on the model to check the configuration's slice size limit. The edit is
 * then either reverted in the grid with an error, or applied through a named command that goes to
 * CzgCommandManager when one is set. CellFormatting tints oscillography cells whose parameter
 * reports a change.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.Common;
using Melrevio.CzgServices;
using System.Linq;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    ///   Элемент управления для отображения расчётных параметров функции защиты
    /// </summary>
    public partial class ProtectCalledFunctionResultsView : UserControl
    {
        /// <summary>
        /// Backing field for Protect. While it is null, UpdateView empties the grid and both grid
        /// event handlers return without doing anything.
        /// </summary>
        private CzgProtect2 _protect;

        /// <summary>
        ///   Инициализирует новый экземпляр класса <see cref = "ProtectCalledFunctionResultsView" />.
        /// </summary>
        public ProtectCalledFunctionResultsView()
        {
            InitializeComponent();

            Title = Resources.ProtectCalledFunctionResultsView_ProtectCalledFunctionResultsView_Расчётные_параметры_защиты;

            // Five empty placeholder rows are shown until Protect is assigned and UpdateView
            // replaces the row count.
            dataGridView1.RowCount = 5;
            dataGridView1.MultiSelect = false;
            // The (bool) casts in dataGridView1_CellEndEdit read this column's cell values as
            // bool.
            clmnOscillography.ValueType = typeof (bool);

            // Only horizontal scrolling is enabled, so rows beyond the control's height get no
            // vertical scroll bar.
            dataGridView1.ScrollBars = ScrollBars.Horizontal;
        }

        public string Title { get; set; }

        /// <summary>
        ///   Расчётные параметры функции защиты
        /// </summary>
        public CzgProtect2 Protect
        {
            get { return _protect; }
            set
            {
                // Every assignment, even of the same instance, rebuilds the grid; assigning null
                // leaves it with no rows.
                _protect = value;
                UpdateView();
            }
        }

        /// <summary>
        ///   Менеджер команд
        /// </summary>
        public CzgCommandManager CzgCommandManager { get; set; }

        /// <summary>
        ///   Позволяет установить возможность редактирования поля "Обозначение"
        /// </summary>
        /// <param name = "readOnly">true - возможность редактирования запрещена; false - возможность редактирования разрешена</param>
        public void SetClmnUnitReadOnly(bool readOnly)
        {
            clmnUnit.ReadOnly = readOnly;
            // A gray background marks the column as read-only and white as editable, the same
            // Control color that the designer gives the number and name columns.
            clmnUnit.DefaultCellStyle.BackColor = readOnly ? SystemColors.Control : Color.White;
        }

        private void UpdateView()
        {
            if (_protect == null)
            {
                dataGridView1.RowCount = 0;
            }
            else
            {
                // The row count follows the called function list, so row i maps to
                // CalledFunctions[i]; both event handlers index the list by RowIndex and depend on
                // this.
                dataGridView1.RowCount = _protect.CalledFunctions.Count;

                // num counts visible rows only, so a hidden row shows the number of the last
                // visible row before it, or 0. For enabled flags true, false, true the rows get 1,
                // 1 (hidden) and 2.
                int num = 0;
                foreach (int i in Enumerable.Range(0, _protect.CalledFunctions.Count))
                {
                    CzgProtectCalledFunction calledFunction = _protect.CalledFunctions[i];
                    if (calledFunction.OscillographyEnabled)
                    {
                        dataGridView1.Rows[i].Visible = true;
                        num++;
                    }
                    else
                        dataGridView1.Rows[i].Visible = false;

                    dataGridView1[clmnNumber.Index, i].Value = num;
                    dataGridView1[clmnName.Index, i].Value = calledFunction.ResultName;
                    dataGridView1[clmnOscillography.Index, i].Value = calledFunction.Oscillography;
                    // Column visibility is reassigned on every row, so after the loop it reflects
                    // the last function's unit. A unit is written only for rows processed while
                    // the column is visible.
                    clmnUnit.Visible = calledFunction.OscillographyUnit != null;
                    if (clmnUnit.Visible)
                    {
                        dataGridView1[clmnUnit.Index, i].Value = calledFunction.OscillographyUnit;
                    }
                }
                // Commits any pending cell edit once all values have been replaced.
                dataGridView1.EndEdit();
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The proposed size is ignored; the result is the grid's preferred size converted from
            // client size to control size.
            return SizeFromClientSize(dataGridView1.PreferredSize);
        }

        #region Transactions

        /// <summary>
        ///   Выполняет указанную команду
        /// </summary>
        /// <param name = "czgCommand">Команда</param>
        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            // With a command manager the command is passed to it; otherwise it runs at once.
            if (CzgCommandManager != null)
                CzgCommandManager.Execute(czgCommand);
            else
                czgCommand.Execute();
        }

        /// <summary>
        ///   Выполняет команду с указанными именем и делегатом
        /// </summary>
        /// <param name = "commandName">Имя</param>
        /// <param name = "executeAction">Делегат, выполняющийся при выполнении команды</param>
        protected void ExecuteCommand(string commandName, Action executeAction)
        {
            ExecuteCommand(CreateCommand(commandName, executeAction));
        }

        /// <summary>
        ///   Создаёт команду с указанными именем и делегатом
        /// </summary>
        /// <param name = "commandName">Имя</param>
        /// <param name = "executeAction">Делегат, выполняющийся при выполнении команды</param>
        /// <returns>Созданная команда</returns>
        protected static CzgCommand CreateCommand(string commandName, Action executeAction)
        {
            return new CzgCommand(commandName, executeAction);
        }

        /// <summary>
        ///   Выполняет новую команду как .NET-делегат
        /// </summary>
        /// <param name = "name">Имя команды</param>
        /// <returns>Построитель команды</returns>
        protected CzgCommandBuilder ExecuteCommand(string name)
        {
            // The builder is constructed with this control's ExecuteCommand method group and given
            // the command name.
            return new CzgCommandBuilder(ExecuteCommand).Name(name);
        }

        /// <summary>
        ///   Выполняет новую команду как .NET-делегат
        /// </summary>
        /// <param name = "commandNameFormat">Формат имени команды</param>
        /// <param name = "args">Форматируемые аргументы</param>
        /// <returns>Построитель команды</returns>
        protected CzgCommandBuilder ExecuteCommand(string commandNameFormat, params object[] args)
        {
            // The name is formatted with the current culture, for example with the protect name
            // substituted into the resource string.
            return ExecuteCommand(string.Format(CultureInfo.CurrentCulture, commandNameFormat, args));
        }

        #region Change CzgProtectCalledFunctionsResult in CzgProtectCalledFunctionsList

        private void ChangeProtectCalledFunctionsResultOscillography(CzgProtectCalledFunction protectCalledFunction,
            bool oscillography)
        {
            // No command is created when the value would not change.
            if (protectCalledFunction.Oscillography == oscillography)
                return;
            // The command name includes the protect's name. The action sets Oscillography on the
            // function and value it receives as arguments, not on captured variables.
            ExecuteCommand(Properties.Resources.
                               ProtectCalledFunctionResultsView_ChangeProtectCalledFunctionsResultOscillography_Изменение_осциллографирования_расчётного_значения_защиты___0___,
                           protectCalledFunction.Protect.Name)
                .WithArguments(protectCalledFunction, oscillography)
                .Action((calledFunction, oscill) =>
                            {
                                calledFunction.Oscillography = oscill;
                            });
        }

        #endregion

        #endregion

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits of real rows in the oscillography column are handled, and only while a
            // protect is shown.
            if (_protect != null && e.RowIndex >= 0 && e.ColumnIndex == clmnOscillography.Index)
            {
                CzgConfig2 config = _protect.Owner.Owner;
                // The new value is put on the model only long enough for
                // OscillographySliceSizeTooLarge to check the configuration with it. The previous
                // value is then restored, so the real change goes through a command.
                bool previousOscillography = _protect.CalledFunctions[e.RowIndex].Oscillography;

                _protect.CalledFunctions[e.RowIndex].Oscillography = (bool)dataGridView1[e.ColumnIndex, e.RowIndex].Value;

                bool tooLarge = config.OscillographySliceSizeTooLarge();

                _protect.CalledFunctions[e.RowIndex].Oscillography = previousOscillography;

                // Only switching oscillography on is refused when the slice would be too large;
                // switching it off is always applied.
                if ((bool)dataGridView1[e.ColumnIndex, e.RowIndex].Value & tooLarge)
                {
                    // The error shows the configured maximum slice size, and the cell is set back
                    // to the previous value so the grid matches the model.
                    Melrevio.Common.Common.ShowError(String.Format(Resources.SizeOfOscillographySlice, config.MaxOscillographySliceSize));
                    dataGridView1[e.ColumnIndex, e.RowIndex].Value = previousOscillography;
                }
                else
                    ChangeProtectCalledFunctionsResultOscillography(
                        _protect.CalledFunctions[e.RowIndex],
                        (bool)dataGridView1[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Indexes CalledFunctions by RowIndex, so rows shown before a protect is set are
            // skipped.
            if (_protect == null || e.RowIndex < 0 || e.ColumnIndex != clmnOscillography.Index)
                return;

            // Cells whose oscillography parameter reports a change get the background color from
            // the application settings; other cells keep their default style.
            bool isChanged = _protect.CalledFunctions[e.RowIndex].Oscillography_Param.IsChanged;
            if (isChanged)
                e.CellStyle.BackColor = Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
        }
    }
}
