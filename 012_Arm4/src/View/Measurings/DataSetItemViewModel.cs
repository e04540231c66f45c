/*
 * Wraps one signal of an IEC 61850 data set as a grid row. Index, name and type come from the
 * signal view model, and the live reading comes from SourceValue, an item of a source page set by
 * the owning page. Value turns that item into display data by signal type, and IsChain and
 * IsChekbox tell the template selector which cell to use. The owner calls UpdateValue on each tick
 * so bindings re-read Value.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG;
using Arm4.ViewModel;
using Melrevio.Switch;
using System;
using Telerik.Windows.Controls;

namespace Arm4.View.Measurings
{
    class DataSetItemViewModel : ViewModelBase
    {
        private Iec61850DataSetSignalViewModel _iec61850DataSetSignalVM;

        public int Index => _iec61850DataSetSignalVM.DisplayIndex;
        public string DataSetName { get; }
        public string Name => _iec61850DataSetSignalVM.Name;
        /// <summary>
        /// Returns a string for most types and the raw value for AnalogInput, CalcVal and
        /// SwitchControl; a null SourceValue, a Reserve row or an unmatched type all yield an empty
        /// string.
        /// </summary>
        public object Value
        {
            get
            {
                if (SourceValue != null)
                {
                    switch (_iec61850DataSetSignalVM.Type)
                    {
                        case IecSignalType.Gsignal:
                            return ((LogicSignalViewModel)SourceValue).Value.ToString();
                        case IecSignalType.AnalogInput:
                            // Reading Value also raises a change for FullAnalogInputData, so that
                            // text is rebuilt on every tick that UpdateValue triggers.
                            OnPropertyChanged("FullAnalogInputData");
                            return ((AnalogInputViewModel)SourceValue).Value;
                        case IecSignalType.CalcVal:
                            return ((CalculatedValueViewModel)SourceValue).Value;
                        case IecSignalType.SwitchControl:
                            return ((SwitchControlViewModel)SourceValue).State;
                        case IecSignalType.AvrSai:
                            return ((DspStateViewModel)SourceValue).Value.ToString();
                        case IecSignalType.Led:
                            return ((LedViewModel)SourceValue).Value.ToString();
                        case IecSignalType.Reserve:
                            break;
                        case IecSignalType.Ssignal:
                            return ((SsfSignalViewModel)SourceValue).Value.ToString();
                        case IecSignalType.SystemDiag:
                            return ((BlockInfoViewModel)SourceValue).Msg;
                        // A Dsignal row may link to a logic, DSP state, SSF or LED item, so the
                        // runtime type picks the conversion; any other type falls through to the
                        // empty string.
                        case IecSignalType.Dsignal:
                            {
                                switch (SourceValue)
                                {
                                    case LogicSignalViewModel lsvm:
                                        return lsvm.Value.ToString();
                                    case DspStateViewModel dsvm:
                                        return dsvm.Value.ToString();
                                    case SsfSignalViewModel ssfsvm:
                                        return ssfsvm.Value.ToString();
                                    case LedViewModel ledvm:
                                        return ledvm.Value.ToString();
                                }
                                break;
                            }
                        case IecSignalType.ReceptCircuitMcp:
                            return ((LogicSignalViewModel)SourceValue).Value.ToString();
                        case IecSignalType.DiscreteOut:
                            return ((DiscreteOutputViewModel)SourceValue).Value.ToString();
                        case IecSignalType.Eck:
                            return ((ElectronicKeyControlItem)SourceValue).State.ToString();
                        default:
                            break;
                    }
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// Set by the owning page after construction; stays null when no source item matched, which
        /// Value and FullAnalogInputData both treat as empty.
        /// </summary>
        public object SourceValue;

        /// <summary>
        /// Discrete types shown as a check box; CalcVal, SwitchControl, SystemDiag and Reserve are
        /// in neither this nor IsChain and get the plain text box.
        /// </summary>
        public bool IsChekbox => _iec61850DataSetSignalVM.Type == IecSignalType.Gsignal ||
            _iec61850DataSetSignalVM.Type == IecSignalType.DiscreteOut ||
            _iec61850DataSetSignalVM.Type == IecSignalType.ReceptCircuitMcp ||
            _iec61850DataSetSignalVM.Type == IecSignalType.Eck ||
            _iec61850DataSetSignalVM.Type == IecSignalType.Led ||
            _iec61850DataSetSignalVM.Type == IecSignalType.Ssignal ||
            _iec61850DataSetSignalVM.Type == IecSignalType.AvrSai ||
            _iec61850DataSetSignalVM.Type == IecSignalType.Dsignal;

        public bool IsChain => _iec61850DataSetSignalVM.Type == IecSignalType.AnalogInput;

        /// <summary>
        /// Builds primary, secondary and relative lines, where the secondary line uses Value; angle
        /// and frequency lines are appended only when the input is AC. Any other source gives an
        /// empty string.
        /// </summary>
        public string FullAnalogInputData
        {
            get
            {
                if (SourceValue is AnalogInputViewModel)
                {
                    var aiVm = (AnalogInputViewModel)SourceValue;
                    return $"{string.Format(Cfg.Properties.Resources.ValuePrimary0, aiVm.ValuePrimary)}{Environment.NewLine}" +
                        $"{string.Format(Cfg.Properties.Resources.ValueSecondary0, aiVm.Value)}{Environment.NewLine}" +
                        $"{string.Format(Cfg.Properties.Resources.ValueRelative0, aiVm.ValueRelative)}" +
                        $"{(aiVm.AC ? Environment.NewLine + string.Format(Cfg.Properties.Resources.Angle0, aiVm.Angle) + Environment.NewLine + string.Format(Cfg.Properties.Resources.Freq0, aiVm.Freq) : string.Empty)}";
                }
                return string.Empty;
            }
        }

        public DataSetItemViewModel(string dataSetName, Iec61850DataSetSignalViewModel iec61850DataSetSignalViewModel)
        {
            DataSetName = dataSetName;
            _iec61850DataSetSignalVM = iec61850DataSetSignalViewModel;
        }

        /// <summary>
        /// Raises a change for Value only; bound cells then call the getter, which reads the
        /// current state of SourceValue.
        /// </summary>
        public void UpdateValue()
        {
            OnPropertyChanged("Value");
        }
    }
}
