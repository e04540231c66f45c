/*
 * Holds per-vector and per-locus drawing data, and renders phasor diagrams in two ways:
 * VectorGraphMy is a Panel that paints itself, while VectorGraph draws onto an existing control
 * through the Graph base. On each paint, both first size the scale from the largest vector
 * amplitude (CalcMax) and compute BaseAngle from the difference of U1 and U2 (CalcBaseAngle).
 * Every vector is then drawn from the centre at Angle − BaseAngle plus AxisAngle converted to
 * radians, with axis labels showing the rotated compass angles. LocusData separately builds
 * characteristic point lists from a CZGProtect through ZGraphFactory.
 */
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Melrevio.ARM.ARMGraph
{
    /// <summary>
    /// One vector to draw. Angle is used in radians and Amplitude as a length in data units;
    /// BaseAngle is subtracted from Angle at draw time. Pen and Brush start as the shared black
    /// stock objects.
    /// </summary>
    public class VectorData
    {
        public string Name = string.Empty;
        public Pen Pen = Pens.Black;
        public Brush Brush = Brushes.Black;
        public double Ch_amp, Ch_amp_abs, Amplitude, Angle;
        public double K;
        public int Offset;
        public int VectorPosition;
        public int VectorID;
        /// <summary>
        /// Multiplied by Ch_amp_abs, gives the components CalcBaseAngle uses when this vector is U1
        /// or U2.
        /// </summary>
        public ADC_XY adc_xy;
        
        public VectorGraph Graph;
        /// <summary>
        /// VectorGraph draws Current vectors with the current scale; every other type, None
        /// included, uses the voltage scale.
        /// </summary>
        public SensorInputType SensorInputType = SensorInputType.None;

        /// <summary>
        /// Lets the object show as its Name wherever it is converted to text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    public class LocusVectorData : VectorData
    {
        public CZGVector czgVector;
    }

    public class ProtCharacteristicData
    {
        public PointF[] Points;
        public LineType Type;

        /// <summary>
        /// Leaves Points null and Type at its default.
        /// </summary>
        public ProtCharacteristicData()
        {
        }

        public ProtCharacteristicData(PointF[] points, LineType type)
        {
            Points = points;
            Type = type;
        }
    }

    public class LocusData
    {
        /// <summary>
        /// Both lists are filled by separate ZGraphFactory calls whenever czgProtect changes to a
        /// non-null value.
        /// </summary>
        public List<ProtCharacteristicData> Characteristic = new List<ProtCharacteristicData>();
        public List<ProtCharacteristicData> DrawCharacteristic = new List<ProtCharacteristicData>();
        public Brush Brush = Brushes.Black;
        public LocusType Type;
        public Pen Pen = Pens.Black;
        public LocusVectorData VectorI, VectorU;
        public VectEndType EndType;
        public double Q, P;
        public double Angle;
        public bool IsZVect;
        public bool Visible = true;
        public double ZValue;

        public string ZLabel = string.Empty;
        /// <summary>
        /// Largest absolute X or Y coordinate among the Characteristic points.
        /// </summary>
        public double MaxChar;
        private Color m_Color = Color.Black;
        public Color Color
        {
            get { return m_Color; }
            // Replaces Pen and Brush with new ones in the new colour. The old ones are disposed
            // unless they are the shared stock black objects, which must not be disposed, so any
            // other Pen or Brush assigned here is treated as owned. Setting the same colour again
            // does nothing.
            set
            {
                if (m_Color != value)
                {
                    m_Color = value;
                    if (Pen != Pens.Black) Pen?.Dispose();
                    Pen = new Pen(m_Color);
                    if (Brush != Brushes.Black) Brush?.Dispose();
                    Brush = new SolidBrush(m_Color);
                }
            }
        }

        private CZGProtect m_czgProtect;
        public CZGProtect czgProtect
        {
            get { return m_czgProtect; }
            set
            {
                if (m_czgProtect != value)
                {
                    m_czgProtect = value;
                    // Assigning null keeps the previous lists and MaxChar.
                    if (m_czgProtect != null)
                    {
                        Characteristic = ZGraphFactory.GetZCharacteristic(m_czgProtect);
                        MaxChar = 0.0;
                        if (Characteristic != null)
                        {
                            // Example: points (2, −3) and (1, 0.5) give MaxChar = 3.
                            for (int i = 0; i < Characteristic.Count; i++)
                            {
                                for (int j = 0; j < Characteristic[i].Points.Length; j++)
                                {
                                    if (Math.Abs(Characteristic[i].Points[j].X) > MaxChar) MaxChar = Math.Abs(Characteristic[i].Points[j].X);
                                    if (Math.Abs(Characteristic[i].Points[j].Y) > MaxChar) MaxChar = Math.Abs(Characteristic[i].Points[j].Y);
                                }
                            }
                        }

                        DrawCharacteristic = ZGraphFactory.GetZCharacteristic(m_czgProtect);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Self-painting Panel version of the vector diagram, with one shared scale for all vectors and
    /// the origin at the panel centre.
    /// </summary>
    public class VectorGraphMy : System.Windows.Forms.Panel
    {
        #region Members

        /// <summary>
        /// Not reciprocal: 1.2 × 0.85 = 1.02, so IncScale followed by DecScale leaves the scale 2%
        /// larger.
        /// </summary>
        private const double CoefIncScale = 1.2;
        private const double CoefDecScale = 0.85;
        private int cx = 0;
        private int cy = 0;

        

        private bool m_AutoScale = true;
        private double m_AxisAngle = 90;
        private double m_Max = 0.00001;

        private double ScaleX = 1,
                         ScaleY = 1;

        public List<VectorData> Vectors = new List<VectorData>();

        public VectorData U1, U2;
        public double BaseAngle;
        public int ID = -1;

        #endregion Members

        #region Props

        public double AxisAngle
        {
            get { return m_AxisAngle; }
            set
            {
                if (m_AxisAngle != value)
                {
                    m_AxisAngle = value;
                    Invalidate();
                }
            }
        }

        public double Max
        {
            get { return m_Max; }
            set
            {
                m_Max = value;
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
                    if (m_AutoScale) Max = m_Max;
                }
            }
        }

        #endregion Props

        #region .ctors

        /// <summary>
        /// Centres on the size at construction; OnResize recentres on every size change.
        /// </summary>
        public VectorGraphMy()
        {
            cx = Width / 2;
            cy = Height / 2;
        }

        #endregion .ctors

        #region Methods

        /// <summary>
        /// Fits |Max| into half the width and half the height, so a vector of length Max just
        /// reaches the edge: Width 300 and Max 150 give ScaleX = 1. A zero Max keeps the previous
        /// scales.
        /// </summary>
        private void ReScale()
        {
            if (m_Max != 0)
            {
                ScaleX = Width / (2 * Math.Abs(m_Max));
                ScaleY = Height / (2 * Math.Abs(m_Max));
            }           
        }

        /// <summary>
        /// Ignores a vector already in the list; VectorData does not override Equals, so this
        /// compares references.
        /// </summary>
        public void AddVector(VectorData vector)
        {
            if (!Vectors.Contains(vector)) Vectors.Add(vector);
        }

        public void IncScale()
        {
            ScaleX = CoefIncScale * ScaleX;
            ScaleY = CoefIncScale * ScaleY;
        }

        public void DecScale()
        {
            ScaleX = CoefDecScale * ScaleX;
            ScaleY = CoefDecScale * ScaleY;
        }
        
        /// <summary>
        /// Builds U1 and U2 from adc_xy scaled by Ch_amp_abs, treating a missing one as zero, and
        /// passes the X and Y of U1 − U2 to Common.Common.GetAngle. The result is subtracted from
        /// every vector's angle when drawing.
        /// </summary>
        private void CalcBaseAngle()
        {
            double x1, y1, x2, y2;
            x1 = 0;
            y1 = 0;
            x2 = 0;
            y2 = 0;

            if (U1 != null)
            {
                x1 = U1.adc_xy.X * U1.Ch_amp_abs;
                y1 = U1.adc_xy.Y * U1.Ch_amp_abs;
            }
            if (U2 != null)
            {
                x2 = U2.adc_xy.X * U2.Ch_amp_abs;
                y2 = U2.adc_xy.Y * U2.Ch_amp_abs;
            }

            BaseAngle = Common.Common.GetAngle(x1 - x2, y1 - y2);
        }

        /// <summary>
        /// Takes the largest positive Amplitude, with a floor of 0.000001; negative amplitudes
        /// never raise it. Example: amplitudes 3, 7.5 and −10 give Max = 7.5. Assigning Max
        /// rescales when AutoScale is on.
        /// </summary>
        private void CalcMax()
        {
            double minScale = 0.000001;
            for (int i = 0; i < Vectors.Count; i++)
            {
                if (Vectors[i].Amplitude >= minScale) minScale = Vectors[i].Amplitude;
            }

            if (minScale != Max) Max = minScale;
        }

        #endregion Methods

        #region Events

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);

            // Recentring here keeps cx and cy equal to Width/2 and Height/2, which the
            // vector-number placement in OnPaint uses directly.
            cx = Width / 2;
            cy = Height / 2;

            ReScale();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Scale and base angle are refreshed from the current vectors before anything is
            // drawn, so each paint reflects the latest data.
            CalcMax();
            CalcBaseAngle();

            e.Graphics.Clear(BackColor);

            base.OnPaint(e);

            e.Graphics.DrawLine(Pens.Black, 0, cy, Width, cy);
            e.Graphics.DrawLine(Pens.Black, Width - 5, cy - 2, Width, cy);
            e.Graphics.DrawLine(Pens.Black, Width - 5, cy + 2, Width, cy);

            e.Graphics.DrawLine(Pens.Black, cx, 0, cx, Height);
            e.Graphics.DrawLine(Pens.Black, cx - 2, 5, cx, 0);
            e.Graphics.DrawLine(Pens.Black, cx + 2, 5, cx, 0);

            //рисуем угловой масштаб (оцифровка)
            int axisAngle = (int)((90 - AxisAngle) % 360);
            // C# % keeps the sign of the dividend, so a negative result is wrapped into 0..359.
            // Example: AxisAngle 120 gives 90 − 120 = −30, shown as 330; with AxisAngle 90, the
            // four labels read 0 at the top, 90 left, 180 at the bottom and 270 right.
            if (axisAngle < 0) axisAngle = 360 + axisAngle;
            string mystr = axisAngle.ToString();
            SizeF size = e.Graphics.MeasureString(mystr, Font);
            e.Graphics.DrawString(mystr, Font, Brushes.Black, cx - size.Width - 5, 5);
            //deg символ
            e.Graphics.DrawEllipse(Pens.Black, cx - size.Width + 1, 2, 3, 3);

            axisAngle = (int)((180 - AxisAngle) % 360);
            if (axisAngle < 0) axisAngle = 360 + axisAngle;
            mystr = axisAngle.ToString();
            size = e.Graphics.MeasureString(mystr, Font);
            e.Graphics.DrawString(mystr, Font, Brushes.Black, 1, cy + 5);
            //deg символ
            e.Graphics.DrawEllipse(Pens.Black, 1 + size.Width, cy + 2, 3, 3);

            axisAngle = (int)((270 - AxisAngle) % 360);
            if (axisAngle < 0) axisAngle = 360 + axisAngle;
            mystr = axisAngle.ToString();
            size = e.Graphics.MeasureString(mystr, Font);
            e.Graphics.DrawString(mystr, Font, Brushes.Black, cx - size.Width - 5, (Height - 1) - size.Height);
            //deg символ
            e.Graphics.DrawEllipse(Pens.Black, cx - 5, Height - size.Height - 4, 3, 3);

            axisAngle = (int)((360 - AxisAngle) % 360);
            if (axisAngle < 0) axisAngle = 360 + axisAngle;
            mystr = axisAngle.ToString();
            size = e.Graphics.MeasureString(mystr, Font);
            e.Graphics.DrawString(mystr, Font, Brushes.Black, Width - size.Width - 5, cy + 5);
            //deg символ
            e.Graphics.DrawEllipse(Pens.Black, Width - 5, cy + 2, 3, 3);

            mystr = "#" + ID;
            e.Graphics.DrawString(mystr, Font, Brushes.Black, 1, 1);

            //выводим поясняющую надпись для графика
            mystr = String.Format("{0:F3}", Max);
            size = e.Graphics.MeasureString(mystr, Font);
            // Right-aligns the Max value so that it ends where a vector of length Max would end on
            // the positive X axis, just above that axis.
            e.Graphics.DrawString(mystr, Font, Brushes.Black, (float)(cx + Max * ScaleX) - 1 - size.Width, cy - 1 - size.Height);


            Pen myPen = Pens.Black;
            for (int i = 0; i < Vectors.Count; i++)
            {
                myPen = Vectors[i].Pen;

                // x1, y1 is the tip. x2 and y2 are not coordinates but the angles of the two
                // arrowhead sides: the negated display angle, offset by a fixed amount each way.
                // Together with the subtractions below, they point back along the shaft in screen
                // coordinates, where y grows downward.
                double x1 = cx + (double)ScaleX * Vectors[i].Amplitude * Math.Cos(Vectors[i].Angle - BaseAngle + (AxisAngle / 180) * Math.PI),
                   y1 = cy - (double)ScaleY * Vectors[i].Amplitude * Math.Sin(Vectors[i].Angle - BaseAngle + (AxisAngle / 180) * Math.PI),
                   x2 = -0.17453292519943295 - Vectors[i].Angle + BaseAngle - (AxisAngle / 180) * Math.PI,
                   y2 = 0.17453292519943295 - Vectors[i].Angle + BaseAngle - (AxisAngle / 180) * Math.PI;

                e.Graphics.DrawLine(myPen, cx, cy, (float)x1, (float)y1);

                //not thin vectors
                if (ScaleX * Vectors[i].Amplitude > (Width / 12.0))
                {
                    // The filled head is drawn only when the vector is longer than Width/12
                    // pixels, which is 25 px on a 300 px panel. Its sides are Max × ScaleX / 10
                    // long, which under AutoScale is Width/20, or 15 px on that panel.
                    PointF[] points = {
										  new PointF((float)(x1 - Max * 2 * ScaleX / 20 * Math.Cos(x2)), (float)(y1 - Max*2 *  ScaleY / 20 * Math.Sin(x2))),
										  new PointF((float)(x1 - Max * 2 * ScaleX / 20 * Math.Cos(y2)), (float)(y1 - Max*2 *  ScaleY / 20 * Math.Sin(y2))),
										  new PointF((float)x1, (float)y1)
									  };

                    e.Graphics.FillPolygon(Vectors[i].Brush, points);
                }
                //draw vector's number
                PointF point0 = new PointF((float)(Width / 2.0 + (ScaleX * Vectors[i].Amplitude + size.Height * 0.75) * Math.Cos(Vectors[i].Angle - BaseAngle + AxisAngle / 180 * Math.PI)),
                    (float)(Height / 2.0 - (ScaleY * Vectors[i].Amplitude + size.Height * 0.75) * Math.Sin(Vectors[i].Angle - BaseAngle + AxisAngle / 180 * Math.PI)));
                RectangleF rect = new RectangleF((float)(point0.X - size.Width * 0.5), (float)(point0.Y - size.Height * 0.5), point0.X + size.Width * 4, point0.Y + size.Height * 1.5f);

                // Draws the 1-based index just beyond the tip, pushed out by 0.75 of the text
                // height last measured for the Max label.
                e.Graphics.DrawString((i + 1).ToString(), Font, Vectors[i].Brush, rect);
            }
        }

        #endregion Events
    }

    /// <summary>
    /// Vector diagram drawn on an existing control through Graph. Voltage vectors share
    /// ScaleX/ScaleY derived from the Graph range, while current vectors use ScaleIX/ScaleIY, so
    /// each kind fills the diagram independently.
    /// </summary>
    public class VectorGraph : Graph
    {
        #region Members

        public List<VectorData> Vectors = new List<VectorData>();

        public VectorData U1, U2;
        public double BaseAngle;
        public int ID = -1;

        #endregion Members

        #region .ctor

        /// <summary>
        /// Centres the origin and hooks Resize and Paint; the base ProportionNeg values of 0.5 make
        /// later ReScale calls keep the centre. The bold copy of the control's font is used for
        /// vector names, while the labels use the control's own font.
        /// </summary>
        public VectorGraph(Control c)
            : base(c)
        {
            if (c != null)
            {
                cx = c.Width / 2;
                cy = c.Height / 2;
                c.Resize += new EventHandler(OnResize);
                c.Paint += new PaintEventHandler(OnPaint);
            }
            if (GraphControl == null) return;
            Font = new System.Drawing.Font(GraphControl.Font.FontFamily, GraphControl.Font.Size, FontStyle.Bold);
        }

        #endregion .ctor

        #region Methods

        public void AddVector(VectorData vector)
        {
            if (!Vectors.Contains(vector)) Vectors.Add(vector);
        }

        private void CalcBaseAngle()
        {
            double x1, y1, x2, y2;
            x1 = 0;
            y1 = 0;
            x2 = 0;
            y2 = 0;

            if (U1 != null)
            {
                x1 = U1.adc_xy.X * U1.Ch_amp_abs;
                y1 = U1.adc_xy.Y * U1.Ch_amp_abs;
            }
            if (U2 != null)
            {
                x2 = U2.adc_xy.X * U2.Ch_amp_abs;
                y2 = U2.adc_xy.Y * U2.Ch_amp_abs;
            }

            BaseAngle = Common.Common.GetAngle(x1 - x2, y1 - y2);
        }

        private void CalcMax()
        {
            double minScaleU = 0.000001;
            double minScaleI = 0.000001;

            for (int i = 0; i < Vectors.Count; i++)
            {
                double amp = Math.Abs(Vectors[i].Amplitude);
                if ((Vectors[i].SensorInputType == SensorInputType.Voltage) && (amp >= minScaleU))
                    minScaleU = amp;
                else if ((Vectors[i].SensorInputType == SensorInputType.Current) && (amp >= minScaleI))
                    minScaleI = amp;
            }

            if (minScaleU != MaxX)
            {
                MaxX = minScaleU;
                MinX = -minScaleU;
                MaxY = minScaleU;
                MinY = -minScaleU;
            }

            // With AutoScale on, the current scales are recomputed on every paint, so IncScale or
            // DecScale changes to them last only until the next paint.
            if (AutoScale)
            {
                ScaleIX = w * 0.5 / (minScaleI * 1.1);
                ScaleIY = h * 0.5 / (minScaleI * 1.1);
            }
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// ReScale refreshes w and h and recentres the origin from the 0.5 proportions.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        #endregion Events

        /// <summary>
        /// Plain axis cross without ticks, drawn with w, h, cx and cy from the last ReScale or from
        /// the constructor.
        /// </summary>
        public override void DrawAxis(System.Drawing.Graphics g)
        {
            g.DrawLine(System.Drawing.Pens.Black, 0, cy, w, cy);
            g.DrawLine(System.Drawing.Pens.Black, w - 5, cy - 2, w, cy);
            g.DrawLine(System.Drawing.Pens.Black, w - 5, cy + 2, w, cy);

            g.DrawLine(System.Drawing.Pens.Black, cx, 0, cx, h);
            g.DrawLine(System.Drawing.Pens.Black, cx - 2, 5, cx, 0);
            g.DrawLine(System.Drawing.Pens.Black, cx + 2, 5, cx, 0);
        }

        /// <summary>
        /// Same angle labelling as VectorGraphMy: each position shows (k − AxisAngle) wrapped into
        /// 0..359 for k = 90, 180, 270 and 360, plus the diagram ID at the top left.
        /// </summary>
        public override void DrawLabels(System.Drawing.Graphics g)
        {
            //рисуем угловой масштаб (оцифровка)
            int axisAngle = (int)((90 - AxisAngle) % 360);
            if (axisAngle < 0) axisAngle = 360 + axisAngle;
            string mystr = axisAngle.ToString();
            SizeF size = g.MeasureString(mystr, GraphControl.Font);
            g.DrawString(mystr, GraphControl.Font, Brushes.Black, cx - size.Width - 5, 5);
            //deg символ
            g.DrawEllipse(Pens.Black, cx - size.Width + 1, 2, 3, 3);

            axisAngle = (int)((180 - AxisAngle) % 360);
            if (axisAngle < 0) axisAngle = 360 + axisAngle;
            mystr = axisAngle.ToString();
            size = g.MeasureString(mystr, GraphControl.Font);
            g.DrawString(mystr, GraphControl.Font, Brushes.Black, 1, cy + 5);
            //deg символ
            g.DrawEllipse(Pens.Black, 1 + size.Width, cy + 2, 3, 3);

            axisAngle = (int)((270 - AxisAngle) % 360);
            if (axisAngle < 0) axisAngle = 360 + axisAngle;
            mystr = axisAngle.ToString();
            size = g.MeasureString(mystr, GraphControl.Font);
            g.DrawString(mystr, GraphControl.Font, Brushes.Black, cx - size.Width - 5, (h - 1) - size.Height);
            //deg символ
            g.DrawEllipse(Pens.Black, cx - 5, h - size.Height - 4, 3, 3);

            axisAngle = (int)((360 - AxisAngle) % 360);
            if (axisAngle < 0) axisAngle = 360 + axisAngle;
            mystr = axisAngle.ToString();
            size = g.MeasureString(mystr, GraphControl.Font);
            g.DrawString(mystr, GraphControl.Font, Brushes.Black, w - size.Width - 5, cy + 5);
            //deg символ
            g.DrawEllipse(Pens.Black, w - 6, cy + 3, 3, 3);

            mystr = "#" + ID;
            g.DrawString(mystr, GraphControl.Font, Brushes.Black, 1, 1);
        }

        public override void Draw(System.Drawing.Graphics g)
        {
            // Arrowhead sides lie 0.14 rad either side of the shaft and are 15 px long regardless
            // of scale.
            double headangle = Math.PI / 2 - 0.14;

            for (int i = 0; i < Vectors.Count; i++)
            {
                double ampl = Vectors[i].Amplitude;
                // Amplitudes exactly equal to this constant are drawn with zero length.
                if (ampl == 3.4028234663852886E+38) ampl = 0;

                Pen myPen = Vectors[i].Pen;
                // Stock pens cannot be modified, so the shared black pen is replaced by a new
                // black pen, stored back on the vector, before its width is set to 2.
                if (myPen == Pens.Black) myPen = Vectors[i].Pen = new Pen(Color.Black);
                myPen.Width = 2;

                double dx,
                    dy,
                    ang2;
                // Display angle in radians: the vector angle minus BaseAngle, plus AxisAngle
                // converted from degrees.
                ang2 = Vectors[i].Angle - BaseAngle + AxisAngle * Math.PI / 180;

                double Scale = (Vectors[i].SensorInputType == SensorInputType.Current) ? ScaleIX : ScaleX;
                double ScaleV = (Vectors[i].SensorInputType == SensorInputType.Current) ? ScaleIY : ScaleY;
                double x1 = cx + Scale * ampl * Math.Cos(ang2),
                   y1 = cy - ScaleV * ampl * Math.Sin(ang2);

                g.DrawLine(myPen, cx, cy, (float)x1, (float)y1);

                double headang1 = headangle - ang2;
                double x3 = (Math.Sin(headang1)) * 15;
                double y3 = (Math.Cos(headang1)) * 15;

                // The head is skipped when its first base point lies within 15 px of the origin on
                // both axes, which happens for vectors too short to carry it.
                if (Math.Abs(cx - (x1 - x3)) > 15 || Math.Abs(cy - (y1 + y3)) > 15)
                {
                    PointF[] headpoints = new PointF[2];
                    headpoints[0] = new PointF((float)(x1 - x3), (float)(y1 + y3));

                    headang1 = ang2 - 0.14;

                    x3 = (Math.Cos(headang1)) * 15;
                    y3 = (Math.Sin(headang1)) * 15;

                    headpoints[1] = new PointF((float)(x1 - x3), (float)(y1 + y3));

                    g.DrawLine(myPen, (float)x1, (float)y1, headpoints[0].X, headpoints[0].Y);
                    g.DrawLine(myPen, (float)x1, (float)y1, headpoints[1].X, headpoints[1].Y);
                }

                //рисуем имя вектора.
                //позиционируем имя вектора чуть за его векторным концом.
                string mystr = String.Format("{0}", Vectors[i].Name);
                SizeF size = g.MeasureString(mystr, Font);

                // The name is centred half a text height beyond the tip; w / 2 and h / 2 match cx
                // and cy while the proportions stay at 0.5.
                PointF point0 = new PointF((float)(w / 2.0 + (Scale * ampl + size.Height * 0.5) * Math.Cos(ang2)),
                    (float)(h / 2.0 - (ScaleV * ampl + size.Height * 0.5) * Math.Sin(ang2)));

                g.DrawString(mystr, Font, Vectors[i].Brush, (float)(point0.X - size.Width * 0.5), (float)(point0.Y - size.Height * 0.5));
            }
        }

        #region Methods

        private void OnPaint(object sender, PaintEventArgs e)
        {
            Paint(e.Graphics);
        }

        /// <summary>
        /// Full redraw in a fixed order: scales and base angle from the current data, a white
        /// clear, antialiasing, axes, labels, then the vectors on top. Public so a caller can
        /// render onto any Graphics.
        /// </summary>
        public void Paint(System.Drawing.Graphics g)
        {
            CalcMax();
            CalcBaseAngle();

            g.Clear(Color.White);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            DrawAxis(g);
            DrawLabels(g);
            Draw(g);
        }

        #endregion Methods
    }
}
