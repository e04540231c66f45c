/*
 * Draws an inverse-time overcurrent characteristic on current (I) against time (T) axes, and marks
 * the current operating point on it. For protect index 4, the curve T = A/I² is built from the A,
 * Tmin, Tmax and pickup settings and bounded by guide lines. For the other accepted indices, the
 * curve comes from point pairs stored in the settings and is evaluated through approximation
 * coefficients. Initialize must run first: it builds the characteristic and caches the setting
 * values that DrawLabels and Draw use. Each paint recomputes the axis bounds from the
 * characteristic in CalcMax, then draws the filled curve, axes, labels and the red operating
 * point, in that order.
 */
namespace Melrevio.ARM.ARMGraph2
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;

    using Melrevio.ARM.ARMGraph;
    using Melrevio.ARM.Classes;
    using Melrevio.ARM.Properties;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.UUtils;

    public class IntegralGraphicBase : ProtectGraphic2
    {
        #region Constants

        /// <summary>
        /// Initialize accepts only these protect indices: I1_Index, Ip_Index, I1_T_Index, I2Index
        /// and b_Ip_Index. Any other index throws ArgumentException.
        /// </summary>
        private const int I1_Index = 5;

        private const int Ip_Index = 6;

        private const int I1_T_Index = 31;

        /// <summary>
        /// The setting at this index holds the number of points. The points themselves follow from
        /// index 10 as consecutive (X, Y) pairs.
        /// </summary>
        private const int b_I_IO_NpointIndex = 9;

        private const int b_I_IO_PointsIndex = 10;

        private const int b_Ip_Index = 171;

        /// <summary>
        /// For the protect with this index, the next four constants are setting positions for
        /// pickup current, minimum time, maximum time and the coefficient A.
        /// </summary>
        private const int I2Index = 4;

        private const int I2_IpusIndex = 1;

        private const int I2_TminIndex = 3;

        private const int I2_TmaxIndex = 4;

        private const int I2_AIndex = 9;

        private const double DefaultMaxValueForI1AndIp = 3.0;

        #endregion

        #region Fields

        private readonly Font m_VectValueFont;

        private readonly List<PointF> m_Points = new List<PointF>();

        private ApproxCoeff[] m_ApproxCoeffs;

        private List<ProtCharacteristicData> m_Characteristic;

        private double m_U_A;

        private double m_U_Ipusk;

        private double m_U_Tmax;

        private double m_U_Tmin;

        /// <summary>
        /// Used by CalcMax as the X range for protects whose ClientName is "I1" or "Ip", in place
        /// of the characteristic's widest point.
        /// </summary>
        private double lastMaximumProtectValueX;

        #endregion

        #region Constructors and Destructors

        public IntegralGraphicBase(Control control, Terminal terminal, CzgProtect2 czgprotect)
            : base(control, terminal, czgprotect)
        {
            this.m_VectValueFont = new Font(this.GraphControl.Font.FontFamily, 25);
            this.AxisXLabel = "I";
            this.AxisYLabel = "T";
            this.ProportionNegX = 0.05;
            this.ProportionNegY = 0.05;
            if (control != null)
            {
                control.Resize += this.OnResize;
                control.Paint += this.OnPaint;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns the curve first (inserted at position 0), followed by any guide polygons, so
        /// DrawCharachteristic paints the filled curve before the lines. A null protect yields an
        /// empty list.
        /// </summary>
        public static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            var ret = new List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                var temp = new List<PointF>();

                if (czgprotect.LzgProtect.Index == I2Index)
                {
                    double A = czgprotect.Settings[I2_AIndex].Value_Param.OldValue;
                    double Tmin = czgprotect.Settings[I2_TminIndex].Value_Param.OldValue;
                    double Tmax = czgprotect.Settings[I2_TmaxIndex].Value_Param.OldValue;
                    double Ipus = czgprotect.Settings[I2_IpusIndex].Value_Param.OldValue;
                    // sqrt(A/Tmax) is the current at which A/I² equals Tmax. Below that current
                    // the curve would exceed Tmax, so the curve starts no lower than the pickup
                    // Ipus.
                    double xtmp = Math.Sqrt(A / Tmax);
                    if (xtmp < Ipus)
                    {
                        xtmp = Ipus;
                    }

                    double xtmp2 = Math.Sqrt(A / Tmin);
                    // The curve is stepped in 100 equal increments up to sqrt(A/Tmin), where the
                    // time falls to Tmin. For example, A = 40, Tmax = 10, Tmin = 0.1 and Ipus = 1
                    // give a start of 2, an end of 20 and a step of 0.18, from (2, 10) toward (20,
                    // 0.1). If the end is not above the start, no curve points are added.
                    for (double Im = xtmp; Im < xtmp2; Im += (xtmp2 - xtmp) / 100)
                    {
                        temp.Add(new PointF((float)Im, (float)(A / (Im * Im))));
                    }

                    // Two points are prepended so the curve begins with a vertical edge at Ipus,
                    // starting 100 units above Tmax. With the numbers above, the added points are
                    // (1, 110) and (1, 10). If instead Ipus = 3, the second point is (3, 40/9 ≈
                    // 4.44), where the curve itself begins.
                    if (xtmp > Ipus)
                    {
                        temp.Insert(0, new PointF((float)Ipus, (float)(Tmax + 100)));

                        temp.Insert(1, new PointF((float)Ipus, (float)Tmax));
                    }
                    else
                    {
                        temp.Insert(0, new PointF((float)Ipus, (float)(Tmax + 100)));

                        temp.Insert(1, new PointF((float)Ipus, (float)(A / (Ipus * Ipus))));
                    }

                    // The guide polygons are a vertical line at Ipus, plus horizontal lines at
                    // Tmin and at Tmax that run 0.1 past the curve's end.
                    ret.Add(
                        new ProtCharacteristicData(
                            new[] { new PointF((float)Ipus, 0), new PointF((float)Ipus, (float)(Tmax + 100)) }, 
                            LineType.PolyGon));
                    ret.Add(
                        new ProtCharacteristicData(
                            new[] { new PointF(0, (float)Tmin), new PointF((float)(xtmp2 + 0.1), (float)Tmin) }, 
                            LineType.PolyGon));
                    ret.Add(
                        new ProtCharacteristicData(
                            new[] { new PointF(0, (float)Tmax), new PointF((float)(xtmp2 + 0.1), (float)Tmax) }, 
                            LineType.PolyGon));
                    // Both points of this entry are (0, Tmax+100). It adds that height to the
                    // points CalcMax scans.
                    ret.Add(
                        new ProtCharacteristicData(
                            new[] { new PointF(0, (float)Tmax + 100), new PointF(0, (float)Tmax + 100) }, 
                            LineType.PolyGon));
                }
                else
                {
                    // Reads n from setting 9, then point j from settings 10+2j and 11+2j. For
                    // example, n = 3 uses settings 10 through 15.
                    for (int n = Convert.ToInt32(czgprotect.Settings[b_I_IO_NpointIndex].Value), j = 0; j < n; j++)
                    {
                        temp.Add(
                            new PointF(
                                (float)czgprotect.Settings[b_I_IO_PointsIndex + (j * 2)].Value, 
                                (float)czgprotect.Settings[b_I_IO_PointsIndex + (j * 2) + 1].Value));
                    }
                }

                ret.Insert(0, new ProtCharacteristicData(temp.ToArray(), LineType.PolyLine));
            }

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
        /// Draws nothing until analogue data and calculated measures are both present.
        /// </summary>
        public override void Draw(Graphics g)
        {
            if (this.m_czgProtect != null && this.m_AnalogueData.Count > 0 && this.m_CalcMeasures.Count > 0)
            {
                float y;
                // The first analogue value divided by the first vector's nominal gives the current
                // as a multiple of nominal.
                float x = this.m_AnalogueData[0].Value / this.m_CurrentProtectDesc.ProtectVectors[0].VectorNominal;

                float x1 = (float)(this.cx + (x * this.ScaleX));
                if (this.m_czgProtect.LzgProtect.Index == I2Index)
                {
                    // The first calculated measure is treated as a percentage of the
                    // characteristic time at x. For example, a measure of 50, A = 40 and x = 2
                    // give 0.5 × 40/4 = 5 time units.
                    y = this.cy - (float)((this.m_CalcMeasures[0] / 100) * this.m_U_A / (x * x) * this.ScaleY);
                }
                else
                {
                    // For point-table protects, the characteristic time at x comes from the
                    // approximation coefficients built in Initialize.
                    y = this.cy
                        - (float)((this.m_CalcMeasures[0] / 100) * Utils.ApproxPoint(this.m_ApproxCoeffs, x) * this.ScaleY);
                }

                g.FillEllipse(Brushes.Red, x1 - 2.5f, y - 2.5f, 5, 5);
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            if (this.m_czgProtect != null)
            {
                if (this.m_czgProtect.LzgProtect.Index == I1_Index || this.m_czgProtect.LzgProtect.Index == Ip_Index
                    || this.m_czgProtect.LzgProtect.Index == I1_T_Index || this.m_czgProtect.LzgProtect.Index == I2Index
                    || this.m_czgProtect.LzgProtect.Index == b_Ip_Index)
                {
                    // The characteristic is built from each setting's Value_Param.OldValue. The
                    // fields cached below read each setting's Value, and the labels and the
                    // operating point use those cached fields.
                    this.m_Characteristic = GetCharacteristic(this.m_czgProtect);
                    if (this.m_czgProtect.LzgProtect.Index == I2Index)
                    {
                        // Each read is guarded by the settings count. A missing setting leaves its
                        // field at its previous value, which is 0 on first use.
                        if (this.m_czgProtect.Settings.Count > I2_AIndex)
                        {
                            this.m_U_A = this.m_czgProtect.Settings[I2_AIndex].Value;
                        }

                        if (this.m_czgProtect.Settings.Count > I2_IpusIndex)
                        {
                            this.m_U_Ipusk = this.m_czgProtect.Settings[I2_IpusIndex].Value;
                        }

                        if (this.m_czgProtect.Settings.Count > I2_TminIndex)
                        {
                            this.m_U_Tmin = this.m_czgProtect.Settings[I2_TminIndex].Value;
                        }

                        if (this.m_czgProtect.Settings.Count > I2_TmaxIndex)
                        {
                            this.m_U_Tmax = this.m_czgProtect.Settings[I2_TmaxIndex].Value;
                        }
                    }
                    else
                    {
                        this.m_ApproxCoeffs = CommFunc.CalcApproxCoeffs2(this.m_czgProtect);
                    }

                    // Takes the Maximum of the second-to-last setting when more than two settings
                    // exist. Otherwise it falls back to 3.0.
                    this.lastMaximumProtectValueX = this.m_czgProtect.Settings.Count > 2 ? this.m_czgProtect.Settings[this.m_czgProtect.Settings.Count - 2].Maximum : DefaultMaxValueForI1AndIp;

                    this.MaxX = 5;
                    this.MinX = -0.07;

                    this.MaxY = 5;
                    this.MinY = -0.07;
                }
                else
                {
                    throw new ArgumentException("Protect is not integral protect.");
                }
            }
        }

        /// <summary>
        /// For the I2 protect, each label reads "name(value)" with four decimals. The pickup label
        /// sits just right of Ipus on the axis line. The Tmax label is offset one text height below
        /// its line, and the Tmin label one text height above its line.
        /// </summary>
        public override void DrawLabels(Graphics g)
        {
            if (this.CzgProtect != null)
            {
                base.DrawLabels(g);
                if (this.CzgProtect.LzgProtect.Index == I2Index)
                {
                    var text =
                        string.Format(
                            "{0}({1:F4})", 
                            ((CzgProtect2)this.CzgProtect).Settings[I2_IpusIndex].Name, 
                            this.m_U_Ipusk);
                    g.DrawString(
                        text, 
                        this.GraphControl.Font, 
                        Brushes.Blue, 
                        (float)this.cx + 5 + (float)(this.m_U_Ipusk * this.ScaleX), 
                        this.cy + 1);

                    text = string.Format(
                        "{0}({1:F4})", ((CzgProtect2)this.CzgProtect).Settings[I2_TmaxIndex].Name, this.m_U_Tmax);
                    SizeF size1 = g.MeasureString(text, this.GraphControl.Font);
                    g.DrawString(
                        text, 
                        this.GraphControl.Font, 
                        Brushes.Blue, 
                        this.cx + 2, 
                        (float)(this.cy - (this.m_U_Tmax * this.ScaleY) + size1.Height + 1));

                    text = string.Format(
                        "{0}({1:F4})", ((CzgProtect2)this.CzgProtect).Settings[I2_TminIndex].Name, this.m_U_Tmin);
                    size1 = g.MeasureString(text, this.GraphControl.Font);
                    g.DrawString(
                        text, 
                        this.GraphControl.Font, 
                        Brushes.Blue, 
                        this.cx + 2, 
                        (float)(this.cy - (this.m_U_Tmin * this.ScaleY) - size1.Height - 1));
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
        /// Bounds are taken from the highest and rightmost characteristic points, each starting at
        /// 0.000001. The X bound is then replaced for I1 and Ip protects.
        /// </summary>
        private void CalcMax()
        {
            double tmpMax = 0.000001;
            double tmpMaxX = 0.000001;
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

            tmpMaxX = (this.m_czgProtect.LzgProtect.ClientName == "I1") || (this.m_czgProtect.LzgProtect.ClientName == "Ip") ? this.lastMaximumProtectValueX : tmpMaxX;

            //// Any differences in maximums?
            if (tmpMax != this.MaxY || tmpMaxX != this.MaxX)
            {
                this.AutoScale = false;

                this.MaxX = tmpMaxX;
                if (this.MaxX > -0.1)
                {
                    this.MinX = -0.1;
                }

                this.MaxY = tmpMax;
                if (this.MaxY > -0.1)
                {
                    this.MinY = -0.1;
                }

                this.AutoScale = true;
            }
        }

        /// <summary>
        /// Projects every characteristic point to pixels with the y axis flipped, then outlines
        /// polygons or fills polylines.
        /// </summary>
        private void DrawCharachteristic(Graphics g)
        {
            foreach (ProtCharacteristicData data1 in this.m_Characteristic)
            {
                var temp = new PointF[data1.Points.Length];
                for (int i = 0; i < data1.Points.Length; i++)
                {
                    temp[i] = new PointF(
                        (float)(this.cx + (this.ScaleX * data1.Points[i].X)), 
                        (float)(this.cy - (this.ScaleY * data1.Points[i].Y)));
                }

                switch (data1.Type)
                {
                    case LineType.PolyGon:
                        g.DrawPolygon(Pens.Blue, temp);
                        break;
                    case LineType.PolyLine:
                        if (temp.Length != 0)
                        {
                            var points = new List<PointF>();
                            points.AddRange(temp);
                            // The fill is closed with a point at the last curve X and the first
                            // point's Y. For the I2 curve, that first point is (Ipus, Tmax+100),
                            // so the shaded region is the area above the curve. The fill is drawn
                            // before the blue line so the line stays visible.
                            points.Add(new PointF(temp[temp.Length - 1].X, temp[0].Y));
                            g.FillPolygon(Brushes.Thistle, points.ToArray(), FillMode.Winding);
                            g.DrawLines(Pens.Blue, temp);
                        }

                        break;
                }
            }
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                if ((this.DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    // CalcMax runs before anything is drawn, so every layer uses the updated
                    // scale. Later layers paint over earlier ones.
                    this.CalcMax();
                    if ((this.DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                    {
                        e.Graphics.Clear(this.GraphControl.BackColor);
                    }

                    if ((this.DrawParts & DrawPart.Graph) == DrawPart.Graph)
                    {
                        this.DrawCharachteristic(e.Graphics);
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
                // Any drawing exception is logged instead of escaping the Paint event.
                DebugManager.AppendDebugMessageWithLevel(Resources.IntegralProtectGraph_ErrorDrawingProtectionAgainstSymmetricAndAsymmetricOverloads, exception);
            }
        }

        /// <summary>
        /// ReScale runs ReCalcPoints first and then the base rescaling.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            this.ReScale();
        }

        private void ReCalcPoints()
        {
        }

        #endregion
    }
}
