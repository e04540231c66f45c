/*
 * Builds and refreshes the view model for one network diagnostics protocol. At construction
 * CreateCounters lays out counter view models into Clients as serial port groups, SV stream
 * groups, or a general group plus numbered clients with sub-clients, and each counter carries a
 * word offset into memory block 1 or 2. Update later reads those blocks over the connection and
 * hands the raw data to the groups, while IsReadDataErrorState, HasData and HasErrorText report
 * whether anything can be shown. The layout built by CreateCounters and the block sizes computed
 * in Update use the same Region1/Region2 figures, so the two must change together.
 * GenerateTableHtml renders the visible groups and counters as HTML rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Arm4.Model;
using Cfg.ArmSybenor;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2;
using Cfg.Properties;
using Telerik.Windows.Controls;

namespace Arm4.ViewModel.NetworkDiagnostics
{
    /// <summary>
    /// Протоколы сетевой диагностики
    /// </summary>
    internal class NetworkDiagnosticsProtocol : ViewModelBase
    {
        /// <summary>
        /// Protocol layout: regions, offsets, client counts and the IsSerial/IsSv flags that choose
        /// the branch taken in both CreateCounters and Update.
        /// </summary>
        protected readonly LzgProgramProtocolCounters Counters;

        /// <summary>
        /// Конфигурация
        /// </summary>
        private readonly CzgConfig2 _config;

        /// <summary>
        /// Количество фиксированных счетчиков
        /// </summary>
        private readonly int _fixedCountersCount;

        /// <summary>
        /// Флаг - счетчики фиксированы
        /// </summary>
        private readonly bool _isFixedCountersCount;

        /// <summary>
        /// Список клиентов
        /// </summary>
        public GroupCounterList Clients { get; } = new GroupCounterList();

        /// <summary>
        /// Состояние ошибки чтения данных
        /// </summary>
        protected bool _isReadDataErrorState;

        /// <summary>
        /// Индекс выбора Ethernet
        /// </summary>
        public int NumSelectEthernet { get; set; }

        /// <summary>
        /// Протоколы сетевой дигностики
        /// </summary>
        /// <param name="config">Конфигурация</param>
        /// <param name="counters">Протокол</param>
        public NetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters)
        {
            // Only Counters and _config are set here. The fixed count stays 0 and its flag stays
            // false, so Update sizes block 1 by MaxNumClients and CreateCounters leaves client and
            // serial groups hidden.
            Counters = counters;
            _config = config;
            // CreateCounters is virtual and called from the constructor. A derived override runs
            // before the derived constructor body, as do AfterCreateCounters and ClientName, so it
            // sees only the fields set here.
            CreateCounters();
        }

        /// <summary>
        /// Протоколы сетевой дигностики
        /// </summary>
        /// <param name="config">Конфигурация</param>
        /// <param name="counters">Протокол</param>
        /// <param name="fixedCountersCount">Количество фиксированных счетчиков</param>
        public NetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters, int fixedCountersCount)
        {
            Counters = counters;
            _config = config;
            // Set before CreateCounters because it decides which numbered client groups are
            // visible (the first fixedCountersCount) and whether serial port groups are visible at
            // all.
            _fixedCountersCount = fixedCountersCount;
            // Makes Update size block 1 for fixedCountersCount clients instead of MaxNumClients.
            _isFixedCountersCount = true;
            CreateCounters();
        }

        /// <summary>
        /// Имя
        /// </summary>
        public string Name => Counters.Name;

        /// <summary>
        /// Есть ошибка
        /// </summary>
        public bool HasErrorText => !HasData || IsReadDataErrorState;

        /// <summary>
        /// Есть данные
        /// </summary>
        public virtual bool HasData => IsReadDataErrorState || Clients.Where(cl => cl.IsVisible).SelectMany(cl => cl.Counters).Where(c => c.IsVisible).Any();

        /// <summary>
        /// Нет данных
        /// </summary>
        public virtual string NotDataText => ProtocolEnable ? Resources.NoDataPoint : Resources.ProtocolDisabled;

        /// <summary>
        /// Протокол включен
        /// </summary>
        public bool ProtocolEnable
        {
            get
            {
                // The Ethernet list is searched first. The serial list is used only when no
                // Ethernet entry matches or its Enabled_Param is null.
                var enable = _config.EthernetProtocols.FirstOrDefault(p => p.LzgProgramProtocol == Counters.Protocol)?.Enabled_Param
                            ?? _config.SerialProtocols.FirstOrDefault(p => p.LzgProgramProtocol == Counters.Protocol)?.Enabled_Param;
                // A protocol found in neither list reports disabled, and NotDataText then returns
                // the disabled message.
                if (enable == null) return false;
                // When Value differs from OldValue, the old value is returned, so a differing
                // current value does not change the result; otherwise both are equal.
                return enable.Value != enable.OldValue ? enable.OldValue : enable.Value;
            }
        }

        /// <summary>
        /// Состояние ошибки чтения данных
        /// </summary>
        public virtual bool IsReadDataErrorState
        {
            get { return _isReadDataErrorState; }
            set
            {
                _isReadDataErrorState = value;
                OnPropertyChanged("IsReadDataErrorState");
                // HasErrorText and HasData are computed from this flag, so they are announced with
                // it. While the flag is true, both report true.
                OnPropertyChanged("HasErrorText");
                OnPropertyChanged("HasData");
            }
        }

        /// <summary>
        /// Имя клиента
        /// </summary>
        public virtual string ClientName => Resources.Client;

        /// <summary>
        /// Избавляемся от необходимости вызывать в каждой выполнить AfterCreateCounters
        /// </summary>
        public virtual void AfterCreateCounters()
        {
        }

        /// <summary>
        /// Обновить
        /// </summary>
        /// <param name="connection">Подключение к ретранслятору</param>
        /// <param name="memoryMap">Карта памяти</param>
        public virtual void Update(TermConnection connection, MemoryMap memoryMap)
        {
            // Serial protocols use one block: the whole region 1 block is read and every group
            // picks its counters from it. A missing block or a failed read returns silently,
            // without setting the error state or raising notifications.
            if (Counters.IsSerial)
            {
                var block = memoryMap[Counters.Region1.MemRegion];
                if (block == null || !connection.ReadMemoryIntoBlock(block)) return;
                foreach (var updated in Clients)
                    updated.UpdateValue(block.Data, MemBlockNumber.Block1);
            }
            else
            {
                // Client count used to size block 1: fixedCountersCount when the three-argument
                // constructor was used, otherwise MaxNumClients.
                var counters = _isFixedCountersCount ? _fixedCountersCount : Counters.MaxNumClients;

                #region Чтение Блока1

                // A region number of zero or less means the protocol has no block 1.
                if (Counters.Region1.MemRegion > 0)
                {
                    var block1 = memoryMap[Counters.Region1.MemRegion];
                    if (block1 != null)
                    {
                        // Size in words. Non-SV: ClientOffset + clients × (ClientNumWords +
                        // SubMaxNumClients × SubClientNumWords), e.g. 10 + 2 × (4 + 3 × 2) = 30.
                        // SV takes one stride only, 10 + 4 + 6 = 20, which matches Update
                        // refreshing only the first group from this block.
                        var block1Size = Counters.IsSv
                            ? (Counters.Region1.ClientOffset +
                               (Counters.Region1.ClientNumWords +
                                Counters.SubMaxNumClients * Counters.Region1.SubClientNumWords))
                            : Counters.Region1.ClientOffset +
                              counters * (Counters.Region1.ClientNumWords +
                                          Counters.SubMaxNumClients * Counters.Region1.SubClientNumWords);
                        // Layouts with no per-client part fall back to the region's general word
                        // count.
                        if (block1Size == 0)
                            block1Size = Counters.Region1.GeneralNumWords;

                        // Non-SV first tries a plain sized read. Only if that fails, and always
                        // for SV, it reads at an offset of NumSelectEthernet × (block1Size +
                        // MaxNumClients × Region2.ClientNumWords) words; e.g. interface 1 with 30
                        // + 4 × 5 gives offset 50. If both fail, the error state is set and block
                        // 2, AfterUpdate and the notifications are skipped.
                        if ((Counters.IsSv || !connection.ReadMemoryWithSize(block1, block1Size)) && !connection.ReadMemoryWithOffsetAndSize(block1,
                                NumSelectEthernet * (block1Size + Counters.MaxNumClients * Counters.Region2.ClientNumWords),
                                block1Size))
                        {
                            this.IsReadDataErrorState = true;
                            return;
                        }
                        
                        // In SV mode only the first group, the general one built from block 1
                        // counters, is refreshed here; the others take their values from block 2.
                        foreach (var clientCounter in Counters.IsSv ? Clients.Take(1) : Clients)
                            clientCounter.UpdateValue(block1.Data, MemBlockNumber.Block1);
                    }
                }

                #endregion

                #region Чтение Блока2

                if (Counters.Region2.MemRegion > 0)
                {
                    var block2 = memoryMap[Counters.Region2.MemRegion];
                    if (block2 != null)
                    {
                        // Non-SV block 2 always spans MaxNumClients client slots after
                        // ClientOffset, even when a fixed count is set. SV uses the chosen count,
                        // e.g. 4 × 2 + 6 = 14 words for ClientNumWords 4, 2 clients and
                        // ClientOffset 6.
                        var block12Size = Counters.IsSv ? (Counters.Region2.ClientNumWords * counters + Counters.Region2.ClientOffset):(Counters.Region2.ClientOffset +Counters.Region2.ClientNumWords * Counters.MaxNumClients);
                        // A zero size means block 2 has no content, so nothing is read.
                        if (block12Size > 0)
                        {
                            // Same fallback order as block 1, but the offset is NumSelectEthernet
                            // × block12Size, with no region 1 part.
                            if ((Counters.IsSv || !connection.ReadMemoryWithSize(block2, block12Size)) && !connection.ReadMemoryWithOffsetAndSize(block2,
                                    NumSelectEthernet * block12Size,
                                    block12Size))
                            {
                                this.IsReadDataErrorState = true;
                                return;
                            }

                            // In SV mode the general group is skipped because its counters lie in
                            // block 1.
                            foreach (var clientCounter in Counters.IsSv ? Clients.Skip(1) : Clients)
                                clientCounter.UpdateValue(block2.Data, MemBlockNumber.Block2);
                        }
                    }
                }

                #endregion
            }

            // Reached only when no read failed. Derived classes hook in here before HasErrorText
            // and HasData are announced again.
            AfterUpdate();
            OnPropertyChanged("HasErrorText");
            OnPropertyChanged("HasData");
        }

        /// <summary>
        /// Выполнение после обновления 
        /// </summary>
        public virtual void AfterUpdate()
        {
            
        }

        /// <summary>
        /// Имя клиента по номеру
        /// </summary>
        protected string CreateClientName(int clientNumber)
        {
            // Gives ClientName, a space and the number. The second pass of CreateCounters finds
            // client groups again by exactly this text.
            return $"{ClientName} {clientNumber}";
        }

        /// <summary>
        /// Создание счетчиков
        /// </summary>
        protected virtual void CreateCounters()
        {
            // Serial: one group per serial port whose configured protocol matches this one.
            if (Counters.IsSerial)
            {
                // Counts every serial port, matching or not, so each port keeps its own slot of
                // OneInterfaceNumWords words; e.g. the third port with 20 words per interface
                // starts at word 40.
                var portIdx = 0;
                foreach (var port in _config.SerialPorts)
                {
                    var protIdx = _config.InterfaceList[port.PortIndex].SerialProtocolIndex;
                    // Protocol indexes are 1-based; 0 means the port has no serial protocol.
                    var protocol = protIdx > 0 ? _config.SerialProtocols[protIdx - 1] : null;
                    if ((protocol != null) && (Counters.Protocol == protocol.LzgProgramProtocol))
                    {
                        // The port label is upper-cased, and the 1-based port index is appended
                        // only for ports of Type 0.
                        var groupName = port.PortTypeLabel.ToUpper(System.Globalization.CultureInfo.CurrentCulture) +
                                          (port.Type==0 ? (port.PortIndex+1).ToString(): string.Empty);
                        var group = new GroupCounter(groupName);
                        var offset = portIdx * Counters.Region1.OneInterfaceNumWords;
                        foreach (var cnt in Counters.Region1.Counters)
                        {
                            // InterfaceMask is indexed by the port's PortIndex, not by portIdx,
                            // and drops counters not defined for that port.
                            if (!cnt.InterfaceMask[port.PortIndex])
                                continue;
                            var thisOffset = offset + cnt.Offset;
                            group.Counters.Add(new ProtocolCounterViewModel(cnt, groupName, thisOffset, MemBlockNumber.Block1));
                        }
                        // Serial groups are visible only when a positive fixed count was given;
                        // its value is not otherwise used here.
                        group.IsVisible = _fixedCountersCount > 0;
                        Clients.Add(group);
                    }
                    portIdx++;
                }
            }
            else if (Counters.IsSv)
            {
                // SV: region 1 counters, except those with AdditionalDiagnostics 2, seed the list.
                // Per-ASDU counters are appended, then everything is grouped by NumThread.
                var region1 = Counters.Region1.Counters.OfType<LzgSvProtocolCounter>().Where(counter => counter.AdditionalDiagnostics != 2).ToList();
                var svAddress = Counters.Region2.Counters.OfType<LzgSvProtocolCounter>().ToArray();
                // Flat list of all ASDUs across sensor blocks. Position + 1 becomes NumThread, so
                // the first ASDU overall is thread 1, and index i-1 later names group i.
                var svBlocks = _config.BlockList.SVSensorBlocks.SelectMany(svb => svb.ASDUs).ToList();
                var svBlocksSignalState =
                        _config.LZGConfig.SmvBlocksSignalStates;
                foreach (var svb in _config.BlockList.SVSensorBlocks)
                {
                    // The running offset restarts at Region2.ClientOffset for each sensor block
                    // but keeps growing across the ASDUs of that block.
                    var svOffset = Counters.Region2.ClientOffset;
                    foreach (var svbAsdu in svb.ASDUs)
                    {
                        var signalNumber = 0;
                        foreach (var svAddr in svAddress)
                        {
                            // Skipped counters still occupy Type.Size words, so the offset
                            // advances for them too.
                            if (svAddr.AdditionalDiagnostics == 2)
                            {
                                svOffset += (svAddr.Type.Size);
                                continue;
                            }

                            // AdditionalParseDataInfo 1 expands into one counter per
                            // basic-diagnostic signal state, all at the same offset and named
                            // "counter : state". AvailabilityInCzg comes from the sensor output at
                            // signalNumber and is false past the end of SensorOutputs;
                            // signalNumber counts only these expanding counters.
                            if (svAddr is LzgSvProtocolCounter { AdditionalParseDataInfo: 1 })
                            {
                                foreach (var x in svBlocksSignalState.Where(smv => smv.IsBasicDiagnostic))
                                {
                                    var newSvAddr = new LzgChanelSvProtocolCounter
                                    {
                                        LzgSmvBlocksSignalState = x,
                                        AdditionalParseDataInfo = svAddr.AdditionalParseDataInfo,
                                        NumThread = svBlocks.IndexOf(svbAsdu) + 1,
                                        AdditionalDiagnostics = svAddr.AdditionalDiagnostics,
                                        Type = svAddr.Type,
                                        Offset = svOffset,
                                        AvailabilityInCzg = signalNumber < svbAsdu.SensorOutputs.Count && svbAsdu.SensorOutputs[signalNumber].CheckEnableSignal()

                                    };
                                    newSvAddr.Name += svAddr.Name + " : " + x.Name;
                                    region1.Add(newSvAddr);
                                }
                                signalNumber++;
                                svOffset += (svAddr.Type.Size);
                                continue;
                            }

                            // AdditionalParseDataInfo 2 counters are added only when
                            // AdditionalDiagnostics is 1, but they always advance the offset.
                            if (svAddr is LzgSvProtocolCounter { AdditionalParseDataInfo: 2 })
                            {
                                if (svAddr.AdditionalDiagnostics == 1)
                                {
                                    var newSvAddr = new LzgSvProtocolCounter()
                                    {
                                        Name = svAddr.Name,
                                        Type = svAddr.Type,
                                        NumThread = svBlocks.IndexOf(svbAsdu) + 1,
                                        Offset = svOffset,
                                        AdditionalParseDataInfo = 2
                                    };
                                    region1.Add(newSvAddr);
                                }

                                svOffset += (svAddr.Type.Size);
                                continue;
                            }

                            // Any other counter is copied with this ASDU's thread number and the
                            // current offset.
                            var lzgSvProtocolCounterBase = new LzgSvProtocolCounter
                            {
                                AdditionalParseDataInfo = svAddr.AdditionalParseDataInfo,
                                AdditionalDiagnostics = svAddr.AdditionalDiagnostics,
                                Name = svAddr.Name,
                                Type = svAddr.Type,
                                NumThread = svBlocks.IndexOf(svbAsdu) + 1,
                                Offset = svOffset

                            };
                            region1.Add(lzgSvProtocolCounterBase);

                            svOffset += svAddr.Type.Size;
                        }
                    }
                }
                // GroupBy keeps the order in which each NumThread first appears. The first group
                // is therefore keyed by the first counter in the list, which comes from region 1
                // when any remain after filtering.
                var sortedCountersBySvb = region1.GroupBy(x => x.NumThread).ToArray();
                // Fewer groups than MaxNumClients puts the view into the read error state already
                // at construction.
                if (sortedCountersBySvb.Length < Counters.MaxNumClients)
                    IsReadDataErrorState = true;


                // The first group becomes the general group, read from block 1, always available
                // and with no signal states.
                var generalCounterGroup = new GroupCounter(Resources.General);
                foreach (var counter in sortedCountersBySvb[0])
                {
                    generalCounterGroup.Counters.Add(new CpSvProtocolCounterViewModel(counter, Resources.General, counter.Offset, MemBlockNumber.Block1, 0, true, null));
                }
                if (generalCounterGroup.Counters.Any())
                    Clients.Add(generalCounterGroup);
                for (var i = 1; i < sortedCountersBySvb.Length; i++)
                {
                    // Group i is labelled with ASDU i-1 of the flat list.
                    var group = new GroupCounter(svBlocks[i-1].NameOfAsdu);
                    foreach (var counter in sortedCountersBySvb[i])
                    {
                        // Expanded signal-state counters carry their availability and the signal
                        // state list; plain counters are always available.
                        if(counter is LzgChanelSvProtocolCounter lzgCounter)
                            group.Counters.Add(new CpSvProtocolCounterViewModel(lzgCounter, svBlocks[i-1].NameOfAsdu, counter.Offset, MemBlockNumber.Block2, 0, lzgCounter.AvailabilityInCzg, svBlocksSignalState));
                        else
                            group.Counters.Add(new CpSvProtocolCounterViewModel(counter, svBlocks[i-1].NameOfAsdu, counter.Offset, MemBlockNumber.Block2, 0, true, null));
                    }
                    // Empty groups are left out of Clients.
                    if (group.Counters.Any())
                        Clients.Add(group);
                }
            }
            else
            {
                // General layout: a General group holds every region 1 and region 2 counter at its
                // own offset, followed by one group per client.
                var generalCounterGroup = new GroupCounter(Resources.General);
                foreach (var counter in Counters.Region1.Counters)
                    generalCounterGroup.Counters.Add(new ProtocolCounterViewModel(counter, Resources.General, counter.Offset, MemBlockNumber.Block1));
                foreach (var counter in Counters.Region2.Counters)
                    generalCounterGroup.Counters.Add(new ProtocolCounterViewModel(counter, Resources.General, counter.Offset, MemBlockNumber.Block2));
                if (generalCounterGroup.Counters.Any())
                    Clients.Add(generalCounterGroup);

                // Words per client in block 1: its own counters plus all sub-client slots. With
                // ClientOffset 10, ClientNumWords 4, SubMaxNumClients 3 and SubClientNumWords 2,
                // the stride is 10, client 2 starts at word 20 and its sub-client 2 at 20 + 4 + 2
                // = 26.
                var block1ClientOffset = Counters.Region1.ClientNumWords + Counters.SubMaxNumClients * Counters.Region1.SubClientNumWords;
                for (var i = 0; i < Counters.MaxNumClients; i++)
                {
                    var clientGroup = new GroupCounter(CreateClientName(i + 1));

                    var clientOffset = Counters.Region1.ClientOffset + i * block1ClientOffset;
                    foreach (var cnt in Counters.Region1.ClientCounters)
                    {
                        clientGroup.Counters.Add(new ProtocolCounterViewModel(cnt, CreateClientName(i + 1),
                            clientOffset + cnt.Offset, MemBlockNumber.Block1, i));
                    }

                    for (var k = 0; k < Counters.SubMaxNumClients; k++)
                    {
                        // Sub-groups reuse the client name format but live in SubGroups, so the
                        // name lookup below sees only top-level groups.
                        var subGroup = new GroupCounter(CreateClientName(k + 1));
                        var subClientOffset = clientOffset + Counters.Region1.ClientNumWords + k * Counters.Region1.SubClientNumWords;
                        foreach (var cnt in Counters.Region1.SubClientCounters)
                        {
                            subGroup.Counters.Add(new ProtocolCounterViewModel(cnt, CreateClientName(k + 1),
                                subClientOffset + cnt.Offset, MemBlockNumber.Block1, k));
                        }
                        clientGroup.SubGroups.Add(subGroup);
                    }
                    // Only the first fixedCountersCount clients are visible; with the two-argument
                    // constructor none are.
                    clientGroup.IsVisible = i < _fixedCountersCount;
                    Clients.Add(clientGroup);
                }

                // The second pass adds block 2 counters to the same client groups, found by name.
                // Client i's slot starts at Region2.ClientOffset + i × Region2.ClientNumWords.
                for (var i = 0; i < Counters.MaxNumClients; i++)
                {
                    // First throws when no group has the name, so each client created above must
                    // keep the CreateClientName format.
                    var clientGroup = Clients.First(cl => cl.Name.Equals(CreateClientName(i + 1)));
                    foreach (var cnt in Counters.Region2.ClientCounters)
                    {
                        clientGroup.Counters.Add(new ProtocolCounterViewModel(cnt, CreateClientName(i + 1),
                            Counters.Region2.ClientOffset + i * Counters.Region2.ClientNumWords + cnt.Offset, MemBlockNumber.Block2, i));
                    }
                }
            }
            // Runs after every branch, so derived classes can adjust Clients once they exist.
            AfterCreateCounters();
        }
        
        /// <summary>
        /// Сгенерировать таблицу в Html-формате
        /// </summary>
        public string GenerateTableHtml()
        {
            // Checks only the counters' visibility, not their group's. When none is visible, the
            // no-data resource is returned in place of HTML.
            var hasVisibleData = Clients.SelectMany(cl => cl.Counters.Where(c => c.IsVisible)).Any();
            if (!hasVisibleData) return Resources.NoDataPoint;
            var sb = new StringBuilder(1000);
            CreateTableOfClientCounterList(sb, Clients);
            return sb.ToString();
        }

        private static void CreateTableOfClientCounterList(StringBuilder sb, List<GroupCounter> clients)
        {
            // The resource text is written first, and this method closes the table with its own
            // tag at the end.
            sb.AppendLine(Resources.CommunicationDiagnosticsTable);
            // Each visible group gives a name row, then one row per visible counter with name and
            // value in the second and third cells.
            foreach (var cl in clients.Where(c => c.IsVisible))
            {
                sb.AppendLine($"<tr><td>{cl.Name}</td><td></td><td></td></tr>");
                foreach (var cnt in cl.Counters.Where(c => c.IsVisible))
                    sb.AppendLine($"<tr><td></td><td>{cnt.Name}</td><td>{cnt.Value}</td></tr>");
                var subGroups = cl.SubGroups.Where(s => s.IsVisible).ToList();
                // Visible sub-groups are rendered by recursion as a nested table inside a
                // two-column cell, so nesting follows SubGroups.
                if (subGroups.Any())
                {
                    sb.AppendLine($"<tr><td></td><td colspan='2' style='padding:10px;'>");
                    CreateTableOfClientCounterList(sb, subGroups);
                    sb.AppendLine($"</td></tr>");
                }
            }
            sb.AppendLine("</table>");
        }
    }
}
