/*
 * Draws a differential-protection characteristic on a plane with "It" on the X axis and "dI" on
 * the Y axis, then overlays three measured points. Initialize accepts only seven base protect
 * names. It builds the characteristic as a polyline, using GetId5Characteristic for the B_ID5
 * variant and GetCharacteristic for all others, and caches the settings that the labels need. The
 * constructor hooks Resize and Paint, and Dispose unhooks them. Each paint computes axis limits
 * from the characteristic and live data, then draws the background, characteristic, axes, labels
 * and dots in that order. Initialize must run before painting, because CalcMax enumerates
 * m_Characteristic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Protects;
using Arm4.Model;
using Melrevio.CZGLib.Helpers;

namespace Arm4.View
{
    /// <summary>
    /// Draw logic differential zone graph
    /// </summary>
    internal class IdGGraphic : ProtectGraphic2
    {
        /// <summary>
        /// Setting positions for the general variant; Isr0Index (0) is shared with the B_ID5
        /// variant.
        /// </summary>
        public static int KtminIndex = 1;
        public static int BIndex = 2;
        public static int IotsIndex = 3;
        public static int IntIndex = 4;
        public static int K1Index = 5;
        public static int K2Index = 6;
        public static int K3Index = 7;
        /// <summary>
        /// Setting positions for the B_ID5 variant; they reuse the same numbers, so index 1 is
        /// Ktmin in one variant and Kt1 in the other.
        /// </summary>
        public static int Kt1Index = 1;
        public static int Kt2Index = 2;
        public static int Int1Index = 3;
        public static int Int2Index = 4;
        public static int IotcIndex = 5;
        /// <summary>
        /// Base protect names accepted by Initialize, compared case-insensitively; any other name
        /// raises ArgumentException.
        /// </summary>
        private const string IdG2Index = "B_IDG2";
        private const string IdG3Index = "B_IDG3";
        private const string IdT2Index = "B_IDT2";
        private const string IdT3Index = "B_IDT3";
        private const string IdT3NewIndex = "B_IDT_3_NEW";
        private const string IdB2Index = "B_IDB_2";
        private const string Id5 = "B_ID5";

        /// <summary>
        /// Characteristic points in setting units; ReCalcPoints converts them to pixels in
        /// m_ScaledCirclePoints.
        /// </summary>
        private readonly List<PointF> m_CirclePoints = new List<PointF>();

        /// <summary>
        /// Positions 0, 1 and 2 stand for the K1, K2 and K3 settings; a setting whose value is
        /// exactly zero goes into neither list.
        /// </summary>
        private readonly List<int> m_NegIndexes = new List<int>();

        private readonly List<PointF> m_Points = new List<PointF>();

        private readonly List<int> m_PosIndexes = new List<int>();

        private readonly List<PointF> m_ScaledCirclePoints = new List<PointF>();

        private readonly Font m_VectValueFont;

        private List<ProtCharacteristicData> m_Characteristic;

        /// <summary>
        /// Nominal of the first input; CalcMax divides analogue values by it, and it stays 0 when
        /// the protect has no inputs.
        /// </summary>
        private double m_In;

        /// <summary>
        /// Raw B setting value, used only to place the B label on the X axis.
        /// </summary>
        private double m_U_B;

        private double m_U_Isr0;

        public static int Isr0Index = 0;

        /// <summary>
        /// True when the base protect name is B_ID5; it selects the characteristic builder and the
        /// label set.
        /// </summary>
        private bool isId5;

        private double Int1;

        private double Int2;

        public IdGGraphic(Control control, T200 terminal, Melrevio.CZGLib.CZG2.Protects.CzgProtect2 czgprotect)
            : base(control, terminal, czgprotect)
        {
            // Owned by this instance and released in Dispose.
            m_VectValueFont = new Font(GraphControl.Font.FontFamily, 25);
            AxisXLabel = "It";
            AxisYLabel = "dI";


            // Fractions of the plot reserved for the negative side of each axis, leaving a small
            // margin left of and below the origin.
            ProportionNegX = 0.05;
            ProportionNegY = 0.05;

            // Handlers are attached only to a real control; Dispose removes them from
            // GraphControl.
            if (control != null)
            {
                control.Resize += OnResize;
                control.Paint += OnPaint;
            }
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            if (m_czgProtect != null)
            {
                // When m_czgProtect is null, Initialize does nothing beyond the base call and
                // leaves m_Characteristic unset.
                if (m_czgProtect.LzgProtect.BaseProtectName.Equals(IdG2Index, StringComparison.OrdinalIgnoreCase)
                    || m_czgProtect.LzgProtect.BaseProtectName.Equals(IdG3Index, StringComparison.OrdinalIgnoreCase)
                    || m_czgProtect.LzgProtect.BaseProtectName.Equals(IdT2Index, StringComparison.OrdinalIgnoreCase)
                    || m_czgProtect.LzgProtect.BaseProtectName.Equals(IdT3Index, StringComparison.OrdinalIgnoreCase)
                    || m_czgProtect.LzgProtect.BaseProtectName.Equals(IdT3NewIndex, StringComparison.OrdinalIgnoreCase)
                    || m_czgProtect.LzgProtect.BaseProtectName.Equals(IdB2Index, StringComparison.OrdinalIgnoreCase)
                    || m_czgProtect.LzgProtect.BaseProtectName.Equals(Id5, StringComparison.OrdinalIgnoreCase))
                {
                    // K1 and K2 are read without a count check, so Settings must hold at least
                    // seven entries here; only K3 is guarded.
                    if (m_czgProtect.Settings[K1Index].Value < 0)
                        m_NegIndexes.Add(0);
                    else if (m_czgProtect.Settings[K1Index].Value > 0)
                        m_PosIndexes.Add(0);

                    if (m_czgProtect.Settings[K2Index].Value < 0)
                        m_NegIndexes.Add(1);
                    else if (m_czgProtect.Settings[K2Index].Value > 0)
                        m_PosIndexes.Add(1);

                    if (m_czgProtect.Settings.Count > K3Index)
                    {
                        if (m_czgProtect.Settings[K3Index].Value < 0)
                            m_NegIndexes.Add(2);
                        else if (m_czgProtect.Settings[K3Index].Value > 0)
                            m_PosIndexes.Add(2);
                    }

                    isId5 = m_czgProtect.LzgProtect.BaseProtectName.Equals(Id5, StringComparison.OrdinalIgnoreCase);

                    // The builder reads settings from scratch, so the cached values below do not
                    // affect the shape.
                    m_Characteristic = isId5 ? GetId5Characteristic(m_czgProtect) : GetCharacteristic(m_czgProtect);

                    if (m_czgProtect.Settings.Count > BIndex)
                        m_U_B = m_czgProtect.Settings[BIndex].Value;
                    if (m_czgProtect.Settings.Count > Isr0Index)
                        m_U_Isr0 = m_czgProtect.Settings[Isr0Index].Value;

                    if (m_czgProtect.InputCount > 0)
                        m_In = m_czgProtect.Inputs[0].Binding.Nominal;

                    if (isId5)
                    {
                        // Int1 and Int2 are read without a count check, unlike the guarded reads
                        // above.
                        Int1 = m_czgProtect.Settings[Int1Index].Value;
                        Int2 = m_czgProtect.Settings[Int2Index].Value;
                    }

                    // Starting limits only; the first paint replaces them through CalcMax.
                    MaxX = 5;
                    MinX = -0.07;

                    MaxY = 5;
                    MinY = -0.07;
                }
                else
                    throw new ArgumentException(@"Protect is not differential protect.");
            }
        }

        /// <summary>
        /// Draw route on the graphic
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            // Needs six analogue values (three Y, then three X) and three vectors; with fewer, no
            // dots are drawn.
            if (m_czgProtect == null || m_AnalogueData.Count < 6 || m_CurrentProtectDesc.ProtectVectors.Count < 3)
                return;

            for (var i = 0; i < 3; i++)
            {
                // Point i takes analogue i+3 as X and analogue i as Y, both divided by the nominal
                // of vector i; for example, a value of 2 with nominal 1 and ScaleX 100 lands 200
                // px right of cx.
                var x =
                    (float)(cx + (m_AnalogueData[i + 3].DataValue / m_CurrentProtectDesc.ProtectVectors[i].Nominal * ScaleX));
                var y =
                   (float)(cy - (m_AnalogueData[i].DataValue / m_CurrentProtectDesc.ProtectVectors[i].Nominal * ScaleY));

                switch (i)
                {
                    case 0:
                        // 5 px dots centred on the point, coloured yellow, green and red for
                        // indexes 0, 1 and 2.
                        g.FillEllipse(Brushes.Yellow, x - 2.5f, y - 2.5f, 5f, 5f);
                        break;
                    case 1:
                        g.FillEllipse(Brushes.Green, x - 2.5f, y - 2.5f, 5f, 5f);
                        break;
                    case 2:
                        g.FillEllipse(Brushes.Red, x - 2.5f, y - 2.5f, 5f, 5f);
                        break;
                }
            }
        }

        /// <summary>
        /// Resize control
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event parameters</param>
        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Draw general logic on the graphic
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event parameters</param>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                // The whole body depends on the Graph flag, so the inner Graph checks always pass;
                // the order keeps the characteristic under the axes and the dots on top.
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    // Runs first so that scale changes apply before anything is drawn in this
                    // paint.
                    CalcMax();
                    if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                        e.Graphics.Clear(GraphControl.BackColor);

                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                        DrawCharachteristic(e.Graphics);

                    if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
                        DrawAxis(e.Graphics, true);
                    if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
                        DrawLabels(e.Graphics);
                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                    {
                        Draw(e.Graphics);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failed paint leaves a partial picture
                // rather than crashing the UI thread.
                Logging.Error("Error at Module Graph.cs. Method OnPaint().", ex);
            }
        }

        /// <summary>
        /// Dispose all object
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (GraphControl != null)
            {
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }

            if (m_VectValueFont != null)
                m_VectValueFont.Dispose();
        }

        /// <summary>
        /// Calclate max and min graphic visible value
        /// </summary>
        private void CalcMax()
        {
            // A tiny positive floor keeps both limits above zero when there is no data.
            var maxY = 0.000001;
            var maxX = 0.000001;

            // All six analogue channels, X and Y alike, feed only maxY; for example, values 3 and
            // -4 with m_In 2 give maxY 2.
            for (int i = 0; i < m_AnalogueData.Count; i++)
                if (Math.Abs(m_AnalogueData[i].DataValue / m_In) >= maxY)
                    maxY = Math.Abs(m_AnalogueData[i].DataValue) / m_In;
            if (maxY < 0)
                maxY = 0;

            // Characteristic points can raise both limits; the general characteristic always
            // reaches 5 on both axes.
            foreach (var point in m_Characteristic.SelectMany(t => t.Points))
            {
                if (point.Y > maxY)
                    maxY = point.Y;
                if (point.X > maxX)
                    maxX = point.X;
            }

            // Exact comparison: rescaling is skipped only when both limits are unchanged.
            if (maxY == MaxY && maxX == MaxX)
                return;

            // The limits are assigned while AutoScale is false, then AutoScale is set back to
            // true.
            AutoScale = false;

            MaxX = maxX;
            // maxX is at least 0.000001, so this branch always sets MinX to -0.1; the same holds
            // for MinY.
            if (MaxX > -0.1)
                MinX = -0.1;

            MaxY = maxY;
            if (MaxY > -0.1)
                MinY = -0.1;

            AutoScale = true;
        }

        /// <summary>
        /// Label drawing
        /// </summary>
        /// <param name="g">graphic object</param>
        public override void DrawLabels(Graphics g)
        {
            if (CzgProtect == null)
                return;
            base.DrawLabels(g);

            // The Isr0 label sits just above height m_U_Isr0 on the Y axis, 5 px right of it; the
            // raw setting value is used, not a per-unit value.
            var iStr0Index = this.CzgProtect.Settings[Isr0Index].Name + "(" + m_U_Isr0.ToString("F4") + ")";
            var sizeStr0 = g.MeasureString(iStr0Index, GraphControl.Font);
            g.DrawString(iStr0Index, GraphControl.Font, Brushes.Blue, cx + 5, (float)(cy - m_U_Isr0 * ScaleY - sizeStr0.Height - 1));

            // B_ID5 labels Int1 and Int2 on the X axis, while the other variants label B; each
            // label is centred on its X position above the axis.
            if (isId5)
            {
                var iInt1Ind = this.CzgProtect.Settings[Int1Index].Name + "(" + Int1.ToString("F4") + ")";
                var sizeInt1 = g.MeasureString(iInt1Ind, GraphControl.Font);
                g.DrawString(iInt1Ind, GraphControl.Font, Brushes.Blue, (float)(cx + Int1 * ScaleX - sizeInt1.Width / 2), cy - sizeInt1.Height - 2);
                var iInt2Ind = this.CzgProtect.Settings[Int2Index].Name + "(" + Int2.ToString("F4") + ")";
                var sizeInt2 = g.MeasureString(iInt2Ind, GraphControl.Font);
                g.DrawString(iInt2Ind, GraphControl.Font, Brushes.Blue, (float)(cx + Int2 * ScaleX - sizeInt2.Width / 2), cy - sizeInt2.Height - 2);
            }
            else
            {
                var iUBIndex = this.CzgProtect.Settings[BIndex].Name + "(" + m_U_B.ToString("F4") + ")";
                var sizeBind = g.MeasureString(iUBIndex, GraphControl.Font);
                g.DrawString(iUBIndex, GraphControl.Font, Brushes.Blue, (float)(cx + m_U_B * ScaleX - sizeBind.Width / 2), cy - sizeBind.Height - 2);
            }
        }

        private void DrawCharachteristic(Graphics g)
        {
            foreach (ProtCharacteristicData charachteristic in m_Characteristic)
            {
                var points = new PointF[charachteristic.Points.Length];

                for (var i = 0; i < charachteristic.Points.Length; i++)
                    points[i] = new PointF((float)(cx + ScaleX * charachteristic.Points[i].X), (float)(cy - ScaleY * charachteristic.Points[i].Y));

                switch (charachteristic.Type)
                {
                    case LineType.PolyGon:
                        g.DrawPolygon(Pens.Blue, points);
                        break;
                    case LineType.PolyLine:
                        // Only polylines longer than four points are shaded, which covers the
                        // six-point general shape but not the four-point B_ID5 shape.
                        if (points.Length > 4)
                        {
                            var b = Brushes.Thistle;

                            var p2 = points[2];
                            var p3 = points[3];
                            // Closes the shaded area back to the Y axis at the height of point 3
                            // (the top of the vertical line at B), so the region lies between the
                            // axis, the Iots level, the slope and that vertical.
                            var dop = new PointF(cx + 0.01f, p3.Y);

                            g.FillPolygon(b, new[] { points[0], points[1], p2, p3, dop}, FillMode.Winding);
                        }
                        // The outline is drawn after the fill so the blue line stays visible.
                        g.DrawLines(Pens.Blue, points);
                        break;
                }
            }
        }

        public override void CalculateData()
        {
            m_Points.Clear();
        }

        private void ReCalcPoints()
        {
            m_ScaledCirclePoints.Clear();
            foreach (PointF p in m_CirclePoints)
            {
                m_ScaledCirclePoints.Add(new PointF((float)(cx + ScaleX * p.X), (float)(cy - ScaleY * p.Y)));
            }
        }

        public override void ReScale()
        {
            // Scaled points are refreshed first, then the base rescale runs.
            ReCalcPoints();
            base.ReScale();
        }

        /// <summary>
        /// Get charactersitic
        /// </summary>
        /// <param name="czgprotect">czgprotect object</param>
        /// <returns>Структура точек для характеристики</returns>
        public static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            List<ProtCharacteristicData> returnPoints = new List<ProtCharacteristicData>();

            if (czgprotect != null)
            {
                // Falls back to 1 when there is no input, so per-unit conversion leaves values
                // unchanged.
                var inomInput = czgprotect.InputCount > 0 ? czgprotect.Inputs[0].Binding.Nominal : 1;

                var iots = 0.0;
                // SingleValue settings are used as-is; any other unit mode is divided by the input
                // nominal.
                if (czgprotect.Settings.Count > Isr0Index)
                    iots = czgprotect.Settings[Isr0Index].UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.SingleValue ? czgprotect.Settings[Isr0Index].Value : czgprotect.Settings[Isr0Index].Value / inomInput;

                double ktmin = 0;
                if (czgprotect.Settings.Count > KtminIndex)
                    ktmin = czgprotect.Settings[KtminIndex].UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.SingleValue ? czgprotect.Settings[KtminIndex].Value : czgprotect.Settings[KtminIndex].Value / inomInput;

                double b = 0;
                if (czgprotect.Settings.Count > BIndex)
                    b = czgprotect.Settings[BIndex].UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.SingleValue ? czgprotect.Settings[BIndex].Value : czgprotect.Settings[BIndex].Value / inomInput;

                double iNTMin = 0;
                if (czgprotect.Settings.Count > IntIndex)
                    iNTMin = czgprotect.Settings[IntIndex].UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.SingleValue ? czgprotect.Settings[IntIndex].Value : czgprotect.Settings[IntIndex].Value / inomInput;

                // Flat at Iots up to Int, a slope of ktmin*inom up to B, a vertical to 5, back
                // down, then the slope continues to X=5; for example, Iots 0.3, Int 1, B 2, ktmin
                // 0.5 and inom 1 give (0,0.3), (1,0.3), (2,0.8), (2,5), (2,0.8), (5,2.3).
                var points = new List<PointF>
                {
                    new PointF(0, (float)iots),
                    new PointF((float)iNTMin, (float)iots),
                    new PointF((float)b, (float)(ktmin * inomInput * (b - iNTMin) + iots)),
                    new PointF((float)b, 5),
                    new PointF((float)b, (float)(ktmin * inomInput * (b - iNTMin) + iots)),
                    new PointF(5, (float)(ktmin * inomInput * (5 - iNTMin) + iots))
                };

                returnPoints.Add(new ProtCharacteristicData(points.ToArray(), LineType.PolyLine));
            }

            return returnPoints;
        }

        public static List<ProtCharacteristicData> GetId5Characteristic(CzgProtect2 czgprotect)
        {
            List<ProtCharacteristicData> returnPoints = new List<ProtCharacteristicData>();

            if (czgprotect != null)
            {
                // Same nominal fallback and unit conversion as GetCharacteristic for Iots, Int1
                // and Int2.
                var inomInput = czgprotect.InputCount > 0 ? czgprotect.Inputs[0].Binding.Nominal : 1;

                var iots = 0.0;
                if (czgprotect.Settings.Count > Isr0Index)
                    iots = czgprotect.Settings[Isr0Index].UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.SingleValue ? czgprotect.Settings[Isr0Index].Value : czgprotect.Settings[Isr0Index].Value / inomInput;

                double int1Min = 0;
                if (czgprotect.Settings.Count > Int1Index)
                    int1Min = czgprotect.Settings[Int1Index].UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.SingleValue ? czgprotect.Settings[Int1Index].Value : czgprotect.Settings[Int1Index].Value / inomInput;

                double int2Min = 0;
                if (czgprotect.Settings.Count > Int2Index)
                    int2Min = czgprotect.Settings[Int2Index].UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.SingleValue ? czgprotect.Settings[Int2Index].Value : czgprotect.Settings[Int2Index].Value / inomInput;

                // Kt1, Kt2 and Iotc are read raw, with no count check and no unit conversion.
                var kt1 = czgprotect.Settings[Kt1Index].Value;
                var kt2 = czgprotect.Settings[Kt2Index].Value;


                var iotc = czgprotect.Settings[IotcIndex].Value;

                // isr is the height at Int2 after the first slope; intLimit lies one unit further
                // along X, and isrLimit is the second slope's height there.
                var isr = (float)(kt1 * (int2Min - int1Min) + iots);
                var intLimit = (float)int2Min + 1f;
                var isrLimit = kt2 * (intLimit - int2Min) + isr;

                // When the second slope is flat, X is intLimit; otherwise Predict_x receives the
                // two points of the second slope and the height iotc + 1.
                var X = Math.Abs(isrLimit - isr) < 1e-09 ? intLimit : (float)GeometryHelpers.Predict_x(int2Min, isr, intLimit, isrLimit, iotc + 1);
                
                // For example, Iots 0.2, Int1 0.5, Int2 1.5, Kt1 0.3 and Kt2 0.8 give isr 0.5 and
                // isrLimit 1.3; since Kt2 <= 1, the last point is (2.5, 1.3), otherwise it is (X,
                // iotc + 1).
                var points = new List<PointF>
                {
                    new PointF(0, (float)iots),
                    new PointF((float)int1Min, (float)iots),
                    new PointF((float)int2Min, isr),
                    new PointF(kt2 <= 1 ? intLimit : X, kt2 <= 1 ? (float)isrLimit : (float)iotc + 1)
                   
                };

                returnPoints.Add(new ProtCharacteristicData(points.ToArray(), LineType.PolyLine));
            }

            return returnPoints;
        }
    }
}
