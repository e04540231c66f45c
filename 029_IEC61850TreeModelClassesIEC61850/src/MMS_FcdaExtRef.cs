 /*
  * Holds one external reference path under an FCDA. Save writes it as the Path attribute of an
  * ExtRef element, and Load reads it back, using an empty string when the attribute is missing.
  */
 namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System.Xml;
    using IEC61850.Cid;
    using IEC61850TreeModel.Enums;
    using MementoMaster.Classes;

    public class MMS_FcdaExtRef : BaseElement61850
    {
        public MementoMaster.Classes.Parameter<string> ExtRefPathParam;

        public string ExtRefPath
        {
            get { return ExtRefPathParam.Value; }
            set { ExtRefPathParam.Value = value; }
        }

        public MMS_FcdaExtRef() : base(Node61850Type.MMS_FCDAExtRef)
        {
            ExtRefPathParam = CreateParameter(string.Empty);
        }

        public override CidBase PackToCid()
        {
            return PackToCid(new CidVal(null));
        }

        #region Cid save\load


        public override void Save(XmlDocument document, XmlElement xmlElement)
        {
            var ele = document.CreateElement("ExtRef");
            xmlElement.AppendChild(ele);

            CidBase.AddAttr(document, ele, "Path", ExtRefPath);
        }

        /// <summary>
        /// MMS_Fcda.Load discards a reference whose path reads as empty here.
        /// </summary>
        public override void Load(XmlElement node)
        {
            ExtRefPath = CidBase.GetAttrValue<string>(node, "Path", "", false);
        }

        #endregion Cid save\load
    }
}
