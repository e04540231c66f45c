/*
 * Models the Services element: a nameLength attribute plus one typed field for each recognised
 * child element, each built from the XML and registered with AddChild. Load scans the direct child
 * elements once per service type, keeps the first match, and sets the field to null when no match
 * is present. The children take different shapes: yes/no flags, elements with max, and dedicated
 * classes for settings, ConfLNs and client services. This Save override handles only nameLength.
 */
namespace IEC61850.Cid
{
    #region >> using

    using System.Linq;
    using System.Xml;

    using IEC61850;


    #endregion

    public class CidServices : CidBase
    {
        #region >> variables

        /// <summary>
        /// Load passes 32 as the default, and Save omits the attribute when the value is 32.
        /// </summary>
        public uint nameLength;

        /// <summary>
        /// Every field below is null unless Load found a matching child element, so callers must
        /// check for null before use.
        /// </summary>
        public CidServiceWithOptionalMax DynAssociation;
        public CidSettingGroups SettingGroups;

        public CidServiceYesNo GetDirectory;
        public CidServiceYesNo GetDataObjectDefinition;
        public CidServiceYesNo DataObjectDirectory;
        public CidServiceYesNo GetDataSetValue;
        public CidServiceYesNo SetDataSetValue;
        public CidServiceYesNo DataSetDirectory;
        public CidServiceForConfDataSet ConfDataSet;
        public CidServiceWithMaxAndMaxAttributes DynDataSet;
        public CidServiceYesNo ReadWrite;
        public CidServiceYesNo TimerActivatedControl;
        public CidServiceConfReportControl ConfReportControl;
        public CidServiceYesNo GetCBValues;
        public CidServiceWithMax ConfLogControl;

        public CidReportSettings ReportSettings;
        public CidLogSettings LogSettings;

        public CidGSESettings GSESettings;
        public CidSMVSettings SMVSettings;
        public CidServiceYesNo GSEDir;
        public CidServiceWithMax GOOSE;
        public CidServiceWithMax GSSE;

        public CidServiceWithMax SMVsc;

        public CidServiceYesNo FileHandling;
        public CidConfLNs ConfLNs;
        public CidClientServices ClientServices;

        public CidServiceYesNo ConfLdName;
        public CidServiceWithMax SupSubscription;
        public CidServiceWithMax ConfSigRef;

        #endregion

        /// <summary>
        /// Load runs from the constructor; with a null element it returns early, leaving nameLength
        /// at 0 and every child field null.
        /// </summary>
        public CidServices(XmlElement xmlElement = null) :
            base(CidEnums.CidNodeTypes.Services, xmlElement)
        {
            Load(xmlElement);
        }


        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // Guards against null and differently named elements; on this early return, all fields
            // keep their earlier values.
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            XmlElement e = xmlElement;

            // Example: nameLength="64" loads as 64 and is saved back, while a missing attribute
            // gets the 32 default, which Save then leaves out.
            nameLength = GetAttrValueOptional(e, () => nameLength, 32u);

            // This is a lazy sequence of direct child elements only, skipping text and comment
            // nodes; each query below enumerates ChildNodes afresh, and deeper descendants are not
            // seen.
            var children = e.ChildNodes.OfType<XmlElement>();

            // Matching compares the qualified Name with the enum member's ToString, so the tag
            // must match case for case and carry no namespace prefix. FirstOrDefault keeps only
            // the first of any duplicate elements and yields null when there is none, which also
            // clears a value left by an earlier Load.
            DynAssociation = children.Where(x => x.Name == CidEnums.CidNodeTypes.DynAssociation.ToString())
                .Select(x => new CidServiceWithOptionalMax(CidEnums.CidNodeTypes.DynAssociation, x)).FirstOrDefault();
            // AddChild runs in the order of these statements, not in the order the elements appear
            // in the XML.
            if (DynAssociation != null) AddChild(DynAssociation);

            // The generic service classes are handed the node type that was matched, whereas
            // dedicated classes such as CidSettingGroups take only the element.
            SettingGroups = children.Where(x => x.Name == CidEnums.CidNodeTypes.SettingGroups.ToString())
                .Select(x => new CidSettingGroups(x)).FirstOrDefault();
            if (SettingGroups != null) AddChild(SettingGroups);


            // GetDirectory and the other CidServiceYesNo children have no fields of their own; a
            // non-null field records that the element was present.
            GetDirectory = children.Where(x => x.Name == CidEnums.CidNodeTypes.GetDirectory.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.GetDirectory, x)).FirstOrDefault();
            if (GetDirectory != null) AddChild(GetDirectory);

            GetDataObjectDefinition = children.Where(x => x.Name == CidEnums.CidNodeTypes.GetDataObjectDefinition.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.GetDataObjectDefinition, x)).FirstOrDefault();
            if (GetDataObjectDefinition != null) AddChild(GetDataObjectDefinition);

            DataObjectDirectory = children.Where(x => x.Name == CidEnums.CidNodeTypes.DataObjectDirectory.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.DataObjectDirectory, x)).FirstOrDefault();
            if (DataObjectDirectory != null) AddChild(DataObjectDirectory);

            GetDataSetValue = children.Where(x => x.Name == CidEnums.CidNodeTypes.GetDataSetValue.ToString())
               .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.GetDataSetValue, x)).FirstOrDefault();
            if (GetDataSetValue != null) AddChild(GetDataSetValue);

            SetDataSetValue = children.Where(x => x.Name == CidEnums.CidNodeTypes.SetDataSetValue.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.SetDataSetValue, x)).FirstOrDefault();
            if (SetDataSetValue != null) AddChild(SetDataSetValue);

            DataSetDirectory = children.Where(x => x.Name == CidEnums.CidNodeTypes.DataSetDirectory.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.DataSetDirectory, x)).FirstOrDefault();
            if (DataSetDirectory != null) AddChild(DataSetDirectory);

            // ConfDataSet and ConfReportControl use dedicated service classes instead of the
            // generic ones.
            ConfDataSet = children.Where(x => x.Name == CidEnums.CidNodeTypes.ConfDataSet.ToString())
                .Select(x => new CidServiceForConfDataSet(CidEnums.CidNodeTypes.ConfDataSet, x)).FirstOrDefault();
            if (ConfDataSet != null) AddChild(ConfDataSet);

            // DynDataSet is the only child read as CidServiceWithMaxAndMaxAttributes, which adds
            // an optional maxAttributes to max.
            DynDataSet = children.Where(x => x.Name == CidEnums.CidNodeTypes.DynDataSet.ToString())
                .Select(x => new CidServiceWithMaxAndMaxAttributes(CidEnums.CidNodeTypes.DynDataSet, x)).FirstOrDefault();
            if (DynDataSet != null) AddChild(DynDataSet);

            ReadWrite = children.Where(x => x.Name == CidEnums.CidNodeTypes.ReadWrite.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.ReadWrite, x)).FirstOrDefault();
            if (ReadWrite != null) AddChild(ReadWrite);

            TimerActivatedControl = children
                .Where(x => x.Name == CidEnums.CidNodeTypes.TimerActivatedControl.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.TimerActivatedControl, x)).FirstOrDefault();
            if (TimerActivatedControl != null) AddChild(TimerActivatedControl);

            ConfReportControl = children
                .Where(x => x.Name == CidEnums.CidNodeTypes.ConfReportControl.ToString())
                .Select(x => new CidServiceConfReportControl(CidEnums.CidNodeTypes.ConfReportControl, x)).FirstOrDefault();
            if (ConfReportControl != null) AddChild(ConfReportControl);

            GetCBValues = children.Where(x => x.Name == CidEnums.CidNodeTypes.GetCBValues.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.GetCBValues, x)).FirstOrDefault();
            if (GetCBValues != null) AddChild(GetCBValues);

            // Elements read as CidServiceWithMax, here and for GOOSE, GSSE, SMVsc, SupSubscription
            // and ConfSigRef, always write max back on save, even when it is 0.
            ConfLogControl = children.Where(x => x.Name == CidEnums.CidNodeTypes.ConfLogControl.ToString())
                .Select(x => new CidServiceWithMax(CidEnums.CidNodeTypes.ConfLogControl, x)).FirstOrDefault();
            if (ConfLogControl != null) AddChild(ConfLogControl);

            // ReportSettings, LogSettings, GSESettings and SMVSettings come from dedicated classes
            // that are constructed from the element alone.
            ReportSettings = children.Where(x => x.Name == CidEnums.CidNodeTypes.ReportSettings.ToString())
                .Select(x => new CidReportSettings(x)).FirstOrDefault();
            if (ReportSettings != null) AddChild(ReportSettings);

            LogSettings = children.Where(x => x.Name == CidEnums.CidNodeTypes.LogSettings.ToString())
                .Select(x => new CidLogSettings(x)).FirstOrDefault();
            if (LogSettings != null) AddChild(LogSettings);


            GSESettings = children.Where(x => x.Name == CidEnums.CidNodeTypes.GSESettings.ToString())
                .Select(x => new CidGSESettings(x)).FirstOrDefault();
            if (GSESettings != null) AddChild(GSESettings);

            SMVSettings = children.Where(x => x.Name == CidEnums.CidNodeTypes.SMVSettings.ToString())
                .Select(x => new CidSMVSettings(x)).FirstOrDefault();
            if (SMVSettings != null) AddChild(SMVSettings);

            GSEDir = children.Where(x => x.Name == CidEnums.CidNodeTypes.GSEDir.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.GSEDir, x)).FirstOrDefault();
            if (GSEDir != null) AddChild(GSEDir);


            GOOSE = children.Where(x => x.Name == CidEnums.CidNodeTypes.GOOSE.ToString())
                .Select(x => new CidServiceWithMax(CidEnums.CidNodeTypes.GOOSE, x)).FirstOrDefault();
            if (GOOSE != null) AddChild(GOOSE);

            GSSE = children.Where(x => x.Name == CidEnums.CidNodeTypes.GSSE.ToString())
                .Select(x => new CidServiceWithMax(CidEnums.CidNodeTypes.GSSE, x)).FirstOrDefault();
            if (GSSE != null) AddChild(GSSE);


            SMVsc = children.Where(x => x.Name == CidEnums.CidNodeTypes.SMVsc.ToString())
                .Select(x => new CidServiceWithMax(CidEnums.CidNodeTypes.SMVsc, x)).FirstOrDefault();
            if (SMVsc != null) AddChild(SMVsc);


            FileHandling = children.Where(x => x.Name == CidEnums.CidNodeTypes.FileHandling.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.FileHandling, x)).FirstOrDefault();
            if (FileHandling != null) AddChild(FileHandling);

            ConfLNs = children.Where(x => x.Name == CidEnums.CidNodeTypes.ConfLNs.ToString())
                .Select(x => new CidConfLNs(x)).FirstOrDefault();
            if (ConfLNs != null) AddChild(ConfLNs);

            ClientServices = children.Where(x => x.Name == CidEnums.CidNodeTypes.ClientServices.ToString())
                .Select(x => new CidClientServices(x)).FirstOrDefault();
            if (ClientServices != null) AddChild(ClientServices);

            ConfLdName = children.Where(x => x.Name == CidEnums.CidNodeTypes.ConfLdName.ToString())
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.ConfLdName, x)).FirstOrDefault();
            if (ConfLdName != null) AddChild(ConfLdName);

            SupSubscription = children.Where(x => x.Name == CidEnums.CidNodeTypes.SupSubscription.ToString())
                .Select(x => new CidServiceWithMax(CidEnums.CidNodeTypes.SupSubscription, x)).FirstOrDefault();
            if (SupSubscription != null) AddChild(SupSubscription);

            // ConfSigRef is the last match; any child element whose name is not listed in these
            // statements is ignored by this Load.
            ConfSigRef = children.Where(x => x.Name == CidEnums.CidNodeTypes.ConfSigRef.ToString())
                .Select(x => new CidServiceWithMax(CidEnums.CidNodeTypes.ConfSigRef, x)).FirstOrDefault();
            if (ConfSigRef != null) AddChild(ConfSigRef);
        }


        /// <summary>
        /// nameLength is written only when it is not 32, and this override writes none of the typed
        /// child fields itself.
        /// </summary>
        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var element = base.Save(doc, xmlElement);

            if (this.nameLength != 32)
                AddAttr(doc, element, () => nameLength);

            return element;
        }
    }
}
