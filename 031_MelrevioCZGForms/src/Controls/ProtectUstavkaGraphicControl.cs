/*
 * Plots a protection's characteristic curve as a ZedGraph chart. Assigning Protect accepts a
 * protect only when its owning config is at least MinCzgConfigVersion, keeps one subscription to
 * the owning list's setpoint-change event, and redraws. UpdateView reads a point count and the (x,
 * y) setpoint pairs that follow it, sorts them by x, and passes them to GetSmoothedPoints. That
 * method fits a natural cubic spline through x and 1/y with CalcKoefApprox and samples each span
 * with BuildCubicLinePoints. Curve 0 shows current values; curve 1 shows original values and is
 * filled only when IsShowOriginProtectUstavkaValues is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Protects;
using ZedGraph;
using Resources = Melrevio.CZGForms.Properties.Resources;
using CZGConfig = Melrevio.CZGLib.CZG.CZGConfig;
 
namespace Melrevio.CZGForms.Controls
{
    public partial class ProtectUstavkaGraphicControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Configs older than this version get no graph; UpdateView repeats the same version
        /// literal in its own check.
        /// </summary>
        public static readonly CZGVersion MinCzgConfigVersion = (CZGVersion)"4.0.3.0";
 
        private CZGProtect m_Protect;
        public CZGProtect Protect
        {
            get { return m_Protect; }
            set
            {
                m_Protect = value;
                if (m_Protect != null)
                {
                    // The protect's owner is a CZGProtectList, whose owner is the config. A
                    // protect with no list, no config, or an older CZG version is dropped to null,
                    // so the chart shows empty curves.
                    CzgConfigBase czgConfig = m_Protect.Owner != null ? m_Protect.Owner.Owner : null;
                    if (czgConfig == null || czgConfig.Versions[CZGVersionType.CZG] < MinCzgConfigVersion)
                    {
                        m_Protect = null;
                    }
                }
 
                CZGProtectList protectList = m_Protect != null ? m_Protect.Owner : null;
                // Re-subscribe only when the owning list changes, so switching between protects of
                // the same list keeps exactly one handler attached; Dispose in the designer part
                // detaches the last one.
                if (ProtectList != protectList)
                {
                    if (ProtectList != null) ProtectList.ProtectUstavkaParametersChanged -= ProtectList_ProtectUstavkaParametersChanged;
                    ProtectList = protectList;
                    if (ProtectList != null) ProtectList.ProtectUstavkaParametersChanged += ProtectList_ProtectUstavkaParametersChanged;
                }
 
                // Redraws even when the same protect is assigned again.
                UpdateView();
            }
        }
 
        /// <summary>
        /// Holds the list currently subscribed to, kept apart from m_Protect so the old list can
        /// still be detached after Protect changes.
        /// </summary>
        private CZGProtectList ProtectList { get; set; }
 
        private bool m_IsShowOriginProtectUstavkaValues;
        public bool IsShowOriginProtectUstavkaValues
        {
            get { return m_IsShowOriginProtectUstavkaValues; }
            set
            {
                // The flag drives both legend visibility and whether curve 1 gets any points, so a
                // redraw is needed.
                m_IsShowOriginProtectUstavkaValues = value;
                UpdateView();
            }
        }
 
        public ProtectUstavkaGraphicControl()
        {
            InitializeComponent();
 
            var resources = new ComponentResourceManager(typeof(ProtectUstavkaGraphicControl));
            var pane = zedGraphControl.GraphPane;
 
            pane.Legend.IsVisible = true;
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.XAxis.Title.Text = Resources.ProtectUstavkaGraphicControl_ProtectUstavkaGraphicControl_I__Iном_;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.Title.Text = Resources.ProtectUstavkaGraphicControl_ProtectUstavkaGraphicControl_T__в_секундах_;
            
            // The legend starts hidden; UpdateView shows it only while original values are
            // displayed.
            pane.Legend.IsVisible = false;
 
            // UpdateView fetches the curves by position, so the current-values curve must be added
            // first (index 0) and the original-values curve second (index 1).
            var linePointsCurve = new LineItem(string.Empty);
            linePointsCurve.Line.IsSmooth = false;
            linePointsCurve.Color = Color.Red;
            linePointsCurve.Label.Text = resources.GetString("CurrentUstavkaValuesGraphicLabel");
            pane.CurveList.Add(linePointsCurve);
            var linePointsOriginCurve = new LineItem(string.Empty);
            linePointsOriginCurve.Line.IsSmooth = false;
            linePointsOriginCurve.Color = Color.Blue;
            linePointsOriginCurve.Label.Text = resources.GetString("OriginUstavkaValuesGraphicLabel");
            pane.CurveList.Add(linePointsOriginCurve);
        }
 
        void ProtectList_ProtectUstavkaParametersChanged(object sender, CzgProtectUstavkaEventArgs e)
        {
            // The list raises this event for any of its protects; the setpoint's owner's owner is
            // its protect, and only changes to the displayed protect cause a redraw.
            CZGProtect protect = e.Ustavka.Owner.Owner;
            if (protect == Protect)
                UpdateView();
        }
 
        /// <summary>
        /// Each index is where a protect kind stores its point count. For Ip, I1 and Uf the (x, y)
        /// pairs start right after it; for example, Ip with count 3 at index 6 has pairs at 7/8,
        /// 9/10 and 11/12.
        /// </summary>
        private const int Ip_NpointsUstavkaIndex = 6;
        private const int IDMTx_NpointsUstavka_Index = 5;
 
        /// <summary>
        /// IDMT keeps its count at index 5 but its first pair at 8 and 9, so the indices in between
        /// are not read as points.
        /// </summary>
        private const int IDMTx_I1Ustavka_Index = 8;
        private const int IDMTx_T1Ustavka_Index = 9;
 
        private const int Uf_NpointsUstavkaIndex = 5;
 
        private const int I1_NpointsUstavkaIndex = 6;
 
        /// <summary>
        /// Samples y = a·x³ + b·x² + c·x + d at segmentsCount + 1 evenly spaced x values from the
        /// smaller bound to the larger one; for bounds 1 and 2 with 50 segments the step is 0.02,
        /// giving 51 points. Equal bounds yield a single point. The step is added repeatedly in
        /// float, so the last x can differ slightly from xEnd.
        /// </summary>
        private IList<PointF> BuildCubicLinePoints(
                double a, double b, double c, double d,
                float xStart, float xEnd, int segmentsCount)
        {
            List<PointF> points = new List<PointF>();
 
            if (xStart > xEnd)
            {
                float temp = xStart;
                xStart = xEnd;
                xEnd = temp;
            }
 
            float xCurrent = xStart;
            if (xStart != xEnd)
            {
                float xStep = (xEnd - xStart) / segmentsCount;
                float yCurrent = (float)(a * xCurrent * xCurrent * xCurrent + b * xCurrent * xCurrent + c * xCurrent + d);
                points.Add(new PointF(xCurrent, yCurrent));
                for (int i = 0; i < segmentsCount; ++i)
                {
                    xCurrent += xStep;
                    yCurrent = (float)(a * xCurrent * xCurrent * xCurrent + b * xCurrent * xCurrent + c * xCurrent + d);
                    points.Add(new PointF(xCurrent, yCurrent));
                }
            }
            else
            {
                float yCurrent = (float)(a * xCurrent * xCurrent * xCurrent + b * xCurrent * xCurrent + c * xCurrent + d);
                points.Add(new PointF(xCurrent, yCurrent));
            }
 
            return points;
        }
 
        /// <summary>
        /// Fits a natural cubic spline and needs points sorted by strictly increasing X, because
        /// h[i] is used as a divisor. The tridiagonal system for the second derivatives B1 is
        /// solved by a forward sweep (Alfa, Beta) and back substitution. Each span between
        /// points[i] and points[i+1] is then expanded into a polynomial in absolute x, so
        /// BuildCubicLinePoints can evaluate it directly. Only outputs 0..pointCount-2 are filled.
        /// </summary>
        private void CalcKoefApprox(
                PointF[] points, int pointCount,
                out double[] aa, out double[] bb, out double[] cc, out double[] dd)
        {
            aa = new double[pointCount];
            bb = new double[pointCount];
            cc = new double[pointCount];
            dd = new double[pointCount];
 
            // Cubic spline approximation
            double[] h = new double[pointCount];
            double[] A = new double[pointCount];
            double[] B = new double[pointCount];
            double[] C = new double[pointCount];
            double[] D = new double[pointCount];
            double[] Aa = new double[pointCount];
            double[] Alfa = new double[pointCount];
            double[] Beta = new double[pointCount];
            double[] Ksi = new double[pointCount];
            double[] B1 = new double[pointCount];
            for (uint i = 1; i < pointCount; ++i)
            {
                h[i] = points[i].X - points[i - 1].X;
            }
            // Interior rows: h[i]·B1[i-1] + 2(h[i]+h[i+1])·B1[i] + h[i+1]·B1[i+1] = 6 × the
            // difference of the adjacent chord slopes.
            for (uint i = 1; i < pointCount - 1; ++i)
            {
                A[i] = h[i];
                B[i] = 2.0 * (h[i] + h[i + 1]);
                C[i] = h[i + 1];
                D[i] = 6.0 * ((points[i + 1].Y - points[i].Y) / h[i + 1] - (points[i].Y - points[i - 1].Y) / h[i]);
            }
            // The identity rows with zero right-hand side pin the second derivative to zero at
            // both ends, which makes the spline natural.
            A[0] = 0.0;
            B[0] = 1.0;
            C[0] = 0.0;
            D[0] = 0.0;
            A[pointCount - 1] = 0.0;
            B[pointCount - 1] = 1.0;
            C[pointCount - 1] = 0.0;
            D[pointCount - 1] = 0.0;
 
            // Alfa[0] and Beta[0] are zero from array initialisation, which the first sweep step
            // relies on.
            for (int i = 0; i < pointCount - 1; ++i)
            {
                Alfa[i + 1] = -C[i] / (Alfa[i] * A[i] + B[i]);
                Beta[i + 1] = (D[i] - A[i] * Beta[i]) / (Alfa[i] * A[i] + B[i]);
            }
            int N = pointCount - 1;
            B1[N] = (D[N] - A[N] * Beta[N]) / (Alfa[N] * A[N] + B[N]);
            for (int i = pointCount - 2; i > -1; --i)
            {
                B1[i] = (Alfa[i + 1] * B1[i + 1] + Beta[i + 1]);
            }
            // Aa is the rate of change of the second derivative across span i, and Ksi is the
            // first derivative at the span's right end; A is reused to hold the right-end y
            // values.
            for (int i = 1; i < pointCount; ++i)
            {
                Aa[i] = (B1[i] - B1[i - 1]) / h[i];
                Ksi[i] = ((h[i] * B1[i]) / 2.0) - (Aa[i] * h[i] * h[i] / 6) + (points[i].Y - points[i - 1].Y) / h[i];
                A[i] = points[i].Y;
            }
 
            // Expands y + Ksi·t + B1·t²/2 + Aa·t³/6, with t = x − points[i+1].X, into powers of x.
            for (int i = 0; i < pointCount - 1; ++i)
            {
                aa[i] = Aa[i + 1] / 6.0;
                bb[i] = (B1[i + 1] - Aa[i + 1] * points[i + 1].X) / 2.0;
                cc[i] = Aa[i + 1] * points[i + 1].X * points[i + 1].X / 2.0 - B1[i + 1] * points[i + 1].X + Ksi[i + 1];
                dd[i] = -Aa[i + 1] * points[i + 1].X * points[i + 1].X * points[i + 1].X / 6.0 + B1[i + 1] * points[i + 1].X * points[i + 1].X / 2.0 - Ksi[i + 1] * points[i + 1].X + A[i + 1];
            }
        }
 
        /// <summary>
        /// Interpolates 1/y instead of y, then converts each sample back with 1/y. Each span uses
        /// 50 segments, so n points give 51·(n−1) samples, with shared span ends repeated. Fewer
        /// than two points give an empty list.
        /// </summary>
        private PointPairList GetSmoothedPoints(PointPairList points)
        {
            PointPairList res = new PointPairList();
            if (points.Count > 0)
            {
                PointF[] pointArray = points.Select(p => new PointF((float)p.X, 1.0F / (float)p.Y)).ToArray();
                double[] aa, bb, cc, dd;
                CalcKoefApprox(pointArray, pointArray.Length,
                               out aa, out bb, out cc, out dd);
                for (int i = 0; i < pointArray.Length - 1; ++i)
                {
                    res.AddRange(BuildCubicLinePoints(aa[i], bb[i], cc[i], dd[i],
                                                      pointArray[i].X, pointArray[i + 1].X, 50)
                                     .Select(p => new PointPair(p.X, 1.0F / p.Y)));
                }
            }
            return res;
        }
 
        /// <summary>
        /// Rebuilds both curves from scratch. With no protect, a non-CZG protect, an unsupported
        /// kind or an older config version, both lists stay empty and the chart is cleared.
        /// </summary>
        public void UpdateView()
        {
            GraphPane p = zedGraphControl.GraphPane;
            p.Legend.IsVisible = IsShowOriginProtectUstavkaValues;
            LineItem linePointsCurve = (LineItem)p.CurveList[0];
            LineItem linePointsOriginCurve = (LineItem)p.CurveList[1];
            PointPairList pointList = new PointPairList();
            PointPairList originUstavkaPointList = new PointPairList();
            p.Title.Text = Protect != null ? Protect.Name : string.Empty;
            if (Protect != null &&
                Protect.ProtectType == CZGProtectType.CZG)
            {
                // The config is reached through the owning list, as in the Protect setter.
                CzgConfigBase czgConfig = ((CZGProtectList)Protect.Owner).Owner;
                LZGProtect czgLzgProtect = Protect.LZGProtect;
                if ((czgLzgProtect.IsIp ||
                     czgLzgProtect.IsI1 ||
                     czgLzgProtect.IsIDMT ||
                     czgLzgProtect.IsUf) &&
                    czgConfig.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.3.0")
                {
                    int impulseNpoints = 0;
                    int impulseOriginNpoints = 0;
                    int impulseStartIndex = 0;
                    // The X title is reset on every redraw because the Uf branch switches it.
                    p.XAxis.Title.Text = Resources.ProtectUstavkaGraphicControl_ProtectUstavkaGraphicControl_I__Iном_;
                    // Only the first matching kind is used, in the order Ip, I1, IDMT, Uf.
                    if (czgLzgProtect.IsIp)
                    {
                        // The stored count is a double and is truncated to int.
                        impulseNpoints = (int)Protect.UstavkaList[Ip_NpointsUstavkaIndex].Value;
                        impulseOriginNpoints = (int)Protect.UstavkaList[Ip_NpointsUstavkaIndex].OriginValue;
                        impulseStartIndex = Ip_NpointsUstavkaIndex + 1;
                    }
                    else if (czgLzgProtect.IsI1)
                    {
                        impulseNpoints = (int)Protect.UstavkaList[I1_NpointsUstavkaIndex].Value;
                        impulseOriginNpoints = (int)Protect.UstavkaList[I1_NpointsUstavkaIndex].OriginValue;
                        impulseStartIndex = I1_NpointsUstavkaIndex + 1;
                    }
                    else if (czgLzgProtect.IsIDMT)
                    {
                        impulseNpoints = (int)Protect.UstavkaList[IDMTx_NpointsUstavka_Index].Value;
                        impulseOriginNpoints = (int)Protect.UstavkaList[IDMTx_NpointsUstavka_Index].OriginValue;
                        impulseStartIndex = IDMTx_I1Ustavka_Index;
                    }
                    else if (czgLzgProtect.IsUf)
                    {
                        p.XAxis.Title.Text = Resources.ProtectUstavkaGraphicControl_UpdateView_M__Mном_;
                        impulseNpoints = (int)Protect.UstavkaList[Uf_NpointsUstavkaIndex].Value;
                        impulseOriginNpoints = (int)Protect.UstavkaList[Uf_NpointsUstavkaIndex].OriginValue;
                        impulseStartIndex = Uf_NpointsUstavkaIndex + 1;
                    }
 
                    // Reads the given number of pairs, advancing two indices per point: x, then y.
                    int valueIndex = impulseStartIndex;
                    for (int i = 0; i < impulseNpoints; ++i)
                    {
                        double x = Protect.UstavkaList[valueIndex].Value;
                        double y = Protect.UstavkaList[valueIndex + 1].Value;
                        pointList.Add(x, y);
                        valueIndex += 2;
                    }
 
                    // Original points use their own stored count, which can differ from the
                    // current one.
                    if (IsShowOriginProtectUstavkaValues)
                    {
                        valueIndex = impulseStartIndex;
                        for (int i = 0; i < impulseOriginNpoints; ++i)
                        {
                            double x = Protect.UstavkaList[valueIndex].OriginValue;
                            double y = Protect.UstavkaList[valueIndex + 1].OriginValue;
                            originUstavkaPointList.Add(x, y);
                            valueIndex += 2;
                        }
                    }
 
                    // Sorting gives the spline the increasing X order it requires.
                    pointList.Sort(SortType.XValues);
                    originUstavkaPointList.Sort(SortType.XValues);
                }
            }
            // Raw setpoints stay in Points, while the spline samples go to Line.LinePoints.
            linePointsCurve.Points = pointList;
            linePointsCurve.Line.LinePoints = GetSmoothedPoints(pointList);
            linePointsOriginCurve.Points = originUstavkaPointList;
            linePointsOriginCurve.Line.LinePoints = GetSmoothedPoints(originUstavkaPointList);
 
            // AxisChange recomputes the axis ranges for the new data before Refresh repaints.
            zedGraphControl.AxisChange();
            zedGraphControl.Refresh();
        }
    }
}
