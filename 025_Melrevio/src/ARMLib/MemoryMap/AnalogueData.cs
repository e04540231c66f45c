/*
 * Holds one chain's measured vector and derives from it the amplitude relative to the chain's
 * nominal and in primary units, either from raw ADC components or from an amplitude and angle
 * already in physical units.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.Common;

namespace Melrevio.ARMLib.MemoryMap
{
    public class AnalogueData
    {
        // "Амплитуда" в АЦП единицах
        public double Amplitude;

        public double Angle;

        public double Ch_amp;

        // "Амплитуда" в амперах или вольтах
        public double Ch_amp_abs;

        public double F;

        public CzgChain2 Phase;

        // "Амплитуда" в первичных единицах
        public double Primary;

        public AnalogueData(CzgChain2 phase)
        {
            Phase = phase;
        }

        public void SetADCXY(short x, short y)
        {
            Amplitude = Common.Common.GetAmplitude(x, y);
            Angle = Common.Common.GetAngleAmplitude(x, y);
            var countSamples = ((CzgConfigBase)Phase.Owner.Owner).WorkingFrequency.CountSamples;
            // Scale from ADC units. For example, 32 samples give 0.00625*16*32768*√2 ≈ 4634.1, so
            // k ≈ 0.000216.
            var k = 1/(0.00625*(countSamples/2.0)*32768*Math.Sqrt(2.0));
            Ch_amp_abs = Amplitude*k*16*Phase.SensorInputValue/Phase.SensorOutputValue;
            Ch_amp = Ch_amp_abs/Phase.Nominal;
            Primary = Ch_amp_abs*Phase.Transformation;
        }

        public void SetAmpAngle(double ampl, double angle)
        {
            Amplitude = ampl;
            Angle = angle;
            // The amplitude is taken as already in amperes or volts.
            Ch_amp_abs = Amplitude;
            Ch_amp = Ch_amp_abs/Phase.Nominal;
            Primary = Ch_amp_abs*Phase.Transformation;
        }
    }
}
