/*
 * Shows each block as a panel, laid out left to right under a legend, and refreshes the panels
 * from one memory block that the terminal's memory reader polls. Setting Term or calling
 * UpdateConfig runs InitializeConfig. It rebuilds the panels, collects the blocks that own protect
 * on/off indications and subscribes this form to the reader. Each read arrives in Handle, which
 * walks the data section by section, advancing one byte offset, and writes values into the panels;
 * later sections OR into values written by earlier ones. Paint and legend redraws reposition the
 * panels, and closing the form saves settings.
 */
namespace Melrevio.ARM
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using Melrevio.ARMForms;
    using Melrevio.ARMForms.Controls;
    using Melrevio.ARMLib;
    using Melrevio.ARMLib.MemoryMap;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.Common;
    using Melrevio.Common.Properties;
    using static Melrevio.Common.Types;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Blocks;
    using Melrevio.CZGLib.CZG.Protects;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.LZG.Memory;
    using Melrevio.UUtils;

    public sealed class BlocksForm : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
    {
        private const string SettingsFileName = "OutMatrixForm.xml";
        private const string RootTagName = "OutMatrixForm";
        /// <summary>
        /// Panels in display order; InitializeConfig rebuilds the list and Handle looks panels up
        /// by block.
        /// </summary>
        private readonly List<BlockPanel> m_BlockPanels = new List<BlockPanel>();
        /// <summary>
        /// Distinct blocks that own at least one protect's on/off indication, sorted by address; a
        /// block's position in this list selects which 32-bit word Handle reads for it.
        /// </summary>
        private readonly List<CZGBlock> m_InOutProtectBlocks = new List<CZGBlock>();
        private string m_FormSettingsFileName = string.Empty;

        private LegendPanel _legendPanel;

        private Terminal _Term;

        private Font m_UserFont;

        private IContainer components;
        
        /// <summary>
        /// Settings are loaded during construction, but no panels exist until Term is set.
        /// </summary>
        public BlocksForm(string settingsprofile)
        {
            InitializeComponent();
            // Settings live in a fixed-name file inside the profile folder, joined with the
            // platform's directory separator.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
            InitializeForm();
            TabText = Text;
        }

        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            set
            {
                m_UserFont = value;
                // Also assigns the form's Font, so the value takes effect on the form as well as
                // being stored.
                Font = value;
            }
        }

        public string FormSettingsFileName
        {
            get
            {
                return m_FormSettingsFileName;
            }
            set
            {
                m_FormSettingsFileName = value;
            }
        }

        public Terminal Term
        {
            get
            {
                return _Term;
            }
            set
            {
                // Only a change to a different, non-null terminal rebuilds the panels; null is
                // stored without touching the existing panels.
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

        private void InitializeForm()
        {
        }

        /// <summary>
        /// Returns the first panel whose block has the given recept number, or null; throws when
        /// the terminal has no Config, so Term must be set first.
        /// </summary>
        private BlockPanel GetPrcBlockPanelByNum(int num)
        {
            if (_Term.Config == null)
            {
                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull + "_Term.Config at GetPrcBlockPanelByNum(int num)");
            }
            return m_BlockPanels.FirstOrDefault(t =>
            {
                return t.CZGBlock.ReceptBlockNumber == num;
            });
        }

        /// <summary>
        /// Compares each panel's block to the argument with ==, skipping panels without a block; a
        /// null result makes Handle throw.
        /// </summary>
        private BlockPanel GetBlockPanel(CZGBlock czgBlock)
        {
            if (_Term.Config == null)
            {
                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull + "_Term.Config at GetBlockPanel(CZGBlock czgBlock)");
            }
            return m_BlockPanels.FirstOrDefault(t =>
                {
                    return t.CZGBlock != null && t.CZGBlock == czgBlock;
                });
        }

        void ISettingsSupport.LoadSettings(string fileName)
        {
            var doc = new XmlDocument();
            // A missing file is not an error: the form keeps its defaults.
            if (File.Exists(fileName) == false)
            {
                return;
            }
            try
            {
                doc.Load(fileName);
            }
            catch (Exception ex)
            {
                // Load failures are shown to the user instead of thrown, so construction
                // continues.
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        void ISettingsSupport.SaveSettings(string fileName)
        {
            var doc = new XmlDocument();
            try
            {
                // The file is rewritten with only the XML declaration and an empty root element
                // named by RootTagName.
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement rootElem = doc.CreateElement(RootTagName);
                doc.AppendChild(rootElem);
                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Skips the header of the read: 4 bytes plus the date-time and IMOS block sizes, each
            // doubled before being added to the byte offset, as are all section sizes below.
            int offset = 4 + _Term.MemMapManager.OPCServerDateTimeBlockSize * 2 + _Term.MemMapManager.OPCServerIMOSBlockSize * 2;

            // InOut
            int ind = 0;
            if (m_InOutProtectBlocks.Count > 0)
            {
                // Word ind of the in/out section goes to the ind-th block of m_InOutProtectBlocks,
                // so that list's address order defines the mapping.
                for (int i = 0; i < m_InOutProtectBlocks.Count; i++)
                {
                    BlockPanel blockPanel = GetBlockPanel(m_InOutProtectBlocks[i]);
                    if (blockPanel == null)
                    {
                        throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull + "(blockPanel - in/out protect block) at ISubscriber.Handle()");
                    }
                    uint purebits = Utils.ByteArrayToUInt(data, offset + ind * sizeof(UInt32));
                    uint allbits = 0;
                    // Word ind covers protects ind*32 to ind*32+31; e.g. ind = 1 gives number =
                    // 32, and protect 35 is bit 3 of purebits.
                    int number = (ind << 5);
                    // The loop stops after the 32 protects of this word, and only protects owned
                    // by this block set bits in its panel.
                    for (int j = number; j < _Term.Config81.ProtectList.Count && j < number + 32; j++)
                    {
                        if (_Term.Config81.ProtectList[j].OnOffIndicationVD != null &&
                            _Term.Config81.ProtectList[j].OnOffIndicationVD.Owner.Owner == m_InOutProtectBlocks[i] &&
                            (purebits & (1 << (j - number))) > 0)
                        {
                            // A set bit is moved to the position given by the indication's Index,
                            // e.g. protect 35 with Index 7 sets bit 7 of allbits.
                            allbits |= (uint) (1 << _Term.Config81.ProtectList[j].OnOffIndicationVD.Index);
                        }
                    }
                    // Replaces the panel value; the Other section later ORs the block's own word
                    // into it.
                    blockPanel.SetValues(allbits, 0);
                    ind++;
                }
            }

            // Recept
            offset += _Term.MemMapManager.OPCServerInOutZaBlockSize * 2;
            // Recept blocks are indexed by recept number, not address: number 3 reads the word at
            // offset + 8.
            for (int i = 0; i < _Term.Config81.BlockList.ReceptBlocksCount; i++)
            {
                BlockPanel blockPanel = GetPrcBlockPanelByNum(_Term.Config81.BlockList.GetReceptBlock(i).ReceptBlockNumber);
                if (blockPanel == null)
                {
                    throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull + "(blockPanel - recept block) at ISubscriber.Handle()");
                }
                blockPanel.SetValues(
                    Utils.ByteArrayToUInt(data, offset + ((_Term.Config81.BlockList.GetReceptBlock(i).ReceptBlockNumber - 1) * sizeof(UInt32))), 0);
            }
            // Other
            offset += _Term.MemMapManager.OPCServerPrcBlockSize * 2;
            // Only blocks with an address and no recept number are read here; e.g. address 5 reads
            // the word at offset + 16.
            foreach (CZGBlock czgBlock in _Term.Config81.BlockList)
            {
                if (czgBlock.ReceptBlockNumber <= 0 && czgBlock.Address > 0)
                {
                    BlockPanel blockPanel = GetBlockPanel(czgBlock);
                    if (blockPanel == null)
                    {
                        throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull + "(blockPanel - just block) at ISubscriber.Handle()");
                    }
                    // Blocks filled in the in/out section keep those bits by ORing them with the
                    // word read here; other blocks are overwritten.
                    if (!m_InOutProtectBlocks.Contains(czgBlock))
                    {
                        blockPanel.SetValues(Utils.ByteArrayToUInt(data, offset + ((czgBlock.Address - 1) * sizeof(UInt32))), 0);
                    }
                    else
                    {
                        blockPanel.SetValues(
                            Utils.ByteArrayToUInt(data, offset + ((czgBlock.Address - 1) * sizeof(UInt32))) | blockPanel.GetUintValue(0),
                            0);
                    }
                }
            }
            // Error and srab
            offset += _Term.MemMapManager.OPCServerOutMatrSize * 2;
            // Error and srab both come from the first word of the next section: bit 30 for error,
            // bit 31 for srab.
            if (_Term.Config81.Soft.ErrorBit != null)
            {
                BlockPanel errorPanel = GetBlockPanel(_Term.Config81.Soft.ErrorBit.Block);
                if (errorPanel == null)
                {
                    throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull + "(blockPanel - error bit block) at ISubscriber.Handle()");
                }
                // invert is all ones when the bit is set and zero otherwise, so the AND yields the
                // whole CircuitSetMask or nothing, ORed into the panel's value; this section must
                // run last so earlier sections do not overwrite its bits.
                uint invert = (Utils.ByteArrayToUInt(data, offset) & ((uint) 0x40000000)) > 0 ? UInt32.MaxValue : 0;
                errorPanel.SetValues(invert & _Term.Config81.Soft.ErrorBit.CircuitSetMask | errorPanel.GetUintValue(0), 0);
            }
            if (_Term.Config81.Soft.SrabBits != null)
            {
                BlockPanel srabPanel = GetBlockPanel(_Term.Config81.Soft.SrabBits.Block);
                if (srabPanel == null)
                {
                    throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull + "(blockPanel - srab bit block) at ISubscriber.Handle()");
                }
                uint invert = ((Utils.ByteArrayToUInt(data, offset) & ((uint) 0x80000000)) > 0) ? UInt32.MaxValue : 0;
                srabPanel.SetValues(invert & _Term.Config81.Soft.SrabBits.CircuitSetMask | srabPanel.GetUintValue(0), 0);
            }
        }

        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        private void BlocksForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

        /// <summary>
        /// Unsubscribes from the current terminal's reader before rebuilding; a config that is not
        /// a CZGConfig becomes null, and InitializeConfig then returns without rebuilding or
        /// subscribing again.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            if (terminal != null)
            {
                _Term.MemoryReader.ExplicitRemove(this);
                InitializeConfig(terminal, newconfig as CZGConfig);
            }
        }

        //Размещаем панели после загрузки и при перемещении блоков
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Before a config is loaded there are no panels, so ResizePanels does nothing and
            // never reads the legend's height.
            ResizePanels();
        }

        private void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            if(config == null)
                return;

            LZGMemoryBlock memzaBlock = terminal.MemMapManager[36];
            if (config.Versions.GetVersion(CZGVersionType.CZG) <= (CZGVersion)"3.8.0.1" && memzaBlock == null)
            {
                Melrevio.Common.Common.ShowInfo(Resources.Melrevio_ARM_WindowNotSupported);
                return;
            }

            int currentX = 0;

            List<CZGBlock> list =
                config.BlockList.Where(t => t.Address > 0).ToList();
            if (config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.0.2.0")
            {
                list.Sort(new BlockComparerByName<CZGBlock>());
            }
            else
            {
                list.Sort(new BlockComparerByNum<CZGBlock>());
            }
            // Old panels are removed from Controls and the old legend is disposed before new ones
            // are added, so repeated calls do not stack controls.
            foreach (BlockPanel panel in m_BlockPanels)
            {
                Controls.Remove(panel);
            }
            if (_legendPanel != null)
            {
                _legendPanel.Dispose();
            }
            m_BlockPanels.Clear();

            _legendPanel = new LegendPanel { Dock = DockStyle.Top };
            _legendPanel.AfterDrawEventHandler += LegendPanelAfterDrawHandler;
            Controls.Add(_legendPanel);
            foreach (CZGBlock czgBlock in list)
            {
                var blockPanel = new BlockPanel(czgBlock);
                m_BlockPanels.Add(blockPanel);
                Controls.Add(blockPanel);
                blockPanel.Location = new Point(currentX, 0);

                // Panels are placed side by side: widths 80 and 100 put them at x = 0 and 80, with
                // the next at 180.
                currentX += blockPanel.Width;
            }
            m_InOutProtectBlocks.Clear();
            // Collects each distinct block owning an on/off indication; sorting by address fixes
            // the word order Handle expects.
            foreach (CZGProtect protect in config.ProtectList)
            {
                if (protect.OnOffIndicationVD != null && !m_InOutProtectBlocks.Contains(protect.OnOffIndicationVD.Owner.Owner))
                {
                    m_InOutProtectBlocks.Add(protect.OnOffIndicationVD.Owner.Owner);
                }
            }
            m_InOutProtectBlocks.Sort(new BlockComparerByAddress<CZGBlock>());
            int measureperiod = Properties.Settings.Default.MeasurePeriod;
            // One subscription covers the whole memory block, read at the configured measure
            // period.
            if (memzaBlock != null)
            {
                terminal.MemoryReader.Add(
                    new MemReaderInfo(
                        memzaBlock.Address, memzaBlock.Size, measureperiod, null), this, 0);
            }
        }

        private void ResizePanels()
        {
            int currentX = 0;
            foreach (BlockPanel panel in m_BlockPanels)
            {
                // AutoScrollPosition is negative when scrolled, so adding it moves the panels with
                // the scroll; a legend height of 20 and a scroll of 50 to the right give the first
                // panel Top 20 and Left -50.
                panel.Top = _legendPanel.Height + AutoScrollPosition.Y;
                panel.Left = currentX + AutoScrollPosition.X;
                currentX += panel.Width;
            }
        }

        private void LegendPanelAfterDrawHandler(object sender, EventArgs e)
        {
            //Размещаем панели после перемещения блоков
            ResizePanels();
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
        /// Designer setup; also wires FormClosing so settings are saved when the form closes.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(BlocksForm));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "BlocksForm";
            FormClosing += BlocksForm_FormClosing;
            ResumeLayout(false);
        }
    }
}
