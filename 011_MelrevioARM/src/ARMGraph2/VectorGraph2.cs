/*
 * Draws a phasor diagram of terminal measurements on a Windows Forms control: a polar grid, degree
 * labels at the axis ends, and one arrow per registered vector. Each arrow's length comes from the
 * measured value and its direction from the measured angle. Setting Terminal sizes two lists of
 * measurement slots, and GetVector resolves each VectorData2 to a slot by its type and ID. On
 * every paint the graph first recomputes its value range, auto-scale and base angle, then draws
 * the grid, the labels and the arrows in that order. VectorData2 describes one arrow, and
 * LocusData2 holds a protection characteristic together with its own pen and brush.
 */
namespace Melrevio.ARM.ARMGraph2
{
    using Melrevio.ARM.ARMGraph;
    using Melrevio.ARMLib.MemoryMap;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.LZG;
    using Melrevio.UUtils;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class VectorGraph2 : ARMGraph.Graph
    {
        /// <summary>
        /// IncScale and DecScale check these bounds against all four scale factors, covering both
        /// the voltage and the current scales.
        /// </summary>
        public const double maxScaleX = 100000;
        public const double maxScaleY = 100000;
        public const double minScaleX = 0.001;
        public const double minScaleY = 0.001;

        public int ID = -1;

        public List<VectorData2> Vectors = new List<VectorData2>();

        public Color GraphColor = Color.LightGray;
        public Color FontColor = Color.DimGray;
        public Color BackgroundColor = Color.White;

        /// <summary>
        /// Angle in degrees, recomputed on each paint as the angle of U1 minus the angle of U2.
        /// Draw turns every vector by AxisAngle minus this value.
        /// </summary>
        public double BaseAngle = 0;

        /// <summary>
        /// Optional reference vectors used for BaseAngle. A null reference contributes an angle of
        /// 0.
        /// </summary>
        public VectorData2 U1;
        public VectorData2 U2;

        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// Radius step of the grid circles, as a fraction of half the control size. Three steps
        /// reach about 0.95 of it.
        /// </summary>
        private readonly float VectorCoeff = 0.31635f;

        /// <summary>
        /// One slot per analogue input of the terminal, indexed by VectorID for Input vectors.
        /// </summary>
        private List<AnalogueInputData> m_Analogues = new List<AnalogueInputData>();

        public List<AnalogueInputData> Analogues
        {
            get => m_Analogues;
            set => m_Analogues = value;
        }

        /// <summary>
        /// Slots for protection vectors, indexed by VectorID for ProtectVector vectors.
        /// </summary>
        private List<AnalogueInputData> m_ProtectMeasures = new List<AnalogueInputData>();

        public List<AnalogueInputData> ProtectMeasures
        {
            get => m_ProtectMeasures;
            set => m_ProtectMeasures = value;
        }

        private Terminal m_Terminal;

        public Terminal Terminal
        {
            get => m_Terminal;
            set
            {
                // The setter only appends slots, and only when a different terminal is assigned.
                if (m_Terminal != value)
                {
                    m_Terminal = value;
                    if (m_Terminal != null)
                    {
                        foreach (AnInputDesc analogInput in m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs)
                        {
                            m_Analogues.Add(new AnalogueInputData());
                        }

                        // The slot count comes from the largest VectorIndex, not from a count of
                        // vectors. If the highest index is 7, eight slots (0 to 7) are created so
                        // every index can be used directly. With no protection vectors, one slot
                        // is still added.
                        int protVectorsCount = 0;
                        foreach (ProtectDesc protect in m_Terminal.MapMeasurements.ProtectsDescription.Protects)
                        {
                            foreach (ProtectVectorInfo protVector in protect.ProtectVectors)
                            {
                                if (protVector.VectorIndex > protVectorsCount)
                                {
                                    protVectorsCount = protVector.VectorIndex;
                                }
                            }
                        }

                        for (int i = 0; i < protVectorsCount + 1; i++)
                        {
                            m_ProtectMeasures.Add(new AnalogueInputData());
                        }
                    }
                }
            }
        }

        public VectorGraph2(Control c, Terminal terminal)
            : base(c)
        {
            // Assigning through the property fills the slot lists before any paint.
            Terminal = terminal;
            if (c != null)
            {
                cx = c.Width / 2;
                cy = c.Height / 2;
                c.Resize += OnResize;
                c.Paint += OnPaint;
            }

            if (GraphControl != null)
            {
                Font = new Font(GraphControl.Font.FontFamily, GraphControl.Font.Size, FontStyle.Bold);
            }
        }

        public void AddVector(VectorData2 vector)
        {
            if (!Vectors.Contains(vector))
            {
                Vectors.Add(vector);
            }
        }

        /// <summary>
        /// Returns a new default AnalogueInputData when VectorID is past the combined slot count,
        /// past the slots of its own type, or when the type is neither Input nor ProtectVector, so
        /// callers never receive null. Example: with 4 inputs and 3 protect slots, an Input vector
        /// with ID 5 passes the first test (5 &lt; 7) but fails the second and gets the default.
        /// </summary>
        public AnalogueInputData GetVector(VectorData2 index)
        {
            AnalogueInputData inputData = new AnalogueInputData();
            if (index.VectorID < (m_Analogues.Count + m_ProtectMeasures.Count))
            {
                switch (index.VectorType)
                {
                    case MeasureVectorType.Input:
                        if (m_Analogues.Count > index.VectorID)
                        {
                            inputData = m_Analogues[index.VectorID];
                        }
                        break;
                    case MeasureVectorType.ProtectVector:
                        if (m_ProtectMeasures.Count > index.VectorID)
                        {
                            inputData = m_ProtectMeasures[index.VectorID];
                        }
                        break;
                    default:
                        break;
                }

                // An infinite value is reported as 0, so it cannot inflate the scale or the arrow
                // length.
                if (float.IsInfinity(inputData.Value))
                {
                    inputData.Value = 0;
                }
            }

            return inputData;
        }

        private void CalcBaseAngle()
        {
            double angle1 = 0;
            double angle2 = 0;

            if (U1 != null)
            {
                angle1 = GetVector(U1).Angle;
            }

            if (U2 != null)
            {
                angle2 = GetVector(U2).Angle;
            }

            BaseAngle = angle1 - angle2;
        }

        private void CalcMax()
        {
            // Both maxima start just above zero, so the range and the auto-scale divisor are never
            // zero, even when there are no vectors.
            double maxInput = 0.000001;
            double maxDrawValue = 0.000001;
            for (int i = 0; i < Vectors.Count; i++)
            {
                float val = Math.Abs(GetVector(Vectors[i]).Value);
                // maxDrawValue tracks current vectors only, because only they are drawn with
                // ScaleIX and ScaleIY. float.MaxValue is skipped here, and Draw draws it as 0.
                if (Vectors[i].ChainInputType == ChainInputType.Current && val >= maxDrawValue && val != float.MaxValue)
                {
                    maxDrawValue = val;
                }

                if (val < maxInput || val == float.MaxValue)
                {
                    continue;
                }
                maxInput = val;
            }

            // The range is symmetric around zero and spans the largest magnitude of any vector
            // type.
            MaxX = maxInput;
            MinX = -maxInput;
            MaxY = maxInput;
            MinY = -maxInput;

            if (AutoScale)
            {
                // Example: a largest current of 10 and w = 400 give scl = 0.4 / 11 ≈ 0.0364 and
                // ScaleIX ≈ 14.5, so that arrow is about 145 px long. With no current vectors the
                // divisor stays at 1.1e-6, and the scale becomes very large.
                double scl = 0.4 / (maxDrawValue * 1.1);
                ScaleIX = w * scl;
                ScaleIY = h * scl;
            }
        }

        private void OnResize(object sender, System.EventArgs e)
        {
            ReScale();
        }

        public override void DrawAxis(Graphics g)
        {
            try
            {
                // The radii are half the height and half the width, so the circles become ellipses
                // on a control that is not square.
                float radH = h * 0.5F;
                float radW = w * 0.5F;

                using (Pen p = new Pen(GraphColor))
                {
                    using (Pen p2 = new Pen(FontColor))
                    {
                        float sh1 = VectorCoeff * radH;
                        float sh2 = VectorCoeff * radW;

                        float nh = sh1;
                        float nw = sh2;
                        for (int i = 1; i < 4; i++)
                        {
                            g.DrawEllipse(p, (int)(cx - nw), (int)(cy - nh), (int)(nw + nw), (int)(nh + nh));

                            nh += sh1;
                            nw += sh2;
                        }

                        // Radial lines are drawn every 15 degrees from 15 to 345, and the axis
                        // drawn below covers the 0 degree direction. Because the sine term is
                        // added to cy, the lines are laid out clockwise on screen.
                        double dphi = (Math.PI / 12d);
                        double phi = dphi;

                        for (int i = 1; i < 24; i++)
                        {
                            double l1 = Math.Sin(phi) * radH;
                            double l2 = Math.Cos(phi) * radW;

                            g.DrawLine(p, cx, cy, cx + ((int)l2), cy + ((int)l1));

                            phi += dphi;
                        }

                        // Draws the horizontal axis with an arrowhead at the right edge, then the
                        // vertical axis with an arrowhead at the top.
                        g.DrawLine(p2, 0, cy, w, cy);
                        g.DrawLine(p2, w - 8, cy - 2, w, cy);
                        g.DrawLine(p2, w - 8, cy + 2, w, cy);
                        g.DrawLine(p2, cx, 0, cx, h);
                        g.DrawLine(p2, cx - 2, 8, cx, 0);
                        g.DrawLine(p2, cx + 2, 8, cx, 0);
                    }
                }
            }
            catch (System.Exception exc)
            {
                _log.Error(Syrotec.WpfLibrary.Properties.Resources.ErrorDrawing, exc.Message);
            }
        }

        public override void DrawLabels(Graphics g)
        {
            // Each label shows the angle that sits at that axis end after rotation by AxisAngle,
            // truncated to an integer and brought into 0..359. Example: AxisAngle 120 gives (90 -
            // 120) % 360 = -30, which is corrected to 330 for the top label.
            int ang = (int)((90 - AxisAngle) % 360);
            if (ang < 0)
            {
                ang = 360 + ang;
            }

            string str = ang.ToString();

            SizeF textSize = g.MeasureString(str, GraphControl.Font);

            using (SolidBrush sb = new SolidBrush(FontColor))
            {
                using (Pen pen = new Pen(FontColor))
                {
                    g.DrawString(str, GraphControl.Font, Brushes.DimGray, cx - textSize.Width - 5, 5);
                    // The small circle next to each number serves as the degree sign.
                    g.DrawEllipse(Pens.DimGray, (float)(cx - textSize.Width + 1), 2, 3, 3);

                    ang = (int)((180 - AxisAngle) % 360);
                    if (ang < 0)
                    {
                        ang = 360 + ang;
                    }

                    str = ang.ToString();
                    textSize = g.MeasureString(str, GraphControl.Font);
                    g.DrawString(str, GraphControl.Font, sb, 1, cy + 5);
                    g.DrawEllipse(pen, 1 + textSize.Width, cy + 2, 3, 3);

                    ang = (int)((270 - AxisAngle) % 360);
                    if (ang < 0)
                    {
                        ang = 360 + ang;
                    }

                    str = ang.ToString();

                    textSize = g.MeasureString(str, GraphControl.Font);
                    g.DrawString(str, GraphControl.Font, sb, cx - textSize.Width - 5, h - 1 - textSize.Height);
                    g.DrawEllipse(pen, cx - 5, h - textSize.Height - 4, 3, 3);
                    ang = (int)((360 - AxisAngle) % 360);
                    if (ang < 0)
                    {
                        ang = 360 + ang;
                    }
                    str = ang.ToString();
                    textSize = g.MeasureString(str, GraphControl.Font);
                    g.DrawString(str, GraphControl.Font, sb, w - textSize.Width - 5, cy + 5);
                    g.DrawEllipse(pen, w - 6, cy + 3, 3, 3);

                    str = "#" + ID;
                    g.DrawString(str, GraphControl.Font, sb, 1, 1);
                }
            }
        }

        public override void Draw(Graphics g)
        {
            // Subtracting this value from a vector's angle gives angle - BaseAngle + AxisAngle.
            // The result is converted to radians below.
            double phi1 = BaseAngle - AxisAngle;

            // The two barbs of the arrowhead lie 0.14 rad (about 8 degrees) on either side of the
            // shaft.
            const double dang = (Math.PI / 2d) - 0.14;

            foreach (VectorData2 v in Vectors)
            {
                float value = GetVector(v).Value;
                // A value of float.MaxValue is drawn as a zero-length arrow, in line with CalcMax
                // skipping it.
                if (value == float.MaxValue)
                {
                    value = 0f;
                }

                // The width is set on the vector's own pen object, so the change lasts beyond this
                // paint.
                Pen p = v.Pen;
                p.Width = 2;

                double phi2 = (GetVector(v).Angle - phi1) * Math.PI / 180;

                double dx, dy;

                // Current vectors use the current scale set by auto-scale. All other types use
                // ScaleX and ScaleY.
                if (v.ChainInputType == ChainInputType.Current)
                {
                    dx = ScaleIX * Math.Cos(phi2) * value;
                    dy = ScaleIY * Math.Sin(phi2) * value;
                }
                else
                {
                    dx = ScaleX * Math.Cos(phi2) * value;
                    dy = ScaleY * Math.Sin(phi2) * value;
                }

                double x = cx + dx;
                // Screen y grows downward, so dy is subtracted to make a positive angle turn
                // counter-clockwise.
                double y = cy - dy;

                g.DrawLine(p, cx, cy, (float)x, (float)y);

                double angle = dang - phi2;
                // sin(pi/2 - 0.14 - phi2) equals cos(phi2 + 0.14), so both barbs are 15 px lines
                // running from the tip back along phi2 ± 0.14, toward the centre for a positive
                // value.
                double lx = Math.Sin(angle) * 15.0;
                double ly = Math.Cos(angle) * 15.0;

                PointF[] points = new PointF[2];
                points[0] = new PointF((float)(x - lx), (float)(y + ly));

                angle = phi2 - 0.14;

                lx = Math.Cos(angle) * 15.0;
                ly = Math.Sin(angle) * 15.0;
                points[1] = new PointF((float)(x - lx), (float)(y + ly));

                g.DrawLine(p, (float)x, (float)y, points[0].X, points[0].Y);
                g.DrawLine(p, (float)x, (float)y, points[1].X, points[1].Y);

                string txt = v.Name.Trim();

                SizeF textSize = g.MeasureString(txt, Font);

                // Labels on the right half start at the tip, and labels on the left half end at
                // it.
                float textX = x >= cx ? (float)x : (float)x - textSize.Width;

                // The label is placed at the tip height, pushed outward by half the text height
                // along the vector, then raised by half the text height so the text is centred on
                // that point.
                float textY = (float)(h / 2d - (((v.ChainInputType == ChainInputType.Current) ? ScaleIY : ScaleY) * value + 0.5 * textSize.Height) * Math.Sin(phi2) - 0.5 * textSize.Height);
                double dPSi = this.GetVector(v).Angle;
                int num;
                // Labels at or below the centre move down by 10 px, or 30 px for a negative value,
                // and the rest move up by the same amounts. A vector at angle 0 with a
                // non-negative value, or with value 0 and a negative angle, takes the upward
                // shift.
                if (!(y < cy) && !(dPSi == 0.0 && value >= 0f) && !(value == 0f && dPSi < 0.0))
                {
                    num = value < 0f ? 30 : 10;
                }
                else
                {
                    num = value < 0f ? -30 : -10;
                }

                textY += num;

                // Clamps the label inside the control so text near an edge stays visible.
                if ((textX + textSize.Width) > Width)
                {
                    textX = Width - textSize.Width;
                }
                else if (textX < 0)
                {
                    textX = 0;
                }

                if ((textY + textSize.Height) > Height)
                {
                    textY = Height - textSize.Height;
                }
                else if (textY < 0)
                {
                    textY = 0;
                }

                g.DrawString(txt, this.Font, v.Brush, textX, textY);
            }
        }

        private new void OnPaint(object sender, PaintEventArgs e)
        {
            Paint(e.Graphics);
        }

        /// <summary>
        /// Scale and base angle are recomputed before drawing so the picture follows the latest
        /// measurements. The grid and labels are drawn first so the arrows end up on top.
        /// </summary>
        public void Paint(Graphics g)
        {
            CalcMax();
            CalcBaseAngle();

            g.Clear(BackgroundColor);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            DrawAxis(g);
            DrawLabels(g);
            Draw(g);
        }

        public override void IncScale()
        {
            // If any one of the four scales is already past the bound, none of them is changed.
            // Because the test runs before scaling, the last permitted step can carry a scale past
            // the bound.
            if ((ScaleX > maxScaleX) || (ScaleY > maxScaleY) || (ScaleIX > maxScaleX) || (ScaleIY > maxScaleY))
            {
                return;
            }

            base.IncScale();
        }

        public override void DecScale()
        {
            // Refuses to shrink once any of the four scales has fallen below 0.001.
            if ((ScaleX < minScaleX) || (ScaleY < minScaleY) || (ScaleIX < minScaleX) || (ScaleIY < minScaleY))
            {
                return;
            }

            base.DecScale();
        }
    }

    /// <summary>
    /// Describes one arrow: GetVector reads its slot through VectorType and VectorID,
    /// ChainInputType picks its scale, and Pen, Brush and Name control how it is drawn.
    /// </summary>
    public class VectorData2
    {
        public ChainInputType ChainInputType = ChainInputType.None;

        public MeasureVectorType VectorType;

        public Brush Brush = Brushes.Black;

        public VectorGraph2 Graph;

        public double K = 0;

        /// <summary>
        /// Идентификатор вектор в памяти АРМ
        /// </summary>
        public int VectorID = 0;

        public int VectorPosition = 0;

        public string Name = string.Empty;
        /// <summary>
        /// The pen is a clone, so Draw can change its width without altering the shared system pen.
        /// </summary>
        public Pen Pen = (Pen)Pens.Black.Clone();

        public string ProtectName = string.Empty;

        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>
    /// Holds a protection characteristic for drawing, together with its pen, brush and label.
    /// </summary>
    public class LocusData2
    {
        public double Angle = 0;
        public VectEndType EndType;
        public bool IsZVect = false;
        public double MaxChar = 0;
        public double P = 0;
        public double Q = 0;
        public LocusType Type;
        public LocusVectorData2 VectorI;
        public LocusVectorData2 VectorU;
        public LocusVectorData2 VectorZ;
        public double ZValue = 0;
        private CzgProtect2 m_czgProtect;

        public List<ProtCharacteristicData> Characteristic = new List<ProtCharacteristicData>();

        public Color Color
        {
            get => m_Color;
            // The pen and brush are recreated only when the colour changes. The old ones are
            // disposed first, so references taken earlier must not be used afterwards.
            set
            {
                if (m_Color != value)
                {
                    m_Color = value;

                    Pen?.Dispose();
                    Pen = new Pen(m_Color);

                    Brush?.Dispose();
                    Brush = new SolidBrush(m_Color);
                }
            }
        }

        public CzgProtect2 czgProtect
        {
            get => m_czgProtect;

            // Assigning a protection reloads the characteristic and recomputes MaxChar. Assigning
            // null keeps the previous characteristic and MaxChar.
            set
            {
                if (m_czgProtect != value)
                {
                    m_czgProtect = value;

                    if (m_czgProtect != null)
                    {
                        Characteristic = ZGraphFactory.GetZCharacteristic(m_czgProtect);

                        // MaxChar becomes the largest absolute X or Y over all points of all
                        // curves; for example, points (3, -7) and (5, 2) give 7. It stays 0 when
                        // no characteristic is returned.
                        MaxChar = 0;

                        if (Characteristic != null)
                        {
                            for (int ch = 0; ch < Characteristic.Count; ch++)
                            {
                                for (int pc = 0; pc < Characteristic[ch].Points.Length; pc++)
                                {
                                    if (Math.Abs(Characteristic[ch].Points[pc].X) > MaxChar)
                                    {
                                        MaxChar = Math.Abs(Characteristic[ch].Points[pc].X);
                                    }

                                    if (Math.Abs(Characteristic[ch].Points[pc].Y) > MaxChar)
                                    {
                                        MaxChar = Math.Abs(Characteristic[ch].Points[pc].Y);
                                    }
                                }
                            }
                        }

                        // DrawCharacteristic is filled by its own call to GetZCharacteristic.
                        DrawCharacteristic = ZGraphFactory.GetZCharacteristic(m_czgProtect);
                    }
                }
            }
        }

        /// <summary>
        /// The initial brush and pen are clones, so the Color setter can dispose them without
        /// affecting the shared system objects.
        /// </summary>
        public Brush Brush = (Brush)Brushes.Black.Clone();
        public List<ProtCharacteristicData> DrawCharacteristic = new List<ProtCharacteristicData>();
        private Color m_Color = Color.Black;
        public Pen Pen = (Pen)Pens.Black.Clone();
        public bool Visible = true;
        public string ZLabel = string.Empty;
    }

    /// <summary>
    /// Adds nothing to VectorData2. LocusData2 uses it as the type of its I, U and Z vectors.
    /// </summary>
    public class LocusVectorData2 : VectorData2
    {
    }
}
