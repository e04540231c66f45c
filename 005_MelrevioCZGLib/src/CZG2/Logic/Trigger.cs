/*
 * Defines a trigger logic element described only by its TriggerType, which is FTrig by default.
 * Unlike the timing elements, it registers no setting parameter and does not notify its owner when
 * the type changes.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Logic
{
    [Serializable]
    public class Trigger : CzgLogicElement2
    {
        public ICzgParameter<TriggerType> TriggerType_Param { get; private set; }

        public TriggerType Type
        {
            get { return GetCzgParameterValue(TriggerType_Param); }
            set { SetCzgParameterValue(TriggerType_Param, value); }
        }

        public Trigger()
            : this(Logic.TriggerType.FTrig)
        { }

        public Trigger(TriggerType triggerType)
            : base(LogicElementCategory.Element)
        {
            TriggerType_Param = CreateCzgParameter(triggerType);
        }
    }
}
