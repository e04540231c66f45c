/*
 * Lets the user force protection outputs, reception-circuit bits, programmed in/out protections
 * and user-buffer bits in a terminal's memory while it is in DebugSh mode, and put them back
 * afterwards. Every hardware step is queued on Term.MemoryReader or Term.MemoryWriter with a
 * client ID. Its reply arrives in ISubscriber.Handle or ISubscriberWrite.Handle, which queues the
 * next step, so starting and exiting emulation are chains of callbacks rather than straight-line
 * code. A background thread only waits on _progressThreadWaitEvent and reports a timeout. The
 * ushort buffers mirror terminal blocks and are the state every handler shares.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.UUtils;

namespace Melrevio.ARM.Forms
{
    /// <summary>
    /// Implements the terminal, tool strip, settings, font and memory-subscriber interfaces, so the
    /// host can hand it a terminal and route that terminal's read and write replies back into this
    /// form.
    /// </summary>
    public sealed class EmulLogicForm: BaseForm, ITerminalSupport, IToolStripMenuSupport, ISettingsSupport, ISubscriber, IFontSupport, ISubscriberWrite
    {
        private int MaxEmulExitCmdCount = 4;
        /// <summary>
        /// Joined with the profile folder in the constructor; the root tag and the four width
        /// attributes below are the whole content of the settings file.
        /// </summary>
        private const string SettingsFileName = "EmulLogicForm.xml";
        private const string RootTagName = "EmulLogicForm";
        private const string InOutProtWidthAttributeName = "InOutProtWidth";
        private const string RecCircWidthAttributeName = "RecCircWidth";
        private const string ROWidthAttributeName = "ROWidth";
        private const string ProtectWidthAttributeName = "ProtectWidth";


        /// <summary>
        /// Client IDs for reads. Their replies arrive in ISubscriber.Handle, so they may share
        /// numbers with the write IDs below, whose replies arrive in ISubscriberWrite.Handle.
        /// </summary>
        private const int EmulLogicFlagClientID = 1;
        private const int EmulIMOSFlagClientID = 2;
        private const int InOutProtectClientID = 3;
        private const int CheckEmulLogicFlagClientID = 4;
        private const int CheckEmulIMOSFlagClientID = 5;
        private const int UserBufferClientID = 6;

        /// <summary>
        /// Client IDs for writes. Several calls pass the literals 1, 2, 5, 7, 8 and 9, which equal
        /// SetEmulDataWriteClientID, ResetEmulLogicWriteClientID,
        /// BeginEmulDataRecCircBufferWriteClientID, RecCircBufferEndWriteClientID,
        /// InOutProtBufferEndWriteClientID and EmulLogicEndWriteClientID. Renumbering a constant
        /// here means changing those literals and the literal case 8 too.
        /// </summary>
        private const int SetEmulDataWriteClientID = 1;
        private const int ResetEmulLogicWriteClientID = 2;
        private const int BeginEmulDataEmulBufferWriteClientID = 3;
        private const int BeginEmulDataEmulLogicFlagWriteClientID = 4;
        private const int BeginEmulDataRecCircBufferWriteClientID = 5;
        private const int EmulBufferEndWriteClientID = 6;
        private const int RecCircBufferEndWriteClientID = 7;
        private const int InOutProtBufferEndWriteClientID = 8;
        private const int EmulLogicEndWriteClientID = 9;
        private const int UserBufferEndWriteClientID = 10;

        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;
        /// <summary>
        /// Raised by the EmulationFlag setter on every assignment, including the repeated |=
        /// updates made while flag replies are processed.
        /// </summary>
        public event EventHandler EmulFlagChangeHandler;

        /// <summary>
        /// Watchdog for the current start, check or exit operation; each operation replaces it with
        /// a fresh thread.
        /// </summary>
        private Thread ProgressThread;
        /// <summary>
        /// Set when an operation finishes or the form closes, which ends the watchdog's wait before
        /// it can show its error.
        /// </summary>
        private readonly ManualResetEvent _progressThreadWaitEvent = new ManualResetEvent(false);

        /// <summary>
        /// True between ClearReceptionCircuitEmulBuffer and its write reply, so the
        /// BeginEmulDataRecCircBufferWriteClientID case can tell the second reception-circuit write
        /// of the start chain from the first.
        /// </summary>
        private bool m_ClearRecBuf;
        /// <summary>
        /// Terminal memory blocks taken from MemMapManager in InitializeConfig. Their Size is used
        /// as the element count of the matching ushort arrays, so addresses and sizes are in 16-bit
        /// words.
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockEmulBuffer;
        private LZGMemoryBlock m_lzgMemoryBlockEmulLogicFlag;

        private LZGMemoryBlock m_lzgMemoryBlockInOutProtBuffer;
        private LZGMemoryBlock m_lzgMemoryBlockRecCircBuffer;
        private LZGMemoryBlock m_lzgMemoryBlockUserBuffer;

        /// <summary>
        /// In each of these buffers, bit n of element k stands for list item or bit index k*16+n.
        /// </summary>
        private ushort[] m_EmulBuffer; //Буфер эмуляции логики
        private ushort[] m_InOutProtBuffer; //Буфер опрограммированных защит
        /// <summary>
        /// The m_Old buffers keep what was read from the terminal when emulation started and are
        /// written back on a normal exit.
        /// </summary>
        private ushort[] m_OldInOutProtBuffer; //Старый буфер опрограммированных защит
        private ushort[] m_OldUserBuffer; //Старый пользовательский буфер
        private ushort[] m_RecCircBuffer; //Буфер эмуляции логики
        private ushort[] m_UserBuffer; //Пользовательский буфер

        private int m_EmulExitCount; //Счетчик команд на выход из эмуляции (сброс флага, очистка буферов)
        /// <summary>
        /// Makes sure the emulation-already-running notice is shown at most once per SetEmul or
        /// CheckEmul.
        /// </summary>
        private bool m_EmulMessaged;
        /// <summary>
        /// Counts flag-read replies on the SetEmul path; the start chain begins when it reaches 2.
        /// </summary>
        private int m_FlagChecked;
        /// <summary>
        /// While true, checkedListBox_ItemCheck ignores check changes, so filling the in/out
        /// protection list from a terminal read does not write every bit back.
        /// </summary>
        private bool m_Init;
        /// <summary>
        /// Counts flag replies on the CheckEmul path; at 2 the wait UI is cleared.
        /// </summary>
        private int m_StartFlagChecked;
        /// <summary>
        /// Accumulates WaitAnswerSet bits as start-chain replies arrive.
        /// </summary>
        private WaitAnswerSet m_WaitAnswerSet;
        /// <summary>
        /// 0 when no emulation was detected, 1 when the logic flag block reported nonzero, 2 when
        /// block 8 did; the last nonzero flag reply decides.
        /// </summary>
        private int m_WhoIsEmul;
        /// <summary>
        /// Set by the discard button and cleared by CheckEmulationExit once the exit chain
        /// completes.
        /// </summary>
        private bool _discarding;
        private Melrevio.ARMLib.Terminals.TerminalE3.Terminal _Term;
        private bool m_EmulationFlag;
        private Font m_UserFont;
        private string m_FormSettingsFileName = string.Empty;

        /// <summary>
        /// Setting it mirrors the value to _Term.Emulation and enables or disables the discard
        /// button, but only while a terminal is attached; the change event fires either way.
        /// </summary>
        public bool EmulationFlag
        {
            get { return m_EmulationFlag; }
            set
            {
                m_EmulationFlag = value;
                if (_Term != null)
                {
                    _Term.Emulation = value;
                    toolStripButtonDiscardEmul.Enabled = m_EmulationFlag;
                }
                OnEmulFlagChange(EventArgs.Empty);
            }
        }

        public ToolStripItemCollection ToolStripItems
        {
            get { return toolStrip.Items; }
        }

        /// <summary>
        /// Returns a new empty array on each call, so this form offers no extra items through
        /// IToolStripMenuSupport.
        /// </summary>
        public ToolStripItem[] FormToolStripItems
        {
            get { return new ToolStripItem[] {}; }
        }

        /// <summary>
        /// Applies the chosen font to the whole form as well as storing it.
        /// </summary>
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                Font = value;
            }
        }

        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        /// <summary>
        /// Assigning a different non-null terminal rebuilds lists and buffers from its Config81 and
        /// starts CheckEmul. Assigning the same terminal, or null, only stores it.
        /// </summary>
        public Melrevio.ARMLib.Terminals.TerminalE3.Terminal Term
        {
            get { return _Term; }
            set
            {
                if (_Term != value)
                {
                    _Term = value;

                    if (_Term != null)
                    {
                        InitializeConfig(_Term, _Term.Config81);
                    }
                }
            }
        }

        public ToolStrip FormToolStrip
        {
            get { return toolStrip; }
        }

        /// <summary>
        /// Splitter widths are loaded before any terminal is assigned. TabText copies the caption
        /// that InitializeComponent set from resources.
        /// </summary>
        public EmulLogicForm(string settingsprofile)
        {
            InitializeComponent();

            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            (this as ISettingsSupport).LoadSettings(FormSettingsFileName);

            TabText = Text;
        }

        private void OnEmulFlagChange(EventArgs e)
        {
            if (EmulFlagChangeHandler != null) EmulFlagChangeHandler(this, e);
        }

        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            if (FormToolStateChangeHandler != null) FormToolStateChangeHandler(this, e);
        }

        /// <summary>
        /// Runs on its own thread and does nothing but wait. It resets the event first, so only a
        /// Set made after that point ends the wait. If nothing sets it within the timeout, it shows
        /// an error. Callers pass 15000 for exit chains and 10000 for flag reads, so a timeout
        /// above 10000 is reported as a write failure and any other as a read failure.
        /// </summary>
        private void ProgressThreadMethod(Object parameter)
        {
            _progressThreadWaitEvent.Reset();
            int timeout = (int)parameter; //Количество миллисекунд, после которых всплывет сообщение
            if (!_progressThreadWaitEvent.WaitOne(timeout))
            {
                if (timeout > 10000)
                {
                    Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantWriteDataToTerm);
                }
                else
                {
                    Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantReadTermData);
                }
            }
        }

        /// <summary>
        /// Shows a marquee progress bar with the given text. DisableStartWaitProgressThread,
        /// CheckEmulationExit and the reply handlers hide it again.
        /// </summary>
        private void InitializeStatusStrip(string statusText)
        {
            toolStripStatusLabel.Text = statusText;
            toolStripProgressBar.Value = 50;
            toolStripProgressBar.Visible = true;
            toolStripStatusLabel.Visible = true;
            toolStripProgressBar.Style = ProgressBarStyle.Marquee;
        }

        private void ResetEmul()
        {
            m_EmulExitCount = 0;
            toolStrip.Enabled = false;
            InitializeStatusStrip(Melrevio.Common.Properties.Resources.Melrevio_ARM_EmulationExit);

            m_WaitAnswerSet = WaitAnswerSet.None;
            // Throws rather than start a second watchdog while the previous thread's state is
            // exactly Running.
            if (ProgressThread.ThreadState == System.Threading.ThreadState.Running)
            {
                throw new ARMException(
                    "ProgressThread still running. Can't create new thread for exiting from emulation. EmulIMOSForm.cs.");
            }
            ProgressThread = new Thread(ProgressThreadMethod);
            ProgressThread.Start(15000);

            var data = new List<byte>();

            // Words are serialized in buffer order, two bytes each, so the byte list is twice the
            // block size.
            for (int i = 0; i < m_EmulBuffer.Length; i++)
            {
                m_EmulBuffer[i] = 0;
                data.AddRange(Utils.ToByteArray(m_EmulBuffer[i]));
            }
            MemWriterInfo writem = new MemWriterInfo(m_lzgMemoryBlockEmulBuffer.Address, m_lzgMemoryBlockEmulBuffer.Size,
                data, 0, null);
            Term.MemoryWriter.Add(writem, this, EmulBufferEndWriteClientID);
        }

        private void SetEmul()
        {
            // Forced false so that the |= in the reply handler reflects only the flags read now.
            EmulationFlag = false;

            m_EmulMessaged = false;

            toolStrip.Enabled = false;
            m_WaitAnswerSet = WaitAnswerSet.None;
            // Reset so the start chain waits for this call's two flag replies.
            m_FlagChecked = 0;
            InitializeStatusStrip(Melrevio.Common.Properties.Resources.Melrevio_ARM_EmulFlagChecking);
            ProgressThread = new Thread(ProgressThreadMethod);
            ProgressThread.Start(10000);
            MemReaderInfo readem = new MemReaderInfo(m_lzgMemoryBlockEmulLogicFlag.Address,
                m_lzgMemoryBlockEmulLogicFlag.Size, 0, null);
            Term.MemoryReader.Add(readem, this, EmulLogicFlagClientID);
        }

        /// <summary>
        /// Reads both flag blocks without starting anything. The replies only update EmulationFlag
        /// and m_WhoIsEmul. Then the handler either shows the already-running notice, or hides the
        /// wait UI once both replies are counted. InitializeConfig calls it last.
        /// </summary>
        private void CheckEmul()
        {
            EmulationFlag = false;

            m_EmulMessaged = false;

            toolStrip.Enabled = false;
            m_WaitAnswerSet = WaitAnswerSet.None;
            m_StartFlagChecked = 0;
            InitializeStatusStrip(Melrevio.Common.Properties.Resources.Melrevio_ARM_EmulFlagChecking);
            ProgressThread = new Thread(ProgressThreadMethod);
            ProgressThread.Start(10000);
            MemReaderInfo readem = new MemReaderInfo(m_lzgMemoryBlockEmulLogicFlag.Address,
                m_lzgMemoryBlockEmulLogicFlag.Size, 0, null);
            Term.MemoryReader.Add(readem, this, CheckEmulLogicFlagClientID);

            // Block 8 is looked up in the memory map on each use rather than kept in a field.
            LZGMemoryBlock dataemulimosflagblock = Term.MemMapManager[8];
            MemReaderInfo reademul = new MemReaderInfo(dataemulimosflagblock.Address, dataemulimosflagblock.Size, 0,
                null);
            Term.MemoryReader.Add(reademul, this, CheckEmulIMOSFlagClientID);
        }

        /// <summary>
        /// Applies saved widths to the four resizable panes. A missing file leaves the designer
        /// widths, and each attribute is optional. A non-numeric value throws in Convert.ToInt32
        /// and is reported through ShowError; widths applied before it stay applied.
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            var document = new XmlDocument();
            // A null resolver keeps XmlDocument from fetching external DTDs or entities while
            // loading.
            document.XmlResolver = null;

            if (!File.Exists(fileName))
            {
                return;
            }
            try
            {
                document.Load(fileName);

                XmlElement root = document.DocumentElement;

                if (root != null)
                {
                    if (root.Attributes[InOutProtWidthAttributeName] != null)
                        checkedListBoxInOutProt.Width = Convert.ToInt32(root.Attributes[InOutProtWidthAttributeName].Value);

                    if (root.Attributes[RecCircWidthAttributeName] != null)
                        panelRecCirc.Width = Convert.ToInt32(root.Attributes[RecCircWidthAttributeName].Value);

                    if (root.Attributes[ROWidthAttributeName] != null)
                        checkedListBoxRO.Width = Convert.ToInt32(root.Attributes[ROWidthAttributeName].Value);

                    if (root.Attributes[ProtectWidthAttributeName] != null)
                        checkedListBoxProtects.Width = Convert.ToInt32(root.Attributes[ProtectWidthAttributeName].Value);


                }
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        /// <summary>
        /// Builds a fresh document with the four current widths as root attributes and overwrites
        /// the file. Failures are shown to the user, not thrown.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            var document = new XmlDocument();

            try
            {
                document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement root = document.CreateElement(RootTagName);

                XmlAttribute attributeInOutProtWidth = document.CreateAttribute(InOutProtWidthAttributeName);
                attributeInOutProtWidth.Value = checkedListBoxInOutProt.Width.ToString();
                root.Attributes.Append(attributeInOutProtWidth);


                XmlAttribute attributeRecCircWidth = document.CreateAttribute(RecCircWidthAttributeName);
                attributeRecCircWidth.Value = panelRecCirc.Width.ToString();
                root.Attributes.Append(attributeRecCircWidth);

                XmlAttribute attributeROWidth = document.CreateAttribute(ROWidthAttributeName);
                attributeROWidth.Value = checkedListBoxRO.Width.ToString();
                root.Attributes.Append(attributeROWidth);

                XmlAttribute attributeProtectWidth = document.CreateAttribute(ProtectWidthAttributeName);
                attributeProtectWidth.Value = checkedListBoxProtects.Width.ToString();
                root.Attributes.Append(attributeProtectWidth);

                document.AppendChild(root);

                document.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        /// <summary>
        /// An active emulation gets its exit chain queued before the lists and buffers are rebuilt,
        /// and InitializeConfig starts a new CheckEmul. A config that is not a CZGConfig passes
        /// null, which skips list building but still refreshes blocks and buffers.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            if (EmulationFlag)
            {
                ResetEmul();
            }
            InitializeConfig(terminal, newconfig as CZGConfig);
        }

        /// <summary>
        /// Tells the host to activate this form's tools, identified by FormID; Leave below
        /// deactivates them.
        /// </summary>
        private void EmulLogicForm_Enter(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }

        private void EmulLogicForm_Leave(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Inactive));
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked when Click fires, so Checked means the user
        /// asked to start and unchecked means stop. Outside DebugSh nothing is sent, though the
        /// button keeps its toggled state.
        /// </summary>
        private void toolStripButtonEmulFlag_Click(object sender, EventArgs e)
        {
            if (Term.WorkMode == TerminalWorkMode.DebugSh)
            {
                if (toolStripButtonEmulFlag.Checked) //запускаем эмуляцию
                {
                    try
                    {
                        // m_Init is still true after this block, because the finally also assigns
                        // true. It is cleared only by the InOutProtect or UserBuffer read
                        // handlers, so the in/out protection list ignores checks until those reads
                        // arrive. The other lists' handlers do not consult m_Init, so unchecking
                        // an item of theirs here writes its cleared bit.
                        m_Init = true;
                        for (int i = 0; i < checkedListBoxInOutProt.Items.Count; i++)
                        {
                            checkedListBoxInOutProt.SetItemChecked(i, false);
                        }
                        for (int i = 0; i < checkedListBoxInRecCirc.Items.Count; i++)
                        {
                            checkedListBoxInRecCirc.SetItemChecked(i, false);
                        }
                        for (int i = 0; i < checkedListBoxOutRecCirc.Items.Count; i++)
                        {
                            checkedListBoxOutRecCirc.SetItemChecked(i, false);
                        }
                        for (int i = 0; i < checkedListBoxRO.Items.Count; i++)
                        {
                            checkedListBoxRO.SetItemChecked(i, false);
                        }
                        for (int i = 0; i < checkedListBoxProtects.Items.Count; i++)
                        {
                            checkedListBoxProtects.SetItemChecked(i, false);
                        }
                        for (int i = 0; i < checkedListBoxUserBuffer.Items.Count; i++)
                        {
                            checkedListBoxUserBuffer.SetItemChecked(i, false);
                        }
                    }
                    finally
                    {
                        m_Init = true;
                    }
                    // Lists are cleared before SetEmul so that the ticks reflect only what is
                    // written during this emulation.
                    SetEmul();
                }
                else
                {
                    ResetEmul();
                }
            }
        }

        /// <summary>
        /// Maps the item position to a bit of m_InOutProtBuffer: word e.Index/16, bit e.Index%16.
        /// For item 37 that is word 2, bit 5, mask 0x0020. ItemCheck fires before the box changes,
        /// so e.NewValue is the state being applied. Only the changed word is written, at block
        /// address plus word index with size 1, under SetEmulDataWriteClientID, whose reply is just
        /// logged.
        /// </summary>
        private void checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (toolStripButtonEmulFlag.Checked && !m_Init)
            {
                ushort iSelectedBuf = (ushort) (e.Index/16);
                ushort wBinSelectedValue = m_InOutProtBuffer[iSelectedBuf];
                ushort iIndexBit = (ushort) (e.Index%16);
                if (e.NewValue == CheckState.Checked)
                {
                    wBinSelectedValue |= (ushort) (1 << iIndexBit);
                }
                else
                {
                    // The ~ works on an int and the cast back to ushort keeps the low 16 bits, so
                    // for bit 5 the mask is 0xFFDF and only that bit is cleared.
                    wBinSelectedValue &= (ushort) (~(1 << iIndexBit));
                }

                m_InOutProtBuffer[iSelectedBuf] = wBinSelectedValue;

                if (Term != null && Term.WorkMode == TerminalWorkMode.DebugSh)
                {
                    var data = new List<byte>();
                    data.Clear();
                    // The single word is converted through the int overload of Utils.ToByteArray,
                    // while whole-block writes pass ushort words.
                    data.
                        AddRange(Utils.ToByteArray((int)wBinSelectedValue));

                    MemWriterInfo meminfo = new MemWriterInfo(m_lzgMemoryBlockInOutProtBuffer.Address + iSelectedBuf, 1,
                        data, 0, null);
                    Term.MemoryWriter.Add(meminfo, this, 1);
                }
            }
        }

        /// <summary>
        /// Unchecking the RO and protection lists writes each changed word through their shared
        /// handler while the emulation button is checked. The whole emulation buffer is then zeroed
        /// and written once more under ResetEmulLogicWriteClientID, whose reply is only logged.
        /// </summary>
        private void toolStripButtonReset_Click(object sender, EventArgs e)
        {
            if (Term != null && Term.WorkMode == TerminalWorkMode.DebugSh)
            {
                for (int i = 0; i < checkedListBoxRO.Items.Count; i++)
                {
                    checkedListBoxRO.SetItemChecked(i, false);
                }
                for (int i = 0; i < checkedListBoxProtects.Items.Count; i++)
                {
                    checkedListBoxProtects.SetItemChecked(i, false);
                }

                for (int i = 0; i < m_EmulBuffer.Length; i++)
                {
                    m_EmulBuffer[i] = 0;
                }

                var data = new List<byte>();
                data.Clear();
                foreach (var w in m_EmulBuffer)
                {
                    data.AddRange(
                        Utils.ToByteArray(w));
                }
                MemWriterInfo writem = new MemWriterInfo(m_lzgMemoryBlockEmulBuffer.Address,
                    m_lzgMemoryBlockEmulBuffer.Size, data, 0, null);
                Term.MemoryWriter.Add(writem, this, 2);
            }
        }

        /// <summary>
        /// Item Data holds the circuit's bit index, block*32+circuit, set in InitializeConfig. The
        /// list position is not used because the lists skip unnamed circuits.
        /// </summary>
        private void checkedListBoxInRecCirc_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (toolStripButtonEmulFlag.Checked)
            {
                ushort index = Convert.ToUInt16(((ItemData) checkedListBoxInRecCirc.Items[e.Index]).Data);
                WriteMaskInMemory(index, e.NewValue == CheckState.Checked);
            }
        }

        /// <summary>
        /// Same word and bit arithmetic as the protection list, applied to m_RecCircBuffer. Index
        /// 35 (block 1, circuit 3) gives word 2, bit 3, mask 0x0008. The two reception-circuit
        /// handlers do not check m_Init, so any check change made while the emulation button is
        /// checked reaches the terminal.
        /// </summary>
        private void WriteMaskInMemory(ushort index, bool isNewValue)
        {
            ushort groupIndex = (ushort) (index/16);
            ushort wBinSelectedValue = m_RecCircBuffer[groupIndex];
            ushort iIndexBit = (ushort) (index%16);
            if (isNewValue)
            {
                wBinSelectedValue |= (ushort) (1 << iIndexBit);
            }
            else
            {
                wBinSelectedValue &= (ushort) (~(1 << iIndexBit));
            }

            m_RecCircBuffer[groupIndex] = wBinSelectedValue;

            if (Term != null && Term.WorkMode == TerminalWorkMode.DebugSh)
            {
                var data = new List<byte>();
                data.Clear();
                data.
                    AddRange(Utils.ToByteArray((int)wBinSelectedValue));

                // Only the one changed word goes out, at the block address plus its word offset.
                MemWriterInfo meminfo = new MemWriterInfo(m_lzgMemoryBlockRecCircBuffer.Address + groupIndex, 1, data,
                    0, null);
                Term.MemoryWriter.Add(meminfo, this, 1);
            }
        }

        private void checkedListBoxOutRecCirc_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (toolStripButtonEmulFlag.Checked)
            {
                ushort index = Convert.ToUInt16(((ItemData) checkedListBoxOutRecCirc.Items[e.Index]).Data);
                WriteMaskInMemory(index, e.NewValue == CheckState.Checked);
            }
        }

        /// <summary>
        /// Shared by the RO and protection lists. The bit comes from the output's SRAB_ZA_Bit, not
        /// from the list position, and lands in m_EmulBuffer. An item whose payload is not a
        /// CZGProtectOutput only produces a debug error.
        /// </summary>
        private void checkedListBoxROAndCheckedListBoxProtects_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (toolStripButtonEmulFlag.Checked)
            {
                var listBox = (CheckedListBox)sender;
                CZGProtectOutput data = ((ItemData)listBox.Items[e.Index]).Data as CZGProtectOutput;
                if (data != null)
                {
                    // For SRAB_ZA_Bit 18 this selects word 1, bit 2, mask 0x0004.
                    ushort nBitIndex = (ushort)data.SRAB_ZA_Bit;
                    ushort iSelectedBuf = (ushort)(nBitIndex / 16);
                    ushort wBinSelectedValue = m_EmulBuffer[iSelectedBuf];
                    ushort iIndexBit = (ushort)(nBitIndex % 16);
                    if (e.NewValue == CheckState.Checked)
                    {
                        wBinSelectedValue |= (ushort)(1 << iIndexBit);
                    }
                    else
                    {
                        wBinSelectedValue &= (ushort)(~(1 << iIndexBit));
                    }

                    m_EmulBuffer[iSelectedBuf] = wBinSelectedValue;

                    if (Term != null && Term.WorkMode == TerminalWorkMode.DebugSh)
                    {
                        var data1 = new List<byte>();
                        data1.Clear();
                        data1.
                            AddRange(Utils.ToByteArray((int)wBinSelectedValue));

                        MemWriterInfo meminfo = new MemWriterInfo(m_lzgMemoryBlockEmulBuffer.Address + iSelectedBuf, 1,
                            data1, 0, null);
                        Term.MemoryWriter.Add(meminfo, this, 1);
                    }
                }
                else
                {
                    DebugManager.AppendDebugMessageWithLevel(
                        Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull +
                        String.Format(Melrevio.Common.Properties.Resources.Core_ModuleMethod, "EmulLogicForm.cs", "checkedListBoxROAndCheckedListBoxProtects_ItemCheck()"), DebugLevel.Error);
                }

            }
        }

        /// <summary>
        /// The bit index is the list position, which InitializeConfig matches to the ProgramLinings
        /// index.
        /// </summary>
        private void checkedListBoxUserBuffer_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (toolStripButtonEmulFlag.Checked)
            {
                ushort iSelectedBuf = (ushort)(e.Index / 16);
                ushort wBinSelectedValue = m_UserBuffer[iSelectedBuf];
                ushort iIndexBit = (ushort)(e.Index % 16);
                if (e.NewValue == CheckState.Checked)
                {
                    wBinSelectedValue |= (ushort)(1 << iIndexBit);
                }
                else
                {
                    wBinSelectedValue &= (ushort)(~(1 << iIndexBit));
                }

                m_UserBuffer[iSelectedBuf] = wBinSelectedValue;

                if (Term != null && Term.WorkMode == TerminalWorkMode.DebugSh)
                {
                    var data = new List<byte>();
                    data.Clear();
                    data.
                        AddRange(Utils.ToByteArray((int)wBinSelectedValue));

                    MemWriterInfo meminfo = new MemWriterInfo(m_lzgMemoryBlockUserBuffer.Address + iSelectedBuf, 1,
                        data, 0, null);
                    Term.MemoryWriter.Add(meminfo, this, 1);
                }
            }
        }

        /// <summary>
        /// The Set ends any pending watchdog wait. When emulation is on, the exit chain is queued
        /// and this thread sleeps half a second. EmulationFlag is then cleared locally whether or
        /// not the replies have arrived. Settings are saved last.
        /// </summary>
        private void EmulLogicForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _progressThreadWaitEvent.Set();
            if (EmulationFlag && toolStripButtonEmulFlag.Checked)
            {
                ResetEmul();
                Thread.Sleep(500);
                EmulationFlag = false;
            }

            (this as ISettingsSupport).SaveSettings(FormSettingsFileName);
        }

    	/// <summary>
    	/// Exits an emulation found already running. When m_WhoIsEmul is 2 (block 8 flag), it
    	/// refuses with a message; when it is 0, there is nothing to discard. Otherwise it runs the
    	/// same chain as ResetEmul with _discarding set. The in/out protections are then rebuilt
    	/// from the configuration rather than restored from m_OldInOutProtBuffer, and the current
    	/// user buffer is written instead of m_OldUserBuffer.
    	/// </summary>
    	private void toolStripButtonDiscardEmul_Click(object sender, EventArgs e)
    	{
            if (m_WhoIsEmul == 2)
            {
                Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.Melrevio_ARM_EmulOnResetIt);
                return;
            }
            if (m_WhoIsEmul == 0)
                return;

    		_discarding = true; //чтобы обработать иначе ответ на запись в 8 блок и в 9 блок
            m_EmulExitCount = 0;
            toolStrip.Enabled = false;
            InitializeStatusStrip(Melrevio.Common.Properties.Resources.Melrevio_ARM_EmulationExit);
    
    
            if (ProgressThread.ThreadState == System.Threading.ThreadState.Running)
            {
                throw new ARMException("ProgressThread still running. Can't create new thread for exiting from emulation. EmulIMOSForm.cs.");
            }
            ProgressThread = new Thread(ProgressThreadMethod);
            ProgressThread.Start(15000);
    
            var data = new List<byte>();
    
            for (int i = 0; i < m_EmulBuffer.Length; i++)
            {
                m_EmulBuffer[i] = 0;
                data.AddRange(BitConverter.GetBytes(m_EmulBuffer[i]));
            }
            MemWriterInfo writem = new MemWriterInfo(m_lzgMemoryBlockEmulBuffer.Address, m_lzgMemoryBlockEmulBuffer.Size, data, 0, null);
            Term.MemoryWriter.Add(writem, this, EmulBufferEndWriteClientID);
        }

        /// <summary>
        /// Dispatches read replies. The payload follows a 4-byte prefix, so the first word is at
        /// byte 4 and word i at 4 + 2*i. Flag replies OR into EmulationFlag and record which flag
        /// was set. After the switch, a true EmulationFlag shows the already-running notice once,
        /// unchecks the start button and zeroes m_FlagChecked.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            //проверить флаг на верхнем уровне чтобы не было исключений
            CZGConfig CZGConfig = _Term.Config81;
            // Without a configuration the reply is dropped, and no later step of its chain is
            // queued.
            if (CZGConfig == null) return;
            //Ответ на чтение флаг эмуляции
            switch (clientid)
            {
                // First reply of the start chain: record the logic flag, then queue the block 8
                // read.
                case EmulLogicFlagClientID:
                    m_FlagChecked++;
                    bool eml = (Utils.ByteArrayToUShort(data, 4) != 0);
                    EmulationFlag |= eml;
                    if (eml)
                        m_WhoIsEmul = 1; //логическая эмуляция
                    LZGMemoryBlock dataemulimosflagblock = Term.MemMapManager[8];
                    MemReaderInfo readIMOSflag = new MemReaderInfo(dataemulimosflagblock.Address,
                        dataemulimosflagblock.Size, 0, null);
                    Term.MemoryReader.Add(readIMOSflag, this, EmulIMOSFlagClientID);
                    break;

                case EmulIMOSFlagClientID:
                    m_FlagChecked++;
                    eml = (Utils.ByteArrayToUShort(data, 4) != 0);
                    EmulationFlag |= eml;
                    if (eml)
                        m_WhoIsEmul = 2; //эмуляция на выводах
                    // Both flag replies have been counted, so the chain continues by zeroing and
                    // writing the whole emulation buffer. If the first reply already found
                    // emulation running, the notice below reset m_FlagChecked to 0, so this one
                    // counts as 1 and the chain stops.
                    if (m_FlagChecked >= 2)
                    {
                        m_WaitAnswerSet = WaitAnswerSet.None;
                        for (int i = 0; i < m_EmulBuffer.Length; i++)
                        {
                            m_EmulBuffer[i] = 0;
                        }

                        var writem = new List<byte>();
                        writem.Clear();
                        foreach (var w in m_EmulBuffer)
                        {
                            writem.AddRange(
                                BitConverter.GetBytes(w));
                        }
                        MemWriterInfo memWriterInfoEmulBuffer = new MemWriterInfo(m_lzgMemoryBlockEmulBuffer.Address, m_lzgMemoryBlockEmulBuffer.Size, writem, 0, null);
                        Term.MemoryWriter.Add(memWriterInfoEmulBuffer, this, BeginEmulDataEmulBufferWriteClientID);
                    }
                    break;

                // Reply to the in/out protection read queued after the first reception-circuit
                // write. The words are kept twice: m_OldInOutProtBuffer for restoring on exit and
                // m_InOutProtBuffer for editing. The list is ticked to match with m_Init set, so
                // those ticks are not written back.
                case InOutProtectClientID: //оприграммированные защиты в ВЫХ и ВН
                    m_Init = true;
                    try
                    {
                        for (int i = 0; i < m_lzgMemoryBlockInOutProtBuffer.Size; i++)
                        {
                            m_OldInOutProtBuffer[i] = Utils.ByteArrayToUShort(data, 4 + (i << 1));
                            m_InOutProtBuffer[i] = m_OldInOutProtBuffer[i];
                        }
                        for (int i = 0; i < checkedListBoxInOutProt.Items.Count; i++)
                        {
                            // Item 20, for example, tests word 1 with mask 0x0010.
                            ushort itemData = (ushort) (m_OldInOutProtBuffer[i/16] & (ushort) (1 << i%16));
                            checkedListBoxInOutProt.SetItemChecked(i, (itemData != 0));
                        }
                    }
                    finally
                    {
                        // Clearing m_Init here is what re-enables writes from the in/out
                        // protection list after a start.
                        m_Init = false;
                    }
                    m_WaitAnswerSet |= WaitAnswerSet.GetInOutProtect;

                    if (Term.Config.Versions.GetVersion(CZGVersionType.CZG) >= "4.0.3.0")
                    {
                        MemReaderInfo readstartuserblock = new MemReaderInfo(m_lzgMemoryBlockUserBuffer.Address + 0,
                        m_lzgMemoryBlockUserBuffer.Size, 0, null);
                        Term.MemoryReader.Add(readstartuserblock, this, UserBufferClientID);
                    }
                    else
                        ClearReceptionCircuitEmulBuffer();
                    break;

                // Same pattern as the protection reply: keep old and editable copies, tick the
                // list with m_Init set, then clear the reception circuits as the last start step.
                case UserBufferClientID:
                    m_Init = true;
                    try
                    {
                        for (int i = 0; i < m_lzgMemoryBlockUserBuffer.Size; i++)
                        {
                            m_OldUserBuffer[i] = Utils.ByteArrayToUShort(data, 4 + (i << 1));
                            m_UserBuffer[i] = m_OldUserBuffer[i];
                        }
                        for (int i = 0; i < checkedListBoxUserBuffer.Items.Count; i++)
                        {
                            ushort itemData = (ushort)(m_OldUserBuffer[i / 16] & (ushort)(1 << i % 16));
                            checkedListBoxUserBuffer.SetItemChecked(i, (itemData != 0));
                        }
                    }
                    finally
                    {
                        m_Init = false;
                    }
                    m_WaitAnswerSet |= WaitAnswerSet.GetUserBuffer;
                    ClearReceptionCircuitEmulBuffer();
                    break;

                // CheckEmul path: these two cases only record the flags and count the replies;
                // they queue nothing further.
                case CheckEmulLogicFlagClientID:
                    m_StartFlagChecked++;
                    eml = (Utils.ByteArrayToUShort(data, 4) != 0);
                    EmulationFlag |= eml;
                    if (eml)
                        m_WhoIsEmul = 1; //логическая эмуляция
                    break;

                case CheckEmulIMOSFlagClientID:
                    m_StartFlagChecked++;
                    eml = (Utils.ByteArrayToUShort(data, 4) != 0);
                    EmulationFlag |= eml;
                    if (eml)
                        m_WhoIsEmul = 2; //эмуляция на выводах
                    break;
            }
            // Any flag reported set means emulation is already running on the terminal, so the
            // start is abandoned and the discard button is offered instead.
            if (EmulationFlag && !m_EmulMessaged)
            {
                Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.Melrevio_ARM_EmulationAlreadyRunning);
                m_EmulMessaged = true;
                // Setting Checked from code does not raise Click, so no exit chain is started
                // here.
                toolStripButtonEmulFlag.Checked = false;
                toolStripButtonDiscardEmul.Enabled = true;
                _progressThreadWaitEvent.Set();

                m_FlagChecked = 0;
                toolStripProgressBar.Visible = false;
                toolStripStatusLabel.Visible = false;
                toolStrip.Enabled = true;
                return;
            }
            // Both CheckEmul replies are in and neither flag was set: end the wait and give back
            // the tool strip.
            if (m_StartFlagChecked >= 2)
            {
                DisableStartWaitProgressThread();
            }
        }

        /// <summary>
        /// Read failures are ignored; the chain stops there and the watchdog reports the timeout.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case EmulBufferEndWriteClientID:
                    //Нужно сбросить логические защиты
                    var writem = new List<byte>();
                    // Word 0 gets 16 (bit 4) and every other word 0, so the written buffer leaves
                    // only that bit set.
                    for (int i = 0; i < m_RecCircBuffer.Length; i++)
                    {
                        if (i == 0)
                            m_RecCircBuffer[i] = 16; //бит кнопки сброса
                        else
                            m_RecCircBuffer[i] = 0;

                        writem.AddRange(
                            Utils.ToByteArray(m_RecCircBuffer[i]));
                    }
                    MemWriterInfo memWriterInfoRecCircBuffer = new MemWriterInfo(
                        m_lzgMemoryBlockRecCircBuffer.Address, m_lzgMemoryBlockRecCircBuffer.Size, writem, 0, null);
                    Term.MemoryWriter.Add(memWriterInfoRecCircBuffer, this, 7);
                    // Counts this reply; together with 7, 8, 10 and 9 it makes up the total
                    // compared against MaxEmulExitCmdCount.
                    m_EmulExitCount++;
                    break;

                case RecCircBufferEndWriteClientID:
                    //сброшены режекторные цепи, попробуем сбросить логические защиты
                    var writem8 = new List<byte>();
                    // Discarding rebuilds the in/out protection words from configuration instead
                    // of restoring the saved copy: bit i is set when ProtectList[i] is On. With
                    // protects 0 and 17 On, word 0 becomes 0x0001 and word 1 becomes 0x0002.
                    if (_discarding)
                    {
                        for (int i = 0; i < m_InOutProtBuffer.Length; ++i)
                        {
                            m_InOutProtBuffer[i] = 0;
                        }

                        for (int i = 0; i < Term.Config81.ProtectList.Count; ++i)
                        {
                            ushort itemData = Term.Config81.ProtectList[i].WorkState == CZGProtectWorkState.On ? (ushort)1 : (ushort)0;
                            // The cast binds before %, and % before <<, so protect i lands at bit
                            // i%16 of word i/16.
                            m_InOutProtBuffer[i / 16] |= (ushort)(itemData << (ushort)i % 16);
                        }
                        foreach (var w in m_InOutProtBuffer)
                        {
                            writem8.AddRange(BitConverter.GetBytes(w));
                        }
                    }
                    else
                    {
                        // A normal exit writes back exactly the words read when emulation started.
                        foreach (var w in m_OldInOutProtBuffer)
                        {
                            writem8.AddRange(Utils.ToByteArray(w));
                        }
                    }
                    m_EmulExitCount++;

                    MemWriterInfo memWriterInfoInOutProtBuffer1 =
                        new MemWriterInfo(m_lzgMemoryBlockInOutProtBuffer.Address,
                            m_lzgMemoryBlockInOutProtBuffer.Size, writem8, 0, null);
                    Term.MemoryWriter.Add(memWriterInfoInOutProtBuffer1, this, 8);
                    break;
                // The literal 8 equals InOutProtBufferEndWriteClientID.
                case 8:
                    //сброшены логические защиты, сбросим флаг
                    var writem9 = new List<byte>();

                    if (Term.Config.Versions[CZGVersionType.CZG] >= "4.0.3.0")
                    {
                        if (_discarding)
                        {
                            foreach (var w in m_UserBuffer)
                            {
                                writem9.AddRange(BitConverter.GetBytes(w));
                            }
                            MemWriterInfo memWriterInfoInOutProtBuffer =
                                new MemWriterInfo(m_lzgMemoryBlockUserBuffer.Address,
                                    m_lzgMemoryBlockUserBuffer.Size, writem9, 0, null);
                            Term.MemoryWriter.Add(memWriterInfoInOutProtBuffer, this, UserBufferEndWriteClientID);
                        }
                        else
                        {
                            foreach (var w in m_OldUserBuffer)
                            {
                                writem9.AddRange(BitConverter.GetBytes(w));
                            }
                            MemWriterInfo memWriterInfoInOutProtBuffer =
                                new MemWriterInfo(m_lzgMemoryBlockUserBuffer.Address,
                                    m_lzgMemoryBlockUserBuffer.Size, writem9, 0, null);
                            Term.MemoryWriter.Add(memWriterInfoInOutProtBuffer, this, UserBufferEndWriteClientID);
                        }
                    }
                    else
                    {
                        writem9.Clear();
                        // One zero word is written for every word of the logic flag block.
                        for (int i = 0; i < m_lzgMemoryBlockEmulLogicFlag.Size; i++)
                        {
                            writem9.AddRange(
                                Utils.ToByteArray((ushort)0));
                        }
                        MemWriterInfo memWriterInfoEmulLogicFlag = new MemWriterInfo(
                            m_lzgMemoryBlockEmulLogicFlag.Address, m_lzgMemoryBlockEmulLogicFlag.Size, writem9, 0, null);
                        Term.MemoryWriter.Add(memWriterInfoEmulLogicFlag, this, 9);
                    }
                    m_EmulExitCount++;
                    break;
                case UserBufferEndWriteClientID:
                    //сброшен пользовательский буфер, сбросим флаг
                    var writem10 = new List<byte>();
                    for (int i = 0; i < m_lzgMemoryBlockEmulLogicFlag.Size; i++)
                    {
                        writem10.AddRange(
                            Utils.ToByteArray((ushort)0));
                    }
                    MemWriterInfo memWriterInfoEmulLogicFlagUser = new MemWriterInfo(
                        m_lzgMemoryBlockEmulLogicFlag.Address, m_lzgMemoryBlockEmulLogicFlag.Size, writem10, 0, null);
                    Term.MemoryWriter.Add(memWriterInfoEmulLogicFlagUser, this, 9);
                    m_EmulExitCount++;
                    break;
                // Last step of the exit chain. CheckEmulationExit decides whether enough replies
                // have been counted.
                case EmulLogicEndWriteClientID:
                    //сброшен флаг. проверим работу эмуляции
                    m_EmulExitCount++;
                    CheckEmulationExit();
                    break;

                // Replies to single-word bit writes and to the reset button's block write; nothing
                // further is queued for either.
                case SetEmulDataWriteClientID:
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARM.Properties.Resources.EmulIMOSForm_ChangedEmulationBitInIMOSbuffer, DebugLevel.Error);
                    break;

                case ResetEmulLogicWriteClientID:
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARM.Properties.Resources.EmulLogicForm_ResetingLogicEmulationBuffer, DebugLevel.Error);
                    break;

                // Start step after the emulation buffer was zeroed: write 1 into every word of the
                // logic flag block.
                case BeginEmulDataEmulBufferWriteClientID:
                    //выставляем флаг эмуляции логики
                    m_WaitAnswerSet |= WaitAnswerSet.SetEmulBuffer;
                    var writem1 = new List<byte>();
                    for (int i = 0; i < m_lzgMemoryBlockEmulLogicFlag.Size; i++)
                    {
                        writem1.AddRange(
                            BitConverter.GetBytes(
                                (ushort)1));
                    }
                    MemWriterInfo memWriterInfoEmulLogicFlag1 = new MemWriterInfo(m_lzgMemoryBlockEmulLogicFlag.Address, m_lzgMemoryBlockEmulLogicFlag.Size, writem1, 0, null);
                    Term.MemoryWriter.Add(memWriterInfoEmulLogicFlag1, this, BeginEmulDataEmulLogicFlagWriteClientID);
                    break;

                // The flag is set, so the button image switches to stop. m_RecCircBuffer is
                // written next; InitializeConfig left only word 0 = 16 in it, unless list checks
                // changed it since.
                case BeginEmulDataEmulLogicFlagWriteClientID:
                    //выставляем флаг эмуляции логики
                    toolStripButtonEmulFlag.Image = Resources.StopEmulImage;
                    m_WaitAnswerSet |= WaitAnswerSet.SetEmulFlag;
                    var writem3 = new List<byte>();
                    foreach (var w in m_RecCircBuffer)
                    {
                        writem3.AddRange(
                            BitConverter.GetBytes(w));
                    }
                    MemWriterInfo memWriterInfoRecCircBuffer1 = new MemWriterInfo(
                        m_lzgMemoryBlockRecCircBuffer.Address, m_lzgMemoryBlockRecCircBuffer.Size, writem3, 0, null);
                    Term.MemoryWriter.Add(memWriterInfoRecCircBuffer1, this, BeginEmulDataRecCircBufferWriteClientID);
                    break;

                // This case is reached twice per start: first after the write above, then after
                // ClearReceptionCircuitEmulBuffer. m_ClearRecBuf tells the two apart.
                case BeginEmulDataRecCircBufferWriteClientID:
                    //выставляем режекторные цепи - 2 части буфера
                    bool answerWaited = false;
                    if (clientid == BeginEmulDataRecCircBufferWriteClientID)
                    {
                        if (m_ClearRecBuf)
                        {
                            m_WaitAnswerSet |= WaitAnswerSet.SetOldRecCircuits; //очистка остальных буферов дождана
                            m_ClearRecBuf = false;

                            if ((m_WaitAnswerSet & WaitAnswerSet.SetEmulFlag) == WaitAnswerSet.SetEmulFlag &&
                                (m_WaitAnswerSet & WaitAnswerSet.SetEmulBuffer) == WaitAnswerSet.SetEmulBuffer &&
                                (m_WaitAnswerSet & WaitAnswerSet.SetRecCircuits) == WaitAnswerSet.SetRecCircuits &&
                                (m_WaitAnswerSet & WaitAnswerSet.SetOldRecCircuits) == WaitAnswerSet.SetOldRecCircuits &&
                                (((Term.Config.Versions[CZGVersionType.CZG] < "4.0.3.0")) || (((m_WaitAnswerSet & WaitAnswerSet.GetUserBuffer) == WaitAnswerSet.GetUserBuffer))))
                            {
                                EmulationFlag = true;
                            }
                        }
                        else //ответ на запись в 6й блок. m_ClearRecBuf == false
                        {
                            // First arrival: the wait UI is released here, before the in/out
                            // protection read is answered.
                            m_WaitAnswerSet |= WaitAnswerSet.SetRecCircuits;
                            answerWaited = true;

                            _progressThreadWaitEvent.Set();
                            m_FlagChecked = 0;
                            toolStripProgressBar.Visible = false;
                            toolStripStatusLabel.Visible = false;
                            toolStrip.Enabled = true;
                        }
                    }

                    //Все равно прочитаем ответы на блоки 8 и 9, если найдем, что один из них эмулируется
                    if (answerWaited)
                        if ((m_WaitAnswerSet & WaitAnswerSet.SetEmulFlag) == WaitAnswerSet.SetEmulFlag &&
                            (m_WaitAnswerSet & WaitAnswerSet.SetEmulBuffer) == WaitAnswerSet.SetEmulBuffer &&
                            (m_WaitAnswerSet & WaitAnswerSet.SetRecCircuits) == WaitAnswerSet.SetRecCircuits)
                        {
                            if (Term.Config.Versions.GetVersion(CZGVersionType.CZG) >= "4.0.2.0")
                            {
                                MemReaderInfo readIMOSflag =
                                    new MemReaderInfo(Term.MemMapManager.OPCServerInOutZaUstBlockAddress,
                                        m_lzgMemoryBlockInOutProtBuffer.Size, 0, null);
                                Term.MemoryReader.Add(readIMOSflag, this, InOutProtectClientID);
                            }
                            else
                            {
                                MemReaderInfo readIMOSflag = new MemReaderInfo(m_lzgMemoryBlockInOutProtBuffer.Address,
                                    m_lzgMemoryBlockInOutProtBuffer.Size, 0, null);
                                Term.MemoryReader.Add(readIMOSflag, this, InOutProtectClientID);
                            }
                        }
                    break;
            }
        }

        /// <summary>
        /// Write failures are only logged. The chain stops at that step and the watchdog reports
        /// the timeout.
        /// </summary>
        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            DebugManager.AppendDebugMessageWithLevel(Melrevio.ARM.Properties.Resources.EmulLogicForm_HandleError_ErrorWriteBuffer, DebugLevel.Error);
        }

        /// <summary>
        /// Ends the CheckEmul wait: releases the watchdog, resets its counter, hides the progress
        /// UI and re-enables the tool strip.
        /// </summary>
        private void DisableStartWaitProgressThread()
        {
            _progressThreadWaitEvent.Set();
            m_StartFlagChecked = 0;
            toolStripProgressBar.Visible = false;
            toolStripStatusLabel.Visible = false;
            toolStrip.Enabled = true;
        }

        /// <summary>
        /// Last write of the start chain: zeroes every reception-circuit word, including the bit 4
        /// set earlier. m_ClearRecBuf is set before queuing so that the reply, code 5, is treated
        /// as the second arrival.
        /// </summary>
        private void ClearReceptionCircuitEmulBuffer()
        {
            m_ClearRecBuf = true;
            var writem2 = new List<byte>();
            for (int i = 0; i < m_RecCircBuffer.Length; i++)
            {
                m_RecCircBuffer[i] = 0;
                writem2.AddRange(
                    Utils.ToByteArray(
                        m_RecCircBuffer[i]));
            }
            MemWriterInfo memWriterInfoRecCircBuffer = new MemWriterInfo(m_lzgMemoryBlockRecCircBuffer.Address,
                m_lzgMemoryBlockRecCircBuffer.Size, writem2, 0, null);
            Term.MemoryWriter.Add(memWriterInfoRecCircBuffer, this, 5);
        }

        private void CheckEmulationExit()
        {
            if (m_EmulExitCount >= MaxEmulExitCmdCount)
            {
                m_WhoIsEmul = 0;
                toolStripButtonEmulFlag.Image = Resources.EmulRunImage;
                EmulationFlag = false;
                toolStripButtonEmulFlag.Checked = EmulationFlag;
                _progressThreadWaitEvent.Set();
                m_EmulExitCount = 0;
                toolStrip.Enabled = true;
                toolStripStatusLabel.Visible = false;
                toolStripProgressBar.Visible = false;
                // сбрасываем в визуальном буфере тоже
                for (int i = 0; i < checkedListBoxInOutProt.Items.Count; i++)
                {
                    checkedListBoxInOutProt.SetItemChecked(i, false);
                }
                for (int i = 0; i < checkedListBoxInRecCirc.Items.Count; i++)
                {
                    checkedListBoxInRecCirc.SetItemChecked(i, false);
                }
                for (int i = 0; i < checkedListBoxOutRecCirc.Items.Count; i++)
                {
                    checkedListBoxOutRecCirc.SetItemChecked(i, false);
                }
                for (int i = 0; i < checkedListBoxRO.Items.Count; i++)
                {
                    checkedListBoxRO.SetItemChecked(i, false);
                }
                for (int i = 0; i < checkedListBoxProtects.Items.Count; i++)
                {
                    checkedListBoxProtects.SetItemChecked(i, false);
                }
                for (int i = 0; i < checkedListBoxUserBuffer.Items.Count; i++)
                {
                    checkedListBoxUserBuffer.SetItemChecked(i, false);
                }
                _discarding = false;
            }
        }

        /// <summary>
        /// Rebuilds every list and buffer from the configuration and memory map, then calls
        /// CheckEmul. With a null config only the blocks and buffers are refreshed. Order matters:
        /// in/out protection items must stay in ProtectList order, because their position is their
        /// bit index.
        /// </summary>
        private void InitializeConfig(Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal, CZGConfig config)
        {
            if (config != null)
            {
                splitter5.Visible = (config.Versions[CZGVersionType.CZG] >= "4.0.3.0") ? true : false;
                groupBoxUserBuffer.Visible = (config.Versions[CZGVersionType.CZG] >= "4.0.3.0") ? true : false;

                if (terminal != null)
                {
                    // WriteEnabled gates every button, so a terminal without write access leaves
                    // the form read-only.
                    toolStrip.Enabled = terminal.WriteEnabled;
                    toolStripButtonDiscardEmul.Enabled = terminal.WriteEnabled;
                    toolStripButtonEmulFlag.Enabled = terminal.WriteEnabled;
                    toolStripButtonReset.Enabled = terminal.WriteEnabled;
                }

                checkedListBoxInOutProt.Items.Clear();
                int i = 0;
                foreach (CZGProtect prot in config.ProtectList)
                {
                    // Text is numbered from 1, as in 1.Name; the payload is the protect itself.
                    checkedListBoxInOutProt.Items.Add(new ItemData((i + 1) + "." + prot.Name, prot));
                    i++;
                }

                checkedListBoxRO.Items.Clear();
                checkedListBoxProtects.Items.Clear();
                foreach (CZGProtect prot in config.ProtectList)
                {
                    if (prot.ProtectType == CZGProtectType.ReactingBody)
                    {
                        var body = prot as CZGReactingBody;
                        if (body != null)
                        {
                            if (body.OutputList.Count > 0)
                            {
                                // With four outputs the first item is output 3, otherwise output
                                // 0. ThreePhases then adds every output but the last, so outputs
                                // A, B, C, D are listed as D, A, B, C.
                                if (body.OutputList.Count == 4)
                                    checkedListBoxRO.Items.Add(new ItemData(body.Name + " " + body.OutputList[3].Name, body.OutputList[3]));
                                else if (body.OutputList.Count > 0)
                                    checkedListBoxRO.Items.Add(new ItemData(body.Name + " " + body.OutputList[0].Name, body.OutputList[0]));

                                if (body.ShowOutputPhasesInARMLogicEmulation == ROOutputVisiblePhasesInARMLogicEmulation.ThreePhases)
                                {
                                    // Reuses i, which counted protects above; i is set back to 0
                                    // before the circuit loop.
                                    for (i = 0; i < body.OutputList.Count - 1; i++)
                                    {
                                        checkedListBoxRO.Items.Add(new ItemData(body.Name + " " + body.OutputList[i].Name, body.OutputList[i]));
                                    }
                                }
                            }
                        }
                        else
                        {
                            DebugManager.AppendDebugMessageWithLevel(
                                Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull +
                                String.Format(Melrevio.Common.Properties.Resources.Core_ModuleMethod, "EmulLogicForm.cs", "InitializeConfig()"), DebugLevel.Error);
                        }
                    }
                    else
                    {
                        // Other protects list only outputs that are Real and Explotable; their
                        // SRAB_ZA_Bit later picks the emulation bit.
                        for (i = 0; i < prot.OutputList.Count; i++)
                        {
                            if ((prot.OutputList[i].LZGOutput.OutputType == ProtectOutputType.Real) &&
                                prot.OutputList[i].Explotable)
                            {
                                checkedListBoxProtects.Items.Add(new ItemData(prot.Name + " " + prot.OutputList[i].Name, prot.OutputList[i]));
                            }
                        }
                    }
                }

                i = 0;

                checkedListBoxInRecCirc.Items.Clear();
                checkedListBoxOutRecCirc.Items.Clear();
                // Each reception block spans 32 bit indices, so circuit j of block rec is bit
                // rec*32+j. A circuit is listed when it is of Recept type and either named or
                // among the first five of its block. The first five accepted overall go to the
                // input list; later ones go to the output list only when j is 5 or more. Circuits
                // 0 to 4 of block 1 are therefore counted but not shown.
                for (int rec = 0; rec < config.BlockList.ReceptBlocksCount; rec++)
                {
                    int nBlockAddress = rec * 32;

                    CZGBlock block = config.BlockList.GetReceptBlock(rec);
                    for (var j = 0; j < block.Circuits.Count; j++)
                    {
                        if (block.Circuits[j].LZGCircuit.EightType == Block8Type.Recept)
                        {
                            if (block.Circuits[j].Name.Trim() != String.Empty || j < 5)
                            {
                                if (i < 5)
                                {
                                    checkedListBoxInRecCirc.Items.Add(new ItemData(block.Circuits[j].Name, nBlockAddress + j));
                                }
                                else if (j >= 5)
                                {
                                    checkedListBoxOutRecCirc.Items.Add(new ItemData(block.Circuits[j].Name, nBlockAddress + j));
                                }
                                i++;
                            }

                        }
                    }
                }

                //В начале блока эмуляции - блок с пользовательскими кнопками	
                MaxEmulExitCmdCount = 4;
                // The user buffer block is looked up only when a terminal is given, and used only
                // when it exists and the version is at least 4.0.3.0.
                if (terminal != null)
                {
                    m_lzgMemoryBlockUserBuffer = terminal.MemMapManager[56];
                    checkedListBoxUserBuffer.Items.Clear();
                    if (m_lzgMemoryBlockUserBuffer != null)
                    {
                        if (config.Versions[CZGVersionType.CZG] >= "4.0.3.0")
                        {
                            for (i = 0; i < config.ProgramLinings.Count; i++)
                            {
                                // Item text is Name(FullName); Data is the ProgramLinings index,
                                // which equals the list position used as the bit.
                                checkedListBoxUserBuffer.Items.Add(new ItemData(string.Format("{0}({1})", config.ProgramLinings[i].Name, config.ProgramLinings[i].FullName), i));
                            }
                            m_UserBuffer = new ushort[m_lzgMemoryBlockUserBuffer.Size];
                            m_OldUserBuffer = new ushort[m_lzgMemoryBlockUserBuffer.Size];
                            for (i = 0; i < m_lzgMemoryBlockUserBuffer.Size; i++)
                            {
                                m_UserBuffer[i] = 0;
                                m_OldUserBuffer[i] = 0;
                            }
                            // Adds the user-buffer write to the steps CheckEmulationExit waits
                            // for.
                            MaxEmulExitCmdCount = MaxEmulExitCmdCount + 1;
                            //добавили счет количества выходов из эмуляции - сброса флагов
                        }
                    }
                }
            }

            if (terminal != null)
            {
                // Blocks are refreshed only when a terminal is given; with null, the previous
                // blocks size the new buffers.
                m_lzgMemoryBlockEmulBuffer = terminal.MemMapManager[21];
                m_lzgMemoryBlockRecCircBuffer = terminal.MemMapManager[22];
                m_lzgMemoryBlockInOutProtBuffer = terminal.MemMapManager[1];
                m_lzgMemoryBlockEmulLogicFlag = terminal.MemMapManager[20];
            }

            // Fresh arrays replace the old ones, so any bits set during an earlier emulation are
            // dropped here.
            m_EmulBuffer = new ushort[m_lzgMemoryBlockEmulBuffer.Size];
            m_RecCircBuffer = new ushort[m_lzgMemoryBlockRecCircBuffer.Size];
            m_InOutProtBuffer = new ushort[m_lzgMemoryBlockInOutProtBuffer.Size];
            m_OldInOutProtBuffer = new ushort[m_lzgMemoryBlockInOutProtBuffer.Size];

            for (int i = 0; i < m_lzgMemoryBlockEmulBuffer.Size; i++)
            {
                m_EmulBuffer[i] = 0;
            }

            for (int i = 0; i < m_lzgMemoryBlockInOutProtBuffer.Size; i++)
            {
                m_InOutProtBuffer[i] = 0;
                m_OldInOutProtBuffer[i] = 0;
            }

            for (int i = 0; i < m_lzgMemoryBlockRecCircBuffer.Size; i++)
            {
                m_RecCircBuffer[i] = 0;
            }
            // Word 0 starts at 16 (bit 4), so the first reception-circuit write of the start chain
            // sets that bit and ClearReceptionCircuitEmulBuffer clears it again.
            m_RecCircBuffer[0] = 16;

            // Starts a 10-second watchdog and reads both flags to detect an emulation already
            // running on this terminal.
            CheckEmul();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Wires each CheckedListBox's ItemCheck to its handler; checkedListBoxRO and
        /// checkedListBoxProtects share one handler, which reads the bit from the item payload.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmulLogicForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonEmulFlag = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDiscardEmul = new System.Windows.Forms.ToolStripButton();
            this.checkedListBoxInOutProt = new System.Windows.Forms.CheckedListBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelRecCirc = new System.Windows.Forms.Panel();
            this.groupBoxOutRecCirc = new System.Windows.Forms.GroupBox();
            this.checkedListBoxOutRecCirc = new System.Windows.Forms.CheckedListBox();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.groupBoxInRecCirc = new System.Windows.Forms.GroupBox();
            this.checkedListBoxInRecCirc = new System.Windows.Forms.CheckedListBox();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.checkedListBoxRO = new System.Windows.Forms.CheckedListBox();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.checkedListBoxProtects = new System.Windows.Forms.CheckedListBox();
            this.groupBoxInOutProtect = new System.Windows.Forms.GroupBox();
            this.groupBoxRO = new System.Windows.Forms.GroupBox();
            this.groupBoxProtects = new System.Windows.Forms.GroupBox();
            this.groupBoxUserBuffer = new System.Windows.Forms.GroupBox();
            this.checkedListBoxUserBuffer = new System.Windows.Forms.CheckedListBox();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panelRecCirc.SuspendLayout();
            this.groupBoxOutRecCirc.SuspendLayout();
            this.groupBoxInRecCirc.SuspendLayout();
            this.groupBoxInOutProtect.SuspendLayout();
            this.groupBoxRO.SuspendLayout();
            this.groupBoxProtects.SuspendLayout();
            this.groupBoxUserBuffer.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonEmulFlag,
            this.toolStripButtonReset,
            this.toolStripSeparator1,
            this.toolStripButtonDiscardEmul});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonEmulFlag
            // 
            this.toolStripButtonEmulFlag.CheckOnClick = true;
            this.toolStripButtonEmulFlag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEmulFlag.Image = global::Melrevio.ARM.Properties.Resources.EmulRunImage;
            resources.ApplyResources(this.toolStripButtonEmulFlag, "toolStripButtonEmulFlag");
            this.toolStripButtonEmulFlag.Name = "toolStripButtonEmulFlag";
            this.toolStripButtonEmulFlag.Click += new System.EventHandler(this.toolStripButtonEmulFlag_Click);
            // 
            // toolStripButtonReset
            // 
            this.toolStripButtonReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReset.Image = global::Melrevio.ARM.Properties.Resources.ResetImage;
            resources.ApplyResources(this.toolStripButtonReset, "toolStripButtonReset");
            this.toolStripButtonReset.Name = "toolStripButtonReset";
            this.toolStripButtonReset.Click += new System.EventHandler(this.toolStripButtonReset_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonDiscardEmul
            // 
            this.toolStripButtonDiscardEmul.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDiscardEmul.Image = global::Melrevio.ARM.Properties.Resources.DiscardEmul;
            resources.ApplyResources(this.toolStripButtonDiscardEmul, "toolStripButtonDiscardEmul");
            this.toolStripButtonDiscardEmul.Name = "toolStripButtonDiscardEmul";
            this.toolStripButtonDiscardEmul.Click += new System.EventHandler(this.toolStripButtonDiscardEmul_Click);
            // 
            // checkedListBoxInOutProt
            // 
            this.checkedListBoxInOutProt.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxInOutProt, "checkedListBoxInOutProt");
            this.checkedListBoxInOutProt.FormattingEnabled = true;
            this.checkedListBoxInOutProt.Name = "checkedListBoxInOutProt";
            this.checkedListBoxInOutProt.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox_ItemCheck);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            // 
            // toolStripProgressBar
            // 
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // panelRecCirc
            // 
            this.panelRecCirc.Controls.Add(this.groupBoxOutRecCirc);
            this.panelRecCirc.Controls.Add(this.splitter2);
            this.panelRecCirc.Controls.Add(this.groupBoxInRecCirc);
            resources.ApplyResources(this.panelRecCirc, "panelRecCirc");
            this.panelRecCirc.Name = "panelRecCirc";
            // 
            // groupBoxOutRecCirc
            // 
            this.groupBoxOutRecCirc.Controls.Add(this.checkedListBoxOutRecCirc);
            resources.ApplyResources(this.groupBoxOutRecCirc, "groupBoxOutRecCirc");
            this.groupBoxOutRecCirc.Name = "groupBoxOutRecCirc";
            this.groupBoxOutRecCirc.TabStop = false;
            // 
            // checkedListBoxOutRecCirc
            // 
            this.checkedListBoxOutRecCirc.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxOutRecCirc, "checkedListBoxOutRecCirc");
            this.checkedListBoxOutRecCirc.FormattingEnabled = true;
            this.checkedListBoxOutRecCirc.Name = "checkedListBoxOutRecCirc";
            this.checkedListBoxOutRecCirc.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxOutRecCirc_ItemCheck);
            // 
            // splitter2
            // 
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // groupBoxInRecCirc
            // 
            this.groupBoxInRecCirc.Controls.Add(this.checkedListBoxInRecCirc);
            resources.ApplyResources(this.groupBoxInRecCirc, "groupBoxInRecCirc");
            this.groupBoxInRecCirc.Name = "groupBoxInRecCirc";
            this.groupBoxInRecCirc.TabStop = false;
            // 
            // checkedListBoxInRecCirc
            // 
            this.checkedListBoxInRecCirc.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxInRecCirc, "checkedListBoxInRecCirc");
            this.checkedListBoxInRecCirc.FormattingEnabled = true;
            this.checkedListBoxInRecCirc.Name = "checkedListBoxInRecCirc";
            this.checkedListBoxInRecCirc.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxInRecCirc_ItemCheck);
            // 
            // splitter3
            // 
            resources.ApplyResources(this.splitter3, "splitter3");
            this.splitter3.Name = "splitter3";
            this.splitter3.TabStop = false;
            // 
            // checkedListBoxRO
            // 
            this.checkedListBoxRO.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxRO, "checkedListBoxRO");
            this.checkedListBoxRO.FormattingEnabled = true;
            this.checkedListBoxRO.Name = "checkedListBoxRO";
            this.checkedListBoxRO.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxROAndCheckedListBoxProtects_ItemCheck);
            // 
            // splitter4
            // 
            resources.ApplyResources(this.splitter4, "splitter4");
            this.splitter4.Name = "splitter4";
            this.splitter4.TabStop = false;
            // 
            // checkedListBoxProtects
            // 
            this.checkedListBoxProtects.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxProtects, "checkedListBoxProtects");
            this.checkedListBoxProtects.FormattingEnabled = true;
            this.checkedListBoxProtects.Name = "checkedListBoxProtects";
            this.checkedListBoxProtects.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxROAndCheckedListBoxProtects_ItemCheck);
            // 
            // groupBoxInOutProtect
            // 
            this.groupBoxInOutProtect.Controls.Add(this.checkedListBoxInOutProt);
            resources.ApplyResources(this.groupBoxInOutProtect, "groupBoxInOutProtect");
            this.groupBoxInOutProtect.Name = "groupBoxInOutProtect";
            this.groupBoxInOutProtect.TabStop = false;
            // 
            // groupBoxRO
            // 
            this.groupBoxRO.Controls.Add(this.checkedListBoxRO);
            resources.ApplyResources(this.groupBoxRO, "groupBoxRO");
            this.groupBoxRO.Name = "groupBoxRO";
            this.groupBoxRO.TabStop = false;
            // 
            // groupBoxProtects
            // 
            this.groupBoxProtects.Controls.Add(this.checkedListBoxProtects);
            resources.ApplyResources(this.groupBoxProtects, "groupBoxProtects");
            this.groupBoxProtects.Name = "groupBoxProtects";
            this.groupBoxProtects.TabStop = false;
            // 
            // groupBoxUserBuffer
            // 
            this.groupBoxUserBuffer.Controls.Add(this.checkedListBoxUserBuffer);
            resources.ApplyResources(this.groupBoxUserBuffer, "groupBoxUserBuffer");
            this.groupBoxUserBuffer.Name = "groupBoxUserBuffer";
            this.groupBoxUserBuffer.TabStop = false;
            // 
            // checkedListBoxUserBuffer
            // 
            this.checkedListBoxUserBuffer.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxUserBuffer, "checkedListBoxUserBuffer");
            this.checkedListBoxUserBuffer.FormattingEnabled = true;
            this.checkedListBoxUserBuffer.Name = "checkedListBoxUserBuffer";
            this.checkedListBoxUserBuffer.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxUserBuffer_ItemCheck);
            // 
            // splitter5
            // 
            resources.ApplyResources(this.splitter5, "splitter5");
            this.splitter5.Name = "splitter5";
            this.splitter5.TabStop = false;
            // 
            // EmulLogicForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter5);
            this.Controls.Add(this.groupBoxProtects);
            this.Controls.Add(this.groupBoxUserBuffer);
            this.Controls.Add(this.splitter4);
            this.Controls.Add(this.groupBoxRO);
            this.Controls.Add(this.splitter3);
            this.Controls.Add(this.panelRecCirc);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBoxInOutProtect);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Name = "EmulLogicForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EmulLogicForm_FormClosing);
            this.Enter += new System.EventHandler(this.EmulLogicForm_Enter);
            this.Leave += new System.EventHandler(this.EmulLogicForm_Leave);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panelRecCirc.ResumeLayout(false);
            this.groupBoxOutRecCirc.ResumeLayout(false);
            this.groupBoxInRecCirc.ResumeLayout(false);
            this.groupBoxInOutProtect.ResumeLayout(false);
            this.groupBoxRO.ResumeLayout(false);
            this.groupBoxProtects.ResumeLayout(false);
            this.groupBoxUserBuffer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonEmulFlag;
        private System.Windows.Forms.ToolStripButton toolStripButtonReset;
        private System.Windows.Forms.CheckedListBox checkedListBoxInOutProt;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelRecCirc;
        private System.Windows.Forms.CheckedListBox checkedListBoxOutRecCirc;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.CheckedListBox checkedListBoxInRecCirc;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.CheckedListBox checkedListBoxRO;
        private System.Windows.Forms.Splitter splitter4;
        private System.Windows.Forms.CheckedListBox checkedListBoxProtects;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonDiscardEmul;
        private System.Windows.Forms.GroupBox groupBoxOutRecCirc;
        private System.Windows.Forms.GroupBox groupBoxInRecCirc;
        private System.Windows.Forms.GroupBox groupBoxInOutProtect;
        private System.Windows.Forms.GroupBox groupBoxRO;
        private System.Windows.Forms.GroupBox groupBoxProtects;
        private System.Windows.Forms.GroupBox groupBoxUserBuffer;
        private System.Windows.Forms.CheckedListBox checkedListBoxUserBuffer;
        private System.Windows.Forms.Splitter splitter5;

        /// <summary>
        /// List entry pairing display text with a payload. Depending on the list, the payload is a
        /// CZGProtect, a CZGProtectOutput, a circuit bit index or a ProgramLinings index. ToString
        /// supplies the text the CheckedListBox shows.
        /// </summary>
        private class ItemData
        {
            public readonly object Data;
            public readonly string Name = string.Empty;

            public ItemData(string name, object data)
            {
                Name = name;
                Data = data;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Bits collected in m_WaitAnswerSet as start-chain replies arrive. The
        /// BeginEmulDataRecCircBufferWriteClientID case tests them to decide when to read the
        /// protections and when to set EmulationFlag. SetEmul, CheckEmul, ResetEmul and the second
        /// flag reply assign None.
        /// </summary>
        [Flags]
        private enum WaitAnswerSet
        {
            None = 0, //установлено по умолчанию
            SetEmulFlag = 1, //установлена метка эмуляции логики
            SetEmulBuffer = 2, //сброшен буфер эмуляции на выходе
            GetInOutProtect = 4, //прочитаны опрогр. защ.
            SetInOutProtect = 8, //сброшены опрогр. защ.
            SetRecCircuits = 16, //установлены режекторные цепи
            SetOldRecCircuits = 32, //установлены и удалены режекторные цепи
            GetUserBuffer = 64, //прочитан пользовательский буфер эмуляции
        }
    }
}
