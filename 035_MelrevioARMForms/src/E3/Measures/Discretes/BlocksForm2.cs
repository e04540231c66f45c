/*
 * Shows the live state of a controller's discrete blocks (supply/control, digital inputs, in/out,
 * virtual inputs, indication and outputs) as a row of signal panels under a legend. Setting Term
 * or calling UpdateConfig runs InitializeConfig, which picks memory map blocks by controller
 * version, rebuilds the panels and subscribes the form to the terminal's memory reader. Each
 * delivered read arrives in ISubscriber.Handle, which uses the client ID to choose the byte
 * region, and the two Update methods split it into 16-bit words per block. BeginUpdateConfig sets
 * a pause flag so reads are dropped until UpdateConfig has resubscribed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMForms.Controls;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.ARMForms.E3.Measures.Discretes
{
    /// <summary>
    /// A dockable form that also serves as the memory reader subscriber for its own panels.
    /// </summary>
    public sealed class BlocksForm2 : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
    {
        #region Private fields

        ///<summary>Имя файла параметров формы по умолчанию</summary>
        private const string SettingsFileName = "OutMatrixForm.xml";
        ///<summary>Имя базового тега настроек формы</summary>
        private const string RootTagName = "OutMatrixForm";

        ///<summary>Идентификатор классификации запросов памяти для опроса ОПС</summary>
        private const int OpcBufferClientID = 1;
        ///<summary>Идентификатор классификации запросов памяти для опроса ПРЦ</summary>
        private const int PrcBufferID = 2;
        ///<summary>Идентификатор классификации запросов памяти для опроса матрицы выходов</summary>
        private const int OutMatrixBufferID = 3;

        ///<summary>Флаг временной приостановки опроса</summary>
        private bool _paused;
        /// <summary>
        /// Set through the Term property; Handle, the Update methods and GetBlockPanel all read its
        /// Config and MemMapManager, so they rely on it being non-null once a subscription exists.
        /// </summary>
        private Terminal _Term;
        /// <summary>
        /// Kept in creation order, which ResizePanels uses for the left-to-right layout;
        /// GetBlockPanel searches this list.
        /// </summary>
        private readonly List<SignalsPanel1> _blockPanels = new List<SignalsPanel1>();
        /// <summary>
        /// Recreated by each InitializePanels call; ResizePanels uses its height as the top of
        /// every block panel.
        /// </summary>
        private LegendPanel _legendPanel = null;
        private Font m_UserFont;

        private System.ComponentModel.IContainer components = null;

        #endregion


        #region interfaces

        public Font UserFont
        {
            get { return m_UserFont; }
            // Assigning the form's Font as well makes the chosen font apply to the form and its
            // child controls.
            set
            {
                m_UserFont = value;
                Font = value;
            }
        }

        string m_FormSettingsFileName = string.Empty;
        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        /// <summary>
        /// Устройство, для мониторинга блоков которого создаётся окно
        /// </summary>
        public Terminal Term
        {
            get { return _Term; }
            // Assigning the same terminal again does nothing, so the subscription is not added
            // twice.
            set
            {
                if (_Term == value) return;
                _Term = value;
                // A config that is not a CzgConfig2 becomes null here, and InitializeConfig then
                // returns without building panels.
                if (_Term != null) InitializeConfig(_Term, _Term.Config as CzgConfig2);
            }
        }

        #endregion


        /// <summary>
        /// settingsprofile is a directory; the settings file name is appended to it, so a profile
        /// "P" gives "P" + separator + "OutMatrixForm.xml".
        /// </summary>
        public BlocksForm2(string settingsprofile)
        {
            InitializeComponent();
            FormSettingsFileName = settingsprofile + System.IO.Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
            // Read after InitializeComponent, so the tab shows the caption loaded from the form
            // resources.
            TabText = this.Text;
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Re-laying out the panels on every paint keeps them aligned with the current scroll
            // position.
            ResizePanels();
        }

        #region panels

        /// <summary>
        /// Finds the panel built for a block by checking each known panel type's CZGBlock against
        /// the argument; the first match wins, and null means no panel was created for that block.
        /// </summary>
        private SignalsPanel1 GetBlockPanel(CzgBlock2 czgBlock)
        {
            if (_Term.Config == null) throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull + "_Term.Config at GetBlockPanel(CZGBlock czgBlock)");

            foreach (var blockPanel in _blockPanels)
            {
                if (blockPanel is IndicationBlockPanel2All && ((blockPanel as IndicationBlockPanel2All).CZGBlock as CzgBlock2) == czgBlock) return blockPanel;
                if (blockPanel is DigitalOutputBlockPanel2 && ((blockPanel as DigitalOutputBlockPanel2).CZGBlock as CzgBlock2) == czgBlock) return blockPanel;
                if (blockPanel is DigitalInputBlockPanel2 && ((blockPanel as DigitalInputBlockPanel2).CZGBlock as CzgBlock2) == czgBlock) return blockPanel;
                if (blockPanel is DigitalInOutBlockPanel2 && ((blockPanel as DigitalInOutBlockPanel2).CZGBlock as CzgBlock2) == czgBlock) return blockPanel;
                if (blockPanel is VirtualBlockPanel2 && ((blockPanel as VirtualBlockPanel2).CZGBlock as CzgBlock2) == czgBlock) return blockPanel;
                if (blockPanel is ControlBlockPanel2 && ((blockPanel as ControlBlockPanel2).CZGBlock as CzgBlock2) == czgBlock) return blockPanel;
            }

            return null;
        }

        #endregion


        #region Settings

        void ISettingsSupport.LoadSettings(string fileName)
        {
            // A missing file is not an error; the form keeps its defaults.
            if (!System.IO.File.Exists(fileName)) return;

            var doc = new XmlDocument();
            // Load failures are shown to the user rather than thrown, so the constructor still
            // completes.
            try { doc.Load(fileName); }
            catch (Exception ex) { Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex); }

        }

        void ISettingsSupport.SaveSettings (string fileName)
        {
            var doc = new XmlDocument();
            try
            {
                // Writes a UTF-8 declaration followed by a single root element named RootTagName.
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                var root = doc.CreateElement(RootTagName);
                doc.AppendChild(root);
                doc.Save (fileName);
            }
            catch (Exception ex)
            {
                // Save errors are shown, not rethrown, so closing the form is not blocked.
                Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        #endregion


        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Set by BeginUpdateConfig while the controller configuration is changing; reads that
            // arrive then would be decoded against the old layout.
            if (_paused) return;
            switch (clientid)
            {
                //чтение ОПС входов
                case OpcBufferClientID:
                    // The sizes from the memory map are doubled to get byte counts; with a 4-byte
                    // header and sizes 3, 5 and 2 the inputs start at 4+6+10+4 = 24, and adding a
                    // PRC size of 10 moves the indication and output data to 44.
                    var offset = 4 + _Term.MemMapManager.OPCServerDateTimeBlockSize*2 + _Term.MemMapManager.OPCServerIMOSBlockSize*2 +
                        _Term.MemMapManager.OPCServerInOutZaBlockSize*2;
                    // Skip produces a new list, so the later RemoveRange in the output update does
                    // not change the subscriber's buffer.
                    var tempData = data.Skip(offset).ToList();
                    UpdateInputsBlocksPanels(tempData);

                    offset += _Term.MemMapManager.OPCServerPrcBlockSize*2;
                    tempData = data.Skip(offset).ToList();
                    UpdateIndicationAndOutputsBlocksPanels(tempData);
                    break;

                //опрос потока ПРЦ по входам
                case PrcBufferID:
                    // The PRC and output matrix buffers also carry a 4-byte header before the
                    // states; the states are taken from a copy, since the read's other
                    // subscribers get the same list.
                    UpdateInputsBlocksPanels(data.Skip(4).ToList());
                    break;

                //опрос потока ПРЦ по выходам
                case OutMatrixBufferID:
                    UpdateIndicationAndOutputsBlocksPanels(data.Skip(4).ToList());
                    break;
            }
        }

        /// <summary>
        /// Expects the indication bits first, then one 16-bit word per output, in/out and virtual
        /// input block in that order; the loop index i selects the word at byte i*2.
        /// </summary>
        private void UpdateIndicationAndOutputsBlocksPanels(List<byte> data)
        {
            if (!(_Term.Config is CzgConfig2 config) || config.BlockList == null) return;

            var indicBlockLength = 0;
            if (config.BlockList.IndicationBlock != null)
            {
                // The circuit count is halved and divided by 8, then rounded up: 20 circuits give
                // 1.25, so 2 words, and the next line takes 4 bytes for the indication bits.
                indicBlockLength = (int)Math.Ceiling(config.BlockList.IndicationBlock.LzgBlock.CircuitsCount / 2.0 / 8);
                var indicBlockPanel = GetBlockPanel(config.BlockList.IndicationBlock);
                var indicData = data.Take(indicBlockLength*2).ToArray();
                var indicIndicationBitArray = new BitArray(indicData);
                if (indicBlockPanel != null) (indicBlockPanel as IndicationBlockPanel2All)?.SetIndicationBlockValues(indicIndicationBitArray);
            }
            //переходим к следующим свойствам
            data.RemoveRange(0, indicBlockLength * 2);
            // The order built here, outputs, then in/out, then virtual inputs, must match the
            // order of the words in the buffer.
            var blocs = config.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryOutput);
            var blocs2 = config.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryInOut);
            foreach (var b in blocs2) blocs.Add(b);
            blocs2 = config.BlockList.GetBlocksOfType(LzgBlockType2.Module_VInput);
            foreach (var b in blocs2) blocs.Add(b);
            // Reused only as a membership list, so in/out blocks can be given their output bit
            // mask below.
            blocs2 = config.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryInOut);

            var byteArr = data.ToArray();
            for (var i = 0; i < blocs.Count; i++)
            {
                var blockPanel = GetBlockPanel(blocs[i]);
                if (blockPanel != null)
                {
                    // For in/out blocks only the bits in OutputBitsMask are passed as outputs; the
                    // panel is cast to DigitalInOutBlockPanel2 to reach its block.
                    if (blocs2.Contains(blocs[i]))
                        blockPanel.SetValues(BitConverter.ToUInt16(byteArr, (i * 2)), 0, (uint)((LzgDigitalInputsOutputsBlock)(blockPanel as DigitalInOutBlockPanel2).CZGBlock.LzgBlock).OutputBitsMask);
                    else
                        blockPanel.SetValues(BitConverter.ToUInt16(byteArr, (i * 2)), 0);
                }
            }
        }

        /// <summary>
        /// The first word belongs to the supply and control block; the digital input blocks follow,
        /// each starting on an even byte offset.
        /// </summary>
        private void UpdateInputsBlocksPanels(List<byte> blockData)
        {
            if (!(_Term.Config is CzgConfig2 config)) return;

            SignalsPanel1 blockPanel;
            //Блоки пит и упр	
            blockPanel = GetBlockPanel(config.BlockList.SupplyAndControlBlock);
            var byteArr = blockData.ToArray();
            // BitConverter reads the two bytes in the machine's byte order.
            blockPanel?.SetValues(BitConverter.ToUInt16(byteArr, 0), 0);
            var indx = 2;
            var bl = config.BlockList.GetDigitalInputsBlocks;
            foreach (var csmnBlock in bl)
            {
                blockPanel = GetBlockPanel(csmnBlock);
                if (blockPanel != null)
                {
                    // In/out blocks get their InputBitsMask so only the input bits are shown.
                    if (csmnBlock is CzgDigitalInputsOutputsBlock czgDigitalInputsOutputsBlock)
                        blockPanel.SetValues(
                            BitConverter.ToUInt16(byteArr, indx), 0,
                                                             (uint)((LzgDigitalInputsOutputsBlock)czgDigitalInputsOutputsBlock.LzgBlock).InputBitsMask);
                    else
                        blockPanel.SetValues(BitConverter.ToUInt16(byteArr, indx), 0);
                }
                // The offset moves on even when no panel exists for the block, so later blocks
                // stay aligned. Integer division then rounding up to even gives: 8 circuits → 1 →
                // 2, 16 → 2, 24 → 3 → 4.
                indx += csmnBlock.CircuitCount/8; //смещение стартового адреса
                if (indx%2 > 0) indx++;
            }
        }

        /// <summary>
        /// Read errors are ignored; the panels keep their last values.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        /// <summary>
        /// Wired up in InitializeComponent, so settings are written on every close.
        /// </summary>
        private void BlocksForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

        /// <summary>
        /// Обновление параметров ПК в соответствии с изменением конфигурации контроллера
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="newconfig">Новая конфигурация контроллера</param>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            // Removes the subscription held by the current _Term before InitializeConfig adds new
            // ones for the new configuration.
            if (terminal != null)
            {
                //Отписываемся от получения данных с предыдущей конфигурации контроллера
                _Term.MemoryReader.ExplicitRemove(this);
            }
            InitializeConfig(terminal, newconfig as CzgConfig2);
            // Clears the pause set by BeginUpdateConfig, even if InitializeConfig returned early.
            _paused = false;
        }

        /// <summary>
        /// Определение адресов чтения для соответствующей конфигурации памяти контроллера
        /// </summary>
        /// <param name="terminal">Контроллер, параметры которого надо прочитать</param>
        /// <param name="config">Конфигурация памяти контроллера</param>
        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            if (config == null) return;

            // Older controllers expose one combined block at map index 36, delivered under
            // OpcBufferClientID; newer ones use separate input (22) and output matrix (13) blocks.
            if (config.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion) "4.5.0.8")
            {
                LZGMemoryBlock mess = null;
                // Checks the index against CountBlocks before reading it, so short maps count as
                // unsupported instead of failing.
                if (terminal.MemMapManager.CountBlocks > 36)
                    mess = terminal.MemMapManager[36];

                // A missing or zero-size block means the controller lacks this data; the user is
                // told and no panels or subscriptions are created.
                if (mess == null || mess.Size == 0)
                {
                    Common.Common.ShowInfo(Resources.Melrevio_ARM_WindowNotSupported);
                    return;
                }
                InitializePanels(config);

                //Подписка на получение данных
                terminal.MemoryReader.Add(new MemReaderInfo(mess.Address, mess.Size, terminal.TerminalMeasuresPeriod), this, OpcBufferClientID);
                return;
            }

            LZGMemoryBlock opcB = null;
            if (terminal.MemMapManager.CountBlocks > 22) opcB = terminal.MemMapManager[22];

            LZGMemoryBlock memm = null;
            if (terminal.MemMapManager.CountBlocks > 13) memm = terminal.MemMapManager[13];

            if (opcB == null || opcB.Size == 0 || memm == null || memm.Size == 0)
            {
                Common.Common.ShowInfo(Resources.Melrevio_ARM_WindowNotSupported);
                return;
            }
            InitializePanels(config);

            //Подписка на получение данных
            terminal.MemoryReader.Add(new MemReaderInfo(opcB.Address, opcB.Size, terminal.TerminalMeasuresPeriod), this, PrcBufferID);
            // Two subscriptions on the same form; Handle sends the PRC buffer to the inputs and
            // the output matrix buffer to the indication and outputs.
            terminal.MemoryReader.Add(new MemReaderInfo(memm.Address, memm.Size, terminal.TerminalMeasuresPeriod), this, OutMatrixBufferID);
        }

        /// <summary>
        /// Метод, для конфигурирования формы. Создает SignalsPanel для каждого присутствующего блока
        /// </summary>
        /// <param name="config">Конфигурация устройства</param>
        private void InitializePanels(CzgConfig2 config)
        {
            var x = 0;
            // Digital input blocks are appended after the indication, virtual input, control and
            // output blocks, so panel order follows this list.
            var blocksList = config.BlockList.Where(t => t.BlockType == LzgBlockType2.Module_Indication ||
                                                        t.BlockType == LzgBlockType2.Module_VInput ||
                                                        t.BlockType == LzgBlockType2.Module_Control ||
                                                        t.BlockType == LzgBlockType2.Module_BinaryOutput).ToList();
            blocksList.AddRange(config.BlockList.GetDigitalInputsBlocks);

            // Old panels are disposed and removed so repeated configuration changes do not stack
            // controls.
            foreach (var blockPanel in _blockPanels)
            {
                blockPanel.Dispose();
                Controls.Remove(blockPanel);
            }
            _blockPanels.Clear();

            if (_legendPanel != null)
                _legendPanel.Dispose();
            _legendPanel = new LegendPanel { Dock = DockStyle.Top };
            // The legend's after-draw event triggers a relayout, since its height sets where the
            // block panels go.
            _legendPanel.AfterDrawEventHandler += LegendPanelAfterDrawHandler;
            Controls.Add(_legendPanel);

            foreach (var blockPanel in blocksList.Select(t => BlockPanelFactory2.GetBlockPanel(config, t)))
            {
                _blockPanels.Add(blockPanel);
                Controls.Add(blockPanel);
                // Initial side-by-side placement; ResizePanels later corrects it for the legend
                // height and scrolling.
                blockPanel.Location = new Point(x, 0);
                x += blockPanel.Width;
            }
        }

        public override void BeginUpdateConfig(object terminal)
        {
            // Only pauses when the change concerns this form's terminal; other terminals' updates
            // leave polling running.
            if (Term == terminal) _paused = true;
        }

        private void ResizePanels()
        {
            var currentWidth = 0;
            foreach (var blockPanel in _blockPanels)
            {
                // AutoScrollPosition is negative when scrolled, so adding it moves the panels with
                // the scrolled content.
                blockPanel.Top = _legendPanel.Height + AutoScrollPosition.Y;
                blockPanel.Left = currentWidth + AutoScrollPosition.X;
                currentWidth += blockPanel.Width;
            }
        }

        private void LegendPanelAfterDrawHandler(object sender, EventArgs e)
        {
            ResizePanels();
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true and it was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(BlocksForm2));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "BlocksForm2";
            FormClosing += BlocksForm_FormClosing;
            ResumeLayout(false);
        }
    }
}
