/*
 * A fixed-name SmpRate node holding one uint Value, default 0. The value is loaded from
 * CidSmpRate.value, editable through a single "Value" property, and packed back into a CidSmpRate
 * before base packing.
 */
using System;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;
namespace IEC61850TreeModel.Classes.IEC61850Project {
    public class SmpRate : BaseElement61850 {
        public Parameter<uint> ValueParam;
        public override string Name {
            get { return "SmpRate"; }
            set { ; }
        }

        public uint Value {
            get { return ValueParam.Value; }
            set { ValueParam.Value = value; }
        }

        public SmpRate() : base(Node61850Type.SmpRate) {
            ValueParam = CreateParameter<uint>(0);
            UpdateProperties();
        }

        public SmpRate(CidSmpRate elem) : this() {
            // this() has already created ValueParam and registered the property, so assigning
            // Value here is valid.
            Value = elem.value;
        }

        public override void UpdateProperties() {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "Value",
                o => {
                    // If the cast throws, for example because o is null, the lambda returns false
                    // and Value keeps its old value.
                    try {
                        Value = (uint) o;
                    } catch (Exception) {
                        return false;
                    }
                    return true;
                },
                () => Value, Value.GetType()));
        }

        #region overrides

        public override CidBase PackToCid() {
            var retCid = new CidSmpRate(null);
            return PackToCid(retCid);
        }

        public override CidBase PackToCid(CidBase cid) {
            var cidSmpRate = cid as CidSmpRate;
            // Any other CidBase type, or null, throws ArgumentException.
            if (cidSmpRate == null) throw new ArgumentException();
            cidSmpRate.value = Value;
            return base.PackToCid(cid);
        }
        #endregion
    }
}
