/*
 * Base plotting class for a WinForms control: it keeps the axis limits, the pixel scales and the
 * pixel origin (cx, cy), and converts data points to pixels. Setting a limit while AutoScale is on
 * calls the virtual ReScale, which recomputes the scales from the control size and the origin from
 * the ProportionNeg values; derived classes override ReScale to add their own work. The DrawParts
 * and AxisAngle setters invalidate the control so that a repaint follows. DrawAxis draws both axes
 * with ticks from the current origin and scales. ProtCharacteristicData pairs a point array with a
 * line type for characteristic curves.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Arm4.View
{
    public class Graph
    {
        public Control GraphControl;
        public Graphics GraphField;
        /// <summary>
        /// Pixel origin and drawing area. ReScale, DrawAxis and DrawLabels all overwrite w and h,
        /// so their values depend on which of these ran last.
        /// </summary>
        protected int cx, cy, h, w;
        public Font Font { get; set; }
        public int Cx { get { return cx; } }
        public int Cy { get { return cy; } }
        public int H { get { return h; } }
        public int W { get { return w; } }
        /// <summary>
        /// Last known control size, used by ReScale once Dispose has cleared GraphControl.
        /// </summary>
        private int _w, _h;
        /// <summary>
        /// Width and Height read and write the control directly and throw if GraphControl is null.
        /// </summary>
        public int Width { get { return GraphControl.Width; } set { GraphControl.Width = value; } }
        public int Height { get { return GraphControl.Height; } set { GraphControl.Height = value; } }

        public DrawPart DrawParts
        {
            get { return m_DrawPart; }
            set
            {
                // An equal value returns early, so no needless repaint is requested.
                if (m_DrawPart == value) return;
                m_DrawPart = value;
                if (GraphControl != null) GraphControl.Invalidate();
            }
        }

        public double AxisAngle
        {
            get { return m_AxisAngle; }
            set
            {
                if (m_AxisAngle == value) return;
                m_AxisAngle = value;
                if (GraphControl != null) GraphControl.Invalidate();
            }
        }
        private bool m_AutoScale = true;
        private double m_AxisAngle = 90;
        private DrawPart m_DrawPart = DrawPart.All;
        /// <summary>
        /// Tiny non-zero defaults keep the ranges non-zero before real limits arrive.
        /// </summary>
        private double m_MaxX = 1e-5;
        private double m_MaxY = 1e-5;
        private double m_MinX = -1e-5;
        private double m_MinY = -1e-5;

        public double MaxX
        {
            get
            {
                // The stored maximum is enlarged by 10 percent, which leaves a margin on the
                // positive side only; MinX is returned as stored. Worked example: a stored 5 reads
                // as 5.5.
                return maxMultiplyRatio * m_MaxX;
            }
            set
            {
                // Stores the raw value. With AutoScale on, each assignment rescales at once, so
                // setting four limits costs four rescales unless AutoScale is turned off first.
                m_MaxX = value;
                if (AutoScale)
                {
                    ReScale();
                }
            }
        }
        public double MinX
        {
            get
            {
                return m_MinX;
            }
            set
            {
                m_MinX = value;
                if (AutoScale)
                {
                    ReScale();
                }
            }
        }

        public double MaxY
        {

            get
            {
                return maxMultiplyRatio * m_MaxY;
            }
            set
            {
                m_MaxY = value;
                if (AutoScale)
                {
                    ReScale();
                }
            }
        }
        public double MinY
        {
            get
            {
                return m_MinY;
            }
            set
            {
                m_MinY = value;
                if (AutoScale)
                {
                    ReScale();
                }
            }
        }

        public bool AutoScale
        {
            get { return m_AutoScale; }
            set
            {
                if (m_AutoScale == value) return;
                m_AutoScale = value;
                if (m_AutoScale)
                {
                    // Reassigns the stored m_MaxX rather than MaxX, which would add the 10 percent
                    // margin a second time; the assignment is there only to trigger one ReScale.
                    MaxX = m_MaxX;
                }
            }
        }

        protected string AxisXLabel = "X";
        protected string AxisYLabel = "Y";
        /// <summary>
        /// Fraction of the width or height given to negative values; 0.5 centres the origin.
        /// </summary>
        protected double ProportionNegX = 0.5;
        protected double ProportionNegY = 0.5;
        /// <summary>
        /// Pixels per data unit, computed by ReScale when AutoScale is on and multiplied by
        /// IncScale and DecScale.
        /// </summary>
        protected double ScaleX = 1.0;
        protected double ScaleY = 1.0;
        protected double ScaleIX = 1.0;
        protected double ScaleIY = 1.0;

        /// <summary>
        /// Margin factor applied by the MaxX and MaxY getters.
        /// </summary>
        protected readonly double maxMultiplyRatio = 1.1;

        public Graph(Control control)
        {
            GraphControl = control;
            // Graphics for the control, cleared and disposed in Dispose; control must not be null
            // here.
            GraphField = GraphControl.CreateGraphics();
            w = GraphControl.Width;
            h = GraphControl.Height;
        }

        public virtual void ReScale()
        {
            w = GraphControl == null ? _w : GraphControl.Width;
            // Ten pixels are taken off the height here, and ScaleY takes off another 20.
            h = (GraphControl == null ? _h : GraphControl.Height) - 10;
            if (AutoScale)
            {
                // A range of 0.0001 or less keeps the previous scale instead of dividing by a
                // near-zero range. Worked example: width 400 with stored limits of ±5 gives MaxX
                // 5.5 and ScaleX = 400 / 10.5 ≈ 38.1.
                if (MaxX - MinX != 0 && Math.Abs(MaxX - MinX) > 0.0001) ScaleX = (w) / (MaxX - MinX);
                // Worked example: control height 310 gives h = 300 and ScaleY = 280 / 10.5 ≈ 26.7
                // for the same limits.
                if (MaxY - MinY != 0 && Math.Abs(MaxY - MinY) > 0.0001) ScaleY = (h - 20) / (MaxY - MinY);
            }
            // Worked example: with both proportions at 0.5, w 400 and h 300 put the origin at
            // (200, 150).
            cx = (int)(w * ProportionNegX);
            cy = (int)(h * (1 - ProportionNegY));
            if (GraphControl != null)
            {
                // Caches the raw control size; Height here is not reduced by 10.
                _w = Width;
                _h = Height;
            }
        }

        public virtual void IncScale()
        {
            // The factors 1.25 and 0.8 are reciprocals, so one IncScale followed by one DecScale
            // restores the scales apart from rounding; ScaleIX and ScaleIY are changed in step.
            ScaleX *= 1.25;
            ScaleY *= 1.25;
            ScaleIX *= 1.25;
            ScaleIY *= 1.25;
        }

        public virtual void DecScale()
        {
            ScaleX *= 0.8;
            ScaleY *= 0.8;
            ScaleIX *= 0.8;
            ScaleIY *= 0.8;
        }

        /// <summary>
        /// Writes the same value into every property whose flag is set. Limit setters may already
        /// rescale under AutoScale, but the proportions are plain fields, so pass rescale true for
        /// them to move the origin.
        /// </summary>
        public void SetProperties(Property property, double value, bool rescale)
        {
            if ((property & Property.MaxX) == Property.MaxX) MaxX = value;
            if ((property & Property.MinX) == Property.MinX) MinX = value;
            if ((property & Property.MaxY) == Property.MaxY) MaxY = value;
            if ((property & Property.MinY) == Property.MinY) MinY = value;
            if ((property & Property.PropNegX) == Property.PropNegX) ProportionNegX = value;
            if ((property & Property.PropNegY) == Property.PropNegY) ProportionNegY = value;
            if (rescale) ReScale();
        }

        public virtual void Draw(System.Drawing.Graphics g)
        {
            DrawAxis(g);
        }

        public virtual void DrawLabels(Graphics g)
        {
            if (g == null)
            {
                return;
            }
            // Uses the full control size, unlike ReScale, which trims the height.
            w = Width;
            h = Height;
            string s;
            SizeF l;
            if (!string.IsNullOrEmpty(AxisXLabel))
            {
                s = AxisXLabel;
                l = g.MeasureString(s, GraphControl.Font);
                // The X label is right-aligned at the right edge just below the horizontal axis;
                // the Y label sits left of the vertical axis at the top.
                g.DrawString(s, GraphControl.Font, Brushes.Black, w - l.Width - 2, cy + 2);
            }
            if (!string.IsNullOrEmpty(AxisYLabel))
            {
                s = AxisYLabel;
                l = g.MeasureString(s, GraphControl.Font);
                g.DrawString(s, GraphControl.Font, Brushes.Black, cx - l.Width - 2, 2);
            }
        }
        public virtual void DrawAxis(System.Drawing.Graphics g, bool isFillX = true)
        {
            if (g != null)
            {
                // Full control size again; the next ReScale recomputes w and h.
                w = GraphControl.Width;
                h = GraphControl.Height;
                // Horizontal axis across the whole width at cy; the right-end arrowhead and all X
                // ticks are drawn only when isFillX is true.
                g.DrawLine(Pens.Black, 0, cy, w, cy);
                double absStep;
                if (isFillX)
                {
                    g.DrawLine(Pens.Black, w - 5, cy - 2, w, cy);
                    g.DrawLine(Pens.Black, w - 5, cy + 2, w, cy);
                    // The step aims for about ten ticks over the positive data range visible right
                    // of the origin, then ProtectGraphicCommon.GetAsixStep adjusts it. Worked
                    // example: (400 − 200) / 38.1 / 10 ≈ 0.525 before adjustment.
                    absStep = (w - cx) / ScaleX/10.0;                   
                    absStep = ProtectGraphicCommon.GetAsixStep(absStep);
                    for (double ii = absStep; ii < (w - cx) / ScaleX; ii += absStep)
                    {
                        var x1 = cx + ii * ScaleX;
                        g.DrawLine(Pens.Black, (int)x1, cy - 3, (int)x1, cy + 3);
                        g.DrawString(string.Format("{0:F4}", ii), GraphControl.Font, Brushes.Black, (float)(x1 - 3), (float)(cy + 4));
                    }
                    // отрицательные деления
                    absStep = cx / ScaleX / 10.0;
                    absStep = ProtectGraphicCommon.GetAsixStep(absStep);
                    // Negative X ticks are drawn only when the step exceeds both 1 and w × 0.01.
                    if (absStep > 1 && absStep > w * 0.01)
                    {
                        for (double ii = absStep; ii < cx / ScaleX; ii += absStep)
                        {
                            double x1 = cx - ii * ScaleX;
                            g.DrawLine(Pens.Black, (int)x1, cy - 3, (int)x1, cy + 3);
                            g.DrawString(string.Format("{0:F4}", -ii), GraphControl.Font, Brushes.Black, (float)(x1 - 5), (float)(cy + 4));
                        }
                    }
                }
                // Vertical axis at cx over the full height, with an arrowhead at the top.
                g.DrawLine(Pens.Black, cx, 0, cx, h);
                g.DrawLine(Pens.Black, cx - 2, 5, cx, 0);
                g.DrawLine(Pens.Black, cx + 2, 5, cx, 0);
                // отрицательные деления
                absStep = (h - cy) / ScaleY/10.0f;
                absStep = ProtectGraphicCommon.GetAsixStep(absStep);
                // Ticks below the origin need a step above both 1 and h × 0.1; the positive Y
                // ticks further down have no such condition.
                if (absStep>1 && absStep > h * 0.1)
                {
                    for (double ii = absStep; ii < (h - cy) / ScaleY; ii += absStep)
                    {
                        var y1 = cy + ii * ScaleY;
                        g.DrawLine(Pens.Black, cx - 3, (int)y1, cx + 3, (int)y1);
                        g.DrawString(string.Format("{0:F4}", -ii), GraphControl.Font, Brushes.Black, (float)(cx + 4), (float)(y1 - 3));
                    }
                }
                absStep = cy / ScaleY /10.0f;
                absStep = ProtectGraphicCommon.GetAsixStep(absStep);
                // положительные деления
                for (double ii = absStep; ii < cy / ScaleY; ii += absStep)
                {
                    // Data Y grows upward, so positive ticks sit above cy.
                    var y1 = cy - ii * ScaleY;
                    g.DrawLine(Pens.Black, cx - 3, (int)y1, cx + 3, (int)y1);
                    g.DrawString(string.Format("{0:F4}", ii), GraphControl.Font, Brushes.Black, (float)(cx + 4), (float)(y1 - 3));
                }

                // A single 0 label near the origin serves both axes.
                g.DrawString(Convert.ToString(0), GraphControl.Font, Brushes.Black, (float)(cx + 2), (float)(cy + 2));
            }
        }

        /// <summary>
        /// Data to pixels, flipping Y for screen coordinates. Worked example: (1, 2) with origin
        /// (200, 150), ScaleX 38.1 and ScaleY 26.7 maps to about (238.1, 96.6).
        /// </summary>
        public System.Drawing.PointF CalcRealPoint(System.Drawing.PointF p)
        {
            return new System.Drawing.PointF((float)(cx + p.X * ScaleX), (float)(cy - p.Y * ScaleY));
        }

        /// <summary>
        /// Clears what was drawn, releases the Graphics and drops the control. Afterwards ReScale
        /// falls back to the cached size, while Width, Height and the drawing methods dereference
        /// GraphControl.
        /// </summary>
        public virtual void Dispose()
        {
            if (GraphField != null)
            {
                GraphField.Clear(GraphControl.BackColor);
                GraphField.Dispose();
                GraphField = null;
            }
            GraphControl = null;
        }
    }

    /// <summary>
    /// A point set plus how to draw it; the constructor stores the given array reference and does
    /// not copy it.
    /// </summary>
    public class ProtCharacteristicData
    {
        public PointF[] Points;
        public LineType Type = LineType.PolyGon;
        public ProtCharacteristicData(PointF[] points, LineType type)
        {
            Points = points;
            Type = type;
        }
    }
}
