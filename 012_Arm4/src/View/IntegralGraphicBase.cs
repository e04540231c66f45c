/*
 * Plots a time characteristic against per-unit X for protects with indices 5, 6, 31 and 4, and
 * marks the present operating point on it. Initialize builds the characteristic from the protect
 * settings. For index 4 this is an inverse-square curve T = A/X² bounded by Tmin, Tmax and a
 * pickup line; for the other indices it is a polyline read from pairs of settings. Initialize also
 * caches the setting values or approximation coefficients that Draw needs. Each paint recomputes
 * the axis limits, shades the region above the curve, draws the axes and labels, and places a red
 * dot. The dot's height is the first calculated measure taken as a percentage of the curve time at
 * the measured X.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using T200 = Arm4.View.T200;

namespace Arm4.View
{
    internal class IntegralGraphicBase : ProtectGraphic2
    {
        private const int I1_Index = 5;
        private const int Ip_Index = 6;
        private const int I1_T_Index = 31;

        /// <summary>
        /// Setting index that holds A for index 4 and the point count for the other protects, whose
        /// points follow from setting 10 on.
        /// </summary>
        private const int b_I_IO_NpointIndex = 9;
        private const int I2Index = 4;

        private const int I2_IpusIndex = 1;
        private const int I2_TminIndex = 3;
        private const int I2_TmaxIndex = 4;
        private const int I2_AIndex = 9;

        private const double DefaultMaxValueForI1AndIp = 3;

        private const double YAsixBase = 10;

        private readonly Font m_VectValueFont;

        private readonly System.Collections.Generic.List<PointF> m_Points = new System.Collections.Generic.List<PointF>();
        /// <summary>
        /// Coefficients from ProtectGraphicCommon.CalcApproxCoeffs2, set only for protects other
        /// than index 4; Draw uses them to evaluate the curve at the measured X.
        /// </summary>
        private ApproxCoeff[] m_ApproxCoeffs;

        private System.Collections.Generic.List<ProtCharacteristicData> m_Characteristic;

        /// <summary>
        /// Live setting values for index 4. Each is read only when the settings list is long enough
        /// and otherwise stays 0. Draw and DrawLabels use them, while GetCharacteristic reads the
        /// OldValue of the same settings.
        /// </summary>
        private double m_U_A;

        private double m_U_Ipusk;
        private double m_U_Tmax;
        private double m_U_Tmin;
        /// <summary>
        /// X limit that CalcMax uses for ClientName I1 or Ip: the Maximum of the second-to-last
        /// setting, or 3 when there are two or fewer settings.
        /// </summary>
        private double lastMaximumProtectValueX;

        public IntegralGraphicBase(Control control, T200 terminal, CzgProtect2 czgprotect) : base(control, terminal, czgprotect)
        {
            m_VectValueFont = new Font(GraphControl.Font.FontFamily, 25);
            AxisXLabel = "I";
            AxisYLabel = "T";
            ProportionNegX = 0.05;
            ProportionNegY = 0.05;
            if (control != null)
            {
                control.Resize += OnResize;
                control.Paint += OnPaint;
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            if (m_czgProtect != null)
            {
                // Only these four indices are accepted; any other non-null protect throws, and a
                // null protect leaves everything unset.
                if (m_czgProtect.LzgProtect.Index == I1_Index || m_czgProtect.LzgProtect.Index == Ip_Index ||
                    m_czgProtect.LzgProtect.Index == I1_T_Index || m_czgProtect.LzgProtect.Index == I2Index)
                {
                    m_Characteristic = GetCharacteristic(m_czgProtect);

                    if (m_czgProtect.LzgProtect.Index == I2Index)
                    {
                        if (m_czgProtect.Settings.Count > b_I_IO_NpointIndex) m_U_A = m_czgProtect.Settings[b_I_IO_NpointIndex].Value;
                        if (m_czgProtect.Settings.Count > I2_IpusIndex) m_U_Ipusk = m_czgProtect.Settings[I2_IpusIndex].Value;
                        if (m_czgProtect.Settings.Count > I2_TminIndex) m_U_Tmin = m_czgProtect.Settings[I2_TminIndex].Value;
                        if (m_czgProtect.Settings.Count > I2_TmaxIndex) m_U_Tmax = m_czgProtect.Settings[I2_TmaxIndex].Value;
                    }
                    else
                    {
                        m_ApproxCoeffs = ProtectGraphicCommon.CalcApproxCoeffs2(m_czgProtect);
                    }

                    lastMaximumProtectValueX = m_czgProtect.Settings.Count > 2 ? m_czgProtect.Settings[m_czgProtect.Settings.Count - 2].Maximum : 3;

                    // Starting limits; CalcMax replaces them on the first paint when its maxima
                    // differ.
                    MaxX = 5;
                    MinX = -0.07;
                    MaxY = 5;
                    MinY = -0.07;
                }
                else
                {
                    throw new ArgumentException("Protect is not integral protect.");
                }
            }
        }

        public override void Draw(Graphics g)
        {
            // Nothing is marked until there is a protect, at least one analogue value and at least
            // one calculated measure.
            if (m_czgProtect == null || m_AnalogueData.Count <= 0 || m_CalcMeasures.Count <= 0)
                return;

            // X is per-unit: a reading of 10 with a nominal of 5 gives 2.
            var xCurrent = m_AnalogueData[0].DataValue/m_CurrentProtectDesc.ProtectVectors[0].Nominal;
            var x = cx + xCurrent*ScaleX;
            float y;
            if (m_czgProtect.LzgProtect.Index == I2Index)
            {
                // Height is the measure as a percentage of the curve time at X. With A = 4 and X =
                // 2 the curve gives 1, so a measure of 50 places the dot at 0.5.
                y = cy - (float) (m_CalcMeasures[0]/100*m_U_A/(xCurrent*xCurrent)*ScaleY);
            }
            else
            {
                // Same percentage, taken of the approximated curve value at X.
                y = cy - (float) (m_CalcMeasures[0]/100*ProtectGraphicCommon.ApproxPoint(m_ApproxCoeffs, xCurrent)*ScaleY);
            }
            
            g.FillEllipse(Brushes.Red, (float) x - 2.5f, y - 2.5f, 5, 5);
        }

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    CalcMax();

                    if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack) e.Graphics.Clear(GraphControl.BackColor);
                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph) DrawCharachteristic(e.Graphics);
                    if ((DrawParts & DrawPart.Axis) == DrawPart.Axis) DrawAxis(e.Graphics, true);
                    if ((DrawParts & DrawPart.Labels) == DrawPart.Labels) DrawLabels(e.Graphics);
                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph) Draw(e.Graphics);
                }
            }
            catch (Exception xException)
            {
                Logging.Error("Error at Module Graph.cs. Method OnPaint().", xException);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            if (GraphControl != null)
            {
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }

            if (m_VectValueFont != null)
                m_VectValueFont.Dispose();
        }

        /// <summary>
        /// Axis maxima are the largest X and Y over every characteristic point, starting from
        /// 0.000001; for ClientName I1 or Ip the X maximum is then replaced by
        /// lastMaximumProtectValueX.
        /// </summary>
        private void CalcMax()
        {
            var yMax = 0.000001;
            var xMax = 0.000001;

            if (yMax < 0)
                yMax = 0;

            foreach (var x in m_Characteristic.SelectMany(t => t.Points))
            {
                if (x.Y > yMax)
                    yMax = x.Y;
                if (x.X > xMax)
                    xMax = x.X;
            }

            xMax = (m_czgProtect.LzgProtect.ClientName == "I1" || m_czgProtect.LzgProtect.ClientName == "Ip") ? lastMaximumProtectValueX : xMax;

            // Limits change only when these maxima differ from the current MaxY and MaxX;
            // AutoScale is off while they are assigned.
            if (yMax == MaxY && xMax == MaxX) return;

            AutoScale = false;
            MaxX = xMax;
            if (MaxX > -0.1)
                MinX = -0.1;

            MaxY = yMax;
            if (MaxY > -0.1)
                MinY = -0.1;

            AutoScale = true;
        }

        public override void DrawLabels(Graphics g)
        {
            if (CzgProtect != null)
            {
                base.DrawLabels(g);
                // For index 4, the pickup, Tmax and Tmin values are labelled in blue from the live
                // settings. The pickup label sits just right of its X position and just below the
                // X axis. The Tmax label is placed a text height below its line, and the Tmin
                // label just above its line.
                if (CzgProtect.LzgProtect.Index == I2Index)
                {
                    var szf = string.Format("{0}({1:F4})", CzgProtect.Settings[I2_IpusIndex].Name, m_U_Ipusk);
                    g.DrawString(szf, GraphControl.Font, Brushes.Blue, (float) (cx + 5 + m_U_Ipusk*ScaleX), (float) (cy + 1));
                    szf = string.Format("{0}({1:F4})", CzgProtect.Settings[I2_TmaxIndex].Name, m_U_Tmax);
                    var gfsize = g.MeasureString(szf, GraphControl.Font);
                    g.DrawString(szf, GraphControl.Font, Brushes.Blue, (float) (cx + 2), (float) (cy - m_U_Tmax*ScaleY + gfsize.Height + 1));
                    szf = string.Format("{0}({1:F4})", CzgProtect.Settings[I2_TminIndex].Name, m_U_Tmin);
                    gfsize = g.MeasureString(szf, GraphControl.Font);
                    g.DrawString(szf, GraphControl.Font, Brushes.Blue, (float) (cx + 2), (float) (cy - m_U_Tmin*ScaleY - gfsize.Height - 1));
                }
            }
        }

        /// <summary>
        /// PolyGon entries are drawn as blue outlines, so two-point entries show as single
        /// segments. A PolyLine is closed with an extra corner at its last X and first Y, filled in
        /// Thistle, then outlined. The index 4 curve starts at (pickup, Tmax+100), so that corner
        /// lies at the top right and the shaded area is the region above the curve and right of the
        /// pickup line.
        /// </summary>
        private void DrawCharachteristic(Graphics g)
        {
            foreach (var Characteristic in m_Characteristic)
            {
                var points = new PointF[Characteristic.Points.Length];
                for (var i = 0; i < Characteristic.Points.Length; i++)
                    points[i] = new PointF((float) (cx + ScaleX*Characteristic.Points[i].X), (float) (cy - ScaleY*Characteristic.Points[i].Y));

                switch (Characteristic.Type)
                {
                    case LineType.PolyGon:
                        g.DrawPolygon(Pens.Blue, points);
                        break;
                    case LineType.PolyLine:
                        // An empty point list is skipped, since the closing corner needs a first
                        // and a last point.
                        if (points.Length != 0)
                        {
                            var morePoints = new System.Collections.Generic.List<PointF>();
                            morePoints.AddRange(points);
                            morePoints.Add(new PointF(points[points.Length - 1].X, points[0].Y));
                            Brush b = Brushes.Thistle;
                            g.FillPolygon(b, morePoints.ToArray(), System.Drawing.Drawing2D.FillMode.Winding);
                            g.DrawLines(Pens.Blue, points);
                        }
                        break;
                }
            }
        }

        public override void CalculateData()
        {
            m_Points.Clear();
        }

        /// <summary>
        /// Builds the characteristic list with the main curve always at position 0 as a PolyLine; a
        /// null protect gives an empty list.
        /// </summary>
        public static System.Collections.Generic.List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            var characteristic = new System.Collections.Generic.List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                var points = new System.Collections.Generic.List<PointF>();
                if (czgprotect.LzgProtect.Index == I2Index)
                {
                    // The curve uses the OldValue of each setting, while Initialize reads Value.
                    var U_IO = czgprotect.Settings[b_I_IO_NpointIndex].Value_Param.OldValue;
                    var U_Tmin = czgprotect.Settings[I2_TminIndex].Value_Param.OldValue;
                    var U_Tmax = czgprotect.Settings[I2_TmaxIndex].Value_Param.OldValue;
                    var U_Ipus = czgprotect.Settings[I2_IpusIndex].Value_Param.OldValue;

                    // получение X точек пересечения графика с линиями Tmax и Tmin
                    var X1 = Math.Sqrt(U_IO/U_Tmax);
                    // проверка на условие попадания точки пересечения в область, где Y < U_Ipus
                    if (X1 < U_Ipus) X1 = U_Ipus;
                    // Example: A = 16, Tmax = 4 and Tmin = 1 give X1 = 2 and X2 = 4. The loop then
                    // steps by 0.02, giving about 100 curve points from (2, 4) toward (4, 1). When
                    // X2 is not above X1, no curve points are added.
                    var X2 = Math.Sqrt(U_IO/U_Tmin);

                    // заполнение массива для графика
                    for (var x = X1; x < X2; x = x + ((X2 - X1)/100))
                        points.Add(new PointF((float) x, (float) (U_IO/(x*x))));

                    // заполнение зон работы и не работы
                    if (X1 > U_Ipus)
                    {
                        // When the curve meets Tmax right of the pickup, the outline drops down
                        // the pickup line to Tmax and then runs along Tmax to the curve start.
                        points.Insert(0, new PointF((float) U_Ipus, (float) (U_Tmax + 100)));
                        points.Insert(1, new PointF((float) U_Ipus, (float) U_Tmax));
                    }
                    else
                    {
                        // When the pickup clamps X1, the outline drops straight down the pickup
                        // line to the curve value at the pickup.
                        points.Insert(0, new PointF((float) U_Ipus, (float) (U_Tmax + 100)));
                        points.Insert(1, new PointF((float) U_Ipus, (float) (U_IO/(U_Ipus*U_Ipus))));
                    }

                    // Vertical pickup line from the X axis up to Tmax+100.
                    characteristic.Add(new ProtCharacteristicData(new[]
                    {
                        new PointF((float) U_Ipus, 0), new PointF((float) U_Ipus, (float) (U_Tmax + 100))
                    }, LineType.PolyGon));

                    // Tmin and Tmax lines run from X = 0 to just past X2.
                    characteristic.Add(new ProtCharacteristicData(new[]
                    {
                        new PointF(0, (float) U_Tmin), new PointF((float) (X2 + 0.1), (float) U_Tmin)
                    }, LineType.PolyGon));

                    characteristic.Add(new ProtCharacteristicData(new[]
                    {
                        new PointF(0, (float) U_Tmax), new PointF((float) (X2 + 0.1), (float) U_Tmax)
                    }, LineType.PolyGon));

                    // Both points coincide, so nothing visible is drawn, but its Y of Tmax+100
                    // still counts in CalcMax.
                    characteristic.Add(new ProtCharacteristicData(new[]
                    {
                        new PointF(0, (float) U_Tmax + 100), new PointF(0, (float) U_Tmax + 100)
                    }, LineType.PolyGon));
                }
                else
                {
                    // Other protects read their point count from setting 9 and take X and Y from
                    // consecutive settings starting at 10. Point k uses settings 10+2k and 11+2k,
                    // so the third point comes from settings 14 and 15.
                    for (int i = Convert.ToInt32(czgprotect.Settings[b_I_IO_NpointIndex].Value), k = 0; k < i; k++)
                    {
                        int ind = 10 + (k << 1);
                        points.Add(new PointF((float) czgprotect.Settings[ind].Value, (float) czgprotect.Settings[ind + 1].Value));
                    }
                }

                characteristic.Insert(0, new ProtCharacteristicData(points.ToArray(), LineType.PolyLine));
            }
            return characteristic;
        }
    }
}
