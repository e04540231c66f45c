/*
 * Data attribute holding a Validity enum, with the type name "Validity" and a default of
 * Validity.Good. Without a SetValue override, the base class converts incoming values. PackToCid
 * packs into a fresh CidDai.
 */
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeValidity : ValueAttribute<Validity>
    {
        public override string AttributeType
        {
            get
            {
                return "Validity";
            }
        }
        public AttributeValidity(Validity defVal = Validity.Good)
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }
        public AttributeValidity(AttributeValidity attr)
            : base(attr)
        {
            UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeValidity(this);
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
