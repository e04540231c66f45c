/*
 * Sets up a form for editing chains and vectors. Two list views show the chains and vectors, and
 * each list item's Tag carries the object it displays. The current chain and current vector are
 * kept in step with the list selection through paired properties: the single-item setters delegate
 * to the multi-item setters. The constructor first lets InitializeComponent create the controls.
 * It then creates four chain view models and binds the chain controls to them, and fills the
 * fourteen-row vector parameter grid with labels, cell types and defaults. Last, it wraps the
 * reload and update methods into view update actions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGForms.Controls;
using Melrevio.UUtils;

namespace Melrevio.CZGForms
{
	public partial class AnalogInputsForm : CZGDocumentView
	{
		/// <summary>
		/// The six general rows (0 to 5) and the eight rows counted further down (6 to 13) add up
		/// to the 14 rows the constructor gives the vector grid. The constructor addresses rows 0
		/// to 9 by literal numbers, so moving a row means changing both the constant and that
		/// literal.
		/// </summary>
		private const int VectorGeneralParameterCount = 6;
		private const int VectorNameRowIndex = 0;
		private const int VectorTypeRowIndex = 1;
		private const int VectorNominalRowIndex = 2;
		private const int VectorTransformationRowIndex = 3;
		private const int VectorNominalGroupRowIndex = 4;
		private const int VectorARMVisibleRowIndex = 5;

		/// <summary>
		/// The eight further rows start right after the general ones, so the last index is 6 + 8 -
		/// 1 = 13, the harmonic number row.
		/// </summary>
		private const int ProtectVectorParameterCount = 8;
		private const int ProtectVectorSensorInputValueRowIndex = 6;
		private const int ProtectVectorSensorOutputValueRowIndex = 7;
		private const int ProtectVectorSensorTypeRowIndex = 8;
		private const int ProtectVectorSensorMinValueRowIndex = 9;
		private const int ProtectVectorSensorMaxValueRowIndex = 10;
		private const int ProtectVectorIndicationCoeffRowIndex = 11;
		private const int ProtectVectorDecimationCountRowIndex = 12;
		private const int ProtectVectorHurmonicNumberRowIndex = 13;

		/// <summary>
		/// Each of these is created once in the constructor with this form passed in and bound
		/// there to its group of chain controls. Because they are readonly, the same instances
		/// serve every chain the form shows.
		/// </summary>
		private readonly CzgChainViewModel currentChainViewModel;
		private readonly CzgRealChainViewModel currentRealChainViewModel;
		private readonly CzgCalculatedChainViewModel currentCalculatedChainViewModel;
		private readonly CzgDecimationChainViewModel currentDecimationChainViewModel;
		private bool _reloadingChains = false;
		private bool _reloadingVectors = false;

		/// <summary>
		/// These backing fields are written by the property setters below. The SelectedChains and
		/// SelectedVectors setters assign them directly rather than through CurrentChain or
		/// CurrentVector, so setting the selection never re-enters the single-item setters.
		/// </summary>
		private CZGChain m_CurrentChain;
		private CZGVector m_CurrentVector;

		/// <summary>
		/// Assigning a different instance, compared by reference, selects exactly that one list
		/// item. Assigning the same instance again does nothing, so the list selection is left
		/// untouched. Null is passed on as an empty array, which the SelectedChains setter turns
		/// into a null current chain with every item deselected.
		/// </summary>
		private CZGChain CurrentChain
		{
			get { return m_CurrentChain; }
			set
			{
				if (!ReferenceEquals(m_CurrentChain, value))
				{
					m_CurrentChain = value;
					SelectedChains = (m_CurrentChain != null) ? new[] { m_CurrentChain } : new CZGChain[0];
				}
			}
		}

		/// <summary>
		/// The selection is read live from the list view, casting each selected item's Tag to
		/// CZGChain. The result follows list order and is empty when nothing is selected.
		/// </summary>
		private CZGChain[] SelectedChains
		{
			get
			{
				return lstVwChains.Items.Cast<ListViewItem>()
					.Where(itm => itm.Selected)
					.Select(itm => (CZGChain)itm.Tag).ToArray();
			}
			// The current chain becomes the given chain with the lowest Index: for chains with
			// Index 3 and 1, it is the one with Index 1. Every list item is then selected or
			// deselected by whether its Tag is in the array, so items not named lose their
			// selection. An empty array leaves a null current chain through FirstOrDefault.
			set
			{
				if (value != null)
				{
					m_CurrentChain = value.OrderBy(chain => chain.Index).FirstOrDefault();
					foreach (var listViewItem in lstVwChains.Items.Cast<ListViewItem>())
						listViewItem.Selected = value.Contains((CZGChain)listViewItem.Tag);
				}
				else
				{
					// A null array clears the current chain and all selected items at once.
					m_CurrentChain = null;
					lstVwChains.SelectedItems.Clear();
				}
			}
		}

		/// <summary>
		/// This follows the same pattern as CurrentChain, except that null is passed on as null and
		/// reaches the clearing branch of SelectedVectors instead of an empty array. The end state
		/// is the same: no current vector and nothing selected.
		/// </summary>
		private CZGVector CurrentVector
		{
			get { return m_CurrentVector; }
			set
			{
				if (!ReferenceEquals(value, m_CurrentVector))
				{
					m_CurrentVector = value;
					SelectedVectors = (m_CurrentVector != null) ? new[] { m_CurrentVector } : null;
				}
			}
		}

		private CZGVector[] SelectedVectors
		{
			get
			{
				// Like SelectedChains, this reads the live selection and casts each selected
				// item's Tag, here to CZGVector.
				return lstVwVectors.Items.Cast<ListViewItem>()
					.Where(itm => itm.Selected)
					.Select(itm => (CZGVector)itm.Tag).ToArray();
			}
			set
			{
				if (value != null)
				{
					// As with chains, the vector with the lowest Index becomes current. Each list
					// item is compared through GetListItemVector and selected only if its vector
					// is in the array.
					m_CurrentVector = value.OrderBy(vect => vect.Index).FirstOrDefault();
					foreach (var listViewItem in lstVwVectors.Items.Cast<ListViewItem>())
						listViewItem.Selected = value.Contains(GetListItemVector(listViewItem));
				}
				else
				{
					// A null array clears both the current vector and the list's selection.
					m_CurrentVector = null;
					lstVwVectors.SelectedItems.Clear();
				}
			}
		}

		/// <summary>
		/// These are assigned at the end of the constructor by CreateViewUpdateAction, wrapping
		/// ReloadChains, UpdateCurrentChainView and UpdateChainsTitlesInChainsList. They remain
		/// null until then.
		/// </summary>
		protected CzgDocumentViewBase.IViewUpdateAction ViewUpdateAction_ReloadChains;
		protected CzgDocumentViewBase.IViewUpdateAction ViewUpdateAction_UpdateCurrentChainView;
		protected CzgDocumentViewBase.IViewUpdateAction ViewUpdateAction_UpdateChainsTitlesInChainsList;

		/// <summary>
		/// These are the vector counterparts, wrapping ReloadVectors, UpdateCurrentVectorView and
		/// UpdateVectorsTitlesInVectorList.
		/// </summary>
		protected CzgDocumentViewBase.IViewUpdateAction ViewUpdateAction_ReloadVectors;
		protected CzgDocumentViewBase.IViewUpdateAction ViewUpdateAction_UpdateCurrentVectorView;
		protected CzgDocumentViewBase.IViewUpdateAction ViewUpdateAction_UpdateVectorsTitlesInVectorsList;

		private bool m_lstVwChainsResized;
		private bool m_lstVwVectorsResized;

		private System.ComponentModel.IContainer components = null;
		private ImageList imageList1;
		private SplitContainer splitContainer1;
		private Panel panel1;
		private Panel panel2;
		private ToolStrip toolStrip1;
		private ToolStrip toolStrip2;
		private ToolStripLabel toolStripLabel1;
		private ToolStripLabel toolStripLabel2;
		private SplitContainer splitContainerChains;
		private ToolStrip toolStrip3;
		private ToolStripButton tlStrpBtnDeleteChain;
		private SplitContainer splitContainerVectors;
		private ToolStrip toolStrip4;
		private ToolStripButton tlStrpBtnRemoveProtect;
		private GroupBox grpBxChainParameters;
		private GroupBox grpBxChainCalculate;
		private ComboBox cmbBxChainFunction;
		private Label label2;
		private DataGridView dtGrdChainFunctionOperands;
		private Label label1;
		private GroupBox grpBxRealChainSignalSource;
		private Label lblSensorInput;
		private Label label3;
		private ComboBox cmbBxSensorInput;
		private ComboBox cmbBxSensor;
		private GroupBox grpBxDecimationChain;
		private ComboBox cmbBxDecimationStep;
		private Label label4;
		private ComboBox cmbBxDecimationChain;
		private Label label5;
		private DataGridViewTextBoxColumn Column5;
		private DataGridViewComboBoxColumn Column6;
		private GroupBox grpBxVectorParameters;
		private DataGridView dataGrdVwVectorParameters;
		private GroupBox grpBxSamples;
		private CheckedListBox chkLstBxSamples;
		private Label label6;
		private GroupBox grpBxVectorCalculate;
		private DataGridView dtGrdVectorFunctionOperands;
		private Label label7;
		private ComboBox cmbBxVectorFunction;
		private Label label8;
		private ComboBox cmbBxRoughADCChannel;
		private ComboBox cmbBxPrecisionADCChannel;
		private Label label9;
		private ComboBox cmbBxADCBlock;
		private Label label11;
		private Label label10;
		private ToolStripButton tlStrpBtnChainFrequencyGroups;
		private GroupBox grpBxRealVectorSourceChain;
		private ComboBox cmbBxRealVectorHarmonicNumber;
		private ComboBox cmbBxRealVectorSourceChain;
		private Label label13;
		private Label label12;
		private DataGridViewTextBoxColumn Column3;
		private DataGridViewTextBoxColumn Column4;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private GroupBox grpBxSourceVector;
		private Label label14;
		private ComboBox cmbBxSourceVector;
		private ToolStripButton tlStrpBtnVectorNominalGroups;
		private Label lblVectorSamplesCount;
		private Label label15;
		private CheckBox chkBxVectorSamplesDiffProtectUsing;
		private RadioButton rdBtnVectorSamplesManualSetting;
		private RadioButton rdBtnVectorSamplesAutoSetting;
		private ToolStripButton tlStrpBtnUpChain;
		private ToolStripButton tlStrpBtnDownChain;
		private ToolStripButton tlStrpBtnUpVector;
		private ToolStripButton tlStrpBtnDownVector;
		private ContextMenuStrip cntxtMnuStrpVectorList;
		private ToolStripMenuItem tlStrpCntxtMnuItmAddRealVector;
		private ToolStripMenuItem tlStrpCntxtMnuItmAddCalculatedVector;
		private ToolStripMenuItem tlStrpCntxtMnuItmAddVirtualVector;
		private ToolStripMenuItem tlStrpCntxtMnuItmAddAvarageVector;
		private ContextMenuStrip cntxtMnuStrpChainList;
		private ToolStripMenuItem tlStrpCntxtMnuItmAddRealChain;
		private ToolStripMenuItem tlStrpCntxtMnuItmAddCalculatedChain;
		private ToolStripMenuItem tlStrpCntxtMnuItmAddDecimationChain;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem tlStrpCntxtMnuItmDeleteChain;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem cntxtMnuItmDeleteVector;
		private ListView lstVwChains;
		private ColumnHeader columnHeader1;
		private ListView lstVwVectors;
		private ColumnHeader columnHeader2;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem cntxtMnuItmAddRealVectorsFromChains;
		private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
		private ToolStripButton tlStrpMnuItmAddRealChain;
		private GroupBox grpBxRealChainAnalogInputs;
		private DataGridView dtGrdVwAnalogInputs;
		private DataGridViewTextBoxColumn Column7;
		private DataGridViewComboBoxColumn Column8;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
		private PropertiesView propVwChainGeneralParameters;
		private Label lblChainFunctionDescription;
		private DataGridViewTextBoxColumn Column9;
		private DataGridViewComboBoxColumn Column10;

		public AnalogInputsForm()
		{
			// This call must come first. The control fields have no initializers, and every
			// following statement dereferences them.
			InitializeComponent();

 			// The general chain parameter panel gets four rows, each tied by DataPropertyName to a
 			// property of currentChainViewModel. Each item is added to Items before its title and
 			// property name are set.
 			currentChainViewModel = new CzgChainViewModel(this);
 			{
 				var pvi = new PropertiesViewItem();
 				propVwChainGeneralParameters.Items.Add(pvi);
 				pvi.PropertyTitle = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Наименование;
 				pvi.DataPropertyName = "Name";  
 			}
 			{
 				var pvi = new PropertiesViewItem();
 				propVwChainGeneralParameters.Items.Add(pvi);
 				pvi.PropertyTitle = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Тип_цепи;
 				pvi.DataPropertyName = "ChainType";
                // The chain type row is read-only and uses the shared read-only background, the
                // same treatment as the vector type cell in the grid below.
                pvi.BackColor = Features.ReadOnlyCellBackColor;
				pvi.ReadOnly = true;
 			}
 			{
 				var pvi = new PropertiesViewCheckBoxItem();
 				propVwChainGeneralParameters.Items.Add(pvi);
 				pvi.PropertyTitle = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Осциллографирование;
 				pvi.DataPropertyName = "Oscillography";
 			}
 			{
 				// The frequency group row is a combo item using the Display and Value member
 				// names, the same convention as the combo boxes further down.
 				var pvi = new PropertiesViewComboBoxItem();
 				propVwChainGeneralParameters.Items.Add(pvi);
 				pvi.PropertyTitle = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Частотная_группа;
 				pvi.DataPropertyName = "FrequencyGroup";
 				pvi.DisplayMember = "Display";
 				pvi.ValueMember = "Value";
 			}
			// SelectedObject is assigned only after all four items exist, so the panel receives
			// the view model with its full item list in place.
			propVwChainGeneralParameters.SelectedObject = currentChainViewModel;


			currentRealChainViewModel = new CzgRealChainViewModel(this);
			cmbBxSensor.ValueMember = "Value";
			cmbBxSensor.DisplayMember = "Display";
			// This binding uses the default update mode without formatting, so a change in the
			// sensor combo is written back to the view model when the control validates. The other
			// combos bound below use DataSourceUpdateMode.Never, so their selections are never
			// written back through their bindings.
			cmbBxSensor.DataBindings.Add("SelectedValue", currentRealChainViewModel, "Sensor");

		    // No DataSource is assigned to the sensor or sensor input combos in this constructor,
		    // unlike the ADC and decimation step combos.
		    cmbBxSensorInput.DisplayMember = "Display";
		    cmbBxSensorInput.ValueMember = "Value";
		    cmbBxSensorInput.DataBindings.Add("SelectedValue", currentRealChainViewModel, "SensorInput", true, DataSourceUpdateMode.Never);

			cmbBxADCBlock.DisplayMember = "Display";
			cmbBxADCBlock.ValueMember = "Value";
			// There are two ADC block entries, with values 1 and 2. The bound ADCBlock value picks
			// the entry whose Value matches.
			cmbBxADCBlock.DataSource = new List<DisplayValuePair<string, int>>
			                                        	{
															new DisplayValuePair<string, int>(Properties.Resources.AnalogInputsForm_AnalogInputsForm_Первый, 1), 
															new DisplayValuePair<string, int>(Properties.Resources.AnalogInputsForm_AnalogInputsForm_Второй, 2)
			                                        	};
			cmbBxADCBlock.DataBindings.Add("SelectedValue", currentRealChainViewModel, "ADCBlock", true, DataSourceUpdateMode.Never);


			cmbBxPrecisionADCChannel.DisplayMember = "Display";
			cmbBxPrecisionADCChannel.ValueMember = "Value";
			// This lists channels 1 through 48, each displayed as its own number, so text and
			// value agree.
			cmbBxPrecisionADCChannel.DataSource = Enumerable.Range(1, 48)
				.Select(i => new DisplayValuePair<string, int>(i.ToString(), i)).ToList();
			cmbBxPrecisionADCChannel.DataBindings.Add("SelectedValue", currentRealChainViewModel, "PreciseADCChannel", true, DataSourceUpdateMode.Never);

    
			cmbBxRoughADCChannel.DisplayMember = "Display";
			cmbBxRoughADCChannel.ValueMember = "Value";
			// A single entry with value 0, labelled by a resource string, comes ahead of channels
			// 1 to 48. A rough channel of 0 therefore has an entry of its own to select.
			cmbBxRoughADCChannel.DataSource = Enumerable.Repeat(new DisplayValuePair<string, int>(Properties.Resources.AnalogInputsForm_AnalogInputsForm__нет_, 0), 1)
				.Union(Enumerable.Range(1, 48).Select(i => new DisplayValuePair<string, int>(i.ToString(), i))).ToList();
			cmbBxRoughADCChannel.DataBindings.Add("SelectedValue", currentRealChainViewModel, "RoughADCChannel", true, DataSourceUpdateMode.Never);

	
			currentCalculatedChainViewModel = new CzgCalculatedChainViewModel(this);
			cmbBxChainFunction.DisplayMember = "Display";
			cmbBxChainFunction.ValueMember = "Value";
			cmbBxChainFunction.DataBindings.Add("SelectedValue", currentCalculatedChainViewModel, "LzgFunction", true, DataSourceUpdateMode.Never);
		
			currentDecimationChainViewModel = new CzgDecimationChainViewModel (this);
			cmbBxDecimationChain.DisplayMember = "Display";
			cmbBxDecimationChain.ValueMember = "Value";
			cmbBxDecimationChain.DataBindings.Add("SelectedValue", currentDecimationChainViewModel, "DecimationChain", true, DataSourceUpdateMode.Never);
			cmbBxDecimationStep.DisplayMember = "Display";
			cmbBxDecimationStep.ValueMember = "Value";
			// Enumerable.Range(0, 25) yields decimation steps 0 through 24, with display and value
			// both set to the integer.
			cmbBxDecimationStep.DataSource = Enumerable.Range(0, 25).Select(i=>new DisplayValuePair<int, int>(i, i)).ToList();
			cmbBxDecimationStep.DataBindings.Add("SelectedValue", currentDecimationChainViewModel, "DecimationCount", true, DataSourceUpdateMode.Never);


 			// Column 0 holds the row labels and column 1 the values. The 14 rows are
 			// VectorGeneralParameterCount plus ProtectVectorParameterCount, and each row here sits
 			// at the index of its matching constant; for example, row 4 is
 			// VectorNominalGroupRowIndex.
 			dataGrdVwVectorParameters.RowCount = 14;
 			dataGrdVwVectorParameters[0, 0].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Имя_вектора;
 			dataGrdVwVectorParameters[1, 0].ValueType = typeof(string);
 			dataGrdVwVectorParameters[0, 1].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Тип_вектора;
 			// The vector type cell is read-only and uses the shared read-only background colour.
 			dataGrdVwVectorParameters[1, 1].ReadOnly = true;
 			dataGrdVwVectorParameters[1, 1].Style.BackColor = Features.ReadOnlyCellBackColor;
 			dataGrdVwVectorParameters[0, 2].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Номинал;
 			// Rows 2 and 3 hold doubles shown in the N4 format, starting at 0.
 			dataGrdVwVectorParameters[1, 2].Style.Format = Features.DoubleParameterFormatN4;
 			dataGrdVwVectorParameters[1, 2].ValueType = typeof(double);
 			dataGrdVwVectorParameters[1, 2].Value = 0;
 			dataGrdVwVectorParameters[0, 3].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Коэффиц__трансформации;
 			dataGrdVwVectorParameters[1, 3].Style.Format = Features.DoubleParameterFormatN4;
 			dataGrdVwVectorParameters[1, 3].ValueType = typeof(double);
 			dataGrdVwVectorParameters[1, 3].Value = 0;
 			dataGrdVwVectorParameters[0, 4].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Группа;
 			// The default text cell is disposed and replaced by an ellipsis cell holding an int.
 			// Because the cell is read-only, the user does not type into it; editing goes through
 			// the EllipsisClick handler attached below.
 			dataGrdVwVectorParameters[1, 4].Dispose();
 			var ellpsCellNominalGroup = new DataGridViewEllipsisCell();
 			dataGrdVwVectorParameters[1, 4] = ellpsCellNominalGroup;
 			ellpsCellNominalGroup.DisplayStyle = DataGridViewTextBoxCellDisplayStyle.Ellipsis;
 			dataGrdVwVectorParameters[1, 4].ValueType = typeof(int);
 			dataGrdVwVectorParameters[1, 4].ReadOnly = true;
 			ellpsCellNominalGroup.EllipsisClick += ellpsCellNominalGroup_EllipsisClick;
 			dataGrdVwVectorParameters[0, 5].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Отображение_в_АРМ;
 			// Row 5 is replaced by a checkbox cell holding a bool, starting unchecked and centred.
 			dataGrdVwVectorParameters[1, 5].Dispose();
 			dataGrdVwVectorParameters[1, 5] = new DataGridViewCheckBoxCell();
 			dataGrdVwVectorParameters[1, 5].Value = false;
 			dataGrdVwVectorParameters[1, 5].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
 			dataGrdVwVectorParameters[1, 5].ValueType = typeof(bool);
 			// Rows 6 and 7 hold doubles in the N4 format, both starting at 1.0.
 			dataGrdVwVectorParameters[0, 6].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Значение_входа_датчика;
 			dataGrdVwVectorParameters[1, 6].Style.Format = Features.DoubleParameterFormatN4;
 			dataGrdVwVectorParameters[1, 6].ValueType = typeof(double);
 			dataGrdVwVectorParameters[1, 6].Value = 1.0;
 			dataGrdVwVectorParameters[0, 7].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Значение_выхода_датчика;
 			dataGrdVwVectorParameters[1, 7].Style.Format = Features.DoubleParameterFormatN4;
 			dataGrdVwVectorParameters[1, 7].Value = 1.0;
 			dataGrdVwVectorParameters[1, 7].ValueType = typeof(double);
 			dataGrdVwVectorParameters[0, 8].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Тип_датчика;
 			// Row 8 is replaced by a combo cell with two resource-string items, and the first item
 			// is selected. No ValueType is set, so the cell's value is the selected item string
 			// itself.
 			dataGrdVwVectorParameters[1, 8].Dispose();
 			var comboBoxCellSensorType = new DataGridViewComboBoxCell();
 			dataGrdVwVectorParameters[1, 8] = comboBoxCellSensorType;
 			comboBoxCellSensorType.Items.Add(Properties.Resources.AnalogInputsForm_AnalogInputsForm_Напряженческий);
 			comboBoxCellSensorType.Items.Add(Properties.Resources.AnalogInputsForm_AnalogInputsForm_Токовый);
 			comboBoxCellSensorType.Value = comboBoxCellSensorType.Items[0];
 			comboBoxCellSensorType.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
 			// Rows 9 to 11 hold doubles defaulting to 1.0. From row 10 on, rows are addressed
 			// through the constants rather than by literal numbers.
 			dataGrdVwVectorParameters[0, 9].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Минимум_датчика;
 			dataGrdVwVectorParameters[1, 9].Style.Format = Features.DoubleParameterFormatN4;
 			dataGrdVwVectorParameters[1, 9].ValueType = typeof(double);
 			dataGrdVwVectorParameters[1, 9].Value = 1.0;
 			dataGrdVwVectorParameters[0, ProtectVectorSensorMaxValueRowIndex].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Максимум_датчика;
 			dataGrdVwVectorParameters[1, ProtectVectorSensorMaxValueRowIndex].Style.Format = Features.DoubleParameterFormatN4;
 			dataGrdVwVectorParameters[1, ProtectVectorSensorMaxValueRowIndex].ValueType = typeof(double);
			dataGrdVwVectorParameters[1, ProtectVectorSensorMaxValueRowIndex].Value = 1.0;
 			dataGrdVwVectorParameters[0, ProtectVectorIndicationCoeffRowIndex].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Коэффициент_индикации;
 			dataGrdVwVectorParameters[1, ProtectVectorIndicationCoeffRowIndex].Style.Format = Features.DoubleParameterFormatN4;
 			dataGrdVwVectorParameters[1, ProtectVectorIndicationCoeffRowIndex].ValueType = typeof(double);
 			dataGrdVwVectorParameters[1, ProtectVectorIndicationCoeffRowIndex].Value = 1.0;
			// The decimation count row holds an int in the integer format, starting at 1.
			dataGrdVwVectorParameters[0, ProtectVectorDecimationCountRowIndex].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Количество_прореживаний;
			dataGrdVwVectorParameters[1, ProtectVectorDecimationCountRowIndex].Style.Format = Features.IntegerParameterFormat;
			dataGrdVwVectorParameters[1, ProtectVectorDecimationCountRowIndex].ValueType = typeof(int);
			dataGrdVwVectorParameters[1, ProtectVectorDecimationCountRowIndex].Value = 1;
 			dataGrdVwVectorParameters[0, ProtectVectorHurmonicNumberRowIndex].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Номер_гармоники;
 			// The harmonic number row gets a combo of the integers 1 to 7 with 1 selected.
 			// ValueType int matches the int items, so the initial value 1 equals the first item.
 			// The cell is replaced through Rows[].Cells[1], which sets the same cell as the
 			// indexer used for the other rows.
 			dataGrdVwVectorParameters[1, ProtectVectorHurmonicNumberRowIndex].Dispose();
 			var comboBoxCellHarmonicNumber = new DataGridViewComboBoxCell();
 			comboBoxCellHarmonicNumber.ValueType = typeof(int);
 			dataGrdVwVectorParameters.Rows[ProtectVectorHurmonicNumberRowIndex].Cells[1] = comboBoxCellHarmonicNumber;
 			for (var i = 1; i <= 7; i++) comboBoxCellHarmonicNumber.Items.Add(i);
 			comboBoxCellHarmonicNumber.Value = 1;
 			comboBoxCellHarmonicNumber.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;


			// These are built last, after every control and view model is set up. Each one wraps a
			// single reload or update method in an action object from CreateViewUpdateAction.
			ViewUpdateAction_ReloadChains = CreateViewUpdateAction(ReloadChains);
			ViewUpdateAction_UpdateCurrentChainView = CreateViewUpdateAction(UpdateCurrentChainView);
			ViewUpdateAction_UpdateChainsTitlesInChainsList = CreateViewUpdateAction(UpdateChainsTitlesInChainsList);
			ViewUpdateAction_ReloadVectors = CreateViewUpdateAction(ReloadVectors);
			ViewUpdateAction_UpdateCurrentVectorView = CreateViewUpdateAction(UpdateCurrentVectorView);
			ViewUpdateAction_UpdateVectorsTitlesInVectorsList = CreateViewUpdateAction(UpdateVectorsTitlesInVectorList);
		}
    }
}
