/*
 * Resolves index-based references held in the configuration (`_config`) into live objects of the
 * device tree, taking the first IED of `DevContainer` as the only source, and copies derived
 * values back into the configuration. Each method reads the shared `_config`, returns early when
 * that IED is absent, and leaves entries whose indices or names do not resolve as they were.
 * `SyncReportToConfig` looks up reports through each data set's `LogicalDevice` and `LogicalNode`,
 * which `SyncDataSetsToConfig` assigns, so it finds them only after that method has run.
 * `SyncDataSetSignals` builds `SignalFromDO` entries on linked attributes, numbering them as it
 * walks the DOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.IEC61850Model;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public partial class ConfigIec61850Synchronizer
    {
        /// <summary>
        /// For each control-mode bay, turns `LockeyIndex` into a value from the lockey list, and
        /// `ApIndex` plus `LogicalDeviceIndex` into a logical device; for example, `ApIndex` 1 and
        /// `LogicalDeviceIndex` 2 pick the third logical device under the second AP.
        /// </summary>
        private void SyncCtrlToConfig()
        {
            // The first IED only acts as a gate here: when the container holds none, no bay is
            // touched.
            var dev = _config.IEDContainer.DevContainer.IEDs.FirstOrDefault();
            if (dev == null)
                return;
            var devContainer = _config.IEDContainer.DevContainer;
            // The AP list is gathered once, and a bay's `ApIndex` means a position in the order
            // `GetAllSubElements` returns.
            var tempAp = devContainer.GetAllSubElements<AP>().ToList();
            foreach (var bay in _config.ControlModeSource.CzgBays)
            {
                // Lockey resolution does not depend on the AP; a negative index means none, and an
                // index past the end leaves `Lockey` as it was.
                if (bay.LockeyIndex >= 0)
                {
                    var linkLockey = devContainer.GetObjects(bay.LockeyType, null, 0);
                    var lockeyValues = linkLockey.GetValues();
                    if (bay.LockeyIndex < lockeyValues.Count())
                        bay.Lockey = lockeyValues[bay.LockeyIndex];
                }
                // Bays with a negative or out-of-range index are skipped and keep whatever
                // `LogicalDevice` they already had.
                if (bay.ApIndex < 0 || bay.LogicalDeviceIndex < 0)
                    continue;
                if (tempAp.Count <= bay.ApIndex)
                    continue;
                var ap = tempAp[bay.ApIndex];
                var tempLogicDev = ap.GetAllSubElements<LogicalDevice>().ToList();
                if (tempLogicDev.Count <= bay.LogicalDeviceIndex)
                    continue;
                bay.LogicalDevice = tempLogicDev[bay.LogicalDeviceIndex];
                // `Tag` points the logical device back to its bay, so code holding only the device
                // can reach the bay.
                bay.LogicalDevice.Tag = bay;
            }
        }

        /// <summary>
        /// Copies the GOOSE index of the matching `GseControl` into each outgoing packet setting;
        /// packets with no match, or whose match has index 0, get the lowest number in 1..255 that
        /// no packet uses.
        /// </summary>
        private void SyncOutGooseDataModelIndex()
        {
            var dev = _config.IEDContainer.DevContainer.IEDs.FirstOrDefault();
            if (dev == null || _config.Iec61850Settings.OutGooseSettings.PacketSettingsList == null)
                return;
            var invalidUuids = new List<OutGoosePacketSettings>();
            foreach (var goose in _config.Iec61850Settings.OutGooseSettings.PacketSettingsList)
            {
                // Matching is by substring: the first `LN0` whose name contains `DataSetName`,
                // then the first `GseControl` under it whose name contains `ControlBlockName`.
                var ln0 = dev.GetElements<LN0>()
                    .FirstOrDefault(x => x.Name.Contains(goose.DataSetName));
                var gseControl = ln0?.GetAllSubElements<GseControl>()
                    .FirstOrDefault(x => x.Name.Contains(goose.ControlBlockName));
                // An index of 0 counts as unassigned, so such a control block cannot supply a
                // value.
                if (gseControl == null || gseControl.GooseIndexBindingDataModel == 0)
                {
                    invalidUuids.Add(goose);
                    continue;
                }
                goose.GooseIndexBindingDataModel = gseControl.GooseIndexBindingDataModel;
            }
            // Reassignment runs after the copy loop so that indices copied there already count as
            // taken. Example: A=1, C=3, and B unmatched with 0 gives B=2; each new value is
            // visible to the next search, so two unmatched packets get distinct numbers. When all
            // 255 are taken, `FirstOrDefault` yields 0.
            foreach (var goose in invalidUuids)
            {
                // The entry is fetched again from the list through `Equals`; with no match it is
                // skipped.
                var originalConf = _config.Iec61850Settings.OutGooseSettings.PacketSettingsList
                    .FirstOrDefault(x => Equals(x, goose));
                if (originalConf == null)
                    continue;
                originalConf.GooseIndexBindingDataModel = Enumerable.Range(1, 255).ToList()
                    .FirstOrDefault(x => _config.Iec61850Settings.OutGooseSettings.PacketSettingsList
                        .All(a => a.GooseIndexBindingDataModel != x));
            }
        }

        /// <summary>
        /// True when no outgoing packet currently uses `x`, the same test the reassignment loop
        /// applies inline.
        /// </summary>
        private bool IsGooseIndexFree(int x)
        {
            return _config.Iec61850Settings.OutGooseSettings.PacketSettingsList.All(a => a.GooseIndexBindingDataModel != x);
        }

        /// <summary>
        /// Name prefixes tested against the last dot-separated segment of a DO's type in
        /// `SyncDataSetSignals`, using ordinal comparison; a DO with no linked attribute whose type
        /// matches is labelled with `ServiceSigns`.
        /// </summary>
        public static readonly string[] NamesDO = new []{ "Mod",
                                                    "Beh",
                                                    "Health",
                                                    "NamPlt",
                                                    "LocKey",
                                                    "Loc",
                                                    "LocSta",
                                                    "LEDRs",
                                                    "PhyHealth",
                                                    "OutOv",
                                                    "Proxy",
                                                    "InOv",
                                                    "OpTmh",
                                                    "NumPwrUp",
                                                    "WrmStr",
                                                    "WacTrg",
                                                    "PwrUp",
                                                    "PwrDn",
                                                    "PwrSupAlm",
                                                    "PwrFail",
                                                    "RAMHealth",
                                                    "ROMHealth",
                                                    "AdcFail",
                                                    "CPUFail",
                                                    "FWFail",
                                                    "TmpHealth",
                                                    "SrvConn",
                                                    "CybSecEvt",
                                                    "MemRs",
                                                    "CRFail",
                                                    "RsStat",
                                                    "Sim",
                                                    "TmSrc",
                                                    "TmAcc",
                                                    "Leap",
                                                    "TmDT",
                                                    "CRChg",
                                                    "TmSrc",
                                                    "TmSrcTyp",
                                                    "AcsCtlFail",
                                                    "Ina",
                                                    "SvcViol",
                                                    "SvcViol",
                                                    "AuthFail",
                                                    "TmSyn",
                                                    "NumCntRs",
                                                    "GrAlm",
                                                    "GrInd",
                                                    "AlmLstOv",
                                                    "GrWrn",
                                                    "OpCntRs",
                                                    "AIunitSt",
                                                    "DIOunitSt",
                                                    "AuxIOUnitSt",
                                                    "ChLiv",
                                                    "RedChLiv",
                                                    "OutOv",
                                                    "InOv",
                                                    "FerCh",
                                                    "RedFerCh",
                                                    "ErProb",
                                                    "RedErProb",
                                                    "RxCnt",
                                                    "RedRxCnt",
                                                    "TxCnt",
                                                    "TmChSt",
                                                    "SvcViol",
                                                    "NdsCom",
                                                    "St",
                                                    "SimSt",
                                                    "LastStNum",
                                                    "ConfRevNum",
                                                    "RxConfRevNum",
                                                    "ActMsg",
                                                    "PairNum",
                                                    "NdsCom",
                                                    "St",
                                                    "SimSt",
                                                    "ConfRevNum",
                                                    "RxConfRevNum",
                                                    "ActStrm",
                                                    "PairNum",
                                                    "SelOpn",
                                                    "SelCls"
                                                  };

        /// <summary>
        /// For each data set, resolves `LogicalDeviceIndex` and `LogicalNodeIndex` to objects, then
        /// writes each DO's path into the data-set signal bound to one of that DO's linked
        /// attributes.
        /// </summary>
        private void SyncDataSetsToConfig()
        {
            var dev = _config?.IEDContainer?.DevContainer?.IEDs?.FirstOrDefault();
            var ldeviceList = dev?.GetAllSubElements<LogicalDevice>().ToList();
            var doArr = dev?.GetAllSubElements<DO>().ToArray();
            // Returns when there is no IED (`doArr` null) or when the IED has no logical devices.
            if ((ldeviceList != null && ldeviceList.IsEmpty()) || doArr == null)
            {
                return;
            }
            // A negative `LogicalDeviceIndex` marks a data set with no device, so it is left
            // alone.
            foreach (var dataSet in _config.Iec61850Settings.DataSets.Where(x => x.LogicalDeviceIndex >= 0))
            {
                LogicalDevice logicalDevice;
                AnyLN logicalNode;
                if (ldeviceList.Count <= dataSet.LogicalDeviceIndex)
                    continue;

                logicalDevice = ldeviceList[dataSet.LogicalDeviceIndex];
                var logicalNodes = logicalDevice.GetAllSubElements<AnyLN>().ToArray();
                // `LogicalNodeIndex` 0 picks the first `AnyLN` of the device; an out-of-range
                // index skips the set and leaves its earlier `LogicalDevice` and `LogicalNode`
                // unchanged.
                if (dataSet.LogicalNodeIndex < 0 || logicalNodes.Length <= dataSet.LogicalNodeIndex)
                    continue;
                logicalNode = logicalNodes[dataSet.LogicalNodeIndex];
                dataSet.LogicalDevice = logicalDevice;
                dataSet.LogicalNode = logicalNode;

                var foundOldDataSet = ldeviceList.FirstOrDefault(x => x == logicalDevice);
                var foundOldLogicalNode = foundOldDataSet?.GetAllSubElements<AnyLN>().ToArray();
                if (foundOldLogicalNode == null)
                    continue;
                var foundOldLn = foundOldLogicalNode.FirstOrDefault(x => x == logicalNode);
                // Only links whose attribute is flagged `IsDataSetItem` take part; when the node
                // is not found, the empty array makes the DO loop below find nothing.
                var foundOldFcda = foundOldLn?.GetAllSubElements<LinkPrivate>().Where(x => x.Attribute != null && x.Attribute.IsDataSetItem).ToArray();
                if (foundOldFcda == null)
                    foundOldFcda = new LinkPrivate[0];
                var linkSignalArr = foundOldFcda;

                // A link belongs to a DO when its `Attribute` is one of the DO's direct
                // `SubElements`; the link's `ObjectValue` then identifies the data-set signal.
                foreach (var eachDo in doArr)
                {
                    var linkSignalDO = linkSignalArr?.FirstOrDefault(x => eachDo.SubElements.Any(y => y == x.Attribute));
                    if (linkSignalDO == null)
                        continue;
                    // Only signals that implement `IDataSetViewModel` receive the path; other
                    // signal types are passed over.
                    var foundIecSignal = dataSet.Signals.FirstOrDefault(x => x.Signal == linkSignalDO.ObjectValue);
                    if (foundIecSignal?.Signal is IDataSetViewModel valueModel)
                        valueModel.SyncDataSet.FullPathSignal = eachDo.Path;
                }
            }
        }

        /// <summary>
        /// For each report block with a data set, finds that set's logical node in the first IED
        /// and, if `Report61850` is still empty, binds the `Report` with the block's name found
        /// under that node.
        /// </summary>
        private void SyncReportToConfig()
        {
            var dev = _config?.IEDContainer.DevContainer.IEDs.FirstOrDefault();
            if (dev == null)
                return;
            foreach (var reportBlock in _config.Iec61850Settings.ReportBlocks)
            {
                if (reportBlock.DataSet == null)
                    continue;
                // The logical device must be one of the IED's own logical devices as returned by
                // `GetElements`; otherwise the block is skipped.
                var ld = dev.GetElements<LogicalDevice>().FirstOrDefault(x => x == reportBlock.DataSet.LogicalDevice);
                var ln = ld?.GetAllSubElements<AnyLN>().FirstOrDefault(x => x == reportBlock.DataSet.LogicalNode);
                if (ln == null)
                    continue;
                // An already bound report is kept; when no report carries the name, the property
                // stays null.
                if (reportBlock.Report61850 == null)
                    reportBlock.Report61850 =
                        ln.SubElements.OfType<Report>().FirstOrDefault(x => x.Name == reportBlock.Name);
            }
        }

        /// <summary>
        /// Attaches a `SignalFromDO` to the first linked attribute of each DO whose view model
        /// exists and is not selected, and numbers these entries in DO order.
        /// </summary>
        public void SyncDataSetSignals()
        {
            var dev = _config.IEDContainer.DevContainer.IEDs.FirstOrDefault();
            var doArr = dev?.GetAllSubElements<DO>().ToArray() ?? new DO[0];
            var lDevices = dev?.GetElements<LogicalDevice>() ?? new List<LogicalDevice>();
            // Collects, across all logical devices, the links whose attribute is of type
            // `Attribute_Linked` and is linked; links with a null attribute drop out.
            var noPublishLattrs = lDevices?.SelectMany(y => (y.GetAllSubElements<LinkPrivate>() ?? new LinkPrivate[0])
            .Where(x => x.Attribute?.Node61850Type == Node61850Type.Attribute_Linked)
            .Where(j => j.Attribute?.IsLinked ?? false))
            .ToArray();

            // `groupIndex` grows only when an entry is created, so numbers run consecutively from
            // 1; if the first and third DOs qualify, they get 1 and 2.
            int groupIndex = 1;
            foreach (var eachDo in doArr)
            {
                var doAttrs = noPublishLattrs?.Where(x => eachDo.SubElements.Any(y => y == x.Attribute)).FirstOrDefault();
                // With a link, the label is the description of the link's signal type. Without
                // one, it is `ServiceSigns` when the last type segment starts with a `NamesDO`
                // entry, so "X.LocKeyA" gives "LocKeyA", which matches "LocKey"; otherwise it is
                // empty.
                var sourceSignal = doAttrs == null
                    ? ((eachDo.Type.Split('.').LastOrDefault()?.StartsWithAny(NamesDO, StringComparison.Ordinal) ?? false) ? Properties.Resources.ServiceSigns : string.Empty)
                    : IEC61850.CidEnums.GetSignalTypeDescription(doAttrs.Type);
                var model = doAttrs?.ObjectValue as IDataSetViewModel;
                // Skips DOs with no link, links whose `ObjectValue` is not an `IDataSetViewModel`,
                // and models already selected.
                if (model?.Selected ?? true)
                    continue;
                if (doAttrs != null)
                {
                    // Replaces any earlier `SignalFromDO`; the nested `SyncDataSet` initializer
                    // sets `FullPathSignal` on the object the property already holds rather than
                    // creating a new one.
                    doAttrs.SignalDO = new SignalFromDO
                    {
                        GroupIndex = groupIndex++,
                        SourceSignal = sourceSignal,
                        TitleWithNumber = model?.TitleWithNumber ?? string.Empty,
                        Signal = model,
                        SyncDataSet =
                        {
                            FullPathSignal = eachDo.Path
                        }
                    };
                }
            }
        }
    }
}
