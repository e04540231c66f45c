/*
 * Represents one signal of a user dynamic element and holds only the calculated measuring that
 * feeds it, as a CZG parameter; a signal with no Source makes its owner's ControlEnabled false.
 */
using System;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Динамический сигнал для пользовательских элементов
    /// </summary>
    [Serializable]
    public class UserDynamicElementSignal : CZGObject
    {
        public ICzgParameter<CalculatedMeasuring> Source_Param { get; private set; }
        public CalculatedMeasuring Source
        {
            get { return this.GetCzgParameterValue(Source_Param); }
            set { this.SetCzgParameterValue(Source_Param, value); }
        }

        public UserDynamicElementSignal()
        {
            Source_Param = this.CreateCzgParameter<CalculatedMeasuring>();
        }
    }
}
