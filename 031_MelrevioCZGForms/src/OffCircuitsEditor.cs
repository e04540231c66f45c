/*
 * Edits the off-matrix output list as grid rows of number, short name and name. Execute loads the
 * CZGOffMatrix outputs into rows, storing each output in its row's Tag, and shows the dialog
 * modally. On OK it compares the rows with the original list: outputs whose row is gone are
 * removed, untagged rows become new outputs at their row index, and names are written only where
 * they changed. ApplyUserPermissions has to be called before Execute for the read-only mode to
 * apply. A read-only grid makes Execute return false even on OK.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Редактор списка цепей отключения матрицы отключений: метка (короткое имя) и описание.
    /// Строки грида: столбец 0 - номер, 1 - метка, 2 - описание; Tag строки - цепь (null у новой).
    /// </summary>
    public class OffCircuitsEditor : Form
    {
        /// <summary>
        /// Column 0 holds the 1-based row number and is filled only by NumberRows.
        /// </summary>
        private const int ColIndex_ShortName = 1, ColIndex_Name = 2;

        private readonly ICzgDocument _czgDocument;
        private readonly ToolStripButton tlStrpBtnAdd;
        private readonly ToolStripButton tlStrpBtnRemove;
        private readonly DataGridView dtGrdVwOffCircuits;

        public OffCircuitsEditor(ICzgDocument czgDocument)
        {
            _czgDocument = czgDocument;
            var toolStrip = new ToolStrip { Dock = DockStyle.Top };
            tlStrpBtnAdd = new ToolStripButton("+");
            tlStrpBtnRemove = new ToolStripButton("-");
            toolStrip.Items.AddRange(new ToolStripItem[] { tlStrpBtnAdd, tlStrpBtnRemove });

            dtGrdVwOffCircuits = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false
            };
            dtGrdVwOffCircuits.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "№", ReadOnly = true, Width = 40 });
            dtGrdVwOffCircuits.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Метка", Width = 120 });
            dtGrdVwOffCircuits.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Описание", Width = 250 });
            // Renumbering on every add and removal keeps column 0 equal to position + 1.
            dtGrdVwOffCircuits.RowsAdded += (s, e) => NumberRows();
            dtGrdVwOffCircuits.RowsRemoved += (s, e) => NumberRows();
            dtGrdVwOffCircuits.CellValidating += dtGrdVwOffCircuits_CellValidating;
            tlStrpBtnAdd.Click += (s, e) =>
            {
                // Raising RowCount appends an untagged row, which Execute turns into a new output;
                // its short name is prefilled with the lowest free "OFF" n.
                dtGrdVwOffCircuits.RowCount++;
                dtGrdVwOffCircuits[ColIndex_ShortName, dtGrdVwOffCircuits.RowCount - 1].Value = GetFreeShortName();
            };
            tlStrpBtnRemove.Click += (s, e) =>
            {
                if (dtGrdVwOffCircuits.CurrentRow != null)
                    dtGrdVwOffCircuits.Rows.RemoveAt(dtGrdVwOffCircuits.CurrentRow.Index);
            };

            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(dtGrdVwOffCircuits);
            Controls.Add(toolStrip);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = Properties.Resources.OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_CZG_generator_Редактор_цепей_отключения_;
            Width = 450;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
        }

        /// <summary>
        /// Как у вида блоков: версии генератора, кроме All и Full, получают редактор только для чтения.
        /// </summary>
        public void ApplyUserPermissions()
        {
            // A document not derived from CzgDocumentBase counts as NoAuthorize and therefore gets
            // a read-only editor.
            var license = (_czgDocument as CzgDocumentBase)?.License ?? CzgGeneratorLicense.NoAuthorize;
            if (license != CzgGeneratorLicense.All && license != CzgGeneratorLicense.Full)
            {
                dtGrdVwOffCircuits.ReadOnly = true;
                tlStrpBtnAdd.Enabled = tlStrpBtnRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Показ цепей отключения конфигурации; по OK список записывается в матрицу отключений.
        /// </summary>
        public bool Execute(CzgConfigBase czgConfig)
        {
            CZGOffMatrix offMatrix = czgConfig.GetComponent<CZGOffMatrix>();
            List<CZGOffMatrixOutput> outputs = offMatrix.ToList();
            dtGrdVwOffCircuits.RowCount = outputs.Count;
            for (int i = 0; i < outputs.Count; i++)
            {
                dtGrdVwOffCircuits[ColIndex_ShortName, i].Value = outputs[i].ShortName;
                dtGrdVwOffCircuits[ColIndex_Name, i].Value = outputs[i].Name;
                dtGrdVwOffCircuits.Rows[i].Tag = outputs[i];
            }
            // Cancel or a read-only grid returns false and leaves the matrix untouched. EndEdit
            // commits a cell still in edit mode before the values are read.
            if (ShowDialog() != DialogResult.OK || dtGrdVwOffCircuits.ReadOnly) return false;
            dtGrdVwOffCircuits.EndEdit();

            // kept[i] is the output of row i, or null for a row added in the dialog, so list
            // indexes match row indexes.
            var kept = dtGrdVwOffCircuits.Rows.Cast<DataGridViewRow>().Select(row => row.Tag as CZGOffMatrixOutput).ToList();
            // Removals run before inserts, so each new output's Insert(i) lands at its final
            // place. Rows are only appended or removed, never reordered: with [A, B, C], removing
            // B and adding a row gives rows [A, C, new]; the matrix becomes [A, C], and the new
            // output is inserted at 2.
            foreach (CZGOffMatrixOutput removed in outputs.Where(x => !kept.Contains(x)))
                offMatrix.Remove(removed);
            for (int i = 0; i < dtGrdVwOffCircuits.RowCount; i++)
            {
                var name = dtGrdVwOffCircuits[ColIndex_Name, i].Value as string ?? string.Empty;
                var output = kept[i];
                if (output == null)
                {
                    output = new CZGOffMatrixOutput(null) { Name = name };
                    offMatrix.Insert(i, output);
                }
                else if (output.Name != name)
                    output.Name = name;
                var shortName = dtGrdVwOffCircuits[ColIndex_ShortName, i].Value as string ?? string.Empty;
                if (output.ShortName != shortName)
                    output.ShortName = shortName;
            }
            return true;
        }

        private void dtGrdVwOffCircuits_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the short-name column is checked. The typed value is trimmed before the checks,
            // while other rows are compared by their stored values.
            if (e.ColumnIndex != ColIndex_ShortName) return;
            var value = (e.FormattedValue as string ?? string.Empty).Trim();
            string error = null;
            if (value.Length == 0)
                error = Properties.Resources.OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_Значение_метки_цепи_отключения_не_м_б__пустым__Пожалуйста__введите_правильное_значение_;
            else if (dtGrdVwOffCircuits.Rows.Cast<DataGridViewRow>().Any(row => row.Index != e.RowIndex && (row.Cells[ColIndex_ShortName].Value as string) == value))
                error = Properties.Resources.OffCircuitsEditor_dtGrdVwOffCircuits_CellValidating_Введенное_значение_уже_используется_другой_цепью_отключения__Пожалуйста__введите_правильное_значение_;
            if (error == null) return;
            MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Cancelling the event keeps focus in the cell until a valid value is entered.
            e.Cancel = true;
        }

        /// <summary>
        /// Наименьшая свободная метка вида "OFF" + n.
        /// </summary>
        private string GetFreeShortName()
        {
            // Empty cells add null to the set, which does no harm. With OFF1 and OFF3 in use, the
            // loop stops at 2 and returns OFF2.
            var used = new HashSet<string>(dtGrdVwOffCircuits.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[ColIndex_ShortName].Value as string));
            int index = 1;
            while (used.Contains("OFF" + index)) index++;
            return "OFF" + index;
        }

        private void NumberRows()
        {
            for (int i = 0; i < dtGrdVwOffCircuits.RowCount; i++)
                dtGrdVwOffCircuits[0, i].Value = i + 1;
        }
    }
}
