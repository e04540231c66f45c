/*
 * Shows the IEC 61850 attributes under the bound Node in a grid, one row per attribute wrapped in
 * a SignalViewModel, and filters the rows with four check actions. UpdateView builds and filters
 * the row models and binds them. It then replaces individual cells according to each row's state,
 * because a grid column has one fixed cell type. Clicking a row's select button opens
 * SignalSelectingDialog and creates or updates a LinkPrivate on the attribute's logical node; the
 * unlink button removes it. Both paths call OnSnapshot afterwards. Node must be set before
 * UpdateView runs, and Attributes, _dataSource and the grid rows share the same order, which
 * CellClick and CellParsing rely on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using IEC61850;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Intefaces;

namespace Melrevio.CZGForms.Controls
{
	public class SCLPrivateSignalsEditor : UserControl, IDisposable, IUpdatable
	{
		#region IUpdatable

		/// <summary>
		/// The getter always returns the same constant and the setter discards every assignment,
		/// including the designer's.
		/// </summary>
		public string Name { get => "Signals"; set { } }

		/// <summary>
		/// Builds a new list on each read, copied from the embedded image list.
		/// </summary>
		public List<Image> Images => imageList.Images.OfType<Image>().ToList();

		#endregion IUpdatable

		/// <summary>
		/// Attributes of the rows currently shown, in row order; UpdateView compares against it to
		/// skip rebinding when nothing changed.
		/// </summary>
		private List<Attribute61850> Attributes { get; set; } = new List<Attribute61850>();

		/// <summary>
		/// Row view models bound to the grid, index-aligned with Attributes and with the grid rows.
		/// </summary>
		private List<SignalViewModel> _dataSource = null;

		/// <summary>
		/// When true, CellClick removes the GOOSE, latched and deviation object types for
		/// attributes whose view model flags them.
		/// </summary>
		public bool IsSlowLogicSupported;

		/// <summary>
		/// Compared with Features.ControlECKByIEC61850Supported to decide whether ACT and
		/// status-only control rules apply.
		/// </summary>
		public CZGVersion CzgVersion;

		/// <summary>
		/// Invoked after a link is created, changed or removed.
		/// </summary>
		public SnapshotDelegate OnSnapshot;

		void Snapshot()
		{
			OnSnapshot?.Invoke();
		}

		/// <summary>
		/// Created on the first rebind and reused afterwards, with only its DataSource swapped.
		/// </summary>
		private BindingSource _bindingSource;

		public SCLPrivateSignalsEditor()
		{
			InitializeComponent();

			dgvSignals.DataSource = null;
			dgvSignals.Rows.Clear();
			dgvSignals.AutoGenerateColumns = false;
			dgvSignals.CellToolTipTextNeeded += dgvSignals_CellToolTipTextNeeded;
			clmnNum.DataPropertyName = nameof(SignalViewModel.Num);
			clmnUnLink.DataPropertyName = nameof(SignalViewModel.BtnUnLinkCaption);
			clmnAttr.DataPropertyName = nameof(SignalViewModel.SignalPath);
			clmnType.DataPropertyName = nameof(SignalViewModel.AttrType);
			// Every AttrType value is the column default; UpdateAttributeTypeCell narrows or
			// replaces it per row.
			clmnType.DataSource = Enum.GetValues(typeof(AttrType));
			clmnValue.DataPropertyName = nameof(SignalViewModel.SelectedSignal);
			clmnSelectSignalButton.DataPropertyName = nameof(SignalViewModel.BtnLinkCaption);
			clmnImg.DataPropertyName = nameof(SignalViewModel.Img);

			// Three actions lose their handler while the check states are initialised and get it
			// back afterwards; actConfigured keeps its handler throughout.
			actDisabled.Execute -= actShow_Execute;
			actLinked.Execute -= actShow_Execute;
			actUnlinked.Execute -= actShow_Execute;
			actLinked.Checked = actUnlinked.Checked
			= actConfigured.Checked
			= actConfigured.CheckOnClick
			= actUnlinked.CheckOnClick
			= actLinked.CheckOnClick
			= actDisabled.CheckOnClick = true;

			// Disabled rows start hidden, while the other three states start shown.
			actDisabled.Checked = false;
			actDisabled.Execute += actShow_Execute;
			actLinked.Execute += actShow_Execute;
			actUnlinked.Execute += actShow_Execute;
		}


		/// <summary>
		/// Gets the list of attributes, builds a view model for each, and keeps only the states
		/// whose filter action is checked. Num is assigned before filtering, so shown numbers keep
		/// their place in the full list: with five attributes and rows 2 and 4 filtered out, the
		/// grid shows 1, 3, 5.
		/// </summary>
		public void UpdateView()
		{
			var list = new List<Attribute61850>();
			if (!(Node is AttributeQuality))
			{
				list.AddRange(Node.GetAllSubElements<Attribute61850>());
				// Sub-elements of quality attributes are removed, so each quality appears as one
				// row rather than as its parts.
				var q = list.OfType<AttributeQuality>().SelectMany(x => x.SubElements);
				list = list.Except(q.Select(x => (Attribute61850)x)).ToList();
			}
			// An attribute Node is appended after its own sub-elements; a quality Node yields only
			// itself.
			if (Node is Attribute61850) list.Add((Attribute61850)Node);
			var ind = 1;
			var datasource = list
				.Select(x =>
				{
					var t = new SignalViewModel(x, this);
					t.Num = ind++;
					return t;
				})
				.AsParallel()
				.AsOrdered()
				.Where(x =>
					actLinked.Checked && x.Type == SignalViewModel.SignalType.Linked
					|| actUnlinked.Checked && x.Type == SignalViewModel.SignalType.Unlinked
					|| actDisabled.Checked && x.Type == SignalViewModel.SignalType.Disabled
					|| actConfigured.Checked && x.Type == SignalViewModel.SignalType.Configuring)
				.ToList();

			list = datasource.Select(x => x.Attribute).ToList();
			// Same attributes in the same order: only repaint, keeping the cells that an earlier
			// pass replaced.
			if (Attributes.SequenceEqual(list))
			{
				dgvSignals.Invalidate();
				return;
			}
			Attributes = list;
			_bindingSource = _bindingSource ?? new BindingSource();
			_bindingSource.DataSource = _dataSource = datasource;
			dgvSignals.DataSource = _bindingSource;

			// Binding resets every row to the column templates, so each row's cells are re-adapted
			// to its state here.
			for (var i = 0; i < _dataSource.Count; i++)
			{
				var dataSource = _dataSource[i];
				var attr = dataSource.Attribute;
				switch (dataSource.Type)
				{
					case SignalViewModel.SignalType.Linked:
					case SignalViewModel.SignalType.Unlinked:
						UpdateAttributeTypeCell(i);
						break;
					// Disabled rows get plain read-only text cells in place of the value, button
					// and type cells, so nothing in them can be clicked or edited.
					case SignalViewModel.SignalType.Disabled:
						var row = dgvSignals.Rows[i];
						row.Cells[clmnValue.Index].Dispose();
						row.Cells[clmnValue.Index] = new DataGridViewTextBoxCell();
						row.Cells[clmnValue.Index].ReadOnly = true;
						row.Cells[clmnSelectSignalButton.Index].Dispose();
						row.Cells[clmnSelectSignalButton.Index] = new DataGridViewTextBoxCell();
						row.Cells[clmnType.Index].Dispose();
						row.Cells[clmnType.Index] = new DataGridViewTextBoxCell();
						row.Cells[clmnUnLink.Index].Dispose();
						row.Cells[clmnUnLink.Index] = new DataGridViewTextBoxCell();
						var dgvcb = row.Cells[clmnUnLink.Index];
						var dgvcb1 = row.Cells[clmnType.Index];
						var readonly1 = row.Cells[clmnSelectSignalButton.Index].ReadOnly =
							row.Cells[clmnValue.Index].ReadOnly = true;
						dgvcb1.ReadOnly =
							dgvcb.ReadOnly = readonly1;
						break;
					// Configuring rows lose their buttons and type selector. Their value cell
					// becomes a check box for a bool attribute, or a combo box when more than one
					// allowed value exists. Otherwise it stays text.
					case SignalViewModel.SignalType.Configuring:
						var row2 = dgvSignals.Rows[i];
						row2.Cells[clmnType.Index].Dispose();
						row2.Cells[clmnType.Index] = new DataGridViewTextBoxCell();
						row2.Cells[clmnUnLink.Index].Dispose();
						row2.Cells[clmnUnLink.Index] = new DataGridViewTextBoxCell();
						var dgvrt1 = row2.Cells[clmnType.Index];
						dgvrt1.ReadOnly =
							row2.Cells[clmnUnLink.Index].ReadOnly = true;
						row2.Cells[clmnSelectSignalButton.Index].Dispose();
						row2.Cells[clmnSelectSignalButton.Index] = new DataGridViewTextBoxCell();
						row2.Cells[clmnSelectSignalButton.Index].ReadOnly = true;
						// Without value parameters the value cell keeps the column's read-only
						// text cell.
						if (attr.PropValueParam == null) break;
						switch (attr)
						{
							case AttributeBool _:
								row2.Cells[clmnValue.Index].Dispose();
								var dataGridViewCheckBoxCell = new DataGridViewCheckBoxCell();
								row2.Cells[clmnValue.Index] = dataGridViewCheckBoxCell;
								break;
							default:
								if (attr.PropValueParam.Values.Count > 1)
								{
									row2.Cells[clmnSelectSignalButton.Index].Dispose();
									row2.Cells[clmnSelectSignalButton.Index] = new DataGridViewTextBoxCell();
									row2.Cells[clmnSelectSignalButton.Index].ReadOnly = true;
									row2.Cells[clmnValue.Index].Dispose();
									row2.Cells[clmnValue.Index] = new DataGridViewComboBoxCell
									{
										DataSource =
											dataSource
												.Attribute.PropValueParam.Values
									};
								}
								break;
						}
						// Software-revision and vendor attributes stay read-only even when
						// configurable.
						row2.Cells[clmnValue.Index].ReadOnly = attr.IsSwRev || attr.IsVendor;
						break;
				}
			}
		}

		/// <summary>
		/// Index i is checked against both the grid and _dataSource, because it can come from a
		/// click on a stale row. The type cell becomes a read-only text cell when no LinkPrivate
		/// points at the attribute or at most one type applies. Otherwise it is an editable combo
		/// of the candidate types, for example three types for a linked attribute give three
		/// entries. An existing combo cell is reused.
		/// </summary>
		private void UpdateAttributeTypeCell(int i)
		{
			if (i < 0 || i >= dgvSignals.RowCount) return;
			if (i >= _dataSource.Count) return;
			var att = _dataSource[i].Attribute;
			var dgvcb = dgvSignals.Rows[i].Cells[clmnType.Index];
			var atm = SignalsTypes.GetAttrTypes(att);
			// All is true for an empty SignalsList as well, so an LN without a signals container
			// always gets the read-only text cell.
			if (SignalsList.All(x => (Attribute61850)x.Attribute != att) || atm.Count <= 1)
			{
				dgvcb?.Dispose();
				dgvSignals[clmnType.Index, i] = dgvcb = new DataGridViewTextBoxCell();
				dgvcb.ReadOnly = true;

			}
			else
			{
				if (!(dgvcb is DataGridViewComboBoxCell))
				{
					dgvcb?.Dispose();
					dgvcb = new DataGridViewComboBoxCell();
					dgvSignals[clmnType.Index, i] = dgvcb;
				}

				((DataGridViewComboBoxCell)dgvcb).DataSource = atm;
				dgvcb.ReadOnly = false;
			}
		}

		/// <summary>
		/// Disposes each direct child control, which here is only groupBox1, then runs the base
		/// disposal.
		/// </summary>
		public void Dispose()
		{
			foreach (var c in Controls)
				(c as IDisposable)?.Dispose();
			base.Dispose();
		}

		#region Binded

		/// <summary>
		/// Recomputed on every read: a logical device yields every LinkPrivate beneath it, and
		/// other nodes use their nearest AnyLN's signals container. An empty list is returned when
		/// either is missing.
		/// </summary>
		public IEnumerable<LinkPrivate> SignalsList
		{
			get
			{
				if (Node is LogicalDevice) return Node.GetAllSubElements<LinkPrivate>();
				var anyLN = Node.GetParent<AnyLN>();
				return anyLN?.SignalsContainer == null
					? new List<LinkPrivate>()
					: anyLN.SignalsContainer.GetAllSubElements<LinkPrivate>();
			}
		}

		/// <summary>
		/// Root of the displayed attributes; UpdateView dereferences it, so it must be set first.
		/// </summary>
		public BaseElement61850 Node { get; set; }

		#endregion Binded


		#region GUIMethods

		private void dgvSignals_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Header clicks arrive with row index -1 and are ignored, as are rows that cannot link
			// or sit outside any logical node.
			if (e.RowIndex < 0 || e.RowIndex >= dgvSignals.RowCount) return;
			var vm = _dataSource[e.RowIndex];
			if (!vm.CanLinkSignal) return;
			var anyLN = vm.Attribute.GetParent<AnyLN>();
			if (anyLN == null) return;
			if (e.ColumnIndex == clmnSelectSignalButton.Index)
			{
				if (Node == null) return;
				var devCont = Node.GetParent<DevContainer>();
				List<ObjectTypesEnum> objTypes;
				var attrsTypes = new List<AttrType>();

				// Control values offer only Crossswitch in GGIO nodes and SignalBool elsewhere.
				// attrsTypes stays empty for them, so no Signal type is derived.
				if (vm.Attribute.IsCtlVal)
				{
					if (anyLN.IsGGIO) objTypes = new List<ObjectTypesEnum> { ObjectTypesEnum.Crossswitch };
					else objTypes = new List<ObjectTypesEnum> { ObjectTypesEnum.SignalBool };
				}
				else
				{
					attrsTypes = SignalsTypes.GetAttrTypes(vm.Attribute);
					objTypes = SignalsTypes.GetSignalTypes(attrsTypes);
					if (IsSlowLogicSupported && vm.NotSupportedSlowLogicOrGooseIn)
					{
						objTypes.Remove(ObjectTypesEnum.GooseIn);
						objTypes.Remove(ObjectTypesEnum.GooseQuality);
						objTypes.Remove(ObjectTypesEnum.GooseTime);
						objTypes.Remove(ObjectTypesEnum.LatchedDO);
						objTypes.Remove(ObjectTypesEnum.SDeviation);
					}

				}

				if (CzgVersion >= Features.ControlECKByIEC61850Supported)
				{
					// Finds the first ACT data object in the LN that holds a bool attribute with
					// this path, and reads its ctlModel value.
					var ctlModel =
						anyLN.GetAllSubElements<DO>()
							.Where(x => x.GetAllSubElements<AttributeBool>().Any(a => string.Equals(a.Path, vm.Attribute.Path)))
							?.FirstOrDefault(x => x.Cdc == CDCEnum.ACT)?.GetAllSubElements<EDAttribute>()
							?.FirstOrDefault(x => x.IsCtlModel)?.Value;
					// A status-only control model, or an attribute inside an ACT object, narrows
					// the choice to OutputSignal only.
					if (ctlModel == "status-only" || vm.Attribute.GetParent<DO>()?.Cdc == CDCEnum.ACT) objTypes = new List<ObjectTypesEnum> { ObjectTypesEnum.OutputSignal };
				}

				// Cancelling or choosing nothing leaves the model untouched and takes no snapshot.
				using (var v = new SignalSelectingDialog(devCont, objTypes, vm))
				{
					if (v.ShowDialog() != DialogResult.OK || v.SelectedSignal == null) return;
					var selected = v.SelectedSignal;
					var linkPrivate = vm.LinkPrivate;
					if (linkPrivate == null)
					{
						// A new link is a ControlPrivate for control values. Otherwise it is a
						// Signal typed with the first candidate AttrType, or the enum default when
						// there is none.
						linkPrivate = vm.Attribute.IsCtlVal ? (LinkPrivate)new ControlPrivate() : new Signal
						{
							AttrType = attrsTypes.Any() ? attrsTypes.First() : default(AttrType)
						};
						linkPrivate.Attribute = vm.Attribute;
						anyLN.AddElement(linkPrivate);
					}
					// Reselecting the current object returns early, with no snapshot and no cell
					// refresh.
					if (linkPrivate.ObjectValue == selected.Value) return;
					linkPrivate.Type = selected.Type;
					linkPrivate.ObjectValue = selected.Value;
					// Dataset selections are wrapped in a SignalFromDO, and both sync data sets
					// record the path of the attribute's parent.
					if (selected.Value is IDataSetViewModel)
					{
						var t = (IDataSetViewModel)selected.Value;
						var sdo = new SignalFromDO();
						sdo.SourceSignal = GetSignalTypeDescription(selected.Type);
						sdo.TitleWithNumber = t.TitleWithNumber ?? string.Empty;
						sdo.Signal = t;
						t.SyncDataSet.FullPathSignal = sdo.SyncDataSet.FullPathSignal = vm.Attribute.Parent.Path;
						linkPrivate.SignalDO = sdo;
					}
					// Runs after Type, ObjectValue and SignalDO are all set, so it sees the final
					// link.
					linkPrivate.RecalcParams();
				}

				Snapshot();
				// The attribute now has a link, so its type cell may turn into a combo box.
				UpdateAttributeTypeCell(e.RowIndex);
			}
			else if (e.ColumnIndex == clmnUnLink.Index)
			{
				if (vm.LinkPrivate != null)
				{
					// The dataset's stored path is cleared before the link is removed, so it no
					// longer points at this attribute.
					if (vm.LinkPrivate.ObjectValue is IDataSetViewModel)
						((IDataSetViewModel)vm.LinkPrivate.ObjectValue).SyncDataSet.FullPathSignal = string.Empty;
					vm.LinkPrivate.Remove();
					Snapshot();
				}
			}
		}

		/// <summary>
		/// Handling the event, even with an empty body, stops the grid from showing its default
		/// error dialog for cell value errors.
		/// </summary>
		private void dgvSignals_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{

		}

		/// <summary>
		/// Each filter toggle rebuilds the rows through UpdateView.
		/// </summary>
		private void actShow_Execute(object sender, EventArgs e)
		{
			UpdateView();
		}

		private void dgvSignals_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			if ((e.RowIndex < 0 || e.RowIndex >= dgvSignals.RowCount) || e.ColumnIndex != clmnValue.Index) return;
			var a = Attributes[e.RowIndex];
			if (_dataSource[e.RowIndex].Type == SignalViewModel.SignalType.Configuring && a.PropValueParam != null)
			{
				// Typed text that matches one of several allowed values is kept as it is, without
				// the grid's own conversion.
				if (a.PropValueParam.Values.Count > 1 && a.PropValueParam.Values.Contains(e.Value))
					e.ParsingApplied = true;
			}
		}

		private void dgvSignals_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			// Negative indexes mean header cells, which get no tooltip.
			if (e.ColumnIndex < 0 || e.RowIndex < 0)
				return;
			// Only real button cells get tooltips; rows where the buttons were replaced by text
			// cells get none.
			if ((e.ColumnIndex == clmnSelectSignalButton.Index || e.ColumnIndex == clmnUnLink.Index) &&
				dgvSignals[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell)
				e.ToolTipText = e.ColumnIndex == clmnSelectSignalButton.Index
					? Resources.SelectSignal
					: Resources.DeleteSignal;
		}

		#endregion GUIMethods

		#region Component Designer generated code

		/// <summary>
		/// Holds actionList1 and imageList so that Dispose(bool) releases them.
		/// </summary>
		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a group box holding the filter tool strip and the grid. It defines the grid's
		/// seven columns and binds each filter menu item to its action through SetAction.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle valueCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCLPrivateSignalsEditor));
			System.Windows.Forms.DataGridViewCellStyle linkedCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.dgvSignals = new System.Windows.Forms.DataGridView();
			this.clmnNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnImg = new System.Windows.Forms.DataGridViewImageColumn();
			this.clmnAttr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnSelectSignalButton = new System.Windows.Forms.DataGridViewButtonColumn();
			this.clmnType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.clmnUnLink = new System.Windows.Forms.DataGridViewButtonColumn();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
			this.actLinked = new Crad.Windows.Forms.Actions.Action();
			this.actUnlinked = new Crad.Windows.Forms.Actions.Action();
			this.actDisabled = new Crad.Windows.Forms.Actions.Action();
			this.actConfigured = new Crad.Windows.Forms.Actions.Action();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewCheckBoxNoCacheColumn1 = new DataGridViewCheckBoxNoCacheColumn();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvSignals)).BeginInit();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(799, 564);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.toolStrip1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(793, 545);
			this.panel1.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dgvSignals);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 25);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(793, 520);
			this.panel2.TabIndex = 1;
			// 
			// dgvSignals
			// 
			this.dgvSignals.AllowUserToAddRows = false;
			this.dgvSignals.AllowUserToDeleteRows = false;
			this.dgvSignals.AllowUserToResizeRows = false;
			this.dgvSignals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvSignals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.clmnNum,
			this.clmnImg,
			this.clmnAttr,
			this.clmnValue,
			this.clmnSelectSignalButton,
			this.clmnType,
			this.clmnUnLink});
			this.dgvSignals.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvSignals.Location = new System.Drawing.Point(0, 0);
			this.dgvSignals.Name = "dgvSignals";
			this.dgvSignals.Size = new System.Drawing.Size(793, 520);
			this.dgvSignals.TabIndex = 0;
			this.dgvSignals.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSignals_CellClick);
			this.dgvSignals.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvSignals_CellParsing);
			this.dgvSignals.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSignals_DataError);
			// 
			// clmnNum
			// 
			this.clmnNum.HeaderText = "№";
			this.clmnNum.Name = "clmnNum";
			this.clmnNum.ReadOnly = true;
			this.clmnNum.Width = 50;
			// 
			// clmnImg
			// 
			this.clmnImg.HeaderText = "";
			this.clmnImg.Image = Resources.signal;
			this.clmnImg.Name = "clmnImg";
			this.clmnImg.ReadOnly = true;
			this.clmnImg.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.clmnImg.Width = 24;
			// 
			// clmnAttr
			// 
			this.clmnAttr.HeaderText = "Attribute";
			this.clmnAttr.Name = "clmnAttr";
			this.clmnAttr.ReadOnly = true;
			this.clmnAttr.Width = 250;
			// 
			// clmnValue
			// 
			valueCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.clmnValue.DefaultCellStyle = valueCellStyle;
			this.clmnValue.HeaderText = "Value";
			this.clmnValue.Name = "clmnValue";
			this.clmnValue.ReadOnly = true;
			this.clmnValue.Width = 250;
			// 
			// clmnSelectSignalButton
			// 
			this.clmnSelectSignalButton.HeaderText = "";
			this.clmnSelectSignalButton.Name = "clmnSelectSignalButton";
			this.clmnSelectSignalButton.ReadOnly = true;
			this.clmnSelectSignalButton.Width = 20;
			// 
			// clmnType
			// 
			this.clmnType.HeaderText = "Type";
			this.clmnType.Name = "clmnType";
			this.clmnType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// clmnUnLink
			// 
			this.clmnUnLink.HeaderText = "";
			this.clmnUnLink.Name = "clmnUnLink";
			this.clmnUnLink.ReadOnly = true;
			this.clmnUnLink.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.clmnUnLink.Width = 30;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripDropDownButton1});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(793, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripDropDownButton1
			// 
			this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem2,
			this.toolStripMenuItem3,
			this.toolStripMenuItem4,
			this.toolStripMenuItem5});
			this.toolStripDropDownButton1.Image = Resources.broken_link;
			this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Size = new System.Drawing.Size(29, 22);
			this.toolStripDropDownButton1.Text = Resources.SignalFilter;
			// 
			// toolStripMenuItem2
			// 
			this.actionList1.SetAction(this.toolStripMenuItem2, this.actLinked);
			this.toolStripMenuItem2.Image = Resources.signal;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(224, 22);
			this.toolStripMenuItem2.Text = "Связанные";
			// 
			// toolStripMenuItem3
			// 
			this.actionList1.SetAction(this.toolStripMenuItem3, this.actUnlinked);
			this.toolStripMenuItem3.Image = Resources.signal1;
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(224, 22);
			this.toolStripMenuItem3.Text = "Непривязанные";
			// 
			// toolStripMenuItem4
			// 
			this.actionList1.SetAction(this.toolStripMenuItem4, this.actDisabled);
			this.toolStripMenuItem4.Image = Resources.signal2;
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(224, 22);
			this.toolStripMenuItem4.Text = "Недоступные для привязки";
			// 
			// toolStripMenuItem5
			// 
			this.actionList1.SetAction(this.toolStripMenuItem5, this.actConfigured);
			this.toolStripMenuItem5.Image = Resources.signal3;
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(224, 22);
			this.toolStripMenuItem5.Text = "Значение";
			// 
			// actionList1
			// 
			this.actionList1.Actions.Add(this.actUnlinked);
			this.actionList1.Actions.Add(this.actLinked);
			this.actionList1.Actions.Add(this.actDisabled);
			this.actionList1.Actions.Add(this.actConfigured);
			this.actionList1.ContainerControl = null;
			// 
			// actLinked
			// 
			this.actLinked.Image = Resources.signal;
			this.actLinked.Text = "Связанные";
			this.actLinked.Execute += new System.EventHandler(this.actShow_Execute);
			// 
			// actUnlinked
			// 
			this.actUnlinked.Image = Resources.signal1;
			this.actUnlinked.Text = "Непривязанные";
			this.actUnlinked.Execute += new System.EventHandler(this.actShow_Execute);
			// 
			// actDisabled
			// 
			this.actDisabled.Image = Resources.signal2;
			this.actDisabled.Text = "Недоступные для привязки";
			this.actDisabled.Execute += new System.EventHandler(this.actShow_Execute);
			// 
			// actConfigured
			// 
			this.actConfigured.Image = Resources.signal3;
			this.actConfigured.Text = "Значение";
			this.actConfigured.Execute += new System.EventHandler(this.actShow_Execute);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "signal.png");
			this.imageList.Images.SetKeyName(1, "signal1.png");
			this.imageList.Images.SetKeyName(2, "verify.png");
			this.imageList.Images.SetKeyName(3, "signal2.png");
			this.imageList.Images.SetKeyName(4, "signal3.png");
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "№";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Width = 50;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.HeaderText = "Attribute";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Width = 250;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.HeaderText = "Signal";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.Width = 250;
			// 
			// dataGridViewComboBoxColumn1
			// 
			this.dataGridViewComboBoxColumn1.HeaderText = "Type";
			this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
			this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dataGridViewCheckBoxNoCacheColumn1
			// 
			linkedCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewCheckBoxNoCacheColumn1.DefaultCellStyle = linkedCellStyle;
			this.dataGridViewCheckBoxNoCacheColumn1.HeaderText = "Linked";
			this.dataGridViewCheckBoxNoCacheColumn1.Name = "dataGridViewCheckBoxNoCacheColumn1";
			this.dataGridViewCheckBoxNoCacheColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewCheckBoxNoCacheColumn1.Width = 50;
			// 
			// SCLPrivateSignalsEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "SCLPrivateSignalsEditor";
			this.Size = new System.Drawing.Size(799, 564);
			this.groupBox1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvSignals)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Rows are bound through _bindingSource to _dataSource, so a row index also indexes
		/// Attributes and _dataSource.
		/// </summary>
		private System.Windows.Forms.DataGridView dgvSignals;
		private Crad.Windows.Forms.Actions.ActionList actionList1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn1;
		private Crad.Windows.Forms.Actions.Action actUnlinked;
		private System.Windows.Forms.ImageList imageList;
		private Crad.Windows.Forms.Actions.Action actLinked;
		private Crad.Windows.Forms.Actions.Action actDisabled;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private Crad.Windows.Forms.Actions.Action actConfigured;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
		/// <summary>
		/// Cells are addressed by these columns' Index values, so reordering the columns in the
		/// designer keeps the code valid.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnNum;
		private System.Windows.Forms.DataGridViewImageColumn clmnImg;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnAttr;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnValue;
		private System.Windows.Forms.DataGridViewButtonColumn clmnSelectSignalButton;
		private System.Windows.Forms.DataGridViewComboBoxColumn clmnType;
		private System.Windows.Forms.DataGridViewButtonColumn clmnUnLink;

		#endregion
	}
}
