/*
 * Draws protection characteristics and impedance vectors on the complex plane of a WinForms
 * control, hooking its Paint and Resize events. Each paint recomputes symmetric bounds from the
 * visible loci, clears the control, and draws the axes with dashed range rings and the angle and
 * ring labels. It then draws the loci with antialiasing. Characteristic points are kept in chart
 * units in Characteristic and converted to pixels in DrawCharacteristic after each rescale, resize
 * or zoom step, so Draw only reads cached pixel points. Dispose detaches the handlers and releases
 * the dash pen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using NLog;
using Melrevio.ARM.ARMGraph;
using Syrotec.WpfLibrary.Properties;

namespace Melrevio.ARM.ARMGraph2
{
    /// <summary>
    /// Класс локуса выбранной защиты - отображение ее вида на комплексной плоскости.
    /// </summary>
    public class LocusGraph2 : Graph
    {
        /// <summary>
        /// Максимальное разшетсвие
        /// </summary>
        public const double maxScaleX = 100000.0d;
        /// <summary>
        /// maxScaleX and maxScaleY are the zoom-in ceiling that IncScale checks. The test runs
        /// before the step, so a single step can still carry a scale past the limit.
        /// </summary>
        public const double maxScaleY = 100000.0d;
        /// <summary>
        /// Zoom-out floor that DecScale checks in the same way, before its step.
        /// </summary>
        public const double minScaleX = 0.001;
        public const double minScaleY = 0.001;

        /// <summary>
        /// Reads ScaleX only; setting a new value writes both scales and calls ReScale, which also
        /// rebuilds the pixel points of the characteristics. Setting the current value does
        /// nothing.
        /// </summary>
        public double ScaleXY
        {
            get
            {
                return ScaleX;
            }
            set
            {
                if (ScaleX != value)
                {
                    ScaleX = value;
                    ScaleY = value;
                    ReScale();
                }
            }
        }
        /// <summary>
        /// Идентификатор точки
        /// </summary>
        public int ID = -1;

        /// <summary>
        /// Список отображаемых Локусов данного графика
        /// </summary>
        public List<LocusData2> Locuses = new List<LocusData2>();

        public bool Visible = true;

        /// <summary>
        /// Pen for the range rings; the constructor gives it a custom pattern of 4 units drawn and
        /// 10 skipped.
        /// </summary>
        readonly Pen DashPen = new Pen(Color.Gray);
        /// <summary>
        /// Candidate ring radii in chart units, from largest to smallest; DrawAxis and DrawLabels
        /// pick from this list by MaxX.
        /// </summary>
        readonly int[] radiuses = { 200, 100, 50, 20, 10, 1 };
        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// Конструктор класса локуса
        /// </summary>
        /// <param name="c"></param>
        public LocusGraph2(Control c) : base(c)
        {
            DashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            DashPen.DashPattern = new float[] { 4.0f, 10.0f };
            AxisAngle = 0;
            // With no control, the centre is not set and no Paint or Resize handler is attached,
            // so the graph never draws itself.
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
        /// Adding a locus already in the list (by Equals) is ignored, so each locus is drawn once.
        /// </summary>
        public void AddLocus(LocusData2 locus)
        {
            if (!Locuses.Contains(locus))
            {
                Locuses.Add(locus);
            }
        }

        /// <summary>
        /// Подсчет максимальных величин при AutoScale == true
        /// </summary>
        void CalcMax()
        {
            // AutoScale is switched off while the bounds are written and restored to its previous
            // value at the end.
            bool bakAutoScale = AutoScale;
            AutoScale = false;

            // Lower bound for the extent, so the bounds are never zero even when no locus is
            // visible or all values are zero.
            double max = 0.000001;

            foreach (var locus in Locuses)
            {
                if (locus.Visible)
                {
                    if (Math.Abs(locus.ZValue) >= max)
                    {
                        max = Math.Abs(locus.ZValue);
                    }
                    if (locus.MaxChar > max)
                    {
                        max = locus.MaxChar;
                    }
                }
            }

            // Bounds are symmetric about the origin: a visible locus with ZValue -7 and MaxChar 5
            // gives MaxX = MaxY = 7 and MinX = MinY = -7.
            MaxX = max;
            MaxY = max;

            MinX = -max;
            MinY = -max;

            AutoScale = bakAutoScale;
        }

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Рисование осей координат для ArmLocus
        /// </summary>
        /// <param name="g"></param>
        public override void DrawAxis(Graphics g)
        {
            try
            {
                g.DrawLine(Pens.Black, 0, cy, w, cy);
                g.DrawLine(Pens.Black, w - 8, cy - 2, w, cy);
                g.DrawLine(Pens.Black, w - 8, cy + 2, w, cy);

                g.DrawLine(Pens.Black, cx, 0, cx, h);
                g.DrawLine(Pens.Black, cx - 2, 8, cx, 0);
                g.DrawLine(Pens.Black, cx + 2, 8, cx, 0);

                var realScaleX = (float)ScaleX;
                var realScaleY = (float)ScaleY;

                for (int i = 0; i < radiuses.Length; i++)
                {
                    // A ring is drawn if its radius is below MaxX or the next smaller one is, so
                    // one ring just beyond MaxX also appears: with MaxX = 30, the rings drawn are
                    // 50, 20, 10 and 1.
                    if (radiuses[i] < MaxX || (i < radiuses.Length - 1 && radiuses[i + 1] < MaxX))
                    {
                        float scaleX = realScaleX * radiuses[i];
                        float scaleY = realScaleY * radiuses[i];

                        g.DrawEllipse(DashPen,
                            (float)Math.Round((cx - scaleX)), (float)Math.Round(cy - scaleY),
                            (float)Math.Round((scaleX + scaleX)), (float)Math.Round((scaleY + scaleY)));
                    }
                }

                // Extra ring derived from MaxX and maxMultiplyRatio; it is drawn only while its
                // pixel radius on either axis is below the larger side of the client area.
                var realMaxX = MaxX / maxMultiplyRatio;

                var scaleYMax = (float)(ScaleY * realMaxX);
                var scaleXMax = (float)(ScaleX * realMaxX);

                var maxClient = Math.Max(GraphControl.ClientSize.Height, GraphControl.ClientSize.Width);
                if (scaleYMax < maxClient || scaleXMax < maxClient)
                {
                    g.DrawEllipse(DashPen,
                        (float)Math.Round((cx - scaleXMax)), (float)Math.Round(cy - scaleYMax),
                        (float)Math.Round((scaleXMax + scaleXMax)), (float)Math.Round((scaleYMax + scaleYMax)));
                }
            }
            catch (Exception ex)
            {
                // Drawing errors are logged and not rethrown, so the rest of the paint still runs.
                _log.Error(Resources.ErrorDrawing, ex.Message);
            }
        }

        public override void DrawLabels(Graphics g)
        {
            // The axis labels show angles reduced modulo 360 and shifted into 0..359: with
            // AxisAngle 0 the top reads 90, left 180, bottom 270 and right 0; with AxisAngle 120
            // the top reads 330.
            int angle = (int)((90.0 - AxisAngle) % 360);
            if (angle < 0) angle = 360 + angle;
            string s1 = angle.ToString();
            SizeF lb = g.MeasureString(s1, GraphControl.Font);

            g.DrawString(s1, GraphControl.Font, Brushes.Black, cx - lb.Width - 5, 5);
            // The small circle after each number serves as a degree sign.
            g.DrawEllipse(Pens.Black, cx - lb.Width + 8, 2, 3, 3);

            angle = (int)((180.0 - AxisAngle) % 360);
            if (angle < 0) angle = 360 + angle;
            s1 = angle.ToString();
            lb = g.MeasureString(s1, GraphControl.Font);

            g.DrawString(s1, GraphControl.Font, Brushes.Black, 1, cy + 5);
            g.DrawEllipse(Pens.Black, 1 + lb.Width, cy + 2, 3, 3);

            angle = (int)((270.0 - AxisAngle) % 360);
            if (angle < 0) angle = 360 + angle;
            s1 = angle.ToString();
            lb = g.MeasureString(s1, GraphControl.Font);
            g.DrawString(s1, GraphControl.Font, Brushes.Black, cx - lb.Width - 5, h - 1 - lb.Height);
            g.DrawEllipse(Pens.Black, cx - 6, h - lb.Height - 4, 3, 3);


            angle = (int)((360.0 - AxisAngle) % 360);
            if (angle < 0) angle = 360 + angle;
            s1 = angle.ToString();
            lb = g.MeasureString(s1, GraphControl.Font);
            g.DrawString(s1, GraphControl.Font, Brushes.Black, w - lb.Width - 5, cy + 5);
            g.DrawEllipse(Pens.Black, w - 6, cy + 3, 3, 3);

            float labelMaxY = 0;
            // Ring labels appear only while the control width spans fewer than 2000 chart units,
            // which limits them to zoom levels where the rings are shown.
            if (w / ScaleX < 2000)
            {
                for (int i = 0; i < radiuses.Length; i++)
                {
                    if (radiuses[i] < MaxX || (i < radiuses.Length - 1 && radiuses[i + 1] < MaxX))
                    {
                        s1 = radiuses[i].ToString();
                        lb = g.MeasureString(s1, GraphControl.Font);
                        g.DrawString(s1, GraphControl.Font, Brushes.Black, cx + 2, (float)(cy - ScaleY * radiuses[i] - lb.Height - 1));
                    }
                }
                s1 = MaxX.ToString("F4");
                lb = g.MeasureString(s1, GraphControl.Font);
                // Clamped to 0 so the MaxX label stays inside the control when MaxX lies above its
                // top edge.
                labelMaxY = (float)(cy - ScaleY * MaxX - lb.Height - 1);
                if (labelMaxY < 0)
                {
                    labelMaxY = 0;
                }

                g.DrawString(s1, GraphControl.Font, Brushes.Black, cx + 2, labelMaxY);
            }
        }

        public override void Draw(Graphics g)
        {
            string s1 = string.Empty;
            SizeF lb;

            Pen pen = Pens.Black;

            for (int i = 0; i < Locuses.Count; i++)
                if (Locuses[i].Visible)
                {
                    // Locus angle is stored in degrees and converted to radians for Math.Cos and
                    // Math.Sin.
                    double angle = (Math.PI / 180.0) * Locuses[i].Angle;
                    // Width is set on the locus's own pen: 1 for the characteristic outline, then
                    // 3 for the vector, and the pen keeps width 3 afterwards.
                    Locuses[i].Pen.Width = 1;
                    if (Locuses[i].Type == LocusType.Protect && Locuses[i].Characteristic != null)
                    {
                        for (int k = 0; k < Locuses[i].Characteristic.Count; k++)
                        {
                            switch (Locuses[i].Characteristic[k].Type)
                            {
                                case LineType.PolyGon:
                                    // DrawPolygon closes the shape back to the first point;
                                    // PolyLine leaves it open.
                                    g.DrawPolygon(Locuses[i].Pen, Locuses[i].DrawCharacteristic[k].Points);
                                    break;
                                case LineType.PolyLine:
                                    g.DrawLines(Locuses[i].Pen, Locuses[i].DrawCharacteristic[k].Points);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    Locuses[i].Pen.Width = 3;
                    pen = Locuses[i].Pen;

                    // Vector tip in pixels: with ScaleX = ScaleY = 10, ZValue 5 and Angle 90, X =
                    // 0 and Y = 50, so the tip lies 50 pixels above the origin (screen Y grows
                    // downward).
                    double X = ScaleX * Locuses[i].ZValue * Math.Cos(angle);
                    double Y = ScaleY * Locuses[i].ZValue * Math.Sin(angle);
                    double iX = cx + X;
                    double iY = cy - Y;

                    if (Math.Abs(iX) > (double)1e10 || Math.Abs(iY) > (double)1e10)
                    {
                        // A tip beyond 1e10 pixels ends the whole Draw call, so the remaining loci
                        // are not drawn in this paint.
                        return;
                    }
                    if ((double)cx == iX && (double)cy == iY)
                    {
                        g.DrawEllipse(pen, cx - 1, cy - 1, 2, 2);
                    }
                    else
                    {
                        g.DrawLine(pen, (float)cx, (float)cy, (float)iX, (float)iY);
                    }

                    switch (Locuses[i].EndType)
                    {
                        case VectEndType.Arrow:
                            {
                                // The arrowhead is two 15-pixel strokes from the tip, pointing
                                // back along the vector and turned 0.14 rad either side of it.
                                double angle1 = Math.PI / 2.0 - angle - 0.14;
                                double dx = Math.Sin(angle1) * 15.0;
                                double dy = Math.Cos(angle1) * 15.0;
                                if ((Math.Abs(cx - (iX - dx)) > 15.0) || (Math.Abs(cy - (iY + dx)) > 15.0))
                                {
                                    PointF[] P = new PointF[2];
                                    P[0] = new PointF((float)(iX - dx), (float)(iY + dy));

                                    angle1 = angle - 0.14;

                                    dx = Math.Cos(angle1) * 15.0;
                                    dy = Math.Sin(angle1) * 15.0;

                                    P[1] = new PointF((float)(iX - dx), (float)(iY + dy));
                                    g.DrawLine(pen, (float)iX, (float)iY, P[0].X, P[0].Y);
                                    g.DrawLine(pen, (float)iX, (float)iY, P[1].X, P[1].Y);
                                }
                            }
                            break;
                        case VectEndType.Point:
                            // Point ends are marked with a filled 3-pixel dot centred on the tip.
                            g.FillEllipse(Locuses[i].Brush, (float)iX - 1, (float)iY - 1, 3.0f, 3.0f);
                            break;
                        default:
                            break;
                    }

                    s1 = Locuses[i].czgProtect != null ? Locuses[i].czgProtect.Name : Locuses[i].ZLabel;
                    lb = g.MeasureString(s1, GraphControl.Font);

                    // The label sits 10 pixels beyond the tip vertically, above for tips above the
                    // axis and below otherwise, and 10 pixels to its right.
                    double pointYlabel = (Y > 0) ? Y + 10 : Y - 10;
                    var labelPosition = new PointF((float)(w / 2.0 + X + 10.0), (float)(h / 2.0 - pointYlabel));

                    var rectLabelsPoints = new RectangleF((float)(labelPosition.X - lb.Width * 0.5), (float)((float)(labelPosition.Y - lb.Height * 0.5)),
                        labelPosition.X + lb.Width + 4, (float)(float)(labelPosition.Y + lb.Height * 1.5));

                    // The label font is 3 points larger and bold, and is disposed after each
                    // label.
                    using (Font fn = new Font(GraphControl.Font.FontFamily, GraphControl.Font.Size + 3.0f, FontStyle.Bold))
                        g.DrawString(s1, fn, Locuses[i].Brush, rectLabelsPoints);
                }
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Bounds are recomputed before anything is drawn, so axes and labels use MaxX from the
            // current visible loci.
            CalcMax();
            e.Graphics.Clear(GraphControl.BackColor);
            DrawAxis(e.Graphics);
            DrawLabels(e.Graphics);
            // Antialiasing is switched on only after the axes and labels, so it applies just to
            // the loci.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Draw(e.Graphics);
        }

        public override void ReScale()
        {
            w = GraphControl.Width;
            h = GraphControl.Height;
            if (AutoScale)
            {
                // Scale is pixels per chart unit, with 1 used when the span is nearly zero. For
                // example, w = 400, h = 300 and bounds of ±10 give ScaleX = 20 and ScaleY = 15;
                // both then become 15, so the rings stay circular.
                ScaleX = ((MaxX - MinX) == 0 || (Math.Abs(MaxX - MinX) <= 0.0001)) ? 1 : w / (MaxX - MinX);
                ScaleY = ((MaxY - MinY) == 0 || (Math.Abs(MaxY - MinY) <= 0.0001)) ? 1 : h / (MaxY - MinY);

                if (ScaleX < ScaleY)
                {
                    ScaleY = ScaleX;
                }
                else
                {
                    ScaleX = ScaleY;
                }
            }
            // Runs in both the auto and the fixed case, so the characteristic pixel points always
            // match the scale and size now in effect.
            ReCalcCharacteristic();
        }

        void ReCalcCharacteristic()
        {
            w = GraphControl.Width;
            h = GraphControl.Height;
            // The origin sits at the ProportionNegX share of the width from the left and at the
            // ProportionNegY share of the height from the bottom.
            cx = (int)(w * ProportionNegX);
            cy = (int)(h * (1.0 - ProportionNegY));

            for (int i = 0; i < Locuses.Count; i++)
            {
                if (Locuses[i].Characteristic != null)
                {
                    for (int j = 0; j < Locuses[i].Characteristic.Count; j++)
                    {
                        // DrawCharacteristic must mirror Characteristic point for point, since the
                        // same indexes are used in both.
                        for (int k = 0; k < Locuses[i].Characteristic[j].Points.Length; k++)
                        {
                            // Chart to pixel, with Y flipped: with cx = 200, cy = 150 and scale
                            // 15, the point (2, 3) maps to (230, 105).
                            Locuses[i].DrawCharacteristic[j].Points[k].X = (float)(cx + ScaleX * (double)Locuses[i].Characteristic[j].Points[k].X);
                            Locuses[i].DrawCharacteristic[j].Points[k].Y = (float)(cy - ScaleY * (double)Locuses[i].Characteristic[j].Points[k].Y);
                        }
                    }
                }
            }
        }

        public override void IncScale()
        {
            if (ScaleX > maxScaleX || ScaleY > maxScaleY)
            {
                return;
            }
            base.IncScale();
            // Rebuilds the pixel points after the base zoom step has changed the scales.
            ReCalcCharacteristic();
        }

        public override void DecScale()
        {
            if (ScaleX < minScaleX || ScaleY < minScaleY)
            {
                return;
            }
            base.DecScale();
            // Same rebuild after zooming out.
            ReCalcCharacteristic();
        }

        public override void Dispose()
        {
            base.Dispose();

            if (GraphControl != null)
            {
                // Detaching the handlers stops the control from calling back into this graph after
                // disposal.
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }
            if (DashPen != null)
            {
                DashPen.Dispose();
            }
        }
    }
}
