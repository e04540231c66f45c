/*
 * Keeps an MMS client configuration as a tree of MMS_IED elements under one folder, reads and
 * writes it as XML, and flattens it into string tables and bit masks. AddElement copies a chosen
 * IEC 61850 project node (an IED, a logical device or a data set) into that tree. It creates any
 * missing IED, LD, data set and report entries and rebuilds the data set's FCDA leaves. When the
 * configuration's MmsFcdaSlowLogicSupported check passes, MMS_Fcda elements are also mirrored as
 * matrix rows carrying a CzgMmsFcdaSignal and as entries in MmsClientModalList. Those two lists
 * are kept in step, and after each change the entries' Id values are renumbered to their list
 * positions. Matrix edits are wrapped in BeginBatchChanging/EndBatchChanging pairs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;
using MementoMaster.Classes;

namespace Melrevio.CZGLib.IEC61850Model
{
    /// <summary>
    /// Links the MMS tree in Container to the matrix and to the variable table list passed to the
    /// constructor.
    /// </summary>
    public class MMSClient : Root
    {
        /// <summary>
        /// Taken from config.Matrix in the constructor; the MMS signal rows are added, moved and
        /// removed in its ImosList.
        /// </summary>
        private CzgMatrix2 _matrix { get; }
        private CzgConfig2 _config2 { get; }

        /// <summary>
        /// Root folder of the MMS tree; its direct children are MMS_IED elements added by Load or
        /// AddElement.
        /// </summary>
        public FolderIEC61850 Container { get; private set; }

        /// <summary>
        /// Variable table entries paired one to one with MMS signal rows; code here uses an entry's
        /// Id as its index in this list, so the two must agree after every change.
        /// </summary>
        public CzgChildObjectList<MmsClientVariableTableModal> MmsClientModalList { get; set; }

        /// <summary>
        /// All three arguments are required. Container is created and registered before Load,
        /// because Load adds the IEDs to it; AcceptChanges and Snapshot run only after loading
        /// finishes. A missing file leaves the tree empty without an error.
        /// </summary>
        public MMSClient(string fileName, CzgConfig2 config, CzgChildObjectList<MmsClientVariableTableModal> listModal) : base("")
        {
            if (fileName == null) throw new ArgumentNullException(nameof(fileName));
            if (config == null) throw new ArgumentNullException(nameof(config));
            if (listModal == null) throw new ArgumentNullException(nameof(listModal));
            _config2 = config;
            _matrix = config.Matrix;
            MmsClientModalList = listModal;

            Container = new FolderIEC61850();
            RegisterSubParticle(Container);

            Load(fileName);
            AcceptChanges();
            Snapshot("");
        }

        /// <summary>
        /// Получить список MMS_FCDA
        /// </summary>
        public List<MMS_Fcda> GetUsedMMSFcda()
        {
            // Keeps only elements flagged UseInCalcMeas, the same filter used by GetVarTable and
            // GetSignalsForCalcMeas.
            return Container.GetAllSubElements<MMS_Fcda>().Where(x=>x.UseInCalcMeas).ToList();
        }

        public List<MMS_Fcda> GetAllMMSFcda()
        {
            return Container.GetAllSubElements<MMS_Fcda>().ToList();
        }

        /// <summary>
        /// pathRemove is compared with the trimmed Path, but the untrimmed Path is returned; a null
        /// or empty pathRemove returns every path.
        /// </summary>
        public IEnumerable<string> GetAllMMSFcdaPath(string pathRemove = "")
        {
            if (!string.IsNullOrEmpty(pathRemove))
                return Container.GetAllSubElements<MMS_Fcda>().Where(x => x.Path.Trim() != pathRemove).Select(x => x.Path);
            return Container.GetAllSubElements<MMS_Fcda>().Select(x => x.Path);
        }

        public List<List<string>> GetVarTable()
        {
            // One row per MMS_Fcda used in calculations: description, signal type as its integer
            // value, GetClientNum result and path, in that position order.
            return Container.GetAllSubElements<MMS_Fcda>().Where(x => x.UseInCalcMeas).Select(x=> new List<string>
            {
                x.Desc,
                ((int)x.TypeSignal).ToString(),
                x.GetClientNum().ToString(),
                x.Path
            }).ToList();
        }

        /// <summary>
        /// One row per MMS_IED with 15 columns in a fixed order; booleans are written as "1" or "0"
        /// and numbers with default formatting.
        /// </summary>
        public List<List<string>> GetMmsClientInstTable()
        {
            return Container.GetAllSubElements<MMS_IED>().Select(x => new List<string>
            {
                x.IsEnabled ? "1" : "0",
                x.IpAddress,
                x.ServerPort.ToString(),
                x.SocketRecvTimeout.ToString(),
                x.SocketSendTimeout.ToString(),
                x.ReconnectPeriodMs.ToString(),
                x.UseBinFile ? "1" : "0",
                x.WorkCycleMs.ToString(),
                x.EventQueueSize.ToString(),
                x.IsPeriodicGetNameListEnabled ? "1" : "0",
                x.GetNameListIntervalMs.ToString(),
                x.RcbEnableIntervalMs.ToString(),
                x.IsRcbPeriodicGiEnabled ? "1" : "0",
                x.RcbGiIntervalMs.ToString(),
                x.IsPollingEnabled ? "1" : "0"
            }).ToList();
        }

        public List<List<string>> GetMmsAddressSelectors()
        {
            // The three selectors of each IED, formatted with the current culture, in transport,
            // session, presentation order.
            return Container.GetAllSubElements<MMS_IED>().Select(x => new List<string>
            {
                x.TransportSelector.ToString(CultureInfo.CurrentCulture),
                x.SessionSelector.ToString(CultureInfo.CurrentCulture),
                x.PresentationSelector.ToString(CultureInfo.CurrentCulture),
            }).ToList();
        }

        public List<byte> GetMmsReportEnableBitMasks()
        {
            // Packs seven flags into one byte per IED. A bit is set when that report setting is
            // ServiceSettingsEnum.Server: bit 0 CBName, 1 DatSet, 2 RptID, 3 OptFields, 4 BufTime,
            // 5 TrgOps, 6 IntgPd. For example, only DatSet and IntgPd set gives 2 + 64 = 66. The
            // largest value is 127, so the cast to byte never drops bits.
            return Container.GetAllSubElements<MMS_IED>().Select(x =>
            {
                int result = 0;
                int idx = 0;
                result |= (int)(x.CBNameRSType == ServiceSettingsEnum.Server ? 1 : 0) << idx++;
                result |= (int)(x.DatSetRSType == ServiceSettingsEnum.Server ? 1 : 0) << idx++;
                result |= (int)(x.RptIDRSType == ServiceSettingsEnum.Server ? 1 : 0) << idx++;
                result |= (int)(x.OptFieldsRSType == ServiceSettingsEnum.Server ? 1 : 0) << idx++;
                result |= (int)(x.BufTimeRSType == ServiceSettingsEnum.Server ? 1 : 0) << idx++;
                result |= (int)(x.TrgOpsRSType == ServiceSettingsEnum.Server ? 1 : 0) << idx++;
                // The last flag shifts without incrementing idx because no further bit follows.
                result |= (int)(x.IntgPdRSType == ServiceSettingsEnum.Server ? 1 : 0) << idx;
                return (byte)result;
            }).ToList();
        }

        /// <summary>
        /// One row per MMS_Report with 18 columns: client instance, path, IntgPd, nine OptFields
        /// flags, five TrgOps flags, then IsAttached. A null OptFields or TrgOps writes "0" for all
        /// of its flags.
        /// </summary>
        public List<List<string>> GetMmsClientRcbTable()
        {
            return Container.GetAllSubElements<MMS_Report>().Select(x => new List<string>
            {
                x.GetClientInst().ToString(),
                x.Path,
                x.IntgPd.ToString(),
                x.OptFields != null && x.OptFields.SeqNum ? "1" : "0",
                x.OptFields != null && x.OptFields.TimeStamp ? "1" : "0",
                x.OptFields != null && x.OptFields.ReasonCode ? "1" : "0",
                x.OptFields != null && x.OptFields.DataSet ? "1" : "0",
                x.OptFields != null && x.OptFields.DataRef ? "1" : "0",
                x.OptFields != null && x.OptFields.BufOvfl ? "1" : "0",
                x.OptFields != null && x.OptFields.EntryId ? "1" : "0",
                x.OptFields != null && x.OptFields.ConfigRef ? "1" : "0",
                x.OptFields != null && x.OptFields.Segmentation ? "1" : "0",
                x.TrgOps != null && x.TrgOps.Dchg ? "1" : "0",
                x.TrgOps != null && x.TrgOps.Qchg ? "1" : "0",
                x.TrgOps != null && x.TrgOps.Dupd ? "1" : "0",
                x.TrgOps != null && x.TrgOps.Period ? "1" : "0",
                x.TrgOps != null && x.TrgOps.Gi ? "1" : "0",
                x.IsAttached ? "1" : "0",
            }).ToList();
        }

        public List<uint> GetMmsClientRcbBufTimes()
        {
            // Uses the same traversal as GetMmsClientRcbTable, so entry i is the BufTime of row i
            // in that table.
            return Container.GetAllSubElements<MMS_Report>().Select(x => x.BufTime).ToList();
        }

        public IEnumerable<string> GetSignalsForCalcMeas()
        {
            // Same filter and order as GetVarTable, so path i matches row i of that table.
            return Container.GetAllSubElements<MMS_Fcda>().Where(x => x.UseInCalcMeas).Select(x => x.Path);
        }

        /// <summary>
        /// Загрузка данных из файла
        /// </summary>
        public void Load(string fileName)
        {
            // A missing file returns quietly, leaving the tree as it was.
            if (!File.Exists(fileName)) return;
            var document = new System.Xml.XmlDocument();
            document.Load(fileName);
            Load(document.DocumentElement);

        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        public void Load(System.Xml.XmlElement xmlElement)
        {
            // Only direct children of the root named "IED" are read. Each is loaded, linked with
            // LinkInnerObjects and then added; existing content is kept, not cleared.
            foreach (var element in xmlElement.ChildNodes.OfType<System.Xml.XmlNode>().Where(x => x.Name == "IED").OfType<System.Xml.XmlElement>())
            {
                var mmsIed = new MMS_IED();
                mmsIed.Load(element);
                IEC61850StructureBuilder.LinkInnerObjects(mmsIed);
                Container.AddElement(mmsIed);
            }
        }

        public void Save(Stream stream)
        {
            // Builds a fresh UTF-8 document whose root is an MMS element in the given namespace;
            // only direct MMS_IED children of Container are written.
            var _document = new System.Xml.XmlDocument();
            var declaration = _document.CreateXmlDeclaration("1.0", "UTF-8", null);
            _document.AppendChild(declaration);
            var _root = _document.CreateElement("MMS", "SYBENOR");
            _document.AppendChild(_root);

            Container.SubElements.OfType<MMS_IED>().ToList().ForEach(ied => ied.Save(_document, _root));
            _document.Save(stream);
        }
        
        /// <summary>
        /// Returns the MMS counterpart when node is the IED, logical device or data set being
        /// copied; otherwise it returns node unchanged. A null node returns null.
        /// </summary>
        public BaseElement61850 AddElement(BaseElement61850 node)
        {
            if (node == null) return null;
            // These ancestors decide the scope: a DS limits work to one data set, an LD to one
            // logical device, and otherwise every LD of the IED is used.
            var ied = node.GetParent<IED>();
           
            var ld = node.GetParent<LogicalDevice>();
            var ds = node.GetParent<DS>();

            // The first ReportSettings of the IED supplies the server/client choice for each
            // report field, stored on the MMS_IED below.
            var report = ied?.GetAllSubElements<ReportSettings>().FirstOrDefault();

            // IEDs are matched by Name, so a repeated call reuses the existing MMS_IED instead of
            // adding a second one.
            var mmsIed = Container.SubElements.FirstOrDefault(x => x.Name == ied?.Name) as MMS_IED;
            if (mmsIed == null) 
                Container.AddElement(mmsIed = new MMS_IED(ied));
            if (report != null)
            {            
                mmsIed.IntgPdRSType = report.intgPd;
                mmsIed.OptFieldsRSType = report.optFields;
                mmsIed.TrgOpsRSType = report.trgOps;
                mmsIed.BufTimeRSType = report.bufTime;
                mmsIed.CBNameRSType = report.cbName;
                mmsIed.DatSetRSType = report.datSet;
                mmsIed.RptIDRSType = report.rptID;

            }

            // Swaps node for its MMS counterpart so the caller gets the element that was just
            // created or found.
            if (ied == node) node = mmsIed;

            var lDeviceList = new List<LogicalDevice>();
            // Without an LD ancestor, only logical devices holding at least one data set are
            // copied; if ied is also null, the list stays empty.
            if (ld == null)
            {
                if (ied != null)
                    lDeviceList.AddRange(ied.GetAllSubElements<LogicalDevice>()
                        .Where(x => x.GetAllSubElements<DS>().Any()));
            }
            else
                lDeviceList.Add(ld);

            lDeviceList.ForEach(x =>
            {
               

                // Logical devices are matched by Inst; a new one copies Inst and LdName from the
                // source.
                var mmsLd = mmsIed.SubElements.OfType<MMS_LD>().FirstOrDefault(i => i.Inst == x.Inst);
                if (mmsLd == null)
                {
                    mmsLd = new MMS_LD("")
                    {
                        Inst = x.Inst,
                       LdName = x.LdName,
                      
                    };
                    mmsIed.AddElement(mmsLd);
                }

                if (node == x) node = mmsLd;

                var reports = x.GetAllSubElements<Report>();

                // Data sets named as DatSet by at least one report of this LD; the rest are not
                // copied unless node itself is a data set.
                var DSAll = x.GetAllSubElements<DS>().Where(_ds => reports.Any(r => r.DatSet == _ds)).ToList();

                var dsList = new List<DS>();
                if (ds != null)
                    dsList.Add(ds);
                else
                    dsList = DSAll;

                dsList.ForEach(d =>
                    {
                        // Data sets are matched by Path; a new one is named from the source's
                        // parent name and its own name joined by a dot.
                        var mmsDs = mmsLd.SubElements.OfType<MMS_DS>().FirstOrDefault(_d => _d.Path == d.Path);
                        if (mmsDs == null)
                        {
                            mmsDs = new MMS_DS
                            {
                                Name = d.Parent.Name + "." + d.Name
                            };
                            mmsLd.AddElement(mmsDs);
                        }

                        if (node == d) node = mmsDs;


                        // Each report on this data set becomes an MMS_Report child. An indexed
                        // report yields copies 1 to min(99, RptEnabled.Max), or a single copy when
                        // RptEnabled is null, each with a two-digit suffix. For example, brcbA
                        // with Max 3 gives brcbA01, brcbA02 and brcbA03.
                        reports.Where(rep=>rep.DatSet==d).ToList()
                            .ForEach(r =>
                            {
                                if (r.Indexed)
                                {
                                    uint maxCnt = r.RptEnabled != null ? Math.Min(99, r.RptEnabled.Max) : 1;
                                    for (int i = 1; i <= maxCnt; i++)
                                    {
                                        string nr = r.Name + i.ToString("D2");
                                        // A copy whose path already exists is skipped, so repeated
                                        // calls add nothing twice.
                                        if (mmsDs.SubElements.Any(s => s.Path == r.GetPathUseFC()+i.ToString("D2")))
                                            continue;
                                        mmsDs.AddElement(new MMS_Report(r) {Name = nr});

                                    }
                                }
                                else
                                {
                                    string n = r.Name;
                                    // The return leaves only this report's lambda, so the other
                                    // reports are still processed.
                                    if (mmsDs.SubElements.Any(s => s.Path == r.GetPathUseFC()))
                                        return;
                                    mmsDs.AddElement(new MMS_Report(r) { Name = n });
                                }
                            });


                        // int0 starts at -1 so the first data object gets DONum 0; data and int0
                        // are passed by ref so numbering carries across all FCDAs of this data
                        // set.
                        var int0 = -1;
                        DO data = null;
                        var newStartClientVarIdx = 0;
                        var newSartImosIdx = 0;

                        // The old MMS signal rows of this data set are removed from the matrix and
                        // from the modal list, and the position of the first one is remembered so
                        // the rebuilt rows take the same place.
                        IEnumerable<MMS_Fcda> deleteMmsClient = mmsDs.SubElements.OfType<MMS_Fcda>();
                        if (_config2.MmsFcdaSlowLogicSupported() && deleteMmsClient.Any())
                        {
                            var imosArrayRemove = _matrix.ImosList.Where(imos =>
                            {
                                var mms =
                                    imos.DiscreteSignal as CzgMmsFcdaSignal;
                                return mms != null && deleteMmsClient.Any(fcda => fcda == mms.MmsFcdaElement);
                            });
                            // Index of the first removed row, or 0 when none;
                            // SyncLoadMmsClientImosList reads 0 as "append after the last MMS
                            // row".
                            newSartImosIdx = imosArrayRemove?.FirstOrDefault()?.Index ?? 0;

                            var mmsImosArrayRemove = imosArrayRemove.Select(mmsImos => (CzgMmsFcdaSignal)mmsImos.DiscreteSignal).ToList();
                            // Modal list position of the first removed entry, read from its Id
                            // before the entries are removed and renumbered.
                            newStartClientVarIdx = mmsImosArrayRemove.FirstOrDefault()?.MmsClientOfVariableTable.Id ?? 0;
                            foreach (var signalImosRemove in mmsImosArrayRemove)
                            {
                                MmsClientModalList.Remove(signalImosRemove.MmsClientOfVariableTable);
                            }
                            // The removed rows are taken out in one batch, and the remaining
                            // entries are then renumbered so each Id again equals its index.
                            _matrix.BeginBatchChanging();
                            imosArrayRemove.ToList().ForEach(imos2 => _matrix.RemoveRow(imos2));
                            _matrix.EndBatchChanging();
                            CorrectionIdMmsClientModal();
                        }


                        // The data set's MMS_Fcda leaves are always rebuilt from the source FCDAs,
                        // whether or not the slow logic is supported.
                        mmsDs.SubElements.OfType<MMS_Fcda>().ToList().ForEach(fcda => fcda.Remove());
                        d.SubElements.OfType<FCDA>().ToList().ForEach(fcda =>
                            {
                                // An FCDA that points straight at an attribute with a non-zero
                                // TypeSignal gives one leaf. Otherwise every nested attribute with
                                // the same Fc and a non-zero TypeSignal gives one, except
                                // attributes whose parent is an AttributeQuality.
                                if (fcda.Node is Attribute61850 attribute && attribute.TypeSignal != 0)
                                {
                                    mmsDs.AddElement(CreateMmsFcda(fcda, attribute, ref data, ref int0));
                                }
                                else
                                {
                                    fcda.Node.GetAllSubElements<Attribute61850>()
                                        .Where(a => !(a.Parent is AttributeQuality) && a.TypeSignal != 0 && a.Fc == fcda.Fc)
                                        .ToList()
                                        .ForEach(a => { mmsDs.AddElement(CreateMmsFcda(fcda, a, ref data, ref int0)); });
                                }                              
                            });

                        
                       // Creates the rows and entries for the rebuilt leaves at the positions
                       // saved above, or appends them when nothing was removed.
                       SyncLoadMmsClientImosList(mmsDs.SubElements.OfType<MMS_Fcda>().ToList(), newStartClientVarIdx, newSartImosIdx);
                    }
                );

                // Reports with no DatSet, or whose DatSet is not among this LD's referenced data
                // sets, go into the LD's ReportFolder with the same naming and duplicate checks.
                reports.Where(rep => rep.DatSet == null || !DSAll.Contains(rep.DatSet)).ToList()
                    .ForEach(r =>
                    {
                        if (r.Indexed)
                        {
                            uint maxCnt = r.RptEnabled != null ? Math.Min(99, r.RptEnabled.Max) : 1;
                            for (int i = 1; i <= maxCnt; i++)
                            {
                                string nr = r.Name + i.ToString("D2");
                                if (mmsLd.ReportFolder.SubElements.Any(s => s.Path == r.GetPathUseFC() + i.ToString("D2")))
                                    continue;
                                mmsLd.ReportFolder.AddElement(new MMS_Report(r) { Name = nr });
                            }
                        }
                        else
                        {
                            string n = r.Name;
                            if (mmsLd.ReportFolder.SubElements.Any(s => s.Path == r.GetPathUseFC()))
                                return;
                            mmsLd.ReportFolder.AddElement(new MMS_Report(r) { Name = n });
                        }
                    });
            });

            return node;
        }

        /// <summary>
        /// doNum goes up only when the attribute's data object differs from the one before.
        /// Starting from -1, attributes of data objects A, A, B get DONum 0, 0, 1; a later return
        /// to A counts as a new one.
        /// </summary>
        private MMS_Fcda CreateMmsFcda(FCDA fcda, Attribute61850 attribute61850, ref DO dO, ref int doNum)
        {
            var DO = attribute61850.GetParent<DO>();
            if (DO != dO)
            {
                doNum++;
                dO = DO;
            }

            // The description comes from the first attribute of the data object with IsdU set,
            // when that attribute is an AttributeUnicode255; otherwise it is empty.
            var descriptionForMms = dO != null
                ? dO.SubElements.OfType<Attribute61850>().FirstOrDefault(atr => atr.IsdU) as AttributeUnicode255
                : null;

            var path = descriptionForMms != null ? descriptionForMms.Value : string.Empty;

            var mms = new MMS_Fcda
            {
                Name = attribute61850.GetPathUseFC(),
                DONum = doNum,
                TypeSignal = attribute61850.TypeSignal,
                Desc = path,
                IedName = fcda.IED?.Name ?? string.Empty,
                ldInst = fcda.LdInst,
                prefix = fcda.Prefix,
                lnClass = fcda.LnClass,
                lnInst = fcda.LnInst,
                descFcda = dO?.Desc ?? string.Empty
            };

            // Walks up from the attribute. Names up to the first data object form daName, and the
            // consecutive data-object ancestors above them form doName. For example, DO A, SDO
            // phsA, then cVal, mag, f gives doName "A.phsA" and daName "cVal.mag.f".
            var parentAttr = (BaseElement61850) attribute61850;
            var lineDa = new List<BaseElement61850>();
            while (parentAttr != null && !parentAttr.IsDataObject)
            {
                lineDa.Insert(0, parentAttr);
                parentAttr = (BaseElement61850)parentAttr.Parent;
            }

            mms.daName = string.Join(".", lineDa.Select(x => x.Name));

            var lineDo = new List<BaseElement61850>();
            while (parentAttr != null && parentAttr.IsDataObject)
            {
                lineDo.Insert(0, parentAttr);
                parentAttr = (BaseElement61850)parentAttr.Parent;
            }
            mms.doName = string.Join(".", lineDo.Select(x => x.Name));

            return mms;
        }

        /// <summary>
        /// Runs only when the slow logic is supported and the matrix has no MMS signal rows yet. It
        /// clears the modal list and appends one row and one entry per MMS_Fcda. Rows start at
        /// StartIndex, and each entry's Id is the list count at creation, so Ids run 0 to n-1.
        /// </summary>
        public void FirstLoadMmsImos()
        {

            if (!_config2.MmsFcdaSlowLogicSupported()) return;
            if (_matrix.ImosList.Any(imos => imos.DiscreteSignal is CzgMmsFcdaSignal)) return;


            MmsClientModalList.Clear();

            int startIndex = StartIndex();
            foreach (var fcda in GetAllMMSFcda())
            {
                // Any signal type other than Int is stored as Float.
                var mmsVarModel = new MmsClientVariableTableModal(MmsClientModalList.Count, fcda.Path, fcda.Desc,
                    fcda.TypeSignal == IEC61850.CidEnums.TypeSignal.Int ? IEC61850.CidEnums.TypeSignal.Int : IEC61850.CidEnums.TypeSignal.Float);

                MmsClientModalList.Add(mmsVarModel);
                ImosAdd(fcda, mmsVarModel, startIndex++);
            }

            CorrectionIdMmsClientModal();

        }


        /// <summary>
        /// An idImosStart of 0 appends after the last MMS row and at the end of the modal list; any
        /// other value inserts at the given positions one after another. For example, idImosStart
        /// 12, idModalStart 4 and three leaves give rows 12, 13, 14 and entries at 4, 5, 6. The
        /// finally block closes the batch even if an insert throws.
        /// </summary>
        public void SyncLoadMmsClientImosList(List<MMS_Fcda> mmsFcdaList, int idModalStart, int idImosStart) //Обязательная пересинхронизация modal.Id
        {
            if (!_config2.MmsFcdaSlowLogicSupported()) return;
            try
            {
                _matrix.BeginBatchChanging();
                bool loadAll = idImosStart == 0;
                var startImosIdx = loadAll ? StartIndex() : idImosStart;
                var startModalIdx = loadAll ? MmsClientModalList.Count : idModalStart;
                foreach (var fcda in mmsFcdaList)
                {
                    
                    var modal = new MmsClientVariableTableModal(startModalIdx, fcda.Path, fcda.Desc,
                            fcda.TypeSignal == IEC61850.CidEnums.TypeSignal.Int ? IEC61850.CidEnums.TypeSignal.Int : IEC61850.CidEnums.TypeSignal.Float);

                    MmsClientModalList.Insert(startModalIdx++, modal);

                    ImosAdd(fcda, modal, startImosIdx++);
                } 
                CorrectionIdMmsClientModal();
            }
            finally
            {
                _matrix.EndBatchChanging();
            }
        }
        /// <summary>
        /// Синхронизация MmsClient с Imos
        /// </summary>
        public void SyncImosMmsClient(MMS_Fcda mmsFcda, int idLastModelOrIndexTable = 0, bool lastPosition = false, int idStartModel = 0)
        {
            if (!_config2.MmsFcdaSlowLogicSupported()) return;
            try
            {
                _matrix.BeginBatchChanging();
                   int modelIndex = !lastPosition && idStartModel != 0 ? idLastModelOrIndexTable + idStartModel: idLastModelOrIndexTable;

                   var mmsArray = _matrix.ImosList.Where(x => x.DiscreteSignal is CzgMmsFcdaSignal).ToArray();
                   bool haveMms = mmsArray.Any();
                   if (modelIndex < 0)
                   {
                       lastPosition = false;
                       modelIndex = 0;
                   }
                   // With no MMS rows, the row goes to StartIndex. Otherwise it goes at the row of
                   // MMS signal modelIndex, or right after it when lastPosition is set; modelIndex
                   // must be below the MMS row count or the array access throws. For example, MMS
                   // rows at 10, 11, 12 with modelIndex 2 and lastPosition give row 13 and entry
                   // position 3.
                   int imosLastIndex = !haveMms
                       ? StartIndex()
                       : lastPosition ? mmsArray[modelIndex].Index + 1
                           : mmsArray[modelIndex].Index; // обращение к индексу массива
                   modelIndex = lastPosition && haveMms ? ++modelIndex : modelIndex;
                   var mmsFcdaModal = new MmsClientVariableTableModal(modelIndex, mmsFcda.Path,
                            mmsFcda.Desc,
                            mmsFcda.TypeSignal == IEC61850.CidEnums.TypeSignal.Int ? IEC61850.CidEnums.TypeSignal.Int : IEC61850.CidEnums.TypeSignal.Float);
                    MmsClientModalList.Insert(modelIndex, mmsFcdaModal);
                    CorrectionIdMmsClientModal();
                    ImosAdd(mmsFcda, mmsFcdaModal, imosLastIndex);
                }              
            finally
            {
                _matrix.EndBatchChanging();
            }
        }

        /// <summary>
        /// Обновление данных сигналов MMS
        /// </summary>
        public void UpdateImos()
        {
            if (!_config2.MmsFcdaSlowLogicSupported()) return;
            try
            {
                _matrix.BeginBatchChanging();

                var imosMmsFcdaSignals = _matrix.ImosList.Where(imos=>imos.DiscreteSignal is CzgMmsFcdaSignal).ToList();
                var mmsFcdaProject = GetAllMMSFcda();
                if (!(imosMmsFcdaSignals.Count == mmsFcdaProject.Count))
                    throw new ArgumentException(nameof(imosMmsFcdaSignals));
                for(int i=0;i< imosMmsFcdaSignals.Count;i++)
                {
                    // The row name is rebuilt as description then path in brackets. When it
                    // changed, the row is renamed and the modal entry's Desc and Path are
                    // refreshed too.
                    var newName = $@"{mmsFcdaProject[i].Desc} ({mmsFcdaProject[i].Path})".Trim();
                    if (imosMmsFcdaSignals[i].Name != newName)
                    {
                        imosMmsFcdaSignals[i].Name = newName;
                        MmsClientModalList[i].Desc = mmsFcdaProject[i].Desc;
                        MmsClientModalList[i].Path = mmsFcdaProject[i].Path;
                    }
                    if (imosMmsFcdaSignals[i].UseInCalcEnabled != mmsFcdaProject[i].UseInCalcMeas)
                        imosMmsFcdaSignals[i].UseInCalcEnabled = mmsFcdaProject[i].UseInCalcMeas;
                }
            }
            finally
            {
                _matrix.EndBatchChanging();
            }
        }

        /// <summary>
        /// Removes every MMS signal row and clears the modal list; no renumbering is needed because
        /// the list is empty.
        /// </summary>
        public void RemoveAllImosMmsClientSignals()
        {
            if (!_config2.MmsFcdaSlowLogicSupported()) return;
            try
            {
                _matrix.BeginBatchChanging();
                _matrix.ImosList.Where(imos => imos.DiscreteSignal is CzgMmsFcdaSignal).ToList()
                    .ForEach(imos2 => _matrix.RemoveRow(imos2));
                MmsClientModalList.Clear();
            }
            finally
            {
                _matrix.EndBatchChanging();
            }
        }

        /// <summary>
        /// Finds the row holding this MMS_Fcda; if there is none, nothing changes. Otherwise the
        /// row and its modal entry are removed and the remaining Ids renumbered.
        /// </summary>
        public void RemoveImosMmsClient(MMS_Fcda mmsFcda)
        {
            if (!_config2.MmsFcdaSlowLogicSupported()) return;
            var mmsImos = _matrix.ImosList.FirstOrDefault(imos2 =>
            {
                var mms = imos2.DiscreteSignal as CzgMmsFcdaSignal;
                return mms != null && mms.MmsFcdaElement == mmsFcda;
            });
            if ((mmsImos?.Index ?? -1) >= 0)
            {
                _matrix.RemoveRow(_matrix.Rows[mmsImos.Index]);
                MmsClientModalList.Remove(((CzgMmsFcdaSignal) mmsImos.DiscreteSignal).MmsClientOfVariableTable);
                CorrectionIdMmsClientModal();
            }
                
        }

        /// <summary>
        /// A null collection throws; a null target or an empty collection does nothing. The target
        /// must already have a row, because its entry's Id is read without a null check.
        /// </summary>
        public void ImosMmsClientMove(IEnumerable<MMS_Fcda> insertMmsFcdaElements, MMS_Fcda targetMmsFcda, bool moveUp = false)
        {
            if (insertMmsFcdaElements == null) throw new ArgumentNullException(nameof(insertMmsFcdaElements));
            if (targetMmsFcda == null || insertMmsFcdaElements.IsEmpty()) return;

           var moveImosList = _matrix.ImosList.Where(imos2 =>
            {
                var mms = imos2.DiscreteSignal as CzgMmsFcdaSignal;
                return mms!=null && insertMmsFcdaElements.Any(movingMmsFcda => movingMmsFcda == mms.MmsFcdaElement);
            });
            var targetImos = _matrix.ImosList.FirstOrDefault(x =>
            {
                var mms = x.DiscreteSignal as CzgMmsFcdaSignal;
                return  mms?.MmsFcdaElement == targetMmsFcda;
            });

           var startMoveModelIdx =  ((CzgMmsFcdaSignal) targetImos.DiscreteSignal).MmsClientOfVariableTable.Id;

           // With moveUp, entries are handled from the highest Id down; each is reinserted at the
           // target entry's original Id.
           var signalsToMove = moveUp
                ? moveImosList.Select(x => (CzgMmsFcdaSignal)x.DiscreteSignal).OrderByDescending(x=>x.MmsClientOfVariableTable.Id).ToList()
                : moveImosList.Select(x => (CzgMmsFcdaSignal)x.DiscreteSignal).ToList();

            foreach (var signalToMoveModel in signalsToMove)
            {
                // The moved entry is replaced by a copy, and the signal is pointed at the copy so
                // signal and list stay linked. Ids are renumbered after each move because RemoveAt
                // relies on Id matching the index.
                var mmsVarModel = new MmsClientVariableTableModal(signalToMoveModel .MmsClientOfVariableTable);
                MmsClientModalList.RemoveAt(signalToMoveModel.MmsClientOfVariableTable.Id);
                MmsClientModalList.Insert(startMoveModelIdx, mmsVarModel);
                signalToMoveModel.MmsClientOfVariableTable = mmsVarModel;
                CorrectionIdMmsClientModal();
            }

            // The target row index is read once, and every moved row goes to that same position,
            // using each row's current Index at the time of its move.
            var targetImosPosition = targetImos.Index;


           var moveImosChainList = moveUp ? moveImosList.OrderByDescending(x => x.Index) : moveImosList;
           _matrix.BeginBatchChanging();
           foreach (var imosSignal in  moveImosChainList.ToList())
               _matrix.MoveRow(imosSignal.Index,targetImosPosition);
            _matrix.EndBatchChanging();

        }

        /// <summary>
        /// Inserts a matrix row at startImosIndex and gives it a CzgMmsFcdaSignal: MMS_Fcda_Bool
        /// for Int signals, MMS_Fcda_Float for all others. The name is trimmed, so an empty
        /// description gives just "(path)".
        /// </summary>
        private void ImosAdd(MMS_Fcda mmsFcda, MmsClientVariableTableModal mmsFcdaModal, int startImosIndex)
        {
            var imos = _matrix.AddRow(startImosIndex).Imos;
            imos.DiscreteSignal = new CzgMmsFcdaSignal(mmsFcda, mmsFcdaModal,
                mmsFcda.TypeSignal == IEC61850.CidEnums.TypeSignal.Int ? CzgDiscreteSignalType.MMS_Fcda_Bool : CzgDiscreteSignalType.MMS_Fcda_Float);
            imos.Name =
                string.Format(CultureInfo.CurrentUICulture, "{0} ({1})", mmsFcda.Desc, mmsFcda.Path).Trim();
            imos.UseInCalcEnabled = mmsFcda.UseInCalcMeas;
        }

        /// <summary>
        /// Position just after the last MMS signal row, or ImosList.Count (append) when there is
        /// none. For example, a last MMS row at index 7 gives 8; rows with no DiscreteSignal are
        /// skipped by the null-conditional checks.
        /// </summary>
        private int StartIndex() => _matrix.ImosList.LastOrDefault(x =>
        {
            return (x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.MMS_Fcda_Bool ||
                    x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.MMS_Fcda_Float);
        })?.Index + 1 ?? _matrix.ImosList.Count;


        /// <summary>
        /// Sets each entry's Id to its list position. For example, entries with Ids 0, 2, 5 become
        /// 0, 1, 2. Code here indexes the list by Id, so this runs after each insert or removal.
        /// </summary>
        private void CorrectionIdMmsClientModal()
        {
            int id = 0;
            MmsClientModalList.ToList().ForEach(x => x.Id = id++);
        }
    }
}
