/*
 * Holds a SmpRate element's unsigned value as the element's text content rather than as an
 * attribute.
 */
namespace IEC61850.Cid
{
    #region >> using

    using System.Xml;

    #endregion

    public class CidSmpRate : CidBase
    {
        #region >> variables

        public uint value;

        #endregion

        public CidSmpRate(XmlElement xmlElement = null) :
            base(CidEnums.CidNodeTypes.SmpRate, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            XmlElement e = xmlElement;
            // uint.Parse throws on text that is empty, non-numeric, negative or above
            // uint.MaxValue; surrounding whitespace is accepted, so " 80 " loads as 80.
            value = uint.Parse(e.InnerText);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var element = base.Save(doc, xmlElement);

            // This replaces any content of the element with the number, so a value of 80 becomes
            // the text "80".
            element.InnerText = value.ToString();

            return element;
        }
    }
}
