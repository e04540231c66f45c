/*
 * Hosts a docking panel with a protect-measures document and a hideable graph pane, and feeds both
 * from the terminal's memory reader. When the measures pane reports a new protect, the handler
 * drops the old read subscriptions and registers new ones: the vector area split into packets, the
 * output-relay words covering the protect's bits, and the protect counters. Handle reassembles the
 * vector packets into one buffer and forwards it only once every packet has arrived; relay and
 * counter data go straight through. The graph pane's dock state, dock share and auto-hide share
 * are read from an XML file before the panes are built, and written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.Forms;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using WeifenLuo.WinFormsUI.Docking;
using System.Xml;
using Melrevio.Common.Properties;
using System.IO;
using Melrevio.UUtils;
using static Melrevio.Common.Types;
using Melrevio.ARM.Classes;

namespace Melrevio.ARM
{
	public sealed partial class ProtectsForm : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
	{
		#region Поля

		/// <summary>
		/// Имя файла с настройками формы.
		/// </summary>
		private const string SettingsFileName = "ProtectsForm.xml";
		/// <summary>
		/// Имя корневого тега в файле с сохраненными настройками формы.
		/// </summary>
		private const string RootTagName = "ProtectsForm";

		/// <summary>
		/// Attribute names on the settings root element: the graph pane's dock state, its share of
		/// that dock side, and its auto-hide share.
		/// </summary>
		private const string GraphFormStateAttributeName = "GraphFormState";
		private const string PortionAttributeName = "Portion";
		private const string AHPortionAttributeName = "AHPortion";
		/// <summary>
		/// ID клиента для интегральных счетчиков защит
		/// </summary>
		private const int IntegralProtectCountersID = 1;

		/// <summary>
		/// m_Adresses, m_GetFlag and m_PacketSizes are parallel by packet index: the start address
		/// of each vector read, whether that packet has arrived in the current cycle, and its size.
		/// </summary>
		private readonly List<int> m_Adresses = new List<int>();
		private readonly List<bool> m_GetFlag = new List<bool>(); 
		/// <summary>
		/// Assembled vector area. Its length is the sum of m_PacketSizes, and it is reallocated on
		/// each protect change.
		/// </summary>
		private byte[] m_VectorData;
		/// <summary>
		/// Defaults used when there is no settings file or it lacks these attributes.
		/// </summary>
		private double GraphFormAHPortion = 0.25;
		private DockState GraphFormState = DockState.DockBottom;
		private List<int> m_PacketSizes = new List<int>();

		/// <summary>
		/// Graph pane. It is created once and only hidden on close until this form itself closes.
		/// </summary>
		private ProtectGraphForm protectGraphForm;
		private ProtectMeasuresForm protectMeasuresForm;
		private Terminal _Term;

		private string m_FormSettingsFileName = string.Empty;
		private Font m_UserFont;
		#endregion Поля

		#region Свойства

		/// <summary>
		/// Текущая защита.
		/// </summary>
		public CZGProtect CurrentProtect { get; set; }
		/// <summary>
		/// Setting the font also applies it to this form and pushes it to each child pane that
		/// exists.
		/// </summary>
		public Font UserFont
		{
			get { return m_UserFont; }
			set
			{
				m_UserFont = value;
				Font = value;
				if (protectGraphForm != null)
					((IFontSupport)protectGraphForm).UserFont = value;
				if (protectMeasuresForm != null)
					((IFontSupport)protectMeasuresForm).UserFont = value;
			}
		}
		public string FormSettingsFileName
		{
			get { return m_FormSettingsFileName; }
			set { m_FormSettingsFileName = value; }
		}
		/// <summary>
		/// The config is pushed to the measures pane only when a different, non-null terminal is
		/// set. Assigning the same terminal again does nothing.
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

		#endregion Свойства


		/// <summary>
		/// InitializeComponent must run first because LoadSettings writes dock portions into
		/// dockPanel. LoadSettings must run before InitializeForm, which reads the loaded dock
		/// state and auto-hide share.
		/// </summary>
		public ProtectsForm(string settingsprofile)
		{
			InitializeComponent();
			FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
			((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
			InitializeForm();
			TabText = Text;
		}

		private void InitializeForm()
		{
			// Term is whatever was set before this call. Later terminal changes reach the pane
			// through InitializeConfig.
			protectMeasuresForm = new ProtectMeasuresForm(Path.GetDirectoryName(FormSettingsFileName)) { Terminal = Term };
			protectMeasuresForm.ProtectChangeHandler += protectMeasuresForm_ProtectChangeHandler;
			protectMeasuresForm.Show(dockPanel, DockState.Document);

			protectGraphForm = new ProtectGraphForm();

			// A saved Hidden or Unknown state leaves the graph pane unshown. Its DockState then
			// stays Unknown until the menu item docks it at the bottom.
			if (GraphFormState != DockState.Hidden && GraphFormState != DockState.Unknown)
			{
				protectGraphForm.Show(dockPanel, GraphFormState);	
			}
			
			protectGraphForm.AutoHidePortion = GraphFormAHPortion;
			protectGraphForm.HideOnClose = true; // Чтобы форма не удалялась при закрытии, а только скрывалась.
		}

		/// <summary>
		/// Old subscriptions must be removed before m_PacketSizes and m_Adresses are overwritten,
		/// because the removal loop builds its keys from those lists.
		/// </summary>
		private void protectMeasuresForm_ProtectChangeHandler(object sender, ProtectMeasuresForm.ProtectChangeEventArgs e)
		{
			var outputreley = Term.MemMapManager[Item.OutputRelay];
			var vectordata = Term.MemMapManager[Item.Vectors];
			var portprotectcounters = Term.MemMapManager[Item.PortProtectCounters];
			var timeMeasurePeriod = Properties.Settings.Default.MeasurePeriod;
			if (e.OldExist)
			{
				for (int i = 0; i < m_Adresses.Count; i++)
				{
					Term.MemoryReader.Remove(new MemReaderInfo(m_Adresses[i], m_PacketSizes[i], timeMeasurePeriod, null), 
						this, e.VectClientID + i);
				}
				// Relay bits are packed 16 per word. For bits 20 to 40, the read starts 1 word
				// past the relay address and covers 40/16 - 20/16 + 1 = 2 words.
				Term.MemoryReader.Remove(
					new MemReaderInfo(
						outputreley.Address + e.OldMinBitOut / 16,
						e.OldMaxBitOut / 16 - e.OldMinBitOut / 16 + 1,
						timeMeasurePeriod, null), this, e.OutsClientID);
				if (portprotectcounters != null)
				{
					Term.MemoryReader.Remove(new MemReaderInfo(portprotectcounters.Address, portprotectcounters.Size,
						timeMeasurePeriod, null), this, IntegralProtectCountersID);
				}
			}

			if (e.NewCZGProtect != null)
			{
				// Each size is used whole for the byte buffer but halved for the read length and
				// the address step. For sizes 100 and 60, the buffer holds 160 bytes, and reads of
				// 50 and 30 start at the vector address and 50 words past it.
				m_PacketSizes = CommFunc.GetVectorModBusReadSizes(Term.Config81);

                int sum = 0;
                m_GetFlag.Clear();
                foreach (int t in m_PacketSizes)
				{
					sum += t;
					m_GetFlag.Add(false);
				}
				m_VectorData = new byte[sum];

				m_Adresses.Clear();
				int currentadr = vectordata.Address;
                for (int i = 0; i < m_PacketSizes.Count; i++)
				{
					m_Adresses.Add(currentadr);
					// Each packet gets its own client ID, counting up from e.VectClientID. Handle
					// uses these IDs to tell vector packets from relay and counter data.
					Term.MemoryReader.Add(new MemReaderInfo(currentadr, m_PacketSizes[i]/2, timeMeasurePeriod, null), this, e.VectClientID + i);
					currentadr += m_PacketSizes[i]/2;
				}
				Term.MemoryReader.Add(new MemReaderInfo(outputreley.Address + e.NewMinBitOut / 16,
					e.NewMaxBitOut / 16 - e.NewMinBitOut / 16 + 1,
					timeMeasurePeriod, null), this, e.OutsClientID);
				if (portprotectcounters != null)
				{
					Term.MemoryReader.Add(new MemReaderInfo(portprotectcounters.Address, portprotectcounters.Size, 
                        timeMeasurePeriod, null), this, IntegralProtectCountersID);
				}
			}
			// When the new protect is null, only the removals above run, so no reads stay
			// registered and the graph pane gets a null protect.
			CurrentProtect = e.NewCZGProtect;
			if (protectGraphForm != null)
			{
				protectGraphForm.CZGConfig = Term.Config81;
				protectGraphForm.CZGProtect = e.NewCZGProtect;
			}
		}

		/// <summary>
		/// A missing file keeps the defaults. A bad value throws into the catch, which shows an
		/// error; fields read before it keep their new values.
		/// </summary>
		void ISettingsSupport.LoadSettings(string fileName)
		{
			var doc = new XmlDocument();

			if (!(File.Exists(fileName)))
			{
				return;
			}
			try
			{
				doc.Load(fileName);
				XmlElement elem = doc.DocumentElement;
				if (elem != null)
				{
					if (elem.Attributes[GraphFormStateAttributeName] != null)
						GraphFormState = (DockState)Enum.Parse(typeof(DockState), elem.Attributes[GraphFormStateAttributeName].Value);
					if (GraphFormState == DockState.Unknown)
						GraphFormState = DockState.DockBottom;
					if (elem.Attributes[PortionAttributeName] != null)
					{
						var portion = Convert.ToDouble(elem.Attributes[PortionAttributeName].Value);
                        // The share is applied only when strictly between 0 and 1, and only to the
                        // side the graph pane docks on. Floating, document and hidden states
                        // ignore it.
                        if (portion > 0 && portion < 1)
						{
						    if (GraphFormState == DockState.DockLeft || GraphFormState == DockState.DockLeftAutoHide)
						        dockPanel.DockLeftPortion = portion;
						    else if (GraphFormState == DockState.DockRight || GraphFormState == DockState.DockRightAutoHide)
						        dockPanel.DockRightPortion = portion;
						    else if (GraphFormState == DockState.DockTop || GraphFormState == DockState.DockTopAutoHide)
						        dockPanel.DockTopPortion = portion;
						    else if (GraphFormState == DockState.DockBottom || GraphFormState == DockState.DockBottomAutoHide)
						        dockPanel.DockBottomPortion = portion;
						}
                        
					}
					if (elem.Attributes[AHPortionAttributeName] != null)
					{
						 // The auto-hide share is taken as stored, with no range check. Load and
						 // save both use the current culture's number format.
						 GraphFormAHPortion= Convert.ToDouble(elem.Attributes[AHPortionAttributeName].Value);
					}
				}
			}
			catch (System.Exception ex)
			{
				Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
			}
		}

		void ISettingsSupport.SaveSettings(string fileName)
		{
			var doc = new XmlDocument();
			try
			{
				doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
				XmlElement elem = doc.CreateElement(RootTagName);
				XmlAttribute att = doc.CreateAttribute(GraphFormStateAttributeName);
				// The state attribute is written only when the graph pane exists; otherwise
				// loading keeps the DockBottom default.
				if (protectGraphForm != null)
				{
					att.Value = protectGraphForm.DockState.ToString();
				    elem.Attributes.Append(att);
				}
				
				att = doc.CreateAttribute(PortionAttributeName);
				if (protectGraphForm != null)
				{
				    // Only the share of the side the pane sits on is saved. For other states the
				    // value stays empty, and 0.25 is written instead.
				    switch (protectGraphForm.DockState)
				    {
				        case DockState.DockBottom:
				        case DockState.DockBottomAutoHide:
				            att.Value = dockPanel.DockBottomPortion.ToString();
				            break;
				        case DockState.DockRight:
				        case DockState.DockRightAutoHide:
				            att.Value = dockPanel.DockRightPortion.ToString();
				            break;
				        case DockState.DockTop:
				        case DockState.DockTopAutoHide:
				            att.Value = dockPanel.DockTopPortion.ToString();
				            break;
				        case DockState.DockLeft:
				        case DockState.DockLeftAutoHide:
				            att.Value = dockPanel.DockLeftPortion.ToString();
				            break;
				    }
				}
				if (att.Value == string.Empty)
					att.Value = 0.25.ToString();
				elem.Attributes.Append(att);

				att = doc.CreateAttribute(AHPortionAttributeName);
				if (protectGraphForm != null)
                    att.Value = protectGraphForm.AutoHidePortion.ToString();
				// The auto-hide attribute is appended even when there is no graph pane, in that
				// case with an empty value.
				elem.Attributes.Append(att);

				doc.AppendChild(elem);
				doc.Save(fileName);
			}
			catch (System.Exception ex)
			{
				Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
			}
		}

		/// <summary>
		/// Each vector packet starts with a 4-byte address that identifies which packet arrived.
		/// The remaining bytes are copied into m_VectorData at that packet's offset from
		/// CommFunc.GetPacketIndex. If no address matches, n stays 0 and no flag is set.
		/// </summary>
		void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			var config = Term.Config81;

			var curradress = 0;
			var flagreceivecompleted = true;
			if (clientid >= ProtectMeasuresForm.VectClientID)
			{
				curradress = Utils.ByteArrayToInt(data, 0);
				int n = 0;
				for (int i = 0; i < m_Adresses.Count; i++)
				{
					if (m_Adresses[i] == curradress)
					{
						n = i;
						m_GetFlag[i] = true;
						break;
					}
				}
			    n = CommFunc.GetPacketIndex(m_PacketSizes, n);
			    for (int i = 4; i < data.Count; i++)
				{
					m_VectorData[n + i - 4] = data[i];
				}
				// True only when every packet of the current cycle has arrived.
				flagreceivecompleted = m_GetFlag.Aggregate(true, (current, t) => current && t);
			}
			// The copy above happens even without a config; only the forwarding below is skipped.
			if (config == null) return;
			if (flagreceivecompleted && clientid >= ProtectMeasuresForm.VectClientID)
			{
				// Flags are reset so that the next full cycle is detected anew. The forwarded
				// block is the last packet's address followed by the whole vector buffer.
				for (int i = 0; i < m_GetFlag.Count; i++)
				{
					m_GetFlag[i] = false;
				}
				var data1 = new List<byte>();
				data1.AddRange(Utils.ToByteArray(curradress));
				data1.AddRange(m_VectorData);
				if (protectMeasuresForm != null) 
					protectMeasuresForm.HandleData(ProtectMeasuresForm.VectClientID, data1);
				if (protectGraphForm != null) protectGraphForm.Handle(data1);
			}
			else if (clientid == ProtectMeasuresForm.OutsClientID)
			{
				if (protectMeasuresForm != null)
					protectMeasuresForm.HandleData(clientid, data);
			}
			else if (clientid == IntegralProtectCountersID)
			{
				if (protectGraphForm != null)
					protectGraphForm.HandleProtectCounters(data);
			}
		}

		/// <summary>
		/// Read errors are ignored.
		/// </summary>
		void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			
		}

		/// <summary>
		/// Settings are saved before the panes close, while the graph pane's dock state is still
		/// readable. HideOnClose is cleared so that Close really closes the pane instead of hiding
		/// it.
		/// </summary>
		private void ProtectsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
			if (protectGraphForm != null)
			{
				protectGraphForm.HideOnClose = false;
				protectGraphForm.Close();
			}	
			if (protectMeasuresForm != null)
				protectMeasuresForm.Close();
		}

		void ITerminalSupport.UpdateConfig(Terminal terminal, Melrevio.CZGLib.CZG.CzgConfigBase newconfig)
		{
			// The as cast turns a config of any other type into null.
			InitializeConfig(terminal, newconfig as CZGConfig);
		}

		private void InitializeConfig(Terminal terminal, CZGConfig config)
		{
			if (protectMeasuresForm != null)
			{
				protectMeasuresForm.Terminal = terminal;
				protectMeasuresForm.czgConfig = config;
			}
		}

		/// <summary>
		/// Opening is cancelled when the measures pane disallows it. The check mark mirrors whether
		/// the graph pane is currently shown.
		/// </summary>
		private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (protectMeasuresForm != null && !protectMeasuresForm.CanOpenContext)
				e.Cancel = true;
			toolStripMenuItemGraphForm.Checked = 
				protectGraphForm.DockState != DockState.Hidden && protectGraphForm.DockState != DockState.Unknown;
		}

		private void toolStripMenuItemGraphForm_Click(object sender, EventArgs e)
		{
			// A hidden pane returns to its previous place with Show(). An Unknown state means the
			// pane was never docked, so it is docked at the bottom.
			if (protectGraphForm.DockState == DockState.Hidden)
			{
				protectGraphForm.Show();
			}
			else if (protectGraphForm.DockState == DockState.Unknown)
			{
				protectGraphForm.Show(dockPanel, DockState.DockBottom);
			}
			else
			{
				protectGraphForm.Hide();
			}
		}

	}
}
