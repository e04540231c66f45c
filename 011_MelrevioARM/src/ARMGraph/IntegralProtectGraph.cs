/*
 * Plots a protection's setting curve and a live operating point on the inherited ZedGraph pane.
 * The constructor picks one of two modes from the protection's index. In I^2*t mode it draws a red
 * reference curve from a setting value; otherwise it keeps approximation coefficients for later.
 * It also pairs each bound input vector with a byte offset into incoming data. Visit decodes X/Y
 * samples at those offsets into absolute and nominal-relative amplitudes. HandleCounters then
 * reads one double counter and redraws the point from the first vector's amplitude, so Visit
 * should run first for the point to match current data.
 */
#region
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.UUtils;
using ZedGraph;

#endregion

namespace Melrevio.ARM.ARMGraph
{
    public class IntegralProtectGraph : ProtectUstavkaGraphicControl
    {
        /// <summary>
        /// Protection index that switches the graph into I^2*t mode.
        /// </summary>
        private const int I2Index = 9;
        /// <summary>
        /// Position in UstavkaList of the constant A used by the I^2*t curve and point.
        /// </summary>
        public static int AIndex = 6;

        private readonly bool IsI2;
        private readonly ApproxCoeff[] m_ApproxCoeffs;
        private readonly int m_DataIndex;
        private readonly double m_U_A;
        private readonly CZGConfig m_czgConfig;
        private double m_CounterValue = 0;
        /// <summary>
        /// A protection's position in this array selects which double slot HandleCounters reads.
        /// </summary>
        private readonly int[] m_LzgProtectIndexes = new[] { 7, 8, 9, 10, 27, 40, 41, 45 };
        protected List<ProtVectPair> m_Vectors = new List<ProtVectPair>();

        public IntegralProtectGraph(CZGProtect czgprotect)
        {
            Protect = czgprotect;

            if (Protect != null)
            {
                IsI2 = Protect.LZGProtect.Index == I2Index;
                if (IsI2)
                    m_U_A = Protect.UstavkaList[AIndex].Value;
                m_czgConfig = Protect.Owner.Owner;
                for (int i = 0; i < m_LzgProtectIndexes.Length; i++)
                    if (m_LzgProtectIndexes[i] == Protect.LZGProtect.Index)
                    {
                        // If the protection's index is not in the array, m_DataIndex keeps its
                        // default 0 and the first slot is read. Example: index 27 is at position
                        // 4, so HandleCounters reads at offset 4 + 4*8 = 36.
                        m_DataIndex = i;
                        break;
                    }
                GraphPane myPane = zedGraphControl.GraphPane;
                if (IsI2)
                {
                    // Only in I^2*t mode are earlier curves cleared. In the other mode the
                    // placeholder is appended after whatever the pane already holds.
                    myPane.CurveList.Clear();
                    LineItem curve3 = new LineItem(string.Empty);

                    curve3.Line.IsSmooth = true;
                    curve3.Color = Color.Red;
                    curve3.Symbol.Type = SymbolType.None;

                    // The step gives x from 0.05 up to about 9.95. f is exactly 0 only on the
                    // first pass, which is skipped to avoid dividing by zero. Example: A = 40 at f
                    // = 2 gives y = 10.
                    for (double f = 0; f < 10; f += 0.05) //  построение кривой I^2 * t = const
                    {
                        if (f != 0.0)
                            curve3.AddPoint(f, m_U_A / (f * f));
                    }
                    myPane.CurveList.Add(curve3);
                }
                // Empty placeholder kept as the pane's last curve, so that the first UpdatePoint
                // removes it instead of the red reference curve.
                LineItem curve1 = new LineItem(string.Empty);
                myPane.CurveList.Add(curve1);
                {
                    m_Vectors.Clear();
                    for (int j = 0; j < Protect.InputList.Count; j++)
                    {
                        CZGVector Vect = Protect.InputList[j].Binding;
                        if (Vect != null)
                        {
                            int count = 1;
                            int beginIndex = Vect.Index;

                            for (int i = 0; i < count; i++)
                            {
                                ProtectVectorData vect = new ProtectVectorData();
                                vect.K = Vect.Transformation;
                                CZGVector Vect_ = Vect;
                                var Vect2 = Vect_ as CZGVirtualVector;
                                // A virtual vector is stored as its source vector, and the offset
                                // is taken from the source's index.
                                if (Vect2 != null)
                                    Vect_ = Vect2.SourceVector;
                                beginIndex = Vect_.Index;
                                // Visit reads this vector's X and Y at Offset + 8 and Offset + 10.
                                vect.Offset = CommFunc.CalcXYIndex(m_czgConfig, 0, m_czgConfig.VectorList.Count - 1, beginIndex);
                                m_Vectors.Add(new ProtVectPair(Vect_, vect));
                                if (m_czgConfig.VectorList.IndexOf(Vect) + 1 < m_czgConfig.VectorList.Count)
                                {
                                    Vect = m_czgConfig.VectorList[m_czgConfig.VectorList.IndexOf(Vect) + 1];
                                    beginIndex = Vect.Index;
                                }
                            }
                        }
                        else
                            DebugManager.AppendDebugMessageWithLevel(
                                Properties.Resources.IntegralProtectGraph_ZeroVectorWhenDrawingProtectionAgainstSymmetricAndAsymmetricOverloads,
                                DebugLevel.Debug);
                    }
                }
                // Coefficients used by UpdatePoint to approximate the output value in the non-I^2
                // mode.
                m_ApproxCoeffs = CommFunc.CalcApproxCoeffs(Protect);
            }
        }

        /// <summary>
        /// Updates each pair's ProtectVectorData in place. The vector's type picks the scaling
        /// formula. A vector matching none of the four types keeps only the updated Angle.
        /// </summary>
        public void Visit(List<byte> data)
        {
            foreach (var vect1 in m_Vectors)
            {
                CZGVector vect = vect1.CZGVector;
                // Each raw unsigned 16-bit word is reinterpreted as a signed short.
                ADC_XY adcXY = new ADC_XY((short)(Utils.ByteArrayToUShort(data, vect1.ProtectVectorData.Offset + 8)),
                                          (short)(Utils.ByteArrayToUShort(data, vect1.ProtectVectorData.Offset + 10)));

                double amplitude = Melrevio.Common.Common.GetAmplitude(adcXY.X, adcXY.Y);

                vect1.ProtectVectorData.Angle = Melrevio.Common.Common.GetAngleAmplitude(adcXY.X, adcXY.Y);

                var realVect = vect as CZGRealVector;
                if (realVect != null)
                {
                    double ch_amp = 0;
                    double ch_amp_abs = 0;
                    // Example: harmonic 1 with decimation count 1 gives 50. That value selects the
                    // Kaf coefficient from the configuration.
                    double HarmonicNumber = 50 * realVect.HarmonicNumber / realVect.GetDecimationCount();
                    double Kaf = CommFunc.GetKaf(m_czgConfig, HarmonicNumber);
                    // With a zero sensor output or nominal, both amplitudes stay 0, avoiding
                    // division by zero.
                    if (realVect.GetSensorOutputValue() != 0 && realVect.Nominal != 0)
                    {
                        ch_amp_abs = amplitude * Kaf * 16 * realVect.GetSensorInputValue() / realVect.GetSensorOutputValue();
                        ch_amp = ch_amp_abs / realVect.Nominal;
                    }
                    vect1.ProtectVectorData.Ch_amp = ch_amp;
                    vect1.ProtectVectorData.Ch_amp_abs = ch_amp_abs;
                    // Amplitude is the absolute channel value multiplied by the vector's
                    // transformation ratio.
                    vect1.ProtectVectorData.Amplitude = ch_amp_abs * realVect.Transformation;
                }
                else if (vect is CZGCalculatedVector)
                {
                    var calcVect = vect as CZGCalculatedVector;
                    var function = m_czgConfig.LZGConfig.VectorFunctionList[calcVect.Function.Index];
                    // Stays 1 when the configuration has no function at that index, leaving the
                    // amplitude unscaled.
                    double indicationCoeff = 1;
                    if (function != null)
                        indicationCoeff = function.IndicationCoeff;
                    amplitude *= indicationCoeff;

                    double ch_amp = 0;
                    double ch_amp_abs = 0;
                    double HarmonicNumber = 50 * calcVect.GetHarmonicNumber() / calcVect.GetDecimationCount();
                    double Kaf = CommFunc.GetKaf(m_czgConfig, HarmonicNumber);
                    if (calcVect.GetSensorOutputValue() != 0 && calcVect.Nominal != 0)
                    {
                        ch_amp_abs = amplitude * Kaf * 16 * calcVect.GetSensorInputValue() / calcVect.GetSensorOutputValue();
                        ch_amp = ch_amp_abs / calcVect.Nominal;
                    }
                    vect1.ProtectVectorData.Ch_amp = ch_amp;
                    vect1.ProtectVectorData.Ch_amp_abs = ch_amp_abs;
                    vect1.ProtectVectorData.Amplitude = ch_amp_abs * calcVect.Transformation;
                }
                else if (vect is CZGProtectVector)
                {
                    var protVect = vect as CZGProtectVector;
                    double ch_amp = 0;
                    double ch_amp_abs = 0;
                    double HarmonicNumber = 50 * protVect.HarmonicNumber / protVect.DecimationCount;
                    double Kaf = CommFunc.GetKaf(m_czgConfig, HarmonicNumber);
                    if (protVect.SensorOutputValue != 0 && protVect.Nominal != 0)
                    {
                        // Unlike the other branches, the indication coefficient is applied inside
                        // this formula.
                        ch_amp_abs = amplitude * Kaf * 16 * protVect.SensorInputValue * protVect.IndicationCoeff / protVect.SensorOutputValue;
                        ch_amp = ch_amp_abs / protVect.Nominal;
                    }
                    vect1.ProtectVectorData.Ch_amp = ch_amp;
                    vect1.ProtectVectorData.Ch_amp_abs = ch_amp_abs;
                    vect1.ProtectVectorData.Amplitude = ch_amp_abs * protVect.Transformation;
                }
                else if (vect is CZGVirtualVector)
                {
                    var virtVect = vect as CZGVirtualVector;
                    if (virtVect != null)
                    {
                        double ch_amp = 0;
                        double ch_amp_abs = 0;
                        double HarmonicNumber = 0;

                        HarmonicNumber = 50 * virtVect.SourceVector.GetHarmonicNumber() / virtVect.SourceVector.GetDecimationCount();
                        double Kaf = CommFunc.GetKaf(m_czgConfig, HarmonicNumber);
                        // The sensor ratio and the nominal are guarded separately here. A zero
                        // nominal leaves Ch_amp equal to the absolute value instead of 0.
                        if (virtVect.SourceVector.GetSensorOutputValue() != 0)
                            ch_amp_abs = amplitude * Kaf * 16 * virtVect.SourceVector.GetSensorInputValue() / virtVect.SourceVector.GetSensorOutputValue();
                        if (virtVect.Nominal != 0)
                            ch_amp = ch_amp_abs / virtVect.Nominal;
                        else
                            ch_amp = ch_amp_abs;
                        vect1.ProtectVectorData.Ch_amp = ch_amp;
                        vect1.ProtectVectorData.Ch_amp_abs = ch_amp_abs;
                        vect1.ProtectVectorData.Amplitude = ch_amp_abs * virtVect.Transformation;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the counter slot selected in the constructor and redraws the operating point.
        /// </summary>
        public void HandleCounters(List<byte> data)
        {
            int offset = 4;
            offset += m_DataIndex * sizeof(double);
            // Example: m_DataIndex 7 gives offset 60, so at least 68 bytes are required.
            if (data.Count < (offset + sizeof(double)))
                throw new ARMException(Melrevio.Common.Properties.Resources.Melrevio_ARM_GraphCounterDataNotEnought);
            m_CounterValue = BitConverter.ToDouble(data.ToArray(), offset);
            UpdatePoint();
        }

        private void UpdatePoint()
        {
            // With no bound vectors, the counter value is still stored but nothing is drawn.
            if (m_Vectors.Count > 0)
            {
                GraphPane myPane = zedGraphControl.GraphPane;
                // Drops the pane's last curve, which is the placeholder or the previous point, so
                // only one point curve exists at a time.
                myPane.CurveList.RemoveAt(myPane.CurveList.Count - 1);
                LineItem curve2 = new LineItem(string.Empty);
                curve2.Line.IsSmooth = true;
                curve2.Color = Color.Blue;
                curve2.Symbol.Fill = new Fill(Color.Blue);

                if (IsI2)
                {
                    // x is the first vector's current divided by its nominal, and y is the counter
                    // percentage of A / x^2. Example: Ch_amp_abs 200, Nominal 100 gives x = 2.
                    // With A = 40 and counter 50, y = 0.5 * 40 / 4 = 5.
                    curve2.AddPoint(m_Vectors[0].ProtectVectorData.Ch_amp_abs / m_Vectors[0].CZGVector.Nominal, m_CounterValue / 100 * m_U_A / ((m_Vectors[0].ProtectVectorData.Ch_amp_abs / m_Vectors[0].CZGVector.Nominal) *  (m_Vectors[0].ProtectVectorData.Ch_amp_abs / m_Vectors[0].CZGVector.Nominal)));
                }
                else
                {
                    //  "Выходной сигнал = f(I)
                    double t = Utils.ApproxPoint(m_ApproxCoeffs, m_Vectors[0].ProtectVectorData.Ch_amp_abs / m_Vectors[0].CZGVector.Nominal);
                    // The y value is the counter percentage of the approximated output t. When t
                    // is 0, y is forced to 0.
                    curve2.AddPoint(m_Vectors[0].ProtectVectorData.Ch_amp_abs / m_Vectors[0].CZGVector.Nominal, t != 0 ? m_CounterValue / 100 * t : 0);
                }
                ;

                myPane.CurveList.Add(curve2);

                // AxisChange rescales the axes to the new point before Refresh repaints the
                // control.
                zedGraphControl.AxisChange();
                zedGraphControl.Refresh();
            }
        }
    }
}
