using System;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Chooses the SMV address (MAC address and SV ID) of an ASDU of an SV block. The dialog
    /// edits a copy of the configuration's address list; SyncWithConfig writes the rows back
    /// (SVBlockView calls it inside its command, so undo reverts it). No more than maxASDUs
    /// addresses can be listed (0: no limit).
    /// </summary>
    public class SvIdEditor : Form
    {
        private readonly DataGridView _grid = new DataGridView();
        private readonly int _maxASDUs;
        private int _selectedRow = -1;

        public SvIdEditor(CzgConfig2 config, int maxASDUs)
        {
            _maxASDUs = maxASDUs;
            Text = "SV ID";
            StartPosition = FormStartPosition.CenterParent;
            Width = 480;
            Height = 320;
            _grid.Dock = DockStyle.Fill;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.MultiSelect = false;
            _grid.Columns.Add("MAC_Address", "MAC");
            _grid.Columns.Add("SMV_ID", "SV ID");
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (CzgSmvBlockAddressIdentifier id in config.SmvBlockAddressIdentifiers)
                _grid.Rows[_grid.Rows.Add(id.MAC_Address, id.SMV_ID)].Tag = id;
            _grid.RowsAdded += (s, e) => UpdateAllowAdd();
            _grid.RowsRemoved += (s, e) => UpdateAllowAdd();
            _grid.DefaultValuesNeeded += (s, e) => e.Row.Cells[0].Value = CzgFeaturesSv.DefaultMacAddressSv;
            UpdateAllowAdd();

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(_grid);
            Controls.Add(buttons);
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                _grid.EndEdit();
                _selectedRow = _grid.CurrentRow != null && !_grid.CurrentRow.IsNewRow ? _grid.CurrentRow.Index : -1;
            };
        }

        /// <summary>
        /// The chosen address. Set before ShowDialog to preselect its row; after SyncWithConfig
        /// it is the configuration's element of the chosen row (null when none is chosen).
        /// </summary>
        public CzgSmvBlockAddressIdentifier SelectedSvID
        {
            get { return _selectedRow >= 0 ? _grid.Rows[_selectedRow].Tag as CzgSmvBlockAddressIdentifier : null; }
            set
            {
                DataGridViewRow row = _grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => value != null && ReferenceEquals(r.Tag, value));
                _selectedRow = row?.Index ?? -1;
                if (row != null) _grid.CurrentCell = row.Cells[0];
            }
        }

        /// <summary>
        /// Writes the edited rows into the configuration's address list: changed values to their
        /// elements, new rows as new elements, removed rows out of the list.
        /// </summary>
        public void SyncWithConfig(CzgConfig2 config)
        {
            CzgSmvBlockAddressIdentifierList list = config.SmvBlockAddressIdentifiers;
            var kept = _grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            foreach (CzgSmvBlockAddressIdentifier removed in list.Where(id => kept.All(r => !ReferenceEquals(r.Tag, id))).ToList())
                list.RemoveObj(removed);
            foreach (DataGridViewRow row in kept)
            {
                var id = row.Tag as CzgSmvBlockAddressIdentifier;
                if (id == null)
                {
                    id = new CzgSmvBlockAddressIdentifier(list);
                    list.Add(id);
                    row.Tag = id;
                }
                string mac = Convert.ToString(row.Cells[0].Value), smvId = Convert.ToString(row.Cells[1].Value);
                if (id.MAC_Address != mac) id.MAC_Address = mac;
                if (id.SMV_ID != smvId) id.SMV_ID = smvId;
            }
        }

        private void UpdateAllowAdd()
        {
            int count = _grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
            _grid.AllowUserToAddRows = _maxASDUs <= 0 || count < _maxASDUs;
        }
    }
}
