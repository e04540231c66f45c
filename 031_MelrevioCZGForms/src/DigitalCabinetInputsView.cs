/*
 * Shows a cabinet's digital inputs in an editable grid and turns every add, insert, remove and
 * edit into a CzgCommand run through ExecuteCommand. Each command refreshes the view after it
 * executes and after it is undone. The refresh rebuilds the grid's binding from
 * CZGConfig.DigitalCabinetInputList. Grid cells bind to a nested presenter whose setters call back
 * into this view, so cell edits never write to the model directly. Toolbar buttons and
 * context-menu items are tied to actions, and each action's Execute handler picks the target index
 * or rows before calling the command builders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms
{
    public class DigitalCabinetInputsView : CZGDocumentView
    {
        private ToolStrip toolStrip1;
        private DataGridView dtGrdVwShkafDigitalInputs;
        private BindingSource bindingSourceShkafDigitalInputs;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actAddShkafDigitalInput;
        private Crad.Windows.Forms.Actions.Action actRemoveShkafDigitalInput;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private Crad.Windows.Forms.Actions.Action actInsertShkafDigitalInput;
        private ToolStripMenuItem toolStripMenuItem4;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private IContainer components = null;

        public DigitalCabinetInputsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebinds the grid to fresh presenters and then tries to restore the cell that was current
        /// before, falling back to whatever cell the grid chose after rebinding.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            // Captured before the DataSource is replaced, because rebinding regenerates the rows
            // and can move the current cell.
            var cell = dtGrdVwShkafDigitalInputs.CurrentCellAddress;
            bindingSourceShkafDigitalInputs.DataSource = CZGConfig.DigitalCabinetInputList
                .Select(digitalInput => new ShkafDigitalInputPresenter(this, digitalInput));

            // These defaults come from the grid after rebinding and are -1 when it has no current
            // cell; the saved address replaces each coordinate only if it is still in range, e.g.
            // row 5 after the list shrank to 3 rows keeps the post-rebind row.
            int column = dtGrdVwShkafDigitalInputs.CurrentCellAddress.X;
            int row = dtGrdVwShkafDigitalInputs.CurrentCellAddress.Y;
            if (cell.X >= 0 && cell.X < dtGrdVwShkafDigitalInputs.ColumnCount)
            {
                column = cell.X;

            }
            if (cell.Y >= 0 && cell.Y < dtGrdVwShkafDigitalInputs.RowCount)
            {
                row = cell.Y;
            }

            if (column != -1 && row != -1)
            {
                dtGrdVwShkafDigitalInputs.CurrentCell = dtGrdVwShkafDigitalInputs[column, row];
            }
        }

        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
        }

        /// <summary>
        /// Binding wrapper for one input; the grid columns bind to its property names through
        /// DataPropertyName. Getters read straight from Source, while setters hand the new value to
        /// the view so the change becomes a command.
        /// </summary>
        private class ShkafDigitalInputPresenter
        {
            public DigitalCabinetInputsView DocumentView { get; private set; }
            public CzgDigitalCabinetInput Source { get; private set; }

            public int Number
            {
                // Index is zero-based, so the first input shows as 1.
                get { return Source.Index + 1; }
            }

            public string Name
            {
                get { return Source.Name; }
                set
                {
                    DocumentView.ChangeShkafInputName(Source, value);
                }
            }

            public string InputTerminal
            {
                get { return Source.Terminals.InputTerminalName; }
                set
                {
                    DocumentView.ChangeShkafInputInputTerminal(Source, value);
                }
            }

            public string OutputTerminal
            {
                get { return Source.Terminals.OutputTerminalName; }
                set
                {
                    DocumentView.ChangeShkafInputOutputTerminal(Source, value);
                }
            }

            public ShkafDigitalInputPresenter(DigitalCabinetInputsView documentView,
                CzgDigitalCabinetInput digitalCabinetInput)
            {
                DocumentView = documentView;
                Source = digitalCabinetInput;
            }
        }

        /// <summary>
        /// insertIndex is a position in DigitalCabinetInputList: Count appends, and a smaller value
        /// puts the new input before the one at that index.
        /// </summary>
        private void AddShkafDigitalInput(int insertIndex)
        {
            string commandName = string.Format(CultureInfo.CurrentCulture,
                Resources.ShkafDigitalInputsView_AddShkafDigitalInput_Добавление_входы_шкафа, "");
            var command = new CzgCommand(commandName);

            // Created outside the lambda, so every run of the action inserts this same instance.
            var digitalInput = new CzgDigitalCabinetInput();
            command.Action = () => CZGConfig.DigitalCabinetInputList.Insert(insertIndex, digitalInput);
            command.AfterExecute += (sender, e) => UpdateView();
            command.AfterUndo += (sender, e) => UpdateView();
            ExecuteCommand(command);
        }

        private void RemoveShkafDigitalInputs(IList<CzgDigitalCabinetInput> digitalInputs)
        {
            string commandName = string.Format(CultureInfo.CurrentCulture,
                Resources.ShkafDigitalInputsView_RemoveShkafDigitalInputs_Удаление_входов_шкафа, "");
            var command = new CzgCommand(commandName);

            // Removes every list entry that appears in digitalInputs; entries of digitalInputs not
            // in the list are ignored.
            command.Action = () =>
                CZGConfig.DigitalCabinetInputList.RemoveAll(input => digitalInputs.Contains(input));
            command.AfterExecute += (sender, e) => UpdateView();
            var memento = CZGConfig.GetMemento();
            command.AfterUndo += (sender, e) => UpdateView();
            ExecuteCommand(command);
        }

        private void ChangeShkafInputName(CzgDigitalCabinetInput shakfCabinetInput, string newValue)
        {
            // The ordinal comparison means committing an unchanged cell records no command and
            // triggers no refresh; the two terminal setters below follow the same pattern.
            if (string.CompareOrdinal(shakfCabinetInput.Name, newValue) == 0)
                return;

            string commandName = string.Format(CultureInfo.CurrentCulture,
                Resources.ShkafDigitalInputsView_ChangeShkafInputName_Изменение_имени_входа_шкафа, "");
            var command = new CzgCommand(commandName);

            command.Action = () =>
                shakfCabinetInput.Name = newValue;
            command.AfterExecute += (sender, e) => UpdateView();
            command.AfterUndo += (sender, e) => UpdateView();
            ExecuteCommand(command);
        }

        private void ChangeShkafInputInputTerminal(CzgDigitalCabinetInput shakfCabinetInput, string newValue)
        {
            if (string.CompareOrdinal(shakfCabinetInput.Terminals.InputTerminalName, newValue) == 0)
                return;

            string commandName = string.Format(CultureInfo.CurrentCulture,
                Resources.ShkafDigitalInputsView_ChangeShkafInputInputTerminal_Изменение_входной_клеммы_входа_шкафа, "");
            var command = new CzgCommand(commandName);

            command.Action = () =>
                shakfCabinetInput.Terminals.InputTerminalName = newValue;
            command.AfterExecute += (sender, e) => UpdateView();
            command.AfterUndo += (sender, e) => UpdateView();
            ExecuteCommand(command);
        }

        private void ChangeShkafInputOutputTerminal(CzgDigitalCabinetInput shakfCabinetInput, string newValue)
        {
            if (string.CompareOrdinal(shakfCabinetInput.Terminals.OutputTerminalName, newValue) == 0)
                return;

            string commandName = string.Format(CultureInfo.CurrentCulture,
                Resources.ShkafDigitalInputsView_ChangeShkafInputOutputTerminal_Изменение_выходной_клеммы_входа_шкафа, "");
            var command = new CzgCommand(commandName);

            command.Action = () =>
                shakfCabinetInput.Terminals.OutputTerminalName = newValue;
            command.AfterExecute += (sender, e) => UpdateView();
            command.AfterUndo += (sender, e) => UpdateView();
            ExecuteCommand(command);
        }

        /// <summary>
        /// Calls DoUpdate before executing so the action's Update handler re-evaluates its state
        /// first, e.g. the remove action re-checks whether any rows are selected.
        /// </summary>
        void Action_BeforeExecute(object sender, CancelEventArgs e)
        {
            ((Crad.Windows.Forms.Actions.Action)sender).DoUpdate();
        }

        private void actAddShkafDigitalInput_Execute(object sender, EventArgs e)
        {
            // Passing Count to AddShkafDigitalInput always appends at the end.
            int count = CZGConfig.DigitalCabinetInputList.Count;
            AddShkafDigitalInput(count);
        }

        private void actRemoveShkafDigitalInput_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            // Enabled only while at least one whole row is selected.
            action.Enabled = dtGrdVwShkafDigitalInputs.SelectedRows.Count > 0;
        }

        private void actRemoveShkafDigitalInput_Execute(object sender, EventArgs e)
        {
            // Maps each selected grid row back to its model input through the presenter bound to
            // that row.
            List<CzgDigitalCabinetInput> selectedDigitalInputs = dtGrdVwShkafDigitalInputs.SelectedRows.Cast<DataGridViewRow>()
                .Select(row => ((ShkafDigitalInputPresenter)row.DataBoundItem).Source).ToList();

            RemoveShkafDigitalInputs(selectedDigitalInputs);
            
        }

        private void actInsertShkafDigitalInput_Execute(object sender, EventArgs e)
        {
            // With a current row at Index 2, the new input is inserted at 2 and the current one
            // moves down; with no current row, it is appended.
            var selectedDigitalInputSource = bindingSourceShkafDigitalInputs.Current != null
                                                 ? ((ShkafDigitalInputPresenter)bindingSourceShkafDigitalInputs.Current).Source
                                                 : null;
            int index = selectedDigitalInputSource != null
                            ? selectedDigitalInputSource.Index
                            : CZGConfig.DigitalCabinetInputList.Count;
            AddShkafDigitalInput(index);
        }

        private void dtGrdVwShkafDigitalInputs_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            // Trims surrounding whitespace from typed text, so "  K1 " is stored as "K1"; setting
            // ParsingApplied tells the grid to use this value and skip its own parsing.
            e.Value = e.Value.ToString().Trim();
            e.ParsingApplied = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ties the toolbar buttons and context-menu items to the three actions and binds columns
        /// 1–4 to the Number, Name, InputTerminal and OutputTerminal properties of the presenter.
        /// Column 1 is frozen and read-only.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(DigitalCabinetInputsView));
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            toolStrip1 = new ToolStrip();
            toolStripButton1 = new ToolStripButton();
            toolStripButton2 = new ToolStripButton();
            dtGrdVwShkafDigitalInputs = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewTextBoxColumn();
            contextMenuStrip1 = new ContextMenuStrip(components);
            toolStripMenuItem2 = new ToolStripMenuItem();
            toolStripMenuItem4 = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripMenuItem();
            bindingSourceShkafDigitalInputs = new BindingSource(components);
            actionList1 = new Crad.Windows.Forms.Actions.ActionList(components);
            actAddShkafDigitalInput = new Crad.Windows.Forms.Actions.Action();
            actRemoveShkafDigitalInput = new Crad.Windows.Forms.Actions.Action();
            actInsertShkafDigitalInput = new Crad.Windows.Forms.Actions.Action();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)dtGrdVwShkafDigitalInputs).BeginInit();
            contextMenuStrip1.SuspendLayout();
            ((ISupportInitialize)bindingSourceShkafDigitalInputs).BeginInit();
            ((ISupportInitialize)actionList1).BeginInit();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButton1, toolStripButton2 });
            toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(toolStripButton1, "toolStripButton1");
            actionList1.SetAction(toolStripButton1, actAddShkafDigitalInput);
            toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton1.Image = Resources.AddPlus;
            toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(toolStripButton2, "toolStripButton2");
            actionList1.SetAction(toolStripButton2, actRemoveShkafDigitalInput);
            toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton2.Image = Resources.Delete;
            toolStripButton2.Name = "toolStripButton2";
            // 
            // dtGrdVwShkafDigitalInputs
            // 
            resources.ApplyResources(dtGrdVwShkafDigitalInputs, "dtGrdVwShkafDigitalInputs");
            dtGrdVwShkafDigitalInputs.AutoGenerateColumns = false;
            dtGrdVwShkafDigitalInputs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dtGrdVwShkafDigitalInputs.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column3, Column4 });
            dtGrdVwShkafDigitalInputs.ContextMenuStrip = contextMenuStrip1;
            dtGrdVwShkafDigitalInputs.DataSource = bindingSourceShkafDigitalInputs;
            dtGrdVwShkafDigitalInputs.Name = "dtGrdVwShkafDigitalInputs";
            dtGrdVwShkafDigitalInputs.CellParsing += new DataGridViewCellParsingEventHandler(dtGrdVwShkafDigitalInputs_CellParsing);
            // 
            // Column1
            // 
            Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Column1.DataPropertyName = "Number";
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            Column1.DefaultCellStyle = dataGridViewCellStyle1;
            Column1.Frozen = true;
            resources.ApplyResources(Column1, "Column1");
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            // 
            // Column2
            // 
            Column2.DataPropertyName = "Name";
            Column2.Frozen = true;
            resources.ApplyResources(Column2, "Column2");
            Column2.Name = "Column2";
            Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            Column3.DataPropertyName = "InputTerminal";
            resources.ApplyResources(Column3, "Column3");
            Column3.Name = "Column3";
            Column3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            Column4.DataPropertyName = "OutputTerminal";
            resources.ApplyResources(Column4, "Column4");
            Column4.Name = "Column4";
            Column4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem2, toolStripMenuItem4, toolStripMenuItem3 });
            contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(toolStripMenuItem2, "toolStripMenuItem2");
            actionList1.SetAction(toolStripMenuItem2, actAddShkafDigitalInput);
            toolStripMenuItem2.Image = Resources.AddPlus;
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            // 
            // toolStripMenuItem4
            // 
            resources.ApplyResources(toolStripMenuItem4, "toolStripMenuItem4");
            actionList1.SetAction(toolStripMenuItem4, actInsertShkafDigitalInput);
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(toolStripMenuItem3, "toolStripMenuItem3");
            actionList1.SetAction(toolStripMenuItem3, actRemoveShkafDigitalInput);
            toolStripMenuItem3.Image = Resources.Delete;
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // actionList1
            // 
            actionList1.Actions.Add(actAddShkafDigitalInput);
            actionList1.Actions.Add(actRemoveShkafDigitalInput);
            actionList1.Actions.Add(actInsertShkafDigitalInput);
            actionList1.ContainerControl = this;
            // 
            // actAddShkafDigitalInput
            // 
            actAddShkafDigitalInput.Image = Resources.AddPlus;
            resources.ApplyResources(actAddShkafDigitalInput, "actAddShkafDigitalInput");
            actAddShkafDigitalInput.BeforeExecute += new CancelEventHandler(Action_BeforeExecute);
            actAddShkafDigitalInput.Execute += new EventHandler(actAddShkafDigitalInput_Execute);
            // 
            // actRemoveShkafDigitalInput
            // 
            actRemoveShkafDigitalInput.Image = Resources.Delete;
            resources.ApplyResources(actRemoveShkafDigitalInput, "actRemoveShkafDigitalInput");
            actRemoveShkafDigitalInput.BeforeExecute += new CancelEventHandler(Action_BeforeExecute);
            actRemoveShkafDigitalInput.Execute += new EventHandler(actRemoveShkafDigitalInput_Execute);
            actRemoveShkafDigitalInput.Update += new EventHandler(actRemoveShkafDigitalInput_Update);
            // 
            // actInsertShkafDigitalInput
            // 
            resources.ApplyResources(actInsertShkafDigitalInput, "actInsertShkafDigitalInput");
            actInsertShkafDigitalInput.Execute += new EventHandler(actInsertShkafDigitalInput_Execute);
            // 
            // DigitalCabinetInputsView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dtGrdVwShkafDigitalInputs);
            Controls.Add(toolStrip1);
            Name = "DigitalCabinetInputsView";
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)dtGrdVwShkafDigitalInputs).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            ((ISupportInitialize)bindingSourceShkafDigitalInputs).EndInit();
            ((ISupportInitialize)actionList1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
