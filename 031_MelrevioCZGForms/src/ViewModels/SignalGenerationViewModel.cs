/*
 * Represents one signal type of a settlement cycle signal as a checkable entry. Selected combines
 * the Enabled flag with whether the type is missing from the signal's removed types, and setting
 * it adds or removes the auto settlement signal through a command. IsVisible hides certain types
 * for signalization signals.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CzgServices.TransactionService;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.ViewModels
{
    public class SignalGenerationViewModel : ViewModelBase
    {
        private SettlementCycleSignal _cycleSignal = null;
        private bool _enabled;
        private bool _visible;

        public SettlementCycleSignal CycleSignal
        {
            get { return _cycleSignal; }
            set
            {
                if (_cycleSignal == value)
                    return;

                _cycleSignal = value;
                // IsVisible depends on the signal's class, so it is raised alongside.
                NotifyPropertyChanged("CycleSignal");
                NotifyPropertyChanged("IsVisible");
            }
        }

        public CycleSignalsImosType SignalType { get; }

        public string Name { get { return CycleSignal?.GetSignalTypeName(SignalType) ?? string.Empty; } }

        public bool IsVisible
        {
            get
            {
                // False only when the signal class is Signalization and the type is GenerationOsc,
                // StartCtl, CurrentCtl or VoltageCtl. With no CycleSignal, every entry is visible.
                return (CycleSignal?.SignalClass != CycleSignalClass.Signalization ||
                        SignalType != CycleSignalsImosType.GenerationOsc) &&
                       (CycleSignal?.SignalClass != CycleSignalClass.Signalization ||
                        !SignalType.In(CycleSignalsImosType.StartCtl, CycleSignalsImosType.CurrentCtl,
                            CycleSignalsImosType.VoltageCtl));
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;

                _enabled = value;
                NotifyPropertyChanged("Enabled");
                // Selected depends on Enabled, so both are raised.
                NotifyPropertyChanged("Selected");
            }
        }

        public bool Selected
        {
            // With no CycleSignal the comparison is null == false, which is false, so Selected is
            // false.
            get { return Enabled && CycleSignal?.RemovedCycleSignalsImosTypes.Contains(SignalType) == false; }
            set
            {
                if (Selected == value)
                    return;

                // Checking calls AddAutoSettlementSignal and unchecking calls
                // RemoveAutoSettlementSignal, both inside one command run by CommandManager.
                CommandManager.Execute(new CzgCommand(Properties.Resources.SignalGenerationViewModel_Changing_the_signal_generation, () =>
                {
                    if (value)
                        CzgConfig.SettlementCycle.AddAutoSettlementSignal(CycleSignal, SignalType);
                    else
                        CzgConfig.SettlementCycle.RemoveAutoSettlementSignal(CycleSignal, SignalType);
                }));

                NotifyPropertyChanged("Selected");
            }
        }

        public SignalGenerationViewModel(CycleSignalsImosType type)
        {
            SignalType = type;
        }
    }
}
