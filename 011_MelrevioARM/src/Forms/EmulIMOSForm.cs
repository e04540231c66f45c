/*
 * Lets the user force emulation of individual IMOS inputs in a terminal, with one checkbox per
 * entry of the terminal configuration's Matrix, each mapped to one bit of a word buffer in
 * terminal memory. All terminal traffic is asynchronous: requests go to Term.MemoryReader or
 * Term.MemoryWriter with an integer client ID, and replies come back through ISubscriber.Handle
 * and ISubscriberWrite.Handle, which branch on that ID to move a small state machine forward.
 * Starting emulation first reads two flag blocks. If neither is set, it writes the flag block and
 * a zeroed IMOS buffer, then reads and rewrites the two hardware mask blocks, and EmulationFlag
 * turns on only after m_WaitAnswerSet has collected all four write acknowledgements. Leaving
 * emulation queues four writes whose acknowledgements are counted in m_EmulExitCount, and a
 * background thread started for each phase polls these counters once a second to report a timeout.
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
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.UUtils;

namespace Melrevio.ARM.Forms
{
    /// <summary>
    /// Окно для эмуляции ИМС и МФИКС.
    /// </summary>
    public sealed class EmulIMOSForm : BaseForm, ITerminalSupport, IToolStripMenuSupport, ISettingsSupport, ISubscriber, IFontSupport, ISubscriberWrite
    {
        #region Константы

        /// <summary>
        /// Имя файла с настройками
        /// </summary>
        private const string SettingsFileName = "EmulIMOSForm.xml";
        /// <summary>
        /// Имя корневого тэга файла настроек
        /// </summary>
        private const string RootTagName = "EmulIMOSForm";
        /// <summary>
        /// Клиент для установки или получения флага эмуляции дискретных сигналов в МФИКС (МФИКС4 и МФИКС4х4)
        /// </summary>
        private const int EmulLogicFlagClientID = 1;
        /// <summary>
        /// Клиент для установки или получения флага эмуляции буфера эмуляции с ИМС
        /// </summary>
        private const int EmulIMOSFlagClientID = 2;
        /// <summary>
        /// Клиент для заправки аппаратных масок ТУ
        /// </summary>
        private const int MaskaFixAsuClientID = 3;
        /// <summary>
        /// Клиент для заправки аппаратных масок ТС
        /// </summary>
        private const int MaskaFixClientID = 4;
        /// <summary>
        /// Проверка флагов эмуляции при инициализации
        /// </summary>
        private const int CheckEmulLogicFlagClientID = 5;
        /// <summary>
        /// CheckEmulLogicFlagClientID and this constant hold the same values, 5 and 6, as the two
        /// SET_BEGIN_EMUL_DATA IDs below, which are the ones CheckEmul passes, so a reply with 5 or
        /// 6 lands in the same read-handler branch whichever name queued it.
        /// </summary>
        private const int CheckEmulIMOSFlagClientID = 6;
        /// <summary>
        /// Эмуляция выхода МФИКС, ИМС
        /// </summary>
        private const int SET_END_IMOSWriteClientID = 1;
        /// <summary>
        /// Установка или получение флага эмуляции
        /// </summary>
        private const int SET_EMUL_DATAWriteClientID = 2;
        /// <summary>
        /// Сброс состояния МФИКС, ИМС
        /// </summary>
        private const int SET_RESET_IMOSWriteClientID = 3;
        /// <summary>
        /// Клиенты установки и получения состояния эмуляции дискретных сигналов в МФИКС и эмуляции ИМС
        /// </summary>
        private const int SET_BEGIN_EMUL_DATAWriteClientID = 4;
        /// <summary>
        /// Read and write IDs share the values 1 to 6, so a write queued with a read-side constant
        /// is acknowledged under the write constant of equal value: EmulLogicFlagClientID (1)
        /// arrives as SET_END_IMOSWriteClientID. IDs 5 and 6 serve as read IDs in CheckEmul, where
        /// they bump m_StartFlagChecked, and as write IDs for the flag block and the cleared IMOS
        /// buffer when a start begins.
        /// </summary>
        private const int SET_BEGIN_EMUL_DATAWriteClientIDEmulIMOSFlag = 5;
        private const int SET_BEGIN_EMUL_DATAWriteClientIDImosBuf = 6;
        /// <summary>
        /// Эмуляция ТС с оборудования
        /// </summary>
        private const int SET_BEGIN_EMUL_DATAWriteClientIDMaskaFixAsuBuffer = 7;
        /// <summary>
        /// Эмуляция ТУ с оборудования
        /// </summary>
        private const int SET_BEGIN_EMUL_DATAWriteClientIDMaskaFixBuffer = 8;

        /// <summary>
        /// Максимальное количество выдач команды на выход из режима эмуляции и последующих сбросов эмуляции (с задержкой 0,5)
        /// </summary>
        private const int MaxEmulExitCmdCount = 4;

        #endregion Константы

        #region Поля
        /// <summary>
        /// Поток для вывода сообщений
        /// </summary>
        private Thread ProgressThread;
        /// <summary>
        /// Текущий индекс ИМС при автоматической эмуляции 
        /// </summary>
        private int m_CurrentIMOSIndex;
        /// <summary>
        /// Количество выдачи сброса эмуляции 
        /// </summary>
        private int m_EmulExitCount;
        /// <summary>
        /// Флаг того, что сообщение об уже запущенной эмуляции выведено
        /// </summary>
        private bool m_EmulMessaged;
        /// <summary>
        /// Счетчик проверки наличия эмуляции
        /// </summary>
        private int m_FlagChecked;
        /// <summary>
        /// Буфер эмуляции ИМС
        /// </summary>
        private ushort[] m_IMOSBuffer;
        /// <summary>
        /// Буфер эмуляции ТС
        /// </summary>
        private ushort[] m_MaskaFixAsuBuffer;
        /// <summary>
        /// Буфер эмуляции ТУ
        /// </summary>
        private ushort[] m_MaskaFixBuffer;
        /// <summary>
        /// Старый буфер эмуляции ТС
        /// </summary>
        private ushort[] m_OldMaskaFixAsuBuffer;
        /// <summary>
        /// Старый буфер эмуляции ТУ
        /// </summary>
        private ushort[] m_OldMaskaFixBuffer;
        /// <summary>
        /// Счетчик проверки запуска эмуляции
        /// </summary>
        private int m_StartFlagChecked;
        /// <summary>
        /// Контроль записи масок эмуляции
        /// </summary>
        private WaitAnswerSet m_WaitAnswerSet;
        /// <summary>
        /// Which flag block was found set: 1 for the block at map entry 20 (read first by SetEmul
        /// and CheckEmul), 2 for the flag block at map entry 8, and 0 once an exit completes.
        /// toolStripButtonDiscardEmul_Click only shows a message when it is 1.
        /// </summary>
        private int m_WhoIsEmul;
        /// <summary>
        /// Описание блока памяти с флагом эмуляции
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockEmulIMOSFlag;
        /// <summary>
        /// Описание блока памяти буфером эмуляции ИМС 
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockIMOSBuffer;
        /// <summary>
        /// Описание блока памяти с буфером аппаратной маски ТС 
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockMaskaFixAsuBuffer;
        /// <summary>
        /// Описание блока памяти с буфером аппаратной маски ТУ
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockMaskaFixBuffer;
        /// <summary>
        /// Терминал
        /// </summary>
        private Terminal _Term;
        /// <summary>
        /// Флаг эмуляции
        /// </summary>
        private bool m_EmulationFlag;
        /// <summary>
        /// Пользовательский шрифт
        /// </summary>
        private Font m_UserFont;

        /// <summary>
        /// Owns timerAutoEmul and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonEmulFlag;
        private ToolStripButton toolStripButtonReset;
        private CheckedListBox checkedListBox;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripButton toolStripButtonDiscardEmul;
        private ToolStripSeparator toolStripSeparator1;
        private GroupBox groupBoxIMOS;
        private ToolStripButton toolStripButtonAutoStart;
        /// <summary>
        /// Ticks every 2000 ms while enabled and drives the automatic walk over checkedListBox in
        /// timerAutoEmul_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timerAutoEmul;
        private ToolStripButton toolStripButtonStopAutoEmul;

        /// <summary>
        /// Необходимые флаги для контроля записи в терминал масок эмуляции
        /// </summary>
        [Flags]
        private enum WaitAnswerSet
        {
            /// <summary>
            /// ничего не ожидается
            /// </summary>
            None = 0,
            /// <summary>
            /// нужно ожидать установки битов эмуляции в МФИКС и ИМС
            /// </summary>
            SetEmulFlag = (1 << 0),
            /// <summary>
            /// нужно ожидать установки битов эмуляции в буфере ИМС
            /// </summary>
            SetEmulBuffer = (1 << 1),
            /// <summary>
            /// нужно ожидать установки буфера ТС 
            /// </summary>
            GetMaskFixAsu = (1 << 2),
            /// <summary>
            /// нужно ожидать установки буфера ТУ
            /// </summary>
            GetMaskFix = (1 << 3),
            /// <summary>
            /// нужно ожидать записи буфера ТС в терминал
            /// </summary>
            SetMaskFixAsu = (1 << 4),
            /// <summary>
            /// нужно ожидать записи буфера ТУ в терминал
            /// </summary>
            SetMaskFix = (1 << 5)
        }

        #endregion Поля

        #region Свойства

        /// <summary>
        /// Признак эмуляции.
        /// </summary>
        public bool EmulationFlag
        {
            get { return m_EmulationFlag; }
            set
            {
                m_EmulationFlag = value;
                // Without a terminal only the field and the event change, and the discard button
                // keeps its previous enabled state.
                if (_Term != null)
                {
                    _Term.Emulation = value;
                    toolStripButtonDiscardEmul.Enabled = m_EmulationFlag;
                }
                // Raised on every assignment, even when the value does not change, because the
                // read handler assigns through |= on each reply.
                OnEmulFlagChange(EventArgs.Empty);

                if (m_EmulationFlag)
                    toolStripButtonAutoStart.Enabled = true;

                else
                {
                    // Turning emulation off also halts a running automatic walk, which shows the
                    // "stopped" info message through toolStripButtonStopAutoEmul_Click.
                    if (toolStripButtonStopAutoEmul.Enabled) toolStripButtonStopAutoEmul_Click(toolStripButtonStopAutoEmul, EventArgs.Empty);
                    toolStripButtonAutoStart.Enabled = false;
                }
            }
        }

        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

        /// <summary>
        /// Коллекция кнопок формы
        /// </summary>
        public ToolStripItemCollection ToolStripItems
        {
            get { return this.toolStrip.Items; }
        }

        public ToolStripItem[] FormToolStripItems
        {
            // This form contributes no items to a shared tool strip and returns an empty array,
            // not null.
            get { return new ToolStripItem[0]; }
        }

        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                // Applies the font to the whole form, so child controls that inherit the form font
                // follow it.
                this.Font = value;
            }
        }

        /// <summary>
        /// Событие(событие изменения состояния Эмуляции)
        /// </summary>
        public event EventHandler EmulFlagChangeHandler;

        /// <summary>
        /// Файл настроек
        /// </summary>
        private string m_FormSettingsFileName = String.Empty;

        /// <summary>
        /// Файл настроек
        /// </summary>
        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        /// <summary>
        /// Терминал
        /// </summary>
        public Terminal Term
        {
            get { return _Term; }
            set
            {
                // Reassigning the same terminal does nothing. A new non-null terminal rebuilds the
                // list, the buffers and the memory blocks, then runs CheckEmul, so assigning Term
                // is what starts the first poll of the emulation flags. Assigning null only clears
                // the field.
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

        #endregion Свойства

        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        public EmulIMOSForm(string settingsprofile)
        {
            InitializeComponent();
            // The settings path is the profile directory plus a fixed file name, and the same path
            // is used to save when the form closes.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

            //Установка заголовка закладки из заголовка формы
            TabText = this.Text;
        }

        #endregion Конструктор

        #region Методы

        private void OnEmulFlagChange(EventArgs e)
        {
            if (EmulFlagChangeHandler != null)
            {
                EmulFlagChangeHandler(this, e);
            }
        }

        /// <summary>
        /// Сообщить об изменении состояния формы
        /// </summary>
        /// <param name="e"></param>
        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            if (FormToolStateChangeHandler != null)
            {
                FormToolStateChangeHandler(this, e);
            }
        }

        /// <summary>
        /// Runs on its own thread during SetEmul and waits up to 10 one-second steps while the
        /// progress bar is shown and fewer than two flag replies have been counted in
        /// m_FlagChecked. The read handler normally aborts it earlier. If the loop ends with fewer
        /// than two replies and no emulation detected, the read-failure error is shown.
        /// </summary>
        private void ProgressThreadMethod()
        {
            for (int i = 0; toolStripProgressBar.Visible && m_FlagChecked < 2 && i < 10; i++)
            {
                statusStrip.Invalidate();
                Application.DoEvents();
                Thread.Sleep(1000);
            }
            if (m_FlagChecked < 2)
            {
                if (!EmulationFlag)
                {
                    Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantReadTermData);
                }
            }
        }

        /// <summary>
        /// Watches an exit for up to 15 one-second steps while the bar is visible and fewer than
        /// MaxEmulExitCmdCount (4) write acknowledgements have been counted.
        /// </summary>
        private void ProgressThreadMethod1()
        {
            int i = 0;
            for (; toolStripProgressBar.Visible && m_EmulExitCount < MaxEmulExitCmdCount && i < 15; i++)
            {
                statusStrip.Invalidate();
                Application.DoEvents();
                Thread.Sleep(1000);
            }
            if (m_EmulExitCount < MaxEmulExitCmdCount)
            {
                // Only a full 15-second timeout is reported. If the bar was hidden earlier, the
                // loop just ends without a message.
                if (i >= 15)
                {
                    Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantWriteDataToTerm);
                }
            }
        }

        /// <summary>
        /// Watches CheckEmul's two reads through m_StartFlagChecked. Unlike ProgressThreadMethod it
        /// ignores the progress bar's visibility, so it runs until both replies arrive, the thread
        /// is aborted, or 10 seconds pass.
        /// </summary>
        private void ProgressThreadMethod2()
        {
            for (int i = 0; m_StartFlagChecked < 2 && i < 10; i++)
            {
                statusStrip.Invalidate();
                Application.DoEvents();
                Thread.Sleep(1000);
            }
            if (m_StartFlagChecked < 2)
            {
                if (!EmulationFlag)
                {
                    Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantReadTermData);
                }
            }
        }

        /// <summary>
        /// Leaves emulation by queuing four writes, all under client ID 1: the zeroed IMOS buffer
        /// (inside ResetControlsAndBuffer), both hardware mask blocks restored from m_OldMaskaFix*
        /// (the values read back while the start was in progress), and a zeroed flag block. ID 1 is
        /// acknowledged as SET_END_IMOSWriteClientID, so the fourth acknowledgement reaches
        /// MaxEmulExitCmdCount and finishes the exit.
        /// </summary>
        private void ResetEmul()
        {
            // The exit count starts at zero so that these four acknowledgements complete it, and
            // any half-collected start state is dropped.
            m_EmulExitCount = 0;
            m_WaitAnswerSet = WaitAnswerSet.None;

            List<Byte> headerValues = new List<byte>();
            ResetControlsAndBuffer(headerValues);

            foreach (ushort Mask in m_OldMaskaFixAsuBuffer)
            {
                headerValues.AddRange(Utils.ToByteArray(Mask));
            }
            Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockMaskaFixAsuBuffer.Address, m_lzgMemoryBlockMaskaFixAsuBuffer.Size, headerValues, 0, null)
                                  , this, EmulLogicFlagClientID);
            headerValues.Clear();

            for (int i = 0; i < m_OldMaskaFixBuffer.Length; i++)
            {
                headerValues.AddRange(Utils.ToByteArray(m_OldMaskaFixBuffer[i]));
            }
            Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockMaskaFixBuffer.Address, m_lzgMemoryBlockMaskaFixBuffer.Size, headerValues, 0, null)
                                  , this, EmulLogicFlagClientID);
            headerValues.Clear();

            // Writes one zero word for each word of the block, so the payload length matches Size
            // as in the other writes.
            for (int i = 0; i < m_lzgMemoryBlockEmulIMOSFlag.Size; i++)
            {
                headerValues.AddRange(Utils.ToByteArray((UInt16)0));
            }
            Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockEmulIMOSFlag.Address, m_lzgMemoryBlockEmulIMOSFlag.Size, headerValues, 0, null)
                                  , this, EmulLogicFlagClientID);
        }

        /// <summary>
        /// Shared first half of every exit: locks the tool strip, shows the marquee, starts
        /// ProgressThreadMethod1, then zeroes m_IMOSBuffer and queues its write. The caller's list
        /// comes back empty, ready to be refilled for the next block.
        /// </summary>
        private void ResetControlsAndBuffer(List<Byte> param)
        {
            if (param == null)
            {
                throw new ArgumentNullException("param");
            }
            //отключаем контролы
            toolStrip.Enabled = false;
            toolStripStatusLabel.Text = Common.Properties.Resources.Melrevio_ARM_EmulationExit;
            toolStripProgressBar.Value = 50;
            toolStripProgressBar.Visible = true;
            toolStripStatusLabel.Visible = true;
            toolStripProgressBar.Style = ProgressBarStyle.Marquee;
            // A second exit while the previous watcher thread is still running is refused with an
            // ARMException before any write is queued.
            if (ProgressThread != null && ProgressThread.ThreadState == System.Threading.ThreadState.Running)
            {
                throw new ARMException("ProgressThread still running. Can't create new thread for exiting from emulation. EmulIMOSForm.cs.");
            }
            ProgressThread = new Thread(ProgressThreadMethod1);
            ProgressThread.Start();

            // Clearing the list first ensures that no bytes left by the caller come before the
            // buffer words.
            param.Clear();

            for (int i = 0; i < m_IMOSBuffer.Length; i++)
            {
                m_IMOSBuffer[i] = 0;
                param.AddRange(Utils.ToByteArray(m_IMOSBuffer[i]));
            }
            Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockIMOSBuffer.Address, m_lzgMemoryBlockIMOSBuffer.Size, param, 0, null)
                                  , this, EmulLogicFlagClientID);
            param.Clear();
        }

        /// <summary>
        /// First step of starting emulation: reads the two flag blocks (map entries 20 and 8) under
        /// IDs 1 and 2, whose replies increment m_FlagChecked in ISubscriber.Handle. Once both
        /// replies are counted without a set flag, the handler goes on to write the start data.
        /// </summary>
        private void SetEmul()
        {
            // Clearing EmulationFlag and m_EmulMessaged lets the replies decide afresh: any
            // nonzero flag ORs it back to true and triggers the "already running" message once.
            EmulationFlag = false;
            m_EmulMessaged = false;

            //отключаем контролы
            toolStrip.Enabled = false;

            m_WaitAnswerSet = WaitAnswerSet.None;

            LZGMemoryBlock lzgMemoryBlock = Term.MemMapManager[20];
            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlock.Address, lzgMemoryBlock.Size, 0, null)
                                  , this, EmulLogicFlagClientID);

            lzgMemoryBlock = Term.MemMapManager[8];
            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlock.Address, lzgMemoryBlock.Size, 0, null)
                                  , this, EmulIMOSFlagClientID);

            // The threshold of 2 in the read handler and in ProgressThreadMethod counts one reply
            // from each of the two reads queued above.
            m_FlagChecked = 0;
            toolStripStatusLabel.Text = Common.Properties.Resources.Melrevio_ARM_EmulFlagChecking;
            toolStripProgressBar.Value = 50;
            toolStripProgressBar.Visible = true;
            toolStripStatusLabel.Visible = true;
            toolStripProgressBar.Style = ProgressBarStyle.Marquee;
            ProgressThread = new Thread(ProgressThreadMethod);
            ProgressThread.Start();
        }

        /// <summary>
        /// Queues the same two reads as SetEmul but under IDs 5 and 6, so the replies only update
        /// m_StartFlagChecked, EmulationFlag and m_WhoIsEmul and no start data is written.
        /// InitializeConfig calls it to learn whether the terminal is already emulating.
        /// </summary>
        private void CheckEmul()
        {
            EmulationFlag = false;
            m_EmulMessaged = false;

            //отключаем контролы
            toolStrip.Enabled = false;

            m_WaitAnswerSet = WaitAnswerSet.None;

            LZGMemoryBlock lzgMemoryBlock = Term.MemMapManager[20];
            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlock.Address, lzgMemoryBlock.Size, 0, null)
                                  , this, SET_BEGIN_EMUL_DATAWriteClientIDEmulIMOSFlag);

            lzgMemoryBlock = Term.MemMapManager[8];
            Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlock.Address, lzgMemoryBlock.Size, 0, null)
                                  , this, SET_BEGIN_EMUL_DATAWriteClientIDImosBuf);

            // m_StartFlagChecked is not zeroed here. The read handler returns it to 0 once it
            // reaches 2.
            m_FlagChecked = 0;
            toolStripStatusLabel.Text = Common.Properties.Resources.Melrevio_ARM_EmulFlagChecking;
            toolStripProgressBar.Value = 50;
            toolStripProgressBar.Visible = true;
            toolStripStatusLabel.Visible = true;
            toolStripProgressBar.Style = ProgressBarStyle.Marquee;
            ProgressThread = new Thread(ProgressThreadMethod2);
            ProgressThread.Start();
        }

        /// <summary>
        /// Only checks that the file parses as XML and reads no values from the root. A missing
        /// file is skipped without a message, while a file that fails to load shows an error.
        /// Setting XmlResolver to null stops external resources from being resolved during the
        /// load.
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            if (!File.Exists(fileName))
            {
                return;
            }
            try
            {
                doc.Load(fileName);

                XmlElement root = doc.DocumentElement;
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        /// <summary>
        /// Writes a document that holds only the XML declaration and an empty root element named by
        /// RootTagName.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();

            try
            {
                //В начало файла добавляем тэг <xml version="1.0" encoding="utf-8"? >
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

                XmlElement root = doc.CreateElement(RootTagName);
                doc.AppendChild(root);

                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        /// <summary>
        /// Обработка события деактивации формы
        /// </summary>
        private void EmulIMOSForm_Leave(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Inactive));
        }

        /// <summary>
        /// Обработка события активации формы
        /// </summary>
        private void EmulIMOSForm_Enter(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }

        /// <summary>
        /// With CheckOnClick, the button's Checked state has already flipped when Click fires, so
        /// Checked is the state the user asked for: checked starts emulation, unchecked exits it.
        /// Nothing happens unless the terminal reports WorkModeNotReady.
        /// </summary>
        private void toolStripButtonEmulFlag_Click(object sender, EventArgs e)
        {
            if (_Term.WorkMode == TerminalWorkMode.WorkModeNotReady)
            {
                if (toolStripButtonEmulFlag.Checked)
                {
                    SetEmul();
                }
                else
                {
                    ResetEmul();
                }
            }
        }

        /// <summary>
        /// Maps list item n to bit n % 16 of word n / 16 in m_IMOSBuffer and writes only that word.
        /// For example, checking item 19 sets bit 3 (0x0008) of word 1 and writes one word at the
        /// block address plus 1. ItemCheck fires before the check mark changes, which is why
        /// NewValue is used. Edits are ignored while the start button is unchecked, and
        /// SetItemChecked calls from reset, auto start and the timer also pass through here.
        /// </summary>
        private void checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (toolStripButtonEmulFlag.Checked)
            {
                UInt16 index = (UInt16)(e.Index / 16);
                UInt16 currValue = m_IMOSBuffer[index];
                UInt16 newValue = (UInt16)(e.Index % 16);
                if (e.NewValue == CheckState.Checked)
                {
                    currValue |= (UInt16)(1 << newValue);
                }
                else
                {
                    currValue &= (UInt16)~(1 << newValue);
                }
                m_IMOSBuffer[index] = currValue;
                List<Byte> headerValues = new List<byte>();
                headerValues.Clear();
                // The word is widened to Int32 before conversion, while the write still declares a
                // length of 1.
                headerValues.AddRange(Utils.ToByteArray((Int32)currValue));
                // Written under ID 2, which the write handler logs as SET_EMUL_DATAWriteClientID.
                Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockIMOSBuffer.Address + index, 1, headerValues, 0, null)
                                      , this, EmulIMOSFlagClientID);
            }
        }

        /// <summary>
        /// Unchecks every item, and each uncheck goes through ItemCheck and writes its own word
        /// while the start button is checked. It then zeroes the whole buffer and writes it as one
        /// block under ID 3, which the write handler logs as SET_RESET_IMOSWriteClientID.
        /// </summary>
        private void toolStripButtonReset_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBox.Items.Count; i++)
            {
                checkedListBox.SetItemChecked(i, false);
            }

            for (int i = 0; i < m_IMOSBuffer.Length; i++)
            {
                m_IMOSBuffer[i] = 0;
            }

            List<Byte> headerValues = new List<byte>();
            headerValues.Clear();
            foreach (ushort Imos in m_IMOSBuffer)
            {
                headerValues.AddRange(Utils.ToByteArray(Imos));
            }
            Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockIMOSBuffer.Address, m_lzgMemoryBlockIMOSBuffer.Size, headerValues, 0, null)
                                  , this, MaskaFixAsuClientID);
        }

        /// <summary>
        /// Stops the watcher thread. If emulation is on and the start button is still checked, it
        /// queues the exit writes (starting a new ProgressThreadMethod1), waits 500 ms, then clears
        /// EmulationFlag directly instead of waiting for the four acknowledgements. Settings are
        /// saved in every case.
        /// </summary>
        private void EmulIMOSForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ProgressThread != null)
            {
                ProgressThread.Abort();
            }

            if (EmulationFlag && toolStripButtonEmulFlag.Checked)
            {
                ResetEmul();
                Thread.Sleep(500);
                EmulationFlag = false;
            }

            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

        /// <summary>
        /// Dispatches read replies by client ID. The flag cases read the first word after the first
        /// four bytes (offset 4) and OR any nonzero value into EmulationFlag, so a later zero reply
        /// cannot clear a flag already seen. The mask cases copy word i from offset 4 + 2i (word 3
        /// from offset 10) into m_OldMaskaFix* and mark GetMaskFixAsu or GetMaskFix. Replies are
        /// dropped entirely while the terminal has no Config81.
        /// </summary>
        void ISubscriber.Handle(List<Byte> data, MemReaderInfo memreaderinfo, Int32 clientid)
        {
            CZGConfig config = _Term.Config81;
            if (config == null)
            {
                return;
            }

            switch (clientid)
            {
                case EmulLogicFlagClientID:
                    m_FlagChecked++;
                    bool FlagEmul = (Utils.ByteArrayToUShort(data, 4) != 0);
                    EmulationFlag |= FlagEmul;
                    if (FlagEmul)
                    {
                        m_WhoIsEmul = 1;
                    }
                    break;
                case EmulIMOSFlagClientID:
                    m_FlagChecked++;
                    FlagEmul = (Utils.ByteArrayToUShort(data, 4) != 0);
                    EmulationFlag |= FlagEmul;
                    if (FlagEmul)
                    {
                        m_WhoIsEmul = 2;
                    }
                    break;

                case MaskaFixAsuClientID:
                    for (int i = 0; i < m_lzgMemoryBlockMaskaFixAsuBuffer.Size; i++)
                    {
                        m_OldMaskaFixAsuBuffer[i] = Utils.ByteArrayToUShort(data, 4 + (i << 1));
                    }
                    m_WaitAnswerSet |= WaitAnswerSet.GetMaskFixAsu;
                    break;

                case MaskaFixClientID:
                    for (int i = 0; i < m_lzgMemoryBlockMaskaFixBuffer.Size; i++)
                    {
                        m_OldMaskaFixBuffer[i] = Utils.ByteArrayToUShort(data, 4 + (i << 1));
                    }
                    m_WaitAnswerSet |= WaitAnswerSet.GetMaskFix;
                    break;

                case SET_BEGIN_EMUL_DATAWriteClientIDEmulIMOSFlag:
                    {
                        m_StartFlagChecked++;
                        FlagEmul = (Utils.ByteArrayToUShort(data, 4) != 0);
                        EmulationFlag |= FlagEmul;
                        if (FlagEmul)
                        {
                            m_WhoIsEmul = 1;
                        }
                    }
                    break;

                case SET_BEGIN_EMUL_DATAWriteClientIDImosBuf:
                    {
                        m_StartFlagChecked++;
                        FlagEmul = (Utils.ByteArrayToUShort(data, 4) != 0);
                        EmulationFlag |= FlagEmul;
                        if (FlagEmul)
                        {
                            m_WhoIsEmul = 2;
                        }
                    }
                    break;

            }

            // The first reply that shows emulation on, whether it came from SetEmul or CheckEmul,
            // is reported once. It unchecks the start button, stops the watcher and unlocks the
            // tool strip, and it zeroes m_FlagChecked so that the remaining SetEmul reply only
            // brings the count to 1.
            if (EmulationFlag && !m_EmulMessaged)
            {
                Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.Melrevio_ARM_EmulationAlreadyRunning);
                m_EmulMessaged = true;
                toolStripButtonEmulFlag.Checked = false;
                if (ProgressThread != null)
                {
                    ProgressThread.Abort();

                }
                m_FlagChecked = 0;
                toolStripProgressBar.Visible = false;
                toolStripStatusLabel.Visible = false;
                toolStrip.Enabled = true;
            }
            else
            {
                // Both CheckEmul replies are in: hide the progress display, unlock the tool strip
                // and rearm the counter for the next check.
                if (m_StartFlagChecked >= 2)
                {
                    if (ProgressThread != null)
                    {
                        ProgressThread.Abort();
                    }
                    toolStripProgressBar.Visible = false;
                    toolStripStatusLabel.Visible = false;
                    toolStrip.Enabled = true;
                    m_StartFlagChecked = 0;
                }

                List<Byte> headerValues = new List<byte>();
                // Both SetEmul replies have been counted, so the start sequence begins. Every word
                // of the flag block (entry 8) is set to 1 and the IMOS buffer (entry 5) is written
                // as zeros, under IDs 5 and 6. Their acknowledgements continue the sequence in
                // ISubscriberWrite.Handle.
                if (m_FlagChecked >= 2)
                {
                    toolStripButtonEmulFlag.Image = Resources.StopEmulImage;
                    m_WaitAnswerSet = WaitAnswerSet.None;

                    for (int i = 0; i < m_IMOSBuffer.Length; i++)
                    {
                        m_IMOSBuffer[i] = 0;
                    }

                    LZGMemoryBlock lzgMemoryBlock = Term.MemMapManager[8];
                    headerValues.Clear();

                    for (int i = 0; i < m_lzgMemoryBlockEmulIMOSFlag.Size; i++)
                    {
                        headerValues.AddRange(Utils.ToByteArray((UInt16)1));
                    }
                    Term.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlock.Address, lzgMemoryBlock.Size, headerValues, 0, null)
                                          , this, SET_BEGIN_EMUL_DATAWriteClientIDEmulIMOSFlag);

                    lzgMemoryBlock = Term.MemMapManager[5];
                    headerValues.Clear();
                    foreach (ushort Imos in m_IMOSBuffer)
                    {
                        headerValues.AddRange(Utils.ToByteArray(Imos));
                    }
                    Term.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlock.Address, lzgMemoryBlock.Size, headerValues, 0, null)
                                          , this, SET_BEGIN_EMUL_DATAWriteClientIDImosBuf);

                    if (ProgressThread != null)
                    {
                        ProgressThread.Abort();
                    }
                    m_FlagChecked = 0;
                    toolStripProgressBar.Visible = false;
                    toolStripStatusLabel.Visible = false;
                    toolStrip.Enabled = true;
                }

                // Reached once both mask blocks have been read back (IDs 3 and 4, queued from the
                // write handler). Writes m_MaskaFixAsuBuffer and m_MaskaFixBuffer under IDs 7 and
                // 8, and their acknowledgements complete the start.
                if ((m_WaitAnswerSet & WaitAnswerSet.GetMaskFixAsu) == WaitAnswerSet.GetMaskFixAsu &&
                    (m_WaitAnswerSet & WaitAnswerSet.GetMaskFix) == WaitAnswerSet.GetMaskFix)
                {
                    headerValues.Clear();
                    foreach (ushort Mask in m_MaskaFixAsuBuffer)
                    {
                        headerValues.AddRange(Utils.ToByteArray(Mask));
                    }
                    Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockMaskaFixAsuBuffer.Address, m_lzgMemoryBlockMaskaFixAsuBuffer.Size, headerValues, 0, null)
                                          , this, SET_BEGIN_EMUL_DATAWriteClientIDMaskaFixAsuBuffer);

                    headerValues.Clear();
                    foreach (ushort Mask in m_MaskaFixBuffer)
                    {
                        headerValues.AddRange(Utils.ToByteArray(Mask));
                    }
                    Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockMaskaFixBuffer.Address, m_lzgMemoryBlockMaskaFixBuffer.Size, headerValues, 0, null)
                                          , this, SET_BEGIN_EMUL_DATAWriteClientIDMaskaFixBuffer);
                }
            }
        }

        /// <summary>
        /// Read failures are ignored here. A missing reply is reported only when the watcher
        /// thread's timeout runs out with the counter still below 2.
        /// </summary>
        void ISubscriber.HandleError(List<Byte> data, MemReaderInfo memreaderinfo, Int32 clientid)
        {
        }

        /// <summary>
        /// An active emulation is exited before the configuration is swapped. The as cast yields
        /// null for a config that is not a CZGConfig, and InitializeConfig then keeps the old list
        /// but still rebuilds the buffers and runs CheckEmul.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            if (EmulationFlag)
            {
                ResetEmul();
            }
            InitializeConfig(terminal, newconfig as CZGConfig);
        }

        /// <summary>
        /// When m_WhoIsEmul is 1, meaning the block at map entry 20 was found set, only an info
        /// message is shown. Otherwise the same four-write exit as ResetEmul runs, except that the
        /// mask blocks receive the current m_MaskaFix* buffers instead of the saved m_OldMaskaFix*
        /// values.
        /// </summary>
        private void toolStripButtonDiscardEmul_Click(object sender, EventArgs e)
        {
            if (m_WhoIsEmul == 1)
            {
                Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.Melrevio_ARM_EmulOnResetIt);
            }
            else
            {
                m_EmulExitCount = 0;
                List<Byte> headerValues = new List<byte>();

                ResetControlsAndBuffer(headerValues);

                foreach (ushort Mask in m_MaskaFixAsuBuffer)
                {
                    headerValues.AddRange(Utils.ToByteArray(Mask));
                }
                Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockMaskaFixAsuBuffer.Address, m_lzgMemoryBlockMaskaFixAsuBuffer.Size, headerValues, 0, null)
                                      , this, EmulLogicFlagClientID);

                headerValues.Clear();
                foreach (ushort Mask in m_MaskaFixBuffer)
                {
                    headerValues.AddRange(Utils.ToByteArray(Mask));
                }
                Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockMaskaFixBuffer.Address, m_lzgMemoryBlockMaskaFixBuffer.Size, headerValues, 0, null)
                                      , this, EmulLogicFlagClientID);

                headerValues.Clear();
                for (int i = 0; i < m_lzgMemoryBlockEmulIMOSFlag.Size; i++)
                {
                    headerValues.AddRange(Utils.ToByteArray((UInt16)0));
                }
                Term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockEmulIMOSFlag.Address, m_lzgMemoryBlockEmulIMOSFlag.Size, headerValues, 0, null)
                                      , this, EmulLogicFlagClientID);
            }
        }

        /// <summary>
        /// Rebuilds the checklist as "(I1)name", "(I2)name" and so on from config.Matrix, so item n
        /// corresponds to bit n of the IMOS buffer. The write buttons follow terminal.WriteEnabled,
        /// and the memory blocks come from map entries 5, 29, 30 and 8.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            if (config != null)
            {
                checkedListBox.Items.Clear();

                int i = 0;
                foreach (var imos in config.Matrix)
                {
                    checkedListBox.Items.Add("(I" + (i + 1) + ")" + imos.Name);
                    i++;
                }
            }

            if (terminal != null)
            {
                toolStrip.Enabled = terminal.WriteEnabled;
                toolStripButtonDiscardEmul.Enabled = terminal.WriteEnabled;
                toolStripButtonEmulFlag.Enabled = terminal.WriteEnabled;
                toolStripButtonReset.Enabled = terminal.WriteEnabled;

                m_lzgMemoryBlockIMOSBuffer = terminal.MemMapManager[5];
                m_lzgMemoryBlockMaskaFixAsuBuffer = terminal.MemMapManager[29];
                m_lzgMemoryBlockMaskaFixBuffer = terminal.MemMapManager[30];
                m_lzgMemoryBlockEmulIMOSFlag = terminal.MemMapManager[8];
            }

            // Every buffer is sized in words from its block's Size and starts at zero, so any mask
            // values saved earlier are discarded. With a null terminal, the blocks kept from the
            // previous call size the buffers.
            m_IMOSBuffer = new UInt16[m_lzgMemoryBlockIMOSBuffer.Size];
            m_MaskaFixAsuBuffer = new UInt16[m_lzgMemoryBlockMaskaFixAsuBuffer.Size];
            m_MaskaFixBuffer = new UInt16[m_lzgMemoryBlockMaskaFixBuffer.Size];
            m_OldMaskaFixAsuBuffer = new UInt16[m_lzgMemoryBlockMaskaFixAsuBuffer.Size];
            m_OldMaskaFixBuffer = new UInt16[m_lzgMemoryBlockMaskaFixBuffer.Size];

            for (int i = 0; i < m_lzgMemoryBlockIMOSBuffer.Size; i++)
            {
                m_IMOSBuffer[i] = 0;
            }

            for (int i = 0; i < m_lzgMemoryBlockMaskaFixAsuBuffer.Size; i++)
            {
                m_MaskaFixAsuBuffer[i] = 0;
                m_OldMaskaFixAsuBuffer[i] = 0;
            }

            for (int i = 0; i < m_lzgMemoryBlockMaskaFixBuffer.Size; i++)
            {
                m_MaskaFixBuffer[i] = 0;
                m_OldMaskaFixBuffer[i] = 0;
            }

            // Each initialisation ends by checking whether the terminal is already emulating.
            CheckEmul();
        }

        /// <summary>
        /// Clears all items, writing each word through ItemCheck, and starts the timer at item 0.
        /// The timer, not this handler, checks the first item on its first tick.
        /// </summary>
        private void toolStripButtonAutoStart_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBox.Items.Count; i++)
            {
                checkedListBox.SetItemChecked(i, false);
            }
            timerAutoEmul.Enabled = true;
            m_CurrentIMOSIndex = 0;
            toolStripButtonStopAutoEmul.Enabled = true;
            toolStripButtonAutoStart.Enabled = false;
        }

        /// <summary>
        /// Takes two ticks per item: an unchecked current item is checked, and a checked one is
        /// unchecked and the index advances, so each input is held for one 2000 ms interval. With 3
        /// items the ticks run check 0, uncheck 0, check 1, uncheck 1, check 2, uncheck 2, and the
        /// sixth tick stops the walk after about 12 s.
        /// </summary>
        private void timerAutoEmul_Tick(object sender, EventArgs e)
        {
            if (m_CurrentIMOSIndex < checkedListBox.Items.Count)
            {
                if (checkedListBox.GetItemChecked(m_CurrentIMOSIndex))
                {
                    checkedListBox.SetItemChecked(m_CurrentIMOSIndex, false);
                    m_CurrentIMOSIndex++;
                    if (m_CurrentIMOSIndex >= checkedListBox.Items.Count)
                    {
                        toolStripButtonStopAutoEmul_Click(toolStripButtonStopAutoEmul, EventArgs.Empty);
                    }
                    else
                    {
                        // Scrolls so that the item about to be checked sits at the top of the
                        // list.
                        checkedListBox.TopIndex = m_CurrentIMOSIndex;
                    }
                }
                else
                {
                    checkedListBox.SetItemChecked(m_CurrentIMOSIndex, true);
                }
            }
        }

        /// <summary>
        /// Called by the button, by the EmulationFlag setter and by the last timer tick, and it
        /// shows the "stopped" message on every call.
        /// </summary>
        private void toolStripButtonStopAutoEmul_Click(object sender, EventArgs e)
        {
            timerAutoEmul.Enabled = false;
            m_CurrentIMOSIndex = 0;
            toolStripButtonStopAutoEmul.Enabled = false;
            toolStripButtonAutoStart.Enabled = true;
            Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.Melrevio_ARM_AutoEmulStopped);
        }

        /// <summary>
        /// Dispatches write acknowledgements by client ID, whose values overlap the read IDs: 1
        /// counts exit writes, 2 and 3 only log, and 4 to 8 advance the start sequence through
        /// m_WaitAnswerSet.
        /// </summary>
        void ISubscriberWrite.Handle(List<Byte> data, MemWriterInfo memwriterinfo, Int32 clientid)
        {
            switch (clientid)
            {
                case SET_END_IMOSWriteClientID:
                    m_EmulExitCount++;
                    // The fourth acknowledgement completes the exit: m_WhoIsEmul returns to 0, the
                    // button image and check go back to "run", the watcher stops, and every item
                    // is unchecked. Those SetItemChecked calls write nothing through ItemCheck
                    // because the button was unchecked just before.
                    if (m_EmulExitCount >= MaxEmulExitCmdCount)
                    {
                        m_WhoIsEmul = 0;

                        toolStripButtonEmulFlag.Image = Resources.EmulRunImage;
                        EmulationFlag = false;
                        toolStripButtonEmulFlag.Checked = false;
                        if (ProgressThread != null)
                        {
                            ProgressThread.Abort();

                        }
                        m_EmulExitCount = 0;
                        toolStrip.Enabled = true;
                        toolStripStatusLabel.Visible = false;
                        toolStripProgressBar.Visible = false;
                        for (int i = 0; i < checkedListBox.Items.Count; i++)
                        {
                            checkedListBox.SetItemChecked(i, false);
                        }
                    }
                    break;
                case SET_EMUL_DATAWriteClientID:
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARM.Properties.Resources.EmulIMOSForm_ChangedEmulationBitInIMOSbuffer, DebugLevel.Debug);
                    break;
                case SET_RESET_IMOSWriteClientID:
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARM.Properties.Resources.EmulIMOSForm_ResetingIMOSbuffer, DebugLevel.Debug);
                    break;
                case SET_BEGIN_EMUL_DATAWriteClientID:
                case SET_BEGIN_EMUL_DATAWriteClientIDEmulIMOSFlag:
                case SET_BEGIN_EMUL_DATAWriteClientIDImosBuf:
                case SET_BEGIN_EMUL_DATAWriteClientIDMaskaFixAsuBuffer:
                case SET_BEGIN_EMUL_DATAWriteClientIDMaskaFixBuffer:
                    // The flag and buffer acknowledgements (5 and 6) set begin_flg, while the mask
                    // acknowledgements (7 and 8) only mark their own bit.
                    bool begin_flg = false;
                    if (clientid == SET_BEGIN_EMUL_DATAWriteClientIDEmulIMOSFlag)
                    {
                        m_WaitAnswerSet |= WaitAnswerSet.SetEmulFlag;
                        begin_flg = true;
                    }
                    else if (clientid == SET_BEGIN_EMUL_DATAWriteClientIDImosBuf)
                    {
                        m_WaitAnswerSet |= WaitAnswerSet.SetEmulBuffer;
                        begin_flg = true;
                    }
                    else if (clientid == SET_BEGIN_EMUL_DATAWriteClientIDMaskaFixAsuBuffer)
                    {
                        m_WaitAnswerSet |= WaitAnswerSet.SetMaskFixAsu;
                    }
                    else if (clientid == SET_BEGIN_EMUL_DATAWriteClientIDMaskaFixBuffer)
                    {
                        m_WaitAnswerSet |= WaitAnswerSet.SetMaskFix;
                    }

                    // Once the flag and the cleared IMOS buffer are both acknowledged, the two
                    // mask blocks are read back under IDs 3 and 4. Checking begin_flg keeps the 7
                    // and 8 acknowledgements from queuing these reads a second time.
                    if (begin_flg &&
                        (m_WaitAnswerSet & WaitAnswerSet.SetEmulFlag) == WaitAnswerSet.SetEmulFlag &&
                        (m_WaitAnswerSet & WaitAnswerSet.SetEmulBuffer) == WaitAnswerSet.SetEmulBuffer)
                    {
                        Term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockMaskaFixAsuBuffer.Address, m_lzgMemoryBlockMaskaFixAsuBuffer.Size, 0, null)
                                              , this, MaskaFixAsuClientID);

                        Term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockMaskaFixBuffer.Address, m_lzgMemoryBlockMaskaFixBuffer.Size, 0, null)
                                              , this, MaskaFixClientID);
                    }

                    // All four write bits present means the start sequence is complete. Setting
                    // EmulationFlag enables the discard and auto-start buttons, and the start
                    // button is checked to match.
                    if ((m_WaitAnswerSet & WaitAnswerSet.SetEmulFlag) == WaitAnswerSet.SetEmulFlag &&
                        (m_WaitAnswerSet & WaitAnswerSet.SetEmulBuffer) == WaitAnswerSet.SetEmulBuffer &&
                        (m_WaitAnswerSet & WaitAnswerSet.SetMaskFix) == WaitAnswerSet.SetMaskFix &&
                        (m_WaitAnswerSet & WaitAnswerSet.SetMaskFixAsu) == WaitAnswerSet.SetMaskFixAsu)
                    {
                        EmulationFlag = true;
                        toolStripButtonEmulFlag.Checked = EmulationFlag;
                    }
                    break;
            }
        }

        /// <summary>
        /// Failed writes are only logged and nothing is counted, so an exit that misses an
        /// acknowledgement ends through ProgressThreadMethod1's 15-second timeout.
        /// </summary>
        void ISubscriberWrite.HandleError(List<Byte> data, MemWriterInfo memwriterinfo, Int32 clientid)
        {
            DebugManager.AppendDebugMessageWithLevel(Melrevio.ARM.Properties.Resources.EmulIMOSForm_HandleError_WriteBuffreError, DebugLevel.Debug);
        }

        #endregion Методы

        #region Код конструктора форм

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the tool strip holds the start toggle, reset, a separator, discard,
        /// auto start and auto stop, and texts and positions come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EmulIMOSForm));
            this.toolStrip = new ToolStrip();
            this.toolStripButtonEmulFlag = new ToolStripButton();
            this.toolStripButtonReset = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonDiscardEmul = new ToolStripButton();
            this.toolStripButtonAutoStart = new ToolStripButton();
            this.toolStripButtonStopAutoEmul = new ToolStripButton();
            this.checkedListBox = new CheckedListBox();
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabel = new ToolStripStatusLabel();
            this.toolStripProgressBar = new ToolStripProgressBar();
            this.groupBoxIMOS = new GroupBox();
            this.timerAutoEmul = new System.Windows.Forms.Timer(this.components);
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.groupBoxIMOS.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonEmulFlag,
                this.toolStripButtonReset,
                this.toolStripSeparator1,
                this.toolStripButtonDiscardEmul,
                this.toolStripButtonAutoStart,
                this.toolStripButtonStopAutoEmul});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonEmulFlag
            // 
            this.toolStripButtonEmulFlag.CheckOnClick = true;
            this.toolStripButtonEmulFlag.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEmulFlag.Image = Resources.EmulRunImage;
            resources.ApplyResources(this.toolStripButtonEmulFlag, "toolStripButtonEmulFlag");
            this.toolStripButtonEmulFlag.Name = "toolStripButtonEmulFlag";
            this.toolStripButtonEmulFlag.Click += new EventHandler(this.toolStripButtonEmulFlag_Click);
            // 
            // toolStripButtonReset
            // 
            this.toolStripButtonReset.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReset.Image = Resources.ResetImage;
            resources.ApplyResources(this.toolStripButtonReset, "toolStripButtonReset");
            this.toolStripButtonReset.Name = "toolStripButtonReset";
            this.toolStripButtonReset.Click += new EventHandler(this.toolStripButtonReset_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonDiscardEmul
            // 
            this.toolStripButtonDiscardEmul.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDiscardEmul.Image = Resources.DiscardEmul;
            resources.ApplyResources(this.toolStripButtonDiscardEmul, "toolStripButtonDiscardEmul");
            this.toolStripButtonDiscardEmul.Name = "toolStripButtonDiscardEmul";
            this.toolStripButtonDiscardEmul.Click += new EventHandler(this.toolStripButtonDiscardEmul_Click);
            // 
            // toolStripButtonAutoStart
            // 
            this.toolStripButtonAutoStart.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAutoStart, "toolStripButtonAutoStart");
            this.toolStripButtonAutoStart.Image = Resources.StartAutoEmulImage;
            this.toolStripButtonAutoStart.Name = "toolStripButtonAutoStart";
            this.toolStripButtonAutoStart.Click += new EventHandler(this.toolStripButtonAutoStart_Click);
            // 
            // toolStripButtonStopAutoEmul
            // 
            this.toolStripButtonStopAutoEmul.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonStopAutoEmul, "toolStripButtonStopAutoEmul");
            this.toolStripButtonStopAutoEmul.Image = Resources.StopAutoEmulImage;
            this.toolStripButtonStopAutoEmul.Name = "toolStripButtonStopAutoEmul";
            this.toolStripButtonStopAutoEmul.Click += new EventHandler(this.toolStripButtonStopAutoEmul_Click);
            // 
            // checkedListBox
            // 
            this.checkedListBox.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBox, "checkedListBox");
            this.checkedListBox.FormattingEnabled = true;
            this.checkedListBox.Name = "checkedListBox";
            this.checkedListBox.ItemCheck += new ItemCheckEventHandler(this.checkedListBox_ItemCheck);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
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
            // groupBoxIMOS
            // 
            this.groupBoxIMOS.Controls.Add(this.checkedListBox);
            resources.ApplyResources(this.groupBoxIMOS, "groupBoxIMOS");
            this.groupBoxIMOS.Name = "groupBoxIMOS";
            this.groupBoxIMOS.TabStop = false;
            // 
            // timerAutoEmul
            // 
            this.timerAutoEmul.Interval = 2000;
            this.timerAutoEmul.Tick += new EventHandler(this.timerAutoEmul_Tick);
            // 
            // EmulIMOSForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxIMOS);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Name = "EmulIMOSForm";
            this.FormClosing += new FormClosingEventHandler(this.EmulIMOSForm_FormClosing);
            this.Enter += new EventHandler(this.EmulIMOSForm_Enter);
            this.Leave += new EventHandler(this.EmulIMOSForm_Leave);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.groupBoxIMOS.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Код конструктора форм
    }
}
