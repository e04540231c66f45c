/*
 * Lists the candidate sources for switch signals and settlement-cycle inputs, taking them from the
 * matrix IMOS list, incoming GOOSE entries, MMS, Modbus, IEC 104 client signals and channels. It
 * also checks protection library major versions, rebuilds frequency groups from protection input
 * rules, writes IEC 61850 object counts into the protocol's additional parameters, and marks which
 * electronic keys the device data model uses. The helpers work on shared configuration collections
 * such as ProtectList, ChainList and Iec61850Settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.Common;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Класс, описывающий конфигурацию ЦЗГ (класс для второй версии формата конфигурации).
    /// </summary>
    public partial class CzgConfig2 : CzgConfigBase
    {                
        /// <summary>
        /// Получает данные по источнику сигнала переключения.
        /// </summary>
        /// <param name="type">Источник сигнала переключения.</param>
        public List<KeyValuePair<object, string>> GetDsBySourceType(SwitchSignalSourceType type)
        {
            // The list always begins with a null entry labelled "none", so callers get at least
            // one item even when nothing else is found.
            var list = new List<KeyValuePair<object, string>>
            {
                new KeyValuePair<object, string>(null, "none")
            };

            // If Matrix or its ImosList is null, only the "none" entry comes back, even for the
            // GOOSE and virtual input cases, which do not read imos.
            var imos = Matrix?.ImosList;
            if (imos == null) return list;

            switch (type)
            {
                // Items flagged IsCPSignal are excluded. Labels read "GroupNumber: Name", for
                // example group 3 named "Q1" gives "3: Q1".
                case SwitchSignalSourceType.Imos:
                    list.AddRange(imos
                        .Where(x => !x.IsCPSignal)
                        .Select(x => new KeyValuePair<object, string>(x,
                            $"{x.GroupNumber}: {x.Name}")));
                    return list;
                // Items whose DiscreteSignal is null fail the comparison through ?. and are
                // dropped.
                case SwitchSignalSourceType.Sl_Bool:
                    list.AddRange(imos
                        .Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SL_Out_Bool)
                        .Select(x => new KeyValuePair<object, string>(x, $"{x.GroupNumber}: {x.Name}")));
                    return list;
                case SwitchSignalSourceType.Sl_Dp:
                    list.AddRange(imos
                        .Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SL_Out_DP)
                        .Select(x => new KeyValuePair<object, string>(x, $"{x.GroupNumber}: {x.Name}")));
                    return list;
                // Entries are added only when the IEC 61850 protocol exists. The bool and sps
                // entries of every incoming packet count as single-point sources. Index is
                // zero-based, so owner "G1", index 0, title "Pos" is shown as "G1.1:Pos".
                case SwitchSignalSourceType.InGoose_Bool:
                    if (EthernetProtocols.Iec61850 != null)
                        list.AddRange(Iec61850Settings.InGooseSettings.PacketSettings
                            .SelectMany(a => a.DataEntries.Where(e =>
                                e.DataType == InGoosePacketDataEntryType.@bool ||
                                e.DataType == InGoosePacketDataEntryType.sps))
                            .Select(x => new KeyValuePair<object, string>(x,
                                $"{x.Owner.Title}.{x.Index + 1}:{x.Title}")));
                    return list;
                // The dps and bitstring2 entries count as double-point GOOSE sources.
                case SwitchSignalSourceType.InGoose_Dp:
                    if (EthernetProtocols.Iec61850 != null)
                        list.AddRange(Iec61850Settings.InGooseSettings.PacketSettings
                            .SelectMany(a => a.DataEntries.Where(e =>
                                e.DataType == InGoosePacketDataEntryType.dps ||
                                e.DataType == InGoosePacketDataEntryType.bitstring2))
                            .Select(x => new KeyValuePair<object, string>(x,
                                $"{x.Owner.Title}.{x.Index + 1}:{x.Title}")));
                    return list;
                case SwitchSignalSourceType.VirtualInput:
                    // Circuits are offered only from virtual input blocks in impulse mode. The
                    // shown index is Index + 1.
                    var vInputBlock = BlockList.OfType<CzgVirtualInputsBlock>().Where(x => x.IsImpulseMode).ToList();
                    var recepts = vInputBlock.SelectMany(x => x.Circuits);
                    list.AddRange(recepts.Select(x =>
                    new KeyValuePair<object, string>(x,
                        $"{(x.Index + 1)}: {x.Owner.Name}:{x.Name}")));
                    return list;
            }
            // Enum values without a case return just the "none" entry.
            return list;
        }

        /// <summary>
        /// Получает входные данные для цикла квитирования по типу сигнала.
        /// </summary>
        /// <param name="signalClass">Класс сигнала.</param>
        /// <param name="telealarmType">Тип телесигнализации.</param>
        public List<ISettlementCycleSignalInput> GetSettlementInputSignalSource(CycleSignalClass signalClass,
            TelealarmType telealarmType)
        {
            // Every class other than Signalization is treated as analog.
            var typeSignal = signalClass == CycleSignalClass.Signalization ? TypeSignal.Discrete : TypeSignal.Analog;

            switch (telealarmType)
            {
                case TelealarmType.BlockDiscreteInputs:
                    // This case ignores typeSignal. It keeps IMOS items driven by a direct
                    // recept-circuit discrete signal, and OfType then drops any that do not
                    // implement the input interface.
                    return Matrix.ImosList.Where(x => x.DiscreteSignal is CzgReceptCircuitDirectDiscreteSignal)
                        .OfType<ISettlementCycleSignalInput>()
                        .ToList();
                case TelealarmType.GOOSE:
                    return Iec61850Settings.InGooseSettings.PacketSettings
                        .SelectMany(x => x.DataEntries.Where(de => de.SettlementCycleTypeSignal == typeSignal))
                        .OfType<ISettlementCycleSignalInput>()
                        .ToList();
                case TelealarmType.MMS:
                    // Each used FCDA of the matching type is wrapped in MMSFcdaWrapper. Without
                    // settings or a client, break falls through to an empty list.
                    if (MmsClientSettings?.MMSClient != null)
                        return MmsClientSettings.MMSClient
                            .GetUsedMMSFcda()
                            .Where(x => x.TypeSignal == typeSignal)
                            .Select(x => new MMSFcdaWrapper(x))
                            .OfType<ISettlementCycleSignalInput>()
                            .ToList();
                    break;
                case TelealarmType.Modbus:
                    // Flattens clients, then data sets, then requests, then data items, before
                    // filtering by type.
                    return ModBusClients.SelectMany(mc => mc.DataSetList)
                        .SelectMany(ds => ds.Requests)
                        .SelectMany(req => req.DataList)
                        .Where(x => x.SettlementCycleTypeSignal == typeSignal)
                        .OfType<ISettlementCycleSignalInput>()
                        .ToList();
                case TelealarmType.mAInput:
                    // Returns every chain that implements the input interface, whatever typeSignal
                    // is.
                    return ChainList.OfType<ISettlementCycleSignalInput>()
                        .ToList();
                case TelealarmType.Iek104Client:
                    // The cast happens before the filter, so the type check runs on the interface
                    // property.
                    return CzgIec104ClientSettings
                        .SelectMany(x => x.SignalsItems)
                        .OfType<ISettlementCycleSignalInput>()
                        .Where(x => x.SettlementCycleTypeSignal == typeSignal)
                        .ToList();
            }
            // Reached for MMS without a client and for telealarm types not handled above.
            return new List<ISettlementCycleSignalInput>();
        }

        /// <summary>
        /// Проверяет актуальность версии библиотек защит.
        /// </summary>
        public bool CheckProtectsVersions(out CzgProtect2[] invalidProtects)
        {
            // Only the major version is compared: 2.3 against 2.5 passes, while 2.x against 3.x
            // marks the protection invalid.
            invalidProtects = ProtectList.Where(p => p.Version.Major != p.LzgProtect.Version.Major).ToArray();
            // When the configuration does not support protection versions, the result is true even
            // if invalidProtects is not empty.
            return !CzgConfigExtension.SupportProtectVersions(this) || !invalidProtects.Any();
        }

        /// <summary>
        /// Subscribes the slow logic outputs to their handlers after creation.
        /// </summary>
        private void AfterCreate()
        {
            SlowLogicOutputs.SubscribeHandlers();
        }

        /// <summary>
        /// Groups are rebuilt from scratch, so every chain group is detached and the group list
        /// cleared before any assignment.
        /// </summary>
        private void GenerateAndAssignFrequencyGroups()
        {
            // Обнуление групп каналов
            foreach (var chainGroup in ChainList.ChainGroups)
                chainGroup.FrequencyGroup = null;

            FrequecyGroupList.Clear();
            foreach (var prot in ProtectList)
            {
                // Each protection gets at most one group. It is created lazily on its first input
                // with a rule other than "0" that is bound to a chain, so a protection without
                // such inputs adds no group.
                CzgChainFrequencyGroup2 currentFGroup = null;
                foreach (var inp in prot.Inputs)
                {
                    // Inputs whose rule is "0" are skipped.
                    if (inp.Rule != "0")
                    {
                        var chain = inp.Binding as CzgChain2;
                        if (chain == null)
                            continue;

                        if (currentFGroup == null)
                        {
                            currentFGroup = FrequecyGroupList.Add();
                            // The name is the group's 1-based position, so the third group created
                            // is named "3".
                            currentFGroup.Name = (FrequecyGroupList.IndexOf(currentFGroup) + 1).ToString();
                        }

                        // A chain bound by several protections ends up in the group of the last
                        // one processed.
                        chain.FrequencyGroup = currentFGroup;

                        var realChain = chain as CzgRealChain2;
                        // Only rule "1" inputs bound to a real chain become base channels of the
                        // group.
                        if (inp.Rule == "1" && realChain != null)
                        {
                            currentFGroup.AddBaseChannel(realChain);
                        }
                    }
                }
            }
        }

        private void AssignIec61850ProtocolParameters()
        {
            var protocol = EthernetProtocols.Iec61850;
            if (protocol == null) return;

            // Counts are written as strings using the invariant culture, so the output does not
            // depend on the machine locale.
            Iec61850AdditionalParameters additionalParameters = Iec61850AdditionalParameters.From(protocol);

            additionalParameters.ExternalGooseSourceCount.Value =
                Iec61850Settings.InGooseSettings.PacketSettings.Count.ToString(
                    CultureInfo.InvariantCulture);

            additionalParameters.DataSetCount.Value = Iec61850Settings.DataSets.Count.ToString(
                CultureInfo.InvariantCulture);

            // The report block and outgoing GOOSE parameters are optional and are set only when
            // they exist.
            if (additionalParameters.ReportBlockCount != null)
                additionalParameters.ReportBlockCount.Value = Iec61850Settings.ReportBlocks.Count.ToString(
                    CultureInfo.InvariantCulture);

            if (additionalParameters.OutGooseCount != null)
                additionalParameters.OutGooseCount.Value = Iec61850Settings.OutGooseSettings.PacketSettingsList.Count;
        }

        /// <summary>
        /// Производит синхронизацию используемых ЭК по информации в модели данных устройства.
        /// </summary>
        private void SyncEckUsedModel()
        {
            // Collects the ElectronicKey objects held by ControlPrivate elements anywhere in the
            // device model.
            var ekks = IEDContainer.DevContainer.GetAllSubElements<ControlPrivate>()
                .Select(x => x.ObjectValue)
                .OfType<ElectronicKey>();
            if (ekks != null && ekks.Any())
            {
                // Each key is flagged by an Equals match. If the model holds no keys, existing
                // flags are left as they are rather than cleared.
                foreach (var key in ElectronicKeysSettings.ElectronicKeyList)
                {
                    key.IsUsedDataModel = ekks.Any(x => x.Equals(key));
                }
            }
        }

        #region Debug

        /// <summary>
        /// Runs the pre-save step directly so tests can inspect the state just before saving.
        /// </summary>
        internal void ForTest_SetStateAsBeforApplySaveAlgorithm()
        {
            OnBeforeSave();
        }

        #endregion
    }
}
