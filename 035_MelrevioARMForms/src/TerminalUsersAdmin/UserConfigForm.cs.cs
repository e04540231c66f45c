using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.ARMLib.ACLBuffer;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Melrevio.UUtils;
using NLog;
using NLog.Config;

namespace Melrevio.ARMForms.TerminalUsersAdmin
{
    /// <summary>
    /// Holds the whole edit session for one terminal. The group list, the user list and the
    /// transaction queue must stay in step with the three grids, whose column and row order follow
    /// _terminalUserGroups and allUsers.
    /// </summary>
    public class ACLBufferForm : Form
    {
        /// <summary>
        /// The logger name matches the rule that ConfigureOutputWindow registers, so its Info lines
        /// are the ones routed to the debug list box.
        /// </summary>
        private readonly NLog.Logger Log = LogManager.GetLogger("Melrevio.ACL");
        /// <summary>
        /// Users in the same order as the user grid's matrix rows, so matrix row k is allUsers[k].
        /// The buffer's password list, while aligned, is indexed the same way.
        /// </summary>
        private List<string> allUsers = new List<string>();
        /// <summary>
        /// Set at the end of FormClosing so that a save finishing afterwards does not re-enable
        /// controls on a form that is closing.
        /// </summary>
        private bool formClosing = false;
        /// <summary>
        /// Cleared only when the terminal is lost, so that closing then skips the save prompt.
        /// </summary>
        private bool closeWithQuestion = true;

        /// <summary>
        /// Index of the group whose data GetGroupsData is currently fetching; both of its callbacks
        /// read it when they run.
        /// </summary>
        private int curGroupIdx = 0;

        /// <summary>
        /// Edits waiting to be sent, in the order they were made. They are replayed in that order
        /// on save, and cleared after a successful replay or on a write error.
        /// </summary>
        private readonly List<Transaction> transactionList = new List<Transaction>();

        /// <summary>
        /// Group order here is the column order of the users and rights grids and the row order of
        /// the access matrix; matrix index i in each of them maps to element i.
        /// </summary>
        public List<GroupData> _terminalUserGroups = new List<GroupData>();

        public Terminal Terminal { get; private set; }

        private readonly CzgConfig2 config2;

        private readonly ACLBuffer aclBuffer;

        /// <summary>
        /// Permission that gates the reserved function permissions. A group without it cannot
        /// toggle access-matrix cells, and removing it in the rights grid also strips the group's
        /// reserved entries.
        /// </summary>
        private const string ManageString = "D_Manage";

        /// <summary>
        /// Prefix of reserved function permissions, named f_1, f_2 and so on after the
        /// access-matrix columns. Permission rows with this prefix are hidden in the rights grid,
        /// and groups whose names have it do not count toward MaxGroups.
        /// </summary>
        private const string ReservedPrefix = "f_";

        /// <summary>
        /// Upper bound on groups whose names lack the reserved prefix; reaching it disables adding
        /// groups.
        /// </summary>
        private const int MaxGroups = 10;

        /// <summary>
        /// Difference between a hit-test grid column and a group index: grid column 2 is group 0,
        /// grid column 3 is group 1.
        /// </summary>
        private const int DataColumnOffset = 2;

        /// <summary>
        /// Set in the constructor from the firmware version and passed to every dialog. The lower
        /// bound is checked in ValidationPassword.
        /// </summary>
        private readonly int _maxPasswordLength;

        private readonly int _minPasswordLength;

        /// <summary>
        /// Grid cell of the last right click as (column, row). Handlers map row Y to user Y - 1 and
        /// column X to group X - DataColumnOffset.
        /// </summary>
        private Point _gridContextMenuCell;

        private IContainer components = null;
        private ListBox listBoxDebugLog;
        private TabControl tabControlAclBufferData;
        private TabPage tabPageUsers;
        private TabPage tabPageRights;
        private DataGridViewMatrix dataGridViewMatrixRights;
        private DataGridViewMatrix dataGridViewMatrixUsers;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem addNewUserToolStripMenuItem;
        private ToolStripMenuItem deleteUserToolStripMenuItem;
        private ToolStripMenuItem addNewGroupToolStripMenuItem;
        private ToolStripMenuItem deleteGroupToolStripMenuItem;
        private ToolStripMenuItem renameGroupToolStripMenuItem;
        private ToolStripMenuItem changePasswordToolStripMenuItem;
        private ToolStripMenuItem renameUserToolStripMenuItem;
        private ToolStripMenuItem selectAllUsersToolStripMenuItem;
        private ToolStripMenuItem unselectAllUsersToolStripMenuItem;
        private ToolStripMenuItem selectAllRightsToolStripMenuItem;
        private ToolStripMenuItem unselectAllRightsToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripStatusLabel toolStripStatusLabelWait;
        private Panel panelCommands;
        private Button buttonSave;
        private Button buttonCancel;
        private TabPage tabPageAccessMatrix;
        private DataGridViewMatrix dataGridViewAccessMatrix;
        private Panel panel1;
        private Label label1;
        private Panel panel2;
        private Label label2;
        private Panel panel3;
        private Label label3;

        public ACLBufferForm(Terminal term)
        {
            Terminal = term;
            InitializeComponent();
            Text += " " + term.GetCaption();

            // Right-click handlers are attached to the inner DataGridView of each matrix control,
            // and detached again in FormClosing.
            dataGridViewMatrixUsers.DataGridView.MouseUp += dataGridViewMatrixUsers_MouseUp;
            dataGridViewMatrixRights.DataGridView.MouseUp += dataGridViewMatrixRights_MouseUp;
            dataGridViewAccessMatrix.DataGridView.MouseUp += dataGridViewMatrixAccessMatrixOutputs_MouseUp;
            dataGridViewMatrixUsers.DataGridView.MouseDown += dataGridViewMatrixUsers_MouseDown;

            config2 = term.Config91;

            _maxPasswordLength = config2.CzgVersion >= "4.5.0.9" ? 16 : 4;
            _minPasswordLength = config2.CzgVersion >= "4.5.0.9" ? 7 : 1;

            // Captured once here; the groups callback uses it to lay out one rights row per system
            // permission.
            var systemPermissions = config2.LZGConfig.SystemPermissionsList;

            // Both error callbacks are set before Enter, so failures during loading are already
            // handled.
            aclBuffer = new ACLBuffer(term);
            // A failed write clears the queue before closing. This way FormClosing finds nothing
            // pending and does not offer to save.
            aclBuffer.writeError = command =>
            {
                MessageBox.Show(string.Format(Properties.Resources.ACLBufferForm_ACLBufferForm_Ошибка_записи_команды__0___Окно_будет_закрыто__Повторите_попытку_позже_, command), 
                    Properties.Resources.ADCSettingUC_ValidateCoefValues_Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
                transactionList.Clear(); 
                Close();
            };
            // A failed read only reports the error and re-enables controls, leaving the form open
            // with whatever has loaded.
            aclBuffer.readError = command =>
            {
                MessageBox.Show(string.Format(Properties.Resources.ACLBufferForm_ACLBufferForm_Ошибка_выполнения_команды__0_, command), 
                    Properties.Resources.ADCSettingUC_ValidateCoefValues_Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
                EnableUI(true);
            };
            // Loading runs through two callbacks. The group list arrives first and builds the
            // rights grid and _terminalUserGroups. The user list then builds the other grids and
            // relies on the groups already being stored.
            aclBuffer.Enter(
                //groups
                groups =>
                {
                    if (IsDisposed) return;                    
                    // Controls stay disabled until LoadDataComplete re-enables them after every
                    // group has been read.
                    EnableUI(false);
                    dataGridViewMatrixRights.BeginUpdate();
                    dataGridViewMatrixRights.MatrixColumnsCount = groups.Count;                    
                    var idx = 0;
                    foreach (var group in groups)
                    {
                        // Each group becomes a rights column and a GroupData entry with empty
                        // rights and users; GetGroupsData fills those lists later.
                        dataGridViewMatrixRights.SetMatrixColumnHeader(idx++, group, 0);
                        _terminalUserGroups.Add(new GroupData { GroupName = group });
                    }

                    idx = 0;
                    // One row per system permission in list order, so a row index is also an index
                    // into SystemPermissionsList in the click and paint handlers.
                    dataGridViewMatrixRights.MatrixRowsCount = systemPermissions.Count;
                    foreach (var rights in systemPermissions)
                    {
                        dataGridViewMatrixRights.SetMatrixRowHeader(idx++, rights.Description, "", 0);

                        // Reserved function permissions keep their rows, which keeps indexes
                        // aligned, but the rows are hidden; these permissions are toggled in the
                        // access matrix instead.
                        if (rights.Name.StartsWith(ReservedPrefix, StringComparison.CurrentCulture))
                            dataGridViewMatrixRights.GetMatrixRow(idx - 1).Visible = false;
                    }
                    dataGridViewMatrixRights.EndUpdate();
                },
                //users
                users =>
                {
                    // If the form was closed during loading, the buffer is still released before
                    // returning.
                    if (IsDisposed)
                    {
                        aclBuffer.Drop();
                        return;
                    }

                    dataGridViewMatrixUsers.BeginUpdate();
                    // Columns come from the stored groups, so the users grid matches the rights
                    // grid column for column.
                    dataGridViewMatrixUsers.MatrixColumnsCount = _terminalUserGroups.Count;

                    var idx = 0;
                    foreach (var group in _terminalUserGroups)
                    {
                        dataGridViewMatrixUsers.SetMatrixColumnHeader(idx++, group.GroupName, 0);
                    }

                    idx = 0;
                    dataGridViewMatrixUsers.MatrixRowsCount = users.Count;
                    foreach (var username in users)
                    {
                        dataGridViewMatrixUsers.SetMatrixRowHeader(idx++, username, "", 0);
                    }
                    dataGridViewMatrixUsers.EndUpdate();                    

                    if (config2.CzgVersion >= "4.5.0.0")
                    {
                        dataGridViewAccessMatrix.BeginUpdate();
                        dataGridViewAccessMatrix.MatrixRowsCount = _terminalUserGroups.Count;
                        idx = 0;
                        foreach (var group in _terminalUserGroups)
                        {
                            dataGridViewAccessMatrix.SetMatrixRowHeader(idx++, group.GroupName, "", 0);
                        }

                        idx = 0;
                        dataGridViewAccessMatrix.MatrixColumnsCount = config2.UserFunctions.Count;                        

                        // With no user functions the tab is removed, though the empty matrix is
                        // still set up below.
                        if (dataGridViewAccessMatrix.MatrixColumnsCount == 0) tabControlAclBufferData.TabPages.Remove(tabPageAccessMatrix);

                        foreach (var userFunction in config2.UserFunctions)
                        {
                            dataGridViewAccessMatrix.SetMatrixColumnHeader(idx++, userFunction.FunctionName, 0);
                        }                        
                        dataGridViewAccessMatrix.EndUpdate();
                    }
                    else
                    {
                        tabControlAclBufferData.TabPages.Remove(tabPageAccessMatrix);
                    }


                    // A copy of the loaded names; later edits change this list, not the one handed
                    // over by the buffer.
                    allUsers = new List<string>(users);                    

                    // Reset so the per-group chain starts at group 0. With no groups there is
                    // nothing to fetch, and loading ends at once.
                    curGroupIdx = 0;
                    if (_terminalUserGroups.Count > 0)
                    {
                        GetGroupsData();
                    }
                    else
                    {
                        LoadDataComplete();
                    }
                });
        }

        /// <summary>
        /// Adds an NLog target that writes into listBoxDebugLog, with date, level and message per
        /// line. It registers a rule sending Info and higher from the Melrevio.ACL logger there,
        /// then reconfigures existing loggers so the rule takes effect.
        /// </summary>
        private void ConfigureOutputWindow()
        {
            OutputWindowTarget target = new OutputWindowTarget(listBoxDebugLog)
                                            {
                                                Name = "AclOutputWindow",
                                                Layout =
                                                    "${date:format=dd.MM.yyyy HH\\:mm\\:ss} [${level:uppercase=true}] ${message}${newline}"
                                            };

            LogManager.Configuration.AddTarget("AclOutputWindow", target);
            var rule = new LoggingRule("Melrevio.ACL", LogLevel.Info, target);
            LogManager.Configuration.LoggingRules.Add(rule);
            LogManager.ReconfigExistingLoggers();
        }

        /// <summary>
        /// On a right press inside a cell, selects that cell's row and column, so the target of the
        /// menu is visible. The position is recorded for any right press; outside a cell the
        /// hit-test indexes can be -1.
        /// </summary>
        private void dataGridViewMatrixUsers_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView dg = (DataGridView) sender;
                var hitTest = dg.HitTest(e.X, e.Y);
                if (hitTest.Type == DataGridViewHitTestType.Cell)
                {
                    dg.ClearSelection();     

                    dg.Rows[hitTest.RowIndex].Selected = true;                    
                    dg.Columns[hitTest.ColumnIndex].Selected = true;
                }
                _gridContextMenuCell = new Point(hitTest.ColumnIndex, hitTest.RowIndex);
            }
        }

        /// <summary>
        /// Enables or disables every control through Common.EnableControls, then turns the command
        /// panel and Cancel back on so the form can always be closed. Save follows the flag, and
        /// the wait label and progress bar show while disabled.
        /// </summary>
        private void EnableUI(bool enable)
        {
            if (IsDisposed) return;
            Common.Common.EnableControls(this, enable);
            toolStripStatusLabelWait.Visible = !enable;
            toolStripProgressBar.Visible = !enable;
            panelCommands.Enabled = true;
            buttonSave.Enabled = enable;
            buttonCancel.Enabled = true;
        }

        /// <summary>
        /// Fetches one group's rights and members, then calls itself for the next group from the
        /// members callback, so requests go out one at a time. Both lambdas read curGroupIdx when
        /// they run, so the rights callback must arrive before the members callback that advances
        /// it. Example: with groups A and B, A is stored and the index moves to 1; B is stored, the
        /// index reaches 2 and LoadDataComplete runs.
        /// </summary>
        private void GetGroupsData()
        {
           aclBuffer.GetGroupData(_terminalUserGroups[curGroupIdx].GroupName,
                //GroupPermissions
                (groupPermissions) => _terminalUserGroups[curGroupIdx].GroupRights = new List<string>(groupPermissions),
                //GroupUsers
                (groupUsers) =>
                    {
                        _terminalUserGroups[curGroupIdx].GroupUsers = new List<string>(groupUsers);
                        ++curGroupIdx;
                        if (curGroupIdx < _terminalUserGroups.Count)
                        {
                            GetGroupsData();
                        }
                        else
                        {
                            LoadDataComplete();
                        }
                    });
        }

        /// <summary>
        /// Releases the buffer opened by Enter in the constructor and unlocks the UI; both
        /// successful loading paths end here.
        /// </summary>
        private void LoadDataComplete()
        {
            aclBuffer.Drop();
            EnableUI(true);
        }

        /// <summary>
        /// Draws a check where the group for this column holds the permission for this row. Columns
        /// follow _terminalUserGroups and rows follow SystemPermissionsList.
        /// </summary>
        private void dataGridViewMatrixRights_MatrixCellContentPainting(object sender, MatrixCellContentPaintingEventArgs e)
        {
            LzgSystemPermissionsList systemPermissions = config2.LZGConfig.SystemPermissionsList;
            GroupData groupData = _terminalUserGroups[e.ColumnIndex];
            string name = systemPermissions[e.RowIndex].Name;
            bool isDrawChecked = name.In(groupData.GroupRights);
            if (isDrawChecked)
            {
                DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
            }
        }

        /// <summary>
        /// Logs the command with its parameters, then queues it. For OP_AddNewUser and
        /// OP_ChangePassword the second parameter, the password hash, is logged as asterisks. Only
        /// string and ushort parameters appear in the log line.
        /// </summary>
        private void AddTransaction(Command command, List<CmdParam> parameters)
        {
            string output = string.Format("ADD TRANSACTION: {0}. Params:", command);
            var hidePassword = command == Command.OP_AddNewUser || command == Command.OP_ChangePassword;
            foreach (var p in parameters)
            {
                var sp = p as StringCmdParam;
                if (sp != null)
                {
                    output += string.Format(" {0}", hidePassword && parameters.IndexOf(p) == 1 ? (object)"******" : sp.Value);
                    continue;
                }
                var up = p as UshortCmdParam;
                if (up != null)
                    output += string.Format(" {0}", up.Value);
            }

            Log.Info(output);

            // Only queued; the terminal receives nothing until SaveChanges replays the list.
            transactionList.Add(new Transaction { Command = command, Params = parameters });
        }

        /// <summary>
        /// Toggles one permission for one group, queueing the matching add or delete command and
        /// updating GroupRights at once.
        /// </summary>
        private void dataGridViewMatrixRights_MatrixCellClick(object sender, MatrixCellClickEventArgs e)
        {
            LzgSystemPermissionsList systemPermissions = config2.LZGConfig.SystemPermissionsList;
            GroupData groupData = _terminalUserGroups[e.ColumnIndex];
            string name = systemPermissions[e.RowIndex].Name;
            if (name.In(groupData.GroupRights))
            {
                // The admin group can gain rights here but never lose one.
                if (groupData.IsAdmin)
                {
                    Common.Common.ShowError(Properties.Resources.ACLBufferForm_DeletingRigthsByAdmin);
                    return;
                }

                AddTransaction(Command.OP_DelPermissionToGroup, 
                                new List<CmdParam>
                                    {
                                        new StringCmdParam(groupData.GroupName), 
                                        new StringCmdParam(name)
                                    });                
                groupData.GroupRights.Remove(name);
                // Dropping the manage permission, matched case-insensitively, also removes every
                // reserved function permission from the local list. The only command queued here
                // is the one for the manage permission.
                if (name.Equals(ManageString,StringComparison.OrdinalIgnoreCase))
                {
                    groupData.GroupRights.RemoveAll((groupRight) => groupRight.StartsWith(ReservedPrefix, StringComparison.CurrentCulture));
                }
            }
            else
            {
                AddTransaction(Command.OP_AddPermissionToGroup,
                                new List<CmdParam>
                                    {
                                        new StringCmdParam(groupData.GroupName), 
                                        new StringCmdParam(name)
                                    });
                groupData.GroupRights.Add(name);
            }
            dataGridViewMatrixRights.InvalidateMatrixCell(e.ColumnIndex, e.RowIndex);

        }

        /// <summary>
        /// Draws a check where the user for this row is a member of the group for this column.
        /// </summary>
        private void dataGridViewMatrixUsers_MatrixCellContentPainting(object sender, MatrixCellContentPaintingEventArgs e)
        {
            bool isDrawChecked = false;
            GroupData groupData = _terminalUserGroups[e.ColumnIndex];
            string name = allUsers[e.RowIndex];
            isDrawChecked = name.In(groupData.GroupUsers);
            if (isDrawChecked) DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
        }

        /// <summary>
        /// Toggles membership of one user in one group.
        /// </summary>
        private void dataGridViewMatrixUsers_MatrixCellClick(object sender, MatrixCellClickEventArgs e)
        {
            // These checks also reject clicks with negative indexes and clicks made while either
            // list is empty.
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.ColumnIndex >= _terminalUserGroups.Count ||
                e.RowIndex >= allUsers.Count || !_terminalUserGroups.Any() || !allUsers.Any()) return;

            GroupData currentGroupData = _terminalUserGroups[e.ColumnIndex];
            string currentUser = allUsers[e.RowIndex];

            // A user may belong to at most one group. While another group holds the user the click
            // is refused, so moving a user means unchecking the old group first.
            bool anotherGroupContainsUser = _terminalUserGroups.Any(g => g != currentGroupData && g.GroupUsers.Contains(currentUser));
            if (anotherGroupContainsUser)
            {
                Common.Common.ShowError(Properties.Resources.UserOnlyOneGroup);
                return;
            }

            if (currentUser.In(currentGroupData.GroupUsers))
            {
                // The admin group must keep at least one member, so removing its last user is
                // refused.
                if (currentGroupData.IsAdmin && (currentGroupData.GroupUsers.Count <= 1))
                {
                    Common.Common.ShowError(Properties.Resources.ACLBufferForm_AtLeastOneAdminIsRequired);                    
                    return;
                }

                AddTransaction(Command.OP_RemoveUserFromGroup,
                                                        new List<CmdParam>
                                                            {
                                                                new StringCmdParam(currentGroupData.GroupName),
                                                                new StringCmdParam(currentUser)
                                                            });
                currentGroupData.GroupUsers.Remove(currentUser);
                dataGridViewMatrixUsers.InvalidateMatrixColumn(e.ColumnIndex);
            }
            else
            {
                AddTransaction(Command.OP_AddUserToGroup,
                                            new List<CmdParam>
                                                {
                                                    new StringCmdParam(currentGroupData.GroupName),
                                                    new StringCmdParam(currentUser)
                                                });
                currentGroupData.GroupUsers.Add(currentUser);
            }
            dataGridViewMatrixUsers.InvalidateMatrixColumn(e.ColumnIndex);

        }

        /// <summary>
        /// Detaches the right-click handlers. If prompting is on and edits are queued, it then
        /// offers to save them through SaveChanges. formClosing is set last so that a replay
        /// completing afterwards leaves the controls alone.
        /// </summary>
        private void ACLBufferForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            dataGridViewMatrixUsers.DataGridView.MouseUp -= dataGridViewMatrixUsers_MouseUp;
            dataGridViewMatrixRights.DataGridView.MouseUp -= dataGridViewMatrixRights_MouseUp;
            dataGridViewAccessMatrix.DataGridView.MouseUp -= dataGridViewMatrixAccessMatrixOutputs_MouseUp;

            if (closeWithQuestion && transactionList.Count > 0)
            {
                if (MessageBox.Show(Properties.Resources.ACLBufferForm_ACLBufferForm_FormClosing_Сохранить_изменения_,
                    Properties.Resources.ACLBufferForm_ACLBufferForm_FormClosing_Сохранение, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    SaveChanges();
                }
            }
            formClosing = true;
        }

        /// <summary>
        /// Builds the context menu for a right click on a users-grid cell. All entries are hidden
        /// first; user entries then appear for rows past the header row and group entries for
        /// columns past the first.
        /// </summary>
        private void dataGridViewMatrixUsers_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;

            var hitTest = dataGridViewMatrixUsers.DataGridView.HitTest(e.X, e.Y);
            if (hitTest.Type != DataGridViewHitTestType.Cell) return;

            for (var idx = 0; idx < contextMenuStrip.Items.Count; ++idx)
            {
                contextMenuStrip.Items[idx].Visible = false;
            }

            addNewUserToolStripMenuItem.Visible = true;
            if (hitTest.RowIndex > 0)
            {
                deleteUserToolStripMenuItem.Visible = true;
                renameUserToolStripMenuItem.Visible = true;
                changePasswordToolStripMenuItem.Visible = true;

                // Grid row 1 is matrix row 0, so the matrix row is one less than the grid row.
                var userNumber = hitTest.RowIndex - 1;

                if (userNumber < dataGridViewMatrixUsers.MatrixRowsCount)
                {
                    var firstCell = dataGridViewMatrixUsers.GetMatrixRow(userNumber).Cells
                        .OfType<DataGridViewCell>()
                        .FirstOrDefault(c => c.Value != null);

                    var adminGrp = _terminalUserGroups.FirstOrDefault(a => a.IsAdmin);

                    // Delete stays enabled unless the admin group has at most one member and this
                    // row's first valued cell names that member. Example: with the admin group
                    // holding only u1, u1's row gets delete disabled; with two admins it stays
                    // enabled.
                    deleteUserToolStripMenuItem.Enabled = !(firstCell != null && adminGrp != null && adminGrp.GroupUsers.Count <= 1) || !adminGrp.GroupUsers.Contains(firstCell.Value.ToString());
                }
                else deleteUserToolStripMenuItem.Enabled = true;
            }

            addNewGroupToolStripMenuItem.Visible = true;
            if (hitTest.ColumnIndex > 0)
            {
                deleteGroupToolStripMenuItem.Visible = true;
                renameGroupToolStripMenuItem.Visible = true;
                selectAllUsersToolStripMenuItem.Visible = true;
                unselectAllUsersToolStripMenuItem.Visible = true;

                // Finds the admin group's column by searching the header row for
                // Features.AdminGroup. On that column, delete, unselect-all and rename are
                // disabled.
                var firstCell = dataGridViewMatrixUsers.GetMatrixHeaderRow().Cells
                        .OfType<DataGridViewCell>().FirstOrDefault(s => s.Value != null && s.Value.ToString().Equals(Features.AdminGroup));
                deleteGroupToolStripMenuItem.Enabled = unselectAllUsersToolStripMenuItem.Enabled = renameGroupToolStripMenuItem.Enabled
                    = firstCell == null || firstCell.ColumnIndex != hitTest.ColumnIndex;                
            }

            contextMenuStrip.Show(dataGridViewMatrixUsers.DataGridView, e.Location);
            contextMenuStrip.Focus();
            // Recorded for the menu item handlers, which run after an entry is picked.
            _gridContextMenuCell = new Point(hitTest.ColumnIndex, hitTest.RowIndex);
        }

        /// <summary>
        /// Builds the rights-grid menu in the same way, offering group entries and the all-rights
        /// entries. Separator items keep their visibility.
        /// </summary>
        private void dataGridViewMatrixRights_MouseUp(object sender, MouseEventArgs e)
        {             
            if (e.Button == MouseButtons.Right)
            {      
                var hitTest = dataGridViewMatrixRights.DataGridView.HitTest(e.X, e.Y);
                if (hitTest.Type == DataGridViewHitTestType.Cell)
                {
                    for (var idx = 0; idx < contextMenuStrip.Items.Count; ++idx)
                    {
                        if (contextMenuStrip.Items[idx] is ToolStripSeparator) { }
                        else contextMenuStrip.Items[idx].Visible = false;
                    }

                    addNewGroupToolStripMenuItem.Visible = true;
                    if (hitTest.ColumnIndex > 0)
                    {
                        deleteGroupToolStripMenuItem.Visible = true;
                        renameGroupToolStripMenuItem.Visible = true;
                        selectAllRightsToolStripMenuItem.Visible = true;
                        unselectAllRightsToolStripMenuItem.Visible = true;

                        // The admin column is looked up in the users grid's header. Both grids get
                        // their group columns in the same order, so the column index matches this
                        // grid.
                        var firstCell = dataGridViewMatrixUsers.GetMatrixHeaderRow().Cells
                                .OfType<DataGridViewCell>().FirstOrDefault(s => s.Value != null && s.Value.ToString().Equals(Features.AdminGroup));
                        deleteGroupToolStripMenuItem.Enabled = unselectAllRightsToolStripMenuItem.Enabled = renameGroupToolStripMenuItem.Enabled
                            = firstCell == null || firstCell.ColumnIndex != hitTest.ColumnIndex;
                    }

                    contextMenuStrip.Show(dataGridViewMatrixRights.DataGridView, e.Location);
                    contextMenuStrip.Focus();
                    _gridContextMenuCell = new Point(hitTest.ColumnIndex, hitTest.RowIndex);
                }
            }
        }

        /// <summary>
        /// For a right click on an access-matrix cell, hides every menu entry and records the cell;
        /// no menu is shown.
        /// </summary>
        private void dataGridViewMatrixAccessMatrixOutputs_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var hitTest = dataGridViewMatrixUsers.DataGridView.HitTest(e.X, e.Y);
                if (hitTest.Type == DataGridViewHitTestType.Cell)
                {
                    for (var idx = 0; idx < contextMenuStrip.Items.Count; ++idx)
                    {
                        contextMenuStrip.Items[idx].Visible = false;
                    }
                    _gridContextMenuCell = new Point(hitTest.ColumnIndex, hitTest.RowIndex);
                }
            }
        }

        /// <summary>
        /// Asks for a name and password until the password passes ValidationPassword, refilling the
        /// entered name on each retry. Cancel at any point aborts without changes.
        /// </summary>
        private void addNewUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var userName = string.Empty;
            var password = string.Empty;
            ACLBufferDialog dialog;
            do
            {
                using (dialog = new ACLBufferDialog(ACLDialogMode.NameAndPassword, _maxPasswordLength))
                {
                    dialog.NameField = userName;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // Both fields are trimmed, so surrounding spaces are ignored by the length
                        // check and the duplicate check.
                        userName = dialog.NameField.Trim();
                        password = dialog.PasswordField.Trim();
                    }
                    else
                    {
                        return;
                    }
                }
            }
            while (!ValidationPassword(password));

            // Duplicate names are only detected after a valid password has been entered.
            if (userName.In(allUsers))
            {
                MessageBox.Show(Properties.Resources.ACLBufferForm_addNewUserToolStripMenuItem_Click_Пользователь_с_таким_именем_уже_существует, Properties.Resources.ADCSettingUC_ValidateCoefValues_Ошибка,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // On ACL terminals the password is hashed with GetPasswordHash before
            // GeneratePassword; otherwise the plain password goes to GeneratePassword.
            var hashPassword = Terminal.IsAclVersion ? Arm4.Model.TermPassword.GeneratePassword(Arm4.Model.TermPassword.GetPasswordHash(password)) : Arm4.Model.TermPassword.GeneratePassword(password);

            AddTransaction(Command.OP_AddNewUser, new List<CmdParam>
                                                {
                                                    new StringCmdParam(userName),
                                                    new StringCmdParam(hashPassword)
                                                });

            // The buffer's password list is kept only while it lines up one to one with allUsers.
            // Once the counts differ it is no longer updated, and the duplicate-password checks
            // that use it are skipped.
            if(aclBuffer.Passwords.Count == allUsers.Count)
                aclBuffer.Passwords.Add(Terminal.IsAclVersion ? Arm4.Model.TermPassword.GetPasswordHash(password) : password);

            allUsers.Add(userName);
            // The new row is appended last, matching the index the name just got in allUsers.
            dataGridViewMatrixUsers.AddMatrixRow(allUsers.LastItem());
            UpdateMenuEnableds();
        }

        /// <summary>
        /// Recomputes the enabled states that depend on the current groups and users.
        /// </summary>
        private void UpdateMenuEnableds()
        {
            // Groups with reserved-prefix names are not counted; with 10 ordinary groups the entry
            // is disabled.
            addNewGroupToolStripMenuItem.Enabled = _terminalUserGroups.Where(group => !group.GroupName.StartsWith(ReservedPrefix, StringComparison.CurrentCulture)).Count() < MaxGroups;

            // Enabled while at least one user belongs to no group, because select-all only adds
            // such users.
            selectAllUsersToolStripMenuItem.Enabled = allUsers.Except(_terminalUserGroups.SelectMany(u => u.GroupUsers)).Any();

            // Guards the lookup at X - DataColumnOffset; outside this range the entry keeps its
            // earlier state.
            if (_gridContextMenuCell.X > 1 && _gridContextMenuCell.X <= dataGridViewMatrixUsers.MatrixColumnsCount)
                unselectAllUsersToolStripMenuItem.Enabled = _terminalUserGroups[_gridContextMenuCell.X - DataColumnOffset].GroupUsers.Any();
        }

        /// <summary>
        /// Deletes the user on the recorded row after confirmation. It queues OP_DeleteUser, then
        /// removes the grid row, the aligned password, the user's membership in every group and
        /// finally the name.
        /// </summary>
        private void deleteUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var rowIdx = _gridContextMenuCell.Y;
            var userNumber = rowIdx - 1;
            if ((userNumber >= allUsers.Count) || (userNumber < 0)) return;

            if (MessageBox.Show(string.Format(Properties.Resources.ACLBufferForm_deleteUserToolStripMenuItem_Click_Вы_действительно_хотите_удалить_пользователя___0__, allUsers[userNumber]), Properties.Resources.ACLBufferForm_deleteUserToolStripMenuItem_Click_Удаление_пользователя,
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            AddTransaction(Command.OP_DeleteUser, new List<CmdParam>
                                                {
                                                    new StringCmdParam(allUsers[userNumber])
                                                });

            dataGridViewMatrixUsers.RemoveMatrixRow(userNumber);
            // The alignment check must run before allUsers shrinks, while both lists can still
            // have the same length.
            if(aclBuffer.Passwords.Count == allUsers.Count) aclBuffer.Passwords.RemoveAt(userNumber);
            var nameUser = allUsers[userNumber];
            // Membership is removed only from the local lists; no separate remove-from-group
            // command is queued.
            _terminalUserGroups.ForEach(a => a.GroupUsers.Remove(nameUser));
            allUsers.RemoveAt(userNumber);
            UpdateMenuEnableds();
        }

        /// <summary>
        /// Adds a group after a name prompt and an exact-match duplicate check. It queues
        /// OP_AddNewGroup and adds a column to the users and rights grids and a row to the access
        /// matrix, so the new group sits last in every view.
        /// </summary>
        private void addNewGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var groupName = string.Empty;
            using (var dialog = new ACLBufferDialog(ACLDialogMode.Name, _maxPasswordLength))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Unlike user names, the group name is not trimmed.
                    groupName = dialog.NameField;
                }
                else
                {
                    return;
                }
            }

            if (groupName.In(_terminalUserGroups.Select(x => x.GroupName)))
            {
                MessageBox.Show(Properties.Resources.ACLBufferForm_addNewGroupToolStripMenuItem_Click_Группа_с_таким_именем_уже_существует, Properties.Resources.ADCSettingUC_ValidateCoefValues_Ошибка,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            AddTransaction(Command.OP_AddNewGroup, new List<CmdParam>
                                                {
                                                    new StringCmdParam(groupName),
                                                });
            // The new group starts with no rights and no users.
            _terminalUserGroups.Add(new GroupData { GroupName = groupName });
            dataGridViewMatrixUsers.AddMatrixColumn(groupName);
            dataGridViewMatrixRights.AddMatrixColumn(groupName);

            dataGridViewAccessMatrix.AddMatrixRow(groupName);

            UpdateMenuEnableds();
        }

        /// <summary>
        /// Deletes the group in the recorded column. Each member is first removed with its own
        /// queued command, then OP_DeleteGroup is queued, so the replay empties the group before
        /// deleting it.
        /// </summary>
        private void deleteGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var colIdx = _gridContextMenuCell.X;

            // The group index is the recorded grid column minus DataColumnOffset; grid column 2 is
            // group 0.
            var selectedGroup = _terminalUserGroups[colIdx - DataColumnOffset];

            if (MessageBox.Show(string.Format(Properties.Resources.ACLBufferForm_deleteGroupToolStripMenuItem_Click_Вы_действительно_хотите_удалить_группу___0__, selectedGroup.GroupName), Properties.Resources.ACLBufferForm_deleteGroupToolStripMenuItem_Click_Удаление_группы,
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            // Collected into a list before the loop, because the loop removes entries from
            // GroupUsers.
            var str = allUsers.Where(x => x.In(selectedGroup.GroupUsers)).ToList();

            foreach (var user in str)
            {
                AddTransaction(Command.OP_RemoveUserFromGroup,
                                                        new List<CmdParam>
                                                            {
                                                                new StringCmdParam(selectedGroup.GroupName),
                                                                new StringCmdParam(user)
                                                            });
                selectedGroup.GroupUsers.Remove(user);
                dataGridViewMatrixUsers.DataGridView.Invalidate();
            }

            AddTransaction(Command.OP_DeleteGroup, new List<CmdParam>
                                                        {
                                                            new StringCmdParam(selectedGroup.GroupName),
                                                        });

            _terminalUserGroups.Remove(selectedGroup);
            dataGridViewMatrixUsers.RemoveMatrixColumn(colIdx - DataColumnOffset + 1);
            dataGridViewMatrixRights.RemoveMatrixColumn(colIdx - DataColumnOffset + 1);

            if (dataGridViewAccessMatrix.MatrixRowsCount > colIdx - DataColumnOffset) dataGridViewAccessMatrix.RemoveMatrixRow(colIdx - DataColumnOffset);

            UpdateMenuEnableds();
        }

        /// <summary>
        /// Renames the group in the recorded column after a duplicate check. The queued command
        /// carries the old and new names, and the header changes in all three grids at the group's
        /// index.
        /// </summary>
        private void renameGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var colIdx = _gridContextMenuCell.X;
            var groupName = string.Empty;
            var group = _terminalUserGroups[colIdx - DataColumnOffset];
            using (var dialog = new ACLBufferDialog(ACLDialogMode.Name, _maxPasswordLength))
            {
                dialog.NameField = group.GroupName;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    groupName = dialog.NameField;
                }
                else
                {
                    return;
                }
            }

            // An unchanged name also counts as a duplicate, so confirming without editing shows
            // the warning.
            if (groupName.In(_terminalUserGroups.Select(x => x.GroupName)))
            {
                MessageBox.Show(Properties.Resources.ACLBufferForm_addNewGroupToolStripMenuItem_Click_Группа_с_таким_именем_уже_существует, Properties.Resources.ADCSettingUC_ValidateCoefValues_Ошибка,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            AddTransaction(Command.OP_RenameGroup,
                                            new List<CmdParam>
                                                {
                                                    new StringCmdParam(group.GroupName),
                                                    new StringCmdParam(groupName)
                                                });
            group.GroupName = groupName;
            dataGridViewMatrixUsers.SetMatrixColumnHeader(colIdx - DataColumnOffset, group.GroupName, 0);
            dataGridViewMatrixRights.SetMatrixColumnHeader(colIdx - DataColumnOffset, group.GroupName, 0);
            dataGridViewAccessMatrix.SetMatrixRowHeader(colIdx - DataColumnOffset, group.GroupName, "", 0);
            dataGridViewAccessMatrix.SetMatrixRowHeightWidth();
        }

        /// <summary>
        /// Renames the user on the recorded row. It queues OP_ChangeUserLogin with the old and new
        /// names, then replaces the name in allUsers and in every group's member list so the check
        /// marks keep matching.
        /// </summary>
        private void renameUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var rowIdx = _gridContextMenuCell.Y;
            var userName = string.Empty;
            // Grid row Y holds user Y - 1.
            var oldUserName = allUsers[rowIdx - 1];
            using (var dialog = new ACLBufferDialog(ACLDialogMode.Name, _maxPasswordLength))
            {
                dialog.NameField = oldUserName;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    userName = dialog.NameField.Trim();
                }
                else
                {
                    return;
                }
            }

            // An unchanged name also counts as a duplicate here.
            if (userName.In(allUsers))
            {
                MessageBox.Show(Properties.Resources.ACLBufferForm_addNewUserToolStripMenuItem_Click_Пользователь_с_таким_именем_уже_существует, Properties.Resources.ADCSettingUC_ValidateCoefValues_Ошибка,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            AddTransaction(Command.OP_ChangeUserLogin, new List<CmdParam>
                                                    {
                                                        new StringCmdParam(oldUserName),
                                                        new StringCmdParam(userName)
                                                    });
            allUsers[rowIdx - 1] = userName;
            foreach (var group in _terminalUserGroups)
            {
                for (var i = 0; i < group.GroupUsers.Count; i++)
                {
                    if (group.GroupUsers[i].Equals(oldUserName))
                    {
                        group.GroupUsers[i] = userName;
                    }
                }
            }

            dataGridViewMatrixUsers.SetMatrixRowHeader(rowIdx - 1, userName, "", 0);
            dataGridViewMatrixUsers.SetMatrixRowHeightWidth();
        }

        /// <summary>
        /// Asks for a new password for the user on the recorded row until ValidationPassword
        /// accepts it. It then updates the aligned password entry and queues OP_ChangePassword.
        /// </summary>
        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var rowIdx = _gridContextMenuCell.Y;
            var password = string.Empty;
            var userName = allUsers[rowIdx - 1];
            ACLBufferDialog dialog;
            do
            {
                using (dialog = new ACLBufferDialog(ACLDialogMode.Password, _maxPasswordLength))
                {
                    dialog.NameField = userName;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        password = dialog.PasswordField.Trim();
                    else
                        return;
                }
            }
            while (!ValidationPassword(password));

            // The position comes from the user's name, so the aligned entry for that user is the
            // one replaced.
            if(aclBuffer.Passwords.Count == allUsers.Count)
                aclBuffer.Passwords[allUsers.IndexOf(userName)] = Terminal.IsAclVersion ? Arm4.Model.TermPassword.GetPasswordHash(password) : password;

            var hashPassword = Arm4.Model.TermPassword.GeneratePassword(Terminal.Config91.CzgVersion >= "4.5.0.9" ? Arm4.Model.TermPassword.GetPasswordHash(password) : password);
            AddTransaction(Command.OP_ChangePassword, new List<CmdParam>
                                                    {
                                                        new StringCmdParam(userName),
                                                        new StringCmdParam(hashPassword)
                                                    });
        }

        /// <summary>
        /// Shows an error and returns false when the password is shorter than the minimum or
        /// collides with a stored password. The upper bound is not checked here.
        /// </summary>
        private bool ValidationPassword(string password)
        {
            if (password.Length < _minPasswordLength)
            {
                Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, Properties.Resources.PasswordLengthError, _minPasswordLength, _maxPasswordLength));
                return false;
            }

            // Index of the user on the recorded row; on older firmware that user's own stored
            // entry is excluded from the comparison. Example: with stored 1111 and 2222 and grid
            // row 1 (user 0) recorded, 1111 is accepted as that user's own entry, while 2222 is
            // refused.
            var userNumber = _gridContextMenuCell.Y - 1;

            if (Terminal.Config91.CzgVersion >= "4.5.0.9")
            {
                var tempPassword = Terminal.IsAclVersion ? Arm4.Model.TermPassword.GetPasswordHash(password) : password;
                if (aclBuffer.Passwords.Count == allUsers.Count && aclBuffer.Passwords.Contains(tempPassword))
                {
                    Common.Common.ShowError(Properties.Resources.InvalidCombinationLoginPassword);
                    return false;
                }
            }

            else if (aclBuffer.Passwords.Count == allUsers.Count && aclBuffer.Passwords.Where(item => aclBuffer.Passwords.IndexOf(item) != allUsers.IndexOf(allUsers[Math.Max(0, userNumber)])).Contains(password))
            {
                Common.Common.ShowError(Properties.Resources.InvalidCombinationLoginPassword);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds every user who belongs to no group to the group in the recorded column, with one
        /// queued command per user. Users already in a group are skipped, which keeps the one-group
        /// rule.
        /// </summary>
        private void selectAllUsersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var selectedGroup = _terminalUserGroups[_gridContextMenuCell.X - DataColumnOffset];

            foreach (var user in allUsers.Except(_terminalUserGroups.SelectMany(u => u.GroupUsers)))
            {
                AddTransaction(Command.OP_AddUserToGroup,
                                                        new List<CmdParam>
                                                            {
                                                                new StringCmdParam(selectedGroup.GroupName),
                                                                new StringCmdParam(user)
                                                            });
                selectedGroup.GroupUsers.Add(user);
                dataGridViewMatrixUsers.DataGridView.Invalidate();
            }
        }

        /// <summary>
        /// Removes every member of the group in the recorded column, with one queued command per
        /// user. It iterates over a copy because GroupUsers shrinks inside the loop.
        /// </summary>
        private void unselectAllUsersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var colIdx = _gridContextMenuCell.X;

            var selectedGroup = _terminalUserGroups[colIdx - DataColumnOffset];
            
            var str = allUsers.Where(x => x.In(selectedGroup.GroupUsers)).ToList();

            foreach (var user in str)
            {
                AddTransaction(Command.OP_RemoveUserFromGroup,
                                                        new List<CmdParam>
                                                            {
                                                                new StringCmdParam(selectedGroup.GroupName),
                                                                new StringCmdParam(user)
                                                            });
                selectedGroup.GroupUsers.Remove(user);
                dataGridViewMatrixUsers.DataGridView.Invalidate();
            }
        }

        /// <summary>
        /// Grants every system permission the group lacks, including reserved ones whose rows are
        /// hidden, with one queued add per permission.
        /// </summary>
        private void selectAllRightsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var colIdx = _gridContextMenuCell.X;

            var selectedGroup = _terminalUserGroups[colIdx - DataColumnOffset];

            var systemPermissions = config2.LZGConfig.SystemPermissionsList;
            var system = systemPermissions.Select(x => x.Name).ToList();

            var nonGrouped = system.Where(x => x.NotIn(selectedGroup.GroupRights)).ToList();

            foreach (var slave in nonGrouped)
            {
                AddTransaction(Command.OP_AddPermissionToGroup,
                                                        new List<CmdParam>
                                                            {
                                                                new StringCmdParam(selectedGroup.GroupName),
                                                                new StringCmdParam(slave)
                                                            });
                selectedGroup.GroupRights.Add(slave);
                dataGridViewMatrixRights.DataGridView.Invalidate();
            }
        }

        /// <summary>
        /// Revokes every system permission the group holds, with one queued delete per permission.
        /// It walks a copy taken beforehand, and on each pass it also strips reserved function
        /// permissions from the local list.
        /// </summary>
        private void unselectAllRightsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var colIdx = _gridContextMenuCell.X;

            var selectedGroup = _terminalUserGroups[colIdx - DataColumnOffset];

            var systemPermissions = config2.LZGConfig.SystemPermissionsList;
            var system = systemPermissions.Select(x => x.Name).ToList();

            var grouped = system.Where(x => x.In(selectedGroup.GroupRights)).ToList();

            foreach (var slave in grouped)
            {
                AddTransaction(Command.OP_DelPermissionToGroup,
                                                        new List<CmdParam>
                                                            {
                                                                new StringCmdParam(selectedGroup.GroupName),
                                                                new StringCmdParam(slave)
                                                            });
                selectedGroup.GroupRights.Remove(slave);
                dataGridViewMatrixRights.DataGridView.Invalidate();
                selectedGroup.GroupRights.RemoveAll((groupRight) => groupRight.StartsWith(ReservedPrefix, StringComparison.CurrentCulture));
            }
        }

        /// <summary>
        /// True when every user is in at least one group; with no users it is also true.
        /// </summary>
        private bool CheckUsersForPermissions()
        {
            List<string> allUsersInGroups = _terminalUserGroups.SelectMany(g => g.GroupUsers).ToList();
            return allUsers.All(user => allUsersInGroups.Contains(user));
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {           
            SaveChanges();
        }

        /// <summary>
        /// Does nothing without queued edits, and refuses to save while any user is outside all
        /// groups. Otherwise it disables the UI and reopens the buffer, and the replay starts from
        /// the Enter callback.
        /// </summary>
        private void SaveChanges()
        {
            if (transactionList.Count <= 0) return;
            if (!CheckUsersForPermissions())
            {
                Common.Common.ShowError(Properties.Resources.UserNotAddedToTheGroup);
                return;
            }
            EnableUI(false);
            aclBuffer.Enter((result) => ExecuteTransactions());
        }

        /// <summary>
        /// Entry point of the replay; an empty queue goes straight to completion.
        /// </summary>
        private void ExecuteTransactions()
        {
            if (transactionList.Count > 0)
            {
                ExecuteTransaction(0);
            }
            else
            {
                TransactionsExecuted();
            }
        }

        /// <summary>
        /// Sends transaction idx and sends the next one only after the buffer reports success, so
        /// commands reach the terminal strictly in queue order. A failure stops the chain, drops
        /// the buffer and closes the form. Example: with three commands, successes at 0, 1 and 2
        /// end in TransactionsExecuted, while a failure at 1 leaves command 2 unsent.
        /// </summary>
        private void ExecuteTransaction(int idx)
        {
            aclBuffer.ExecuteTransaction(transactionList[idx], (result) =>
                                                                   {
                                                                       if (result)
                                                                       {
                                                                           idx++;
                                                                           if (idx < transactionList.Count)
                                                                               ExecuteTransaction(idx);
                                                                           else
                                                                               TransactionsExecuted();
                                                                       }
                                                                       else
                                                                       {
                                                                           MessageBox.Show(
                                                                               Properties.Resources.ACLBufferForm_ExecuteTransaction_Транзакция_не_выполнена__Окно_будет_закрыто_);
                                                                           aclBuffer.Drop();
                                                                           Close();
                                                                       }
                                                                   });
        }

        /// <summary>
        /// Clears the queue and applies the buffer. Controls are re-enabled only if the form is not
        /// already closing.
        /// </summary>
        private void TransactionsExecuted()
        {
            transactionList.Clear();
            aclBuffer.Apply();
            if (!formClosing)
            {
                EnableUI(true);                
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Refreshes the data-dependent enabled states each time the menu opens.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            UpdateMenuEnableds();
        }

        /// <summary>
        /// Toggles reserved permission f_N for the group on this row, where N is the column index
        /// plus one, so column 0 is f_1. Clicks on groups without the manage permission are
        /// ignored; that check is an exact, case-sensitive match.
        /// </summary>
        private void dataGridViewAccessMatrix_MatrixCellClick(object sender, MatrixCellClickEventArgs e)
        {
            GroupData groupData = _terminalUserGroups[e.RowIndex];
            if (!groupData.GroupRights.Contains(ManageString)) return;
            var name = $"{ReservedPrefix}{(e.ColumnIndex + 1)}";
            if (name.In(groupData.GroupRights))
            {
                AddTransaction(Command.OP_DelPermissionToGroup,
                    new List<CmdParam>
                    {
                        new StringCmdParam(groupData.GroupName),
                        new StringCmdParam(name)
                    });
                groupData.GroupRights.Remove(name);
                dataGridViewAccessMatrix.InvalidateMatrixColumn(e.ColumnIndex);
            }
            else
            {
                AddTransaction(Command.OP_AddPermissionToGroup,
                    new List<CmdParam>
                    {
                        new StringCmdParam(groupData.GroupName),
                        new StringCmdParam(name)
                    });
                groupData.GroupRights.Add(name);
            }
            dataGridViewAccessMatrix.InvalidateMatrixColumn(e.ColumnIndex);
        }

        /// <summary>
        /// Uses the same f_N mapping for painting. The cell is white when the group holds the
        /// manage permission and grey otherwise, and it is checked when the group holds f_N.
        /// </summary>
        private void dataGridViewAccessMatrix_MatrixCellContentPainting(object sender, MatrixCellContentPaintingEventArgs e)
        {
            GroupData groupData = _terminalUserGroups[e.RowIndex];            
            var currentFunctionNumber = $"{ReservedPrefix}{(e.ColumnIndex + 1)}";
            bool isDrawChecked = currentFunctionNumber.In(groupData.GroupRights);

            DataGridViewCell cell = dataGridViewAccessMatrix.GetMatrixCell(e.ColumnIndex, e.RowIndex);            
            cell.Style.BackColor = groupData.GroupRights.Contains(ManageString) ? System.Drawing.Color.White : System.Drawing.SystemColors.ControlLight;

            if (isDrawChecked)
            {
                DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
            }
        }

        /// <summary>
        /// Reacts only to the loss of this form's own terminal. It closes through
        /// InvokeControlAction with closeWithQuestion cleared, so the save prompt is skipped and
        /// queued edits are not sent.
        /// </summary>
        public void TerminalWasLost(object sender, BaseTerminal terminal)
        {
            if (Terminal != terminal)
                return;
            this.InvokeControlAction(() =>
            {
                closeWithQuestion = false;
                Close();
            });
        }

        /// <summary>
        /// Disposes the component container, which owns the context menu created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. It also wires the grid click and paint events, the
        /// menu item clicks, the menu's Opening event, the Save and Cancel buttons and FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ACLBufferForm));
            listBoxDebugLog = new ListBox();
            tabControlAclBufferData = new TabControl();
            tabPageUsers = new TabPage();
            panel1 = new Panel();
            label1 = new Label();
            dataGridViewMatrixUsers = new DataGridViewMatrix();
            tabPageRights = new TabPage();
            panel2 = new Panel();
            label2 = new Label();
            dataGridViewMatrixRights = new DataGridViewMatrix();
            tabPageAccessMatrix = new TabPage();
            panel3 = new Panel();
            label3 = new Label();
            dataGridViewAccessMatrix = new DataGridViewMatrix();
            contextMenuStrip = new ContextMenuStrip(components);
            addNewUserToolStripMenuItem = new ToolStripMenuItem();
            changePasswordToolStripMenuItem = new ToolStripMenuItem();
            renameUserToolStripMenuItem = new ToolStripMenuItem();
            deleteUserToolStripMenuItem = new ToolStripMenuItem();
            addNewGroupToolStripMenuItem = new ToolStripMenuItem();
            deleteGroupToolStripMenuItem = new ToolStripMenuItem();
            renameGroupToolStripMenuItem = new ToolStripMenuItem();
            selectAllUsersToolStripMenuItem = new ToolStripMenuItem();
            unselectAllUsersToolStripMenuItem = new ToolStripMenuItem();
            selectAllRightsToolStripMenuItem = new ToolStripMenuItem();
            unselectAllRightsToolStripMenuItem = new ToolStripMenuItem();
            statusStrip1 = new StatusStrip();
            toolStripProgressBar = new ToolStripProgressBar();
            toolStripStatusLabelWait = new ToolStripStatusLabel();
            panelCommands = new Panel();
            buttonSave = new Button();
            buttonCancel = new Button();
            tabControlAclBufferData.SuspendLayout();
            tabPageUsers.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)dataGridViewMatrixUsers).BeginInit();
            tabPageRights.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize)dataGridViewMatrixRights).BeginInit();
            tabPageAccessMatrix.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)dataGridViewAccessMatrix).BeginInit();
            contextMenuStrip.SuspendLayout();
            statusStrip1.SuspendLayout();
            panelCommands.SuspendLayout();
            SuspendLayout();
            // 
            // listBoxDebugLog
            // 
            resources.ApplyResources(listBoxDebugLog, "listBoxDebugLog");
            listBoxDebugLog.FormattingEnabled = true;
            listBoxDebugLog.Name = "listBoxDebugLog";
            // 
            // tabControlAclBufferData
            // 
            resources.ApplyResources(tabControlAclBufferData, "tabControlAclBufferData");
            tabControlAclBufferData.Controls.Add(tabPageUsers);
            tabControlAclBufferData.Controls.Add(tabPageRights);
            tabControlAclBufferData.Controls.Add(tabPageAccessMatrix);
            tabControlAclBufferData.Name = "tabControlAclBufferData";
            tabControlAclBufferData.SelectedIndex = 0;
            // 
            // tabPageUsers
            // 
            resources.ApplyResources(tabPageUsers, "tabPageUsers");
            tabPageUsers.Controls.Add(panel1);
            tabPageUsers.Controls.Add(dataGridViewMatrixUsers);
            tabPageUsers.Name = "tabPageUsers";
            tabPageUsers.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(label1);
            panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // dataGridViewMatrixUsers
            // 
            resources.ApplyResources(dataGridViewMatrixUsers, "dataGridViewMatrixUsers");
            dataGridViewMatrixUsers.Name = "dataGridViewMatrixUsers";
            dataGridViewMatrixUsers.MatrixCellClick += dataGridViewMatrixUsers_MatrixCellClick;
            dataGridViewMatrixUsers.MatrixCellContentPainting += dataGridViewMatrixUsers_MatrixCellContentPainting;
            // 
            // tabPageRights
            // 
            resources.ApplyResources(tabPageRights, "tabPageRights");
            tabPageRights.Controls.Add(panel2);
            tabPageRights.Controls.Add(dataGridViewMatrixRights);
            tabPageRights.Name = "tabPageRights";
            tabPageRights.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            resources.ApplyResources(panel2, "panel2");
            panel2.Controls.Add(label2);
            panel2.Name = "panel2";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // dataGridViewMatrixRights
            // 
            resources.ApplyResources(dataGridViewMatrixRights, "dataGridViewMatrixRights");
            dataGridViewMatrixRights.Name = "dataGridViewMatrixRights";
            dataGridViewMatrixRights.MatrixCellClick += dataGridViewMatrixRights_MatrixCellClick;
            dataGridViewMatrixRights.MatrixCellContentPainting += dataGridViewMatrixRights_MatrixCellContentPainting;
            // 
            // tabPageAccessMatrix
            // 
            resources.ApplyResources(tabPageAccessMatrix, "tabPageAccessMatrix");
            tabPageAccessMatrix.Controls.Add(panel3);
            tabPageAccessMatrix.Controls.Add(dataGridViewAccessMatrix);
            tabPageAccessMatrix.Name = "tabPageAccessMatrix";
            tabPageAccessMatrix.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.Controls.Add(label3);
            panel3.Name = "panel3";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // dataGridViewAccessMatrix
            // 
            resources.ApplyResources(dataGridViewAccessMatrix, "dataGridViewAccessMatrix");
            dataGridViewAccessMatrix.Name = "dataGridViewAccessMatrix";
            dataGridViewAccessMatrix.MatrixCellClick += dataGridViewAccessMatrix_MatrixCellClick;
            dataGridViewAccessMatrix.MatrixCellContentPainting += dataGridViewAccessMatrix_MatrixCellContentPainting;
            // 
            // contextMenuStrip
            // 
            resources.ApplyResources(contextMenuStrip, "contextMenuStrip");
            contextMenuStrip.Items.AddRange(new ToolStripItem[]
                                                {
                                                    addNewUserToolStripMenuItem,
                                                    changePasswordToolStripMenuItem,
                                                    renameUserToolStripMenuItem,
                                                    deleteUserToolStripMenuItem,
                                                    addNewGroupToolStripMenuItem,
                                                    deleteGroupToolStripMenuItem,
                                                    renameGroupToolStripMenuItem,
                                                    selectAllUsersToolStripMenuItem,
                                                    unselectAllUsersToolStripMenuItem,
                                                    selectAllRightsToolStripMenuItem,
                                                    unselectAllRightsToolStripMenuItem
                                                });
            contextMenuStrip.Name = "contextMenuStrip";
            contextMenuStrip.Opening += contextMenuStrip_Opening;
            // 
            // addNewUserToolStripMenuItem
            // 
            resources.ApplyResources(addNewUserToolStripMenuItem, "addNewUserToolStripMenuItem");
            addNewUserToolStripMenuItem.Name = "addNewUserToolStripMenuItem";
            addNewUserToolStripMenuItem.Click += addNewUserToolStripMenuItem_Click;
            // 
            // changePasswordToolStripMenuItem
            // 
            resources.ApplyResources(changePasswordToolStripMenuItem, "changePasswordToolStripMenuItem");
            changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
            changePasswordToolStripMenuItem.Click += changePasswordToolStripMenuItem_Click;
            // 
            // renameUserToolStripMenuItem
            // 
            resources.ApplyResources(renameUserToolStripMenuItem, "renameUserToolStripMenuItem");
            renameUserToolStripMenuItem.Name = "renameUserToolStripMenuItem";
            renameUserToolStripMenuItem.Click += renameUserToolStripMenuItem_Click;
            // 
            // deleteUserToolStripMenuItem
            // 
            resources.ApplyResources(deleteUserToolStripMenuItem, "deleteUserToolStripMenuItem");
            deleteUserToolStripMenuItem.Name = "deleteUserToolStripMenuItem";
            deleteUserToolStripMenuItem.Click += deleteUserToolStripMenuItem_Click;
            // 
            // addNewGroupToolStripMenuItem
            // 
            resources.ApplyResources(addNewGroupToolStripMenuItem, "addNewGroupToolStripMenuItem");
            addNewGroupToolStripMenuItem.Name = "addNewGroupToolStripMenuItem";
            addNewGroupToolStripMenuItem.Click += addNewGroupToolStripMenuItem_Click;
            // 
            // deleteGroupToolStripMenuItem
            // 
            resources.ApplyResources(deleteGroupToolStripMenuItem, "deleteGroupToolStripMenuItem");
            deleteGroupToolStripMenuItem.Name = "deleteGroupToolStripMenuItem";
            deleteGroupToolStripMenuItem.Click += deleteGroupToolStripMenuItem_Click;
            // 
            // renameGroupToolStripMenuItem
            // 
            resources.ApplyResources(renameGroupToolStripMenuItem, "renameGroupToolStripMenuItem");
            renameGroupToolStripMenuItem.Name = "renameGroupToolStripMenuItem";
            renameGroupToolStripMenuItem.Click += renameGroupToolStripMenuItem_Click;
            // 
            // selectAllUsersToolStripMenuItem
            // 
            resources.ApplyResources(selectAllUsersToolStripMenuItem, "selectAllUsersToolStripMenuItem");
            selectAllUsersToolStripMenuItem.Name = "selectAllUsersToolStripMenuItem";
            selectAllUsersToolStripMenuItem.Click += selectAllUsersToolStripMenuItem_Click;
            // 
            // unselectAllUsersToolStripMenuItem
            // 
            resources.ApplyResources(unselectAllUsersToolStripMenuItem, "unselectAllUsersToolStripMenuItem");
            unselectAllUsersToolStripMenuItem.Name = "unselectAllUsersToolStripMenuItem";
            unselectAllUsersToolStripMenuItem.Click += unselectAllUsersToolStripMenuItem_Click;
            // 
            // selectAllRightsToolStripMenuItem
            // 
            resources.ApplyResources(selectAllRightsToolStripMenuItem, "selectAllRightsToolStripMenuItem");
            selectAllRightsToolStripMenuItem.Name = "selectAllRightsToolStripMenuItem";
            selectAllRightsToolStripMenuItem.Click += selectAllRightsToolStripMenuItem_Click;
            // 
            // unselectAllRightsToolStripMenuItem
            // 
            resources.ApplyResources(unselectAllRightsToolStripMenuItem, "unselectAllRightsToolStripMenuItem");
            unselectAllRightsToolStripMenuItem.Name = "unselectAllRightsToolStripMenuItem";
            unselectAllRightsToolStripMenuItem.Click += unselectAllRightsToolStripMenuItem_Click;
            // 
            // statusStrip1
            // 
            resources.ApplyResources(statusStrip1, "statusStrip1");
            statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripProgressBar, toolStripStatusLabelWait });
            statusStrip1.Name = "statusStrip1";
            // 
            // toolStripProgressBar
            // 
            resources.ApplyResources(toolStripProgressBar, "toolStripProgressBar");
            toolStripProgressBar.Name = "toolStripProgressBar";
            toolStripProgressBar.Style = ProgressBarStyle.Marquee;
            // 
            // toolStripStatusLabelWait
            // 
            resources.ApplyResources(toolStripStatusLabelWait, "toolStripStatusLabelWait");
            toolStripStatusLabelWait.Name = "toolStripStatusLabelWait";
            // 
            // panelCommands
            // 
            resources.ApplyResources(panelCommands, "panelCommands");
            panelCommands.Controls.Add(buttonSave);
            panelCommands.Controls.Add(buttonCancel);
            panelCommands.Name = "panelCommands";
            // 
            // buttonSave
            // 
            resources.ApplyResources(buttonSave, "buttonSave");
            buttonSave.Name = "buttonSave";
            buttonSave.UseVisualStyleBackColor = true;
            buttonSave.Click += buttonSave_Click;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // ACLBufferForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControlAclBufferData);
            Controls.Add(panelCommands);
            Controls.Add(listBoxDebugLog);
            Controls.Add(statusStrip1);
            Name = "ACLBufferForm";
            FormClosing += ACLBufferForm_FormClosing;
            tabControlAclBufferData.ResumeLayout(false);
            tabPageUsers.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)dataGridViewMatrixUsers).EndInit();
            tabPageRights.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((ISupportInitialize)dataGridViewMatrixRights).EndInit();
            tabPageAccessMatrix.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ((ISupportInitialize)dataGridViewAccessMatrix).EndInit();
            contextMenuStrip.ResumeLayout(false);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            panelCommands.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Working copy of one group: its name, the permission names it holds and the names of its
        /// members, all edited locally alongside the queued transactions.
        /// </summary>
        public class GroupData
        {
            public string GroupName;

            /// <summary>
            /// True only when the name exactly equals Features.AdminGroup; the comparison is
            /// ordinal and case-sensitive.
            /// </summary>
            public bool IsAdmin { get { return GroupName == Features.AdminGroup; } }

            public List<string> GroupRights = new List<string>();

            /// <summary>
            /// Member names; the click and select-all handlers keep each user in at most one
            /// group's list.
            /// </summary>
            public List<string> GroupUsers = new List<string>();
        }
    }    
}
