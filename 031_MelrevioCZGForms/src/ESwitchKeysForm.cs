/*
 * Edits the electronic key blocks of a CZG configuration, with one tab per console. Tabs are
 * ordered by console address. OnUpdatingView keeps the tab pages in step with the blocks and sizes
 * two grids from the block's grouped LZG sections: dtGrdEck shows one row per key position, and
 * dtGrdEck_Buttons shows one row per console button. UpdateDataGridCells then fills both grids
 * from the block. When a cell is edited, GetCurrentPositionIndexDtGrd turns the row back into
 * section, key and button indices. The change is applied through ExecuteCommand, and a row is
 * inserted into or removed from Config2.Matrix so that each enabled position has its own signal
 * row. The grids are then redrawn and OnESwitchUpdate is raised. The first-state column is drawn
 * as radio buttons by dtGrdEck_CellPainting.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using System.Runtime.CompilerServices;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using SectionTypes = Melrevio.CZGLib.LZG2.Blocks.SectionTypes;

#endregion

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Relies on CZGConfig, CzgDocument, ExecuteCommand and OnUpdatingView, which are inherited
    /// from CzgDocumentViewBase.
    /// </summary>
    public class ESwitchKeysForm : CzgDocumentViewBase
    {
        #region Properties

        /// <summary>
        /// Reads straight from Config2's block list without checking the index; it is virtual, so a
        /// derived view can return circuits from another source.
        /// </summary>
        protected virtual ICzgBlockReceptCircuit GetReceptCircuit(int index)
        {
            return Config2.BlockList.ReceptCircuits[index];
        }
        /// <summary>
        /// Casts the inherited CZGConfig on every access, so it throws InvalidCastException if the
        /// document holds a different config type.
        /// </summary>
        public CzgConfig2 Config2
        {
            get { return (CzgConfig2) CZGConfig; }
        }


        /// <summary>
        /// Turns the selected tab into a console address: a TabIndex of 0 gives 1, and any other
        /// TabIndex (for example 3) gives 2. GetCurrentPositionIndexDtGrd uses it to choose the
        /// block when there is more than one console.
        /// </summary>
        private int GetTabIndex
        {
            get { return tabControl1.SelectedTab.TabIndex == 0 ? 1 : 2; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the name column's 30-character input limit; this must come after
        /// InitializeComponent, because the columns do not exist before it runs.
        /// </summary>
        public ESwitchKeysForm()
        {
            InitializeComponent();
            ((DataGridViewTextBoxColumnEx) dtGrdEck.Columns[clmnName.Index]).MaxInputLength = 30;
            clmnNameKeyPosition.Resizable = DataGridViewTriState.True;
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Rebuilds the whole view for the selected console; the tab-change handler also calls it.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            // Only blocks not flagged as LCD are shown, sorted so that tab i lines up with the
            // i-th lowest console address; a null list leaves the tabs and grids as they are.
            var eckList = Config2.BlockList.ESwitchKeysBlocksNotLcd?.OrderBy(x => x.ConsoleAddress).ToList();
            if (eckList == null) return;
            // Adds all missing tabs, or removes at most one tab per call. Each tab change calls this method again.
            while (eckList.Count > tabControl1.TabPages.Count)
                tabControl1.TabPages.Add(String.Empty);
            // Only the last page is removed, so with two surplus blocks gone one page stays until
            // the next call.
            if (eckList.Count < tabControl1.TabPages.Count)
                tabControl1.TabPages.Remove(tabControl1.TabPages[tabControl1.TabPages.Count - 1]);

            // With one console, the single tab gets the plain console caption; otherwise each tab
            // shows its block's console address through the numbered format.
            if (eckList.Count == 1)
                tabControl1.TabPages[0].Text = Melrevio.Common.Properties.Resources.ConsoleEck;
            else
            {
                // Bounded by both counts, because surplus tabs may still exist after a single
                // removal.
                for (int i = 0; i < eckList.Count && i < tabControl1.TabPages.Count; i++)
                    tabControl1.TabPages[i].Text = string.Format(CultureInfo.CurrentCulture, Melrevio.Common.Properties.Resources.ConsoleEckNumber, eckList[i].ConsoleAddress);
            }

            // The CellEndEdit handlers are detached while the rows are cleared, so that ending an
            // edit during the clear does not write stale cell values back into the model. Removing
            // before adding also keeps exactly one subscription per grid.
            dtGrdEck.CellEndEdit -= dtGrdECK_CellEndEdit;
            dtGrdEck_Buttons.CellEndEdit -= dtGrdECK_Buttons_CellEndEdit;
            dtGrdEck.Rows.Clear();
            dtGrdEck.CellEndEdit += dtGrdECK_CellEndEdit;
            dtGrdEck_Buttons.CellEndEdit += dtGrdECK_Buttons_CellEndEdit;

            // With one console, the selected index (0) picks the only block. With several, tab 0
            // maps to console address 1, tab 1 to address 2, and so on. A missing address yields
            // null, and UpdateDtGrdEck then empties both grids.
            UpdateDtGrdEck(eckList.Count == 1 ? eckList[tabControl1.SelectedIndex] :
                                              eckList.FirstOrDefault(x => x.ConsoleAddress.Equals(tabControl1.SelectedIndex + 1)));
        }

        /// <summary>
        /// Maps a LED color index to its image: 0 is green, 1 is red, 2 is yellow, and any other
        /// value falls back to red. The click handlers step the index 0→1→2→0, so the colors cycle
        /// green, red, yellow.
        /// </summary>
        private Bitmap GetImgColorLed(int index)
        {
            Bitmap bmp;
            switch (index)
            {
                case 1:
                    bmp = Resources.RedLed24; 
                    break;
                case 2:
                    bmp = Resources.YellowLed24;
                    break;
                case 0:
                    bmp = Resources.GreenLed24;
                    break;
                default:
                    bmp = Resources.RedLed24;
                    break;
            }
            // Magenta pixels are made transparent so that the cell background shows around the
            // LED.
            bmp.MakeTransparent(System.Drawing.Color.Magenta);
            return bmp;
        }

        /// <summary>
        /// Sizes both grids for the block and fills them, or clears them when the block cannot be
        /// matched to a grouped-section entry.
        /// </summary>
        private void UpdateDtGrdEck(CzgESwitchKeysBlock block)
        {
            // Guards against a call made before InitializeComponent has created the grids.
            if (dtGrdEck == null || dtGrdEck_Buttons == null) return;
            // LzgBlock.Id is 1-based, and GroupedSections is indexed with Id - 1 below.
            if (block == null || block.LzgBlock.Id < 1 || Config2.LZGConfig.ESwitchKeyBlocksList.GroupedSections.Count < block.LzgBlock.Id - 1)
            {
                dtGrdEck.Rows.Clear();
                dtGrdEck_Buttons.Rows.Clear();
            }
            else
            {
                clmnNumb.ReadOnly = true;
                // KeysButton groups are left out of both row counts.
                var lst = Config2.LZGConfig.ESwitchKeyBlocksList.GroupedSections[block.LzgBlock.Id - 1].Where(x => x.SectionTypes != SectionTypes.KeysButton).ToList();
                // Each key position gets one row: the sections in the group times the states per
                // section. For example, a Key group of 3 sections × 2 states plus a KeyOff group
                // of 1 × 4 gives 6 + 4 = 10 rows.
                dtGrdEck.RowCount = lst.Where(x => x.SectionTypes == SectionTypes.Key || x.SectionTypes == SectionTypes.KeyOff)
                                                        .Sum(x => x.NumberSectionsInGroup * x.NumberStatesInSection);
                // Button-type groups are counted the same way to size the lower grid.
                dtGrdEck_Buttons.RowCount = lst.Where(x => x.SectionTypes == SectionTypes.Button)
                                                        .Sum(x => x.NumberSectionsInGroup * x.NumberStatesInSection);
                UpdateDataGridCells(dtGrdEck, dtGrdEck_Buttons, block);
            }
        }

        /// <summary>
        /// Applies one finished edit in the key grid to the model and the matrix, then rebuilds the
        /// grid.
        /// </summary>
        private void dtGrdECK_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells and edits that end while the document is closing are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || (CzgDocument as CzgDocumentBase)?.IsClosing == true) return;
            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            var dtGrd = sender as DataGridView;
            if (block == null || dtGrd == null) return;

            // Starting point for the circular search of the next enabled position, used when the
            // first-state position is switched off.
            var nextIndexButton = buttonIndex;
            var buttonKey = block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex];
            var val = dtGrd[e.ColumnIndex, e.RowIndex].Value;
            // Key name edit: the rename and the matching matrix row names are changed inside one
            // batch on the matrix.
            if (e.ColumnIndex == clmnName.Index)//наименование ключа
            {
                var newValue = val ?? String.Empty;
                ((CZGComponent)Config2.Matrix).BegindEndBathchChangingAction(() =>
                {
                    // An unchanged name returns without issuing a command.
                    if (buttonKey.SectionButtonKeyName.Equals(newValue)) return;
                    ExecuteCommand(String.Format(CultureInfo.CurrentCulture, Resources.ChangeESwitchECK_KeyName, block.Name),
                                            () =>
                    {
                        buttonKey.SectionButtonKeyName = (string)newValue;                
                        // Matrix rows are matched by substring on "<eck prefix><console>.<key>.",
                        // so each position row of this key is renamed.
                        var imosList = Config2.Matrix.ImosList.Where(x => x.FSAddress.Contains(String.Format(CultureInfo.CurrentCulture, "{0}{1}.{2}.", Features.ImosNameConsoleEck, block.ConsoleAddress, buttonKey.KeyName))).ToList();
                        if (imosList.IsEmpty()) return;
                        foreach (var imos in imosList)
                        {
                            var button = buttonKey.Buttons.FirstOrDefault(x => x.ImosAddress.Equals(imos.FSAddress));
                            // If no button of the key owns the row's address, the first button's
                            // position name is used.
                            int keyIndex = button == null ? 0 : button.ID - 1;
                            // When both names are non-blank, the row name is "Key: Pos" (for
                            // example "K1: On"). Otherwise the two are joined with no separator,
                            // so an empty position name gives just "K1".
                            imos.Name = !(!String.IsNullOrWhiteSpace(buttonKey.Buttons[keyIndex].NamePositionKey) &&
                                        !String.IsNullOrWhiteSpace(buttonKey.SectionButtonKeyName)) ?
                                    String.Format(CultureInfo.CurrentCulture, "{0}{1}", buttonKey.SectionButtonKeyName, buttonKey.Buttons[keyIndex].NamePositionKey) :
                                    String.Format(CultureInfo.CurrentCulture, "{0}: {1}", buttonKey.SectionButtonKeyName, buttonKey.Buttons[keyIndex].NamePositionKey);
                            
                        }
                    });
                });
            }
            else if (e.ColumnIndex == clmnInpOutPosition.Index)//ввод/вывод
            {
                // In/out edit: the checkbox cell value is cast to bool, and an unchanged value
                // returns before any command or matrix change.
                var newValue = (bool)val;
                var buttons = buttonKey.Buttons;
                if (buttons[buttonIndex].InpOutPosition.Equals(newValue)) return;
                // Enabling a position: if no button in the key has a first-turned state yet, the
                // newly enabled one becomes the radio choice.
                if (newValue)
                {
                    #region Ввод

                    ExecuteCommand(String.Format(Resources.ChangeESwitchECK_InpOutPosition, block.Name),
                        () =>
                        {
                            buttons[buttonIndex].InpOutPosition = true;
                            if (buttons.Any(x => x.GetStateFirstTurned)) return;
                            buttons[buttonIndex].StateFirstTurned = true;
                            buttonKey.PositionRadioButton = buttonIndex;
                        });

                    #endregion
                }
                else
                {
                    #region Вывод

                    var changeRadioButton = false;
                    // The Count is taken before the command clears this button, so "> 1" means at
                    // least one other position stays enabled.
                    if (buttons[buttonIndex].GetStateFirstTurned && // проверяем выбрана ли кнопка радио как начальное положение ключа
                        buttons.Count(x => x.InpOutPosition) > 1) // и есть ли выбранные кнопки перед выводом ключа
                    {
                        changeRadioButton = true;
                        var count = buttons.Count; //подсчитываем граничное условие
                        for (var i = 0; i < count; i++)
                        {
                            // Steps forward and wraps around. For example, with 4 buttons, edited
                            // index 3 and enabled indices {1, 3}, the first step goes to 0
                            // (disabled) and the second to 1 (enabled), so the radio moves to 1.
                            nextIndexButton = nextIndexButton >= count - 1 ? 0 : nextIndexButton + 1; // делаем шаг к выбору следующей кнопки
                            if (buttons[nextIndexButton].InpOutPosition)
                            {
                                break;
                            }
                        }
                    }

                    ExecuteCommand(String.Format(Resources.ChangeESwitchECK_InpOutPosition, block.Name),
                        () =>
                        {
                            // Disabling also drops this position's first-turned flag.
                            buttons[buttonIndex].InpOutPosition = buttons[buttonIndex].StateFirstTurned = newValue;
                            // If no position of the key is still enabled, every first-turned flag
                            // is cleared.
                            if (buttons.All(x => !x.InpOutPosition)) // если не удалось найти выбранную кнопку для радиобаттона, то сбрасываем его
                            buttons.Each(x => x.StateFirstTurned = false);
                            if (!changeRadioButton) return;
                            buttons[nextIndexButton].StateFirstTurned = true;  // переключаем радиобаттон на следующую кнопку
                            buttonKey.PositionRadioButton = nextIndexButton;
                        });
                    #endregion
                }

                // The matrix is updated after the command, whether it enabled or disabled the
                // position.
                if (newValue)
                {
                    #region Ввод

                    // The key's matrix block begins at the first row whose address starts with the
                    // eck prefix plus the console address.
                    var firstEckImos = Config2.Matrix.ImosList.FirstOrDefault(x => x.FSAddress.StartsWith(String.Format(CultureInfo.InvariantCulture, "{0}{1}", Features.ImosNameConsoleEck, block.ConsoleAddress), StringComparison.CurrentCulture));
                    // With no such row, the block starts right after the last non-CP signal row,
                    // or at 0 when no such row exists.
                    var firstEckImosIndex = firstEckImos == null ? Config2.Matrix.ImosList.LastOrDefault(x => !x.IsCPSignal)?.Index + 1 ?? 0 : firstEckImos.Index;
                    var numberPreviousIndexes = 0;
                    // Adds up the enabled positions in earlier sections and in earlier keys of
                    // this section, so the new row lands after them.
                    for (var i = 0; i < sectionIndex; i++) numberPreviousIndexes += block.Section[i].GetCountEnableButtons();
                    for (var i = 0; i < keysButtonIndex; i++) numberPreviousIndexes += block.Section[sectionIndex].ESwitchKeysButton[i].CountButtonsEnable;

                    var enableButtonCurrentSectionCount = buttons.Count(x => x.InpOutPosition);
                    var buttonCurrentId = buttons[buttonIndex].ID;
                    // Subtracting every enabled button whose ID is at least the edited button's ID
                    // leaves only the enabled buttons with smaller IDs. For example, with IDs 1–4
                    // all enabled and ID 3 being edited, 4 − 2 = 2.
                    enableButtonCurrentSectionCount += buttons.Where(x => x.InpOutPosition).Sum(item => item.ID >= buttonCurrentId ? -1 : 0);

                    // Insertion index: the block start, plus the enabled positions before this
                    // key, plus the enabled positions before this button in the key. For example,
                    // 10 + 5 + 2 = 17.
                    var lastBtnEckKeySignalIndex = firstEckImosIndex + numberPreviousIndexes + enableButtonCurrentSectionCount;
                    ((CZGComponent)Config2.Matrix).BegindEndBathchChangingAction(() =>
                                                    {
                                                        var imos = Config2.Matrix.InsertRow(lastBtnEckKeySignalIndex, false).Imos;
                                                        // The address ends with the 1-based position number:
                                                        // "<eck prefix><console>.<key name>.<position>".
                                                        imos.FSAddress = String.Format(CultureInfo.CurrentCulture, "{0}{1}.{2}.{3}", Features.ImosNameConsoleEck, block.ConsoleAddress, buttonKey.KeyName, buttonIndex + 1);
                                                        imos.Name = !(!String.IsNullOrWhiteSpace(buttons[buttonIndex].NamePositionKey) &&
                                                                    !String.IsNullOrWhiteSpace(buttonKey.SectionButtonKeyName)) ?
                                                                String.Format(CultureInfo.CurrentCulture, "{0}{1}", buttonKey.SectionButtonKeyName, buttons[buttonIndex].NamePositionKey) :
                                                                String.Format(CultureInfo.CurrentCulture, "{0}: {1}", buttonKey.SectionButtonKeyName, buttons[buttonIndex].NamePositionKey);
                                                        // The row's discrete signal wraps this button.
                                                        imos.DiscreteSignal = new CzgEckDigitalSignal(buttons[buttonIndex]);
                                                    });

                    #endregion
                }
                else
                {
                    #region Вывод

                    // Disabling removes the matrix row whose address equals the button's
                    // ImosAddress; when none matches, the handler returns before the grid refresh
                    // at its end.
                    var imos = Config2.Matrix.ImosList.FirstOrDefault(x => x.FSAddress.Equals(buttons[buttonIndex].ImosAddress));
                    if (imos == null) return;
                    Config2.Matrix.RemoveRow(imos);

                    #endregion
                }
            }
            else if (e.ColumnIndex == clmnNameKeyPosition.Index && //наименование положения ключа
                     !dtGrd[e.ColumnIndex, e.RowIndex].ReadOnly &&
                     !buttonKey.Buttons[buttonIndex].NamePositionKey.Equals((string)val))
            {
                var newValue = (string)val ?? String.Empty;
                ExecuteCommand(String.Format(Melrevio.CZGForms.Properties.Resources.ChangeESwitchECK_NamePositionKey, block.Name),
                    () =>
                    {
                        // The key name is passed along with the new position name.
                        buttonKey.Buttons[buttonIndex].ChangeNamePositionKey(newValue, buttonKey.SectionButtonKeyName);
                    });
            }
            else if (e.ColumnIndex == clmnChangeState.Index)//Изменение состояния  с запросом авторизации
            {
                // Change-state edit: this column holds a checkbox cell created by
                // UpdateDataGridCells, so the value casts to bool.
                var val1 = (bool)val;
                if (buttonKey.ChangeState == (bool)val) return;
                ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ChangeStateChange, () => { buttonKey.ChangeState = val1; });
            }

            // After any handled edit, the row count is recomputed and every cell is rewritten.
            // OnESwitchUpdate then notifies the block list of the change.
            var lst = Config2.LZGConfig.ESwitchKeyBlocksList.GroupedSections[block.LzgBlock.Id - 1].Where(x => x.SectionTypes != SectionTypes.KeysButton).ToList();
            dtGrdEck.RowCount = lst.Where(x => x.SectionTypes == SectionTypes.Key || x.SectionTypes == SectionTypes.KeyOff)
                                                    .Sum(x => x.NumberSectionsInGroup * x.NumberStatesInSection);
            UpdateDataGridCells(dtGrdEck, dtGrdEck_Buttons, block);
            Config2.BlockList.OnESwitchUpdate();
        }

        /// <summary>
        /// Turns a key-grid row into block.Section index, key index within the section, and button
        /// index within the key. Each Key/KeyOff group is one section spanning keys × states rows.
        /// For example, with groups [2 keys × 3 states, 1 × 4], row 4 gives (0, 1, 1) and row 7
        /// gives (1, 0, 1).
        /// </summary>
        private void GetCurrentPositionIndexDtGrd(int row, out int sectionIndex, out int keysButtonIndex, out int buttonIndex, out CzgESwitchKeysBlock block)
        {
            sectionIndex = 0; keysButtonIndex = 0; buttonIndex = 0;
            var eckList = Config2.BlockList.ESwitchKeysBlocksNotLcd;
            // The block is chosen by GetTabIndex here, and not by SelectedIndex + 1 as in
            // OnUpdatingView. When no block is found, all three indices stay 0.
            block = eckList?.Count == 1 ? eckList[0] : eckList?.FirstOrDefault(x => x.ConsoleAddress == GetTabIndex);
            if (block == null) return;
            var lst = Config2.LZGConfig.ESwitchKeyBlocksList.GroupedSections[block.LzgBlock.Id - 1].Where(x => (x.SectionTypes == SectionTypes.KeyOff || x.SectionTypes == SectionTypes.Key)).ToList();
            foreach (var item in lst)
            {
                var count = item.NumberStatesInSection * item.NumberSectionsInGroup;
                // Rows before this group are skipped, and sectionIndex moves on by one group.
                if (row >= count)
                {
                    row -= count;
                    sectionIndex++;
                }
                else
                {
                    if (row >= item.NumberStatesInSection)
                    {
                        // Within the group, whole keys are skipped by integer division; for
                        // example, row 4 with 3 states gives key 1 and leaves row 1.
                        keysButtonIndex = row / item.NumberStatesInSection;
                        row -= item.NumberStatesInSection * keysButtonIndex;
                    }
                    if (row < count)
                    {
                        break;
                    }
                }
            }
            // Whatever row offset remains is the button index; if the row lies past all groups,
            // sectionIndex ends up equal to the group count.
            buttonIndex = row;
        }

        /// <summary>
        /// Handles LED color clicks and radio clicks in the key grid; a click on any other column,
        /// or on a read-only cell, is ignored.
        /// </summary>
        private void dtGrdEck_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || !(sender is DataGridView) || ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ReadOnly ||
                e.ColumnIndex.NotIn(new[] { clmnLEDColor.Index, clmnFirstTimeState.Index}))
            {
                // A click on a read-only first-state cell cancels the edit, so the checkbox state
                // does not flip.
                if (e.ColumnIndex == clmnFirstTimeState.Index) dtGrdEck.CancelEdit();
                return;
            }

            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            var buttonKey = block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex];
            if (e.ColumnIndex == clmnLEDColor.Index)
            {
                var indexBmp = buttonKey.Buttons[buttonIndex].ColorLEDIndex;
                // Cycles 0→1→2→0 and writes the model directly, outside ExecuteCommand.
                indexBmp = indexBmp >= 2 ? 0 : indexBmp + 1;
                block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex].Buttons[buttonIndex].ColorLEDIndex = indexBmp;
                ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value = GetImgColorLed(indexBmp);
            }
            else if (e.ColumnIndex == clmnFirstTimeState.Index) /* кликнуть по радиобаттону */
            {
                /*
                 * DataGridViewCheckBoxCell вызывает проблемы с реализацией возможностей радиобаттона, поэтому для данного 
                 * столбца используеться класс DataGridViewPaintCheckBoxCell, в нашем случае отвечающий только за отрисовку.
                 * Поэтому при таком взаимодействии с ним приходиться указывать на ручной перевод состояния кнопки.
                */
                buttonKey.PositionRadioButton = buttonIndex;
                ((DataGridView)sender).Refresh();
            }
        }

        /// <summary>
        /// Cycles the LED color of a console button in the lower grid.
        /// </summary>
        private void dtGrdECK_Buttons_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != Column4.Index || 
                !(sender is DataGridView)) return;

            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            // clmnInpOutPosition.Index is 3, which in this grid is Column4, the LED cell.
            // UpdateDataGridCells makes that cell read-only for disabled buttons, so disabled
            // buttons keep their color.
            if ((block?.SectionButton == null) || ((DataGridView)sender)[clmnInpOutPosition.Index, e.RowIndex].ReadOnly) return;
            // Row i of the lower grid maps to key i of the first SectionButton list, and only its
            // first button is used.
            var colorIndex = block.SectionButton[0].ESwitchKeysButton[e.RowIndex].Buttons[0].ColorLEDIndex;
            colorIndex = colorIndex >= 2 ? 0 : colorIndex + 1;
            block.SectionButton[0].ESwitchKeysButton[e.RowIndex].Buttons[0].ColorLEDIndex = colorIndex;
            ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value = GetImgColorLed(colorIndex);
        }

        /// <summary>
        /// Draws each first-state cell as a radio button, checked when the position's
        /// StateFirstTurned is set.
        /// </summary>
        private void dtGrdEck_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex != clmnFirstTimeState.Index || e.RowIndex < 0) return;
            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            if (block == null) return;
            e.PaintBackground(e.ClipBounds, true);
            var rect = new System.Drawing.Rectangle { Width = 12, Height = 12 };
            // Centers the 12×12 glyph. For example, a cell 119 wide at X = 200 gives 200 + 53 =
            // 253.
            rect.X = e.CellBounds.X + (e.CellBounds.Width - rect.Width)/2;
            rect.Y = e.CellBounds.Y + (e.CellBounds.Height - rect.Height)/2;

            var buttonState = ButtonState.Normal;
            if (block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex].Buttons[buttonIndex].StateFirstTurned) // если кнопка включена для радиобаттона
                buttonState = ButtonState.Checked; //то включаем радиобаттон

            ControlPaint.DrawRadioButton(e.Graphics, rect, buttonState);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Focus);
            // Handled stops the grid from also painting its default checkbox.
            e.Handled = true;
        }

        /// <summary>
        /// Proceeds only for a paint-check cell in the first-state column whose cell at
        /// Column3.Index in this grid is editable; it then copies that cell's bool value into the
        /// position's StateFirstTurned.
        /// </summary>
        private void dtGrdECK_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != clmnFirstTimeState.Index || !(sender is DataGridView) || e.RowIndex < 0 ||
                !(dtGrdEck[e.ColumnIndex, e.RowIndex] is DataGridViewPaintCheckBoxCell) ||
                ((DataGridView)sender)[Column3.Index, e.RowIndex].ReadOnly) return;
            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            var buttonState = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value;
            block.Section[sectionIndex].ESwitchKeysButton[keysButtonIndex].Buttons[buttonIndex].StateFirstTurned = (bool)buttonState;
        }

        /// <summary>
        /// Applies a finished edit in the console-button grid. Only the block from the row mapping
        /// is used, and e.RowIndex directly selects the key in SectionButton[0].
        /// </summary>
        private void dtGrdECK_Buttons_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(sender is DataGridView)) return;
            int sectionIndex, keysButtonIndex, buttonIndex;
            CzgESwitchKeysBlock block;
            GetCurrentPositionIndexDtGrd(e.RowIndex, out sectionIndex, out keysButtonIndex, out buttonIndex, out block);
            // Rows without a matching key, or keys with no buttons, are ignored.
            if (block == null || block.SectionButton.Any() == false || e.RowIndex >= block.SectionButton[0].ESwitchKeysButton.Count || block.SectionButton[0].ESwitchKeysButton[e.RowIndex]?.Buttons.Any() != true) 
                return;

            var val = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value;
            // clmnName.Index is 1, which in this grid is Column2, the button name.
            if (e.ColumnIndex == clmnName.Index) //наименование ключа
            {
                Config2.BlockList.BegindEndBathchChangingAction(() =>
                {
                    var buttonKey = block.SectionButton[0].ESwitchKeysButton[e.RowIndex];
                    ExecuteCommand(String.Format(CultureInfo.CurrentCulture, Resources.ChangeESwitchECK_KeyName, block.Name),
                        () =>
                        {
                            buttonKey.ChangeSectionButtonKeyName((string)val ?? String.Empty);
                        }
                    );
                });
            }
            else if (e.ColumnIndex == Column3.Index) //ввод/вывод
            {
                var value = block.SectionButton[0].ESwitchKeysButton[e.RowIndex].Buttons[0].InpOutPosition;
                // Nothing is done unless the in/out checkbox actually changed.
                if (!value.Equals(val))
                {
                    if ((bool)val)//Ввод
                    {
                        ((DataGridView)sender)[Column2.Index, e.RowIndex].Style.BackColor = ((DataGridView)sender)[Column4.Index, e.RowIndex].Style.BackColor = Color.Empty;
                        ((DataGridView)sender)[Column2.Index, e.RowIndex].ReadOnly = ((DataGridView)sender)[Column4.Index, e.RowIndex].ReadOnly = false;
                        // Collects the keys that were already enabled; the edited key is not among
                        // them yet, because its flag is set by the command further down.
                        var eckKeyIndexs = block.SectionButton[0].ESwitchKeysButton.Where(x => x.Buttons[0].InpOutPosition).Select(x => x.SectionID).ToList();
                        var imos = Config2.Matrix.ImosList.FirstOrDefault(x => x.FSAddress.StartsWith(String.Format(CultureInfo.CurrentCulture, "{0}{1}.", Features.ImosNameConsoleEck, block.ConsoleAddress)));
                        var firstEckImosIndex = imos == null ? Config2.Matrix.ImosList.LastOrDefault(x => !x.IsCPSignal)?.Index + 1 ?? 0 : imos.Index;
                        // Starts after all of the block's enabled rows and steps back one row for
                        // each enabled key whose SectionID is greater than this row. For example,
                        // 20 + 6 + 3 − 1 = 28 with one later enabled key.
                        var lastBtnEckKeySignalIndex = firstEckImosIndex + block.GetButtonsNoTypeButtonEnableCount + block.GetButtonsTypeButtonEnableCount + eckKeyIndexs.Sum(id => e.RowIndex >= id ? 0 : -1);
                        Config2.BlockList.BegindEndBathchChangingAction(() =>
                                                       {
                                                           // The matrix row is inserted before the model flag
                                                           // is set, so the index above does not count this
                                                           // key.
                                                           var imosAdd = Config2.Matrix.InsertRow(lastBtnEckKeySignalIndex, false).Imos;
                                                           if (imosAdd == null) return;
                                                           var buttonKey = block.SectionButton[0].ESwitchKeysButton[e.RowIndex];
                                                           imosAdd.FSAddress = buttonKey.Buttons[0].ImosAddress;
                                                           imosAdd.Name = buttonKey.SectionButtonKeyName;
                                                           imosAdd.DiscreteSignal = new CzgEckDigitalSignal(buttonKey.Buttons.FirstOrDefault());
                                                       });
                    }
                    else//Вывод
                    {
                        var imos = Config2.Matrix.ImosList.FirstOrDefault(x => x.FSAddress.Equals(block.SectionButton[0].ESwitchKeysButton[e.RowIndex].Buttons[0].ImosAddress));
                        // If no matrix row has this button's address, the handler returns before
                        // the command, so the flag and the grid stay as they were.
                        if (imos == null) return;
                        Config2.Matrix.RemoveRow(imos);
                    }

                    ExecuteCommand(String.Format(CultureInfo.CurrentCulture, Resources.ChangeESwitchECK_KeyName, block.Name),
                        () =>
                        {
                            block.SectionButton[0].ESwitchKeysButton[e.RowIndex].Buttons[0].InpOutPosition = (bool)val;
                            // Each change also resets the key's radio position to 0.
                            block.SectionButton[0].ESwitchKeysButton[e.RowIndex].PositionRadioButton = 0;
                        });
                }
            }

            UpdateDataGridCells(dtGrdEck, dtGrdEck_Buttons, block);
            Config2.BlockList.OnESwitchUpdate();
        }

        /// <summary>
        /// Switching tabs rebuilds the view for the newly selected console.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnUpdatingView();
        }

        /// <summary>
        /// Rejects "_" in the key name and position name columns. CancelEdit restores the old text
        /// before the error message is shown.
        /// </summary>
        private void dtGrdEck_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.FormattedValue == null) return;
            if ((e.ColumnIndex == clmnName.Index || e.ColumnIndex == clmnNameKeyPosition.Index) && e.FormattedValue.ToString().Contains("_"))
            {
                dtGrdEck.CancelEdit();
                Melrevio.Common.Common.ShowError(String.Format(CultureInfo.CurrentCulture, Resources.ESwitchKeys_NotAdmissibleSymbol_0, "_"));
            }
        }

        /// <summary>
        /// Writes model values, read-only flags and back colors into both grids. RowCount must
        /// already have been set by the caller, because rows are only filled here.
        /// </summary>
        private void UpdateDataGridCells(DataGridView dtGrd1, DataGridView dtGrd2, CzgESwitchKeysBlock block)
        {
            dtGrd1.ClearSelection();
            dtGrd2.ClearSelection();
            var currentRow = 0;

            // The button group box is shown only when the block has button sections.
            groupBox2.Visible = block.SectionButton.Any();
            if (groupBox2.Visible)
            {
                foreach (ESwitchSectionList button in block.SectionButton)
                {
                    var names = button.GroupedSectionsNameList.ToList();
                    // Every list in SectionButton writes into the same rows, starting at row 0.
                    for (var i = 0; i < dtGrd2.Rows.Count; i++)
                    {
                        dtGrd2[Column1.Index, i].Value = names[i].KeyName;
                        dtGrd2[Column2.Index, i].Value = button.ESwitchKeysButton[i].SectionButtonKeyName;
                        dtGrd2[Column3.Index, i].Value = button.ESwitchKeysButton[i].Buttons[0].InpOutPosition;
                        dtGrd2[Column4.Index, i].Value = GetImgColorLed(button.ESwitchKeysButton[i].Buttons[0].ColorLEDIndex);
                        // Disabled buttons get the control color and locked name and LED cells.
                        dtGrd2[Column2.Index, i].Style.BackColor = dtGrd2[Column4.Index, i].Style.BackColor = button.ESwitchKeysButton[i].Buttons[0].InpOutPosition ? Color.Empty : SystemColors.Control;
                        dtGrd2[Column2.Index, i].ReadOnly = dtGrd2[Column4.Index, i].ReadOnly = !button.ESwitchKeysButton[i].Buttons[0].InpOutPosition;
                    }
                }
            }
            foreach (ESwitchSectionList section in block.Section)
            {
                foreach (ESwitchKeysButtons button in section.ESwitchKeysButton)
                {
                    // Stops writing once all rows are used, so a grid sized smaller than the model
                    // does not overflow.
                    if (dtGrd1.RowCount == currentRow)
                        break;

                    var cellNumb = (DataGridViewTextBoxCellEx)dtGrd1[clmnNumb.Index, currentRow];
                    var cellName = (DataGridViewTextBoxCellEx)dtGrd1[clmnName.Index, currentRow];
                    var buttonCount = button.Buttons.Count;
                    // The number and name cells span all positions of the key.
                    cellNumb.RowSpan = cellName.RowSpan = buttonCount;

                    dtGrd1[clmnNumb.Index, currentRow].Value = button.KeyName;
                    dtGrd1[clmnName.Index, currentRow].Value = button.SectionButtonKeyName;
                    // The change-state cell is swapped for a real checkbox only once, while it is
                    // still the text cell from the column. For keys with more than one position,
                    // the next row's cell spans the remaining rows and is blank and locked.
                    if (!(dtGrd1[clmnChangeState.Index, currentRow] is DataGridViewCheckBoxCell))
                    {
                        dtGrd1[clmnChangeState.Index, currentRow].Dispose();
                        dtGrd1[clmnChangeState.Index, currentRow] = new DataGridViewCheckBoxCell { Value = button.ChangeState };

                        var cellOther = dtGrd1[clmnChangeState.Index, currentRow + (buttonCount > 1 ? 1 : 0)] as DataGridViewTextBoxCellEx;
                        if (cellOther != null)
                        {
                            cellOther.RowSpan = buttonCount - 1;
                            cellOther.Value = String.Empty;
                            cellOther.ReadOnly = true;
                        }
                    }

                    for (var i = 0; i < button.Buttons.Count; i++)
                    {
                        cellNumb = (DataGridViewTextBoxCellEx)dtGrd1[clmnNumb.Index, currentRow];
                        cellName = (DataGridViewTextBoxCellEx)dtGrd1[clmnName.Index, currentRow];
                        cellNumb.BottomBoldLine = cellName.BottomBoldLine = true;
                        cellNumb.WidthBoldLine = cellName.WidthBoldLine = 4;
                        // Only Key sections get the paint-only cell, so the radio is drawn just
                        // for them; KeyOff sections keep the default cell.
                        if (section.SectionTypes == SectionTypes.Key)
                        {
                            dtGrd1.Rows[currentRow].Cells[clmnFirstTimeState.Index].Dispose();
                            dtGrd1.Rows[currentRow].Cells[clmnFirstTimeState.Index] = new DataGridViewPaintCheckBoxCell();
                        }
                        dtGrd1[clmnECKPosition.Index, currentRow].Value = i + 1;
                        dtGrd1[clmnInpOutPosition.Index, currentRow].Value = button.Buttons[i].InpOutPosition;
                        dtGrd1[clmnNameKeyPosition.Index, currentRow].Value = button.Buttons[i].NamePositionKey;
                        // A position shows as first-turned only while it is also enabled.
                        dtGrd1[clmnFirstTimeState.Index, currentRow].Value = button.Buttons[i].StateFirstTurned && button.Buttons[i].InpOutPosition;
                        dtGrd1[clmnLEDColor.Index, currentRow].Value = GetImgColorLed(button.Buttons[i].ColorLEDIndex);

                        // A disabled position gets grey, locked name, LED and first-state cells.
                        var color = dtGrd1[clmnNameKeyPosition.Index, currentRow].Style.BackColor = dtGrd1[clmnLEDColor.Index, currentRow].Style.BackColor = dtGrd1[clmnFirstTimeState.Index, currentRow].Style.BackColor = button.Buttons[i].InpOutPosition ? Color.Empty : SystemColors.Control;
                        dtGrd1[clmnNameKeyPosition.Index, currentRow].ReadOnly = dtGrd1[clmnLEDColor.Index, currentRow].ReadOnly = dtGrd1[clmnFirstTimeState.Index, currentRow].ReadOnly = !button.Buttons[i].InpOutPosition;
                        // The key name stays locked until at least one position of the key is
                        // enabled.
                        dtGrd1[clmnName.Index, currentRow].ReadOnly = button.CountButtonsEnable == 0;
                        dtGrd1[clmnName.Index, currentRow++].Style.BackColor = button.CountButtonsEnable == 0 ? SystemColors.Control : Color.Empty;
                    }
                }
            }
        }

        private void dtGrdEck_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
        }

        /// <summary>
        /// Draws a 3-pixel grey line across the full column width at the top of each row whose
        /// number cell spans more than one row, that is, the first row of a multi-position key. Row
        /// 0 is skipped.
        /// </summary>
        private void dtGrdEck_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var dtGrd = sender as DataGridView;
            var cella = (dtGrd?[clmnNumb.Index, e.RowIndex] as DataGridViewTextBoxCellEx)?.RowSpan ?? 0; // получаем количество объединённых строк
            if (e.RowIndex > 0 && cella > 1)
            {
                int widt = 0;
                foreach (var item in dtGrd.Columns)
                    widt += (item as DataGridViewColumn)?.Width ?? 0;
                e.Graphics.DrawLine(new Pen(Color.Gray, 3), 1, e.RowBounds.Y, widt, e.RowBounds.Y); // рисуем расщирённую линию
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a tab strip at the top, the key grid filling the middle, and the
        /// console-button grid docked at the bottom, with thin panels between them. All cell event
        /// handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            this.groupBox1 = new GroupBox();
            this.dtGrdEck = new DataGridView();
            this.clmnNumb = new DataGridViewTextBoxColumnEx();
            this.clmnName = new DataGridViewTextBoxColumnEx();
            this.clmnECKPosition = new DataGridViewTextBoxColumn();
            this.clmnInpOutPosition = new DataGridViewCheckBoxColumn();
            this.clmnNameKeyPosition = new DataGridViewTextBoxColumn();
            this.clmnFirstTimeState = new DataGridViewCheckBoxColumn();
            this.clmnLEDColor = new DataGridViewImageColumn();
            this.clmnChangeState = new DataGridViewTextBoxColumnEx();
            this.groupBox2 = new GroupBox();
            this.dtGrdEck_Buttons = new DataGridView();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn6 = new DataGridViewCheckBoxColumn();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewCheckBoxColumn();
            this.Column4 = new DataGridViewImageColumn();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.dtGrdEck)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.dtGrdEck_Buttons)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtGrdEck);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(942, 314);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Электронные ключи управления";
            // 
            // dtGrdEck
            // 
            this.dtGrdEck.AllowUserToAddRows = false;
            this.dtGrdEck.AllowUserToDeleteRows = false;
            this.dtGrdEck.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dtGrdEck.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dtGrdEck.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdEck.Columns.AddRange(new DataGridViewColumn[] {
            this.clmnNumb,
            this.clmnName,
            this.clmnECKPosition,
            this.clmnInpOutPosition,
            this.clmnNameKeyPosition,
            this.clmnFirstTimeState,
            this.clmnLEDColor,
            this.clmnChangeState});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dtGrdEck.DefaultCellStyle = dataGridViewCellStyle2;
            this.dtGrdEck.Dock = DockStyle.Fill;
            this.dtGrdEck.Location = new Point(3, 16);
            this.dtGrdEck.MultiSelect = false;
            this.dtGrdEck.Name = "dtGrdEck";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dtGrdEck.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dtGrdEck.RowHeadersVisible = false;
            this.dtGrdEck.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dtGrdEck.Size = new Size(936, 295);
            this.dtGrdEck.TabIndex = 1;
            this.dtGrdEck.CellClick += new DataGridViewCellEventHandler(this.dtGrdECK_CellClick);
            this.dtGrdEck.CellContentClick += new DataGridViewCellEventHandler(this.dtGrdEck_CellContentClick);
            this.dtGrdEck.CellEndEdit += new DataGridViewCellEventHandler(this.dtGrdECK_CellEndEdit);
            this.dtGrdEck.CellPainting += new DataGridViewCellPaintingEventHandler(this.dtGrdEck_CellPainting);
            this.dtGrdEck.CellValidating += new DataGridViewCellValidatingEventHandler(this.dtGrdEck_CellValidating);
            this.dtGrdEck.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dtGrdEck_RowPostPaint);
            this.dtGrdEck.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.dtGrdEck_RowPrePaint);
            // 
            // clmnNumb
            // 
            this.clmnNumb.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            this.clmnNumb.DefaultCellStyle = dataGridViewCellStyle4;
            this.clmnNumb.FillWeight = 50F;
            this.clmnNumb.Frozen = true;
            this.clmnNumb.HeaderText = "№";
            this.clmnNumb.Name = "clmnNumb";
            this.clmnNumb.ReadOnly = true;
            this.clmnNumb.Resizable = DataGridViewTriState.False;
            this.clmnNumb.Width = 50;
            // 
            // clmnName
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.clmnName.DefaultCellStyle = dataGridViewCellStyle5;
            this.clmnName.HeaderText = "Наименование ключа";
            this.clmnName.Name = "clmnName";
            this.clmnName.Resizable = DataGridViewTriState.True;
            this.clmnName.ToolTipText = "Символ \"_\" недопустим в названии";
            this.clmnName.Width = 111;
            // 
            // clmnECKPosition
            // 
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = SystemColors.Control;
            this.clmnECKPosition.DefaultCellStyle = dataGridViewCellStyle6;
            this.clmnECKPosition.HeaderText = "Положение ЭКУ";
            this.clmnECKPosition.Name = "clmnECKPosition";
            this.clmnECKPosition.ReadOnly = true;
            this.clmnECKPosition.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.clmnECKPosition.Width = 86;
            // 
            // clmnInpOutPosition
            // 
            this.clmnInpOutPosition.HeaderText = "Ввод/вывод положения";
            this.clmnInpOutPosition.Name = "clmnInpOutPosition";
            this.clmnInpOutPosition.Resizable = DataGridViewTriState.True;
            this.clmnInpOutPosition.Width = 121;
            // 
            // clmnNameKeyPosition
            // 
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.clmnNameKeyPosition.DefaultCellStyle = dataGridViewCellStyle7;
            this.clmnNameKeyPosition.HeaderText = "Наименование положения ключа";
            this.clmnNameKeyPosition.MaxInputLength = 30;
            this.clmnNameKeyPosition.Name = "clmnNameKeyPosition";
            this.clmnNameKeyPosition.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.clmnNameKeyPosition.ToolTipText = "Символ \"_\" недопустим в названии";
            this.clmnNameKeyPosition.Width = 136;
            // 
            // clmnFirstTimeState
            // 
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.NullValue = false;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.True;
            this.clmnFirstTimeState.DefaultCellStyle = dataGridViewCellStyle8;
            this.clmnFirstTimeState.HeaderText = "Состояние при первом включении";
            this.clmnFirstTimeState.Name = "clmnFirstTimeState";
            this.clmnFirstTimeState.Resizable = DataGridViewTriState.True;
            this.clmnFirstTimeState.Width = 119;
            // 
            // clmnLEDColor
            // 
            this.clmnLEDColor.HeaderText = "Цвет светодиода";
            this.clmnLEDColor.Name = "clmnLEDColor";
            this.clmnLEDColor.ReadOnly = true;
            this.clmnLEDColor.Width = 90;
            // 
            // clmnChangeState
            // 
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.clmnChangeState.DefaultCellStyle = dataGridViewCellStyle9;
            this.clmnChangeState.HeaderText = "Изменение сост. с запросом авторизации";
            this.clmnChangeState.Name = "clmnChangeState";
            this.clmnChangeState.Resizable = DataGridViewTriState.True;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dtGrdEck_Buttons);
            this.groupBox2.Dock = DockStyle.Bottom;
            this.groupBox2.Location = new Point(0, 340);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(942, 147);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Кнопки пульта ЭКУ";
            // 
            // dtGrdEck_Buttons
            // 
            this.dtGrdEck_Buttons.AllowUserToAddRows = false;
            this.dtGrdEck_Buttons.AllowUserToDeleteRows = false;
            this.dtGrdEck_Buttons.AllowUserToResizeRows = false;
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = SystemColors.Control;
            dataGridViewCellStyle10.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle10.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = DataGridViewTriState.True;
            this.dtGrdEck_Buttons.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dtGrdEck_Buttons.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdEck_Buttons.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4});
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = SystemColors.Window;
            dataGridViewCellStyle11.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle11.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = DataGridViewTriState.False;
            this.dtGrdEck_Buttons.DefaultCellStyle = dataGridViewCellStyle11;
            this.dtGrdEck_Buttons.Dock = DockStyle.Fill;
            this.dtGrdEck_Buttons.Location = new Point(3, 16);
            this.dtGrdEck_Buttons.MultiSelect = false;
            this.dtGrdEck_Buttons.Name = "dtGrdEck_Buttons";
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = SystemColors.Control;
            dataGridViewCellStyle12.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle12.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = DataGridViewTriState.True;
            this.dtGrdEck_Buttons.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.dtGrdEck_Buttons.RowHeadersVisible = false;
            this.dtGrdEck_Buttons.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dtGrdEck_Buttons.Size = new Size(936, 128);
            this.dtGrdEck_Buttons.TabIndex = 0;
            this.dtGrdEck_Buttons.CellContentClick += new DataGridViewCellEventHandler(this.dtGrdECK_Buttons_CellContentClick);
            this.dtGrdEck_Buttons.CellEndEdit += new DataGridViewCellEventHandler(this.dtGrdECK_Buttons_CellEndEdit);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = DockStyle.Top;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(942, 21);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(934, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Пульт ЭКУ №1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle13.BackColor = SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewTextBoxColumn1.FillWeight = 25F;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "№";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 25;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "Ввод/вывод положения";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.Width = 150;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Наименование ключа";
            this.dataGridViewTextBoxColumn2.MaxInputLength = 30;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 149;
            // 
            // dataGridViewCheckBoxColumn2
            // 
            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.NullValue = false;
            dataGridViewCellStyle14.WrapMode = DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn2.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewCheckBoxColumn2.HeaderText = "Ввод/вывод положения";
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            this.dataGridViewCheckBoxColumn2.Resizable = DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn2.Width = 150;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle15.WrapMode = DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridViewTextBoxColumn3.HeaderText = "Положение ЭКУ";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 149;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle16.BackColor = SystemColors.Control;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle16;
            this.dataGridViewTextBoxColumn4.HeaderText = "Ввод/вывод положения";
            this.dataGridViewTextBoxColumn4.MaxInputLength = 30;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle17.BackColor = SystemColors.Control;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle17;
            this.dataGridViewTextBoxColumn5.HeaderText = "Наименование положения ключа";
            this.dataGridViewTextBoxColumn5.MaxInputLength = 30;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.HeaderText = "Состояние при первом включении";
            this.dataGridViewTextBoxColumn6.MaxInputLength = 30;
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn6.Width = 149;
            // 
            // dataGridViewCheckBoxColumn6
            // 
            this.dataGridViewCheckBoxColumn6.HeaderText = "Ввод/вывод кнопки";
            this.dataGridViewCheckBoxColumn6.Name = "dataGridViewCheckBoxColumn6";
            this.dataGridViewCheckBoxColumn6.Width = 120;
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 21);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(942, 5);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 335);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(942, 5);
            this.panel2.TabIndex = 3;
            // 
            // Column1
            // 
            dataGridViewCellStyle18.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = SystemColors.Control;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle18;
            this.Column1.Frozen = true;
            this.Column1.HeaderText = "№";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = DataGridViewTriState.False;
            this.Column1.Width = 50;
            // 
            // Column2
            // 
            dataGridViewCellStyle19.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle19;
            this.Column2.HeaderText = "Наименование кнопки";
            this.Column2.MaxInputLength = 30;
            this.Column2.Name = "Column2";
            this.Column2.ToolTipText = "Символ \"_\" недопустим в названии";
            this.Column2.Width = 111;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Ввод/вывод кнопки";
            this.Column3.Name = "Column3";
            this.Column3.Width = 86;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Цвет светодиода";
            this.Column4.Name = "Column4";
            this.Column4.Width = 121;
            // 
            // ESwitchKeysForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(942, 487);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.tabControl1);
            this.Name = "ESwitchKeysForm";
            this.groupBox1.ResumeLayout(false);
            ((ISupportInitialize)(this.dtGrdEck)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((ISupportInitialize)(this.dtGrdEck_Buttons)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private GroupBox groupBox1;
        /// <summary>
        /// The key grid, with one row per key position; its column order fixes the indices 0–7 that
        /// the handlers compare against.
        /// </summary>
        private DataGridView dtGrdEck;
        private GroupBox groupBox2;
        /// <summary>
        /// The console-button grid, with one row per button key; Column1 to Column4 occupy indices
        /// 0–3.
        /// </summary>
        private DataGridView dtGrdEck_Buttons;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        /// <summary>
        /// Tab pages are added and removed at run time by OnUpdatingView, so the designer's single
        /// page is only a starting point.
        /// </summary>
        private TabControl tabControl1;
        private TabPage tabPage1;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn6;
        private Panel panel1;
        private Panel panel2;
        private DataGridViewTextBoxColumnEx clmnNumb;
        private DataGridViewTextBoxColumnEx clmnName;
        private DataGridViewTextBoxColumn clmnECKPosition;
        private DataGridViewCheckBoxColumn clmnInpOutPosition;
        private DataGridViewTextBoxColumn clmnNameKeyPosition;
        /// <summary>
        /// Declared as a checkbox column, but for Key sections UpdateDataGridCells replaces its
        /// cells with paint-only cells.
        /// </summary>
        private DataGridViewCheckBoxColumn clmnFirstTimeState;
        private DataGridViewImageColumn clmnLEDColor;
        /// <summary>
        /// Declared as a text column; UpdateDataGridCells replaces the first cell of each key with
        /// a checkbox cell.
        /// </summary>
        private DataGridViewTextBoxColumnEx clmnChangeState;
        /// <summary>
        /// Console-button grid columns: button number, button name, in/out checkbox, and LED image.
        /// </summary>
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewCheckBoxColumn Column3;
        private DataGridViewImageColumn Column4;

        #endregion

    }
}
