/*
 * Defines a logic element whose single registered setting is a numeric value starting at 0. The
 * save algorithms write any nonzero value of it as 1.
 */
using System;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Logic
{
    [Serializable]
    public class ProgramLining : CzgLogicElement2
    {
        public CZG.CZGParameter<double> Value_Param { get; private set; }

        public double Value
        {
            get { return GetCzgParameterValue(Value_Param); }
            set { SetCzgParameterValue(Value_Param, value); }
        }

        public ProgramLining( )
            : base(LogicElementCategory.Element)
        {
            Value_Param = CreateCzgParameter(0d);
            RegisterSettingParameter(Value_Param);
        }
    }
}
