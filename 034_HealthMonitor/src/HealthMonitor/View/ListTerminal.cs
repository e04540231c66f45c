/*
 * Holds the observable collection of terminals shown in the view and runs bulk connect and
 * disconnect. Add wraps LineSettings in a DataTerminal through an overridable factory, and Remove
 * disconnects the terminal with Dispose as the follow-up. Bulk connect first marks each chosen
 * terminal as queued. It then executes their connecting commands one by one on a background
 * thread, pausing between them for a user-set interval. HasTerminals is raised on every collection
 * change, but HasActiveTerminals is refreshed only when UpdateHasActiveTerminals is called.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Arm4.Model;
using Telerik.Windows.Controls;

namespace HealthMonitor.View
{
    class ListTerminal : ViewModelBase
    {
        public ObservableCollection<DataTerminal> Terminals { get; set; }

        public bool HasTerminals
        {
            get { return Terminals.Any(); }
        }

        public bool HasActiveTerminals
        {
            get { return Terminals.Any(t => t.State.VisibleInPanel); }
        }

        public ListTerminal()
        {
            Terminals = new System.Collections.ObjectModel.ObservableCollection<DataTerminal>();
            // Any add, remove or reset re-raises HasTerminals so that bindings on it refresh.
            Terminals.CollectionChanged += (sender, args) => ChangedTerminalsCollection();
        }

        protected virtual void ChangedTerminalsCollection()
        {
            OnPropertyChanged("HasTerminals");
        }

        public DataTerminal Add(LineSettings lineSettings)
        {
            var dataTerminal = CreateDataTerminal(lineSettings);
            Terminals.Add(dataTerminal);
            OnPropertyChanged("Terminals");
            return dataTerminal;
        }

        protected virtual DataTerminal CreateDataTerminal(LineSettings lineSettings)
        {
            return new DataTerminal(lineSettings);
        }

        public void Remove(DataTerminal dataTerminal)
        {
            if (Terminals.Contains(dataTerminal))
            {
                Terminals.Remove(dataTerminal);
            }
            // Runs even if the terminal was not in the collection, and passes Dispose as the
            // callback for Disconnecting.
            dataTerminal.Disconnecting(dataTerminal.Dispose);
        }
        
        public void FirstConnectAllTerminal()
        {
            // The first connect selects terminals by IsEnabled, while ConnectAllTerminal selects
            // them by State.ConncetEnabled.
            ConnectingByQueue(Terminals.Where(t=>t.IsEnabled).ToList());
        }

        public void ConnectAllTerminal()
        {
            ConnectingByQueue(Terminals.Where(t=>t.State.ConncetEnabled).ToList());
        }

        public void ConnectingByQueue(List<DataTerminal> dataTerminals)
        {
            // An empty list starts no thread.
            if (!dataTerminals.Any())
                return;
            foreach (var dataTerminal in dataTerminals)
            {
                // The queued state is set on the calling thread before the worker starts, so all
                // chosen terminals show as queued at once.
                dataTerminal.State.ChangeState(ConnectedTerminalState.QueueСonnection);
            }
            Utility.CreateAndStartThreadWithSaveCulture(() =>
            {
                foreach (var dataTerminal in dataTerminals)
                {
                    dataTerminal.ConnectingCommand.Execute(null);
                    // The pause also follows the last terminal, so the worker thread ends one
                    // interval after the final command.
                    Thread.Sleep(HealthMonitorUserSettings.Inst.QueueByConnectionInterval);
                }
            });
        }

        public void DisconnectAllTerminal()
        {
            var terminals = Terminals.ToList();
            Utility.CreateAndStartThreadWithSaveCulture(() =>
            {
                // A copy of Terminals taken on the calling thread is enumerated here, so changes
                // to the collection while this loop runs do not affect it.
                foreach (var dataTerminal in terminals)
                {
                    if (dataTerminal.State.DisconnectEnabled)
                        dataTerminal.DisconnectingCommand.Execute(null);
                }
            });
        }

        ICommand _сonnectAllCommand;
        public ICommand ConnectAllCommand
        {
            get
            {
                // The command is created on first access and then reused.
                return _сonnectAllCommand ?? (_сonnectAllCommand = new DelegateCommand(o =>
                {
                    ConnectAllTerminal();
                }));
            }
        }

        ICommand _disconnecAllCommand;

        public ICommand DisconnectAllCommand
        {
            get
            {
                return _disconnecAllCommand ?? ( _disconnecAllCommand = new DelegateCommand(o =>
                {
                    DisconnectAllTerminal();
                }));
            }
        }

        public void UpdateHasActiveTerminals()
        {
            OnPropertyChanged("HasActiveTerminals");
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Disposes only the terminals still in the collection; removed ones were handled by
            // Remove.
            foreach (var dataTerminal in Terminals)
            {
                dataTerminal.Dispose();
            }
        }
    }
}
