/*
 * Holds view models for the saved IP terminals and starts a connection to every one as soon as it
 * is built. Add and Remove change the list and then refresh HasAnyConnectionHaveGate. That is the
 * only notification raised, because Terminals is a plain List. Removing a terminal also deletes
 * its data directory from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Arm4.Model;
using Telerik.Windows.Controls;

namespace HealthMonitor.ViewModel
{
    public class ConnectIpTerminalsViewModel : ViewModelBase
    {
        private IEnumerable<TermDescription> _termDescriptions;

        public List<IpTerminalViewModel> Terminals { get; }
        /// <summary>
        /// Returns false when the list of terminals is null.
        /// </summary>
        public bool HasAnyConnectionHaveGate => Terminals?.Any(t => t.TermDesc.HasGate) == true;

        public ConnectIpTerminalsViewModel(IEnumerable<TermDescription> termDescriptions)
        {
            _termDescriptions = termDescriptions;
            Terminals = _termDescriptions.Select(t => new IpTerminalViewModel(this, t)).ToList();
            // Connecting starts in the constructor, so creating this view model alone opens
            // connections. The trace line is written only when at least one terminal exists.
            RequestConnection();
        }

        private void RequestConnection()
        {
            if (Terminals.Count != 0)
                Logging.TraceApp(Cfg.Properties.Resources.RequestForCommunicationWithSavedTerminals);
            foreach (var term in Terminals)
            {
                term.Connect();
            }
        }

        public void Add(TermDescription descr)
        {
            Terminals.Add(new IpTerminalViewModel(this, descr));
            OnPropertyChanged("HasAnyConnectionHaveGate");
        }

        public void Remove(IpTerminalViewModel ipTerminal)
        {
            if (Directory.Exists(ipTerminal.TermDesc.GetDataPath("")))
                Directory.Delete(ipTerminal.TermDesc.GetDataPath(""), true);

            // Matches on the gate address for gated terminals and on the direct address otherwise,
            // so an equal but distinct instance is still found. When nothing matches, nothing is
            // removed.
            Terminals.Remove
                (Terminals.FirstOrDefault(
                    x => x.TermDesc.HasGate && x.TermDesc.GateIpAddress.Equals(ipTerminal.TermDesc.GateIpAddress) ||
                    !x.TermDesc.HasGate && x.TermDesc.Address.Equals(ipTerminal.TermDesc.Address)));

            OnPropertyChanged("HasAnyConnectionHaveGate");
        }

        public void RemoveAll()
        {
            // Data directories are deleted recursively before the list is cleared.
            foreach (var term in Terminals)
                if (Directory.Exists(term.TermDesc.GetDataPath("")))
                    Directory.Delete(term.TermDesc.GetDataPath(""), true);

            Terminals.Clear();
            OnPropertyChanged("HasAnyConnectionHaveGate");
        }
    }
}
