/*
 * Shows a modal two-column dialog listing a block's circuits by one-based number and name, with
 * the cursor placed on the chosen one, and on OK writes back only the names that differ.
 */
using System;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Редактор имён битов (цепей) блока; открывается на бите, выбранном в матрице.
    /// </summary>
    public class BlockBitNamesEditorForm : Form
    {
        private readonly DataGridView dtGrdVwBits;

        public BlockBitNamesEditorForm()
        {
            dtGrdVwBits = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false
            };
            dtGrdVwBits.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "№", ReadOnly = true, Width = 40 });
            dtGrdVwBits.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Имя", Width = 250 });
            // Each button's DialogResult closes the modal form with that result, and AcceptButton
            // and CancelButton bind Enter and Escape to them.
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            // With right-to-left flow the first button added sits rightmost, so Cancel appears to
            // the right of OK.
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(dtGrdVwBits);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Width = 340;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
        }

        /// <summary>
        /// Показ имён битов блока с текущим битом bitIndex; по OK изменённые имена записываются в цепи.
        /// </summary>
        public bool Execute(CZGBlock block, int bitIndex)
        {
            // An index outside 0..Count-1 throws before the dialog opens; for example, 5 fails for
            // a block with 5 circuits.
            if (bitIndex < 0 || bitIndex >= block.Circuits.Count)
                throw new ArgumentOutOfRangeException(nameof(bitIndex), Properties.Resources.BlockBitNamesEditorForm_Execute_Неверный_индекс_бита_блока_);

            Text = block.Name;
            dtGrdVwBits.RowCount = block.Circuits.Count;
            for (int i = 0; i < block.Circuits.Count; i++)
            {
                // The numbers shown start at 1, while bitIndex counts from zero.
                dtGrdVwBits[0, i].Value = i + 1;
                dtGrdVwBits[1, i].Value = block.Circuits[i].Name;
            }
            dtGrdVwBits.CurrentCell = dtGrdVwBits[1, bitIndex];
            if (ShowDialog() != DialogResult.OK) return false;
            // Commits a cell that is still being edited, so a name typed without leaving the cell
            // is kept.
            dtGrdVwBits.EndEdit();

            bool changed = false;
            for (int i = 0; i < block.Circuits.Count; i++)
            {
                // An empty cell becomes an empty name. The method returns true only if at least
                // one name actually changed.
                var name = dtGrdVwBits[1, i].Value as string ?? string.Empty;
                if (name == block.Circuits[i].Name) continue;
                block.Circuits[i].Name = name;
                changed = true;
            }
            return changed;
        }
    }
}
