/*
 * Property-notifying view model contract that is bound to a BaseTerminal through Initialize.
 */
using System.ComponentModel;
using Melrevio.ARMLib.Terminals;

namespace Syrotec.WpfLibrary.ViewModels
{
    public interface IArmViewModel : INotifyPropertyChanged
    {
        BaseTerminal Terminal { get; set; }

        void Initialize(BaseTerminal terminal);
    }
}
