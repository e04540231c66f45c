/*
 * Builds one signal row per IEC 103 slave variable on each configuration update. On each timer
 * tick it reads the Iec103Master memory block from the device once and hands it to every row.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Arm4.Model;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View.TerminalSignals;

internal class Iec103ViewModel : PageViewModel
{
    public ObservableCollection<Iec103SignalViewModel> Signals { get; private set; }

    protected override void OnUpdate(CzgConfig2 config)
    {
        Signals = new ObservableCollection<Iec103SignalViewModel>(config.Iec103Slaves.AllVariables.Select(s => new Iec103SignalViewModel(s)));
        OnPropertyChanged(() => Signals);
    }

    protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
    {
        if (Signals.IsEmpty()) return;

        var iec103MemoryBlock = memoryMap.Iec103Master;
        // On a failed read the error is reported and every row keeps its previous value.
        if (!connection.ReadMemoryIntoBlock(iec103MemoryBlock))
        {
            ErrorManager.ErrorReadMemoryBlockUpdateTimer(iec103MemoryBlock);
            return;
        }

        Signals.Each(s => s.UpdateValue(iec103MemoryBlock));
    }
}
