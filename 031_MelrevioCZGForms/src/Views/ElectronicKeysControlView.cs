/*
 * Shows the electronic-key settings of the loaded configuration in one grid, which runs in one of
 * two layouts chosen on every rebuild. In the ordinary layout the grid is bound to a list snapshot
 * of view-model items, and per-cell read-only flags and grey backgrounds are applied for ARM mode,
 * a reserved first key, auxiliary switch-group rows and password-capable LCD blocks. In the IND
 * layout the rows are filled by hand from the block's sections, key buttons and buttons, one row
 * per button, with merged number and name cells. Edits come back through CellEndEdit, clipboard
 * paste and the radio-style click handlers, which map a row to its button and change the model
 * inside undoable commands. An attached terminal can trigger a repaint or a full rebuild through
 * two callbacks set in the Terminal setter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.ARMLib.Terminals.TerminalE3;
using System.Globalization;
using Melrevio.CZGForms.Properties;
using Syrotec.AltFXtension;
using ResourceRes = Melrevio.CZGForms.Properties.Resources;

namespace Melrevio.CZGForms.Views
{
    public partial class ElectronicKeysControlView : CzgDocumentView2, IElectronicKeysControlView
    {
        #region field, property

        private readonly ElectronicKeysControlViewModel _viewModel;

        public ElectronicKeysControlViewModel ViewModel { get { return _viewModel; } }
        /// <summary>
        /// Set by UpdateView when the configuration's control source is the first electronic key;
        /// row 0 is then locked in the generator and ARM views.
        /// </summary>
        private bool IsReservedECU1;
        
        /// <summary>
        /// First block from the configuration's IND block list, re-read on every UpdateView; the
        /// painting handler reads its sections to draw the radio marks.
        /// </summary>
        private CzgESwitchKeysBlock _block;
        public Melrevio.ARMLib.Terminals.TerminalE3.Terminal _terminal;
        public Terminal Terminal
        {
            get { return _terminal;}
            // Besides storing the terminal, the setter builds the editor state and the state data
            // from it and installs two callbacks, so the terminal can later refresh this view
            // without holding a reference to it.
            set
            {
                _terminal = value;
                if(_terminal != null && ViewModel != null)
                {
                    // ViewModel is created in the constructor, so after construction only the
                    // terminal decides whether this step runs.
                    ViewModel.EditorElectronicKeyState = new EditorElectronicKeyState(_terminal);
                    ViewModel.eckData = _terminal.EckStateDataList;
                }
                if (_terminal != null)
                {
                    // A light refresh: new state data and config are pulled in and the grid is
                    // repainted, not rebuilt. If the terminal's config is not a CzgConfig2, the
                    // current config is kept.
                    _terminal.UpdateECKState = () =>
                    {
                        ViewModel.eckData = _terminal.EckStateDataList;
                        ViewModel.CzgConfig = _terminal.Config as CzgConfig2 ?? ViewModel.CzgConfig;
                        dgViewEkeys.Refresh();
                    };
                    // A full rebuild of columns, rows and cell locks via UpdateView.
                    _terminal.UpdateECKForm = () =>
                    {
                        UpdateView();
                    };
                }
            }
        }
        

        /// <summary>
        /// Raised by the action list to re-evaluate the State column. The column is locked on every
        /// row while the editor is running, settings are updating, the terminal is in Normal
        /// control mode or the first state-data entry is true.
        /// </summary>
        private void actionStateEku_Update(object sender, EventArgs e)
        {
            // Without a terminal or editor state there is nothing to decide, and the grid keeps
            // its current locks.
            if (_terminal == null || ViewModel.EditorElectronicKeyState == null) return;
            if (ViewModel.EditorElectronicKeyState.IsRun || _terminal.SettingsUpdating || _terminal.CurrentControlMode == CzgControlModelMode.Normal
                    || ViewModel.eckData.FirstOrDefault())
                Enumerable.Range(0, dgViewEkeys.Rows.Count).Each(n =>
                    {
                        dgViewEkeys[clmnState.Index, n].ReadOnly = true;
                        dgViewEkeys[clmnState.Index, n].Style.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
                    });
            else if (dgViewEkeys[clmnState.Index, 0].ReadOnly)
            {
                // The row fed by the active suite's source signal stays locked. With no active
                // suite, index 0 is skipped; with an active suite whose source is row 2, every row
                // but row 2 is unlocked.
                var activeGroup = CZGConfig.SettingSuiteList.FirstOrDefault(suite => suite.Index == CZGConfig.SettingSuiteList.ActiveSettingsIndex);
                Enumerable.Range(0, dgViewEkeys.Rows.Count).
                    Where(ind => ind != (activeGroup?.SourceSignalIndex ?? 0)).Each(n =>
                    {
                        dgViewEkeys[clmnState.Index, n].ReadOnly = false;
                        dgViewEkeys[clmnState.Index, n].Style.BackColor = System.Drawing.Color.White;
                    });
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Builds the designer layout, then binds the shared columns by member name, so renaming an
        /// ElectronicKeyControlItem property updates the binding with it.
        /// </summary>
        public ElectronicKeysControlView()
        {
            InitializeComponent();

            _viewModel = new ElectronicKeysControlViewModel(this);

            clmnEKMNum.DataPropertyName = Syrotec.AltFXtension.StaticReflection.GetMemberName<ElectronicKeyControlItem>(e => e.Number);
            clmnName.DataPropertyName = Syrotec.AltFXtension.StaticReflection.GetMemberName<ElectronicKeyControlItem>(e => e.Name);
            // In ARM mode the State column shows the ARM state member instead of the configured
            // state.
            clmnState.DataPropertyName = IsArm ? Syrotec.AltFXtension.StaticReflection.GetMemberName<ElectronicKeyControlItem>(e => e.ArmState) : Syrotec.AltFXtension.StaticReflection.GetMemberName<ElectronicKeyControlItem>(e => e.State);
            clmnDescActive.DataPropertyName = Syrotec.AltFXtension.StaticReflection.GetMemberName<ElectronicKeyControlItem>(e => e.DescA);
            clmnDescPassive.DataPropertyName = Syrotec.AltFXtension.StaticReflection.GetMemberName<ElectronicKeyControlItem>(e => e.DescP);
            clmnChangeState.DataPropertyName = Syrotec.AltFXtension.StaticReflection.GetMemberName<ElectronicKeyControlItem>(e => e.ChangeState);

            // Turned off before any data source is set, so that only the designer's columns appear
            // and the column indexes used throughout stay stable.
            dgViewEkeys.AutoGenerateColumns = false;

            dgViewEkeys.Columns[clmnEKMNum.Index].ReadOnly = true;
            dgViewEkeys.Columns[clmnEKMNum.Index].DefaultCellStyle.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
            // In ARM mode names and descriptions are shown read-only and greyed, and only the
            // state can be edited.
            if (IsArm)
            {
                clmnState.HeaderText = Melrevio.CZGForms.Properties.Resources.ElectronicKeysControlView_ArmStateHeaderText;
                dgViewEkeys.Columns[clmnName.Index].ReadOnly = true;
                dgViewEkeys.Columns[clmnDescActive.Index].ReadOnly = true;
                dgViewEkeys.Columns[clmnDescPassive.Index].ReadOnly = true;

                dgViewEkeys.Columns[clmnName.Index].DefaultCellStyle.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
                dgViewEkeys.Columns[clmnDescActive.Index].DefaultCellStyle.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
                dgViewEkeys.Columns[clmnDescPassive.Index].DefaultCellStyle.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
            }

        }
        #endregion

        #region method

        public void RequestUpdateView()
        {
            UpdateView();
        }

        /// <summary>
        /// Rebuilds the grid from the configuration. An edit in progress is cancelled first so that
        /// it is not committed into rows that are about to be replaced.
        /// </summary>
        public void UpdateView()
        {
            dgViewEkeys.CancelEdit();
            // 60 characters under the Is4511Not5000 setting; otherwise 32767, the text box
            // column's own default.
            clmnName.MaxInputLength = clmnDescActive.MaxInputLength = clmnDescPassive.MaxInputLength = CZGConfig.Is4511Not5000 ? 60 : 32767;
            // Visibility is reset on every call because the IND layout hides these columns and a
            // later non-IND config must show them again.
            clmnName.Visible = clmnDescActive.Visible = clmnDescPassive.Visible = clmnState.Visible = clmnEKMNum.Visible = true;
            dgViewEkeys.RowHeadersVisible = true;
            clmnName.ToolTipText = CZGConfig.Is4511Not5000 ? ResourceRes.ToolTip_NotUseSymbolInName_ : String.Empty;
            _block = ViewModel.CzgConfig.BlockList.ESwitchKeysBlocksInd.FirstOrDefault();
            clmnChangeState.Visible = CZGConfig.ECKPasswordSupported();
            // A first IND block that is flagged as IND switches to the hand-filled layout, and the
            // bound columns are hidden.
            if (_block != null && (_block.LzgBlock as LzgESwitchKeyBlock)?.IsINDBlock == true)
            {
                clmnName.Visible = clmnDescActive.Visible = clmnDescPassive.Visible = clmnState.Visible = false;
                UpdateFor_IND_Block_4512(_block);
            }
            else
            {
                // Bound to a list copy, so the grid reflects the view model as of this call only;
                // later changes need another UpdateView.
                dgViewEkeys.DataSource = _viewModel.ElectronicKeyItems.ToList();
                clmnName.ReadOnly = clmnDescActive.ReadOnly = clmnDescPassive.ReadOnly = IsArm;
                if (IsArm && _terminal != null)
                {
                    // State can be edited in ARM only outside Normal control mode and only when
                    // the editor works on the active settings suite.
                    var isDisable = _terminal.CurrentControlMode == CzgControlModelMode.Normal
                        || !(ViewModel.EditorElectronicKeyState.Index == CZGConfig.SettingSuiteList.ActiveSettingsIndex);
                    dgViewEkeys.Columns[clmnState.Index].ReadOnly = isDisable;
                    dgViewEkeys.Columns[clmnState.Index].DefaultCellStyle.BackColor = isDisable ? Settings.Default.DisabledDataGridViewCellBackColor : Color.White;
                }
                IsReservedECU1 = CZGConfig.ControlModeSource.ControlMode == CzgControlSourceMode.ECK1;
                var argb = IsReservedECU1 ? Settings.Default.DisabledDataGridViewCellBackColor : Color.White;
                // With control coming from the first electronic key, row 0 describes that key and
                // its name and descriptions are locked, but only in the generator view.
                if (IsInGenerator && IsReservedECU1)
                {
                    var cellStateName = dgViewEkeys[clmnName.Index, 0];
                    var cellStateDescAct = dgViewEkeys[clmnDescActive.Index, 0];
                    var cellStateDescPass = dgViewEkeys[clmnDescPassive.Index, 0];

                    cellStateDescPass.ReadOnly = cellStateDescAct.ReadOnly = cellStateName.ReadOnly = IsReservedECU1;

                    dgViewEkeys[clmnName.Index, 0].Style.BackColor = dgViewEkeys[clmnDescActive.Index, 0].Style.BackColor = dgViewEkeys[clmnDescPassive.Index, 0].Style.BackColor = argb;
                }
                if (IsArm && IsReservedECU1)
                {
                    dgViewEkeys[clmnState.Index, 0].ReadOnly = IsReservedECU1;
                    dgViewEkeys[clmnState.Index, 0].Style.BackColor = argb;
                }
                // With an auxiliary switch-group source, each row that feeds a suite (source index
                // other than -1) is locked on every column except the two change-state ones. In
                // ARM the State cell of the active suite's row is left as set above.
                if (CZGConfig.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.Auxiliary)
                {
                    foreach (var suite in CZGConfig.SettingSuiteList.Where(suite => suite.SourceSignalIndex != -1))
                    {
                        foreach (var suitColumn in dgViewEkeys.Columns.OfType<DataGridViewColumn>())
                        {
                            if (IsArm && suitColumn == clmnState && suite.Index != CZGConfig.SettingSuiteList.ActiveSettingsIndex) continue;
                            var isReadOnly = suitColumn.Index.NotIn(new[] { clmnChangeState.Index, clmnEckChangeState.Index });
                            dgViewEkeys[suitColumn.Index, suite.SourceSignalIndex].Style.BackColor = isReadOnly ? Settings.Default.DisabledDataGridViewCellBackColor : Color.White;
                            dgViewEkeys[suitColumn.Index, suite.SourceSignalIndex].ReadOnly = isReadOnly;
                        }
                    }
                }
                // With password support, row j's editability follows button j's InpOutPosition
                // flag.
                if (ViewModel.CzgConfig.ECKPasswordSupported())
                {
                    if (_block != null)
                    {
                        // With a block, only the name cell follows the flag.
                        var buttons = _block.GetButtons(true, true);
                        for (int j = 0; j < buttons.Count; j++) dgViewEkeys[clmnName.Index, j].ReadOnly = !buttons[j].InpOutPosition;
                    }
                    else
                    {
                        // Without a block the first LCD block's buttons are used, and rows whose
                        // button has no in/out position are locked on all columns except the
                        // change-state ones. No LCD block leaves the grid unchanged.
                        var buttons = CZGConfig.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault()?.GetButtons(false, false);
                        for (int j = 0; j < (buttons?.Count ?? 0); j++)
                        {
                            if (buttons[j].InpOutPosition) continue;
                            foreach (var c in dgViewEkeys.Columns.OfType<DataGridViewColumn>().Where(c => c.Index.NotIn(new []{clmnChangeState.Index, clmnEckChangeState.Index})))
                            {
                                dgViewEkeys[c.Index, j].Style.BackColor = Settings.Default.DisabledDataGridViewCellBackColor; 
                                dgViewEkeys[c.Index, j].ReadOnly = true;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// True for every column except the change-state and ECK change-state columns, the same
        /// test written inline in UpdateView.
        /// </summary>
        private bool IsNotChangeStateColumn(DataGridViewColumn c)
        {
            return c.Index.NotIn(new[] { clmnChangeState.Index, clmnEckChangeState.Index });
        }
        #endregion

        #region override method

        /// <summary>
        /// The view model is refreshed first so that UpdateView binds the current items.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            _viewModel.Update();

            UpdateView();
        }

        /// <summary>
        /// Hands the document's config and command manager to the view model, which reads its data
        /// and runs its commands through them.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            _viewModel.CzgConfig = CZGConfig;
            _viewModel.CommandManager = CzgCommandManager;
        }

        /// <summary>
        /// Cleared before the base tears down, so the view model does not keep the document alive.
        /// </summary>
        protected override void OnUninitalizing()
        {
            _viewModel.CzgConfig = null;
            _viewModel.CommandManager = null;

            base.OnUninitalizing();
        }
        #endregion

        #region Events handlers

        /// <summary>
        /// Paints each editable cell pink when the parameter behind it differs from its saved
        /// value, and white when not. Read-only cells are skipped so their grey lock colour
        /// survives.
        /// </summary>
        private void dgViewEkeys_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int rowIndex = e.RowIndex;

            CzgConfig2 config = _viewModel.CzgConfig;
            // Rows past the end of the key list, such as IND rows beyond it, get no
            // change-colouring.
            if (config != null && config.ElectronicKeysSettings != null && config.ElectronicKeysSettings.ElectronicKeyList != null && config.ElectronicKeysSettings.ElectronicKeyList.Any()
                && rowIndex < config.ElectronicKeysSettings.ElectronicKeyList.Count)
            {
                ElectronicKey ek = config.ElectronicKeysSettings.ElectronicKeyList[rowIndex];

                bool bIschange = false;
                if (e.ColumnIndex == clmnName.Index)
                {
                    bIschange = ek.EKeyName_param.IsChanged;
                }
                else if (e.ColumnIndex == clmnState.Index)
                {
                    bIschange = ((ICzgParameter)ek.State_Param).IsChanged;
                }
                else if (e.ColumnIndex == clmnDescActive.Index)
                {
                    bIschange = ek.DescActive_Param.IsChanged;
                }
                else if (e.ColumnIndex == clmnDescPassive.Index)
                {
                    bIschange = ek.DescPassive_Param.IsChanged;
                } else if(e.ColumnIndex == clmnChangeState.Index)
                    bIschange = ((ICzgParameter)ek.ChangeState_Param).IsChanged;
                // Columns without a parameter above keep bIschange false and are painted white.
                if (!dgViewEkeys[e.ColumnIndex, e.RowIndex].ReadOnly) dgViewEkeys[e.ColumnIndex, e.RowIndex].Style.BackColor = bIschange ? Color.Pink : Color.White;
            }
        }




        #region old
        /// <summary>
        /// Closes a batch change still open on the block list when focus leaves the view, so
        /// batched edits are not left pending.
        /// </summary>
        private void ElectronicKeysControlView_Leave(object sender, EventArgs e)
        {
            if (CZGConfig.BlockList.InBatchChanging) CZGConfig.BlockList.EndBatchChanging();
        }

        /// <summary>
        /// An underscore in a key name or name is refused: the edit is rolled back and an error
        /// shown. Because e.Cancel is not set, focus may still leave the cell.
        /// </summary>
        private void dgViewEkeys_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == clmnKeyName.Index || e.ColumnIndex == clmnName.Index) && e.FormattedValue.ToString().Contains("_"))
            {
                dgViewEkeys.CancelEdit();
                Melrevio.Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, ResourceRes.ESwitchKeys_NotAdmissibleSymbol_0, "_"));
            }
        }

        #region 4512 IND

        /// <summary>
        /// Fills the IND layout by hand. Row i advances once per button, so each key button takes
        /// as many rows as it has buttons, and its number and key-name cells span them.
        /// </summary>
        private void UpdateFor_IND_Block_4512(CzgESwitchKeysBlock block)
        {
            var i = 0;
             dgViewEkeys.RowHeadersVisible = false;
            clmnName.Visible = clmnDescActive.Visible = clmnDescPassive.Visible = clmnState.Visible = clmnEKMNum.Visible = false;
            clmnChangeState.Visible = false;
            clmnEckChangeState.Visible = true;
            clmnKeyName.Visible = clmnPosEck.Visible = clmnNamePosKey.Visible = clmnStateFirstTurn.Visible = clmnNumb.Visible = true;
            // Grouped sections are indexed by the block's Id minus one, so Id 1 reads the first
            // group.
            var sections = ViewModel.CzgConfig.LZGConfig.ESwitchKeyBlocksList.GroupedSections[(block.LzgBlock as LzgESwitchKeyBlock).Id - 1];
            // The current cell is moved off the ECK change-state column before those cells are
            // replaced. The row count is the sum over SS_INT sections of sections-in-group times
            // states-per-section; 2 sections of 3 states give 6 rows.
            if (dgViewEkeys.CurrentCell?.ColumnIndex == clmnEckChangeState.Index) dgViewEkeys.CurrentCell = dgViewEkeys[clmnKeyName.Index, dgViewEkeys.CurrentCell.RowIndex];            dgViewEkeys.RowCount = sections.Where(x => x.SectionTypes == SectionTypes.SS_INT).Sum(x => x.NumberSectionsInGroup * x.NumberStatesInSection);
            foreach (var section in block.Section)
            {
                foreach (var keysButton in section.ESwitchKeysButton)
                {
                    (dgViewEkeys[clmnNumb.Index, i] as DataGridViewTextBoxCellEx).RowSpan = (dgViewEkeys[clmnKeyName.Index, i] as DataGridViewTextBoxCellEx).RowSpan = keysButton.Buttons.Count;
                    // The first row of a key button gets a real checkbox cell once; later rebuilds
                    // only refresh its value.
                    if (!(dgViewEkeys[clmnEckChangeState.Index, i] is DataGridViewCheckBoxCell))
                    {
                        dgViewEkeys[clmnEckChangeState.Index, i].Dispose();
                        dgViewEkeys[clmnEckChangeState.Index, i] = new DataGridViewCheckBoxCell { Value = keysButton.ChangeState };
                        // For 3 buttons the cell below the new checkbox is given a span of 2,
                        // emptied and locked so the checkbox stands alone. For a single button the
                        // offset is 0, the cell tested is the new checkbox itself, and the step is
                        // skipped.
                        if (dgViewEkeys[clmnEckChangeState.Index, i+(keysButton.Buttons.Count>1 ? 1 : 0)] is DataGridViewTextBoxCellEx d1)
                        {
                            d1.RowSpan = keysButton.Buttons.Count - 1;
                            d1.Value = String.Empty;
                            d1.ReadOnly = true;
                        }
                    }
                    else dgViewEkeys[clmnEckChangeState.Index, i].Value = keysButton.ChangeState;
                    dgViewEkeys[clmnNumb.Index, i].Value = keysButton.SectionID;
                    dgViewEkeys[clmnKeyName.Index, i].Value = keysButton.SectionButtonKeyName;

                    for (int j = 0; j < keysButton.Buttons.Count; j++)
                    {
                        (dgViewEkeys[clmnNumb.Index, i] as DataGridViewTextBoxCellEx).BottomBoldLine = (dgViewEkeys[clmnKeyName.Index, i] as DataGridViewTextBoxCellEx).BottomBoldLine = true;
                        (dgViewEkeys[clmnNumb.Index, i] as DataGridViewTextBoxCellEx).WidthBoldLine = (dgViewEkeys[clmnKeyName.Index, i] as DataGridViewTextBoxCellEx).WidthBoldLine = 4;
                        dgViewEkeys[clmnKeyName.Index, i].ReadOnly = keysButton.Buttons[j].InpOutPosition;
                        // The name-position, key-name and first-turn cells can be edited, and are
                        // white, only when the button has an in/out position. This overrides the
                        // key-name setting just above.
                        dgViewEkeys[clmnNamePosKey.Index, i].ReadOnly =
                        dgViewEkeys[clmnKeyName.Index, i].ReadOnly =
                        dgViewEkeys[clmnStateFirstTurn.Index, i].ReadOnly = !keysButton.Buttons[j].InpOutPosition;
                        dgViewEkeys[clmnNamePosKey.Index, i].Style.BackColor = dgViewEkeys[clmnKeyName.Index, i].Style.BackColor = 
                            dgViewEkeys[clmnStateFirstTurn.Index, i].Style.BackColor = keysButton.Buttons[j].InpOutPosition
                            ? Color.White : Settings.Default.DisabledDataGridViewCellBackColor;
                        dgViewEkeys[clmnPosEck.Index, i].Style.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
                        dgViewEkeys[clmnPosEck.Index, i].ReadOnly = true;
                        // Position numbers in a key button start at 1.
                        dgViewEkeys[clmnPosEck.Index, i].Value = j+1;
                        dgViewEkeys[clmnNamePosKey.Index, i].Value = keysButton.Buttons[j].NamePositionKey;
                        // The first-turn mark shows only for buttons with an in/out position, and
                        // the post-increment moves on to the next row.
                        dgViewEkeys[clmnStateFirstTurn.Index, i++].Value = keysButton.Buttons[j].StateFirstTurned && keysButton.Buttons[j].InpOutPosition;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the first-turn column as a 12x12 radio button centred in the cell instead of the
        /// default checkbox. For a 60x22 cell it sits 24 px in and 5 px down; the focus rectangle
        /// is painted afterwards.
        /// </summary>
        private void dgViewEkeys_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex != clmnStateFirstTurn.Index || e.RowIndex < 0) return;
            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            e.PaintBackground(e.ClipBounds, true);
            var a = new Rectangle();
            a.Width = a.Height = 12;
            a.X = e.CellBounds.X + (e.CellBounds.Width - a.Width) / 2;
            a.Y = e.CellBounds.Y + (e.CellBounds.Height - a.Height) / 2;
            // The mark follows the model's StateFirstTurned for the button mapped to this row, not
            // the cell's own value.
            ButtonState state = _block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex].Buttons[buttonIndex].StateFirstTurned ? ButtonState.Checked : ButtonState.Normal;
            ControlPaint.DrawRadioButton(e.Graphics, a, state);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Focus);
            e.Handled = true;
        }

        /// <summary>
        /// Maps a grid row to section, key-button and button indexes by walking the grouped
        /// sections of the LCD block. A single block is used as is; with several, the one at
        /// console address 0.
        /// </summary>
        private void GetCurrentPositionIndexDtGrd(int row, out int sectionIndex, out int keysButtonIndex, out int buttonIndex, out CzgESwitchKeysBlock block)
        {
            sectionIndex = keysButtonIndex = buttonIndex = 0;
            var blockDatas = CZGConfig.BlockList.ESwitchKeysBlocksLcd;
            block = blockDatas?.Count == 1 ? blockDatas.First() : blockDatas?.FirstOrDefault(x => x.ConsoleAddress == 0);
            // With no block all indexes stay 0 and block is returned null, which callers have to
            // allow for.
            if (block == null) return;
            var zgbSections = CZGConfig.LZGConfig.ESwitchKeyBlocksList.GroupedSections[(block.LzgBlock as LzgESwitchKeyBlock).Id - 1].Where(x => x.SectionTypes == SectionTypes.SS_INT || x.SectionTypes == SectionTypes.Normal).ToList();
            // With sections of 3x2 states (6 rows) and 2x4 (8 rows), row 10 skips the first (row
            // 4, section 1), then key button 4/2 = 2 and button 0.
            foreach (var section in zgbSections)
            {
                int count = section.NumberStatesInSection * section.NumberSectionsInGroup;
                if (row >= count)
                {
                    row -= count;
                    sectionIndex++;
                    continue;
                }
                if (row >= section.NumberStatesInSection)
                {
                    keysButtonIndex = row / section.NumberStatesInSection;
                    row -= section.NumberStatesInSection * keysButtonIndex;
                }
                if (row < count)
                {
                    break;
                }
            }
            buttonIndex = row;
        }

        /// <summary>
        /// Draws a 3 px grey line across the visible columns at the top of every row that opens a
        /// merged number cell, except row 0, so each key button's rows read as one group.
        /// </summary>
        private void dgViewEkeys_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var grid = sender as DataGridView;
            var rowSpan = (grid?[clmnNumb.Index, e.RowIndex] as DataGridViewTextBoxCellEx)?.RowSpan ?? 0;
            if (e.RowIndex>0 && rowSpan > 1)
            {
                int width = 0;
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    if (column == null || !column.Visible) continue;
                    width += column.Width;
                }
                e.Graphics.DrawLine(new Pen(Color.Gray, 3), 1, e.RowBounds.Y, width, e.RowBounds.Y);
            }
        }

        /// <summary>
        /// Writes the clicked first-turn cell's value back into the mapped button; only
        /// paint-checkbox cells are handled.
        /// </summary>
        private void dgViewEkeys_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != clmnStateFirstTurn.Index || (!((sender as DataGridView) != null && e.RowIndex >= 0))) return;
            if (!(dgViewEkeys[e.ColumnIndex, e.RowIndex] is DataGridViewPaintCheckBoxCell)) return;

            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex].Buttons[buttonIndex].StateFirstTurned =
                (bool)(sender as DataGridView)[e.ColumnIndex, e.RowIndex].Value;
        }

        /// <summary>
        /// Clicking the radio sets the key button's selected position to this row's button, then
        /// repaints so the radio marks follow. Clicks on a locked first-turn cell cancel the edit
        /// instead.
        /// </summary>
        private void dgViewEkeys_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || (sender as DataGridView)?[e.ColumnIndex, e.RowIndex].ReadOnly != false || e.ColumnIndex != clmnStateFirstTurn.Index)
            {
                if (e.ColumnIndex.In(new[] { clmnStateFirstTurn.Index })) dgViewEkeys.CancelEdit();
                return;
            }

            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            var buttonKey = block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex];
            if (e.ColumnIndex == clmnStateFirstTurn.Index) buttonKey.PositionRadioButton = buttonIndex;
            var grid = (sender as DataGridView);
            grid.Refresh();
        }

        /// <summary>
        /// Writes a finished edit back into the model, each change as a named, undoable command;
        /// the clipboard paste calls this too. Whatever the column, the block list's ESwitch update
        /// runs at the end.
        /// </summary>
        private void dgViewEkeys_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            // Without an LCD block or a grid sender nothing is written and the update call is
            // skipped.
            if (block == null || !(sender is DataGridView grid)) return;
            bool isINDBlock = (block.LzgBlock as LzgESwitchKeyBlock)?.IsINDBlock == true;
            var buttonKey = block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex];
            // Renaming a key in an IND block renames every matrix entry whose address starts with
            // "PP<SectionID>.", matched to buttons in list order. Key "K1" with position "On"
            // gives "K1: On"; with a blank position, "K1".
            if (e.ColumnIndex == clmnKeyName.Index && isINDBlock)
            {
                CZGConfig.Matrix.BegindEndBathchChangingAction(() =>
                {
                    string val = (string)(grid[e.ColumnIndex, e.RowIndex].Value ?? String.Empty);
                    if (buttonKey.SectionButtonKeyName.Equals(val)) return;
                    ExecuteCommand(string.Format(CultureInfo.CurrentCulture, ResourceRes.ChangeESwitchECK_KeyName, block.Name), () =>
                    {
                        buttonKey.SectionButtonKeyName = val;
                        string findStr = string.Format(CultureInfo.CurrentCulture, "PP{0}.", buttonKey.SectionID);
                        var imoses = CZGConfig.Matrix.ImosList.Where(x => x.FSAddress.StartsWith(findStr, StringComparison.CurrentCulture)).ToList();
                        for (int i = 0; i < imoses.Count; i++)
                        {
                            imoses[i].Name = !String.IsNullOrWhiteSpace(buttonKey.Buttons[i].NamePositionKey) && !string.IsNullOrWhiteSpace(buttonKey.SectionButtonKeyName) ? string.Format(CultureInfo.CurrentCulture, "{0}: {1}", buttonKey.SectionButtonKeyName, buttonKey.Buttons[i].NamePositionKey) :
                                string.Format(CultureInfo.CurrentCulture, "{0}{1}", buttonKey.SectionButtonKeyName, buttonKey.Buttons[i].NamePositionKey);
                        }
                    });
                });
            }
            else if (e.ColumnIndex == clmnName.Index)
            {
                // Outside the IND case the name sets both key names and renames the first matrix
                // entry starting with "PP<SectionID>".
                CZGConfig.Matrix.BegindEndBathchChangingAction(() =>
                {
                    // An unchanged value runs no command, so nothing enters the undo history.
                    if (buttonKey.SectionButtonKeyName.Equals((string)(grid[e.ColumnIndex, e.RowIndex].Value ?? String.Empty))) return;
                    ExecuteCommand(string.Format(CultureInfo.CurrentCulture, ResourceRes.ChangeESwitchECK_KeyName, block.Name), () =>
                    {
                        buttonKey.KeyName = buttonKey.SectionButtonKeyName = grid[e.ColumnIndex, e.RowIndex].Value?.ToString() ?? String.Empty;
                        string findStr = string.Format(CultureInfo.CurrentCulture, "PP{0}", buttonKey.SectionID);
                        var imos = CZGConfig.Matrix.ImosList.FirstOrDefault(x => x.FSAddress.StartsWith(findStr, StringComparison.CurrentCulture));
                        if (imos == null) return;
                        imos.Name = buttonKey.SectionButtonKeyName;
                    });
                });
            }
            else if (e.ColumnIndex == clmnNamePosKey.Index && !grid[e.ColumnIndex, e.RowIndex]?.ReadOnly == true && 
                     !block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex].Buttons[buttonIndex].NamePositionKey.Equals((grid[e.ColumnIndex, e.RowIndex]?.Value)?.ToString() ?? String.Empty))
            {
                // Only an editable cell whose text differs from the stored position name is
                // written; the matrix entry is the one at exactly "PP<SectionID>.<button ID>".
                CZGConfig.BlockList.BegindEndBathchChangingAction(() =>
                {
                    string newValue = (string)grid[e.ColumnIndex, e.RowIndex].Value;
                    // The matrix entry is looked up before the command runs; if none exists, only
                    // the button is renamed.
                    var imos = CZGConfig.Matrix.ImosList.FirstOrDefault(x => x.FSAddress.Equals(string.Format(CultureInfo.CurrentCulture, 
                        "PP{0}.{1}", buttonKey.SectionID, buttonKey.Buttons[buttonIndex].ID)));
                    ExecuteCommand(string.Format(CultureInfo.CurrentCulture, ResourceRes.ChangeESwitchECK_NamePositionKey, block.Name), () =>
                    {
                        buttonKey.Buttons[buttonIndex].NamePositionKey = newValue;
                        if (imos != null) imos.Name = 
                                !String.IsNullOrWhiteSpace(buttonKey.Buttons[buttonIndex].NamePositionKey) 
                                && !string.IsNullOrWhiteSpace(buttonKey.SectionButtonKeyName) ? 
                                    string.Format(CultureInfo.CurrentCulture, "{0}: {1}", buttonKey.SectionButtonKeyName, buttonKey.Buttons[buttonIndex].NamePositionKey) : 
                                string.Format(CultureInfo.CurrentCulture, "{0}{1}", buttonKey.SectionButtonKeyName, buttonKey.Buttons[buttonIndex].NamePositionKey);
                    });
                });
            }
            else if (e.ColumnIndex == clmnEckChangeState.Index)
            {
                // The ECK change-state cell is a checkbox cell made in the IND fill, so its value
                // is read as a bool.
                var val = (bool)grid[e.ColumnIndex, e.RowIndex].Value;
                if (buttonKey.ChangeState == val) return;
                ExecuteCommand(string.Format(CultureInfo.CurrentCulture, ResourceRes.ChangeStateChange), () => { buttonKey.ChangeState = val; } );
            }
            CZGConfig.BlockList.OnESwitchUpdate();
        }

        /// <summary>
        /// Ctrl+V in an editable text cell, other than in the State column, pastes clipboard names
        /// through the same end-edit handler and the validator below.
        /// </summary>
        private void dgViewEkeys_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V && dgViewEkeys.CurrentCell.EditType == typeof(DataGridViewTextBoxEditingControl) && !dgViewEkeys.CurrentCell.ReadOnly && dgViewEkeys.CurrentCell.OwningColumn != clmnState)
                ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(
                    dgViewEkeys, dgViewEkeys_CellEndEdit, dgViewEkeys.CurrentCell.ColumnIndex, false, true, true, 1, contentValidator: dgViewEkeys_contentValidator);
        }

        /// <summary>
        /// Used for pasted text: text with an underscore is reported and replaced with an empty
        /// string.
        /// </summary>
        private string dgViewEkeys_contentValidator(string text)
        {
            if (text.Contains("_"))
            {
                Melrevio.Common.Common.ShowError( string.Format(CultureInfo.CurrentCulture, ResourceRes.ESwitchKeys_NotAdmissibleSymbol_0, "_"));
                text = String.Empty;
            }
            if (dgViewEkeys.CurrentCell.OwningColumn != clmnKeyName) return text;
            // For key names each line break is doubled and trailing white space trimmed, and an
            // even current row gets a leading line break. "A" + newline + "B" pasted at row 2
            // becomes newline, A, two newlines, B.
            text = string.Join(Environment.NewLine + Environment.NewLine, text.Split(new[] { Environment.NewLine }, StringSplitOptions.None)).TrimEnd();
            if (dgViewEkeys.CurrentCell.RowIndex % 2 == 0) text = Environment.NewLine + text;
            return text;
        }
        #endregion
        #endregion
        #endregion
    }
}
