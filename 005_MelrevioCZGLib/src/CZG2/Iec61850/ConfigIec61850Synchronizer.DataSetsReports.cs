/*
 * Pushes the configured IEC 61850 data sets and report control blocks into the first IED of the
 * project model held in `_config`, editing that model in place. `SyncDataSet` first deletes model
 * data sets that no configured entry claims. It then creates missing data sets and appends FCDA
 * entries built from signal paths. `SyncReportBlocks` creates, moves or updates one `Report` per
 * configured block under its data set's logical node, and copies timing, option-field and trigger
 * flags. It fills client lists for blocks with two or more copies, then deletes every report under
 * the IED that the pass did not touch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public partial class ConfigIec61850Synchronizer
    {
        private void SyncDataSet()
        {
            var dataSets = _config.Iec61850Settings.DataSets;
            var ied = _config.IEDContainer.DevContainer.IEDs.FirstOrDefault();
            var logicalDevices = ied?.GetElements<LogicalDevice>();
            // Only data sets bound to a logical node count as existing; one without a node is
            // dropped from the model here and skipped below, so its model copy is removed rather
            // than kept.
            // With no IED the removal pass does nothing, but the loop over configured data sets
            // still runs.
            foreach (var logicalDevice in logicalDevices ?? new List<LogicalDevice>())
            {
                foreach (var anyLN in logicalDevice.GetAllSubElements<AnyLN>().ToArray())
                {
                    foreach (var dataSet in anyLN.GetAllSubElements<DS>().ToArray())
                    {
                        // A model data set survives only if some configured entry has the same
                        // logical node object (reference match, not path) and the same name.
                        if(!dataSets.Any(x => x.LogicalNode == anyLN && x.Name == dataSet.Name))
                            anyLN.RemoveElement(dataSet);
                    }
                }
            }
            foreach (var ds in dataSets)
            {
                // Configured data sets without a logical node are ignored here and get no model
                // element.
                if(ds.LogicalNode == null)
                    continue;
                if (ds.LogicalNode.GetElements<DS>().Any(x => x.Name == ds.Name))
                {
                    // Entries already in the existing set are left in place; this branch only
                    // appends entries for signals not yet present.
                    var dsElement = ds.LogicalNode.GetElements<DS>().FirstOrDefault(x => x.Name == ds.Name);
                    // Only signals that implement `IDataSetViewModel` and carry a full path
                    // contribute entries; any other signal in the list is silently ignored.
                    ds.Signals.Select(x => x.Signal).OfType<IDataSetViewModel>().Where(x => x.SyncDataSet.FullPathSignal != null)
                        .Each(x =>
                        {
                            // The path must split into exactly three parts on '/' and '$': for
                            // example "LD0/LLN0$Mod" gives LdInst "LD0", LnInst "LLN0", DoName
                            // "Mod". A path with an extra separator, such as "LD0/MMXU1$MX$TotW",
                            // yields four parts and adds nothing.
                            var pars = x.SyncDataSet.FullPathSignal.Split('/', '$');
                            if(pars.Length != 3)
                                return;
                            var fcda = new FCDA
                            {
                                LdInst = pars[0],
                                LnInst = pars[1],
                                DoName = pars[2]
                            };
                            // Two signals with the same three parts produce only one entry,
                            // because an existing entry with equal LdInst, LnInst and DoName stops
                            // the add.
                            if (dsElement.GetAllSubElements<FCDA>()
                                         .Any(a => a.LdInst.Equals(fcda.LdInst)
                                                   && a.LnInst.Equals(fcda.LnInst)
                                                   && a.DoName.Equals(fcda.DoName)))
                                return;
                            dsElement.AddElement(fcda);
                            // The entry is bound to the object whose path is the signal's path,
                            // wherever it lies in the node's IED; if none matches, Node stays null.
                            fcda.Node = ds.LogicalNode.GetElements<DO>().FirstOrDefault(@do => @do.Path == x.SyncDataSet.FullPathSignal);
                        });
                }
                else
                {
                    // A new set takes its structure type from the configured value cast to
                    // `DataSetStructType`; the name is assigned after construction.
                    var db = new DS((DataSetStructType) ds.DataSetStructureType);
                    db.Name = ds.Name;
                    var dsElement = db;
                    ds.Signals.Select(x => x.Signal).OfType<IDataSetViewModel>().Where(x => x.SyncDataSet.FullPathSignal != null)
                        .Each(x =>
                        {
                            var pars = x.SyncDataSet.FullPathSignal.Split('/', '$');
                            if (pars.Length != 3)
                                return;
                            var fcda = new FCDA
                            {
                                LdInst = pars[0],
                                LnInst = pars[1],
                                DoName = pars[2]
                            };
                            if (dsElement.GetAllSubElements<FCDA>()
                                         .Any(a => a.LdInst.Equals(fcda.LdInst)
                                                   && a.LnInst.Equals(fcda.LnInst)
                                                   && a.DoName.Equals(fcda.DoName)))
                                return;
                            // Entries go into the new set before the set is attached to the node.
                            dsElement.AddElement(fcda);
                            fcda.Node = ds.LogicalNode.GetElements<DO>().FirstOrDefault(@do => @do.Path == x.SyncDataSet.FullPathSignal);
                        });
                    // The new set joins the logical node only after all its entries are built.
                    ds.LogicalNode.AddElement(dsElement);
                }
            }
        }

        private void SyncReportBlocks()
        {
            var ied = _config.IEDContainer.DevContainer.IEDs.FirstOrDefault();
            // Without an IED nothing is created, updated or removed, including stale reports.
            if(ied == null)
                return;
            var reportsFromCfg = new List<Report>();
            foreach (var reportBlock in _config.Iec61850Settings.ReportBlocks)
            {
                // A block with no data set loses its model report. It is also not added to
                // `reportsFromCfg`, so the final sweep would remove it anyway.
                if (reportBlock.DataSet == null)
                {
                    if(reportBlock.Report61850 != null)
                        reportBlock.Report61850.Remove();
                    continue;
                }

                // The logical device and node are matched by object reference against the data
                // set's own references. If either is not under this IED, the block is skipped, and
                // its existing report is removed by the final sweep.
                var logicalDevice = ied.GetElements<LogicalDevice>().FirstOrDefault(x => x == reportBlock.DataSet.LogicalDevice);
                var anyLn = logicalDevice?.GetAllSubElements<AnyLN>().FirstOrDefault(x => x == reportBlock.DataSet.LogicalNode);
                if(anyLn == null)
                    continue;
                if (reportBlock.Report61850 == null)
                {
                    reportBlock.Report61850 = new Report(reportBlock.Name, true);
                    anyLn.AddElement(reportBlock.Report61850);
                }
                else if (reportBlock.Report61850.Parent != anyLn)
                {
                    reportBlock.Report61850.Remove();
                    anyLn.AddElement(reportBlock.Report61850);
                }
                var iec61850Report = reportBlock.Report61850;
                iec61850Report.Name = reportBlock.Name;
                iec61850Report.Buffered = _config.Iec61850Settings.ReportBlocks.IsBuffered(reportBlock.ReportType);
                iec61850Report.DataSetName = reportBlock.DataSet?.Name ?? string.Empty;
                // Times become whole milliseconds, with the fraction dropped by the cast: a 2.5 s
                // period gives 2500.
                iec61850Report.IntgPd = (uint) reportBlock.TransferPeriod.TotalMilliseconds;
                iec61850Report.BufTime = (uint) reportBlock.DataBufferingTime.TotalMilliseconds;
                iec61850Report.ConfRev = (uint) reportBlock.ReportConfigurationVersion;
                iec61850Report.RptID = reportBlock.ReportBlockId;
                // Each optional field is set from one configured flag, and a cleared flag turns
                // the option off. If `OptFields` is null, none are written.
                if (iec61850Report.OptFields != null)
                {
                    iec61850Report.OptFields.SeqNum = reportBlock.Fields.HasFlag(ReportFields.SEQ_NUM);
                    iec61850Report.OptFields.TimeStamp = reportBlock.Fields.HasFlag(ReportFields.REPT_TM);
                    iec61850Report.OptFields.ReasonCode = reportBlock.Fields.HasFlag(ReportFields.RSN_INC);
                    iec61850Report.OptFields.DataSet = reportBlock.Fields.HasFlag(ReportFields.DS_NAME);
                    iec61850Report.OptFields.DataRef = reportBlock.Fields.HasFlag(ReportFields.DAT_REF);
                    iec61850Report.OptFields.BufOvfl = reportBlock.Fields.HasFlag(ReportFields.BF_OVFL);
                    iec61850Report.OptFields.EntryId = reportBlock.Fields.HasFlag(ReportFields.ENTR_ID);
                    iec61850Report.OptFields.ConfigRef = reportBlock.Fields.HasFlag(ReportFields.CNF_REV);
                }
                // Triggers are always enabled. Each trigger option mirrors one transfer-option
                // flag, written only when `TrgOps` exists.
                iec61850Report.UseTrgOps = true;
                if (iec61850Report.TrgOps != null)
                {
                    iec61850Report.TrgOps.Dchg = reportBlock.TransferOptions.HasFlag(ReportTransferOptions.DAT_CNG);
                    iec61850Report.TrgOps.Qchg = reportBlock.TransferOptions.HasFlag(ReportTransferOptions.QLT_CNG);
                    iec61850Report.TrgOps.Dupd = reportBlock.TransferOptions.HasFlag(ReportTransferOptions.DAT_UPD);
                    iec61850Report.TrgOps.Period = reportBlock.TransferOptions.HasFlag(ReportTransferOptions.INTEGRT);
                    iec61850Report.TrgOps.Gi = reportBlock.TransferOptions.HasFlag(ReportTransferOptions.GI);
                }
                // Two or more copies make the block indexed, with `RptEnabled.Max` set to the copy
                // count. A count of 0 or 1 clears both flags but leaves any client entries
                // untouched.
                if (reportBlock.CountOfCopyReportBlock >= 2)
                {
                    iec61850Report.Indexed = true;
                    iec61850Report.UseRptEnabled = true;
                    if (iec61850Report.RptEnabled != null)
                    {
                        iec61850Report.RptEnabled.Max = (uint)reportBlock.CountOfCopyReportBlock;
                        // Only filled preconfigured clients count. The model's client list is
                        // trimmed or grown to that number and then overwritten pairwise, in order.
                        var fillePreConfiguredClients = reportBlock.PreConfiguredClients.Where(x => x.IsFilled).ToArray();
                        var existClientLn = iec61850Report.RptEnabled.SubElements.OfType<ClientLN>().ToArray();
                        // With 3 existing client entries and 1 filled client, the last 2 are
                        // removed. With 1 existing and 3 filled, nothing is removed and 2 are
                        // added.
                        foreach (var ln in existClientLn.Skip(fillePreConfiguredClients.Length).ToList())
                        {
                            ln.Remove();
                        }
                        if (fillePreConfiguredClients.Length > existClientLn.Length)
                            (fillePreConfiguredClients.Length - existClientLn.Length).Times(() => iec61850Report.RptEnabled.AddClientLn());
                        // The list is re-read after the removals and additions so that indexes
                        // line up with the filled clients.
                        existClientLn = iec61850Report.RptEnabled.SubElements.OfType<ClientLN>().ToArray();
                        var n = 0;
                        foreach (var cfgClient in fillePreConfiguredClients)
                        {
                            var ln = existClientLn[n];
                            ln.IedName = cfgClient.IedName;
                            ln.ApRef = cfgClient.ApRef;
                            ln.Prefix = cfgClient.Prefix;
                            ln.LnClass = cfgClient.LnClass;
                            ln.LnInst = cfgClient.LnInst;
                            ln.Desc = cfgClient.Desc;
                            n++;
                        }
                    }
                }
                else
                {
                    iec61850Report.Indexed = false;
                    iec61850Report.UseRptEnabled = false;
                }
                // Only reports collected here survive the sweep below.
                reportsFromCfg.Add(iec61850Report);
            }
            // The sweep covers every `Report` anywhere under the IED. This includes reports never
            // created by configuration and those of blocks skipped above.
            foreach (var iec61850Report in ied.GetAllSubElements<Report>().Where(x => !reportsFromCfg.Contains(x)).ToList())
                iec61850Report.Remove();
        }
    }
}
