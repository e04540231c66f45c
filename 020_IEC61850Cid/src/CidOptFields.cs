/*
 * Maps an OptFields element made of nine boolean flags. Load falls back to false for eight flags
 * and to true for bufOvfl. Save writes the eight flags only when they are true, and it always
 * writes bufOvfl. For example, an element with only seqNum="true" loads as seqNum true and bufOvfl
 * true, and it saves with both seqNum and bufOvfl.
 */
using static IEC61850.CidEnums;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidOptFields : CidBase
    {
        public bool seqNum;

        public bool timeStamp;

        public bool dataSet;

        public bool reasonCode;

        public bool dataRef;

        public bool entryID;

        public bool configRef;

        public bool bufOvfl;

        public bool segmentation;

        public CidOptFields(XmlElement xmlElement = null) : base(CidNodeTypes.OptFields, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            seqNum = GetAttrValueOptional(node, () => seqNum, false);
            timeStamp = GetAttrValueOptional(node, () => timeStamp, false);
            dataSet = GetAttrValueOptional(node, () => dataSet, false);
            reasonCode = GetAttrValueOptional(node, () => reasonCode, false);
            dataRef = GetAttrValueOptional(node, () => dataRef, false);
            entryID = GetAttrValueOptional(node, () => entryID, false);
            configRef = GetAttrValueOptional(node, () => configRef, false);
            // bufOvfl is the only flag whose fallback is true.
            bufOvfl = GetAttrValueOptional(node, () => bufOvfl, true);
            segmentation = GetAttrValueOptional(node, () => segmentation, false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);

            // A false flag matches its fallback, so leaving it out does not change what a later
            // Load reads.
            if (seqNum) AddAttr(doc, node, () => seqNum);
            if (timeStamp) AddAttr(doc, node, () => timeStamp);
            if (dataSet) AddAttr(doc, node, () => dataSet);
            if (reasonCode) AddAttr(doc, node, () => reasonCode);
            if (dataRef) AddAttr(doc, node, () => dataRef);
            if (entryID) AddAttr(doc, node, () => entryID);
            if (configRef) AddAttr(doc, node, () => configRef);
            if (segmentation) AddAttr(doc, node, () => segmentation);
            // bufOvfl is written whether it is true or false, unlike the flags above it.
            AddAttr(doc, node, () => bufOvfl);

            return node;
        }
    }
}
