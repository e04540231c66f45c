/*
 * Drives the connect dialog, which gathers a terminal connection over TCP/IP, USB or a COM port.
 * The TCP/IP tab keeps a list of IP terminals in the model. At construction, background tasks
 * connect to terminals from saved settings and merge them into that list. The TCP/IP handlers
 * validate the entered address and ports, reject duplicates and connect through AddTerminal, which
 * adds or marks entries under a shared lock. The USB and COM tabs fill their lists from discovered
 * ports and saved or searched terminals. Closing with DialogResult true lets
 * GenerateNewLineSettings build the chosen USB or COM connection from the model's selections.
 */
namespace HealthMonitor.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media.Imaging;

    using Arm4.Model;
    using Arm4.View;
    using Cfg;
    using Cfg.Modbus;
    using Cfg.Properties;

    using Melrevio.Base;

    using HealthMonitor.Model;
    using HealthMonitor.View;
    using HealthMonitor.View.Modals;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// Predstavlja viewmodel for Connect panela
    /// </summary>
    public class ConnectPanelViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for DoNotDisplayConnectedTerm; IpTerminalsFilter reads it to decide
        /// whether to drop entries already marked IsSelected.
        /// </summary>
        private bool _doNotDisplayConnectedTerm;

        /// <summary>
        /// Explicit gate flag; when false, IsCheckedGate falls back to the selected IP entry's
        /// HasGate.
        /// </summary>
        private bool _isCheckedGate;

        /// <summary>
        /// Guards Model.IpTerminals.Terminals: the background tasks in AddConnectedTerminals,
        /// AddTerminal and the IpTerminalsFilter getter all lock on it before reading or changing
        /// the list.
        /// </summary>
        private readonly object _terminalsLock = new object();

        /// <summary>
        /// Gets or sets a value indicating whether DialogResult.
        /// </summary>
        public bool DialogResult { get; set; }

        /// <summary>
        /// Gets a value indicating whether HasAnyConnectionHaveGate.
        /// </summary>
        public bool HasAnyConnectionHaveGate => Model.IpTerminals.Terminals.Any(x => x.TermDesc.HasGate);

        /// <summary>
        /// Gets or sets a value indicating whether IsCheckedGate.
        /// </summary>
        public bool IsCheckedGate
        {
            // Returns true if the flag was set explicitly, otherwise the selected IP entry's
            // HasGate, and false when nothing is selected.
            get
            { return this._isCheckedGate ? true : this.Model.TermListIpSelectedItem?.TermDesc.HasGate ?? false; }

            set
            {
                this._isCheckedGate = value;
                // Only the backing field changes here; the getter can still read true through the
                // selected entry after false is assigned.
                this.OnPropertyChanged("IsCheckedGate");
            }
        }
        
        /// <summary>
        /// Gets ButtonOk
        /// </summary>
        public string ButtonOk => Model.TabTcpIpIsSelected ? Resources.Ok : Resources.ConnectButtonText;

        /// <summary>
        /// Model
        /// </summary>
        public ConnectPanelModel Model { get; set; }

        /// <summary>
        /// Gets or sets ConnectPanelWindow
        /// </summary>
        public ConnectPanelView Owner { get; set; }

        /// <summary>
        /// Kolekcija Ip adresa filtrirana po nepovezanim IP adresama
        /// </summary>
        public List<IpTerminalViewModel> IpTerminalsFilter
        {
            // Returns a new list built under the lock, so callers can enumerate it while
            // background tasks add terminals. When the flag is true it keeps only entries whose
            // IsSelected equals false; otherwise it copies every terminal.
            get { lock (this._terminalsLock) { return this.DoNotDisplayConnectedTerm ? this.Model.IpTerminals.Terminals.Where(x => x.IsSelected.Equals(!this._doNotDisplayConnectedTerm)).ToList() : this.Model.IpTerminals.Terminals.ToList(); } }
        }

        /// <summary>
        /// Gets or sets a value for DoNotDisplayConnectedTerm property
        /// </summary>
        public bool DoNotDisplayConnectedTerm
        {
            get
            {
                return this._doNotDisplayConnectedTerm;
            }

            set
            {
                // An unchanged value returns early, so no change notifications are raised.
                if (this.DoNotDisplayConnectedTerm == value)
                    return;

                this._doNotDisplayConnectedTerm = value;
                this.OnPropertyChanged("DoNotDisplayConnectedTerm");
                // IpTerminalsFilter is computed from this flag, so the binding must be told to
                // re-read it.
                this.OnPropertyChanged("IpTerminalsFilter");
            }
        }

        #region Commands

        /// <summary>
        /// Command TabControl_SelectionChanged
        /// </summary>
        public DelegateCommand TabControl_SelectionChangedCommand { get; }

        /// <summary>
        /// Command ConnectButton_Click
        /// </summary>
        public DelegateCommand ConnectButton_ClickCommand { get; }

        /// <summary>
        /// Command SearchTextBlockMouseDown
        /// </summary>
        public DelegateCommand SearchTextBlockMouseDownCommand { get; }

        /// <summary>
        /// Command TermList_SelectionChanged
        /// </summary>
        public DelegateCommand TermList_SelectionChangedCommand { get; }

        /// <summary>
        /// Command TermList_MouseDoubleClick
        /// </summary>
        public DelegateCommand TermList_MouseDoubleClickCommand { get; }

        /// <summary>
        /// Command RadContextMenu_Opened
        /// </summary>
        public DelegateCommand RadContextMenu_OpenedCommand { get; }

        /// <summary>
        /// Command TcpDeleteClick
        /// </summary>
        public DelegateCommand TcpDeleteClickCommand { get; }

        /// <summary>
        /// Command TcpDeleteAllClick
        /// </summary>
        public DelegateCommand TcpDeleteAllClickCommand { get; }

        /// <summary>
        /// Command TermListUsb_MouseDoubleClick
        /// </summary>
        public DelegateCommand TermListUsb_MouseDoubleClickCommand { get; }

        /// <summary>
        /// Command comPort_SelectionChanged
        /// </summary>
        public DelegateCommand comPort_SelectionChangedCommand { get; }

        /// <summary>
        /// Command TermListCom_MouseDoubleClick
        /// </summary>
        public DelegateCommand TermListCom_MouseDoubleClickCommand { get; }

        /// <summary>
        /// Command Search_Click
        /// </summary>
        public DelegateCommand Search_ClickCommand { get; }

        /// <summary>
        /// Command button_ClickOk
        /// </summary>
        public DelegateCommand ButtonClickOkCommand { get; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the ConnectPanelViewModel class
        /// </summary>
        /// <param name="model">
        /// The model for this viewmodel.
        /// </param>
        public ConnectPanelViewModel(ConnectPanelModel model, ConnectPanelView owner)
        {
            // Without an IP terminal collection the constructor stops here, so Model, Owner and
            // every command property stay null.
            if (model.IpTerminals == null)
            {
                return;
            }

            this.Model = model;
            this.Owner = owner;
            // Assigned through the property so the UI is notified and the filtered list is
            // refreshed.
            this.DoNotDisplayConnectedTerm = HealthMonitorUserSettings.Inst.DoNotDisplayConnectedConnections; // Update UI

            // Returns at once; the saved connections are connected and merged into the IP list on
            // background tasks, so entries may appear after the constructor finishes.
            this.AddConnectedTerminals(HealthMonitorUserSettings.Inst.Connections.Items);

            // Selektovanje prve opcije u Ip listi
            this.Model.TermListIpSelectedItem = this.Model.IpTerminals.Terminals.FirstOrDefault();

            this.AddConnectedTerminals(HealthMonitorUserSettings.Inst.Connections.Items);
            // Marks each currently visible entry as selected when a saved connection matches it. A
            // gateless entry matches on address alone; a gated entry must match both the gateway
            // IP and the address. Entries added later by the background tasks are not in this
            // snapshot.
            foreach (var ipTerminalsTerminal in this.IpTerminalsFilter)
            {
                ipTerminalsTerminal.IsSelected = HealthMonitorUserSettings.Inst.Connections.Items.Any(
                    x =>
                        (ipTerminalsTerminal.TermDesc.HasGate == false
                         && x.TermConnectionData.Address.Equals(ipTerminalsTerminal.TermDesc.Address))
                        ||
                        (ipTerminalsTerminal.TermDesc.HasGate
                         &&
                         x.TermConnectionData.GateIpAddress.Equals(ipTerminalsTerminal.TermDesc.GateIpAddress)
                         && x.TermConnectionData.Address.Equals(ipTerminalsTerminal.TermDesc.Address)));
            }

            // Prefills the TCP/IP address and port fields from the first entry. With an empty list
            // the address stays as it was and the port text becomes "502".
            if (this.Model.TermListIpSelectedItem != null)
            {
                this.Model.IPAddressValue = this.Model.TermListIpSelectedItem.TermDesc.Address;
                this.Model.Port = this.Model.TermListIpSelectedItem.TermDesc.Port.ToString();
            }
            else
            {
                this.Model.Port = 502.ToString();
            }

            // Builds a pack URI from the application name so the image resolves from that
            // assembly's Images folder.
            this.Model.IconAtm = new BitmapImage(new Uri($"pack://application:,,,/{Utility.AppName};component/Images/atm.png"));

            // Each command forwards its parameter, usually the sending control, to the private
            // handler of the same name.
            this.TabControl_SelectionChangedCommand = new DelegateCommand(this.TabControl_SelectionChanged);

            this.ConnectButton_ClickCommand = new DelegateCommand(this.ConnectButton_Click);

            this.SearchTextBlockMouseDownCommand = new DelegateCommand(this.SearchTextBlockMouseDown);

            this.TermList_SelectionChangedCommand = new DelegateCommand(this.TermList_SelectionChanged);

            this.TermList_MouseDoubleClickCommand = new DelegateCommand(this.TermList_MouseDoubleClick);

            this.RadContextMenu_OpenedCommand = new DelegateCommand(this.RadContextMenu_Opened);

            this.TcpDeleteClickCommand = new DelegateCommand(this.TcpDeleteClick);

            this.TcpDeleteAllClickCommand = new DelegateCommand(this.TcpDeleteAllClick);

            this.TermListUsb_MouseDoubleClickCommand = new DelegateCommand(this.TermListUsb_MouseDoubleClick);

            this.comPort_SelectionChangedCommand = new DelegateCommand(this.comPort_SelectionChanged);

            this.TermListCom_MouseDoubleClickCommand = new DelegateCommand(this.TermListCom_MouseDoubleClick);

            this.Search_ClickCommand = new DelegateCommand(this.Search_Click);

            this.ButtonClickOkCommand = new DelegateCommand(this.ButtonClickOk);
        }

        /// <summary>
        /// event handler for close dialog button 
        /// </summary>
        private void ButtonClickOk(object sender)
        {
            // DialogResult is set before Close so the caller sees true once the window has closed.
            this.DialogResult = true;
            this.Owner.Close();
        }

        /// <summary>
        /// Event handler for the Selection Changed
        /// </summary>
        /// <param name="sender">The Object</param>
        private void TabControl_SelectionChanged(object sender)
        {
            // The first saved terminal acts as the last used one and provides default selections
            // on every tab; it is null when nothing is saved.
            TermDescription lastTerm = HealthMonitorUserSettings.Inst.Terminals.FirstOrDefault();

            if (this.Model.TabControlSelectedIndex == 0) // TCP/IP
            {
                // Only an empty address field is prefilled, so a value the user typed is not
                // overwritten when returning to the tab.
                if (string.IsNullOrEmpty(this.Model.IPAddressValue))
                {
                    this.SelectionTermDesc(lastTerm);
                }
            }
            else if (this.Model.TabControlSelectedIndex == 1) // USB
            {
                this.Model.NoUsbTermsVisibility = System.Windows.Visibility.Hidden;
                // The USB list is rebuilt on every visit to the tab, so devices plugged in since
                // the last visit appear.
                this.Model.TermListUsbItems.Clear();
                foreach (string port in ModbusRtuClient.GetUSBSettingsMC())
                {
                    this.Model.TermListUsbItems.Add(port);
                }

                if (this.Model.TermListUsbItems.Count > 0)
                {
                    this.Model.NoUsbTermsVisibility = System.Windows.Visibility.Collapsed;

                    // Preselects the last used device if it is still present, otherwise the first
                    // one. For example, with items "A" and "B" and a saved address "B", the index
                    // becomes 1.
                    this.Model.TermListUsbSelectedIndex = lastTerm != null
                                                          && this.Model.TermListUsbItems.Contains(
                                                              lastTerm.Address)
                                                              ? this.Model.TermListUsbItems.IndexOf(
                                                                  lastTerm.Address)
                                                              : 0;
                }
                else
                {
                    this.Model.NoUsbTermsVisibility = System.Windows.Visibility.Visible;
                }
            }
            else if (this.Model.TabControlSelectedIndex == 2) // COM
            {
                this.Model.NoUsbTermsVisibility = System.Windows.Visibility.Hidden;
                // Ports are enumerated only while the list is empty, so ports found earlier and
                // the current selection survive later visits to this tab.
                if (!this.Model.ComPortItems.Any())
                {
                    this.Model.ComPortItems.Clear();

                    string[] ports = SerialPort.GetPortNames();
                    // Selects the first port name, or null when the machine has no serial ports.
                    this.Model.ComPortSelectedItem = ports.FirstOrDefault();
                    foreach (string port in ports)
                    {
                        this.Model.ComPortItems.Add(port);
                    }

                    if (lastTerm != null && this.Model.ComPortItems.Contains(lastTerm.Address))
                    {
                        this.Model.ComPortSelectedItem = this.Model.ComPortItems.FirstOrDefault();
                    }

                    // Speeds are loaded once. The default is 115200 if the list contains it,
                    // otherwise the element type's default value.
                    if (this.Model.ComSpeedItemsSource == null)
                    {
                        this.Model.ComSpeedItemsSource = ModbusRtuClient.GetComPortSpeeds();
                        this.Model.ComSpeedSelectedItem = this.Model.ComSpeedItemsSource.FirstOrDefault(x=>x.Equals(115200));
                    }
                }

                // The "no ports" hint shows only when enumeration found nothing.
                this.Model.NoComPortsVisibility = this.Model.ComPortItems.Any()
                                                      ? System.Windows.Visibility.Hidden
                                                      : System.Windows.Visibility.Visible;

                // Searching needs a port, so the search button is enabled only while one is
                // selected.
                this.Model.SearchIsEnabled = this.Model.ComPortSelectedItem != null;
            }

            // The button caption depends on which tab is selected, so the binding is refreshed
            // after every tab change.
            this.OnPropertyChanged("ButtonOk");
        }

        /// <summary>
        /// Event handler for the Selection Changed
        /// </summary>
        /// <param name="termDesc">The Object</param>
        private void SelectionTermDesc(TermDescription termDesc)
        {
            // Only TCP/IP descriptions fill the TCP/IP fields; null or other connection types
            // leave the form unchanged.
            if (termDesc == null || termDesc.ConnectionType != ConnectionType.TCPIP)
            {
                return;
            }

            this.Model.IPAddressValue = termDesc.Address;
            this.Model.Port = termDesc.Port.ToString();

            // Gate address and port are copied only for gated terminals. Otherwise the gate port
            // resets to 502 and the gate address keeps its previous value.
            if (termDesc.HasGate)
            {
                this.Model.GateIPAddress = termDesc.GateIpAddress;
                this.Model.GatePort = termDesc.GatePort.ToString();
            }
            else
            {
                this.Model.GatePort = 502.ToString();
            }

            // When an IP entry is selected, the gateway flag of the given description is copied
            // onto it.
            if (this.Model.TermListIpSelectedItem != null)
                this.Model.TermListIpSelectedItem.TermDesc.HasGate = termDesc.HasGate;
            this.OnPropertyChanged("HasGate");
        }

        /// <summary>
        /// Event handler for the Click of Connect Button
        /// </summary>
        /// <param name="sender">The Object</param>
        private void ConnectButton_Click(object sender)
        {
            // Reapplies NLog's current configuration to existing loggers before any connection
            // attempt is logged.
            NLog.LogManager.ReconfigExistingLoggers(); // restart logger if need

            // On the TCP/IP tab the checks run in order: address present, address valid, port
            // valid, no duplicate. The first failure shows its message and stops.
            if (this.Model.TabControlSelectedIndex == 0) // TCP/IP
            {
                if (string.IsNullOrEmpty(this.Model.IPAddressValue))
                {
                    Message.Error(Resources.YouMustEnterIpAddressTerminal, this.Owner);
                    return;
                }

                if (!this.Model.ValidationIPAddress(this.Model.IPAddressValue))
                {
                    Message.Error(Resources.ErrorValidationIpAddress, this.Owner);
                    return;
                }

                if (!this.Model.ValidationPort(this.Model.Port))
                {
                    Message.Error(Resources.ErrorValidationTcpPort, this.Owner);
                    return;
                }

                // An address already in the list is rejected unless gating is checked; gated
                // entries are told apart by gateway IP and address together, as in AddTerminal.
                if (this.Model.IpTerminals.Terminals.Any(x => x.TermDesc.Address.Equals(this.Model.IPAddressValue))
                    && !this.IsCheckedGate)
                {
                    Message.Error(Resources.AConnectionWithTheGivenNameAlreadyExists);
                    return;
                }

                // The gate branch is chosen by the selected list entry's HasGate, not by
                // IsCheckedGate.
                if (this.Model.TermListIpSelectedItem != null && this.Model.TermListIpSelectedItem.TermDesc.HasGate)
                {
                    if (string.IsNullOrEmpty(this.Model.GateIPAddress))
                    {
                        Message.Error(Resources.YouMustEnterIpAddressGate, this.Owner);
                        return;
                    }

                    if (!this.Model.ValidationPort(this.Model.GatePort))
                    {
                        Message.Error(Resources.ErrorValidationIpAddressGate, this.Owner);
                        return;
                    }

                    // Any existing entry with the same gateway IP blocks the new gated connection,
                    // whatever its terminal address.
                    if (
                        this.Model.IpTerminals.Terminals.Any(
                            x =>
                                x.TermDesc.GateIpAddress != null
                                && x.TermDesc.GateIpAddress.Equals(this.Model.GateIPAddress)))
                    {
                        Message.Error(Resources.AConnectionWithTheGivenNameAlreadyExists);
                    }
                    else
                    {
                        // Both port strings have already passed ValidationPort before ushort.Parse
                        // sees them. The Modbus address passed is 0.
                        this.AddTerminal(
                            new TermConnection(
                                this.Model.IPAddressValue,
                                ushort.Parse(this.Model.Port),
                                0,
                                this.Model.GateIPAddress,
                                ushort.Parse(this.Model.GatePort)));
                    }
                }
                else
                {
                    // A gateless TCP/IP connection with Modbus address 0 and speed 0; the port
                    // comes last in this constructor's argument order.
                    this.AddTerminal(new TermConnection(ConnectionType.TCPIP, this.Model.IPAddressValue, 0, 0, ushort.Parse(this.Model.Port)));
                }
            }
            else if (this.Model.TabControlSelectedIndex == 1) // USB
            {
                // Passing null means the double-click handler's control-based duplicate check is
                // skipped and only its selection check applies.
                this.TermListUsb_MouseDoubleClick(null);
            }
            else if (this.Model.TabControlSelectedIndex == 2) // COM
            {
                this.TermListCom_MouseDoubleClick(null);
            }
        }

        /// <summary>
        /// Adding connected terminals from settings
        /// </summary>
        /// <param name="listConnected">List connected terminals from user settings</param>
        private void AddConnectedTerminals(List<LineSettings> listConnected)
        {
            // Nothing runs without a terminal list or without saved connections.
            if (this.Model?.IpTerminals?.Terminals == null || listConnected == null || !listConnected.Any())
            {
                return;
            }

            // An outer task starts one inner task per saved connection, waits for all of them,
            // then selects a default entry. Nobody awaits the outer task, so the caller never
            // blocks on these connections.
            Task task = new Task(() =>
            {
                List<Task> tasks = new List<Task>();
                foreach (var item in listConnected)
                {
                    // The foreach variable is scoped to each iteration, so every inner task sees
                    // its own saved connection.
                    var task1 = new Task(() =>
                    {
                    // Connections whose address is already among the saved terminal descriptions
                    // are skipped, so no connection attempt is made for them.
                    if (!HealthMonitorUserSettings.Inst.Terminals.Any(z => z.Address.Equals(item.TermConnectionData.Address)))
                    {
                        TermConnection connect = new TermConnection(item.TermConnectionData.ConnectionType, item.TermConnectionData.Address, (int)item.TermConnectionData.ModbusAddress, item.TermConnectionData.ComSpeed, item.TermConnectionData.Port);
                        connect.Client.Connect(connect.Client.NeedToScan);
                        if (connect.Client.Connected)
                        {
                            TermDescription termDescription = connect.GetDescription();
                            // The check and the add happen under one lock so that two tasks
                            // reporting the same address cannot both add it.
                            lock (this._terminalsLock)
                            {
                            // A terminal already in the list is only marked selected. The return
                            // leaves the task lambda, so this path skips the IpTerminalsFilter
                            // notification below.
                            if (this.Model.IpTerminals.Terminals.Any(z => z.TermDesc.Address.Equals(termDescription.Address)))
                            {
                                var terminal = this.Model.IpTerminals.Terminals.FirstOrDefault(z => z.TermDesc.Address.Equals(termDescription.Address));
                                this.Model.IpTerminals.Terminals[this.Model.IpTerminals.Terminals.IndexOf(terminal)].IsSelected = true;

                                this.OnPropertyChanged("IpTerminals");
                                return;
                            }

                            this.Model.IpTerminals.Add(termDescription);
                            }
                        }
                    }

                    // Raised from a worker thread after each connection that did not return early.
                    this.OnPropertyChanged("IpTerminalsFilter");
                    }); task1.Start(); tasks.Add(task1);
                }

                // The default selection waits until every connection attempt has finished, so it
                // can pick from the complete filtered list.
                Task.WaitAll(tasks.ToArray());

                // Selektovanje prve opcije u Ip listi
                if (this.Model.TermListIpSelectedItem == null) this.Model.TermListIpSelectedItem = this.IpTerminalsFilter.FirstOrDefault();


            });

            task.Start();
        }

        /// <summary>
        /// Adding terminal
        /// </summary>
        /// <param name="connect">Connect parameters</param>
        private void AddTerminal(TermConnection connect, bool isSelected = false)
        {
            // Without a terminal list nothing is connected or added.
            if (this.Model?.IpTerminals?.Terminals == null)
            {
                return;
            }

            // The connection attempt runs through ProgressView.Execute under the "connection"
            // caption; the scan flag comes from the client itself.
            ProgressView.Execute(Resources.Connection, () => connect.Client.Connect(connect.Client.NeedToScan));

            // Shows the "could not connect" text exactly when the attempt failed; a failed attempt
            // adds nothing and raises no notifications.
            this.Model.IsVisibleCouldNotConnectToTerminalTextBlock = !connect.Client.Connected;

            if (connect.Client.Connected)
            {
                try
                {
                    var termDescription = connect.GetDescription();
                    lock (this._terminalsLock)
                    {

                    // A gated terminal is a duplicate only when both the gateway IP and the
                    // address match an existing gated entry; that entry is marked selected and
                    // nothing is added.
                    if (termDescription.HasGate
                        && this.Model.IpTerminals.Terminals.Any(
                            x =>
                                x.TermDesc.HasGate && x.TermDesc.GateIpAddress.Equals(termDescription.GateIpAddress)
                                && x.TermDesc.Address.Equals(termDescription.Address)))
                    {
                        var terminal =
                            this.Model.IpTerminals.Terminals.FirstOrDefault(
                                x =>
                                    x.TermDesc.Address.Equals(termDescription.Address)
                                    && x.TermDesc.GateIpAddress.Equals(termDescription.GateIpAddress));
                        this.Model.IpTerminals.Terminals[this.Model.IpTerminals.Terminals.IndexOf(terminal)].IsSelected
                            = true;

                        return;
                    }

                    // A gateless terminal is a duplicate when any entry has the same address;
                    // again the existing one is only marked selected.
                    if (!termDescription.HasGate
                        && this.Model.IpTerminals.Terminals.Any(
                            x => x.TermDesc.Address.Equals(termDescription.Address)))
                    {
                        var terminal =
                            this.Model.IpTerminals.Terminals.FirstOrDefault(
                                x =>
                                x.TermDesc.Address.Equals(termDescription.Address));
                        this.Model.IpTerminals.Terminals[this.Model.IpTerminals.Terminals.IndexOf(terminal)].IsSelected
                            = true;
                            
                        return;
                    }

                    this.Model.IpTerminals.Add(termDescription);
                    // isSelected marks the last entry of Terminals, right after the new
                    // description has been added.
                    if (isSelected)
                        this.Model.IpTerminals.Terminals[this.Model.IpTerminals.Terminals.Count - 1].IsSelected = true;
                    }
                }
                catch (Exception e)
                {
                    // An exception from reading the description or updating the list is shown as a
                    // message box instead of propagating.
                    MessageBox.Show(e.Message, Resources.Error);
                }
                finally
                {
                    // Runs after a successful add, after either duplicate return inside the try,
                    // and after an exception, so the bound list and the gate flag are always
                    // refreshed once a connection succeeded.
                    this.OnPropertyChanged("IpTerminalsFilter");
                    this.OnPropertyChanged("HasAnyConnectionHaveGate");
                }
            }
        }

        /// <summary>
        /// Event handler for the selection in Usb
        /// </summary>
        /// <param name="sender">The Object</param>
        private void TermListUsb_MouseDoubleClick(object sender)
        {
            // Closing requires a selected USB device.
            if (this.Model.TermListUsbSelectedItem == null)
            {
                return;
            }

            RadListBox radGrid = sender as RadListBox;

            // The duplicate check runs only when the sender is a RadListBox with a selection; the
            // selected item is compared with the addresses of saved connections.
            if (radGrid?.SelectedItem != null
                && HealthMonitorUserSettings.Inst.Connections.Items.Any(
                    x => x.TermConnectionData.Address.Equals(radGrid?.SelectedItem)))
            {
                Message.Error(Resources.AConnectionWithTheGivenNameAlreadyExists);
                return;
            }

            this.DialogResult = true;
            this.Owner.Close();
        }

        /// <summary>
        /// Event handler for the selection in Com
        /// </summary>
        /// <param name="sender">The Object</param>
        private void TermListCom_MouseDoubleClick(object sender)
        {
            // Closing requires a selected COM terminal.
            if (this.Model.TermListComSelectedItem == null)
            {
                return;
            }

            RadGridView radGrid = sender as RadGridView;

            // Only a RadGridView sender whose selected row is a TermDescription is checked against
            // saved connection addresses.
            if (radGrid?.SelectedItem is TermDescription item
                && HealthMonitorUserSettings.Inst.Connections.Items.Any(
                    x => x.TermConnectionData.Address.Equals(item.Address)))
            {
                Message.Error(Resources.AConnectionWithTheGivenNameAlreadyExists);
                return;
            }

            this.DialogResult = true;
            this.Owner.Close();
        }

        private void SearchTextBlockMouseDown(object sender)
        {
            // The search dialog gets the descriptions already listed so it can tell which
            // terminals were added before.
            SearchDialog searchDialog = new SearchDialog(multiAddingMode: true, addedTerminals: this.Model.IpTerminals.Terminals.Select(x => x.TermDesc).ToList()) { Owner = this.Owner };
            var result = DialogService.ShowDialog(searchDialog);
            // A result other than true, whether cancelled or null, leaves this dialog open.
            if (result != true)
                return;

            // This window closes first; the selected results are then connected one by one through
            // AddTerminal and marked selected in the IP list.
            this.DialogResult = true;
            this.Owner.Close();

            foreach (TermSearchInfoViewmodel terminal in searchDialog.Terminals)
            {
                if (terminal.IsSelect)
                    this.AddTerminal(new TermConnection(ConnectionType.TCPIP, terminal.IP, terminal.AddrModbus, 0, terminal.Port), true);
            }
        }

        /// <summary>
        /// Event handler for the selection in Ip
        /// </summary>
        /// <param name="sender">The Object</param>
        private void TermList_SelectionChanged(object sender)
        {
            IpTerminalViewModel termIp = this.Model.TermListIpSelectedItem;
            if (termIp == null)
            {
                return;
            }

            // Copies the selected entry's address, port and gate data into the form fields.
            this.SelectionTermDesc(termIp.TermDesc);
        }

        /// <summary>
        /// Event handler for the double click in Ip
        /// </summary>
        /// <param name="sender">The Object</param>
        private void TermList_MouseDoubleClick(object sender)
        {
            if (this.Model.TermListIpSelectedItem == null)
            {
                return;
            }

            // Validates the form field, which TermList_SelectionChanged fills from the selection,
            // not the entry itself.
            if (!this.Model.ValidationIPAddress(this.Model.IPAddressValue))
            {
                Message.Error(Resources.ErrorValidationIpAddress, this.Owner);
                return;
            }

            // A saved connection with this address blocks the double-click.
            if (HealthMonitorUserSettings.Inst.Connections.Items.Any(x => x.TermConnectionData.Address.Equals(this.Model.IPAddressValue)))
            {
                Message.Error(Resources.AConnectionWithTheGivenNameAlreadyExists, this.Owner);
                return;
            }

            var termDescription = this.Model.TermListIpSelectedItem.TermDesc;
            // Uses the entry's own Modbus address. The dialog then closes with true whether or not
            // AddTerminal managed to connect.
            this.AddTerminal(new TermConnection(ConnectionType.TCPIP, termDescription.Address, (int)termDescription.TermAddr, 0, termDescription.Port));
            this.DialogResult = true;
            this.Owner.Close();
        }

        #region Terminal list context menu

        /// <summary>
        /// Event handler for the RadContextMenu opening. Prepare context menu based on selected row in table
        /// </summary>
        /// <param name="sender">The Object</param>
        public void RadContextMenu_Opened(object sender)
        {
            RadContextMenu menu = sender as RadContextMenu;
            if (menu != null)
            {
                // Every menu item is enabled only while the filtered list has entries, so an empty
                // list leaves all items disabled.
                foreach (RadMenuItem menuItem in menu.Items)
                {
                    menuItem.IsEnabled = this.IpTerminalsFilter.Any();
                }
            }

            // The shared helper runs after the items are enabled or disabled, including when the
            // sender is not a RadContextMenu.
            ControlUtils.RadContextMenuOpened(sender);
        }

        /// <summary>
        /// Event handler for the delete Click (single terminal)
        /// </summary>
        /// <param name="sender">The Object</param>
        private void TcpDeleteClick(object sender)
        {
            // Removes whatever entry is currently selected in the model.
            IpTerminalViewModel termIp = this.Model.TermListIpSelectedItem;
            this.Model.IpTerminals.Remove(termIp);

            this.OnPropertyChanged("IpTerminals");
            this.OnPropertyChanged("IpTerminalsFilter");
            this.OnPropertyChanged("HasAnyConnectionHaveGate");

            RadGridView radGridView = sender as RadGridView;

            // After a removal the grid selects the first remaining terminal, or clears its
            // selection when none remain.
            if (radGridView != null)
                radGridView.SelectedItem = this.Model.IpTerminals.Terminals.FirstOrDefault();

        }

        /// <summary>
        /// Event handler for the deleteAll Click
        /// </summary>
        /// <param name="sender">The Object</param>
        private void TcpDeleteAllClick(object sender)
        {
            // Everything is removed only after the user confirms.
            if (!Message.Question(Resources.RequestDeleteAllTerminals))
                return;

            this.Model.IpTerminals.RemoveAll();

            this.OnPropertyChanged("IpTerminalsFilter");
            this.OnPropertyChanged("HasAnyConnectionHaveGate");
        }

        #endregion

        #region Com port

        private void comPort_SelectionChanged(object sender)
        {
            // Shows only the saved COM terminals whose address equals the selected port name; a
            // null port yields an empty list.
            List<TermDescription> filtered = HealthMonitorUserSettings.Inst.TerminalsCom.Where(d => d.Address.Equals(this.Model.ComPortSelectedItem)).ToList();

            // A new collection is assigned rather than changing the old one, so the bound list
            // picks up the replacement.
            this.Model.TermListComItemsSource = new System.Collections.ObjectModel.ObservableCollection<TermDescription>(filtered);

            // The "no terminals" hint shows only when ports exist but none of the saved COM
            // terminals uses the selected one. For example, with port COM1 present and no saved
            // terminal on COM1, it becomes Visible.
            this.Model.NoComTermsVisibility = !filtered.Any() && this.Model.ComPortItems.Any()
                                                  ? System.Windows.Visibility.Visible
                                                  : System.Windows.Visibility.Hidden;

            this.Model.SearchIsEnabled = this.Model.ComPortSelectedItem != null;
        }

        private void Search_Click(object sender)
        {
            // Port and speed are read on the UI thread before the background work, so later
            // changes to the selection do not affect this search.
            string port = this.Model.ComPortSelectedItem;
            int speed = this.Model.ComSpeedSelectedItem;

            // Saved terminals on this port are dropped before searching, so only the terminals
            // found now are added for it.
            HealthMonitorUserSettings.Inst.Terminals = HealthMonitorUserSettings.Inst.Terminals.Where(t => t.Address != port).ToList();
            comPort_SelectionChanged(null);

            ProgressView progress = new ProgressView { Owner = this.Owner, Title = Resources.SearchTerminalProgress };
            // The search runs on a worker thread, which keeps the UI culture, while the modal
            // progress window below blocks this handler.
            Utility.StartNewTaskWithSaveCulture(() =>
            {
                Thread.Sleep(10);
                List<TermInfo> terms = null;

                // The Modbus RTU client is disposed even when connecting or searching throws. The
                // search runs only if the port opened; otherwise terms stays null.
                using (ModbusRtuClient client = new ModbusRtuClient(port, false) { Speed = speed })
                {
                    bool opend = client.Connect(false);
                    if (opend)
                    {
                        terms = client.SearchTerms();
                    }
                }

                // Invoke queues the work on the progress window's UI thread, which runs it only
                // after ShowDialog has started its loop. Setting DialogResult there ends that
                // modal loop.
                progress.Dispatcher.Invoke(new System.Action(() =>
                {
                    progress.DialogResult = true;
                    // A failed connection leaves terms null and closes the progress window without
                    // adding anything.
                    if (terms == null)
                        return;

                    foreach (TermInfo termInfo in terms)
                    {
                        // Each found terminal is stored with the port and speed used for the
                        // search.
                        HealthMonitorUserSettings.Inst.AddTerminalFound(new TermDescription(port, termInfo, speed));
                    }

                    comPort_SelectionChanged(null);
                }));
            });

            // Blocks until the background work sets DialogResult.
            progress.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Builds the saved connection for the USB or COM tab: USB when that tab is selected, COM
        /// otherwise.
        /// </summary>
        public LineSettings GenerateNewLineSettings()
        {
            TermConnectionData termConnectionData = new TermConnectionData
            {
                HasName = false,
                Name = string.Empty,
                ConnectionType = this.Model.TabUsbIsSelected
                                    ? ConnectionType.USB
                                    : ConnectionType.COM
            };
            // A USB connection uses the selected device string; a COM connection uses the selected
            // terminal's address, or an empty string when none is selected.
            termConnectionData.Address = this.Model.TabUsbIsSelected
                                    ? this.Model.TermListUsbSelectedItem
                                    : this.Model.TermListComSelectedItem?.Address ?? string.Empty;
            // Null port texts fall back to 502; other texts are parsed with ushort.Parse.
            termConnectionData.Port = this.Model.Port == null ? (ushort)502 : ushort.Parse(this.Model.Port);
            termConnectionData.HasGate = false;
            termConnectionData.GateIpAddress = this.Model.GateIPAddress ?? string.Empty;
            termConnectionData.GatePort = this.Model.GatePort == null ? 502 : ushort.Parse(this.Model.GatePort);
            termConnectionData.ComSpeed = this.Model.ComSpeedSelectedItem;
            // The Modbus address comes from the selected COM terminal whenever one exists, even
            // for USB, and is 0 otherwise.
            termConnectionData.ModbusAddress = this.Model.TermListComSelectedItem == null ? (ushort)0 : this.Model.TermListComSelectedItem.TermAddr;
            // Each new line starts with fresh oscilloscope settings.
            LineSettings lineSettings = new LineSettings
            {
                TermConnectionData = termConnectionData,
                OscillSettings = new TermConnectionOscillSettings()
            };
            return lineSettings;
        }
    }
}
