/*
 * Keeps the supervision logical nodes (LCCH, GSAL, LTIM, LTMS, CALH) in the system logical device
 * `_sys` matched to the device configuration in `_config`. Each Sync method reads one part of the
 * configuration: enabled Ethernet interfaces, CPU and SV blocks, time sync settings, sync
 * protocols or the warning matrix entry. It then gets or creates nodes through CreateLnInSys and
 * data objects through CreateDoInLn, and writes attribute values or signal links into them. The
 * methods check `_server` and `_sys` before changing the tree, but each in its own way: some
 * throw, some return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.Properties;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public partial class ConfigIec61850Synchronizer
    {
        /// <summary>
        /// Builds one LCCH node per enabled Ethernet interface. It then adds nodes carrying the
        /// redundant-channel data objects for CPU and SV interfaces.
        /// </summary>
        private void SyncLCCH()
        {
            if (_server == null) throw new NullReferenceException("_server");
            if (_sys == null) return;

            var id = 0;
            var lnTypeDesc = IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == LCCH);

            var regEnp = new Regex(@"Ethernet (\d+)");
            var interfaces = _config.InterfaceList.GetEthernetInterfaces().Where(x => x.Enable).ToList();

            // Trims surplus LCCH nodes so that no more than interfaces.Count are kept. With 4
            // existing nodes and 2 enabled interfaces, the last 2 are removed. With fewer nodes
            // than interfaces, Skip yields nothing and the loop below supplies the missing ones.
            if (_sys.GetAllSubElements<LN>().Count(x => x.LnClass == LCCH) != interfaces.Count)
                foreach (var ln in _sys.GetAllSubElements<LN>().Where(x => x.LnClass == LCCH)
                                       .ToList().Skip(interfaces.Count))
                    _sys.RemoveElement(ln);

            // Sorts by the number in "Ethernet N", so "Ethernet 2" comes before "Ethernet 10".
            // Names without that pattern sort last via int.MaxValue. Instance numbers from id
            // follow this order.
            foreach (var inter in interfaces.OrderBy(x =>
                                                       {
                                                           var m = regEnp.Match(x.Name);
                                                           return m.Success ? int.Parse(m.Groups[1].Value) : int.MaxValue;
                                                       }))
            {
                var ln = CreateLnInSys(LCCH, lnTypeDesc, LCCH, id++, inter.Name);
                // A null node ends the whole method, so later interfaces and the redundancy
                // section are skipped too.
                if (ln == null) return;
                ln.GetAllSubElements().Where(x => ((ProjectUnit)x).Name.Equals("ChLiv"))
                  .Each(x =>
                        {
                            // Adds dU only when it is absent, so repeated syncs do not stack
                            // duplicate attributes on ChLiv.
                            if (x.GetAllSubElements<AttributeString>().FirstOrDefault(atr => ((ProjectUnit)atr).Name.Equals("dU")) == null)
                                IEC61850StructureBuilder.AddDA(x, "dU");
                        });

                CreateDoInLn(ln, "ErProb", lnTypeDesc);
                CreateDoInLn(ln, "RxCnt", lnTypeDesc);
                CreateDoInLn(ln, "TxCnt", lnTypeDesc);
            }

            if (_config.BlockList.CpuBlock != null || _config.BlockList.SvBlock != null)
            {
                var ins = new List<CZGInterface>();
                // CPU Ethernet interfaces count only when the CPU supports more than one. With a
                // null CpuBlock, the lifted comparison null > 1 is false, which gives an empty
                // array.
                var inCpus = _config.BlockList.CpuBlock?.SupportedInterfaces().Count(x => x.IsEthernet) > 1 ? _config.BlockList.CpuBlock?.SupportedInterfaces().Where(x => x.IsEthernet).ToArray() : new CZGInterface[0];
                var inSvs = _config.InterfaceList.ElementList.Where(x => x.IsSmvInputBlock);
                ins.AddRange(inCpus);
                // SMV input interfaces join the list only when an SV block exists, even though
                // inSvs is computed either way.
                if (_config.BlockList.SvBlock != null) ins.AddRange(inSvs);

                foreach (var inter in ins)
                {
                    // These nodes are created with an empty prefix and instance -1, unlike the
                    // per-port nodes above.
                    var ln = CreateLnInSys(LCCH, lnTypeDesc, string.Empty, -1, inter.Name);
                    var doLiv = CreateDoInLn(ln, "RedChLiv", lnTypeDesc);
                    IEC61850StructureBuilder.AddDA(doLiv, "dU");

                    CreateDoInLn(ln, "RedFerCh", lnTypeDesc);
                    CreateDoInLn(ln, "RedErProb", lnTypeDesc);
                    CreateDoInLn(ln, "RedRxCnt", lnTypeDesc);
                }
            }
        }

        /// <summary>
        /// Ensures the GSAL node exists, sets the control model under OpCntRs to pulse and adds
        /// NumCntRs.
        /// </summary>
        private void SyncGSAL()
        {
            if (_server == null) throw new NullReferenceException("_server");
            if (_sys == null) return;

            var lnTypeDesc = IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == GSAL);
            var ln = CreateLnInSys(GSAL, lnTypeDesc, "", -1);
            // Finds the attribute by the name of its parent data object, OpCntRs.
            var attrib = ln.GetAllSubElements<EDAttribute>()?.FirstOrDefault(x => ((ProjectUnit)x.Parent).Name.Equals("OpCntRs"));
            if (attrib != null && attrib.Value != CtlModelStringValues[CtlModelValues.pulse])
                attrib.Value = CtlModelStringValues[CtlModelValues.pulse];
            CreateDoInLn(ln, "NumCntRs", lnTypeDesc);
        }

        private void SyncLTIM()
        {
            if (_server == null) throw new NullReferenceException("_server");
            if (_sys == null) return;

            var ln = CreateLnInSys(LTIM);

            var attrTmOfsTmmValue = ln.GetAllSubElements<AttributeINT32>()?.FirstOrDefault(x => ((ProjectUnit)x.Parent).Name.Equals("TmOfsTmm"));
            // The (int) cast truncates the correction: 3.5 hours gives 3, and the value written is
            // 3 * 60 = 180.
            if (attrTmOfsTmmValue != null && attrTmOfsTmmValue.Value != (int)_config.Soft.SoftTimeSyncSettings.TimeCorrection.TotalHours)
                attrTmOfsTmmValue.Value = (int)_config.Soft.SoftTimeSyncSettings.TimeCorrection.TotalHours * 60;

            // TmUseDT mirrors the automatic season-time switch and is written only when it
            // differs.
            var attrTmUseDT = ln.GetAllSubElements<AttributeBool>()?.FirstOrDefault(x => ((ProjectUnit)x.Parent).Name.Equals("TmUseDT"));
            if (attrTmUseDT != null && attrTmUseDT.Value != _config.Soft.SoftTimeSyncSettings.AutomaticSeasonTime)
                attrTmUseDT.Value = _config.Soft.SoftTimeSyncSettings.AutomaticSeasonTime;
        }

        /// <summary>
        /// LTMS exists only while a sync interface is set and the program sync protocol is PTP or
        /// SNTP. Otherwise the existing node is removed.
        /// </summary>
        private void SyncLTMS()
        {
            var lnTypeDesc = IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == LTMS);

            if (_config.InterfaceList.SyncInterface != null &&
                ((_config.EthernetProtocols?.ProgramSyncProtocol?.IsPTP ?? false) || (_config.EthernetProtocols?.ProgramSyncProtocol?.IsSntp ?? false)))
            {
                if (_server == null || _sys == null) throw new NullReferenceException("_server");
                var ln = CreateLnInSys(LTMS, lnTypeDesc);
                CreateDoInLn(ln, "TmAcc", lnTypeDesc);
                if (_config.EthernetProtocols.ProgramSyncProtocol.IsPTP) CreateDoInLn(ln, "TmSyn", lnTypeDesc);

                // Edges are the entries named EthernetProtocols_SNTP_4 whose value is true, taken
                // from the first SNTP protocol in the list.
                var gpsProtocol = _config.EthernetProtocols.FirstOrDefault(x => x.IsSntp);
                var edges = gpsProtocol.AdditionalParameters.Where(x => x.Name.Equals("EthernetProtocols_SNTP_4") && (bool)x.Value).ToArray();
                // Name matching uses Contains, so TmChSt1, TmChSt2 and so on all count. When
                // either count differs from the edge count, every TmChSt and TmSrcSet object is
                // removed, and the loop below recreates them.
                if (edges.Length != ln.GetAllSubElements<DO>().Count(x => ((ProjectUnit)x).Name.Contains("TmChSt")) ||
                    edges.Length != ln.GetAllSubElements<DO>().Count(x => ((ProjectUnit)x).Name.Contains("TmSrcSet")))
                {
                    foreach (var doTmChSt in ln.GetAllSubElements<DO>().Where(x => ((ProjectUnit)x).Name.Contains("TmChSt")).ToList())
                        ln.RemoveElement(doTmChSt);
                    foreach (var doTmSrcSet in ln.GetAllSubElements<DO>().Where(x => ((ProjectUnit)x).Name.Contains("TmSrcSet")).ToList())
                        ln.RemoveElement(doTmSrcSet);
                }

                // PTP gets one pair. SNTP gets one pair per edge, numbered from 1: two edges give
                // TmChSt1, TmSrcSet1, TmChSt2 and TmSrcSet2.
                for (var k = 0; k < (_config.EthernetProtocols.ProgramSyncProtocol.IsPTP ? 1 : edges.Length); k++)
                {
                    CreateDoInLn(ln, $"TmChSt{k + 1}", lnTypeDesc);
                    CreateDoInLn(ln, $"TmSrcSet{k + 1}", lnTypeDesc);
                }

                //проставляем в каком режиме работает псп DO TmSrcSet
                if (_config.EthernetProtocols.ProgramSyncProtocol.IsPTP)
                {
                    var attrTmSrcSet1 = ln.GetAllSubElements<AttributeString>()?.FirstOrDefault(x => ((ProjectUnit)x.Parent).Name.Equals("TmSrcSet1"));
                    // "1588" names the IEEE 1588 precision time protocol used under PTP.
                    if (attrTmSrcSet1 != null) attrTmSrcSet1.Value = "1588";
                }
                else
                    for (var k = 0; k < edges.Length; k++)
                    {
                        var attrTmSrcSet = ln.GetAllSubElements<AttributeString>()?.FirstOrDefault(x => ((ProjectUnit)x.Parent).Name.Equals($"TmSrcSet{k + 1}"));
                        // The source text is the parameter two positions after the edge's Index.
                        // An edge with Index 5 reads parameter 7, and a null value becomes an
                        // empty string.
                        if (attrTmSrcSet != null) attrTmSrcSet.Value = gpsProtocol.AdditionalParameters[edges[k].Index + 2]?.Value?.ToString() ?? string.Empty;
                    }
            }
            else
            {
                // Removes only the first LN whose class matches LTMS.
                var ln = _sys.GetAllSubElements<LN>().FirstOrDefault(x => ((AnyLN)x).LnClass.Equals(lnTypeDesc.LnClass));
                if (ln != null) _sys.RemoveElement(ln);
            }
        }

        /// <summary>
        /// Ensures CALH with GrWrn, and wires GrWrn's boolean attribute to the matrix entry named
        /// as the warning resource.
        /// </summary>
        private void SyncCALH()
        {
            if (_server == null || _sys == null) throw new NullReferenceException("_server");

            var lnTypeDesc = IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == CALH);
            var ln = CreateLnInSys(CALH);
            CreateDoInLn(ln, "GrWrn", lnTypeDesc);

            var warning = _config.Matrix.ImosList.FirstOrDefault(x => x.Name.Equals(Resources.Warning));

            var attribTmSrcSet = ln.GetAllSubElements<AttributeBool>()?.FirstOrDefault(x => ((ProjectUnit)x.Parent).Name.Equals("GrWrn"));

            var link = ln.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute.Equals(attribTmSrcSet));
            // Without the warning entry or the attribute, any existing link is left as it is.
            if (warning == null || attribTmSrcSet == null) return;
            if (link == null)
            {
                // A new wire-create signal ties the warning object to the GrWrn attribute.
                link = new Signal
                       {
                           AttrType = AttrType.WireCreate,
                           ObjectValue = warning,
                           Type = ObjectTypesEnum.Signal,
                           Attribute = attribTmSrcSet
                       };
                ln.AddElement(link);
            }

            // Retargets an existing link only when it points to a different object than the
            // current warning entry.
            if (!ReferenceEquals(link.ObjectValue, warning)) link.ObjectValue = warning;
        }
    }
}
