/*
 * Keeps the IEC 104 client signal groups in step with the signals the configuration currently
 * offers, and carries registration settings over from another configuration.
 * SyncIec104ClientGroupSignals calls four collector methods, one per group type, and reshapes each
 * client group to match their output exactly. The collectors' list order becomes the order of
 * signals in a group. LoadDspSsfEvents and LoadRegistrator copy registration flags from a source
 * CzgConfig2 into this one, matching DSP and SSF states by name and registrator items by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Конфигурация CZG.
    /// </summary>
    public partial class CzgConfig2 : CzgConfigBase
    {
        /// <summary>
        /// Rebuilds every client group so its signals match the collector output for its type, in
        /// the same order. Example: the collector yields [A,B,C] and the group holds [C,X,A]. X is
        /// removed, leaving [C,A]. A is moved to index 0, giving [A,C]. B is inserted at index 1,
        /// giving [A,B,C]. C is already at index 2. Groups of any other type are left untouched.
        /// </summary>
        public void SyncIec104ClientGroupSignals(bool isComponentLoading = false)
        {
            // While the configuration is loading, a sync only runs when the caller marks it as
            // component loading.
            if (ConfigState == CzgConfigState.Loading && !isComponentLoading)
                return;
            if (!EthernetProtocols.Any(x => x.IsIec104)) return;
            // The four collectors are evaluated once per call, and the same arrays are reused for
            // every client and group.
            var allSignals = new Dictionary<Iec104SignalGroup, IClientSignal[]>()
            {
                { Iec104SignalGroup.SinglePointInformation, GetSinglePointGroupInfo().ToArray() },
                { Iec104SignalGroup.DoublePointInformation, GetDoublePointGroupInfo().ToArray() },
                { Iec104SignalGroup.ShortFloatingPointNumber, GetShortFloatingPointNumberGroupInfo().ToArray() },
                { Iec104SignalGroup.ValueWithTransientStateIndication, GetValueWithTransientStateIndicationGroupInfo().ToArray() },
            };
            foreach (var clientIec104 in Iec104ClientList)
                foreach (var group in clientIec104.Groups)
                {
                    if (!allSignals.TryGetValue(group.GroupType, out IClientSignal[] signals)) continue;
                    // Removal runs first, so the positional insert/move pass below only sees
                    // signals that will remain.
                    group.Signals.Where(s => !s.Signal.In(signals))
                        .ToArray()
                        .Each(s => group.Signals.Remove(s));
                    // After step i, positions 0..i hold signals[0..i], so each insert or move
                    // index always points into the list.
                    for (int i = 0; i < signals.Length; i++)
                    {
                        var iec104ClientSignal = group.Signals.FirstOrDefault(s => s.Signal == signals[i]) ?? null;
                        if (iec104ClientSignal == null)
                            group.Signals.Insert(i, new CzgIec104ClientSignal(signals[i],  this, group.GroupType));
                        else
                        {
                            if (group.Signals.IndexOf(iec104ClientSignal) != i)
                                group.Signals.MoveTo(i, iec104ClientSignal);
                        }
                    }
                    // Existing entries get the source's new name. Entries created just above
                    // already received it from their constructor argument.
                    foreach (var clientSignal in signals.Where(s => s.NameIsChanged))
                    {
                        var czgIec104ClientSignal = group.Signals.FirstOrDefault(s => s.Signal == clientSignal);
                        if (czgIec104ClientSignal != null)
                            czgIec104ClientSignal.Name = clientSignal.Name;
                    }
                }
        }


        /// <summary>
        /// Single-point candidates are boolean-like sources. Each source's items land in the order
        /// added here, which fixes their position in the group.
        /// </summary>
        private IEnumerable<IClientSignal> GetSinglePointGroupInfo()
        {
            var list = new List<IClientSignal>();
            // Null entries and those flagged IsCPSignal are excluded.
            list.AddRange(Matrix.ImosList
                .Where(i => i != null && !i.IsCPSignal));

            list.AddRange(SlowLogicOutputs.Where(x => x.SignalType == LogicSignalType.@bool));
            list.AddRange(CalculatedMeasuringList.Where(cm => cm.MeasuringUnit?.Unit == Unit.Logic));
            // LZG DSP states and SSF entries are included only when AllowDisplayInARM is set.
            list.AddRange(LZGConfig.RegStateDSPList.Where(i => i.AllowDisplayInARM));
            list.AddItems(BlockList.IndicationBlock?.Circuits?.Where(i => i != null));
            list.AddRange(LZGConfig.RegSSFList.Where(i => i.AllowDisplayInARM));
            list.AddItems(BlockList.Where(b => b.IsPhysical));
            list.AddRange(BlockList.GetRealDigitalInputCircuits);
            list.AddRange(BlockList.GetRealDigitalOutputCircuits);
            list.AddRange(ElectronicKeysSettings?.ElectronicKeyList ?? Enumerable.Empty<IClientSignal>());

            list.AddRange(Iec61850Settings.InGooseSettings.PacketSettings.GetFilteredDataEntries(InGoosePacketDataEntryType.sps, InGoosePacketDataEntryType.@bool));
            // Signals received by this device's own IEC 104 client are included when they are flag
            // signals, or server signals typed bool.
            list.AddRange(
                    CzgIec104ClientSettings.AllSignals.Where(x =>
                            x.Signal is Protocols.Iec104Client.FlagBoolSignal ||
                            x.Signal is Protocols.Iec104Client.ProtocolIec104SignalServer server && server.TypeSignal == Protocols.Iec104Client.SignalType.@bool)
                        .OfType<IClientSignal>());
            list.AddRange(Iec103Slaves.AllVariables.Where(x => x.IsDiscrete).OfType<IClientSignal>());
            return list;
        }

        /// <summary>
        /// Double-point candidates. Each switch control is followed immediately by its per-phase
        /// entries when it is a three-phase split drive.
        /// </summary>
        private IEnumerable<IClientSignal> GetDoublePointGroupInfo()
        {
            var list = new List<IClientSignal>();
            foreach (var control in SwitchControls)
            {
                list.Add(control);
                if(control.SubType==SwitchControlSubType.ThreePhaseSplitDrive)
                    list.AddRange(control.Phases);
            }
            list.AddRange(SlowLogicOutputs.Where(o => o.SignalType == LogicSignalType.dp));
            // Incoming GOOSE entries typed dps or bitstring.
            list.AddRange(Iec61850Settings.InGooseSettings.PacketSettings.GetFilteredDataEntries(
                InGoosePacketDataEntryType.dps,
                InGoosePacketDataEntryType.bitstring));
            return list;
        }

        /// <summary>
        /// Calculated measurings form a partition across three groups. Logic units go to
        /// single-point. Dimensionless values whose output format matches go to the transient-state
        /// group. Everything else lands here, including measurings with a null unit, because both
        /// comparisons are then true.
        /// </summary>
        private IEnumerable<IClientSignal> GetShortFloatingPointNumberGroupInfo()
        {
            var list = new List<IClientSignal>();
            list.AddRange(CalculatedMeasuringList.Where(cm => cm.MeasuringUnit?.Unit != Unit.Logic && (cm.MeasuringUnit?.Unit != Unit.DimensionlessQuantity || !Features.OutputFormat.IsMatch(cm.OutputFormat))));
            list.AddRange(ChainList);
            list.AddRange(SlowLogicOutputs.Where(x => x.SignalType == LogicSignalType.@float));
            list.AddRange(ProtectList.ProtectVectors);
            list.AddRange(Iec61850Settings.InGooseSettings.PacketSettings.GetFilteredDataEntries(InGoosePacketDataEntryType.@float));
            // Client-side server signals are included only when they are typed float32.
            list.AddRange(
                CzgIec104ClientSettings.AllSignals.Where(x =>
                        x.Signal is Protocols.Iec104Client.ProtocolIec104SignalServer server &&
                        server.TypeSignal == Protocols.Iec104Client.SignalType.float32)
                    .OfType<IClientSignal>());
            // Analog IEC 103 slave variables share this group with the float data above.
            list.AddRange(Iec103Slaves.AllVariables.Where(x => x.IsAnalog).OfType<IClientSignal>());
            return list;
        }
        /// <summary>
        /// This is the exact complement of the dimensionless clause in the float group, so no
        /// calculated measuring falls into both groups.
        /// </summary>
        private IEnumerable<IClientSignal> GetValueWithTransientStateIndicationGroupInfo()
        {
            return CalculatedMeasuringList.Where(cm => cm.MeasuringUnit?.Unit == Unit.DimensionlessQuantity && Features.OutputFormat.IsMatch(cm.OutputFormat));
        }

        /// <summary>
        /// Looks up an additional parameter of the IEC 104 server protocol by exact name. The
        /// result is int.MinValue when the protocol is absent, the name is not found, or the value
        /// does not parse as an int.
        /// </summary>
        public int GetIec104ServerParamValue(string param)
        {
            string paramValue = EthernetProtocols.Iec104?
                .AdditionalParameters.FirstOrDefault(x => x.Name == param)?.Value.ToString();
            return int.TryParse(paramValue, out var value) ? value : int.MinValue;
        }

        /// <summary>
        /// Copies DSP and SSF registration settings from czgConfig into freshly created state
        /// lists. Names found in the source take the source's flags. Unknown names get LZG
        /// defaults. Calling it with this config does nothing, so the lists are not rebuilt.
        /// </summary>
        public void LoadDspSsfEvents(CzgConfig2 czgConfig)
        {
            if (ReferenceEquals(czgConfig, this)) { return; }
            // Both lists are replaced and registered before their names are read below.
            this.RegisterComponents(DspStates = new CzgDspStateSignalsList(this), SSFStates = new CzgSSFStateSignalsList(this));
            var components = czgConfig.DspStates.Select(dsp => dsp.Name).ToList();
            var currentComponents = DspStates.Select(dsp => dsp.Name).ToList();
            var lzgStates = LZGConfig.RegStateDSPList.Where(x => x.Allowed).ToList();
            var lzgsStates = LZGConfig.RegSSFList.Where(x => x.Allowed).ToList();

            // indD indexes three sequences at once: DspStates, Registrator.StateDspGroup and the
            // allowed LZG DSP states. They must be aligned and equally long.
            int indD = 0;
            foreach (var dspSignal in currentComponents)
            {
                var czgComp = this.Registrator.StateDspGroup[indD];
                var lzgComp = lzgStates[indD];

                if (components.Contains(dspSignal))
                {
                    // The source item is located by the name's position in the source DspStates.
                    // Example: source names [A,B] and current name B give ind 1, so the source's
                    // StateDspGroup[1] is read.
                    int ind = components.FindIndex(dsp => dsp == dspSignal);
                    var dspEvent = czgConfig.Registrator.StateDspGroup[ind];
                    var state = dspEvent.RegistrationState;
                    czgComp.RegistrationState.SetRegistrationEnable(state.GetRegistrationEnable());
                    // With the registration journal enabled, the flag is written as journal
                    // registration; otherwise it is written as plain registration.
                    if (this.IsRegJournalEnabled())
                        czgComp.RegistrationState.SetJournalRegistration(state.GetRegistration());
                    else
                        czgComp.RegistrationState.SetRegistration(state.GetRegistration());
                }  
                else
                {
                    // The default registers only when LZG both registers by default and allows
                    // registration. Whether the user may change it follows AllowChangeRegister.
                    if (this.IsRegJournalEnabled())
                        czgComp.RegistrationState.SetJournalRegistration(lzgComp.RegisterDefault && lzgComp.AllowRegister);
                    else
                        czgComp.RegistrationState.SetRegistration(lzgComp.RegisterDefault && lzgComp.AllowRegister);
                    czgComp.RegistrationState.SetRegistrationEnable(lzgComp.AllowChangeRegister);
                }

                indD++;
            }

            // The SSF pass mirrors the DSP pass, using SSFStates, Registrator.SsfGroup and the
            // allowed LZG SSF list, all aligned by index i.
            var componentS = czgConfig.SSFStates.Select(dsp => dsp.Name).ToList();
            var currentComponentS = SSFStates.Select(dsp => dsp.Name).ToList();
            int i = 0;
            foreach (var ssfSignal in currentComponentS)
            {
                var czgComp = Registrator.SsfGroup[i];
                var lzgComp = lzgsStates[i];

                if (componentS.Contains(ssfSignal))
                {
                    int ind = componentS.FindIndex(dsp => dsp == ssfSignal);
                    var dspEvent = czgConfig.Registrator.SsfGroup[ind];
                    var state = dspEvent.RegistrationState;
                    czgComp.RegistrationState.SetRegistrationEnable(state.GetRegistrationEnable());
                    if (this.IsRegJournalEnabled())
                        czgComp.RegistrationState.SetJournalRegistration(state.GetRegistration());
                    else
                        czgComp.RegistrationState.SetRegistration(state.GetRegistration());
                }
                else
                {
                    if (this.IsRegJournalEnabled())
                        czgComp.RegistrationState.SetJournalRegistration(lzgComp.RegisterDefault && lzgComp.AllowRegister);
                    else
                        czgComp.RegistrationState.SetRegistration(lzgComp.RegisterDefault && lzgComp.AllowRegister);
                    czgComp.RegistrationState.SetRegistrationEnable(lzgComp.AllowChangeRegister);
                }

                i++;
            }
        }

        /// <summary>
        /// Copies each source registrator item's registration flag, by group and item position,
        /// into this registrator's journal registration. This registrator needs at least as many
        /// groups, and items per group, as the source, or the indexing fails.
        /// </summary>
        public void LoadRegistrator(CzgConfig2 czgConfig)
        {
            for (int i = 0; i < czgConfig.Registrator.Count; i++)
            {
                for (int j = 0; j < czgConfig.Registrator[i].Count(); j++)
                    Registrator[i][j]
                        .RegistrationState.SetJournalRegistration(czgConfig.Registrator[i][j].RegistrationState.GetRegistration());
            }
        }
    }
}
