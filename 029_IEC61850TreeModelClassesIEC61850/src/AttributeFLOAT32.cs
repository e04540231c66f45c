/*
 * Single-precision floating-point data attribute that reports the type name "FLOAT32" and
 * classifies itself as an analog signal. It converts any incoming object by parsing its string
 * form before storing it in the value parameter. Clones come from the copy constructor followed by
 * CloneChilds.
 */
using IEC61850;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeFLOAT32 : ValueAttribute<float>
    {
        public override string AttributeType
        {
            get
            {
                return "FLOAT32";
            }
        }
        public AttributeFLOAT32(float defVal = 0)
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }

        public AttributeFLOAT32(AttributeFLOAT32 attr)
            : base(attr)
        {
            UpdateProperties();
        }

        public override bool SetValue(object value)
        {
            if (value == null) return false;
            float val;
            // The chain short-circuits: the base check runs first, then float.TryParse on
            // ToString(), which follows the current culture. Where the dot is the decimal
            // separator, "12.5" yields 12.5f, while "abc" returns false before PropValueParam is
            // written.
            return base.SetValue(value) && float.TryParse(value.ToString(), out val) && PropValueParam.SetValue(val);
        }

        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            float val;
            return base.SetValue(value, i) && float.TryParse(value.ToString(), out val) && PropValueParam.SetGroupValue(val, i);
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeFLOAT32(this);
            CloneChilds(clone);
            return clone;
        }

        public override CidBase PackToCid()
        {
            var dai = new CidDai(null);
            return PackToCid(dai);
        }

        public override CidEnums.TypeSignal TypeSignal => CidEnums.TypeSignal.Analog;
    }
}
