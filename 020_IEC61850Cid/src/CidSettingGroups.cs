/*
 * Models the SettingGroups element under Services by picking out its first SGEdit and first ConfSG
 * children as yes/no services and registering each with AddChild. There is no Save override, so
 * saving is inherited from CidBase.
 */
namespace IEC61850.Cid
{
    #region >> using

    using System.Linq;
    using System.Xml;

    #endregion

    public class CidSettingGroups : CidBase
    {
        #region >> variables

        public CidServiceYesNo SGEdit;
        public CidServiceYesNo ConfSG;


        #endregion

        public CidSettingGroups(XmlElement xmlElement = null) :
            base(CidEnums.CidNodeTypes.SettingGroups, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            XmlElement e = xmlElement;
            var children = e.ChildNodes.OfType<XmlElement>();

            // Tags are matched against string literals rather than enum names, with the same
            // prefix-sensitive Name comparison; a missing child leaves the field null.
            SGEdit = children.Where(x => x.Name == "SGEdit")
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.SGEdit, x)).FirstOrDefault();
            if (SGEdit != null) AddChild(SGEdit);

            ConfSG = children.Where(x => x.Name == "ConfSG")
                .Select(x => new CidServiceYesNo(CidEnums.CidNodeTypes.ConfSG, x)).FirstOrDefault();
            if (ConfSG != null) AddChild(ConfSG);
        }
    }
}
