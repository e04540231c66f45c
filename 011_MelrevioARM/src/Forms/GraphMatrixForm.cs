/*
 * Shows a signal matrix as one IMOS panel of matrix outputs on the left and one block panel per
 * configured block laid out to its right. Whenever the terminal or its configuration changes, all
 * panels are rebuilt from a CZGConfig. While they run, the two sides drive each other through
 * their state-change events, and the mode picked in the tool strip decides what those events do.
 * The only persisted setting is the IMOS panel width: it is read from an XML file in the settings
 * profile folder at construction and written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Data;
using Melrevio.CZGLib.CZG.Matrix;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.ARMForms.Controls;
using Melrevio.CZGForms;

namespace Melrevio.ARM.Forms
{
	public partial class GraphMatrixForm : BaseForm, ISettingsSupport, ITerminalSupport, IFontSupport
	{
		/// <summary>
		/// Full path of the settings file, set in the constructor as the profile folder joined with
		/// SettingsFileName.
		/// </summary>
		private string m_FormSettingsFileName = string.Empty;
		private const string SettingsFileName = "GraphMatrixForm.xml";
		private const string RootTagName = "GraphMatrixForm";
		/// <summary>
		/// Root attribute that holds the IMOS panel width in pixels as an integer string.
		/// </summary>
		private const string PanelIMOSWidthAttributeName = "PanelIMOSWidth";

        /// <summary>
        /// IMOS most recently reported by the IMOS panel; Configure-mode edits are written into its
        /// matrix rows, and it stays null until the first IMOS state change.
        /// </summary>
        private CZGIMOS m_CurrentIMOS;
		private readonly List<MatrixBlockPanel> m_BlockPanels = new List<MatrixBlockPanel>();
		private IMOSPanel m_IMOSPanel;
        /// <summary>
        /// Blocks that own a protection's on/off indication, without duplicates and sorted by the
        /// same version rule as the block panels.
        /// </summary>
        private readonly List<CZGBlock> m_InOutProtectBlocks = new List<CZGBlock>();
		private TerminalE3.Terminal _Term;
        private GraphMatrixMode m_Mode;

		#region GraphMatrixMode MatrixMode
		/// <summary>
		/// The setter acts only when the value changes, pushing the mode to the IMOS panel and
		/// every block panel; if the form lacks the Write flag, each block panel is disabled as
		/// well.
		/// </summary>
		public GraphMatrixMode MatrixMode
		{
			get
			{
				return m_Mode;
			}
			set
			{
				if (m_Mode != value)
				{
					m_Mode = value;

                    if (m_IMOSPanel != null)
                    {
                        m_IMOSPanel.Mode = value;
                    }
					foreach (var blockPanel in m_BlockPanels)
					{
						blockPanel.Mode = value;
						if ((FormMode & FormMode.Write) != FormMode.Write)
						{
                            blockPanel.Enabled = false;
						}
					}
				}
			}
		}

        #region Font UserFont
        private Font m_UserFont = null;
        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            set
            {
                // With AutoScaleMode.Font, changing Font rescales child controls, so the IMOS
                // panel width is saved and restored to keep the user's width.
                int PanelIMOSWidth = panelIMOS.Width;
                m_UserFont = value;
                this.Font = value;
                panelIMOS.Width = PanelIMOSWidth;
            }
        }
        #endregion

		#endregion

		#region string FormSettingsFileName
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
		#endregion

		#region TerminalE3.Terminal Term
		public TerminalE3.Terminal Term
		{
			get
			{
				return _Term;
			}
			// Rebuilds the panels from the terminal's Config81 only when a different, non-null
			// terminal is assigned.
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
		#endregion

		/// <summary>
		/// InitializeComponent must run first so that panelIMOS exists when the saved width is
		/// applied. InitializeForm then selects mode index 0, which raises SelectedIndexChanged and
		/// sets MatrixMode before any panels exist.
		/// </summary>
		public GraphMatrixForm(string settingsprofile)
		{
			InitializeComponent();

            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

			InitializeForm();
		}

		/// <summary>
		/// Первоначальная инициализация формы.
		/// </summary>
		private void InitializeForm()
		{
            this.AutoScroll = true;
            toolStripComboBoxMode.SelectedIndex = 0;
            TabText = Text;
		}

		#region void ISettingsSupport.LoadSettings(string fileName)
		/// <summary>
		/// If the file is missing, or its root lacks the width attribute, the designer width is
		/// kept; a malformed file or a non-integer width is reported through ShowError and not
		/// thrown.
		/// </summary>
		void ISettingsSupport.LoadSettings(string fileName)
		{
			var document = new System.Xml.XmlDocument();

            if (!File.Exists(fileName)) return;

			try
			{
				document.Load(fileName);

				System.Xml.XmlElement root = document.DocumentElement;

                if (root != null && root.Attributes[PanelIMOSWidthAttributeName] != null)
                {
                    panelIMOS.Width = System.Convert.ToInt32(root.Attributes[PanelIMOSWidthAttributeName].Value);
                }
			}
			catch (Exception ex)
			{
				Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
			}
		}
		#endregion

		#region void Common.ISettingsSupport.SaveSettings(string fileName)
		/// <summary>
		/// Overwrites the file with a declaration and a single root element that carries the
		/// current width; failures are shown and swallowed, so closing still goes ahead.
		/// </summary>
		void ISettingsSupport.SaveSettings(string fileName)
		{
			var document = new System.Xml.XmlDocument();

			try
			{
				document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
				var xmlRootNode = document.CreateElement(RootTagName);

				System.Xml.XmlAttribute attr = document.CreateAttribute(PanelIMOSWidthAttributeName);
                attr.Value = panelIMOS.Width.ToString();
				xmlRootNode.Attributes.Append(attr);

				document.AppendChild(xmlRootNode);
				document.Save(fileName);
			}
			catch (Exception ex)
			{
				Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
			}
		} 
		#endregion

		#region Обработчики событий

		private void GraphMatrixForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
		} 

        #endregion

        #region ITerminalSupport
        /// <summary>
        /// If newconfig is not a CZGConfig, the as cast yields null and InitializeConfig leaves the
        /// form unchanged.
        /// </summary>
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            InitializeConfig(terminal, newconfig as CZGConfig);
        }
        #endregion

		private void InitializeConfig(TerminalE3.Terminal terminal, CZGConfig config)
		{
			if (config != null)
			{
                if ((config.Versions.GetVersion(Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG) <= new Melrevio.CZGLib.CZG.Version.CZGVersion("3.8.0.1")) &&
                    (terminal.MemMapManager[Melrevio.CZGLib.CZG.Blocks.CZGBlockType.BLOCK_DS08B] == null))
                {
                    // Прошивка 3.8.0.1 начала поддерживать дискретный блок 8Вх, 9Вых В, 16Вых Р
                    Melrevio.Common.Common.ShowInfo(Resources.Melrevio_ARM_WindowNotSupported);
                    return;
                }

				// Running left edge for the block panels: with widths 80 and 90, the panels are
				// placed at x = 0, 80 and 170.
				int x = 0;
				// Считываем все блоки. Кроме неопределённых блоков.
				var BlockList = config.BlockList.Where(t => t.Address > 0).ToList();
                // Сортируем в зависимости от версии Configuration
                if (config.Versions.GetVersion(Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG) < new Melrevio.CZGLib.CZG.Version.CZGVersion("4.0.2.0")) 
                {
                    BlockList.Sort(new BlockComparerByName<CZGBlock>());
                }
                else
                {
                    BlockList.Sort(new BlockComparerByNum<CZGBlock>());
                }

				// Создание панели с выходными сигналами
				if (m_IMOSPanel != null)
				{
					panelIMOS.Controls.Remove(m_IMOSPanel);
				}

                // One name per matrix entry, with every blocking flag set to true, sized to
                // config.Matrix.Count.
                var IMOSNames = new string[config.Matrix.Count];
                var IMOSBlockingStates = new bool[config.Matrix.Count];
                for (int i = 0; i < config.Matrix.Count; i++)
                {
                    IMOSNames[i] = config.Matrix[i].Name;
                    IMOSBlockingStates[i] = true;
                }
                m_IMOSPanel = new IMOSPanel(
                            config.Matrix,
                            config.Matrix.Count,
                            1,
                            new Color[] { Color.LightGreen },
                            new Color[] { Color.Green },
                            IMOSNames,
                            Resources.Melrevio_ARM_RegGroup2MatrIn,
                            new string[] { Resources.Melrevio_ARM_ReportStr29 },
                            IMOSBlockingStates)
                {
                    AutoScroll = true,
                    Location = new Point(0, 0)
                };
				// The handler is attached before the panel is shown, so that IMOS selections reach
				// the block panels.
				m_IMOSPanel.IMOSStateChangeHandler += (this.m_IMOSPanel_IMOSStateChangeHandler);
				panelIMOS.Controls.Add(m_IMOSPanel);


				// Old block panels are disposed and detached before the list is cleared, so
				// rebuilt panels never stack on stale ones.
				foreach (MatrixBlockPanel blockPanel in m_BlockPanels)
				{
					blockPanel.Dispose();
					panelBlocks.Controls.Remove(blockPanel);
				}

				m_BlockPanels.Clear();

				// Создаём панели с бинарными сигналами
				foreach (CZGBlock block in BlockList)
				{
					var blockPanel = new MatrixBlockPanel(block);
					blockPanel.BlockStateChangeHandler += blockPanel_BlockStateChangeHandler;
					m_BlockPanels.Add(blockPanel);
					panelBlocks.Controls.Add(blockPanel);
					blockPanel.Location = new Point(x, 0);
					x += blockPanel.Width;
				}

                // Список блоков, реализующих защиты входов-выходов
                m_InOutProtectBlocks.Clear();
                foreach (CZGProtect protection in config.ProtectList)
                {
                    // A protection is counted only when it has an on/off indication; the block two
                    // Owner levels up is added once, even when several protections share it.
                    if ((protection.OnOffIndicationVD != null) && (!m_InOutProtectBlocks.Contains(protection.OnOffIndicationVD.Owner.Owner)))
                    {
                        m_InOutProtectBlocks.Add(protection.OnOffIndicationVD.Owner.Owner);
                    }
                }
                // Сортируем в зависимости от версии Configuration
                if (config.Versions.GetVersion(Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG) < new Melrevio.CZGLib.CZG.Version.CZGVersion("4.0.2.0")) 
                {
                    m_InOutProtectBlocks.Sort(new BlockComparerByName<CZGBlock>());
                }
                else
                {
                    m_InOutProtectBlocks.Sort(new BlockComparerByNum<CZGBlock>());
                }

                // Resets to the first mode after each load and applies it to the newly built panels,
                // also when the index is already 0.
                m_Mode = default(GraphMatrixMode);
                // Setting SelectedIndex to the value it already has raises no event, so the
                // handler is called directly; because m_Mode was reset to default and the handler
                // never maps to it, the setter sees a change and reapplies the mode.
                if (toolStripComboBoxMode.SelectedIndex == 0)
                {
                    toolStripComboBoxMode_SelectedIndexChanged(toolStripComboBoxMode, EventArgs.Empty);
                }
                else
                {
                    toolStripComboBoxMode.SelectedIndex = 0;
                }
			}
		}

        /// <summary>
        /// Reacts to a block panel's state change according to the current mode; senders that are
        /// not MatrixBlockPanel are ignored.
        /// </summary>
        private void blockPanel_BlockStateChangeHandler(Object sender, BlockStateChangeEventArgs e)
		{
			var blockPanel = sender as MatrixBlockPanel;
            if (blockPanel == null) 
				return;

            switch (MatrixMode)
			{
                case GraphMatrixMode.Program:
			        {
					    // One bit per matrix entry, rounded up to whole 32-bit words: a Count of
					    // 40 gives 40 / 32 + 1 = 2 words. Entry j is set when its row for any
					    // block shares a bit with that panel's current state, so j = 35 sets bit 3
					    // of word 1.
					    var IdntMask = new uint[((Term.Config81.Matrix.Count % 32) > 0) ? (Term.Config81.Matrix.Count / 32 + 1) : (Term.Config81.Matrix.Count / 32)];
						foreach (MatrixBlockPanel t in m_BlockPanels)
						{
					        for (int j = 0; j < Term.Config81.Matrix.Count; j++)
					        {
					            if ((Term.Config81.Matrix[j].MatrixRow[t.CZGBlock].OutputBits & t.CurrentState) > 0)
					            {
                                    IdntMask[j / 32] |= ((uint)0x000001 << (j % 32));
					            }
					        }
						}
                        m_IMOSPanel.SetValues(IdntMask, 0);
			        break;
			        }
                case GraphMatrixMode.Configure:
                        // Writes the block's new state into the current IMOS row for that block;
                        // nothing happens until an IMOS has been selected.
                        if (m_CurrentIMOS != null)
                        {
                            m_CurrentIMOS.MatrixRow[blockPanel.CZGBlock].OutputBits = e.State;
                        }
			        break;
                // Monitoring and Diagnostic take no action on block state changes here.
                case GraphMatrixMode.Monitoring:
			        break;
                case GraphMatrixMode.Diagnostic:
			        break;
			}
		}

		/// <summary>
		/// For each block panel, ORs together the output bits of that block's row across all active
		/// IMOSs (for example 0x03 | 0x04 = 0x07) and shows the result. The reported IMOS is also
		/// stored for Configure-mode edits.
		/// </summary>
		private void m_IMOSPanel_IMOSStateChangeHandler(Object sender, IMOSStateChangeEventArgs e)
		{
            var IMOSPanel = sender as IMOSPanel;
            if (IMOSPanel == null)
            {
                return;
            }

			foreach (var blockPanel in m_BlockPanels)
			{
			    var combinedOutput = IMOSPanel.ActiveIMOSs.Aggregate(0x00000000u, (current, t) => current | (uint) t.MatrixRow[blockPanel.CZGBlock].OutputBits);
                blockPanel.SetValues(combinedOutput, 0);

				blockPanel.IMOS = e.IMOS;
			}
			m_CurrentIMOS = e.IMOS;
		}


		/// <summary>
		/// Combo index 0 maps to enum value 1, so the default enum value is never selected by this
		/// handler.
		/// </summary>
		private void toolStripComboBoxMode_SelectedIndexChanged(Object sender, EventArgs e)
		{
            MatrixMode = (GraphMatrixMode)(toolStripComboBoxMode.SelectedIndex + 1);
        }
    }
}
