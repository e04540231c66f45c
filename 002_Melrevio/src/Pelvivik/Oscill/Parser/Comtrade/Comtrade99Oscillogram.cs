/*
 * Adds a time multiplication factor to the COMTRADE model and names the two COMTRADE 99 channel
 * config subtypes through OverridenTypes, building a new array on each call.
 */
using System;

namespace Pelvivik.Oscill.Parser.Comtrade
{
    /// <summary>
    /// Модель осциллограммы для COMTRADE 99
    /// </summary>
    [Serializable]
    public class Comtrade99Oscillogram : ComtradeOscillogram
    {
        private double _timeMultiplicationFactor;

        public double TimeMultiplicationFactor
        {
            get { return _timeMultiplicationFactor; }
            set { _timeMultiplicationFactor = value; }
        }

        public override Type[] OverridenTypes
        {
            get { return new Type[] {typeof (Comtrade99AnalogChannelConfig), typeof (Comtrade99DiscreteChannelConfig)}; }
        }
    }
}
