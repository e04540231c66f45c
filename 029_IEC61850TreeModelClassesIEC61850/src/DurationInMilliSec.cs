/*
 * Abstract base for duration elements that keep a value, a unit multiplier and an SI unit as
 * parameters made by CreateParameter, with plain properties reading and writing their values.
 * UpdateProperties exposes the three as editable property-grid entries. PackToCid copies them onto
 * a CidDurationInMilliSec before handing it to the base class.
 */
using System;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using static IEC61850.CidEnums;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
   public abstract class DurationInMilliSec : BaseElement61850
    {
        public MementoMaster.Classes.Parameter<uint> ValueParam;
        public MementoMaster.Classes.Parameter<UnitMultiplierEnum> MultiplierParam;
        public MementoMaster.Classes.Parameter<SIUnitEnum> UnitParam;

        public uint Value
        {
            get { return ValueParam.Value; }
            set { ValueParam.Value = value; }
        }
        public UnitMultiplierEnum Multiplier
        {
            get { return MultiplierParam.Value; }
            set { MultiplierParam.Value = value; }
        }
        public SIUnitEnum Unit
        {
            get { return UnitParam.Value; }
            set { UnitParam.Value = value; }
        }

        public DurationInMilliSec(Node61850Type nt):base(nt)
        {
            // Defaults are value 0, multiplier m and unit s.
            ValueParam = CreateParameter<uint>(0);
            MultiplierParam = CreateParameter<UnitMultiplierEnum>(UnitMultiplierEnum.m);
            UnitParam = CreateParameter<SIUnitEnum>(SIUnitEnum.s);
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            // Each setter lambda casts the incoming object. A failed or null cast is caught and
            // reported as false rather than thrown, so the old value stays.
            AddReplaceProperty(new PropParameter(this, "Unit", (o) => { try { Unit = (SIUnitEnum)o; } catch { return false; } return true; }, () => Unit, Unit.GetType(), false));
            AddReplaceProperty(new PropParameter(this, "Multiplier", (o) => { try { Multiplier = (UnitMultiplierEnum)o; } catch { return false; } return true; }, () => Multiplier, Multiplier.GetType(), false));
            AddReplaceProperty(new PropParameter(this, "Value", (o) => { try { Value = (uint)o; } catch { return false; } return true; }, () => Value, Value.GetType(),false));
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidDurationInMilliSec d = cid as CidDurationInMilliSec;
            // Null, or any CidBase type other than CidDurationInMilliSec, is rejected.
            if (d == null) throw new System.ArgumentException();

            d.unit = Unit;
            d.multiplier = Multiplier;
            d.value = Value;

            // The base call runs only after these fields are filled, and its result is returned
            // unchanged.
            return base.PackToCid(cid);
        }
    }
}
