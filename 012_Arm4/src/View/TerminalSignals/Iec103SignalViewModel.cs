/*
 * Shows one IEC 103 variable as a named on/off signal. Its value is read from a memory block that
 * the owning page passes in on each timer tick.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG2.Protocols;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using Arm4.Model;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Task = System.Threading.Tasks.Task;

namespace Arm4.View.TerminalSignals;

internal class Iec103SignalViewModel : INotifyPropertyChanged
{
    private readonly CzgVariableTableItem _variable;

    public string Name => _variable.Title;
    /// <summary>
    /// This is the one-based position of the variable in its owner's owner's AllVariables. It is
    /// recomputed on every read by copying and searching the list, and an absent variable yields -1
    /// + 1 = 0.
    /// </summary>
    public int Index => _variable.Owner.Owner.AllVariables.ToList().IndexOf(_variable) + 1;

    public bool Value { get; private set; }

    public Iec103SignalViewModel(CzgVariableTableItem variable)
    {
        _variable = variable;
    }

    public void UpdateValue(MemoryBlock memoryBlock)
    {
        // Signals sit six bytes apart, and the first byte at Index × 6 decides the value; any
        // nonzero byte means true. Example: Index 3 reads Data[18].
        Value = memoryBlock.Data[Index * 6] != 0;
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
