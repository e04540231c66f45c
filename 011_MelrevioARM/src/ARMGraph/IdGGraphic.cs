/*
 * Plots a differential protection's operating characteristic (dI against It) on a WinForms
 * control, with one dot per phase for the measured operating point. Assigning czgProtect checks
 * the protection's index and sorts input groups by the sign of settings K1–K3. It also builds the
 * characteristic through GetCharacteristic and collects one ProtVectPair per input phase into
 * m_Vectors. CalculateData turns those vectors' amplitudes and angles into m_Points under
 * LockPoints, and Draw reads them under the same lock. The Paint handler runs CalcMax first to fit
 * the axis limits, then draws the characteristic, axes, labels and finally the dots; Resize
 * triggers ReScale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ZedGraph;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Debug;


namespace Melrevio.ARM.ARMGraph
{
    /// <summary>
    /// График для дифференциальной защиты
    /// </summary>
    public class IdGGraphic : ProtectGraphic
    {
        /// <summary>
        /// Positions of individual settings inside UstavkaList; they are public static fields, so
        /// changing one affects every instance.
        /// </summary>
        public static int IvklIndex = 7;
        public static int BlokIndex = 10;
        public static int IotsIndex = 2;   
        public static int Isr0Index = 3;
        public static int IntIndex = 9;     
        public static int BIndex = 1;
        public static int K1Index = 4;
        public static int K2Index = 5;
        public static int K3Index = 6;
        /// <summary>
        /// LZGProtect.Index values the czgProtect setter accepts; any other index makes it throw
        /// ArgumentException.
        /// </summary>
        private const int IdG1Index = 0;
        private const int IdG2Index = 2;
        private const int IdTBIndex = 3;
        private const int IdTCHIndex = 4;
        private const int IdBTIndex = 6;
        /// <summary>
        /// Has no initializer, so it reads as 0 until some code assigns it.
        /// </summary>
        public static int KtminIndex;

        /// <summary>
        /// Draw picks a brush by point position; CalculateData adds at most three points because n
        /// is 1 or 3.
        /// </summary>
        private Brush[] vectorBrushes = new Brush[] { Brushes.Yellow, Brushes.Green, Brushes.Red };

        /// <summary>
        /// Nominal of the last bound input seen by the setter; CalcMax divides vector values by it.
        /// </summary>
        private double m_In;
        private double m_Ivkl;
        /// <summary>
        /// Hold the positions 0, 1, 2 of K1, K2, K3 whose setting is negative or positive; a zero
        /// setting goes into neither list. CalculateData uses these positions to pick input groups
        /// in m_Vectors.
        /// </summary>
        private readonly List<Int32> m_NegIndexes = new List<int>();
        private readonly List<Int32> m_PosIndexes = new List<int>();
        /// <summary>
        /// Created at size 25 in the constructor and released in Dispose.
        /// </summary>
        private readonly Font m_VectValueFont;
        

        private List<ProtCharacteristicData> m_Characteristic;
        private readonly List<PointF> m_CirclePoints = new List<PointF>();
        /// <summary>
        /// Raw setting values copied by the setter without dividing by the nominal; DrawLabels uses
        /// them for label text and label position.
        /// </summary>
        private double m_U_B;
        private double m_U_Isr0;
        private double m_U_Ktmin;
        /// <summary>
        /// Operating points in characteristic units, one per phase, with X = It and Y = dI.
        /// </summary>
        private readonly List<PointF> m_Points = new List<PointF>();
        private readonly List<PointF> m_ScaledCirclePoints = new List<PointF>();

        /// <summary>
        /// Lets CalculateData clear and refill m_Points without Draw iterating the list at the same
        /// moment.
        /// </summary>
        private object LockPoints = new object();
        private Melrevio.CZGLib.CZG.Protects.CZGProtect m_czgProtect;
        public Melrevio.CZGLib.CZG.Protects.CZGProtect czgProtect
        {
            get { return this.m_czgProtect; }
            set
            {
                // Assigning the same instance again does nothing, so changed settings on that
                // object are not reread. value must not be null, because its LZGProtect is read at
                // once.
                if (this.m_czgProtect != value)
                {
                    if (value.LZGProtect.Index == IdG1Index || value.LZGProtect.Index == IdG2Index ||
                        value.LZGProtect.Index == IdTBIndex ||
                        value.LZGProtect.Index == IdTCHIndex || value.LZGProtect.Index == IdBTIndex)
                    {
                        this.m_czgProtect = value;
                        m_NegIndexes.Clear();
                        m_PosIndexes.Clear();

                        // These three reads have no Count check, so UstavkaList must hold at least
                        // seven settings. Example: K1 = -1, K2 = 1, K3 = 1 gives negative {0} and
                        // positive {1, 2}.
                        if (m_czgProtect.UstavkaList[K1Index].Value < 0)
                            m_NegIndexes.Add(0);
                        else
                            if (m_czgProtect.UstavkaList[K1Index].Value > 0)
                                m_PosIndexes.Add(0);

                        if (m_czgProtect.UstavkaList[K2Index].Value < 0)
                            m_NegIndexes.Add(1);
                        else
                            if (m_czgProtect.UstavkaList[K2Index].Value > 0)
                                m_PosIndexes.Add(1);

                        if (m_czgProtect.UstavkaList[K3Index].Value < 0)
                            m_NegIndexes.Add(2);
                        else
                            if (m_czgProtect.UstavkaList[K3Index].Value > 0)
                                m_PosIndexes.Add(2);

                        // The reads below are guarded by Count, so a missing setting keeps the
                        // value left by a previously assigned protect.
                        m_Characteristic = GetCharacteristic(this.m_czgProtect);
                        if (m_czgProtect.UstavkaList.Count > BIndex)
                            m_U_B = m_czgProtect.UstavkaList[BIndex].Value;
                        if (m_czgProtect.UstavkaList.Count > Isr0Index)
                            m_U_Isr0 = m_czgProtect.UstavkaList[Isr0Index].Value;
                        if (m_czgProtect.UstavkaList.Count > KtminIndex)
                            m_U_Ktmin = m_czgProtect.UstavkaList[KtminIndex].Value;
                        if (m_czgProtect.UstavkaList.Count > IvklIndex)
                            m_Ivkl = m_czgProtect.UstavkaList[IvklIndex].Value;

                        // Rebuilt with n entries per bound input: the bound vector and then the
                        // following vectors in the config's VectorList. Example: a three-phase
                        // input bound at list position 4 adds positions 4, 5 and 6.
                        m_Vectors.Clear();
                        for (int i = 0; i < m_czgProtect.InputList.Count; i++)
                        {
                            CZGVector cgvv = m_czgProtect.InputList[i].Binding;

                            if (cgvv != null)
                            {

                                // Overwritten for each bound input, so the last bound input's
                                // nominal wins.
                                m_In = cgvv.Nominal;

                                int n = 1;

                                if (m_czgProtect.InputList[i].PhaseUsing == ProtectInputPhaseUsingType.Three)
                                {
                                    n = 3;
                                }

                                int vi = cgvv.Index;
                                for (int x = 0; x < n; x++)
                                {
                                    var pvData = new ProtectVectorData();
                                    pvData.K = cgvv.Transformation;
                                    var tmpVec = cgvv;
                                    // For a virtual vector the offset comes from its
                                    // SourceVector's Index, while the pair still stores cgvv
                                    // itself.
                                    CZGVirtualVector vtmpVec = tmpVec as CZGVirtualVector;
                                    if (vtmpVec != null)
                                        tmpVec = vtmpVec.SourceVector;
                                    vi = tmpVec.Index;


                                    pvData.Offset = CommFunc.CalcXYIndex(m_czgConfig, 0, m_czgConfig.VectorList.Count - 1, vi);
                                    m_Vectors.Add(new ProtVectPair(cgvv, pvData));
                                    // Steps to the next vector for the next phase. At the end of
                                    // the list cgvv stays unchanged, so later phases reuse it; if
                                    // cgvv is not in the list, IndexOf gives -1 and the first
                                    // vector is taken.
                                    if ((m_czgConfig.VectorList.IndexOf(cgvv) + 1) < m_czgConfig.VectorList.Count)
                                        cgvv = m_czgConfig.VectorList[m_czgConfig.VectorList.IndexOf(cgvv) + 1];
                                }
                            }
                            else
                            {
                                // An unbound input adds no entries, which shifts the group
                                // positions that CalculateData computes as i * n + phase.
                                DebugManager.AppendDebugMessageWithLevel(Properties.Resources.IdGGraphic_ZeroVectorWhenDrawingDifferentialProtection, DebugLevel.Error);
                            }

                            // Set on every pass but always to the same values, so they are applied
                            // only when InputList is non-empty; CalcMax replaces them at the next
                            // paint.
                            MaxX = 5;
                            MinX = -0.07;
                            MaxY = 5;
                            MinY = -0.07;
                        }
                    }
                    else throw new ArgumentException(@"Protect is not diff. protect.");
                }
            }
        }

        /// <summary>
        /// The czgProtect setter runs here, so a protect with an index outside the accepted set
        /// makes the constructor throw.
        /// </summary>
        public IdGGraphic(Control control, CZGConfig czgconfig, CZGProtect czgprotect)
            : base(control, czgconfig)
        {
            czgConfig = czgconfig;
            czgProtect = czgprotect;
            m_VectValueFont = new Font(GraphControl.Font.FontFamily, 25);
            AxisXLabel = "It";
            AxisYLabel = "dI";
            ProportionNegX = 0.05;
            ProportionNegY = 0.05;
            // Handlers are attached only when a control is given; Dispose detaches them through
            // GraphControl.
            if (control != null)
            {
                control.Resize += OnResize;
                control.Paint += OnPaint;
            }
        }

        /// <summary>
        /// Maps each point to pixels with cx + X * ScaleX and cy - Y * ScaleY, because screen Y
        /// grows downward. It then fills a 5-pixel dot centred on that spot.
        /// </summary>
        public override void Draw(Graphics g)
        {

            lock (LockPoints)
            {
                for (int i = 0; i < m_Points.Count; i++)
                {
                    float xcoord = (float)(cx + (m_Points[i].X * ScaleX));
                    float ycoord = (float)(cy - (m_Points[i].Y * ScaleY));

                    g.FillEllipse(vectorBrushes[i], xcoord - 2.5F, ycoord - 2.5F, 5, 5);
                }
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Nothing is drawn unless the Graph flag is set. Points come last so they sit above the
        /// curve, and any exception is logged and not rethrown to the paint event.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    CalcMax();
                    if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                    {
                        e.Graphics.Clear(GraphControl.BackColor);
                    }
                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                    {
                        DrawCharachteristic(e.Graphics);
                    }
                    if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
                    {
                        DrawAxis(e.Graphics);
                    }
                    if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
                    {
                        DrawLabels(e.Graphics);
                    }
                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                    {
                        Draw(e.Graphics);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(Properties.Resources.IdGGraphic_ErrorDrawingDifferentialProtection, ex, DebugLevel.Error);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            if (GraphControl != null)
            {
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }
            if (m_VectValueFont != null)
            {
                m_VectValueFont.Dispose();
            }
        }

        /// <summary>
        /// Y range: the largest vector Value divided by m_In, then raised by any characteristic
        /// point's Y. X range: only characteristic X values. Example: Value 10 with m_In 5 gives 2.
        /// Both maxima start at 1e-6, so the range is never zero.
        /// </summary>
        private void CalcMax()
        {
            double localMax = 0.000001;
            double maxx = 0.000001;
            for (int i = 0; i < m_Vectors.Count; i++)
            {
                if (Math.Abs(m_Vectors[i].ProtectVectorData.Value / m_In) >= localMax)
                {
                    localMax = Math.Abs(m_Vectors[i].ProtectVectorData.Value) / m_In;
                }
            }
            if (localMax < 0) localMax = 0;

            for (int i = 0; i < m_Characteristic.Count; i++)
            {
                for (int j = 0; j < m_Characteristic[i].Points.Length; j++)
                {
                    if (m_Characteristic[i].Points[j].Y > localMax)
                    {
                        localMax = m_Characteristic[i].Points[j].Y;
                    };
                    if (m_Characteristic[i].Points[j].X > maxx)
                    {
                        maxx = m_Characteristic[i].Points[j].X;
                    };
                }
            }
            // Limits change only when a maximum differs. Both maxima are at least 1e-6, so the
            // -0.1 branches always run and MinX and MinY end at -0.1. AutoScale is switched off
            // while the four limits change and back on afterwards.
            if (localMax != MaxY || maxx != MaxX)
            {
                AutoScale = false;
                MaxX = maxx;
                if (MaxX > -0.1)
                {
                    MinX = -0.1;
                }
                MaxY = localMax;
                if (MaxY > -0.1)
                {
                    MinY = -0.1;
                }

                AutoScale = true;
            }
            
        }

        /// <summary>
        /// Isr0's name and value go right of the Y axis, just above height m_U_Isr0. B's label goes
        /// just below the X axis, centred on m_U_B.
        /// </summary>
        public override void DrawLabels(Graphics g)
        {
            if (czgProtect != null)
            {
                base.DrawLabels(g);

                string szTmp = string.Format(@"{0}({1:F4})", czgProtect.UstavkaList[Isr0Index].Name, m_U_Isr0);
                var size = g.MeasureString(szTmp, GraphControl.Font);
                g.DrawString(szTmp, GraphControl.Font, Brushes.Blue, cx + 5 + size.Width,
                             (float)(cy - m_U_Isr0 * ScaleY - size.Height - 1));

                
                szTmp = string.Format(@"{0}({1:F4})", czgProtect.UstavkaList[BIndex].Name, m_U_B);
                size = g.MeasureString(szTmp, GraphControl.Font);
                g.DrawString(szTmp, GraphControl.Font, Brushes.Blue, (float)(cx + m_U_B * ScaleX - size.Width / 2), cy - size.Height - 2);

                // The Ivkl label is drawn only when a Blok setting exists and is non-zero. Its
                // name goes at the left edge just above height m_Ivkl, and its value just below.
                if (czgProtect.UstavkaList.Count > BlokIndex && czgProtect.UstavkaList[BlokIndex].Value != 0)
                {
                    szTmp = string.Format(@"{0}", czgProtect.UstavkaList[IvklIndex].Name); ;
                    size = g.MeasureString(szTmp, GraphControl.Font);
                    g.DrawString(szTmp, GraphControl.Font, Brushes.Blue, 1,
                                 (float)(cy - m_Ivkl * ScaleY - size.Height - 1));
                    szTmp = string.Format(@"({0:F4})", m_Ivkl); ;
                    g.DrawString(szTmp, GraphControl.Font, Brushes.Blue, 1, (float)(cy - m_Ivkl * ScaleY + 1));
                }
            }
        }

        /// <summary>
        /// Converts each characteristic to pixels the same way Draw does, then draws it according
        /// to its LineType.
        /// </summary>
        private void DrawCharachteristic(Graphics g)
        {
            for (int i = 0; i < m_Characteristic.Count; i++)
            {
                var data = new PointF[m_Characteristic[i].Points.Length];
                for (int j = 0; j < m_Characteristic[i].Points.Length; j++)
                {
                    data[j] = new PointF((float)(cx + ScaleX * m_Characteristic[i].Points[j].X),
                                         (float)(cy - ScaleY * m_Characteristic[i].Points[j].Y));
                }

                switch (m_Characteristic[i].Type)
                {
                    // Relies on GetCharacteristic's eight-point layout. Points 0–6 enclose the
                    // area from the curve up to the cutoff band, which is filled. Points 0–4 trace
                    // the flat part, the slope to B, the rise to the cutoff and the run to x = 5.
                    // Segment 2–7 continues the slope to x = 5, so index 7 must exist.
                    case LineType.PolyLine:
                        if (data.Length > 4)
                        {
                            var brush = Brushes.Thistle;
                            g.FillPolygon(brush, data.Take(7).ToArray(), FillMode.Winding);
                        }
                        g.DrawLines(Pens.Blue, data.Take(5).ToArray());
                        g.DrawLines(Pens.Blue, new PointF[] { data[2], data[7] });
                        break;

                    case LineType.PolyGon:
                        g.DrawPolygon(Pens.Blue, data);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds one point per phase. The first input's PhaseUsing decides n for all inputs, and
        /// group i of phase p sits at m_Vectors[i * n + p].
        /// </summary>
        public override void CalculateData()
        {
            lock (LockPoints)
            {
                m_Points.Clear();

                if (m_czgProtect != null)
                {
                    int vectorsPack, n;

                    if (m_czgProtect.InputList.Count > 0 && m_czgProtect.InputList[0].PhaseUsing == ProtectInputPhaseUsingType.Three)
                    {
                        vectorsPack = m_Vectors.Count / 3;
                        n = 3;
                    }
                    else
                    {
                        vectorsPack = m_Vectors.Count;
                        n = 1;
                    }

                    // With three groups, one is treated as the differential current and the other
                    // two are summed as the through current.
                    if (vectorsPack == 3)
                    {
                        for (int index = 0; index < n; index++)
                        {
                            // Takes the only negative group when exactly one exists, otherwise the
                            // first positive group. FirstOrDefault gives 0 when the chosen list is
                            // empty.
                            int negVectIndex = m_NegIndexes.Count == 1 ? m_NegIndexes.FirstOrDefault() : m_PosIndexes.FirstOrDefault();

                            var l = new List<ProtVectPair>();
                            for (var i = 0; i < vectorsPack; i++)
                                l.Add(m_Vectors[(i * n) + index]);
                            
                            var negVector = l[negVectIndex];
                            l.Remove(negVector);

                            var Id_ch_amp = negVector.ProtectVectorData.Ch_amp;
                            double Id_angle = negVector.ProtectVectorData.Angle;

                            double It_ch_amp = l[0].ProtectVectorData.Ch_amp;
                            double It_angle = l[0].ProtectVectorData.Angle;

                            double It2_ch_amp = l[1].ProtectVectorData.Ch_amp;
                            double It2_angle = l[1].ProtectVectorData.Angle;

                            // Magnitude of the sum of the two remaining phasors, using the law of
                            // cosines with a plus sign. The angle is the midpoint of the two
                            // angles. Example: 1 at 0° plus 1 at 0° gives 2 at 0°.
                            double It1_ch_amp = Math.Sqrt(Math.Abs(It_ch_amp * It_ch_amp + It2_ch_amp * It2_ch_amp +
                                                                   2 * It_ch_amp * It2_ch_amp *
                                                                   Math.Cos((It2_angle - It_angle) / 180 * Math.PI)));
                            double It1_angle = ((It2_angle - It_angle) / 2) + It_angle;
                            // dI is the magnitude of the Id phasor minus the summed phasor. It is
                            // sqrt(Id * It1 * |cos Δ|), since adding π only flips the sign that
                            // Abs removes. Example: Id 2 at 180° against It1 2 at 0° gives dI 4
                            // and It 2.
                            double Id_ch_amp0 = Math.Sqrt(Math.Abs(Id_ch_amp * Id_ch_amp + It1_ch_amp * It1_ch_amp -
                                                                   2 * Id_ch_amp * It1_ch_amp *
                                                                   Math.Cos((It1_angle - Id_angle) / 180 * Math.PI)));
                            double It_ch_amp0 = Math.Sqrt(Id_ch_amp * It1_ch_amp *
                                                          Math.Abs(
                                                              Math.Cos((It1_angle - Id_angle) * Math.PI / 180 +
                                                                       Math.PI)));
                            m_Points.Add(new PointF((float)(It_ch_amp0), (float)(Id_ch_amp0)));
                        }
                    }
                    else
                    {
                        // Multiplies the amplitudes of every negative group into Id and every
                        // positive group into It, keeping the last angle of each. A side with no
                        // group stays at amplitude 1 and angle 0.
                        for (int index = 0; index < n; index++)
                        {
                            double Id = 1;
                            double It = 1;
                            double IdAngle = 0;
                            double ItAngle = 0;

                            int pos = 0;
                            for (int idx = 0; idx < vectorsPack; idx++)
                            {
                                if (m_NegIndexes.Contains(idx))
                                {
                                    Id = Id * m_Vectors[pos + index].ProtectVectorData.Ch_amp;
                                    IdAngle = m_Vectors[pos + index].ProtectVectorData.Angle;
                                }
                                if (m_PosIndexes.Contains(idx))
                                {
                                    It = It * m_Vectors[pos + index].ProtectVectorData.Ch_amp;
                                    ItAngle = m_Vectors[pos + index].ProtectVectorData.Angle;
                                }
                                pos = pos + n;
                            }

                            // Example: Id 1 at 0° and It 1 at 180° give cos_ = -1, dI = sqrt(1 + 1
                            // + 2) = 2 and It = 1, so the point is (1, 2).
                            var cos_ = Math.Cos((ItAngle - IdAngle) * Math.PI / 180);
                            // высчитываем Id
                            var Id_ch_amp = Math.Sqrt(Math.Abs(Id * Id + It * It - 2 * Id * It * cos_));
                            // высчитываем It
                            var It_ch_amp = Math.Sqrt(Id * It * Math.Abs(cos_));
                            m_Points.Add(new PointF((float)(It_ch_amp), (float)(Id_ch_amp)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps m_CirclePoints to pixels with the same formula as Draw, using whatever cx, cy and
        /// scales are current at the call.
        /// </summary>
        private void ReCalcPoints()
        {
            m_ScaledCirclePoints.Clear();
            for (int i = 0; i < m_CirclePoints.Count; i++)
            {
                m_ScaledCirclePoints.Add(new PointF((float) (cx + ScaleX * m_CirclePoints[i].X),
                                                    (float) (cy - ScaleY*m_CirclePoints[i].Y)));
            }
        }

        /// <summary>
        /// Circle points are recomputed before base.ReScale runs.
        /// </summary>
        public override void ReScale()
        {
            ReCalcPoints();
            base.ReScale();
        }

        /// <summary>
        /// Returns an empty list for a null protect, which makes CalcMax and DrawCharachteristic
        /// loop zero times. Otherwise it returns one eight-point PolyLine in characteristic units.
        /// </summary>
        public static List<ProtCharacteristicData> GetCharacteristic(CZGProtect czgprotect)
        {
            var result = new List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                double U_Isr0 = 0, U_Ktmin = 0, U_B = 0, U_int = 0, U_IOts = 0;

                // The nominal of the first input's binding, or 1 when there is none. A
                // non-Absolute setting is divided by it; example: Value 2.5 with ib 5 gives 0.5.
                var ib = czgprotect.InputList.Count > 0 && czgprotect.InputList[0].Binding != null ? czgprotect.InputList[0].Binding.Nominal : 1;
                if (czgprotect.UstavkaList.Count > Isr0Index)
                    U_Isr0 = czgprotect.UstavkaList[Isr0Index].UnitType == ProtectUstavkaUnitType.Absolute
                               ? czgprotect.UstavkaList[Isr0Index].Value
                               : czgprotect.UstavkaList[Isr0Index].Value / ib;
                if (czgprotect.UstavkaList.Count > KtminIndex)
                    U_Ktmin = czgprotect.UstavkaList[KtminIndex].UnitType == ProtectUstavkaUnitType.Absolute
                               ? czgprotect.UstavkaList[KtminIndex].Value
                               : czgprotect.UstavkaList[KtminIndex].Value / ib;
                if (czgprotect.UstavkaList.Count > BIndex)
                    U_B = czgprotect.UstavkaList[BIndex].UnitType == ProtectUstavkaUnitType.Absolute
                              ? czgprotect.UstavkaList[BIndex].Value
                              : czgprotect.UstavkaList[BIndex].Value / ib;
                if (czgprotect.UstavkaList.Count > IntIndex)
                    U_int = czgprotect.UstavkaList[IntIndex].UnitType == ProtectUstavkaUnitType.Absolute
                              ? czgprotect.UstavkaList[IntIndex].Value
                              : czgprotect.UstavkaList[IntIndex].Value / ib;
                if (czgprotect.UstavkaList.Count > IotsIndex)
                    U_IOts = czgprotect.UstavkaList[IotsIndex].UnitType == ProtectUstavkaUnitType.Absolute
                              ? czgprotect.UstavkaList[IotsIndex].Value
                              : czgprotect.UstavkaList[IotsIndex].Value / ib;

                var Points = new List<PointF>();
                Points.Add(new PointF(0, (float)(U_Isr0)));
                Points.Add(new PointF((float)(U_int), (float)(U_Isr0)));
                // The slope between Int and B is U_Ktmin * ib, so a non-Absolute Ktmin gets back
                // its raw Value. Example: Ktmin 0.5 relative, ib 5, Int 1, B 3, Isr0 0.5 gives the
                // point (3, 0.5 * 2 + 0.5 = 1.5).
                Points.Add(new PointF((float)(U_B), (float)(U_Ktmin*ib*(U_B - U_int)+U_Isr0)));

                // A non-zero cutoff adds a band from Iots up to 1.1 × Iots between x = 0 and x =
                // 5. With no cutoff, the four points collapse to B and 0 at height 5, so the count
                // stays at eight either way.
                if (U_IOts != 0)
                {
                    Points.Add(new PointF((float)(U_B), (float)(U_IOts)));
                    Points.Add(new PointF((float)(5), (float)(U_IOts)));
                    Points.Add(new PointF((float)(5), (float)(U_IOts*1.1f)));
                    Points.Add(new PointF((float)(0), (float)(U_IOts*1.1f)));
                }
                else
                {
                    Points.Add(new PointF((float)(U_B), 5));
                    Points.Add(new PointF((float)(U_B), 5));
                    Points.Add(new PointF((float)(U_B), 5));
                    Points.Add(new PointF((float)(0), 5));

                }
                // Continues the same slope to x = 5. With the example above this gives 0.5 * 4 +
                // 0.5 = 2.5.
                Points.Add(new PointF(5, (float)(U_Ktmin*ib*(5 - U_int)+U_Isr0)));

                result.Add(new ProtCharacteristicData(Points.ToArray(), LineType.PolyLine));
            }
            return result;
        }
    }
}
