/*
 * Models a report control block in an MMS project tree. It sits either under a data set node or
 * stands alone with a cached parent path. Its settings come from the Report base, and this class
 * adds a binding to a source logical node (prefix, class and instance) and builds a full path of
 * the form parent$BR$name or parent$RP$name. It also tailors the property grid so that each
 * setting is read-only unless the owning MMS_IED marks that service setting as Conf. Save writes
 * the computed path and all settings as attributes of a Report element, and Load strips the $BR$
 * or $RP$ suffix to get the parent path back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using MementoMaster.Classes;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using IEC61850.Types;


namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Control block
    /// </summary>
    public class MMS_Report : Report
    {
        /// <summary>
        /// Parameter behind srcPrefix. The default constructor creates it with an empty value, the
        /// tPrefix verifier and the grid name Prefix, and the other two source parameters follow
        /// the same pattern with their own verifiers.
        /// </summary>
        public Parameter<string> srcPrefixParam;
        /// <summary>
        /// Привязка к LN&gt;src/@prefix
        /// </summary>
        public string srcPrefix
        {
            get { return srcPrefixParam.Value; }
            set { srcPrefixParam.Value = value; }
        }

        public Parameter<string> srcLNClassParam;
        /// <summary>
        /// Привязка к LN&gt;src/@lnClass
        /// </summary>
        public string srcLNClass
        {
            get { return srcLNClassParam.Value; }
            set { srcLNClassParam.Value = value; }
        }

        public Parameter<string> srcLNinstParam;
        /// <summary>
        /// Привязка к LN&gt;src/@lnInst
        /// </summary>
        public string srcLNinst
        {
            get { return srcLNinstParam.Value; }
            set { srcLNinstParam.Value = value; }
        }

        /// <summary>
        /// Parent path used when the report is not under an MMS_DS. It is filled by the copy
        /// constructor from the source report's parent and by Load from the saved Path attribute.
        /// </summary>
        string _parentPath;
        public MMS_Report()
            : base("", false)
        {
            // The three source-binding parameters start empty and stay empty until the copy
            // constructor or Load fills them.
            Node61850Type = Node61850Type.MMS_Report;
            Name = "Report";

            srcLNClassParam = CreateParameter("", Veryfyers.tLNClassEnum);
            srcLNClassParam.Name = "LnClass";

            srcLNinstParam = CreateParameter("", Veryfyers.normalizedString);
            srcLNinstParam.Name = "Inst";

            srcPrefixParam = CreateParameter("", Veryfyers.tPrefix);
            srcPrefixParam.Name = "Prefix";

            // Runs before UpdateProperties, which adds option-field editors only when OptFields is
            // non-null. Load dereferences OptFields without a check, so it relies on this call.
            AddOptFields();

            UpdateProperties();
        }

        /// <summary>
        /// Converts a generic Report into an MMS report. The chained default constructor builds all
        /// parameters first and the settings are copied afterwards. The source must have a Parent,
        /// because its Path is read to fill the cached parent path.
        /// </summary>
        public MMS_Report(Report report)
            : this()
        {
            Name = report.Name;
            _parentPath = report.Parent.Path;
            Desc = report.Desc;
            IntgPd = report.IntgPd;
            Buffered = report.Buffered;
            BufTime = report.BufTime;

            if (report.OptFields != null)
            {
                // Recreates the option block if it is missing here, so that the nine flags can be
                // copied.
                if (OptFields == null) AddOptFields();
                OptFields.SeqNum = report.OptFields.SeqNum;
                OptFields.TimeStamp = report.OptFields.TimeStamp;
                OptFields.ReasonCode = report.OptFields.ReasonCode;
                OptFields.DataSet = report.OptFields.DataSet;
                OptFields.DataRef = report.OptFields.DataRef;
                OptFields.BufOvfl = report.OptFields.BufOvfl;
                OptFields.EntryId = report.OptFields.EntryId;
                OptFields.ConfigRef = report.OptFields.ConfigRef;
                OptFields.Segmentation = report.OptFields.Segmentation;
            }

            // UseTrgOps is assigned first, and the trigger flags are copied only if this instance
            // has a TrgOps block afterwards.
            UseTrgOps = report.UseTrgOps;
            if (TrgOps != null)
            {
                TrgOps.Dchg = report.TrgOps.Dchg;
                TrgOps.Qchg = report.TrgOps.Qchg;
                TrgOps.Dupd = report.TrgOps.Dupd;
                TrgOps.Period = report.TrgOps.Period;
                TrgOps.Gi = report.TrgOps.Gi;
            }
            // The source-LN binding is filled only when the source report's parent is an LN;
            // otherwise the three fields keep their empty defaults.
            var p = report.Parent as LN;
            if (p != null)
            {
                srcPrefix = p.Prefix;
                srcLNClass = p.LnClass;
                srcLNinst = p.Inst;
            }
        }


        /// <summary>
        /// Builds the MMS path from ParentPath. The last $-separated segment is dropped when there
        /// is more than one, then $BR$ (buffered) or $RP$ is appended, followed by the name.
        /// Example: ParentPath LD0/LLN0$DS1 with Buffered false and Name rcb1 gives
        /// LD0/LLN0$RP$rcb1, and a null ParentPath gives $RP$rcb1.
        /// </summary>
        public override string Path
        {
            get
            {
                var tmp = (ParentPath ?? string.Empty).Split('$').ToList();
                // A single-segment parent, such as the one Load restores, is kept whole.
                if (tmp.Count > 1)
                    tmp.Remove(tmp.Last());

                return String.Join(@"$", tmp) + @"$" + (Buffered ? "BR" : "RP") + @"$" + Name;
            }
        }
        /// <summary>
        /// is report or break report inctuded in DataSet
        /// </summary>
        public bool IsAttached
        {
            get
            {
                // False when there is no MMS_LD ancestor. Otherwise true when any MMS_DS anywhere
                // below that device references this report as its MMSReport.
                var l = GetParent<MMS_LD>();
                return l != null && l.GetAllSubElements<MMS_DS>().Any(x => x.MMSReport == this);
            }
        }

        public string ParentPath
        {
            // Under a data set the path is read live from the parent. Elsewhere the cached value
            // is used, which stays null if neither the copy constructor nor Load set it.
            get { return Parent is MMS_DS ? Parent.Path : _parentPath; }
        }

        /// <summary>
        /// номер клиента в папке Client в котором находится репорт
        /// </summary>
        /// <returns></returns>
        public int GetClientInst()
        {
            // Returns the 1-based position of the enclosing MMS_IED among the FolderIEC61850
            // ancestor's direct children, so the third child gives 3. Throws when there is no such
            // folder. If the IED is missing or is not a direct child, IndexOf yields -1 and the
            // result is 0.
            var cf = GetParent<FolderIEC61850>();
            if (cf == null) throw new NullReferenceException("clientFolder");

            var ied = GetParent<MMS_IED>();

            return cf.SubElements.IndexOf(ied) + 1;
        }

        public MMS_IED MMS_IED
        {
            get { return GetParent<MMS_IED>(); }
        }

        #region PropertiesGrid

        /// <summary>
        /// Starts from the base grid and removes the base entries listed below by name. It then
        /// adds replacement editors grouped in the MMS report settings category. Each read-only
        /// flag is computed from the owning IED's service settings at the moment of the call, so
        /// the method must run again for the flags to follow a change of IED.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            RemoveProperty("DataSet");
            RemoveProperty("rptID");
            RemoveProperty("confRev");
            RemoveProperty("buffered");
            RemoveProperty("bufTime");
            RemoveProperty("indexed");
            RemoveProperty("intgPd");
            RemoveProperty("Use RptEnabled");
            RemoveProperty("Use TrgOps");
            RemoveProperty("max");
            RemoveProperty("includeAll");

            // Path property overrides
            if (PathProperty != null)
            {
                PathProperty.Category = Properties.Resources.MMS_DS_MmsReportSettingsCategory_Name;
                PathProperty.Name = Properties.Resources.LogicalDevice_PathProperty_Name;
                AddReplaceProperty(PathProperty);
            }

            // Desc property overrides
            if (DescProperty != null)
            {
                DescProperty.Category = Properties.Resources.MMS_DS_MmsReportSettingsCategory_Name;
                DescProperty.Name = Properties.Resources.LogicalDevice_DescProperty_Name;
                AddReplaceProperty(DescProperty);
            }

            // Integrity period editor. The setter unboxes to uint, so a boxed value of any other
            // type, such as an int, throws; the setter then reports false and leaves IntgPd
            // unchanged.
            var intDP =
                new PropParameter(this, Properties.Resources.MMS_SendPeriod,
                                  (o) =>
                                      {
                                          try
                                          {
                                              IntgPd = (uint) o;
                                          }
                                          catch (Exception)
                                          {
                                              return false;
                                          }
                                          return true;
                                      }, () => IntgPd, IntgPd.GetType())
                    {Category = Properties.Resources.MMS_DS_MmsReportSettingsCategory_Name};
            // Editable only when an MMS_IED ancestor exists and its IntgPd service setting is
            // Conf. Buffer time, name, option fields and triggers follow the same rule, each with
            // its own setting.
            intDP.ReadOnly = MMS_IED == null || MMS_IED.IntgPdRSType != IEC61850.CidEnums.ServiceSettingsEnum.Conf;
            AddReplaceProperty(intDP);

            var bufTimePP =
                new PropParameter(this, Properties.Resources.MMS_DataBuffTime,
                                  (o) =>
                                      {
                                          try
                                          {
                                              BufTime = (uint) o;
                                          }
                                          catch (Exception)
                                          {
                                              return false;
                                          }
                                          return true;
                                      },
                                  () => BufTime, BufTime.GetType())
                    {Category = Properties.Resources.MMS_DS_MmsReportSettingsCategory_Name};
            bufTimePP.ReadOnly = MMS_IED == null || MMS_IED.BufTimeRSType != IEC61850.CidEnums.ServiceSettingsEnum.Conf;
            AddReplaceProperty(bufTimePP);

            // cbName property overrides
            if (NameProperty != null)
            {
                NameProperty.Category = Properties.Resources.MMS_DS_MmsReportSettingsCategory_Name;
                NameProperty.Name = Properties.Resources.MMS_DS_MmsReportNameProperty_Name;
                NameProperty.ReadOnly = MMS_IED == null || MMS_IED.CBNameRSType != IEC61850.CidEnums.ServiceSettingsEnum.Conf;
                AddReplaceProperty(NameProperty);
            }
            // The Buffered editor gets no read-only rule. Changing it switches Path between the
            // $BR$ and $RP$ forms.
            AddReplaceProperty(new PropParameter(this, Properties.Resources.MMS_DS_MmsReportBufferedProperty_Name,
                                                 (o) =>
                                                     {
                                                         try
                                                         {
                                                             Buffered = (bool) o;
                                                         }
                                                         catch (Exception)
                                                         {
                                                             return false;
                                                         }
                                                         return true;
                                                     }
                                                 , () => Buffered, Buffered.GetType())
                    {Category = Properties.Resources.MMS_DS_MmsReportSettingsCategory_Name});

            // Gives the option-field editors their display names and adds them. It then sets
            // read-only on every entry in OptFields.PropertiesParam from the IED's OptFields
            // setting. The segmentation editor is added without the null check the others have.
            if (OptFields != null)
            {
                bool readOnly = MMS_IED == null || MMS_IED.OptFieldsRSType != IEC61850.CidEnums.ServiceSettingsEnum.Conf;
                if (OptFields.SeqNumProperty != null)
                {
                    OptFields.SeqNumProperty.Name = @"sequence-number";
                    AddReplaceProperty(OptFields.SeqNumProperty);
                }
                if (OptFields.TimeStampProperty != null)
                {
                    OptFields.TimeStampProperty.Name = @"report-time-stamp";
                    AddReplaceProperty(OptFields.TimeStampProperty);
                }
                if (OptFields.ReasonCodeProperty != null)
                {
                    OptFields.ReasonCodeProperty.Name = @"reason-for-inclusion";
                    AddReplaceProperty(OptFields.ReasonCodeProperty);
                }
                if (OptFields.DataSetProperty != null)
                {
                    OptFields.DataSetProperty.Name = @"data-set-name";
                    AddReplaceProperty(OptFields.DataSetProperty);
                }
                if (OptFields.DataRefProperty != null)
                {
                    OptFields.DataRefProperty.Name = @"data-reference";
                    AddReplaceProperty(OptFields.DataRefProperty);
                }
                if (OptFields.BufOvflProperty != null)
                {
                    OptFields.BufOvflProperty.Name = @"buffer-overflow";
                    AddReplaceProperty(OptFields.BufOvflProperty);
                }
                if (OptFields.EntryIdProperty != null)
                {
                    OptFields.EntryIdProperty.Name = @"entryID";
                    AddReplaceProperty(OptFields.EntryIdProperty);
                }
                if (OptFields.ConfigRefProperty != null)
                {
                    OptFields.ConfigRefProperty.Name = @"conf-revision";
                    AddReplaceProperty(OptFields.ConfigRefProperty);
                }
                AddReplaceProperty(OptFields.SegmentationProperty);

                OptFields.PropertiesParam.ForEach(x => x.ReadOnly = readOnly);
            }
            if (TrgOps != null)
            {
                // Trigger editors follow the same pattern, with read-only taken from the IED's
                // TrgOps setting.
                bool readOnly = MMS_IED == null || MMS_IED.TrgOpsRSType != IEC61850.CidEnums.ServiceSettingsEnum.Conf;
                if (TrgOps.DchgProperty != null)
                {
                    TrgOps.DchgProperty.Name = @"data-change";
                    AddReplaceProperty(TrgOps.DchgProperty);
                }
                if (TrgOps.QchgProperty != null)
                {
                    TrgOps.QchgProperty.Name = @"quality-change";
                    AddReplaceProperty(TrgOps.QchgProperty);
                }
                if (TrgOps.DupdProperty != null)
                {
                    TrgOps.DupdProperty.Name = @"data-update";
                    AddReplaceProperty(TrgOps.DupdProperty);
                }
                if (TrgOps.GiProperty != null)
                {
                    TrgOps.GiProperty.Name = @"general-interrogation";
                    AddReplaceProperty(TrgOps.GiProperty);
                }
                if (TrgOps.PeriodProperty != null)
                {
                    // The period editor is removed by reference before it is renamed and added
                    // back under the name integrity.
                    RemoveProperty(TrgOps.PeriodProperty);
                    TrgOps.PeriodProperty.Name = @"integrity";
                    AddReplaceProperty(TrgOps.PeriodProperty);
                }

                TrgOps.PropertiesParam.ForEach(x => x.ReadOnly = readOnly);
            }
        }
        #endregion

        #region SaveLoad

        /// <summary>
        /// Appends a Report element to xmlElement. Path is written as the computed full path, which
        /// Load turns back into the parent path. Desc is written only when it is not blank, option
        /// flags only when OptFields exists, trigger flags only when UseTrgOps is set, and max only
        /// when UseRptEnabled is set.
        /// </summary>
        public override void Save(XmlDocument doc, XmlElement xmlElement)
        {
            var xmlElem = doc.CreateElement("Report");
            xmlElement.AppendChild(xmlElem);

            CidBase.AddAttr(doc, xmlElem, "Path", Path);
            CidBase.AddAttr(doc, xmlElem, "Name", Name);
            if (Desc.Trim() != "")
                CidBase.AddAttr(doc, xmlElem, "Desc", Desc);
            CidBase.AddAttr(doc, xmlElem, "intgPd", IntgPd);
            CidBase.AddAttr(doc, xmlElem, "rptID", RptID);
            CidBase.AddAttr(doc, xmlElem, "confRev", ConfRev);
            CidBase.AddAttr(doc, xmlElem, "buffered", Buffered);
            CidBase.AddAttr(doc, xmlElem, "bufTime", BufTime);
            CidBase.AddAttr(doc, xmlElem, "indexed", Indexed);
            if (OptFields != null)
            {
                CidBase.AddAttr(doc, xmlElem, "SeqNum", OptFields.SeqNum);
                CidBase.AddAttr(doc, xmlElem, "TimeStamp", OptFields.TimeStamp);
                CidBase.AddAttr(doc, xmlElem, "ReasonCode", OptFields.ReasonCode);
                CidBase.AddAttr(doc, xmlElem, "DataSet", OptFields.DataSet);
                CidBase.AddAttr(doc, xmlElem, "DataRef", OptFields.DataRef);
                CidBase.AddAttr(doc, xmlElem, "BufOvfl", OptFields.BufOvfl);
                CidBase.AddAttr(doc, xmlElem, "EntryId", OptFields.EntryId);
                CidBase.AddAttr(doc, xmlElem, "ConfigRef", OptFields.ConfigRef);
                CidBase.AddAttr(doc, xmlElem, "Segmentation", OptFields.Segmentation);
            }
            CidBase.AddAttr(doc, xmlElem, "UseTrgOps", UseTrgOps);
            if (UseTrgOps)
            {
                CidBase.AddAttr(doc, xmlElem, "dchg", TrgOps.Dchg);
                CidBase.AddAttr(doc, xmlElem, "qchg", TrgOps.Qchg);
                CidBase.AddAttr(doc, xmlElem, "dupd", TrgOps.Dupd);
                CidBase.AddAttr(doc, xmlElem, "period", TrgOps.Period);
                CidBase.AddAttr(doc, xmlElem, "gi", TrgOps.Gi);
                CidBase.AddAttr(doc, xmlElem, "includeAll", TrgOps.IncludeAll);
            }
            CidBase.AddAttr(doc, xmlElem, "useRptEnabled", UseRptEnabled);
            if (UseRptEnabled)
                CidBase.AddAttr(doc, xmlElem, "max", RptEnabled.Max);

            CidBase.AddAttr(doc, xmlElem, "srcPrefix", srcPrefix);
            CidBase.AddAttr(doc, xmlElem, "srcLNClass", srcLNClass);
            CidBase.AddAttr(doc, xmlElem, "srcLNinst", srcLNinst);
        }


        /// <summary>
        /// Reads the attributes written by Save; any absent attribute falls back to false, 0 or an
        /// empty string. Name must be read before Path, because the path suffix is stripped using
        /// the name.
        /// </summary>
        public override void Load(XmlElement node)
        {
            Name = CidBase.GetAttrValue(node, "Name", "");
            _parentPath = CidBase.GetAttrValue(node, "Path", "");
            // Removes $BR$ or $RP$ together with the name, which is Name.Length + 4 characters.
            // Example: Name rcb1 and Path LD0/LLN0$RP$rcb1 leave LD0/LLN0. A path without either
            // suffix is kept as it is.
            if (_parentPath.EndsWith(@"$BR$" + Name) || _parentPath.EndsWith(@"$RP$" + Name))
                _parentPath = _parentPath.Substring(0, _parentPath.Length - Name.Length - 4);
            Desc = CidBase.GetAttrValue(node, "Desc", "");
            IntgPd = CidBase.GetAttrValue(node, "intgPd", 0u);
            RptID = CidBase.GetAttrValue(node, "rptID", "");
            ConfRev = CidBase.GetAttrValue(node, "confRev", 0u);
            Buffered = CidBase.GetAttrValue(node, "buffered", false);
            BufTime = CidBase.GetAttrValue(node, "bufTime", 0u);
            Indexed = CidBase.GetAttrValue(node, "indexed", false);
            OptFields.SeqNum = CidBase.GetAttrValue(node, "SeqNum", false);
            OptFields.TimeStamp = CidBase.GetAttrValue(node, "TimeStamp", false);
            OptFields.ReasonCode = CidBase.GetAttrValue(node, "ReasonCode", false);
            OptFields.DataSet = CidBase.GetAttrValue(node, "DataSet", false);
            OptFields.DataRef = CidBase.GetAttrValue(node, "DataRef", false);
            OptFields.BufOvfl = CidBase.GetAttrValue(node, "BufOvfl", false);
            OptFields.EntryId = CidBase.GetAttrValue(node, "EntryId", false);
            OptFields.ConfigRef = CidBase.GetAttrValue(node, "ConfigRef", false);
            OptFields.Segmentation = CidBase.GetAttrValue(node, "Segmentation", false);
            UseTrgOps = CidBase.GetAttrValue(node, "UseTrgOps", false);
            // Trigger flags are read whenever a TrgOps block exists, regardless of UseTrgOps. When
            // Save skipped them because UseTrgOps was false, they load as false.
            if (TrgOps != null)
            {
                TrgOps.Dchg = CidBase.GetAttrValue(node, "dchg", false);
                TrgOps.Qchg = CidBase.GetAttrValue(node, "qchg", false);
                TrgOps.Dupd = CidBase.GetAttrValue(node, "dupd", false);
                TrgOps.Period = CidBase.GetAttrValue(node, "period", false);
                TrgOps.Gi = CidBase.GetAttrValue(node, "gi", false);
                TrgOps.IncludeAll = CidBase.GetAttrValue(node, "includeAll", false);
            }
            UseRptEnabled = CidBase.GetAttrValue(node, "useRptEnabled", false);
            // Likewise, max is read whenever RptEnabled exists and defaults to 0 when Save omitted
            // it.
            if (RptEnabled != null)
                RptEnabled.Max = CidBase.GetAttrValue(node, "max", 0u);

            // Source binding is restored last and defaults to empty strings for files without
            // these attributes.
            srcPrefix = CidBase.GetAttrValue(node, "srcPrefix", string.Empty);
            srcLNClass = CidBase.GetAttrValue(node, "srcLNClass", string.Empty);
            srcLNinst = CidBase.GetAttrValue(node, "srcLNinst", string.Empty);
        }
        #endregion
    }
}
