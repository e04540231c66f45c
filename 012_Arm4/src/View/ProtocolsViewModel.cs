/*
 * Backs a page that lists the configured serial and Ethernet protocols and lets the user add or
 * delete them. OnUpdate rebuilds Protocols from a configuration, then computes AllowedProtocols,
 * the set that can still be added. AddProtocol and DeleteCommand edit the shared
 * MainViewModel.T200Static.Config and add or remove the matching parameter page in Parent by
 * title. Each then recomputes AllowedProtocols and raises a config-changed notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syrotec.AltFXtension;
using Telerik.Windows.Controls;
using System.Windows.Input;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Arm4.View
{
    class ProtocolsViewModel : PageViewModel
    {
        public bool HasAllowedProtocol => AllowedProtocols.Any();

        public ProtocolViewModel _selectedProtocol;
        public ProtocolViewModel SelectedProtocol
        {
            get
            {
                return _selectedProtocol;
            }
            set
            {
                // A null value is ignored while the current selection still belongs to Protocols.
                // Once the list has been cleared or the item removed, any value, including null,
                // is accepted. DeleteCommand is re-announced because its getter builds a new
                // command each time, so the binding picks up fresh CanExecute state.
                if (value != null || !Protocols.Contains(_selectedProtocol))
                    _selectedProtocol = value;
                OnPropertyChanged("SelectedProtocol");
                OnPropertyChanged("DeleteCommand");
            }
        }

        public ProtocolsViewModel()
        {
            // HasAllowedProtocol is computed, so every add, remove or clear on AllowedProtocols
            // must raise its change notification here.
            AllowedProtocols.CollectionChanged += (sender, args) => OnPropertyChanged("HasAllowedProtocol");
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Protocols.Clear();
            // The order is: serial protocols other than SPA bus, then ordinary Ethernet protocols,
            // then Modbus TCP clients sorted by Index, so the clients always appear last. PTP and
            // SNTP are left to SyncProtocolsViewModel.
            foreach (CzgSerialProtocol protocol in config.SerialProtocols.Where(x => !x.LzgProgramProtocol.IsSPAbus))
                Protocols.Add(new ProtocolViewModel(protocol));
            foreach (CzgEthernetProtocol protocol in config.EthernetProtocols.Where(
                p => !p.IsPTP && !p.IsSntp && !p.IsModbusTCPClient && !p.IsWaveFultBlock))
                Protocols.Add(new ProtocolViewModel(protocol));
            foreach (CzgEthernetProtocol protocol in config.EthernetProtocols.Where(p => p.IsModbusTCPClient).OrderBy(p => p.Index))
                Protocols.Add(new ProtocolViewModel(protocol));
            if (Protocols.Any())
                SelectedProtocol = Protocols.First();
            UpdateAllowedProtocolList();
        }

        protected virtual void UpdateAllowedProtocolList()
        {
            AllowedProtocols.Clear();
            // Interface indices are stored zero-based, while program protocols refer to them
            // one-based, hence the +1.
            List<int> ethernetInterfaceIndex = MainViewModel.T200Static.Config.LZGConfig.InterfaceList
                .Where(x => x.IsEthernet).Select(x=>x.Index + 1).ToList();
            // Keeps program protocols bound to at least one Ethernet interface and removes those
            // already configured. Modbus TCP clients are not removed, so they can be added more
            // than once.
            IEnumerable<LzgProgramProtocol> protocols = MainViewModel.T200Static.Config.LZGConfig.ProgramProtocols.Where(lzgProgProtocol =>
                    lzgProgProtocol.Interfaces.Any(x => x.In(ethernetInterfaceIndex))).Except(MainViewModel.T200Static.Config.EthernetProtocols
                    .Select(item => item.LzgProgramProtocol).Where(x => !x.IsModbusTcpClient));
            foreach (LzgProgramProtocol lzgProgramProtocol in protocols)
            {
                if (lzgProgramProtocol.IsIec61850 || lzgProgramProtocol.IsModbusTcpClient || lzgProgramProtocol.IsPTP || lzgProgramProtocol.IsSntp)
                    continue;
                AllowedProtocols.Add(new ProtocolViewModel(new CzgEthernetProtocol(lzgProgramProtocol)));
            }

            List<int> serialInterfaceIndexes = MainViewModel.T200Static.Config.LZGConfig.InterfaceList
                .Where(x => x.IsCom1 || x.IsCom2
                || x.IsUsb).Select(x => x.Index + 1).ToList();
            // Modbus RTU clients may repeat only while the CPU block has more COM interfaces than
            // there are configured clients. For example, two COM interfaces and one client gives
            // true, and two and two gives false.
            bool modbusRTUClientAllowed = MainViewModel.T200Static.Config.BlockList.CpuBlock != null &&
                                          MainViewModel.T200Static.Config.BlockList.CpuBlock.SupportedInterfaces()
                                              .Count(i => i.ToString().Contains("COM")) >
                                          MainViewModel.T200Static.Config.SerialProtocols.Count(p =>
                                                  p.LzgProgramProtocol.IsModbusRTUClient);

            // Already configured serial protocols drop out, except Modbus RTU clients while
            // modbusRTUClientAllowed is true.
            List<LzgProgramProtocol> lzgProtocols = MainViewModel.T200Static.Config.LZGConfig.ProgramProtocols.Where(lzgProgProtocol =>
                    lzgProgProtocol.Interfaces.Any(x => x.In(serialInterfaceIndexes))).Except(MainViewModel.T200Static.Config.SerialProtocols
                .Select(item => item.LzgProgramProtocol).Where(item => !item.IsModbusRTUClient || !modbusRTUClientAllowed)).ToList();
            if (MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.2"
                && MainViewModel.T200Static.Config.SerialProtocols.Count(sp => sp.LzgProgramProtocol.IsModbusRTUClient) < 2
                && !lzgProtocols.Any(prt=>prt.IsModbusRTUClient))
            {
                lzgProtocols.Add(MainViewModel.T200Static.Config.LZGConfig.ProgramProtocols.FirstOrDefault(prt=>prt.IsModbusRTUClient));
            }
            foreach (LzgProgramProtocol lzgProgramProtocol in lzgProtocols)
            {
                // Modbus RTU client and IEC 103 master entries are skipped here, so they never
                // reach AllowedProtocols.
                if (lzgProgramProtocol.IsModbusRTUClient || lzgProgramProtocol.IsIec103Master)
                    continue;
                // The second argument is the number of configured serial protocols already built
                // on this program protocol.
                AllowedProtocols.Add(new ProtocolViewModel(new CzgSerialProtocol(lzgProgramProtocol,MainViewModel.T200Static.Config.SerialProtocols.Count(p => p.LzgProgramProtocol == lzgProgramProtocol))));
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    if (SelectedProtocol.IsSerial)
                    {
                        // This is the one-based position that interfaces use to refer to a serial
                        // protocol.
                        int serialIndex = MainViewModel.T200Static.Config.SerialProtocols.IndexOf(SelectedProtocol.SerialProtocol)+1;
                        // Interfaces pointing at the deleted protocol are moved to the first other
                        // serial protocol; they are left unchanged if none exists. The position is
                        // taken before removal. For example, deleting A from [A,B,C] moves A's
                        // interfaces to 2 (B), and the shift below then renumbers them to 1.
                        foreach (CZGInterface czgLanguageInterface in MainViewModel.T200Static.Config.InterfaceList.Where(i => i.SerialProtocolIndex == serialIndex))
                        {
                            CzgSerialProtocol protocol = MainViewModel.T200Static.Config.SerialProtocols.FirstOrDefault(x => !x.Equals(
                                    SelectedProtocol.SerialProtocol));
                            if (protocol != null)
                                czgLanguageInterface.SerialProtocolIndex = MainViewModel.T200Static.Config.SerialProtocols.IndexOf(protocol)+1;
                        }
                        MainViewModel.T200Static.Config.SerialProtocols.Remove(SelectedProtocol.SerialProtocol);
                        // After removal, every later position moves down by one. For example,
                        // deleting B from [A,B,C] turns references to 3 into 2.
                        foreach (CZGInterface czgLanguageInterface in MainViewModel.T200Static.Config.InterfaceList.Where(i => i.SerialProtocolIndex > serialIndex))
                            czgLanguageInterface.SerialProtocolIndex--;
                    }
                    else
                    {
                        MainViewModel.T200Static.Config.EthernetProtocols.Remove(SelectedProtocol.EthernetProtocol);
                    }
                    // Parameter pages are titled with the protocol's Name in AddProtocol, so the
                    // title is what links page and protocol.
                    Parent.Pages.Remove(p => p.Title == SelectedProtocol.Name);
                    int index = Protocols.IndexOf(SelectedProtocol);
                    Protocols.Remove(SelectedProtocol);
                    // Selects the item above the deleted one, or otherwise the new first item, or
                    // null when the list is empty.
                    SelectedProtocol = index > 0 ? Protocols[index - 1] : Protocols.FirstOrDefault();
                    UpdateAllowedProtocolList();
                    MainViewModel.Instance.NotifyConfigChanged();
                },
                    o => SelectedProtocol != null
                    && (!(SelectedProtocol.IsSerial || SelectedProtocol.EthernetProtocol.IsIec61850 ||
                          SelectedProtocol.EthernetProtocol.IsModbusTCPClient)
                        || (SelectedProtocol.IsSerial &&
                        !SelectedProtocol.SerialProtocol.LzgProgramProtocol.IsModbusRTU &&
                        !SelectedProtocol.SerialProtocol.LzgProgramProtocol.IsSPAbus &&
                        !SelectedProtocol.SerialProtocol.LzgProgramProtocol.IsModbusRTUClient &&
                        !SelectedProtocol.SerialProtocol.LzgProgramProtocol.IsIec103Master)));
            }
        }
        public ObservableCollection<ProtocolViewModel> AllowedProtocols { get; set; } = new ObservableCollection<ProtocolViewModel>();
        public ObservableCollection<ProtocolViewModel> Protocols { get; set; } = new ObservableCollection<ProtocolViewModel>();

        public void AddProtocol(ProtocolViewModel protocol)
        {
            if (protocol.IsSerial)
            {
                // The new serial protocol gets the smallest positive index not held by a
                // configured Modbus RTU client. For example, {1,2} gives 3, and {2} gives 1.
                List<int> indList = MainViewModel.T200Static.Config.SerialProtocols.Where(sp=>sp.LzgProgramProtocol.IsModbusRTUClient).Select(sp => sp.ProtocolIndex).ToList();
                protocol.SerialProtocol.ProtocolIndex =
                    Enumerable.Range(1, Int32.MaxValue).FirstOrDefault(i => !indList.Contains(i));
                MainViewModel.T200Static.Config.SerialProtocols.Add(protocol.SerialProtocol);
                Parent.Add(new SerialProtocolParamsViewModel(protocol.SerialProtocol) { Title = protocol.Name });
            }
            else
            {
                // A PTP protocol starts enabled only when a CPU block exists and reports
                // HirshmannExists.
                if (protocol.EthernetProtocol.IsPTP)
				    protocol.EthernetProtocol.Enabled = MainViewModel.T200Static.Config.BlockList.CpuBlock != null && MainViewModel.T200Static.Config.BlockList.CpuBlock.LzgBlock.HirshmannExists;
                MainViewModel.T200Static.Config.EthernetProtocols.Add(protocol.EthernetProtocol);
                Parent.Add(new EthernetProtocolParamsViewModel(protocol.EthernetProtocol) { Title = protocol.Name });
            }
            // The protocol is selected and the allowed list is rebuilt, so a protocol that was
            // just added drops out of the choices unless it may repeat.
            Protocols.Add(protocol);
            SelectedProtocol = protocol;
            UpdateAllowedProtocolList();
            MainViewModel.Instance.NotifyConfigChanged();
        }
    }
}
