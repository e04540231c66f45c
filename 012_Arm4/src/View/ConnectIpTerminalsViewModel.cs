/*
 * Wraps each saved terminal description in an IpTerminalViewModel and starts connecting to all of
 * them as soon as it is built. Remove and RemoveAll take terminals out of the user settings,
 * delete their data folders and remove their view-models, then refresh HasAnyConnectionHaveGate.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Arm4.Model;
using Cfg.Properties;

namespace Arm4.View
{
    /// <summary>
    /// Класс готовит данные для отображения профиль для терминалов
    /// </summary>
    public class ConnectIpTerminalsViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        IEnumerable<TermDescription> _termDescriptions;

        public ObservableCollection<IpTerminalViewModel> Terminals { get; }
        /// <summary>
        /// Computed from the sequence passed to the constructor, not from Terminals. It is false
        /// when that sequence is null or when no description has a gate.
        /// </summary>
        public bool HasAnyConnectionHaveGate => _termDescriptions?.Any(t => t.HasGate) == true;

        public ConnectIpTerminalsViewModel(IEnumerable<TermDescription> termDescriptions)
        {
            _termDescriptions = termDescriptions;
            Terminals = new ObservableCollection<IpTerminalViewModel>(_termDescriptions.Select(t => new IpTerminalViewModel(this, t)).ToList());
            RequestConnection();
        }

        private void RequestConnection()
        {
            // The trace message is written only when there is at least one terminal.
            if (Terminals.Count != 0)
                Logging.TraceApp(Resources.RequestForCommunicationWithSavedTerminals);
            foreach (IpTerminalViewModel ipTerminal in Terminals)
            {
                ipTerminal.Connect();
            }
        }

        public void Remove(IpTerminalViewModel ipTerminal)
        {
            Arm4UserSettings.Inst.Terminals.Remove(ipTerminal.TermDesc);
            // The data folder is deleted recursively before the view-model leaves the collection.
            if (Directory.Exists(ipTerminal.TermDesc.GetDataPath("")))
                Directory.Delete(ipTerminal.TermDesc.GetDataPath(""), true);
            Terminals.Remove(ipTerminal);
            OnPropertyChanged(nameof(HasAnyConnectionHaveGate));
        }

        public void RemoveAll()
        {
            Arm4UserSettings.Inst.Terminals.Clear();
            foreach (IpTerminalViewModel ipTerminal in Terminals)
                if (Directory.Exists(ipTerminal.TermDesc.GetDataPath("")))
                    Melrevio.Common.Common.DeleteRecursiveFolder(ipTerminal.TermDesc.GetDataPath(""), true);
            Terminals.Clear();
            OnPropertyChanged(nameof(HasAnyConnectionHaveGate));
        }
    }
}
