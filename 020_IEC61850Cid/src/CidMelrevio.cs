using System.Xml;

namespace IEC61850.Cid
{
    public class CidMelrevio : CidBase
    {
        /// <summary>
        /// The name, namespace and prefix all come from melrevio, so these nodes are read and
        /// written in that namespace.
        /// </summary>
        protected override string NodeName { get { return $"{melrevio}:{base.NodeName}"; } }
        protected override string NodeNamespace { get { return sybenor3Namespace; } }
        protected override string NodeNamespacePrefix { get { return melrevio; } }
        public CidMelrevio(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) : base(nType, xmlElement)
        {
            this.Load(xmlElement);
        }
    }
}
