/*
 * Draws three circular relay characteristics and one arrow for the first analogue value on a
 * WinForms control, using equal-scale axes around (cx, cy). Initialize takes the circles in model
 * units from GetCharacteristic and records their largest coordinate in m_MaxChar. ReScale turns
 * the circles into pixel polygons. Visit recomputes the arrow and invalidates the control. Each
 * paint first runs CalcMax, which widens the axis range to fit both the circles and the measured
 * value, then draws the layers enabled in DrawParts. Axes and angle labels come from the static
 * helpers of ZGraph2, so both graphs share one look.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Protects;

namespace Arm4.View
{
    /// <summary>
    /// Графики уставок типа F
    /// </summary>
    class FGraph : ProtectGraphic2
    {
        /// <summary>
        /// Индекс уставки Z1ср
        /// </summary>
        public static int Z1srIndex = 0;
        /// <summary>
        /// Индекс уставки Z1см
        /// </summary>
        public static int Z1smIndex = 1;
        /// <summary>
        /// Индекс уставки F1
        /// </summary>
        public static int Fi1Index = 2;

        /// <summary>
        /// Индекс уставки Z2ср
        /// </summary>
        public static int Z2srIndex = 4;
        /// <summary>
        /// Индекс уставки Z2см
        /// </summary>
        public static int Z2smIndex = 5;
        /// <summary>
        /// Индекс уставки F2
        /// </summary>
        public static int Fi2Index = 6;

        /// <summary>
        /// Индекс уставки Z3ср
        /// </summary>
        public static int Z3srIndex = 8;
        /// <summary>
        /// Индекс уставки Z3см
        /// </summary>
        public static int Z3smIndex = 9;
        /// <summary>
        /// Индекс уставки F3
        /// </summary>
        public static int Fi3Index = 10;

        /// <summary> Количество точек для окружности </summary>
        public static int m_Points = 100;

        /// <summary>
        /// Точки характеристики
        /// </summary>
        private readonly List<List<PointF>> m_CirclePoints = new List<List<PointF>>();
        /// <summary>
        /// Точки характеристики с учетом масштабирования
        /// </summary>
        private readonly List<List<PointF>> m_ScaledCirclePoints = new List<List<PointF>>();
        /// <summary>
        /// Точки вектора с учетом масштабирования
        /// </summary>
        private readonly List<PointF> m_ZPoint = new List<PointF>();

        /// <summary>
        /// Максимально возможное значение реле
        /// </summary>
        private double m_MaxChar;

        /// <summary>
        /// Конструктор для графика
        /// </summary>
        public FGraph(Control c, T200 terminal, CzgProtect2 czgprotect)
            : base(c, terminal, czgprotect)
        {
            // With a zero axis angle the labels read 90, 180, 270 and 0 at the top, left, bottom
            // and right. The origin is the middle of the control, and integer division drops half
            // a pixel on odd sizes.
            AxisAngle = 0;
            cx = c.Width / 2;
            cy = c.Height / 2;
            // Both handlers are removed again in Dispose; until then the control keeps a reference
            // to this graph and keeps calling it.
            c.Resize += OnResize;
            c.Paint += OnPaint;
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Without a protection there are no settings to build circles from, so the point lists
            // are left unchanged.
            if (m_czgProtect == null) return;
            var charList = GetCharacteristic(m_czgProtect);
            m_CirclePoints.Clear();
            foreach (var charact in charList)
            {
                // Each characteristic gets its own copy of its points, and ReCalcPoints scales
                // these copies on every ReScale.
                m_CirclePoints.Add(new List<PointF>(charact.Points));
                foreach (var point in charact.Points)
                {
                    
                    // m_MaxChar becomes the largest |X| or |Y| of any circle point, which is the
                    // half-width needed to show every circle. A circle spanning Y from -2 to 10
                    // gives 10. The field is not cleared here, so it keeps the largest value from
                    // any call.
                    if (Math.Abs(point.X) > m_MaxChar)
                        m_MaxChar = Math.Abs(point.X);
                    if (Math.Abs(point.Y) > m_MaxChar)
                        m_MaxChar = Math.Abs(point.Y);
                }
            }
        }
        /// <summary>
        /// Вычисление максимального литера для графика
        /// </summary>
        private void CalcMax()
        {
            // The tiny starting value keeps the axis range above zero even with no data and no
            // circles.
            var max = 0.000001;
            // Only the first analogue value is plotted by this graph, so only its magnitude can
            // widen the range, and only when it is finite.
            if (m_AnalogueData.Count > 0 &&
                !float.IsNaN(m_AnalogueData[0].DataValue) &&
                !float.IsInfinity(m_AnalogueData[0].DataValue) &&
                Math.Abs(m_AnalogueData[0].DataValue) >= max)
                max = Math.Abs(m_AnalogueData[0].DataValue);
            // Example: a measured 3.5 and an m_MaxChar of 10 give max 10, so the view spans -10 to
            // 10 on both axes.
            if (m_MaxChar > max)
                max = m_MaxChar;

            // The limits are rewritten only when the needed half-width has changed since the last
            // frame.
            if (max != MaxX)
            {
                // AutoScale is held false while the four limits are written and is set true again
                // afterwards. The range is always square, equal in X and Y.
                AutoScale = false;
                MaxX = max;
                MinX = -max;
                MaxY = max;
                MinY = -max;
                AutoScale = true;
            }
        }

        /// <summary>
        /// Изменение размеров графика
        /// </summary>
        private void OnResize(Object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Рисование осей
        /// </summary>
        public override void DrawAxis(Graphics g, bool isFillX = true)
        {
            // The axes are drawn by the same static routine as the Z graph.
            ZGraph2.DrawAxisZGraph(g, this);
        }

        /// <summary>
        /// Рисование подписи на осях
        /// </summary>
        public override void DrawLabels(Graphics g)
        {
            ZGraph2.DrawLabelsZGraph(g, this);
        }


        /// <summary>
        /// Нарисовать
        /// </summary>
        public override void Draw(Graphics g)
        {
            // Writes MaxX with three decimals, right-aligned against the pixel where X equals MaxX
            // and just above the horizontal axis, as the scale mark for the end of the range.
            var text = string.Format("{0:F3}", MaxX);
            var size = g.MeasureString(text, GraphControl.Font);
            g.DrawString(text, GraphControl.Font, Brushes.Black, (float)(cx + MaxX * ScaleX) - 1 - size.Width, cy - 1 - size.Height);
            // m_ZPoint holds segment endpoints in pairs (the shaft, then the two arrowhead
            // strokes), so it is walked two points at a time.
            for (int i = 0; i < m_ZPoint.Count; i += 2)
            {
                g.DrawLine(Pens.Black, m_ZPoint[i], m_ZPoint[i + 1]);
            }
        }

        /// <summary>
        /// Событие перерисовки графика
        /// </summary>
        private void OnPaint(Object sender, PaintEventArgs e)
        {
            try
            {
                // CalcMax runs before any drawing so that axes, labels and the MaxX caption all
                // use this frame's range.
                CalcMax();
                // Each DrawParts flag enables one layer. Layers are drawn back to front:
                // background, axes, labels, then the characteristic and the vector.
                if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                    e.Graphics.Clear(GraphControl.BackColor);
                if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
                    DrawAxis(e.Graphics);
                if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
                    DrawLabels(e.Graphics);
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    DrawCharachteristic(e.Graphics);
                    Draw(e.Graphics);
                }
            }
            catch (Exception ex)
            {
                // Any drawing error is logged and the rest of this paint is skipped instead of
                // leaving the Paint handler.
                Logging.Error("Error at Module Graph.cs. Method OnPaint().", ex);
            }
        }

        /// <summary>
        /// Нарисовать характеристику
        /// </summary>
        private void DrawCharachteristic(Graphics g)
        {
            // One closed polygon is drawn per characteristic, with the last circle point joined
            // back to the first.
            foreach (var points in m_ScaledCirclePoints)
            {
                g.DrawPolygon(Pens.Black, points.ToArray());
            }
        }

        /// <summary>
        /// Апдейтер
        /// </summary>
        public override void Visit(List<byte> data)
        {
            // The byte data is not read; the vector comes from m_AnalogueData. Invalidate queues a
            // repaint that reaches OnPaint.
            CalculateData();
            GraphControl.Invalidate();
        }

        /// <summary>
        /// Расчитывает вектора
        /// </summary>
        public override void CalculateData()
        {
            // When the first value is NaN or infinite, m_ZPoint is left as it was, so the last
            // valid vector keeps being drawn.
            if (m_AnalogueData.Count > 0 &&
                !float.IsNaN(m_AnalogueData[0].DataValue) &&
                !float.IsInfinity(m_AnalogueData[0].DataValue))
            {
                m_ZPoint.Clear();
                m_ZPoint.Add(new PointF(cx, cy));
                // The tip is the value as a polar vector in pixels: magnitude DataValue at
                // DataAngle degrees. Y is subtracted because screen Y grows downwards. For
                // example, 5 at 90 degrees with scale 20 puts the tip 100 pixels above (cx, cy).
                var point = new PointF((float) (cx + ScaleX*
                        (m_AnalogueData[0].DataValue*Math.Cos(m_AnalogueData[0].DataAngle*Math.PI/180f))),
                       
                    (float) (cy - ScaleY*
                             (m_AnalogueData[0].DataValue*(Math.Sin(m_AnalogueData[0].DataAngle*Math.PI/180f)))));
                // The tip is added twice more as the start of each arrowhead stroke, which keeps
                // the point pairs that Draw expects.
                m_ZPoint.Add(point);
                m_ZPoint.Add(point);
                // Each stroke is 10 pixels long and points back from the tip at 20 degrees to one
                // side of the shaft. At angle 0 the offsets are about (-9.4, +3.4) and (-9.4,
                // -3.4).
                m_ZPoint.Add(
                    new PointF((float) (point.X - 10*Math.Sin((70 - m_AnalogueData[0].DataAngle)*Math.PI/180f)),
                               (float) (point.Y + 10*Math.Cos((70 - m_AnalogueData[0].DataAngle)*Math.PI/180f))));
                m_ZPoint.Add(point);
                m_ZPoint.Add(
                    new PointF((float) (point.X - 10*Math.Sin((70 + m_AnalogueData[0].DataAngle)*Math.PI/180f)),
                               (float) (point.Y - 10*Math.Cos((70 + m_AnalogueData[0].DataAngle)*Math.PI/180f))));
            }
        }

        /// <summary>
        /// Просчитывает масштабирование точек
        /// </summary>
        private void ReCalcPoints()
        {
            // The pixel polygons are rebuilt from scratch, one per model polygon, using the
            // current ScaleX, ScaleY, cx and cy.
            m_ScaledCirclePoints.Clear();
            foreach (var points in m_CirclePoints)
            {
                // Model Y grows upwards, so pixel Y is mirrored around cy.
                var scaledPoints = new List<PointF>(points.Select(t1 => new PointF((float) (cx + ScaleX*t1.X), (float) (cy - ScaleY*t1.Y))));
                m_ScaledCirclePoints.Add(scaledPoints);
            }
        }

        /// <summary>
        /// Both scales take the smaller value so the circles stay round; ScaleX 20 and ScaleY 15
        /// both become 15. The polygons are then rescaled. m_ZPoint keeps its pixels until the next
        /// CalculateData.
        /// </summary>
        public override void ReScale()
        {
            base.ReScale();
            if (ScaleX < ScaleY)
                ScaleY = ScaleX;
            else
                ScaleX = ScaleY;
            ReCalcPoints();
        }

        /// <summary>
        /// Возвращает список характеристик для защиты с такими настроками
        /// </summary>
        public static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            // Without a protection an empty list is returned.
            var list = new List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                // Each zone reads three settings at consecutive indices, and the zones start at 0,
                // 4 and 8.
                double Z1sr = czgprotect.Settings[Z1srIndex].Value;
                double Z1sm = czgprotect.Settings[Z1smIndex].Value;
                double Fi1 = czgprotect.Settings[Fi1Index].Value;
                double Z2sr = czgprotect.Settings[Z2srIndex].Value;
                double Z2sm = czgprotect.Settings[Z2smIndex].Value;
                double Fi2 = czgprotect.Settings[Fi2Index].Value;
                double Z3sr = czgprotect.Settings[Z3srIndex].Value;
                double Z3sm = czgprotect.Settings[Z3smIndex].Value;
                double Fi3 = czgprotect.Settings[Fi3Index].Value;
                
                // The circle has diameter Z1sr + Z1sm, and its centre lies R - Z1sm along angle
                // Fi1. It therefore passes through Z1sr along Fi1 and through Z1sm in the opposite
                // direction. Example: Z1sr 10, Z1sm 2 and Fi1 90 give R 6, centre (0, 4) and Y
                // from -2 to 10.
                double R = (Z1sr + Z1sm)/2;
                double dX = (R - Z1sm)*Math.Cos(Fi1*Math.PI/180f);
                double dY = (R - Z1sm)*Math.Sin(Fi1*Math.PI/180f);
                List<PointF> circlePoints = new List<PointF>();
                // Places m_Points evenly spaced points around the centre, starting at angle 0; 100
                // points are 3.6 degrees apart.
                for (int i = 0; i < m_Points; i++)
                {
                    var test = new PointF((float)(R * Math.Cos((2 * Math.PI / m_Points) * i) + dX), (float)(R * Math.Sin((2 * Math.PI / m_Points) * i) + dY));
                    circlePoints.Add(test);
                }
                // ToArray copies the points, so the list can be cleared and reused for the next
                // zone.
                list.Add(new ProtCharacteristicData(circlePoints.ToArray(), LineType.PolyGon));

                // The second zone uses the same construction with its own settings.
                R = (Z2sr + Z2sm)/2;
                dX = (R - Z2sm)*Math.Cos(Fi2*Math.PI/180f);
                dY = (R - Z2sm)*Math.Sin(Fi2*Math.PI/180f);
                circlePoints.Clear();
                for (int i = 0; i < m_Points; i++)
                {
                    var test = new PointF((float)(R * Math.Cos((2 * Math.PI / m_Points) * i) + dX), (float)(R * Math.Sin((2 * Math.PI / m_Points) * i) + dY));
                    circlePoints.Add(test);
                }
                list.Add(new ProtCharacteristicData(circlePoints.ToArray(), LineType.PolyGon));

                // The third zone uses the same construction with its own settings.
                R = (Z3sr + Z3sm) / 2;
                dX = (R - Z3sm) * Math.Cos(Fi3 * Math.PI / 180f);
                dY = (R - Z3sm) * Math.Sin(Fi3 * Math.PI / 180f);
                circlePoints.Clear();
                for (int i = 0; i < m_Points; i++)
                {
                    var test = new PointF((float)(R * Math.Cos((2 * Math.PI / m_Points) * i) + dX), (float)(R * Math.Sin((2 * Math.PI / m_Points) * i) + dY));
                    circlePoints.Add(test);
                }
                list.Add(new ProtCharacteristicData(circlePoints.ToArray(), LineType.PolyGon));
            }
            return list;
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public override void Dispose()
        {
            // Removes the handlers added in the constructor so the control no longer calls into
            // this graph.
            base.Dispose();
            if (GraphControl != null)
            {
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }
        }
    }
}
