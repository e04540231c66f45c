/*
 * Shows a live table of amplitude and angle per channel for each analog-input module of the
 * terminal's configuration, with one ADCUC2 grid per module. Setting Term builds the grids and
 * registers the form with the terminal's memory reader through RunTask. Each block that comes back
 * is decoded in Handle_4_1_0_0, which fills the grids in order. A shared base channel and base
 * angle are kept in step across all grids. Column widths per grid are stored as XML in the
 * settings profile and saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.Classes;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.UUtils;

namespace Melrevio.ARM.Forms2
{
	public class ADCForm2 : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
	{
		#region Private properties...
		private const string SettingsFileName = "ADCForm.xml";
		private const string RootTagName = "ADCForm";

		private const string ADCViewTagName = "ADCView";
		private const string ADCGroupWidthAttributeName = "ADCGroupWidth";
		private const string ColumnNoWidthAttributeName = "ColumnNoWidth";
		private const string ColumnAbsValueWidthAttributeName = "ColumnAbsValueWidth";
		private const string ColumnAngleWidthAttributeName = "ColumnAngleWidth";

		private LZGMemoryBlock m_lzgMemoryBlockADC;
		private Terminal _Term;
		private Font m_UserFont;
		private IContainer components;

		/// <summary>
		/// Grids in ascending analog-block order; the position in this list is the grid index used
		/// when decoding data and when saving settings.
		/// </summary>
		private readonly List<ADCUC2> m_Grids = new List<ADCUC2>();
		/// <summary>
		/// Global channel index across all grids; -1 means none chosen, and InitializeConfig sets
		/// it to 0.
		/// </summary>
		private int m_BaseChannel = -1;
		private string m_FormSettingsFileName = string.Empty;
		#endregion

		#region Public properties...
		public int BaseChannel
		{
			get
			{
				return m_BaseChannel;
			}
			set
			{
				m_BaseChannel = value;
				// Pushes the new channel to every existing grid; grids created later get it only
				// when InitializeConfig sets BaseChannel again.
				foreach (ADCUC2 grid in m_Grids)
				{
					grid.BaseChannel = m_BaseChannel;
				}
			}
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
				if (_Term == value)
				{
					return;
				}
				_Term = value;
				// A null Term or a non-CzgConfig2 configuration stores the terminal but builds no
				// grids.
				CzgConfig2 x = _Term?.Config as CzgConfig2;
				if (x != null)
				{
					InitializeConfig(_Term, x);
				}
			}
		}
		#endregion

		#region Constructor...
		public ADCForm2(string settingsprofile)
		{
			InitializeComponent();
			// At this point m_Grids is still empty, because grids are only built once Term is set,
			// so the LoadSettings call below applies no widths.
			FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
			InitializeForm();
			((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
		}

		private void InitializeForm()
		{
		}

		private void Handle_4_1_0_0(CzgConfig2 czgConfig, List<byte> data)
		{
			try
			{
				int offset = 0;
				uint blockAddress = Utils.ByteArrayToUInt(data, offset);
				offset += 4;
				// Replies for any other memory block are ignored; the first 4 bytes carry the
				// address the data was read from.
				if (blockAddress != m_lzgMemoryBlockADC.Address)
				{
					return;
				}
				int gridIndex = 0;
				List<ADCInfo> list = new List<ADCInfo>();
				double r = czgConfig.LZGConfig.R;
				double c = czgConfig.LZGConfig.C;
				// Equals 1/sqrt((R·2π·50·C)² + 1); for example, if R·2π·50·C is 1, k is about
				// 0.707, and factor grows by 1/0.707.
				double k = 1.0 / Math.Sqrt(r * r * 2.0 * 3.1415926535897931 * 50.0 * c * 2.0 * 3.1415926535897931 * 50.0 * c + 1.0);
				double factor = CommFunc.Ka(Term.Config) * 0.934 / k;
				// Each channel takes 4 bytes (signed 16-bit X, then Y), and each grid consumes 32
				// channels.
				for (int i = 0; i < 32 * m_Grids.Count; i++)
				{
					Common.Types.ADC_XY av = new Common.Types.ADC_XY((short)Utils.ByteArrayToUShort(data, offset), (short)Utils.ByteArrayToUShort(data, offset + 2));
					offset += 4;
					double absolutevalue = Common.Common.GetAmplitude(av.X, av.Y);
					double angleamplitude = Common.Common.GetAngleAmplitude(av.X, av.Y);
					list.Add(new ADCInfo(absolutevalue * factor, angleamplitude));
					// The list is cleared after each flush, so it holds 32 entries at every 32nd
					// channel and each grid receives all 32.
					if ((i + 1) % 32 == 0 && list.Count >= 26)
					{
						m_Grids[gridIndex].SetData(list);
						list.Clear();
						gridIndex++;
					}
				}
				// Channels are mapped to grids in groups of 26, so base channel 30 reads the base
				// angle from grid 1, and that angle is copied to every grid.
				if (m_BaseChannel >= 0)
				{
					double baseAngle = m_Grids[m_BaseChannel / 26].BaseAngle;
					foreach (ADCUC2 grid in m_Grids)
					{
						grid.BaseAngle = baseAngle;
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception while decoding, including a missing grid or a short buffer, is
				// only logged at error level.
				DebugManager.AppendDebugMessageWithLevel(Resources.ADCForm2_ErrorProcessingADCData, ex, DebugLevel.Error);
			}
		}
		#endregion

		#region ISettingsSupport members...
		void ISettingsSupport.LoadSettings(string fileName)
		{
			// A missing file leaves the current widths as they are.
			XmlDocument xmlDocument = new XmlDocument();
			if (!File.Exists(fileName))
			{
				return;
			}
			try
			{
				xmlDocument.Load(fileName);
				XmlElement documentElement = xmlDocument.DocumentElement;
				if (documentElement == null)
				{
					return;
				}
				for (int i = 0; i < m_Grids.Count; i++)
				{
					// Elements are named ADCView1, ADCView2, … by grid position; a missing element
					// or attribute keeps that grid's current width.
					XmlNode xmlNode = documentElement.GetElementsByTagName(ADCViewTagName + (i + 1))[0];
					if (xmlNode == null || xmlNode.Attributes == null)
					{
						continue;
					}
					if (xmlNode.Attributes.GetNamedItem(ADCGroupWidthAttributeName) != null)
					{
						m_Grids[i].Width = Convert.ToInt32(xmlNode.Attributes.GetNamedItem(ADCGroupWidthAttributeName).Value);
					}
					if (xmlNode.Attributes.GetNamedItem(ColumnNoWidthAttributeName) != null)
					{
						m_Grids[i].Column1Width = Convert.ToInt32(xmlNode.Attributes.GetNamedItem(ColumnNoWidthAttributeName).Value);
					}
					if (xmlNode.Attributes.GetNamedItem(ColumnAbsValueWidthAttributeName) != null)
					{
						m_Grids[i].Column2Width = Convert.ToInt32(xmlNode.Attributes.GetNamedItem(ColumnAbsValueWidthAttributeName).Value);
					}
					if (xmlNode.Attributes.GetNamedItem(ColumnAngleWidthAttributeName) != null)
					{
						m_Grids[i].Column3Width = Convert.ToInt32(xmlNode.Attributes.GetNamedItem(ColumnAngleWidthAttributeName).Value);
					}
				}
			}
			catch (Exception e)
			{
				Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, e);
			}
		}

		void ISettingsSupport.SaveSettings(string fileName)
		{
			XmlDocument xmlDocument = new XmlDocument();
			try
			{
				xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
				XmlElement el = xmlDocument.CreateElement(RootTagName);
				for (int i = 0; i < m_Grids.Count; i++)
				{
					// Writes one element per grid with its group width and three column widths,
					// matching the names LoadSettings reads.
					XmlNode node = xmlDocument.CreateElement(ADCViewTagName + (i + 1));
					XmlAttribute attr = xmlDocument.CreateAttribute(ADCGroupWidthAttributeName);
					attr.Value = m_Grids[i].Width.ToString();
					node.Attributes?.Append(attr);
					attr = xmlDocument.CreateAttribute(ColumnNoWidthAttributeName);
					attr.Value = m_Grids[i].Column1Width.ToString();
					node.Attributes?.Append(attr);
					attr = xmlDocument.CreateAttribute(ColumnAbsValueWidthAttributeName);
					attr.Value = m_Grids[i].Column2Width.ToString();
					node.Attributes?.Append(attr);
					attr = xmlDocument.CreateAttribute(ColumnAngleWidthAttributeName);
					attr.Value = m_Grids[i].Column3Width.ToString();
					node.Attributes?.Append(attr);
					el.AppendChild(node);
				}
				xmlDocument.AppendChild(el);
				xmlDocument.Save(fileName);
			}
			catch (Exception e)
			{
				Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, e);
			}
		}
		#endregion

		#region ISubscriber members...
		void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			// Decoding uses Config91, while the amplitude factor inside Handle_4_1_0_0 reads
			// Term.Config.
			CzgConfig2 czgConfig = Term.Config91;
			if (czgConfig != null)
			{
				Handle_4_1_0_0(czgConfig, data);
			}
		}

		void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
		}
		#endregion

		private void ADCForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
		}

		void ITerminalSupport.UpdateConfig(Terminal terminal, Melrevio.CZGLib.CZG.CzgConfigBase newconfig)
		{
			if (terminal == null)
			{
				return;
			}
			// ExplicitRemove is called on the current Term's reader before UpdateConfig, which can
			// register this form again through RunTask.
			Term.MemoryReader.ExplicitRemove(this);
			UpdateConfig(terminal, newconfig as CzgConfig2);
		}

		private void InitializeConfig(Terminal terminal, CzgConfig2 config)
		{
			RunTask(terminal);
			// The count and the list both hold only analog-input blocks, in configuration order.
			int analogBlockCount = config.BlockList.Count((CzgBlock2 czgBlock) => czgBlock.BlockType == LzgBlockType2.Module_AnalogInput);
			List<CzgBlock2> list = config.BlockList.Where((CzgBlock2 czgBlock) => czgBlock.BlockType == LzgBlockType2.Module_AnalogInput).ToList();
			// Disposing a child control removes it from Controls, so this loop ends once every
			// splitter and grid is gone.
			while (base.Controls.Count > 0)
			{
				base.Controls[0].Dispose();
			}
			m_Grids.Clear();
			// The loop runs backwards and inserts at the front, so m_Grids ends up in ascending
			// block order while each grid's index is its block position.
			for (int blockIndex = analogBlockCount - 1; blockIndex >= 0; blockIndex--)
			{
				Splitter value = new Splitter
				{
					Dock = DockStyle.Left
				};
				Controls.Add(value);
				string caption = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", list[blockIndex].Name, list[blockIndex].LzgName);
				ADCUC2 aDCUC = new ADCUC2(blockIndex, caption);
				aDCUC.BaseAngleChangedHandler += adcuc2_BaseAngleChangedHandler;
				// The caption stored in Tag is what UpdateConfig compares against to decide
				// whether the grids need rebuilding.
				aDCUC.Tag = caption;
				Controls.Add(aDCUC);
				aDCUC.Dock = DockStyle.Left;
				m_Grids.Insert(0, aDCUC);
			}
			// Resets the base channel to the first channel of the first grid and propagates it to
			// all new grids.
			BaseChannel = 0;
		}

		private void UpdateConfig(Terminal terminal, CzgConfig2 config)
		{
			if (config == null)
			{
				return;
			}
			List<string> second = (from czgBlock in config.BlockList
			where czgBlock.BlockType == LzgBlockType2.Module_AnalogInput
			select czgBlock).Select((CzgBlock2 a) => string.Format(CultureInfo.CurrentCulture, "{0} ({1})", a.Name, a.LzgName)).ToList();
			List<string> source = (from a in m_Grids
			select a.Tag.ToString()).ToList();
			// Only captions that are in the new configuration but have no grid cause a rebuild;
			// otherwise the existing grids are kept and only the read task is registered.
			List<string> source2 = second.Except(source).ToList();
			if (!source2.Any())
			{
				RunTask(terminal);
			}
			else
			{
				InitializeConfig(terminal, config);
			}
		}

		private void RunTask(Terminal terminal)
		{
			// Takes memory map entry 24 and requests twice its Size at the period from the
			// application settings; replies arrive through ISubscriber.Handle.
			m_lzgMemoryBlockADC = terminal.MemMapManager[24];
			int measurePeriod = Settings.Default.MeasurePeriod;
			terminal.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockADC.Address, m_lzgMemoryBlockADC.Size * 2, measurePeriod), this);
		}

		private void adcuc2_BaseAngleChangedHandler(object sender, BaseAngleChangedEventArgs e)
		{
			// Copies the event's channel and angle into every grid, so a change made in one grid
			// shows in all of them.
			foreach (ADCUC2 grid in m_Grids)
			{
				m_BaseChannel = e.BaseChannel;
				grid.BaseAngle = e.BaseAngle;
				grid.BaseChannel = m_BaseChannel;
			}
		}

		#region Generated code...
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADCForm2));
			this.SuspendLayout();
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
			this.Name = "ADCForm2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ADCForm_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
