/*
 * Turns the device configuration into a list of per-protocol diagnostics view models and polls
 * only the one the user selects. OnUpdate keeps counter sets that a configured Ethernet or serial
 * protocol references, filters and orders them, builds a subclass for each and selects the first.
 * When a CpSv protocol is present, an interface picker is shown, and the chosen interface's
 * position among SMV input interfaces is written into that protocol. OnUpdate must assign _config
 * before that position is computed.
 */
using Arm4.Model;
using Arm4.View;
using Arm4.ViewModel.NetworkDiagnostics.Protocols;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace Arm4.ViewModel.NetworkDiagnostics
{
    internal class NetworkDiagnosticsViewModel : PageViewModel
    {
        /// <summary>
        /// Assigned at the start of OnUpdate; SelectEthernet reads its InterfaceList whenever a
        /// CpSv protocol and an interface are both selected.
        /// </summary>
        private CzgConfig2 _config;
        private NetworkDiagnosticsProtocol _selectedProtocol;
        private EthernetTypesInterfaceModel _selectedEthernetTypes;
        private Visibility _visibilityEthernetTypes;



        /// <summary> Перечень отображаемых протоколов
        public List<NetworkDiagnosticsProtocol> Protocols { get; private set; }

        /// <summary> Выбранный протокол
        public NetworkDiagnosticsProtocol SelectedProtocol
        {
            get { return _selectedProtocol; }
            set
            {
                // A null value keeps the current selection and raises no notification, so an empty
                // protocol list from OnUpdate leaves the earlier selection in place.
                if (value == null) return;
                _selectedProtocol = value;
                // Clearing the error flag lets OnUpdateTimer poll this protocol again, since
                // polling stops while the flag is set.
                _selectedProtocol.IsReadDataErrorState = false;
                SelectEthernet(_selectedProtocol);
                OnPropertyChanged(nameof(SelectedProtocol));
            }
        }


        public List<EthernetTypesInterfaceModel> EthernetTypes { get; set; }


        /// <summary> Тип Ethernet интерфейса
        public EthernetTypesInterfaceModel SelectedEthernetTypes
        {
            get
            {
                return _selectedEthernetTypes;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                _selectedEthernetTypes = value;

                // Re-applied to the current protocol so its NumSelectEthernet follows the new
                // interface.
                SelectEthernet(_selectedProtocol);

                OnPropertyChanged(nameof(SelectedEthernetTypes));
            }
        }


        /// <summary>
        /// IndexOf gives the interface's position among InterfaceList entries with IsSmvInputBlock,
        /// or -1 if it is absent. For example, interfaces A (SMV), B and C (SMV) with C chosen give
        /// [A, C] and index 1. Any other protocol type hides the picker.
        /// </summary>
        private void SelectEthernet(NetworkDiagnosticsProtocol diagnosticsProtocol)
        {
            if (diagnosticsProtocol is CpSvNetworkDiagnosticsProtocol)
            {
                if (_selectedEthernetTypes != null)
                    diagnosticsProtocol.NumSelectEthernet = _config.InterfaceList.Where(x => x.IsSmvInputBlock).ToList().IndexOf(_selectedEthernetTypes.CZGInterface);
                VisibilityEthernetTypes = Visibility.Visible;
            }
            else
            {
                VisibilityEthernetTypes = Visibility.Collapsed;
            }
        }


        public Visibility VisibilityEthernetTypes
        {
            get { return _visibilityEthernetTypes; }
            set
            {
                if (value == _visibilityEthernetTypes) return;
                _visibilityEthernetTypes = value;
                OnPropertyChanged(nameof(VisibilityEthernetTypes));
            }
        }


        public NetworkDiagnosticsViewModel()
        {
            // Inverts IsCollapsed on each client group separately, so groups in mixed states stay
            // mixed.
            CollapsedGroupCounter = new DelegateCommand(_ =>
            {
                SelectedProtocol.Clients.ForEach(x => x.IsCollapsed = !x.IsCollapsed);
            });
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            _config = config;
            // Ethernet protocols contribute Counters1, Counters2 and CountersList, while serial
            // ones contribute only Counters1 and Counters2.
            var progProt = config.EthernetProtocols.Select(prot => prot.LzgProgramProtocol.Counters1)
                .Concat(config.EthernetProtocols.Select(prot => prot.LzgProgramProtocol.Counters2))
                .Concat(config.EthernetProtocols.SelectMany(prot => prot.LzgProgramProtocol.CountersList))
                .Concat(config.SerialProtocols.Select(prot => prot.LzgProgramProtocol.Counters1))
                .Concat(config.SerialProtocols.Select(prot => prot.LzgProgramProtocol.Counters2))
                .ToList();

            // Keeps non-null program counters found in progProt and drops duplicates by Name. It
            // puts serial ones first and sorts each part by Name descending, so "SNTP" comes
            // before "GOOSE_IN". It then applies CheckAddProtocol and maps lazily to view models.
            var allProtocols = config.LZGConfig.ProgramProtocols.Select(p => p.Counters1)
                .Concat(config.LZGConfig.ProgramProtocols.Select(p => p.Counters2))
                .Concat(config.LZGConfig.ProgramProtocols.SelectMany(p => p.CountersList))
                .Where(p => p != null && progProt.Contains(p))
                .DistinctByField(p => p.Name)
                .OrderByDescending(p => p.IsSerial)
                .ThenByDescending(p => p.Name)
                .Where(p => CheckAddProtocol(config, p))
                .Select(p => CreateProtocolViewModel(config, p, this));
            // ToList builds the view models once, so each OnUpdate replaces every protocol
            // instance.
            Protocols = allProtocols.ToList();

            OnPropertyChanged(nameof(Protocols));
            var first = Protocols.FirstOrDefault();
            // Assigned through the setter so the error flag is cleared and picker visibility is
            // set for the first protocol.
            SelectedProtocol = first;

            // The picker list is refreshed only when a CpSv protocol exists; otherwise
            // EthernetTypes keeps its previous content.
            if (Protocols.Any(x=>x is CpSvNetworkDiagnosticsProtocol))
            {
                var ethernets = config.BlockList.SVSensorBlocks.Select(x => new EthernetTypesInterfaceModel(x.EhtInterface, x.Name)).ToList();
                // With no SV sensor blocks the update throws after Protocols has already been
                // published.
                if (ethernets.IsEmpty()) throw new ArgumentOutOfRangeException(nameof(ethernets));

                EthernetTypes = ethernets;
                OnPropertyChanged(nameof(EthernetTypes));
                SelectedEthernetTypes = ethernets.FirstOrDefault();

            }

        }



        /// <summary>
        /// Protocols other than the selected one are not read at all.
        /// </summary>
        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            if (SelectedProtocol != null && SelectedProtocol.ProtocolEnable && !SelectedProtocol.IsReadDataErrorState)
                SelectedProtocol.Update(connection, memoryMap);
        }

        private static bool CheckAddProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters)
        {
            // The three serial-only sections are kept only if some enabled interface is serial and
            // has Enable set; every other section is kept.
            if (counters.SectionName == @"TransPort_Counters" || counters.SectionName == @"ModbusRTU_Counters" ||
                counters.SectionName == @"60870-5-103_Counters")
            {
                return config.InterfaceList.EnabledInterfaces.Where(i => i.IsSerial).Any(i => i.Enable);
            }

            return true;
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins: exact section names, then Name
        /// substrings, then the exact name "61850 GOOSE", then section and protocol checks, then
        /// the base type. A Name containing "61850 SV" therefore yields Sv61850 even when the CpSv
        /// condition holds.
        /// </summary>
        private static NetworkDiagnosticsProtocol CreateProtocolViewModel(CzgConfig2 config, LzgProgramProtocolCounters counters,NetworkDiagnosticsViewModel net)
        {
            switch (counters.SectionName)
            {
                case "SNTP_Counters":
                    return new SntpNetworkDiagnosticsProtocol(config, counters);
                case "ModbusTCP_Counters":
                    return new ModbusTcpNetworkDiagnosticsProtocol(config, counters);
                case "61850_MMS_Counters":
                    return new Mms61850NetworkDiagnosticsProtocol(config, counters);  
                case "61850_RCB_Counters":
                    return new Rcb61850NetworkDiagnosticsProtocol(config, counters);
                case "61850_Client_Counters": 
                    return new Client61850NetworkDiagnosticsProtocol(config, counters);
            }

            if (counters.Name.Contains("GOOSE_OUT"))
                return new GooseOutNetworkDiagnosticsProtocol(config, counters);
            if (counters.Name.Contains("GOOSE_IN"))
                return new GooseInNetworkDiagnosticsProtocol(config, counters);
            if (counters.Name.Contains("61850 SV"))
                return new Sv61850NetworkDiagnosticsProtocol(config, counters);

            switch (counters.Name)
            {
                case "61850 GOOSE":
                    return new Goose61850DiagnoscticsProtocol(config, counters);
                default:
                    {
                        // Если мы сканируем счетчики, то записывается последовательность IEC104Client_Counters0,IEC104Client_Counters1...
                        if (counters.SectionName.Contains(@"IEC104Client_Counters"))
                            return new Iec104ClientNetworkDiagnosticsProtocol(config, counters);
                        // Falls through to the checks below.
                        break;
                    }

            }

            // Contains, not equality, so any section name containing this text matches.
            if (counters.SectionName.Contains(@"ModbusRTU_Counters"))
                return new ModbusRtuClientNetworkDiagnosticsProtocol(config, counters);
            if (counters.Protocol.IsIec104)
            {
                return new Iec104ServerNetworkDiagnosticProtocol(config, counters);
            }

            if (config.IsCpSvVersion() && counters.IsSv)
            {
                return new CpSvNetworkDiagnosticsProtocol(config, counters);
            }
            return new NetworkDiagnosticsProtocol(config, counters);
        }
        public DelegateCommand CollapsedGroupCounter { get; }

    }
}
