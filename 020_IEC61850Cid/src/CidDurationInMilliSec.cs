/*
 * Reads and writes a duration node whose unit and multiplier attributes default to s and m and
 * whose element text holds the number; for example, text 500 gives value 500. Load accepts any
 * element name, unlike the DO classes.
 */
using System.Xml;

namespace IEC61850.Cid
{
    /// <summary>
    /// Duration in milliseconds
    /// </summary>
    public class CidDurationInMilliSec:CidBase
    {
        public CidEnums.SIUnitEnum unit;
        public CidEnums.UnitMultiplierEnum multiplier;
        public uint value;
        public CidDurationInMilliSec(CidEnums.CidNodeTypes nType = CidEnums.CidNodeTypes.DurationInMilliSec, System.Xml.XmlElement xmlElement = null) : base(nType, xmlElement)
        {
            this.Load(xmlElement);
        }
		public override void Load(System.Xml.XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null) return;
            var e = xmlElement;
            unit = GetAttrValueOptional(e, () => unit, CidEnums.SIUnitEnum.s);
            multiplier = GetAttrValueOptional(e, () => multiplier, CidEnums.UnitMultiplierEnum.m);
            // Empty text leaves value unchanged, and uint.Parse throws on text that is
            // non-numeric, negative or too large.
            if(e.InnerText != string.Empty) value = uint.Parse(e.InnerText);
        }
        public override System.Xml.XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var ret = base.Save(doc, xmlElement);
            AddAttr(doc, ret,() => unit);
            AddAttr(doc, ret,() => multiplier);
            // The text is always written, so a value that was never set saves as 0.
            ret.InnerText = value.ToString();
            return ret;
        }
    }
}
