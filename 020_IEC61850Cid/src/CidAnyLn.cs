/*
 * Abstract base for logical-node elements. Load reads lnType, then wraps DataSet, ReportControl,
 * LogControl, DOI, the first Inputs and Log children as nodes in the shared child collection,
 * which the list properties filter by type on each access. lnType is also the key that LNodeType
 * uses in the data type templates. When a PrivateMelrevio node is present, its Signal and Control
 * children are parsed into that private node. Save writes only lnType on top of the base
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public abstract class CidAnyLn : CidUnNaming
    {
        public string lnType; // Required attribute. Identifies the Logical Node Type definition in the DataTypeTemplates section.
        public List<CidDataSet> DataSetList { get { return childs.OfType<CidDataSet>().ToList(); } }
        public List<CidReportControl> ReportControlList { get { return childs.OfType<CidReportControl>().ToList(); } }
        public List<CidDoi> DoiList { get { return childs.OfType<CidDoi>().ToList(); } }
        public CidInputs Inputs; // Optional
        public List<CidLog> Log { get { return childs.OfType<CidLog>().ToList(); } } 
        public List<CidLogControl> LogControl { get { return childs.OfType<CidLogControl>().ToList(); } }
        /// <summary>
        /// Looked up on every access rather than cached, so it follows later changes to lnType.
        /// </summary>
        public CidLNodeType LNodeType { get { return CidScl.DataTypeTemplates.GetLNodeType(lnType); } }

        /// <summary>
        /// This constructor does not call Load itself.
        /// </summary>
        public CidAnyLn(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null)
            : base(nType, xmlElement)
        {
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var el = xmlElement;

            lnType = GetAttrValue<string>(el, () => lnType, "");

            var xmlChilds = el.ChildNodes.OfType<XmlElement>();

            AddChilds(xmlChilds.Where(x=>x.Name=="DataSet").Select(x=>new CidDataSet(x)));
            AddChilds(xmlChilds.Where(x=>x.Name=="ReportControl").Select(x=>new CidReportControl(x)));
            AddChilds(xmlChilds.Where(x=>x.Name=="LogControl").Select(x=>new CidLogControl(x)));
            AddChilds(xmlChilds.Where(x => x.Name == "DOI").Select(x => new CidDoi(x)));

            // Only the first Inputs child is used; without one, Inputs stays null and nothing is
            // added.
            Inputs = xmlChilds.Where(x=>x.Name=="Inputs").Select(x=>new CidInputs(x)).FirstOrDefault();
            if (Inputs != null) AddChild(Inputs);

            AddChilds(xmlChilds.Where(x => x.Name == "Log").Select(x => new CidLog(x)));

            //PrivateList extracting
            if (PrivateMelrevio != null)
            {
                // PrivateMelrevio searches the children already added, so this step relies on the
                // Private nodes being loaded earlier in Load. LocalName is compared, so prefixed
                // elements such as p:Signal also match.
                PrivateMelrevio.AddChilds(PrivateMelrevio.XmlElement.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "Signal").Select(x => new CidSignal(x)));
                PrivateMelrevio.AddChilds(PrivateMelrevio.XmlElement.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "Control").Select(x => new CidControlPrivate(x)));
            }
        }


        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);

            AddAttr(doc, el, () => lnType);

            return el;
        }
    }
}
