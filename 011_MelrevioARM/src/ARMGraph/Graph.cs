/*
 * Maps a data range onto the pixel area of a WinForms control and draws a labelled Cartesian axis
 * cross on it. Range setters (MinX/MaxX/MinY/MaxY, set directly or through SetProperties) call
 * ReScale when AutoScale is on. ReScale recomputes the pixels-per-unit ScaleX/ScaleY from the
 * control size, and the pixel origin cx/cy from the ProportionNeg fractions. DrawAxis, DrawLabels
 * and CalcRealPoint then read those shared fields, so ReScale must run after any size or range
 * change and before drawing. Subclasses override Draw and hook the control's events themselves.
 */
using Melrevio.Common;

using System;
using System.Windows.Forms;

namespace Melrevio.ARM.ARMGraph
{
    public class Graph
    {
        #region Members

        /// <summary>
        /// The control whose size drives scaling and whose font labels the axes; the constructor
        /// dereferences it, so it must not be null.
        /// </summary>
        public Control GraphControl = null;
        /// <summary>
        /// Graphics obtained from the control once in the constructor; the drawing methods use the
        /// Graphics passed to them, and this one is only cleared and released in Dispose.
        /// </summary>
        public System.Drawing.Graphics GraphField = null;
        public System.Drawing.Font Font { get; set; }

        protected string AxisXLabel = "X";
        protected string AxisYLabel = "Y";

        /// <summary>
        /// Pixel position of the data origin: cx from the left, cy from the top. Both stay 0 until
        /// ReScale first runs.
        /// </summary>
        protected int cx = 0;
        protected int cy = 0;
        /// <summary>
        /// h and w cache the control's height and width in pixels; ReScale and the drawing methods
        /// refresh them from the control.
        /// </summary>
        protected int h = 0;

        /// <summary>
        /// Fraction of the width left of the origin and of the height below it. At 0.5 the origin
        /// is centred; at 0.05 on a 400×300 control, ReScale puts it at cx = 20, cy = 285.
        /// </summary>
        protected double ProportionNegX = 0.5;
        protected double ProportionNegY = 0.5;

        /// <summary>
        /// Pixels per data unit. ReScale overwrites ScaleX and ScaleY when AutoScale is on but
        /// never touches ScaleIX and ScaleIY, which VectorGraph uses as the separate scale for
        /// current vectors.
        /// </summary>
        protected double ScaleX = 1,
                         ScaleY = 1,
                         ScaleIX = 1,
                         ScaleIY = 1;
        protected int w = 0;

        /// <summary>
        /// Коэффициент увеличения оси (делает ось чуть больше реального значения). Для удобства
        /// </summary>
        protected readonly double maxMultiplyRatio = 1.1;

        private bool m_AutoScale = true;
        private double m_AxisAngle = 90;
        private DrawPart m_DrawPart = DrawPart.All;
        /// <summary>
        /// Tiny non-zero defaults. Their span, 1.1 × 0.00001 + 0.00001 = 0.000021, is below
        /// ReScale's 0.0001 threshold, so the scales stay at 1 until a wider range is set.
        /// </summary>
        private double m_MaxX = 0.00001;
        private double m_MaxY = 0.00001;

        private double m_MinX = -0.00001;
        private double m_MinY = -0.00001;

        #endregion Members

        #region Props

        /// <summary>
        /// Both forward to the control, so setting them resizes the control itself.
        /// </summary>
        public int Width
        {
            get { return GraphControl.Width; }
            set { GraphControl.Width = value; }
        }

        public int Height
        {
            get { return GraphControl.Height; }
            set { GraphControl.Height = value; }
        }

        public DrawPart DrawParts
        {
            get { return m_DrawPart; }
            // Repaints only on an actual change, and only if a control is attached.
            set
            {
                if (m_DrawPart != value)
                {
                    m_DrawPart = value;
                    if (GraphControl != null)
                        GraphControl.Invalidate();
                }
            }
        }

        public double AxisAngle
        {
            get { return m_AxisAngle; }
            set
            {
                if (m_AxisAngle != value)
                {
                    m_AxisAngle = value;
                    if (GraphControl != null)
                        GraphControl.Invalidate();
                }
            }
        }

        public double MaxX
        {
            // Reads back 1.1 times the stored value, so anything using MaxX, ReScale included,
            // sees 10% headroom beyond the largest value; MinX has no such margin.
            get //увеличиваем ось для лучшей наглядности
            {
                return maxMultiplyRatio * m_MaxX;
            }
            // Stores the raw value; with AutoScale on, every assignment rescales at once.
            set
            {
                m_MaxX = value;
                if (AutoScale) ReScale();
            }
        }

        public double MinX
        {
            get { return m_MinX; }
            set
            {
                m_MinX = value;
                if (AutoScale) ReScale();
            }
        }

        public double MaxY
        {
            get //увеличиваем ось для лучшей наглядности
            {
                return maxMultiplyRatio * m_MaxY;
            }
            set
            {
                m_MaxY = value;
                if (AutoScale) ReScale();
            }
        }

        public double MinY
        {
            get { return m_MinY; }
            set
            {
                m_MinY = value;
                if (AutoScale) ReScale();
            }
        }

        public bool AutoScale
        {
            get { return m_AutoScale; }
            set
            {
                if (m_AutoScale != value)
                {
                    m_AutoScale = value;
                    // Reassigning the stored, unmultiplied value goes through the setter, which
                    // now rescales; reading MaxX here instead would compound the 1.1 factor.
                    if (m_AutoScale) MaxX = m_MaxX;
                }
            }
        }

        #endregion Props

        /// <summary>
        /// Caches the initial size but computes neither cx, cy nor the scales. ReScale must be
        /// triggered, directly or through a range setter, before drawing lines up.
        /// </summary>
        public Graph(Control control)
        {
            GraphControl = control;
            GraphField = GraphControl.CreateGraphics();
            w = GraphControl.Width;
            h = GraphControl.Height;
        }


        /// <summary>
        /// With AutoScale on, maps the span MinX..MaxX (MaxX already including its 1.1 factor) onto
        /// the full width, and MinY..MaxY onto the height minus 20 pixels. Example: range -0.07..1
        /// on a 400×300 control gives d = 1.1 + 0.07 = 1.17, ScaleX ≈ 341.9 and ScaleY = 280 / 1.17
        /// ≈ 239.3.
        /// </summary>
        public virtual void ReScale()
        {
            w = GraphControl.Width;
            h = GraphControl.Height;
            if (AutoScale)
            {
                double d = MaxX - MinX;
                // Spans of 0.0001 or less leave the previous scale in place instead of producing a
                // huge or infinite scale.
                if (d != 0 && Math.Abs(d) > 0.0001) ScaleX = w / d;
                d = MaxY - MinY;
                if (d != 0 && Math.Abs(d) > 0.0001) ScaleY = (h - 20) / d;
            }
            // The origin is placed from the proportions whether or not AutoScale is on; cy counts
            // from the top, so ProportionNegY is the share of the height below the axis.
            cx = (int)(w * ProportionNegX);
            cy = (int)(h * (1 - ProportionNegY));
        }

        /// <summary>
        /// Multiplies every scale, including the current-vector ones. 1.25 and 0.8 are reciprocal,
        /// so one IncScale followed by one DecScale restores the previous scale. With AutoScale on,
        /// the next ReScale overwrites ScaleX and ScaleY again.
        /// </summary>
        public virtual void IncScale()
        {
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
        /// Assigns the one value to every property whose flag is set; for example, MaxX | MaxY with
        /// 5 sets both to 5. The range setters rescale on their own under AutoScale, but the
        /// proportions do not, so pass rescale = true to move the origin.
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

        /// <summary>
        /// Puts the X label at the right end just below the horizontal axis and the Y label at the
        /// top just left of the vertical axis, using cx and cy from the last ReScale. An empty
        /// label is skipped.
        /// </summary>
        public virtual void DrawLabels(System.Drawing.Graphics g)
        {
            if (g == null) return;
            w = Width;
            h = Height;


            string label;
            System.Drawing.SizeF size;
            if (AxisXLabel != string.Empty)
            {
                label = AxisXLabel;
                size = g.MeasureString(label, GraphControl.Font);
                g.DrawString(label, GraphControl.Font, System.Drawing.Brushes.Black, (w - size.Width - 2), cy + 2);
            }
            if (AxisYLabel != string.Empty)
            {
                label = AxisYLabel;
                size = g.MeasureString(label, GraphControl.Font);
                g.DrawString(label, GraphControl.Font, System.Drawing.Brushes.Black, cx - size.Width - 2, 2);
            }
        }


        public virtual void DrawAxis(System.Drawing.Graphics g)
        {
            if (g == null)
                return;
            w = GraphControl.Width;
            h = GraphControl.Height;

            g.DrawLine(System.Drawing.Pens.Black, 0, cy, w, cy);
            g.DrawLine(System.Drawing.Pens.Black, w - 5, cy - 2, w, cy);
            g.DrawLine(System.Drawing.Pens.Black, w - 5, cy + 2, w, cy);

            // Tick step for the positive X side: one tenth of the visible data span right of the
            // origin, passed through Common.Common.GetAsixStep. Example: w = 400, cx = 20 and
            // ScaleX ≈ 341.9 give 380 / 341.9 / 10 ≈ 0.111 before GetAsixStep.
            double d = (w - cx) / ScaleX / 10.0;
            d = Common.Common.GetAsixStep(d);

            double step = d * ScaleX;
            double pos = cx + step;
            // Tick marks and their four-decimal labels advance by d in data units and by d ×
            // ScaleX in pixels, stopping before the right edge.
            for (double i = d; i < (w - cx) / ScaleX; i += d)
            {
                g.DrawLine(System.Drawing.Pens.Black, (int)pos, cy - 3, (int)pos, cy + 3);
                g.DrawString(String.Format("{0:F4}", i), GraphControl.Font, System.Drawing.Brushes.Black, (float)(pos - 3), (float)(cy + 4));
                pos += step;
            }

            d = Convert.ToDouble(cx) / ScaleX / 10.0;
            d = Common.Common.GetAsixStep(d);

            // Ticks left of the origin are drawn only when the step exceeds both 1 and 1% of the
            // width in pixels.
            if ((d > 1) && (d > 0.01 * w))
            {
                step = d * ScaleX;
                pos = cx - step;
                for (double i = d; i < (cx) / ScaleX; i += d)
                {
                    g.DrawLine(System.Drawing.Pens.Black, (int)pos, cy - 3, (int)pos, cy + 3);
                    g.DrawString(String.Format("{0:F4}", -i), GraphControl.Font, System.Drawing.Brushes.Black, (float)(pos - 5), (float)(cy + 4));
                    pos -= step;
                }
            }

            g.DrawLine(System.Drawing.Pens.Black, cx, 0, cx, h);
            g.DrawLine(System.Drawing.Pens.Black, cx - 2, 5, cx, 0);
            g.DrawLine(System.Drawing.Pens.Black, cx + 2, 5, cx, 0);

            // Below the horizontal axis, screen y grows downward, so these ticks carry negated
            // labels; they appear only when the step exceeds both 1 and 10% of the height in
            // pixels.
            d = (h - cy) / ScaleY / 10.0;
            d = Common.Common.GetAsixStep(d);

            if ((d > 1) && (d > 0.1 * h))
            {
                step = d * ScaleY;
                pos = cy + step;
                for (double i = d; i < (h - cy) / ScaleY; i += d)
                {
                    g.DrawLine(System.Drawing.Pens.Black, cx - 3, (int)pos, cx + 3, (int)pos);
                    g.DrawString(String.Format("{0:F4}", -i), GraphControl.Font, System.Drawing.Brushes.Black, (float)(cx + 4), (float)(pos - 3));
                    pos += step;
                }
            }

            // Ticks above the axis are always attempted, stepping upward (pos decreasing) with
            // positive labels.
            d = cy / ScaleY / 10.0;
            d = Common.Common.GetAsixStep(d);

            step = d * ScaleY;
            pos = cy - step;
            for (double i = d; i < cy / ScaleY; i += d)
            {
                g.DrawLine(System.Drawing.Pens.Black, cx - 3, (int)pos, cx + 3, (int)pos);
                g.DrawString(String.Format("{0:F4}", i), GraphControl.Font, System.Drawing.Brushes.Black, (float)(cx + 4), (float)(pos - 3));
                pos -= step;
            }

            // A single 0 marks the origin, just below and to the right of it.
            g.DrawString(Convert.ToString(0), GraphControl.Font, System.Drawing.Brushes.Black, cx + 2, cy + 2);
        }

        /// <summary>
        /// Converts a data point to pixels: X grows right from cx, and Y is flipped because screen
        /// y grows downward. Example: cx = 20, cy = 285, ScaleX ≈ 341.9 and ScaleY ≈ 239.3 map
        /// (0.5, 0) to about (190.9, 285) and (0, 1) to about (20, 45.7).
        /// </summary>
        public System.Drawing.PointF CalcRealPoint(System.Drawing.PointF p)
        {
            return new System.Drawing.PointF(
                (float)(cx + p.X * ScaleX),
                (float)(cy - p.Y * ScaleY)
                );
        }

        #region IDisposable Members

        /// <summary>
        /// Clears the Graphics created in the constructor with the control's background before
        /// releasing it; GraphControl must still be set whenever GraphField is.
        /// </summary>
        public virtual void Dispose()
        {
            if (GraphField != null)
            {
                GraphField.Clear(GraphControl.BackColor);
                GraphField.Dispose();
            }
        }

        #endregion IDisposable Members
    }
}
