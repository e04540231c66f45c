/*
 * Shows the emulation panel for a terminal's logic. InitializeConfig fills checked lists from the
 * terminal's configuration and stores in each ItemData the buffer bit that item stands for. When
 * an item is ticked or unticked, its ItemCheck handler writes that bit through
 * Term.Emulator.WriteBit, and OnEmulatorStarted reads the same bits back through GetBufferBit.
 * Start and stop requests go to the emulator, and its replies arrive in
 * Emulator_EmulatorCommandHandler, which sets EmulationFlag; the flag enables the lists and
 * silently clears them when it turns off. m_Init is raised while the form sets check marks itself,
 * so the handlers do not echo those changes back into the emulator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.UUtils;
using Melrevio.ARM.Properties;
using EmulBufferType = Arm4.View.EmulBufferType;
#region

#endregion

namespace Melrevio.ARM.Forms2
{
    /// <summary>
    ///   Форма эмуляции логики
    /// </summary>
    public partial class EmulLogicForm2 : BaseForm, ITerminalSupport, IToolStripMenuSupport, IFontSupport
    {
        /// <summary>
        /// Pairs a display name with the buffer bit position(s) an item stands for. The handlers
        /// pass Index (or IndexFlex) to WriteBit and GetBufferBit, so an item's position in its
        /// list and its bit position can differ.
        /// </summary>
        private class ItemData
        {
            public readonly int Index;
            /// <summary>
            /// Defaults to -1. A value of 0 or more marks an item of the user-signal list whose bit
            /// is in the VXNFlex buffer rather than VXN.
            /// </summary>
            public readonly int IndexFlex;
            public readonly string Name = string.Empty;

            public ItemData(string name, int index, int indexFlex = -1)
            {
                Name = name;
                Index = index;
                IndexFlex = indexFlex;
            }

            /// <summary>
            /// CheckedListBox shows each item through ToString, so this makes Name the visible
            /// label.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        ///   управление интерфейсом
        /// </summary>
        private bool enableControls
        {
            set
            {
                // Enables or disables all fifteen checked lists at once. Only EmulationFlag and
                // InitializeConfig set it, so the lists accept clicks only while emulation is on.
                checkedListBoxInOutProt.Enabled = checkedListBoxInRecCirc.Enabled = checkedListBoxOutRecCirc.Enabled =
                                                  checkedListBoxProtects.Enabled = checkedListBoxService.Enabled =
                                                  checkedListBoxVXN.Enabled = checkedListBoxVirtualInputReady.Enabled =
                                                  checkedListBoxKeyboard.Enabled = checkedListBoxSwitches.Enabled =
                                                  checkedListBoxPermissionsMatrix.Enabled =
                                                  checkedListBoxSmvInputs.Enabled =
                                                  checkedListBoxDspStates.Enabled =
                                                  checkedListBoxSSFStates.Enabled =
                                                  checkedListBoxSwRes.Enabled =
                                                  checkedListBoxSettingGroup.Enabled =
                                                  value;
            }
        }

        private const int ResetBit = 12;
        /// <summary>
        /// Set by Destroy after it asks the emulator to stop. The Stoped reply then marks the form
        /// destroyed, and FormClosing does not issue a second stop while this is set.
        /// </summary>
        private bool m_Closing;
        /// <summary>
        /// Raised while the form changes check marks itself (ResetValues, OnEmulatorStarted). Every
        /// ItemCheck handler returns early while it is set, so those changes are not written to the
        /// emulator.
        /// </summary>
        private bool m_Init;
        private Terminal _term;
        /// <summary>
        /// Backing field for EmulationFlag. Only the emulator replies and FormClosing change it.
        /// </summary>
        private bool m_EmulationFlag;
        private Font m_UserFont;

        /// <summary>
        ///   Событие изменения состояния кнопки включения / отключения эмуляции
        /// </summary>
        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

        public event EventHandler EmulFlagChangeHandler;

        /// <summary>
        ///   Включение / отключение эмуляции
        /// </summary>
        public bool EmulationFlag
        {
            get { return m_EmulationFlag; }
            set
            {
                // The order of steps matters. The terminal is told first. When the flag is false,
                // every list is then cleared while handlers are muted. Only after that are the
                // lists and reset controls enabled or disabled and listeners notified. The discard
                // button follows the flag only when a terminal is assigned.
                m_EmulationFlag = value;
                if (Term != null)
                {
                    Term.Emulation = value;
                    toolStripButtonDiscardEmul.Enabled = m_EmulationFlag;
                }
                // ResetValues runs under m_Init, so clearing the marks does not write false bits
                // to the emulator.
                if (!m_EmulationFlag)
                    ResetValues();

                actResetEmulation.Enabled = toolStripButtonReset.Enabled = m_EmulationFlag;
                enableControls = m_EmulationFlag;
                OnEmulFlagChange(EventArgs.Empty);
            }
        }

        /// <summary>
        ///   Панель инструментов
        /// </summary>
        public ToolStripItemCollection ToolStripItems
        {
            get { return toolStrip.Items; }
        }

        public ToolStripItem[] FormToolStripItems
        {
            // The form adds no items to a shared tool strip; each call returns a new empty array.
            get { return new ToolStripItem[0]; }
        }

        #region IFontSupport Members

        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                // The font is stored and applied to the form itself. Child controls that keep the
                // default font take it from the form.
                Font = value;
            }
        }

        #endregion

        #region ITerminalSupport Members

        /// <summary>
        ///   Прибор
        /// </summary>
        public Terminal Term
        {
            // The configuration is rebuilt only when a different terminal is assigned. Setting
            // null just clears the reference after detaching the handler from the old terminal.
            set
            {
                if (_term != value)
                {
                    if (_term != null)
                        _term.Emulator.EmulatorCommandHandler -= Emulator_EmulatorCommandHandler;
                    _term = value;
                    // The configuration is passed as CzgConfig2, so any other config type arrives
                    // as null. In that case InitializeConfig skips building the lists but still
                    // subscribes to the emulator and initialises it.
                    if (_term != null)
                        InitializeConfig(_term, _term.Config as CzgConfig2);
                }
            }
            get
            {
                return _term;
            }
        }

        #endregion

        #region IToolStripMenuSupport Members

        public ToolStrip FormToolStrip
        {
            get { return toolStrip; }
        }

        #endregion

        //Привязка индексов для элементов из списка выходных сигналов защит
        private readonly Dictionary<CzgProtect2, List<int>> protOutItems = new Dictionary<CzgProtect2, List<int>>();

        public EmulLogicForm2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The delegate is copied to a local before the null check. A handler removed between the
        /// check and the call therefore cannot cause a null invocation.
        /// </summary>
        private void OnEmulFlagChange(EventArgs e)
        {
            var eventHandler = EmulFlagChangeHandler;
            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>
        /// Uses the same local-copy pattern as OnEmulFlagChange. Enter and Leave raise it with the
        /// form's FormID.
        /// </summary>
        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            var eventHandler = FormToolStateChangeHandler;
            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>
        ///   Сброс состояний
        /// </summary>
        private void ResetValues()
        {
            // With m_Init set, each SetItemChecked below still reaches its ItemCheck handler, but
            // the handler returns at once. The finally block clears the flag even if a call
            // throws.
            m_Init = true;
            try
            {
                for (var i = 0; i < checkedListBoxInOutProt.Items.Count; i++)
                {
                    checkedListBoxInOutProt.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxInRecCirc.Items.Count; i++)
                {
                    checkedListBoxInRecCirc.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxProtects.Items.Count; i++)
                {
                    checkedListBoxProtects.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxVXN.Items.Count; i++)
                {
                    checkedListBoxVXN.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxService.Items.Count; i++)
                {
                    checkedListBoxService.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxKeyboard.Items.Count; i++)
                {
                    checkedListBoxKeyboard.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxSwitches.Items.Count; i++)
                {
                    checkedListBoxSwitches.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxPermissionsMatrix.Items.Count; i++)
                {
                    checkedListBoxPermissionsMatrix.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxSmvInputs.Items.Count; i++)
                {
                    checkedListBoxSmvInputs.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxDspStates.Items.Count; i++)
                {
                    checkedListBoxDspStates.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxSSFStates.Items.Count; i++)
                {
                    checkedListBoxSSFStates.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxSwRes.Items.Count; i++)
                {
                    checkedListBoxSwRes.SetItemChecked(i, false);
                }

                for (var i = 0; i < checkedListBoxSettingGroup.Items.Count; i++)
                {
                    checkedListBoxSettingGroup.SetItemChecked(i, false);
                }
            }
            finally
            {
                m_Init = false;
            }
        }

        /// <summary>
        ///   Форма получила фокус
        /// </summary>
        private void EmulLogicForm_Enter(object sender, EventArgs e)
        {
            // Tells tool-state listeners that this form became active, keyed by FormID. Leave
            // sends Inactive the same way.
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }

        /// <summary>
        ///   Форма потеряла фокус
        /// </summary>
        private void EmulLogicForm_Leave(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Inactive));
        }

        private void toolStripButtonDiscardEmul_Click(object sender, EventArgs e)
        {
            // Only requests the stop. The flag, button image and check state change when the
            // emulator replies Stoped.
            Term.Emulator.Stop();
        }

        /// <summary>
        /// Handles the interrupt list. An item's position equals its protect's position in
        /// ProtectList, because InitializeConfig adds one item per protect in that order. That
        /// position is also the bit written to the InOutProtect buffer.
        /// </summary>
        private void checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so e.NewValue holds the state being
            // set.
            if (EmulationFlag && !m_Init && Term != null)
            {
                Term.Emulator.WriteBit(EmulBufferType.InOutProtect, e.Index, e.NewValue == CheckState.Checked, true);
                if (e.NewValue == CheckState.Unchecked)
                {
                    // Unticking an interrupt also unticks every listed output of that protect.
                    // Each output's Logic bit is written false, with false as the last argument.
                    // SetItemCheckState raises checkedListBoxProtects_ItemCheck whenever the state
                    // actually changes.
                    foreach (var index in protOutItems[Term.Config91.ProtectList[e.Index]])
                    {
                        checkedListBoxProtects.SetItemCheckState(index, CheckState.Unchecked);
                        var ind = ((ItemData)checkedListBoxProtects.Items[index]).Index;
                        Term.Emulator.WriteBit(EmulBufferType.Logic, (ushort)ind, false, false);
                    }

                    // In Run mode, Logic bit 0 is then written back with the value it already
                    // holds, this time with true as the last argument. The per-output writes above
                    // passed false.
                    if (Term.WorkMode == TerminalWorkMode.Run)
                    {
                        Term.Emulator.WriteBit(EmulBufferType.Logic, 0,
                            Term.Emulator.GetBufferBit(EmulBufferType.Logic, 0), true);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the input relay bit at the stored Index into the Recept buffer. This handler
        /// tests EmulationFlag, while the other list handlers test the emulation button's Checked
        /// state.
        /// </summary>
        private void checkedListBoxInRecCirc_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!EmulationFlag || m_Init)
            {
                return;
            }

            var ind = ((ItemData)checkedListBoxInRecCirc.Items[e.Index]).Index;
            Term.Emulator.WriteBit(EmulBufferType.Recept, ind, e.NewValue == CheckState.Checked, true);
        }

        private void checkedListBoxOutRecCirc_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
            {
                return;
            }

            // Output relays share the Recept buffer with the input relays. Their Index values come
            // from the block layout in InitializeConfig, which starts at 0 or 16.
            var ind = ((ItemData)checkedListBoxOutRecCirc.Items[e.Index]).Index;
            Term.Emulator.WriteBit(EmulBufferType.Recept, ind, e.NewValue == CheckState.Checked, true);
        }

        private void checkedListBoxProtects_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
            {
                return;
            }

            // protIndex walks ProtectList in step with the interrupt list, so
            // GetItemChecked(protIndex) reads the tick for that protect's interrupt.
            var protIndex = 0;
            var controlProt = false;

            foreach (var czgProtect2 in Term.Config91.ProtectList)
            {
                foreach (var pinOut in protOutItems[czgProtect2])
                {
                    // If the clicked output belongs to a protect whose interrupt is unticked, the
                    // new state is forced to Unchecked and no bit is written. Example: protect 2
                    // is unticked and its outputs sit at positions 3 and 4; clicking position 3
                    // leaves it unticked.
                    if (pinOut == e.Index && !checkedListBoxInOutProt.GetItemChecked(protIndex))
                    {
                        e.NewValue = CheckState.Unchecked;
                        controlProt = true;
                    }
                }
                protIndex++;
            }
            // Index counts every output of every protect, used or not. It is therefore the Logic
            // buffer bit, not the list position.
            var index = ((ItemData)checkedListBoxProtects.Items[e.Index]).Index;
            if (!controlProt)
                Term.Emulator.WriteBit(EmulBufferType.Logic, (ushort)index, e.NewValue == CheckState.Checked,
                    true);
        }

        private void checkedListBoxVXNBuffer_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
            {
                return;
            }

            // Flex items write to VXNFlex at IndexFlex; all other items write to VXN at Index.
            var data = (ItemData)checkedListBoxVXN.Items[e.Index];
            if (data.IndexFlex >= 0)
                Term.Emulator.WriteBit(EmulBufferType.VXNFlex, data.IndexFlex, e.NewValue == CheckState.Checked, true);
            else
                Term.Emulator.WriteBit(EmulBufferType.VXN, data.Index, e.NewValue == CheckState.Checked, true);
        }

        /// <summary>
        /// An item's Index is the service signal's position before the first four signals were
        /// dropped, so the first visible item writes bit 4.
        /// </summary>
        private void checkedListBoxService_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
            {
                return;
            }

            var ind = ((ItemData)checkedListBoxService.Items[e.Index]).Index;
            Term.Emulator.WriteBit(EmulBufferType.Service, ind, e.NewValue == CheckState.Checked, true);
        }

        private void EmulLogicForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Emulation is stopped only if it is running and Destroy has not already asked for a
            // stop. The flag is cleared here at once, without waiting for the Stoped reply. The
            // handler detaches afterwards in every case, so no later emulator reply reaches this
            // form.
            if (EmulationFlag && toolStripButtonEmulFlag.Checked && !m_Closing)
            {
                Term.Emulator.Stop();
                EmulationFlag = false;
            }
            Term.Emulator.EmulatorCommandHandler -= Emulator_EmulatorCommandHandler;
        }

        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            // A running emulation is stopped before the lists are rebuilt for the new
            // configuration.
            if (EmulationFlag)
                Term.Emulator.Stop();
            InitializeConfig(terminal, newconfig as CzgConfig2);
        }

        /// <summary>
        /// Rebuilds every list from the configuration and stores each item's buffer bit in its
        /// ItemData. It is called from the Term setter and from UpdateConfig. The lists stay
        /// disabled until EmulationFlag turns on.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            if (config != null)
            {
                // protOutItems is refilled below with Add. Clearing it first prevents a
                // duplicate-key exception when the same protects arrive again.
                protOutItems.Clear();
                enableControls = false;
                if (terminal != null)
                {
                    // The emulation button also needs the terminal not to be updating settings.
                    // The reset and discard controls need only WriteEnabled.
                    toolStrip.Enabled = terminal.WriteEnabled;
                    toolStripButtonDiscardEmul.Enabled = terminal.WriteEnabled;
                    actEmulation.Enabled = toolStripButtonEmulFlag.Enabled =
                                           terminal.WriteEnabled && !terminal.SettingsUpdating;
                    actResetEmulation.Enabled = toolStripButtonReset.Enabled = terminal.WriteEnabled;
                }

                //Прерывания
                checkedListBoxInOutProt.Items.Clear();
                var index = 0;

                foreach (var protect in config.ProtectList)
                {
                    // Labels are numbered from 1, while Index stays zero-based. The first protect
                    // reads "1.Name" with Index 0.
                    checkedListBoxInOutProt.Items.Add(new ItemData(index + 1 + "." + protect.Name, index));
                    index++;
                    protOutItems.Add(protect, new List<int>());
                }

                //Защиты и автоматика
                checkedListBoxProtects.Items.Clear();
                index = 0;

                foreach (var protect in config.ProtectList)
                {
                    // Index advances for every output, used or not, but only used outputs get an
                    // item; protOutItems records the list position of each. Example: protect A has
                    // outputs 0 to 2 and output 1 is unused, so its items get Index 0 and 2 at
                    // positions 0 and 1. The first output of protect B then gets Index 3.
                    foreach (var output in protect.Outputs)
                    {
                        if (output.Used)
                        {
                            var item = new ItemData(protect.Name + " " + output.Name, index);
                            checkedListBoxProtects.Items.Add(item);
                            protOutItems[protect].Add(checkedListBoxProtects.Items.Count - 1);
                        }
                        index++;
                    }
                }

                //Выходные реле
                checkedListBoxOutRecCirc.Items.Clear();
                // Output relay bits start at 0 when the supply-and-control block has digital
                // inputs, and at 16 otherwise.
                index = config.BlockList.IsSupplyAndControlContainsDigitalInputs ? 0 : 16;

                var inputBlocks = config.BlockList.GetDigitalInputsBlocksWithControlBlock.ToList();
                for (var nPin = 0; nPin < inputBlocks.Count; nPin++)
                {
                    var num = 1;
                    var stmp = Resources.EmulLogicForm2_InitializeConfig_P + (nPin + 1) + ".";
                    // Only recept circuits are listed, numbered 1, 2 and so on by num. Index,
                    // however, is index + c, the circuit's position among all circuits of the
                    // block.
                    for (var c = 0; c < inputBlocks[nPin].CircuitCount; c++)
                    {
                        if (inputBlocks[nPin].Circuits[c] is CzgReceptBlockCircuit2)
                        {
                            var name = stmp + num++ + " " + inputBlocks[nPin].Circuits[c].Name;
                            var item = new ItemData(name, index + c);
                            checkedListBoxOutRecCirc.Items.Add(item);
                        }
                    }
                    // After each block the index is rounded up to the next multiple of 16.
                    // Example: starting at 16, a block with 10 circuits moves it to 26 and then by
                    // 6 to 32. A block with 16 circuits moves it by exactly 16.
                    index += inputBlocks[nPin].CircuitCount;
                    if (inputBlocks[nPin].CircuitCount % 16 != 0)
                        index += 16 - inputBlocks[nPin].CircuitCount % 16;
                }
                if (terminal != null)
                {
                    // Each section below is built only when the memory map reports more blocks
                    // than the number in its test. Otherwise that list keeps whatever it held
                    // before.
                    if (terminal.MemMapManager.CountBlocks > 56)
                    {

                        //Буфер пользовательских сигналов
                        checkedListBoxVXN.Items.Clear();
                        if (config.LogicElements.Count(logicElem => logicElem is ProgramLining) > 0)
                        {
                            // Non-flex linings take Index 0, 1 and so on. Flex linings used in
                            // flex logic continue Index from there and get their own IndexFlex
                            // counting from 0. Example: three non-flex and two flex linings give
                            // Index 0 to 4, with IndexFlex 0 and 1 on the last two.
                            var ind = 0;

                            foreach (
                                var programLining in
                                    config.LogicElements.OfType<ProgramLining>().Where(pl => !pl.IsFlex))
                            {
                                checkedListBoxVXN.Items.Add((new ItemData(String.Format("{0}({1})", programLining.Name,
                                            programLining.Name), ind++)));
                            }
                            var indFlex = 0;
                            foreach (
                                var programLining in
                                    config.LogicElements.OfType<ProgramLining>()
                                          .Where(pl => pl.IsFlex && pl.IsUseInFlexLogic))
                            {
                                checkedListBoxVXN.Items.Add((new ItemData(String.Format("{0}({1})", programLining.Name,
                                            programLining.Name), ind++, indFlex++)));
                            }
                        }
                    }

                    if (terminal.MemMapManager.CountBlocks > 66)
                    {

                        //Абстрактные сигналы
                        checkedListBoxService.Items.Clear();
                        var num = 0;
                        foreach (var serviceSignal in config.LZGConfig.ServiceSignalList)
                        {
                            checkedListBoxService.Items.Add(new ItemData(serviceSignal.Name, num++));
                        }
                        // The first four service signals are removed from the list, but the
                        // remaining items keep the Index given above, so the first one carries
                        // Index 4. With four or fewer signals the list ends up empty and the group
                        // is hidden.
                        if (checkedListBoxService.Items.Count <= 4)
                            checkedListBoxService.Items.Clear();
                        else
                        {
                            for (var i = 0; i < 4; i++)
                                checkedListBoxService.Items.RemoveAt(0);
                        }
                        groupBoxService.Visible = checkedListBoxService.Items.Count > 0;
                        // The height fits the item count plus two extra rows. It reads the
                        // rectangle of item 0, so it is set only when at least one item remains.
                        if (checkedListBoxService.Items.Count > 0)
                            groupBoxService.Height = groupBoxService.PreferredSize.Height +
                                                     checkedListBoxService.GetItemRectangle(0).Height*
                                                     (checkedListBoxService.Items.Count + 2);
                    }

                    //Готовность виртуальных входных сигналов
                    groupBoxVirtualInputReady.Visible = terminal.MemMapManager[98] != null;
                    // Virtual input items are built even when their group is hidden;
                    // OnEmulatorStarted reads their bits only when it is visible. Index equals
                    // list position.
                    var virtualInputReadyBlocks = terminal.Config91.BlockList.GetBlocksOfType(
                        LzgBlockType2.VirtualInput);
                    checkedListBoxVirtualInputReady.Items.Clear();
                    index = 0;
                    foreach (var czgBlock2 in virtualInputReadyBlocks)
                    {
                        checkedListBoxVirtualInputReady.Items.Add(new ItemData(czgBlock2.Name, index++));
                    }

                    //Клавиши
                    if (terminal.MemMapManager.CountBlocks > 68)
                    {
                        checkedListBoxKeyboard.Items.Clear();
                        var ind = 0;
                        foreach (var eventKbn in config.LZGConfig.KeyboardEvents)
                        {
                            // Events with an empty name get no item, but ind still advances, so
                            // Index is the event's position in KeyboardEvents. Example: events
                            // "A", "", "B" give items with Index 0 and 2.
                            if (!eventKbn.Name.Equals(String.Empty))
                            {
                                var item = new ItemData(eventKbn.Name, ind);
                                checkedListBoxKeyboard.Items.Add(item);
                            }
                            ind++;
                        }
                    }

                    //Коммутационные аппараты
                    if (terminal.MemMapManager.CountBlocks > 89)
                    {
                        checkedListBoxSwitches.Items.Clear();
                        var cnt = 0;
                        // The first item is a fixed entry with Index 0. The elements that follow
                        // take Index 16 and up.
                        checkedListBoxSwitches.Items.Add(new ItemData(Melrevio.Common.Properties.Resources.LogicView2_SyncMnemoSwitchesControlElement_ControlByMnemo, cnt++));
                        // Switch elements come first, then user dynamic elements, in one combined
                        // list.
                        var comutators = config.MnemoSchemeElements.OfType<SwitchElementBase>().Select(x => (MnemoSchemeElement)x).ToList();
                        var userComutators = config.MnemoSchemeElements.OfType<UserDynamicElement>()
                            .Select(x => (MnemoSchemeElement)x).ToArray();
                        comutators.AddRange(userComutators);
                        var newComutators = comutators.ToList();

                        foreach (var comutator in comutators)
                        {
                            var comm = comutator;

                            // IndexOf returns the first occurrence, which matches the loop
                            // position when no element appears twice.
                            var index2 = newComutators.IndexOf(comm);
                            // Breakers are named "Br" and other switches "Sw", followed by their
                            // 1-based position in the combined list; user elements use their own
                            // ElementName. Example: the third element, a breaker, becomes "Br3"
                            // with Index 18.
                            var name = comm is BreakerElement ? "Br" : "Sw";
                            var userEl = comm as UserDynamicElement;
                            if (userEl != null)
                            {
                                name = userEl.ElementName;
                            }
                            else
                                name += (index2 + 1);
                            var item = new ItemData(name, 16 + index2); //16 - число выходных циркуляций у терминала
                            checkedListBoxSwitches.Items.Add(item);
                        }
                    }

                    //Матрица прав
                    if (terminal.MemMapManager.CountBlocks > 112)
                    {
                        // Index is the function's position in UserFunctions, and every function
                        // gets an item.
                        checkedListBoxPermissionsMatrix.Items.Clear();
                        var ind = 0;
                        foreach (var function in config.UserFunctions)
                        {
                            checkedListBoxPermissionsMatrix.Items.Add(new ItemData(function.FunctionName, ind));
                            ind++;
                        }
                    }

                    //Ethernet входы
                    if (terminal.MemMapManager.CountBlocks > 119 && Term.Config.CzgVersion >= "4.5.0.0")
                    {
                        checkedListBoxSmvInputs.Items.Clear();
                        var blocks = terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.BlockSv)
                                                .Cast<CzgSvBlock>()
                                                .OrderBy(input => input.BlockAddress).ToList();
                        var smvStatesList = terminal.Config91.LZGConfig.SmvBlockStatesList;
                        if (smvStatesList.Count > 0)
                        {
                            if (Term.Config.CzgVersion >= "4.5.0.5")
                            {
                                var block = blocks.FirstOrDefault();
                                if (block != null)
                                {
                                    var dataSetNames = block.GetDataSetNames();
                                    var states = smvStatesList.Where(s => s.Type == 0).ToArray();
                                    index = states.Length;
                                    for (var i = 0; i < states.Length; i++)
                                    {
                                        if (states[i].ShowInArm)
                                            checkedListBoxSmvInputs.Items.Add(new ItemData(
                                                String.Format("[{0}]: {1} {2}.{3}", i + 1, block.Name, block.LzgName, states[i].Name), i));
                                    }
                                    states = smvStatesList.Where(s => s.Type == 1).ToArray();
                                    foreach (var dataSetName in dataSetNames)
                                    {
                                        foreach (var state in states)
                                        {
                                            if (state.ShowInArm)
                                                checkedListBoxSmvInputs.Items.Add(new ItemData(
                                                    String.Format("[{0}]: {1} {2} {3}.{4}", index + 1, block.Name, block.LzgName, dataSetName, state.Name), index));
                                            index++;
                                        }
                                    }
                                }
                            }

                            #region Версия < 4.5.5
                            else
                            {
                                // Older configurations list every block in address order and drop
                                // the first data set name of each. Every remaining data set is
                                // paired with every state. The index runs on across all blocks and
                                // appears 1-based in the label.
                                index = 0;
                                foreach (var block in blocks)
                                {
                                    var dataSetNames = block.GetDataSetNames();
                                    if (dataSetNames.Count > 0)
                                        dataSetNames.RemoveAt(0); //имя набора данных по умолчанию

                                    foreach (var dataSetName in dataSetNames)
                                    {
                                        foreach (var state in smvStatesList)
                                        {
                                            checkedListBoxSmvInputs.Items.Add(new ItemData(
                                                String.Format("[{0}]: {1} {2} {3}.{4}", index + 1, block.Name, block.LzgName, dataSetName, state.Name), index));
                                            index++;
                                        }
                                    }
                                }
                            }
                            #endregion
                        }

                    }

                    if (Term.Config.CzgVersion >= "4.5.0.2")
                    {
                        // Состояния ДВС
                        if (terminal.MemMapManager.CountBlocks > 123)
                        {
                            checkedListBoxDspStates.Items.Clear();
                            index = 0;
                            // States not used in logic get no item, but the index still advances,
                            // so both the label number and Index give the state's position in
                            // DspStates. The SSF list below follows the same rule.
                            foreach (var state in Term.Config91.DspStates)
                            {
                                if (state.UseInLogic)
                                {
                                    checkedListBoxDspStates.Items.Add(new ItemData(String.Format("[{0}]: {1}", index + 1, state.Name), index));
                                }
                                index++;
                            }
                        }

                        // Состояния ССФ
                        if (terminal.MemMapManager.CountBlocks > 125)
                        {
                            checkedListBoxSSFStates.Items.Clear();
                            index = 0;
                            foreach (var state in Term.Config91.SSFStates)
                            {
                                if (state.UseInLogic)
                                {
                                    checkedListBoxSSFStates.Items.Add(new ItemData(String.Format("[{0}]: {1}", index + 1, state.Name), index));
                                }
                                index++;
                            }
                        }

                        // Ресурс выключателей
                        if (Term.Config.CzgVersion >= "4.5.0.3")
                        {
                            checkedListBoxSwRes.Items.Clear();
                            index = 0;
                            // Every name from the helper gets an item, with Index equal to its
                            // position.
                            List<LogicSyncItem> names = SwitchResHelper.GetResourceOfSwitchesOutputNames(Term.Config91);
                            foreach (var name in names)
                            {
                                checkedListBoxSwRes.Items.Add(new ItemData(String.Format("[{0}]: {1}", index + 1, name.Name), index));
                                index++;
                            }
                        }
                    }

                    // Setting groups are numbered from 1 in the label and from 0 in Index. On
                    // older versions, or when there are no suites, the group is hidden.
                    if (Term.Config.CzgVersion >= "4.5.0.4" && Term.Config91.SettingSuiteList.Any())
                    {
                        checkedListBoxSettingGroup.Items.Clear();
                        for (var i = 0; i < Term.Config91.SettingSuiteList.Count(); i++)
                        {
                            checkedListBoxSettingGroup.Items.Add(new ItemData(Properties.Resources.EmulLogicForm2_InitializeConfig_SettingGroup + (i + 1), i));
                        }
                        gbSettingGroups.Visible = true;
                    }
                    else
                        gbSettingGroups.Visible = false;
                }
            }
            // Any earlier subscription is removed first, so the handler is attached once.
            // FormClosing removes it. Term is used here even when config is null.
            Term.Emulator.EmulatorCommandHandler -= Emulator_EmulatorCommandHandler;
            Term.Emulator.EmulatorCommandHandler += Emulator_EmulatorCommandHandler;
            // Init runs on every rebuild, after the handler is attached, so the handler receives
            // the replies that follow.
            Term.Emulator.Init();
        }

        /// <summary>
        /// Turns emulator replies into form state. Changes to EmulationFlag happen here rather than
        /// in the button's action handler.
        /// </summary>
        private void Emulator_EmulatorCommandHandler(object sender, EmulatorResult result)
        {
            switch (result)
            {
                case EmulatorResult.AlreadyRunning:
                case EmulatorResult.AlreadyStoped:
                    Melrevio.Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.Melrevio_ARM_EmulationAlreadyRunning);
                    // When the emulator reports it is already running or already stopped, the form
                    // shows the message and treats emulation as on, which enables the lists. The
                    // emulation button itself is then disabled.
                    actEmulation.Enabled = EmulationFlag = true;
                    toolStripButtonEmulFlag.Enabled = false;

                    break;
                // On stop, the button image, the flag and the button's check state are restored.
                // Setting EmulationFlag to false also clears every list silently.
                case EmulatorResult.Stoped:
                    toolStripButtonEmulFlag.Image = Resources.EmulRunImage;
                    EmulationFlag = false;
                    toolStripButtonEmulFlag.Checked = EmulationFlag;
                    actEmulation.Enabled = toolStripButtonEmulFlag.Enabled = true;

                    // Completes a close that Destroy started by asking for a stop.
                    if (m_Closing)
                        Destroyed = true;
                    break;
                case EmulatorResult.Started:
                    OnEmulatorStarted();
                    break;
                case EmulatorResult.LogicNotFound:
                    // When no logic is found, the flag is cleared without changing the button
                    // image or check state.
                    EmulationFlag = false;
                    break;
            }
        }

        private void OnEmulatorStarted()
        {
            //Включение эмуляции
            toolStripButtonEmulFlag.Image = Resources.StopEmulImage;
            // The flag is set first, which enables the lists. The check marks are then loaded from
            // the emulator buffers with m_Init set, so the loads are not written back.
            EmulationFlag = true;
            toolStripButtonEmulFlag.Checked = EmulationFlag;

            //Инициализация состояний выходных сигналов
            m_Init = true;
            try
            {
                // Interrupt items are read by list position, because that position is also the
                // bit. The other lists read the bit stored in each ItemData.
                for (var i = 0; i < checkedListBoxInOutProt.Items.Count; i++)
                {
                    checkedListBoxInOutProt.SetItemChecked(i, Term.Emulator.GetBufferBit(EmulBufferType.InOutProtect, i));
                }
                for (var i = 0; i < checkedListBoxService.Items.Count; i++)
                {
                    checkedListBoxService.SetItemChecked(i,
                        Term.Emulator.GetBufferBit(EmulBufferType.Service,
                            ((ItemData)checkedListBoxService.Items[i]).Index));
                }
                for (var i = 0; i < checkedListBoxVXN.Items.Count; i++)
                {
                    var data = (ItemData)checkedListBoxVXN.Items[i];
                    if (data.IndexFlex >= 0)
                        checkedListBoxVXN.SetItemChecked(i, Term.Emulator.GetBufferBit(EmulBufferType.VXNFlex, data.IndexFlex));
                    else
                        checkedListBoxVXN.SetItemChecked(i, Term.Emulator.GetBufferBit(EmulBufferType.VXN, data.Index));
                }
                if (groupBoxVirtualInputReady.Visible)
                {
                    for (var i = 0; i < checkedListBoxVirtualInputReady.Items.Count; i++)
                    {
                        checkedListBoxVirtualInputReady.SetItemChecked(i,
                            Term.Emulator.GetBufferBit(EmulBufferType.VirtualInputReady, i));
                    }
                }
                for (var i = 0; i < checkedListBoxKeyboard.Items.Count; i++)
                {
                    checkedListBoxKeyboard.SetItemChecked(i,
                        Term.Emulator.GetBufferBit(EmulBufferType.KeybdEvents,
                            ((ItemData)checkedListBoxKeyboard.Items[i]).Index));
                }
                for (var i = 0; i < checkedListBoxSwitches.Items.Count; i++)
                {
                    var ind = ((ItemData)checkedListBoxSwitches.Items[i]).Index;

                    checkedListBoxSwitches.SetItemChecked(i,
                        Term.Emulator.GetBufferBit(EmulBufferType.Switches, ind));
                }
                for (var i = 0; i < checkedListBoxPermissionsMatrix.Items.Count; i++)
                {
                    var ind = ((ItemData)checkedListBoxPermissionsMatrix.Items[i]).Index;

                    checkedListBoxPermissionsMatrix.SetItemChecked(i,
                        Term.Emulator.GetBufferBit(EmulBufferType.PermMatrix, ind));
                }
                // The SMV and setting-group lists are read only when their group boxes are
                // visible.
                if (gbSmvInputs.Visible)
                {
                    for (var i = 0; i < checkedListBoxSmvInputs.Items.Count; i++)
                    {
                        var ind = ((ItemData)checkedListBoxSmvInputs.Items[i]).Index;

                        checkedListBoxSmvInputs.SetItemChecked(i,
                            Term.Emulator.GetBufferBit(EmulBufferType.SmvProperties, ind));
                    }
                }

                if (gbSettingGroups.Visible)
                {
                    for (var i = 0; i < checkedListBoxSettingGroup.Items.Count; i++)
                    {
                        var ind = ((ItemData)checkedListBoxSettingGroup.Items[i]).Index;
                        checkedListBoxSettingGroup.SetItemChecked(i, Term.Emulator.GetBufferBit(EmulBufferType.SettingsGroup, ind));
                    }
                }
            }
            finally
            {
                m_Init = false;
            }
        }

        /// <summary>
        /// When emulation is running and no stop has been requested, Destroy only asks the emulator
        /// to stop and sets m_Closing. The Stoped reply later marks the form destroyed. In every
        /// other case the form is marked destroyed at once.
        /// </summary>
        public override void Destroy()
        {
            if (EmulationFlag && toolStripButtonEmulFlag.Checked && !m_Closing)
            {
                Term.Emulator.Stop();
                m_Closing = true;
            }
            else
                Destroyed = true;
        }

        private void checkedListBoxVirtualInputReady_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
            {
                return;
            }

            // Index equals list position here, because every virtual input block got an item.
            var ind = ((ItemData)checkedListBoxVirtualInputReady.Items[e.Index]).Index;
            Term.Emulator.WriteBit(EmulBufferType.VirtualInputReady, ind, e.NewValue == CheckState.Checked, true);
        }

        private void checkedListBoxKeyboard_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
            {
                return;
            }

            var ind = ((ItemData)checkedListBoxKeyboard.Items[e.Index]).Index;
            Term.Emulator.WriteBit(EmulBufferType.KeybdEvents, ind, e.NewValue == CheckState.Checked, true);
        }

        private void checkedListBoxSwitches_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
            {
                return;
            }

            var ind = ((ItemData)checkedListBoxSwitches.Items[e.Index]).Index;
            // The fixed first entry writes bit 0, and each element writes 16 plus its position in
            // the combined list.
            Term.Emulator.WriteBit(EmulBufferType.Switches, ind, e.NewValue == CheckState.Checked, true);
        }

        private void checkedListBoxPermissionsMatrix_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
            {
                return;
            }

            var ind = ((ItemData)checkedListBoxPermissionsMatrix.Items[e.Index]).Index;
            Term.Emulator.WriteBit(EmulBufferType.PermMatrix, ind, e.NewValue == CheckState.Checked, true);
        }

        private void checkedListBoxSmvInputs_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
            {
                return;
            }

            var ind = ((ItemData)checkedListBoxSmvInputs.Items[e.Index]).Index;
            Term.Emulator.WriteBit(EmulBufferType.SmvProperties, ind, e.NewValue == CheckState.Checked, true);
        }

        //ДВС
        private void checkedListBoxDspStates_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
                return;
            var ind = ((ItemData)checkedListBoxDspStates.Items[e.Index]).Index;
            // Index is the state's position in DspStates, including states that have no item.
            Term.Emulator.WriteBit(EmulBufferType.DspStates, ind, e.NewValue == CheckState.Checked, true);
        }

        //ССФ
        private void checkedListBoxSSFStates_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
                return;
            var ind = ((ItemData)checkedListBoxSSFStates.Items[e.Index]).Index;
            Term.Emulator.WriteBit(EmulBufferType.SsfStates, ind, e.NewValue == CheckState.Checked, true);
        }

        //Ресурс выключателей.
        private void checkedListBoxSwRes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
                return;
            var ind = ((ItemData)checkedListBoxSwRes.Items[e.Index]).Index;
            Term.Emulator.WriteBit(EmulBufferType.SwitchRes, ind, e.NewValue == CheckState.Checked, true);
        }

        /// <summary>
        /// Makes the setting groups behave as a single choice: exactly one stays ticked.
        /// </summary>
        private void checkedListBoxSettingGroup_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!toolStripButtonEmulFlag.Checked || m_Init)
                return;

            var index = ((ItemData)checkedListBoxSettingGroup.Items[e.Index]).Index;
            // The handler detaches itself so the SetItemChecked calls below do not re-enter it. It
            // reattaches at the end.
            checkedListBoxSettingGroup.ItemCheck -= checkedListBoxSettingGroup_ItemCheck;
            // Forcing Checked means that clicking the already ticked group cannot leave no group
            // selected.
            e.NewValue = CheckState.Checked;
            // Every group bit is written, true only for the chosen group, and only the last write
            // passes true as the final argument. Example: with three groups, choosing the second
            // writes false, true, false.
            for (int i = 0; i < checkedListBoxSettingGroup.Items.Count; i++)
            {
                checkedListBoxSettingGroup.SetItemChecked(i, i == index);
                Term.Emulator.WriteBit(EmulBufferType.SettingsGroup, i, i == index, i == checkedListBoxSettingGroup.Items.Count - 1);
            }
            checkedListBoxSettingGroup.ItemCheck += checkedListBoxSettingGroup_ItemCheck;
        }

        /// <summary>
        /// By the time this runs the button has already toggled through CheckOnClick, so Checked
        /// means a start was requested. Nothing happens outside Run mode or while the ADC services
        /// form is open.
        /// </summary>
        private void actEmulation_Execute(object sender, EventArgs e)
        {
            if (Term.WorkMode == TerminalWorkMode.Run)
            {
                if (BaseTerminal.FormADCOpened)
                {
                    Melrevio.Common.Common.ShowInfo(Properties.Resources.ADCServicesFormOpened);
                    return;
                }

                if (toolStripButtonEmulFlag.Checked)
                {
                    // The lists are cleared silently before starting so no stale marks remain. The
                    // flag itself turns on only when the Started reply arrives.
                    ResetValues();
                    Term.Emulator.Start(EmulationType.Checking);
                }
                else
                    Term.Emulator.Stop();
            }
        }

        private void actResetEmulation_Execute(object sender, EventArgs e)
        {
            if (Term == null || Term.WorkMode != TerminalWorkMode.Run)
                return;
            // Every listed protect output bit is written false. Only the write for the last item
            // passes true as the final argument.
            foreach (ItemData item in checkedListBoxProtects.Items)
            {
                Term.Emulator.WriteBit(EmulBufferType.Logic, item.Index, false,
                    item == checkedListBoxProtects.Items[checkedListBoxProtects.Items.Count - 1]);
            }
            // Unticking the list afterwards raises checkedListBoxProtects_ItemCheck for each
            // ticked item, which writes false again with true as the final argument. The service
            // item at position 8 is then ticked through its handler. Because the first four
            // signals were dropped, that item carries Index 12, and the list needs at least nine
            // items.
            for (var i = 0; i < checkedListBoxProtects.Items.Count; i++)
            {
                checkedListBoxProtects.SetItemChecked(i, false);
            }
            //Утановка готовности к работе 
            checkedListBoxService.SetItemChecked(8, true);
        }

        private void actEmulation_Update(object sender, EventArgs e)
        {
            // Recomputed whenever the action list raises Update, so emulation can be toggled only
            // while the terminal is writable and is not updating settings.
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.Enabled = Term.WriteEnabled && !Term.SettingsUpdating;
        }

        private void actResetEmulation_Update(object sender, EventArgs e)
        {
            // Reset is available only while emulation is on and the terminal is writable.
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.Enabled = Term.WriteEnabled && EmulationFlag;
        }

        private void splitter_MouseUp(object sender, MouseEventArgs e)
        {
            // The drag offset is capped at a quarter of the form width. Example: width 800,
            // splitter15 at X 500, released at e.X 300: the offset becomes 200 and panel8 becomes
            // 728 wide.
            panel8.Width = splitter15.Location.X + Math.Min(e.X, Width / 4) + 28;
        }

        private void splitter_MouseDown(object sender, MouseEventArgs e)
        {
            // Widens panel8 by a quarter of the form width when a splitter is pressed. MouseUp
            // then sets the final width from the drag.
            panel8.Width += Width / 4;
        }
    }
}
