/*
 * Builds a row of ADCSettingUC panels, one for each sensor block that has outputs, and binds each
 * panel to its configuration block. Setting Term first creates the panels in InitializeForm and
 * then assigns the blocks in InitializeConfig, so panels must exist before blocks are matched. A
 * configuration update only rebinds blocks to the existing panels by position and does not rebuild
 * them. The settings file is read on construction, but nothing is taken from it, and saving writes
 * an empty root element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMForms.Forms2;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.ARM.Forms2
{
	public class ADCSettingForm : BaseForm, ISettingsSupport, ITerminalSupport, IFontSupport
	{
		#region Private properties...
		/// <summary>
		/// The same file name that ADCForm2 uses within the settings profile directory.
		/// </summary>
		private const string SettingsFileName = "ADCForm.xml";
		private const string RootTagName = "ADCForm";

		private Terminal _Term;
		private Font m_UserFont;
		private IContainer components;

		/// <summary>
		/// Panels in configuration order of their sensor blocks, because each one is inserted at
		/// the front while the blocks are walked backwards.
		/// </summary>
		private readonly List<ADCSettingUC> m_ADCBlocks = new List<ADCSettingUC>();
		private string m_FormSettingsFileName = string.Empty;
		#endregion

		#region Public properties...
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
				CzgConfig2 x = _Term?.Config as CzgConfig2;
				if (x != null)
				{
					// _Term is already assigned here, so the panels are created with the new
					// terminal.
					InitializeForm(x);
					InitializeConfig(_Term, x);
				}
			}
		}
		#endregion

		#region Constructor...
		public ADCSettingForm(string settingsprofile)
		{
			InitializeComponent();
			FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
			((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
		}
		#endregion

		#region ITerminalSupport...
		void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
		{
			// Only rebinds blocks to the panels already built; a non-CzgConfig2 configuration is
			// ignored.
			InitializeConfig(terminal, newconfig as CzgConfig2);
		}

		private void InitializeForm(CzgConfig2 config)
		{
			if (config == null)
			{
				return;
			}
			m_ADCBlocks.Clear();
			int addedPanelCount = 0;
			// Panel indices are counted down from the number of analog-input blocks, while panels
			// are created for sensor blocks with outputs.
			int analogBlockCount = config.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).Count;
			for (int blockIndex = config.BlockList.Count - 1; blockIndex >= 0; blockIndex--)
			{
				CzgBlock2 czgBlock = config.BlockList[blockIndex];
				CzgSensorBlock2 czgSensorBlock = czgBlock as CzgSensorBlock2;
				if (czgSensorBlock != null && czgSensorBlock.Outputs.Count > 0)
				{
					Splitter value = new Splitter
					{
						Dock = DockStyle.Left
					};
					Controls.Add(value);
					// The first panel created, for the last qualifying block, gets
					// analogBlockCount-1; with three panels and three analog blocks, the indices
					// are 2, 1, 0 in creation order and 0, 1, 2 in m_ADCBlocks.
					ADCSettingUC aDCSettingUC = new ADCSettingUC(analogBlockCount - addedPanelCount++ - 1, $"{czgSensorBlock.Name}:{czgSensorBlock.LzgName}", Term)
					{
						Dock = DockStyle.Left
					};
					Controls.Add(aDCSettingUC);
					m_ADCBlocks.Insert(0, aDCSettingUC);
				}
			}
		}

		private void InitializeConfig(Terminal terminal, CzgConfig2 config)
		{
			if (config == null)
			{
				return;
			}
			int panelIndex = 0;
			// Blocks are matched to panels by position, skipping sensor blocks without outputs
			// as InitializeForm does.
			foreach (CzgBlock2 block in config.BlockList)
			{
				// Extra qualifying blocks beyond the number of panels are skipped.
				if (block is CzgSensorBlock2 czgSensorBlock && czgSensorBlock.Outputs.Count > 0 && m_ADCBlocks.Count > panelIndex)
				{
					m_ADCBlocks[panelIndex++].Block = czgSensorBlock;
				}
			}
		}
		#endregion

		#region ISettingsSupport members...
		void ISettingsSupport.LoadSettings(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return;
			}
			XmlDocument xmlDocument = new XmlDocument();
			try
			{
				// The loaded document is only parsed, and no values are read from it.
				xmlDocument.Load(fileName);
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
				// The root element is written with no children, so this form stores no settings of
				// its own.
				XmlElement newChild = xmlDocument.CreateElement(RootTagName);
				xmlDocument.AppendChild(newChild);
				xmlDocument.Save(fileName);
			}
			catch (Exception e)
			{
				Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, e);
			}
		}
		#endregion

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADCSettingForm));
			this.SuspendLayout();
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ADCSettingForm";
			this.TabText = "ADC Coefficients";
			this.ResumeLayout(false);
		}
		#endregion

	}
}
