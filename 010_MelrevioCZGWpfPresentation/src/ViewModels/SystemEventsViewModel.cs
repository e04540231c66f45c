/*
 * Presents the system event signals of the loaded configuration as four lists of selectable rows:
 * DSP states, SSF states, block state diagnostics and block external states. UpdateProperties
 * rebuilds all the lists from CzgConfig on each call and wraps every signal in an item model. Each
 * model's selection property writes straight to the signal's UseInLogic flag, so ticking a row
 * changes the configuration at once. ReadOnlyGrid uses the host application type to decide whether
 * rows may be edited.
 */
using System;
using System.Linq;
using System.Windows;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGWpfPresentation.Commands;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class SystemEventsViewModel : ViewModelBase
    {
        public System.Collections.Generic.IList<DspEventItemModel> DspStateSignals { get; set; }
        /// <summary>
        /// Computed on each read. The host application type from the configuration is cast to
        /// CzgGeneratorLicense, and the grid is editable only for the six generator kinds listed;
        /// any other type gives true.
        /// </summary>
        public bool ReadOnlyGrid
        {
            get
            {
                int hostAppType;
                Melrevio.CZGLib.CZG.CzgConfigBase.GetHostAppType(CzgConfig, out hostAppType);
                var hostAppTypeT = (CzgGeneratorLicense)hostAppType;
                return !new[] {CzgGeneratorLicense.CzgGeneratorTie, CzgGeneratorLicense.CzgGeneratorTieLowEnergy, CzgGeneratorLicense.CzgGeneratorLineDistanceProtection, CzgGeneratorLicense.CzgGeneratorLineDistanceProtectionExt, CzgGeneratorLicense.CzgGeneratorOverload, CzgGeneratorLicense.CzgGeneratorTransformer}.Contains(hostAppTypeT);
            }
        }
        public System.Collections.Generic.IList<SsfEventItemModel> SsfStateSignals { get; set; }
        public System.Collections.Generic.IList<DiagExtStateItemModel> BlockStateDiagSignals { get; set; }
        public System.Collections.Generic.IList<DiagExtStateItemModel> BlockExtStatesSignals { get; set; }

        public SystemEventsViewModel()
        {
            this.ViewName = Properties.Resources.SystemEventsViewModel_SystemEventsViewModel_System_events;
            this.ViewDescription = Properties.Resources.SystemEventsViewModel_SystemEventsViewModel_SelectAvailableSystemLogicEvents;
            ViewImageFileName = @"otchet_1.png";
        }

        protected override void UpdateProperties()
        {
            base.UpdateProperties();
            // New list instances are created on each call, so earlier rows are dropped rather than
            // merged.
            DspStateSignals = new System.Collections.Generic.List<DspEventItemModel>();
            SsfStateSignals = new System.Collections.Generic.List<SsfEventItemModel>();
            BlockStateDiagSignals = new System.Collections.Generic.List<DiagExtStateItemModel>();
            BlockExtStatesSignals = new System.Collections.Generic.List<DiagExtStateItemModel>();
            foreach (var state in CzgConfig.DspStates)
                DspStateSignals.Add(new DspEventItemModel(state));
            foreach (var state in CzgConfig.SSFStates)
                SsfStateSignals.Add(new SsfEventItemModel(state));
            foreach (var state in CzgConfig.BlockStateDiagSignalList)
                BlockStateDiagSignals.Add(new DiagExtStateItemModel(state));
            // Only external state signals marked Visible get a row; the other three lists take
            // every signal.
            foreach (var state in CzgConfig.BlockExtStateSignalList.Where(x => x.Visible))
                BlockExtStatesSignals.Add(new DiagExtStateItemModel(state));
            // ReadOnlyGrid has no setter, so this notification is what makes bindings read it
            // again for the new configuration.
            NotifyPropertyChanged(nameof(ReadOnlyGrid));
        }

        /// <summary>
        /// Row for one DSP state signal. Visibility comes from the signal's AllowDisplayInARM
        /// setting, and CanFocus is false whenever the row is collapsed.
        /// </summary>
        public class DspEventItemModel : ObservableObject
        {
            public string Name { get { return Signal.Name; } }
            public bool Selected { get { return Signal.UseInLogic; } set { Signal.UseInLogic = value; NotifyPropertyChanged(nameof(Selected)); } }
            public Visibility Visibility { get { return Signal.LzgStateDspSignal.AllowDisplayInARM ? Visibility.Visible : Visibility.Collapsed; } }
            public bool CanFocus { get { return Visibility == Visibility.Visible; } }

            public CzgDspStateSignal Signal { get; set; }
            public DspEventItemModel(CzgDspStateSignal signal)
            {
                Signal = signal;
                // A null signal throws ArgumentException after the assignment.
                if (Signal == null) throw new ArgumentException("signal");
            }
        }

        /// <summary>
        /// Same shape as DspEventItemModel, but reads its display setting from LzgStateSSFSignal.
        /// </summary>
        public class SsfEventItemModel : ObservableObject
        {
            public string Name { get { return Signal.Name; } }
            public bool Selected { get { return Signal.UseInLogic; } set { Signal.UseInLogic = value; NotifyPropertyChanged(nameof(Selected)); } }
            public Visibility Visibility { get { return Signal.LzgStateSSFSignal.AllowDisplayInARM ? Visibility.Visible : Visibility.Collapsed; } }
            public bool CanFocus { get { return Visibility == Visibility.Visible; } }

            public CzgSSFStateSignal Signal { get; set; }
            public SsfEventItemModel(CzgSSFStateSignal signal)
            {
                Signal = signal;
                if (Signal == null) throw new ArgumentException("signal");
            }
        }

        /// <summary>
        /// Модель для сигналов БГС и БВС при добавлении сигналов
        /// </summary>
        public class DiagExtStateItemModel : ObservableObject
        {
            public string BlockStateDiagName { get { return BlockStateDiagSignal.Name; } }

            public string BlockExtStateName { get { return BlockExtStateSignal.Name; } }

            /// <summary>
            /// Unlike the other row models, these setters write UseInLogic without raising a change
            /// notification.
            /// </summary>
            public bool DiagStateSelected {
                get { return BlockStateDiagSignal.UseInLogic; }
                set { BlockStateDiagSignal.UseInLogic = value; }
            }

            public bool ExtStateSelected {
                get { return BlockExtStateSignal.UseInLogic; }
                set { BlockExtStateSignal.UseInLogic = value; }
            }

            public CzgBlockStateDiagSignal BlockStateDiagSignal { get; set; }
            public CzgBlockExtStateSignal BlockExtStateSignal { get; set; }

            /// <summary>
            /// Each constructor sets only one of the two signals and leaves the other null. A row
            /// built from a diagnostic signal can only use BlockStateDiagName and
            /// DiagStateSelected, and a row built from an external state signal can only use the
            /// BlockExtState members; the other members dereference null.
            /// </summary>
            public DiagExtStateItemModel(CzgBlockStateDiagSignal signal)
            {
                BlockStateDiagSignal = signal;
                if (BlockStateDiagSignal == null) throw new ArgumentException("signal");
            }
            public DiagExtStateItemModel(CzgBlockExtStateSignal signal)
            {
                BlockExtStateSignal = signal;
                if (BlockExtStateSignal == null) throw new ArgumentException("signal");
            }
        }
    }
}
