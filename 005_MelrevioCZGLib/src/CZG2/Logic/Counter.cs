/*
 * Logic element with a single double setting, InitValue. It starts at 0.0 and is registered as the
 * only setting parameter, and the InitValue property reads and writes it.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Logic
{
    [Serializable]
    public class Counter : CzgLogicElement2
    {
        public CZGParameter<double> InitValue_Param { get; private set; }

        public double InitValue
        {
            get { return GetCzgParameterValue(InitValue_Param); }
            set { SetCzgParameterValue(InitValue_Param, value); }
        }

        public Counter()
            : base(LogicElementCategory.Element)
        {
            InitValue_Param = CreateCzgParameter<double>(0.0);
            RegisterSettingParameter(InitValue_Param);
        }
    }
}
