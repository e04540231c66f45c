/*
 * Edits a configuration's list of matrix inputs in a modal grid. Execute loads the inputs through
 * the overridable RetrieveImoses and LoadCzgConfig and lets the user rename, add, remove and mark
 * them. It then gathers the rows into parallel lists and passes them to SaveImoses. Because each
 * row's Tag holds the existing input, saving can tell kept, new and removed inputs apart.
 * Subclasses can replace loading and saving; MatrixType and ImosAddRemoveEnabled must be set
 * before Execute, since loading reads both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Matrix;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Редактор списка входов матрицы (ИМОС): имя входа и признак использования матрицей.
    /// Строки грида: столбец 0 - номер, 1 - имя, 2 - использование; Tag строки - редактируемый вход
    /// (null у новой строки).
    /// </summary>
    public class CZGIMOSEditorForm : Form
    {
        /// <summary>
        /// Матрица, для которой редактируется список входов.
        /// </summary>
        public enum TypeMatrix
        {
            OffMatrix,
            CommandFormationMatrix
        }

        protected ToolStrip toolStrip1;
        protected ToolStripButton tlStrpBtnAdd;
        protected ToolStripButton tlStrpBtnRemove;
        protected DataGridView dtGrdVwIMOS;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// Backs ImosAddRemoveEnabled; LoadCzgConfig reads it to decide whether to add the extra
        /// blank row.
        /// </summary>
        private bool _imosAddRemoveEnabled = true;

        public CZGIMOSEditorForm()
        {
            toolStrip1 = new ToolStrip { Dock = DockStyle.Top };
            tlStrpBtnAdd = new ToolStripButton("+");
            tlStrpBtnRemove = new ToolStripButton("-");
            toolStrip1.Items.AddRange(new ToolStripItem[] { tlStrpBtnAdd, tlStrpBtnRemove });
            // The lambda reads the grid field at click time, so creating the grid below is fine. A
            // new row has no Tag and is numbered by the RowsAdded handler.
            tlStrpBtnAdd.Click += (s, e) => dtGrdVwIMOS.RowCount++;
            tlStrpBtnRemove.Click += (s, e) =>
            {
                // Removing the row of an existing input leaves that input out of the saved
                // objects, so SaveImoses deletes it.
                if (dtGrdVwIMOS.CurrentRow != null && dtGrdVwIMOS.RowCount > 0)
                    dtGrdVwIMOS.Rows.RemoveAt(dtGrdVwIMOS.CurrentRow.Index);
            };

            dtGrdVwIMOS = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                VirtualMode = false
            };
            dtGrdVwIMOS.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "№", ReadOnly = true, Width = 40 });
            dtGrdVwIMOS.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Имя", Width = 200 });
            dtGrdVwIMOS.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Используется", Width = 90 });
            // Both events renumber every row, so the numbers stay 1..N after any add or remove.
            dtGrdVwIMOS.RowsAdded += (s, e) => NumberRows();
            dtGrdVwIMOS.RowsRemoved += (s, e) => NumberRows();

            btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);

            Controls.Add(dtGrdVwIMOS);
            Controls.Add(toolStrip1);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Width = 400;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
        }

        public ICzgDocument CzgDocument { get; set; }

        public TypeMatrix MatrixType { get; set; }

        /// <summary>
        /// Видимость столбца использования входа матрицей.
        /// </summary>
        public bool UsingImosByOffMatrixVisible
        {
            get { return dtGrdVwIMOS.Columns[2].Visible; }
            set { dtGrdVwIMOS.Columns[2].Visible = value; }
        }

        /// <summary>
        /// Разрешено ли добавлять и удалять входы.
        /// </summary>
        public bool ImosAddRemoveEnabled
        {
            get { return _imosAddRemoveEnabled; }
            // The chained assignment gives the field and both buttons' Enabled the same value.
            set { _imosAddRemoveEnabled = tlStrpBtnAdd.Enabled = tlStrpBtnRemove.Enabled = value; }
        }

        /// <summary>
        /// Показ редактора для конфигурации с выделенным входом imos (или без выделения при null);
        /// по OK изменения сохраняются в конфигурацию.
        /// </summary>
        public bool Execute(ICzgConfig czgConfig, ICzgImos imos)
        {
            LoadCzgConfig(czgConfig);
            // Selects the row whose Tag is the given input by reference; if several rows match,
            // the last one wins, and a null input selects nothing.
            foreach (DataGridViewRow row in dtGrdVwIMOS.Rows)
                if (imos != null && row.Tag == imos)
                    dtGrdVwIMOS.CurrentCell = row.Cells[1];
            if (ShowDialog() != DialogResult.OK) return false;
            dtGrdVwIMOS.EndEdit();

            var names = new List<string>();
            var objects = new List<ICzgImos>();
            var usings = new List<bool>();
            foreach (DataGridViewRow row in dtGrdVwIMOS.Rows)
            {
                // Пустая последняя строка для нового входа без имени не сохраняется.
                if (row.Tag == null && string.IsNullOrEmpty(row.Cells[1].Value as string)) continue;
                names.Add(row.Cells[1].Value as string ?? string.Empty);
                objects.Add(row.Tag as ICzgImos);
                // A check box that was never set holds null and counts as not used.
                usings.Add(row.Cells[2].Value is bool b && b);
            }
            // The three lists hold one entry per kept row in grid order, so index i describes the
            // same input in all of them.
            SaveImoses(czgConfig, names.Count, names, objects, usings);
            return true;
        }

        protected virtual IEnumerable<ICzgImos> RetrieveImoses(ICzgConfig czgConfig)
        {
            ICzgMatrix matrix = czgConfig.GetComponent<ICzgMatrix>();
            // Reads the inputs by index from 0 to ImosCount-1, in matrix order.
            return Enumerable.Range(0, matrix.ImosCount).Select(matrix.GetImos);
        }

        protected virtual void LoadCzgConfig(ICzgConfig czgConfig)
        {
            List<ICzgImos> imosList = RetrieveImoses(czgConfig).ToList();
            // With adding enabled, one blank row is appended; Execute skips it if it is still
            // unnamed.
            dtGrdVwIMOS.RowCount = imosList.Count + (ImosAddRemoveEnabled ? 1 : 0);
            for (int i = 0; i < imosList.Count; i++)
            {
                dtGrdVwIMOS[1, i].Value = imosList[i].Name;
                // The used flag is loaded only for OffMatrix; for CommandFormationMatrix every box
                // starts unchecked.
                dtGrdVwIMOS[2, i].Value = MatrixType == TypeMatrix.OffMatrix && imosList[i].UsedByOffMatrix;
                dtGrdVwIMOS.Rows[i].Tag = imosList[i];
            }
        }

        /// <summary>
        /// Сохранение списка входов в матрицу первого поколения: входы, строк которых нет, удаляются,
        /// новые вставляются на свои позиции.
        /// </summary>
        protected virtual void SaveImoses(ICzgConfig czgConfig, int imosesCount, List<string> imosesNames, List<ICzgImos> imosesObjects, List<bool> usingImosesByOffMatrix)
        {
            // Only a CZGMatrix is handled here; for any other matrix nothing is changed.
            var matrix = czgConfig.GetComponent<ICzgMatrix>() as CZGMatrix;
            if (matrix == null) return;
            // ToList takes a snapshot so that removing does not alter the sequence being
            // enumerated. Removals run before inserts, so each index i matches the final order.
            // Example: the matrix holds [A,B,C] and the grid holds [A, new X, C]; removing B gives
            // [A,C], and inserting X at 1 gives [A,X,C].
            foreach (CZGIMOS removed in matrix.ToList().Where(x => !imosesObjects.Contains(x)))
                matrix.RemoveIMOS(removed);
            for (int i = 0; i < imosesCount; i++)
            {
                // A new row's input is created at its grid position; the name and flag are then
                // set on new and existing inputs alike.
                ICzgImos imos = imosesObjects[i] ?? matrix.InsertIMOS(i, imosesNames[i]);
                imos.Name = imosesNames[i];
                imos.UsedByOffMatrix = usingImosesByOffMatrix[i];
            }
        }

        private void NumberRows()
        {
            for (int i = 0; i < dtGrdVwIMOS.RowCount; i++)
                dtGrdVwIMOS[0, i].Value = i + 1;
        }
    }
}
