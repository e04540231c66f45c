/*
 * Shows the circuits of the configuration's virtual-inputs block in a grid and lets the user add,
 * remove, reorder, rename and re-source them. Each change runs through ExecuteCommand on the block
 * list, and UpdateView then rebuilds the grid rows as BlockBitViewModel objects taken from
 * VIBlock.Circuits. Adding, removing, moving and picking a source through the grid's button column
 * are enabled only when the host application is the configurator. The step combo sets how far up
 * and down moves shift rows. Bulk adds skip sources that are already mapped and give unnamed
 * entries a numbered "none" name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGForms.Utils;
using Melrevio.Common;
using Syrotec.AltFXtension;
using Melrevio.UUtils;

namespace Melrevio.CZGForms
{
    public class VirtualInputsMappingForm : CzgDocumentView2
    {
        /// <summary>
        /// Upper bound on sources added in one AddCircuits call. AddCircuits lowers it further to
        /// the block's LzgBlock.CircuitsCount.
        /// </summary>
        private const int MaxItemsToAdd = 100;
        private readonly BindingSource _bindingSourceCircuits = new BindingSource();
        /// <summary>
        /// Number of rows that one up or down move shifts. It is set from cbStep by
        /// tsDownx1_CheckedChanged to 1, 10, 25 or 50.
        /// </summary>
        private int step = 1;
        private System.ComponentModel.IContainer components = null;

        private ToolStrip toolStrip1;
        private ToolStripButton tsBtnAdd;
        private ToolStripButton tsBtnDelete;
        private DataGridView dgViewBits;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private ActionList actionList;
        private Crad.Windows.Forms.Actions.Action actAdd;
        private Crad.Windows.Forms.Actions.Action actRemove;
        private Crad.Windows.Forms.Actions.Action actUp;
        private Crad.Windows.Forms.Actions.Action actDown;
        private DataGridViewTextBoxColumn clmnNumber;
        private DataGridViewTextBoxColumn clmnBitName;
        private DataGridViewTextBoxColumn clmnSource;
        private DataGridViewButtonColumn clmnSourceBtn;
        private ToolStripComboBox cbAddingMode;
        private ToolStripButton tsUp;
        private ToolStripButton tsDown;
        private ToolStripComboBox cbStep;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private Crad.Windows.Forms.Actions.Action actCopy;
        private Crad.Windows.Forms.Actions.Action actPaste;
        private ToolStripMenuItem вставитьToolStripMenuItem;
        private TextBox textBox1;

        /// <summary>
        /// Binds the columns to view-model properties through member expressions, so the bindings
        /// follow the property names. Setting cbStep's index to 0 raises its SelectedIndexChanged
        /// handler, which sets step to 1 and labels the move buttons "x1". cbAddingMode index 0 is
        /// the append mode that actAdd_Execute uses.
        /// </summary>
        public VirtualInputsMappingForm()
        {
            InitializeComponent();
            clmnNumber.DataPropertyName = StaticReflection.GetMemberName<ViewModels.BlockBitViewModel>(e => e.Number);
            clmnBitName.DataPropertyName = StaticReflection.GetMemberName<ViewModels.BlockBitViewModel>(e => e.Name);
            clmnSource.DataPropertyName = StaticReflection.GetMemberName<ViewModels.BlockBitViewModel>(e => e.SourceName);
            clmnSourceBtn.DataPropertyName = StaticReflection.GetMemberName<ViewModels.BlockBitViewModel>(e => e.SourceBtn);
            dgViewBits.AutoGenerateColumns = false;
            SetControlDoubleBuffered.SetDoubleBufferedValue(dgViewBits, true);
            cbStep.SelectedIndex=cbAddingMode.SelectedIndex = 0;
        }
        /// <summary>
        /// Null when there is no configuration or no block list. Every public operation checks for
        /// this before it touches the block.
        /// </summary>
        public CzgVirtualInputsBlock VIBlock
        {
            get
            {
                if (CZGConfig == null || CZGConfig.BlockList == null) return null;
                return CZGConfig.BlockList.VInputBlock;
            }
        }
        /// <summary>
        /// Names are editable only in the configurator, and the source-picker button column is
        /// hidden whenever names are read-only.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            dgViewBits.DataSource = _bindingSourceCircuits;
            clmnBitName.ReadOnly = HostApplicationType != HostApplicationType.CzgConfigurator;
            clmnSourceBtn.Visible = clmnBitName.ReadOnly == false;
        }
        protected override void OnUpdatingView()
        {
            UpdateView();
        }
        /// <summary>
        /// Re-reads the circuits and resizes the binding source to match them. Surplus rows are
        /// removed from the front and missing ones are padded with placeholder zeros at the end.
        /// Each slot is then overwritten with a fresh view model. For example, 5 rows and 3
        /// circuits: two rows are removed, then slots 0–2 receive new models for circuits 0–2.
        /// </summary>
        public void UpdateView()
        {
            if (VIBlock == null) return;
            VIBlock.UpdateCircuits();
            var circuits = VIBlock.Circuits;
            while (_bindingSourceCircuits.Count > circuits.Count) _bindingSourceCircuits.RemoveAt(0);
            while (_bindingSourceCircuits.Count < circuits.Count) _bindingSourceCircuits.Insert(_bindingSourceCircuits.Count, 0);
            foreach (var i in Enumerable.Range(0, circuits.Count))
            {
                _bindingSourceCircuits[i] = new ViewModels.BlockBitViewModel { OwnerForm = this, Circuit = circuits[i] };
            }
        }
        /// <summary>
        /// Trimmed text is compared with the Ru value of Name_Param, and the name is written only
        /// if it differs. A null value always passes and stores an empty string. Outside a
        /// block-list batch the change goes through ExecuteCommand; inside a batch it is assigned
        /// directly.
        /// </summary>
        public void ChangeName(CzgReceptBlockCircuit2 circuit, string value)
        {
            if ((value == null || circuit.Name_Param.Ru.Trim() != value.Trim()))
            {
                if (!CZGConfig.BlockList.InBatchChanging) ExecuteCommand(Properties.Resources.VirtualInputsMappingForm_VirtualInputsSignalNameChanging, 
                    () => { circuit.Name = value == null ? string.Empty : value.Trim(); }
                    );
                else circuit.Name = value == null ? string.Empty : value.Trim();
            }
        }
        /// <summary>
        /// Does nothing once the block already holds LzgBlock.CircuitsCount circuits. Otherwise it
        /// appends one circuit at the end and, if a tree item is given, sets its source.
        /// </summary>
        public void AddCircuit(TVItemTag tvItem = null)
        {
            if (VIBlock == null || VIBlock.CircuitCount >= VIBlock.LzgBlock.CircuitsCount) return;
            ExecuteCommand("", () =>
            {
                var circuit = CZGConfig.BlockList.InsertVInputBit(VIBlock, VIBlock.Circuits.Count);
                if (tvItem != null) CZGConfig.BlockList.SetSignalSource(circuit, tvItem.Source, tvItem.SourceParam);

            });
            UpdateView();
        }
        /// <summary>
        /// Inserts circuits for the given tree items at pos, where -1 is what actAdd_Execute passes
        /// for append mode. An item is dropped when an existing circuit has the same source type,
        /// an equal source and the same SourceParam. If nothing is left the method returns. If more
        /// than Min(100, capacity) items remain, it shows a warning and adds none.
        /// </summary>
        public void AddCircuits(List<TVItemTag> tvItems, int pos = -1)
        {
            if (VIBlock == null || VIBlock.CircuitCount >= VIBlock.LzgBlock.CircuitsCount) return;
            var addTvItemTags = tvItems.Where(x => !VIBlock.Circuits.Any(c => c.Source != null
                                           && c.Source.SourceType == x.SourceType && c.EqualsSource(x.Source)
                                           && c.SourceParam == x.SourceParam)).ToList();
            if (!addTvItemTags.Any()) return;
            int maxItemsToAdd = Math.Min(MaxItemsToAdd, VIBlock.LzgBlock.CircuitsCount);
            if (addTvItemTags.Count > maxItemsToAdd)
            {
                Common.Common.ShowWarning(string.Format(Properties.Resources.VirtualInputsMappingForm_ErrorMaxVInputs, maxItemsToAdd));
                return;
            }
            int newSignalsCount = 0;
            // Finds the highest numeric suffix among names that start with "none". A suffix that
            // does not parse, including the empty one in a bare "none", counts as 0. For "none3",
            // "none7" and "noneX" the result is 7, so the next unnamed entry becomes "none8".
            List<CzgReceptBlockCircuit2> namedIpBoolSignals = VIBlock.Circuits.Where(x => x.Name.StartsWith("none")).ToList();
            if (namedIpBoolSignals.Any())
            {
                int namedIpBoolSignalMaxName;
                newSignalsCount = namedIpBoolSignals.Max(x => int.TryParse(x.Name.Substring(4, x.Name.Length - 4), out namedIpBoolSignalMaxName) ? namedIpBoolSignalMaxName : 0);
            }
            ExecuteCommand(Properties.Resources.VirtualInputsMappingForm_AddingEntriesInputsSignalCard, () =>
            {
                // Both the block list and the matrix enter batch mode, so the per-circuit source
                // and name changes below are grouped together.
                CZGConfig.BlockList.BeginBatchChanging();
                CZGConfig.Matrix.BeginBatchChanging();
                var circuits = CZGConfig.BlockList.AddVInputBits(VIBlock, addTvItemTags.Count,pos);
                if (circuits.Any())
                {
                    for (int i = 0; i < addTvItemTags.Count; i++)
                    {
                        var tvItemTag = addTvItemTags[i];
                        // For a switch control, SourceParam 1 stores the new circuit as the first
                        // on-signal. Any other value stores it as the first off-signal.
                        var controlSource = tvItemTag.Source as CzgSwitchControl;
                       
                        if (controlSource != null)
                        {
                            if (tvItemTag.SourceParam == 1)
                                controlSource.OnSignalIndexes[0] = circuits[i];
                            else
                                controlSource.OffSignalIndexes[0] = circuits[i];
                        }
                        CZGConfig.BlockList.SetSignalSource(circuits[i], addTvItemTags[i].Source, addTvItemTags[i].SourceParam);
                        var circuitName = circuits[i].SourceName;
                        // An entry whose source has no real name gets "none" plus the next number,
                        // which keeps names of unnamed entries distinct.
                        if (circuitName.Equals("none"))
                            circuitName = circuitName + (++newSignalsCount).ToString(CultureInfo.CurrentCulture);
                        circuits[i].Name = circuitName;
                    }
                    CZGConfig.BlockList.EndBatchChanging();
                    CZGConfig.Matrix.EndBatchChanging();
                }
            });
            UpdateView();
        }
        public void RemoveCircuit(CzgReceptBlockCircuit2 circuit)
        {
            ExecuteCommand("", () =>
            {
                CZGConfig.BlockList.RemoveVInputBit(VIBlock, circuit);
            });
            UpdateView();
        }
        /// <summary>
        /// The index list is reversed in place into descending order before it is handed to
        /// RemoveVInputBits, so the caller's list is altered. The grid selection is cleared
        /// afterwards because the rows it pointed to are gone.
        /// </summary>
        public void RemoveCircuits(List<int> circuitIndexes)
        {
            if (!circuitIndexes.Any()) return;
            ExecuteCommand(Properties.Resources.VirtualInputsMappingForm_RemoveEntriesInputsSignalCard, () =>
            {
                circuitIndexes.Reverse();
                CZGConfig.BlockList.RemoveVInputBits(VIBlock, circuitIndexes);
            });
            UpdateView();
            dgViewBits.ClearSelection();
        }
        /// <summary>
        /// Refused as a whole if any index is below step. With step 10, index 9 blocks the move,
        /// while index 12 goes to 2. Indexes are processed in the given order, ascending when they
        /// come from SelectedIndexes. The last argument is true only for the final index.
        /// Afterwards the current cell and every selected row shift up by step.
        /// </summary>
        public void MoveUpCircuits(List<int> circuitIndexes)
        {
            if (!circuitIndexes.Any() || circuitIndexes.Any(x => x <= step-1)) return;
            ExecuteCommand(Properties.Resources.ExecuteCommand_VirtualInputsMoving, () =>
            {
                foreach (var index in circuitIndexes)
                {
                    CZGConfig.BlockList.MoveVInputBit(VIBlock, index, index - step, circuitIndexes.Last() == index);
                }
            });
            UpdateView();
            if (dgViewBits.CurrentCell.RowIndex > step - 1) dgViewBits.CurrentCell = dgViewBits.Rows[dgViewBits.CurrentCell.RowIndex - step].Cells[0];
            circuitIndexes.ForEach(x =>
            {
                dgViewBits.Rows[x].Selected = false;
                dgViewBits.Rows[x - step].Selected = true;
            });
        }
        /// <summary>
        /// Refused as a whole if any index is at or beyond Count − step. With 30 circuits and step
        /// 10, index 20 blocks the move, while index 19 goes to 29. A reversed copy is used, so the
        /// caller's list is untouched and the highest index moves first. The last flag is true for
        /// the lowest index.
        /// </summary>
        public void MoveDownCircuits(List<int> circuitIndexes)
        {
            if (!circuitIndexes.Any() || circuitIndexes.Any(x => x >= VIBlock.Circuits.Count - step)) return;
            var indList = circuitIndexes.ToList();
            indList.Reverse();
            ExecuteCommand(Properties.Resources.ExecuteCommand_VirtualInputsMoving, () =>
            {
                foreach (var index in indList)
                {
                    CZGConfig.BlockList.MoveVInputBit(VIBlock, index, index + step, indList.Last() == index);
                }
            });
            UpdateView();
            if (dgViewBits.CurrentCell.RowIndex + step < dgViewBits.Rows.Count) dgViewBits.CurrentCell = dgViewBits.Rows[dgViewBits.CurrentCell.RowIndex + step].Cells[0];
            indList.ForEach(x =>
            {
                dgViewBits.Rows[x].Selected = false;
                dgViewBits.Rows[x + step].Selected = true;
            });
        }
        /// <summary>
        /// A negative row index, as from a header click, or a null tag is ignored.
        /// </summary>
        public void SetSignalSouce(int circuitIndex, TVItemTag tag)
        {
            if (circuitIndex < 0 || tag == null) return;
            ExecuteCommand(Properties.Resources.VirtualInputsMappingForm_AddingEntriesInputsSignalCard, () =>
            {
                CZGConfig.BlockList.SetSignalSource(VIBlock, circuitIndex, tag.Source, tag.SourceParam);
            });
            UpdateView();
        }
        /// <summary>
        /// The dialog is opened in multi-select mode. The checked items are copied before the
        /// dialog is disposed. A task copies the UI culture onto its worker thread and then
        /// marshals back to this control to read the adding mode and call AddCircuits. Index -1
        /// means append. With adding mode 1 and a selection, the new entries are inserted at the
        /// first selected row.
        /// </summary>
        private void actAdd_Execute(object sender, EventArgs e)
        {
            if (CzgDocument?.HostApplication == null) return;
            var ownerThreadCulture = Thread.CurrentThread.CurrentUICulture; //культура контрола
            using (var dlg = new Views.SignalSourceDialog(CZGConfig, true) { Logger = Logger, HostApplication = CzgDocument.HostApplication })
            {
                dlg.InitializeForm();
                dlg.UpdateView();
                if (dlg.ShowDialog() != DialogResult.OK) return;
                List<TVItemTag> tags = dlg.CheckedItems.ToList();
                Task.Factory.StartNew(() =>
                                          {
                                              Thread.CurrentThread.CurrentUICulture = ownerThreadCulture;
                                              int index = -1;
                                              ControlUtils.InvokeControlAction(this, () =>
                                                                                         {
                                                                                             if (cbAddingMode.SelectedIndex == 1
                                                                                                 && dgViewBits.SelectedRows.Count > 0)
                                                                                                 index = dgViewBits.SelectedRows[0].Index;
                                                                                             AddCircuits(tags,index);
                                                                                         });
                                          });
            }
        }
        /// <summary>
        /// Builds a new list of selected row indexes on every call, sorted ascending, which the
        /// move methods rely on.
        /// </summary>
        public List<int> SelectedIndexes
        {
            get { var selIndList = dgViewBits.SelectedRows.OfType<DataGridViewRow>().Select(r => r.Index).ToList(); selIndList.Sort(); return selIndList; }
        }
        private void actRemove_Execute(object sender, EventArgs e)
        {
            RemoveCircuits(SelectedIndexes);
        }
        private void actRemove_Update(object sender, EventArgs e)
        {
            actRemove.Enabled = VIBlock!=null && dgViewBits.SelectedRows.Count > 0 && HostApplicationType == HostApplicationType.CzgConfigurator;
        }
        /// <summary>
        /// Button column only. The dialog is reopened until the user cancels or picks a source that
        /// no other circuit already uses; the row's own circuit is excluded by comparing its Index
        /// with the row index. A null tag ends the loop and is then ignored by SetSignalSouce.
        /// </summary>
        private void dgViewBits_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (HostApplicationType != HostApplicationType.CzgConfigurator) return;
            if (e.ColumnIndex == clmnSourceBtn.Index  )
            {
                TVItemTag tag = null;
                while (true)
                {
                    using (var f = new Views.SignalSourceDialog(CZGConfig, false))
                    {
                        if (f.ShowDialog() == DialogResult.OK)
                            tag = f.SelectedItem;
                        else
                            return;
                    }
                    if (tag == null || tag.Source == null
                        || !CZGConfig.BlockList.VInputBlock.Circuits.Any(
                            c =>c.Source != null && c.Source.SourceType == tag.SourceType
                                 && c.EqualsSource(tag.Source) && c.Index != e.RowIndex && c.SourceParam == tag.SourceParam))
                        break;
                    Common.Common.ShowWarning(string.Format(Properties.Resources.VirtualInputsMappingForm_SourceAlreadyInUse, tag.Source.SourceName));
                }
                SetSignalSouce(e.RowIndex, tag);
            }
        }

        private void actAdd_Update(object sender, EventArgs e)
        {
            var act = sender as Crad.Windows.Forms.Actions.Action;
            if (act != null) act.Enabled = VIBlock!=null && HostApplicationType == HostApplicationType.CzgConfigurator;
        }

        private void actUp_Execute(object sender, EventArgs e)
        {
            MoveUpCircuits(SelectedIndexes);
        }

        private void actDown_Execute(object sender, EventArgs e)
        {
            MoveDownCircuits(SelectedIndexes);
        }

        private void actUp_Update(object sender, EventArgs e)
        {
            var act = sender as Crad.Windows.Forms.Actions.Action;
            // Only blocks moves when row 0 is selected, whatever the step. Other out-of-range
            // moves are refused silently by MoveUpCircuits. An empty selection leaves the action
            // enabled, because All is true on an empty list.
            if (act != null) act.Enabled = VIBlock!=null && HostApplicationType == HostApplicationType.CzgConfigurator && SelectedIndexes.All(x=> x!=0);
        }

        private void actDown_Update(object sender, EventArgs e)
        {
            var act = sender as Crad.Windows.Forms.Actions.Action;
            if (act != null) act.Enabled = VIBlock!=null && HostApplicationType == HostApplicationType.CzgConfigurator  && SelectedIndexes.All(x => x != VIBlock.Circuits.Count-1);
        }

        /// <summary>
        /// Name cells whose Name_Param reports a change are drawn in the configured changed-value
        /// colour. Rows beyond the circuit count are skipped.
        /// </summary>
        private void dgViewBits_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && CZGConfig != null && e.RowIndex < CZGConfig.BlockList.VInputBlock.Circuits.Count)
            {
                if (e.ColumnIndex == clmnBitName.Index &&
                    CZGConfig.BlockList.VInputBlock.Circuits[e.RowIndex].Name_Param.IsChanged)
                    e.CellStyle.ForeColor = Properties.Settings.Default.ChangedValueForeColor;
            }
        }

        /// <summary>
        /// Maps cbStep's index to the move step, for example index 1 gives 10 and the labels "x10".
        /// An index outside 0–3 keeps the previous step but still relabels the buttons.
        /// </summary>
        private void tsDownx1_CheckedChanged(object sender, EventArgs e)
        {
            var comboBox = (ToolStripComboBox)sender;
            switch (comboBox.SelectedIndex)
            {
                case 0: step = 1; break;
                case 1: step = 10; break;
                case 2: step = 25; break;
                case 3: step = 50; break;
            }
            tsDown.Text = tsUp.Text = "x" + step;
        }

        private void actCopy_Execute(object sender, EventArgs e)
        {
            ClipboardToDataGridViewInserter.CopyNamesToClipBoard(dgViewBits);
        }

        /// <summary>
        /// The column of the current cell is captured before pasting. Block-list batch mode
        /// brackets the whole command so that every pasted name is set inside one batch.
        /// </summary>
        private void actPaste_Execute(object sender, EventArgs e)
        {
            if (dgViewBits.CurrentCell == null)return;
            var columnIndex = dgViewBits.CurrentCell.ColumnIndex;
            CZGConfig.BlockList.BeginBatchChanging();
            ExecuteCommand(Properties.Resources.ImosView2_actPasteNames_Execute_Вставка_наименований).Action(() => ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dgViewBits, null, columnIndex, true, true));
            CZGConfig.BlockList.EndBatchChanging();
        }

        /// <summary>
        /// Paste is enabled only when the current cell is in the name column. With no current cell
        /// the column defaults to 0, which is the number column, so paste is disabled. A null
        /// configuration leaves Enabled as it was.
        /// </summary>
        private void actPaste_Update(object sender, EventArgs e)
        {
            if (CZGConfig == null)return;
            var act = (Crad.Windows.Forms.Actions.Action) sender;
            var columnIndex = dgViewBits.CurrentCell != null ? dgViewBits.CurrentCell.ColumnIndex:0;
            act.Enabled = columnIndex == clmnBitName.Index;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, grid, context menu and action list. tsUp and tsDown call the up and
        /// down execute handlers through their Click events rather than through SetAction.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualInputsMappingForm));
            var numberCellStyle = new DataGridViewCellStyle();
            var sourceCellStyle = new DataGridViewCellStyle();
            toolStrip1 = new ToolStrip();
            cbAddingMode = new ToolStripComboBox();
            tsBtnAdd = new ToolStripButton();
            tsBtnDelete = new ToolStripButton();
            tsUp = new ToolStripButton();
            tsDown = new ToolStripButton();
            cbStep = new ToolStripComboBox();
            dgViewBits = new DataGridView();
            clmnNumber = new DataGridViewTextBoxColumn();
            clmnBitName = new DataGridViewTextBoxColumn();
            clmnSource = new DataGridViewTextBoxColumn();
            clmnSourceBtn = new DataGridViewButtonColumn();
            contextMenuStrip1 = new ContextMenuStrip(components);
            toolStripMenuItem1 = new ToolStripMenuItem();
            вставитьToolStripMenuItem = new ToolStripMenuItem();
            actionList = new ActionList(components);
            actAdd = new Crad.Windows.Forms.Actions.Action();
            actRemove = new Crad.Windows.Forms.Actions.Action();
            actCopy = new Crad.Windows.Forms.Actions.Action();
            actPaste = new Crad.Windows.Forms.Actions.Action();
            actUp = new Crad.Windows.Forms.Actions.Action();
            actDown = new Crad.Windows.Forms.Actions.Action();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewComboBoxColumn1 = new DataGridViewComboBoxColumn();
            textBox1 = new TextBox();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)dgViewBits).BeginInit();
            contextMenuStrip1.SuspendLayout();
            ((ISupportInitialize)actionList).BeginInit();
            SuspendLayout();
            // toolStrip1
            toolStrip1.Items.AddRange(new ToolStripItem[] { cbAddingMode, tsBtnAdd, tsBtnDelete, tsUp, tsDown, cbStep });
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Name = "toolStrip1";
            // cbAddingMode
            cbAddingMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAddingMode.Items.AddRange(new object[] { resources.GetString("cbAddingMode.Items"), resources.GetString("cbAddingMode.Items1") });
            cbAddingMode.Name = "cbAddingMode";
            resources.ApplyResources(cbAddingMode, "cbAddingMode");
            // tsBtnAdd
            actionList.SetAction(tsBtnAdd, actAdd);
            tsBtnAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnAdd.Image = Properties.Resources.AddPlus;
            resources.ApplyResources(tsBtnAdd, "tsBtnAdd");
            tsBtnAdd.Name = "tsBtnAdd";
            // tsBtnDelete
            actionList.SetAction(tsBtnDelete, actRemove);
            tsBtnDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnDelete.Image = Properties.Resources.Wrong;
            resources.ApplyResources(tsBtnDelete, "tsBtnDelete");
            tsBtnDelete.Name = "tsBtnDelete";
            // tsUp
            tsUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(tsUp, "tsUp");
            tsUp.Name = "tsUp";
            tsUp.Click += actUp_Execute;
            // tsDown
            tsDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(tsDown, "tsDown");
            tsDown.Name = "tsDown";
            tsDown.Click += actDown_Execute;
            // cbStep
            cbStep.DropDownStyle = ComboBoxStyle.DropDownList;
            cbStep.Items.AddRange(new object[] { resources.GetString("cbStep.Items"), resources.GetString("cbStep.Items1"), resources.GetString("cbStep.Items2"), resources.GetString("cbStep.Items3") });
            cbStep.Name = "cbStep";
            resources.ApplyResources(cbStep, "cbStep");
            cbStep.SelectedIndexChanged += tsDownx1_CheckedChanged;
            // dgViewBits
            dgViewBits.AllowUserToAddRows = false;
            dgViewBits.AllowUserToDeleteRows = false;
            dgViewBits.AllowUserToResizeRows = false;
            dgViewBits.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgViewBits.Columns.AddRange(new DataGridViewColumn[] { clmnNumber, clmnBitName, clmnSource, clmnSourceBtn });
            dgViewBits.ContextMenuStrip = contextMenuStrip1;
            resources.ApplyResources(dgViewBits, "dgViewBits");
            dgViewBits.Name = "dgViewBits";
            dgViewBits.CellClick += dgViewBits_CellClick;
            dgViewBits.CellFormatting += dgViewBits_CellFormatting;
            // clmnNumber
            numberCellStyle.BackColor = SystemColors.Control;
            clmnNumber.DefaultCellStyle = numberCellStyle;
            resources.ApplyResources(clmnNumber, "clmnNumber");
            clmnNumber.Name = "clmnNumber";
            clmnNumber.ReadOnly = true;
            // clmnBitName
            resources.ApplyResources(clmnBitName, "clmnBitName");
            clmnBitName.Name = "clmnBitName";
            // clmnSource
            sourceCellStyle.BackColor = SystemColors.Control;
            clmnSource.DefaultCellStyle = sourceCellStyle;
            resources.ApplyResources(clmnSource, "clmnSource");
            clmnSource.Name = "clmnSource";
            clmnSource.ReadOnly = true;
            clmnSource.Resizable = DataGridViewTriState.True;
            clmnSource.SortMode = DataGridViewColumnSortMode.NotSortable;
            // clmnSourceBtn
            resources.ApplyResources(clmnSourceBtn, "clmnSourceBtn");
            clmnSourceBtn.Name = "clmnSourceBtn";
            // contextMenuStrip1
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1, вставитьToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            // toolStripMenuItem1
            actionList.SetAction(toolStripMenuItem1, actCopy);
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(toolStripMenuItem1, "toolStripMenuItem1");
            // вставитьToolStripMenuItem
            actionList.SetAction(вставитьToolStripMenuItem, actPaste);
            вставитьToolStripMenuItem.Name = "вставитьToolStripMenuItem";
            resources.ApplyResources(вставитьToolStripMenuItem, "вставитьToolStripMenuItem");
            // actionList
            actionList.Actions.Add(actAdd);
            actionList.Actions.Add(actRemove);
            actionList.Actions.Add(actUp);
            actionList.Actions.Add(actDown);
            actionList.Actions.Add(actCopy);
            actionList.Actions.Add(actPaste);
            actionList.ContainerControl = this;
            // actAdd
            actAdd.Image = Properties.Resources.AddPlus;
            resources.ApplyResources(actAdd, "actAdd");
            actAdd.Execute += actAdd_Execute;
            actAdd.Update += actAdd_Update;
            // actRemove
            actRemove.Image = Properties.Resources.Wrong;
            resources.ApplyResources(actRemove, "actRemove");
            actRemove.Execute += actRemove_Execute;
            actRemove.Update += actRemove_Update;
            // actCopy
            actCopy.Execute += actCopy_Execute;
            // actPaste
            actPaste.Execute += actPaste_Execute;
            actPaste.Update += actPaste_Update;
            // actUp
            actUp.Image = Properties.Resources.Up_Strelka;
            resources.ApplyResources(actUp, "actUp");
            actUp.Execute += actUp_Execute;
            actUp.Update += actUp_Update;
            // actDown
            actDown.Image = Properties.Resources.Down_Strelka;
            resources.ApplyResources(actDown, "actDown");
            actDown.Execute += actDown_Execute;
            actDown.Update += actDown_Update;
            // dataGridViewTextBoxColumn1
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            // dataGridViewTextBoxColumn2
            resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // dataGridViewTextBoxColumn3
            resources.ApplyResources(dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            dataGridViewTextBoxColumn3.ReadOnly = true;
            dataGridViewTextBoxColumn3.Resizable = DataGridViewTriState.True;
            dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // dataGridViewComboBoxColumn1
            resources.ApplyResources(dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // textBox1
            resources.ApplyResources(textBox1, "textBox1");
            textBox1.Name = "textBox1";
            // VirtualInputsMappingForm
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dgViewBits);
            Controls.Add(toolStrip1);
            Controls.Add(textBox1);
            Name = "VirtualInputsMappingForm";
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)dgViewBits).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            ((ISupportInitialize)actionList).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
