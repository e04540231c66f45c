/*
 * Generic service elements used by the Services node: one that always carries max, one that adds
 * an optional maxAttributes, one whose max is optional, and one with no fields of its own. Each
 * constructor passes the node type and element to CidBase and then calls Load. Save mirrors Load,
 * and the optional forms leave out any attribute that is zero.
 */
namespace IEC61850.Cid
{
    #region >> using

    using System.Xml;

    #endregion

    public class CidServiceWithMax : CidBase
    {
        #region >> variables

        public uint max;

        #endregion

        public CidServiceWithMax(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) :
            base(nType, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            XmlElement e = xmlElement;
            max = GetAttrValue<uint>(e, () => max, 0);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var element = base.Save(doc, xmlElement);

            // max is written unconditionally, even when it is 0, unlike in
            // CidServiceWithOptionalMax below.
            AddAttr(doc, element, () => max);

            return element;
        }
    }

    public class CidServiceWithMaxAndMaxAttributes : CidServiceWithMax
    {
        #region >> variables

        public uint maxAttributes;

        #endregion

        public CidServiceWithMaxAndMaxAttributes(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) :
            base(nType, xmlElement)
        {
            // Load is virtual, so the base constructor's call has already reached this override;
            // this call reads max and maxAttributes once more.
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            XmlElement e = xmlElement;
            maxAttributes = GetAttrValueOptional(e, () => maxAttributes, 0u);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var element = base.Save(doc, xmlElement);

            // Zero stands for absent: Load passes 0u as the default and Save skips 0, so an
            // element without maxAttributes round-trips without gaining one.
            if (maxAttributes != 0)
                AddAttr(doc, element, () => maxAttributes);

            return element;
        }
    }

    public class CidServiceWithOptionalMax : CidBase
    {
        #region >> variables

        public uint max;

        #endregion

        public CidServiceWithOptionalMax(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) :
            base(nType, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            XmlElement e = xmlElement;
            max = GetAttrValueOptional(e, () => max, 0u);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var element = base.Save(doc, xmlElement);

            // This follows the same rule as maxAttributes: both max="0" and a missing max are
            // saved with no max attribute.
            if (max != 0)
                AddAttr(doc, element, () => max);

            return element;
        }
    }

    /// <summary>
    /// This class adds no fields; reading and writing are left to the Load and Save inherited from
    /// CidBase.
    /// </summary>
    public class CidServiceYesNo : CidBase
    {
        public CidServiceYesNo(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) :
            base(nType, xmlElement)
        {
            Load(xmlElement);
        }
    }
}
