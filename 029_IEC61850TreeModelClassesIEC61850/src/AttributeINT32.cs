/*
 * 32-bit signed integer data attribute with the type name "INT32", treated as a discrete signal.
 * Values arrive as objects and are parsed from their string form. They are written to the value
 * parameter only if both the base check and the parse succeed.
 */
using IEC61850;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeINT32 : ValueAttribute<int>
    {
        public override string AttributeType => "INT32";

        public AttributeINT32(int defVal = 0)
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }
        public AttributeINT32(AttributeINT32 attr)
            : base(attr)
        {
            UpdateProperties();
        }
        public override bool SetValue(object value)
        {
            if (value == null) return false;
            int val;
            // int.TryParse rejects fractions and out-of-range text: "42" stores 42, but "4.2" or
            // "3000000000" return false without PropValueParam being written.
            return base.SetValue(value) && int.TryParse(value.ToString(), out val) && PropValueParam.SetValue(val);
        }

        /// <summary>
        /// The indexed form does the same for element i of a value group, writing through
        /// SetGroupValue instead of SetValue.
        /// </summary>
        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            int val;
            return base.SetValue(value, i) && int.TryParse(value.ToString(), out val) && PropValueParam.SetGroupValue(val, i);
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeINT32(this);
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
