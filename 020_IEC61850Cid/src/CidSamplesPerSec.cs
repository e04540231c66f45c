/*
 * Maps a SamplesPerSec element's text to an unsigned number: Load parses the inner text into
 * value, and Save writes value back as the element's text.
 */
using System.Xml;

namespace IEC61850.Cid {
    public class CidSamplesPerSec : CidBase {
        #region Data

        public uint value;
        #endregion
        #region Constructor, loading and saving

        public CidSamplesPerSec(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.SamplesPerSec, xmlElement) {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement) {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            var xe = xmlElement;

            // uint.Parse throws on empty, negative or non-numeric text, which aborts the load.
            value = uint.Parse(xe.InnerText);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
            var xe = base.Save(doc, xmlElement);

            xe.InnerText = string.Empty + value;

            return xe;
        }
        #endregion
    }
}
