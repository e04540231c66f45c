using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Discretes;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG.Memory;
using OpcData = Melrevio.ARMLib.Discretes.OpcData;

namespace Melrevio.ARMForms.E3.Measures.Discretes
{
    public class RecCircMeasForm2 : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
    {
        #region IFontSupport Members

        /// <summary>
        /// Получает или задает шрифт пользователя, относительно которого будет производиться масштабирование
        /// формы (не шрифт, используемый дизайнере). Реализуется интерфейсом IFontSupport
        /// </summary>
        private Font m_UserFont = null;
        /// <summary>
        /// Only the form's own font is set; child controls follow it through WinForms font
        /// inheritance unless they set their own font.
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

        #endregion

        /// <summary>
        /// The settings path is the profile folder plus SettingsFileName, and the tab caption comes
        /// from a resource string.
        /// </summary>
        public RecCircMeasForm2(String settingsprofile)
        {
            InitializeComponent();
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
            TabText = Melrevio.ARMForms.Properties.Resources.RecCircMeasForm2_RecCircMeasForm2_Приемные_цепи;
        }

        /// <summary>
        /// Интерфейс загрузки/сохранения настроек для статических форм
        /// </summary>
        #region ISettingsSupport Members

        private const string SettingsFileName = "RecCircuitsForm.xml";
        private const string RootTagName = "RecCircuitsForm";

        /// <summary>
        /// A missing file is silently ignored, while load errors are shown to the user and
        /// swallowed.
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            if (!File.Exists(fileName))
                return;

            var document = new XmlDocument();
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
        /// Writes only the XML declaration and an empty RecCircuitsForm root, and reports failures
        /// through ShowError.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            var document = new XmlDocument();      
      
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
        /// Set only on the MemoryReader path in InitializeConfig; Handle uses its Size for the
        /// odd-size padding.
        /// </summary>
        private LZGMemoryBlock lzgMemoryBlockInPrc;

        /// <summary>
        /// Runs on closing: saves settings, then detaches from the OPC reader if the terminal has
        /// one.
        /// </summary>
        private void RecCircMeasForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport) this).SaveSettings(FormSettingsFileName);
            if (_term != null && _term.OpcDataReader != null)
                _term.OpcDataReader.RemoveRead(this);
        }

        /// <summary>
        /// A configuration that is not a CzgConfig2 leaves the form as it is.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, Melrevio.CZGLib.CZG.CzgConfigBase newconfig)
        {
            InitializeConfig(terminal , newconfig as CzgConfig2);
        }

        #region ITerminalSupport Members

        private string m_FormSettingsFileName = string.Empty;
        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        /// <summary>
        /// The only client id this form registers; Handle ignores data for any other id.
        /// </summary>
        private const int PrcID = 1;

        private Terminal _term;

        /// <summary>
        /// Assigning a different terminal rebuilds the panels from its Config; assigning the same
        /// terminal does nothing.
        /// </summary>
        public Terminal Term
        {
            get { return _term; }
            set
            {
                if (_term != value)
                {
                    _term = value;
                    if (_term != null)
                    {
                       InitializeConfig(_term, _term.Config as CzgConfig2);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Block panels in configuration order; that position is also the index used when assigning
        /// incoming values.
        /// </summary>
        private readonly List<SignalsPanel1> _blocks = new List<SignalsPanel1>();

        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            if (config != null)
            {
                //Очистка на формах панелей от предыдущей конфигурации
                for (int i = 0; i < Controls.Count; i++)
                    if (Controls[i] is Panel && Controls[i].Controls.Count > 0 &&
                        Controls[i].Controls[0] is SignalsPanel1)
                    {
                        Controls[i].Controls.Remove(Controls[i].Controls[0]);
                        (Controls[i] as Panel).Dispose();
                        // Disposing the wrapper removes it from the collection, so the next
                        // control shifts down to index i; stepping back keeps it from being
                        // skipped.
                        i--;
                    }

                for (int i = 0; i < panelHardwareInputs.Controls.Count; i++)
                    if (panelHardwareInputs.Controls[i] is Panel && panelHardwareInputs.Controls[i].Controls.Count > 0 &&
                        panelHardwareInputs.Controls[i].Controls[0] is SignalsPanel1)
                    {
                        panelHardwareInputs.Controls[i].Controls.Remove(panelHardwareInputs.Controls[i].Controls[0]);
                        (panelHardwareInputs.Controls[i] as Panel).Dispose();
                        i--;
                    }
                for (int i = 0; i < panelDigitalInputs.Controls.Count; i++)
                    if (panelDigitalInputs.Controls[i] is Panel && 
                        panelDigitalInputs.Controls[i].Controls.Count > 0 &&
                        panelDigitalInputs.Controls[i].Controls[0] is SignalsPanel1)
                    {
                        panelDigitalInputs.Controls[i].Controls.Remove(panelDigitalInputs.Controls[i].Controls[0]);
                     (panelDigitalInputs.Controls[i] as Panel).Dispose();
                        i--;
                    }
                
                // The panels were already detached from their wrappers above, so they are disposed
                // here explicitly before the list is rebuilt.
                _blocks.ForEach(a => a.Dispose());
                _blocks.Clear();
                int currentHardwareInputsX = 0;
                int currentDidgitalInputsX = 0;

                // Binary input, control and switchgear-control blocks get a
                // DigitalInputBlockPanel2, and binary in/out blocks get a DigitalInOutBlockPanel2
                // in inputs mode. Other block types get no panel and no position in _blocks.
                foreach (var block in config.BlockList.GetDigitalInputsBlocksWithControlBlock)
                {
                    SignalsPanel1 panel1 = null;
                    switch (block.BlockType)
                    {
                        case Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_BinaryInput:
                        case Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_Control:
                        case Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_SwitchgearControl:
                            panel1 = new DigitalInputBlockPanel2(block as CzgDigitalBlock); break;
                        case Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_BinaryInOut: panel1 = new DigitalInOutBlockPanel2((block as Melrevio.CZGLib.CZG2.Blocks.CzgDigitalInputsOutputsBlock), DigInOutBlockViewMode.Inputs); break;
                        default:
                            break;
                    }

                    if (panel1 != null)
                    {
                        panel1.AutoScroll = false;
                        Panel digitalPanel = new Panel();
                        digitalPanel.Controls.Add(panel1);
                        digitalPanel.AutoScroll = true;

                        if (block.IsPhysical)
                        {
                            panelHardwareInputs.Controls.Add(digitalPanel);
                            // Moving each new wrapper to child index 0 makes WinForms dock it
                            // after the earlier ones, so blocks appear left to right in
                            // configuration order.
                            panelHardwareInputs.Controls.SetChildIndex(digitalPanel, 0);
                            // Each area only grows to fit its tallest panel and is never shrunk,
                            // even across reconfigurations.
                            panelHardwareInputs.Height = Math.Max(panelHardwareInputs.Height, panel1.GetHeight());
                            digitalPanel.Location = new Point(currentHardwareInputsX + 1, 0);
                        }
                        else
                        {
                            panelDigitalInputs.Controls.Add(digitalPanel);
                            panelDigitalInputs.Controls.SetChildIndex(digitalPanel, 0);
                            panelDigitalInputs.Height = Math.Max(panelDigitalInputs.Height, panel1.GetHeight());
                            digitalPanel.Location = new Point(currentDidgitalInputsX + 1, 0);
                        }

                        digitalPanel.Dock = DockStyle.Left;

                        // The wrapper width is computed from the panel's own width before the
                        // panel is docked, leaving room for a vertical scrollbar.
                        digitalPanel.Width = panel1.Width + SystemInformation.VerticalScrollBarWidth + digitalPanel.Margin.All;

                        // Docking to Top stretches the panel to the wrapper's client width, while
                        // the wrapper scrolls vertically for tall panels.
                        panel1.Dock = DockStyle.Top;

                        if (block.IsPhysical)
                            currentHardwareInputsX += digitalPanel.Width;
                        else
                            currentDidgitalInputsX += digitalPanel.Width;
                        _blocks.Add(panel1);
                    }
                }

                if (Term.Config91.LZGConfig.LZGVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.1.0.8")
                {
                    lzgMemoryBlockInPrc = terminal.MemMapManager[22];

                    terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInPrc.Address, lzgMemoryBlockInPrc.Size,
                                                                terminal.TerminalMeasuresPeriod), this, PrcID);
                }
                else if (terminal.OpcDataReader != null)
                    terminal.OpcDataReader.AddRead(this, OpcData.OpcDataType.States,
                    delegate(object sender, EventArgs e)
                    {
                        var opcdatareader = sender as OpcData.OpcDataReader;
                        var startindex = 2;
                        foreach (var block in this._blocks)
                        {
                            if (opcdatareader != null)
                            {
                                // Each block reads a 32-bit value starting at startindex, and
                                // startindex then moves by only 2 bytes. Example: block 0 uses
                                // bytes 2–5 and block 1 uses bytes 4–7. Without received data,
                                // every block is given 0.
                                var unitval = (uint) (opcdatareader.ReceptOpcData != null ? BitConverter.ToUInt32(opcdatareader.ReceptOpcData, startindex) : 0);
                                startindex += 2;
                                block.SetValues(unitval, 0);
                            }
                        }

                    });
            }
        }

        /// <summary>
        /// Centres each header label over the matching inputs area; the method is attached only to
        /// panel1's Resize event.
        /// </summary>
        private void panel1_Resize(object sender, EventArgs e)
        {

            label1.Left = (panelHardwareInputs.Width - label1.Width)/2;
            label2.Left = (panelDigitalInputs.Width - label2.Width)/2;
        }

        #region ISubscriber Members

        /// <summary>
        /// Each block in _blocks gets one 16-bit word, taken in order from byte 4, or from byte 6
        /// when the supply/control block holds no digital inputs. Example: the third block (i = 2)
        /// reads offset 8, or 10 when shifted. Nothing happens without Config91 or for another
        /// client id.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            CzgConfig2 config = _term.Config91;
            if (config == null ||
                !clientid.Equals(PrcID)) return;
            
            // For an odd block Size, two zero bytes are appended to data, which gives the word
            // reads extra room at the end.
            if (lzgMemoryBlockInPrc.Size%2 > 0) data.AddRange(new byte[2]);

            for (int i = 0; i < _blocks.Count; i++)
            {

                var buf = BitConverter.ToUInt16(data.ToArray(), 4 + (i << 1) +  (config.BlockList.IsSupplyAndControlContainsDigitalInputs ? 0 : 2));
                _blocks[i].SetValues(buf,0);
                 
            }

                    }

        /// <summary>
        /// Read errors are ignored, so the panels keep their last values.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {

        }

        #endregion
#region Windows Form Designer generated code

        /// <summary>
        /// Only designer components are disposed here; the block panels in the areas go with the
        /// form's controls.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (RecCircMeasForm2));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelHardwareInputs = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panelDigitalInputs = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelHardwareInputs
            // 
            resources.ApplyResources(this.panelHardwareInputs, "panelHardwareInputs");
            this.panelHardwareInputs.Name = "panelHardwareInputs";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label2);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panelDigitalInputs
            // 
            resources.ApplyResources(this.panelDigitalInputs, "panelDigitalInputs");
            this.panelDigitalInputs.Name = "panelDigitalInputs";
            // 
            // RecCircMeasForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDigitalInputs);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelHardwareInputs);
            this.Controls.Add(this.panel1);
            this.Name = "RecCircMeasForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RecCircMeasForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// panel1 and panel2 are bordered header strips holding label1 and label2.
        /// panelHardwareInputs and panelDigitalInputs receive the wrappers for physical and
        /// non-physical blocks.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelHardwareInputs;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelDigitalInputs;
        private IContainer components = null;



        #endregion
    }
}
