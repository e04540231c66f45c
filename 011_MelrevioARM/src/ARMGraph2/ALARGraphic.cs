/*
 * Plots a rolling history of one calculated measure (element 4 of m_CalcMeasures) as red dots
 * joined by a line, for protects whose index is 24 or 46. OnCalcMeasuresAdd appends each new value
 * and keeps at most the newest 100. The control's Paint event runs OnPaint, which first recomputes
 * the axis bounds in CalcMax and then draws the layers selected by DrawParts. Initialize must run
 * before painting, because CalcMax enumerates the characteristic list that Initialize assigns.
 * Resizing the control reaches ReScale, which re-projects m_CirclePoints into pixel space before
 * the base class rescales.
 */
namespace Melrevio.ARM.ARMGraph2
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Melrevio.ARM.ARMGraph;
    using Melrevio.ARM.Properties;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Protects;

    using CommonResources = Melrevio.Common.Properties.Resources;

    public class ALARGraphic : ProtectGraphic2
    {
        #region Constants

        /// <summary>
        /// Initialize accepts a protect only when its LzgProtect.Index equals this value or
        /// ALARFM_Index. Any other index throws ArgumentException.
        /// </summary>
        private const int ALAR_Index = 24;

        private const int ALARFM_Index = 46;

        /// <summary>
        /// Caps m_GraphPoints as a sliding window. At 0.3 x-units per sample, 100 samples span 0 to
        /// 29.7, which fits inside the default MaxX of 30.5.
        /// </summary>
        private const int MaxPoints = 100;

        #endregion

        #region Fields

        private readonly List<PointF> m_CirclePoints = new List<PointF>();

        private readonly List<double> m_GraphPoints = new List<double>();

        private readonly List<PointF> m_Points = new List<PointF>();

        private readonly List<PointF> m_ScaledCirclePoints = new List<PointF>();

        private readonly Font m_VectValueFont;

        private List<ProtCharacteristicData> m_Characteristic;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The handlers are attached only when a control is given. Dispose detaches them again
        /// through GraphControl.
        /// </summary>
        public ALARGraphic(Control control, Terminal terminal, CzgProtect2 czgprotect)
            : base(control, terminal, czgprotect)
        {
            this.m_VectValueFont = new Font(this.GraphControl.Font.FontFamily, 25);
            this.AxisXLabel = "t";
            this.AxisYLabel = CommonResources.Melrevio_ARM_MeasuresAngle;
            this.ProportionNegX = 0.05;
            this.ProportionNegY = 0.1;
            if (control != null)
            {
                control.Resize += this.OnResize;
                control.Paint += this.OnPaint;
            }
        }

        #endregion

        /// <summary>
        /// The base class adds the new measures first, so element 4 is read only when at least five
        /// values exist. On the 101st sample the oldest value is dropped, which keeps the window at
        /// MaxPoints.
        /// </summary>
        public override void OnCalcMeasuresAdd()
        {
            base.OnCalcMeasuresAdd();
            if (this.m_CalcMeasures.Count > 4)
            {
                this.m_GraphPoints.Add(this.m_CalcMeasures[4]);
                if (this.m_GraphPoints.Count > MaxPoints)
                {
                    this.m_GraphPoints.RemoveAt(0);
                }
            }
        }

        #region Public Methods and Operators

        /// <summary>
        /// Builds nothing and returns an empty list. The characteristic loop in CalcMax therefore
        /// leaves the bounds as the samples alone set them.
        /// </summary>
        public static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            var ret = new List<ProtCharacteristicData>();
            return ret;
        }

        public override void CalculateData()
        {
            this.m_Points.Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
            if (this.GraphControl != null)
            {
                this.GraphControl.Resize -= this.OnResize;

                this.GraphControl.Paint -= this.OnPaint;
            }

            if (this.m_VectValueFont != null)
            {
                this.m_VectValueFont.Dispose();
            }
        }

        /// <summary>
        /// Sample i is placed at x = cx + i·0.3·ScaleX, because the expression i*100*0.3/100
        /// reduces to i·0.3. For example, sample 10 lands 3 x-units right of the origin. The y
        /// value is subtracted from cy because screen y grows downward.
        /// </summary>
        public override void Draw(Graphics g)
        {
            if (this.m_czgProtect != null)
            {
                var points = new List<PointF>();

                for (int i = 0; i < this.m_GraphPoints.Count; i++)
                {
                    float x = (float)(this.cx + (i * 100 * 0.3 / 100 * this.ScaleX));
                    float y = (float)(this.cy - (this.m_GraphPoints[i] * this.ScaleY));
                    points.Add(new PointF(x, y));
                    g.FillEllipse(Brushes.Red, x - 1.5f, y - 1.5f, 3, 3);
                }

                // DrawLines needs at least two points, so a single sample shows only its dot.
                if (points.Count > 1)
                {
                    g.DrawLines(Pens.Red, points.ToArray());
                }
            }
        }

        public override void DrawLabels(Graphics g)
        {
            if (this.CzgProtect != null)
            {
                base.DrawLabels(g);
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            if (this.m_czgProtect != null)
            {
                // The axis ranges below are only the starting values. CalcMax replaces them on
                // every paint.
                if (this.m_czgProtect.LzgProtect.Index == ALAR_Index || this.m_czgProtect.LzgProtect.Index == ALARFM_Index)
                {
                    this.m_Characteristic = GetCharacteristic(this.m_czgProtect);
                    this.MaxX = 30.5;
                    this.MinX = -0.07;

                    this.MaxY = 5;
                    this.MinY = -0.07;
                }
                else
                {
                    throw new ArgumentException("Protect is not differential protect.");
                }
            }
        }

        public override void ReScale()
        {
            this.ReCalcPoints();
            base.ReScale();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The Y maximum starts at 0.000001, so it stays positive when no samples exist. The Y
        /// minimum starts at 0.1 and only moves lower. The X maximum never drops below 30.5.
        /// </summary>
        private void CalcMax()
        {
            double tmpMax = 0.000001;
            double minMax = 0.1;
            double tmpMaxX = 30.5;
            foreach (double t in this.m_GraphPoints)
            {
                if (t > tmpMax)
                {
                    tmpMax = t;
                }

                if (t < minMax)
                {
                    minMax = t;
                }
            }

            //// Is there any measurements?
            if (tmpMax < 0)
            {
                tmpMax = 0;
            }
            
            foreach (var pointF in this.m_Characteristic.SelectMany((t) => t.Points))
            {
                if (pointF.Y > tmpMax)
                {
                    tmpMax = pointF.Y;
                }

                if (pointF.X > tmpMaxX)
                {
                    tmpMaxX = pointF.X;
                }
            }

            //// Any differences in maximums?
            if (tmpMax == this.MaxY && tmpMaxX == this.MaxX)
            {
                return;
            }

            this.AutoScale = false;

            this.MaxX = tmpMaxX;
            if (this.MaxX > -0.1)
            {
                this.MinX = -0.1;
            }

            // The 1.1 factor leaves 10% headroom above the highest sample.
            this.MaxY = 1.1 * tmpMax;
            this.MinY = minMax;

            // The negative-Y share is |MinY| / (MaxY + |MinY|), with a floor of 0.1. For example,
            // MinY = -1 and MaxY = 4 give 0.2. MinY = 0.1 and MaxY = 5.5 give about 0.018, which
            // is raised to 0.1.
            this.ProportionNegY = Math.Max(
                Math.Abs((1.0 * this.MinY) / (1.0 * (this.MaxY + Math.Abs(this.MinY)))), 0.1);

            this.AutoScale = true;
        }

        private static void DrawCharachteristic(Graphics g)
        {
        }

		private void OnPaint(object sender, PaintEventArgs e)
		{
			try
			{
				if ((this.DrawParts & DrawPart.Graph) == DrawPart.Graph)
				{
					// The bounds are updated before anything is drawn, so the axes, labels and
					// samples all use the same scale.
					this.CalcMax();
					if ((this.DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
					{
						e.Graphics.Clear(this.GraphControl.BackColor);
					}

					if ((this.DrawParts & DrawPart.Graph) == DrawPart.Graph)
					{
						DrawCharachteristic(e.Graphics);
					}

					if ((this.DrawParts & DrawPart.Axis) == DrawPart.Axis)
					{
						this.DrawAxis(e.Graphics);
					}

					if ((this.DrawParts & DrawPart.Labels) == DrawPart.Labels)
					{
						this.DrawLabels(e.Graphics);
					}

					if ((this.DrawParts & DrawPart.Graph) == DrawPart.Graph)
					{
						this.Draw(e.Graphics);
					}
				}
			}
			catch (Exception exception)
			{
                // Any exception during drawing is logged here instead of propagating out of the
                // Paint event.
                DebugManager.AppendDebugMessageWithLevel(Resources.ALARGraphic_DrawingErrorForAutomaticEliminationAsynchronousMode, exception);
			}
		}

		private void OnResize(object sender, EventArgs e)
		{
			this.ReScale();
		}

		/// <summary>
		/// Converts each stored circle point from graph units to pixels with the current origin and
		/// scale. The y axis is flipped, as in Draw.
		/// </summary>
		private void ReCalcPoints()
		{
			this.m_ScaledCirclePoints.Clear();
			foreach (var pointF in this.m_CirclePoints)
			{
				this.m_ScaledCirclePoints.Add(
					new PointF((float)(this.cx + (this.ScaleX * pointF.X)), (float)(this.cy - (this.ScaleY * pointF.Y))));
			}
		}
		#endregion
	}
}
