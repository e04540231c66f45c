/*
 * Plain text data attribute: once the base check passes, any non-null object is accepted and
 * stored as its ToString() result, so 42 becomes "42". Cloning uses the copy constructor and then
 * CloneChilds, and packing fills a new CidDai.
 */
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeString : ValueAttribute<string>
    {
        public AttributeString(string defVal = "")
            : base()
        {
            Value = defVal;
            UpdateProperties();
        }
        public AttributeString(AttributeString attr)
            : base(attr)
        {
            UpdateProperties();
        }
        public override bool SetValue(object value)
        {
            if (value == null) return false;
            // Null is refused first because value.ToString() would otherwise throw.
            return base.SetValue(value) && PropValueParam.SetValue(value.ToString());
        }

        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            return base.SetValue(value, i) && PropValueParam.SetGroupValue(value.ToString(), i);
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeString(this);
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
