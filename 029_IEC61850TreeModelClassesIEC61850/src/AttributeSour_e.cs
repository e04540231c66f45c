/*
 * Data attribute whose value is a Source enum, with the type name "Source" and a default of
 * Source.Process. It has no SetValue override, so the base class handles incoming values entirely.
 * Clones come from the copy constructor plus CloneChilds.
 */
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeSourсe : ValueAttribute<Source>
    {
        public override string AttributeType
        {
            get
            {
                return "Source";
            }
        }
        public AttributeSourсe(Source defVal = Source.Process)
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }
        public AttributeSourсe(AttributeSourсe attr)
            : base(attr)
        {
            UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeSourсe(this);
            CloneChilds(clone);
            return clone;
        }

        public override CidBase PackToCid()
        {
            var dai = new CidDai(null);
            return PackToCid(dai);
        }
    }
}
