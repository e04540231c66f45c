/*
 * Models a BDA element; the constructor's Load call runs the attribute parsing inherited from
 * CidAbstractDataAttribute.
 */
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidBda : CidAbstractDataAttribute
    {
        public CidBda(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.BDA, xmlElement)
        {
            Load(xmlElement);
        }     
    }
}
