/*
 * Draws a square plane with three circles built from protection settings, plus one measured vector
 * with an arrowhead. Initialize gets the circles from GetCharacteristic in setting units and
 * caches them converted to pixels. ReScale runs on every control resize: it sets both scales to
 * the same value and refreshes that pixel cache. Visit rebuilds the vector from the first analogue
 * value and invalidates the control. The Paint handler then recomputes the symmetric axis range
 * and draws the axes, angle labels, circles and vector, logging any exception instead of letting
 * it escape.
 */
using System;
using System.Drawing;
using System.Linq;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.ARM.ARMGraph2
{
    public class FGraph : ProtectGraphic2
    {
        #region Public Fields

        /// <summary>
        /// Positions in czgprotect.Settings read by GetCharacteristic, three per circle (sr, sm,
        /// then angle in degrees). Positions 3 and 7 are not read here. Being public static, a
        /// change affects every FGraph.
        /// </summary>
        public static int Z1srIndex = 0;
        public static int Z1smIndex = 1;
        public static int Fi1Index = 2;
        public static int Z2srIndex = 4;
        public static int Z2smIndex = 5;
        public static int Fi2Index = 6;
        public static int Z3srIndex = 8;
        public static int Z3smIndex = 9;
        public static int Fi3Index = 10;

        /// <summary>
        /// Количество точек на окружности отражения характеристики
        /// </summary>
        public static int m_Points = 100;
        #endregion

        #region Private Fields
        /// <summary>
        /// Координаты основных точек на характеристике
        /// </summary>
        private readonly System.Collections.Generic.List<System.Collections.Generic.List <PointF>> m_CirclePoints = new System.Collections.Generic.List<System.Collections.Generic.List<PointF>>();

        /// <summary>
        /// Координаты основных точек на характеристике, приведенных к размерам графика
        /// </summary>
        private readonly System.Collections.Generic.List<System.Collections.Generic.List<PointF>> m_ScaledCirclePoints = new System.Collections.Generic.List<System.Collections.Generic.List<PointF>>();

        /// <summary>
        /// Vector geometry in pixels, read as consecutive pairs, each pair one line segment: the
        /// shaft, then two arrowhead barbs, six points in all. CalculateData fills it and Draw
        /// reads it.
        /// </summary>
        private readonly System.Collections.Generic.List<PointF> m_ZPoint = new System.Collections.Generic.List<PointF>();

        /// <summary>
        /// Largest absolute X or Y of any circle point, in setting units, so CalcMax can keep every
        /// circle in view. Initialize only raises it and never resets it.
        /// </summary>
        private double m_MaxChar = 0.0;

        #endregion

        #region constructor

        /// <summary>
        /// Puts the origin at the control's center and subscribes to its Resize and Paint events.
        /// Dispose removes both handlers again.
        /// </summary>
        public FGraph(System.Windows.Forms.Control c, Terminal terminal, CzgProtect2 czgprotect)
            : base(c,terminal, czgprotect)
        {
           
            AxisAngle = 0.0;

            cx = c.Width / 2;
            cy = c.Height / 2;

            c.Resize += OnResize;
            c.Paint += OnPaint;
        }
        #endregion

        #region ProtCharacteristic Members

        public override void Initialize()
        {
            base.Initialize();

            // Without a protection object the cached circles keep their earlier contents and
            // nothing is recomputed.
            if (m_czgProtect == null)
            {
                return;
            }

            System.Collections.Generic.List<ProtCharacteristicData> protChars = GetCharacteristic(m_czgProtect);

            m_CirclePoints.Clear();

            foreach (var point in protChars)
            {
                // Each circle is copied into its own list, so the cache does not share storage
                // with the returned arrays.
                m_CirclePoints.Add(new System.Collections.Generic.List <PointF> (point.Points));
                foreach (var pType in point.Points)
                {
                    if (Math.Abs(pType.X) > m_MaxChar)
                    {
                        m_MaxChar = Math.Abs(pType.X);
                    }

                    if (Math.Abs(pType.Y) > m_MaxChar)
                    {
                        m_MaxChar = Math.Abs(pType.Y);
                    }
                }
            }

            // Converts the new circles to pixels with the current scales; ReScale repeats this on
            // every resize.
            ReCalcPoints();
        }
        
        /// <summary>
        /// Chooses a symmetric range ±maxZ wide enough for both the measured magnitude and the
        /// circles, with a floor of 1E-6 so the range is never zero. NaN or infinite values are
        /// ignored. Example: value -5 and m_MaxChar 10 give maxZ 10, so X and Y both run from -10
        /// to 10.
        /// </summary>
        private void CalcMax()
        {
            double maxZ = 1E-6;
            if (m_AnalogueData.Count > 0 && !(float.IsNaN(m_AnalogueData[0].Value) || float.IsInfinity(m_AnalogueData[0].Value)) &&
                 Math.Abs(m_AnalogueData[0].Value) >= maxZ)
            {
                maxZ = Math.Abs(m_AnalogueData[0].Value);
            }
            
            if (m_MaxChar > maxZ)
            {
                maxZ = m_MaxChar;
            }

            // Bounds are reassigned only when the range has changed, so repeated paints with the
            // same data leave them alone.
            if (maxZ != MaxX)
            {
                AutoScale = false;
                MaxX = maxZ;
                MinX = -maxZ;
                MaxY = maxZ;
                MinY = -maxZ;
                AutoScale = true;
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }


        /// <summary>
        /// Draws a horizontal axis through cy and a vertical one through cx across the whole
        /// control. Each ends in a 5-pixel arrowhead made of two short strokes, at the right edge
        /// and the top edge.
        /// </summary>
        public override void DrawAxis(System.Drawing.Graphics g)
        {
            // Рисуем ось R
            g.DrawLine(Pens.Black, 0, cy, w, cy);

            g.DrawLine(Pens.Black, w - 5, cy - 2, w, cy);
            g.DrawLine(Pens.Black, w - 5, cy + 2, w, cy);

            // Рисуем ось Х
            g.DrawLine(Pens.Black, cx, 0, cx, h);

            g.DrawLine(Pens.Black, cx - 2, 5, cx, 0);
            g.DrawLine(Pens.Black, cx + 2, 5, cx, 0);
        }
        /// <summary>
        /// Рисует обозначения углов на концах осей
        /// </summary>
        /// <param name="g"></param>
        public override void DrawLabels(Graphics g)
        {
            // Labels each axis end with its direction angle shifted by AxisAngle and brought into
            // 0..359. The C# remainder keeps the dividend's sign, so negatives are wrapped by
            // adding 360. Example: AxisAngle 100 gives 90-100 = -10, shown as 350. A 3x3 ellipse
            // beside each number is the degree mark.
            int nDegree = (int)((90 - AxisAngle) % 360);
            if (nDegree < 0)
                nDegree = 360 + nDegree;
            string stext = nDegree.ToString();
            SizeF ssz = g.MeasureString(stext, GraphControl.Font);
            g.DrawString(stext, GraphControl.Font, Brushes.Black, (float)(cx - ssz.Width - 5), (float)(5));
            g.DrawEllipse(Pens.Black, (float)(cx - ssz.Width + 1), (float)2, (float)3, (float)3);

            nDegree = (int)((180 - AxisAngle) % 360);
            if (nDegree < 0)
                nDegree = 360 + nDegree;
            stext = nDegree.ToString();
            ssz = g.MeasureString(stext, GraphControl.Font);
            g.DrawString(stext, GraphControl.Font, Brushes.Black, (float)1, (float)(cy + 5));
            g.DrawEllipse(Pens.Black, (float)(1 + ssz.Width), (float)(cy + 2), (float)3, (float)3);

            nDegree = (int)((270 - AxisAngle) % 360);
            if (nDegree < 0)
                nDegree = 360 + nDegree;
            stext = nDegree.ToString();
            ssz = g.MeasureString(stext, GraphControl.Font);
            g.DrawString(stext, GraphControl.Font, Brushes.Black, (float)(cx - ssz.Width - 5), (float)(h - 1 - ssz.Height));
            g.DrawEllipse(Pens.Black, (float)(cx - 5), (float)(h - ssz.Height - 4), (float)3, (float)3);

            // With AxisAngle 0 this gives 360 % 360 = 0, so the right end reads 0, not 360.
            nDegree = (int)((360 - AxisAngle) % 360);
            if (nDegree < 0)
                nDegree = 360 + nDegree;
            stext = nDegree.ToString();
            ssz = g.MeasureString(stext, GraphControl.Font);
            g.DrawString(stext, GraphControl.Font, Brushes.Black, (float)(w - ssz.Width - 5), (float)(cy + 5));
            g.DrawEllipse(Pens.Black, (float)(w - 5), (float)(cy + 2), (float)3, (float)3);
        }

        public override void Draw(Graphics g)
        {
            // Prints MaxX to three decimals, right-aligned just above the horizontal axis at the
            // pixel where X equals MaxX, marking the scale.
            string smTop = string.Format("{0:F3}", MaxX);
            SizeF tsTop = g.MeasureString(smTop, GraphControl.Font);
            g.DrawString(smTop, GraphControl.Font, Brushes.Black, (float)(cx + MaxX * ScaleX) - 1 - tsTop.Width, cy - 1 - tsTop.Height);

            // Each pair of points is one segment, so CalculateData's six points become the shaft
            // and two barbs.
            for (int k = 0; k < m_ZPoint.Count; k += 2)
            {
                g.DrawLine(Pens.Black, m_ZPoint[k], m_ZPoint[k + 1]);
            }
        }

        private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                // The range is recomputed from the latest analogue data on every paint, before
                // anything is drawn.
                CalcMax();
                if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                    e.Graphics.Clear(GraphControl.BackColor);

                if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
                    DrawAxis(e.Graphics);

                if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
                    DrawLabels(e.Graphics);

                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    // Circles are drawn first so the vector lies on top of them.
                    DrawCharachteristic(e.Graphics);
                    Draw(e.Graphics);
                }
            }
            catch (Exception exception)
            {
                // Any drawing failure is logged and the rest of this paint is skipped. The control
                // stays as drawn until it is invalidated again.
                DebugManager.AppendDebugMessageWithLevel(Properties.Resources.FGraph_ErrorDrawingLossExcitationProtection, exception, DebugLevel.Error);
            }
        }

        /// <summary>
        /// Each circle is drawn as a closed polygon through its pixel points.
        /// </summary>
        private void DrawCharachteristic(Graphics g)
        {
            foreach (System.Collections.Generic.List <PointF> point in m_ScaledCirclePoints)
            {
                g.DrawPolygon(Pens.Black, point.ToArray());
            }
        }


        /// <summary>
        /// The byte payload is not read. The vector comes from m_AnalogueData, and Invalidate
        /// queues a repaint that runs OnPaint.
        /// </summary>
        public override void Visit(System.Collections.Generic.List<byte> data)
        {
            CalculateData();
            GraphControl.Invalidate();
        }

        public override void CalculateData()
        {
            // If the first analogue value is NaN or infinite, m_ZPoint keeps the previous vector.
            if (m_AnalogueData.Count > 0 && !(float.IsNaN(m_AnalogueData[0].Value) || float.IsInfinity(m_AnalogueData[0].Value)))
            {
                // Pixels use the scales current at this call. After a resize the circles move at
                // once, but the vector moves only on the next Visit.
                m_ZPoint.Clear();
                m_ZPoint.Add(new PointF(cx, cy));
                // Converts polar to pixels: degrees become radians, the magnitude is multiplied by
                // the scale, and Y is subtracted because screen Y grows downward. Example: value
                // 2, angle 90 and ScaleY 20 put the tip 40 pixels straight above the center.
                double Arg = m_AnalogueData[0].Angle*Math.PI/180.0;
                var pt = new PointF((float) (cx + ScaleX*m_AnalogueData[0].Value*Math.Cos(Arg)),
                                    (float) (cy - ScaleY*m_AnalogueData[0].Value*Math.Sin(Arg)));
                m_ZPoint.Add(pt);
                m_ZPoint.Add(pt);
                // Each barb ends 10 pixels from the tip. With angle 0 the first ends at
                // (tip.X-9.4, tip.Y+3.4) and the second at (tip.X-9.4, tip.Y-3.4). That places
                // them 20 degrees either side of the shaft, pointing back toward the center.
                Arg = (70 - m_AnalogueData[0].Angle)*Math.PI/180.0;
                m_ZPoint.Add(new PointF((float) (pt.X - 10*Math.Sin(Arg)), (float) (pt.Y + 10*Math.Cos(Arg))));
                m_ZPoint.Add(pt);
                Arg = (70 + m_AnalogueData[0].Angle)*Math.PI/180.0;

                m_ZPoint.Add(new PointF((float)(pt.X - 10 * Math.Sin(Arg)), (float)(pt.Y - 10 * Math.Cos(Arg))));
            }
               
        }

    

        /// <summary>
        /// Maps every circle from setting units to pixels about (cx, cy), flipping Y, and rebuilds
        /// the whole pixel cache each time.
        /// </summary>
        private void ReCalcPoints()
        {
            m_ScaledCirclePoints.Clear();

            foreach (var point in m_CirclePoints)
            {
                var newPol = point.Select(t1 => new PointF((float)(cx + ScaleX*t1.X), (float)(cy - ScaleY*t1.Y))).ToList();
                m_ScaledCirclePoints.Add(newPol);
            }
        }

        /// <summary>
        /// The base recomputes the scales, then both are set to the smaller one. One unit then
        /// spans the same pixels on both axes, so circles are not drawn as ellipses. The pixel
        /// circles are refreshed afterwards.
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
        /// Builds one circle per group of three settings. The radius is the mean of the first two,
        /// and the center lies (radius minus the second) from the origin along the angle. Example:
        /// 10 and 2 at 90 degrees give radius 6 and center (0, 4), so the circle runs from (0, 10)
        /// to (0, -2). Returns an empty list for null; otherwise Settings needs entries up to index
        /// 10.
        /// </summary>
        public static System.Collections.Generic.List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            var ret = new System.Collections.Generic.List<ProtCharacteristicData>();
            if (czgprotect != null)
            {

                double Z1sr = czgprotect.Settings[Z1srIndex].Value;
                double Z1sm = czgprotect.Settings[Z1smIndex].Value;
                double Fi1 = czgprotect.Settings[Fi1Index].Value;
                double Z2sr = czgprotect.Settings[Z2srIndex].Value;
                double Z2sm = czgprotect.Settings[Z2smIndex].Value;
                double Fi2 = czgprotect.Settings[Fi2Index].Value;
                double Z3sr = czgprotect.Settings[Z3srIndex].Value;
                double Z3sm = czgprotect.Settings[Z3smIndex].Value;
                double Fi3 = czgprotect.Settings[Fi3Index].Value;


                double z = (Z1sr + Z1sm)/2.0;
                double Arg = Fi1*Math.PI/180.0;
                double x0 = (z - Z1sm)*Math.Cos(Arg);
                double y0 = (z - Z1sm)*Math.Sin(Arg);

                var pts = new System.Collections.Generic.List<PointF>();
                // Points are spaced 2π/m_Points apart from angle 0, and the first point is not
                // repeated at the end.
                for (int i = 0; i < m_Points; i++)
                {
                    Arg = 2*Math.PI/m_Points*i;
                    var pType = new PointF((float) (z*Math.Cos(Arg) + x0), (float) (z*Math.Sin(Arg) + y0));
                    pts.Add(pType);
                }
                ret.Add(new ProtCharacteristicData(pts.ToArray(), LineType.PolyGon));

                // Вторая

                double z2 = (Z2sr +Z2sm)/2.0;
                Arg = Fi2*Math.PI/180.0;
                double x2 = (z2 - Z2sm)*Math.Cos(Arg);
                double y2 = (z2 - Z2sm)*Math.Sin(Arg);

                // Clearing pts is harmless, because ToArray already copied the previous circle's
                // points.
                pts.Clear();
                for (int i = 0; i < m_Points; i++)
                {
                    Arg = 2*Math.PI/m_Points*i;
                    var pType = new PointF((float) (z2*Math.Cos(Arg) + x2), (float) (z2*Math.Sin(Arg) + y2));
                    pts.Add(pType);
                }
                ret.Add(new ProtCharacteristicData(pts.ToArray(), LineType.PolyGon));

                // Третья

                double z3 = (Z3sr + Z3sm)/2.0;
                Arg = Fi3*Math.PI/180.0;
                double x3 = (z3 - Z3sm)*Math.Cos(Arg);
                double y3 = (z3 - Z3sm)*Math.Sin(Arg);

                pts.Clear();
                for (int i = 0; i < m_Points; i++)
                {
                    Arg = 2*Math.PI/m_Points*i;
                    var pType = new PointF((float) (z3*Math.Cos(Arg) + x3), (float) (z3*Math.Sin(Arg) + y3));
                    pts.Add(pType);
                }
                ret.Add(new ProtCharacteristicData(pts.ToArray(), LineType.PolyGon));
            }
            return ret;
        }

        /// <summary>
        /// The handlers are removed only when GraphControl is set.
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
        #endregion
    }
}
