/*
 * Draws a polar plot on a WinForms control: two circular characteristics built from protection
 * settings, plus one arrow per phase for measured values taken from the analogue data. Initialize
 * builds the circles in data units, records their largest coordinate, and fixes the data offset,
 * phase count and labels, so it must run before painting. ReScale maps the circles to pixels with
 * one shared scale for X and Y. Visit rebuilds the arrow segments and invalidates the control. On
 * each paint, CalcMax widens the range to fit both the circles and the measurements, which can
 * trigger ReScale, and then the enabled parts are drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Melrevio.CZGLib.CZG2.Protects;
using Arm4.Model;
using System.Windows.Forms;
using Melrevio.CZGLib.LZG.Protects;

namespace Arm4.View
{
    class FZGraph : ProtectGraphic2
    {
        /// <summary>
        /// Indices into the protection's Settings list that GetCharacteristic reads: two reaches
        /// and an angle in degrees for the first circle, then the same three for the second.
        /// Z1srIndex has no initializer, so it is 0. The indices are public and static, so a change
        /// affects every instance.
        /// </summary>
        public static int Z1smIndex = 1;
        public static int Fi1Index = 2;
        public static int Z1srIndex;
        public static int Z2srIndex = 4;
        public static int Z2smIndex = 5;
        public static int Fi2Index = 6;
        /// <summary>
        /// Vertices per circle: each circle is drawn as a 100-sided polygon, one vertex every 3.6
        /// degrees.
        /// </summary>
        public static int m_Points = 100;
        /// <summary>
        /// Offset of the first phase in both m_AnalogueData and the protection's vector list, set
        /// in Initialize.
        /// </summary>
        private int m_FirstIndex;
        /// <summary>
        /// Circle points in data units, kept so they can be projected again whenever the scale
        /// changes; m_ScaledCirclePoints holds the pixel copies that DrawCharachteristic draws.
        /// </summary>
        private readonly List<List<PointF>> m_CirclePoints = new List<List<PointF>>();
        private readonly List<string> m_Labels = new List<string>();
        /// <summary>
        /// Largest absolute X or Y of any circle point; CalcMax never lets the axis range fall
        /// below it, so both circles stay in view.
        /// </summary>
        private double m_MaxChar;
        private readonly List<List<PointF>> m_ScaledCirclePoints = new List<List<PointF>>();
        /// <summary>
        /// Flat list of line segments in pixels, two points per segment and three segments per
        /// phase (shaft and two arrowhead barbs), so six points per drawn phase.
        /// </summary>
        private readonly List<PointF> m_ZPoint = new List<PointF>();
        /// <summary>
        /// Stays 1 unless the first input is marked BinaryPhaseInput3Phase, in which case
        /// Initialize sets 3.
        /// </summary>
        private int m_PhaseCount = 1;
        /// <summary>
        /// When c is null no handlers are attached and cx and cy keep whatever the base set.
        /// </summary>
        public FZGraph(Control c, T200 terminal, CzgProtect2 czgprotect)
            : base(c, terminal, czgprotect)
        {
            AxisAngle = 0;
            if (c == null) return;
            // Centres the origin until the first ReScale recomputes cx and cy from the
            // proportions.
            cx = c.Width/2;
            cy = c.Height/2;
            c.Resize += OnResize;
            c.Paint += OnPaint;
        }
        public override void Initialize()
        {
            base.Initialize();
            if (m_czgProtect == null) return;
            var chars = GetCharacteristic(m_czgProtect);
            m_CirclePoints.Clear();
            foreach (var c in chars)
            {
                // Copies each point array into a new list, so m_CirclePoints does not share
                // storage with the returned data.
                m_CirclePoints.Add(new List<PointF>(c.Points));
                foreach (var p in c.Points)
                {
                    if (Math.Abs(p.X) > m_MaxChar) m_MaxChar = Math.Abs(p.X);
                    if (Math.Abs(p.Y) > m_MaxChar) m_MaxChar = Math.Abs(p.Y);
                }
            }
            // Worked example: for B_FZETNEW GetZVectorIndex returns 8; with 2 protection inputs
            // the first phase is at index 6.
            m_FirstIndex = ZGraphFactory.GetZVectorIndex(m_czgProtect) - m_CurrentProtectDesc.ProtectInputCount;
            if (m_czgProtect.InputCount > 0 && m_czgProtect.Inputs[0].LzgInput.PhaseUsing == ProtectInputPhaseUsingType.BinaryPhaseInput3Phase) m_PhaseCount = 3;
            // Labels are added only for indices that exist in the vector list, so m_Labels can
            // hold fewer than m_PhaseCount names.
            for (int i = m_FirstIndex; i < m_FirstIndex + m_PhaseCount; i++) if (i < m_CurrentProtectDesc.ProtectVectorsCount) m_Labels.Add(m_CurrentProtectDesc.ProtectVectors[i].Name);
        }
        /// <summary>
        /// Chooses a symmetric range: the largest finite measured magnitude among the phases, never
        /// below 1e-6, raised to m_MaxChar if the circles reach further.
        /// </summary>
        private void CalcMax()
        {
            double val = 1e-6;
            // NaN and infinite values are skipped, so one bad reading cannot blow up the range.
            for (int i = 0; i < m_PhaseCount; i++) if (m_AnalogueData.Count > m_FirstIndex + i &&
                    !float.IsNaN(m_AnalogueData[m_FirstIndex + i].DataValue) &&
                    !float.IsInfinity(m_AnalogueData[m_FirstIndex + i].DataValue) &&
                    Math.Abs(m_AnalogueData[m_FirstIndex + i].DataValue) >= val) val = Math.Abs(m_AnalogueData[m_FirstIndex + i].DataValue);
            if (m_MaxChar > val) val = m_MaxChar;
            // MaxX returns 1.1 times the stored value, so this comparison is against the maximum
            // with its margin added.
            if (val == MaxX) return;
            // Turning AutoScale off stops each of the four setters from calling ReScale; turning
            // it back on triggers a single ReScale with all four limits in place. Worked example:
            // val 5 stores limits of ±5, MaxX then reads 5.5, and ScaleX becomes width / 10.5
            // before ReScale equalises the two scales.
            AutoScale = false;
            MaxX = val;
            MinX = -val;
            MaxY = val;
            MinY = -val;
            AutoScale = true;
        }
        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }
        public override void DrawAxis(Graphics g, bool isFillX = true)
        {
            ZGraph2.DrawAxisZGraph(g, this);
        }
        public override void DrawLabels(Graphics g) { ZGraph2.DrawLabelsZGraph(g, this); }
        /// <summary>
        /// Writes the current MaxX to three decimals, right-aligned to its own pixel position just
        /// above the horizontal axis, then draws the arrow segments.
        /// </summary>
        public override void Draw(Graphics g)
        {
            var s = string.Format("{0:F3}", MaxX);
            var l = g.MeasureString(s, GraphControl.Font);
            g.DrawString(s, GraphControl.Font, Brushes.Black, (float)(cx + MaxX * ScaleX) - 1 - l.Width, cy - 1 - l.Height);
            PointF ss = PointF.Empty;
            int k = 0;
            // Points are taken in pairs, one pair per segment; k counts segments, so every third
            // segment completes one phase arrow.
            for (int i = 0; i < m_ZPoint.Count; i += 2)
            {
                // On the first segment of each arrow its start point, the origin (cx, cy), is kept
                // as the label position.
                if (k % 3 == 0) ss = m_ZPoint[i];
                g.DrawLine(Pens.Black, m_ZPoint[i], m_ZPoint[i + 1]);
                k++;
                // After the third segment, k/3-1 is the zero-based arrow number and selects that
                // phase's label: segments 1 to 3 use label 0, segments 4 to 6 use label 1.
                if (k % 3 == 0) g.DrawString(m_Labels[(k / 3) - 1], GraphControl.Font, Brushes.Black, ss);
            }
        }
        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                // CalcMax runs before any drawing because it may rescale, which moves cx and cy
                // and projects the circles again.
                CalcMax();
                if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack) e.Graphics.Clear(GraphControl.BackColor);
                if ((DrawParts & DrawPart.Axis) == DrawPart.Axis) DrawAxis(e.Graphics);
                if ((DrawParts & DrawPart.Labels) == DrawPart.Labels) DrawLabels(e.Graphics);
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    DrawCharachteristic(e.Graphics);
                    Draw(e.Graphics);
                }
            }
            catch (Exception ex) { Logging.Error("Error at Module Graph.cs. Method OnPaint().", ex); }
        }
        private void DrawCharachteristic(Graphics g)
        {
            foreach (var list in m_ScaledCirclePoints)
            {
                // DrawPolygon closes each circle by joining the last vertex back to the first.
                g.DrawPolygon(Pens.Black, list.ToArray());
            }
        }
        public override void Visit(List<byte> data)
        {
            // The byte list is not read; the arrows are rebuilt from m_AnalogueData and a repaint
            // is requested.
            CalculateData();
            GraphControl.Invalidate();
        }
        /// <summary>
        /// Uses cx, cy and the scales as they are at call time; a rescale during the next paint
        /// does not move arrows that were already computed.
        /// </summary>
        public override void CalculateData()
        {
            m_ZPoint.Clear();
            for (int i = 0; i < m_PhaseCount; i++)
            {
                // A phase with no data, or with a NaN or infinite value, adds no points.
                if (m_AnalogueData.Count > m_FirstIndex + i &&
                    !float.IsNaN(m_AnalogueData[m_FirstIndex + i].DataValue) &&
                    !float.IsInfinity(m_AnalogueData[m_FirstIndex + i].DataValue))
                {
                    m_ZPoint.Add(new PointF(cx, cy));
                    // Converts polar to pixels: DataValue is the length along DataAngle in
                    // degrees, and Y is subtracted because screen Y grows downward. Worked
                    // example: value 2, angle 90 and ScaleY 20 put the tip 40 pixels straight
                    // above the origin.
                    var p = new PointF((float)(cx + ScaleX * m_AnalogueData[m_FirstIndex + i].DataValue * Math.Cos(m_AnalogueData[m_FirstIndex + i].DataAngle * Math.PI / 180)),
                        (float)(cy - ScaleY * m_AnalogueData[m_FirstIndex + i].DataValue * Math.Sin(m_AnalogueData[m_FirstIndex + i].DataAngle * Math.PI / 180)));
                    m_ZPoint.Add(p);
                    m_ZPoint.Add(p);
                    // Each barb is 10 pixels long. (−sin(70−θ), cos(70−θ)) equals the reversed
                    // shaft direction turned by 20 degrees, and the next barb uses 70+θ to turn 20
                    // degrees the other way, which gives an arrowhead with 20-degree sides.
                    m_ZPoint.Add(new PointF((float)(p.X - 10 * Math.Sin((70 - m_AnalogueData[m_FirstIndex + i].DataAngle) * Math.PI / 180)),
                                (float)(p.Y + 10 * Math.Cos((70 - m_AnalogueData[m_FirstIndex + i].DataAngle) * Math.PI / 180))));
                    m_ZPoint.Add(p);
                    m_ZPoint.Add(new PointF((float)(p.X - 10 * Math.Sin((70 + m_AnalogueData[m_FirstIndex + i].DataAngle) * Math.PI / 180)),
                                (float)(p.Y - 10 * Math.Cos((70 + m_AnalogueData[m_FirstIndex + i].DataAngle) * Math.PI / 180))));
                }
            }
        }
        private void ReCalcPoints()
        {
            // Rebuilt from m_CirclePoints on every rescale, so the polygons follow the current cx,
            // cy and scales.
            m_ScaledCirclePoints.Clear();
            foreach (var arr in m_CirclePoints)
            {
                var ls = arr.Select(t1 => new PointF((float)(cx + ScaleX * t1.X), (float)(cy - ScaleY * t1.Y))).ToList();
                m_ScaledCirclePoints.Add(ls);
            }
        }
        public override void ReScale()
        {
            base.ReScale();
            // Forces one scale on both axes, the smaller of the two, so the circles stay round and
            // fit in both directions. Worked example: ScaleX 38.1 and ScaleY 26.7 both become
            // 26.7.
            if (ScaleX < ScaleY)
                ScaleY = ScaleX;
            else
                ScaleX = ScaleY;
            // Must come after the equalisation, or the polygons would be projected with unequal
            // scales.
            ReCalcPoints();
        }
        /// <summary>
        /// Builds both circles in data units from six settings; returns an empty list when
        /// czgprotect is null.
        /// </summary>
        public static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            List<ProtCharacteristicData> chars = new List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                var r = czgprotect.Settings[Z1srIndex].Value;
                var r1 = czgprotect.Settings[Z1smIndex].Value;
                var z1fi = czgprotect.Settings[Fi1Index].Value;
                var r2 = czgprotect.Settings[Z2srIndex].Value;
                var r3 = czgprotect.Settings[Z2smIndex].Value;
                var z2fi = czgprotect.Settings[Fi2Index].Value;
                // Each circle passes through reach r along angle fi and through −r1 on the
                // opposite side. Worked example: r 10, r1 2 and fi 90 give radius 6 and centre (0,
                // 4), so the circle spans y from −2 to 10.
                var newR = (r + r1) / 2;
                var a = (newR - r1) * Math.Cos(z1fi * Math.PI / 180);
                var b = (newR - r1) * Math.Sin(z1fi * Math.PI / 180);
                List<PointF> pts = new List<PointF>();
                for (int i = 0; i < m_Points; i++)
                {
                    var p = new PointF((float)(newR * Math.Cos(2 * Math.PI / m_Points * i) + a), (float)(newR * Math.Sin(2 * Math.PI / m_Points * i) + b));
                    pts.Add(p);
                }
                // ToArray copies the points, so clearing pts below for the second circle leaves
                // the first one intact.
                chars.Add(new ProtCharacteristicData(pts.ToArray(), LineType.PolyGon));
                newR = (r2 + r3) / 2;
                a = (newR - r3) * Math.Cos(z2fi * Math.PI / 180);
                b = (newR - r3) * Math.Sin(z2fi * Math.PI / 180);
                pts.Clear();
                for (int i = 0; i < m_Points; i++)
                {
                    var fi = 2 * Math.PI / m_Points * i;
                    var p = new PointF((float)(newR * Math.Cos(fi) + a), (float)(newR * Math.Sin(fi) + b));
                    pts.Add(p);
                }
                chars.Add(new ProtCharacteristicData(pts.ToArray(), LineType.PolyGon));
            }
            return chars;
        }
        /// <summary>
        /// Removes the handlers attached in the constructor, as long as a control is still set.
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
