/*
 * Plots a rolling history of one calculated protect measure against sample order, for protects
 * whose index is 24 or 46. Each measure update appends the value at index 4 of the calculated
 * measures to a buffer capped at 100 samples. The control's Paint event recomputes the axis limits
 * from that buffer and the characteristic list, clears the background, draws the axes and labels,
 * and then draws the samples as red dots joined by a line. Resize rescales the graph, and Dispose
 * detaches both control handlers and frees the font.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using T200 = Arm4.View.T200;

namespace Arm4.View
{
    internal class ALARGraphic : ProtectGraphic2
    {
        /// <summary>
        /// Protect indices accepted by Initialize; any other non-null protect makes it throw.
        /// </summary>
        private const int ALAR_Index = 24;
        private const int ALARFM_Index = 46;

        /// <summary>
        /// Length of the sample history; with the 0.3 step used in Draw, 100 samples span t from 0
        /// to 29.7, inside the initial MaxX of 30.5.
        /// </summary>
        private const int MaxPoints = 100;
        private readonly Font m_VectValueFont;


        private readonly List<PointF> m_CirclePoints = new List<PointF>();
        /// <summary>
        /// Sliding window of measure 4, oldest first; OnCalcMeasuresAdd fills it, and Draw and
        /// CalcMax read it.
        /// </summary>
        private readonly List<double> m_GraphPoints = new List<double>();
        private readonly List<PointF> m_Points = new List<PointF>();

        private readonly List<PointF> m_ScaledCirclePoints = new List<PointF>();
        private List<ProtCharacteristicData> m_Characteristic;

        public ALARGraphic(Control control, T200 terminal, CzgProtect2 czgprotect) : base(control, terminal, czgprotect)
        {
            m_VectValueFont = new Font(GraphControl.Font.FontFamily, 25);
            AxisXLabel = "t";
            AxisYLabel = Resources.Angle;
            ProportionNegX = 0.05;
            ProportionNegY = 0.1;
            // Handlers are attached only when a control is given; Dispose removes them through
            // GraphControl.
            if (control != null)
            {
                control.Resize += OnResize;
                control.Paint += OnPaint;
            }
        }

        /// <summary>
        /// Runs after the base has added measures. A list of four or fewer entries has no index 4,
        /// so nothing is recorded. Past MaxPoints the oldest sample is dropped, so the 101st sample
        /// removes the first.
        /// </summary>
        public override void OnCalcMeasuresAdd()
        {
            base.OnCalcMeasuresAdd();
            if (m_CalcMeasures.Count <= 4) return;
            m_GraphPoints.Add(m_CalcMeasures[4]);
            if (m_GraphPoints.Count > MaxPoints) m_GraphPoints.RemoveAt(0);
        }

        /// <summary>
        /// With a null protect nothing is checked or set; otherwise the characteristic is built and
        /// starting axis limits are set before the first paint.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            if (m_czgProtect != null)
            {
                if (m_czgProtect.LzgProtect.Index == ALAR_Index || m_czgProtect.LzgProtect.Index == ALARFM_Index)
                {
                    m_Characteristic = GetCharacteristic(m_czgProtect);

                    MaxX = 30.5;
                    MinX = -0.07;
                    MaxY = 5;
                    MinY = -0.07;
                }
                else
                {
                    throw new ArgumentException("Protect is not differential protect.");
                }
            }
        }

        public override void Draw(Graphics g)
        {
            if (m_czgProtect != null)
            {
                var points = new List<PointF>();
                for (var i = 0; i < m_GraphPoints.Count; i++)
                {
                    // Sample i sits at t = i * 0.3 because the 100 and /100 cancel, so sample 10
                    // lands 3 units right of the origin; Y is flipped because screen Y grows
                    // downward.
                    float x = (float) (cx + i*100*0.3/100*ScaleX);
                    float y = (float) (cy - m_GraphPoints[i]*ScaleY);
                    points.Add(new PointF(x, y));
                    g.FillEllipse(Brushes.Red, x - 1.5f, y - 1.5f, 3, 3);
                }

                // DrawLines needs at least two points, so a single sample shows only as a dot.
                if (points.Count > 1)
                    g.DrawLines(Pens.Red, points.ToArray());
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                // The Graph flag gates the whole paint. The order clear, characteristic, axes,
                // labels, samples keeps the samples on top. Exceptions are logged and not
                // rethrown, so they do not leave the Paint event.
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    CalcMax();

                    if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack) e.Graphics.Clear(GraphControl.BackColor);
                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph) DrawCharachteristic(e.Graphics);
                    if ((DrawParts & DrawPart.Axis) == DrawPart.Axis) DrawAxis(e.Graphics, true);
                    if ((DrawParts & DrawPart.Labels) == DrawPart.Labels) DrawLabels(e.Graphics);
                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                    {
                        Draw(e.Graphics);
                    }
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
        /// Recomputes the axis limits on each paint. The Y bottom starts at 0.1 and can only fall,
        /// and the Y top starts at 0.000001; X reaches at least 30.5, and both maxima grow to cover
        /// every characteristic point.
        /// </summary>
        private void CalcMax()
        {
            var yMax = 0.000001;
            var yMin = 0.1;
            var xMax = 30.5;

            foreach (var x in m_GraphPoints)
            {
                if (x > yMax)
                    yMax = x;

                if (x < yMin)
                    yMin = x;
            }

            if (yMax < 0)
                yMax = 0;

            foreach (var x in m_Characteristic.SelectMany(t => t.Points))
            {
                if (x.Y > yMax)
                    yMax = x.Y;
                if (x.X > xMax)
                    xMax = x.X;
            }

            // Limits are reassigned only when the raw maxima differ from the current MaxY and
            // MaxX.
            if (yMax == MaxY && xMax == MaxX) return;

            // The limits and the negative proportion are assigned while AutoScale is off, and it
            // is switched back on afterwards.
            AutoScale = false;
            MaxX = xMax;
            if (MaxX > -0.1)
                MinX = -0.1;

            // 10% headroom above the highest value: a peak of 4 gives MaxY 4.4.
            MaxY = 1.1 * yMax;
            MinY = yMin;

            // Share of the height below the X axis, at least 0.1: MinY -2 with MaxY 6 gives 2/8 =
            // 0.25, while a smaller ratio is raised to 0.1.
            ProportionNegY = Math.Max(Math.Abs(1.0*MinY / (1.0 * (MaxY + Math.Abs(MinY)))), 0.1);
            
            AutoScale = true;
        }

        public override void DrawLabels(Graphics g)
        {
            if (CzgProtect != null)
                base.DrawLabels(g);
        }

        private static void DrawCharachteristic(Graphics g)
        {
        }

        public override void CalculateData()
        {
            m_Points.Clear();
        }

        /// <summary>
        /// Maps every model point in m_CirclePoints to screen coordinates using the current origin
        /// and scales; ReScale calls this.
        /// </summary>
        private void ReCalcPoints()
        {
            m_ScaledCirclePoints.Clear();
            foreach (var p in m_CirclePoints)
            {
                m_ScaledCirclePoints.Add(new PointF((float) (cx + ScaleX*p.X), (float) (cy - ScaleY*p.Y)));
            }
        }

        public override void ReScale()
        {
            ReCalcPoints();
            base.ReScale();
        }

        public static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            return new List<ProtCharacteristicData>();
        }
    }
}
