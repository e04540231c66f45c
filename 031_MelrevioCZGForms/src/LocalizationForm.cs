/*
 * Lets the user edit the Russian, English and Spanish texts of a configuration's localizable
 * parameters in a grid. The constructor builds a tree whose nodes carry a configuration object or
 * list in their Tag. Selecting a node fills currentParams with the matching ILocalizable items and
 * copies their three texts into the grid, one row per item in the same order. Editing a cell
 * writes the text back into the item at that row index, then rebuilds the grid by re-running the
 * selection handler. Copy stores the selected cells in a static buffer, and paste lays them out
 * from the current cell through the same edit path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.Common;
using LogicEditor.Graph.LogicElements;
using Resources = Melrevio.CZGForms.Properties.Resources;
using CzgDigitalBlock = Melrevio.CZGLib.CZG2.Blocks.CzgDigitalBlock;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Представление для локализации
    /// </summary>
    public class LocalizationForm : Form
    {
        /// <summary>
        /// Static, so copied cells outlive this form instance and can be pasted into another one.
        /// It stays null until the first copy, which keeps Paste disabled in the context menu.
        /// </summary>
        private static List<BufferStruct> _buffer;

        /// <summary>
        /// Header text of the index column for the numbered layouts: additional information,
        /// manufacturer information and every generic list.
        /// </summary>
        private const string Number = "№";

        /// <summary>
        /// Row i of the grid always shows currentParams[i]. The edit and paste handlers index this
        /// list by grid row, so it must be filled in the same order as the rows.
        /// </summary>
        private readonly List<ILocalizable> currentParams = new List<ILocalizable>(); //параметры, отобр. сейчас

        /// <summary>
        /// Source of every tree node's Tag and of the rows built for the fixed customer layouts.
        /// </summary>
        readonly CzgConfig2 _config;
        /// <summary>
        /// When true, customer data gets its own subtree, and a CZGClient node uses the fixed
        /// four-row layout instead of the generic list.
        /// </summary>
        readonly bool _is4511Version;
        /// <summary>
        /// Only the AllSignals license unlocks the license-gated customer rows and adds the
        /// registrator journal node.
        /// </summary>
        readonly bool _isAllVersion;

        private IContainer components = null;
        private SplitContainer splitContainer1;
        private TreeView treeViewLocalizibleItems;
        private DataGridView dataGridViewLocilizebleStrings;
        private DataGridViewTextBoxColumn indexClmn;
        private DataGridViewTextBoxColumn rusNameClmn;
        private DataGridViewTextBoxColumn enNameClmn;
        private DataGridViewTextBoxColumn esNameClmn;
        private ContextMenuStrip cmCopyPaste;
        private ToolStripMenuItem tsCopy;
        private ToolStripMenuItem tsPaste;
        private Label labelEmpty;

        public LocalizationForm(CzgConfig2 config2, LogicEditor.MainLogicScheme logicScheme, CzgGeneratorLicense License)
        {
            // Must run first: LoadTree and the header style below use controls created here.
            InitializeComponent();
            _config = config2;
            _is4511Version = config2.Is4511Not5000;
            // Compares the license value against AllSignals only. Any other license value leaves
            // the form in its restricted mode.
            _isAllVersion = License == CzgGeneratorLicense.AllSignals;
            // Fills the tree only. The grid stays empty until the user selects a node.
            LoadTree(_config, logicScheme);

            // Applied after InitializeComponent so it overrides the designer header style.
            dataGridViewLocilizebleStrings.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }
        #region Подготовка дерева

        /// <summary>
        /// Создать дерево
        /// </summary>
        private void LoadTree(CzgConfig2 config2, LogicEditor.MainLogicScheme logicScheme)
        {
            // Each top-level node is added only when its source collection has items, so empty
            // categories never appear. Under Blocks, only CzgDigitalBlock entries get child nodes,
            // and other block types are skipped.
            if (config2.BlockList.Any())
            {
                var blocksNode = new TreeNode(Resources.LocalizationForm_LoadTree_Блоки);

                foreach (var digitalBlocks in
                config2.BlockList.OfType<CzgDigitalBlock>())
                {
                    // The Tag holds the block itself, and the selection handler picks its branch
                    // from the Tag's runtime type. The node text joins the block name with its
                    // LzgBlock name.
                    blocksNode.Nodes.Add(digitalBlocks.Name + " " + digitalBlocks.LzgBlock.Name).Tag = digitalBlocks;
                }
                treeViewLocalizibleItems.Nodes.Add(blocksNode);
            }

            if (_is4511Version)
            {
                // The order of these four children matters. The selection handler passes
                // e.Node.Index to SetLocilizebleHeaders, so client, terminal info, additional and
                // manufacturer information must stay at positions 0, 1, 2 and 3.
                var customerNode = new TreeNode(Resources.LocalizationForm_LoadTree_Заказчик);
                customerNode.Nodes.Add(Resources.LocalizationForm_LoadTree_Клиент).Tag = config2.Client;
                // The Tag is the resource string itself. The selection handler recognizes this
                // node by comparing Tag.ToString() with the same resource.
                customerNode.Nodes.Add(Resources.LocalizationForm_LoadTree_TerminalInfo).Tag = Resources.LocalizationForm_LoadTree_TerminalInfo;
                customerNode.Nodes.Add(Resources.AdditionalInfo).Tag = config2.AdditionalInformationList;
                customerNode.Nodes.Add(Resources.ManufacterInfo).Tag = config2.ManufacterInformationList;
                treeViewLocalizibleItems.Nodes.Add(customerNode);
            }


            if (config2.ChainList.Any())
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Цепи).Tag = config2.ChainList;
            if (config2.AnalogInputs.Any())
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Аналоговые_входы).Tag =
                config2.AnalogInputs;

            // Without the customer subtree, the client is a plain top-level node and goes through
            // the generic CZGClient branch.
            if (!_is4511Version)
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Клиент).Tag = config2.Client;

            if (config2.SwitchList.Any())
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Переключатели).Tag = config2.SwitchList;
            if (config2.CalculatedMeasuringList.Any())
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Вычисляемые_величины).Tag =
                config2.CalculatedMeasuringList;
            if (config2.ProtectGroupList.Any())
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Группы_защит).Tag = config2.ProtectGroupList;
            if (config2.ProtectList.Any())
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Защиты).Tag = config2.ProtectList;
            if (config2.LogicElements.Any())
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Логические_элементы_ФП).Tag = config2.LogicElements;
            if (config2.LogicElementsCP.Any())
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Логические_элементы_КП).Tag = config2.LogicElementsCP;
            if (config2.Matrix.Any())
                treeViewLocalizibleItems.Nodes.Add(Resources.LocalizationForm_LoadTree_Дискретные_входы).Tag = config2.Matrix;

            // The journal node needs both the registrator journal enabled in the configuration and
            // the AllSignals license.
            if (_config.IsRegJournalEnabled() && _isAllVersion)
                treeViewLocalizibleItems.Nodes.Add(Resources.RegistratorParameters).Tag = config2.RegistratorParameters.JournalItems;
        }


        #endregion

        /// <summary>
        /// Установка режима редактирования в зависимости от конкретного случая
        /// </summary>
        /// <param name="level">
        /// Уровень выбранного элемента: 
        /// 0 - сведения о заказчике; 
        /// 1 - шкаф и терминал; 
        /// 2 - дополнительная информация;
        /// 3 - сведения о производителе
        /// </param>
        private void SetLocilizebleHeaders(int level)
        {
            //Блокирование/разблокирвоание отображения для случая 4511 или 5000
            dataGridViewLocilizebleStrings.ReadOnly = !(_isAllVersion || level == 0 || level == 2);
            // The default back color depends on the license only, not on the level, so levels 0
            // and 2 look grey without AllSignals until per-row styles below repaint them.
            dataGridViewLocilizebleStrings.DefaultCellStyle.BackColor = _isAllVersion ? Color.White : Features.ReadOnlyCellBackColor;


            // Dropping all rows first discards the per-row ReadOnly flags and styles of the
            // previous selection before the new rows are created.
            dataGridViewLocilizebleStrings.RowCount = 0;
            // Levels 0 and 1 keep an empty index header, and levels 2 and 3 set it to the number
            // sign.
            indexClmn.HeaderText = string.Empty;

            switch (level)
            {
                #region level 0
                // Four fixed rows, labeled in the index column. Their params are appended only
                // when Client exists. Otherwise currentParams stays empty, and the selection
                // handler later sets RowCount to 0.
                case 0:
                    dataGridViewLocilizebleStrings.RowCount = 4;
                    dataGridViewLocilizebleStrings.Visible = true;


                    dataGridViewLocilizebleStrings[indexClmn.Index, 0].Value = Resources.TerritoryEnSystem;
                    dataGridViewLocilizebleStrings[indexClmn.Index, 1].Value = Resources.SubElEnIndustry;
                    dataGridViewLocilizebleStrings[indexClmn.Index, 2].Value = Resources.NameDelivery;
                    dataGridViewLocilizebleStrings[indexClmn.Index, 3].Value = Resources.ControlledFacility;

                    if (_config.Client != null)
                    {
                        currentParams.Add(_config.Client.TerEnSystem_Param);
                        currentParams.Add(_config.Client.SubElEnIndustry_Param);
                        currentParams.Add(_config.Client.DeliveryName_Param);
                        currentParams.Add(_config.Client.ProtectObject_Param);
                    }

                    // The first two rows are editable only with AllSignals. The last two are
                    // always editable, which matches the grid-level ReadOnly that is false for
                    // level 0.
                    dataGridViewLocilizebleStrings.Rows[0].ReadOnly = dataGridViewLocilizebleStrings.Rows[1].ReadOnly = !_isAllVersion;
                    dataGridViewLocilizebleStrings.Rows[0].DefaultCellStyle.BackColor =
                        dataGridViewLocilizebleStrings.Rows[1].DefaultCellStyle.BackColor = _isAllVersion ? Color.White : Features.ReadOnlyCellBackColor;

                    dataGridViewLocilizebleStrings.Rows[2].ReadOnly =
                        dataGridViewLocilizebleStrings.Rows[3].ReadOnly = false;
                    dataGridViewLocilizebleStrings.Rows[2].DefaultCellStyle.BackColor =
                    dataGridViewLocilizebleStrings.Rows[3].DefaultCellStyle.BackColor = Color.White;

                    dataGridViewLocilizebleStrings.Columns[indexClmn.Index].Width = 185;
                    break;
                #endregion
                #region level 1
                // No per-row flags here. The grid-level ReadOnly set above is true unless
                // AllSignals, so without that license both rows are locked.
                case 1:
                    dataGridViewLocilizebleStrings.RowCount = 2;

                    dataGridViewLocilizebleStrings[indexClmn.Index, 0].Value = Melrevio.CZGLib.Properties.Resources.CzgConfig2_GetClientReport_Cabinet;
                    dataGridViewLocilizebleStrings[indexClmn.Index, 1].Value = Melrevio.CZGLib.Properties.Resources.CzgConfig2_GetClientReport_Terminal;

                    if (_config.Client != null)
                    {
                        currentParams.Add(_config.Client.CubicleName_Param);
                        currentParams.Add(_config.Client.Name_Param);
                    }
                    dataGridViewLocilizebleStrings.Columns[indexClmn.Index].Width = 150;
                    break;
                #endregion
                #region level 2
                case 2:
                    indexClmn.HeaderText = Number;
                    var count = _config.AdditionalInformationList.Count;
                    // Two rows per entry: the even row 2*i holds the parameter name and the odd
                    // row 2*i+1 its value. Example: 3 entries give 6 rows, and entry index 1 uses
                    // rows 2 and 3.
                    dataGridViewLocilizebleStrings.RowCount = 2 * count;
                    // Per-cell length limits: 33 characters on name rows, 34 on value rows, in all
                    // three language columns. They are set after the rows exist, so they replace
                    // the column-wide limit reset by the selection handler.
                    const int maxInputLength = 33;
                    const int maxInputLengthSec = 34;

                    for (int i = 0; i < count; i++)
                    {
                        var id = 2 * i;
                        var ai = _config.AdditionalInformationList[i];

                        // An entry whose parameter text matches the config-revision or
                        // hardware-revision resource gets a name row that is always locked. Its
                        // value row is locked only without AllSignals.
                        var readOnly = ai.Parameter.In(Resources.ConfigRevisionText, Resources.HardwareRevisionText);

                        dataGridViewLocilizebleStrings.Rows[id].ReadOnly = readOnly;
                        dataGridViewLocilizebleStrings.Rows[id].DefaultCellStyle.BackColor = readOnly ? Features.ReadOnlyCellBackColor : Color.White;

                        dataGridViewLocilizebleStrings.Rows[id + 1].ReadOnly = readOnly && !_isAllVersion;
                        dataGridViewLocilizebleStrings.Rows[id + 1].DefaultCellStyle.BackColor = readOnly && !_isAllVersion ? Features.ReadOnlyCellBackColor : Color.White;

                        dataGridViewLocilizebleStrings[indexClmn.Index, id].Value =
                            (i + 1) + ": " + Melrevio.CzgServices.Properties.Resources.DifferenceSettingsView_Parameter;

                            dataGridViewLocilizebleStrings[indexClmn.Index, id + 1].Value =
                            (i + 1) + ": " + Melrevio.Common.Properties.Resources.Melrevio_ARM_RegReportEventValue;
                        ((DataGridViewTextBoxCell)dataGridViewLocilizebleStrings[rusNameClmn.Index, id]).MaxInputLength =
                            ((DataGridViewTextBoxCell)dataGridViewLocilizebleStrings[enNameClmn.Index, id]).MaxInputLength =
                                ((DataGridViewTextBoxCell)dataGridViewLocilizebleStrings[esNameClmn.Index, id]).MaxInputLength = maxInputLength;
                        ((DataGridViewTextBoxCell)dataGridViewLocilizebleStrings[rusNameClmn.Index, id + 1]).MaxInputLength =
                            ((DataGridViewTextBoxCell)dataGridViewLocilizebleStrings[enNameClmn.Index, id + 1]).MaxInputLength =
                                ((DataGridViewTextBoxCell)dataGridViewLocilizebleStrings[esNameClmn.Index, id + 1]).MaxInputLength = maxInputLengthSec;

                        // Appended in the same name-then-value order as the rows, keeping row i
                        // mapped to currentParams[i].
                        currentParams.Add(ai.Parameter_Param);
                        currentParams.Add(ai.ParameterValue_Param);
                    }

                    dataGridViewLocilizebleStrings.Columns[indexClmn.Index].Width = 75;
                    break;
                #endregion
                #region level 3
                // One row per manufacturer entry, numbered from 1. The grid-level ReadOnly above
                // is true here unless AllSignals, since level 3 is neither 0 nor 2.
                case 3:
                    indexClmn.HeaderText = Number;
                    var manCount = _config.ManufacterInformationList.Count;
                    dataGridViewLocilizebleStrings.RowCount = manCount;

                    for (var i = 0; i < manCount; i++)
                        dataGridViewLocilizebleStrings[indexClmn.Index, i].Value = (i + 1);
                    currentParams.AddRange(_config.ManufacterInformationList.Select(m=>m.Data_Param));
                    dataGridViewLocilizebleStrings.Columns[indexClmn.Index].Width = 50;
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Rebuilds the grid for the selected node. The edit handler also calls it after every
        /// change, with a null sender, to refresh texts and change colors.
        /// </summary>
        private void treeViewLocalizibleItems_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Resets the column limits to Int16.MaxValue (32767), so the 25-character journal
            // limit does not carry over to the next selection.
            rusNameClmn.MaxInputLength = enNameClmn.MaxInputLength = esNameClmn.MaxInputLength = Int16.MaxValue;

            currentParams.Clear();
            // Group nodes such as Blocks and the customer parent have no Tag. The method returns
            // right after clearing the list.
            if (e.Node.Tag == null) return;

            // Chooses the fixed-row layout when the Tag is a client (only when Is4511Not5000 is
            // set), the additional or manufacturer list, or the terminal-info string. Every other
            // Tag uses the generic numbered list.
            var haveTerminalInfo = ((_is4511Version && e.Node.Tag is CZGClient) || e.Node.Tag is CzgAdditionalInformationList || e.Node.Tag is CzgManufacterInformationList ||
                                   e.Node.Tag.ToString() == Resources.LocalizationForm_LoadTree_TerminalInfo);
            indexClmn.HeaderText = "№";
            if (haveTerminalInfo)
            {
                // The node's position among its siblings selects the level, which relies on the
                // child order set in LoadTree.
                SetLocilizebleHeaders(e.Node.Index);
            }
            else
            {
                // Type checks run in order and the first match wins. A Tag of an unlisted type
                // leaves the list empty, so the grid is hidden and the empty label shows.
                if (e.Node.Tag is CzgDigitalBlock)
                {
                    var circuits = (e.Node.Tag as CzgDigitalBlock).Circuits;
                    foreach (var circuit in circuits)
                        currentParams.Add(circuit.Name_Param);
                }
                else if (e.Node.Tag is CzgChainsList2)
                {
                    var chains = e.Node.Tag as CzgChainsList2;
                        foreach (var chain in chains)
                            currentParams.Add(chain.ChainGroup.Name_Param);
                }
                else if (e.Node.Tag is CzgDigitalCabinetOutputList)
                {
                    // Each output contributes its own name and, when it has a switch, the switch
                    // name right after it, so rows interleave output and switch texts.
                    var dcoList = e.Node.Tag as CzgDigitalCabinetOutputList;
                    foreach (var dco in dcoList)
                    {
                        currentParams.Add(dco.Name_Param);
                        if (dco.Switch != null)
                            currentParams.Add(dco.Switch.Name_Param);
                    }
                }
                else if (e.Node.Tag is CzgAnalogInputsList)
                {
                    var analogInputsList = e.Node.Tag as CzgAnalogInputsList;
                    foreach (var analogInput in analogInputsList)
                        currentParams.Add(analogInput.Name_Param);
                }
                else if (e.Node.Tag is CZGClient)
                {
                    var client = e.Node.Tag as CZGClient;

                    currentParams.Add(client.Name_Param);
                    currentParams.Add(client.DeliveryName_Param);
                    currentParams.Add(client.ProtectObject_Param);

                    // The cubicle name is added only when the owner's CzgVersion compares at or
                    // above the version string shown. Older configurations get three rows.
                    if(client.Owner.CzgVersion >= "4.5.0.7") 
                        currentParams.Add(client.CubicleName_Param);
                }
                else if (e.Node.Tag is CZGSwitchList)
                {
                    var switches = e.Node.Tag as CZGSwitchList;
                    foreach (var swh in switches)
                        currentParams.Add(swh.Name_Param);
                }
                else if (e.Node.Tag is CalculatedMeasuringList)
                {
                    var calculatedMeasuringList = e.Node.Tag as CalculatedMeasuringList;
                    foreach (var m in calculatedMeasuringList)
                        currentParams.Add(m.Name_Param);
                }
                else if (e.Node.Tag is CzgProtectGroupList)
                {
                    var protectsFolders = e.Node.Tag as CzgProtectGroupList;
                    foreach (var folder in protectsFolders)
                        currentParams.Add(folder.Name_Param);
                }
                else if (e.Node.Tag is CzgProtectsList2)
                {
                    var protectsList = e.Node.Tag as CzgProtectsList2;
                    foreach (var protect in protectsList)
                        currentParams.Add(protect.Name_Param);
                }
                else if (e.Node.Tag is CzgLogicElementsList2)
                {
                    var logicElementList = e.Node.Tag as CzgLogicElementsList2;
                    foreach (var t in logicElementList)
                        currentParams.Add(t.Name_Param);
                }
                else if (e.Node.Tag is CzgMatrix2)
                {
                    var matrix = e.Node.Tag as CzgMatrix2;
                    // Only matrix entries whose DiscreteSignal is one of the three listed signal
                    // kinds get rows. All other signals are skipped.
                    var logicDs = matrix.ImosList.Where(x =>
                        x.DiscreteSignal is CzgLogicalDiscreteSignal ||
                        x.DiscreteSignal is CzgProtectCalculatedDiscreteSignal ||
                        x.DiscreteSignal is CzgReceptCircuitDiscreteSignal);
                    foreach (var signal in logicDs)
                        currentParams.Add((signal).Name_Param);
                }
                else if (e.Node.Tag is List<BlockConnector>)
                {
                    var connectors = e.Node.Tag as List<BlockConnector>;
                    foreach (var connector in connectors)
                        currentParams.Add(connector.Label_Param);
                }
                else if (e.Node.Tag is CzgChildObjectList<CzgRegistratorParametersItem>)
                {
                    var journalItemList = e.Node.Tag as CzgChildObjectList<CzgRegistratorParametersItem>;
                    // Journal names are limited to 25 characters in all three language columns.
                    // The limit stays until the next selection resets it.
                    rusNameClmn.MaxInputLength = enNameClmn.MaxInputLength = esNameClmn.MaxInputLength = 25;
                    foreach (var journalItem in journalItemList)
                        currentParams.Add(journalItem.JournamName_Param);
                }
            }

            // Row count follows the list. For level 0 with a null Client, this drops the four
            // labeled rows to zero.
            dataGridViewLocilizebleStrings.RowCount = currentParams.Count;
            // Generic lists unlock the grid and every row and restore white backgrounds, undoing
            // locks and grey left by a fixed layout.
            if (!haveTerminalInfo)
            {
                dataGridViewLocilizebleStrings.ReadOnly = false;
                dataGridViewLocilizebleStrings.DefaultCellStyle.BackColor = Color.White;

                foreach (DataGridViewRow row in dataGridViewLocilizebleStrings.Rows)
                {
                    row.ReadOnly = false;
                    row.DefaultCellStyle.BackColor = Color.White;
                }
            }

            dataGridViewLocilizebleStrings.Visible = (currentParams.Count > 0);
            // Re-applied on each rebuild so the number or label column can never be edited.
            dataGridViewLocilizebleStrings.Columns[indexClmn.Index].ReadOnly = true;

            //Теперь можно и в зависимости от isChanged выбирать цвет следующим образом
            var changedColor = Features.ChangedCellForeColor;
            var readOnlyColor = Features.ReadOnlyCellForeColor;

            // Generic lists number rows from 1, while fixed layouts keep the labels written by
            // SetLocilizebleHeaders. Each language cell's text color shows whether that language's
            // IsChanged flag is set.
            for (int i = 0; i < currentParams.Count; i++)
            {
                if (!haveTerminalInfo)
                    dataGridViewLocilizebleStrings[indexClmn.Index, i].Value = (i + 1);

                dataGridViewLocilizebleStrings[rusNameClmn.Index, i].Value = currentParams[i].Ru;
                dataGridViewLocilizebleStrings[enNameClmn.Index, i].Value = currentParams[i].En;
                dataGridViewLocilizebleStrings[esNameClmn.Index, i].Value = currentParams[i].Es;

                dataGridViewLocilizebleStrings[indexClmn.Index, i].Style.BackColor = Features.ReadOnlyCellBackColor;
                dataGridViewLocilizebleStrings[rusNameClmn.Index, i].Style.ForeColor = (currentParams[i].IsChangedRu) ? changedColor : readOnlyColor;
                dataGridViewLocilizebleStrings[enNameClmn.Index, i].Style.ForeColor = (currentParams[i].IsChangedEn) ? changedColor : readOnlyColor;
                dataGridViewLocilizebleStrings[esNameClmn.Index, i].Style.ForeColor = (currentParams[i].IsChangedEs) ? changedColor : readOnlyColor;
            }

            // The label shows exactly when there are no rows, complementing the grid's Visible
            // flag above.
            labelEmpty.Visible = currentParams.Count == 0;
        }

        private void dataGridViewLocilizebleStrings_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The update is posted with BeginInvoke so it runs after the grid has finished ending
            // the edit, because the handler called below changes RowCount and rebuilds every row.
            // An emptied cell is stored as an empty string, not null. Edits in the index
            // column match no branch and only trigger the refresh.
            var val = (dataGridViewLocilizebleStrings[e.ColumnIndex, e.RowIndex].Value?.ToString() ?? string.Empty);
            BeginInvoke(new MethodInvoker(() =>
            {
                
                // e.RowIndex indexes currentParams directly. This depends on the one-to-one row
                // mapping kept by both builders.
                if (e.ColumnIndex == rusNameClmn.Index)
                    currentParams[e.RowIndex].Ru = val;
                else if (e.ColumnIndex == enNameClmn.Index)
                    currentParams[e.RowIndex].En = val;
                else if (e.ColumnIndex == esNameClmn.Index)
                    currentParams[e.RowIndex].Es = val;

                // Rebuilds from the node that is still selected, so the edited cell's color
                // reflects the item's updated change flag.
                treeViewLocalizibleItems_AfterSelect(null, new TreeViewEventArgs(treeViewLocalizibleItems.SelectedNode));
            }));
        }

        /// <summary>
        /// Records each selected cell's row, column and displayed text. Selection order does not
        /// matter, because paste sorts the buffer.
        /// </summary>
        private void tsCopy_Click(object sender, EventArgs e)
        {
            if (dataGridViewLocilizebleStrings.SelectedCells.Count == 0)
                return;

            // Replaces any earlier buffer entirely. Positions are grid coordinates at copy time,
            // not parameter identities.
            _buffer = dataGridViewLocilizebleStrings.SelectedCells.OfType<DataGridViewCell>()
                .Select(c => new BufferStruct { row = c.RowIndex, col = c.ColumnIndex, Value = c.FormattedValue.ToString() }).ToList();
        }

        /// <summary>
        /// Example: buffer cells (col 1, row 2), (col 1, row 3) and (col 2, row 2), pasted at col
        /// 2, row 5, are sorted by column then row. Column 1 goes to rows 5 and 6 of col 2, then
        /// column 2 starts again at row 5 of col 3. Gaps between copied rows or columns collapse.
        /// </summary>
        private void tsPaste_Click(object sender, EventArgs e)
        {
            if (_buffer == null || dataGridViewLocilizebleStrings.CurrentCell == null)
                return;

            var bufferList = _buffer.OrderBy(x => x.col).ThenBy(x => x.row)
                 .Select(x => new CopiedCell<int, int, string>(x.col, x.row, x.Value)).ToList();
            if (!bufferList.Any())
                return;

            var ic = dataGridViewLocilizebleStrings.CurrentCell.ColumnIndex;
            var ir = dataGridViewLocilizebleStrings.CurrentCell.RowIndex;

            var clName = bufferList[0].Col;
            foreach (var cell in bufferList)
            {
                // Each change of source column moves one target column right and restarts at the
                // current cell's row.
                if (clName != cell.Col)
                {
                    ir = dataGridViewLocilizebleStrings.CurrentCell.RowIndex;
                    clName = cell.Col;
                    ic++;
                }
                // Pasting stops at the first cell that falls outside the grid, instead of skipping
                // it.
                if (ic >= dataGridViewLocilizebleStrings.Columns.Count || ir >= dataGridViewLocilizebleStrings.Rows.Count)
                    return;

                // Column 0 (the index column) and read-only cells are skipped, but they still use
                // up a target row.
                if (ic > 0 && !dataGridViewLocilizebleStrings[ic, ir].ReadOnly)
                {
                    dataGridViewLocilizebleStrings[ic, ir].Value = cell.Val;
                    // Each written cell goes through the edit handler, which reads the value now
                    // and queues the write-back and rebuild. The queued rebuilds run after the
                    // paste loop ends.
                    dataGridViewLocilizebleStrings_CellEndEdit(dataGridViewLocilizebleStrings, new DataGridViewCellEventArgs(ic, ir));
                }
                ir++;
            }
        }

        /// <summary>
        /// Copy needs a selection, and Paste needs a buffer from any earlier copy.
        /// </summary>
        private void cmCopyPaste_Opening(object sender, CancelEventArgs e)
        {
            tsCopy.Enabled = dataGridViewLocilizebleStrings.SelectedCells.Count > 0;
            tsPaste.Enabled = _buffer != null;
        }

        /// <summary>
        /// components holds the context menu created with it in InitializeComponent. The other
        /// controls are disposed through the form's control tree.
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
        /// Builds the layout: tree on the left, grid and empty-state label on the right, and
        /// copy/paste menu on the grid. Texts and sizes come from culture resources. The handler
        /// wiring here is the only place that connects the tree, grid and menu events to this
        /// class's methods.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LocalizationForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.splitContainer1 = new SplitContainer();
            this.treeViewLocalizibleItems = new TreeView();
            this.dataGridViewLocilizebleStrings = new DataGridView();
            this.cmCopyPaste = new ContextMenuStrip(this.components);
            this.tsCopy = new ToolStripMenuItem();
            this.tsPaste = new ToolStripMenuItem();
            this.labelEmpty = new Label();
            this.indexClmn = new DataGridViewTextBoxColumn();
            this.rusNameClmn = new DataGridViewTextBoxColumn();
            this.enNameClmn = new DataGridViewTextBoxColumn();
            this.esNameClmn = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewLocilizebleStrings)).BeginInit();
            this.cmCopyPaste.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeViewLocalizibleItems);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridViewLocilizebleStrings);
            this.splitContainer1.Panel2.Controls.Add(this.labelEmpty);
            // 
            // treeViewLocalizibleItems
            // 
            resources.ApplyResources(this.treeViewLocalizibleItems, "treeViewLocalizibleItems");
            this.treeViewLocalizibleItems.Name = "treeViewLocalizibleItems";
            this.treeViewLocalizibleItems.AfterSelect += new TreeViewEventHandler(this.treeViewLocalizibleItems_AfterSelect);
            // 
            // dataGridViewLocilizebleStrings
            // 
            this.dataGridViewLocilizebleStrings.AllowUserToAddRows = false;
            this.dataGridViewLocilizebleStrings.AllowUserToDeleteRows = false;
            this.dataGridViewLocilizebleStrings.AllowUserToResizeRows = false;
            this.dataGridViewLocilizebleStrings.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewLocilizebleStrings.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewLocilizebleStrings.Columns.AddRange(new DataGridViewColumn[] {
            this.indexClmn,
            this.rusNameClmn,
            this.enNameClmn,
            this.esNameClmn});
            this.dataGridViewLocilizebleStrings.ContextMenuStrip = this.cmCopyPaste;
            resources.ApplyResources(this.dataGridViewLocilizebleStrings, "dataGridViewLocilizebleStrings");
            this.dataGridViewLocilizebleStrings.Name = "dataGridViewLocilizebleStrings";
            this.dataGridViewLocilizebleStrings.RowHeadersVisible = false;
            this.dataGridViewLocilizebleStrings.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewLocilizebleStrings_CellEndEdit);
            // 
            // cmCopyPaste
            // 
            this.cmCopyPaste.Items.AddRange(new ToolStripItem[] {
            this.tsCopy,
            this.tsPaste});
            this.cmCopyPaste.Name = "cmCopyPaste";
            resources.ApplyResources(this.cmCopyPaste, "cmCopyPaste");
            this.cmCopyPaste.Opening += new CancelEventHandler(this.cmCopyPaste_Opening);
            // 
            // tsCopy
            // 
            this.tsCopy.Name = "tsCopy";
            resources.ApplyResources(this.tsCopy, "tsCopy");
            this.tsCopy.Click += new EventHandler(this.tsCopy_Click);
            // 
            // tsPaste
            // 
            this.tsPaste.Name = "tsPaste";
            resources.ApplyResources(this.tsPaste, "tsPaste");
            this.tsPaste.Click += new EventHandler(this.tsPaste_Click);
            // 
            // labelEmpty
            // 
            this.labelEmpty.BackColor = Color.Transparent;
            resources.ApplyResources(this.labelEmpty, "labelEmpty");
            this.labelEmpty.Name = "labelEmpty";
            // 
            // indexClmn
            // 
            this.indexClmn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            this.indexClmn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.indexClmn, "indexClmn");
            this.indexClmn.Name = "indexClmn";
            this.indexClmn.ReadOnly = true;
            // 
            // rusNameClmn
            // 
            resources.ApplyResources(this.rusNameClmn, "rusNameClmn");
            this.rusNameClmn.Name = "rusNameClmn";
            // 
            // enNameClmn
            // 
            resources.ApplyResources(this.enNameClmn, "enNameClmn");
            this.enNameClmn.Name = "enNameClmn";
            // 
            // esNameClmn
            // 
            resources.ApplyResources(this.esNameClmn, "esNameClmn");
            this.esNameClmn.Name = "esNameClmn";
            // 
            // LocalizationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "LocalizationForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewLocilizebleStrings)).EndInit();
            this.cmCopyPaste.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One copied cell: its grid row and column at copy time and its displayed text.
        /// </summary>
        struct BufferStruct
        {
            public int row;
            public int col;
            public string Value;
        }

        /// <summary>
        /// A copied cell as the paste walks it: column, row and text.
        /// </summary>
        class CopiedCell<TCol, TRow, TVal>
        {
            public readonly TCol Col;
            public readonly TRow Row;
            public readonly TVal Val;
            /// <summary>
            /// Read-only fields, so sorted paste entries cannot be changed while the paste loop
            /// walks them.
            /// </summary>
            public CopiedCell(TCol col, TRow row, TVal val) { Col = col; Row = row; Val = val; }
        }
    }
}
