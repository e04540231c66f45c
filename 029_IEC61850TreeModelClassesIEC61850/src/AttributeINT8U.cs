/*
 * Unsigned 8-bit data attribute with the type name "INT8U", held as a byte and classed as
 * discrete. Values are parsed from their string form and stored through the value parameter.
 * Cloning goes through the copy constructor plus CloneChilds.
 */
using IEC61850;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeINT8U : ValueAttribute<byte>
    {
        public override string AttributeType => "INT8U";

        public AttributeINT8U(byte defVal = 0) : base()
        {
            Value = defVal;
            UpdateProperties();
        }
        public override bool SetValue(object value)
        {
            if (value == null) return false;
            byte val;
            // byte.TryParse limits input to 0..255: "255" stores 255, while "256" or "-1" return
            // false after base.SetValue has already been evaluated.
            return base.SetValue(value) && byte.TryParse(value.ToString(), out val) && PropValueParam.SetValue(val);
        }
        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            byte val;
            return base.SetValue(value, i) && byte.TryParse(value.ToString(), out val) && PropValueParam.SetGroupValue(val, i);
        }
        public AttributeINT8U(AttributeINT8U attr) : base(attr)
        {
            UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeINT8U(this);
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
