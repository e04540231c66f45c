/*
 * Holds one unsigned sample-rate value, default 0, under the fixed name "SmpRate" (assigning Name
 * does nothing), shows it as an editable property and converts it to and from CidSecPerSamples.
 * The CID constructor runs the parameterless one first, so ValueParam exists before the element's
 * value is copied in.
 */
using System;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class SecPerSamples : BaseElement61850
    {
        public override string Name
        {
            get { return "SmpRate"; }
            set { }
        }

        public Parameter<uint> ValueParam;
        public uint Value
        {
            get { return ValueParam.Value; }
            set { ValueParam.Value = value; }
        }

        public SecPerSamples() : base(Node61850Type.SecPerSamples)
        {
            // Must come before UpdateProperties, because registering the property reads Value, and
            // so ValueParam, to get its type.
            ValueParam = CreateParameter<uint>(0);
            UpdateProperties();
        }

        public SecPerSamples(CidSecPerSamples elem) : this()
        {
            Value = elem.value;
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "Value",
                o =>
                {
                    try
                    {
                        // A boxed value that is not exactly a uint, such as a boxed int, fails
                        // this unboxing cast, and the edit is refused by returning false.
                        Value = (uint) o;
                    } catch(Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => Value,
                Value.GetType()
                    ));
        }

        public override CidBase PackToCid()
        {
            var cid = new CidSecPerSamples();
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidSecPerSamples;
            if (item == null) throw new ArgumentException();
            item.value = Value;
            return base.PackToCid(item);
        }
    }
}
