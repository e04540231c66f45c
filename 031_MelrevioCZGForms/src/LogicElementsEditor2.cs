/*
 * Hosts the editor for a configuration's logic elements: a grid of LogicElementViewModel rows
 * whose designer-made columns are bound by member name, and a second grid with one row per setting
 * group. The constructor binds the columns, and ApplyLicensePermissions then shows, hides or locks
 * them according to the license flags inherited from CzgDocumentView2. OnInitalizing sets up the
 * Belonging column from CZGConfig's version and its "LE_Belonging" limit.
 * UpdateSettingGroupsColumns uses currentRowIndex and the setting suite list to decide whether the
 * group grid is shown, and fills its group names.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Clipboard = System.Windows.Forms.Clipboard;
using Melrevio.Common;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Version = Melrevio.CZGLib.CZG.Version;
#endregion

namespace Melrevio.CZGForms
{
	public partial class LogicElementsEditor2 : CzgDocumentView2
	{
		/// <summary>
		/// Indexes of the only columns that accept pasted clipboard text. They are filled in the
		/// constructor after InitializeComponent, because the columns do not exist before that
		/// call.
		/// </summary>
		private int[] clipboardInsertEnabledColumnIndexes;
		/// <summary>
		/// With the minimum below, these bound the step value to the range 1 through 64.
		/// </summary>
		private const int maxCHromStepValue = 64; 
		private const int minCHromStepValue = 1; 
		/// <summary>
		/// Index of the current row in the element grid, or -1 for none. UpdateSettingGroupsColumns
		/// collapses the group-settings panel while it is -1.
		/// </summary>
		private int currentRowIndex = -1;
		private bool isUpdating = false;

		#region 

		/// <summary>
		/// Copy of the tab pages made in the constructor. Because ToList copies them, the list
		/// keeps every page even if pages are later removed from the tab control.
		/// </summary>
		private readonly ReadOnlyCollection<TabPage> _tabPages;

		#endregion

		#region 
		
		/// <summary>
		/// Set to true by the DynamicElements setter whenever a non-null value is assigned. Nothing
		/// shown here sets it back to false.
		/// </summary>
		private bool _isUserElementSettingsEditing;
		/// <summary>
		/// Write-only. If every item is a FunctionalBlockElement, the logic elements of all their
		/// blocks are flattened into one sequence. Otherwise only the LogicalElement items are
		/// kept, mapped to their CzgLogicalElement, and any functional blocks in a mixed input are
		/// dropped. An empty input passes All and yields an empty sequence. Null is ignored and
		/// leaves both the previous elements and the flag unchanged.
		/// </summary>
		public IEnumerable<LogicSchemeElement> DynamicElements
		{
			set
			{
				if(value != null)
				{
					if(value.All(elem => elem is FunctionalBlockElement))
						_dynamicElements = value.SelectMany(elem => (elem as FunctionalBlockElement).FunctionalBlock.LogicElements.Select(x => x.LogicElement));
					else
						_dynamicElements = value.Where(elem => elem is LogicalElement).Cast<LogicalElement>().Select(elem => elem.CzgLogicalElement);
					_isUserElementSettingsEditing = true;
				}
			}
		}

		/// <summary>
		/// Holds a deferred LINQ query, not a copy. It is evaluated again on each enumeration, so
		/// it reflects later changes to the source elements.
		/// </summary>
		private IEnumerable<CzgLogicElement2> _dynamicElements;
		private List<LogicElementViewModel> _selectedElements;
        private IContainer components = null;

		private TabControl tabCntrlLogicElementType;
		private TabPage tbPgDT;
		private TabPage tbPgProgramLining;
		private ToolStrip tsCommand;
		private DataGridView dtGrdVwLogicElements;
		private BindingSource bindingSrcLogicElements;
		private ActionList actionList1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem toolStripMenuItem1;
		private TabPage tbPgCounters;
		private TabPage tbPgMonostableConstants;
		private TabPage tbPgMonostableConstantInterruptedList;
		private TabPage tabPgPulseGenerators;
		private Crad.Windows.Forms.Actions.Action actMoveLogicElementUp;
		private ToolStripButton toolStripButton3;
		private Crad.Windows.Forms.Actions.Action actMoveLogicElementDown;
		private ToolStripButton toolStripButton4;
		private TabPage tabChroms;
		private ToolStripButton toolStripButton5;
		private Crad.Windows.Forms.Actions.Action actMoveDtToProtect;
		private DataGridView dgViewGroupSettings;
		private SplitContainer scElements;
		private ToolStripMenuItem toolStripMenu_SettingsIndividual;
		private ToolStripMenuItem toolStripMenu_SettingsGeneral;
		private Crad.Windows.Forms.Actions.Action actSetIndividualSettings;
		private Crad.Windows.Forms.Actions.Action actSetGeneralSettings;
		private Crad.Windows.Forms.Actions.Action actSetGeneralActiveSetting;
		private ToolStripMenuItem toolStripMenu_SettingsActiveGeneral;
		private LegendPanel legendPanel;
		private TabPage tbPgAnalogConstants;
		private DataGridViewTextBoxColumn clmnGroup;
		private DataGridViewTextBoxColumn clmnDtSettingValue_Group;
		private DataGridViewTextBoxColumn clmnAnalogConst_Group;
		private DataGridViewCheckBoxNoCacheColumn clmnProgramLiningSettingValue_Group;
		private DataGridViewTextBoxColumn clmnCounterSettingValue_Group;
		private DataGridViewTextBoxColumn clmnMonostableConstantSettingValue_Group;
		private DataGridViewTextBoxColumn clmnPulseGeneratorPeriod_Group;
		private DataGridViewTextBoxColumn clmnPulseGeneratorPulseWidth_Group;
		private DataGridViewTextBoxColumn clmnChRomNMax_Group;
		private DataGridViewTextBoxColumn clmnChRomNMin_Group;
		private DataGridViewTextBoxColumn clmnChRomNStart_Group;
		private DataGridViewTextBoxColumn clmnChRomDeadCount_Group;
		private DataGridViewTextBoxColumn clmnChRomDeadLevels_Group;
		private Crad.Windows.Forms.Actions.Action actPasteFromClipboard;
		private Crad.Windows.Forms.Actions.Action actCopyToClipboard;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem pasteToolStripMenuItem;
		protected DataGridViewTextBoxColumnEx clmnProtect;
		protected DataGridViewTextBoxColumn clmnNumber;
		private DataGridViewTextBoxColumn clmnName;
		private DataGridViewTextBoxColumn clmnAnalogConst;
		private DataGridViewComboBoxColumn clmnDTLogicElementType;
		private DataGridViewTextBoxColumn clmnDtSettingValue;
		private DataGridViewCheckBoxNoCacheColumn clmnProgramLiningSettingValue;
		private DataGridViewTextBoxColumn clmnCounterSettingValue;
		private DataGridViewTextBoxColumn clmnMonostableConstantSettingValue;
		private DataGridViewTextBoxColumn clmnMinimum;
		private DataGridViewTextBoxColumn clmnMaximum;
		private DataGridViewTextBoxColumn clmnPulseGeneratorPeriod;
		private DataGridViewTextBoxColumn clmnPulseGeneratorPulseWidth;
		private DataGridViewTextBoxColumn clmnChRomNMax;
		private DataGridViewTextBoxColumn clmnChRomNMin;
		private DataGridViewTextBoxColumn clmnChRomNStart;
		private DataGridViewTextBoxColumn clmnChRomDeadCount;
		private DataGridViewTextBoxColumn clmnChRomDeadLevels;
		private DataGridViewCheckBoxColumn clmnSettingChangeable;
		private DataGridViewCheckBoxColumn clmnEnableInLAPNU;
		private DataGridViewComboBoxColumn clmnBelonging;
		private DataGridViewTextBoxColumn LE_Desc_Ru;
		private DataGridViewTextBoxColumn LE_Desc_En;
		private DataGridViewCheckBoxColumn clmnSettingVisible;
		private ToolStripMenuItem clearToolStripMenuItem;
		private Crad.Windows.Forms.Actions.Action actClearCells;

		#region 

		/// <summary>
		/// Unlike LogicElements, this reads CZGConfig without a null check, so a configuration must
		/// already be loaded.
		/// </summary>
		public virtual CzgFunctionalBlockList FunctionalBlocks
		{
			get { return CZGConfig.FunctionalBlocks; }
		}
		/// <summary>
		/// Returns null while no configuration is assigned. Callers must handle that case.
		/// </summary>
		public virtual CzgLogicElementsList2 LogicElements
		{
			get { return (CZGConfig == null ? null : CZGConfig.LogicElements); }
		}

		#endregion

		#region 

		private bool _isSettingsChange;

		#endregion

		#endregion

		/// <summary>
		/// InitializeComponent must run first, because every column and control used below is
		/// created there.
		/// </summary>
		public LogicElementsEditor2()
		{
			InitializeComponent();
			
			// Столбцы, вставка в которые из буфера обмена разрешена
			clipboardInsertEnabledColumnIndexes = new int[]
			{
				clmnName.Index,
				LE_Desc_Ru.Index,
				LE_Desc_En.Index,
				clmnAnalogConst.Index
			};
			// The snapshot is taken here, while the tab control still holds all of its designer
			// pages.
			_tabPages = tabCntrlLogicElementType.TabPages.Cast<TabPage>().ToList().AsReadOnly();

			toolStripMenu_SettingsIndividual.Text = Resources.Command_SettingsIndividual;
			toolStripMenu_SettingsGeneral.Text = Resources.Command_SettingsGeneral;

			// Binding to a type gives the BindingSource the row schema of LogicElementViewModel
			// before any list is assigned. With AutoGenerateColumns off, only the designer columns
			// appear. Each is bound through a property name read from a lambda, so renaming a
			// view-model property also updates the binding.
			bindingSrcLogicElements.DataSource = typeof (LogicElementViewModel);
			dtGrdVwLogicElements.AutoGenerateColumns = false;
			dtGrdVwLogicElements.DataSource = bindingSrcLogicElements;

			clmnProtect.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.ProtectName);
			// The number column stays bound, so rows still carry their number, but the user never
			// sees it.
			clmnNumber.Visible = false;
			clmnNumber.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.Number);
			clmnName.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.FSName);

			clmnDTLogicElementType.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.DTLogicElementType);
			clmnDTLogicElementType.DisplayMember = StaticReflection.GetMemberName<DTLogicElementTypeViewModel>(e => e.Title);
			clmnDTLogicElementType.ValueMember = StaticReflection.GetMemberName<DTLogicElementTypeViewModel>(e => e.Value);
			// One combo entry per DelayType value. The cell shows Title and stores Value into
			// DTLogicElementType.
			clmnDTLogicElementType.DataSource =
				Enum.GetValues(typeof(DelayType)).Cast<DelayType>()
					.Select(elementType => new DTLogicElementTypeViewModel(elementType))
					.ToList();

			clmnDtSettingValue.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.DTSettingValue);
			// ValueType sets the type that typed text is parsed into and displayed from. These
			// columns use double, float, bool or int depending on the setting.
			clmnDtSettingValue.ValueType = typeof(double);
			clmnAnalogConst.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.AConstSettingValue);
			clmnAnalogConst.ValueType = typeof(float);
			clmnProgramLiningSettingValue.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.ProgramLiningSettingValue);
			clmnProgramLiningSettingValue.ValueType = typeof(bool);
			clmnCounterSettingValue.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.CounterSettingValue);
			clmnCounterSettingValue.ValueType = typeof(int);
			clmnMonostableConstantSettingValue.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.MonostableConstantSettingValue);
			clmnMonostableConstantSettingValue.ValueType = typeof(double);

			// The pulse generator period and width are bound as strings, in seconds, so the grid
			// does no numeric parsing for them.
			clmnPulseGeneratorPeriod.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.PulseGeneratorPeriodInSeconds);
			clmnPulseGeneratorPeriod.ValueType = typeof(string);
			clmnPulseGeneratorPulseWidth.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.PulseGeneratorPulseWidthInSeconds);
			clmnPulseGeneratorPulseWidth.ValueType = typeof(string);
			clmnChRomNMax.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.ChRomNMax);
			clmnChRomNMax.ValueType = typeof(int);
			clmnChRomNMin.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.ChRomNMin);
			clmnChRomNMin.ValueType = typeof(int);
			clmnChRomNStart.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.ChRomNStart);
			clmnChRomNStart.ValueType = typeof(int);
			clmnChRomDeadCount.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.ChRomDeadLevelCount);
			clmnChRomDeadCount.ValueType = typeof(int);
			clmnChRomDeadLevels.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.ChRomDeadLevels);
			clmnChRomDeadLevels.ValueType = typeof(string);

			clmnSettingChangeable.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.SettingChangeable);
			clmnSettingChangeable.ValueType = typeof(bool);
			clmnSettingVisible.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.SettingVisible);
			clmnSettingVisible.ValueType = typeof(bool);

			LE_Desc_Ru.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.DescRu);
			LE_Desc_Ru.ValueType = typeof (string);
			// Under a Spanish UI culture (name beginning with "es", for example "es-ES"), the
			// second description column is given the Spanish header and bound to DescEs. Any other
			// culture binds it to DescEn.
			if (CultureInfo.CurrentUICulture.Name.StartsWith("es"))
			{
				LE_Desc_En.HeaderText = Resources.DescSpanish;
				LE_Desc_En.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.DescEs);
			}
			else
				LE_Desc_En.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.DescEn);
			LE_Desc_En.ValueType = typeof (string);

			clmnMinimum.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.MinSettingValue);
			clmnMinimum.ValueType = typeof (int);

			clmnMaximum.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.MaxSettingValue);
			clmnMaximum.ValueType = typeof (int);
			clmnEnableInLAPNU.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.EnableInLAPNU);
			clmnEnableInLAPNU.ValueType = typeof(bool);

			dtGrdVwLogicElements.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			// OwnerDrawFixed gives all tabs the same size and leaves drawing their headers to a
			// DrawItem handler.
			tabCntrlLogicElementType.DrawMode = TabDrawMode.OwnerDrawFixed;
		}

		/// <summary>
		/// Runs the base first, then adjusts the columns and actions. fullAccess is true for any of
		/// five license flags. The Pro version is added separately for the move and protect
		/// actions.
		/// </summary>
		protected override void ApplyLicensePermissions()
		{
			base.ApplyLicensePermissions();

			var fullAccess = IsFreeBCIntGeneratorVersion || IsFreeRPAIntGeneratorVersion || IsFreeBCGeneratorVersion || IsFullGeneratorVersion || IsAllGeneratorVersion;

			actMoveLogicElementUp.Visible
				= actMoveLogicElementDown.Visible
				= actMoveDtToProtect.Visible
				= fullAccess || IsProGeneratorVersion;
			actMoveDtToProtect.Enabled = fullAccess || IsProGeneratorVersion;

			// The toolbar is shown only for the Free, Full and All licenses. A Pro license
			// therefore gets the move actions marked visible while the toolbar itself stays
			// hidden.
			tsCommand.Visible = new[] { CzgGeneratorLicense.Free, CzgGeneratorLicense.Full, CzgGeneratorLicense.All }.Contains(License);

			var noAccess = IsFreeGeneratorVersion || IsNoneGeneratorVersion;
			clmnName.ReadOnly = noAccess;

			var int61850Generator = IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion;
			clmnDTLogicElementType.ReadOnly = int61850Generator || noAccess;
			// A read-only type column shows plain text with no drop-down. The read-only back
			// colour marks it as not editable.
			clmnDTLogicElementType.DisplayStyle = (clmnDTLogicElementType.ReadOnly ? DataGridViewComboBoxDisplayStyle.Nothing : DataGridViewComboBoxDisplayStyle.ComboBox);
			if (clmnDTLogicElementType.ReadOnly)
				clmnDTLogicElementType.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
			// Minimum, maximum and the changeable flag are locked for Pro as well as for the
			// no-access versions.
			clmnMinimum.ReadOnly = clmnMaximum.ReadOnly = clmnSettingChangeable.ReadOnly = IsProGeneratorVersion || noAccess;
			if (int61850Generator || IsFreeBCGeneratorVersion)
				clmnBelonging.Visible = false;
			// The dead-level count is always read-only, in both the element grid and the group
			// grid, whatever the license.
			clmnChRomDeadCount.ReadOnly = clmnChRomDeadCount_Group.ReadOnly = true;
			clmnChRomDeadCount.DefaultCellStyle.BackColor = clmnChRomDeadCount_Group.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
			// This assignment decides the type column's final display style from clmnMaximum's
			// read-only state and replaces the style set a few lines above.
			clmnDTLogicElementType.DisplayStyle = (clmnMaximum.ReadOnly ? DataGridViewComboBoxDisplayStyle.Nothing : DataGridViewComboBoxDisplayStyle.ComboBox);
			if (clmnSettingChangeable.ReadOnly)
				clmnSettingChangeable.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;

			clmnSettingChangeable.Visible = !IsArmLapnu;
			if (CZGConfig != null)
				clmnBelonging.ReadOnly = CZGConfig.CzgVersion >= (Version.CZGVersion)"4.4.0.1" || !fullAccess;
			clmnBelonging.DisplayStyle = (fullAccess ? DataGridViewComboBoxDisplayStyle.ComboBox : DataGridViewComboBoxDisplayStyle.Nothing);
			if (clmnBelonging.ReadOnly)
				clmnBelonging.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
			LE_Desc_Ru.Visible = LE_Desc_En.Visible = true;
			// Counter and monostable values are locked in both grids for the Free version only.
			clmnCounterSettingValue.ReadOnly = clmnCounterSettingValue_Group.ReadOnly = clmnMonostableConstantSettingValue.ReadOnly = clmnMonostableConstantSettingValue_Group.ReadOnly = IsFreeGeneratorVersion;
		}

		protected override void OnInitalizing()
		{
			base.OnInitalizing();
			clmnBelonging.Visible = CZGConfig.CzgVersion >= (Version.CZGVersion)"4.4.0.0" && !IsArmLapnu && !(this is LogicElementsEditorCP);
			if (clmnBelonging.Visible)
			{
				// The "as" cast gives null if the limit is not an LzgLimitEnumWithValue. That null
				// is then passed to each view model that builds a combo entry.
				var lzgLimitBelonging = CZGConfig.LZGConfig.LimitsList["LE_Belonging"] as LzgLimitEnumWithValue;

				clmnBelonging.DataPropertyName = StaticReflection.GetMemberName<LogicElementViewModel>(e => e.Belonging);
				clmnBelonging.DisplayMember = StaticReflection.GetMemberName<DTLogicElementBelongingViewModel>(e => e.Title);
				clmnBelonging.ValueMember = StaticReflection.GetMemberName<DTLogicElementBelongingViewModel>(e => e.Value);
				// One entry per Belonging value, each built with the limit so its title can
				// reflect it.
				clmnBelonging.DataSource =
					Enum.GetValues(typeof(Belonging)).Cast<Belonging>()
						.Select(elementType => new DTLogicElementBelongingViewModel(elementType, lzgLimitBelonging))
						.ToList();
			}
			if (IsArmLapnu)
				clmnProgramLiningSettingValue.HeaderText = Resources.LogicElementsEditor2_OnInitalizing_SettingTitle;
		}

		protected void UpdateSettingGroupsColumns()
		{
			var isAvilableGroupSettings = CZGConfig.CzgVersion >= (Version.CZGVersion)"4.5.0.7" &&
											(CZGConfig.SettingSuiteList.Count != 1);
			
			if (!(isAvilableGroupSettings) || currentRowIndex == -1)
			{
				scElements.Panel2Collapsed = true;
				return;
			}
			scElements.Panel2Collapsed = false;
			dgViewGroupSettings.RowCount = CZGConfig.SettingSuiteList.Count;

			// With group settings active, the value columns of the main grid are hidden, so these
			// values are edited only per group in the second grid.
			clmnDtSettingValue.Visible =
			clmnProgramLiningSettingValue.Visible =
			clmnCounterSettingValue.Visible =
			clmnMonostableConstantSettingValue.Visible =
			clmnPulseGeneratorPeriod.Visible =
			clmnPulseGeneratorPulseWidth.Visible =
			clmnChRomNMax.Visible =
			clmnChRomNMin.Visible =
			clmnChRomNStart.Visible =
			clmnChRomDeadCount.Visible =
			clmnChRomDeadLevels.Visible =
			clmnAnalogConst.Visible = false;

			// Each row shows the group name, and the active group also gets the active-setting
			// title. For example, with three suites and ActiveSettingsIndex 1, only the second row
			// gets the suffix.
			for (int i = 0; i < CZGConfig.SettingSuiteList.Count; i++)
				dgViewGroupSettings[clmnGroup.Index, i].Value = CZGConfig.SettingSuiteList[i].Name +
																(i == CZGConfig.SettingSuiteList.ActiveSettingsIndex
																 ? Resources.ActiveSettingTitle
																 : string.Empty);
			// Runs after RowCount and the names are set, so the refresh sees the final set of
			// rows.
			UpdateGroupSettingsView();
		}
	}
}
