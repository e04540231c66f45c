/*
 * Draws one circular relay characteristic on a WinForms control, plus one arrow per phase of the
 * measured vector, using equal-scale axes around (cx, cy). Initialize builds the circle in model
 * units from three settings, finds where the vectors start in m_AnalogueData and how many phases
 * to show, and collects their names. ReScale converts the circle to pixels, and Visit rebuilds the
 * arrows and invalidates the control. Each paint runs CalcMax to fit the range to the circle and
 * the measured values, then draws the layers enabled in DrawParts. The static DrawAxisZGraph and
 * DrawLabelsZGraph are also used by FGraph.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Protects;

namespace Arm4.View
{
    /// <summary>
    /// График уставок типа Z
    /// </summary>
    class ZGraph2 : ProtectGraphic2
    {
        /// <summary>
        /// Индекс уставки Zср
        /// </summary>
        public static int ZsrIndex = 0;        
        /// <summary>
        /// Индекс уставки Zcм
        /// </summary>
        public static int ZsmIndex = 1;
        /// <summary>
        /// Индекс уставки Fi
        /// </summary>
        public static int FiIndex = 2;

        /// <summary> Количество точек для окружности </summary>
        public static int m_Points = 100;

        /// <summary>
        /// Точки характеристики
        /// </summary>
        private readonly List<PointF> m_CirclePoints = new List<PointF>();
        /// <summary>
        /// Массив меток для точек вектора
        /// </summary>
        private readonly List<string> m_Labels = new List<string>();
        /// <summary>
        /// Точки характеристики с учетом масштабирования
        /// </summary>
        private readonly List<PointF> m_ScaledCirclePoints = new List<PointF>();
        /// <summary>
        /// Точки вектора с учетом масштабирования
        /// </summary>
        private readonly List<PointF> m_ZPoint = new List<PointF>();

        /// <summary>
        /// Количество фаз на котоые нужно отрисовывать вектор
        /// </summary>
        private int m_PhaseCount = 1;

        /// <summary>
        /// Индекс первого вектора
        /// </summary>
        private int m_FirstIndex;
        /// <summary>
        /// Максимально возможное значение реле
        /// </summary>
        private double m_MaxChar;

        /// <summary>
        /// Конструктор для графика
        /// </summary>
        public ZGraph2(Control control, T200 terminal, CzgProtect2 czgprotect)
            : base(control, terminal, czgprotect)
        {
            // With a zero axis angle the labels read 90, 180, 270 and 0 at the top, left, bottom
            // and right.
            AxisAngle = 0;
            cx = control.Width / 2;
            cy = control.Height / 2;
            // Both handlers are removed again in Dispose.
            control.Resize += OnResize;
            control.Paint += OnPaint;
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            if (m_czgProtect != null)
            {
                // The circle passes through Zsr along angle Fi and through Zsm in the opposite
                // direction: its diameter is Zsr + Zsm and its centre lies R - Zsm along Fi.
                // Example: Zsr 8, Zsm 2 and Fi 0 give R 5, centre (3, 0) and X from -2 to 8.
                // GetCharacteristic repeats the same construction.
                double Zsr = m_czgProtect.Settings[ZsrIndex].Value;
                double Zsm = m_czgProtect.Settings[ZsmIndex].Value;
                double Fi = m_czgProtect.Settings[FiIndex].Value;
                double R = (Zsr + Zsm) / 2;
                double Fi1 = Fi * Math.PI / 180f;
                double dX = (R - Zsm) * Math.Cos(Fi1);
                double dY = (R - Zsm) * Math.Sin(Fi1);
                // Both lists are refilled, and m_Labels is cleared here because it is rebuilt
                // further down.
                m_CirclePoints.Clear();
                m_Labels.Clear();
                for (int i = 0; i < m_Points; i++)
                {
                    var test = new PointF((float)(R * Math.Cos((2 * Math.PI / m_Points) * i) + dX), (float)(R * Math.Sin((2 * Math.PI / m_Points) * i) + dY));
                    m_CirclePoints.Add(test);
                    // m_MaxChar ends as the largest |X| or |Y| of the circle (8 in the example
                    // above) and is never lowered here.
                    if (Math.Abs(test.X) > m_MaxChar)
                        m_MaxChar = Math.Abs(test.X);
                    if (Math.Abs(test.Y) > m_MaxChar)
                        m_MaxChar = Math.Abs(test.Y);
                }
                // m_FirstIndex turns the index returned by ZGraphFactory into a position in
                // m_AnalogueData by subtracting the protection's input count.
                m_FirstIndex = ZGraphFactory.GetZVectorIndex(m_czgProtect) - m_CurrentProtectDesc.ProtectInputCount;
                // Three arrows are drawn only when the first input uses three phases; otherwise
                // m_PhaseCount keeps its value, which is 1 on a fresh graph.
                if (m_czgProtect.InputCount > 0 && m_czgProtect.Inputs[0].LzgInput.PhaseUsing == ProtectInputPhaseUsingType.Three)
                    m_PhaseCount = 3;

                // Adds one label per phase from the vector descriptions starting at m_FirstIndex;
                // indices at or beyond ProtectVectorsCount get no label.
                for (int i = m_FirstIndex; i < m_FirstIndex + m_PhaseCount; i++)
                    if (i < m_CurrentProtectDesc.ProtectVectorsCount)
                        m_Labels.Add(m_CurrentProtectDesc.ProtectVectors[i].Name);
            }
        }

        /// <summary>
        /// Вычисление максимального литера для графика
        /// </summary>
        private void CalcMax()
        {
            // The tiny starting value keeps the range above zero when there is no valid data and
            // no circle.
            var max = 0.000001;
            // Keeps the largest magnitude among the phases that exist and are finite. Phases of
            // 2.1, 4.7 and NaN give 4.7.
            for (int i = 0; i < m_PhaseCount; i++)
                if (m_AnalogueData.Count > m_FirstIndex + i && !float.IsNaN(m_AnalogueData[m_FirstIndex + i].DataValue) &&
                    !float.IsInfinity(m_AnalogueData[m_FirstIndex + i].DataValue) &&
                    Math.Abs(m_AnalogueData[m_FirstIndex + i].DataValue) >= max)
                    max = Math.Abs(m_AnalogueData[m_FirstIndex + i].DataValue);
            // The circle's extent wins when it is larger, so the whole characteristic always fits.
            // For example, 4.7 against an m_MaxChar of 8 gives a range of -8 to 8.
            if (m_MaxChar > max)
                max = m_MaxChar;

            // The limits are rewritten only when the half-width changes. AutoScale is held false
            // while all four are written and is set true afterwards.
            if (max != MaxX)
            {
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
            // The axes are drawn by the static routine below, which FGraph shares.
            DrawAxisZGraph(g, this);
        }

        /// <summary>
        /// Рисование осей
        /// </summary>
        public static void DrawAxisZGraph(Graphics g, ProtectGraphic2 graphic)
        {
            // Draws the horizontal axis at height Cy across the full width W, with a 5-pixel
            // arrowhead at the right end.
            g.DrawLine(Pens.Black, 0, graphic.Cy, graphic.W, graphic.Cy);
            g.DrawLine(Pens.Black, graphic.W - 5, graphic.Cy - 2, graphic.W, graphic.Cy);
            g.DrawLine(Pens.Black, graphic.W - 5, graphic.Cy + 2, graphic.W, graphic.Cy);

            // Draws the vertical axis at Cx over the full height H, with its arrowhead at the top
            // edge.
            g.DrawLine(Pens.Black, graphic.Cx, 0, graphic.Cx, graphic.H);
            g.DrawLine(Pens.Black, graphic.Cx - 2, 5, graphic.Cx, 0);
            g.DrawLine(Pens.Black, graphic.Cx + 2, 5, graphic.Cx, 0);
        }

        /// <summary>
        /// Рисование подписи на осях
        /// </summary>
        public override void DrawLabels(Graphics g)
        {
            DrawLabelsZGraph(g, this);
        }

        /// <summary>
        /// Рисование подписи на осях
        /// </summary>
        public static void DrawLabelsZGraph(Graphics g, ProtectGraphic2 graphic)
        {
            // 90
            int angle = (int)((90 - graphic.AxisAngle) % 360);
            // Each label is the screen direction minus AxisAngle, reduced mod 360. C# % keeps the
            // sign, so negative results get 360 added. Example: AxisAngle 120 gives 90 - 120 =
            // -30, shown as 330.
            if (angle < 0) angle = 360 + angle;
            string label = angle.ToString();
            SizeF size = g.MeasureString(label, graphic.GraphControl.Font);
            g.DrawString(label, graphic.GraphControl.Font, Brushes.Black, graphic.Cx - size.Width - 5, 5);
            // A 3-pixel circle drawn beside the number stands for the degree sign.
            g.DrawEllipse(Pens.Black, graphic.Cx - size.Width + 1, 2, 3, 3);

            // 180
            angle = (int)((180 - graphic.AxisAngle) % 360);
            if (angle < 0) angle = 360 + angle;
            label = angle.ToString();
            size = g.MeasureString(label, graphic.GraphControl.Font);
            // The 180 label sits at the left edge, just below the horizontal axis.
            g.DrawString(label, graphic.GraphControl.Font, Brushes.Black, 1, graphic.Cy + 5);
            g.DrawEllipse(Pens.Black, 1 + size.Width, graphic.Cy + 2, 3, 3);

            // 270
            angle = (int)((270 - graphic.AxisAngle) % 360);
            if (angle < 0) angle = 360 + angle;
            label = angle.ToString();
            size = g.MeasureString(label, graphic.GraphControl.Font);
            // The 270 label sits at the bottom edge, left of the vertical axis.
            g.DrawString(label, graphic.GraphControl.Font, Brushes.Black, graphic.Cx - size.Width - 5, graphic.H - 1 - size.Height);
            g.DrawEllipse(Pens.Black, graphic.Cx - 5, graphic.H - size.Height - 4, 3, 3);

            // 360
            angle = (int)((360 - graphic.AxisAngle) % 360);
            // 360 - 0 gives 0 after the modulo, so with AxisAngle 0 the right-hand label reads 0,
            // not 360.
            if (angle < 0) angle = 360 + angle;
            label = angle.ToString();
            size = g.MeasureString(label, graphic.GraphControl.Font);
            // The 0 label is right-aligned against the right edge, below the horizontal axis.
            g.DrawString(label, graphic.GraphControl.Font, Brushes.Black, graphic.W - size.Width - 5, graphic.Cy + 5);
            g.DrawEllipse(Pens.Black, graphic.W - 5, graphic.Cy + 2, 3, 3);
        }


        /// <summary>
        /// Нарисовать
        /// </summary>
        public override void Draw(Graphics g)
        {
            // Writes MaxX with three decimals, right-aligned at the pixel where X equals MaxX and
            // just above the axis, to mark the scale of the range.
            var text = string.Format("{0:F3}", MaxX);
            var size = g.MeasureString(text, GraphControl.Font);
            g.DrawString(text, GraphControl.Font, Brushes.Black, (float)(cx + MaxX * ScaleX) - 1 - size.Width, cy - 1 - size.Height);

            PointF pointStart = new PointF(0, 0);
            // j counts drawn segments; each three consecutive segments (the shaft and two
            // arrowhead strokes) form one phase's arrow.
            int j = 0;
            // Нарисовать вектор.
            for (int i = 0; i < m_ZPoint.Count; i += 2)
            {
                // At the first segment of a group, pointStart takes that segment's start, which is
                // the (cx, cy) point CalculateData adds first.
                if (j % 3 == 0)
                {
                    pointStart = m_ZPoint[i];
                }
                g.DrawLine(Pens.Black, m_ZPoint[i], m_ZPoint[i + 1]);
                j++;
                // After the third segment of a group, that arrow's label is written. The first
                // arrow gets m_Labels[0], the second m_Labels[1], and so on.
                if (j % 3 == 0)
                {
                    g.DrawString(m_Labels[(j / 3) - 1], GraphControl.Font, Brushes.Black, pointStart);
                }
            }
        }

        /// <summary>
        /// Событие перерисовки графика
        /// </summary>
        private void OnPaint(Object sender, PaintEventArgs e)
        {
            try
            {
                // The range is fitted before drawing so every layer of this frame uses the same
                // limits.
                CalcMax();
                // Layers are drawn back to front, each only when its DrawParts flag is set.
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
                // Errors are logged and the rest of this paint is dropped instead of leaving the
                // Paint handler.
                Logging.Error("Error at Module Graph.cs. Method OnPaint().", ex);
            }
        }

        /// <summary>
        /// Нарисовать характеристику
        /// </summary>
        private void DrawCharachteristic(Graphics g)
        {
            // Draws the circle closed, with the last point joined to the first.
            g.DrawPolygon(Pens.Black, m_ScaledCirclePoints.ToArray());
        }

        /// <summary>
        /// Апдейтер
        /// </summary>
        public override void Visit(List<byte> data)
        {
            // The byte data is not read; the vectors come from m_AnalogueData. Invalidate queues a
            // repaint through OnPaint.
            CalculateData();
            GraphControl.Invalidate();
        }

        /// <summary>
        /// Расчитывает вектора
        /// </summary>
        public override void CalculateData()
        {
            var index = m_FirstIndex;
            
            // The list is cleared first, so a phase whose value is missing, NaN or infinite simply
            // has no arrow this time.
            m_ZPoint.Clear();
            // Each valid phase adds six points forming three segments: origin to tip, then two
            // 10-pixel strokes back from the tip.
            for (int i = 0; i < m_PhaseCount; i++)
                if (m_AnalogueData.Count > index + i && !float.IsNaN(m_AnalogueData[index + i].DataValue) &&
                    !float.IsInfinity(m_AnalogueData[index + i].DataValue))
                {
                    m_ZPoint.Add(new PointF(cx, cy));
                    // The tip is computed in pixels from magnitude and angle in degrees, with Y
                    // subtracted because screen Y grows downwards. A value of 3 at 0 degrees with
                    // scale 25 lands 75 pixels right of (cx, cy).
                    var point = new PointF((float)(cx + ScaleX * m_AnalogueData[index + i].DataValue * (Math.Cos(m_AnalogueData[index + i].DataAngle * Math.PI / 180f))),
                          (float)(cy - ScaleY * m_AnalogueData[index + i].DataValue * Math.Sin(m_AnalogueData[index + i].DataAngle * Math.PI / 180f)));
                    m_ZPoint.Add(point);
                    m_ZPoint.Add(point);
                    // The strokes point back from the tip 20 degrees either side of the shaft. At
                    // angle 90 the offsets are about (3.4, 9.4) and (-3.4, 9.4), both below an
                    // upward tip.
                    m_ZPoint.Add(new PointF((float)(point.X - 10 * Math.Sin((70 - m_AnalogueData[index +i].DataAngle) * Math.PI / 180f)), (float)(point.Y + 10 * Math.Cos((70 - m_AnalogueData[index + i].DataAngle) * Math.PI / 180f))));
                    m_ZPoint.Add(point);
                    m_ZPoint.Add(new PointF((float)(point.X - 10 * Math.Sin((70 + m_AnalogueData[index + i].DataAngle) * Math.PI / 180f)), (float)(point.Y - 10 * Math.Cos((70 + m_AnalogueData[index + i].DataAngle) * Math.PI / 180f))));
                }
        }

        /// <summary>
        /// Просчитывает масштабирование точек
        /// </summary>
        private void ReCalcPoints()
        {
            // The pixel circle is rebuilt from scratch with the current scales and origin.
            m_ScaledCirclePoints.Clear();
            foreach (var point in m_CirclePoints)
            {
                // Model Y points up, so pixel Y is mirrored around cy.
                m_ScaledCirclePoints.Add(new PointF((float)(cx + ScaleX * point.X), (float)(cy - ScaleY * point.Y)));
            }
        }

        /// <summary>
        /// Both scales take the smaller value so the circle stays round; ScaleX 20 and ScaleY 15
        /// both become 15. The circle is then rescaled, while the arrows keep their pixels until
        /// the next CalculateData.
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
            // Returns an empty list without a protection; otherwise it returns one circle built as
            // in Initialize.
            var list = new List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                double Zsr = czgprotect.Settings[ZsrIndex].Value;
                double Zsm = czgprotect.Settings[ZsmIndex].Value;
                double Fi = czgprotect.Settings[FiIndex].Value;
                // Uses the same geometry as Initialize: diameter Zsr + Zsm, centre R - Zsm along
                // Fi.
                double R = (Zsr + Zsm) / 2;
                double dX = (R - Zsm) * Math.Cos(Fi * Math.PI / 180f);
                double dY = (R - Zsm) * Math.Sin(Fi * Math.PI / 180f);
                List<PointF> circlePoints = new List<PointF>();
                // Places m_Points evenly spaced points around the centre, starting at angle 0.
                for (int i = 0; i < m_Points; i++)
                {
                    var test = new PointF((float)(R * Math.Cos((2 * Math.PI / m_Points) * i) + dX), (float)(R * Math.Sin((2 * Math.PI / m_Points) * i) + dY));
                    circlePoints.Add(test);
                }
                // ToArray hands the characteristic its own copy of the points.
                list.Add(new ProtCharacteristicData(circlePoints.ToArray(), LineType.PolyGon));
            }
            return list;
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public override void Dispose()
        {
            // Removes the handlers added in the constructor so the control stops calling into this
            // graph.
            base.Dispose();
            if (GraphControl != null)
            {
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }
        }
    }
}
