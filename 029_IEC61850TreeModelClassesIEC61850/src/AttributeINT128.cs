/*
 * 128-bit integer data attribute held as a BigInteger, with the type name "INT128" and classed as
 * a discrete signal. Incoming values are parsed from their string form, and cloning goes through
 * the copy constructor and then CloneChilds.
 */
using System.Numerics;
using IEC61850;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeINT128 : ValueAttribute<BigInteger>
    {
        public override string AttributeType => "INT128";

        /// <summary>
        /// new BigInteger() is zero, so the default value is 0.
        /// </summary>
        public AttributeINT128(BigInteger defVal = new BigInteger())
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }
        public override bool SetValue(object value)
        {
            if (value == null) return false;
            BigInteger val;
            // BigInteger.TryParse accepts integer strings of any length, so
            // "-12345678901234567890" parses even though it lies beyond long's range. Non-numeric
            // text, or a false from base.SetValue, returns false without writing PropValueParam.
            return base.SetValue(value) && BigInteger.TryParse(value.ToString(), out val) && PropValueParam.SetValue(val);
        }
        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            BigInteger val;
            return base.SetValue(value, i) && BigInteger.TryParse(value.ToString(), out val) && PropValueParam.SetGroupValue(val, i);
        }
        public AttributeINT128(AttributeINT128 attr)
            : base(attr)
        {
            UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeINT128(this);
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
