/*
 * Unicode text data attribute with the type name "Unicode255", classed as discrete. Values are
 * stored as the ToString() of the incoming object after the base check. Cloning goes through the
 * copy constructor and CloneChilds.
 */
using IEC61850;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeUnicode255 : ValueAttribute<string>
    {
        public override string AttributeType
        {
            get
            {
                return "Unicode255";
            }
        }
        public AttributeUnicode255(string defVal = "")
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }

        public override bool SetValue(object value)
        {
            if (value == null) return false;
            // The text goes to the value parameter unchanged; null is refused before ToString()
            // can throw.
            return base.SetValue(value) && PropValueParam.SetValue(value.ToString());
        }
        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            // Group form: element i receives the string through SetGroupValue.
            return base.SetValue(value, i) && PropValueParam.SetGroupValue(value.ToString(), i);
        }
        public AttributeUnicode255(AttributeUnicode255 attr)
            : base(attr)
        {
            UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeUnicode255(this);
            CloneChilds(clone);
            return clone;
        }

        public override CidBase PackToCid()
        {
            var dai = new CidDai(null);
            return PackToCid(dai);
        }
        public override CidEnums.TypeSignal TypeSignal => CidEnums.TypeSignal.Discrete;
    }
}
