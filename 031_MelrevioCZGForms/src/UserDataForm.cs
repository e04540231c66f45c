/*
 * Shows the configuration's user data items in a grid and turns grid edits back into model
 * changes. OnUpdatingView rebuilds every row from CZGConfig.UserData.DataItems in list order, so
 * grid row i always stands for DataItems[i], and every handler relies on this. Cell edits arrive
 * in dataGrid_CellValueChanged, which picks a per-column handler. Each handler changes the model
 * inside ExecuteCommand and then calls RequestUpdateView, so the grid is rebuilt after every
 * change. Combo cells commit as soon as they change, and the move up and move down actions are
 * only enabled when the license check sets isEnabledMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio;
using Melrevio.Common;
using Crad.Windows.Forms.Actions;
using NLog;

namespace Melrevio.CZGForms
{
    public partial class UserDataForm : CzgDocumentView2
    {
        /// <summary>
        /// Set only by ApplyLicensePermissions and read only by actionMoveUpUserData_Update. While
        /// it is false, both move actions stay disabled.
        /// </summary>
        bool isEnabledMode = false;

        /// <summary>
        /// Used only to log the message when moving the current cell fails after a combo commit.
        /// </summary>
        readonly NLog.Logger Log = NLog.LogManager.GetLogger("Melrevio.Common");
        
        public UserDataForm()
        {
            InitializeComponent();
            // Keeps the grid to the designer's columns, because rows are filled by hand through
            // RowCount rather than from a data source.
            dataGrid.AutoGenerateColumns = false;
            SetControlDoubleBuffered.SetDoubleBufferedValue(dataGrid, true);
        }




        protected override void OnInitalizing()
        {
            // Base initialization runs first. The rest builds the lookup lists for the combo
            // columns from the configuration.
            base.OnInitalizing();

            dataGrid.ClearSelection();

            // Appends a (0, "") entry so that a value of 0 shows as a blank. For example, groups
            // (1,"A") and (2,"B") give [(1,"A"), (2,"B"), (0,"")].
            var groupsSource = CZGConfig.LZGConfig.UserData.DataGroups
            .Select(item => new KeyValuePair<int, string>(item.Num, item.Name))
                .Concat(new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(0, string.Empty) })
            .ToList();

            if (clmnGroup != null)
            {
                // The chained assignment also sets clmnSignal's members, because each signal cell
                // gets its own KeyValuePair list in OnUpdatingView and needs Value shown and Key
                // stored.
                clmnGroup.DisplayMember = clmnSignal.DisplayMember = "Value";
                clmnGroup.ValueMember = clmnSignal.ValueMember = "Key";
            }

            var dataTypesSource = CZGConfig.LZGConfig.UserData.DataTypes
                .Select(item => new KeyValuePair<int, string>(item.Num, item.Name))
                .Concat(new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(0, string.Empty) })
                .ToList();

            if (clmnDestDataType != null)
            {
                clmnDestDataType.DisplayMember = clmnSignal.DisplayMember = "Value";
                clmnDestDataType.ValueMember = clmnSignal.ValueMember = "Key";
            }

            if (clmnGroup != null)
                clmnGroup.DataSource = groupsSource;

            if (clmnDestDataType != null)
                clmnDestDataType.DataSource = dataTypesSource;
        }


        /// <summary>
        /// Gets the signals the item's owner offers for this item and adds an empty key-0 entry, so
        /// a cell with no signal still matches an item.
        /// </summary>
        static private IEnumerable<KeyValuePair<int, string>> GetSignalsListForDataGrid(CzgUserDataItem item)
        {
            var list = item.Owner.GetSignalsList(item, false);

            //provide empty signal 
            list.Add(new KeyValuePair<int, string>(0, string.Empty));
            return list;
        }





        protected override void ApplyLicensePermissions()
        {
            // Enabled when any one of the six generator version flags is set.
            isEnabledMode = IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeBCGeneratorVersion || IsFreeBCIntGeneratorVersion || IsFreeRPAIntGeneratorVersion || IsFreeGeneratorVersion;
        }



        protected override void OnUpdatingView()
        {
            // Commits a pending edit before the rows are rebuilt and before the handler is
            // detached, with IsUpdating cleared, so the edited value reaches the model first.
            if (dataGrid.IsCurrentCellInEditMode)
            {
                IsUpdating = false;
                dataGrid.EndEdit();
                IsUpdating = true;
            }

            // Detached so that writing cell values below does not go back through the On...Changed
            // handlers into the model. It is reattached once the loop ends.
            dataGrid.CellValueChanged -= dataGrid_CellValueChanged;
            base.OnUpdatingView();

            // Runs before the snapshot so that the rows show any identifiers the integrity manager
            // fills in.
            CheckAndAssignIdentifiers();

            var buffer = CZGConfig.UserData.DataItems.ToList();

            // Setting RowCount grows or shrinks the grid to exactly one row per item.
            dataGrid.RowCount = buffer.Count;

            // Reapplied on every rebuild, so the address column is always read-only with the
            // control background, whatever the designer set.
            clmnAddress.ReadOnly = true;
            clmnAddress.DefaultCellStyle.BackColor = SystemColors.Control;

            for (int i = 0; i < buffer.Count; i++)
            {
                var item = buffer[i];
                var row = dataGrid.Rows[i];

                // Numbers are one-based: row 0 shows "1".
                row.Cells[clmnNumber.Index].Value = (i + 1).ToString();
                row.Cells[clmnNumber.Index].Style.BackColor = SystemColors.Control;

                row.Cells[clmnGroup.Index].Value = item.Group;

                // Each signal cell needs its own source, because the list of allowed signals
                // depends on the item.
                var signalComboBoxCell = (DataGridViewComboBoxCell)dataGrid.Rows[i].Cells[clmnSignal.Index];
                var signalsListSource = GetSignalsListForDataGrid(item);
                if (signalComboBoxCell != null)
                    signalComboBoxCell.DataSource = signalsListSource;
                // Stores item.Id only if it is one of the cell's keys, otherwise null. For
                // example, Id 7 missing from the list gives null, while Id 0 matches the added
                // empty entry and shows blank.
                row.Cells[clmnSignal.Index].Value = signalsListSource.Any(s => s.Key == item.Id) ? item.Id : (Object)null;
                
                // The source type name is shown only when SrcType is positive. Otherwise the cell
                // is left blank.
                row.Cells[clmnSourceDataType.Index].Value = item.SrcType > 0 ? item.LzgSrcDataType.Name : null;
                row.Cells[clmnSourceDataType.Index].Style.BackColor = SystemColors.Control;
                row.Cells[clmnDestDataType.Index].Value = item.DstType;

                row.Cells[clmnAddress.Index].Value = item.Address.ToString();

                row.Cells[clmnName.Index].Value = item.Name;

                // Puts the item's validation text on the number cell as its error text.
                row.Cells[clmnNumber.Index].ErrorText = item.Validate();
            }
            dataGrid.CellValueChanged += dataGrid_CellValueChanged;
        }


        /// <summary>
        /// Does something only when the integrity manager is a CzgConfigIntegrityManager2 that
        /// reports at least one empty identifier.
        /// </summary>
        void CheckAndAssignIdentifiers()
        {
            var integrityManager = CZGConfig.IntegrityManager as CzgConfigIntegrityManager2;
            if (integrityManager != null)
            {
                if (integrityManager.EmptyIdentifiersCount() > 0)
                {
                    integrityManager.AssignIdentifiers();
                }
            }
        }

        void AddItemClick(object sender, EventArgs e)
        {
            // Creating the item is wrapped in a command labelled with a resource string. The
            // rebuild then shows the new row.
            ExecuteCommand(Resources.UserDataForm_AddItemClick, () => CZGConfig.UserData.CreateUserDataItem());
            RequestUpdateView();
        }

        void RemoveItemClick(object sender, EventArgs e)
        {
            if (dataGrid.SelectedRows.Count == 0) return;
            // Sorted in descending order so that each removal leaves the lower indexes valid. If
            // rows 1 and 3 are selected, 3 goes first and then 1. In ascending order, removing 1
            // would shift the old row 4 into index 3, and that row would be removed instead.
            var indexes = (from x in dataGrid.SelectedRows.OfType<DataGridViewRow>() select x.Index).OrderByDescending(x => x).ToList();
            ExecuteCommand(Resources.UserDataForm_RemoveItemClick, () =>
            {
                foreach (var index in indexes)
                {
                    CZGConfig.UserData.RemoveUserDataItem(index);
                }
             });
            RequestUpdateView();
        }

        void OnGroupChanged(int rowIndex)
        {
            ExecuteCommand(Resources.UserDataForm_OnGroupChanged, () =>
            {
                // A null cell value, meaning no selection, is stored as group 0. The value is cast
                // to int because the combo stores the Key.
                int newValue = (int)(dataGrid[clmnGroup.Index, rowIndex].Value ?? 0);
                CZGConfig.UserData.DataItems[rowIndex].Group = newValue;
            });
            RequestUpdateView();
        }

        void OnAddressChanged(int rowIndex)
        {
            int newValue;
            var text = (string)(dataGrid[clmnAddress.Index, rowIndex].Value ?? string.Empty);
            // Only text that parses as an integer reaches the model. Text such as "12a" changes
            // nothing, and the rebuild restores the old address.
            if (int.TryParse(text, out newValue))
                ExecuteCommand(Resources.UserDataForm_OnAddressChanged, () =>
                {
                    CZGConfig.UserData.DataItems[rowIndex].Address = newValue;
                });
            RequestUpdateView();
        }

        void OnNameChanged(int rowIndex)
        {
            ExecuteCommand(Resources.UserDataForm_OnNameChanged, () =>
            {
                // A null cell value becomes an empty name.
                var text = (string)(dataGrid[clmnName.Index, rowIndex].Value ?? string.Empty);
                CZGConfig.UserData.DataItems[rowIndex].Name = text;
            });
            RequestUpdateView();
        }
       
        void OnDestDataTypeChanged(int rowIndex)
        {
            ExecuteCommand(Resources.UserDataForm_OnDestDataTypeChanged, () =>
            {
                int newValue = (int)(dataGrid[clmnDestDataType.Index, rowIndex].Value ?? 0);
                CZGConfig.UserData.DataItems[rowIndex].DstType = newValue;
            });
            RequestUpdateView();
        }

        void OnSignalChanged(int rowIndex)
        {
            ExecuteCommand(Resources.UserDataForm_OnSignalChanged_Change_signal, () =>
            {
                int newValue = (int)(dataGrid[clmnSignal.Index, rowIndex].Value ?? 0);
                var item = CZGConfig.UserData.DataItems[rowIndex];
                item.Id = newValue;
                // When a signal is chosen, the item's name is taken from the signal's display
                // text. The key must be in that list, or First throws.
                if (newValue > 0)
                {
                    //cName is not settable. It derived from signal name.
                    //here we get signal name from list of available signals to set it for cName
                    var signalName = CZGConfig.UserData.GetSignalsList(item, false)
                        .First(s => s.Key == newValue)
                        .Value;
                    // Keeps the trimmed text after the first '.'. "Pump.Speed " gives "Speed", and
                    // "A.B.C" gives "B.C". Text with no dot is kept whole, because IndexOf returns
                    // -1 and the cut starts at 0. Text ending in '.' gives an empty name.
                    item.Name = signalName.LastOrDefault() != '.'
                        ? signalName.Substring(signalName.IndexOf('.') + 1).Trim()
                        : string.Empty;
                }
                else
                {
                    item.Name = string.Empty;
                }
            });
            RequestUpdateView();
        }

        CzgUserDataItem GetUserData(int rowIndex)
        {
            // Returns null for the header row (-1) or for rows past the last item, so the
            // formatting code can skip them.
            if (rowIndex < 0 || rowIndex >= CZGConfig.UserData.DataItems.Count)
                return null;

            return CZGConfig.UserData.DataItems[rowIndex];
        }

        private void dataGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGrid.CurrentCell is DataGridViewComboBoxCell)
            {
                //for instant view updating at any cell changing
                dataGrid.EndEdit(DataGridViewDataErrorContexts.Commit);
                
                try
                {
                    // Moving to the first cell of the same row ends the combo's editing state. If
                    // that fails, it is only logged.
                    dataGrid.CurrentCell = dataGrid.CurrentCell.OwningRow.Cells[0];
                }
                catch (Exception exc)
                {
                    Log.Info(exc.Message);
                }
            }
        }

        private void dataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header rows, rows with no item, and changes made during a view update. The
            // number and source data type columns are read-only, so they have no handler.
            if (e.RowIndex < 0 || e.RowIndex >= CZGConfig.UserData.DataItems.Count || IsUpdating)
                return;

            if (e.ColumnIndex == clmnGroup.Index)
                OnGroupChanged(e.RowIndex);
            else if (e.ColumnIndex == clmnSignal.Index)
                OnSignalChanged(e.RowIndex);
            else if (e.ColumnIndex == clmnDestDataType.Index)
                OnDestDataTypeChanged(e.RowIndex);
            else if (e.ColumnIndex == clmnAddress.Index)
                OnAddressChanged(e.RowIndex);
            else if (e.ColumnIndex == clmnName.Index)
                OnNameChanged(e.RowIndex);
        }

        private void dataGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var item = GetUserData(e.RowIndex);

            // Highlights address or name cells whose parameter reports IsChanged, using the color
            // set in the application settings.
            if (item != null && ((e.ColumnIndex == clmnAddress.Index && item.Address_Param.IsChanged) || (e.ColumnIndex == clmnName.Index && item.Name_Param.IsChanged)))
            {
                e.CellStyle.BackColor = Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
            }
        }

        private void actionMoveUpUserData_Execute(object sender, EventArgs e)
        {
            if (dataGrid.CurrentRow == null) return;

            // Starts at 0, so row 0 becomes current unless the command body assigns the item's new
            // position.
            int curIndex = 0;

            ExecuteCommand(Resources.UserDataForm_MovingUserData).Action(() =>
            {
                int index = dataGrid.CurrentRow.Index;
                var item = CZGConfig.UserData.DataItems[index];
                curIndex = CZGConfig.UserData.MoveUpUserData(item);
            });

            // Puts the current cell on the row where the moved item now sits, before the rebuild
            // redraws the grid.
            dataGrid.CurrentCell = dataGrid[0, curIndex];
            RequestUpdateView();
        }

        private void actionMoveUpUserData_Update(object sender, EventArgs e)
        {
            bool canMove = dataGrid.CurrentRow != null && !IsUpdating && isEnabledMode; ;
            // For example, with 5 rows and the current row at index 4, up is enabled and down is
            // disabled. Both are disabled when there is no current row, during an update, or when
            // license mode is off.
            actionMoveUpUserData.Enabled = canMove && dataGrid.CurrentRow.Index != 0;
            actionMoveDownUserData.Enabled = canMove && !(dataGrid.CurrentRow.Index == dataGrid.Rows.Count - 1);
        }

        /// <summary>
        /// This action has no Update handler of its own. Its Enabled state is set in
        /// actionMoveUpUserData_Update.
        /// </summary>
        private void actionMoveDownUserData_Execute(object sender, EventArgs e)
        {
            if (dataGrid.CurrentRow == null) return;

            int curIndex = 0;

            ExecuteCommand(Resources.UserDataForm_MovingUserData).Action(() =>
            {
                int index = dataGrid.CurrentRow.Index;
                var item = CZGConfig.UserData.DataItems[index];
                // MoveDownUserData returns the item's new index, which is used to place the
                // current cell after the move.
                curIndex = CZGConfig.UserData.MoveDownUserData(item);
            });

            dataGrid.CurrentCell = dataGrid[0, curIndex];
            RequestUpdateView();
        }
    }
}
