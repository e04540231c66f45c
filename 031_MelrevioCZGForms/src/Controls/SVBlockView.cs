/*
 * Shows the ASDUs of one sampled-values block as grid rows and edits them through toolbar buttons,
 * dialog buttons in cells, in-cell edits and clipboard copy/paste. Setting Block builds the
 * slice-count choices from the owning config and calls UpdateView, which rebuilds every row from
 * _block.ASDUs in order and tags each row with its ASDU, so row index and ASDU index stay equal.
 * Each edit handler changes the model inside ExecuteCommand and then calls UpdateView again.
 * LicensePermissions decides which columns and buttons can be edited, and CZGConfig supplies the
 * list of data set choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGForms.Controls {
    public partial class SVBlockView : ViewPartBase {
        /// <summary>
        /// Permission bits checked by LicensePermissions; the named profiles combine them, e.g.
        /// ForFree = svID|MAC = 0x06, ForPro = 0x07, and the remaining profiles equal All = 0x1F.
        /// </summary>
        [Flags]
        public enum EditEnableFlags {
            None = 0,
            AddRemove = 0x01,
            svID = 0x02,
            MAC = 0x04,
            DatSet = 0x08,
            Type = 0x10,
            All = AddRemove | svID | MAC | DatSet | Type,
            ForFreeBC = All,
            ForFreeBCInt = All,
            ForFreeRPAInt = All,
            ForFree = svID | MAC,
            ForPro = svID | MAC | AddRemove,
            ForFull = All,
            ForAll = All
        }

        /// <summary>
        /// Block being shown; null makes UpdateView leave the grid empty with Add disabled.
        /// </summary>
        private CzgSvBlock _block;
        private CzgConfig2 _czgConfig;
        private EditEnableFlags _licensePermissions;
        /// <summary>
        /// Upper limit on ASDUs, read from the LZG block in UpdateView; it stays 0 until one of the
        /// two known block types is seen, and 0 keeps Add disabled.
        /// </summary>
        private int maxASDUs = 0;
        /// <summary>
        /// Slice-count choices: Key is the entry's index in SvFrequencyList and is the value stored
        /// in the ASDU, Value is its SliceCount and is what the combo shows.
        /// </summary>
        private List<KeyValuePair<int, int>> _dsSliceCount = new List<KeyValuePair<int, int>>();

        public CzgConfig2 CZGConfig {
            get { return _czgConfig; }
            set {
                // Reassigning the same config skips reloading the data set list.
                if(_czgConfig == value)
                    return;
                _czgConfig = value;
                UpdateDataSets();
            }
        }
        public EditEnableFlags LicensePermissions {
            get { return _licensePermissions; }
            set {
                _licensePermissions = value;
                toolStrip.Enabled = (_licensePermissions & EditEnableFlags.AddRemove) != 0;
                // Uses equality, not a bit test, so slice count is read-only only for exactly
                // ForPro (0x07); All (0x1F) leaves it editable.
                clmnSliceCount.ReadOnly = _licensePermissions == EditEnableFlags.ForPro;
                colSVID.ReadOnly = (_licensePermissions & EditEnableFlags.svID) == 0;
                colMAC.ReadOnly = (_licensePermissions & EditEnableFlags.MAC) == 0;
                colDataSet.ReadOnly = (_licensePermissions & EditEnableFlags.DatSet) == 0;
                // Both combo columns take their back color from the data set column's read-only
                // state.
                colDataSet.DefaultCellStyle.BackColor = clmnSliceCount.DefaultCellStyle.BackColor = colDataSet.ReadOnly ?
                    Melrevio.CZGLib.Features.ReadOnlyCellBackColor :
                    Melrevio.CZGLib.Features.ReadWriteCellBackColor;
                colDataSet.DisplayStyle = clmnSliceCount.DisplayStyle = colDataSet.ReadOnly ? DataGridViewComboBoxDisplayStyle.DropDownButton : DataGridViewComboBoxDisplayStyle.Nothing;
                colSelectDataSet.ReadOnly = (_licensePermissions & EditEnableFlags.Type) == 0;
            }
        }
        public CzgSvBlock Block {
            get { return _block; }
            set {
                _block = value;
                if(_block == null)
                    return;

                //Bug 32879 - Возможно выставление частоты выдачи сообщений, не соответствующих загруженной на устройство конфигурации (пример SMV IID155)
                CzgConfig2 cfg = _block.Owner.Owner;
                // The slice choices are rebuilt only when CzgVersion is at least the given version
                // and both LZG frequency lists exist; otherwise _dsSliceCount keeps its previous
                // contents.
                if(cfg != null && cfg.CzgVersion >= "4.5.0.9" && cfg.LZGConfig.WorkingFrequencyList != null && cfg.LZGConfig.SvFrequencyList != null) {
                    LzgWorkingFrequency lzgWf = cfg.LZGConfig.WorkingFrequencyList.FirstOrDefault(a => a.Frequency == cfg.Soft.WorkingFrequency.Frequency);
                    if(lzgWf != null) {
                        // Keeps each SV frequency entry whose mask bit at the working frequency's
                        // Index is set; e.g. with Index 1, a mask of [false, true] is kept and
                        // [true, false] is dropped.
                        _dsSliceCount =
                            (from c in cfg.LZGConfig.SvFrequencyList
                             where c.FrequencyMask.Where((t, i) => t && i == lzgWf.Index).Any()
                             select new KeyValuePair<int, int>(cfg.LZGConfig.SvFrequencyList.IndexOf(c), c.SliceCount)).ToList();
                        // The column is hidden when no entry matches, and UpdateView then leaves
                        // SliceFrequency untouched.
                        clmnSliceCount.Visible = _dsSliceCount.Any();
                        clmnSliceCount.DataSource = _dsSliceCount;
                    }
                }

                UpdateView();
            }
        }

        public SVBlockView() {
            InitializeComponent();
            // The data set combo shows DataSetName and stores DataSetType, so cell values are
            // SVDataSetType and can be cast back in CellEndEdit.
            colDataSet.DisplayMember = "DataSetName";
            colDataSet.ValueMember = "DataSetType";
            colDataSet.ValueType = typeof(SVDataSetType);

            clmnSliceCount.DataSource = _dsSliceCount;
            clmnSliceCount.DisplayMember = "Value";
            clmnSliceCount.ValueMember = "Key";

            // Stays hidden until the Block setter finds matching frequency entries.
            clmnSliceCount.Visible = false;
        }

        private void UpdateDataSets() {
            colDataSet.DataSource = CZGConfig.LZGConfig.SVDataSetValueList.ToList();
        }

        private void dataGridView_SelectionChanged(object sender, EventArgs e) {
            // SelectedRows is filled only in FullRowSelect mode, so Delete turns on only after a
            // row header or number cell is clicked.
            tsbDel.Enabled = dataGridView.SelectedRows.Count > 0;
        }

        public override void UpdateView() {
            base.UpdateView();
            // Commits any open edit, which runs the validating and end-edit handlers, before the
            // rows are cleared.
            dataGridView.EndEdit();
            dataGridView.Rows.Clear();
            tsbAdd.Enabled = false;
            if(_block == null)
                return;
            int i = 1;
            // Rows are added in ASDU order, and the click and delete handlers rely on row index
            // matching ASDU index.
            foreach(CzgSvBlockASDU czgSvBlockAsdu in _block.ASDUs) {
                int rowIndex = dataGridView.Rows.Add();
                dataGridView.Rows[rowIndex].Cells[colAsduNo.Index].Value = i++;
                dataGridView.Rows[rowIndex].Cells[colSVID.Index].Value = czgSvBlockAsdu.SVID != null ? czgSvBlockAsdu.SVID.SMV_ID : string.Empty;
                dataGridView.Rows[rowIndex].Cells[colMAC.Index].Value = czgSvBlockAsdu.SVID != null ? czgSvBlockAsdu.SVID.MAC_Address : string.Empty;
                dataGridView.Rows[rowIndex].Cells[colDataSet.Index].Value = czgSvBlockAsdu.DataSetType;
                if(clmnSliceCount.Visible) {
                    // When no key matches, Find returns a default pair whose Key is 0; e.g.
                    // SliceFrequency 5 with keys {1, 3} gives 0, so the cell and the ASDU are both
                    // set to the first key, 1.
                    int slice = _dsSliceCount.Find(a => a.Key.Equals(czgSvBlockAsdu.SliceFrequency)).Key;
                    if(slice == 0)
                        dataGridView.Rows[rowIndex].Cells[clmnSliceCount.Index].Value = czgSvBlockAsdu.SliceFrequency = _dsSliceCount[0].Key;
                    else {
                        dataGridView.Rows[rowIndex].Cells[clmnSliceCount.Index].Value = czgSvBlockAsdu.SliceFrequency;
                    }
                }
                // The tag lets the validating and delete handlers reach the ASDU directly from its
                // row.
                dataGridView.Rows[rowIndex].Tag = czgSvBlockAsdu;
            }

            LzgCpuSvBlock l = _block.LzgBlock as LzgCpuSvBlock;
            if(l != null)
                maxASDUs = l.MaxASDUs;
            LzgSensorSmv2 smv = _block.LzgBlock as LzgSensorSmv2;
            if(smv != null)
                maxASDUs = smv.MaxASDUs;

            tsbAdd.Enabled = _block.ASDUs.Count < maxASDUs;

            // The data set column is shown only for RPA blocks.
            colDataSet.Visible = _block.LzgBlock.BlockType == LzgBlockType2.RPA;
        }

        private void tsbAdd_Click(object sender, EventArgs e) {
            if(_block == null)
                return;
            // Inside the command, a new address identifier is appended to the config and the last
            // one in the list is taken as the new ASDU's SVID, which then gets a generated SMV_ID.
            if(_block.ASDUs.Count < maxASDUs)
                ExecuteCommand(Properties.Resources.SVBlockViewAddASDU, () => {
                    CzgSvBlockASDU asdu = new CzgSvBlockASDU(_block);
                    _block.AddASDU(asdu);
                    _block.Owner.Owner.SmvBlockAddressIdentifiers.Add();
                    asdu.SVID = _block.Owner.Owner.SmvBlockAddressIdentifiers.LastOrDefault();
                    if(asdu.SVID != null)
                        asdu.SVID.SMV_ID = _block.GenerateSMV_ID();
                });
            UpdateView();
            // The new ASDU is the last in the list, so after the rebuild it is the last row.
            dataGridView.Rows[dataGridView.Rows.Count - 1].Selected = true;
            CzgConfig2 cfg = _block.Owner.Owner;
            // Except drops the 61850_SV_IN protocols already present in EthernetProtocols, so at
            // most one missing protocol is added for each click.
            LzgProgramProtocol proto =
                cfg.LZGConfig.ProgramProtocols.Where(x => x.Name == "61850_SV_IN")
                    .Except(cfg.EthernetProtocols.Select(item => item.LzgProgramProtocol)).FirstOrDefault();
            if(proto != null)
                cfg.EthernetProtocols.Add(new CzgEthernetProtocol(proto));
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e) {
            // Header-row clicks have RowIndex -1 and are ignored.
            if(e.RowIndex < 0)
                return;

            if(e.ColumnIndex == colSelectID.Index) {
                CzgConfig2 config = _block.Owner.Owner;
                using(SvIdEditor svEditor = new SvIdEditor(config, maxASDUs)) {
                    CzgSvBlockASDU curAsdu = _block.ASDUs[e.RowIndex];
                    svEditor.SelectedSvID = curAsdu.SVID;
                    // The editor's choice is written to the config and the ASDU only on OK, inside
                    // an undoable command.
                    if(svEditor.ShowDialog() == DialogResult.OK) {
                        ExecuteCommand(Properties.Resources.SVBlockViewMacAddressEditCmd, () => {
                            svEditor.SyncWithConfig(config);
                            curAsdu.SVID = svEditor.SelectedSvID;
                        });
                        UpdateView();
                        dataGridView.Rows[e.RowIndex].Selected = true;
                    }
                }
            }
            else if(e.ColumnIndex == colSelectDataSet.Index && dataGridView.CurrentRow != null) {
                CzgConfig2 config = _block.Owner.Owner;
                using(SvDataSetValueDialog svDSEditor = new SvDataSetValueDialog(config)) {
                    // Takes the ASDU from the current row's index, which equals the clicked row
                    // after a button click.
                    svDSEditor.ASDU = _block.ASDUs[dataGridView.CurrentRow.Index];
                    svDSEditor.LicensePermissions = LicensePermissions;
                    if(svDSEditor.ShowDialog() == DialogResult.OK) {
                        ExecuteCommand(Properties.Resources.SVBlockViewEditASDU, svDSEditor.SaveASDU);
                        UpdateView();
                        dataGridView.Rows[e.RowIndex].Selected = true;
                    }
                }
            }

            // Clicking a data cell switches to single-cell selection, while clicking the number
            // column or the row header (column -1) selects the whole row, which is what enables
            // Delete.
            if(e.ColumnIndex != colAsduNo.Index && e.ColumnIndex >= 0) {
                dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
                dataGridView.CurrentCell = dataGridView[e.ColumnIndex, e.RowIndex];
                dataGridView.CurrentCell.Selected = true;
            }
            else {
                dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                dataGridView.Rows[e.RowIndex].Selected = true;
                if(e.ColumnIndex < 0)
                    dataGridView.EndEdit();
            }
        }

        private void tsbDel_Click(object sender, EventArgs e) {
            if(_block != null && dataGridView.SelectedRows.Count > 0) {
                ExecuteCommand(Melrevio.CZGLib.Properties.Resources.SVBlockViewDeleteASDU, () => {
                    // Releases the ASDU's address identifier from the config before the ASDU is
                    // removed from the block.
                    _block.Owner.Owner.SmvBlockAddressIdentifiers.RemoveObj(((CzgSvBlockASDU)dataGridView.SelectedRows[0].Tag).SVID);
                    _block.RemoveASDU(_block.ASDUs[dataGridView.SelectedRows[0].Index]);
                });
                UpdateView();
            }
        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            if(_block == null || dataGridView.CurrentRow == null)
                return;
            // Clears any error text left by CellValidating once the edit is finished.
            dataGridView[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;
            if(e.ColumnIndex == colDataSet.Index)
                ExecuteCommand(Melrevio.CZGForms.Properties.Resources.SVBlockViewASDUDataSetTypeChange, () => _block.ASDUs[dataGridView.CurrentRow.Index].DataSetType = (SVDataSetType)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            // The stored value is the Key of the chosen pair, not the displayed SliceCount; null
            // values left by DataError are skipped.
            if(e.ColumnIndex == clmnSliceCount.Index && dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                ExecuteCommand(Melrevio.CZGLib.Properties.Resources.SVBlockView_ChangeInReportsCountForPeriod, () => _block.ASDUs[dataGridView.CurrentRow.Index].SliceFrequency = (int)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
        }

        /// <summary>
        /// Runs for every column; an ASDU without an SVID gets a new identifier appended to the
        /// config even when the edited cell is not SVID or MAC.
        /// </summary>
        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            CzgConfig2 config = _block.Owner.Owner;
            string value = e.FormattedValue.ToString();
            try {
                CzgSvBlockASDU currAsdu = (CzgSvBlockASDU)dataGridView.Rows[e.RowIndex].Tag;
                if(currAsdu == null)
                    currAsdu = new CzgSvBlockASDU(_block);
                if(currAsdu.SVID == null) {
                    config.SmvBlockAddressIdentifiers.Add();
                    currAsdu.SVID = config.SmvBlockAddressIdentifiers.Last();
                }
                // SVID and MAC are checked by the ASDU and written directly to its SVID here,
                // outside ExecuteCommand.
                if(e.ColumnIndex == colSVID.Index) {
                    string retMsg;
                    if(!currAsdu.VerifyAsduSvId(value, out retMsg, null))
                        throw new ArgumentException(retMsg);
                    if(currAsdu.SVID != null)
                        currAsdu.SVID.SMV_ID = value;
                }
                else if(e.ColumnIndex == colMAC.Index) {
                    string retMsg;
                    if(!currAsdu.VerifyAsduMac(value, out retMsg, null))
                        throw new ArgumentException(retMsg);
                    if(currAsdu.SVID != null)
                        currAsdu.SVID.MAC_Address = value;
                }
            }
            catch(Exception ex) {
                // A failed check reverts the cell, marks it with the message and shows the same
                // message to the user.
                dataGridView.CancelEdit();
                dataGridView[e.ColumnIndex, e.RowIndex].ErrorText = ex.Message;
                Melrevio.Common.Common.ShowError(ex.Message);
            }
        }

        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            // An ArgumentException in the slice column clears the cell, and CellEndEdit then skips
            // the null value.
            if(e.Exception is ArgumentException && clmnSliceCount.Index == e.ColumnIndex)
                dataGridView[e.ColumnIndex, e.RowIndex].Value = null;
        }

        private void actCopy_Execute(object sender, EventArgs e) {
            ClipboardToDataGridViewInserter.CopyCellsToClipBoard(dataGridView);
        }
        private void actPaste_Execute(object sender, EventArgs e) {
            // Pasting is skipped while a cell is being edited and starts at the current column;
            // the flag passed is whether that column is other than SVID.
            if(!dataGridView.CurrentCell.IsInEditMode) {
                int startColumnIndex = dataGridView.CurrentCell.ColumnIndex;
                ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dataGridView, null, dataGridView.CurrentCell.ColumnIndex, true, false, startColumnIndex != colSVID.Index, 1, null, null, null);
            }
        }
        private void actCopy_Update(object sender, EventArgs e) {
            // Copy and paste are enabled only when rows exist and the current cell is in the SVID
            // or MAC column.
            actCopy.Enabled = actPaste.Enabled = dataGridView.Rows.Count > 0 && (dataGridView.CurrentCell.ColumnIndex == colSVID.Index || dataGridView.CurrentCell.ColumnIndex == colMAC.Index);
        }
    }
}
