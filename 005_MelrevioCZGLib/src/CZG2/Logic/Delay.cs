/*
 * Defines a delay logic element that holds a delay type and one numeric delay value, starting at
 * 0. The delay value is registered as the element's setting. Changing the type notifies the owner,
 * and the setting unit comes from a resource string that the other timing elements share.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Logic
{
    [Serializable]
    public class Delay : CzgLogicElement2
    {
        /// <summary>
        /// Shared bounds of 0 to 9999 for the delay value; nothing in this class applies them
        /// itself.
        /// </summary>
        public static readonly RealRange SettingRange = new RealRange(0, 9999);

        public ICzgParameter<DelayType> DelayType_Param { get; private set; }

        public DelayType DelayType
        {
            get { return GetCzgParameterValue(DelayType_Param); }
            set { SetCzgParameterValue(DelayType_Param, value); }
        }

        public CZGParameter<double> DelayValue_Param { get; private set; }

        public double DelayValue
        {
            get { return GetCzgParameterValue(DelayValue_Param); }
            set { SetCzgParameterValue(DelayValue_Param, value); }
        }

        public Delay()
            : this(Logic.DelayType.Work)
        { }

        public Delay(DelayType delayType)
            : base(LogicElementCategory.Element)
        {
            DelayType_Param = CreateCzgParameter(delayType);
            DelayValue_Param = CreateCzgParameter(0d);
            RegisterSettingParameter(DelayValue_Param);
        }

        protected override void OnCzgParameterChanged(ICzgParameter czgParameter)
        {
            base.OnCzgParameterChanged(czgParameter);

            // Only a change to the type parameter notifies the owner; changes to the value go
            // through the base handler alone. When there is no owner, no notification is sent.
            if (czgParameter == DelayType_Param)
                Owner?.OnLogicElementTypeChanged(this);
        }

        public override string GetSettingUnit()
        {
            return Resources.Delay_GetSettingUnit_s;
        }
    }
}
