/*
 * Data attribute reporting the type name "INT8", classed as discrete, whose value is kept in a
 * short. Incoming objects are parsed from their string form and stored only after the base check
 * passes.
 */
using IEC61850;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeINT8 : ValueAttribute<short>
    {
        public override string AttributeType
        {
            get
            {
                return "INT8";
            }
        }
        public AttributeINT8(short defVal = 0)
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }

        public override bool SetValue(object value)
        {
            if (value == null) return false;
            short val;
            // Parsing follows the short range, -32768 to 32767, so "200" is stored as 200 and
            // "40000" returns false without PropValueParam being written.
            return base.SetValue(value) && short.TryParse(value.ToString(), out val) && PropValueParam.SetValue(val);
        }
        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            short val;
            return base.SetValue(value, i) && short.TryParse(value.ToString(), out val) && PropValueParam.SetGroupValue(val, i);
        }
        public AttributeINT8(AttributeINT8 attr)
            : base(attr)
        {
            UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeINT8(this);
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
