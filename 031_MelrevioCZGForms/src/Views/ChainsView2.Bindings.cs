/*
 * Sets up the chain editor's screen: it creates a ChainsViewModel2 for this view, takes four of
 * its sub-view-models (general, real, calculated, telemetry), and connects controls to their
 * properties. PropertiesView grids get rows that name view-model properties through GetMemberName.
 * Their SelectedObject is set after the rows are added. Plain WinForms controls are bound through
 * DataBindingHelper.AddDataBinding. Group visibility is bound to flags on the top-level view
 * model, so each kind of chain shows only its own groups. The order matters: controls exist only
 * after InitializeComponent, and the sub-view-models can be read only once the view model exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Controls;
using static Melrevio.CZGForms.Controls.PropertiesView;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Chains;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.Views
{
    public partial class ChainsView2 : CzgDocumentView2, IChainsView2
    {
        /// <summary>
        /// Starts as true; the constructor never reads or changes it.
        /// </summary>
        private bool _isUpdatingChains = true;

        /// <summary>
        /// Holds designer components; it stays null unless designer code assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

         
        public ChainsView2()
        {
            // Must run first: every control used below is created here, so any binding placed
            // before this call would touch null fields.
            InitializeComponent();
            // The view model gets this view as its IChainsView2. Every binding below reads from it
            // or from one of its sub-view-models, so it has to exist before any of them is set up.
            _chainsViewModel = new ChainsViewModel2(this);
            // The sub-view-models are read once into locals, so each binding and SelectedObject
            // below holds the instance returned at construction time.
            var vmChainGeneral = _chainsViewModel.CurrentChainGeneralParametersViewModel;
            var vmRealChain = _chainsViewModel.CurrentRealChainParametersViewModel;
            var vmCalcChain = _chainsViewModel.CurrentCalculatedChainParametersViewModel;
            var vmTelemetryChain = _chainsViewModel.CurrentTelemetryChainParametersViewModel;

            //===========================================================================
            propViewChainGeneralParameters.Items.AddRange(
                new PropertiesViewItem()
                {
                    PropertyTitle = Properties.Resources.ChainsView2_ChainsView2_Название_цепи,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.ChainName)
                },
                new PropertiesViewItem()
                {
                    PropertyTitle = Properties.Resources.ChainsView2_ChainsView2_Название_фазы_цепи,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.PhaseName)
                },
                new PropertiesViewItem()
                {
                    PropertyTitle = Properties.Resources.ChainsView2_ChainsView2_Тип_цепи, DataPropertyName = vmChainGeneral.GetMemberName(e => e.ChainType),
                    BackColor = Features.ReadOnlyCellBackColor, ReadOnly = true
                },
                new PropertiesViewComboBoxItem()
                {
                    PropertyTitle = Properties.Resources.ChainsView2_ChainsView2_Режим_цепи,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.ChainMode),
                    DataSource =  new[] {
                        new {Value = CzgChainMode.Undefined, Display = Resources.ChainsView2_ChainsView2_Неопределённая},
                        new { Value = CzgChainMode.Linear, Display = Resources.ChainsView2_ChainsView2_Линейная},
                        new { Value = CzgChainMode.Phase, Display = Resources.ChainsView2_ChainsView2_Фазная},
                        new { Value = CzgChainMode.Null, Display = Resources.ChainsView2_ChainsView2_Нулевая }
                    }.ToList(),
                    ValueMember = "Value",
                    DisplayMember = "Display"
                },
                _chainNominalViewItem = new PropertiesViewItem()
                {
                    PropertyTitle = Properties.Resources.ChainsView2_ChainsView2_Номинал,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.Nominal),
                    ValueDataGridViewCell = {Style = {Format = Features.DoubleParameterFormatN6}}
                },
                new PropertiesViewItem()
                {
                    PropertyTitle = Properties.Resources.ChainsView2_ChainsView2_Коэфф__трансформации,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.Transformation),
                    ValueDataGridViewCell = {Style = {Format = Features.DoubleParameterFormatN6}}
                }
            );
            // The visible flag uses a PropertiesViewCheckBoxNoCacheItem and is added on its own
            // after the AddRange. This puts it last in the grid, and the same instance is kept in
            // _chainVisibleViewItem.
            var item = new PropertiesViewCheckBoxNoCacheItem
            {
                PropertyTitle = Properties.Resources.ChainsView2_VisibleStatusName,
                DataPropertyName = vmChainGeneral.GetMemberName(e => e.Visible)
            };
            _chainVisibleViewItem = item;
            propViewChainGeneralParameters.Items.Add(item);
            // Pointing SelectedObject at vmChainGeneral lets every row's DataPropertyName above
            // resolve against the general parameters view model.
            propViewChainGeneralParameters.SelectedObject = vmChainGeneral;

            //======================
            var stepColumn = new DataGridViewTextBoxColumn
                                 {
                                     Width = propViewAsuParams.PropertyValueColumnWidth,
                                     AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                                     SortMode = DataGridViewColumnSortMode.NotSortable,
                                     ReadOnly = true
                                 };
            // The extra column is read-only, greyed like other read-only cells, fixed in width and
            // unsortable. Its width is taken from the grid's value column so the two line up.
            stepColumn.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
            stepColumn.HeaderText = Resources.ChainsView2_Step;
            // The step column is added before the rows whose DataPropertyStep and
            // StepDataGridViewCell fill it.
            propViewAsuParams.AddColumn(stepColumn);

            // Each deadband row pairs a value with its step property: Deadband with DeadbandStep,
            // and DeadbandValue with DeadbandStepValue. The "0.####" format shows at most four
            // decimals and drops trailing zeros, so 0.25 shows as "0.25" and 1.0 as "1". The "G"
            // cells use general formatting. Both rows are also kept in fields.
            propViewAsuParams.Items.AddRange(
                _chainDeadbandViewItem = new PropertiesViewItem()
                {
                    PropertyTitle = Resources.ChainsView2_ChainsView2_Deadband,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.Deadband),
                    ValueDataGridViewCell = { Style = { Format = "0.####" } },
                    DataPropertyStep = vmChainGeneral.GetMemberName(e => e.DeadbandStep),
                    StepDataGridViewCell = { Style = { Format = "G" } }
                },
                _chainDeadbandValueViewItem = new PropertiesViewItem()
                {
                    PropertyTitle = Resources.ChainsView2_ChainsView2_Deadband__A,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.DeadbandValue),
                    ValueDataGridViewCell = { Style = { Format = "G" } },
                    DataPropertyStep = vmChainGeneral.GetMemberName(e => e.DeadbandStepValue),
                    StepDataGridViewCell = { Style = { Format = "G" } }
                }
            );

            // This grid reads from the same general view model as the grid above.
            propViewAsuParams.SelectedObject = vmChainGeneral;

            //======================
            DataBindingHelper.AddDataBinding(chkBxCreatingVector, e => e.CheckState, vmChainGeneral,
                                             e => e.PerformCreatingVector, true,
                                             DataSourceUpdateMode.OnPropertyChanged);
            // Only the check state above writes back (OnPropertyChanged). Enabled uses Never, so
            // the view model alone decides whether the box can be used.
            DataBindingHelper.AddDataBinding(chkBxCreatingVector, e => e.Enabled, vmChainGeneral,
                                             e => e.ParametersCBForCreaingVectorEnabled, true,
                                             DataSourceUpdateMode.Never);
            // SelectedItem uses Never, so the selection follows HarmonicForCreatingVector but
            // picking an item does not update it through this binding. The item list is set
            // further down to the numbers 1 to 12.
            DataBindingHelper.AddDataBinding(cmbBxHarmonicForCreatingVector, e => e.SelectedItem, vmChainGeneral,
                                             e => e.HarmonicForCreatingVector, true,
                                             DataSourceUpdateMode.Never);
            // Unlike the other Enabled bindings in this group, this one uses OnPropertyChanged.
            DataBindingHelper.AddDataBinding(cmbBxHarmonicForCreatingVector, e => e.Enabled, vmChainGeneral,
                                             e => e.ParametersHarmonicForCreatingVectorEnabled, true,
                                             DataSourceUpdateMode.OnPropertyChanged);
            // Same one-way SelectedItem pattern for the sample choice.
            DataBindingHelper.AddDataBinding(cmbBxSampleForCreatingVector, e => e.SelectedItem, vmChainGeneral,
                                             e => e.SampleForCreatingVector, true,
                                             DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(cmbBxSampleForCreatingVector, e => e.Enabled, vmChainGeneral,
                                             e => e.ParametersSampleForCreaingVectorEnabled, true,
                                             DataSourceUpdateMode.Never);
            // The labels share their combo boxes' enable flags, so a label and its box are enabled
            // or disabled together.
            DataBindingHelper.AddDataBinding(lblHarmonicForCreatingVector, e => e.Enabled, vmChainGeneral,
                                             e => e.ParametersHarmonicForCreatingVectorEnabled, true,
                                             DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(lblSampleForCreatingVector, e => e.Enabled, vmChainGeneral,
                                             e => e.ParametersSampleForCreaingVectorEnabled, true,
                                             DataSourceUpdateMode.Never);


            //======================
            cmbBxSensors.ValueMember =
                StaticReflection.GetMemberName<RealChainParametersViewModel2.SensorChoiceListItem>(e => e.SensorBlock);
            // Member names come from StaticReflection on SensorChoiceListItem, so a property
            // rename changes them too. The list shows Title, and SelectedValue maps to
            // SensorBlock.
            cmbBxSensors.DisplayMember =
                StaticReflection.GetMemberName<RealChainParametersViewModel2.SensorChoiceListItem>(e => e.Title);
            // List and selection both use Never: SensorList and Sensor drive the combo box, and
            // the binding sends nothing back.
            DataBindingHelper.AddDataBinding(cmbBxSensors, e => e.DataSource, vmRealChain,
                                             e => e.SensorList, true, DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(cmbBxSensors, e => e.SelectedValue, vmRealChain,
                                             e => e.Sensor, true, DataSourceUpdateMode.Never);

            // Same pattern as the sensor list: output items show Title, and their value is
            // SensorOutput.
            cmbBxSensorOutputs.ValueMember =
                StaticReflection.GetMemberName<RealChainParametersViewModel2.SensorOutputChoiceListItem>(e => e.SensorOutput);
            cmbBxSensorOutputs.DisplayMember =
                StaticReflection.GetMemberName<RealChainParametersViewModel2.SensorOutputChoiceListItem>(e => e.Title);
            DataBindingHelper.AddDataBinding(cmbBxSensorOutputs, e => e.DataSource, vmRealChain,
                                             e => e.SensorOutputList, true, DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(cmbBxSensorOutputs, e => e.SelectedValue, vmRealChain,
                                             e => e.SensorOutput, true, DataSourceUpdateMode.Never);
  
            // These member names are plain strings, so they must match the property names of the
            // items in AvailableSensorOutputDiapasons by hand.
            comboBoxSensorOutputDiapason.ValueMember = "Value";
            comboBoxSensorOutputDiapason.DisplayMember = "Name";
            DataBindingHelper.AddDataBinding(comboBoxSensorOutputDiapason, e => e.DataSource, vmRealChain,
                                             e => e.AvailableSensorOutputDiapasons, true, DataSourceUpdateMode.Never);
            // This one binds by position rather than by value: SensorOutputDiapasonIndex is an
            // index into AvailableSensorOutputDiapasons.
            DataBindingHelper.AddDataBinding(comboBoxSensorOutputDiapason, e => e.SelectedIndex, vmRealChain,
                                             e => e.SensorOutputDiapasonIndex, true, DataSourceUpdateMode.Never);
            
            // The reverse-current check state writes back as soon as it changes, while its
            // visibility comes only from ReverseCurrentVisible.
            DataBindingHelper.AddDataBinding(chkBxReverseCurrent, e => e.CheckState, vmRealChain,
                                             e => e.ReverseCurrent, true,
                                             DataSourceUpdateMode.OnPropertyChanged);
            DataBindingHelper.AddDataBinding(chkBxReverseCurrent, e => e.Visible, vmRealChain,
                                             e => e.ReverseCurrentVisible, true, DataSourceUpdateMode.Never);

            // ASDU items show Title and use ASDU as their value. The selection follows SensorASDU
            // one-way.
            cbASDU.ValueMember =
                StaticReflection.GetMemberName<RealChainParametersViewModel2.ASDUChoiceListItem>(e => e.ASDU);
            cbASDU.DisplayMember =
                StaticReflection.GetMemberName<RealChainParametersViewModel2.ASDUChoiceListItem>(e => e.Title);
            DataBindingHelper.AddDataBinding(cbASDU, e => e.DataSource, vmRealChain,
                                             e => e.ASDUList, true, DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(cbASDU, e => e.SelectedValue, vmRealChain,
                                             e => e.SensorASDU, true, DataSourceUpdateMode.Never);
            
            // Enumerable.Range(1, 12) yields 1, 2, …, 12: it starts at 1 and holds 12 items.
            cmbBxHarmonicForCreatingVector.DataSource = Enumerable.Range(1, 12).ToList();

            //===================
            dtGrdVwAnalogInputs.AutoGenerateColumns = false;
            // AutoGenerateColumns is off, so only the designer's columns appear. This code assumes
            // column 1 is the combo box column; the cast fails if the designer order changes.
            DataGridViewComboBoxColumn asCol = (DataGridViewComboBoxColumn)dtGrdVwAnalogInputs.Columns[1];
            asCol.DisplayMember = StaticReflection.GetMemberName<RealChainParametersViewModel2.AnalogInputChoiceListItem>(e => e.Title);
            asCol.ValueMember = StaticReflection.GetMemberName<RealChainParametersViewModel2.AnalogInputChoiceListItem>(e => e.AnalogInput);

            // Column 0 shows each row's TemplateName. Column 1 holds AnalogInput, which the combo
            // column matches against AnalogInputChoiceListItem.AnalogInput and displays as its
            // Title.
            dtGrdVwAnalogInputs.Columns[0].DataPropertyName =
                StaticReflection.GetMemberName<RealChainParametersViewModel2.ChainPhaseAnalogInputListItem>(e => e.TemplateName);
            dtGrdVwAnalogInputs.Columns[1].DataPropertyName =
                StaticReflection.GetMemberName<RealChainParametersViewModel2.ChainPhaseAnalogInputListItem>(e => e.AnalogInput);
            // The rows come from ChainPhaseAnalogInputs, bound one-way like the other lists.
            DataBindingHelper.AddDataBinding(dtGrdVwAnalogInputs, e => e.DataSource, vmRealChain,
                                             e => e.ChainPhaseAnalogInputs, true, DataSourceUpdateMode.Never);
            
            // Visibility flags on the top-level view model choose which parameter groups appear
            // for the current chain.
            DataBindingHelper.AddDataBinding(pnlChainParameters, e => e.Visible, _chainsViewModel,
                                             e => e.ChainParametersVisible, true, DataSourceUpdateMode.Never);
            // Both real-chain groups, signal and analog inputs, share RealChainParametersVisible,
            // so they show and hide together.
            DataBindingHelper.AddDataBinding(grpBxRealChainSignal, e => e.Visible, _chainsViewModel,
                                             e => e.RealChainParametersVisible, true, DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(grpBxRealChainAnalogInputs, e => e.Visible, _chainsViewModel,
                                             e => e.RealChainParametersVisible, true, DataSourceUpdateMode.Never);

            // The calculated chain's group shows the function name read-only; its text is never
            // written back.
            DataBindingHelper.AddDataBinding(grpBxCalcChainFunction, e => e.Visible, _chainsViewModel,
                                             e => e.CalculatedChainParametersVisible, true, DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(txtBxChainFunction, e => e.Text, vmCalcChain,
                                             e => e.FunctionName, true, DataSourceUpdateMode.Never);

            // The virtual chain's source name binds straight to
            // CurrentVirtualChainParametersViewModel rather than to a local taken above.
            DataBindingHelper.AddDataBinding(grpBxVirtualChainSourceChain, e => e.Visible, _chainsViewModel,
                                             e => e.VirtualChainParametersVisible, true, DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(txtBxVirtualSrcChain, e => e.Text,
                                             _chainsViewModel.CurrentVirtualChainParametersViewModel,
                                             e => e.SourceChainName, true, DataSourceUpdateMode.Never);

            // The telemetry group pairs a block choice with an input choice for that block.
            DataBindingHelper.AddDataBinding(gbTelemetrySignal, e => e.Visible, _chainsViewModel,
                                             e => e.TelemetryChainParametersVisible, true, DataSourceUpdateMode.Never);
            // Block items show Title and use Block as their value. The selection follows
            // CurrentVAnalogInputBlock.
            cbVirtualAnalog.ValueMember = StaticReflection.GetMemberName<TelemetryChainParametersViewModel.VAnalogChoiceItem>(
                e => e.Block);
            cbVirtualAnalog.DisplayMember = StaticReflection.GetMemberName<TelemetryChainParametersViewModel.VAnalogChoiceItem>(
                e => e.Title);
            DataBindingHelper.AddDataBinding(cbVirtualAnalog, e => e.DataSource, vmTelemetryChain,
                                             e => e.AvailableVAnalogBlocks, true, DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(cbVirtualAnalog, e => e.SelectedValue, vmTelemetryChain,
                                             e => e.CurrentVAnalogInputBlock, true, DataSourceUpdateMode.Never);
            // The input list comes from AvailableVAnalogInputsForCurrentBlock. Its contents are
            // set by the view model; the block combo box does not change it through its own
            // binding.
            cbVirtualAnalogInput.ValueMember = StaticReflection.GetMemberName<TelemetryChainParametersViewModel.VAnalogInputChoiceItem>(
                e => e.Input);
            cbVirtualAnalogInput.DisplayMember = StaticReflection.GetMemberName<TelemetryChainParametersViewModel.VAnalogInputChoiceItem>(
                e => e.Title);
            DataBindingHelper.AddDataBinding(cbVirtualAnalogInput, e => e.DataSource, vmTelemetryChain,
                                             e => e.AvailableVAnalogInputsForCurrentBlock, true, DataSourceUpdateMode.Never);
            DataBindingHelper.AddDataBinding(cbVirtualAnalogInput, e => e.SelectedValue, vmTelemetryChain,
                                             e => e.CurrentVAnalogInput, true, DataSourceUpdateMode.Never);

            // Six limit rows run from maximum down to minimum and map to RangeLimit1 through
            // RangeLimit6 in that order. All share the N6 double format.
            propViewRangeLimits.Items.AddRange(
                new PropertiesViewItem()
                {
                    PropertyTitle = global::Melrevio.Common.Properties.Resources.LimitsMaximum,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.RangeLimit1),
                    ValueDataGridViewCell = {Style = {Format = Features.DoubleParameterFormatN6}}
                },
                new PropertiesViewItem()
                {
                    PropertyTitle = global::Melrevio.Common.Properties.Resources.LimitsHighTop,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.RangeLimit2),
                    ValueDataGridViewCell = {Style = {Format = Features.DoubleParameterFormatN6}}
                },
                new PropertiesViewItem()
                {
                    PropertyTitle = global::Melrevio.Common.Properties.Resources.LimitsTop,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.RangeLimit3),
                    ValueDataGridViewCell = {Style = {Format = Features.DoubleParameterFormatN6}}
                },
                new PropertiesViewItem()
                {
                    PropertyTitle = global::Melrevio.Common.Properties.Resources.LimitsBottom,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.RangeLimit4),
                    ValueDataGridViewCell = {Style = {Format = Features.DoubleParameterFormatN6}}
                },
                new PropertiesViewItem()
                {
                    PropertyTitle = global::Melrevio.Common.Properties.Resources.LimitsLowBottom,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.RangeLimit5),
                    ValueDataGridViewCell = {Style = {Format = Features.DoubleParameterFormatN6}}
                },
                new PropertiesViewItem()
                {
                    PropertyTitle = global::Melrevio.Common.Properties.Resources.LimitsMinimum,
                    DataPropertyName = vmChainGeneral.GetMemberName(e => e.RangeLimit6),
                    ValueDataGridViewCell = {Style = {Format = Features.DoubleParameterFormatN6}}
                });
            // The limit rows resolve against the general view model.
            propViewRangeLimits.SelectedObject = vmChainGeneral;
            // RangeLimitEnabled is written back as soon as the box is toggled.
            DataBindingHelper.AddDataBinding(checkBoxUseRange, e => e.Checked, vmChainGeneral,
                                             e => e.RangeLimitEnabled, true,
                                             DataSourceUpdateMode.OnPropertyChanged);

            // This grid has a single row, bound to ControlSignalName on the general view model.
            propViewOscill.Items.AddRange(new PropertiesViewItem()
            {
                PropertyTitle = Resources.ControlSignalName, DataPropertyName = vmChainGeneral.GetMemberName(e => e.ControlSignalName)
            });
            propViewOscill.SelectedObject = vmChainGeneral;

            // The vector group control's visibility follows VectorGroupVisible one-way, like the
            // other group flags.
            DataBindingHelper.AddDataBinding(vectorGroupCorrectorControl, e => e.Visible, _chainsViewModel,
                                             e => e.VectorGroupVisible, true, DataSourceUpdateMode.Never);
        }
    }
}
