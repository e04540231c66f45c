/*
 * Wraps an AccessControl XML element as an AccessControl-typed node and loads it on construction.
 */
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidAccessControl : CidAnyContentFromOtherNamespace
    {
        public CidAccessControl(XmlElement xmlElement)
            : base(CidEnums.CidNodeTypes.AccessControl, xmlElement)
        {
            Load(xmlElement);
        }
    }
}
