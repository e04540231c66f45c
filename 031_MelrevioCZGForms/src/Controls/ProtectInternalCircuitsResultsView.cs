/*
 * Shows a protection's internal circuits in a grid of row number, name and oscillography check
 * box, and turns check-box edits into named commands. Assigning Protect rebuilds the rows from its
 * InternalCircuits list. CellEndEdit tests each new tick against the configuration's oscillography
 * slice limit before passing it to ChangeProtectInternalCurcuitsResultOscillography. That method
 * wraps the change in a command, which runs through CzgCommandManager when one is set.
 * CellFormatting reads each circuit's oscillography parameter to colour cells whose value is
 * marked as changed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGForms.Properties;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Controls
{
    public partial class ProtectInternalCircuitsResultsView : UserControl
    {
        #region Свойства
        public string Title { get; set; }

        private CzgProtect2 _protect;
        /// <summary>
        /// Setting this rebuilds the grid at once, and null empties it.
        /// </summary>
        public CzgProtect2 Protect
        {
            get { return _protect; }
            set
            {
                _protect = value;
                UpdateView();
            }
        }

        /// <summary>
        /// Используемый объект для выполнения команд. Если не указывать, то будет использоваться объект по умолчанию
        /// </summary>
        public CzgCommandManager CzgCommandManager { get; set; }

        #endregion

        #region Методы
        /// <summary>
        /// Five placeholder rows are shown until a protect is assigned. The bool value type lets
        /// CellEndEdit cast oscillography cell values straight to bool.
        /// </summary>
        public ProtectInternalCircuitsResultsView()
        {
            InitializeComponent();
            Title = Resources.ProtectInternalCircuitsResultsView_TitleText;
            dataGridView1.RowCount = 5;
            dataGridView1.MultiSelect = false;
            clmnOscillography.ValueType = typeof(bool);
            dataGridView1.ScrollBars = ScrollBars.Horizontal;
        }

        private void UpdateView()
        {
            if (_protect == null)
            {
                dataGridView1.RowCount = 0;
                return;
            }

            // Rows are reused in place: RowCount follows the circuit count and each row is
            // overwritten. Number gives a 1-based sequence, so row 0 shows 1.
            dataGridView1.RowCount = _protect.InternalCircuits.Count;
            int number = 0;
            foreach (int i in Enumerable.Range(0, _protect.InternalCircuits.Count))
            {
                var internalCircuit = _protect.InternalCircuits[i];
                dataGridView1.Rows[i].Visible = true;
                number++;
                // Only the first digit character of the linked formula is read. A missing linked
                // circuit or formula gives null, while a formula with no digit gives the default
                // char '\0'.
                var inputNumber = internalCircuit.LzgProtectInternalCircuit?.NameExpression.Formula?.FirstOrDefault(c => char.IsDigit(c));
                if (inputNumber != null)
                {
                    // For a formula "IN3" the digit '3' gives index 2, so Inputs[2].Name becomes
                    // the tooltip of all three cells. For '\0', GetNumericValue returns -1, giving
                    // -2, which fails the range check and leaves no tooltip.
                    var number2 = Convert.ToInt32(char.GetNumericValue(inputNumber.Value)) - 1;
                    if (number2 >= 0 && number2 < _protect.Inputs.Count)
                        dataGridView1[clmnName.Index, i].ToolTipText = dataGridView1[clmnNumber.Index, i].ToolTipText = dataGridView1[clmnOscillography.Index, i].ToolTipText = _protect.Inputs[number2].Name;
                }
                dataGridView1[clmnNumber.Index, i].Value = number;
                dataGridView1[clmnName.Index, i].Value = internalCircuit.Name;
                dataGridView1[clmnOscillography.Index, i].Value = internalCircuit.Oscillography;
            }
            // Commits any edit still open, so the grid shows the reloaded values.
            dataGridView1.EndEdit();
        }

        /// <summary>
        /// The proposed size is ignored; the grid's own preferred size is widened from client to
        /// whole-control size.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return SizeFromClientSize(dataGridView1.PreferredSize);
        }

        #endregion

        #region Команды
        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="czgCommand">Команда</param>
        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            // Without a manager the command simply runs on its own.
            if (CzgCommandManager != null)
                CzgCommandManager.Execute(czgCommand);
            else
                czgCommand.Execute();
        }

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="commandName">Имя команды</param>
        /// <param name="executeAction">Метод обратного вызова, выполняющий команду</param>
        protected void ExecuteCommand(string commandName, Action executeAction)
        {
            ExecuteCommand(CreateCommand(commandName, executeAction));
        }

        /// <summary>
        /// Создать команду
        /// </summary>
        /// <param name="commandName">Имя команды</param>
        /// <param name="executeAction">Метод обратного вызова, выполняющий команду</param>
        /// <returns>Созданная команда</returns>
        protected static CzgCommand CreateCommand(string commandName, Action executeAction)
        {
            return new CzgCommand(commandName, executeAction);
        }

        /// <summary>
        /// Выполнить команду, настоящее время методов выполнения
        /// </summary>
        /// <param name="name">Имя команды</param>
        /// <returns>Объект Builder для конструирования выполнения команды</returns>
        protected CzgCommandBuilder ExecuteCommand(string name)
        {
            // The builder is given ExecuteCommand(ICzgCommand) as its sink, so the command it
            // builds is routed the same way as a direct call.
            return new CzgCommandBuilder(ExecuteCommand).Name(name);
        }

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="commandNameFormat">Формат имени команды</param>
        /// <returns>Объект Builder для конструирования выполнения команды</returns>
        protected CzgCommandBuilder ExecuteCommand(string commandNameFormat, params object[] args)
        {
            // The name is formatted with the current culture before it reaches the builder.
            return ExecuteCommand(string.Format(System.Globalization.CultureInfo.CurrentCulture, commandNameFormat, args));
        }

        #endregion

        #region Изменение внутренних цепей защиты
        #region Осцилограмма
        private void ChangeProtectInternalCurcuitsResultOscillography(CzgProtectInternalCircuit protectInternalCurcuit, bool oscillography)
        {
            // No command is issued when the value would not change or the circuit has no owning
            // protect.
            if (protectInternalCurcuit.Oscillography == oscillography)
                return;
            if (protectInternalCurcuit.Protect == null)
                return;
            // The command name includes the protect's name. The circuit and value go in as
            // arguments to the action rather than being captured.
            ExecuteCommand(Resources.ProtectInternalCircuitsResultsView_ChangeProtectInternalCircuitResultOscillography, protectInternalCurcuit.Protect.Name)
                .WithArguments(protectInternalCurcuit, oscillography)
                .Action(
                    (CzgProtectInternalCircuit internalCircuit, bool oscill) =>
                    {
                        internalCircuit.Oscillography = oscill;
                    });
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (_protect != null && e.RowIndex >= 0 && e.ColumnIndex == clmnOscillography.Index)
            {
                // The configuration two owners up checks the oscillography slice limit.
                var config = _protect.Owner.Owner;
                // Trial run: the new value is set briefly so the configuration can measure the
                // slice with it. The old value is then put back.
                var o = _protect.InternalCircuits[e.RowIndex].Oscillography;
                _protect.InternalCircuits[e.RowIndex].Oscillography = (bool)dataGridView1[e.ColumnIndex, e.RowIndex].Value;
                var x = config.OscillographySliceSizeTooLarge();
                _protect.InternalCircuits[e.RowIndex].Oscillography = o;
                // Only ticking can be refused. Unticking always goes on to the command, and a
                // refused tick puts the old value back into the cell.
                if ((bool)dataGridView1[e.ColumnIndex, e.RowIndex].Value && x)
                {
                    Common.Common.ShowError(string.Format(Resources.SizeOfOscillographySlice, config.MaxOscillographySliceSize));
                    dataGridView1[e.ColumnIndex, e.RowIndex].Value = o;
                }
                else
                {
                    // The circuit still holds the old value here. Without the restore above, the
                    // equality check in the change method would return early and no command would
                    // be issued.
                    ChangeProtectInternalCurcuitsResultOscillography(_protect.InternalCircuits[e.RowIndex], (bool)dataGridView1[e.ColumnIndex, e.RowIndex].Value);
                }
            }
        }

        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (_protect == null || e.RowIndex < 0 || e.ColumnIndex != clmnOscillography.Index)
                return;
            // Oscillography cells whose parameter reports IsChanged take the configured highlight
            // colour.
            var param = (ICzgParameter)_protect.InternalCircuits[e.RowIndex].Oscillography_Param;
            var cng = param.IsChanged;
            if (cng)
                e.CellStyle.BackColor = Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
        }

        #endregion
        #endregion
    }
}
