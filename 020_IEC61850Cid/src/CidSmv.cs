/*
 * SMV control block: a CidControlBlock with node type SMV, loaded at construction.
 */
namespace IEC61850.Cid
{
    #region >> using

    using System.Xml;

    #endregion

    public class CidSmv : CidControlBlock
    {
        public CidSmv(XmlElement xmlElement = null) :
            base(CidEnums.CidNodeTypes.SMV, xmlElement)
        {
            Load(xmlElement);
        }
    }
}
