/*
 * Builds the rows shown for all configured IEC 61850 data sets and keeps them current. OnUpdate
 * wraps each data set config and creates and loads only the source pages whose signal types occur
 * in some data set. It then makes one row per signal and points its SourceValue at the matching
 * item of the relevant page. Each timer tick first refreshes every created page and then asks
 * every row to re-raise Value, so rows read fresh data. Dispose tears down the pages and the row
 * list; OnUpdateTimer walks the Signals list that OnUpdate creates.
 */
using Arm4.ViewModel;
using Arm4.Model;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LIB61850;
using Melrevio.Switch;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;

namespace Arm4.View.Measurings
{
    class DataSetMeasuringsViewModel : PageViewModel
    {
        /// <summary>
        /// Source pages, each created in OnUpdate only when a data set needs it and left null
        /// otherwise; the timer and Dispose skip the null ones.
        /// </summary>
        private LogicSignalsViewModel _logicSignalsVM;
        private SwitchUnitsViewModel _switchUnitsVM;
        private LedsViewModel _ledsVM;
        private AnalogInputsPageViewModel _analogInputsPageVM;
        private CalculatedValuesViewModel _calculatedValuesVM;
        private BlockDiagnosticsViewModel _blockDiagnosticsVM;
        private DiscreteOutputsViewModel _discreteOutputsVM;
        private EckPageViewModel _eckPageVM;
        private SsfSignalsViewModel _ssfSignalsVM;
        private DspStatesViewModel _dspStatesVM;

        /// <summary>
        /// One row per non-Reserve signal, in data set order then signal order; replaced with a new
        /// collection on each OnUpdate.
        /// </summary>
        public ObservableCollection<DataSetItemViewModel> Signals { get; protected set; }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Signals = new ObservableCollection<DataSetItemViewModel>();

            // Wraps each configured data set once; the checks and the row loop below all read this
            // list.
            var ds61850Config = new List<Iec61850DataSetViewModel>(
                config.Iec61850Settings.DataSets.Select(ds => new Iec61850DataSetViewModel(ds))
            );

            // Dsignal rows can link to logic, DSP, SSF or LED items, so Dsignal appears in the
            // check for each of those four pages.
            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.Gsignal || s.Type == IecSignalType.Dsignal || s.Type == IecSignalType.ReceptCircuitMcp)))
            {
                // The logic, SSF and DSP pages take MainViewModel.T200Static and load with
                // OnUpdate, while the other pages load with Update.
                _logicSignalsVM = new LogicSignalsViewModel(MainViewModel.T200Static);
                _logicSignalsVM.OnUpdate(config);
            }

            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.SwitchControl)))
            {
                _switchUnitsVM = new SwitchUnitsViewModel(false, null);
                _switchUnitsVM.Update(config);
            }

            // The LED page is also skipped when the config has no indication block. An Led or
            // Dsignal row then has no LED page to look up, so its lookup below leaves SourceValue
            // null.
            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.Led || s.Type == IecSignalType.Dsignal)) && config.BlockList.IndicationBlock != null)
            {
                _ledsVM = new LedsViewModel();
                _ledsVM.Update(config);
            }

            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.AnalogInput)))
            {
                _analogInputsPageVM = new AnalogInputsPageViewModel();
                _analogInputsPageVM.Update(config);
            }

            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.CalcVal)))
            {
                _calculatedValuesVM = new CalculatedValuesViewModel();
                _calculatedValuesVM.Update(config);
            }

            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.SystemDiag)))
            {
                _blockDiagnosticsVM = new BlockDiagnosticsViewModel();
                _blockDiagnosticsVM.Update(config);
            }

            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.DiscreteOut)))
            {
                _discreteOutputsVM = new DiscreteOutputsViewModel();
                _discreteOutputsVM.Update(config);
            }

            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.Eck)))
            {
                _eckPageVM = new EckPageViewModel();
                _eckPageVM.Update(config);
            }

            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.Ssignal || s.Type == IecSignalType.Dsignal)))
            {
                _ssfSignalsVM = new SsfSignalsViewModel(MainViewModel.T200Static);
                _ssfSignalsVM.OnUpdate(config);
            }

            if (ds61850Config.Any(item => item.DsSignals.Any(s => s.Type == IecSignalType.AvrSai || s.Type == IecSignalType.Dsignal)))
            {
                _dspStatesVM = new DspStatesViewModel(MainViewModel.T200Static);
                _dspStatesVM.OnUpdate(config);
            }

            // Runs after all pages are loaded so each lookup searches filled collections; a fresh
            // row starts with SourceValue null, so a lookup with no match keeps it null and the
            // row shows an empty value.
            foreach (var item in ds61850Config)
            {
                foreach (var signal in item.DsSignals)
                {
                    var vm = new DataSetItemViewModel(item.Name, signal);

                    switch (signal.Type)
                    {
                        case IecSignalType.Gsignal:
                            // Matches the logic signal whose Index equals GroupIndex directly,
                            // with no offset.
                            vm.SourceValue = _logicSignalsVM.Signals.FirstOrDefault(s => s.Index == signal.GroupIndex);
                            break;
                        case IecSignalType.AnalogInput:
                            // Each page entry is cast to AnalogInputViewModel so its Id can be
                            // compared with GroupIndex.
                            vm.SourceValue = _analogInputsPageVM.Signals.FirstOrDefault(s => ((AnalogInputViewModel)s).Id == signal.GroupIndex);
                            break;
                        case IecSignalType.CalcVal:
                            vm.SourceValue = _calculatedValuesVM.Values.FirstOrDefault(s => s.Index == signal.GroupIndex);
                            break;
                        case IecSignalType.SwitchControl:
                            vm.SourceValue = _switchUnitsVM.Units.FirstOrDefault(s => s.Index == signal.GroupIndex);
                            break;
                        case IecSignalType.AvrSai:
                            // Matched by comparing the DSP state's signal object with the
                            // configured signal using ==; the Ssignal case below does the same
                            // against SSF signals.
                            vm.SourceValue = _dspStatesVM.Signals.FirstOrDefault(s => s.LzgStateDspSignal == signal.Signal);
                            break;
                        case IecSignalType.Led:
                            // GroupIndex in the config is one higher than the LED's own: an LED
                            // with GroupIndex 0 matches a config GroupIndex of 1.
                            vm.SourceValue = _ledsVM?.Signals.FirstOrDefault(s => s.GroupIndex + 1 == signal.GroupIndex);
                            break;
                        case IecSignalType.Reserve:
                            // Skips the rest of the loop body, so Reserve signals get no row at
                            // all.
                            continue;
                        case IecSignalType.Ssignal:
                            vm.SourceValue = _ssfSignalsVM.Signals.FirstOrDefault(s => s.LzgStateSSFSignal == signal.Signal);
                            break;
                        case IecSignalType.SystemDiag:
                            // Same one-higher rule as LEDs: block Index 4 matches GroupIndex 5.
                            vm.SourceValue = _blockDiagnosticsVM.Blocks.FirstOrDefault(s => s.Index + 1 == signal.GroupIndex);
                            break;
                        case IecSignalType.Dsignal:
                            // Only data objects carry a link; any other Signal, or a LinkType
                            // outside 1 to 4, leaves SourceValue null.
                            if (signal.Signal is Iec61850DataObject iec61850Object)
                            {
                                switch (iec61850Object.LinkType)
                                {
                                    case 1:
                                        // Logic link: Index as text equals LinkValue with no
                                        // offset, so Index 7 needs LinkValue "7".
                                        vm.SourceValue = _logicSignalsVM.Signals.FirstOrDefault(s => s.Index.ToString() == ((Iec61850DataObject)signal.Signal).LinkValue);
                                        break;
                                    case 2:
                                        // DSP and SSF links compare the one-higher index as text
                                        // with GetLinkIndex(): signal Index 2 matches "3".
                                        vm.SourceValue = _dspStatesVM.Signals.FirstOrDefault(s => (s.LzgStateDspSignal.Index + 1).ToString() == iec61850Object.GetLinkIndex());
                                        break;
                                    case 3:
                                        vm.SourceValue = _ssfSignalsVM.Signals.FirstOrDefault(s => (s.LzgStateSSFSignal.Index + 1).ToString() == iec61850Object.GetLinkIndex());
                                        break;
                                    case 4:
                                        // LED link: GroupIndex plus one as text against LinkValue,
                                        // so GroupIndex 0 matches "1".
                                        vm.SourceValue = _ledsVM?.Signals.FirstOrDefault(s => (s.GroupIndex + 1).ToString() == iec61850Object.LinkValue);
                                        break;
                                }
                            }
                            break;
                        // Reads the logic page, which this method creates only when there are
                        // Gsignal, Dsignal or ReceptCircuitMcp rows. This case matches a logic signal either by the
                        // same reception circuit object or by a service signal with the same name
                        // as the reception block circuit.
                        case IecSignalType.ReceptCircuitMcp:
                            vm.SourceValue = _logicSignalsVM.Signals.FirstOrDefault(s => s.Imos.DiscreteSignal is CzgReceptCircuitDiscreteSignal rds ? 
                            rds.ReceptCircuit == signal.Signal : s.Imos.DiscreteSignal is CzgServiceSignalDiscreteSignal ssds && signal.Signal is CzgReceptBlockCircuit2 rbc ? 
                            ssds.ServiceSignal.Name == rbc.Name : false);
                            break;
                        case IecSignalType.DiscreteOut:
                            // Discrete outputs and electronic keys match by comparing the item's
                            // circuit or key with the configured signal object using ==.
                            vm.SourceValue = _discreteOutputsVM.Signals.FirstOrDefault(s => s.Circuit == signal.Signal);
                            break;
                        case IecSignalType.Eck:
                            vm.SourceValue = _eckPageVM.Items.FirstOrDefault(s => s.ElectronicKey == signal.Signal);
                            break;

                        default:
                            // An unlisted type still gets a row, with SourceValue null and an
                            // empty value.
                            vm.SourceValue = null;
                            break;
                    }

                    // Every signal except Reserve adds its own row, so a signal listed twice in a
                    // data set gives two rows.
                    Signals.Add(vm);
                }

            }
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // Pages are refreshed before rows so the Value read triggered below sees this tick's
            // data; each page is given the shared MainViewModel.T200Static rather than the
            // connection and memory map passed in.
            _logicSignalsVM?.OnUpdateTimer(MainViewModel.T200Static);
            _switchUnitsVM?.OnUpdateTimer(MainViewModel.T200Static);
            _ledsVM?.OnUpdateTimer(MainViewModel.T200Static);
            _analogInputsPageVM?.OnUpdateTimer(MainViewModel.T200Static);
            _calculatedValuesVM?.OnUpdateTimer(MainViewModel.T200Static);
            _blockDiagnosticsVM?.OnUpdateTimer(MainViewModel.T200Static);
            _discreteOutputsVM?.OnUpdateTimer(MainViewModel.T200Static);
            _eckPageVM?.OnUpdateTimer(MainViewModel.T200Static);
            _ssfSignalsVM?.OnUpdateTimer(MainViewModel.T200Static);
            _dspStatesVM?.OnUpdateTimer(MainViewModel.T200Static);

            // Only raises change notices; the rows pull their values from the freshly updated page
            // items.
            foreach (var item in Signals)
            {
                item.UpdateValue();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Base cleanup runs first, then each page is disposed and its field nulled so the
            // field no longer references the page.
            base.Dispose(disposing);

            _logicSignalsVM?.Dispose();
            _logicSignalsVM = null;

            _switchUnitsVM?.Dispose();
            _switchUnitsVM = null;

            _ledsVM?.Dispose();
            _ledsVM = null;

            _analogInputsPageVM?.Dispose();
            _analogInputsPageVM = null;

            _calculatedValuesVM?.Dispose();
            _calculatedValuesVM = null;

            _blockDiagnosticsVM?.Dispose();
            _blockDiagnosticsVM = null;

            _discreteOutputsVM?.Dispose();
            _discreteOutputsVM = null;

            _eckPageVM?.Dispose();
            _eckPageVM = null;

            _ssfSignalsVM?.Dispose();
            _ssfSignalsVM = null;

            _dspStatesVM?.Dispose();
            _dspStatesVM = null;

            // Clearing drops every row, and with them their SourceValue references to page items.
            Signals?.Clear();
            Signals = null;
        }
    }
}
