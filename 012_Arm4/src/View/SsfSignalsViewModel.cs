/*
 * Lists the SSF state signals marked for display in the ARM and refreshes their on/off values from
 * the PSW memory block on each timer tick. OnUpdate reads the T200's configuration, works out
 * through WordsCount how many 16-bit words cover all states, and numbers the shown signals from 1.
 * OnUpdateTimer reads that many words, and each signal takes the bit at its own state index.
 * Dispose drops the terminal reference.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Telerik.Windows.Controls;
using Melrevio.Base;

namespace Arm4.View
{
    class SsfSignalsViewModel : PageViewModelBase
    {
        private T200 _t200;
        public List<SsfSignalViewModel> Signals { get; private set; }
        public List<SsfSignalViewModel> VisibleSignals { get; private set; }


        /// <summary>
        /// Derived from the total state count, hidden states included, so it covers the highest
        /// state bit.
        /// </summary>
        private int _countWords;


        public SsfSignalsViewModel(T200 t200)
        {
            _t200 = t200;
        }

        protected override void OnUpdate()
        {
            OnUpdate(_t200.Config);
        }

        public void OnUpdate(CzgConfig2 config)
        {
            // A null configuration or state list counts as zero states.
            _countWords = WordsCount(config?.SSFStates?.Count ?? 0, 16);
            // Index numbers only the shown signals, starting at 1, for display; the bit read later
            // comes from the state's own Index.
            var list = config?.SSFStates?.Where(s => s?.LzgStateSSFSignal?.AllowDisplayInARM == true).Select((s, i) => new SsfSignalViewModel(s, i + 1)).ToList() ?? new List<SsfSignalViewModel>();
            Signals = list;
            // Both properties refer to the same list instance.
            VisibleSignals = list;
            OnPropertyChanged(@"Signals");
            OnPropertyChanged(@"VisibleSignals");
        }

        public override void OnUpdateTimer(ITerminal term)
        {
            // For any other terminal type, or when there is no PSW block, nothing is read and
            // values stay as they were.
            T200 t200 = term as T200;
            if (t200 == null)
                return;
            MemoryBlock psw = t200.MemoryMap?.PSW;
            if (psw == null)
                return;

            // Reads only the first _countWords words of PSW, as computed in the last OnUpdate.
            if (!t200.Connection.ReadMemoryWithSize(psw, _countWords))
                ErrorManager.ErrorReadReadMemoryWithSizeUpdateTimer(psw, _countWords);
            else
                foreach (var signal in Signals)
                    signal.UpdateValue(psw);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _t200 = null;
        }
    }


    class SsfSignalViewModel : ViewModelBase
    {
        private readonly CzgSSFStateSignal _ssf;

        public int Index { get; }

        public string Name
        {
            get { return _ssf.Name; }
        }

        public bool Value { get; private set; }


        public LzgRegSSF LzgStateSSFSignal
        {
            get { return _ssf.LzgStateSSFSignal; }
        }

        public bool IsExternal => _ssf.StateSignalType == StateSignalType.External;

        public bool IsWarning => _ssf.StateSignalType == StateSignalType.Warning;

        public bool IsInfo => _ssf.StateSignalType == StateSignalType.Info;

        public bool IsWarningAndExternal => false;

        public string SignalizationName
        {
            // External is checked before Warning; every other type is shown as informational.
            get { return IsExternal ? Resources.ExternalSignalization : IsWarning ? Resources.WarningSignalization : Resources.Informational; }
        }

        public SsfSignalViewModel(CzgSSFStateSignal ssf, int index)
        {
            _ssf = ssf;
            Index = index;
        }


        public void UpdateValue(MemoryBlock memoryBlock)
        {
            // Uses the state's bit index, not the display Index.
            Value = memoryBlock.GetBitValue(_ssf.Index);
            OnPropertyChanged(@"Value");
        }
    }
}
