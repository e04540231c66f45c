/*
 * Shows live on/off states of a terminal's discrete signals as LED rows in listViewDV, for one of
 * four groups: receptor circuits, protections, IMOS elements or matrix outputs. Setting
 * DiscreteValue rebuilds the rows and the parallel LEDs list from the terminal's configuration,
 * and toolStripButton1_Click checks one button and sets its group. Assigning a terminal or
 * configuration runs InitializeConfig, which looks up memory blocks, restores the current or saved
 * group and subscribes the form to periodic memory reads under numeric client ids.
 * ISubscriber.Handle decodes the bits for the client id that matches the shown group, and
 * ISettingsSupport keeps column widths and the group in an XML file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGForms;

namespace Melrevio.ARM
{
	public partial class DiscreteSignalsForm : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber
	{
		/// <summary>
		/// Column positions in listViewDV: the name is the item text at index 0 and the status text
		/// is the sub-item at index 1.
		/// </summary>
		private const int NameColumnIndex = 0;
		private const int StatusColumnIndex = 1;
	    /// <summary>
	    /// Joined to the settings profile folder in the constructor; the root tag and attribute
	    /// names below make up the file's XML.
	    /// </summary>
	    private const string SettingsFileName = "TextDiscreteSignalsForm.xml";
		private const string RootTagName = "TextDiscreteSignalsForm";
		private const string NameColumnWidthNameAttributeName = "NameColumnWidth";
		private const string StatusColumnWidthAttributeName = "StatusColumnWidth";
		private const string CurrentDVAttributeName = "CurrentDiscreteValue";

		/// <summary>
		/// Indexes into imageList; the code here uses only these two green images.
		/// </summary>
		private const int LEDGreenOffImageIndex = 0;
		private const int LEDGreenOnImageIndex = 1;

	    /// <summary>
	    /// None means no group has been built yet, and InitializeConfig relies on that to decide
	    /// whether to use the group loaded from settings.
	    /// </summary>
	    public enum DiscreteValues
		{
			None,
			RecCircuits,
			InOutProtect,
			IMOS,
			MatrixOutput
		}

        /// <summary>
        /// Group read from the settings file; InitializeConfig applies it only when no group is
        /// currently shown.
        /// </summary>
        private DiscreteValues LoadDV;

        /// <summary>
        /// Filled by InitializeConfig from the terminal's memory map; their Address and Size define
        /// the memory reads this form subscribes to.
        /// </summary>
        private LZGMemoryBlock lzgMemoryBlockDC;
        private LZGMemoryBlock lzgMemoryBlockInDT;
        private LZGMemoryBlock lzgMemoryBlockInLogic;
        private LZGMemoryBlock lzgMemoryBlockInOutProtect;
        private LZGMemoryBlock lzgMemoryBlockInPrc;
        private LZGMemoryBlock lzgMemoryBlockMaskInOut;
        private LZGMemoryBlock lzgMemoryBlockOutDT;
        private LZGMemoryBlock lzgMemoryBlockOutLogic;
        private LZGMemoryBlock lzgMemoryBlockTmpLogic;

        private Terminal _Term;

		/// <summary>
		/// LED state of one signal. Visible is false for a receptor circuit with a blank name,
		/// which has no list row, so LEDs can hold more entries than listViewDV.Items, while each
		/// entry's position still matches its bit position in the read data.
		/// </summary>
		private class TextLED
		{
			public ListViewItem Item;
			public bool Visible;
			private bool m_State;
			/// <summary>
			/// The row changes only when the value changes. Because m_State starts false, State =
			/// false on a new instance does nothing, so each builder sets the off image and off
			/// text on the row itself.
			/// </summary>
			public bool State
			{
				get { return m_State; }
				set
				{
					if (m_State != value)
					{
						m_State = value;
						if (Item != null)
						{
							Item.ImageIndex = m_State ? LEDGreenOnImageIndex : LEDGreenOffImageIndex;
							Item.SubItems[StatusColumnIndex].Text = m_State ? StrLEDOn : StrLEDOff;
						}
					}
				}
			}
		}
        /// <summary>
        /// Kept in the same order as the signals' bits; it is rebuilt together with listViewDV
        /// whenever the group changes.
        /// </summary>
        private readonly List<TextLED> LEDs = new List<TextLED>();

		/// <summary>
		/// Read again in InitializeForm when the form is constructed.
		/// </summary>
		private static string StrLEDOn  = Melrevio.Common.Properties.Resources.Melrevio_ARM_LEDOn;
		private static string StrLEDOff = Melrevio.Common.Properties.Resources.Melrevio_ARM_LEDOff;

		private DiscreteValues m_DiscreteValue;
		/// <summary>
		/// An unchanged value returns at once, so nothing is rebuilt. Without a terminal or
		/// configuration the value is stored, but the rows are left as they are.
		/// </summary>
		public DiscreteValues DiscreteValue
		{
			get { return m_DiscreteValue; }
			set
			{
				if (m_DiscreteValue == value)
					return;
				m_DiscreteValue = value;
				if (_Term == null || _Term.Config == null)
					return;
				switch (m_DiscreteValue)
				{
					case DiscreteValues.RecCircuits:
						listViewDV.Items.Clear();
						LEDs.Clear();
						ListViewItem item;
						// Every circuit gets a TextLED, but only named ones get a row. For
						// example, circuits "A", " " and "B" give the LEDs A (visible), hidden and
						// B (visible), and two rows.
						foreach (CZGBlock czgBlock in _Term.Config81.BlockList.GetReceptBlocksSortedByReceptBlockNumber())
						{
							foreach (CZGBlockCircuit czgBlockCircuit in czgBlock.Circuits)
							{
							    var led = new TextLED { State = false };
							    if (czgBlockCircuit.Name.Trim() != string.Empty)
								{
									item = listViewDV.Items.Add(czgBlockCircuit.Name);
								    item.SubItems.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_LEDOff);
									item.ImageIndex = LEDGreenOffImageIndex;
									led.Item = item;
									led.Visible = true;
								}
								LEDs.Add(led);
							}
						}
						break;
					case DiscreteValues.InOutProtect:
						listViewDV.Items.Clear();
						LEDs.Clear();
						foreach (CZGProtect czgProtect in _Term.Config81.ProtectList)
						{
							item = listViewDV.Items.Add(czgProtect.Name);
						    item.SubItems.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_LEDOff);
							item.ImageIndex = LEDGreenOffImageIndex;
						    var led = new TextLED {Item = item, Visible = true, State = false};
						    LEDs.Add(led);
						}
						break;
				   case DiscreteValues.IMOS:
						listViewDV.Items.Clear();
						LEDs.Clear();
						for (int i = 0; i < _Term.Config81.Matrix.ImosCount; i++)
						{
						    // Rows are numbered from 1, so element 0 is shown as "(I1) name".
						    item = listViewDV.Items.Add("(I" + (i + 1) + ") " + _Term.Config81.Matrix.GetElement(i).Name);
							item.SubItems.Add(Properties.Resources.DiscreteSignalsForm_DiscreteValue_Off);
							item.ImageIndex = LEDGreenOffImageIndex;
						    var led = new TextLED {Item = item, Visible = true, State = false};
						    LEDs.Add(led);
						}
						break;
					case DiscreteValues.MatrixOutput:
						listViewDV.Items.Clear();
						LEDs.Clear();
						foreach (CZGBlock czgBlock in _Term.Config81.BlockList)
						{
							int j = 1;
							// Only blocks with ReceptBlockNumber below 1 are listed, and j
							// restarts at 1 in each block, giving "(name-1) circuit", "(name-2)
							// ...". Handle walks the same blocks in the same order, so the LEDs
							// indexes line up.
							if (czgBlock.ReceptBlockNumber < 1)
							{
								foreach (CZGBlockCircuit czgBlockCircuit in czgBlock.Circuits)
								{
									item = listViewDV.Items.Add(string.Format("({0:s}-{1:d}) {2:s}", czgBlock.Name, j++, czgBlockCircuit.Name));
									item.SubItems.Add(Properties.Resources.DiscreteSignalsForm_DiscreteValue_Off);
									item.ImageIndex = LEDGreenOffImageIndex;
								    var led = new TextLED {Item = item, Visible = true, State = false};
								    LEDs.Add(led);
								}
							}
						}
						break;
				}
			}
		}

	    /// <summary>
	    /// Passed to MemoryReader.Add and returned to Handle as clientid to tell the subscribed
	    /// blocks apart.
	    /// </summary>
	    private const int IzmOrganID = 1;
		private const int InOutMaskID = 2;
		private const int InLogicID = 3;
		private const int InDTID = 4;
		private const int OutDTID = 5;
		private const int PrcID = 6;
		private const int TmpLogicID = 7;
		private const int InOutProtectID = 8;
		private const int OutLogicID = 9;
		private const int MatrixOutsID = 10;

	    /// <summary>
	    /// Settings are loaded after InitializeComponent because they write to listViewDV's
	    /// columns. The saved group is only kept in LoadDV here and takes effect once a terminal is
	    /// assigned.
	    /// </summary>
	    public DiscreteSignalsForm(string settingsprofile)
        {
            InitializeComponent();
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
            InitializeForm();
        }

        private string m_FormSettingsFileName = string.Empty;
		public string FormSettingsFileName
		{
			get { return m_FormSettingsFileName; }
			set { m_FormSettingsFileName = value; }
		}

        private void InitializeForm()
        {
            StrLEDOn =  Melrevio.Common.Properties.Resources.Melrevio_ARM_LEDOn;
            StrLEDOff = Melrevio.Common.Properties.Resources.Melrevio_ARM_LEDOff;
        }

		/// <summary>
		/// Sets the LED of the index-th visible entry, counting from 0 and skipping hidden ones.
		/// For LEDs [visible, hidden, visible], index 1 sets the third entry; an index out of range
		/// changes nothing.
		/// </summary>
		private void SetVisibleLED(int index, bool state)
		{
			int i = -1;
			foreach (TextLED textled in LEDs)
			{
				if (textled.Visible)
					i++;
				if (i == index)
				{
					textled.State = state;
					return;
				}
			}
		}
			
		/// <summary>
		/// Maps a row index to its position in LEDs, or returns -1 if there is no such visible
		/// entry. For [visible, hidden, visible], row 1 gives 2.
		/// </summary>
		private int GetVisibleLEDIndex(int index)
		{
			int j = -1;
			for (int i = 0; i < LEDs.Count; i++)
			{
				if (LEDs[i].Visible)
					j++;
				if (j == index)
					return i;
			}
			return -1;
		}
       
		#region ISettingsSupport Members

		/// <summary>
		/// A missing file keeps the defaults, and a missing attribute keeps its value. A bad number
		/// or an unknown group name throws, the error is shown, and the attributes after it are not
		/// applied.
		/// </summary>
		void ISettingsSupport.LoadSettings([NotNull] string fileName)
		{
			var document = new XmlDocument();
			if (!File.Exists(fileName))
				return;
			try
			{
				document.Load(fileName);

				XmlElement rootElemenet = document.DocumentElement;
				if (rootElemenet != null)
				{
					if (rootElemenet.Attributes[NameColumnWidthNameAttributeName] != null)
						listViewDV.Columns[NameColumnIndex].Width = Convert.ToInt32(rootElemenet.Attributes[NameColumnWidthNameAttributeName].Value);
					if (rootElemenet.Attributes[StatusColumnWidthAttributeName] != null)
						listViewDV.Columns[StatusColumnIndex].Width = Convert.ToInt32(rootElemenet.Attributes[StatusColumnWidthAttributeName].Value);
					if (rootElemenet.Attributes[CurrentDVAttributeName] != null)
						LoadDV = (DiscreteValues)Enum.Parse(typeof(DiscreteValues), rootElemenet.Attributes[CurrentDVAttributeName].Value);
				}
			}
			catch (Exception e)
			{
				Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, e);
			}
		}

		/// <summary>
		/// The group is saved as its enum name, which is what LoadSettings parses with Enum.Parse.
		/// </summary>
		void ISettingsSupport.SaveSettings([NotNull] string fileName)
		{
			var document = new XmlDocument();
			try
			{
				document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));

				XmlElement rootElement = document.CreateElement(RootTagName);

				XmlAttribute w = document.CreateAttribute(NameColumnWidthNameAttributeName);
				w.Value = listViewDV.Columns[NameColumnIndex].Width.ToString();
				rootElement.Attributes.Append(w);

				w = document.CreateAttribute(StatusColumnWidthAttributeName);
				w.Value = listViewDV.Columns[StatusColumnIndex].Width.ToString();
				rootElement.Attributes.Append(w);

				w = document.CreateAttribute(CurrentDVAttributeName);
				w.Value = this.DiscreteValue.ToString();
				rootElement.Attributes.Append(w);

				document.AppendChild(rootElement);

				document.Save(fileName);
			}
			catch (Exception e)
			{
				Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, e);
			}
		}

		#endregion

		#region ISubscriber Members

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		void ISubscriber.Handle([NotNull] List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			switch (clientid)
			{
				case IzmOrganID:
					break;
				case InOutMaskID:
					break;
				case InLogicID:
					break;
				case InDTID:
					break;
				case OutDTID:
					break;
				case PrcID:
					if (DiscreteValue == DiscreteValues.RecCircuits)
					{
						for (int i = 0; i < listViewDV.Items.Count; i++)
						{
							// Turns the row index into a position that counts hidden circuits too.
							// For example, row 1 with LEDs [visible, hidden, visible] gives j = 2,
							// which is bit 2 of data[4].
							int j = GetVisibleLEDIndex(i);
							bool flag = Convert.ToBoolean(data[4 + j / 8] & (0x01 << (j % 8)));
							SetVisibleLED(i, flag);
						}							
					}
					break;
				case TmpLogicID:
					break;
				case InOutProtectID:
					if (DiscreteValue == DiscreteValues.InOutProtect)
						for (int i = 0; i < listViewDV.Items.Count; i++)
						{
							// Here the row index equals the LEDs index, since every protection has
							// a row.
							bool flag = Convert.ToBoolean(data[4 + i / 8] & (0x01 << (i % 8)));
							LEDs[i].State = flag;
						}
					break;
				case OutLogicID:
					if (DiscreteValue == DiscreteValues.IMOS)
						for (int i = 0; i < listViewDV.Items.Count; i++)
						{
							bool flag = Convert.ToBoolean(data[4 + i / 8] & (0x01 << (i % 8)));
							LEDs[i].State = flag;
						}
					break;
				case MatrixOutsID:
					if (DiscreteValue == DiscreteValues.MatrixOutput)
					{
						// j advances through LEDs across all listed blocks, while i1 restarts in
						// each block. A block's bits start at byte 4 + (Address - 1) * 4; for
						// Address 2 and i1 = 8, that is bit 0 of data[9].
						int j = 0;
					    foreach (CZGBlock czgBlock in _Term.Config81.BlockList)
					    {
					        int i1 = 0;
					        if (czgBlock.ReceptBlockNumber < 1)
					        {
					            foreach (bool res in czgBlock.Circuits.Select(
					                czgBlockCircuit =>
					                Convert.ToBoolean(
					                    data[4 + ((czgBlock.Address - 1)*4) + i1/8] & (0x01 << (i1%8)))))
					            {
					                LEDs[j].State = res;
					                i1++;
					                j++;
					            }
					        }
					    }
						break;
					}
					break;
			}
		}

		/// <summary>
		/// Read errors are ignored, and the LEDs keep their last states.
		/// </summary>
		void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
		}

		#endregion

		/// <summary>
		/// Checks the sender, unchecks the other three buttons and sets the group for the sender. A
		/// sender that is not a ToolStripButton changes nothing.
		/// </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			var tsb = sender as ToolStripButton;
			if (tsb == null)
				return;
			tsb.Checked = true;
			if (sender != toolStripButtonRC)
			{
				if (toolStripButtonRC != null)
					toolStripButtonRC.Checked = false;
			}
			else
				DiscreteValue = DiscreteValues.RecCircuits;
			if (sender != toolStripButtonPIO)
			{
				if (toolStripButtonPIO != null)
					toolStripButtonPIO.Checked = false;
			}
			else
				DiscreteValue = DiscreteValues.InOutProtect;
			if (sender != toolStripButtonMI)
			{
				if (toolStripButtonMI != null)
					toolStripButtonMI.Checked = false;
			}
			else
				DiscreteValue = DiscreteValues.IMOS;
			if (sender != toolStripButtonMO)
			{
				if (toolStripButtonMO != null)
					toolStripButtonMO.Checked = false;
			}
			else
				DiscreteValue = DiscreteValues.MatrixOutput;
		}

		#region ITerminalSupport Members

		/// <summary>
		/// Assigning the same terminal does nothing, and assigning null stores it without touching
		/// subscriptions or rows.
		/// </summary>
		public Terminal Term
		{
			get { return _Term; }
			set
			{
                if (_Term != value)
                {
                    _Term = value;
                    if (_Term != null)
                        InitializeConfig(_Term, _Term.Config81);
                }
			}
		}

		/// <summary>
		/// Calls ExplicitRemove(this) on the current terminal's reader before InitializeConfig adds
		/// this form's reads again. If newconfig is not a CZGConfig, InitializeConfig gets null and
		/// returns without adding any reads.
		/// </summary>
		void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
		{
			if (terminal != null)
			{
			    _Term.MemoryReader.ExplicitRemove(this);
			    InitializeConfig(terminal, newconfig as CZGConfig);
			}
		}

		private void InitializeConfig(Terminal terminal, CZGConfig config)
		{    
			if (config == null)
				return;
			lzgMemoryBlockDC = terminal.MemMapManager[4];
			lzgMemoryBlockMaskInOut = terminal.MemMapManager[19];
			lzgMemoryBlockInLogic = terminal.MemMapManager[11];
			lzgMemoryBlockInDT = terminal.MemMapManager[14];
			lzgMemoryBlockOutDT = terminal.MemMapManager[15];
			lzgMemoryBlockInPrc = terminal.MemMapManager[22];
			lzgMemoryBlockTmpLogic = terminal.MemMapManager[12];
			lzgMemoryBlockInOutProtect = terminal.MemMapManager[1];
			lzgMemoryBlockOutLogic = terminal.MemMapManager[5];
			// Rebuilds the view shown now, or at first the one saved in the settings, for this
			// configuration by simulating a click on its button.
			var dv = m_DiscreteValue != DiscreteValues.None ? m_DiscreteValue : LoadDV;
			// The reset to None makes the simulated click's DiscreteValue setter see a change, so
			// it rebuilds rows for the new configuration instead of returning early. If dv is
			// None, no button is clicked and the list is left as it is.
			m_DiscreteValue = DiscreteValues.None;
			switch (dv)
			{
				case DiscreteValues.RecCircuits:
					toolStripButton1_Click(toolStripButtonRC, EventArgs.Empty);
					break;
				case DiscreteValues.InOutProtect:
					toolStripButton1_Click(toolStripButtonPIO, EventArgs.Empty);
					break;
				case DiscreteValues.IMOS:
					toolStripButton1_Click(toolStripButtonMI, EventArgs.Empty);
					break;
				case DiscreteValues.MatrixOutput:
					toolStripButton1_Click(toolStripButtonMO, EventArgs.Empty);
					break;
			}
		    // Every subscription is polled at the MeasurePeriod from the application settings.
		    int measurePeriod = Properties.Settings.Default.MeasurePeriod;
			terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockDC.Address, lzgMemoryBlockDC.Size, measurePeriod, null), this, IzmOrganID);
			terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockMaskInOut.Address, lzgMemoryBlockMaskInOut.Size, measurePeriod, null), this, InOutMaskID);
			terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInLogic.Address, lzgMemoryBlockInLogic.Size, measurePeriod, null), this, InLogicID);
			terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInDT.Address, lzgMemoryBlockInDT.Size, measurePeriod, null), this, InDTID);
			terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockOutDT.Address, lzgMemoryBlockOutDT.Size, measurePeriod, null), this, OutDTID);
			terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInPrc.Address, lzgMemoryBlockInPrc.Size, measurePeriod, null), this, PrcID);
			terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTmpLogic.Address, lzgMemoryBlockTmpLogic.Size, measurePeriod, null), this, TmpLogicID);
			terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInOutProtect.Address, lzgMemoryBlockInOutProtect.Size, measurePeriod, null), this, InOutProtectID);
			terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockOutLogic.Address, lzgMemoryBlockOutLogic.Size, measurePeriod, null), this, OutLogicID);
			// The matrix output read is added only when the memory map has at least 37 blocks;
			// otherwise the MatrixOutput view never receives data.
			if (terminal.MemMapManager.CountBlocks >= 37)
				terminal.MemoryReader.Add(new MemReaderInfo(terminal.MemMapManager.OPCServerOutMatrBlockAddress, terminal.MemMapManager.OPCServerOutMatrSize, measurePeriod, null), this, MatrixOutsID);
		}

		#endregion
	}
}
