/*
 * Builds one row per signal in the IEC 104 client settings on each configuration update. On each
 * timer tick it reads the SSFStatesEmulation memory block once and passes it to every row, and
 * each row picks its own bit.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Arm4.Model;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View.TerminalSignals;

internal class Iec104ViewModel : PageViewModel
{
    public ObservableCollection<Iec104SignalViewModel> Signals { get; private set; }

    protected override void OnUpdate(CzgConfig2 config)
    {
        Signals = new ObservableCollection<Iec104SignalViewModel>(config.CzgIec104ClientSettings.AllSignals.Select(s => new Iec104SignalViewModel(s)));
        OnPropertyChanged(() => Signals);
    }

    protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
    {
        if (Signals.IsEmpty()) return;

        var iec104 = memoryMap.SSFStatesEmulation;
        // A failed read is reported and leaves all rows unchanged.
        if (!connection.ReadMemoryIntoBlock(iec104))
        {
            ErrorManager.ErrorReadMemoryBlockUpdateTimer(iec104);
            return;
        }

        Signals.Each(s => s.UpdateValue(iec104));
    }
}
