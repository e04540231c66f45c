/*
 * A bit-rate tree node that holds a unit, a value and a multiplier in parameters and shows them as
 * editable properties. It is built from a CidBitRate and writes the same three fields back when
 * packed, then lets the base class pack its children.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using IEC61850.Types;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class BitRate : BaseElement61850
    {
        public Parameter<string> UnitParam;
        public Parameter<UInt32> ValueParam;
        public Parameter<UnitMultiplierEnum> MultiplierParam;

        public String Unit { get { return UnitParam.Value; } set { UnitParam.Value = value; } } 
        public UInt32 Value { get { return ValueParam.Value; } set { ValueParam.Value = value; } }
        public UnitMultiplierEnum Multiplier { get { return MultiplierParam.Value; } set { MultiplierParam.Value = value; } }
        
        public BitRate():base(Node61850Type.BitRate)
        {
            // The defaults are an empty unit, a value of 10 and a multiplier of k.
            UnitParam = CreateParameter("", Veryfyers.normalizedString);
            UnitParam.Name = "Unit";
            ValueParam = CreateParameter((uint)10);
            MultiplierParam = CreateParameter(UnitMultiplierEnum.k);
            UpdateProperties();
        }

        public BitRate(CidBitRate elem) : this()
        {
            Unit = elem.unit;
            Value = elem.value;
            Multiplier = elem.multiplier;
        }

        public static BitRate GetBitRate(CidBitRate elem)
        {
            // A null CID element gives null instead of a node.
            if (elem == null) return null;
            var bitRate = new BitRate(elem);
            return bitRate;
        }

        public void UpdateProperties()
        {
            // Each setter lambda casts the incoming object and returns false when the cast throws,
            // so the stored value stays unchanged.
            PropertiesParam.Clear();

            AddReplaceProperty(new PropParameter(this, "Unit", o => {
                try
                {
                    Unit = (String)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Unit, Unit.GetType()));

            AddReplaceProperty(new PropParameter(this, "Value", o => {
                try
                {
                    Value = (UInt32)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Value, Value.GetType()));

            AddReplaceProperty(new PropParameter(this, "Multiplier", o => {
                try
                {
                    Multiplier = (UnitMultiplierEnum)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Multiplier, Multiplier.GetType()));
        }

        public override CidBase PackToCid()
        {
            var cid = new CidBitRate(null);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var ctlModel = cid as CidBitRate;
            // Any CID object other than a CidBitRate throws ArgumentException; children are packed
            // afterwards by the base.
            if (ctlModel == null) throw new ArgumentException();
            ctlModel.unit = Unit;
            ctlModel.value = Value;
            ctlModel.multiplier = Multiplier;

            return base.PackToCid(cid);
        }
    }
}
