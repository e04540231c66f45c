/*
 * Window that collects connection settings for a terminal and opens the connection over one of
 * several transports, chosen by the selected tab: direct TCP, TCP through a gate, USB, COM, HFT
 * over a serial port, or RTU over TCP through a Moxa gateway. Most connect actions end in
 * Connect(connectionType, TermConnection). It stores the connection in the Connection field and
 * runs the client's Connect on a background task while a modal ProgressView blocks. The task then
 * uses the progress dialog's dispatcher to close it and either set this window's DialogResult to
 * true or show ErrorAlert. The HFT path instead asks the owning MainWindow to connect and keeps
 * the result in HFTTerminal. Saved terminals from Arm4UserSettings fill the lists, and picking a
 * list entry copies its address back into the text fields.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Arm4.Model;
using Cfg.Modbus;
using Cfg.Properties;
using Melrevio.Base;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using HFTransceiverClasses;
using NLog;
using Telerik.Windows.Controls;
using Utility = Arm4.Model.Utility;

namespace Arm4.View
{
    /// <summary>
    /// Окно для установления соединения.
    /// </summary>
    public partial class ConnectView
    {
        /// <summary>
        /// Соединение
        /// </summary>
        internal TermConnection Connection;

        /// <summary>
        /// ViewModel IP адреса
        /// </summary>
        private IpAddressViewModel ipAddressViewModel;

        /// <summary>
        /// ViewModel TCP порта
        /// </summary>
        private TcpPortViewModel _portViewModel;

        /// <summary>
        /// ViewModel IP адреса шлюза
        /// </summary>
        private IpAddressViewModel gateIpAddressViewModel;

        /// <summary>
        /// ViewModel шлюза TCP порта
        /// </summary>
        private TcpPortViewModel _gatePortViewModel;

        /// <summary>
        /// ViewModel шлюза Моха IP адреса
        /// </summary>
        private IpAddressViewModel moxaIpAddressViewModel;

        /// <summary>
        /// ViewModel шлюза Моха TCP порта
        /// </summary>
        private TcpPortViewModel _moxaPortViewModel;

        /// <summary>
        /// Список терминалов IP, найденных через шлюз Моха
        /// </summary>
        private ConnectIpTerminalsViewModel moxaTerminals;

        /// <summary>
        /// Список терминалов IP
        /// </summary>
        private ConnectIpTerminalsViewModel ipTerminals;

        /// <summary>
        /// Признак что клавиатруые клавиши "Retro" или "Del" нажаты при редактировании поля IP
        /// </summary>
        private bool _isKeyBackspaceOrDeleteForIpMask;

        /// <summary>
        /// hft соединения
        /// </summary>
        internal HFTTerminal HFTTerminal { get; private set; }

        #region Конструкторы

        /// <summary>
        /// Binds each text box to its own view model. Terminal and gate ports start at 502, the
        /// usual Modbus TCP port, and the Moxa port starts at 10001. The saved IP and Moxa terminal
        /// lists come from the user settings.
        /// </summary>
        public ConnectView()
        {
            InitializeComponent();
            Utility.ResizeWindow(this);
            ipTerminals = new ConnectIpTerminalsViewModel(Arm4UserSettings.Inst.TerminalsIp);
            TermListIp.DataContext = ipTerminals;

            ipAddressViewModel = new IpAddressViewModel();
            TextBoxIp.DataContext = ipAddressViewModel;

            _portViewModel = new TcpPortViewModel {Value = 502.ToString()};
            TextBoxTcpPort.DataContext = _portViewModel;

            // _defaultGateIp is a field initializer, so it already holds its value before the
            // constructor body runs.
            gateIpAddressViewModel = new IpAddressViewModel {Value = _defaultGateIp};
            TextBoxIpGate.DataContext = gateIpAddressViewModel;

            _gatePortViewModel = new TcpPortViewModel { Value = 502.ToString() };
            TextBoxGateTcpPort.DataContext = _gatePortViewModel;

            moxaIpAddressViewModel = new IpAddressViewModel();
            TextBoxMoxaIp.DataContext = moxaIpAddressViewModel;

            _moxaPortViewModel = new TcpPortViewModel { Value = 10001.ToString() };
            TextBoxMoxaTcpPort.DataContext = _moxaPortViewModel;

            moxaTerminals = new ConnectIpTerminalsViewModel(Arm4UserSettings.Inst.TerminalsMoxa);
            TermListMoxa.DataContext = moxaTerminals;
        }
        #endregion

        /// <summary>
        /// Проверка формата IP адреса и проверка запрещенности вывода версий терминалов
        /// </summary>
        /// <returns></returns>
        public bool CheckIpAddressAndVersionTerminal()
        {
            // When nothing is selected, terminal is null and versionTerminal is null, so
            // CoreVersionSupported decides with a null version. The version comes from the list
            // selection, not from the typed address.
            IpTerminalViewModel terminal = TermListIp.SelectedItem as IpTerminalViewModel;
            // The text box value is normalized in place before it is validated, so any later
            // Connect call uses the normalized address.
            ipAddressViewModel.Value = NormalizeIp(ipAddressViewModel.Value);
            if (!ipAddressViewModel.IsValid)
            {
                Message.Error(Cfg.Properties.Resources.ErrorValidationIpAddress, this);
                return false;
            }
            string versionTerminal = terminal?.TermDesc.CoreVersion;
            if (!CZGVersionsRegistry.CoreVersionSupported(versionTerminal))
            {
                Message.Error(String.Format(Cfg.Properties.Resources.MainForm_OpenDocument_Версия_LZG_не_поддерживается, versionTerminal));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Нормализация IP адреса 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string NormalizeIp(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            else
                return string.Join(".",
                    str.Split(new[] { '.' }).Select(o =>
                    {
                        string t = o.TrimStart(new[] { '0' });
                        return t.Length == 0 ? "0" : t;
                    }).ToArray());
        }

        private void ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            // NLog re-applies its current configuration to loggers that already exist, so
            // configuration changes take effect for this attempt.
            LogManager.ReconfigExistingLoggers();
            // Clears the error left by a previous failed attempt before the new one starts.
            ErrorAlert.Visibility = Visibility.Collapsed;
            if (TabTcpIp.IsSelected)
            {
                // The TCP port is checked before the IP address. The IP check also normalizes the
                // address and checks the core version.
                if (!_portViewModel.IsValid)
                {
                    Message.Error(Cfg.Properties.Resources.ErrorValidationTcpPort, this);
                    return;
                }

                if (!CheckIpAddressAndVersionTerminal())
                    return;

                // IsChecked is a bool?, so an indeterminate (null) checkbox counts as unchecked.
                if (HasGateCheckbox.IsChecked == true)
                {
                    // An empty gate address gets its own message before the general validity check
                    // runs.
                    if (string.IsNullOrEmpty(gateIpAddressViewModel.Value))
                    {
                        Message.Error(Cfg.Properties.Resources.YouMustEnterIpAddressGate, this);
                        return;
                    }
                    if (!gateIpAddressViewModel.IsValid)
                    {
                        Message.Error(Cfg.Properties.Resources.ErrorValidationIpAddressGate, this);
                        return;
                    }

                    if (!_gatePortViewModel.IsValid)
                    {
                        Message.Error(Cfg.Properties.Resources.ErrorValidationIpAddressToGate, this);
                        return;
                    }

                    ConnectOverGate(ipAddressViewModel.Value, _portViewModel.ValueToUshort,
                                           gateIpAddressViewModel.Value, _gatePortViewModel.ValueToUshort);
                }
                else
                {
                    // Passing 0 as the terminal address lets Connect take the address from a saved
                    // terminal with the same IP.
                    Connect(ConnectionType.Tcp, ipAddressViewModel.Value, 0, 0, _portViewModel.ValueToUshort);
                }
            }
            else if (TabUsb.IsSelected)
            {
                // The USB and COM tabs reuse their double-click handlers. Those handlers ignore
                // their arguments, so passing nulls is fine.
                TermListUsb_MouseDoubleClick(null, null);
            }
            else if (TabCom.IsSelected)
            {
                TermListCom_MouseDoubleClick(null, null);
            }
            else if (TabComHft.IsSelected)
            {
                // HFT connects synchronously through the owner window and uses the port and speed
                // chosen in the combo boxes.
                if (ComPortHft.SelectedItem == null)
                {
                    Message.Error(Cfg.Properties.Resources.ConnectView_ConnectButton_Click_Port_not_selected, this);
                    return;
                }
                string port = (string)ComPortHft.SelectedItem;
                int speed = (int)ComSpeedHft.SelectedItem;
                HftTerminalConnection(port, speed);
            }
            else if (TabRtuByTcp.IsSelected)
                TermListMoxa_MouseDoubleClick(null, null);
        }

        /// <summary>
        /// This overload resolves the terminal's Modbus address and then builds the TermConnection.
        /// </summary>
        private void Connect(ConnectionType connectionType, string address, int termAddress, int comSpeed, int tcpPort = 502)
        {
            // если адрес терминала найден в уже имеющемся списке, берём адрес терминала из списка
            TermDescription terminal = Arm4UserSettings.Inst.Terminals.FirstOrDefault(t => t.Address == address);
            int termPort = connectionType != ConnectionType.Com && termAddress == 0 && terminal != null ? terminal.TermAddr : termAddress;
            Connect(connectionType, new TermConnection(connectionType, address, termPort, comSpeed, tcpPort));
        }

        /// <summary>
        /// Loopback address shown in the gate field by default. It is also restored when a selected
        /// terminal has no gate.
        /// </summary>
        private string _defaultGateIp = "127.0.0.1";

        private void ConnectOverGate(string termIp, int termPort, string gateIp, int gatePort)
        {
            // A gated connection is always of type Tcp. It uses the TermConnection overload that
            // takes both the terminal's and the gate's endpoints.
            Connect(ConnectionType.Tcp, new TermConnection(termIp, termPort, 0, gateIp, gatePort));
        }

        private void Connect(ConnectionType connectionType, TermConnection termConnection)
        {
            Logging.TraceUserMethod(string.Format("{0}  {1}", connectionType, termConnection.Client.Address));
            // The field is assigned before connecting because the background task reads
            // Connection, not the local parameter.
            Connection = termConnection;

            ProgressView progressView = new ProgressView(null) { Owner = this, Title = string.Format("{0}...", Cfg.Properties.Resources.Connection) };
            Utility.StartNewTaskWithSaveCulture(() =>
            {
                Thread.Sleep(10);
                // The flag passed to Client.Connect is false only for Com and File connections.
                // The Moxa RTU-over-TCP path uses File.
                bool isSuccessConnect = Connection.Client.Connect(connectionType != ConnectionType.Com && connectionType != ConnectionType.File);
                if (isSuccessConnect == false)
                {
                    progressView.Dispatcher.Invoke(new Action(() =>
                    {
                        // On failure the connection is disposed, ErrorAlert is shown and only the
                        // progress dialog closes. This window stays open so the user can try
                        // again.
                        Connection.Dispose();
                        ErrorAlert.Visibility = Visibility.Visible;
                        progressView.DialogResult = true;
                    }), null);
                }
                else
                    progressView.Dispatcher.Invoke(new Action(() =>
                    {
                        progressView.DialogResult = true;
                        // On success this window closes with DialogResult true, and the caller
                        // reads the established connection from Connection.
                        DialogResult = true;
                    }), null);
            }
            );

            // Blocks this handler until the task's callback sets DialogResult on the progress
            // dialog.
            progressView.ShowDialog();
        }

        #region Wnd events

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The icon is loaded as a pack resource from the assembly named by Utility.AppName.
            Icon = new BitmapImage(new Uri(string.Format("pack://application:,,,/{0};component/Images/atm.png", Utility.AppName)));
            // Restores the tab last used, which TabControl_SelectionChanged stores in the
            // settings.
            TabControl.SelectedIndex = Arm4UserSettings.Inst.ConnectViewTabIndex;
        }

        private void TermList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Clearing the selection leaves the fields and error state untouched.
            if (!(TermListIp.SelectedItem is IpTerminalViewModel terminal))
                return;

            SelectionTermDesc(terminal.TermDesc);
            ErrorAlert.Visibility = Visibility.Collapsed;
        }

        private void SelectionTermDesc(TermDescription termDesc)
        {
            // Only TCP descriptions fill the fields. A null or non-TCP description leaves them as
            // they are.
            if (termDesc == null || termDesc.ConnectionType != ConnectionType.Tcp)
                return;
            ipAddressViewModel.Value = termDesc.Address;
            _portViewModel.Value = termDesc.Port.ToString();
            if (termDesc.HasGate)
            {
                gateIpAddressViewModel.Value = termDesc.GateIpAddress;
                _gatePortViewModel.Value = termDesc.GatePort.ToString();
            }
            else
            {
                // Resetting the gate fields keeps a previously selected terminal's gate from
                // lingering when the new one has no gate.
                gateIpAddressViewModel.Value = _defaultGateIp;
                _gatePortViewModel.Value = 502.ToString();
            }

            HasGateCheckbox.IsChecked = termDesc.HasGate;
        }

        private void TermList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The selection has already copied its address into the text box, so the check
            // validates that address and the selected terminal's core version. The connection then
            // uses the saved TermDesc values directly.
            if (!(TermListIp.SelectedItem is IpTerminalViewModel terminal) || !CheckIpAddressAndVersionTerminal())
                return;

            if (terminal.TermDesc.HasGate)
            {
                ConnectOverGate(terminal.TermDesc.Address, terminal.TermDesc.Port,
                    terminal.TermDesc.GateIpAddress, terminal.TermDesc.GatePort);
            }
            else
            {
                Connect(ConnectionType.Tcp, terminal.TermDesc.Address, 0, 0, terminal.TermDesc.Port);
            }
        }

        #endregion

        private void TcpDeleteClick(object sender, RoutedEventArgs e)
        {
            // Removes the entry through its owning collection rather than through the list
            // control.
            if (TermListIp.SelectedItem is IpTerminalViewModel term)
                term.Owner.Remove(term);
        }

        private void TcpDeleteAllClick(object sender, RoutedEventArgs e)
        {
            if (!Message.Question(Cfg.Properties.Resources.RequestDeleteAllTerminals))
                return;
            // The owner collection is reached through the selected entry, so with nothing selected
            // nothing is removed, even after the user confirms.
            if (TermListIp.SelectedItem is IpTerminalViewModel term)
                term.Owner.RemoveAll();
        }

        private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ControlUtils.RadContextMenuOpened(sender);
        }

        #region USB/COM

        private void TabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Each tab switch stores the index, and Window_Loaded restores it next time.
            Arm4UserSettings.Inst.ConnectViewTabIndex = TabControl.SelectedIndex;
            ErrorAlert.Visibility = Visibility.Collapsed;

            var lastTermDescr = Arm4UserSettings.Inst.LastTermDescr;
            if (TabControl.SelectedIndex == 0)
            {
                // Index 0 is prefilled from the last used terminal only while the IP field is
                // empty, so a typed address is not overwritten.
                if (string.IsNullOrEmpty(ipAddressViewModel.Value))
                    SelectionTermDesc(lastTermDescr);
            }
            else if (TabControl.SelectedIndex == 1)
            {
                // On index 1 the USB device list is rebuilt on every visit. The last used address
                // is selected if it is present, otherwise the first entry.
                NoUsbTerms.Visibility = Visibility.Collapsed;
                TermListUsb.Items.Clear();
                foreach (string str in ModbusRtuClient.GetUSBSettingsMC())
                    TermListUsb.Items.Add(str);
                if (TermListUsb.Items.Count > 0)
                {
                    NoUsbTerms.Visibility = Visibility.Hidden;
                    TermListUsb.SelectedIndex = lastTermDescr != null && TermListUsb.Items.Contains(lastTermDescr.Address)
                                    ? TermListUsb.Items.IndexOf(lastTermDescr.Address)
                                    : 0;
                }
                else
                {
                    NoUsbTerms.Visibility = Visibility.Visible;
                }
            }
            else if (TabControl.SelectedIndex == 2)
            {
                NoComTerms.Visibility = Visibility.Collapsed;

                // On index 2 the serial ports are listed only while the combo box is empty, so
                // later visits keep the first list. If no ports were found, the next visit tries
                // again.
                if (ComPort.Items.IsEmpty)
                {
                    ComPort.Items.Clear();
                    // Distinct drops any repeated port names.
                    var ports = SerialPort.GetPortNames().Distinct();
                    foreach (var p in ports)
                        ComPort.Items.Add(p);

                    if (lastTermDescr != null && ComPort.Items.Contains(lastTermDescr.Address))
                        ComPort.SelectedIndex = ComPort.Items.IndexOf(lastTermDescr.Address);

                    if (ComSpeed.ItemsSource == null)
                    {
                        // The speed list is set once, and 115200 is selected by default.
                        ComSpeed.ItemsSource = ModbusRtuClient.GetComPortSpeeds();
                        ComSpeed.SelectedItem = 115200;
                    }
                }

                NoComPorts.Visibility = ComPort.Items.IsEmpty ? Visibility.Visible : Visibility.Hidden;
                // Searching requires a selected port.
                Search.IsEnabled = ComPort.SelectedItem != null;
            }
            else if (TabControl.SelectedIndex == 3)
            {
                // Index 3 fills the HFT port and speed combos the same way as the COM tab.
                if (ComPortHft.Items.IsEmpty)
                {
                    ComPortHft.Items.Clear();
                    var ports = SerialPort.GetPortNames().Distinct();
                    foreach (var p in ports)
                        ComPortHft.Items.Add(p);

                    if (lastTermDescr != null && ComPortHft.Items.Contains(lastTermDescr.Address))
                        ComPortHft.SelectedIndex = ComPortHft.Items.IndexOf(lastTermDescr.Address);

                    if (ComSpeedHft.ItemsSource == null)
                    {
                        ComSpeedHft.ItemsSource = ModbusRtuClient.GetComPortSpeeds();
                        ComSpeedHft.SelectedItem = 115200;
                    }
                }
            }
        }

        private void TermListUsb_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (TermListUsb.SelectedItem == null)
                return;
            var port = (string)TermListUsb.SelectedItem;
            // USB always connects at 921600. Passing 0 as the terminal address lets Connect take a
            // saved TermAddr for this device address.
            Connect(ConnectionType.Usb, port, 0, 921600);
        }

        private void comPort_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Shows saved terminals on the selected port, leaving out HFT entries.
            var terminals = Arm4UserSettings.Inst.TerminalsCom.Where(d => d.Address.Equals(ComPort.SelectedItem) && !d.IsHft).ToList();
            TermListCom.ItemsSource = terminals;
            // The "no terminals" hint appears only when ports exist but none of the saved
            // terminals is on the selected one.
            NoComTerms.Visibility = (terminals.Any() || ComPort.Items.IsEmpty) ? Visibility.Hidden : Visibility.Visible;
            Search.IsEnabled = ComPort.SelectedItem != null;
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            var port = (string)ComPort.SelectedItem;
            var speed = (int)ComSpeed.SelectedItem;

            // Saved non-HFT terminals on this port are dropped before the scan and the list is
            // refreshed empty. If the scan then fails, they stay removed.
            Arm4UserSettings.Inst.Terminals = Arm4UserSettings.Inst.Terminals.Where(t => t.Address != port || t.IsHft).ToList();
            comPort_SelectionChanged(null, null);

            ProgressView progressView = new ProgressView(null) { Owner = this, Title = Cfg.Properties.Resources.SearchTerminalProgress };
            Utility.StartNewTaskWithSaveCulture(() =>
            {
                Thread.Sleep(10);
                List<TermInfo> terms = null;
                // The client is disposed by the using block before the UI callback runs, so the
                // callback only reads the collected terms.
                using (var client = new ModbusRtuClient(port, false))
                {
                    client.Speed = speed;
                    if (client.Connect(false))
                        terms = client.SearchTerms();
                }
                progressView.Dispatcher.Invoke(new Action(() =>
                {
                    progressView.DialogResult = true;
                    // A failed connect or a null search result closes the progress dialog without
                    // adding anything.
                    if (terms == null)
                        return;
                    foreach (TermInfo info in terms)
                    {
                        // Each terminal found is stored with the scanned port and speed, and the
                        // list is then refreshed from the settings.
                        Arm4UserSettings.Inst.AddTerminalComFound(new TermDescription(port, info, speed));
                    }
                    comPort_SelectionChanged(null, null);
                }), null);
            }
            );

            progressView.ShowDialog();
        }

        private void TermListCom_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (TermListCom.SelectedItem == null)
                return;
            var term = (TermDescription)TermListCom.SelectedItem;
            // Uses the saved terminal's Modbus address but the speed currently selected in
            // ComSpeed, not the saved ComSpeed.
            Connect(ConnectionType.Com, term.Address, term.TermAddr, (int)ComSpeed.SelectedItem);
        }
        #endregion

        #region Gateway from Moxa

        private void TermListMoxa_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (TermListMoxa.SelectedItem is IpTerminalViewModel terminal)
            {
                // Moxa entries carry ConnectionType.File, so this path passes false to
                // Client.Connect. The terminal is saved to the settings after the progress dialog
                // closes.
                Connect(ConnectionType.File, terminal.TermDesc.Address, terminal.TermDesc.TermAddr, 0, terminal.TermDesc.Port);
                Arm4UserSettings.Inst.AddTerminalRtuByTcp(terminal.TermDesc);
            }
        }
        #endregion

        #region Search TCP terminals
        private void SearchTextBlockMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The search dialog receives the saved IP terminals. Only a true dialog result leads
            // to a connection.
            var dialog = new SearchDialog(false, Arm4UserSettings.Inst.TerminalsIp.ToList()) { Owner = this };
            if (DialogService.ShowDialog(dialog) != true)
                return;
            var term = (TermSearchInfoViewmodel)dialog.TermList.SelectedItem;
            // The Modbus address found by the search is passed explicitly, so the saved-terminal
            // lookup in Connect does not replace it.
            Connect(ConnectionType.Tcp, term.IP, term.AddrModbus, 0, term.Port);
        }
        #endregion

        #region HFT
        private void comPortHft_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Address?.Equals keeps saved entries with a null address out of the list. Only HFT
            // entries are shown.
            var terminals = Arm4UserSettings.Inst.TerminalsCom.Where(d => d.Address?.Equals(ComPortHft.SelectedItem) == true && d.IsHft).ToList();
            HftTermListCom.ItemsSource = terminals;
        }

        private void HftTermListCom_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(HftTermListCom.SelectedItem is TermDescription term))
                return;
            // Unlike the COM list, a saved HFT terminal connects with its own stored speed.
            HftTerminalConnection(term.Address, term.ComSpeed);
        }

        private void HftTerminalConnection(string port, int speed)
        {
            // Requires Owner to be a MainWindow. The connection runs synchronously on the UI
            // thread with no progress dialog, and a null result means failure.
            HFTTerminal = ((MainWindow)Owner).ConnectHftTerminal(port, speed);
            if (HFTTerminal == null)
                ErrorAlert.Visibility = Visibility.Visible;
            else DialogResult = true;
        }

        #endregion

        #region IP Mask
        private void TextBoxIp_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            var textBox = sender as System.Windows.Controls.TextBox;
            // While the last key was Backspace or Delete, no reformatting happens, so removed dots
            // and digits are not put back.
            if (textBox == null || _isKeyBackspaceOrDeleteForIpMask) return;

            string str = textBox.Text;
            bool needAppendTail = false;

            // Input matching the CZGLib IP-mask pattern loses its last character.
            if (Regex.IsMatch(str, Melrevio.CZGLib.Features.PatternIpMaskGatewey))
            {
                str = str.Remove(str.Length - 1);
                needAppendTail = true;
            }

            // The character class matches a '.' or a '*', so mc counts both as separators.
            Regex r = new Regex("([.*])");
            MatchCollection mc = r.Matches(str);

            // More than three separators means the last typed character is dropped.
            if (mc.Count > 3)
            {
                str = str.Remove(str.Length - 1);
                needAppendTail = true;
            }

            if (mc.Count == 3 && str.Length > str.LastIndexOf('.') + 4)
            {
                str = str.Remove(str.Length - 1);
                needAppendTail = true;

            }
            else if (str.Length > str.LastIndexOf('.') + 4)
            {
                // With a last part of four or more characters, a dot is inserted before the last
                // character. For example, the pasted "1921" becomes "192.1".
                var lastChar = str[str.Length - 1];
                str = str.Remove(str.Length - 1) + "." + lastChar;
                needAppendTail = true;
            }
            else if (mc.Count < 3 && str.Length > str.LastIndexOf('.') + 3)
            {
                // With fewer than three separators, a dot is added once the last part reaches
                // three characters. For example, "192" becomes "192.".
                str += ".";
                needAppendTail = true;
            }

            var octs = str.Split('.');

            bool snapped = false;

            // Each part is cut to three characters, and a numeric value above 255 is clamped. For
            // example, "256" first gets a dot and then becomes "255.".
            for (int i = 0; i < octs.Length; i++)
            {
                var item = octs[i];
                if (item.Length > 3)
                {
                    item = item.Substring(0, 3);
                    snapped = true;
                }

                int x;
                if (int.TryParse(item, out x) && x > 255)
                {
                    item = "255";
                    snapped = true;
                }

                octs[i] = item;
            }

            if (snapped)
            {
                str = string.Join(".", octs);
                needAppendTail = true;
            }

            if (needAppendTail)
            {

                // The handler is detached while Text is rewritten so the assignment does not
                // re-enter it. The caret is then moved to the end.
                textBox.TextChanged -= TextBoxIp_TextChanged;
                textBox.Text = str;
                textBox.SelectionStart = str.Length;
                textBox.TextChanged += TextBoxIp_TextChanged;
            }


        }

        private void TextBoxIp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Preview events fire before the TextChanged that the key causes. Any other key clears
            // the flag again.
            _isKeyBackspaceOrDeleteForIpMask = e.Key == Key.Back || e.Key == Key.Delete;
        }
        #endregion

        #region Moxa
        private void BtnMoxaScanPort(object sender, RoutedEventArgs e)
        {
            // IP and port are validated before any network activity.
            if (!moxaIpAddressViewModel.IsValid)
            {
                Message.Error(Cfg.Properties.Resources.ErrorValidationIpAddress, this);
              return;
            }

            if (!_moxaPortViewModel.IsValid)
            {
                Message.Error(Cfg.Properties.Resources.ErrorValidationTcpPort, this);      
                return;
            }

            LogManager.ReconfigExistingLoggers();
            ErrorAlert.Visibility = Visibility.Collapsed;

            List<TermInfo> terms = null;
            try
            {
                // The connection is made synchronously on the UI thread. ShowDialog runs inside
                // the using block, so the client stays alive until the background scan finishes.
                using (var client = new ModbusRtuByTcpClient(moxaIpAddressViewModel.Value, int.Parse(_moxaPortViewModel.Value), 0))
                {
                if (!client.Connect(false))
                {
                    Message.Error(String.Format(Cfg.Properties.Resources.CouldNotConnectToTerminal, client.Address + ":" + client.Port + " " + client.Addr));
                    return;
                }
                ProgressView progressView = new ProgressView(null) { Owner = this, Title = Cfg.Properties.Resources.SearchTerminalProgress };
                Utility.StartNewTaskWithSaveCulture(() =>
                {
                    Thread.Sleep(10);
                    // terms is written on the background thread and read only after ShowDialog
                    // returns.
                    terms = client.SearchTerms();
                    progressView.Dispatcher.Invoke(new Action(() =>
                    {
                        progressView.DialogResult = true;
                    }), null);
                }
                );

                progressView.ShowDialog();
                }
            }
            catch (Exception)
            {
                // Any exception during connect or scan ends the handler without a message.
                return;
            }

            if (terms == null || !terms.Any())
            {
                Message.Error(Cfg.Properties.Resources.NoTerminalsFound);
                return;
            }

            // Each terminal found gets the Moxa IP and port, speed 0 and type File, which is the
            // type TermListMoxa_MouseDoubleClick connects with.
            var moxaLst = terms.Select(t => new TermDescription(moxaIpAddressViewModel.Value, t, 0) { Port = int.Parse(_moxaPortViewModel.Value), ConnectionType = ConnectionType.File }).ToList();
            // The list is replaced with a new view model that is not stored in moxaTerminals. The
            // entries reach the settings only when one is double-clicked.
            TermListMoxa.DataContext = new ConnectIpTerminalsViewModel(moxaLst);
        }

        private void TermListMoxa_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (TermListMoxa.SelectedItem is IpTerminalViewModel terminal)
            {
                // Copies the selected entry's endpoint back into the Moxa fields, so a new scan
                // uses it.
                moxaIpAddressViewModel.Value = terminal.TermDesc.Address;
                _moxaPortViewModel.Value = terminal.TermDesc.Port.ToString();
            }
        }

        private void MoxaIpDeleteClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // Removes the entry through its owning collection rather than through the list
            // control.
            if (TermListMoxa.SelectedItem is IpTerminalViewModel term)
                term.Owner.Remove(term);
        }

        private void MoxaIpDeleteAllClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            if (!Message.Question(Cfg.Properties.Resources.RequestDeleteAllTerminals))
                return;
            // As on the TCP tab, deleting all entries needs both the user's confirmation and a
            // selected entry.
            if (TermListMoxa.SelectedItem is IpTerminalViewModel term)
                term.Owner.RemoveAll();
        }
        #endregion
    }
}
