/*
 * Shows one IEC 104 signal from an IDataSetViewModel as a named on/off value, refreshed from a
 * memory block on request. Title and index are read from the signal every time rather than copied.
 */
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG2.Protocols;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using Arm4.Model;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Task = System.Threading.Tasks.Task;

namespace Arm4.View.TerminalSignals;

internal class Iec104SignalViewModel : INotifyPropertyChanged
{
    private readonly IDataSetViewModel _signal;

    public string Name => _signal.Title;
    public int Index => _signal.GroupIndex;

    public bool Value { get; private set; }

    public Iec104SignalViewModel(IDataSetViewModel signal)
    {
        _signal = signal;
    }

    public void UpdateValue(MemoryBlock memoryBlock)
    {
        // The signal's GroupIndex selects the bit, and the change is announced even when the value
        // stays the same.
        Value = memoryBlock.GetBitValue(Index);
        OnPropertyChanged("Value");
    }

    #region Реализация интерфейса INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
}
