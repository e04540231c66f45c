/*
 * Backs the IEC 104 client settings editor. It tracks the selected server by index into
 * CzgConfig.CzgIec104ClientSettings, and whenever the selection or the configuration changes it
 * rebuilds three parameter view models for that server and points SignalsServer at its signal
 * list. Every edit goes through a command built by the shared CzgProtocolIec104Commands factory
 * and run by ExecuteCommand. The child parameter view models keep a back reference to this object
 * to reach the factory, and to call UpdateProperties after an IP address change, which replaces
 * them with fresh instances. A SelectServerIndex of -1 means nothing is selected and SelectServer
 * is null.
 */
using System;
using System.Linq;
using System.Net;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protocols;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG.Blocks;
using Syrotec.AltFXtension;
namespace Melrevio.CZGForms.ViewModels
{
    public class ProtocolIec104ViewModel : ViewModelBase
    {
        /// <summary>
        /// Upper bound for the survey period, exposed read-only through MaxSurveyPeriod.
        /// </summary>
        private const short _maxSurveyPeriod = 600;

        public readonly CzgProtocolIec104Commands Commands;

        #region Public

        public short MaxSurveyPeriod
        {
            get { return _maxSurveyPeriod; }
        }

        public CzgIec104ClientServer SelectServer
        {
            // An index of -1 yields null; any other value indexes the list directly, so it must
            // stay within range, which UpdateProperties restores.
            get { return SelectServerIndex == -1 ? null : CzgConfig.CzgIec104ClientSettings[SelectServerIndex]; }

        }

        public ProtocolIec104ServerParametersViewModel SelectServerParametersViewModel { get; set; }
        public ProtocolIec104SurveyParametersViewModel SelectSurveyParametersViewModel { get; set; }
        public ProtocolIec104AdditionalParametersViewModel SelectAdditionalParametersViewModelViewModel { get; set; }

        public CzgIec104ClientServerList CzgIec104ClientSettings
        {
            get { return CzgConfig.CzgIec104ClientSettings; }
        }

        public ProtocolIec104SignalsServerViewModel SignalsServer { get; private set; }

        /// <summary>
        /// Starts at -1, meaning no selection, until SelectServer_Changed picks a node.
        /// </summary>
        public int SelectServerIndex { get; set; } = -1;

        #endregion

        public ProtocolIec104ViewModel(CzgConfig2 config)
        {
            Commands = new CzgProtocolIec104Commands { CzgConfig = config };
            CzgConfig = config;

            // Created once and reused; UpdateProperties and SelectServer_Changed repoint it at
            // each newly selected server.
            SignalsServer = new ProtocolIec104SignalsServerViewModel() { ViewModel = this };
        }

        /// <summary>
        /// Refreshes the base state first, then brings the selection back in line with the server
        /// list, which may have changed.
        /// </summary>
        public override void Update()
        {
            base.Update();
            UpdateProperties();
        }

        public void UpdateProperties()
        {
            if (SelectServerIndex == -1)
                return;

            // Clamps a stale index: with 3 servers left and an index of 3, the selection falls
            // back to 0. With an empty list it becomes -1 and nothing is rebuilt.
            if (CzgIec104ClientSettings.Count != 0 && !(CzgIec104ClientSettings.Count > SelectServerIndex))
                SelectServerIndex = 0;
            else if (CzgIec104ClientSettings.Count == 0)
            {
                SelectServerIndex = -1;
                return;
            }
            
            // Each call replaces the previous child view model instances with new ones bound to
            // the selected server.
            SelectServerParametersViewModel = new ProtocolIec104ServerParametersViewModel(CzgIec104ClientSettings[SelectServerIndex].ServerProperties)
            {
                ViewModel = this,
                CommandManager = CommandManager,                
            };

            SelectSurveyParametersViewModel = new ProtocolIec104SurveyParametersViewModel(CzgIec104ClientSettings[SelectServerIndex].SurveyParameters)
            {
                ViewModel = this,
                CommandManager = CommandManager,
            };

            SelectAdditionalParametersViewModelViewModel = new ProtocolIec104AdditionalParametersViewModel(CzgIec104ClientSettings[SelectServerIndex].AdditionalParameters)
            {
                ViewModel = this,
                CommandManager = CommandManager,
            };
            SignalsServer.ChangeSever(SelectServer, CommandManager);
        }

        public void AddServer(string freeName)
        {
            ExecuteCommand(Commands.AddServer_CreateCommand(CzgIec104ClientSettings, freeName));
        }

        public void RemoveServer(string removeName)
        {
            ExecuteCommand(Commands.RemoveServer_CreateCommand(CzgIec104ClientSettings, removeName));
            // Runs again afterwards because the removed server may have been the selected one, or
            // its removal may have pushed the index past the end.
            UpdateProperties();
        }

        public void AddSignalServer(int countAddedSignal)
        {
            if (SelectServer == null)
                return;

            ExecuteCommand(Commands.AddSignalServer_CreateCommand(SelectServer, countAddedSignal));

            // The displayed signal list is rebuilt from the model after the command instead of
            // being patched with only the new signals.
            SignalsServer.Clear();

            SelectServer.SignalsItems.Each(x => SignalsServer.Add(x));
        }

        public void RemoveSignalServer(DataGridViewRow[] rows)
        {
            if (rows == null || SelectServer == null)
                return;

            // Grid rows are turned into signal names before anything is removed, because row
            // positions change once items leave the list. The command then takes every model item
            // whose name is among them.
            var removeItems = rows.Select(row => SelectServer.SignalsItems[row.Index].SignalName).ToArray();

            // The view list drops the rows before the command removes the model items.
            SignalsServer.Remove(removeItems);
            ExecuteCommand(Commands.RemoveSignalServer_CreateCommand(SelectServer, SelectServer.SignalsItems.Where(x => removeItems.Contains(x.SignalName)).ToArray()));
        }

        public void RemoveSignalServer(int index)
        {
            if (SelectServer == null)
                return;

            var removeItems = new[] { SelectServer.SignalsItems[index].SignalName };

            SignalsServer.Remove(removeItems);
            ExecuteCommand(Commands.RemoveSignalServer_CreateCommand(SelectServer, SelectServer.SignalsItems.Where(x => SelectServer.SignalsItems[index].SignalName.Equals(x.SignalName)).ToArray()));
        }
        public void SelectServer_Changed(TreeNode node)
        {
            // Clicking the signals child node selects its parent server node.
            if (node.Name.Equals(Resources.ProtocolIec104SignalsTitle))
                node = node.Parent;

            // Ignores nodes beyond the server list, servers without ServerProperties, and a
            // reselect of the current server.
            if (!(CzgIec104ClientSettings.Count > node.Index && CzgIec104ClientSettings[node.Index].ServerProperties != null) ||
                                (SelectServer != null && SelectServer.Equals(CzgIec104ClientSettings[node.Index])))
                return;

            SelectServerIndex = node.Index;

            if (SelectServer == null)
                return;

            // Sets the server's back reference to the list before its view models are built.
            SelectServer.Owner = CzgIec104ClientSettings;
            SelectServerIndex = node.Index;
            SelectServerParametersViewModel = new ProtocolIec104ServerParametersViewModel(CzgIec104ClientSettings[node.Index].ServerProperties)
            {
                ViewModel = this,
                CommandManager = CommandManager,
            };

            SelectSurveyParametersViewModel = new ProtocolIec104SurveyParametersViewModel(CzgIec104ClientSettings[node.Index].SurveyParameters)
            {
                ViewModel = this,
                CommandManager = CommandManager,
            };

            SelectAdditionalParametersViewModelViewModel = new ProtocolIec104AdditionalParametersViewModel(CzgIec104ClientSettings[node.Index].AdditionalParameters)
            {
                ViewModel = this,
                CommandManager = CommandManager,
            };

            SignalsServer.ChangeSever(SelectServer, CommandManager);
        }

        /// <summary>
        /// Returns baseName followed by the smallest positive number not yet taken, counting up
        /// from 1 through the sorted numeric suffixes. With Server1, Server2 and Server4 present
        /// and baseName Server, the suffixes sort to 1, 2, 4, the count stops at 3, and Server3 is
        /// returned. Names whose suffix is not an integer are ignored.
        /// </summary>
        public string GetNextAvailableNodeName(string[] nodesName, string baseName)
        {
            var result = new List<int>();

            var oldName = string.Format("{0}", baseName);

            foreach (var t in nodesName)
            {
                if (!t.StartsWith(oldName))
                    continue;

                var temp = t.Substring(oldName.Length);
                int num;
                if (int.TryParse(temp, out num))
                    result.Add(num);
            }

            int index = 1;
            result.Sort();
            foreach (var t in result)
            {
                if (t == index)
                    index++;
                else
                    break;
            }

            return string.Format("{0}{1}", baseName, index);
        }

        public void MoveUpSignal(IEnumerable<DataGridViewRow> dataItem)
        {
            if (SelectServer == null)
                return;

            ExecuteCommand(Commands.MoveUpSignal_CreateCommand(SelectServer, SignalsServer, dataItem));
        }

        public void MoveDownSignal(IEnumerable<DataGridViewRow> dataItem)
        {
            if (SelectServer == null)
                return;

            ExecuteCommand(Commands.MoveDownSignal_CreateCommand(SelectServer, SignalsServer, dataItem));
        }

        /// <summary>
        /// Runs the duplicate command on the currently selected server.
        /// </summary>
        public void DublicateServer()
        {
            ExecuteCommand(Commands.DublicateServer_CreateCommand(SelectServer));
        }

        public void ChangeManySignalNames(int startIndex, int count, IList<string> names)
        {

            ExecuteCommand(Commands.ChangeManySignalNames_CreateCommand(SelectServer, startIndex, count, names));
        }

        /// <summary>
        /// Parses every value to an int first. If any value fails to parse, it returns false and
        /// runs no command; otherwise it applies the parsed addresses and returns true. Any() stops
        /// at the first value that cannot be parsed.
        /// </summary>
        public bool ChangeManySignalAddresses(int startIndex, int count, IList<string> values)
        {
            var addresses = new int[values.Count];

            bool checkError = values.Where((t, i) => !int.TryParse(t, out addresses[i])).Any();

            if (checkError)
                return false;

            ExecuteCommand(Commands.ChangeManySignalAddresses_CreateCommand(SelectServer, startIndex, count, addresses));
            return true;
        }
    }




    public class ProtocolIec104ServerParametersViewModel : ViewModelBase
    {

        public Action UpdateServerName { get; set; }

        public ProtocolIec104ViewModel ViewModel { get; set; }

        #region Public
        public ProtocolIec104ServerProperties ServerPropertiesModel { get; set; }

        public string ServerName
        {
            get { return ServerPropertiesModel.ClientServer.Name; }
            set
            {
                // After the rename command, UpdateServerName lets the owner refresh whatever shows
                // the name.
                ExecuteCommand(ViewModel.Commands.ChangeServerName_CreateCommand(ServerPropertiesModel, value));
                UpdateServerName?.Invoke();
            }
        }

        public string IpAddressServer
        {
            get { return ServerPropertiesModel.IpAddressServer.ToString(); }
            set
            {
                IPAddress tempAddress;
                // Text that is not a valid IP address is dropped silently, leaving the old address
                // in place.
                if (!IPAddress.TryParse(value, out tempAddress))
                    return;

                ExecuteCommand(ViewModel.Commands.ChangeIpAddress_CreateCommand(ServerPropertiesModel, tempAddress));
                NotifyPropertyChanged("IpAddressServer");

                // This rebuilds the parent's child view models, so this instance is replaced as
                // SelectServerParametersViewModel.
                ViewModel.UpdateProperties();
            }
        }

        public ushort PortServer
        {
            get { return ServerPropertiesModel.PortServer; }
            // Port and ASDU address are written straight through commands with no local checks;
            // the ushort and byte types limit their ranges.
            set { ExecuteCommand(ViewModel.Commands.ChangePortServer_CreateCommand(ServerPropertiesModel, value)); }
        }

        public byte ASDUAdress
        {
            get { return ServerPropertiesModel.ASDUAddress; }
            set { ExecuteCommand(ViewModel.Commands.ChangeASDUAddress_CreateCommand(ServerPropertiesModel, value)); }
        }

        #endregion

        public ProtocolIec104ServerParametersViewModel(ProtocolIec104ServerProperties model)
        {
            ServerPropertiesModel = model;
        }
    }

    public class ProtocolIec104SurveyParametersViewModel : ViewModelBase
    {
        #region Public

        public ProtocolIec104ViewModel ViewModel { get; set; }

        public ProtocolIec104SurveyParameters SurveyPropertiesModel { get; set; }

        public bool SurveyParameters
        {
            get { return SurveyPropertiesModel.SurveyParameters; }
            set { ExecuteCommand(ViewModel.Commands.ChangeSurveyParameters_CreateCommand(SurveyPropertiesModel, value)); }
        }

        public short SurveyPeriod
        {
            get { return SurveyPropertiesModel.SurveyPeriod; }
            set { ExecuteCommand(ViewModel.Commands.ChangeSurveyPeriod_CreateCommand(SurveyPropertiesModel, value)); }
        }

        #endregion

        public ProtocolIec104SurveyParametersViewModel(ProtocolIec104SurveyParameters model)
        {
            SurveyPropertiesModel = model;
        }
    }
}
