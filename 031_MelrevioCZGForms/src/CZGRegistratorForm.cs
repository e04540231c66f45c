/*
 * Edits registration settings for the events of the selected registrator group: a tree on the left
 * lists the groups, and a grid on the right has one row per event. Column 0 holds event titles. It
 * is followed by an enable/registration column pair for each enabled interface when InterfEnabled
 * is true, then an aggregate pair, and optionally a display column. Header rows sit above the data
 * rows, and their count depends on InterfEnabled. Data-cell values are never stored in the grid:
 * CellFormatting and CellPainting read the model and draw marks for tri-state values 0, 1 and 2.
 * Clicks, Space and the context menu wrap changes in CzgCommand objects run through
 * ExecuteCommand, while configuration events either rebuild the view or retitle single rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.TransactionService;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
	/// <summary>
	/// Grid layout is shared by every handler. A data column c maps to interface (c - 1) / 2, and
	/// (c - 1) % 2 == 0 marks an enable column; a data row r maps to event r -
	/// FirstRegistrationDataRowIndex of GetDiplayRegEvents.
	/// </summary>
	public class CZGRegistratorForm : CzgDocumentViewBase
	{
		/// <summary>
		/// The title column is 0 and data columns start at 1. Handlers compare against these
		/// constants rather than against literal indices.
		/// </summary>
		protected const int RegistrationEventNameColumnIndex = 0;
		protected const int FirstRegistrationDataColumnIndex = 1;

		/// <summary>
		/// Explicit cast of the base configuration; it throws InvalidCastException if the
		/// configuration is not a CZGConfig. Event wiring and IsExistEnabledInterfaces go through
		/// it.
		/// </summary>
		private CZGConfig _czgConfig
		{
			get { return (CZGConfig) CZGConfig; }
		}

		/// <summary>
		/// Compares the configuration version with a string literal. Together with
		/// HasHorizontalDisplay, this decides whether the extra display column exists, whether its
		/// header is drawn and whether the header row is sized for its caption.
		/// </summary>
		protected bool RegMaskLCDEnabled
		{
			get { return CZGConfig.CzgVersion >= "4.5.0.4"; }
		}

		/// <summary>
		/// When true, the grid gets an interface-name row and a column pair per enabled interface;
		/// when false, only the aggregate columns remain. All row-index properties below switch on
		/// this flag.
		/// </summary>
		protected bool InterfEnabled
		{
			get { return CZGConfig.CzgVersion < "4.5.0.2"; }
		}

		/// <summary>
		/// Returns true only for a CzgConfig2 whose indication block exists, has a display and has
		/// a scheme wider than it is tall. For example, width 128 and height 64 gives true, while
		/// 64 by 64 gives false.
		/// </summary>
		protected bool HasHorizontalDisplay
		{
			get
			{
				CzgConfig2 czgConfig = CZGConfig as CzgConfig2;

				if (czgConfig == null)
					return false;

				return czgConfig.BlockList.IndicationBlock != null && czgConfig.BlockList.IndicationBlock.HasDisplay &&
				       czgConfig.BlockList.IndicationBlock.LzgBlock.SchemeWidth >
				       czgConfig.BlockList.IndicationBlock.LzgBlock.SchemeHeight;
			}
		}

		/// <summary>
		/// With interfaces shown, the rows are: 0 for interface names, 1 for the
		/// enable/registration headers, and data from row 2. Without interfaces there is no name
		/// row (-1), the header is row 0 and data starts at row 1.
		/// </summary>
		protected int InterfaceNameRowIndex
		{
			get { return InterfEnabled ? 0 : -1; }
		}

		protected int RegistrationStateHeaderRowIndex
		{
			get { return InterfEnabled ? 1 : 0; }
		}

		protected int FirstRegistrationDataRowIndex
		{
			get { return InterfEnabled ? 2 : 1; }
		}

		/// <summary>
		/// ChangeRegistratorBit returns without changing anything when this is false. Derived views
		/// may override it.
		/// </summary>
		protected virtual bool IsExistEnabledInterfaces
		{
			get { return _czgConfig.InterfaceList.EnabledInterfaces.Any(); }
		}

		/// <summary>
		/// CellFormatting applies this to cells whose state differs from the stored one. A
		/// read-only or disabled cell overrides it with the read-only colour.
		/// </summary>
		protected static readonly Color ChangedCellBackColor = Color.LightPink;

		private readonly string RegistrationEnableColumnCaption = Properties.Resources.CZGRegistratorForm_RegistrationEnableColumnCaption_Разрешение;
		private readonly string RegistrationColumnCaption = Properties.Resources.CZGRegistratorForm_RegistrationColumnCaption_Регистрация;

		private readonly string ShowOnDisplayColumnCaption = Properties.Resources.RegistratorView2_ShowOnDisplayColumn;

		/// <summary>
		/// The value 3 matches the layout without interface columns: title, enable, registration,
		/// display. The field is not readonly, so a derived view can move it.
		/// </summary>
		protected int ShowOnDisplayColumnIndex = 3;

		/// <summary>
		/// Drawn centred by MarkCell for event state 1; bmpThirdState is drawn by
		/// MarkThirdStateCell for the mixed state 2.
		/// </summary>
		private readonly Bitmap bmpGalka;
		private readonly Bitmap bmpThirdState;
		/// <summary>
		/// Set in OnInitalizing from the configuration's components. Most helpers below dereference
		/// it without a null check, so they rely on initialization having found the component.
		/// </summary>
		protected CZGInterfaceList _interfaceList;

		private IContainer components = null;
		private SplitContainer splitContainer1;
		private ToolStrip toolStrip;
		private ToolStrip toolStrip2;
		private ToolStripLabel toolStripLabel1;
		private ToolStripLabel toolStripLabel2;
		protected DataGridView dtGrdVwRegistratorGroupEvents;
		protected ToolStripMenuItem tlStrpMnuItmSetAll;
		protected ToolStripMenuItem tlStrpMnuItmClearAll;
		protected ContextMenuStrip contextMenu;
		protected TreeView trVwRegistratorGroup;

		/// <summary>
		/// The getter has a side effect: if nothing is selected but nodes exist, it selects the
		/// first node. AfterSelect is detached meanwhile because the handler calls
		/// UpdateSelectedRegistratorGroupView, which reads this property again. It returns null
		/// only when the tree is empty, and it casts the node Tag set in
		/// InitializeEnabledRegistratorGroups.
		/// </summary>
		protected GroupsOfRegistratorGroups SelectedRegistratorGroup
		{
			get
			{
				if (trVwRegistratorGroup.SelectedNode == null && trVwRegistratorGroup.Nodes.Count > 0)
				{
					trVwRegistratorGroup.AfterSelect -= trVwRegistratorGroup_AfterSelect;
					trVwRegistratorGroup.SelectedNode = trVwRegistratorGroup.Nodes[0];
					trVwRegistratorGroup.AfterSelect += trVwRegistratorGroup_AfterSelect;
				}

				return (GroupsOfRegistratorGroups)trVwRegistratorGroup.SelectedNode?.Tag;
			}
		}

		/// <summary>
		/// Magenta pixels of both mark bitmaps become transparent, so only the mark is drawn over
		/// the cell background. Double buffering the grid limits flicker, since every visible cell
		/// is custom painted.
		/// </summary>
		public CZGRegistratorForm()
		{
			InitializeComponent();

			bmpGalka = Properties.Resources.Galka;
			bmpGalka.MakeTransparent(Color.Magenta);

			bmpThirdState = Properties.Resources.ThirdStateMark;
			bmpThirdState.MakeTransparent(Color.Magenta);

			Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVwRegistratorGroupEvents, true);
		}

		/// <summary>
		/// The interface list must be fetched before the column count is computed, and the tree is
		/// filled before any view update reads SelectedRegistratorGroup.
		/// </summary>
		protected override void OnInitalizing()
		{
			base.OnInitalizing();

			_interfaceList = CZGConfig.GetComponent<CZGInterfaceList>();
			InitializeEnabledRegistratorGroups(CZGConfig);

			// Example: with InterfEnabled, three enabled interfaces and the display column, the
			// count is 1 + 6 + 2 + 1 = 10. With no interface columns and no display it is 1 + 0 +
			// 2 + 0 = 3. If the list is null, the column count is left unchanged.
			if (_interfaceList != null)
				dtGrdVwRegistratorGroupEvents.ColumnCount =
					1 + 2 * (InterfEnabled ? _interfaceList.EnabledInterfaces.Count : 0) + 2 + (RegMaskLCDEnabled && HasHorizontalDisplay ? 1 : 0);

			// Column 0 is skipped because CurrentRegGroupEventsNameWidth sizes it from the titles.
			var collumnWidth = DpiScale.GetScaledSize(18);

            for (int i = 1; i < dtGrdVwRegistratorGroupEvents.ColumnCount; i++)
			{
				dtGrdVwRegistratorGroupEvents.Columns[i].Width = collumnWidth;
			}

			dtGrdVwRegistratorGroupEvents.RowCount = 2;//первая строка - названия/состояния интерфейсов, вторая - состояния регистрации

			// This is the header row index. Freezing a DataGridView row also freezes every row
			// above it, so the name row stays in view as well.
			dtGrdVwRegistratorGroupEvents.Rows[InterfEnabled ? 1 : 0].Frozen = true;
			// Keeps the titles visible while scrolling horizontally.
			// dtGrdVwRegistratorGroupEvents_Resize later switches this off when the grid is too
			// narrow.
			dtGrdVwRegistratorGroupEvents.Columns[0].Frozen = true;

			if (InterfEnabled)
				dtGrdVwRegistratorGroupEvents.Rows[InterfaceNameRowIndex].DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;

			// Header cells and titles share the read-only colour, so they read as labels rather
			// than editable cells.
			dtGrdVwRegistratorGroupEvents.Rows[RegistrationStateHeaderRowIndex].DefaultCellStyle.BackColor =
				dtGrdVwRegistratorGroupEvents.Columns[0].DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;

			if (InterfEnabled)
				dtGrdVwRegistratorGroupEvents.Rows[InterfaceNameRowIndex].Height = GetClientNameRowHeight();

			dtGrdVwRegistratorGroupEvents.Rows[RegistrationStateHeaderRowIndex].Height = GetRegistratorStateRowHeight();
		}

		/// <summary>
		/// Rebuilds the tree from the registrator component of CZGConfig; the config argument is
		/// only checked for CzgConfig2 and its Is4511Not5000 flag. If the component is missing, the
		/// tree stays empty and SelectedRegistratorGroup becomes null.
		/// </summary>
		public void InitializeEnabledRegistratorGroups(CzgConfigBase config)
		{
			trVwRegistratorGroup.Nodes.Clear();

			List<GroupsOfRegistratorGroups> registratorGroups = CZGConfig.GetComponent<CZGRegistrator>()?.GetGroupedRegistratorGroups;

			if (registratorGroups == null)
				return;

			CzgConfig2 czgConfig2 = config as CzgConfig2;

			// Under this flag, DSP and SSF groups are merged into one service-signals group. The
			// first is renamed, and any later one appends its CZGRegistratorGroups to it and is
			// dropped. For example, [A, DSP, SSF] becomes [A, service signals holding the DSP and
			// SSF inner groups]. Two other groups are only renamed.
			if (czgConfig2 != null && czgConfig2.Is4511Not5000)
			{
				List<GroupsOfRegistratorGroups> newRegsGroups = new List<GroupsOfRegistratorGroups>();

				foreach (GroupsOfRegistratorGroups regGroup in registratorGroups)
				{
					if (regGroup.Name.Equals(Properties.Resources.regGroupSignalsDSP) ||
					    regGroup.Name.Equals(Properties.Resources.regGroupSignalsSSF))
					{
						GroupsOfRegistratorGroups servicregGroup =
							newRegsGroups.FirstOrDefault(g => g.Name.Equals(Properties.Resources.regGroupServiceSignals));

						if (servicregGroup != null)
						{
							servicregGroup.CZGRegistratorGroups.AddRange(regGroup.CZGRegistratorGroups);
							continue;
						}
						else
						{
							// Name is assigned on the group object itself, so the rename holds
							// wherever that object is used afterwards.
							regGroup.Name = Properties.Resources.regGroupServiceSignals;
						}
					}
					else if (regGroup.Name.Equals(Properties.Resources.regGroupMatrixInputs))
					{
						regGroup.Name = Properties.Resources.FastLogic;
					}
					else if (regGroup.Name.Equals(Properties.Resources.regGroupIncomingCircuits))
					{
						regGroup.Name = Properties.Resources.regGroupDiscreteInputs;
					}

					newRegsGroups.Add(regGroup);
				}

				registratorGroups = newRegsGroups;
			}

			// This rename applies to every configuration type, not only under the flag above.
			GroupsOfRegistratorGroups regGrOut = registratorGroups.FirstOrDefault(g => g.Name.Equals(Properties.Resources.regGroupMatrixOutputs));

			if (regGrOut != null)
				regGrOut.Name = Properties.Resources.regGroupDiscreteOutputs;

			// Each node carries its group in Tag, which SelectedRegistratorGroup casts back.
			registratorGroups.Each(regGroup => trVwRegistratorGroup.Nodes.Add(regGroup.Name).Tag = regGroup);
		}

		protected override void OnUninitalizing()
		{
			// Rows and columns are dropped before base teardown, so no data rows outlive the group
			// they were built for.
			dtGrdVwRegistratorGroupEvents.RowCount = 0;
			dtGrdVwRegistratorGroupEvents.ColumnCount = 0;
			dtGrdVwRegistratorGroupEvents.RowCount = 0;
			base.OnUninitalizing();
		}

		// RegistratorView2 wires only the base view's events through these, skipping this form's own.
		protected void BaseOnWiringCzgEvents()
		{
			base.OnWiringCzgEvents();
		}

		protected void BaseOnUnwiringCzgEvents()
		{
			base.OnUnwiringCzgEvents();
		}

		/// <summary>
		/// Every subscription here must have a matching removal in OnUnwiringCzgEvents. Otherwise
		/// the configuration keeps calling handlers on this form after it is uninitialized.
		/// </summary>
		protected override void OnWiringCzgEvents()
		{
			base.OnWiringCzgEvents();

			_czgConfig.Matrix.IMOSCountChanged += Matrix_IMOSCountChanged;
			_czgConfig.Matrix.ImosNameChanged += Matrix_ImosNameChanged;
			_czgConfig.BlockList.BlockAdded += BlockList_BlockAdded;
			_czgConfig.BlockList.BlockRemoved += BlockList_BlockRemoved;
			_czgConfig.BlockList.BlockNameChanged += BlockList_BlockNameChanged;
			_czgConfig.BlockList.BlockCircuitNameChanged += BlockList_BlockCircuitNameChanged;
			_czgConfig.ProtectList.ProtectAdded += ProtectList_ProtectAdded;
			_czgConfig.ProtectList.ProtectRemoved += ProtectList_ProtectRemoved;
			_czgConfig.ProtectList.ProtectMoved += ProtectList_ProtectMoved;
			_czgConfig.ProtectList.ProtectNameChanged += ProtectList_ProtectNameChanged;
		}

		protected override void OnUnwiringCzgEvents()
		{
			// Removal runs before the base call, reversing the wiring order.
			_czgConfig.Matrix.IMOSCountChanged -= Matrix_IMOSCountChanged;
			_czgConfig.Matrix.ImosNameChanged -= Matrix_ImosNameChanged;
			_czgConfig.BlockList.BlockAdded -= BlockList_BlockAdded;
			_czgConfig.BlockList.BlockRemoved -= BlockList_BlockRemoved;
			_czgConfig.BlockList.BlockNameChanged -= BlockList_BlockNameChanged;
			_czgConfig.BlockList.BlockCircuitNameChanged -= BlockList_BlockCircuitNameChanged;
			_czgConfig.ProtectList.ProtectAdded -= ProtectList_ProtectAdded;
			_czgConfig.ProtectList.ProtectRemoved -= ProtectList_ProtectRemoved;
			_czgConfig.ProtectList.ProtectMoved -= ProtectList_ProtectMoved;
			_czgConfig.ProtectList.ProtectNameChanged -= ProtectList_ProtectNameChanged;
			base.OnUnwiringCzgEvents();
		}

		/// <summary>
		/// A count change alters the number of rows, so only a full UpdateView fits, and only when
		/// the selected group is named "IMOS".
		/// </summary>
		private void Matrix_IMOSCountChanged(object sender, CzgEventArgs e)
		{
			if (SelectedRegistratorGroup?.Name == "IMOS")
				UpdateView();
		}

		/// <summary>
		/// A rename keeps the row count, so only the title at the element's Index is rewritten.
		/// This relies on Index matching the event's position in the displayed list. Column 0 is
		/// then resized to the new longest title.
		/// </summary>
		private void Matrix_ImosNameChanged(object sender, CzgElementEventArgs<CZGIMOS> e)
		{
			if (SelectedRegistratorGroup == null || SelectedRegistratorGroup.Name != "IMOS")
				return;

			UpdateSelectedRegistratorGroupEventTitle(e.Element.Index, e.Element);
			dtGrdVwRegistratorGroupEvents.Columns[0].Width = CurrentRegGroupEventsNameWidth();
		}

		/// <summary>
		/// Removals and renames also route here. A block change can affect any group, so the whole
		/// view is rebuilt regardless of the selection.
		/// </summary>
		private void BlockList_BlockAdded(object sender, CzgElementEventArgs<CZGBlock> e)
		{
			UpdateView();
		}

		private void BlockList_BlockRemoved(object sender, CzgElementEventArgs<CZGBlock> e)
		{
			BlockList_BlockAdded(sender, e);
		}

		private void BlockList_BlockNameChanged(object sender, CzgElementEventArgs<CZGBlock> e)
		{
			BlockList_BlockAdded(sender, e);
		}

		/// <summary>
		/// Finds the renamed circuit's row by walking the displayed events of every inner group in
		/// order. The counter index is the row offset for UpdateSelectedRegistratorGroupEventTitle.
		/// The == test compares references. break ends the inner loop only.
		/// </summary>
		private void BlockList_BlockCircuitNameChanged(object sender, CzgBlockCircuitEventArgs e)
		{
			if (SelectedRegistratorGroup != null && SelectedRegistratorGroup.Name == "MatrixOut" && e.Circuit is CZGOutputBlockCircuit)
			{
				CZGOutputBlockCircuit circuit = (CZGOutputBlockCircuit)e.Circuit;
				int index = 0;

				foreach (CZGRegistratorGroup czgRegistratorGroup in SelectedRegistratorGroup.CZGRegistratorGroups)
				{
					foreach (ICZGRegistratorEvent czgRegistratorEvent in czgRegistratorGroup.DisplayRegistratorEvents)
					{
						if (czgRegistratorEvent == circuit)
						{
							UpdateSelectedRegistratorGroupEventTitle(index, (CZGOutputBlockCircuit)czgRegistratorEvent);
							dtGrdVwRegistratorGroupEvents.Columns[0].Width = CurrentRegGroupEventsNameWidth();
							break;
						}

						index++;
					}
				}
			}
			else if (SelectedRegistratorGroup != null && SelectedRegistratorGroup.Name == "Prc" && e.Circuit is CZGReceptCircuit)
			{
				CZGReceptCircuit circuit = (CZGReceptCircuit)e.Circuit;
				int index = 0;

				foreach (CZGRegistratorGroup czgRegistratorGroup in SelectedRegistratorGroup.CZGRegistratorGroups)
				{
					foreach (ICZGRegistratorEvent czgRegistratorEvent in czgRegistratorGroup.DisplayRegistratorEvents)
					{
						if (czgRegistratorEvent == circuit)
						{
							UpdateSelectedRegistratorGroupEventTitle(index, czgRegistratorEvent);
							dtGrdVwRegistratorGroupEvents.Columns[0].Width = CurrentRegGroupEventsNameWidth();
							break;
						}

						index++;
					}
				}
			}
		}

		/// <summary>
		/// Adding, removing or moving a protection changes the rows, so the view is rebuilt, but
		/// only for the "InOutProt" group.
		/// </summary>
		private void ProtectList_ProtectAdded(object sender, CzgElementEventArgs<CZGProtect> e)
		{
			if (SelectedRegistratorGroup != null && SelectedRegistratorGroup.Name == "InOutProt")
			{
				UpdateView();
			}
		}

		/// <summary>
		/// A rename only retitles the protection's row, found by its Index, and resizes the title
		/// column.
		/// </summary>
		private void ProtectList_ProtectNameChanged(object sender, CzgElementEventArgs<CZGProtect> e)
		{
			if (SelectedRegistratorGroup != null && SelectedRegistratorGroup.Name == "InOutProt")
			{
				CZGProtect element = e.Element;
				UpdateSelectedRegistratorGroupEventTitle(element.Index, element);
				dtGrdVwRegistratorGroupEvents.Columns[0].Width = CurrentRegGroupEventsNameWidth();
			}
		}

		private void ProtectList_ProtectRemoved(object sender, CzgElementEventArgs<CZGProtect> e)
		{
			ProtectList_ProtectAdded(sender, e);
		}

		private void ProtectList_ProtectMoved(object sender, CzgElementEventArgs<CZGProtect> e)
		{
			ProtectList_ProtectAdded(sender, e);
		}

		/// <summary>
		/// The column count is recomputed on every update because the enabled interfaces may have
		/// changed since initialization.
		/// </summary>
		protected override void OnUpdatingView()
		{
			base.OnUpdatingView();

			dtGrdVwRegistratorGroupEvents.ColumnCount = 1 + 2 * (InterfEnabled ? _interfaceList.EnabledInterfaces.Count : 0) +
			                                            2 + (RegMaskLCDEnabled && HasHorizontalDisplay ? 1 : 0);

			using (Graphics g = CreateGraphics())
			{
				// The height of "A" in the form font, plus 5, gives a data-column width equal to
				// the data-row height set in UpdateSelectedRegistratorGroupView, so the mark cells
				// are square. For example, a 13-pixel line height gives 18 plus the divider width.
				int width = (int)(g.MeasureString("A", Font).Height) + 5;

				for (int i = 1; i < dtGrdVwRegistratorGroupEvents.ColumnCount; i++)
					dtGrdVwRegistratorGroupEvents.Columns[i].Width = width + dtGrdVwRegistratorGroupEvents.Columns[i].DividerWidth;
			}

			UpdateSelectedRegistratorGroupView();
		}

		/// <summary>
		/// Only the All and Full generator versions see the enable columns and the header row;
		/// otherwise they are hidden.
		/// </summary>
		protected override void ApplyUserPermissions()
		{
			bool enable = IsAllGeneratorVersion || IsFullGeneratorVersion;

			//Скрытие столбцов с интерфейсными регистраторами (позиции столбцов для них - 1+2*i)
			for (int i = 0;
				i < (CZGConfig as CZGConfig)?.InterfaceList.EnabledInterfaces.Count + 1; i++)
			{
				// Columns that do not exist under the current layout are skipped.
				if ((i << 1) + 1 < dtGrdVwRegistratorGroupEvents.Columns.Count)
					dtGrdVwRegistratorGroupEvents.Columns[(i << 1) + 1].Visible = enable;
			}

			if (RegistrationStateHeaderRowIndex < dtGrdVwRegistratorGroupEvents.Rows.Count)
				dtGrdVwRegistratorGroupEvents.Rows[RegistrationStateHeaderRowIndex].Visible = enable;
		}

		/// <summary>
		/// Interface names are drawn rotated upward, so a name's width becomes the row height it
		/// needs. Disabled interfaces are skipped, so they do not affect the height. The widest
		/// width is rounded by Convert.ToInt32, and 20 is added as padding. For example, 84.6
		/// becomes 85, then 105; with no enabled interface the result is 20.
		/// </summary>
		protected int GetClientNameRowHeight()
		{
			float maxClientNameWidth = 0;

			using (Graphics g = dtGrdVwRegistratorGroupEvents.CreateGraphics())
			{
				foreach (CZGInterface interf in _interfaceList)
					if (interf.Enable)
					{
						float clientWidth = g.MeasureString(interf.Name, dtGrdVwRegistratorGroupEvents.Font).Width;

						if (clientWidth > maxClientNameWidth)
							maxClientNameWidth = clientWidth;
					}
			}

			return Convert.ToInt32(maxClientNameWidth) + 20;
		}

		/// <summary>
		/// Sizes the header row so the longest of its rotated captions fits, plus 20 pixels. The
		/// display caption is measured only when the display column exists.
		/// </summary>
		protected virtual int GetRegistratorStateRowHeight()
		{
			using (Graphics g = dtGrdVwRegistratorGroupEvents.CreateGraphics())
			{
				float enableWidth = g.MeasureString(RegistrationEnableColumnCaption, dtGrdVwRegistratorGroupEvents.Font).Width;
				float registrWidth = g.MeasureString(RegistrationColumnCaption, dtGrdVwRegistratorGroupEvents.Font).Width;

				var maxRegistrationStateWidth = Convert.ToInt32(Math.Max(enableWidth, registrWidth));

				if (RegMaskLCDEnabled && HasHorizontalDisplay)
				{
					float displayWidth = g.MeasureString(ShowOnDisplayColumnCaption, dtGrdVwRegistratorGroupEvents.Font).Width;
					maxRegistrationStateWidth = Convert.ToInt32(Math.Max(maxRegistrationStateWidth, displayWidth));
				}

				return maxRegistrationStateWidth + 20;
			}
		}

		/// <summary>
		/// Starts from the scaled 18-pixel minimum and grows to the widest title in column 0.
		/// Header cells are skipped because they have no Value. It must run after the titles are
		/// written, since it measures the cell values rather than the model.
		/// </summary>
		private int CurrentRegGroupEventsNameWidth()
		{
			float maxNameWidth = DpiScale.GetScaledSize(18);

			using (Graphics g = dtGrdVwRegistratorGroupEvents.CreateGraphics())
			{
				for (int i = 0; i < dtGrdVwRegistratorGroupEvents.RowCount; i++)
				{
					if (dtGrdVwRegistratorGroupEvents[0, i].Value == null)
						continue;

					float nameWidth = g.MeasureString(dtGrdVwRegistratorGroupEvents[0, i].Value.ToString(),
						dtGrdVwRegistratorGroupEvents.Font).Width;

					if (nameWidth > maxNameWidth)
						maxNameWidth = nameWidth;
				}
			}

			return Convert.ToInt32(maxNameWidth);
		}

		/// <summary>
		/// The origin moves to the cell's bottom-left corner and is rotated by -90 degrees, so the
		/// text runs upward from the bottom. The x offset of 5 becomes 5 pixels above the bottom
		/// edge. ResetTransform in finally restores the identity transform even if drawing throws,
		/// which also discards any transform the caller had set.
		/// </summary>
		protected void DrawVerticalTextInCell(Graphics g, string text, Rectangle cellBounds, Font font, Color color)
		{
			g.TranslateTransform(cellBounds.Left, cellBounds.Bottom);
			g.RotateTransform(-90);

			try
			{
				using (Brush b = new SolidBrush(color))
				{
					g.DrawString(text, font, b, 5, 0);
				}
			}
			finally
			{
				g.ResetTransform();
			}
		}

		protected void DrawHorizontalTextInCell(Graphics g, string text, Rectangle cellBounds, Font font, Color color)
		{
			using (Brush b = new SolidBrush(color))
			{
				// The text is centred vertically. For example, a 24-pixel cell and a 13-pixel font
				// give a top offset of 5.5.
				g.DrawString(text, font, b, cellBounds.Left, cellBounds.Top + (cellBounds.Height - font.Height) / 2f);
			}
		}

		protected void MarkCell(Graphics g, Rectangle cellRect)
		{
			// Integer division centres the bitmap. For example, a 20-pixel cell and a 13-pixel
			// bitmap give an offset of 3.
			Rectangle bmpRect = new Rectangle(cellRect.Left + (cellRect.Width - bmpGalka.Width) / 2, cellRect.Top + (cellRect.Height - bmpGalka.Height) / 2, bmpGalka.Width, bmpGalka.Height);
			g.DrawImage(bmpGalka, bmpRect);
		}

		protected void MarkThirdStateCell(Graphics g, Rectangle cellRect)
		{
			Rectangle bmpRect = new Rectangle(cellRect.Left + (cellRect.Width - bmpThirdState.Width) / 2, cellRect.Top + (cellRect.Height - bmpThirdState.Height) / 2, bmpThirdState.Width, bmpThirdState.Height);
			g.DrawImage(bmpThirdState, bmpRect);
		}

		/// <summary>
		/// Called first in every painted cell, so earlier drawing never shows through.
		/// </summary>
		protected void ClearCell(Graphics g, Rectangle cellBounds, Color backColor)
		{
			using (Brush b = new SolidBrush(backColor))
			{
				g.FillRectangle(b, cellBounds);
			}
		}

		/// <summary>
		/// Lines are drawn one pixel inside Bottom and Right so they stay within the cell's bounds.
		/// Width 2 is used for the heavier separators between column pairs and around headers.
		/// </summary>
		protected void DrawHorizontCellGrid(Graphics g, Rectangle cellBounds, Color gridColor, int width)
		{
			using (Pen p = new Pen(gridColor, width))
			{
				g.DrawLine(p, new Point(cellBounds.Left, cellBounds.Bottom - 1), new Point(cellBounds.Right, cellBounds.Bottom - 1));
			}
		}

		protected void DrawVerticalCellGrid(Graphics g, Rectangle cellBounds, Color gridColor, int width)
		{
			using (Pen p = new Pen(gridColor, width))
			{
				g.DrawLine(p, new Point(cellBounds.Right - 1, cellBounds.Top), new Point(cellBounds.Right - 1, cellBounds.Bottom));
			}
		}

		/// <summary>
		/// The dotted rectangle is inset so its right and bottom edges do not overlap the grid
		/// lines drawn after it.
		/// </summary>
		protected void DrawDataCellSelection(Graphics g, Rectangle cellBounds)
		{
			using (Pen pen = new Pen(Color.Black, 1))
			{
				pen.DashStyle = DashStyle.Dot;
				g.DrawRectangle(pen, cellBounds.Left, cellBounds.Top, cellBounds.Width - 2, cellBounds.Height - 2);
			}
		}

		/// <summary>
		/// Combines the enable flags of all enabled interfaces into a tri-state: 1 if every flag is
		/// on, 0 if every flag is off, and 2 if they are mixed. Example: true, false, true gives
		/// AND false and OR true, which differ, so the result is 2. With no enabled interface, AND
		/// stays true and OR stays false, so the result is also 2.
		/// </summary>
		protected int GetRegistrationEnableByAllEnabledInterfaces(ICZGRegistratorEvent regEvent)
		{
			bool allEnable = true;
			bool clientState = false;
			foreach (CZGInterface interf in _interfaceList.EnabledInterfaces)
			{
				allEnable = allEnable && regEvent.RegistrationState.GetRegistrationEnable(interf);
				clientState = clientState || regEvent.RegistrationState.GetRegistrationEnable(interf);
			}
			return allEnable == clientState ? allEnable ? 1 : 0 : 2;
		}

		/// <summary>
		/// Same tri-state rule as above, applied to the display flag. The non-short-circuit
		/// operators query every interface twice.
		/// </summary>
		protected int GetDisplayByAllEnabledInterfaces(ICZGRegistratorEvent regEvent)
		{
			bool allEnable = true;
			bool clientState = false;
			foreach (CZGInterface interf in _interfaceList.EnabledInterfaces)
			{
				allEnable &= regEvent.RegistrationState.GetDisplay(interf);
				clientState |= regEvent.RegistrationState.GetDisplay(interf);
			}
			return allEnable == clientState ? allEnable ? 1 : 0 : 2;
		}

		/// <summary>
		/// True if any enabled interface reports a change; false when none are enabled.
		/// CellFormatting uses it to colour aggregate cells.
		/// </summary>
		protected bool GetRegistrationEnableChangedByAllEnableClient(ICZGRegistratorEvent regEvent)
		{
			return _interfaceList.EnabledInterfaces.Any(interf => regEvent.RegistrationState.RegistrationEnableChanged(interf));
		}

		protected bool GetDisplayChangedByAllEnableClient(ICZGRegistratorEvent regEvent)
		{
			return _interfaceList.EnabledInterfaces.Any(interf => regEvent.RegistrationState.DisplayChanged(interf));
		}

		protected int GetRegistrationByAllEnableClient(ICZGRegistratorEvent regEvent)
		{
			bool allEnable = true;
			bool clientState = false;
			foreach (CZGInterface interf in _interfaceList.EnabledInterfaces)
			{
				allEnable = allEnable && regEvent.RegistrationState.GetRegistration(interf);
				clientState = clientState || regEvent.RegistrationState.GetRegistration(interf);
			}

			return allEnable == clientState ? allEnable ? 1 : 0 : 2;
		}

		protected bool GetRegistrationChangedByAllEnableClient(ICZGRegistratorEvent regEvent)
		{
			return _interfaceList.EnabledInterfaces.Any(interf => regEvent.RegistrationState.RegistrationChanged(interf));
		}

		/// <summary>
		/// With interface columns shown, only enabled interfaces are written. Otherwise every
		/// interface in the list is written, disabled ones included, so hidden interfaces stay in
		/// step with the aggregate.
		/// </summary>
		protected void SetRegistrationEnableByAllEnableClient(ICZGRegistratorEvent regEvent, bool val)
		{
			IList<CZGInterface> interfaces = InterfEnabled ? _interfaceList.EnabledInterfaces : _interfaceList.ToList();

			foreach (CZGInterface interf in interfaces)
				regEvent.RegistrationState.SetRegistrationEnable(interf, val);
		}

		/// <summary>
		/// Registration is written only on interfaces whose enable flag is on, so a registration
		/// bit is never set where enabling is off.
		/// </summary>
		private void SetRegistrationByAllEnableClient(ICZGRegistratorEvent regEvent, bool val)
		{
			IList<CZGInterface> interfaces = InterfEnabled ? _interfaceList.EnabledInterfaces : _interfaceList.ToList();

			foreach (CZGInterface interf in interfaces.Where(i => regEvent.RegistrationState.GetRegistrationEnable(i)))
				regEvent.RegistrationState.SetRegistration(interf, val);
		}

		protected void SetDisplayByAllEnableClient(ICZGRegistratorEvent regEvent, bool val)
		{
			IList<CZGInterface> interfaces = InterfEnabled ? _interfaceList.EnabledInterfaces : _interfaceList.ToList();

			foreach (CZGInterface interf in interfaces)
				regEvent.RegistrationState.SetDisplay(interf, val);
		}

		protected void UpdateSelectedRegistratorGroupView()
		{
			if (SelectedRegistratorGroup != null)
			{
				// The grid is read-only when the licence is CzgGeneratorLicense.Базовый and the
				// group holds an inner group named CalcMeas, CpLogicBinaryOut, CpLogicDbitOut or
				// SSF. It is also read-only when the version is at or above the literal and the
				// group holds "InOutProt".
				dtGrdVwRegistratorGroupEvents.ReadOnly =
					!(License != CzgGeneratorLicense.Базовый || !SelectedRegistratorGroup.CZGRegistratorGroups.Any(i => new[] {"CalcMeas", "CpLogicBinaryOut",
						                      "CpLogicDbitOut", "SSF"}.Contains(i.Name))) || 
					(CZGConfig.CzgVersion >= "4.3.0.0" &&
					  SelectedRegistratorGroup.CZGRegistratorGroups.Any(i => i.Name == "InOutProt"));

				dtGrdVwRegistratorGroupEvents.Visible = true;

				List<ICZGRegistratorEvent> diplayRegEvents = GetDiplayRegEvents(SelectedRegistratorGroup);

				// Header rows plus one row per displayed event. Data cells stay empty and are
				// drawn from the model during painting.
				dtGrdVwRegistratorGroupEvents.RowCount = FirstRegistrationDataRowIndex + diplayRegEvents.Count;

				for (int k = 0; k < diplayRegEvents.Count; k++)
				{
					UpdateSelectedRegistratorGroupEventTitle(k, diplayRegEvents[k]);
				}

				// Measured only after every title has been written, since the width comes from the
				// cell values.
				dtGrdVwRegistratorGroupEvents.Columns[0].Width = CurrentRegGroupEventsNameWidth();

				dtGrdVwRegistratorGroupEvents.Rows[RegistrationStateHeaderRowIndex].Height = GetRegistratorStateRowHeight();
				if (InterfEnabled)
					dtGrdVwRegistratorGroupEvents.Rows[InterfaceNameRowIndex].Height = GetClientNameRowHeight();

				using (Graphics g = CreateGraphics())
				{
					// Same height-of-"A" plus 5 as the column width in OnUpdatingView, which keeps
					// mark cells square.
					int width = (int)(g.MeasureString("A", Font).Height) + 5;

					for (int i = FirstRegistrationDataRowIndex; i < dtGrdVwRegistratorGroupEvents.RowCount; i++)
						dtGrdVwRegistratorGroupEvents.Rows[i].Height = width + dtGrdVwRegistratorGroupEvents.Rows[i].DividerHeight;
				}
		        
                // Repaints every cell, because the painting reads the model state directly.
                dtGrdVwRegistratorGroupEvents.Invalidate();
			}
			else
			{
				// With no groups the grid is hidden, so its handlers never see a null group.
				dtGrdVwRegistratorGroupEvents.Visible = false;
			}
		}

		/// <summary>
		/// Concatenates the displayed events of each inner group in order. A group is capped at
		/// Mask32Size * 32 events when that is positive; for example, a size of 2 keeps the first
		/// 64, and 0 keeps all. Formatting, painting and toggling rebuild this list per call and
		/// index it by row, so an override must keep the same order as the titles.
		/// </summary>
		protected virtual List<ICZGRegistratorEvent> GetDiplayRegEvents(GroupsOfRegistratorGroups registratorGroup)
		{
			List<ICZGRegistratorEvent> displayEvents = new List<ICZGRegistratorEvent>();

			foreach (CZGRegistratorGroup regGroup in registratorGroup.CZGRegistratorGroups)
			{
				int maxEventIndex = regGroup.Mask32Size * 32;

				displayEvents.AddRange(maxEventIndex > 0
					? regGroup.DisplayRegistratorEvents.ToList().Take(maxEventIndex).ToList()
					: regGroup.DisplayRegistratorEvents.ToList());
			}

			return displayEvents;
		}

		private void UpdateSelectedRegistratorGroupEventTitle(int eventIndex, ICZGRegistratorEvent regEvent)
		{
			// Event index 0 lands on the first data row, which is row 2 or row 1 depending on
			// InterfEnabled.
			dtGrdVwRegistratorGroupEvents.Rows[eventIndex + FirstRegistrationDataRowIndex].Cells[0].Value =
				GetRegistratorEventTitle(SelectedRegistratorGroup, regEvent, eventIndex);
		}

		protected virtual string GetRegistratorEventTitle(GroupsOfRegistratorGroups regGroup, ICZGRegistratorEvent regEvent, int eventIndex)
		{
			// Finds which inner group owns the event so that "MatrixOut" events get the
			// block-qualified title. The cast below throws if a MatrixOut event is not a
			// CZGOutputBlockCircuit.
			CZGRegistratorGroup czgRegistratorGroup = regGroup.CZGRegistratorGroups.FirstOrDefault(x => x.RegistratorEvents.Contains(regEvent));
			if (czgRegistratorGroup?.Name == "MatrixOut")
			{
				CZGOutputBlockCircuit circuit = (CZGOutputBlockCircuit)regEvent;
				CZGBlock block = circuit.Owner.Owner;
				// {0,-5} left-aligns the number and colon in five characters. For example,
				// eventIndex 4, block "K1", circuit Index 2 and name "Out" give "5:    K1[3] Out";
				// the circuit index is shown one-based.
				return string.Format(CultureInfo.CurrentCulture, "{0,-5} {1}[{2}] {3}", (eventIndex + 1).ToString(CultureInfo.CurrentCulture) + ":", block.Name, circuit.Index + 1, circuit.Name);
			}

			return string.Format(CultureInfo.CurrentCulture, "{0,-5} {1}", (eventIndex + 1).ToString(CultureInfo.CurrentCulture) + ":", regEvent.Name);
		}

		public override bool IsCzgCommandsTemplateRealized => true;

		/// <summary>
		/// Toggles one data cell through a CzgCommand. It does nothing for header rows, for column
		/// 0, when no interface is enabled, or when a guard below fails. Each new value is computed
		/// before the lambda, so the command applies that fixed value when it runs.
		/// </summary>
		protected void ChangeRegistratorBit(int rowIndex, int colIndex)
		{
			int realRowIndex = rowIndex - FirstRegistrationDataRowIndex;

			if (realRowIndex < 0 || !IsExistEnabledInterfaces)
				return;

			CzgCommand command = null;
			ICZGRegistratorEvent regEvent = SelectedRegistratorGroup == null ? null : GetDiplayRegEvents(SelectedRegistratorGroup)[realRowIndex];

			if (regEvent == null)
				return;

			// Display toggles need at least one interface registering the event. The new value is
			// true unless every display flag is already on, so a mixed state (2) becomes all on.
			if (RegMaskLCDEnabled && HasHorizontalDisplay && colIndex == ShowOnDisplayColumnIndex)
			{
				if (GetRegistrationByAllEnableClient(regEvent) != 0)
				{
					string transactionDescription = string.Format(CultureInfo.CurrentCulture, Properties.Resources.CZGRegistratorForm_ChangeRegistratorBitDisplay, regEvent.Name);
					bool newValue = !(GetDisplayByAllEnabledInterfaces(regEvent) == 1);
                    command = new CzgCommand(transactionDescription) { Action = () => SetDisplayByAllEnableClient(regEvent, newValue) };
				}
			}
			else if (colIndex >= FirstRegistrationDataColumnIndex && regEvent.Enabled)//Если событие параметрируемое
			{
				//номер клиента, если выбранная строка - данные клиента(а не по всем клиентам)
				int clientIndex = (colIndex - 1) / 2;
				//флаг: true - если колонка с разрешением регистрации изменённого события, false - с регистрацией изменённого события
				bool isChangedEventEnable = (colIndex - 1) % 2 == 0;

				// Example: column 4 gives client 1 and (4 - 1) % 2 = 1, so it is that interface's
				// registration column. When the index goes past the enabled interfaces, the
				// aggregate branch below handles the column.
				if (clientIndex < _interfaceList.EnabledInterfaces.Count && InterfEnabled)
				{
					CZGInterface clientInterface = _interfaceList.EnabledInterfaces[clientIndex];

					if (isChangedEventEnable)
					{
						// Enabling needs RegistrationAllowed on the event; registration needs that
						// interface's enable flag on.
						if (regEvent.RegistrationAllowed)
						{
							string transactionDescription = string.Format(CultureInfo.CurrentCulture, Properties.Resources.CZGRegistratorForm_ChangeRegistratorBit_Изменение_разрешения_регистрирования_события__0_, regEvent.Name);
							bool newValue = !(regEvent.RegistrationState.GetRegistrationEnable(clientInterface));
							command = new CzgCommand(transactionDescription) { Action = () => regEvent.RegistrationState.SetRegistrationEnable(clientInterface, newValue) };
						}
					}
					else
					{
						if ((regEvent.RegistrationState.GetRegistrationEnable(clientInterface)))
						{
							string transactionDescription = string.Format(CultureInfo.CurrentCulture, Properties.Resources.CZGRegistratorForm_ChangeRegistratorBit_Изменение_регистрирования_события__0_, regEvent.Name);
							bool newValue = !(regEvent.RegistrationState.GetRegistration(clientInterface));
							command = new CzgCommand(transactionDescription) { Action = () => regEvent.RegistrationState.SetRegistration(clientInterface, newValue) };
						}
					}
				}
				else
				{
					// An IMOS event whose discrete signal has registration disabled cannot be
					// changed through the aggregate columns; CellFormatting shows it as disabled.
					CzgImosRegistratorEvent2 imosRegEvent = regEvent as CzgImosRegistratorEvent2;
					if (imosRegEvent != null && imosRegEvent.Imos.DiscreteSignal != null && !imosRegEvent.Imos.DiscreteSignal.RegistrationEnabled())
						return;

					if (isChangedEventEnable)
					{
						if (regEvent.RegistrationAllowed)
						{
							string transactionDescription = string.Format(CultureInfo.CurrentCulture, Properties.Resources.CZGRegistratorForm_ChangeRegistratorBit_Изменение_разрешения_регистрирования_события__0_, regEvent.Name);
							// The new value is true only from state 0, so both all-on (1) and
							// mixed (2) clear every flag.
							bool newValue = (GetRegistrationEnableByAllEnabledInterfaces(regEvent) == 0);
							command = new CzgCommand(transactionDescription) { Action = () => SetRegistrationEnableByAllEnableClient(regEvent, newValue) };
						}
					}
					else
					{
						// Registration can be changed only if at least one interface has enabling
						// on.
						if (GetRegistrationEnableByAllEnabledInterfaces(regEvent) != 0)
						{
							string transactionDescription = string.Format(CultureInfo.CurrentCulture, Properties.Resources.CZGRegistratorForm_ChangeRegistratorBit_Изменение_регистрирования_события__0_, regEvent.Name);
							bool newValue = (GetRegistrationByAllEnableClient(regEvent) == 0);
							command = new CzgCommand(transactionDescription) { Action = () => SetRegistrationByAllEnableClient(regEvent, newValue) };
						}
					}
				}
			}

			if (command != null)
			{
				ExecuteCommand(command);
				// Only the clicked row is repainted, because a toggle in the aggregate columns
				// affects only that event.
				dtGrdVwRegistratorGroupEvents.InvalidateRow(rowIndex);
			}
		}

		/// <summary>
		/// Per-interface bulk enable. Without an explicit list, it uses the group's enabled
		/// displayed events, materialised before the command is built. AfterExecute repaints the
		/// whole grid because every row may change.
		/// </summary>
		protected void ChangeRegistrationEnableOfAllEvents(GroupsOfRegistratorGroups regGroup, CZGInterface czgInterface, bool newValue, List<ICZGRegistratorEvent> registratorEvents = null)
		{
			List<ICZGRegistratorEvent> enabledRegEvents = registratorEvents ?? regGroup.DisplayEnabledRegistratorEvents.ToList();

			var cmd = new CzgCommand(Properties.Resources.CZGRegistratorForm_ChangeRegistrationEnableOfAllEvents_Изменение_разрешения_регистрирования_всех_событий)
			{
				Action = () =>
				{
					foreach (ICZGRegistratorEvent regEvent in enabledRegEvents)
					{
						regEvent.RegistrationState.SetRegistrationEnable(czgInterface, newValue);
					}
				}
			};

			cmd.AfterExecute += (sender, e) => { dtGrdVwRegistratorGroupEvents.Invalidate(); };

			ExecuteCommand(cmd);
		}

		/// <summary>
		/// Events whose enable flag is off for that interface are skipped. The filter runs inside
		/// the Action, so it sees the state at execution time.
		/// </summary>
		protected void ChangeRegistrationOfAllEvents(GroupsOfRegistratorGroups regGroup, CZGInterface czgInterface, bool newValue, List<ICZGRegistratorEvent> registratorEvents = null)
		{
			List<ICZGRegistratorEvent> enabledRegEvents = registratorEvents ?? regGroup.DisplayEnabledRegistratorEvents.ToList();

			var cmd = new CzgCommand(Properties.Resources.CZGRegistratorForm_ChangeRegistrationOfAllEvents_Изменение_регистрирования_всех_событий)
			{
				Action = () =>
				{
					foreach (ICZGRegistratorEvent regEvent in enabledRegEvents.Where(regEvent => regEvent.RegistrationState.GetRegistrationEnable(czgInterface)))
					{
						regEvent.RegistrationState.SetRegistration(czgInterface, newValue);
					}
				}
			};

			cmd.AfterExecute += (sender, e) => { dtGrdVwRegistratorGroupEvents.Invalidate(); };

			ExecuteCommand(cmd);
		}

		/// <summary>
		/// regGroup is not read here; the caller supplies the list. Setting applies to every event
		/// given. Clearing keeps only events that are Enabled, or that are shown via ShowInARM
		/// while not Registerable.
		/// </summary>
		protected void ChangeRegistrationEnableOfAllEvents(GroupsOfRegistratorGroups regGroup, bool newValue, List<ICZGRegistratorEvent> registratorEvents = null)
		{
			List<ICZGRegistratorEvent> enabledRegEvents = newValue ? registratorEvents : registratorEvents.Where(x => (x.ShowInARM && !x.Registerable) || x.Enabled).ToList();

			var cmd = new CzgCommand(Properties.Resources.CZGRegistratorForm_ChangeRegistrationEnableOfAllEvents_Изменение_разрешения_регистрирования_всех_событий)
			{
				Action = () =>
				{
					foreach (ICZGRegistratorEvent regEvent in enabledRegEvents)
					{
						SetRegistrationEnableByAllEnableClient(regEvent, newValue);
					}
				}
			};

			cmd.AfterExecute += (sender, e) => { dtGrdVwRegistratorGroupEvents.Invalidate(); };

			ExecuteCommand(cmd);
		}

		/// <summary>
		/// Only events that allow registration and have enabling on for at least one interface are
		/// changed. The filter is evaluated when the command runs.
		/// </summary>
		protected void ChangeRegistrationOfAllEvents(GroupsOfRegistratorGroups regGroup, bool newValue, List<ICZGRegistratorEvent> registratorEvents = null)
		{
			List<ICZGRegistratorEvent> enabledRegEvents = registratorEvents ?? regGroup.DisplayEnabledRegistratorEvents.ToList();

			var cmd = new CzgCommand(Properties.Resources.CZGRegistratorForm_ChangeRegistrationOfAllEvents_Изменение_регистрирования_всех_событий)
			{
				Action = () =>
				{
					foreach (ICZGRegistratorEvent regEvent in enabledRegEvents.Where(regEvent =>
						regEvent.RegistrationAllowed && GetRegistrationEnableByAllEnabledInterfaces(regEvent) != 0))
					{
						SetRegistrationByAllEnableClient(regEvent, newValue);
					}
				}
			};

			cmd.AfterExecute += (sender, e) => { dtGrdVwRegistratorGroupEvents.Invalidate(); };

			ExecuteCommand(cmd);
		}

		/// <summary>
		/// Without an explicit list, this uses all displayed events, not only enabled ones. Only
		/// events registered on at least one interface get their display flag changed.
		/// </summary>
		protected virtual void ChangeDisplayOfAllEvents(GroupsOfRegistratorGroups regGroup, bool newValue, List<ICZGRegistratorEvent> registratorEvents = null)
		{
			List<ICZGRegistratorEvent> enabledRegEvents = registratorEvents ?? regGroup.DisplayRegistratorEvents.ToList();

			var cmd = new CzgCommand(Properties.Resources.CZGRegistratorForm_ChangeDisplayOfAllEvents)
			{
				Action = () =>
				{
					foreach (ICZGRegistratorEvent regEvent in enabledRegEvents.Where(e => GetRegistrationByAllEnableClient(e) != 0))
					{
						SetDisplayByAllEnableClient(regEvent, newValue);
					}
				}
			};

			cmd.AfterExecute += (sender, e) => { dtGrdVwRegistratorGroupEvents.Invalidate(); };

			ExecuteCommand(cmd);
		}

		/// <summary>
		/// A new tree selection rebuilds the rows for that group.
		/// </summary>
		protected virtual void trVwRegistratorGroup_AfterSelect(object sender, TreeViewEventArgs e)
		{
			UpdateSelectedRegistratorGroupView();
		}

		protected virtual void dtGrdVwRegistratorGroupEvents_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (SelectedRegistratorGroup == null)
				return;

			// Header rows give a negative value and are left to their row default styles.
			int realRowIndex = e.RowIndex - FirstRegistrationDataRowIndex;

			if (e.ColumnIndex >= 1 && realRowIndex >= 0)
			{
				bool modified;
				bool disabled;

				// Without the display column, odd columns (1, 3, 5…) are enable columns. With it,
				// only column 1 is, so column 2 is registration and column 3 is display.
				bool isChangedEventEnable = !(HasHorizontalDisplay && RegMaskLCDEnabled) ? (e.ColumnIndex - 1) % 2 == 0 : e.ColumnIndex - 1 == 0;

				//номер клиента, если выбранная строка - данные клиента(а не по всем клиентам):
				int clientIndex = (e.ColumnIndex - 1) / 2;

				ICZGRegistratorEvent regEvent = GetDiplayRegEvents(SelectedRegistratorGroup)[realRowIndex];

				if (clientIndex < _interfaceList.EnabledInterfaces.Count && InterfEnabled)
				{
					CZGInterface clientInterface = _interfaceList.EnabledInterfaces[clientIndex];

					modified = isChangedEventEnable ? regEvent.RegistrationState.RegistrationEnableChanged(clientInterface) :
						e.ColumnIndex == ShowOnDisplayColumnIndex ? regEvent.RegistrationState.DisplayChanged(clientInterface) : 
						regEvent.RegistrationState.RegistrationChanged(clientInterface);

					// Enable cells are disabled when registration is not allowed or the event is
					// not Enabled. Display cells are disabled when enabling is off. Registration
					// cells are disabled when enabling is off or the event is not Enabled.
					disabled = isChangedEventEnable ? !regEvent.RegistrationAllowed || !regEvent.Enabled
					           : e.ColumnIndex == ShowOnDisplayColumnIndex ? !regEvent.RegistrationState.GetRegistrationEnable(clientInterface)
						: !regEvent.RegistrationState.GetRegistrationEnable(clientInterface) || !regEvent.Enabled;
				}
				else
				{
					modified = isChangedEventEnable ? GetRegistrationEnableChangedByAllEnableClient(regEvent) :
						e.ColumnIndex == ShowOnDisplayColumnIndex ? GetDisplayChangedByAllEnableClient(regEvent) :
						GetRegistrationChangedByAllEnableClient(regEvent);

					disabled = isChangedEventEnable ? !regEvent.RegistrationAllowed || !regEvent.Enabled
					           : e.ColumnIndex == ShowOnDisplayColumnIndex ? GetRegistrationEnableByAllEnabledInterfaces(regEvent) == 0
						: GetRegistrationEnableByAllEnabledInterfaces(regEvent) == 0 || !regEvent.Enabled;

                    CzgImosRegistratorEvent2 imosRegEvent = regEvent as CzgImosRegistratorEvent2;
                    // The IMOS rule also disables aggregate enable and registration cells, but not
                    // the display cell.
                    if ((isChangedEventEnable || e.ColumnIndex != ShowOnDisplayColumnIndex) &&
                        imosRegEvent != null && imosRegEvent.Imos.DiscreteSignal != null && !imosRegEvent.Imos.DiscreteSignal.RegistrationEnabled())
                        disabled = true;
				}

				//если изменялись - то окраска в этом столбце
				if (modified)
				{
					e.CellStyle.BackColor = ChangedCellBackColor;
				}

				//в любом случае окраска в таком цвете:
				if ((dtGrdVwRegistratorGroupEvents.ReadOnly || disabled))
					e.CellStyle.BackColor = Features.ReadOnlyCellBackColor;
			}
		}

		protected virtual void dtGrdVwRegistratorGroupEvents_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Fills with the colour CellFormatting chose. Every branch below draws on top of this.
			ClearCell(e.Graphics, e.CellBounds, e.CellStyle.BackColor);

			int realRowIndex = e.RowIndex - FirstRegistrationDataRowIndex;

			if (e.ColumnIndex == RegistrationEventNameColumnIndex && realRowIndex >= 0)
			{//закраска названия регистрируемого события
				Color textColor = e.CellStyle.ForeColor;

				// The whole title cell is highlighted when its row holds the current cell.
				// CellStateChanged repaints that row so the highlight follows the cursor.
				if (e.RowIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.Y)
				{
					textColor = e.CellStyle.SelectionForeColor;
					ClearCell(e.Graphics, e.CellBounds, e.CellStyle.SelectionBackColor);
				}

				// The value is the title written by UpdateSelectedRegistratorGroupEventTitle.
				DrawHorizontalTextInCell(e.Graphics, e.Value.ToString(), e.CellBounds, e.CellStyle.Font, textColor);
				DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
				DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);

				e.Handled = true;
			}
			else if (e.ColumnIndex == 0 && (e.RowIndex == InterfaceNameRowIndex || e.RowIndex == RegistrationStateHeaderRowIndex))
			{
				//закраска "капсом" в первых двух строках первого столбца
				Rectangle columnNameCellBounds = dtGrdVwRegistratorGroupEvents.GetCellDisplayRectangle(0,
					InterfEnabled ? InterfaceNameRowIndex : RegistrationStateHeaderRowIndex, true);

				if (InterfEnabled)
				{
					var registrationStateHeaderBounds =
						dtGrdVwRegistratorGroupEvents.GetCellDisplayRectangle(0, RegistrationStateHeaderRowIndex, true);
					columnNameCellBounds.Height = columnNameCellBounds.Height + registrationStateHeaderBounds.Height;
				}

				DrawHorizontCellGrid(e.Graphics, columnNameCellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
				DrawVerticalCellGrid(e.Graphics, columnNameCellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
				e.Handled = true;
			}
			else if (e.RowIndex == InterfaceNameRowIndex && e.ColumnIndex >= FirstRegistrationDataColumnIndex)
			{//закраска имен клиентов и "ВСЕ"
				int clientNum = (e.ColumnIndex - 1) / 2;

				//закраска сразу за две колонки с именем каждого клиента(ассоциированные два подстолбца - разрешения и регистрации)
				//или только для текущего столбца со словом "ВСЕ"
				Rectangle clientNameCellBounds = dtGrdVwRegistratorGroupEvents.GetCellDisplayRectangle(1 + clientNum * 2 + 1, InterfaceNameRowIndex, true);
				// Both columns of a pair paint the same merged rectangle. For column 3 or 4,
				// clientNum is 1, the rectangle of column 4 is taken and widened left by column
				// 3's width, and the name is drawn once across both.
				int width = dtGrdVwRegistratorGroupEvents.GetCellDisplayRectangle(1 + clientNum * 2, InterfaceNameRowIndex, true).Width;

				clientNameCellBounds.Width += width;
				clientNameCellBounds.Location = new Point(clientNameCellBounds.Left - width, clientNameCellBounds.Top);

				DrawHorizontCellGrid(e.Graphics, clientNameCellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
				DrawVerticalCellGrid(e.Graphics, clientNameCellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);

				// Beyond the last enabled interface, the pair is the aggregate one and gets the
				// "all" caption.
				if (clientNum < _interfaceList.EnabledInterfaces.Count)
				{
					CZGInterface clientInterface = _interfaceList.EnabledInterfaces[clientNum];
					DrawVerticalTextInCell(e.Graphics, clientInterface.Name, clientNameCellBounds, e.CellStyle.Font, e.CellStyle.ForeColor);
				}
				else
				{
					DrawVerticalTextInCell(e.Graphics, Properties.Resources.CZGRegistratorForm_dtGrdVwRegistratorGroupEvents_CellPainting_ВСЕ, clientNameCellBounds, e.CellStyle.Font, e.CellStyle.ForeColor);
				}

				e.Handled = true;
			}
			else if (RegMaskLCDEnabled && 
				e.ColumnIndex == ShowOnDisplayColumnIndex && e.RowIndex == RegistrationStateHeaderRowIndex)
			{//закраска заголовков 
				Color textColor = e.CellStyle.ForeColor;

				// The header is highlighted when its column holds the current cell.
				if (e.ColumnIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X)
				{
					textColor = e.CellStyle.SelectionForeColor;
					ClearCell(e.Graphics, e.CellBounds, e.CellStyle.SelectionBackColor);
				}

				DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
				DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
				DrawVerticalTextInCell(e.Graphics, ShowOnDisplayColumnCaption, e.CellBounds, e.CellStyle.Font, textColor);

				e.Handled = true;
			}
			else if (e.ColumnIndex >= FirstRegistrationDataColumnIndex && e.RowIndex == RegistrationStateHeaderRowIndex)
			{//закраска заголовков слов "Разрешение" и "Регистрация"
				Color textColor = e.CellStyle.ForeColor;

				if (e.ColumnIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X)
				{
					textColor = e.CellStyle.SelectionForeColor;
					ClearCell(e.Graphics, e.CellBounds, e.CellStyle.SelectionBackColor);
				}

				DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);

				// A thin right border after the enable column and a thick one after the
				// registration column make each pair read as a group.
				bool isChangedEventEnable = (e.ColumnIndex - 1) % 2 == 0;

				if (isChangedEventEnable)
				{
					DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
					DrawVerticalTextInCell(e.Graphics, RegistrationEnableColumnCaption, e.CellBounds, e.CellStyle.Font, textColor);
				}
				else
				{
					DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
					DrawVerticalTextInCell(e.Graphics, RegistrationColumnCaption, e.CellBounds, e.CellStyle.Font, textColor);
				}
				e.Handled = true;
			}
			else if (e.ColumnIndex >= FirstRegistrationDataColumnIndex && realRowIndex >= 0)
			{//закраска состояния группы событий и события
				// Per-interface cells can only be 0 or 1; the aggregate columns use the tri-state
				// helpers, so mixed states show the third-state mark.
				bool isChangedEventEnable = !(HasHorizontalDisplay && RegMaskLCDEnabled) ? ((e.ColumnIndex - 1) % 2 == 0) : e.ColumnIndex - 1 == 0;

				//номер клиента, если выбранная строка - данные клиента(а не по всем клиентам):
				int clientIndex = (e.ColumnIndex - 1) / 2;

				ICZGRegistratorEvent regEvent = GetDiplayRegEvents(SelectedRegistratorGroup)[realRowIndex];

				int eventState = 0;

				if (clientIndex < _interfaceList.EnabledInterfaces.Count && InterfEnabled)
				{//если выбран интерфейс, закрашиваем состояния параметрирования и регистрации этого клиента:

					CZGInterface clientInterface = _interfaceList.EnabledInterfaces[clientIndex];

					if (isChangedEventEnable)
					{
						if (regEvent.RegistrationState.GetRegistrationEnable(clientInterface)) eventState = 1;
					}
					else
					{
						if (regEvent.RegistrationState.GetRegistration(clientInterface)) eventState = 1;
					}
				}
				else
				{//иначе закрашиваем состояние регистрации события для всех интерфейсов:
					if (isChangedEventEnable)
					{
						eventState = GetRegistrationEnableByAllEnabledInterfaces(regEvent);
					}
					else if ((HasHorizontalDisplay && RegMaskLCDEnabled && e.ColumnIndex == ShowOnDisplayColumnIndex))
					{
						eventState = GetDisplayByAllEnabledInterfaces(regEvent);
					}
					else
					{
						eventState = GetRegistrationByAllEnableClient(regEvent);
					}
				}

				var cellColor = e.CellStyle.BackColor;
				ClearCell(e.Graphics, e.CellBounds, cellColor);

				// Only the current cell gets the dotted outline, drawn before the mark so the mark
				// stays on top.
				if (e.ColumnIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X && e.RowIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.Y)
				{
					DrawDataCellSelection(e.Graphics, e.CellBounds);
				}

				switch (eventState)
				{
					case 0:
						break;
					case 1:
						{
							MarkCell(e.Graphics, e.CellBounds);
						}
						break;
					case 2:
						{
							MarkThirdStateCell(e.Graphics, e.CellBounds);
						}
						break;
				}

				DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
				// The same thin/thick border rule as the header row keeps the column pairs
				// aligned.
				DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 
					isChangedEventEnable ? 1 : 2);

			    e.Handled = true;
			}
		}

		/// <summary>
		/// Title and header highlighting depend on the current row and column, so both are
		/// repainted whenever a cell's state changes.
		/// </summary>
		private void dtGrdVwRegistratorGroupEvents_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
		{
			dtGrdVwRegistratorGroupEvents.InvalidateRow(e.Cell.RowIndex);
			dtGrdVwRegistratorGroupEvents.InvalidateColumn(e.Cell.ColumnIndex);
		}

		protected virtual void dtGrdVwRegistratorGroupEvents_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (dtGrdVwRegistratorGroupEvents.ReadOnly)
				return;

			// Toggling is done by ChangeRegistratorBit, which rechecks the row and column itself.
			if (e.Button == MouseButtons.Left && e.RowIndex >= FirstRegistrationDataRowIndex && e.ColumnIndex >= FirstRegistrationDataColumnIndex)
			{
				if (UserAccessMode != CzgViewUserAccessMode.ReadOnly)
				{
					ChangeRegistratorBit(e.RowIndex, e.ColumnIndex);
				}
			}
			else if (e.Button == MouseButtons.Right && e.ColumnIndex >= FirstRegistrationDataColumnIndex && dtGrdVwRegistratorGroupEvents.RowCount > (InterfEnabled ? 2 : 1))
			{//если клики по полям с событиями:
				if (UserAccessMode != CzgViewUserAccessMode.ReadOnly)
				{
					contextMenu.Tag = e.ColumnIndex;
					contextMenu.Show(dtGrdVwRegistratorGroupEvents, dtGrdVwRegistratorGroupEvents.PointToClient(Control.MousePosition));
				}
			}
		}


		protected virtual void dtGrdVwRegistratorGroupEvents_KeyDown(object sender, KeyEventArgs e)
		{
			if (dtGrdVwRegistratorGroupEvents.ReadOnly)
				return;

			if (e.KeyCode == Keys.Space)
			{
				if (UserAccessMode != CzgViewUserAccessMode.ReadOnly)
				{
					// The current cell may be in column 0 or a header row; ChangeRegistratorBit
					// creates no command there.
					ChangeRegistratorBit(dtGrdVwRegistratorGroupEvents.CurrentCellAddress.Y, dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X);
				}
			}
		}

		protected virtual void contextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			var cms = (ContextMenuStrip)sender;
			// Unboxes the column index stored at right-click; the menu is only opened from
			// CellMouseDown, which sets it.
			int colIndex = (int)cms.Tag;

			var isChangedEventEnable = !(HasHorizontalDisplay && RegMaskLCDEnabled)
				? (colIndex - 1) % 2 == 0
				: colIndex - 1 == 0;

			//номер клиента, если выбранная строка - данные клиента(а не по всем клиентам)
			int clientIndex = (colIndex - 1) / 2;

			if (e.ClickedItem == tlStrpMnuItmClearAll || e.ClickedItem == tlStrpMnuItmSetAll)
			{
				// Any item other than "clear all" sets the flags.
				bool newValue = e.ClickedItem != tlStrpMnuItmClearAll;
				List<ICZGRegistratorEvent> registratorEvents =
					SelectedRegistratorGroup.DisplayRegistratorEvents.Where(events => events.RegistrationAllowed).ToList();

                // Only the display column accepts events that are not Enabled.
                if (colIndex != ShowOnDisplayColumnIndex)
                    registratorEvents = registratorEvents.Where(reg=> reg.Enabled).ToList();

				// The same column-to-interface mapping as ChangeRegistratorBit, here dispatched to
				// the bulk commands.
				if (clientIndex < _interfaceList.EnabledInterfaces.Count && InterfEnabled)
				{
					CZGInterface clientInterface = _interfaceList.EnabledInterfaces[clientIndex];

					if (isChangedEventEnable)
						ChangeRegistrationEnableOfAllEvents(SelectedRegistratorGroup, clientInterface, newValue, registratorEvents);
					else
						ChangeRegistrationOfAllEvents(SelectedRegistratorGroup, clientInterface, newValue, registratorEvents);
				}
				else
				{
					if (isChangedEventEnable)
						ChangeRegistrationEnableOfAllEvents(SelectedRegistratorGroup, newValue, registratorEvents);
					else if (HasHorizontalDisplay && RegMaskLCDEnabled && colIndex == ShowOnDisplayColumnIndex)
						ChangeDisplayOfAllEvents(SelectedRegistratorGroup, newValue, registratorEvents);
					else
						ChangeRegistrationOfAllEvents(SelectedRegistratorGroup, newValue, registratorEvents);
				}
			}
		}

		/// <summary>
		/// Sums the widths of up to four visible columns. If the grid is not wider than that,
		/// column 0 is unfrozen so it can scroll away; otherwise it is frozen again. Example: a
		/// title of 200 and three 18-wide columns total 254, so a 250-wide grid unfreezes it.
		/// </summary>
		private void dtGrdVwRegistratorGroupEvents_Resize(object sender, EventArgs e)
		{
			int totalWidth = 0;
			int index = 0;

			foreach (DataGridViewColumn column in dtGrdVwRegistratorGroupEvents.Columns)
			{
				if (dtGrdVwRegistratorGroupEvents.Columns.Count > index)
				{
					if (column.Visible)
					{
						totalWidth += column.Width;
						index++;
					}
				}
				else
				{
					break;
				}

				if (index > 3)
				{
					break;
				}
			}

			if (dtGrdVwRegistratorGroupEvents.Width <= totalWidth)
			{
				if (dtGrdVwRegistratorGroupEvents.Columns.Count > 0)
					dtGrdVwRegistratorGroupEvents.Columns[0].Frozen = false;
			}
			else if(dtGrdVwRegistratorGroupEvents.Columns.Count > 0)
				dtGrdVwRegistratorGroupEvents.Columns[0].Frozen = true;
		}

		private void contextMenu_Opening(object sender, CancelEventArgs e)
		{
			ContextMenuStrip menu = sender as ContextMenuStrip;

			if (menu == null)
				return;

			// The menu still opens, but its items cannot be used unless ContainCpuBlock returns
			// true for the configuration.
			menu.Enabled = CZGConfig.ContainCpuBlock();
		}

		/// <summary>
		/// Disposes the designer container that owns the context menu, then lets the base release
		/// the rest.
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
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CZGRegistratorForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.trVwRegistratorGroup = new System.Windows.Forms.TreeView();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.dtGrdVwRegistratorGroupEvents = new System.Windows.Forms.DataGridView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlStrpMnuItmSetAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpMnuItmClearAll = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwRegistratorGroupEvents)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.trVwRegistratorGroup);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dtGrdVwRegistratorGroupEvents);
            this.splitContainer1.Panel2.Controls.Add(this.toolStrip2);
            // 
            // trVwRegistratorGroup
            // 
            resources.ApplyResources(this.trVwRegistratorGroup, "trVwRegistratorGroup");
            this.trVwRegistratorGroup.FullRowSelect = true;
            this.trVwRegistratorGroup.HideSelection = false;
            this.trVwRegistratorGroup.Name = "trVwRegistratorGroup";
            this.trVwRegistratorGroup.ShowLines = false;
            this.trVwRegistratorGroup.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trVwRegistratorGroup_AfterSelect);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // dtGrdVwRegistratorGroupEvents
            // 
            this.dtGrdVwRegistratorGroupEvents.AllowUserToAddRows = false;
            this.dtGrdVwRegistratorGroupEvents.AllowUserToDeleteRows = false;
            this.dtGrdVwRegistratorGroupEvents.AllowUserToResizeColumns = false;
            this.dtGrdVwRegistratorGroupEvents.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dtGrdVwRegistratorGroupEvents, "dtGrdVwRegistratorGroupEvents");
            this.dtGrdVwRegistratorGroupEvents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwRegistratorGroupEvents.ColumnHeadersVisible = false;
            this.dtGrdVwRegistratorGroupEvents.MultiSelect = false;
            this.dtGrdVwRegistratorGroupEvents.Name = "dtGrdVwRegistratorGroupEvents";
            this.dtGrdVwRegistratorGroupEvents.RowHeadersVisible = false;
            this.dtGrdVwRegistratorGroupEvents.RowTemplate.Height = 18;
            this.dtGrdVwRegistratorGroupEvents.RowTemplate.ReadOnly = true;
            this.dtGrdVwRegistratorGroupEvents.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwRegistratorGroupEvents_CellFormatting);
            this.dtGrdVwRegistratorGroupEvents.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtGrdVwRegistratorGroupEvents_CellMouseDown);
            this.dtGrdVwRegistratorGroupEvents.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dtGrdVwRegistratorGroupEvents_CellPainting);
            this.dtGrdVwRegistratorGroupEvents.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dtGrdVwRegistratorGroupEvents_CellStateChanged);
            this.dtGrdVwRegistratorGroupEvents.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtGrdVwRegistratorGroupEvents_KeyDown);
            this.dtGrdVwRegistratorGroupEvents.Resize += new System.EventHandler(this.dtGrdVwRegistratorGroupEvents_Resize);
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2});
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.Name = "toolStrip2";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpMnuItmSetAll,
            this.tlStrpMnuItmClearAll});
            this.contextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            this.contextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuItemClicked);
            // 
            // tlStrpMnuItmSetAll
            // 
            this.tlStrpMnuItmSetAll.Name = "tlStrpMnuItmSetAll";
            resources.ApplyResources(this.tlStrpMnuItmSetAll, "tlStrpMnuItmSetAll");
            // 
            // tlStrpMnuItmClearAll
            // 
            this.tlStrpMnuItmClearAll.Name = "tlStrpMnuItmClearAll";
            resources.ApplyResources(this.tlStrpMnuItmClearAll, "tlStrpMnuItmClearAll");
            // 
            // CZGRegistratorForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Name = "CZGRegistratorForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwRegistratorGroupEvents)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
	}
}
