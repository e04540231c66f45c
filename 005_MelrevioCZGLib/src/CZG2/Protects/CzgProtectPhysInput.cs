/*
 * Represents one physical input of a protect. It pairs the input's LZG description with an
 * editable signal source, an IPhysicalValue held in a CZG parameter.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectPhysInput : CzgProtectChildElement<CzgProtectPhysInputList>
    {
        public LzgProtectPhysInput LzgPhysInput { get; private set; }

        public string Name
        {
            // The display name is the protect name and the LZG input name joined by ' : ', e.g.
            // 'P1 : In1'; GetPath uses it as the path segment.
            get { return Protect.Name + " : " + LzgPhysInput.Name; }
        }

        public LZGUnit Unit
        {
            get { return LzgPhysInput.Unit; }
        }

        public CZGParameter<IPhysicalValue> SignalSourceParameter;

        public IPhysicalValue SignalSource
        {
            get { return GetCzgParameterValue(SignalSourceParameter); }
            set { SetCzgParameterValue(SignalSourceParameter, value); }
        }

        public CzgProtect2 Protect { get; private set; }
        internal int PhysValueNumber { get; set; } = 0;

        public CzgProtectPhysInput(CzgProtect2 protect, LzgProtectPhysInput lzgInput)
        {
            LzgPhysInput = lzgInput;
            // The owning protect is passed in and stored explicitly, because Name reads the
            // protect's name from it.
            Protect = protect;
            SignalSourceParameter = this.CreateCzgParameter<IPhysicalValue>();
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }
    }
}
