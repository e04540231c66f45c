/*
 * Copies the current device configuration into the controls of the wave fault location document.
 * OnUpdatingView is the entry point: it adds or removes the oscillography, network and time sync
 * tabs depending on the client type. For wave fault clients it refreshes those tabs, and it then
 * redraws the selected parameter line. Each helper detaches a combo's change handler while it
 * refills the items and sets the selection, then reattaches it, so filling the controls never runs
 * the user edit handlers. Some helpers also write defaults back into the configuration objects
 * they display, so a refresh can change the stored settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Документ для редактирования длин линии и настроек волнового фиксатора
    /// </summary>
    public partial class WaveFaultLocation : CzgDocumentViewBase
    {

        #region Обновление отображения

        protected override void OnUpdatingView()
        {
            // The base refresh runs first; the steps below then set what is specific to this
            // document.
            base.OnUpdatingView();
            // The count check means the three pages are removed only while more than the first
            // page is present, so repeated refreshes do not try to remove pages that are already
            // gone.
            if (Config2.Client.IsRASOrRZA && tabControlHfOscillohraph.TabPages.Count > 1)
            {
                tabControlHfOscillohraph.TabPages.Remove(OscillographyPage);
                tabControlHfOscillohraph.TabPages.Remove(NetWorkPage);
                tabControlHfOscillohraph.TabPages.Remove(SyncTimePage);
            }
            else if (Config2.Client.IsWaveFault)
            {
                // The three pages are added and removed together, so the oscillography page alone
                // shows whether the set is present; checking it keeps a refresh from adding
                // duplicate pages.
                if (!tabControlHfOscillohraph.TabPages.Contains(OscillographyPage))
                {
                    tabControlHfOscillohraph.TabPages.Add(OscillographyPage);
                    tabControlHfOscillohraph.TabPages.Add(NetWorkPage);
                    tabControlHfOscillohraph.TabPages.Add(SyncTimePage);
                }
                UpdateHightFreqOscills();
                UpdateNetWorkInterfaces();
                UpdateParametersGsmInterfaces();
                UpdateTerminalSerialPortsSettings();
                UpdateHardwareTimeSyncSettingsView();
            }
            // The line limit depends on the client type, so a switch of client type takes effect
            // on the next refresh.
            MaxParamLineCount = Config2.Client.IsWaveFault ? Features.MaxParametersLineForWaveFault : Features.MaxParametersLineForOmpOrRas;
            grpTwflInputs.Visible = !Config2.Client.IsWaveFault;
            grpNetWorkParameters.Visible = Config2.Client.IsWaveFault;
            // For wave fault clients a current line that is no longer in the parameter list is
            // replaced by the last line, or by null when the list is empty; other clients keep
            // their current line as it is.
            _viewModel.CurrentLine = Config2.Client.IsWaveFault && !Config2.WaveFaultLocationParameters.ParametersLines.Contains(_viewModel.CurrentLine) ? Config2.WaveFaultLocationParameters.ParametersLines.LastOrDefault() : _viewModel.CurrentLine;
            UpdateParametersLine(_viewModel.CurrentLine);
        }

        /// <summary>
        /// Обновить отображение высокочастотного оссцилоскопа
        /// </summary>
        private void UpdateHightFreqOscills()
        {
            // Every value shown in both grids and the trigger combo comes from this one HF
            // oscillography object; when it is null the controls keep whatever they showed before.
            var currentLine = _viewModel.CzgConfig.WaveFaultLocationParameters.HFOscillography;

            if (currentLine == null) return;

            // Any edit in progress is cancelled before the cells are written, so a pending edit
            // cannot overwrite the values loaded from the configuration.
            HightFreqOscilldataGridView.CancelEdit();
            // The row for each setting comes from the view model's row index properties, so the
            // grid rows must already exist at those positions.
            HightFreqOscilldataGridView[clmnValue.Index, _viewModel.DurationPrefaultRecSecRowIndex].Value = currentLine.PrereadTime;
            HightFreqOscilldataGridView[clmnValue.Index, _viewModel.MaximumAccidentTimeSecRowIndex].Value = currentLine.FaultTime;
            HightFreqOscilldataGridView[clmnValue.Index, _viewModel.DurationAfterFaultRecSecRowIndex].Value = currentLine.AfterFaultTime;
            HightFreqOscilldataGridView[clmnValue.Index, _viewModel.OscillsCountRowIndex].Value = currentLine.QuantityOsc;

            // The maximum oscillogram count is taken from the view model, not from the line, while
            // the maximum duration is the upper limit stored on the line.
            HightFreqOscilldataGridView[clmnValue.Index, _viewModel.MaxOscillsRowIndex].Value = _viewModel.GetCountOscillsMaxValue;
            HightFreqOscilldataGridView[clmnValue.Index, _viewModel.MaxDurationOscillRowIndex].Value = currentLine.DurationTimeOscillSecLimit.Max;

            ParamWorkFrameOsillWawesdataGridView[clmnValue.Index, _viewModel.ModeTimeBeforeAccidentRowIndex].Value = currentLine.TimePRF;
            ParamWorkFrameOsillWawesdataGridView[clmnValue.Index, _viewModel.EmergencyModeTimeRowIndex].Value = currentLine.TimeF;

            // The handler is detached so that clearing and refilling the combo does not write a
            // partial selection back into the line.
            cmbxOscilloscopeTriggerSignal.SelectedValueChanged -= cmbxOscilloscopeTriggerSignal_SelectedValueChanged;
            cmbxOscilloscopeTriggerSignal.Items.Clear();

            // Items are labelled with a one-based number, so an event with BitIndex 0 appears as
            // "1: name". Each step is null-conditional, so a missing registrator or event list
            // leaves the combo empty.
            var registratorEvents = Config2?.Registrator["IMOS"]?.DisplayEnabledRegistratorEvents?.Select(x => $"{x.BitIndex + 1}: {x.Name}")?.ToArray();

            if (registratorEvents?.Any() ?? false)
                cmbxOscilloscopeTriggerSignal.Items.AddRange(registratorEvents);

            // The trigger signal can be chosen only when the wave fault block has an output block.
            startSignalGroupBox.Enabled = Config2.BlockList.WaveFaultBlock?.OutputBlock != null;

            // A line without a trigger input gets the first IMOS from the matrix as its default,
            // and this default is written into the configuration.
            currentLine.StartSignalOscillSelectImos = currentLine.StartSignalOscillSelectImos ??
                                                      Config2.Matrix.ImosList.FirstOrDefault();

            // The IMOS Index is used directly as the combo position; it must be below the item
            // count, since ComboBox rejects an out-of-range SelectedIndex. A null IMOS gives -1,
            // which clears the selection.
            cmbxOscilloscopeTriggerSignal.SelectedIndex = currentLine.StartSignalOscillSelectImos?.Index ?? -1;
            // The text name of the selected trigger is stored next to the IMOS object, so both
            // stay consistent with what the combo shows.
            currentLine.StartSignalOscillSelect = cmbxOscilloscopeTriggerSignal.SelectedItem?.ToString();
             
            cmbxOscilloscopeTriggerSignal.SelectedValueChanged += cmbxOscilloscopeTriggerSignal_SelectedValueChanged;
        }

        /// <summary>
        /// Обновить отображение для текущей линии
        /// </summary>
        /// <param name="currentLine">Текущая линия</param>
        private void UpdateParametersLine(ParametersLinesModel currentLine = null)
        {
            // The line list box is refreshed first, even when the method then returns early
            // because there are no lines or no line is selected.
            UpdateLineListBox(currentLine);

            if (!_viewModel.CzgConfig.WaveFaultLocationParameters.ParametersLines.Any() || currentLine == null)
                return;

            UpdateInputFunction();
            UpdateFileConfig();
            UpdateEthernetInterface();

            // Both handlers stay detached until the end of the method, including the analog input
            // branch, so none of the selection changes below reach the line.
            startVFLcmbx.SelectedValueChanged -= StartVFLcmbx_SelectedValueChanged;
            signalRPVcmbx.SelectedValueChanged -= signalRPVcmbx_SelectedValueChanged;
            startVFLcmbx.Items.Clear();
            signalRPVcmbx.Items.Clear();

            // Only inputs that are neither CP signals nor flex appear as choices; this filtered
            // list, not the full IMOS list, gives the combo positions.
            var imosInputCZGImos2List = Config2.Matrix.ImosList.Where(x => !x.IsCPSignal && !x.IsFlex).ToList();
            var imosInputList = imosInputCZGImos2List.Select(x => $"{x.Index + 1}: {x.Name}").ToArray();
       
            // The None entry sits at index 0, so every real input is shifted down by one position.
            startVFLcmbx.Items.Add(Features.None);
            signalRPVcmbx.Items.Add(Features.None);
            if (imosInputList.Any())
            {
                startVFLcmbx.Items.AddRange(imosInputList);
                signalRPVcmbx.Items.AddRange(imosInputList);
            }

            // The stored selections are strings and are matched back to IMOS objects through
            // ToString; if no object matches, the IMOS reference becomes null.
            currentLine.StartVFLSelectItemImos = Config2.Matrix.ImosList.FirstOrDefault(x => string.Equals(x.ToString(), currentLine.StartVFLSelectItem));
            currentLine.SignalRPVSelectItemImos = Config2.Matrix.ImosList.FirstOrDefault(x => string.Equals(x.ToString(), currentLine.SignalRPVSelectItem));

            // IndexOf returns -1 when the input is not in the filtered list, and the +1 turns that
            // into index 0, which is None. For example, a line bound to the third filtered input
            // gets IndexOf 2 and SelectedIndex 3.
            startVFLcmbx.SelectedIndex = imosInputCZGImos2List.IndexOf(currentLine.StartVFLSelectItemImos) + 1;
            signalRPVcmbx.SelectedIndex = imosInputCZGImos2List.IndexOf(currentLine.SignalRPVSelectItemImos) + 1;

            // An input that exists in the matrix but is filtered out also lands on None, and
            // clearing the IMOS here keeps the line in line with the combo.
            if (startVFLcmbx.SelectedIndex == 0)
                currentLine.StartVFLSelectItemImos = null;
            if (signalRPVcmbx.SelectedIndex == 0)
                currentLine.SignalRPVSelectItemImos = null;

            if (Config2.Client.IsRASOrRZA)
            {
                ThreePhaseCurrent.SelectedIndexChanged -= ThreePhaseCurrent_SelectedValueChanged;
                ThreePhaseVoltage.SelectedIndexChanged -= ThreePhaseVolt_SelectedValueChanged;
                ZeroSequenceCurrent.SelectedIndexChanged -= ZeroSequenceCurrent_SelectedValueChanged;
                ThreePhaseParallelCurrent.SelectedIndexChanged -= ThreePhaseParallelCurrent_SelectedValueChanged;
                ThreePhaseCurrent.Items.Clear();
                ThreePhaseVoltage.Items.Clear();
                ThreePhaseParallelCurrent.Items.Clear();
                ZeroSequenceCurrent.Items.Clear();
                ThreePhaseCurrent.Items.Add(Features.None);
                ThreePhaseVoltage.Items.Add(Features.None);
                ThreePhaseParallelCurrent.Items.Add(Features.None);
                ZeroSequenceCurrent.Items.Add(Features.None);
                // These queries are deferred and stored in fields, so every enumeration, including
                // each ToList below, reads the chain list as it is at that moment. Only groups
                // with exactly three chains count as three-phase; a Tc sensor type marks current
                // and a Tn sensor type marks voltage.
                threePhaseChainGroups =
                    Config2.ChainList.ChainGroups.Where(x => x.Chains.Count == 3);
                threePhaseCurrentChainGroups =
                    threePhaseChainGroups.Where(x => x.SensorInputType == SensorInputType.Tc);
                threePhaseVoltageChainGroups =
                    threePhaseChainGroups.Where(x => x.SensorInputType == SensorInputType.Tn);
                chainList =
                    Config2.ChainList.Where(x => x.SensorInputType == SensorInputType.Tc);
                if (chainList.Any())
                {
                    // The current and parallel current combos list the same current groups, so
                    // both use the same positions when the selections below are resolved.
                    ThreePhaseCurrent.Items.AddRange(threePhaseCurrentChainGroups.Select(i => i.Name).ToArray());
                    ThreePhaseVoltage.Items.AddRange(threePhaseVoltageChainGroups.Select(i => i.Name).ToArray());
                    ThreePhaseParallelCurrent.Items.AddRange(threePhaseCurrentChainGroups.Select(i => i.Name).ToArray());
                    ZeroSequenceCurrent.Items.AddRange(chainList.Select(x => x.FullName).ToArray());
                }

                // As above, a missing selection maps to index 0, which is None. The voltage combo
                // holds only None when no current chain exists, so it stays at index 0 then.
                ThreePhaseCurrent.SelectedIndex =
                    threePhaseCurrentChainGroups.ToList().IndexOf(currentLine.ThreePhaseCurrSelectAnalogInp) + 1;
                ThreePhaseVoltage.SelectedIndex = chainList.Any()
                    ? threePhaseVoltageChainGroups.ToList().IndexOf(currentLine.ThreePhaseVoltSelectAnalogInp) + 1
                    : 0;
                ThreePhaseParallelCurrent.SelectedIndex = threePhaseCurrentChainGroups.ToList()
                    .IndexOf(currentLine.ThreePhaseParallCurrentAnalogInp) + 1;
                // The zero sequence combo lists single current chains by FullName rather than
                // groups, and its position is found in that chain list.
                ZeroSequenceCurrent.SelectedIndex =
                    chainList.ToList().IndexOf(currentLine.ZeroSeqquenceSelectAnalogInp) + 1;
                ThreePhaseCurrent.SelectedIndexChanged += ThreePhaseCurrent_SelectedValueChanged;
                ThreePhaseVoltage.SelectedIndexChanged += ThreePhaseVolt_SelectedValueChanged;
                ThreePhaseParallelCurrent.SelectedIndexChanged += ThreePhaseParallelCurrent_SelectedValueChanged;
                ZeroSequenceCurrent.SelectedIndexChanged += ZeroSequenceCurrent_SelectedValueChanged;
            }

            // The IMOS handlers are reattached last, after every selection above has been set.
            startVFLcmbx.SelectedValueChanged += StartVFLcmbx_SelectedValueChanged;
            signalRPVcmbx.SelectedValueChanged += signalRPVcmbx_SelectedValueChanged;

        }

        private void UpdateHardwareTimeSyncSettingsView()
        {
            // Every value read and every default written in this method goes through this one wave
            // fault parameter object.
            var waveParams = Config2.WaveFaultLocationParameters;
            // отображаем список интерфейсов доступных для задания синхронизации времени
            var syncTimeInterfaceList =
                waveParams.InterfaceList.Where(x => x.IsWaveSyncTimeMode).ToList();
            // если в списке таких интерфейсов нет, то синхронизация недосупна
            if (!syncTimeInterfaceList.Any())
                return;
            // The protocol interface number is the interface's own Index shifted by the size of
            // the main interface list. For example, with 4 main interfaces and a first sync
            // interface of Index 1, protocols are matched against interface 5.
            var indexFirstSyncTimeInterface = syncTimeInterfaceList[0].Index;
            var syncTimeInterfaceIndex = indexFirstSyncTimeInterface + Config2.InterfaceList.Count;
            // выбираем первый доступный интерфейс синхронизации в качестве интерфейса синхронизации по умолчанию
            var currentSyncTimeInterface = waveParams.SyncTimeInterface = syncTimeInterfaceList.FirstOrDefault();
            cmbBxSoftwareSyncInterface.DataSource = syncTimeInterfaceList;
            comboBoxProgramTimeSyncProtocol.SelectedItem = currentSyncTimeInterface;

            // показываем список доступных протоколов синхронизации
            var syncTimeProtocolList = waveParams.ProtocolList.Where(x => x.LzgProgramProtocol.Interfaces.Contains(syncTimeInterfaceIndex)).ToList();
            // выбираем первый доступный протокол в качестве протокола синхронизации по умолчанию
            var currentProtocol = waveParams.SyncTimeProtocol = syncTimeProtocolList.FirstOrDefault();
            // Only protocols that list the computed interface number are offered; an empty list
            // makes the stored protocol null.
            comboBoxProgramTimeSyncProtocol.DataSource = syncTimeProtocolList;
            comboBoxProgramTimeSyncProtocol.SelectedItem = currentProtocol;

            // отображаем текущие настройки синхронизации
            var hardwareSettings = waveParams.HardTimeSettings;

            var softwareSettings = waveParams.SoftTimeSettings;
            chkBxHardwareSyncEnabled.Checked = hardwareSettings.SyncEnabled;
            // The hardware sync group stays enabled when there is no sync block; otherwise it
            // follows that block's sync flag.
            groupBoxHardwareSync.Enabled = Config2.BlockList.SyncBlock?.IsSyncEnabled ?? true;

            // The software correction is shown in hours, so a correction of 3 hours appears as 3.
            numUpDnSoftwareSyncCorrection.Value = (decimal)waveParams.SoftTimeSettings.TimeCorrection.TotalHours;
            cbAutomaticSeasonTime.Checked = softwareSettings.AutomaticSeasonTime;
            // отображаем период сигнала синхронизации

            lblSyncSignalPeriond.Visible = true;
            comboBoxSyncSignalPeriond.Visible = true;
            // When the limits table defines the sync period values, they are text, and the stored
            // period in seconds is formatted with the current culture to find it. A period that is
            // not in the list gives -1, which clears the selection.
            if (Config2.LZGConfig.LimitsList.Soft_PPS_Sinch_0 != null)
            {
                comboBoxSyncSignalPeriond.DataSource = Config2.LZGConfig.LimitsList.Soft_PPS_Sinch_0.Values;
                comboBoxSyncSignalPeriond.SelectedIndex = (comboBoxSyncSignalPeriond.DataSource as List<string>)
                    .IndexOf(hardwareSettings.SyncSignalPeriod.TotalSeconds.ToString(CultureInfo.CurrentCulture));
            }
            else
            {
                // Without a limits entry, the predefined periods are kept only while they are
                // below 32768 divided by the working frequency; at 50 Hz, for example, that bound
                // is 655.36 seconds.
                comboBoxSyncSignalPeriond.DataSource = CzgHardTimeSyncSettings2.SyncSignalPeriodAvailableValues
                    .Select(x => x.TotalSeconds)
                    .Where(x => x < 32768d / Config2.WorkingFrequency.Frequency)
                    .ToList();
                comboBoxSyncSignalPeriond.SelectedIndex = (comboBoxSyncSignalPeriond.DataSource as List<double>)
                                                         .IndexOf(hardwareSettings.SyncSignalPeriod.TotalSeconds);
            }

            // источники синхронизации
            comboBoxHardwareSyncSource.DisplayMember = "Name";
            // A source is offered when its flag is clear and its bit is set in the wave fault
            // block's mask; a mask of 0b0101 admits indexes 0 and 2. With no wave fault block the
            // masked value is null, which is not equal to 0, so every unflagged source passes.
            var soursceList = Config2.LZGConfig.SyncSourceList.Where(source =>
                                            !source.SourceFlag && (Config2.BlockList.WaveFaultBlock?.LzgBlock.SyncSourceMask & (1 << source.Index)) != 0)
                                         .ToList();

            if (soursceList.Any())
            {
                comboBoxHardwareSyncSource.DataSource = soursceList;

                // SyncSourcePps is treated as a one-based position in the filtered list, so a
                // value of 2 picks the second offered source. The stored source is used only while
                // hardware sync is enabled and the position is in range; otherwise the first
                // source is shown.
                var sourceIndex = (int)waveParams.SyncSourcePps - 1;
                var currentSource = (hardwareSettings.SyncEnabled && sourceIndex >= 0 && sourceIndex < soursceList.Count) ? soursceList[sourceIndex] : soursceList.FirstOrDefault();
                comboBoxHardwareSyncSource.SelectedItem = currentSource;
            }
            else
            {
                // The data binding is removed first because a bound ComboBox does not allow its
                // Items collection to be changed; the None placeholder is then the only entry.
                comboBoxHardwareSyncSource.DataSource = null;
                comboBoxHardwareSyncSource.Items.Clear();
                comboBoxHardwareSyncSource.Items.Add(Features.None);
                comboBoxHardwareSyncSource.SelectedItem = comboBoxHardwareSyncSource.Items[0];
            }
            // The source can be chosen only while hardware sync is enabled.
            comboBoxHardwareSyncSource.Enabled = chkBxHardwareSyncEnabled.Checked;

            // диапазон отклонения периода синхроимпульса
            var periodDeviationLimits = Config2.LZGConfig.LimitsList.Soft_PPS_Sinch_5;
            if (periodDeviationLimits != null)
            {
                // The range and step are set before the value because NumericUpDown rejects a
                // value outside its Minimum and Maximum. The deviation is shown in milliseconds.
                numericUpDownSyncPeriodDeviation.Minimum = (decimal)periodDeviationLimits.Min;
                numericUpDownSyncPeriodDeviation.Maximum = (decimal)periodDeviationLimits.Max;
                numericUpDownSyncPeriodDeviation.Increment = (decimal)periodDeviationLimits.Step;
                numericUpDownSyncPeriodDeviation.Value = (decimal)hardwareSettings.SyncPeriodDeviation.TotalMilliseconds;
            }

            // диапазон задержки импульса синхронизации
            var delayLimits = Config2.LZGConfig.LimitsList.Soft_PPS_Sinch_2;
            if (delayLimits != null)
            {
                // Only the range is set here; the delay value is assigned further down, after it
                // has been clamped to this range.
                numUpDnHardwareSyncTimeDelay.Minimum = (decimal)delayLimits.Min;
                numUpDnHardwareSyncTimeDelay.Maximum = (decimal)delayLimits.Max;
                numUpDnHardwareSyncTimeDelay.Increment = (decimal)delayLimits.Step;
            }

            // диапазон калибровочной поправки сигнала синхронизации
            var calibrationLimits = Config2.LZGConfig.LimitsList.Soft_PPS_Sinch_3;
            if (calibrationLimits != null)
            {
                numUpDnHardwareSyncCalibratingValue.Minimum = (decimal)calibrationLimits.Min;
                numUpDnHardwareSyncCalibratingValue.Maximum = (decimal)calibrationLimits.Max;
                numUpDnHardwareSyncCalibratingValue.Increment = (decimal)calibrationLimits.Step;
            }

            // варианты выбора фиксируемого фронта сигнала
            var syncEdgeValues = Config2.LZGConfig.LimitsList.Soft_PPS_Sinch_1;
            if (syncEdgeValues != null)
            {
                // The data source is cleared before DisplayMember and ValueMember change, and set
                // again afterwards. Each text value from the limits table is parsed as an integer
                // and converted to the signal edge enum.
                cmbBxHardwareSyncFixEdge.DataSource = null;
                cmbBxHardwareSyncFixEdge.DisplayMember = "Title";
                cmbBxHardwareSyncFixEdge.ValueMember = "Value";
                List<TitledValue> syncEdgeValuesDataSource = syncEdgeValues.Values
                  .Select(item => new TitledValue(
                      (HardwareSyncSignalEdge)int.Parse(item.Value),
                      item.Name))
                  .ToList();

                cmbBxHardwareSyncFixEdge.DataSource = syncEdgeValuesDataSource;
            }
            // The stored edge is selected by value through ValueMember; this runs even when no
            // edge list was loaded from the limits.
            cmbBxHardwareSyncFixEdge.SelectedValue = hardwareSettings.SyncSignalFixingEdge;

            // текущее значение задержки
            if ((decimal)hardwareSettings.TimeDelay.TotalMilliseconds > numUpDnHardwareSyncTimeDelay.Maximum)
                numUpDnHardwareSyncTimeDelay.Value = numUpDnHardwareSyncTimeDelay.Maximum;
            else if ((decimal)hardwareSettings.TimeDelay.TotalMilliseconds < numUpDnHardwareSyncTimeDelay.Minimum)
                numUpDnHardwareSyncTimeDelay.Value = numUpDnHardwareSyncTimeDelay.Minimum;
            else
                numUpDnHardwareSyncTimeDelay.Value = (decimal)hardwareSettings.TimeDelay.TotalMilliseconds;

            // текущее значение калибровочной поправки
            numUpDnHardwareSyncCalibratingValue.Value = (decimal)hardwareSettings.Calibration.TotalMilliseconds;
        }

        /// <summary>
        /// Обновление гридов с интерфейсами
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantExplicitArrayCreation")]
        protected void UpdateNetWorkInterfaces()
        {
            // Without a loaded configuration the grid keeps its previous contents.
            if (_viewModel.CzgConfig == null)
                return;

            var czgConfig = _viewModel.CzgConfig;

            var netWorkInterfaces = czgConfig.WaveFaultLocationParameters.NetWorkInterfaces;

            // Interfaces fill the grid rows in list order, so the grid must already have at least
            // one row per interface.
            int index = 0;
            foreach (var netWorkInterface in netWorkInterfaces)
            {
                dataGridViewAdditionalEthernetPorts[clmnInterface.Index, index].Value = netWorkInterface.Name;
                dataGridViewAdditionalEthernetPorts[columnIpAddress.Index, index].Value = netWorkInterface.Address;
                dataGridViewAdditionalEthernetPorts[clmnMask.Index, index].Value = netWorkInterface.Mask;
                dataGridViewAdditionalEthernetPorts[clmnGateway.Index, index].Value = netWorkInterface.Gateway;
                // The row counter moves to the next row only after the last cell of the current
                // row has been written.
                dataGridViewAdditionalEthernetPorts[clmnNetWorkPort.Index, index++].Value = netWorkInterface.Port;
            }
        }

        /// <summary>
        /// Обновление грида с параметрами GSM
        /// </summary>
        protected void UpdateParametersGsmInterfaces()
        {
            if (_viewModel.CzgConfig == null)
                return;
            var czgConfig = _viewModel.CzgConfig;
            var gsmInterface = czgConfig.WaveFaultLocationParameters.GsmInterface;
            // GSM settings fill only the first grid row, so the grid needs at least one row.
            dataGridViewGSM[clmnArn.Index, 0].Value = gsmInterface.APN;
            dataGridViewGSM[clmnUserName.Index, 0].Value = gsmInterface.User;
            dataGridViewGSM[clmnPassword.Index, 0].Value = gsmInterface.Password;
            dataGridViewGSM[clmnPortGsm.Index, 0].Value = gsmInterface.Port;
        }

        #endregion


    }

}
