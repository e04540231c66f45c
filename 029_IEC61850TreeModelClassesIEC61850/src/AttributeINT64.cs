/*
 * 64-bit signed integer data attribute with the type name "INT64", treated as a discrete signal.
 * Incoming objects are converted through their string form to long before being stored. Cloning
 * pairs the copy constructor with CloneChilds.
 */
using IEC61850;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeINT64 : ValueAttribute<long>
    {
        public override string AttributeType
        {
            get
            {
                return "INT64";
            }
        }

        public AttributeINT64(long defVal = 0)
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }

        public override bool SetValue(object value)
        {
            if (value == null) return false;
            long val;
            // Null, a base.SetValue refusal, or text outside long's range such as
            // "9223372036854775808" all yield false. "-5" stores -5.
            return base.SetValue(value) && long.TryParse(value.ToString(), out val) && PropValueParam.SetValue(val);
        }

        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            long val;
            // Same chain for group element i, stored with SetGroupValue.
            return base.SetValue(value, i) && long.TryParse(value.ToString(), out val) && PropValueParam.SetGroupValue(val, i);
        }

        public AttributeINT64(AttributeINT64 attr)
            : base(attr)
        {
            UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeINT64(this);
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
