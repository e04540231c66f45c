/*
 * Models an Address element as the list of its P children: Load wraps each P child element in a
 * CidP node, and PList filters those nodes back out of the children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidAddress : CidBase
    {
        public List<CidP> PList { get { return Childs.OfType<CidP>().ToList(); } }

        public CidAddress(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.Address, xmlElement)
        {
            Load(xmlElement); 
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            // load childs
            var el = xmlElement;

            // Child elements with any other name are skipped; an Address without P children gives
            // an empty PList.
            AddChilds(el.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "P")
                .Select(x => new CidP(x)));

        }
    }
}
