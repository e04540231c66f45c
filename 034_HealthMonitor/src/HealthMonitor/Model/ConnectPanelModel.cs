/*
 * Backing state for a terminal connection panel with TCP/IP, COM and USB tabs, where each setter
 * raises a change notification under its own property name. The IP address, gateway address and
 * both port setters validate first. On bad input they throw ArgumentException with a localized
 * message and leave the old value in place. The constructor builds the IP terminal list from the
 * TcpIp entries in HealthMonitorUserSettings. It marks as selected those whose address appears in
 * the saved connections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media.Imaging;

using Cfg.Properties;

using Telerik.Windows.Controls;

using Melrevio.Base;

using Arm4.Model;

using HealthMonitor.View;

using HealthMonitor.ViewModel;



namespace HealthMonitor.Model
{
    public class ConnectPanelModel : ViewModelBase
    {
        /// <summary>
        /// Selected COM terminal, chosen from TermListComItemsSource.
        /// </summary>
        private TermDescription _termListComSelectedItem;

      
        /// <summary>
        /// Both collections are observable, so adding or removing port or device names updates
        /// bound lists without reassigning the property.
        /// </summary>
        public ObservableCollection<string> TermListUsbItems { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> ComPortItems { get; set; } = new ObservableCollection<string>();

       


        public TermDescription TermListComSelectedItem
        {
            get { return _termListComSelectedItem; }
            set { _termListComSelectedItem = value; OnPropertyChanged("TermListComSelectedItem"); }
        }


        private string _termListUsbSelectedItem;
        public string TermListUsbSelectedItem
        {
            get { return _termListUsbSelectedItem; }
            set { _termListUsbSelectedItem = value; OnPropertyChanged("TermListUsbSelectedItem"); }
        }

        private bool _tabUsbIsSelected;
        public bool TabUsbIsSelected
        {
            get { return _tabUsbIsSelected; }
            set { _tabUsbIsSelected = value; OnPropertyChanged("TabUsbIsSelected"); }
        }

        private bool _tabComIsSelected;
        public bool TabComIsSelected
        {
            get { return _tabComIsSelected; }
            set { _tabComIsSelected = value; OnPropertyChanged("TabComIsSelected"); }
        }

        /// <summary>
        /// Starts true, so the TCP/IP tab is the selected one until the view changes it.
        /// </summary>
        private bool _tabTcpIpIsSelected = true;
        public bool TabTcpIpIsSelected
        {
            get { return _tabTcpIpIsSelected; }
            set { _tabTcpIpIsSelected = value; OnPropertyChanged("TabTcpIpIsSelected"); }
        }

        private string _ipAddressValue;
        public string IPAddressValue
        {
            get {
                return _ipAddressValue;
            }
            set
            {
                // Throwing before the assignment means a rejected value is neither stored nor
                // announced; null is also rejected.
                if (!ValidationIPAddress(value))
                    throw new ArgumentException(Resources.ErrorValidationIpAddress);
                _ipAddressValue = value;
                OnPropertyChanged("IPAddressValue");
            }
        }

        private string _port;
        public string Port
        {
            get { return _port; }
            set
            {
                // Same pattern as the address: invalid text throws and the previous port stays.
                if (!ValidationPort(value))
                    throw new ArgumentException(Resources.ErrorValidationPort);
                _port = value;
                OnPropertyChanged("Port");
            }
        }

        private string _gateIPAddress;
        public string GateIPAddress
        {
            get { return _gateIPAddress; }
            set
            {
                // The gateway address uses the same rules as the terminal address.
                if (!ValidationIPAddress(value))
                    throw new ArgumentException(Resources.ErrorValidationIpAddress);
                _gateIPAddress = value;
                OnPropertyChanged("GateIPAddress");
            }
        }

        private string _gatePort;
        public string GatePort
        {
            get { return _gatePort; }
            set
            {
                // The gateway port uses the same 1 to 65535 rule as Port.
                if (!ValidationPort(value))
                    throw new ArgumentException(Resources.ErrorValidationPort);
                _gatePort = value;
                OnPropertyChanged("GatePort");
            }
        }

        private string _comPortSelectedItem;
        public string ComPortSelectedItem
        {
            get { return _comPortSelectedItem; }
            set
            {
                // No validation here; any string, including null, is accepted.
                _comPortSelectedItem = value;
                OnPropertyChanged("ComPortSelectedItem");
            }
        }

        private bool _gateIsChecked;
        public bool GateIsChecked
        {
            get { return _gateIsChecked; }
            set
            {
                _gateIsChecked = value;
                OnPropertyChanged("GateIsChecked");
            }
        }        

        private bool _isVisibleCouldNotConnectToTerminalTextBlock;
        public bool IsVisibleCouldNotConnectToTerminalTextBlock
        {
            get { return _isVisibleCouldNotConnectToTerminalTextBlock; }
            set
            {
                _isVisibleCouldNotConnectToTerminalTextBlock = value;
                OnPropertyChanged("IsVisibleCouldNotConnectToTerminalTextBlock");
            }
        }

        private BitmapImage _iconAtm;
        public BitmapImage IconAtm
        {
            get { return _iconAtm; }
            set
            {
                _iconAtm = value;
                OnPropertyChanged("IconAtm");
            }
            
           
        }

        private int _tabControlSelectedIndex;
        public int TabControlSelectedIndex
        {
            get{ return _tabControlSelectedIndex;}
            set
            {
                _tabControlSelectedIndex = value;
                OnPropertyChanged("TabControlSelectedIndex");
            }
        }


        private int _termListUsbSelectedIndex;

        public int TermListUsbSelectedIndex
        {
            get { return _termListUsbSelectedIndex; }
            set
            {
                _termListUsbSelectedIndex = value;
                OnPropertyChanged("TermListUsbSelectedIndex");
            }
        }

        private int _comPortSelectedIndex;

        public int ComPortSelectedIndex
        {
            get { return _comPortSelectedIndex; }
            set
            {
                _comPortSelectedIndex = value;
                OnPropertyChanged("ComPortSelectedIndex");
            }
        }

        private bool _searchIsEnabled;
        public bool SearchIsEnabled
        {
            get{return _searchIsEnabled;}
            set
            {
                _searchIsEnabled = value;
                OnPropertyChanged("SearchIsEnabled");
            }
        }



        private List<int> _comSpeedItemsSource;
        /// <summary>
        /// Reassigning the list notifies the view, but adding to the existing List does not,
        /// because List raises no change events.
        /// </summary>
        public List<int> ComSpeedItemsSource
        {
            get
            {
                return _comSpeedItemsSource;
            }
            set
            {
                _comSpeedItemsSource = value;
                OnPropertyChanged("ComSpeedItemsSource");
            }
        }

        private int _comSpeedSelectedItem;
        public int ComSpeedSelectedItem
        {
            get { return _comSpeedSelectedItem; }
            set
            {
                _comSpeedSelectedItem = value;
                OnPropertyChanged("ComSpeedSelectedItem");
            }
        }

        /// <summary>
        /// Visibility.Visible is the enum's zero value, so these placeholders start out visible
        /// until a value is assigned.
        /// </summary>
        private Visibility _noUsbTermsVisibility;
        public Visibility NoUsbTermsVisibility
        {
            get
            {
                return _noUsbTermsVisibility;
            }

            set
            {
                _noUsbTermsVisibility = value;
                OnPropertyChanged("NoUsbTermsVisibility");
            }
        }

        private Visibility _noComPortsVisibility;
        public Visibility NoComPortsVisibility
        {
            get
            {
                return _noComPortsVisibility;
            }

            set
            {
                _noComPortsVisibility = value;
                OnPropertyChanged("NoComPortsVisibility");
            }
        }

        private Visibility _noComTermsVisibility;
        public Visibility NoComTermsVisibility
        {
            get
            {
                return _noComTermsVisibility;
            }

            set
            {
                _noComTermsVisibility = value;
                OnPropertyChanged("NoComTermsVisibility");
            }
        }

        private IpTerminalViewModel _termListIpSelectedItem;
        public IpTerminalViewModel TermListIpSelectedItem
        {
            get
            {
                return _termListIpSelectedItem;
            }
            set
            {
                _termListIpSelectedItem = value;
                OnPropertyChanged("TermListIpSelectedItem");
            }
        }

        private ConnectIpTerminalsViewModel _ipTerminals;
        /// <summary>
        /// Assigned once in the constructor; replacing it later notifies bindings.
        /// </summary>
        public ConnectIpTerminalsViewModel IpTerminals
        {
            get { return _ipTerminals; }
            set
            {
                _ipTerminals = value;
                OnPropertyChanged("IpTerminals");
            }
        }

        private ObservableCollection<TermDescription> _termListComItemsSource;
        public ObservableCollection<TermDescription> TermListComItemsSource
        {
            get
            {
                return _termListComItemsSource;
            }
            set
            {
                _termListComItemsSource = value;
                OnPropertyChanged("TermListComItemsSource");
            }
        }

        /// <summary>
        /// Writes an empty list back into the shared settings when none exists, so the Where call
        /// below cannot fail on null.
        /// </summary>
        public ConnectPanelModel()
        {
            if (HealthMonitorUserSettings.Inst.Terminals == null)
                HealthMonitorUserSettings.Inst.Terminals = new List<TermDescription>();

         

            // Only TcpIp terminals are passed; COM, Moxa and others stay out of this list.
            IpTerminals
                = new ConnectIpTerminalsViewModel(
                        HealthMonitorUserSettings.Inst.Terminals.Where(
                            x => x.ConnectionType.Equals(ConnectionType.TcpIp)));

            // Matching uses Address alone, so two saved terminals with the same address but
            // different ports are both marked selected when either has a connection.
            foreach (var terminal in IpTerminals.Terminals)
                terminal.IsSelected
                    = (HealthMonitorUserSettings.Inst.Connections.Items.Any(x => x.TermConnectionData.Address.Equals(terminal.TermDesc.Address)));
        }

        public bool ValidationIPAddress(string str)
        {
            if (str == null)
                return false;

            IPAddress address;
            string s = Regex.Replace(str, "0*([0-9]+)", "${1}");
            return IPAddress.TryParse(s, out address)
                && (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork || str.Split('.').Length == 4);
        }

        /// <summary>
        /// Accepts only 1 to 65535: "0" fails the non-zero test, while "70000", "-1" and
        /// non-numeric text fail ushort parsing.
        /// </summary>
        public bool ValidationPort(string str)
        {
            ushort port;

            return (str != null)
                   && ushort.TryParse(str, out port)
                   && (port != 0);
        }

    }
}
