/*
 * Plots measured vectors and a quadrilateral operating characteristic, built from five setpoints,
 * on a WinForms control in a plane centred on the control. Assigning czgProtect builds the
 * characteristic in setpoint units and a list of vector pairs with byte offsets into a data frame.
 * Visit decodes each vector's X/Y samples from a frame, scales them to amplitudes, then
 * CalculateData turns the results into arrow segments and the control is invalidated. OnPaint
 * first recomputes the axis range from vector values and the characteristic, then draws
 * background, axes, labels, characteristic polygons and arrows as DrawParts allows. ReScale
 * equalises the two axis scales and reprojects the characteristic into pixels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARM.Properties;
using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.UUtils;
using LineType=Melrevio.ARM.ARMGraph.LineType;

namespace Melrevio.ARM.ARMGraph2
{
    public class ZLGraph : ProtectGraphic
    {
        /// <summary>
        /// Positions in UstavkaList that GetCharacteristic reads; they are static, so changing one
        /// affects every instance. X1Index takes the default 0.
        /// </summary>
        public static int X1Index;
        public static int X2Index = 1;
        public static int R1Index = 2;
        public static int R2Index = 3;
        public static int FiIndex = 4;
        public static int m_Points = 100;

        //точки характеристики
        private readonly List<List<PointF>> m_CirclePoints = new List<List<PointF>>();
        /// <summary>
        /// Pixel copies of m_CirclePoints, rebuilt by ReCalcPoints on every ReScale.
        /// </summary>
        private readonly List<List<PointF>> m_ScaledCirclePoints = new List<List<PointF>>();
        /// <summary>
        /// Endpoints in pairs, each pair one line for Draw; every plotted vector adds three
        /// segments (shaft and two barbs), that is six points.
        /// </summary>
        private readonly List<PointF> m_ZPoint = new List<PointF>();
        /// <summary>
        /// Largest absolute X or Y over all characteristic points; it is only raised, in the
        /// czgProtect setter, and CalcMax uses it so the axis range always covers the
        /// characteristic.
        /// </summary>
        private double m_MaxChar;

        private CZGProtect m_czgProtect;

        /// <summary>
        /// The protection is assigned through its property so the setter builds the characteristic
        /// and vector list; with a null control the method returns before the centre is set and
        /// events are hooked, so nothing is painted.
        /// </summary>
        public ZLGraph(Control c, CZGConfig czgconfig, CZGProtect czgprotect) : base(c, czgconfig)
        {
            czgConfig = czgconfig;
            czgProtect = czgprotect;

            AxisAngle = 0;
            if (c == null)
            {
                return;
            }
            cx = c.Width / 2;
            cy = c.Height / 2;
            c.Resize += OnResize;
            c.Paint += OnPaint;
        }

        /// <summary>
        /// The setter does work only when the value changes; assigning null stores it but leaves
        /// the previous points and vectors in place.
        /// </summary>
        public CZGProtect czgProtect
        {
            get
            {
                return m_czgProtect;
            }
            set
            {
                if (m_czgProtect != value)
                {
                    m_czgProtect = value;
                    if (m_czgProtect != null)
                    {
                        List<ProtCharacteristicData> list = GetCharacteristic(m_czgProtect);
                        m_CirclePoints.Clear();
                        foreach (ProtCharacteristicData charact in list)
                        {
                            m_CirclePoints.Add(new List<PointF>(charact.Points));
                            foreach (PointF f in charact.Points)
                            {
                                if (Math.Abs(f.X) > m_MaxChar)
                                {
                                    m_MaxChar = Math.Abs(f.X);
                                }
                                if (Math.Abs(f.Y) > m_MaxChar)
                                {
                                    m_MaxChar = Math.Abs(f.Y);
                                }
                            }
                        }
                        m_Vectors.Clear();
                        // Each input expands into one vector, or three for a three-phase input:
                        // the bound vector and the next two in VectorList order.
                        foreach (CZGProtectInput cZGProtectInput in m_czgProtect.InputList)
                        {
                            CZGVector cZGVector = cZGProtectInput.Binding;
                            if (cZGVector == null)
                            {
                                // An input without a bound vector is logged and skipped, so it
                                // contributes no vector to the list.
                                DebugManager.AppendDebugMessageWithLevel(Resources.ZLGraph_ZeroVectorWhenDrawingResistanceRelay, DebugLevel.Error);
                                continue;
                            }
                            int num = 1;
                            if (cZGProtectInput.PhaseUsing == ProtectInputPhaseUsingType.Three)
                            {
                                num = 3;
                            }
                            for (int i = 0; i < num; i++)
                            {
                                ProtectVectorData vector = new ProtectVectorData { K = cZGVector.Transformation };
                                CZGVector czgvector = cZGVector;
                                // A virtual vector is replaced by its source for the offset and
                                // the stored pair, but K was already taken from the bound vector's
                                // own Transformation.
                                var val = czgvector as CZGVirtualVector;
                                if (val != null)
                                {
                                    czgvector = val.SourceVector;
                                }
                                // Visit later reads bytes Offset+4 to Offset+7 of the frame, so
                                // this offset must point at the vector's sample block.
                                vector.Offset = CommFunc.CalcXYIndex(m_czgConfig, 0, m_czgConfig.VectorList.Count - 1, czgvector.Index);
                                m_Vectors.Add(new ProtVectPair(czgvector, vector));
                                // Steps to the next vector by list position; when the current one
                                // is last, the loop stays on it and the same vector is added
                                // again.
                                if (m_czgConfig.VectorList.IndexOf(cZGVector) + 1 < m_czgConfig.VectorList.Count)
                                {
                                    cZGVector = m_czgConfig.VectorList[m_czgConfig.VectorList.IndexOf(cZGVector) + 1];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets a symmetric range, ±max, from the largest absolute vector Value and m_MaxChar; the
        /// floor of 0.000001 keeps the range non-zero when everything is zero. AutoScale is
        /// switched off while the four limits change and back on after, and nothing happens when
        /// max already equals MaxX.
        /// </summary>
        private void CalcMax()
        {
            double max = 0.000001;
            for (int i = 0; i < m_Vectors.Count; i++)
            {
                if (Math.Abs(m_Vectors[i].ProtectVectorData.Value) >= max)
                {
                    max = Math.Abs(m_Vectors[i].ProtectVectorData.Value);
                }
            }
            if (m_MaxChar > max)
            {
                max = m_MaxChar;
            }
            if (max != MaxX)
            {
                AutoScale = false;
                MaxX = max;
                MinX = -max;
                MaxY = max;
                MinY = -max;
                AutoScale = true;
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Draws both axes through the centre (cx, cy), with short arrowheads at the right end and
        /// the top.
        /// </summary>
        public override void DrawAxis(Graphics g)
        {
            g.DrawLine(Pens.Black, 0, cy, w, cy);
            g.DrawLine(Pens.Black, w - 5, cy - 2, w, cy);
            g.DrawLine(Pens.Black, w - 5, cy + 2, w, cy);
            g.DrawLine(Pens.Black, cx, 0, cx, h);
            g.DrawLine(Pens.Black, cx - 2, 5, cx, 0);
            g.DrawLine(Pens.Black, cx + 2, 5, cx, 0);
        }

        /// <summary>
        /// Each axis end is labelled with its angle shifted by AxisAngle and brought into 0..359,
        /// and a small circle stands beside it. With AxisAngle 0 the top reads 90, left 180, bottom
        /// 270 and right 0 (360 % 360); with AxisAngle 120 the top reads 330.
        /// </summary>
        public override void DrawLabels(Graphics g)
        {
            int a = (int)((90 - AxisAngle) % 360.0);
            // The C# remainder keeps the sign of the dividend, so a negative result needs 360
            // added.
            if (a < 0)
            {
                a = 360 + a;
            }
            string s = a.ToString();
            SizeF size = g.MeasureString(s, GraphControl.Font);
            g.DrawString(s, GraphControl.Font, Brushes.Black, cx - size.Width - 5, 5);
            g.DrawEllipse(Pens.Black, cx - size.Width + 1, 2, 3, 3);

            a = (int)((180 - AxisAngle) % 360.0);
            if (a < 0)
            {
                a = 360 + a;
            }
            s = a.ToString();
            size = g.MeasureString(s, GraphControl.Font);
            g.DrawString(s, GraphControl.Font, Brushes.Black, 1, cy + 5);
            g.DrawEllipse(Pens.Black, 1 + size.Width, cy + 2, 3, 3);

            a = (int)((270 - AxisAngle) % 360.0);
            if (a < 0)
            {
                a = 360 + a;
            }
            s = a.ToString();
            size = g.MeasureString(s, GraphControl.Font);
            g.DrawString(s, GraphControl.Font, Brushes.Black, cx - size.Width - 5, h - 1 - size.Height);
            g.DrawEllipse(Pens.Black, cx - 5, h - size.Height - 4, 3, 3);

            a = (int)((360 - AxisAngle) % 360.0);
            if (a < 0)
            {
                a = 360 + a;
            }
            s = a.ToString();
            size = g.MeasureString(s, GraphControl.Font);
            g.DrawString(s, GraphControl.Font, Brushes.Black, w - size.Width - 5, cy + 5);
            g.DrawEllipse(Pens.Black, w - 5, cy + 2, 3, 3);
        }

        /// <summary>
        /// Prints the current MaxX to three decimals just above the axis, ending at the pixel where
        /// x equals MaxX, then draws m_ZPoint as consecutive pairs, which relies on an even point
        /// count.
        /// </summary>
        public override void Draw(Graphics g)
        {
            string s = String.Format("{0:F3}", MaxX);
            SizeF size = g.MeasureString(s, GraphControl.Font);
            g.DrawString(s, GraphControl.Font, Brushes.Black, (float)((cx + MaxX * ScaleX) - 1 - size.Width), cy - 1 - size.Height);
            for (int j = 0; j < m_ZPoint.Count; j += 2)
            {
                g.DrawLine(Pens.Black, m_ZPoint[j], m_ZPoint[j + 1]);
            }
        }

        /// <summary>
        /// CalcMax runs before drawing so the range reflects the latest values; any exception is
        /// logged and not rethrown, so a drawing error does not escape the paint event.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                CalcMax();
                if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                {
                    e.Graphics.Clear(GraphControl.BackColor);
                }
                if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
                {
                    DrawAxis(e.Graphics);
                }
                if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
                {
                    DrawLabels(e.Graphics);
                }
                if ((DrawParts & Melrevio.ARM.ARMGraph.DrawPart.Graph) == Melrevio.ARM.ARMGraph.DrawPart.Graph)
                {
                    DrawCharachteristic(e.Graphics);
                    Draw(e.Graphics);
                }
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.ZLGraph_ErrorDrawingResistanceRelay, ex, DebugLevel.Error);
            }
        }

        /// <summary>
        /// Draws each characteristic list as one closed polygon from its pixel points.
        /// </summary>
        private void DrawCharachteristic(Graphics g)
        {
            foreach (var point in m_ScaledCirclePoints)
            {
                g.DrawPolygon(Pens.Black, point.ToArray());
            }
        }

        /// <summary>
        /// For each vector, two little-endian signed 16-bit values at Offset+4/5 and Offset+6/7
        /// give X and Y; bytes 0x10,0x00,0xF0,0xFF give X=16, Y=-16. Angle always comes from these;
        /// amplitude scaling depends on the vector type, in each case raw magnitude × kaf × 16 ×
        /// sensor input ÷ sensor output, divided by Nominal for Ch_amp and multiplied by
        /// Transformation for Amplitude.
        /// </summary>
        public override void Visit(List<byte> data)
        {
            foreach (var pair in m_Vectors)
            {
                CZGVector czgvector = pair.CZGVector;
                var adcxy = new ADC_XY((short)(data[pair.ProtectVectorData.Offset + 4] +
                                              (data[pair.ProtectVectorData.Offset + 5] << 8)),
                                       (short)(data[pair.ProtectVectorData.Offset + 6] +
                                              (data[pair.ProtectVectorData.Offset + 7] << 8)));
                double amplitude = Common.Common.GetAmplitude(adcxy.X, adcxy.Y);
                pair.ProtectVectorData.Angle = Common.Common.GetAngleAmplitude(adcxy.X, adcxy.Y);
                var vector = czgvector as CZGRealVector;
                if (vector != null)
                {
                    double ch_ampabs = 0;
                    double ch_amp = 0;

                    // Frequency passed to GetKaf is 50 × harmonic ÷ decimation; harmonic 3 with
                    // decimation 2 gives 75.
                    double frequancyIndex = (50D * vector.HarmonicNumber) / vector.GetDecimationCount();
                    double kaf = CommFunc.GetKaf(m_czgConfig, frequancyIndex);

                    // A zero sensor output or nominal leaves both values at 0 instead of dividing
                    // by zero.
                    if (vector.GetSensorOutputValue() != 0 && vector.Nominal != 0)
                    {
                        ch_ampabs = Common.Common.GetAmplitude(adcxy.X, adcxy.Y) * kaf * 16 *
                                 vector.GetSensorInputValue() / vector.GetSensorOutputValue();
                        ch_amp = ch_ampabs / vector.Nominal;
                    }

                    pair.ProtectVectorData.Ch_amp = ch_amp;
                    pair.ProtectVectorData.Ch_amp_abs = ch_ampabs;
                    pair.ProtectVectorData.Amplitude = ch_ampabs * vector.Transformation;
                    continue;
                }

                if (czgvector is CZGCalculatedVector)
                {
                    var vector2 = czgvector as CZGCalculatedVector;
                    // Looked up by the function's index, so that index must lie inside
                    // VectorFunctionList; a null entry keeps the coefficient at 1.
                    LZGVectorFunction function = m_czgConfig.LZGConfig.VectorFunctionList[vector2.Function.Index];
                    double indicationCoeff = 1;

                    if (function != null)
                    {
                        indicationCoeff = function.IndicationCoeff;
                    }

                    amplitude *= indicationCoeff;

                    double frequancyIndex = (50D * vector2.GetHarmonicNumber()) / vector2.GetDecimationCount();
                    double kaf = CommFunc.GetKaf(m_czgConfig, frequancyIndex);
                    double ch_amp = 0;
                    double ch_ampabs = 0;

                    if (vector2.GetSensorOutputValue() != 0 && vector2.Nominal != 0)
                    {
                        ch_ampabs = amplitude * kaf * 16 * vector2.GetSensorInputValue() / vector2.GetSensorOutputValue();
                        ch_amp = ch_ampabs / vector2.Nominal;
                    }

                    pair.ProtectVectorData.Ch_amp = ch_amp;
                    pair.ProtectVectorData.Ch_amp_abs = ch_ampabs;
                    pair.ProtectVectorData.Amplitude = ch_ampabs*vector2.Transformation;
                    continue;
                }

                if (czgvector is CZGProtectVector)
                {
                    var v = czgvector as CZGProtectVector;
                    double ch_amp = 0;
                    double ch_ampabs = 0;

                    double frequancyIndex = (50D * v.HarmonicNumber) / v.DecimationCount;
                    double kaf = CommFunc.GetKaf(m_czgConfig, frequancyIndex);

                    // Here the vector's own IndicationCoeff enters the product directly, while
                    // calculated vectors scale the raw amplitude first.
                    if (v.SensorOutputValue != 0 && v.Nominal != 0)
                    {
                        ch_ampabs = amplitude * kaf * 16 * v.SensorInputValue * v.IndicationCoeff / v.SensorOutputValue;
                        ch_amp = ch_ampabs/v.Nominal;
                    }

                    pair.ProtectVectorData.Ch_amp = ch_amp;
                    pair.ProtectVectorData.Ch_amp_abs = ch_ampabs;
                    pair.ProtectVectorData.Amplitude = ch_ampabs*v.Transformation;
                    continue;
                }

                if (czgvector is CZGVirtualVector)
                {
                    var v = czgvector as CZGVirtualVector;
                    double ch_amp;
                    double ch_ampabs = 0;
                    double frequancyIndex = (50D * v.SourceVector.GetHarmonicNumber()) / v.SourceVector.GetDecimationCount();
                    double kaf = CommFunc.GetKaf(m_czgConfig, frequancyIndex);

                    if (v.SourceVector.GetSensorOutputValue() != 0)
                    {
                        ch_ampabs = amplitude * kaf * 16 * v.SourceVector.GetSensorInputValue() / v.SourceVector.GetSensorOutputValue();
                    }

                    // Unlike the other types, a zero nominal does not zero Ch_amp here; it takes
                    // the unscaled Ch_amp_abs.
                    if (v.Nominal != 0)
                    {
                        ch_amp = ch_ampabs / v.Nominal;
                    }
                    else
                    {
                        ch_amp = ch_ampabs;
                    }
                    pair.ProtectVectorData.Ch_amp = ch_amp;
                    pair.ProtectVectorData.Ch_amp_abs = ch_ampabs;
                    pair.ProtectVectorData.Amplitude = ch_ampabs*v.Transformation;
                }
            }

#region CALCULATE_DATA_END
            // Arrows are rebuilt only after every vector is decoded, and Invalidate then schedules
            // OnPaint.
            CalculateData();
            GraphControl.Invalidate();
#endregion
        }

        /// <summary>
        /// With one input, each vector is drawn from the centre with length Ch_amp_abs at its own
        /// angle, and Value takes Amplitude. Otherwise the first half of the vectors is paired with
        /// the second half: the point is the second magnitude ÷ the first at their angle
        /// difference. Magnitudes 5 and 100 at angles 10° and 40° plot 20 at 30°; with an odd count
        /// the last vector is unused.
        /// </summary>
        public override void CalculateData()
        {
            bool isMain = m_czgProtect.InputList.Count == 1;
            m_ZPoint.Clear();
            if (isMain)
            {
                for (int i = 0; i < m_Vectors.Count; i++)
                {
                    m_ZPoint.Add(new PointF(cx, cy));
                    double angle = m_Vectors[i].ProtectVectorData.Angle*Math.PI/180;
                    var pfVectorFinish =
                        new PointF((float) (cx + ScaleX * m_Vectors[i].ProtectVectorData.Ch_amp_abs*Math.Cos(angle)),
                                   (float) (cy - ScaleY * m_Vectors[i].ProtectVectorData.Ch_amp_abs*Math.Sin(angle)));
                    m_ZPoint.Add(pfVectorFinish);

                    m_ZPoint.Add(pfVectorFinish);
                    // Each barb is a 10-pixel stroke pointing back toward the centre at 20° from
                    // the shaft, one either side, with the screen y axis pointing down.
                    angle = (70 - m_Vectors[i].ProtectVectorData.Angle)*Math.PI/180;
                    m_ZPoint.Add(new PointF((float) (pfVectorFinish.X - 10*Math.Sin(angle)), (float) (pfVectorFinish.Y + 10*Math.Cos(angle))));

                    m_ZPoint.Add(pfVectorFinish);
                    angle = (70 + m_Vectors[i].ProtectVectorData.Angle)*Math.PI/180;
                    m_ZPoint.Add(new PointF((float) (pfVectorFinish.X - 10*Math.Sin(angle)), (float) (pfVectorFinish.Y - 10*Math.Cos(angle))));

                    // Value feeds CalcMax, so the axis range follows the largest amplitude.
                    m_Vectors[i].ProtectVectorData.Value = m_Vectors[i].ProtectVectorData.Amplitude;
                }
            }
            else
            {
                int count = m_Vectors.Count/2;
                double value = 0;
                for (int i = 0; i < count; i++)
                {
                    double angle = m_Vectors[i + count].ProtectVectorData.Angle - m_Vectors[i].ProtectVectorData.Angle;
                    // When the first magnitude is not above 0.0000001 the division is skipped and
                    // value keeps the previous pair's result, or 0 for the first pair.
                    if (m_Vectors[i].ProtectVectorData.Ch_amp_abs > 0.0000001)
                    {
                        value = m_Vectors[i + count].ProtectVectorData.Ch_amp_abs/m_Vectors[i].ProtectVectorData.Ch_amp_abs;
                    }
                    m_Vectors[i].ProtectVectorData.Value = value;

                    m_ZPoint.Add(new PointF(cx, cy));
                    double angle1 = angle*Math.PI/180;
                    var pfVectorFinish =
                        new PointF((float) (cx + ScaleX*value*Math.Cos(angle1)), (float) (cy - ScaleY*value*Math.Sin(angle1)));
                    m_ZPoint.Add(pfVectorFinish);

                    m_ZPoint.Add(pfVectorFinish);
                    angle1 = (70 - angle)*Math.PI/180;
                    m_ZPoint.Add(new PointF((float) (pfVectorFinish.X - 10*Math.Sin(angle1)),
                                            (float) (pfVectorFinish.Y + 10*Math.Cos(angle1))));

                    m_ZPoint.Add(pfVectorFinish);
                    angle1 = (70 + angle)*Math.PI/180;
                    m_ZPoint.Add(new PointF((float) (pfVectorFinish.X - 10*Math.Sin(angle1)),
                                            (float) (pfVectorFinish.Y - 10*Math.Cos(angle1))));
                }
            }
        }

        /// <summary>
        /// Maps setpoint units to pixels, with x to the right of cx and y upward from cy, since
        /// screen y grows downward.
        /// </summary>
        private void ReCalcPoints()
        {
            m_ScaledCirclePoints.Clear();
            foreach(var circlePoint in m_CirclePoints.Select(t => t.Select(t1 => new PointF((float)(cx + ScaleX * t1.X), (float)(cy - ScaleY * t1.Y))).ToList()))
            {
                m_ScaledCirclePoints.Add(circlePoint);
            }
        }

        /// <summary>
        /// Both axes take the smaller scale so the characteristic keeps its shape and angles; arrow
        /// points are not recomputed here, only in CalculateData.
        /// </summary>
        public override void ReScale()
        {
            base.ReScale();
            if (ScaleX < ScaleY)
            {
                ScaleY = ScaleX;
            }
            else
            {
                ScaleX = ScaleY;
            }
            ReCalcPoints();
        }

        /// <summary>
        /// Builds one quadrilateral: the X1 edge from R1 to R2 is shifted by |X1 / tan Fi| and the
        /// X2 edge by -|X2 / tan Fi|, so the sides slope at Fi degrees. X1=10, X2=-5, R1=-2, R2=8,
        /// Fi=45 give (8,10), (18,10), (3,-5), (-7,-5); a null protection gives an empty list.
        /// </summary>
        public static List<ProtCharacteristicData> GetCharacteristic(CZGProtect czgprotect)
        {
            var list = new List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                double X1 = czgprotect.UstavkaList[X1Index].Value;
                double X2 = czgprotect.UstavkaList[X2Index].Value;
                double R1 = czgprotect.UstavkaList[R1Index].Value;
                double R2 = czgprotect.UstavkaList[R2Index].Value;
                double Fi1 = czgprotect.UstavkaList[FiIndex].Value;

                var points = new List<PointF>
                    {
                        new PointF((float)(R1 + Math.Abs(X1 / Math.Tan((Fi1 * Math.PI) / 180.0))), (float)X1),
                        new PointF((float)(R2 + Math.Abs(X1 / Math.Tan((Fi1 * Math.PI) / 180.0))), (float)X1),                        
                        new PointF((float)(R2 - Math.Abs(X2 / Math.Tan((Fi1 * Math.PI) / 180.0))), (float)X2), 
                        new PointF((float)(R1 - Math.Abs(X2 / Math.Tan((Fi1 * Math.PI) / 180.0))), (float)X2), 
                    };
                list.Add(new ProtCharacteristicData(points.ToArray(), LineType.PolyGon));
            }
            return list;
        }

        /// <summary>
        /// Unhooks the handlers the constructor attached; with a null control none were attached.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (GraphControl != null)
            {
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }
        }
    }
}
