/*
 * Signal element built on CidLink that adds one attrType enum attribute, read in Load and always
 * written back in Save.
 */
namespace IEC61850.Cid
{
    #region >> using

    using System.Xml;

    using IEC61850;

    #endregion

    public class CidSignal : CidLink
    {
        #region >> variables

        public CidEnums.AttrType attrType;

        #endregion

        public CidSignal(XmlElement xmlElement = null) :
            base(CidEnums.CidNodeTypes.Signal, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // LocalName is compared, so a prefixed tag still matches the node name.
            if (xmlElement == null ||
                xmlElement.LocalName != NodeName) return;

            XmlElement e = xmlElement;
            // stVal_Bool is the default passed for attrType.
            attrType = GetAttrValue(e, () => attrType, CidEnums.AttrType.stVal_Bool, false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var element = base.Save(doc, xmlElement);

            AddAttr(doc, element, () => attrType);

            return element;
        }
    }
}
