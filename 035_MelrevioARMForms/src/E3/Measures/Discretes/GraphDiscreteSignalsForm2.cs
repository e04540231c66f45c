/*
 * Shows three columns of discrete-signal indicators for an E3 terminal. The columns are fed from
 * memory blocks 22, 1 and 5 of the terminal's memory map, with captions taken from the CZG2
 * configuration. When a terminal or new configuration arrives, InitializeConfig builds one
 * DigValuePanel per DVInfo entry, using captions and visibility flags from GetLEDNames, and
 * registers four memory blocks with the terminal's MemoryReader under the client ids. The reader
 * then calls Handle with raw bytes, which are unpacked into 16-bit words and passed to the panel
 * chosen by client id. DVInfos must be filled by InitializeForm before any terminal is assigned,
 * because both panel building and the fixed panel indexes in Handle depend on its order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Memory;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARMForms.E3.Measures.Discretes
{
    public sealed class GraphDiscreteSignalsForm2 : BaseForm, ITerminalSupport, ISettingsSupport, ISubscriber, IFontSupport
    {
        #region IFontSupport Members

        /// <summary>
        /// Получает или задает шрифт пользователя, относительно которого будет производиться масштабирование
        /// формы (не шрифт, используемый дизайнере). Реализуется интерфейсом IFontSupport
        /// </summary>
        private Font m_UserFont = null;
        /// <summary>
        /// Setting the font also pushes it onto each direct child control. Panels that
        /// InitializeConfig creates later are not set explicitly, so they pick up the form's font
        /// through normal WinForms font inheritance.
        /// </summary>
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                Font = value;
                foreach (Control control in Controls)
                {
                    control.Font = Font;
                }
            }
        }

        #endregion

        /// <summary>
        /// Интерфейс загрузки/сохранения настроек для статических форм
        /// </summary>
        #region ISettingsSupport Members

        private const string SettingsFileName = "GraphDiscreteValuesForm.xml";

        /// <summary>
        /// Name of the only element SaveSettings writes under the XML declaration.
        /// </summary>
        private const string RootTagName = "GraphDiscreteValuesForm";

        /// <summary>
        /// Загрузка настроек.
        /// </summary>
        /// <param name="fileName">Имя файла с настройками</param>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            // A missing settings file is not an error; the form simply keeps its defaults.
            if (!File.Exists(fileName))
           return;

          var document = new XmlDocument();
                // A parse or I/O failure is shown to the user and then swallowed, so the
                // constructor, which calls this method, still completes.
                try
                {
                    document.Load(fileName);
                }
                catch (Exception exception)
                {
                    Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, exception);
                }
              
        }

        

        /// <summary>
        /// Сохранение настроек
        /// </summary>
        /// <param name="fileName">Имя файла с настройками</param>
        void ISettingsSupport.SaveSettings(string fileName)
        {
         // The saved document is just an XML declaration plus an empty root element.
         var document = new XmlDocument();            

                // Any failure, such as a missing profile directory, is reported through ShowError
                // rather than thrown.
                try
                {
                    document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
                    XmlElement mainTag = document.CreateElement(RootTagName);
                    document.AppendChild(mainTag);
                    document.Save(fileName);
                }
                catch (Exception exception)
                {
                    Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, exception);
                } 

        }
        #endregion

        /// <summary>
        /// The terminal's memory reader calls this with the raw bytes of one registered block, and
        /// clientid says which block it is. Word reads skip the first 4 bytes and use BitConverter,
        /// so they follow the machine's byte order. Nothing happens until the terminal has a
        /// Config91.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            CzgConfig2 config = _Term.Config91;
            if (config == null) return;

            switch (clientid)
            {
                // For the receive-circuit block, Size-1 words are read. When the supply/control
                // block holds no digital inputs, reading starts 2 bytes later. Example: with Size
                // 5, the four words come from byte offsets 4, 6, 8, 10, or from 6, 8, 10, 12 when
                // shifted.
                case PrcID:
                    // For an odd block Size, two zero bytes are appended to data, which gives the
                    // word reads extra room at the end.
                    if (lzgMemoryBlockInPrc.Size%2 > 0) data.AddRange(new byte[2]);
                    var bufPrc = new ushort[lzgMemoryBlockInPrc.Size - 1];
                    for (int i = 0; i < lzgMemoryBlockInPrc.Size - 1; i++)
                        bufPrc[i] = BitConverter.ToUInt16(data.ToArray(), 4 + (i<<1) +  (config.BlockList.IsSupplyAndControlContainsDigitalInputs ? 0 : 2));

                    // Index 0 is the RecCircuit panel, because InitializeConfig keeps
                    // DigValuePanels in DVInfos order.
                    DigValuePanels[0].SetValues(bufPrc,0);
                    break;
                // The protection block is read as Size whole words from byte 4 onward, and the
                // result goes to panel 1.
                case InOutProtectID:
                    if (lzgMemoryBlockInOutProtect.Size%2 > 0) data.AddRange(new byte[2]);
                    var bufProt = new ushort[lzgMemoryBlockInOutProtect.Size];
                    for (int i = 0; i < lzgMemoryBlockInOutProtect.Size; i++)
                        bufProt[i] = BitConverter.ToUInt16(data.ToArray(), 4 + (i << 1));
                    DigValuePanels[1].SetValues(bufProt, 0);
                    break;
                case OutLogicID:
                    if (lzgMemoryBlockOutLogic.Size%2 > 0) data.AddRange(new byte[2]);
                    var bufLogic = new ushort[lzgMemoryBlockOutLogic.Size];
                    // Only this branch checks length. It needs the 4 header bytes plus 2 bytes per
                    // word; for example, Size 3 needs at least 10 bytes. Shorter data leaves panel
                    // 2 unchanged.
                    if (data.Count < (lzgMemoryBlockOutLogic.Size)*2 + 4) return;
                    for (int i = 0; i < lzgMemoryBlockOutLogic.Size; i++)

                        bufLogic[i] = BitConverter.ToUInt16(data.ToArray(), 4 + (i << 1));
                    DigValuePanels[2].SetValues(bufLogic,0);
                    break;
            }
        }

        /// <summary>
        /// Read errors are ignored, so the panels keep showing their last values.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {

        }



        /// <summary>
        /// Static description of one indicator column. It holds the signal set whose captions
        /// GetLEDNames builds, the count and column captions passed to DigValuePanel, and the
        /// column title.
        /// </summary>
        private struct DVInfo
        {
            public readonly int Countled;
            public readonly GraphDiscreteValues GraphDiscreteValue;
            public readonly string[] LEDCaptions;
            public readonly string Title;

            public DVInfo(GraphDiscreteValues graphdiscretevalues, int countled, string title, string[] ledcaptions)
            {
                GraphDiscreteValue = graphdiscretevalues;
                Countled = countled;
                Title = title;
                LEDCaptions = ledcaptions;
            }
        }

        /// <summary>
        /// Filled once in the constructor by InitializeForm; entry order fixes the panel order.
        /// </summary>
        private readonly List<DVInfo> DVInfos = new List<DVInfo>();
        /// <summary>
        /// Entry i is the panel built for DVInfos[i], and Handle addresses entries 0 to 2 by these
        /// positions.
        /// </summary>
        private readonly List<DigValuePanel> DigValuePanels = new List<DigValuePanel>();

        #region ITerminalSupport Members

        /// <summary>
        /// Built in the constructor as the profile folder plus SettingsFileName.
        /// </summary>
        private string m_FormSettingsFileName = string.Empty;
        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        /// <summary>
        /// Client ids passed to MemoryReader.Add; Handle switches on them to route each block's
        /// data.
        /// </summary>
        private const int PrcID = 6;
        private const int TmpLogicID = 7;
        private const int InOutProtectID = 8;
        private const int OutLogicID = 9;

        /// <summary>
        /// Each field is assigned from MemMapManager indexes 1, 22, 5 and 12. Handle treats Size as
        /// a count of 16-bit words, and GetLEDNames makes 16 indicators per word.
        /// </summary>
        private LZGMemoryBlock lzgMemoryBlockInOutProtect;
        private LZGMemoryBlock lzgMemoryBlockInPrc;
        private LZGMemoryBlock lzgMemoryBlockOutLogic;
        private LZGMemoryBlock lzgMemoryBlockTmpLogic;

        private Terminal _Term;

        /// <summary>
        /// When switching directly from one terminal to another, the form unsubscribes from the old
        /// terminal's reader first so Handle is not fed by both. Assigning the same terminal again
        /// does nothing.
        /// </summary>
        public Terminal Term
        {
            get { return _Term; }
            set
            {
                if (_Term != value)
                {
                    if (_Term != null && value != null)
                        _Term.MemoryReader.ExplicitRemove(this);
                    _Term = value;
                    if (_Term != null)
                    {
                        InitializeConfig(_Term, _Term.Config91);
                        
                    }
                }
            }
        }

        /// <summary>
        /// Entry order is RecCircuit, InOutProtect, LogicOuts. This matches the panel indexes 0, 1
        /// and 2 that Handle uses for memory blocks 22, 1 and 5.
        /// </summary>
        private void InitializeForm()
        {
            DVInfos.Add(new DVInfo(//Block 4.3 Сигнализация состояния приемных цепей типа (ВЛ, ВЛС,МАГ, ВУ, ПС, КБ)
                                   GraphDiscreteValues.RecCircuit, 1,
                                   Resources.Melrevio_ARM_DV_StrRecCircuit, new[] {Resources.Melrevio_ARM_DV_StrStatus}));
            DVInfos.Add(new DVInfo(GraphDiscreteValues.InOutProtect, 1,
                                   Resources.Melrevio_ARM_DV_StrInOutProt, new[] {Resources.Melrevio_ARM_DV_StrStatus}));
            DVInfos.Add(new DVInfo(GraphDiscreteValues.LogicOuts, 1,
                                   Resources.Melrevio_ARM_DV_StrLogicOuts, new[] {Resources.Melrevio_ARM_DV_StrLogicOut}));
        }

        private enum GraphDiscreteValues
        {
            RecCircuit,
            InOutProtect,
            LogicOuts
        }

        #endregion

        /// <summary>
        /// Builds one caption and one visibility flag per bit of the chosen memory block, 16 per
        /// word. Every entry starts as a hidden placeholder and is then overwritten from the
        /// configuration. The method also refreshes the four block fields from Term.MemMapManager,
        /// so Term must be set. If Term.Config is not a CzgConfig2, only the placeholders remain.
        /// </summary>
        private void GetLEDNames(GraphDiscreteValues graphDiscreteValue, ref string[] result, ref bool[] visibils)
        {
            lzgMemoryBlockInPrc = Term.MemMapManager[22];
            lzgMemoryBlockTmpLogic = Term.MemMapManager[12];
            lzgMemoryBlockInOutProtect = Term.MemMapManager[1];
            lzgMemoryBlockOutLogic = Term.MemMapManager[5];

            //Блок дискретных схем
            var config = _Term.Config as CzgConfig2;
            int len;
            int index;
            switch (graphDiscreteValue)
            {
                case GraphDiscreteValues.RecCircuit:
                    // Example: a block Size of 3 words gives 48 captions, all set to the reserve
                    // text and hidden.
                    len = lzgMemoryBlockInPrc.Size<<4;
                    result = new string[len];
                    visibils = new bool[lzgMemoryBlockInPrc.Size<<4];
                    for (int i = 0; i < len; i++)
                    {
                        result[i] = Resources.Melrevio_ARM_DV_StrReserve;
                        visibils[i] = false;
                    }
                    index = 0;
                    if (config != null)
                    {
                        // Each digital block's circuits take consecutive slots. A named input
                        // circuit gets "[block].[circuit]" and becomes visible, while unnamed or
                        // non-input circuits stay hidden. After each block, index is rounded up to
                        // the next multiple of 16 so the next block starts on a fresh word; for
                        // example, 10 circuits move index from 0 to 16.
                        foreach (CzgDigitalBlock digitalBlock in config.BlockList.GetDigitalInputsBlocksWithControlBlock)
                        {
                            
                            foreach (CzgDigitalBlockCircuit circuit in digitalBlock.InputBufferCircuits)
                            {
                                if (circuit is CzgDigitalInputBlockCircuit)
                                {
                                    if (!String.IsNullOrEmpty(circuit.Name))
                                    {
                                        result[index] = String.Format("[{0}].[{1}]", digitalBlock.Name, circuit.Name);
                                        visibils[index++] = true;
                                    }
                                    else index++;
                                }

                                else
                                {
                                    visibils[index++] = false;
                                }
                            }
                            while (index%16 > 0) index++;
                        }
                    }
                    break;
                case GraphDiscreteValues.InOutProtect:
                    len = lzgMemoryBlockInOutProtect.Size<<4;
                    result = new string[len]; 
                    visibils = new bool[len];
                    // предварительное заполнение
                    for (int i = 0; i < len; i++)
                    {
                        // Placeholders are "Za1" to "ZaN". Protections from ProtectList then
                        // overwrite slots from 0 upward in list order and become visible.
                        result[i] = "Za" + (i + 1);
                        visibils[i] = false;
                    }
                    
                    index = 0;
                    if (config != null)
                        
                        foreach (CzgProtect2 czgProtect in config.ProtectList)
                        {
                            result[index] = czgProtect.Name;
                            visibils[index++] = true;
                            
                        }
                    break;
                case GraphDiscreteValues.LogicOuts:
                    len = lzgMemoryBlockOutLogic.Size<<4; 
                    result = new string[len]; 
                    visibils = new bool[len];
                    // предварительное заполнение
                    for (int i = 0; i < len; i++)
                    {
                        // Placeholders are "Out1" to "OutN". Matrix entry i then supplies the
                        // caption for slot i through its Imos name.
                        result[i] = "Out" + (i+1);
                        visibils[i] = false;
                    }

                    if (config != null)
                    {
                        for (int i = 0; i < config.Matrix.Count; i++)
                        {
                            result[i] = config.Matrix[i].Imos.Name;
                            visibils[i] = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes this form from the current terminal's reader and rebuilds everything against the
        /// given terminal and new configuration. Nothing happens when _Term has no Config. A
        /// newconfig that is not a CzgConfig2 leaves the subscription removed and the panels
        /// unchanged.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, Melrevio.CZGLib.CZG.CzgConfigBase newconfig)
        {
            if (terminal != null)
            {
                if (_Term.Config != null)
                {
                    _Term.MemoryReader.ExplicitRemove(this);
                    InitializeConfig(terminal, newconfig as CzgConfig2);
                }
            }
        }

        /// <summary>
        /// With a null config nothing changes. Otherwise the method clears all child controls and
        /// rebuilds the panels by walking DVInfos from last to first. Each new panel is inserted at
        /// the front of DigValuePanels, so the final list order equals DVInfos order. It then
        /// subscribes the four memory blocks with the terminal's measurement period.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            if (config != null)
            {
                int controlsceter = 0;//Регулировщик размещения окон дискретов
                string[] freeLEDCaptions = null;
                bool[] visibility = null;

                Controls.Clear();
                DigValuePanels.Clear();
                for (int i = DVInfos.Count - 1; i >= 0; i--)
                {
                    // The caption and visibility arrays are replaced on each pass, sized for that
                    // DVInfo's memory block.
                    GetLEDNames(DVInfos[i].GraphDiscreteValue, ref freeLEDCaptions, ref visibility);
                    DigValuePanel digValuePanel = new DigValuePanel( freeLEDCaptions.Length, 
                                                                    DVInfos[i].Countled, 
                                                                    new[] {Color.LightGreen, Color.LightGreen, Color.LightGreen},
                                                                    new[] {Color.Green, Color.Green, Color.Green},
                                                                    freeLEDCaptions, DVInfos[i].Title, 
                                                                    DVInfos[i].LEDCaptions, visibility)
                                               {AutoScroll = true, Location = new Point(0, 0)};
                    // Keeps the scrolling wrapper's width in step whenever the panel resizes
                    // itself.
                    digValuePanel.Resize += digValuePanel_Resize;

                    var panelDiscrets = new Panel();

                    panelDiscrets.Controls.Add(digValuePanel);
                    panelDiscrets.AutoScroll = true;

                    Controls.Add(panelDiscrets);
                    panelDiscrets.Location = new Point(controlsceter + 1, 0);
                    panelDiscrets.Dock = DockStyle.Left;
                    // The wrapper is wide enough for the panel plus a vertical scrollbar and
                    // margin; for example, 200 + 17 + 3 = 220 pixels.
                    panelDiscrets.Width = digValuePanel.Width + SystemInformation.VerticalScrollBarWidth + panelDiscrets.Margin.All;
                    controlsceter += panelDiscrets.Width;

                    DigValuePanels.Insert(0, digValuePanel);
                }

                // All four blocks are polled at the same period, and each is tagged with the
                // client id that Handle switches on.
                int period = terminal.TerminalMeasuresPeriod;
                lzgMemoryBlockInPrc = terminal.MemMapManager[22];
                terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInPrc.Address, lzgMemoryBlockInPrc.Size, 
                                                period),
                                         this, PrcID);

                lzgMemoryBlockTmpLogic = terminal.MemMapManager[12];
                terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTmpLogic.Address, lzgMemoryBlockTmpLogic.Size, 
                    period),
                                         this, TmpLogicID);

                lzgMemoryBlockInOutProtect = terminal.MemMapManager[1];
                terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInOutProtect.Address, 
                    lzgMemoryBlockInOutProtect.Size, period),
                                         this, InOutProtectID);

                lzgMemoryBlockOutLogic = terminal.MemMapManager[5];
                terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockOutLogic.Address, 
                    lzgMemoryBlockOutLogic.Size, period),
                                         this, OutLogicID);

                
            }
        }

        /// <summary>
        /// The sender's parent is the wrapper Panel that InitializeConfig created; it is resized
        /// with the same width formula used there.
        /// </summary>
        private void digValuePanel_Resize(object sender, EventArgs e)
        {
            var ctrl = sender as Control;
            if (ctrl != null) ctrl.Parent.Width = ctrl.Width + SystemInformation.VerticalScrollBarWidth + ctrl.Parent.Margin.All;
        }

        /// <summary>
        /// InitializeForm must run before any Term assignment, because InitializeConfig iterates
        /// DVInfos. The tab caption copies the resource-applied form Text.
        /// </summary>
        public GraphDiscreteSignalsForm2(String settingsprofile)
        {
            InitializeComponent();
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            InitializeForm();
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
            TabText = Text;
        }

        /// <summary>
        /// Only designer components are disposed here; the child panels are released through the
        /// base Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (GraphDiscreteSignalsForm2));
            SuspendLayout();
            // 
            // GraphDiscreteSignalsForm2
            // 
            resources.ApplyResources(this, "$this");
            Name = "GraphDiscreteSignalsForm2";
            ResumeLayout(false);
        }

        #endregion
        private System.ComponentModel.IContainer components = null;
    }
}
