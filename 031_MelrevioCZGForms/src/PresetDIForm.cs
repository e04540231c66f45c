/*
 * The grid binds to a BindingList of TemplateRow copies built from ProgrammableValues, so nothing
 * in the configuration changes before OK. OK ends editing and calls Apply, which wraps every write
 * in one CzgCommand. Rows with a Source are written back, rows without one get a new value
 * appended, and values left without a row are removed after the circuits using them are repointed.
 * UpdateButtons is rerun on selection changes and after each add or remove, keeping the Remove
 * button in line with RemoveRow's own guard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Редактор шаблонов настроек дискретных входов (CzgConfig2.ProgrammableValues): пороги
    /// срабатывания/возврата, импульсы и токи. Правки собираются в таблице и по OK вносятся в
    /// конфигурацию одной командой (с отменой через менеджер команд). Добавленные шаблоны имеют
    /// тип User; удалять можно только их, а входы, ссылавшиеся на удаленный шаблон, получают
    /// первый оставшийся.
    /// </summary>
    public class PresetDIForm : Form
    {
        /// <summary>Строка таблицы: копия значений шаблона (Source == null - новый шаблон).</summary>
        private class TemplateRow
        {
            [Browsable(false)] public CzgProgrammableValue Source { get; set; }
            public string Name { get; set; }
            public TemplateType Type { get; set; }
            public int Threshold { get; set; }
            public int ReleaseThreshold { get; set; }
            public int StartImpulseVoltage { get; set; }
            public int RestartImpulseVoltage { get; set; }
            public int CurrentDuration { get; set; }
            public int CurrentAmp { get; set; }
            public double TriggeredCurrent { get; set; }
            public double UnTriggeredCurrent { get; set; }

            public static TemplateRow From(CzgProgrammableValue v)
            {
                return new TemplateRow
                {
                    Source = v, Name = v.Name, Type = v.Type, Threshold = v.Threshold, ReleaseThreshold = v.ReleaseThreshold,
                    StartImpulseVoltage = v.StartImpulseVoltage, RestartImpulseVoltage = v.RestartImpulseVoltage,
                    CurrentDuration = v.CurrentDuration, CurrentAmp = v.CurrentAmp,
                    TriggeredCurrent = v.TriggeredCurrent, UnTriggeredCurrent = v.UnTriggeredCurrent
                };
            }

            public TemplateRow Clone()
            {
                // The shallow copy also carries Source, which AddRow clears so the copy becomes a
                // new template.
                return (TemplateRow)MemberwiseClone();
            }

            public void WriteTo(CzgProgrammableValue v)
            {
                // Each property is assigned only when its value differs from the row's.
                if (v.Name != Name) v.Name = Name;
                if (v.Type != Type) v.Type = Type;
                if (v.Threshold != Threshold) v.Threshold = Threshold;
                if (v.ReleaseThreshold != ReleaseThreshold) v.ReleaseThreshold = ReleaseThreshold;
                if (v.StartImpulseVoltage != StartImpulseVoltage) v.StartImpulseVoltage = StartImpulseVoltage;
                if (v.RestartImpulseVoltage != RestartImpulseVoltage) v.RestartImpulseVoltage = RestartImpulseVoltage;
                if (v.CurrentDuration != CurrentDuration) v.CurrentDuration = CurrentDuration;
                if (v.CurrentAmp != CurrentAmp) v.CurrentAmp = CurrentAmp;
                if (v.TriggeredCurrent != TriggeredCurrent) v.TriggeredCurrent = TriggeredCurrent;
                if (v.UnTriggeredCurrent != UnTriggeredCurrent) v.UnTriggeredCurrent = UnTriggeredCurrent;
            }
        }

        private readonly CzgConfig2 _config;
        private readonly CzgCommandManager _commandManager;
        private readonly BindingList<TemplateRow> _rows;
        private readonly DataGridView grid = new DataGridView();
        private readonly Button btnAdd = new Button();
        private readonly Button btnRemove = new Button();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public PresetDIForm(CzgConfig2 config, CzgCommandManager commandManager)
        {
            _config = config;
            _commandManager = commandManager;
            _rows = new BindingList<TemplateRow>(config.ProgrammableValues.Select(TemplateRow.From).ToList());

            Text = "Шаблоны настроек дискретных входов";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            Width = 900;
            Height = 420;
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            grid.DataSource = _rows;
            // A value the bound property cannot take is reported in a message box instead of an
            // exception, and the cell keeps its previous state.
            grid.DataError += (s, e) => { e.ThrowException = false; MessageBox.Show(this, e.Exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error); };
            grid.SelectionChanged += (s, e) => UpdateButtons();
            grid.DataBindingComplete += (s, e) =>
            {
                // Тип шаблона не правится: новые шаблоны получают тип User.
                if (grid.Columns.Contains("Type")) grid.Columns["Type"].ReadOnly = true;
            };
            btnAdd.Text = "Добавить";
            btnAdd.Click += (s, e) => AddRow();
            btnRemove.Text = "Удалить";
            btnRemove.Click += (s, e) => RemoveRow();
            btnOk.Text = "OK";
            // EndEdit makes a pending cell edit part of the rows before Apply, and DialogResult is
            // set only afterwards, so the form closes after the write.
            btnOk.Click += (s, e) => { grid.EndEdit(); Apply(); DialogResult = DialogResult.OK; };
            btnCancel.Text = "Отмена";
            btnCancel.DialogResult = DialogResult.Cancel;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            panel.Controls.AddRange(new Control[] { btnCancel, btnOk, btnRemove, btnAdd });
            Controls.Add(grid);
            Controls.Add(panel);
            CancelButton = btnCancel;
            UpdateButtons();
        }

        private TemplateRow CurrentRow
        {
            get { return grid.CurrentRow?.DataBoundItem as TemplateRow; }
        }

        private void UpdateButtons()
        {
            var row = CurrentRow;
            // Remove is enabled only for a User row and only while more than one row is left,
            // because Apply hands orphaned circuits to the first remaining value.
            btnRemove.Enabled = row != null && row.Type == TemplateType.User && _rows.Count > 1;
        }

        // Новый шаблон - копия выбранного (или пустой), типа User.
        private void AddRow()
        {
            var current = CurrentRow;
            var row = current != null ? current.Clone() : new TemplateRow();
            row.Source = null;
            row.Type = TemplateType.User;
            // The default name numbers from the row count: with 4 rows the new one is "Шаблон 5".
            row.Name = string.Format("Шаблон {0}", _rows.Count + 1);
            _rows.Add(row);
            UpdateButtons();
        }

        private void RemoveRow()
        {
            var row = CurrentRow;
            if (row == null || row.Type != TemplateType.User || _rows.Count <= 1) return;
            _rows.Remove(row);
            UpdateButtons();
        }

        // Вносит правки таблицы в конфигурацию одной командой.
        private void Apply()
        {
            // All configuration writes happen inside this delegate, so the command manager sees
            // them as one command.
            var command = new CzgCommand(Text, () =>
            {
                var kept = new List<CzgProgrammableValue>();
                foreach (var row in _rows)
                {
                    var value = row.Source;
                    if (value == null)
                    {
                        value = new CzgProgrammableValue();
                        _config.ProgrammableValues.Add(value);
                        // Storing the new value in Source ties the row to it and puts it in kept.
                        row.Source = value;
                    }
                    row.WriteTo(value);
                    kept.Add(value);
                }
                // Values with no row were deleted in the dialog; without any, nothing else is
                // needed.
                var removed = _config.ProgrammableValues.Where(v => !kept.Contains(v)).ToList();
                if (removed.Count == 0) return;
                // Collects the circuits of digital blocks plus each switchgear module's state
                // discrete-input circuit, dropping nulls, that use a removed template.
                var users = _config.BlockList.OfType<CzgDigitalBlock>().SelectMany(b => b.Circuits)
                    .Concat(_config.BlockList.OfType<CzgSwitchgearControlBlock>().SelectMany(b => b.Modules).Select(m => (CzgDigitalBlockCircuit)m.StateDiscreteInputCircuit))
                    .Where(c => c != null && removed.Contains(c.SettingsTemplate)).Distinct().ToList();
                foreach (var circuit in users)
                    circuit.SettingsTemplate = kept.First();
                // Removal comes after repointing, so no circuit is left pointing at a template
                // that has gone.
                foreach (var value in removed)
                    _config.ProgrammableValues.Remove(value);
            });
            // Without a command manager the command runs directly.
            if (_commandManager != null)
                _commandManager.Execute(command);
            else
                command.Execute();
        }
    }
}
