/*
 * Tree node that groups MMS report control blocks and stores them as one block. Save writes a
 * Reports element and lets each MMS_Report child append its own Report element inside it. Load
 * creates one new MMS_Report per Report child element and adds it, and PackToCid gives the base
 * packing a fresh Cid.
 */
using System.Linq;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using System.Xml;


namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class MMS_ReportsFolder : BaseElement61850
    {
        public MMS_ReportsFolder()
            : base(Node61850Type.MMS_ReportFolder)
        {
        }


        #region SaveLoad

        public override void Save(XmlDocument doc, XmlElement xmlElement)
        {
            var reportsElem = doc.CreateElement("Reports");
            xmlElement.AppendChild(reportsElem);

            // Only MMS_Report children are saved; other sub-elements are skipped.
            var tableControls = SubElements.OfType<MMS_Report>().ToList();
            tableControls.ForEach(x => x.Save(doc, reportsElem));
        }

        public override void Load(XmlElement node)
        {
            // Child elements with any other name are ignored.
            var reports = node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "Report").ToList();
            foreach (var controlElem in reports)
            {
                var control = new MMS_Report();
                control.Load(controlElem);
                AddElement(control);
            }
        }

        public override CidBase PackToCid()
        {
            var rtn = new Cid();

            return PackToCid(rtn);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var rtn = cid as Cid;
            // Only a Cid target is accepted; any other CidBase, or null, throws ArgumentException.
            if (rtn == null) throw new System.ArgumentException();

            var cidT = base.PackToCid(rtn);
            return cidT;
        }
        #endregion
    }
}
