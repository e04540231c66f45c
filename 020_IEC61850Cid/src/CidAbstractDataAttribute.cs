using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IEC61850.Cid
{
    public abstract class CidAbstractDataAttribute : CidUnNaming
    {
        public string name; // Common: Name of the Data Attribute.
        public CidEnums.BType bType; // Common: Denotes the Basic type of the Data Attribute.
        public string type;
        public string sAddr; // Common: Application specific address associated with the GOOSE or Sampled Values Data Attribute Value.
        public string count;
        public CidEnums.ValKindEnum valKind { get; set; } // Denotes the kind of value implementation for the DA element – please refer to IEC 61850-7-2 Clause.
        /// <summary>
        /// Resolved on every access through the shared DataTypeTemplates; each read repeats the
        /// lookup by type.
        /// </summary>
        public CidDaType DAType { get { return CidScl.DataTypeTemplates.GetDaType(type); } } //Private service structure: Clarify read value type
        public CidEnumType EnumType { get { return CidScl.DataTypeTemplates.GetEnumType(type); } } //Private service structure: Clarify read value type

        // Common
        public List<CidVal> ValList { get { return childs.OfType<CidVal>().ToList(); } }

        public CidAbstractDataAttribute(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null)
            : base(nType, xmlElement)
        {
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // Base loading runs first; an element with a different name leaves every field at its
            // current value.
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var el = xmlElement;

            name = GetAttrValue<string>(el, () => name, "");
            sAddr = GetAttrValueOptional(el, () => sAddr, "");
            bType = GetAttrValue(el, () => bType, CidEnums.BType.NotSpecified);
            valKind = GetAttrValueOptional(el, () => valKind, CidEnums.ValKindEnum.Set);
            type = GetAttrValueOptional(el, () => type, "");
            count = GetAttrValueOptional(el, () => count, "0");

            AddChilds(el.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "Val")
                .Select(x => new CidVal(x)));
        }


        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);

            AddAttr(doc, el, () => name);
            // An empty sAddr is treated as absent, so an empty attribute in the source does not
            // survive a round trip.
            if(!String.IsNullOrEmpty(sAddr))AddAttr(doc, el, () => sAddr);
            AddAttr(doc, el, () => bType);
            // valKind is written only when it differs from the default Set and the basic type is
            // not Struct, Quality or Timestamp; a Set value is dropped on save because Load
            // restores it as the default.
            if (valKind != CidEnums.ValKindEnum.Set && bType != CidEnums.BType.Struct && bType != CidEnums.BType.Quality && bType != CidEnums.BType.Timestamp)
            AddAttr(doc, el, () => valKind);
            // The type reference is kept only for Enum, Struct, Dbpos and Check; for other basic
            // types any loaded type value is lost on save.
            if (bType == CidEnums.BType.Enum || bType == CidEnums.BType.Struct || bType == CidEnums.BType.Dbpos || bType == CidEnums.BType.Check)
                AddAttr(doc, el, () => type);

            // Count "0" is the load default, so it is omitted; an explicit count="0" in the source
            // file is not written back.
            if (count != "0")
                AddAttr(doc, el, () => count);
            

            return el;
        }
    }
}
