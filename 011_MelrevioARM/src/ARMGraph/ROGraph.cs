/*
 * Graph preset to the same 0..1 range with a small negative margin, bound to its control's Resize
 * and Paint events, which draws a fixed hatched band over the axes. Resize triggers ReScale, and
 * Paint calls Draw only when DrawParts includes the Graph flag. Dispose removes both handlers
 * after releasing the base Graphics.
 */
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.Common;
using static Melrevio.Common.Types;

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Melrevio.ARM.ARMGraph
{
    public class ROGraph : Graph
    {
        #region Props

        private CZGProtect m_czgProtect;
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
                }
            }
        }

        #endregion Props
    
        #region .ctor
        public ROGraph(Control control, CZGProtect czgprotect)
            : base(control)
        {
            czgProtect = czgprotect;
            MaxX = 1;
            MinX = -0.07;
            MaxY = 1;
            MinY = -0.07;
            // Set after the range setters have already rescaled, so cx and cy move to 5% from the
            // lower-left corner only at the next ReScale, which a Resize triggers.
            ProportionNegX = 0.05;
            ProportionNegY = 0.05;
            if (control != null)
            {
                control.Resize += new EventHandler(OnResize);
                control.Paint += new PaintEventHandler(OnPaint);
            }
        }
        #endregion .ctor
        #region Methods

        /// <summary>
        /// Outlines the band x 0.3..0.5, y 0..1 in blue, fills x 0.3..0.5, y 0..0.95 with a
        /// green-on-red hatch, then runs a red line across the full width at y = 0.95.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g)
        {
            DrawAxis(g);
            PointF p1 = CalcRealPoint(new PointF(0.3f, 1));
            PointF p2 = CalcRealPoint(new PointF(0.5f, 0));
            // This is the same pixel row CalcRealPoint gives for y = 0.95, so the red line meets
            // the top of the hatched fill.
            float cy_tmp = (float)(cy - 0.95 * ScaleY);
            g.DrawRectangle(System.Drawing.Pens.Blue, p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);

            p1 = CalcRealPoint(new PointF(0.3f, 0.95f));
            g.FillRectangle(new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, System.Drawing.Color.Green, System.Drawing.Color.Red), p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
            g.DrawLine(
                Pens.Red, 0, cy_tmp, w, cy_tmp
                );
        }

        #endregion Methods

        #region Events

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Exceptions from drawing are logged through DebugManager at Error level instead of
        /// leaving the Paint handler.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph) Draw(e.Graphics);
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(Melrevio.ARM.Properties.Resources.ROGraph_ErrorDrawingGraphicsReactingBody, ex, DebugLevel.Error);
            }
        }

        #endregion Events

        #region IDisposable Members

        public override void Dispose()
        {
            base.Dispose();
            if (GraphControl != null)
            {
                // Removing a freshly created delegate works because delegates compare equal by
                // target and method.
                GraphControl.Resize -= new EventHandler(OnResize);
                GraphControl.Paint -= new PaintEventHandler(OnPaint);
            }
        }

        #endregion IDisposable Members
    }
}
