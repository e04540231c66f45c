using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Protects;
using T200 = Arm4.View.T200;

namespace Arm4.View
{
    internal class Un100Graph : ProtectGraphic2
    {
        #region Constructors

        public Un100Graph(Control control, T200 terminal, CzgProtect2 czgprotect) : base(control, terminal, czgprotect)
        {
            AxisXLabel = "I, mA";
            AxisYLabel = "R, kOm";
            ProportionNegX = 0.05;
            ProportionNegY = 0.05;
            if (control != null)
            {
                control.Resize += OnResize;
                control.Paint += OnPaint;
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Built by Initialize and read by CalcMax and DrawCharachteristic, so Initialize must run
        /// before the first paint.
        /// </summary>
        private List<ProtCharacteristicData> _characteristic;

        #endregion

        #region Public methods

        public override void Initialize()
        {
            base.Initialize();

            _characteristic = GetCharacteristic(m_czgProtect);

            CalcMax();
        }

        public override void Dispose()
        {
            if (GraphControl != null)
            {
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }

            base.Dispose();
        }

        #endregion

        /// <summary>
        /// Setting 3 holds the point count, and the points follow as X,Y pairs from setting 4: a
        /// count of 3 reads settings (4,5), (6,7) and (8,9). The single PolyLine is the only entry.
        /// </summary>
        private static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            var characteristic = new List<ProtCharacteristicData>();
            var points = new List<PointF>();

            for (int i = Convert.ToInt32(czgprotect.Settings[3].Value), k = 0; k < i; k++)
            {
                int ind = 4 + (k << 1);
                points.Add(new PointF((float) czgprotect.Settings[ind].Value, (float) czgprotect.Settings[ind + 1].Value));
            }

            characteristic.Insert(0, new ProtCharacteristicData(points.ToArray(), LineType.PolyLine));

            return characteristic;
        }

        #region Event Handlers

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
                // Without the Graph flag nothing is drawn, not even the background.
                if ((DrawParts & DrawPart.Graph) != DrawPart.Graph)
                    return;

                // Limits are recomputed from the characteristic on every paint.
                CalcMax();

                if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                    e.Graphics.Clear(GraphControl.BackColor);

                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                    DrawCharachteristic(e.Graphics);

                if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
                    DrawAxis(e.Graphics, true);

                if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
                    DrawLabels(e.Graphics);
        }

        #endregion

        private void CalcMax()
        {
            // An empty point list yields a maximum of zero, so a zero point count still lets
            // Initialize and painting run.
            MaxX = _characteristic.SelectMany(t => t.Points).Select(x => x.X).DefaultIfEmpty().Max();
            // Lower limits are fixed at -0.1, just below the origin.
            MinX = -0.1;
            MaxY = _characteristic.SelectMany(t => t.Points).Select(x => x.Y).DefaultIfEmpty().Max();
            MinY = -0.1;
        }

        private void DrawCharachteristic(Graphics g)
        {
            foreach (var Characteristic in _characteristic)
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
                        if (points.Length == 0) break;
                        var morePoints = new List<PointF>();
                        morePoints.AddRange(points);
                        // The closing corner at the last X and first Y turns the polyline into an
                        // area for the fill.
                        morePoints.Add(new PointF(points[points.Length - 1].X, points[0].Y));
                        Brush b = Brushes.Thistle;
                        g.FillPolygon(b, morePoints.ToArray(), FillMode.Winding);
                        // DrawLines needs two or more points; with a single point only the fill
                        // call runs.
                        if (points.Length > 1)
                            g.DrawLines(Pens.Blue, points);
                        break;
                }

                // The marker is drawn once per characteristic entry and only when at least two
                // measures exist: measure 0 gives X and measure 1 gives Y.
                if (m_CalcMeasures.Count < 2)
                    continue;
                // A 10-pixel dot centred on the point; the [X;Y] label goes 5 pixels right of the
                // point and 15 pixels above it.
                g.FillEllipse(new SolidBrush(Color.Red), (int)(cx + m_CalcMeasures[0] * ScaleX - 5), (int)(cy - m_CalcMeasures[1] * ScaleY - 5), 10, 10);

                g.DrawString($"[{m_CalcMeasures[0]:F4};{m_CalcMeasures[1]:F4}]", GraphControl.Font, Brushes.DarkBlue, (int)(cx + m_CalcMeasures[0] * ScaleX + 5), (int)(cy - m_CalcMeasures[1] * ScaleY - 15));
            }
        }
    }
}
