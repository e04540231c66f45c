/*
 * Builds an IEC 61850 device tree (DevContainer) beside a CzgConfig2 device configuration. The
 * tree is either loaded from an existing file or created fresh. GetObjects answers type-coded
 * queries with collections taken from that configuration: matrix signals, switches, GOOSE input
 * entries, binary input and output circuits, interfaces and more. Save turns the tree back into an
 * ICD description. The static Library, set by SetCurrentDirectory, is handed to Lib61850 and to
 * every IED when a container is built; if SetCurrentDirectory has not run, Library is still null
 * at that point.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using IEC61850;
using static IEC61850.CidEnums;
using IEC61850.Cid;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using MementoMaster.Classes;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.IEC61850Model
{
    /// <summary>
    /// Root object that owns one device tree and the configuration it draws objects from; its state
    /// is built in the constructor and queried through GetObjects.
    /// </summary>
    [System.Serializable]
    public class IEDContainer : Root
    {
        /// <summary>
        /// Device tree being edited. It is set once in the constructor, from a file or newly
        /// created, and Save serializes it.
        /// </summary>
        public DevContainer DevContainer { get; private set; }
        /// <summary>
        /// Configuration that every GetObjects branch reads from. Dispose sets it back to null.
        /// </summary>
        public CzgConfig2 CzgConfig { get; private set; }

        /// <summary>
        /// The cast of cfg to CzgConfig2 throws InvalidCastException for any other CzgConfigBase.
        /// With the default empty fileName no file exists, so a new container is created, and isNew
        /// is the inverse of isScl.
        /// </summary>
        public IEDContainer(CzgConfigBase cfg, string fileName = "", bool isScl = false)
            : base("")
        {
            // Copies the current static Library into Lib61850 before the tree is loaded or
            // created; it holds whatever SetCurrentDirectory last assigned.
            Lib61850.Library = Library;

            CzgConfig = (CzgConfig2)cfg;

            // LoadFromFile returns null when the file is missing, and only then is a fresh
            // container created.
            var project = LoadFromFile(fileName) ?? CreateDevContainer("IED", !isScl);

            DevContainer = project;
            RegisterSubParticle(project);

            // The check rule is on exactly when Is4511Not5000 is false.
            DevContainer.SaveDbposCheckRule = !CzgConfig.Is4511Not5000;

            // These run after the tree and its settings are in place, so the accepted state and
            // the snapshot already include them.
            AcceptChanges();
            Snapshot("");
        }

        /// <summary>
        /// Returns matrix entries chosen by a flag set in subType. When it maps to None, every
        /// entry is returned. Otherwise each set flag appends the entries whose DiscreteSignal has
        /// the matching class, in flag order and not list order. For example,
        /// ServiceSignal|ProtectOutput gives every service signal first, then every protect output.
        /// Bits that match no checked flag add nothing.
        /// </summary>
        List<object> GetImoses(int subType)
        {
            var imosTypes = (ImosTypes)subType;

            // The list is built once, so every flag filter below runs over the same snapshot of
            // ImosList.
            var first = CzgConfig.Matrix.ImosList.ToList();

            var ret = new List<object>();

            if (imosTypes == ImosTypes.None)
                ret.AddRange(first);
            if ((imosTypes & ImosTypes.ServiceSignal) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgServiceSignalDiscreteSignal));
            if ((imosTypes & ImosTypes.InstrumentMovementOutput) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgInstrumentMovementOutputDiscreteSignal));
            if ((imosTypes & ImosTypes.ProtectOnOff) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgProtectOnOffDiscreteSignal));
            if ((imosTypes & ImosTypes.ProtectOutput) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgProtectOutputDiscreteSignal));
            if ((imosTypes & ImosTypes.ProtectCalculatedSignal) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgProtectCalculatedDiscreteSignal));
            if ((imosTypes & ImosTypes.ReceptCircuit) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgReceptCircuitDirectDiscreteSignal));
            if ((imosTypes & ImosTypes.ReceptCircuitCalculatedSignal) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgReceptCircuitCalculatedDiscreteSignal));
            if ((imosTypes & ImosTypes.LogicalSignal) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgLogicalDiscreteSignal));
            if ((imosTypes & ImosTypes.LogicalCalcMeasSignal) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgLogicalCalcMeasDiscreteSignal));
            if ((imosTypes & ImosTypes.ServiceReceiverUpaskSignal) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgReceiverServiceDiscreteSignal));
            if ((imosTypes & ImosTypes.ReceiverUpaskSignal) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgReceiverDiscreteSignal));
            if ((imosTypes & ImosTypes.ServiceTransmitterUpaskSignal) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgTransmitterServiceDiscreteSignal));
            if ((imosTypes & ImosTypes.TransmitterUpaskSignal) != 0)
                ret.AddRange(first.Where(x => x.DiscreteSignal is CzgTransmitterDiscreteSignal));

            return ret;
        }

        /// <summary>
        /// Creates a new container that refers back to this root and gives each of its IEDs the
        /// static Library.
        /// </summary>
        DevContainer CreateDevContainer(string name = "IED", bool isNew = true)
        {
            var ret = new DevContainer(this, isNew);

            foreach (var ied in ret.IEDs)
                ied.Library = Library;

            return ret;
        }

        /// <summary>
        /// Parses the file as a Cid and converts it into a DevContainer. It then points the
        /// container at this root, sets Library on each IED and updates the SDI types across the
        /// tree. Returns null when the file does not exist.
        /// </summary>
        DevContainer LoadFromFile(string fn)
        {
            if (!File.Exists(fn)) return null;

            var cid = new Cid(fn);
            // The cast throws if the converter returns an object that is not a DevContainer.
            var ret = (DevContainer)CidProjectConverter.ConvertProject(cid, false);

            ret.Root = this;

            foreach (var ied in ret.IEDs)
                ied.Library = Library;

            SDI.UpdateAllSDIType(ret);

            return ret;
        }

        /// <summary>
        /// Shared by all instances. Replacing it affects only containers and IEDs set up
        /// afterwards, because Lib61850.Library is copied only in the constructor.
        /// </summary>
        public static Lib61850 Library;

        static string curDir;

        /// <summary>
        /// Takes a file path and keeps only its directory. The library is then loaded from
        /// Features.SclLibrary inside that directory; for "dir/app.exe" the file is read from
        /// "dir".
        /// </summary>
        public static void SetCurrentDirectory(string path)
        {
            curDir = Path.GetDirectoryName(path);
            Library = new Lib61850(Path.Combine(curDir, Features.SclLibrary));
        }

        #region Keys

        /// <summary>
        /// Dispatches on type cast to ObjectTypesEnum. SlowLogicHeader and any unlisted type give
        /// null. attribObj is used only by GooseIn and subType only by Imos.
        /// </summary>
        public override ObjectCollection GetObjects(int type, object attribObj = null, int subType = 0)
        {
            switch ((ObjectTypesEnum)type)
            {
                case ObjectTypesEnum.SlowLogicHeader:
                    return null;
                case ObjectTypesEnum.Imos:
                    return new ObjectCollection(GetImoses(subType));
                // The three slow-logic cases keep only CzgSlowLogicOutputSignal entries whose
                // scheme type is bool, dp or float respectively.
                case ObjectTypesEnum.SlowLogicBool:
                    return new ObjectCollection(
                                CzgConfig.Matrix.ImosList.Where(
                                    x =>
                                    x.DiscreteSignal is CzgSlowLogicOutputSignal &&
                                    ((CzgSlowLogicOutputSignal)x.DiscreteSignal).SchemeSignalType ==
                                    LogicSignalType.@bool));
                case ObjectTypesEnum.SlowLogicDBit:
                    return new ObjectCollection(
                                CzgConfig.Matrix.ImosList.Where(
                                    x =>
                                    x.DiscreteSignal is CzgSlowLogicOutputSignal &&
                                    ((CzgSlowLogicOutputSignal)x.DiscreteSignal).SchemeSignalType ==
                                    LogicSignalType.dp));
                case ObjectTypesEnum.SlowLogicAnalog:
                    return new ObjectCollection(
                                CzgConfig.Matrix.ImosList.Where(
                                    x =>
                                    x.DiscreteSignal is CzgSlowLogicOutputSignal &&
                                    ((CzgSlowLogicOutputSignal)x.DiscreteSignal).SchemeSignalType ==
                                    LogicSignalType.@float));
                // Only registers marked for ARM display are listed. Each item's index is
                // GroupIndex - 1, so group 1 gets index 0.
                case ObjectTypesEnum.SSF:
                    {
                        var regSsfList = new ObjectCollection();

                        CzgConfig.LZGConfig.RegSSFList.Where(item => item.AllowDisplayInARM).Each(x => regSsfList.Add(new ObjectItem(x, x.GroupIndex - 1, -1)));

                        return regSsfList;
                    }
                case ObjectTypesEnum.DSPSSF:
                    return new ObjectCollection(CzgConfig.LZGConfig.RegStateDSPList.Where(item => item.AllowDisplayInARM));
                case ObjectTypesEnum.CalcMeas:
                    return new ObjectCollection(CzgConfig.CalculatedMeasuringList);
                case ObjectTypesEnum.CalcMeasAnalog:
                    return new ObjectCollection(CzgConfig.CalculatedMeasuringList.Where(x => !x.IsLogic));
                case ObjectTypesEnum.CalcMeasBool:
                    return new ObjectCollection(CzgConfig.CalculatedMeasuringList.Where(x => x.IsLogic));
                // The three chain types share one list, with null slots skipped.
                case ObjectTypesEnum.Chain:
                case ObjectTypesEnum.ChainFreq:
                case ObjectTypesEnum.ChainAng:
                    return new ObjectCollection(CzgConfig.ChainList.Where(item => item != null));
                // Each control is added with its list index i and sub-index -1. Three-phase
                // controls are followed by their phases as (i, j). For example, a three-phase
                // control with 3 phases at 0 and a plain control at 1 give (0,-1), (0,0), (0,1),
                // (0,2), (1,-1).
                case ObjectTypesEnum.Switch:
                    {
                        var ret = new ObjectCollection();

                        for (int i = 0; i < CzgConfig.SwitchControls.Count; i++)
                        {
                            var control = CzgConfig.SwitchControls[i];
                            ret.Add(new ObjectItem(control, i, -1));

                            if (control.SubType == SwitchControlSubType.ThreePhaseSplitDrive || control.SubType == SwitchControlSubType.ThreePhaseCommonDrive)
                            {
                                for (int j = 0; j < control.Phases.Count; j++)
                                    ret.Add(new ObjectItem(control.Phases[j], i, j));
                            }
                        }

                        return ret;
                    }
                case ObjectTypesEnum.SwitchWithoutPhase:
                    // Same controls without the per-phase items, with nulls skipped.
                    return new ObjectCollection(CzgConfig.SwitchControls.Where(item => item != null));
                case ObjectTypesEnum.ElKey:
                    return new ObjectCollection(CzgConfig.ElectronicKeysSettings.ElectronicKeyList.Where(item => item != null));
                case ObjectTypesEnum.Led:
                    // If any link in the chain is null, an empty collection is returned and never
                    // null.
                    return CzgConfig?.BlockList?.IndicationBlock?.Circuits == null ? new ObjectCollection() : new ObjectCollection(CzgConfig.BlockList.IndicationBlock.Circuits.Where(item => item != null));
                // index is an entry's position in the flattened list of all packets' entries. It
                // is counted over every entry, including those that are skipped or not listed.
                case ObjectTypesEnum.GooseIn:
                    {
                        var inGooseList = new ObjectCollection();
                        var index = 0;

                        if (attribObj is Attribute61850)
                        {
                            var iAttrib = (Attribute61850)attribObj;

                            //Для bstr13, струк, массива, без используемых аттрибутов

                            var gooseTypes = new List<InGoosePacketDataEntryType>
                            {
                                InGoosePacketDataEntryType.@bool,
                                InGoosePacketDataEntryType.sps,
                                InGoosePacketDataEntryType.dps,
                                InGoosePacketDataEntryType.bitstring2,
                                InGoosePacketDataEntryType.@float,
                            };

                            // The attribute is classified as array, BStr13 or struct-like from its
                            // attribute types. More than one of these can be true.
                            var isArray = SignalsTypes.GetAttrTypes(iAttrib).Any(x => x == AttrType.Array);
                            var isBstr13 = SignalsTypes.GetAttrTypes(iAttrib).Any(x => x == AttrType.BStr13);
                            var isStruct = SignalsTypes.GetAttrTypes(iAttrib).Any(x => x.In(AttrType.dataset, AttrType.StructComp, AttrType.Struct, AttrType.dchg, AttrType.Qchg, AttrType.dupd, AttrType.Tuc, AttrType.r_flag));

                            foreach (var inGoosePacketSettingse in CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings)
                            {
                                // Only entries of the five types above count toward the
                                // packet-level check.
                                var dataEntries = inGoosePacketSettingse.DataEntries.Where(x => x.DataType.In(gooseTypes)).ToArray();

                                // A packet with none of those types is left out, but index still
                                // advances by its full entry count.
                                if (dataEntries.IsEmpty())
                                {
                                    index += inGoosePacketSettingse.DataEntries.Count;
                                    continue;
                                }

                                // The packet is left out when any of these holds: the attribute is
                                // an array and no counted entry is bitstring2 or dps; it is BStr13
                                // and no counted entry is bool or sps; or it is struct-like and no
                                // counted entry is float.
                                var allowStruct = isArray && dataEntries.All(x => !x.DataType.In(InGoosePacketDataEntryType.bitstring2, InGoosePacketDataEntryType.dps));
                                var allowBitstring = isBstr13 && dataEntries.All(x => !x.DataType.In(InGoosePacketDataEntryType.@bool, InGoosePacketDataEntryType.sps));
                                var allowArrayBstr13 = isStruct && dataEntries.All(x => !x.DataType.In(InGoosePacketDataEntryType.@float));

                                if (allowStruct || allowBitstring || allowArrayBstr13)
                                {
                                    index += inGoosePacketSettingse.DataEntries.Count;
                                }
                                else
                                {
                                    // Otherwise the packet header is added even if none of its
                                    // entries match below. For example, with an array attribute
                                    // and entries [bool, dps, float], the header is added, and
                                    // only dps is added, at base index + 1.
                                    inGooseList.Add(new ObjectItem(inGoosePacketSettingse, -1, -1));

                                    foreach (var entry in inGoosePacketSettingse.DataEntries)
                                    {
                                        var allowByDataType = isArray && entry.DataType.In(InGoosePacketDataEntryType.bitstring2, InGoosePacketDataEntryType.dps);
                                        var allowBitstring1 = isBstr13 && entry.DataType.In(InGoosePacketDataEntryType.@bool, InGoosePacketDataEntryType.sps);
                                        var allowArrayBstr131 = isStruct && entry.DataType.In(InGoosePacketDataEntryType.@float);

                                        if (allowByDataType || allowBitstring1 || allowArrayBstr131)
                                        {
                                            inGooseList.Add(new ObjectItem(entry, index, -1));
                                        }

                                        // Advances for every entry, added or not, keeping index
                                        // aligned with the flattened order.
                                        index++;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without an attribute, every entry of every packet is listed with
                            // consecutive indices from 0 and no packet headers.
                            foreach (var entry in CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(x => x.DataEntries))
                              inGooseList.Add(new ObjectItem(entry, index++, -1));
                        }

                        return inGooseList;
                    }
                case ObjectTypesEnum.BinInputs:
                    {
                        var digitalInputsList = new ObjectCollection();
                        var circuits = CzgConfig.BlockList.GetRealDigitalInputCircuits;
                        if (!circuits.Any())
                            return digitalInputsList;
                        // The first circuit's block starts with offset 0. If a block appears again
                        // after another block, the offset grows again on each change.
                        var firstBlock = circuits[0].Owner;
                        var circuitCount = 0;

                        // Each input's index is a running offset plus its InputIndex. When the
                        // owning block changes, the offset grows by the previous block's
                        // InputsWordsCount × WordBitsCount. For example, with 2 words of 16 bits,
                        // it grows by 32.
                        circuits.Where(item => item != null).Each(x =>
                        {
                            var curBlock = x.Owner;
                            if (curBlock != firstBlock)
                            {
                                circuitCount += firstBlock.InputsWordsCount * Features.WordBitsCount;
                                firstBlock = curBlock;
                            }
                            digitalInputsList.Add(new ObjectItem(x, circuitCount + x.InputIndex, -1));
                        });

                        return digitalInputsList;
                    }
                case ObjectTypesEnum.BinOutputs:
                    // Output circuits are listed without computed indices, with nulls skipped.
                    return new ObjectCollection(CzgConfig.BlockList.GetRealDigitalOutputCircuits.Where(item => item != null));
                case ObjectTypesEnum.Block:
                    // Only physical blocks are listed.
                    return new ObjectCollection(CzgConfig.BlockList.Where(b => b.IsPhysical));
                case ObjectTypesEnum.SignalAux:
                    return new ObjectCollection(CzgConfig.LZGConfig.MmsAuxSignalsList);
                case ObjectTypesEnum.Lib61850:
                    // A single-item collection that holds the static Library, which may be null.
                    return new ObjectCollection(new List<object> { Library });
                case ObjectTypesEnum.PhysConn:
                case ObjectTypesEnum.NetworkInterface:
                    // Only enabled Ethernet interfaces are offered (a physical connection's port
                    // is one of them).
                    return new ObjectCollection(CzgConfig.InterfaceList.Where(i => i.IsEthernet && i.Enable));
                case ObjectTypesEnum.EthernetPorts:
                    // All ports are listed with no Ethernet or Enable filter, unlike
                    // NetworkInterface.
                    return new ObjectCollection(CzgConfig.Soft.TerminalNetworkSettings.EthernetPorts);
                case ObjectTypesEnum.Imos2:
                    // Every matrix entry except those whose IsCPSignal is set.
                    return new ObjectCollection(CzgConfig.Matrix.ImosList.Where(x => !x.IsCPSignal));
                default:
                    return null;
            }
        }
        #endregion


        /// <summary>
        /// Generates the ICD from the current DevContainer at call time and writes it to the given
        /// stream.
        /// </summary>
        public void Save(Stream stream)
        {
            var cid = ICDFileGenerator.GenerateICD(DevContainer);
            cid.Save(stream);
        }

        /// <summary>
        /// Only the configuration reference is cleared. After this, GetObjects throws
        /// NullReferenceException in branches that read CzgConfig directly; Led still returns an
        /// empty collection.
        /// </summary>
        public void Dispose()
        {
            CzgConfig = null;
        }
    }
}
