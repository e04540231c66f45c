/*
 * Models a BitRate element: unit and multiplier attributes plus an unsigned value held as the
 * element's text. Load falls back to "b/s" and M for the attributes. Save always writes both
 * attributes and the text.
 */
using System;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidBitRate : CidBase
    {
        public string unit;
        public uint value;
        public CidEnums.UnitMultiplierEnum multiplier;

        public CidBitRate(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.BitRate, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var el = xmlElement;

            unit = GetAttrValueOptional<string>(el, () => unit, "b/s");
            multiplier = GetAttrValueOptional<CidEnums.UnitMultiplierEnum>(el, () => multiplier, CidEnums.UnitMultiplierEnum.M);

            // UInt32.Parse throws on empty or non-numeric text and on values outside 0 to
            // 4294967295, so a malformed BitRate fails the whole Load. Text "100" gives 100.
            value = UInt32.Parse(el.InnerText);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);

            AddAttr(doc, el, () => unit);
            AddAttr(doc, el, () => multiplier);

            el.InnerText = value.ToString();
            
            return el;
        }
    }
}
