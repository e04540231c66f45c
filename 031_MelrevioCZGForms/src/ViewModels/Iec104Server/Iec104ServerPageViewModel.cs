/*
 * Holds the view models behind the IEC 104 server page: one per client, one per client group, and
 * a bindable list of commands for the selected command group. Selecting a tree node routes by the
 * node's Tag to the matching client or group view model, or rebuilds the command list. Add and
 * remove operations first run a command against the document configuration, then patch the view
 * model lists to match, so the command must run before the patch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;

namespace Melrevio.CZGForms.ViewModels.Iec104Server {
    public class Iec104ServerPageViewModel {
        /// <summary>
        /// Both lists are built in the constructor from the configuration and are only kept in step
        /// by the add, remove and update methods below.
        /// </summary>
        public readonly List<Iec104ClientViewModel> ClientViewModels = new List<Iec104ClientViewModel>();
        public readonly List<Iec104ClientGroupViewModel> GroupViewModels = new List<Iec104ClientGroupViewModel>();
        public readonly BindingList<Iec104CommandViewModel> CommandViewModels = new BindingList<Iec104CommandViewModel>();
        
        public Iec104ClientViewModel SelectedClientViewModel { get; set; }

        public Iec104ClientGroupViewModel SelectedGroupViewModel { get; set; }

        public List<KeyValuePair<string, LzgCtlModelBase>> CtlModels {
            get {
                // Returns null when no IEC 104 protocol is configured, and skips the first entry
                // of the control model section.
                return _document.CZGConfig.EthernetProtocols.Iec104?.LzgProgramProtocol.ControlModelMbSection.Skip(1).Select(x => new KeyValuePair<string, LzgCtlModelBase>(x.Name, x)).ToList();
            }
        }

        public List<CzgIec104Client> Clients {
            get { return _document.CZGConfig.Iec104ClientList.ElementList.ToList(); }
        }

        readonly CzgDocumentView2 _document;
        readonly Iec104ServerCzgCommands _czgCommands;
        readonly Action _updateTreeView;
        TreeNode _selectedNode;
        
        public Iec104ServerPageViewModel(CzgDocumentView2 document, Action update, Iec104ServerCzgCommands commands = null) {
            _document = document ?? throw new ArgumentNullException("document");
            // Without an injected factory, one is built over the document's configuration.
            _czgCommands = commands ?? new Iec104ServerCzgCommands(_document.CZGConfig);
            _updateTreeView = update;
            CreateViewModels();
        }

        public TreeNode SelectedNode {
            get { return _selectedNode; }
            set {
                _selectedNode = value;
                var tag = value?.Tag;
                if (tag == null)
                    return;
                // Any other Tag changes only the stored node. Selecting a client does not clear
                // SelectedGroupViewModel, nor the reverse.
                switch (tag) {
                    case CzgIec104Client client:
                        // A client or group with no view model throws, so the lists must already
                        // contain it when its node is selected.
                        SelectedClientViewModel = ClientViewModels.FirstOrDefault(x => x.Client == client) ?? throw new ArgumentNullException(Resources.Iec104S_NotFindVM);
                        break;
                    case CzgIec104ClientGroup group:
                        SelectedGroupViewModel = GroupViewModels.FirstOrDefault(x => x.Group == group) ?? throw new ArgumentNullException(Resources.Iec104S_NotFindVM);
                        break;
                    case Iec104CommandGroup.AnalogGroup:
                        UpdateCommandsDataSource(Iec104CommandGroup.AnalogGroup);
                        break;
                    case Iec104CommandGroup.BinaryGroup:
                        UpdateCommandsDataSource(Iec104CommandGroup.BinaryGroup);
                        break;
                    case Iec104CommandGroup.DoubleBinaryGroup:
                        UpdateCommandsDataSource(Iec104CommandGroup.DoubleBinaryGroup);
                        break;
                    case Iec104CommandGroup.StepPositionGroup:
                        UpdateCommandsDataSource(Iec104CommandGroup.StepPositionGroup);
                        break;
                }
            }
        }
        
        public void AddClient() {
            ExecuteCommand(_czgCommands.AddNewClientCzgCommand());
            // Relies on the add command appending the new client at the end of the list.
            AddClientViewModels(_document.CZGConfig.Iec104ClientList.Last());
        }
        
        public void RemoveClient() {
            // The selected node must be a client node; any other Tag makes this cast fail.
            var client = (CzgIec104Client)SelectedNode.Tag;
            ExecuteCommand(_czgCommands.RemoveClientCzgCommand(client));
            RemoveClientViewModels(client);
        }
        
        public void AddCommand() {
            var group = (Iec104CommandGroup)SelectedNode.Tag;
            var address = _document.CZGConfig.Iec104CommandList.GetUnusedAddress(group);
            // -1 means no free address in that group: the user gets a warning and nothing is
            // added.
            if (address == -1)
                Common.Common.ShowWarning(Resources.Iec104S_NoFreeAddresses);
            else {
                ExecuteCommand(_czgCommands.AddNewCommandCzgCommand(group, address));
                UpdateCommandsDataSource(group);
            }
        }
        
        public void RemoveCommand(IList<CzgIec104Command> rows) {
            ExecuteCommand(_czgCommands.RemoveCommandCzgCommand(rows));
            // Refreshes with the selected node's Tag, so a command group node must still be
            // selected.
            UpdateCommandsDataSource((Iec104CommandGroup)SelectedNode.Tag);
        }

        void UpdateCommandsDataSource(Iec104CommandGroup group) {
            CommandViewModels.Clear();
            // The list is cleared first, so it only ever shows commands of one group, each wrapped
            // in a new view model.
            CommandViewModels.AddItems(_document.CZGConfig.Iec104CommandList.Where(c => c.Group == group).Select(c => new Iec104CommandViewModel(c, _document, _czgCommands)));
        }

        void ExecuteCommand(ICzgCommand command) {
            if (_document.CzgCommandManager != null)
                _document.CzgCommandManager.Execute(command);
            else
                command.Execute();
        }

        void AddClientViewModels(CzgIec104Client client) {
            ClientViewModels.Add(new Iec104ClientViewModel(client, _document, _czgCommands, _updateTreeView));
            // Adds one group view model for each group the client has.
            client.Groups.Select(g => new Iec104ClientGroupViewModel(g, _document, _czgCommands)).Each(GroupViewModels.Add);
        }

        void RemoveClientViewModels(CzgIec104Client client) {
            var clientViewModel = ClientViewModels.FirstOrDefault(x => x.Client == client);
            if (clientViewModel == null)
                return;
            ClientViewModels.Remove(clientViewModel);
            // The matches are copied with ToList before removal, since removing from a List while
            // enumerating it would throw.
            GroupViewModels.Where(x => x.Group.In(client.Groups)).ToList().ForEach(g => GroupViewModels.Remove(g));
        }

        void CreateViewModels() {
            ClientViewModels.Clear();
            _document.CZGConfig.Iec104ClientList.Select(c => new Iec104ClientViewModel(c, _document, _czgCommands, _updateTreeView)).Each(ClientViewModels.Add);
            GroupViewModels.Clear();
            // Groups of all clients go into one flat list.
            _document.CZGConfig.Iec104ClientList.SelectMany(c=>c.Groups).Select(g => new Iec104ClientGroupViewModel(g, _document, _czgCommands)).Each(GroupViewModels.Add);
        }
        
        public void UpdateViewModels() {
            foreach (var client in _document.CZGConfig.Iec104ClientList) {
                var clientViewModel = ClientViewModels.FirstOrDefault(c => c.Client == client);
                // A client is added only if it has no view model and at least one group without
                // one; a new client with no groups gets no view model here. View models of clients
                // no longer in the configuration are not removed.
                if (clientViewModel == null && client.Groups.Any(g => !GroupViewModels.Select(x => x.Group).Contains(g)))
                    AddClientViewModels(client);
            }
            // Every group view model is refreshed, whether newly added or not.
            foreach (var groupViewModel in GroupViewModels) {
                groupViewModel.UpdateFilterTypes();
                groupViewModel.UpdateSignals();
            }
        }

        public void SetDescriptionColumnWidth(int width) {
            // Requires that a group view model has already been selected.
            SelectedGroupViewModel.DescriptionColumnWidth = width;
        }
    }
}
