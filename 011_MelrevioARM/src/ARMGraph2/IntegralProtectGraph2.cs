/*
 * Shows a protection's response curve on a ZedGraph pane and marks the protection's current
 * operating point on it. The constructor resolves the bound input vectors to their sample-buffer
 * offsets, draws the limit curve for the I2 protection, and appends an empty placeholder curve.
 * Visit then turns raw ADC words from a sample packet into amplitudes for each vector.
 * HandleCounters reads this protection's counter from a second packet and redraws the point from
 * the amplitudes that Visit last stored, so Visit has to run first for the point to be current.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Controls;
using ZedGraph;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Debug;
using Melrevio.UUtils;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.Common;
using static Melrevio.Common.Types;

namespace Melrevio.ARM.ARMGraph2
{
    /// <summary>
    /// Контрол для управления вольтамперными характеристиками интегральных защит
    /// </summary>
    public class IntegralProtectGraph2 : ProtectUstavkaGraphicControl
    {
        /// <summary>
        /// Индекс уставки
        /// </summary>
        public static int AIndex = 6;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="czgprotect"></param>
        public IntegralProtectGraph2(CZGProtect czgprotect)
        {
            Protect = czgprotect;
            if (Protect != null)
            {
                // The I2 protection is recognised purely by its LZG index matching I2Index; every
                // other index takes the approximation branch in UpdatePoint.
                IsI2 = ((LzgObject)Protect.LZGProtect).Index == I2Index;

                if (IsI2)
                {
                    m_U_A = Protect.UstavkaList[AIndex].Value;
                }
                m_czgConfig = Protect.Owner.Owner;

                // The position of the protection's index in m_LzgProtectIndexes gives the slot of
                // its counter in the counter packet. If the index is absent, m_DataIndex stays 0
                // and the first slot is read.
                for (var i = 0; i < m_LzgProtectIndexes.Length; i++)
                {
                    if (m_LzgProtectIndexes[i] == ((LzgObject)Protect.LZGProtect).Index)
                    {
                        m_DataIndex = i;
                        break;
                    }
                }

                //Создание графика
                ///////////////////////////////
                GraphPane pane = zedGraphControl.GraphPane;

                if(IsI2)
                {
                    // Only the I2 branch clears the pane, so in the other case the placeholder is
                    // appended after any curves already on the pane.
                    pane.CurveList.Clear();
                    var line = new LineItem(string.Empty) {Line = {IsSmooth = true}};
                    line.Color = Color.Red;
                    line.Symbol.Type = SymbolType.None;
                    var error = line;

                    // Builds the limit curve y = m_U_A / x² in steps of 0.05 up to just under 10.
                    // The x = 0 sample is skipped to avoid dividing by zero, so the curve starts
                    // at 0.05.
                    for (double x = 0; x < 10; x += 0.05)
                    {
                        if (x != 0)
                        {
                            error.AddPoint(x, m_U_A / (x * x));
                        }
                    }
                    pane.CurveList.Add(error);
                }

                // Empty placeholder kept as the last curve; UpdatePoint removes the last curve
                // each time, so this one has to be added after the limit curve.
                var currV = new LineItem(string.Empty);
                pane.CurveList.Add(currV);

                m_Vectors.Clear();
                foreach (var input in Protect.InputList)
                {
                    var v = input.Binding;
                    if (v != null)
                    {
                        for (int i = 0; i < 1; i++)
                        {
                            var pvd = new ProtectVectorData {K = v.Transformation};
                            //Смещение в буфере отсчетов
                            CZGVector real = v;
                            // A virtual vector is replaced by its source vector before its offset
                            // is computed, so samples are read from the source's place in the
                            // buffer and the source is what gets stored in the pair.
                            var virt = real as CZGVirtualVector;
                            if (virt != null)
                            {
                                real = virt.SourceVector;
                            }
                            var ind = real.Index;
                            pvd.Offset = CommFunc.CalcXYIndex(m_czgConfig, 0, m_czgConfig.VectorList.Count - 1, ind);
                            m_Vectors.Add(new ProtVectPair(real, pvd));
                            if (m_czgConfig.VectorList.IndexOf(v) + 1 < m_czgConfig.VectorList.Count)
                            {
                                v = m_czgConfig.VectorList[m_czgConfig.VectorList.IndexOf(v) + 1];
                            }
                        }
                    }
                    else
                    {
                        // ReSharper disable once LocalizableElement
                        DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + string.Format(Common.Properties.Resources.Core_ModuleMethod, "ProtectGraph2.cs", "IntegralProtectGraph2()"), DebugLevel.Error);
                    }
                }

                // Coefficients for the non-I2 characteristic, evaluated later by Utils.ApproxPoint
                // in UpdatePoint.
                m_ApproxCoeffs = CommFunc.CalcApproxCoeffs(Protect);

            }
        }

        /// <summary>
        /// Fills amplitude, angle and scaled values for each stored vector from one sample packet.
        /// The X and Y components are two 16-bit words at Offset+4 and Offset+6, read as unsigned
        /// and cast to short, so values above 32767 become negative.
        /// </summary>
        public void Visit(List<byte> data)
        {
            foreach (var pair in m_Vectors)
            {
                var v = pair.CZGVector;

                var adc = new ADC_XY(
                    (short)Utils.ByteArrayToUShort(data, pair.ProtectVectorData.Offset + 4),
                    (short)Utils.ByteArrayToUShort(data, pair.ProtectVectorData.Offset + 6));

                var a = Common.Common.GetAmplitude(adc.X, adc.Y);
                pair.ProtectVectorData.Angle = Common.Common.GetAngleAmplitude(adc.X, adc.Y);

                var realVector = v as CZGRealVector;
                if (realVector != null)
                {
                    double ch = 0;
                    double ches = 0;
                    // The frequency is 50 Hz times the harmonic number over the decimation count,
                    // e.g. harmonic 3 and decimation 1 give 150. The coefficient from GetKaf
                    // depends on this frequency.
                    var realF = 50.0 * realVector.HarmonicNumber / realVector.GetDecimationCount();
                    var kaf = CommFunc.GetKaf(m_czgConfig, realF);

                    // Worked example: a = 100, kaf = 1, sensor input 5, sensor output 1 gives ches
                    // = 100·1·16·5/1 = 8000, and a nominal of 5000 gives ch = 1.6. If the sensor
                    // output or the nominal is zero, both values stay 0.
                    if ((realVector.GetSensorOutputValue() != 0) && (realVector.Nominal != 0))
                    {
                        ches = (a * kaf * 16.0 * realVector.GetSensorInputValue()) / realVector.GetSensorOutputValue();
                        ch = ches / realVector.Nominal;
                    }

                    pair.ProtectVectorData.Ch_amp = ch;
                    pair.ProtectVectorData.Ch_amp_abs = ches;
                    pair.ProtectVectorData.Amplitude = ches * realVector.Transformation;
                }
                else if (v is CZGCalculatedVector)
                {
                    var calculatedVector = (CZGCalculatedVector)v;

                    // A calculated vector's amplitude is first scaled by the IndicationCoeff of
                    // its vector function, or left unchanged if the function entry is null. The
                    // scaling uses the function's index into the LZG vector function list.
                    var vectorFunction = ((CzgConfigBase)m_czgConfig).LZGConfig.VectorFunctionList[calculatedVector.Function.Index];

                    double indicationCoeff = 1.0;
                    if (vectorFunction != null)
                    {
                        indicationCoeff = vectorFunction.IndicationCoeff;
                    }
                    a = a * indicationCoeff;

                    double ch = 0;
                    double ches = 0;
                    var realF = 50.0 * calculatedVector.GetHarmonicNumber() / calculatedVector.GetDecimationCount();
                    var kaf = CommFunc.GetKaf(m_czgConfig, realF);

                    if ((calculatedVector.GetSensorOutputValue() != 0) && (calculatedVector.Nominal != 0))
                    {
                        ches = (a * kaf * 16.0 * calculatedVector.GetSensorInputValue()) / calculatedVector.GetSensorOutputValue();
                        ch = ches / calculatedVector.Nominal;
                    }

                    pair.ProtectVectorData.Ch_amp = ch;
                    pair.ProtectVectorData.Ch_amp_abs = ches;
                    pair.ProtectVectorData.Amplitude = ches * calculatedVector.Transformation;
                }
                else if (v is CZGProtectVector)
                {
                    var protectVector = v as CZGProtectVector;
                    double ch = 0;
                    double ches = 0;
                    var realF = 50.0 * protectVector.HarmonicNumber / protectVector.DecimationCount;
                    var kaf = CommFunc.GetKaf(m_czgConfig, realF);

                    if ((protectVector.SensorOutputValue != 0) && (protectVector.Nominal != 0))
                    {
                        // Unlike the branches above, the protect vector applies its own
                        // IndicationCoeff inside the product.
                        ches = (a * kaf * 16.0 * protectVector.SensorInputValue * protectVector.IndicationCoeff) / protectVector.SensorOutputValue;
                        ch = ches / protectVector.Nominal;
                    }
                    pair.ProtectVectorData.Ch_amp = ch;
                    pair.ProtectVectorData.Ch_amp_abs = ches;
                    pair.ProtectVectorData.Amplitude = ches * protectVector.Transformation;
                }
                else
                {
                    var virtualVector = v as CZGVirtualVector;
                    if (virtualVector != null)
                    {
                        double ch = 0;
                        double ches = 0;
                        var realF = 50.0 * virtualVector.SourceVector.GetHarmonicNumber() / virtualVector.SourceVector.GetDecimationCount();
                        var kaf = CommFunc.GetKaf(m_czgConfig, realF);

                        // Here the sensor and nominal checks are separate, and a zero nominal
                        // leaves ch equal to ches instead of 0.
                        if (virtualVector.SourceVector.GetSensorOutputValue() != 0)
                        {
                            ches = (a * kaf * 16.0 * virtualVector.SourceVector.GetSensorInputValue()) / virtualVector.SourceVector.GetSensorOutputValue();
                        }
                        if (virtualVector.Nominal != 0)
                        {
                            ch = ches / virtualVector.Nominal;
                        }
                        else
                        {
                            ch = ches;
                        }
                        pair.ProtectVectorData.Ch_amp = ch;
                        pair.ProtectVectorData.Ch_amp_abs = ches;
                        pair.ProtectVectorData.Amplitude = ches * virtualVector.Transformation;
                    }
                }
            }
        }

        /// <summary>
        /// Counters are 8-byte doubles after a 4-byte header, one per slot. For example,
        /// m_DataIndex 2 gives offset 4 + 16 = 20 and needs at least 28 bytes, or an ARMException
        /// is thrown. BitConverter reads the double in the machine's byte order.
        /// </summary>
        public void HandleCounters(List<byte> data)
        {
            var index = 4;
            index += (m_DataIndex << 3);
            if (data.Count < index + 8)
                throw new ARMException(Common.Properties.Resources.Melrevio_ARM_GraphCounterDataNotEnought);
            m_CounterValue = BitConverter.ToDouble(data.ToArray(), index);
            UpdatePoint();
        }

        /// <summary>
        /// Обновляет текущую точку
        /// </summary>
        private void UpdatePoint()
        {
            // With no bound vectors, nothing is redrawn and the counter value is only stored.
            if (m_Vectors.Count > 0)
            {
                //Обновление графика
                GraphPane pane = zedGraphControl.GraphPane;
                // Drops the last curve, which is the placeholder or the previous point, so only
                // one current point is ever on the pane.
                pane.CurveList.RemoveAt(pane.CurveList.Count - 1);

                var line = new LineItem(string.Empty) {Line = {IsSmooth = true}};
                line.Color = Color.Blue;
                line.Symbol.Fill = new Fill(Color.Blue);
                var currI = line;

                if (IsI2)
                {
                    // X is the first vector's absolute amplitude as a multiple of its nominal. Y
                    // is the limit curve value at that X scaled by the counter as a percentage.
                    // For example, X = 2, m_U_A = 40 and a counter of 50 give 0.5·40/4 = 5, so a
                    // counter of 100 puts the point on the red curve.
                    currI.AddPoint(m_Vectors[0].ProtectVectorData.Ch_amp_abs /
                                   m_Vectors[0].CZGVector.Nominal,
                                   (m_CounterValue/100.0)*m_U_A/
                                   ((m_Vectors[0].ProtectVectorData.Ch_amp_abs/m_Vectors[0].CZGVector.Nominal)*
                                    (m_Vectors[0].ProtectVectorData.Ch_amp_abs/m_Vectors[0].CZGVector.Nominal)));
                }
                else
                {
                    var t = Utils.ApproxPoint(m_ApproxCoeffs, m_Vectors[0].ProtectVectorData.Ch_amp_abs / m_Vectors[0].CZGVector.Nominal);
                    // Y is the approximated characteristic at X scaled by the counter percentage;
                    // a zero approximation value gives 0.
                    currI.AddPoint(m_Vectors[0].ProtectVectorData.Ch_amp_abs / m_Vectors[0].CZGVector.Nominal, t != 0 ? (m_CounterValue/100.0)*t : 0);
                }
                
                pane.CurveList.Add(currI);

                // AxisChange recomputes the axis ranges for the new point before Refresh repaints
                // the control.
                zedGraphControl.AxisChange();
                zedGraphControl.Refresh();
            }
        }

        private double m_CounterValue;
        /// <summary>
        /// Maps a protection's LZG index to its slot in the counter packet, using the position in
        /// this array.
        /// </summary>
        private readonly int[] m_LzgProtectIndexes = new[]{7, 8, 9, 10, 27, 40, 41, 45};
        protected List<ProtVectPair> m_Vectors = new List<ProtVectPair>();
        private readonly int m_DataIndex;
        private readonly ApproxCoeff[] m_ApproxCoeffs;
        private readonly double m_U_A;
        private readonly CZGConfig m_czgConfig;

        private const int I2Index = 9;

        private readonly bool IsI2;
    }
}
