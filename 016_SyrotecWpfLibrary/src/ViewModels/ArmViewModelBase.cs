/*
 * Base for view models bound to a terminal: Initialize stores the terminal and, only when it is
 * non-null, calls the InternalInitialize hook that subclasses override. Change notification is
 * public, so owners can raise it too.
 */
using System.ComponentModel;
using Melrevio.ARMLib.Terminals;

namespace Syrotec.WpfLibrary.ViewModels
{
    public class ArmViewModelBase : IArmViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public BaseTerminal Terminal { get; set; }

        public void Initialize(BaseTerminal terminal)
        {
            // The terminal is stored even when it is null, which replaces any earlier terminal
            // before the check.
            Terminal = terminal;
            if (Terminal == null)
                return;
            InternalInitialize();
        }

        protected virtual void InternalInitialize()
        {
        }
    }
}
