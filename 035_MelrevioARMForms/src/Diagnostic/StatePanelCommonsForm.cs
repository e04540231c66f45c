/*
 * Shows a terminal's diagnostic state in five collapsible list views: common status, other-device
 * faults, board controller faults, ADC channels and communication counters. Assigning a terminal,
 * or a configuration update, runs InitializeConfig. That fills each list with bit names and
 * subscribes this form to five periodic memory reads, tagged with client ids 1 to 5.
 * ISubscriber.Handle routes each read by id. Ids 1 and 2 parse and refresh at once; ids 3 to 5 are
 * held in DataBuffer until all three have arrived. The refresh methods write cells by row
 * position, so rows must keep the order InitializeConfig built. Column widths are loaded in the
 * constructor and saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.Diagnostic;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Memory;
using NLog;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARMForms.Diagnostic
{
	public class StatePanelCommonsForm : StatePanelCommonsBase, ITerminalSupport, ISubscriber, ISettingsSupport, IFontSupport
	{
		string m_FormSettingsFileName = String.Empty;
		Terminal _Term;
		private Font m_UserFont;
		private readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");
		/// <summary>
		/// Gathers read results for ids 3, 4 and 5; its default mask is None, so it starts empty
		/// again after each complete set.
		/// </summary>
		private readonly DataBuffer CommonData = new DataBuffer(CommonDataBufferType.None);

		/// <summary>
		/// Also assigns base.Font, so controls that inherit the font follow it.
		/// </summary>
		public Font UserFont
		{
			get
			{
				return m_UserFont;
			}
			set
			{
				m_UserFont = value;
				base.Font = value;
			}
		}

		public string FormSettingsFileName
		{
			get { return m_FormSettingsFileName; }
			set { m_FormSettingsFileName = value; }
		}

		public Terminal Term
		{
			get { return _Term; }
			// Only a change to a non-null terminal builds the lists and adds subscriptions;
			// assigning the same terminal again does not subscribe twice.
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

		public StatePanelCommonsForm(string settingsprofile)
		{
			InitializeComponent();

			CommonData.DataCompleteHandler += new EventHandler(CommonData_DataCompleteHandler);
			// The settings path is the profile folder plus SettingsFileName, and the same path is
			// used by the save on closing.
			FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
			((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

			TabText = Properties.Resources.StatePanelCommonsForm_StatePanelCommonsForm_General_status;
		}
		#region impl of ITerminalSupport

		/// <summary>
		/// ExplicitRemove drops this form's current reads before InitializeConfig adds new ones, so
		/// a configuration change does not leave duplicate subscriptions.
		/// </summary>
		void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
		{
			if (terminal != null)
			{
				terminal.MemoryReader.ExplicitRemove(this);
				InitializeConfig(terminal, newconfig as CZGConfig);
			}
		}

		#endregion

		/// <summary>
		/// Raised by DataBuffer once PSW, emulated-logic and emulated-IMOS data have all arrived.
		/// The three lists go to the terminal's diagnostics together, and then the common-status
		/// column is refreshed.
		/// </summary>
		void CommonData_DataCompleteHandler(object sender, EventArgs e)
		{
			var o = sender as DataBuffer;
			if (o != null)
			{
				_Term.TermDiagnostic.HandleCommonData(o.PSWData, o.EmulLogicData, o.EmulIMOSData);
				UpdateCommonData();
			}
		}

		#region private slotsOfTerm

		/// <summary>
		/// Does nothing when the terminal has no TermDiagnostic. Each list is cleared and refilled,
		/// so calling this again replaces rows rather than appending.
		/// </summary>
		void InitializeConfig(Terminal terminal, CZGConfig config)
		{
			if (terminal.TermDiagnostic != null)
			{
				string SignalOff = Melrevio.Common.Properties.Resources.Melrevio_ARM_RegSignalOff;
				const int LeftAbove = 20;

				listViewCommon.Items.Clear();
				foreach (DiagBitInfo s in terminal.TermDiagnostic.CommonDiag.Bits)
				{
					ListViewItem item = listViewCommon.Items.Add(s.Name);
					item.SubItems.Add(SignalOff);
				}
				if (listViewCommon.Items.Count > 0)
				{
					// The height covers the items plus two more row heights, and the panel is 20
					// px taller. For example, 5 rows of 17 px give 7 × 17 = 119, and the panel
					// gets 139.
					listViewCommon.Height = (listViewCommon.Items.Count + 2) * listViewCommon.GetItemRect(0).Height;
					collapsablePanelCommon.Height = listViewCommon.Height + LeftAbove;
				}

				// Rows here have only a name column. UpdateDiagnosticData later rebuilds these
				// rows from active bits only.
				listViewUControl.Items.Clear();
				foreach (DiagBitInfo s in terminal.TermDiagnostic.UControlDiag.Bits)
				{
					listViewUControl.Items.Add(s.Name);
				}
				if (listViewUControl.Items.Count > 0)
				{
					listViewUControl.Height = (listViewUControl.Items.Count + 2) * listViewUControl.GetItemRect(0).Height;
					collapsablePanelUControl.Height = listViewUControl.Height + LeftAbove;
				}

				listViewController.Items.Clear();
				foreach (DiagBitInfo s in terminal.TermDiagnostic.ControllerDiag.Bits)
				{
					listViewController.Items.Add(s.Name);
				}
				if (listViewController.Items.Count > 0)
				{
					listViewController.Height = (listViewController.Items.Count + 2) * listViewController.GetItemRect(0).Height;
					collapsablePanelController.Height = listViewController.Height + LeftAbove;
				}

				// ADC rows are flattened across all channels in channel order.
				// UpdateDiagnosticData writes states back by that same flattened index.
				listViewADC.Items.Clear();
				foreach (ADCDiag ch in terminal.TermDiagnostic.ADCDiag)
				{
					foreach (DiagBitInfo s in ch.Bits)
					{
						ListViewItem item = listViewADC.Items.Add(s.Name);
						item.SubItems.Add(SignalOff);
					}
				}
				if (listViewADC.Items.Count > 0)
				{
					listViewADC.Height = (listViewADC.Items.Count + 2) * listViewADC.GetItemRect(0).Height;
					collapsablePanelADC.Height = listViewADC.Height + LeftAbove;
				}

				listViewComm.Items.Clear();
				listViewComm.Groups.Clear();

				foreach (CommDiag commdiag in terminal.TermDiagnostic.CommDiags)
				{
					// Each link gets a group keyed and titled by its name. Its rows show the
					// current counter in the second column.
					ListViewGroup group = listViewComm.Groups.Add(commdiag.Name, commdiag.Name);
					foreach (DiagCommBitInfo s in commdiag.Bits)
					{
						ListViewItem item = listViewComm.Items.Add(s.Name);
						item.SubItems.Add(s.Counter.ToString());
						item.Group = group;
					}
				}
				if (listViewComm.Items.Count > 0)
				{
					// Adds 30 px per group on top of the row-based height.
					listViewComm.Height = (listViewComm.Items.Count + 2)*listViewComm.GetItemRect(0).Height + listViewComm.Groups.Count * 30;
					collapsablePanelComm.Height = listViewComm.Height + LeftAbove;
				}

				// Each read uses a memory map block only when CountBlocks exceeds its index, and
				// the reads share the terminal's measures period. A null block logs a warning and
				// returns, which skips every later subscription. A missing block 38, for example,
				// leaves the form with no reads at all.
				int measuresPeriod = terminal.TerminalMeasuresPeriod;
				if (terminal.MemMapManager.CountBlocks > 38)
				{
					LZGMemoryBlock block = terminal.MemMapManager[38];
					if(block == null)
					{
						Log.Warn(Properties.Resources.StatePanelCommonsForm_InitializeConfig_Error);
						return;
					}					
					terminal.MemoryReader.Add(new MemReaderInfo(block.Address, block.Size, measuresPeriod), this, 1);
				}
				if (terminal.MemMapManager.CountBlocks > 10)
				{
					LZGMemoryBlock block = terminal.MemMapManager[10];
					if (block == null)
					{
						Log.Warn(Properties.Resources.StatePanelCommonsForm_InitializeConfig_Error);
						return;
					}	
					terminal.MemoryReader.Add(new MemReaderInfo(block.Address, block.Size, measuresPeriod), this, 2);
				}
				if (terminal.MemMapManager.CountBlocks > 37)
				{
					// Id 3 reads the PSW area at the address and size held by the memory map
					// manager, not at a numbered block, and is gated on more than 37 blocks.
					terminal.MemoryReader.Add(
						new MemReaderInfo(terminal.MemMapManager.OPCServerPSWBlockAddress, terminal.MemMapManager.OPCServerPSWSize,
						                  measuresPeriod), this, 3);
				}
				if (terminal.MemMapManager.CountBlocks > 20)
				{
					LZGMemoryBlock block = terminal.MemMapManager[20];
					if (block == null)
					{
						Log.Warn(Properties.Resources.StatePanelCommonsForm_InitializeConfig_Error);
						return;
					}	
					terminal.MemoryReader.Add(
						new MemReaderInfo(block.Address, block.Size, measuresPeriod),
						this, 4);
				}
				if (terminal.MemMapManager.CountBlocks > 8)
				{
					LZGMemoryBlock block = terminal.MemMapManager[8];
					if (block == null)
					{
						Log.Warn(Properties.Resources.StatePanelCommonsForm_InitializeConfig_Error);
						return;
					}	
					terminal.MemoryReader.Add(
						new MemReaderInfo(block.Address, block.Size, measuresPeriod),
						this, 5);
				}
			}
		}

		/// <summary>
		/// The other-device and controller lists show only bits whose State is set; when none are
		/// set, a single "operable" row is shown instead. ADC rows keep their names, and only their
		/// state text changes.
		/// </summary>
		void UpdateDiagnosticData()
		{
			// Нарушение функционирования остальных устройств А3-УСО
			listViewUControl.Items.Clear();
			foreach (DiagBitInfo diagBitInfo in Term.TermDiagnostic.UControlDiag.Bits)
			{
				if (diagBitInfo.State)
				{
					listViewUControl.Items.Add(diagBitInfo.Name);
				}
			}
			if(listViewUControl.Items.Count == 0) listViewUControl.Items.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_DiagUControlOperable);

			listViewController.Items.Clear();
			// Нарушение функционирования контроллера плат
			foreach (DiagBitInfo diagBitInfo in Term.TermDiagnostic.ControllerDiag.Bits.Where(diagBitInfo => diagBitInfo.State))
			{
				listViewController.Items.Add(diagBitInfo.Name);
			}
			if (listViewController.Items.Count == 0) listViewController.Items.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_DiagControlerOperable);
			// Работа АЦП каналов
			int index = 0;
			// The flattened order must match the rows made in InitializeConfig, because each state
			// is written to Items[index].
			foreach (string state in Term.TermDiagnostic.ADCDiag.SelectMany(adcDiag => adcDiag.Bits, (adcDiag, diagBitInfo)
				=>
			     diagBitInfo.State ? Melrevio.Common.Properties.Resources.Melrevio_ARM_ADСState1 : Melrevio.Common.Properties.Resources.Melrevio_ARM_ADСState2)
				)
			{
				listViewADC.Items[index].SubItems[1].Text = state;
				index++;
			}
			// Heights are recomputed only for expanded panels, and each panel takes its preferred
			// height after the list is resized.
			if (!collapsablePanelController.Collapsed)
			{
				listViewController.Height = (listViewController.Items.Count + 2) * listViewController.GetItemRect(0).Height;
				collapsablePanelController.Height = collapsablePanelController.PreferredSize.Height;
			}
			if (!collapsablePanelUControl.Collapsed)
			{
				listViewUControl.Height = (listViewUControl.Items.Count + 2) * listViewUControl.GetItemRect(0).Height;
				collapsablePanelUControl.Height = collapsablePanelUControl.PreferredSize.Height;
			}
		}

		/// <summary>
		/// Counters are written by position in the same link-then-bit order used when the groups
		/// were built.
		/// </summary>
		void UpdateCommData()
		{
			int index;
			index = 0;
			foreach (
				string state in
					Term.TermDiagnostic.CommDiags.SelectMany(commDiag => commDiag.Bits, (commDiag, diagCommBitInfo) => diagCommBitInfo.Counter.ToString()))
			{
				listViewComm.Items[index].SubItems[1].Text = state;
				index++;
			}
		}

		/// <summary>
		/// Writes each bit's Description text into the state column, in the same row order as
		/// CommonDiag.Bits.
		/// </summary>
		void UpdateCommonData()
		{
			// статус автомата
			int index = 0;
			foreach (DiagBitInfo diagBitInfo in Term.TermDiagnostic.CommonDiag.Bits)
			{
				listViewCommon.Items[index].SubItems[1].Text = diagBitInfo.Description;
				index++;
			}
		}

		
		#endregion

		#region ISettingsSupport Members

		void ISettingsSupport.LoadSettings(string fileName)
		{
			// A missing file leaves the designer's column widths unchanged.
			if (File.Exists(fileName) == false) return;

			StatePanelCommonsSettings settings = LoadStatePanelCommonsSettings(fileName);
			listViewCommon.Columns[0].Width = settings.CommonsNameColWidthAttributeName;
			listViewCommon.Columns[1].Width = settings.CommonsValueColWidthAttributeName;
			listViewUControl.Columns[0].Width = settings.UControlNameColWidthAttributeName;
			listViewController.Columns[0].Width = settings.ControllerNameColWidthAttributeName;
			listViewComm.Columns[0].Width = settings.CommNameColWidthAttributeName;
			listViewComm.Columns[1].Width = settings.CommStateColWidthAttributeName;
			listViewADC.Columns[0].Width = settings.ADCNameColWidthAttributeName;
			listViewADC.Columns[1].Width = settings.ADCStateColWidthAttributeName;
		}

		void ISettingsSupport.SaveSettings(string fileName)
		{
			var formSettings = new StatePanelCommonsSettings
			                   	{
			                   		CommonsNameColWidthAttributeName = listViewCommon.Columns[0].Width,
			                   		CommonsValueColWidthAttributeName = listViewCommon.Columns[1].Width,
			                   		UControlNameColWidthAttributeName = listViewUControl.Columns[0].Width,
			                   		ControllerNameColWidthAttributeName = listViewController.Columns[0].Width,
			                   		CommNameColWidthAttributeName = listViewComm.Columns[0].Width,
			                   		CommStateColWidthAttributeName = listViewComm.Columns[1].Width,
			                   		ADCNameColWidthAttributeName = listViewADC.Columns[0].Width,
			                   		ADCStateColWidthAttributeName = listViewADC.Columns[1].Width,
			                   	};
			// A save failure is reported to the user through ShowError rather than thrown, so
			// closing the form still goes ahead.
			try
			{
				SaveStatePanelCommonsSettings(formSettings, fileName);
			}
			catch (Exception exception)
			{
				Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, exception);
			}
		}
		#endregion

		#region ISubscriber Members

		void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			// Reads are ignored while the terminal has no Config81. Ids 1 and 2 parse and refresh
			// immediately, while ids 3 to 5 only fill the buffer.
			CZGConfig config = _Term.Config81;
			if(config != null)
			{
				switch (clientid)
				{
					case 1:
						_Term.TermDiagnostic.HandleDiagnosticData(data);
						UpdateDiagnosticData();
						break;
					case 2:
						_Term.TermDiagnostic.HandleCommData(data);
						UpdateCommData();
						break;
					case 3:
						CommonData.SetData(data, CommonDataBufferType.PSW);
						break;
					case 4:
						CommonData.SetData(data, CommonDataBufferType.EmulLogic);
						break;
					case 5:
						CommonData.SetData(data, CommonDataBufferType.EmulIMOS);
						break;
				}
			}
		}

		void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{

		}

		#endregion

		/// <summary>
		/// Records which parts have arrived as flags. For example, PSW followed by EmulLogic gives
		/// 1 | 2 = 3, and EmulIMOS then makes 7 = All, which raises DataCompleteHandler. A part
		/// that repeats before the set is complete replaces the stored list and leaves the mask
		/// unchanged.
		/// </summary>
		class DataBuffer
		{
			public List<byte> EmulIMOSData;

			public List<byte> EmulLogicData;

			public List<byte> PSWData;

			public readonly CommonDataBufferType DefaultGetDataBufferType = CommonDataBufferType.None;

			public CommonDataBufferType GetDataBufferType = CommonDataBufferType.None;

			public event EventHandler DataCompleteHandler = null;

			public DataBuffer(CommonDataBufferType defaultGetDataBufferType)
			{
				DefaultGetDataBufferType = defaultGetDataBufferType;
			}

			public void SetData(List<byte> data, CommonDataBufferType type)
			{
				switch (type)
				{
					case CommonDataBufferType.PSW:
						GetDataBufferType |= CommonDataBufferType.PSW;
						PSWData = data;
						break;
					case CommonDataBufferType.EmulIMOS:
						GetDataBufferType |= CommonDataBufferType.EmulIMOS;
						EmulIMOSData =data;
						break;
					case CommonDataBufferType.EmulLogic:
						GetDataBufferType |= CommonDataBufferType.EmulLogic;
						EmulLogicData = data;
						break;
				}

				if (GetDataBufferType == CommonDataBufferType.All)
				{
					// The event is raised before the mask is reset, so handlers read the three
					// lists while they are still set. The lists themselves are not cleared.
					OnDataComplete(EventArgs.Empty);
					GetDataBufferType = DefaultGetDataBufferType;
				}
			}

			private void OnDataComplete(EventArgs e)
			{
				// The handler is copied to a local first, so the null check and the call use the
				// same delegate.
				var handler = DataCompleteHandler;
				if(handler != null)
					handler(this, e);
			}
		}

		/// <summary>
		/// All is the union PSW | EmulLogic | EmulIMOS, the mask at which SetData reports
		/// completion.
		/// </summary>
		[Flags]
		private enum CommonDataBufferType
		{
			None = 0,
			PSW = 1,
			EmulLogic = 2,
			EmulIMOS = 4,
			All = 7
		}

		/// <summary>
		/// Saves column widths to the path that the constructor loaded them from.
		/// </summary>
		void StatePanelCommonsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
		}

		#region Component Designer generated code

		private IContainer components = null;

		private CollapsablePanel collapsablePanelCommon;
		private CollapsablePanel collapsablePanelUControl;
		private CollapsablePanel collapsablePanelController;
		private CollapsablePanel collapsablePanelComm;
		private CollapsablePanel collapsablePanelADC;
		private ListView listViewUControl;
		private ListView listViewCommon;
		private ColumnHeader columnHeaderCommonName;
		private ColumnHeader columnHeaderUControlName;
		private ListView listViewController;
		private ColumnHeader columnHeaderControllerName;
		private ListView listViewComm;
		private ColumnHeader columnHeaderCommName;
		private ListView listViewADC;
		private ColumnHeader columnHeaderADCName;
		private ColumnHeader columnHeaderCommValue;
		private ColumnHeader columnHeaderCommonState;
		private ColumnHeader columnHeaderADCState;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. It sets Name to RootTagName, allows docking on every side and as a
		/// document, and hooks the FormClosing save.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(StatePanelCommonsForm));
			collapsablePanelADC = new CollapsablePanel();
			listViewADC = new ListView();
			columnHeaderADCName = new ColumnHeader();
			columnHeaderADCState = new ColumnHeader();
			collapsablePanelComm = new CollapsablePanel();
			listViewComm = new ListView();
			columnHeaderCommName = new ColumnHeader();
			columnHeaderCommValue = new ColumnHeader();
			collapsablePanelCommon = new CollapsablePanel();
			listViewCommon = new ListView();
			columnHeaderCommonName = new ColumnHeader();
			columnHeaderCommonState = new ColumnHeader();
			collapsablePanelUControl = new CollapsablePanel();
			listViewUControl = new ListView();
			columnHeaderUControlName = new ColumnHeader();
			collapsablePanelController = new CollapsablePanel();
			listViewController = new ListView();
			columnHeaderControllerName = new ColumnHeader();
			collapsablePanelADC.SuspendLayout();
			collapsablePanelComm.SuspendLayout();
			collapsablePanelCommon.SuspendLayout();
			collapsablePanelUControl.SuspendLayout();
			collapsablePanelController.SuspendLayout();
			SuspendLayout();
			// 
			// collapsablePanelADC
			// 
			resources.ApplyResources(collapsablePanelADC, "collapsablePanelADC");
			collapsablePanelADC.CollapsableHeight = 143;
			collapsablePanelADC.Collapsed = false;
			collapsablePanelADC.Controls.Add(listViewADC);
			collapsablePanelADC.Name = "collapsablePanelADC";
			// 
			// listViewADC
			// 
			resources.ApplyResources(listViewADC, "listViewADC");
			listViewADC.Columns.AddRange(new[] { columnHeaderADCName, columnHeaderADCState });
			listViewADC.FullRowSelect = true;
			listViewADC.GridLines = true;
			listViewADC.Name = "listViewADC";
			listViewADC.UseCompatibleStateImageBehavior = false;
			listViewADC.View = View.Details;
			// 
			// columnHeaderADCName
			// 
			resources.ApplyResources(columnHeaderADCName, "columnHeaderADCName");
			// 
			// columnHeaderADCState
			// 
			resources.ApplyResources(columnHeaderADCState, "columnHeaderADCState");
			// 
			// collapsablePanelComm
			// 
			resources.ApplyResources(collapsablePanelComm, "collapsablePanelComm");
			collapsablePanelComm.CollapsableHeight = 168;
			collapsablePanelComm.Collapsed = false;
			collapsablePanelComm.Controls.Add(listViewComm);
			collapsablePanelComm.Name = "collapsablePanelComm";
			// 
			// listViewComm
			// 
			resources.ApplyResources(listViewComm, "listViewComm");
			listViewComm.Columns.AddRange(new[] { columnHeaderCommName, columnHeaderCommValue });
			listViewComm.FullRowSelect = true;
			listViewComm.GridLines = true;
			listViewComm.Name = "listViewComm";
			listViewComm.UseCompatibleStateImageBehavior = false;
			listViewComm.View = View.Details;
			// 
			// columnHeaderCommName
			// 
			resources.ApplyResources(columnHeaderCommName, "columnHeaderCommName");
			// 
			// columnHeaderCommValue
			// 
			resources.ApplyResources(columnHeaderCommValue, "columnHeaderCommValue");
			// 
			// collapsablePanelCommon
			// 
			resources.ApplyResources(collapsablePanelCommon, "collapsablePanelCommon");
			collapsablePanelCommon.CollapsableHeight = 107;
			collapsablePanelCommon.Collapsed = false;
			collapsablePanelCommon.Controls.Add(listViewCommon);
			collapsablePanelCommon.Name = "collapsablePanelCommon";
			// 
			// listViewCommon
			// 
			resources.ApplyResources(listViewCommon, "listViewCommon");
			listViewCommon.Columns.AddRange(new[] { columnHeaderCommonName, columnHeaderCommonState });
			listViewCommon.FullRowSelect = true;
			listViewCommon.GridLines = true;
			listViewCommon.Name = "listViewCommon";
			listViewCommon.UseCompatibleStateImageBehavior = false;
			listViewCommon.View = View.Details;
			// 
			// columnHeaderCommonName
			// 
			resources.ApplyResources(columnHeaderCommonName, "columnHeaderCommonName");
			// 
			// columnHeaderCommonState
			// 
			resources.ApplyResources(columnHeaderCommonState, "columnHeaderCommonState");
			// 
			// collapsablePanelUControl
			// 
			resources.ApplyResources(collapsablePanelUControl, "collapsablePanelUControl");
			collapsablePanelUControl.CollapsableHeight = 102;
			collapsablePanelUControl.Collapsed = false;
			collapsablePanelUControl.Controls.Add(listViewUControl);
			collapsablePanelUControl.Name = "collapsablePanelUControl";
			// 
			// listViewUControl
			// 
			resources.ApplyResources(listViewUControl, "listViewUControl");
			listViewUControl.Columns.AddRange(new[] { columnHeaderUControlName });
			listViewUControl.FullRowSelect = true;
			listViewUControl.GridLines = true;
			listViewUControl.Name = "listViewUControl";
			listViewUControl.UseCompatibleStateImageBehavior = false;
			listViewUControl.View = View.Details;
			// 
			// columnHeaderUControlName
			// 
			resources.ApplyResources(columnHeaderUControlName, "columnHeaderUControlName");
			// 
			// collapsablePanelController
			// 
			resources.ApplyResources(collapsablePanelController, "collapsablePanelController");
			collapsablePanelController.CollapsableHeight = 89;
			collapsablePanelController.Collapsed = false;
			collapsablePanelController.Controls.Add(listViewController);
			collapsablePanelController.Name = "collapsablePanelController";
			// 
			// listViewController
			// 
			resources.ApplyResources(listViewController, "listViewController");
			listViewController.Columns.AddRange(new[] { columnHeaderControllerName });
			listViewController.FullRowSelect = true;
			listViewController.GridLines = true;
			listViewController.Name = "listViewController";
			listViewController.UseCompatibleStateImageBehavior = false;
			listViewController.View = View.Details;
			// 
			// columnHeaderControllerName
			// 
			resources.ApplyResources(columnHeaderControllerName, "columnHeaderControllerName");
			// 
			// StatePanelCommonsForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(collapsablePanelADC);
			Controls.Add(collapsablePanelComm);
			Controls.Add(collapsablePanelController);
			Controls.Add(collapsablePanelUControl);
			Controls.Add(collapsablePanelCommon);
			DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
			Name = RootTagName;
			FormClosing += new FormClosingEventHandler(StatePanelCommonsForm_FormClosing);
			collapsablePanelADC.ResumeLayout(false);
			collapsablePanelComm.ResumeLayout(false);
			collapsablePanelCommon.ResumeLayout(false);
			collapsablePanelUControl.ResumeLayout(false);
			collapsablePanelController.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
