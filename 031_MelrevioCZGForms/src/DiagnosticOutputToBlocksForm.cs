/*
 * Dialog that picks one block from a CZGConfig and one group of eight circuits, then stores the
 * pair in czgConfig.Soft.MeasuringOrganBlockEight. Execute first calls LoadCZGConfig, which fills
 * the combo with a placeholder item followed by the config's blocks and checks the stored eight.
 * It then shows the form modally and, on OK, reads the selection back. The check list is enabled
 * only while a real block is selected. The ItemCheck handler keeps at most one item checked and
 * shows a status message when none is checked.
 */
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Выбор блока и восьмёрки его битов, сигнализирующих об исправности измерительных органов
    /// (CZGSoft.MeasuringOrganBlockEight).
    /// </summary>
    public class DiagnosticOutputToBlocksForm : Form
    {
        private readonly ComboBox cmbBxBlock;
        private readonly CheckedListBox chkBxLstMeasuringOrganEightIndex;
        private readonly Label lblState;

        public DiagnosticOutputToBlocksForm()
        {
            cmbBxBlock = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            chkBxLstMeasuringOrganEightIndex = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            lblState = new Label { Dock = DockStyle.Bottom, Height = 20 };
            // One item per eight circuits, labelled by 1-based bounds. For example, a count of 32
            // gives "1 - 8" through "29 - 32"; integer division drops any circuits past the last
            // full eight.
            for (int i = 0; i < LZGBlock.CircuitCount / 8; i++)
                chkBxLstMeasuringOrganEightIndex.Items.Add(string.Format("{0} - {1}", i * 8 + 1, i * 8 + 8));
            // Only one eight can be chosen: checking an item unchecks the others.
            chkBxLstMeasuringOrganEightIndex.ItemCheck += (s, e) =>
            {
                // ItemCheck fires before the new state applies. The other checked indices are
                // copied with ToList because each SetItemChecked changes CheckedIndices and raises
                // this handler again.
                if (e.NewValue == CheckState.Checked)
                    foreach (int index in chkBxLstMeasuringOrganEightIndex.CheckedIndices.Cast<int>().Where(i => i != e.Index).ToList())
                        chkBxLstMeasuringOrganEightIndex.SetItemChecked(index, false);
                // e.Index is excluded because its old state still shows. The message appears only
                // when this uncheck leaves nothing checked.
                lblState.Text = e.NewValue == CheckState.Checked || chkBxLstMeasuringOrganEightIndex.CheckedIndices.Cast<int>().Any(i => i != e.Index)
                    ? string.Empty
                    : Properties.Resources.DiagnosticOutputToBlocksForm_chkBxLstMeasuringOrganEightIndex_ItemChecked_Нет_установленных_битов__;
            };
            // The placeholder string is not a CZGBlock, so selecting it disables the eight list.
            cmbBxBlock.SelectedIndexChanged += (s, e) => chkBxLstMeasuringOrganEightIndex.Enabled = cmbBxBlock.SelectedItem is CZGBlock;

            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(chkBxLstMeasuringOrganEightIndex);
            Controls.Add(cmbBxBlock);
            Controls.Add(lblState);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Width = 300;
            Height = 300;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
        }

        /// <summary>
        /// Показ текущего выбора конфигурации; true, если по OK выбор изменён и записан.
        /// </summary>
        public bool Execute(CZGConfig czgConfig)
        {
            LoadCZGConfig(czgConfig);
            if (ShowDialog() != DialogResult.OK) return false;

            var blockEight = czgConfig.Soft.MeasuringOrganBlockEight;
            var block = cmbBxBlock.SelectedItem as CZGBlock;
            // Takes the first checked index, or -1 when no block or no eight is chosen.
            int eightIndex = block != null && chkBxLstMeasuringOrganEightIndex.CheckedIndices.Count > 0
                ? chkBxLstMeasuringOrganEightIndex.CheckedIndices[0] : -1;
            // A block without an eight is stored as null, so the two values are always either both
            // set or both unset.
            if (eightIndex == -1) block = null;
            // Returns false when the pair is unchanged, even after OK.
            if (blockEight.Block == block && blockEight.EightIndex == eightIndex) return false;

            blockEight.Block = block;
            blockEight.EightIndex = eightIndex;
            return true;
        }

        private void LoadCZGConfig(CZGConfig czgConfig)
        {
            var blockEight = czgConfig.Soft.MeasuringOrganBlockEight;
            cmbBxBlock.Items.Clear();
            cmbBxBlock.Items.Add(Properties.Resources.DiagnosticOutputToBlocksForm_LoadCZGConfig__нет_);
            foreach (CZGBlock block in czgConfig.BlockList)
                cmbBxBlock.Items.Add(block);
            cmbBxBlock.DisplayMember = "Name";
            // The cast lets ?? fall back to the placeholder when no block is stored. Setting
            // SelectedItem raises SelectedIndexChanged, which sets the list's Enabled state.
            cmbBxBlock.SelectedItem = (object)blockEight.Block ?? cmbBxBlock.Items[0];
            // Checks only the stored index; -1 leaves every item unchecked. Each call raises
            // ItemCheck, which also updates lblState.
            for (int i = 0; i < chkBxLstMeasuringOrganEightIndex.Items.Count; i++)
                chkBxLstMeasuringOrganEightIndex.SetItemChecked(i, i == blockEight.EightIndex);
        }
    }
}
