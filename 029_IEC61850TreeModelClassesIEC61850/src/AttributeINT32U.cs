/*
 * Unsigned 32-bit integer data attribute with the type name "INT32U", classed as discrete. It
 * parses each incoming object's string form as a uint and stores the result in the value
 * parameter. Clones are made by the copy constructor followed by CloneChilds.
 */
using IEC61850;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeINT32U : ValueAttribute<uint>
    {
        public override string AttributeType
        {
            get
            {
                return "INT32U";
            }
        }
        public AttributeINT32U(uint defVal = 0)
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }
        public override bool SetValue(object value)
        {
            if (value == null) return false;
            uint val;
            // uint.TryParse accepts 0 through 4294967295, so "-1" or "4294967296" make this return
            // false. A false from base.SetValue stops the chain before any parsing happens.
            return base.SetValue(value) && uint.TryParse(value.ToString(), out val) && PropValueParam.SetValue(val);
        }

        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            uint val;
            return base.SetValue(value, i) && uint.TryParse(value.ToString(), out val) && PropValueParam.SetGroupValue(val, i);
        }

        public AttributeINT32U(AttributeINT32U attr)
            : base(attr)
        {
            UpdateProperties();
        }
        public override BaseElement61850 Clone()
        {
            var clone = new AttributeINT32U(this);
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
