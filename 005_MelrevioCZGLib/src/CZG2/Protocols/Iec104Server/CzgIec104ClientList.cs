/*
 * Keeps the list of IEC 104 clients for a configuration and saves and loads it. The list reads its
 * client limit from an additional parameter of the IEC 104 protocol. While subscribed, it reruns
 * the owner's group-signal sync whenever signals, measurements, switches, slow-logic outputs,
 * blocks, electronic keys, protections or chains change. It also clears or seeds itself when an
 * Ethernet protocol is removed or added. The load algorithm rebuilds clients from numbered
 * sections, lets the owner rebuild group signals, then applies stored per-signal flags. The save
 * algorithm writes the same section names, parameter indices and signal keys so a saved list loads
 * back unchanged.
 */
using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    /// <summary>
    /// Element list of IEC 104 clients that keeps the owner's client group signals in step with the
    /// rest of the configuration through event subscriptions.
    /// </summary>
    public class CzgIec104ClientList : CzgElementListComponent2<CzgIec104Client>
    {
        /// <summary>
        /// Client limit used when the protocol has no parameter with index MaxClientParamIndex or
        /// its value does not parse as an int.
        /// </summary>
        private const int DefaultMaxClientCount = 10;

        /// <summary>
        /// Index of the additional IEC 104 protocol parameter that holds the client limit.
        /// </summary>
        private const int MaxClientParamIndex = 28;

        /// <summary>
        /// Static, so every list shares one value, and each constructor run overwrites it with the
        /// limit of the configuration it was built for.
        /// </summary>
        public static int MaxClientsCount { get; private set; }

        /// <summary>
        /// Also the prefix of the saved section names, which are "Iec104Client_1", "Iec104Client_2"
        /// and so on.
        /// </summary>
        public override string ComponentName => "Iec104Client";

        public CzgIec104ClientList(CzgConfig2 owner) : base(owner)
        {
            // Without an IEC 104 protocol, or without a parameter at the limit index, the
            // null-conditional chain yields a null string.
            string maxClientCountString = owner.EthernetProtocols.Iec104?
                .AdditionalParameters.FirstOrDefault(x => x.Index == MaxClientParamIndex)?.Value.ToString();

            int maxClient;
            // int.TryParse returns false for null or text such as "abc", so the limit falls back
            // to 10; a stored value "16" gives 16.
            MaxClientsCount = int.TryParse(maxClientCountString, out maxClient) ? maxClient : DefaultMaxClientCount;
        }

        #region Освобождение ресурсов (ВАЖНО ПРИ УДАЛЕНИИ ПРОТОКОЛОВ ЧЕРЕЗ ИЗМЕНЕНИЕ ПРОЕКТА)

        /// <summary>
        /// Runs when any Ethernet protocol is removed and drops all clients plus the sync
        /// subscriptions, while the protocol add/remove subscriptions stay so a later add can
        /// restore the list.
        /// </summary>
        private void EthernetProtocolsOnEthernetProtocolRemoved(object sender, EventArgs e)
        {
            // Returns only for a CzgEthernetProtocol whose IsIec104 is false; for a null sender or
            // another type the left side is null, null == false is false, and the list is cleared
            // anyway.
            if ((sender as CzgEthernetProtocol)?.IsIec104 == false) return;
            // Clients go first, and sync events are dropped after, so no further sync runs for a
            // list that no longer exists in the project.
            ClearAll();
            UnsubscribeSyncComponents();
        }

        /// <summary>
        /// Same sender test as the removal handler: a null sender or a non-protocol sender also
        /// gets through.
        /// </summary>
        private void EthernetProtocolsOnEthernetProtocolAdded(object sender, EventArgs e)
        {
            if ((sender as CzgEthernetProtocol)?.IsIec104 == false) return;
            // Resubscribes before adding, so the list reacts to signal changes again once it has a
            // client.
            SubscribeSyncComponents();
            // Seeds the list with one client built from defaults; Add then runs the group-signal
            // sync for it.
            Add(new CzgIec104Client(Owner));
        }

        #endregion Освобождение ресурсов (ВАЖНО ПРИ УДАЛЕНИИ ПРОТОКОЛОВ ЧЕРЕЗ ИЗМЕНЕНИЕ ПРОЕКТА)

        /// <summary>
        /// Adds a client and immediately asks the owner to rebuild client group signals, so the new
        /// client's groups are filled before anyone reads them.
        /// </summary>
        public void Add(CzgIec104Client client)
        {
            base.Add(client);
            SyncSignals(null, EventArgs.Empty);
        }

        #region Синхронизация полей и подписка/отписка на события изменения компонентов

        /// <summary>
        /// Has the EventHandler signature so this one method can be attached to every watched
        /// event; does nothing while Owner is null.
        /// </summary>
        private void SyncSignals(object sender, EventArgs e)
        {
            Owner?.SyncIec104ClientGroupSignals();
        }

        #region Подписка/Отписка на события изменения параметров компонентов

        /// <summary>
        /// Each event gets a -= before its +=, which keeps exactly one copy of SyncSignals per
        /// event even when this runs repeatedly, as it does from both SubscribeComponentsHandlers
        /// and the protocol-added handler; removing a handler that is not attached has no effect.
        /// </summary>
        private void SubscribeSyncComponents()
        {
            //Подписка на изменение списка сигналов
            Owner.Matrix.ImosListChanged -= SyncSignals;
            Owner.Matrix.ImosListChanged += SyncSignals;

            //Подписка на изменение параметров сигналов
            Owner.Matrix.DiscreteSignalParamOnChanged -= SyncSignals;
            Owner.Matrix.DiscreteSignalParamOnChanged += SyncSignals;

            //Подписка на изменения в списке измерений
            Owner.CalculatedMeasuringList.CalculatedMeasuringListChanged -= SyncSignals;
            Owner.CalculatedMeasuringList.CalculatedMeasuringListChanged += SyncSignals;

            //Подписка на изменения в списке выключателей
            Owner.SwitchControls.SwitchControlAdded -= SyncSignals;
            Owner.SwitchControls.SwitchControlAdded += SyncSignals;
            Owner.SwitchControls.SwitchControlRemoved -= SyncSignals;
            Owner.SwitchControls.SwitchControlRemoved += SyncSignals;
            Owner.SwitchControls.SwitchControlNameChanged -= SyncSignals;
            Owner.SwitchControls.SwitchControlNameChanged += SyncSignals;
            Owner.SwitchControls.SwitchControlMoved -= SyncSignals;
            Owner.SwitchControls.SwitchControlMoved += SyncSignals;
            Owner.SwitchControls.SwitchControlSubTypeChanged -= SyncSignals;
            Owner.SwitchControls.SwitchControlSubTypeChanged += SyncSignals;

            //Подписка на изменения в списке выходов медленной логики
            Owner.SlowLogicOutputs.OutputListChanged -= SyncSignals;
            Owner.SlowLogicOutputs.OutputListChanged += SyncSignals;

            //Подписка на изменения в списке блоков
            Owner.BlockList.BlockAdded -= SyncSignals;
            Owner.BlockList.BlockAdded += SyncSignals;
            Owner.BlockList.BlockRemoved -= SyncSignals;
            Owner.BlockList.BlockRemoved += SyncSignals;
            Owner.BlockList.BlockNameChanged -= SyncSignals;
            Owner.BlockList.BlockNameChanged += SyncSignals;

            //Подписка на изменения в списке ЭК
            Owner.ElectronicKeysSettings.ElectronicKeyList.ElectronicKeyAddedRangeEvent -= SyncSignals;
            // Only the range-add event of the electronic key list is watched here.
            Owner.ElectronicKeysSettings.ElectronicKeyList.ElectronicKeyAddedRangeEvent += SyncSignals;

            //Подписка на изменения в списке защит
            Owner.ProtectList.ProtectAdded -= SyncSignals;
            Owner.ProtectList.ProtectAdded += SyncSignals;
            Owner.ProtectList.ProtectNameChanged -= SyncSignals;
            Owner.ProtectList.ProtectNameChanged += SyncSignals;
            Owner.ProtectList.ProtectRemoved -= SyncSignals;
            Owner.ProtectList.ProtectRemoved += SyncSignals;

            //Подписка на изменения в списке цепей
            Owner.ChainList.ChainAdded -= SyncSignals;
            Owner.ChainList.ChainAdded += SyncSignals;
            Owner.ChainList.ChainRemoved -= SyncSignals;
            Owner.ChainList.ChainRemoved += SyncSignals;
            Owner.ChainList.ChainGroupMoved -= SyncSignals;
            Owner.ChainList.ChainGroupMoved += SyncSignals;
        }

        /// <summary>
        /// Mirror of SubscribeSyncComponents; an event added there but left out here would keep
        /// calling into a cleared list.
        /// </summary>
        private void UnsubscribeSyncComponents()
        {
            //Подписка на изменение списка сигналов
            Owner.Matrix.ImosListChanged -= SyncSignals;

            //Подписка на изменение параметров сигналов
            Owner.Matrix.DiscreteSignalParamOnChanged -= SyncSignals;

            //Подписка на изменения в списке измерений
            Owner.CalculatedMeasuringList.CalculatedMeasuringListChanged -= SyncSignals;

            //Подписка на изменения в списке выключателей
            Owner.SwitchControls.SwitchControlAdded -= SyncSignals;
            Owner.SwitchControls.SwitchControlRemoved -= SyncSignals;
            Owner.SwitchControls.SwitchControlNameChanged -= SyncSignals;
            Owner.SwitchControls.SwitchControlMoved -= SyncSignals;
            Owner.SwitchControls.SwitchControlSubTypeChanged -= SyncSignals;

            //Подписка на изменения в списке выходов медленной логики
            Owner.SlowLogicOutputs.OutputListChanged -= SyncSignals;

            //Подписка на изменения в списке блоков
            Owner.BlockList.BlockAdded -= SyncSignals;
            Owner.BlockList.BlockRemoved -= SyncSignals;
            Owner.BlockList.BlockNameChanged -= SyncSignals;

            //Подписка на изменения в списке ЭК
            Owner.ElectronicKeysSettings.ElectronicKeyList.ElectronicKeyAddedRangeEvent -= SyncSignals;

            //Подписка на изменения в списке защит
            Owner.ProtectList.ProtectAdded -= SyncSignals;
            Owner.ProtectList.ProtectRemoved -= SyncSignals;
            Owner.ProtectList.ProtectNameChanged -= SyncSignals;

            //Подписка на изменения в списке цепей
            Owner.ChainList.ChainAdded -= SyncSignals;
            Owner.ChainList.ChainRemoved -= SyncSignals;
            Owner.ChainList.ChainGroupMoved -= SyncSignals;
        }

        #endregion Подписка/Отписка на события изменения параметров компонентов

        #region Подписка/Отписка на события изменения списка компонентов, в которых есть необх. параметры

        /// <summary>
        /// Public entry point that watches protocol add/remove and then the signal-source events;
        /// safe to call more than once because of the -= before +=.
        /// </summary>
        public void SubscribeComponentsHandlers()
        {
            //Подписка на изменения в списке протоколов
            Owner.EthernetProtocols.EthernetProtocolAdded -= EthernetProtocolsOnEthernetProtocolAdded;
            Owner.EthernetProtocols.EthernetProtocolAdded += EthernetProtocolsOnEthernetProtocolAdded;
            Owner.EthernetProtocols.EthernetProtocolRemoved -= EthernetProtocolsOnEthernetProtocolRemoved;
            Owner.EthernetProtocols.EthernetProtocolRemoved += EthernetProtocolsOnEthernetProtocolRemoved;

            SubscribeSyncComponents();
        }

        /// <summary>
        /// Detaches the protocol handlers first, then all sync handlers.
        /// </summary>
        public void UnsubscribeComponentsHandlers()
        {
            //Подписка на изменения в списке протоколов
            Owner.EthernetProtocols.EthernetProtocolRemoved -= EthernetProtocolsOnEthernetProtocolRemoved;
            Owner.EthernetProtocols.EthernetProtocolAdded -= EthernetProtocolsOnEthernetProtocolAdded;

            UnsubscribeSyncComponents();
        }

        #endregion Подписка/Отписка на события изменения списка компонентов, в которых есть необх. параметры

        #endregion Синхронизация полей и подписка/отписка на события изменения компонентов
    }

    /// <summary>
    /// Reads the list back from the layout written by CzgIec104ClientListSaveAlgorithm_4_5_1_3, in
    /// two passes: clients and group settings first, signal flags after the owner has rebuilt the
    /// group signals.
    /// </summary>
    class CzgIec104ClientListLoadAlgorithm_4_5_1_3 : CzgComponentLoadAlgorithm2<CzgIec104ClientList>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgIec104ClientList component)
        {
            // Clearing first makes component[i] correspond to section i + 1, which the second pass
            // below depends on.
            component.ClearAll();
            int clientNum = 1;
            // Sections are numbered from 1 and read until the first missing number, so with
            // sections 1, 2 and 4 present only two clients are loaded.
            string sectionName = $"{componentName}_{clientNum}";
            while (czgLoader.SectionExists(sectionName))
            {
                CzgIec104Client client;
                // Creates the client, adds it to the list (which runs a sync) and returns it, so
                // its group settings can be read next.
                LoadClientProperties(czgLoader, sectionName, component, out client);
                LoadSendingProperties(czgLoader, sectionName, client);
                sectionName = $"{componentName}_{++clientNum}";
            }

            // Signal flags are attached to signals found by address, and those signals exist only
            // after this rebuild, which is why they are not read in the loop above.
            component.Owner.SyncIec104ClientGroupSignals(true);

            // Relies on the clients sitting in the list in section order, so client i reads from
            // section "Iec104Client_{i + 1}".
            for (int i = 0; i < component.Count; i++)
                LoadSignalsProperties(czgLoader, $"{componentName}_{i + 1}", component[i]);
        }

        /// <summary>
        /// Despite its name, componentName here receives the client's own section name, such as
        /// "Iec104Client_2".
        /// </summary>
        protected virtual void LoadClientProperties(IETALReader czgLoader, string componentName,
            CzgIec104ClientList component, out CzgIec104Client client)
        {
            CzgConfig2 owner = component.GetOwner<CzgConfig2>();
            // The client cannot be built without its configuration, so loading stops with an
            // exception when the list has no CzgConfig2 owner.
            if (owner == null) throw new ArgumentNullException("config");

            // Each property comes from element "Params" at a fixed index that must match
            // SaveClientPropertiesInfo; the last argument is the value used when the parameter is
            // absent, for example local port 2404 and ASDU address size 2.
            client = new CzgIec104Client(owner)
            {
                Name = czgLoader.ReadElementParameterAsString(componentName, "Params", 0, string.Empty),
                LocalPort = czgLoader.ReadElementParameterAsInt(componentName, "Params", 1, 2404),
                ClientTimeOut = czgLoader.ReadElementParameterAsInt(componentName, "Params", 2, 60),
                ClientAddress = czgLoader.ReadElementParameterAsIpAddress(componentName, "Params", 3,
                    CzgIec104Client.DefaultClientAddress),
                ClientPort = czgLoader.ReadElementParameterAsInt(componentName, "Params", 4, 0),
                AsduAddressSize = czgLoader.ReadElementParameterAsInt(componentName, "Params", 5, 2),
                TransmissionReasonFieldSize = czgLoader.ReadElementParameterAsInt(componentName, "Params", 6, 2),
                ObjectInfoAddressSize = czgLoader.ReadElementParameterAsInt(componentName, "Params", 7, 3),
                MaximumNumberApduWithoutConfirmation = czgLoader.ReadElementParameterAsInt(componentName, "Params", 8, 12),
                SendingAckAfterReceivingApdu = czgLoader.ReadElementParameterAsInt(componentName, "Params", 9, 8),
                Time1 = czgLoader.ReadElementParameterAsInt(componentName, "Params", 10, 15),
                Time2 = czgLoader.ReadElementParameterAsInt(componentName, "Params", 11, 10),
                Time3 = czgLoader.ReadElementParameterAsInt(componentName, "Params", 12, 20),
                IntervalPeriodicSending = czgLoader.ReadElementParameterAsInt(componentName, "Params", 13, 60),
                GeneralAddressAsdu = czgLoader.ReadElementParameterAsInt(componentName, "Params", 14, 1),
                BufferingEvents = czgLoader.ReadElementParameterAsBool(componentName, "Params", 15, true),
                SendOscill = czgLoader.ReadElementParameterAsBool(componentName, "Params", 16, false)
            };

            // Adding here, before the group settings are read, lets the client's groups exist in
            // the list when LoadSendingProperties runs.
            component.Add(client);
        }

        /// <summary>
        /// Reads the transmission modes of every group of the client, from element "group{j}" for
        /// each position j, indices 0 to 19; the stored int is cast to SendRequestType without
        /// range checks, and missing values default to 0 except sporadic transmission, which
        /// defaults to 1.
        /// </summary>
        protected virtual void LoadSendingProperties(IETALReader czgLoader, string componentName,
            CzgIec104Client client)
        {
            for (int j = 0; j < client.Groups.Count; j++)
            {
                // The element name comes from the loop position, while the writer names elements
                // by grp.Index, so the two agree only when each group's Index equals its position.
                string sectionName = $"group{j}";
                client.Groups[j].RequestedTransmission =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 0, 0);
                client.Groups[j].GeneralInterrogation =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 1, 0);
                client.Groups[j].SporadicTransmission =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 2, 1);
                client.Groups[j].PeriodicTransmission =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 3, 0);
                client.Groups[j].InterrogationOfGroup1 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 4, 0);
                client.Groups[j].InterrogationOfGroup2 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 5, 0);
                client.Groups[j].InterrogationOfGroup3 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 6, 0);
                client.Groups[j].InterrogationOfGroup4 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 7, 0);
                client.Groups[j].InterrogationOfGroup5 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 8, 0);
                client.Groups[j].InterrogationOfGroup6 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 9, 0);
                client.Groups[j].InterrogationOfGroup7 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 10, 0);
                client.Groups[j].InterrogationOfGroup8 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 11, 0);
                client.Groups[j].InterrogationOfGroup9 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 12, 0);
                client.Groups[j].InterrogationOfGroup10 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 13, 0);
                client.Groups[j].InterrogationOfGroup11 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 14, 0);
                client.Groups[j].InterrogationOfGroup12 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 15, 0);
                client.Groups[j].InterrogationOfGroup13 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 16, 0);
                client.Groups[j].InterrogationOfGroup14 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 17, 0);
                client.Groups[j].InterrogationOfGroup15 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 18, 0);
                client.Groups[j].InterrogationOfGroup16 =
                    (SendRequestType)czgLoader.ReadElementParameterAsInt(componentName, sectionName, 19, 0);
            }
        }

        /// <summary>
        /// Applies stored flags to signals that already exist in the client's groups, matching each
        /// stored entry by group number and address.
        /// </summary>
        protected virtual void LoadSignalsProperties(IETALReader czgLoader, string componentName,
            CzgIec104Client client)
        {
            int signalNum = 1;
            // Keys are "1", "2", and so on, written with the invariant culture; reading stops at
            // the first missing key.
            while (czgLoader.KeyExists(componentName, signalNum.ToString(CultureInfo.InvariantCulture)))
            {
                CzgIec104ClientSignal signal;
                // A missing group number reads as -1, which falls into the default branch and
                // throws.
                int groupNum = czgLoader.ReadElementParameterAsInt(componentName, signalNum.ToString(), 0, -1);
                int signalAddress = czgLoader.ReadElementParameterAsInt(componentName, signalNum, 1, -1);
                // The stored group number is used directly as an index into Groups; the writer
                // stores (int)grp.GroupType, so this holds while the type values 0 to 3 match the
                // group positions, and any other value aborts the whole load.
                switch (groupNum)
                {
                    case 0:
                        // The first signal with the stored address wins; if two share an address,
                        // only the first one gets the flags.
                        signal = client.Groups[0].Signals.FirstOrDefault(s => s.Address == signalAddress);
                        break;

                    case 1:
                        signal = client.Groups[1].Signals.FirstOrDefault(s => s.Address == signalAddress);
                        break;

                    case 2:
                        signal = client.Groups[2].Signals.FirstOrDefault(s => s.Address == signalAddress);
                        break;

                    case 3:
                        signal = client.Groups[3].Signals.FirstOrDefault(s => s.Address == signalAddress);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("groupType");
                }

                // An entry whose address no longer matches any rebuilt signal is skipped, and
                // signalNum must still advance here, or the loop would test the same key forever.
                if (signal == null)
                {
                    signalNum++;
                    continue;
                }

                // Indices 2 to 21 mirror SaveClientSignalInfo; the defaults apply only to
                // parameters absent from an existing entry.
                signal.RequestedTransmission = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 2, true);
                signal.GeneralInterrogation = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 3, false);
                signal.SporadicTransmission = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 4, false);
                signal.PeriodicTransmission = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 5, false);
                signal.Group1 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 6, false);
                signal.Group2 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 7, false);
                signal.Group3 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 8, false);
                signal.Group4 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 9, false);
                signal.Group5 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 10, false);
                signal.Group6 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 11, false);
                signal.Group7 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 12, false);
                signal.Group8 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 13, false);
                signal.Group9 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 14, false);
                signal.Group10 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 15, false);
                signal.Group11 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 16, false);
                signal.Group12 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 17, false);
                signal.Group13 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 18, false);
                signal.Group14 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 19, false);
                signal.Group15 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 20, false);
                signal.Group16 = czgLoader.ReadElementParameterAsBool(componentName, signalNum, 21, false);
                signalNum++;
            }
        }
    }

    /// <summary>
    /// Writes each client as section "Iec104Client_N" with "Params", "Transmission" and "Signals"
    /// parts, matching the indices the load algorithm reads.
    /// </summary>
    class CzgIec104ClientListSaveAlgorithm_4_5_1_3 : CzgComponentSaveAlgorithm<CzgIec104ClientList>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgIec104ClientList czgComponent)
        {
            int clientNum = 1;
            // Uses the same prefix the loader builds from componentName, so saved sections can be
            // found again.
            var baseSectionName = $"{czgComponent.ComponentName}_";
            foreach (var client in czgComponent)
            {
                // Numbers clients consecutively from 1, which the loader needs because it stops at
                // the first missing section number.
                var sectionName = $"{baseSectionName}{clientNum}";
                SaveClientPropertiesInfo(componentWriter, sectionName, client);
                SaveClientGroupsInfo(componentWriter, sectionName, client.Groups);
                SaveClientSignalInfo(componentWriter, sectionName, client.Groups);
                // Tags the section with the component type after all three parts have been
                // written.
                componentWriter.DocumentWriter.SetComponentType(sectionName, czgComponent.ComponentName);
                clientNum++;
            }
        }

        /// <summary>
        /// Writes the client settings as element "Params" with parameters 0 to 16, in the exact
        /// order LoadClientProperties reads them.
        /// </summary>
        protected virtual void SaveClientPropertiesInfo(IETALSectionWriter componentWriter, string sectionName,
            CzgIec104Client client)
        {
            // Registers the part before opening the section writer for it; each of the three save
            // methods follows this order.
            componentWriter.DocumentWriter.NewComponentPart(sectionName, "Params");
            IETALSectionWriter innerWriter = componentWriter.DocumentWriter.WriteSection(sectionName);
            innerWriter.WriteElement("Params")
                .WriteParameter(0, client.Name)
                .WriteParameter(1, client.LocalPort)
                .WriteParameter(2, client.ClientTimeOut)
                .WriteParameter(3, client.ClientAddress)
                .WriteParameter(4, client.ClientPort)
                .WriteParameter(5, client.AsduAddressSize)
                .WriteParameter(6, client.TransmissionReasonFieldSize)
                .WriteParameter(7, client.ObjectInfoAddressSize)
                .WriteParameter(8, client.MaximumNumberApduWithoutConfirmation)
                .WriteParameter(9, client.SendingAckAfterReceivingApdu)
                .WriteParameter(10, client.Time1)
                .WriteParameter(11, client.Time2)
                .WriteParameter(12, client.Time3)
                .WriteParameter(13, client.IntervalPeriodicSending)
                .WriteParameter(14, client.GeneralAddressAsdu)
                .WriteParameter(15, client.BufferingEvents)
                .WriteParameter(16, client.SendOscill);
        }

        /// <summary>
        /// Writes one element per group with its transmission modes as ints, indices 0 to 19,
        /// matching LoadSendingProperties.
        /// </summary>
        protected virtual void SaveClientGroupsInfo(IETALSectionWriter componentWriter, string sectionName,
            CzgIec104ClientGroupList groups)
        {
            componentWriter.DocumentWriter.NewComponentPart(sectionName, "Transmission");
            IETALSectionWriter innerWriter = componentWriter.DocumentWriter.WriteSection(sectionName);
            foreach (CzgIec104ClientGroup grp in groups)
            {
                // The element name uses grp.Index, such as "group0", and each SendRequestType is
                // stored as its int value.
                innerWriter.WriteElement($"group{grp.Index}")
                    .WriteParameter(0, (int)grp.RequestedTransmission)
                    .WriteParameter(1, (int)grp.GeneralInterrogation)
                    .WriteParameter(2, (int)grp.SporadicTransmission)
                    .WriteParameter(3, (int)grp.PeriodicTransmission)
                    .WriteParameter(4, (int)grp.InterrogationOfGroup1)
                    .WriteParameter(5, (int)grp.InterrogationOfGroup2)
                    .WriteParameter(6, (int)grp.InterrogationOfGroup3)
                    .WriteParameter(7, (int)grp.InterrogationOfGroup4)
                    .WriteParameter(8, (int)grp.InterrogationOfGroup5)
                    .WriteParameter(9, (int)grp.InterrogationOfGroup6)
                    .WriteParameter(10, (int)grp.InterrogationOfGroup7)
                    .WriteParameter(11, (int)grp.InterrogationOfGroup8)
                    .WriteParameter(12, (int)grp.InterrogationOfGroup9)
                    .WriteParameter(13, (int)grp.InterrogationOfGroup10)
                    .WriteParameter(14, (int)grp.InterrogationOfGroup11)
                    .WriteParameter(15, (int)grp.InterrogationOfGroup12)
                    .WriteParameter(16, (int)grp.InterrogationOfGroup13)
                    .WriteParameter(17, (int)grp.InterrogationOfGroup14)
                    .WriteParameter(18, (int)grp.InterrogationOfGroup15)
                    .WriteParameter(19, (int)grp.InterrogationOfGroup16);
            }
        }

        /// <summary>
        /// Writes one element per signal that has at least one flag set, across all groups of the
        /// client.
        /// </summary>
        protected virtual void SaveClientSignalInfo(IETALSectionWriter componentWriter, string sectionName,
            CzgIec104ClientGroupList groups)
        {
            componentWriter.DocumentWriter.NewComponentPart(sectionName, "Signals");
            IETALSectionWriter innerWriter = componentWriter.DocumentWriter.WriteSection(sectionName);
            // One counter spans all groups of the client: with two flagged signals in group 0 and
            // one in group 1, the keys are "1", "2" and "3", and their group numbers are 0, 0 and
            // 1.
            int signalNum = 1;
            foreach (CzgIec104ClientGroup grp in groups)
            {
                // Signals with every flag false are not written; after loading, these keep
                // whatever values the owner's rebuild gives them.
                foreach (CzgIec104ClientSignal signal in grp.Signals.Where(s => s.AnyParamIsTrue))
                {
                    // Parameter 0 is the group type as an int, which the loader uses as the group
                    // index, and parameter 1 is the address used for lookup.
                    innerWriter.WriteElement((signalNum++).ToString(CultureInfo.InvariantCulture))
                        .WriteParameter(0, (int)grp.GroupType)
                        .WriteParameter(1, signal.Address)
                        .WriteParameter(2, signal.RequestedTransmission)
                        .WriteParameter(3, signal.GeneralInterrogation)
                        .WriteParameter(4, signal.SporadicTransmission)
                        .WriteParameter(5, signal.PeriodicTransmission)
                        .WriteParameter(6, signal.Group1)
                        .WriteParameter(7, signal.Group2)
                        .WriteParameter(8, signal.Group3)
                        .WriteParameter(9, signal.Group4)
                        .WriteParameter(10, signal.Group5)
                        .WriteParameter(11, signal.Group6)
                        .WriteParameter(12, signal.Group7)
                        .WriteParameter(13, signal.Group8)
                        .WriteParameter(14, signal.Group9)
                        .WriteParameter(15, signal.Group10)
                        .WriteParameter(16, signal.Group11)
                        .WriteParameter(17, signal.Group12)
                        .WriteParameter(18, signal.Group13)
                        .WriteParameter(19, signal.Group14)
                        .WriteParameter(20, signal.Group15)
                        .WriteParameter(21, signal.Group16);
                }
            }
        }
    }
}
