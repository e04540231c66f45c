/*
 * Reads and writes the type, appID, fixedOffs and IndexGooseDataModel of a GSEControl element on
 * top of CidControlWithIEDName. Only appID is always written; each of the others is written only
 * when it differs from its load default.
 */
using System;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidGseControl : CidControlWithIEDName
    {
        public CidEnums.GSEControlTypeEnum type;
        public string appID;
        public Boolean fixedOffs;
        public int IndexGooseDataModel;

        public CidGseControl(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.GSEControl, xmlElement)
        {
            Load(xmlElement);
        }

        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;
            var el = xmlElement;
            IndexGooseDataModel = GetAttrValueOptional(el, () => IndexGooseDataModel, 0);
            // A missing type loads as GOOSE, and Save leaves type out exactly when it is GOOSE, so
            // the default passes through a load and save without being written.
            type = GetAttrValueOptional(el, () => type, CidEnums.GSEControlTypeEnum.GOOSE);
            appID = GetAttrValue<string>(el, () => appID, string.Empty, false);
            fixedOffs = GetAttrValueOptional(el, () => fixedOffs, false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            if (type != CidEnums.GSEControlTypeEnum.GOOSE)
                AddAttr(doc, el, () => type);
            AddAttr(doc, el, () => appID);
            if(fixedOffs)
                AddAttr(doc, el, () => fixedOffs);
            // Only positive indexes are written: 0, which is the load default, and any negative
            // value are left out, so a negative index loads back as 0.
            if(IndexGooseDataModel > 0)
                AddAttr(doc, el, () => IndexGooseDataModel);
            return el;
        }
        #endregion
    }
}
