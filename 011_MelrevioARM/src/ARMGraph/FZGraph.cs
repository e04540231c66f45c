/*
 * Draws two circular characteristics and a set of line segments on a Windows Forms control, with
 * axes, angle labels and a scale caption. Assigning czgProtect builds the raw circle points from
 * six setpoints, records the largest absolute coordinate, and collects one vector entry per phase
 * of each bound input. On each paint, CalcMax sets a symmetric range covering those vectors and
 * circles. ReScale, run on resize, makes both scales equal and projects the circles to pixels.
 * Draw then overlays the segments held in m_ZPoint, which CalculateData fills.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.ARM.ARMGraph
{
    public class FZGraph : ProtectGraphic
    {
        /// <summary>
        /// Fixed positions in UstavkaList read by GetCharacteristic: indexes 0 to 2 describe the
        /// first circle and 3 to 5 the second.
        /// </summary>
        public static int Z1srIndex = 0;
        public static int Z1smIndex = 1;
        public static int Fi1Index = 2;
        public static int Z2srIndex = 3;
        public static int Z2smIndex = 4;
        public static int Fi2Index = 5;

        // Точек на окружности
        public static int m_Points = 100;

        /// <summary>
        /// Largest absolute X or Y among the characteristic points, used by CalcMax as a lower
        /// bound for the plot range.
        /// </summary>
        private double m_MaxChar = 0;


        /// <summary>
        /// Описание защиты
        /// </summary>
        private CZGProtect m_czgProtect = null;
        /// <summary>
        /// Описание защиты
        /// </summary>
        public CZGProtect czgProtect
        {
            // Nothing is rebuilt when the same object is assigned again, and a null value only
            // stores the null.
            set
            {
                if (m_czgProtect != value)
                {
                    m_czgProtect = value;

                    if (m_czgProtect != null)
                    {
                        var charDatas = GetCharacteristic(m_czgProtect);
                        m_CirclePoints.Clear();

                        for (int i = 0; i < charDatas.Count; i++)
                        {
                            // Each circle is copied into its own list, so later edits to
                            // m_CirclePoints do not touch the characteristic arrays.
                            m_CirclePoints.Add(new List<PointF>(charDatas[i].Points));

                            for (int j = 0; j < charDatas[i].Points.Length; j++)
                            {
                                if (System.Math.Abs(charDatas[i].Points[j].X) > m_MaxChar)
                                {
                                    m_MaxChar = System.Math.Abs(charDatas[i].Points[j].X);
                                }

                                if (System.Math.Abs(charDatas[i].Points[j].Y) > m_MaxChar)
                                {
                                    m_MaxChar = System.Math.Abs(charDatas[i].Points[j].Y);
                                }
                            }
                        }

                        // Each bound input adds one entry, or three entries when its phase usage
                        // is Three.
                        m_Vectors.Clear();

                        for (int i = 0; i < m_czgProtect.InputList.Count; i++)
                        {
                            CZGVector vector = m_czgProtect.InputList[i].Binding;
                            if (vector != null)
                            {
                                int count = 1;

                                if (m_czgProtect.InputList[i].PhaseUsing == Melrevio.CZGLib.LZG.Protects.ProtectInputPhaseUsingType.Three) count = 3;
                                for (int j = 0; j < count; j++)
                                {
                                    // In the three-phase case, the first entry uses the binding.
                                    // Each later entry uses the vector that follows it in the
                                    // configuration's VectorList. For example, a binding at index
                                    // 4 yields entries for vectors 4, 5 and 6.
                                    ProtectVectorData vectorData = new ProtectVectorData();

                                    vectorData.K = vector.Transformation;

                                    CZGVector realVector = vector;
                                    // A virtual vector is replaced by its source vector for the
                                    // offset and the pair. K is still taken from the vector before
                                    // this replacement.
                                    var vv = realVector as CZGVirtualVector;
                                    if (vv != null)
                                    {
                                        realVector = vv.SourceVector;
                                    }


                                    vectorData.Offset = CommFunc.CalcXYIndex(
                                        m_czgConfig,
                                        0,
                                        m_czgConfig.VectorList.Count - 1,
                                        realVector.Index);

                                    m_Vectors.Add(new ProtVectPair(realVector, vectorData));

                                    // When the current vector is the last one in the list, it is
                                    // not advanced, so the remaining phases reuse it.
                                    if (m_czgConfig.VectorList.IndexOf(vector) + 1 < m_czgConfig.VectorList.Count)
                                    {
                                        vector = m_czgConfig.VectorList[m_czgConfig.VectorList.IndexOf(vector) + 1];
                                    }
                                }
                            }
                            else
                            {
                                // An input with no binding adds no entry and is only reported at
                                // error level.
                                DebugManager.AppendDebugMessageWithLevel(
                                    Properties.Resources.FZGraph_ZeroVectorWhenDrawingProtectionFromAsynchronousModeWithoutLossOfExcitation, DebugLevel.Error);

                            }
                        }

                    }
                }
            }
            get
            {
                return m_czgProtect;
            }
        }


        private readonly List<List<PointF>> m_CirclePoints = new List<List<PointF>>();

        private readonly List<List<PointF>> m_ScaledCirclePoints = new List<List<PointF>>();
        private readonly List<PointF> m_ZPoint = new List<PointF>();

        /// <summary>
        /// The configuration is assigned before the protection because the czgProtect setter looks
        /// up vectors in it. With a null control, the center and event hooks are skipped.
        /// </summary>
        public FZGraph(Control c, CZGConfig czgconfig, CZGProtect czgprotect) : base(c, czgconfig)
        {
            czgConfig = czgconfig;
            czgProtect = czgprotect;
            AxisAngle = 0;

            if (c == null) return;
            cx = c.Width / 2;
            cy = c.Height / 2;

            c.Resize += new System.EventHandler(OnResize);
            c.Paint += new System.Windows.Forms.PaintEventHandler(OnPaint);
        }

        private void CalcMax()
        {
            // The small starting value keeps the range from collapsing to zero when there are no
            // vectors or characteristic points.
            double max = 0.000001;

            for (int i = 0; i < m_Vectors.Count; i++)
            {
                if (System.Math.Abs(m_Vectors[i].ProtectVectorData.Value) >= max)
                {
                    max = System.Math.Abs(m_Vectors[i].ProtectVectorData.Value);
                }
            }

            // Example: vector values 2.5 and -4 with m_MaxChar 3 give max 4, so both axes run from
            // -4 to 4.
            if (m_MaxChar > max) max = m_MaxChar;

            if (max != MaxX)
            {
                // AutoScale is switched off while the four limits are written and switched back on
                // once they are all set.
                AutoScale = false;
                MaxX = max;
                MinX = -max;
                MaxY = max;
                MinY = -max;
                AutoScale = true;

            }
        }

        private void OnResize(object sender, System.EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Draws a horizontal axis through cy with an arrowhead at its right end, and a vertical
        /// axis through cx with an arrowhead at the top.
        /// </summary>
        public override void DrawAxis(System.Drawing.Graphics g)
        {
            g.DrawLine(System.Drawing.Pens.Black, 0, cy, w, cy);
            g.DrawLine(System.Drawing.Pens.Black, w - 5, cy - 2, w, cy);
            g.DrawLine(System.Drawing.Pens.Black, w - 5, cy + 2, w, cy);

            g.DrawLine(System.Drawing.Pens.Black, cx, 0, cx, h);
            g.DrawLine(System.Drawing.Pens.Black, cx - 2, 5, cx, 0);
            g.DrawLine(System.Drawing.Pens.Black, cx + 2, 5, cx, 0);
        }

        public override void DrawLabels(System.Drawing.Graphics g)
        {
            // The top, left, bottom and right ends of the axes show 90, 180, 270 and 360 minus
            // AxisAngle. C# remainder keeps the sign of the dividend, so negative results get 360
            // added. For example, AxisAngle 120 labels the top 330. The small ellipse after each
            // number acts as a degree mark.
            int deg = (int)((90 - AxisAngle) % 360);
            if (deg < 0) deg = 360 + deg;
            string text = deg.ToString();
            SizeF sz = g.MeasureString(text, GraphControl.Font);
            g.DrawString(text, GraphControl.Font, System.Drawing.Brushes.Black, cx - sz.Width - 5, 5);
            g.DrawEllipse(System.Drawing.Pens.Black, cx - sz.Width + 1, 2, 3, 3);

            deg = (int)((180 - AxisAngle) % 360);
            if (deg < 0) deg = 360 + deg;
            text = deg.ToString();
            sz = g.MeasureString(text, GraphControl.Font);
            g.DrawString(text, GraphControl.Font, System.Drawing.Brushes.Black, 1, cy + 5);
            g.DrawEllipse(System.Drawing.Pens.Black, 1 + sz.Width, cy + 2, 3, 3);

            deg = (int)((270 - AxisAngle) % 360);
            if (deg < 0) deg = 360 + deg;
            text = deg.ToString();
            sz = g.MeasureString(text, GraphControl.Font);
            g.DrawString(text, GraphControl.Font, System.Drawing.Brushes.Black, cx - sz.Width - 5, h - 1 - sz.Height);
            g.DrawEllipse(System.Drawing.Pens.Black, cx - 5, h - sz.Height - 4, 3, 3);

            deg = (int)((360 - AxisAngle) % 360);
            if (deg < 0) deg = 360 + deg;
            text = deg.ToString();
            sz = g.MeasureString(text, GraphControl.Font);
            g.DrawString(text, GraphControl.Font, System.Drawing.Brushes.Black, w - sz.Width - 5, cy + 5);
            g.DrawEllipse(System.Drawing.Pens.Black, w - 5, cy + 2, 3, 3);
        }

        public override void Draw(System.Drawing.Graphics g)
        {
            // The range limit is printed with three decimals just above and to the left of its
            // position on the horizontal axis.
            string text = string.Format("{0:F3}", MaxX);
            SizeF sz = g.MeasureString(text, GraphControl.Font);
            g.DrawString(text, GraphControl.Font, System.Drawing.Brushes.Black, (float)(cx + MaxX * ScaleX) - 1 - sz.Width, cy - 1 - sz.Height);
            // m_ZPoint is read in pairs, and each pair gives the two ends of one segment.
            for (int i = 0; i < m_ZPoint.Count; i += 2) g.DrawLine(System.Drawing.Pens.Black, m_ZPoint[i], m_ZPoint[i + 1]);
        }

        private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                // The range is recomputed on every paint, before anything is drawn.
                CalcMax();

                if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack) e.Graphics.Clear(GraphControl.BackColor);
                if ((DrawParts & DrawPart.Axis) == DrawPart.Axis) DrawAxis(e.Graphics);
                if ((DrawParts & DrawPart.Labels) == DrawPart.Labels) DrawLabels(e.Graphics);
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    // The characteristic is drawn first so the caption and segments from Draw
                    // appear on top of it.
                    DrawCharachteristic(e.Graphics);
                    Draw(e.Graphics);
                }
            }
            catch (System.Exception ex)
            {
                // Any drawing exception is logged here instead of leaving the paint handler.
                DebugManager.AppendDebugMessageWithLevel(Properties.Resources.FZGraph_AsynchronousModeprotectionDrawingError, ex, DebugLevel.Error);
            }
        }

        private void DrawCharachteristic(System.Drawing.Graphics g)
        {
            for (int i = 0; i < m_ScaledCirclePoints.Count; i++)
            {
                // Each circle is drawn as a closed polygon through its pixel points.
                g.DrawPolygon(System.Drawing.Pens.Black, m_ScaledCirclePoints[i].ToArray());
            }
        }

        public override void Visit(System.Collections.Generic.List<byte> data)
        {
            VisitBase(data);
        }

        public override void CalculateData()
        {
            // Fills m_ZPoint from the current protection through the base class overload.
            CalculateData(czgProtect, m_ZPoint);
        }

        /// <summary>
        /// Maps each raw point to pixels with x = cx + ScaleX·X and y = cy − ScaleY·Y, where Y is
        /// negated because screen Y grows downward. Example: cx 200, cy 150, scale 10, point (3, 2)
        /// gives (230, 130).
        /// </summary>
        private void ReCalcPoints()
        {
            m_ScaledCirclePoints.Clear();
            for (int i = 0; i < m_CirclePoints.Count; i++)
            {
                List<PointF> points = new List<PointF>();
                for (int j = 0; j < m_CirclePoints[i].Count; j++)
                {
                    points.Add(
                       new PointF(
                        (float)(cx + ScaleX * m_CirclePoints[i][j].X),
                        (float)(cy - ScaleY * m_CirclePoints[i][j].Y)));
                }
                m_ScaledCirclePoints.Add(points);
            }
        }


        public override void ReScale()
        {
            // The smaller of the two scales is applied to both, so a circle keeps equal width and
            // height on a non-square control.
            base.ReScale();
            //сохраняем радиус неизменным
            if (ScaleX < ScaleY) ScaleY = ScaleX;
            else ScaleX = ScaleY;

            // Within this class, the pixel points are rebuilt only here, after the final scales
            // are known.
            ReCalcPoints();
        }

        /// <summary>
        /// Builds two circles of m_Points points each, or returns an empty list for a null
        /// protection. Each circle has radius (sr + sm) / 2, and its center lies (sr − sm) / 2
        /// along the angle Fi, given in degrees. The circle therefore crosses that direction at +sr
        /// and at −sm. Example: Z1sr 10, Z1sm 2, Fi1 90 gives radius 6 and center (0, 4), so it
        /// spans y from −2 to 10.
        /// </summary>
        public static List<ProtCharacteristicData> GetCharacteristic(CZGProtect czgprotect)
        {
            List<ProtCharacteristicData> result = new List<ProtCharacteristicData>();

            if (czgprotect != null)
            {
                double Z1sr = czgprotect.UstavkaList[Z1srIndex].Value;
                double Z1sm = czgprotect.UstavkaList[Z1smIndex].Value;
                double Fi1 = czgprotect.UstavkaList[Fi1Index].Value;

                double Z2sr = czgprotect.UstavkaList[Z2srIndex].Value;
                double Z2sm = czgprotect.UstavkaList[Z2smIndex].Value;
                double Fi2 = czgprotect.UstavkaList[Fi2Index].Value;


                double m_r = (Z1sr + Z1sm) / 2;
                double fi_r = (Fi1 * System.Math.PI / 180.0);

                double x_m = (m_r - Z1sm) * System.Math.Cos(fi_r);
                double y_m = (m_r - Z1sm) * System.Math.Sin(fi_r);

                List<PointF> points = new List<PointF>();

                for (int i = 0; i < m_Points; i++)
                {
                    // With 100 points, consecutive points are 3.6 degrees apart.
                    double alpha = ((2.0 * System.Math.PI) / m_Points) * i;
                    PointF tp = new PointF(
                        (float)(m_r * System.Math.Cos(alpha) + x_m),
                        (float)(m_r * System.Math.Sin(alpha) + y_m));

                    points.Add(tp);

                }

                result.Add(new ProtCharacteristicData(points.ToArray(), LineType.PolyGon));

                double r_, R;

                r_ = (Z2sr + Z2sm) / 2;
                R = (Fi2 * System.Math.PI / 180.0);

                x_m = (r_ - Z2sm) * System.Math.Cos(R);
                y_m = (r_ - Z2sm) * System.Math.Sin(R);

                // The list can be reused because ToArray has already copied the first circle.
                points.Clear();

                for (int i = 0; i < m_Points; i++)
                {
                    double alpha = ((2.0 * System.Math.PI) / m_Points) * i;
                    PointF tp = new PointF((float)(r_ * System.Math.Cos(alpha) + x_m), (float)(r_ * System.Math.Sin(alpha) + y_m));
                    points.Add(tp);
                }

                result.Add(new ProtCharacteristicData(points.ToArray(), LineType.PolyGon));
            }

            return result;
        }

        /// <summary>
        /// The handlers are detached from GraphControl after base disposal so the control no longer
        /// calls into this instance.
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
