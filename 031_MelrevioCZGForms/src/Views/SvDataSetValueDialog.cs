/*
 * Shows the entries of one sampled-values data set in a grid and writes the user's edits back to
 * the ASDU that was assigned to the dialog. Setting ASDU calls UpdateView, which builds one Item
 * per data-set name and takes each row's constant flag from the ASDU's full bit mask. When
 * external references are enabled, UpdateView also copies each row's reference fields into the
 * Item. The grid is bound to those Item objects, so cell edits change the same items that SaveASDU
 * later copies back. The cell handlers open the receiver picker, refresh computed columns and
 * check typed values before the grid accepts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.Common;

namespace Melrevio.CZGForms.Views
{
    public partial class SvDataSetValueDialog : Form
    {
        #region Model Items

        /// <summary>
        /// The rows bound to the grid, in data-set order; row i of the grid, bit i of the mask and
        /// ExternalReferences[i] all refer to the same entry.
        /// </summary>
        private List<Item> dataSource;

        /// <summary>
        /// One grid row: a data-set entry name, its constant flag and, when external references are
        /// enabled, the copied reference fields and receiver paths.
        /// </summary>
        private class Item
        {
            public string Name { get; set; }
            public bool IsConst { get; set; }

            public string IedName { get; set; }
            public string LdInst { get; set; }
            public string Prefix { get; set; }
            public string LnClass { get; set; }
            public string LnInst { get; set; }
            public string DoName { get; set; }
            public string DaName { get; set; }
            public string IntAddr { get; set; }
            public string Desc { get; set; }
            public string ServiceType { get; set; }
            public string SrcLDInst { get; set; }
            public string SrcPrefix { get; set; }
            public string SrcLNClass { get; set; }
            public string SrcLNInst { get; set; }
            public string SrcCBName { get; set; }
            public string PLn { get; set; }
            public string PDo { get; set; }
            public string PDa { get; set; }
            /// <summary>
            /// Computed, so the bound grid never writes it. It is empty while PLn, PDo and PDa are
            /// all null or empty; otherwise it shows ServiceType. For example, with PDo = "A" it
            /// shows ServiceType, and once PDo is cleared again it is empty.
            /// </summary>
            public string PServT => (string.IsNullOrEmpty(PLn) && string.IsNullOrEmpty(PDo) && string.IsNullOrEmpty(PDa)) ? string.Empty : ServiceType;
            /// <summary>
            /// Only the first receiver path is shown in the grid, and it is empty when the list has
            /// no entries.
            /// </summary>
            public string ReceiversPath => ReceiversPaths.FirstOrDefault() ?? string.Empty;
            public List<string> ReceiversPaths { get; set; }
        }

        #endregion Model Items
        #region Models

        /// <summary>
        /// Backing field for ASDU; the setter needs it so it can run UpdateView after every
        /// assignment.
        /// </summary>
        private CzgSvBlockASDU _asdu;
        /// <summary>
        /// Set once by the constructor, before any ASDU assignment, because UpdateView and the
        /// handlers read the data-set list and the external-reference switch from it.
        /// </summary>
        private CzgConfig2 Config { get; set; }
        public CzgSvBlockASDU ASDU
        {
            get => _asdu;
            // Every assignment rebuilds the grid from the new value, including a reassignment of
            // the same object; a null value returns at once and leaves the grid as it was.
            set
            {
                _asdu = value;
                UpdateView();
            }
        }
        private Controls.SVBlockView.EditEnableFlags licensePermissions;
        public Controls.SVBlockView.EditEnableFlags LicensePermissions
        {
            get => licensePermissions;
            set
            {
                licensePermissions = value;
                // The whole grid, not just some columns, becomes read-only unless every edit flag
                // is granted.
                dataGridView.ReadOnly = licensePermissions != Melrevio.CZGForms.Controls.SVBlockView.EditEnableFlags.All;
                // The constant-flag column's background follows the grid's read-only state so the
                // user can see whether the checkboxes can be changed.
                colConst.DefaultCellStyle.BackColor = (dataGridView.ReadOnly) ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;
            }
        }

        #endregion Models
        #region Properties

        /// <summary>
        /// Builds a new list on each access, so changing the list has no effect. The entries are
        /// the column objects themselves, so setting properties on them changes the grid.
        /// </summary>
        protected List<DataGridViewColumn> InputsColumns => new List<DataGridViewColumn>
        {
            ReceiverColumn,
            SelectExtRefsButtonColumn,
            iedNameColumn,
            ldinstColumn,
            prefixColumn, 
            lnClassColumn, 
            lninstColumn, 
            doNameColumn, 
            daNameColumn, 
            intAddrColumn,
            descColumn,
            serviceTypeColumn,
            srcLDinstColumn,
            srcPrefixColumn,
            srcLNClassColumn,
            srcLNinstColumn,
            srcCBNameColumn,
            pLNColumn,
            pDOColumn,
            pDAColumn,
            pServTColumn
        };

        #endregion Properties

        /// <summary>
        /// InitializeComponent must run first because the column fields are created there. With
        /// external references enabled, the dialog is widened and every reference column is made
        /// visible and given its tooltip.
        /// </summary>
        public SvDataSetValueDialog(CzgConfig2 config)
        {
            InitializeComponent();
            Config = config;
            if (config.IsExtRefEnabled)
            {
                Width = 1000;
                InputsColumns.ForEach(x => x.Visible = true);
                iedNameColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_iedNameToolTip;
                ldinstColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_ldinstToolTip;
                prefixColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_prefixToolTip;
                lnClassColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_lnClassToolTip;
                lninstColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_lninstToolTip;
                doNameColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_doNameToolTip;
                daNameColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_daNameToolTip;
                intAddrColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_intAddrToolTip;
                descColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_descToolTip;
                serviceTypeColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_serviceTypeToolTip;
                srcLDinstColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_srcLDinstToolTip;
                srcPrefixColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_srcPrefixToolTip;
                srcLNClassColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_srcLNClassToolTip;
                srcLNinstColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_srcLNinstToolTip;
                srcCBNameColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_srcCBNameToolTip;
                pLNColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_pLNToolTip;
                pDOColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_pDOToolTip;
                pDAColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_pDAToolTip;
                pServTColumn.ToolTipText = CZGLib.Properties.Resources.DataGridTemplateColumn_pServTToolTip;
            }
        }

        /// <summary>
        /// Leaves the grid unchanged when no ASDU is set or when the configuration has no value
        /// list whose type matches the ASDU's data-set type; if several lists match, the first one
        /// is used.
        /// </summary>
        private void UpdateView()
        {
            if (ASDU == null) return;
            var val = Config.LZGConfig.SVDataSetValueList.FirstOrDefault(ds => ds.DataSetType == ASDU.DataSetType);
            if (val == null) return;

            // Bit i of the mask marks row i as constant. For example, FullMask 0x0005 (binary 101)
            // gives rows 0 and 2 IsConst = true and row 1 false. A row index above 15 tests a bit
            // outside the 16-bit mask, so such a row reads false.
            ushort mask = ASDU.FullMask;
            int index = 0;
            // The index++ inside the lambda relies on ToList enumerating the names once, in order.
            dataSource = val.DataSetNames.Select(name => new Item
            {
                Name = name,
                IsConst = (mask & (1 << index++)) > 0
            })
            .ToList();

            if (Config.IsExtRefEnabled)
            {
                index = 0;
                // ExternalReferences is read by the same position as the names, so it must have at
                // least as many entries as the data set has names.
                foreach (var item in dataSource)
                {
                    item.IedName = ASDU.ExternalReferences[index].IedName;
                    item.LdInst = ASDU.ExternalReferences[index].LdInst;
                    item.Prefix = ASDU.ExternalReferences[index].Prefix;
                    item.LnClass = ASDU.ExternalReferences[index].LnClass;
                    item.LnInst = ASDU.ExternalReferences[index].LnInst;
                    item.DoName = ASDU.ExternalReferences[index].DoName;
                    item.DaName = ASDU.ExternalReferences[index].DaName;
                    item.IntAddr = ASDU.ExternalReferences[index].IntAddr;
                    item.Desc = ASDU.ExternalReferences[index].Desc;
                    item.ServiceType = ASDU.ExternalReferences[index].ServiceType;
                    item.SrcLDInst = ASDU.ExternalReferences[index].SrcLDInst;
                    item.SrcPrefix = ASDU.ExternalReferences[index].SrcPrefix;
                    item.SrcLNClass = ASDU.ExternalReferences[index].SrcLNClass;
                    item.SrcLNInst = ASDU.ExternalReferences[index].SrcLNInst;
                    item.SrcCBName = ASDU.ExternalReferences[index].SrcCBName;
                    item.PLn = ASDU.ExternalReferences[index].PLn;
                    item.PDo = ASDU.ExternalReferences[index].PDo;
                    item.PDa = ASDU.ExternalReferences[index].PDa;
                    // The index is advanced only here, on the last read for the current row. Each
                    // external-reference entry is enumerated to collect the Path of each of its
                    // receivers.
                    item.ReceiversPaths = ASDU.ExternalReferences[index++].Select(x => x.Path).ToList();
                }
            }

            // Turned off so the grid keeps the designer's columns and their data-property bindings
            // instead of generating columns from Item's properties.
            dataGridView.AutoGenerateColumns =(false);

            // The grid gets a new list that holds the same Item objects, so cell edits change the
            // items in dataSource as well.
            dataGridView.DataSource = dataSource.ToList();
        }

        /// <summary>
        /// Writes the edits into the current ASDU and changes nothing else. The caller decides when
        /// to run it, for example after the dialog closes with OK.
        /// </summary>
        public void SaveASDU()
        {
            ushort mask = 0;
            // Rebuilds the mask from the checkbox cells, setting bit i for row i. For example,
            // checked rows 0, 1 and 5 give mask 0x23. The cell value is unboxed straight to bool,
            // so every checkbox cell must hold a bool.
            for (ushort i = 0; i < dataGridView.Rows.Count; i++)
                if ((bool) dataGridView.Rows[i].Cells[colConst.Index].Value) mask |= (ushort) (1 << i);

            if (ASDU != null)
            {
                switch (ASDU.DataSetType)
                {
                // The combined set keeps currents in bits 0 to 3 and voltages in bits 4 to 7. With
                // mask 0x23 this gives CurrentMask 0x3 and VoltageMask 0x2.
                case SVDataSetType.MeasurementsCV:
                    ASDU.CurrentMask = (ushort)(mask & 0x0F);
                    ASDU.VoltageMask = (ushort)((mask >> 4) & 0x0F);
                    break;
                case SVDataSetType.MeasurementsC:
                case SVDataSetType.OptionsC:
                case SVDataSetType.InputsC:
                    // Only the low four bits are kept; any other checked rows are dropped.
                    ASDU.CurrentMask = (ushort)(mask & 0x0F);
                    break;
                case SVDataSetType.MeasurementsV:
                case SVDataSetType.OptionsV:
                case SVDataSetType.InputsV:
                    ASDU.VoltageMask = (ushort)(mask & 0x0F);
                    break;
                }
                if (Config.IsExtRefEnabled)
                {
                    // Each row's item is copied back to the external reference at the same index,
                    // and the receiver paths are handed over through SetExtRefs rather than
                    // assigned directly.
                    for (ushort row = 0; row < dataGridView.Rows.Count; row++)
                    {
                        ASDU.ExternalReferences[row].IedName = dataSource[row].IedName;
                        ASDU.ExternalReferences[row].LdInst = dataSource[row].LdInst;
                        ASDU.ExternalReferences[row].Prefix = dataSource[row].Prefix;
                        ASDU.ExternalReferences[row].LnClass = dataSource[row].LnClass;
                        ASDU.ExternalReferences[row].LnInst = dataSource[row].LnInst;
                        ASDU.ExternalReferences[row].DoName = dataSource[row].DoName;
                        ASDU.ExternalReferences[row].DaName = dataSource[row].DaName;
                        ASDU.ExternalReferences[row].IntAddr = dataSource[row].IntAddr;
                        ASDU.ExternalReferences[row].Desc = dataSource[row].Desc;
                        ASDU.ExternalReferences[row].ServiceType = dataSource[row].ServiceType;
                        ASDU.ExternalReferences[row].SrcLDInst = dataSource[row].SrcLDInst;
                        ASDU.ExternalReferences[row].SrcPrefix = dataSource[row].SrcPrefix;
                        ASDU.ExternalReferences[row].SrcLNClass = dataSource[row].SrcLNClass;
                        ASDU.ExternalReferences[row].SrcLNInst = dataSource[row].SrcLNInst;
                        ASDU.ExternalReferences[row].SrcCBName = dataSource[row].SrcCBName;
                        ASDU.ExternalReferences[row].PLn = dataSource[row].PLn;
                        ASDU.ExternalReferences[row].PDo = dataSource[row].PDo;
                        ASDU.ExternalReferences[row].PDa = dataSource[row].PDa;
                        ASDU.ExternalReferences[row].SetExtRefs(dataSource[row].ReceiversPaths);
                    }
                }
            }
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores clicks on headers (index -1) and indices outside the grid; only the button
            // column reacts.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < dataGridView.RowCount && e.ColumnIndex < dataGridView.ColumnCount)
            {
                if (e.ColumnIndex == SelectExtRefsButtonColumn.Index)
                {
                    // The picker starts from the row's current receiver paths. Nothing changes if
                    // it is closed without a true result or returns the same paths in the same
                    // order.
                    var extRefsDialog = new ReceiverSelectionWindow(Config, dataSource[e.RowIndex].ReceiversPaths);
                    if (!(extRefsDialog.ShowDialog() ?? false) || extRefsDialog.Result.SequenceEqual(dataSource[e.RowIndex].ReceiversPaths)) return;
                    // A copy of the picker's result replaces the row's list. The receiver column
                    // is then redrawn because its text is computed from that list and the grid is
                    // not told when it changes.
                    dataSource[e.RowIndex].ReceiversPaths = extRefsDialog.Result.ToList();
                    dataGridView.InvalidateColumn(ReceiverColumn.Index);
                }
            }
        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Edits in the three P columns change the computed PServT value, so that column is
            // redrawn to show its new value.
            if (e.RowIndex < 0 || e.RowIndex >= dataGridView.RowCount) return;
            if(e.ColumnIndex == pLNColumn.Index || e.ColumnIndex == pDOColumn.Index || e.ColumnIndex == pDAColumn.Index)
                dataGridView.InvalidateColumn(pServTColumn.Index);
        }

        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Empty input and values equal to the item's current value are not checked, so
            // clearing a cell or leaving it unchanged always passes. Columns with no check here,
            // such as Desc and ServiceType, accept any text.
            if (e.RowIndex >= 0 && e.RowIndex < dataGridView.RowCount && e.FormattedValue != null &&
                !string.IsNullOrEmpty(e.FormattedValue.ToString()))
            {
                var val = e.FormattedValue.ToString();
                MementoMaster.Interfaces.IValueVerifyer verifyer = null;
                if (e.ColumnIndex == iedNameColumn.Index && val != dataSource[e.RowIndex].IedName)
                    verifyer = IEC61850.Types.Veryfyers.tIEDName;
                else if (e.ColumnIndex == ldinstColumn.Index && val != dataSource[e.RowIndex].LdInst)
                    verifyer = IEC61850.Types.Veryfyers.tLDInst;
                else if (e.ColumnIndex == prefixColumn.Index && val != dataSource[e.RowIndex].Prefix)
                    verifyer = IEC61850.Types.Veryfyers.tPrefix;
                else if (e.ColumnIndex == lnClassColumn.Index && val != dataSource[e.RowIndex].LnClass)
                    verifyer = IEC61850.Types.Veryfyers.tLNClassEnum;
                else if (e.ColumnIndex == lninstColumn.Index && val != dataSource[e.RowIndex].LnInst)
                    verifyer = IEC61850.Types.Veryfyers.tLNInst;
                else if (e.ColumnIndex == doNameColumn.Index && val != dataSource[e.RowIndex].DoName)
                    verifyer = IEC61850.Types.Veryfyers.tFullDOName;
                else if (e.ColumnIndex == daNameColumn.Index && val != dataSource[e.RowIndex].DaName)
                    verifyer = IEC61850.Types.Veryfyers.tFullAttributeName;
                else if(e.ColumnIndex == intAddrColumn.Index && val != dataSource[e.RowIndex].IntAddr) 
                    verifyer = IEC61850.Types.Veryfyers.normalizedString;
                else if(e.ColumnIndex == srcLDinstColumn.Index && val != dataSource[e.RowIndex].SrcLDInst) 
                    verifyer = IEC61850.Types.Veryfyers.tLDInst;
                else if(e.ColumnIndex == srcPrefixColumn.Index && val != dataSource[e.RowIndex].SrcPrefix) 
                    verifyer = IEC61850.Types.Veryfyers.tPrefix;
                else if(e.ColumnIndex == srcLNClassColumn.Index && val != dataSource[e.RowIndex].SrcLNClass) 
                    verifyer = IEC61850.Types.Veryfyers.tLNClassEnum;
                else if(e.ColumnIndex == srcLNinstColumn.Index && val != dataSource[e.RowIndex].SrcLNInst) 
                    verifyer = IEC61850.Types.Veryfyers.tLNInst;
                else if(e.ColumnIndex == srcCBNameColumn.Index && val != dataSource[e.RowIndex].SrcCBName) 
                    verifyer = IEC61850.Types.Veryfyers.tCBName;
                else if(e.ColumnIndex == pLNColumn.Index && val != dataSource[e.RowIndex].PLn)
                    verifyer = IEC61850.Types.Veryfyers.tLNClassEnum;
                else if(e.ColumnIndex == pDOColumn.Index && val != dataSource[e.RowIndex].PDo) 
                    verifyer = IEC61850.Types.Veryfyers.tFullDOName;
                else if(e.ColumnIndex == pDAColumn.Index && val != dataSource[e.RowIndex].PDa) 
                    verifyer = IEC61850.Types.Veryfyers.tFullAttributeName;
                // When the check fails, the edit is undone so the cell shows its old value, the
                // reason is shown if there is one, and cancelling the event keeps the cell
                // selected.
                if (verifyer != null && !verifyer.Verify(e.FormattedValue, out string reason))
                {
                    dataGridView.CancelEdit();
                    if (reason != null) Common.Common.ShowError(reason);
                    e.Cancel = true;
                }
            }
        }
    }
}
