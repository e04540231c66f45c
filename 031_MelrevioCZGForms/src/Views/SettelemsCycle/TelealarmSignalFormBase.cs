/*
 * Edits the telealarm signals of the settlement cycle: a grid bound to ViewModel.CycleSignals,
 * plus side panels for reliability parameters, signal generation, manual entry and a small scheme
 * preview. The base class lifecycle drives it. OnInitalizing binds the grid and subscribes to
 * view-model events, OnUpdatingView refreshes the view model and then the combo lists, columns and
 * panels, and OnUninitalizing releases the config and the preview bitmap. Selection flows both
 * ways. Grid events write CurrentCycleSignal and SelectedCycleSignals into the view model, and
 * ViewModelOnSelectionChanged writes them back with the grid handlers detached. Toolbar actions
 * run view-model commands, and their Update handlers copy each command's Enabled flag.
 */
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.Common;
using LogicEditor.Graph.LogicElements;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.Views.SettelemsCycle
{
	/// <summary>
	///     Представление "Телесигнал" формуляра "Логика цикла операции"
	/// </summary>
	public partial class TelealarmSignalFormBase : CzgDocumentView2
	{
		/// <summary>
		/// Fractions of container height used to place two splitters in the constructor; for
		/// example, a 400-pixel splitContainerParams gets its splitter at (int)(400 * 0.65) = 260.
		/// </summary>
		private const double SplitContainer2SplitterDistance = 0.65;
		private const double SplitContainer3SplitterDistance = 0.35;
		/// <summary>
		/// Single view model that every binding in this view targets; created in the constructor
		/// with SelectedClass set to Telealarm.
		/// </summary>
		protected readonly CycleSignalViewModel ViewModel;

		/// <summary>
		/// Off-screen buffer for the scheme preview, sized to pbScheme. It is created in
		/// OnInitalizing, replaced on SizeChanged and disposed in OnUninitalizing; DrawMiniScheme
		/// does nothing while it is null.
		/// </summary>
		private Bitmap _schemeBmp = null;

		/// <summary>
		///     Набор значений режима сравнения телесигнала
		/// </summary>
		private readonly List<ComboBoxDataItem> СoordinationValues =
			new List<ComboBoxDataItem>
			{
				new ComboBoxDataItem(Resources.SCycleSignalFormBase_none, TSSyncMode.None),
				new ComboBoxDataItem(Resources.SCycleSignalFormBase__or, TSSyncMode.Or),
				new ComboBoxDataItem(Resources.SCycleSignalFormBase__and, TSSyncMode.And)
			};

		/// <summary>
		/// Options for the ActionAfterFix combo; Val holds the TSActionAfterFix value and Txt the
		/// caption, matching the ValueMember and DisplayMember set on that item.
		/// </summary>
		private readonly List<ComboBoxDataItem> ActionAfterFixValues =
			new List<ComboBoxDataItem>
			{
				new ComboBoxDataItem(Resources.SCycleSignalFormBase__Extend_commit, TSActionAfterFix.ExtendFix),
				new ComboBoxDataItem(Resources.SCycleSignalFormBase_install_0, TSActionAfterFix.Set0),
				new ComboBoxDataItem(Resources.SCycleSignalFormBase_install_1, TSActionAfterFix.Set1)
			};

		/// <summary>
		/// Builds the column mappings and property items and binds them to ViewModel. The grid's
		/// data source and the signal combo lists are not set here; OnInitalizing and UpdateImoses
		/// supply them later.
		/// </summary>
		public TelealarmSignalFormBase()
		{
			InitializeComponent();

			// Double buffering lets the signal grid repaint without flicker.
			SetControlDoubleBuffered.SetDoubleBufferedValue(dgvSignals, true);

			// With auto generation off, the grid keeps only its designer columns, and each is tied
			// to data through the DataPropertyName set below.
			dgvSignals.AutoGenerateColumns = false;

			ViewModel = new CycleSignalViewModel { SelectedClass = CycleSignalClass.Telealarm };

			// Given as a literal rather than nameof, so a renamed property would not be caught at
			// compile time.
			NColumn.DataPropertyName = "Index";
			NColumn.ValueType = typeof(int);

			NameColumn.DataPropertyName = nameof(CycleSignalItemViewModel.Name);
			NameColumn.ValueType = typeof(string);

			clmnCalculation.DataPropertyName = nameof(CycleSignalItemViewModel.CalcImage);
			clmnCalculation.ValueType = typeof(Image);

			signalColumn.DataPropertyName = nameof(CycleSignalItemViewModel.SignalName);
			signalColumn.ValueType = typeof(string);

			CoordinationColumn.DataPropertyName = nameof(CycleSignalItemViewModel.SyncMode);
			CoordinationColumn.ValueType = typeof(TSSyncMode);
			// The cell stores Val (a TSSyncMode) and shows Txt; the list offers None, Or and And.
			CoordinationColumn.DataSource = СoordinationValues;
			CoordinationColumn.ValueMember = "Val";
			CoordinationColumn.DisplayMember = "Txt";

			ManualInputColumn.DataPropertyName = nameof(CycleSignalItemViewModel.ManualEnter);
			ManualInputColumn.ValueType = typeof(bool);

			clmnSchemeEditor.DataPropertyName = nameof(CycleSignalItemViewModel.SchemeEditorBtnText);
			clmnSchemeEditor.ValueType = typeof(string);

			// UpdateControlParams and UpdateImoses look these items up by the same property-name
			// strings, so each DataPropertyName must stay in step with those lookups. This combo
			// has no DataSource yet; UpdateImoses fills it.
			propViewControlsParams.Items.Add(
				new PropertiesViewComboBoxItem
				{
					PropertyTitle = Resources.SCycleSignalFormBase_Invalid_signal,
					DataPropertyName = nameof(CycleSignalItemViewModel.UnreliabilitySignal),
					ValueMember = "Val",
					DisplayMember = "Txt",
					EmptyValue = Resources.SCycleSignalFormBase_none
				});
			propViewControlsParams.Items.Add(
				new PropertiesViewCheckBoxNoCacheItem
				{
					PropertyTitle = Resources.SCycleSignalFormBase_Contact_with_source,
					DataPropertyName = nameof(CycleSignalItemViewModel.SourceLink)
				});
			propViewControlsParams.Items.Add(
				new PropertiesViewCheckBoxNoCacheItem
				{
					PropertyTitle = Resources.SCycleSignalFormBase_Signs_of_quality,
					DataPropertyName = nameof(CycleSignalItemViewModel.QualityFlag)
				}
			);
			// The 0–300 range is also enforced in
			// propViewControlsParams_PropertyValueCellValidating, which finds this item by its
			// title.
			propViewControlsParams.Items.Add(
				new PropertiesViewNumericUpDown
				{
					PropertyTitle = Resources.SCycleSignalFormBase_Fixation_of_the_last_reliable_one_s,
					DataPropertyName = nameof(CycleSignalItemViewModel.LastFix),
					Min = 0,
					Max = 300
				}
			);
			propViewControlsParams.Items.Add(
				new PropertiesViewComboBoxItem
				{
					PropertyTitle = Resources.SCycleSignalFormBase_Action_to_complete_commit,
					DataSource = ActionAfterFixValues,
					DataPropertyName = nameof(CycleSignalItemViewModel.ActionAfterFix),
					ValueMember = "Val",
					DisplayMember = "Txt"
				});

			// The panel shows whatever signal is current, so it follows the grid row that
			// dgvSignals_CurrentCellChanged pushes into the view model.
			propViewControlsParams.DataBindings.Add("SelectedObject", ViewModel, nameof(ViewModel.CurrentCycleSignal),
				false, DataSourceUpdateMode.OnPropertyChanged);

			// Both manual-entry combos get their lists from UpdateImoses, shared with the
			// unreliability combo.
			propViewManualEnter.Items.Add(
				new PropertiesViewComboBoxItem
				{
					PropertyTitle = Resources.SCycleSignalFormBase_Enable_signal,
					DataPropertyName = nameof(CycleSignalItemViewModel.AllowSignal),
					ValueMember = "Val",
					DisplayMember = "Txt",
					EmptyValue = Resources.SCycleSignalFormBase_none
				});
			propViewManualEnter.Items.Add(
				new PropertiesViewComboBoxItem
				{
					PropertyTitle = Resources.SCycleSignalFormBase_Manual_input_signal,
					DataPropertyName = nameof(CycleSignalItemViewModel.ManualEnterSignal),
					ValueMember = "Val",
					DisplayMember = "Txt",
					EmptyValue = Resources.SCycleSignalFormBase_none
				});
			propViewManualEnter.DataBindings.Add("SelectedObject", ViewModel, nameof(ViewModel.CurrentCycleSignal),
				false, DataSourceUpdateMode.OnPropertyChanged);

			// The remove-then-add pair leaves at most one subscription; the same pattern is used
			// for every event hooked in this class.
			dgvSignals.CellEndEdit -= DgvSignalsOnCellEndEdit;
			dgvSignals.CellEndEdit += DgvSignalsOnCellEndEdit;

			ColumnSignalName.DataPropertyName = nameof(SignalGenerationViewModel.Name);
			ColumnSignalName.ValueType = typeof(string);

			ColumnUsage.DataPropertyName = nameof(SignalGenerationViewModel.Selected);
			ColumnUsage.ValueType = typeof(bool);

			dataGridViewSignalGeneration.AutoGenerateColumns = false;
			// Bound straight to the view model's list; row visibility is reapplied after each
			// binding pass by DataBindingComplete.
			dataGridViewSignalGeneration.DataSource = ViewModel.GenerationSignals;

			dataGridViewSignalGeneration.DataBindingComplete -= DataGridViewSignalGenerationOnDataBindingComplete;
			dataGridViewSignalGeneration.DataBindingComplete += DataGridViewSignalGenerationOnDataBindingComplete;

			splitContainerParams.SplitterDistance = (int)(splitContainerParams.Height * SplitContainer2SplitterDistance);
			splitContainerReliabilityAndSignals.SplitterDistance =
				(int)(splitContainerReliabilityAndSignals.Height * SplitContainer3SplitterDistance);

			// Настраиваем отображение
			splitContainerManualAndScheme.DataBindings.Add(new Binding("Panel2Collapsed", ViewModel,
				nameof(ViewModel.SchemeCollapsed), false, DataSourceUpdateMode.Never));
			// These bindings never write back, so the view model's flags alone decide which panels
			// collapse; for example, ManuelEnterCollapsed = true hides the manual-entry group.
			splitContainerManualAndScheme.DataBindings.Add(new Binding("Panel1Collapsed", ViewModel,
				nameof(ViewModel.ManuelEnterCollapsed), false, DataSourceUpdateMode.Never));

			splitContainerParams.DataBindings.Add(new Binding("Panel2Collapsed", ViewModel,
				nameof(ViewModel.SchemeAndManualEnterCollapsed), false, DataSourceUpdateMode.Never));

			splitContainerReliabilityAndSignals.DataBindings.Add(new Binding("Panel1Collapsed", ViewModel,
				nameof(ViewModel.ControlParamsCollapsed), false, DataSourceUpdateMode.Never));

		}

		private void DataGridViewSignalGenerationOnDataBindingComplete(object sender,
			DataGridViewBindingCompleteEventArgs e)
		{
			// WinForms throws when the row at the currency manager's position is made invisible,
			// so binding is suspended while Visible is set.
			var cm = (CurrencyManager) BindingContext[dataGridViewSignalGeneration.DataSource];
			cm.SuspendBinding();

			foreach (DataGridViewRow row in dataGridViewSignalGeneration.Rows)
			{
				// A row whose bound item is not a SignalGenerationViewModel is hidden as well.
				row.Visible = row.DataBoundItem is SignalGenerationViewModel item && item.IsVisible;
			}

			cm.ResumeBinding();
		}

		/// <summary>
		/// Keeps the signal combo lists in step with the matrix; the subscription is removed again
		/// in OnUnwiringCzgEvents.
		/// </summary>
		protected override void OnWiringCzgEvents()
		{
			base.OnWiringCzgEvents();
			CZGConfig.Matrix.ImosListChanged -= MatrixOnImosListChanged;
			CZGConfig.Matrix.ImosListChanged += MatrixOnImosListChanged;
		}

		private void MatrixOnImosListChanged(object sender, EventArgs e)
		{
			UpdateImoses();
		}

		protected override void OnUnwiringCzgEvents()
		{
			base.OnUnwiringCzgEvents();
			CZGConfig.Matrix.ImosListChanged -= MatrixOnImosListChanged;
		}

		/// <summary>
		/// Both steps read CurrentCycleSignal, so callers set it first, as
		/// dgvSignals_CurrentCellChanged does.
		/// </summary>
		private void UpdateParameters()
		{
			UpdateControlParams();
			UpdateSignalGenerationvView();
		}

		private void DgvSignalsOnCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			UpdateParameters();
		}

		/// <summary>
		///     Обновляет отображение параметров в зависимости от типа телесигнала
		/// </summary>
		public virtual void UpdateControlParams()
		{
			// Each item is visible only when a current signal exists and its SettlementCycleSignal
			// enables that feature; with no current signal, `?? false` hides all five.
			propViewControlsParams.Items[nameof(ViewModel.CurrentCycleSignal.UnreliabilitySignal)].Visible =
				ViewModel.CurrentCycleSignal?.SettlementCycleSignal.UnreliabilitySignalEnabled ?? false;
			propViewControlsParams.Items[nameof(ViewModel.CurrentCycleSignal.LastFix)].Visible =
				ViewModel.CurrentCycleSignal?.SettlementCycleSignal.LastFixEnabled ?? false;
			propViewControlsParams.Items[nameof(ViewModel.CurrentCycleSignal.ActionAfterFix)].Visible =
				ViewModel.CurrentCycleSignal?.SettlementCycleSignal.ActionAfterFixEnabled ?? false;
			propViewControlsParams.Items[nameof(ViewModel.CurrentCycleSignal.SourceLink)].Visible =
				ViewModel.CurrentCycleSignal?.SettlementCycleSignal.SourceLinkEnabled ?? false;
			propViewControlsParams.Items[nameof(ViewModel.CurrentCycleSignal.QualityFlag)].Visible =
				ViewModel.CurrentCycleSignal?.SettlementCycleSignal.QualityFlagEnabled ?? false;
		}

		protected override void OnUpdatingView()
		{
			base.OnUpdatingView();

			// The view model is refreshed first so the steps below see its current lists and
			// selection.
			ViewModel.Update();
			UpdateImoses();
			UpdateColumsView();
			UpdateParameters();
		}

		private void UpdateSignalGenerationvView()
		{
			UpdateSignalGeneration();
			// The generation group is hidden whenever no signal is current.
			groupBoxSignalGeneration.Visible = ViewModel.CurrentCycleSignal != null;
		}

		private void UpdateSignalGeneration()
		{
			ViewModel.UpdateSignalGeneration();
		}

		/// <summary>
		///     Обновляет список ТС матрицы
		/// </summary>
		protected virtual void UpdateImoses()
		{
			// Keeps dispatching discrete signals that are either not CP signals or are
			// settlement-cycle signals. A null DiscreteSignal compares unequal and is dropped.
			// Captions are 1-based: Index 4 with Name "A" shows as "5: A".
			var tl = CZGConfig.Matrix.ImosList
				.Where(
					x =>
						(!x.IsCPSignal || x.IsSettlementCycleSignal) && (x.DiscreteSignal?.SchemeSignalType ==
						                                                 LogicSignalType.Dispatching))
				.Select(x =>
					new ComboBoxDataItem(string.Format("{0}: {1}", x.Index + 1, x.Name), x)
				).ToList();
			// A null-valued "none" entry at position 0 lets the user clear the choice; the same
			// list instance feeds all three combos.
			tl.Insert(0, new ComboBoxDataItem(Resources.SCycleSignalFormBase_none, null));

			((PropertiesViewComboBoxItem) propViewManualEnter.Items[nameof(ViewModel.CurrentCycleSignal.AllowSignal)]
				).DataSource = tl;

			((PropertiesViewComboBoxItem) propViewManualEnter.Items[
				nameof(ViewModel.CurrentCycleSignal.ManualEnterSignal)]).DataSource = tl;

			((PropertiesViewComboBoxItem) propViewControlsParams.Items[
				nameof(ViewModel.CurrentCycleSignal.UnreliabilitySignal)]).DataSource = tl;
		}

		protected override void OnInitalizing()
		{
			base.OnInitalizing();

			// The view model gets the config and command manager before the grid is bound, since
			// its lists come from that config.
			ViewModel.OnInitialize(CZGConfig);
			ViewModel.CommandManager = CzgCommandManager;

			var bs = new BindingSource();
			bs.DataSource = ViewModel.CycleSignals;

			dgvSignals.DataSource = ViewModel.CycleSignals;

			ViewModel.SelectionChanged -= ViewModelOnSelectionChanged;
			ViewModel.SelectionChanged += ViewModelOnSelectionChanged;

			ViewModel.CycleSignals.ListChanged -= CycleSignalsOnListChanged;
			ViewModel.CycleSignals.ListChanged += CycleSignalsOnListChanged;

			UpdateColumsView();

			// The first preview buffer matches pbScheme's size at this moment; later resizes
			// replace it.
			_schemeBmp = new Bitmap(pbScheme.Width, pbScheme.Height);
		}

		/// <summary>
		/// Reacts only to property changes on existing items. Reliability-related properties
		/// refresh both panel visibility and generation, while sync, manual-entry and after-fix
		/// properties refresh generation only. The names are literals and must match the view-model
		/// properties.
		/// </summary>
		private void CycleSignalsOnListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null)
			{
				if (e.PropertyDescriptor.Name.In("UnreliabilitySignal", "SourceLink", "QualityFlag",
					"TechnologicalRange", "NonChangeControl", "DifferenceBetweenKits"))
				{
					UpdateControlParams();
					UpdateSignalGeneration();
				}

				if (e.PropertyDescriptor.Name.In("ManualEnter", "TISyncMode", "SyncMode", "ActionAfterFix"))
				{
					UpdateSignalGeneration();
				}
			}
		}

		protected override void OnUninitalizing()
		{
			// The config and command manager are cleared before the base teardown; the bitmap is
			// then disposed and nulled, so later paints return early.
			ViewModel.CzgConfig = null;
			ViewModel.CommandManager = null;
			base.OnUninitalizing();

			_schemeBmp?.Dispose();
			_schemeBmp = null;
		}

		private void ViewModelOnSelectionChanged(object sender, EventArgs e)
		{
			// Detaching these handlers keeps the programmatic selection below from being written
			// back into the view model; they are reattached at the end.
			dgvSignals.CurrentCellChanged -= dgvSignals_CurrentCellChanged;
			dgvSignals.SelectionChanged -= dgvSignals_SelectionChanged;

			// Выделение в гриде
			var si = ViewModel.SelectedCycleSignals
				.Select(x => ViewModel.CycleSignals.IndexOf(x))
				.ToList();
			// IndexOf gives -1 when nothing is current; since RowCount > -1 always holds, the
			// current cell is then cleared. With csi = 3 and only 2 rows, the current cell is left
			// as it was.
			var csi = ViewModel.CycleSignals.IndexOf(ViewModel.CurrentCycleSignal);

			dgvSignals.ClearSelection();
			if (dgvSignals.RowCount > csi)
				dgvSignals.CurrentCell = csi >= 0 ? dgvSignals.Rows[csi].Cells[0] : null;
			foreach (var i in si)
				dgvSignals.Rows[i].Selected = true;

			//Events
			dgvSignals.CurrentCellChanged += dgvSignals_CurrentCellChanged;
			dgvSignals.SelectionChanged += dgvSignals_SelectionChanged;
		}

		protected void dgvSignals_CurrentCellChanged(object sender, EventArgs e)
		{
			// Null when the grid has no current row or the row has no item; the panels are
			// refreshed right after.
			ViewModel.CurrentCycleSignal = dgvSignals.CurrentRow?.DataBoundItem as CycleSignalItemViewModel;
			UpdateParameters();
		}

		protected virtual void actAddSignaling_Execute(object sender, EventArgs e)
		{
			// The new signal's type follows the active tab. The combo lists are rebuilt afterwards
			// so they include the new signal.
			var type = tcMain.SelectedTab == tpCalculated ? CycleSignalType.Calculated : CycleSignalType.Receiving;
			var param = new KeyValuePair<CycleSignalClass, CycleSignalType>(CycleSignalClass.Telealarm, type);
			ViewModel.AddTelealarmSignalCommand.Execute(param);
			UpdateImoses();
			UpdateSignalGenerationvView();
		}

		protected void actAddSingaling_Update(object sender, EventArgs e)
		{
			actAddSignal.Enabled = ViewModel.AddTelealarmSignalCommand.Enabled;
		}

		protected void dgvSignals_SelectionChanged(object sender, EventArgs e)
		{
			// Rows whose bound item is not a CycleSignalItemViewModel add null entries to the
			// list.
			ViewModel.SelectedCycleSignals = dgvSignals.SelectedRows.Cast<DataGridViewRow>()
				.Select(x => x.DataBoundItem as CycleSignalItemViewModel)
				.ToList();
		}

		protected void actRemove_Execute(object sender, EventArgs e)
		{
			ViewModel.RemoveTelealarmSignalCommand.Execute();
			UpdateImoses();
		}

		protected void actRemove_Update(object sender, EventArgs e)
		{
			actRemove.Enabled = ViewModel.RemoveTelealarmSignalCommand.Enabled;
		}

		private void actMoveUp_Execute(object sender, EventArgs e)
		{
			// Grid layout is suspended while the command reorders the list.
			dgvSignals.SuspendLayout();
			ViewModel.MoveUpTelealarmSignalCommand.Execute();
			dgvSignals.ResumeLayout();
		}

		private void actMoveUp_Update(object sender, EventArgs e)
		{
			actMoveUp.Enabled = ViewModel.MoveUpTelealarmSignalCommand.Enabled;
		}

		private void actMoveDown_Execute(object sender, EventArgs e)
		{
			ViewModel.MoveDownTelealarmSignalCommand.Execute();
		}

		private void actMoveDown_Update(object sender, EventArgs e)
		{
			actMoveDown.Enabled = ViewModel.MoveDownTelealarmSignalCommand.Enabled;
		}


		private void dgvSignals_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// The bounds check drops header clicks, which arrive with index -1.
			if (e.RowIndex >= 0 && e.RowIndex < dgvSignals.RowCount
								&& e.ColumnIndex >= 0 && e.ColumnIndex < dgvSignals.ColumnCount)
				if (e.ColumnIndex == clmnSelectInput.Index)
				{
					var item = dgvSignals.Rows[e.RowIndex].DataBoundItem as CycleSignalItemViewModel;
					// The input-selection dialog opens only for receiving signals; other rows
					// ignore the click.
					if (item == null || !(item.SettlementCycleSignal is ReceivingSettlementCycleSignal))
						return;

					using (var f = new SelectionInputTС(CZGConfig, item))
					{
						if (f.ShowDialog(this) == DialogResult.OK)
						{
							// The dialog edits the Temp values; they are copied to the real
							// properties through an undoable command only if the type or source
							// changed, so an unchanged OK adds nothing. Static Equals also
							// compares null sources.
							if (item.TelealarmType != item.TelealarmTypeTemp ||
								!Equals(item.SignalSource, item.SignalSourceTemp))
								ExecuteCommand(Resources.SCycleSignalFormBase_Changing_the_receiving_signal, () =>
								{
									item.TelealarmType = item.TelealarmTypeTemp;
									item.SignalSource = item.SignalSourceTemp;
								});
							UpdateParameters();
						}
					}
				}
				else if (e.ColumnIndex == clmnSchemeEditor.Index)
				{
					if (!(dgvSignals.Rows[e.RowIndex].DataBoundItem is CycleSignalItemViewModel itemViewModel))
						return;

					EditSubScheme(itemViewModel);
					// The calculation image depends on the edited scheme, so its cell is
					// repainted.
					dgvSignals.InvalidateCell(clmnCalculation.Index, e.RowIndex);
				}
		}

		private void EditSubScheme(CycleSignalItemViewModel itemViewModel)
		{
			// Stays at -1 for any signal that is neither a calculated telealarm nor a calculated
			// telemeasurement, and is passed to the editor unchanged.
			var sigType = (SchemeSignalType) (-1);

			switch (itemViewModel.SettlementCycleSignal)
			{
				case TelesignalizationCalculated _:
					sigType = SchemeSignalType.Telealarm;
					break;

				case TelemeasurementCalculated _:
					sigType = SchemeSignalType.Telemeasurement;
					break;
			}

			// The editor receives the existing elements only when the scheme data is a
			// List<LogicSchemeElement>, otherwise null. A result other than OK leaves the scheme
			// untouched.
			var ls = SchemeEditorDialog.Show(this, out var result,
				itemViewModel.SettlementCycleSignal.Scheme
					?.Data as List<LogicSchemeElement>,
				CZGConfig, itemViewModel.Name, sigType);
			if (result != DialogResult.OK)
				return;

			// The edited elements are wrapped in a new frame, then panel visibility, the
			// settlement cycle's automatic signal list and the generation view are refreshed in
			// turn.
			itemViewModel.Scheme = new CalculationBlockDataFrame(ls);
			UpdateControlParams();
			CZGConfig.SettlementCycle.SyncAutoSettlementSignalsList();
			UpdateSignalGenerationvView();
		}

		private void tcMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The view model switches its signal type first, so the column and generation updates
			// see the new selection.
			ViewModel.SelectSignalTypes(tcMain.SelectedTab == tpCalculated
				? CycleSignalType.Calculated
				: CycleSignalType.Receiving);
			UpdateColumsView();
			UpdateSignalGenerationvView();
		}

		protected virtual void UpdateColumsView()
		{
			// Calculated signals show the image and scheme-editor columns, and receiving signals
			// show the source and select-input columns. The coordination column follows
			// SyncEnabled on either tab.
			clmnCalculation.Visible = clmnSchemeEditor.Visible =
				ViewModel.SelectedType == CycleSignalType.Calculated;
			signalColumn.Visible = clmnSelectInput.Visible =
				ViewModel.SelectedType == CycleSignalType.Receiving;

			CoordinationColumn.Visible = CZGConfig.SettlementCycle.SyncEnabled;
		}

		private void actAddMeasurement_Update(object sender, EventArgs e)
		{
			actAddMeasurement.Enabled = ViewModel.AddMeasuringSignalCommand.Enabled;
		}


		private void pbScheme_SizeChanged(object sender, EventArgs e)
		{
			// The old buffer is disposed before a new one is made at the new size.
			_schemeBmp?.Dispose();
			_schemeBmp = new Bitmap(pbScheme.Width, pbScheme.Height);
		}


		private void pbScheme_Paint(object sender, PaintEventArgs e)
		{
			DrawMiniScheme(e.Graphics);
		}

		private void DrawMiniScheme(Graphics g)
		{
			if (_schemeBmp == null)
				return;

			// Nothing is drawn unless the current signal has a scheme whose data is an element
			// list.
			if (!(ViewModel.CurrentCycleSignal?.Scheme?.Data is List<LogicSchemeElement> ls))
				return;

			using (var canvas = Graphics.FromImage(_schemeBmp))
			{
				canvas.SmoothingMode = SmoothingMode.AntiAlias;

				// Margin in scheme units added on every side of the drawn bounds.
				const int withoutRelCont = 20;

				canvas.Clear(Color.White);

				// Only box and in/out elements contribute bounds, so those alone decide the
				// framing.
				var rl = ls
					.Where(x => x is BoxBorderLogicalElement || x is InOutElement)
					.SelectMany(x => ((LogicSchemeObject) x).GetAllBounds()).ToList();
				if (rl.Any())
				{
					var right = rl.Max(x => x.Left + x.Width) + withoutRelCont;
					var bottom = rl.Max(x => x.Top + x.Height) + withoutRelCont;
					var left = rl.Min(x => x.Left) - withoutRelCont;
					var top = rl.Min(x => x.Top) - withoutRelCont;

					// Fits the bounds into the bitmap by the tighter axis. Bounds of 200×100 give
					// ratio 2; in a 100×100 bitmap (ratio 1) the width wins and the scale is
					// 100/200 = 0.5. A bitmap wider than the scheme's ratio uses the height
					// instead.
					var ar = (float) (right - left) / (bottom - top);
					var pbAr = (float) _schemeBmp.Width / _schemeBmp.Height;
					if (ar < pbAr)
						ar = (float) _schemeBmp.Height / (bottom - top);
					else
						ar = (float) _schemeBmp.Width / (right - left);
					canvas.ScaleTransform(ar, ar);

					// Moves the bounds' top-left corner to the bitmap origin.
					canvas.TranslateTransform(-left, -top);
					var rect = new Rectangle(left, top, right, bottom);
					ls.ForEach(x =>
					{
						((LogicSchemeObject) x).SetCanvas(canvas);
						((LogicSchemeObject) x).Draw(rect);
					});
					canvas.ResetTransform();
				}

				// The border is green for a correct scheme and red otherwise, and is drawn even
				// when no elements gave bounds.
				canvas.DrawRectangle(ViewModel.CurrentCycleSignal.Scheme.SchemeIsCorrect ? Pens.LightGreen : Pens.Red,
					0, 0, _schemeBmp.Width - 1,
					_schemeBmp.Height - 1);
			}

			// The finished buffer is copied onto the picture box's own surface.
			g.DrawImage(_schemeBmp, new Point(0, 0));
		}

		private void pbScheme_DoubleClick(object sender, EventArgs e)
		{
			if (ViewModel.CurrentCycleSignal == null)
				return;

			EditSubScheme(ViewModel.CurrentCycleSignal);
			// The whole grid is repainted, since the edit can change the row's calculation image.
			dgvSignals.Invalidate();
		}

		private void dataGridViewSignalGeneration_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex >= dataGridViewSignalGeneration.RowCount || e.RowIndex < 0)
				return;

			var item =
				dataGridViewSignalGeneration.Rows[e.RowIndex]
					.DataBoundItem as SignalGenerationViewModel;
			// Rows with no item or a disabled item get the disabled background; CellBeginEdit
			// blocks edits only for disabled items.
			if (item == null || !item.Enabled)
				e.CellStyle.BackColor = Features.NotEnabledBackColor;
		}

		private void dataGridViewSignalGeneration_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= dataGridViewSignalGeneration.RowCount)
				return;

			var item =
				dataGridViewSignalGeneration.Rows[e.RowIndex]
					.DataBoundItem as SignalGenerationViewModel;
			if (item != null && !item.Enabled)
				e.Cancel = true;
		}

		private void propViewControlsParams_PropertyValueCellValidating(object sender,
			PropertiesViewCellValidatingEventArgs e)
		{
			if (!(e.PropertyItem is PropertiesViewNumericUpDown item))
				return;

			// Only the last-fix item is checked, found by its title. Text that is not an integer,
			// or lies outside Min..Max, shows an error and cancels the edit: "abc" and 301 are
			// rejected, 0 and 300 are accepted.
			if (item.PropertyTitle == Resources.SCycleSignalFormBase_Fixation_of_the_last_reliable_one_s &&
				!(int.TryParse(e.FormattedValue?.ToString(), out var parsedValue)
				  && parsedValue >= item.Min && parsedValue <= item.Max))
			{
				Common.Common.ShowError(Resources.SwitchResourceControl_MustBeInRange, item.Min, item.Max);

				e.Cancel = true;
			}
		}

		private void dgvSignals_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		/// <summary>
		/// Does nothing here; derived views can override it to validate cells.
		/// </summary>
		protected virtual void dgvSignals_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
		}
	}
}
