/*
 * Turns one phase's raw ADC readings into display values: magnitude and angle from the X/Y pair, a
 * frequency, an absolute channel amplitude, its ratio to nominal and a primary value. The runtime
 * type of the CZGVector given to the constructor picks which scaling branch runs. Its Owner.Owner
 * configuration supplies R, C, the vector function list and the frequency coefficient lookup. Both
 * SetADCXY overloads run the same chain and differ mainly in where F comes from. SetAmpAngle
 * stores a ready amplitude with no scaling. Results go to public fields, so readers see whatever
 * the last call left there.
 */
using System;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using static Melrevio.Common.Types;
using Melrevio.ARM.Classes;
using Melrevio.Common;

namespace Melrevio.ARMLib.MemoryMap
{
    public class AnalogueDataSerie100
    {
        /// <summary>
        /// Magnitude of the X/Y pair; for calculated vectors it is left multiplied by the
        /// function's indication coefficient.
        /// </summary>
        public double Amplitude;
        public double Angle;
        public double Ch_amp;
        /// <summary>
        /// Scaled amplitude; it keeps its previous value when a branch's zero guard fails or the
        /// vector type sets none, as the average branch does.
        /// </summary>
        public double Ch_amp_abs;
        public double F;
        public CZGVector Phase;
        public double Primary;
        /// <summary>
        /// Written only by the average-vector branch; for other types it keeps its earlier value.
        /// </summary>
        public double Average;
        public AnalogueDataSerie100(CZGVector phase)
        {
            Phase = phase;
        }

		public void SetADCXY(ADC_XY adc_xy, ADC_NTTUU adc_nttuu)
		{
			Amplitude = Common.Common.GetAmplitude(adc_xy.X, adc_xy.Y);
			Angle = Common.Common.GetAngleAmplitude(adc_xy.X, adc_xy.Y);
			// Default frequency from the vector's harmonic and decimation: harmonic 1 with
			// decimation 1 gives 50, and harmonic 3 with decimation 2 gives 75.
			F = 50.0 * Phase.GetHarmonicNumber() / Phase.GetDecimationCount();
		    // Average vectors take the frequency from the TT count instead, scaled by the working
		    // frequency; a TT of zero keeps the harmonic-based value and avoids a division by
		    // zero.
		    if (Phase is CZGAverageVector && adc_nttuu.TT != 0)
                F = 32768.0*Phase.Owner.Owner.WorkingFrequency.Frequency/adc_nttuu.TT;
		    //Indication Value
		    var config = Phase.Owner.Owner;
            // Over these three lines Zs becomes sqrt(1 + (2πFCR)²); when 2πFCR is 1, Zs is √2 ≈
            // 1.414. Only the average branch uses it.
            double Zs = 2 * Math.PI * F * config.LZGConfig.C * config.LZGConfig.R;
            Zs *= Zs;
            Zs = Math.Sqrt(1 + Zs);
            // Ku is looked up for the F just chosen, so a different frequency changes the scaling
            // of every branch below.
            double Ku = CommFunc.GetKaf(config, F);
            // Types are tested in order and only the first match runs.
            if (Phase is CZGRealVector)
            {
                CZGRealVector realVector = Phase as CZGRealVector;
                // Both values must be non-zero before scaling; the sensor output value is the
                // divisor.
                if (realVector.GetSensorOutputValue() != 0 && realVector.Nominal != 0)
                {
                    Ch_amp_abs = Amplitude * Ku * 16 * realVector.GetSensorInputValue() / realVector.GetSensorOutputValue();
                }
            }
            else if (Phase is CZGCalculatedVector)
            {
                CZGCalculatedVector calcVector = Phase as CZGCalculatedVector;
                // The function's Index selects the matching entry of the configuration's vector
                // function list; a null entry leaves the coefficient at 1.
                LZGVectorFunction lzgVecFunc = config.LZGConfig.VectorFunctionList[calcVector.Function.Index];
                var indicationCoef = 1.0;
                if (lzgVecFunc != null)
                    indicationCoef = lzgVecFunc.IndicationCoeff;
                // Amplitude itself is scaled here, so the public field holds the adjusted value
                // after the call.
                Amplitude *= indicationCoef;
                if (calcVector.GetSensorOutputValue() != 0 && calcVector.Nominal != 0)
                {
                    Ch_amp_abs = Amplitude * Ku * 16 * calcVector.GetSensorInputValue() / calcVector.GetSensorOutputValue();
                }
            }
            else if (Phase is CZGProtectVector)
            {
                CZGProtectVector protVector = Phase as CZGProtectVector;
                if (protVector.SensorOutputValue != 0 && protVector.Nominal != 0)
                {
                    // Protect vectors read their sensor values as properties and add their own
                    // indication coefficient to the product.
                    Ch_amp_abs = Amplitude * Ku * 16 * protVector.SensorInputValue * protVector.IndicationCoeff / protVector.SensorOutputValue;
                }
            }
            else if (Phase is CZGVirtualVector)
            {
                CZGVirtualVector virtVec = Phase as CZGVirtualVector;
                // Virtual vectors borrow the sensor values of their source vector and check only
                // its output value, not a nominal.
                if (virtVec.SourceVector.GetSensorOutputValue() != 0)
                    Ch_amp_abs = Amplitude * Ku * 16 * virtVec.SourceVector.GetSensorInputValue() / virtVec.SourceVector.GetSensorOutputValue();
            }
            else if (Phase is CZGAverageVector)
            {
                CZGAverageVector avVec = Phase as CZGAverageVector;
                // This branch sets no Ch_amp_abs. It fills Average from the UU and N1 counts, with
                // refValue built from the sensor ratio, √2, the nominal and a fixed constant.
                // Example: UU 1000, N1 8, refValue 50 and Zs 1 give 1000 / (10 × 50) / 2 = 1.
                var outTransformation = ((CZGVector) avVec).GetSensorOutputValue()/
                                           ((CZGVector) avVec).GetSensorInputValue()*Math.Sqrt(2)*((CZGVector) avVec).Nominal;
                var refValue = outTransformation*2/Math.PI/0.0048828125;
                if (adc_nttuu.N1 != 0 && refValue!=0)
                    Average = (adc_nttuu.UU/((adc_nttuu.N1 + 2)*refValue/Zs)/2.0);

            }
            // Example: Ch_amp_abs 100 with nominal 100 gives 1; a zero nominal leaves Ch_amp equal
            // to Ch_amp_abs.
            Ch_amp = Phase.Nominal != 0 ? Ch_amp_abs / Phase.Nominal : Ch_amp_abs;
            // Uses whatever Ch_amp_abs holds, including a value kept from an earlier call.
            Primary = Ch_amp_abs * Phase.Transformation;
        }

        /// <summary>
        /// Same chain as the other overload, but the caller supplies F. Average vectors therefore
        /// get no TT-based frequency, and their Average is not halved.
        /// </summary>
        public void SetADCXY(ADC_XY adc_xy, ADC_NTTUU adc_nttuu, double freq)
        {
            Amplitude = Common.Common.GetAmplitude(adc_xy.X, adc_xy.Y);
            Angle = Common.Common.GetAngleAmplitude(adc_xy.X, adc_xy.Y);
            F = freq;
            //Indication Value
            LZGConfig lzgConfig = Phase.Owner.Owner.LZGConfig;
            double Zs = 2 * Math.PI * F * lzgConfig.C * lzgConfig.R;
            Zs *= Zs;
            Zs = Math.Sqrt(1 + Zs);
            double Ku = CommFunc.GetKaf(Phase.Owner.Owner, F);
            if (Phase is CZGRealVector)
            {
                CZGRealVector realVector = Phase as CZGRealVector;
                if (realVector.GetSensorOutputValue() != 0 && realVector.Nominal != 0)
                {
                    Ch_amp_abs = Amplitude * Ku * 16 * realVector.GetSensorInputValue() / realVector.GetSensorOutputValue();
                }
            }
            else if (Phase is CZGCalculatedVector)
            {
                CZGCalculatedVector calcVector = Phase as CZGCalculatedVector;
                LZGVectorFunction lzgVecFunc = lzgConfig.VectorFunctionList[calcVector.Function.Index];
                var indicationCoef = 1.0;
                if (lzgVecFunc != null)
                    indicationCoef = lzgVecFunc.IndicationCoeff;
                Amplitude *= indicationCoef;
                if (calcVector.GetSensorOutputValue() != 0 && calcVector.Nominal != 0)
                {
                    Ch_amp_abs = Amplitude * Ku * 16 * calcVector.GetSensorInputValue() / calcVector.GetSensorOutputValue();
                }
            }
            else if (Phase is CZGProtectVector)
            {
                CZGProtectVector protVector = Phase as CZGProtectVector;
                if (protVector.SensorOutputValue != 0 && protVector.Nominal != 0)
                {
                    Ch_amp_abs = Amplitude * Ku * 16 * protVector.SensorInputValue * protVector.IndicationCoeff / protVector.SensorOutputValue;
                }
            }
            else if (Phase is CZGVirtualVector)
            {
                CZGVirtualVector virtVec = Phase as CZGVirtualVector;
                if (virtVec.SourceVector.GetSensorOutputValue() != 0)
                    Ch_amp_abs = Amplitude * Ku * 16 * virtVec.SourceVector.GetSensorInputValue() / virtVec.SourceVector.GetSensorOutputValue();
            }
            else if (Phase is CZGAverageVector)
            {
                CZGAverageVector avVec = Phase as CZGAverageVector;
                if (avVec != null)
                {
                    var outTransformation = avVec.GetSensorOutputValue() / avVec.GetSensorInputValue() * Math.Sqrt(2) * avVec.Nominal;
                    var refValue = outTransformation * 2 / Math.PI / 0.0048828125;
                    if (adc_nttuu.N1 != 0 && refValue != 0)
                        Average = adc_nttuu.UU / ((adc_nttuu.N1 + 2) * refValue / Zs);
                }
            }
            Ch_amp = Phase.Nominal != 0 ? Ch_amp_abs / Phase.Nominal : Ch_amp_abs;
                Primary = Ch_amp_abs * Phase.Transformation;
        }

        /// <summary>
        /// Takes the amplitude as the absolute value, with no Ku, sensor or indication scaling,
        /// then derives Ch_amp and Primary from it as SetADCXY does.
        /// </summary>
        public void SetAmpAngle(float ampl, float angle)
        {
            Amplitude = ampl;
            Angle = angle;
            Ch_amp_abs = Amplitude;
            Ch_amp = Ch_amp_abs / Phase.Nominal;
            Primary = Ch_amp_abs * Phase.Transformation;
        }
    }
}
