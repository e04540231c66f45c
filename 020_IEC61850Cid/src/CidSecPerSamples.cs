/*
 * Maps a SecPerSamples element's text to an unsigned number: Load parses the inner text into
 * value, and Save writes value back as the element's text.
 */
using System.Xml;

namespace IEC61850.Cid {
    public class CidSecPerSamples : CidBase {
        #region Data

        public uint value;
        #endregion
        #region Constructor, loading and saving

        public CidSecPerSamples(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.SecPerSamples, xmlElement) {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement) {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            var xe = xmlElement;

            value = uint.Parse(xe.InnerText);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
            var xe = base.Save(doc, xmlElement);

            // Joining the number to an empty string writes it as decimal text, e.g. 1000 becomes
            // "1000".
            xe.InnerText = string.Empty + value;

            return xe;
        }
        #endregion
    }
}
