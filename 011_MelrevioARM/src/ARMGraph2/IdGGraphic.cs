/*
 * Draws a differential-current protection characteristic on a WinForms control, with restraint
 * current on the X axis and differential current on the Y axis, and marks the three measured phase
 * points on it. Initialize checks that the protection is one of the supported differential types,
 * sorts the signs of K1..K3 into index lists, caches settings and the first input's nominal, and
 * builds the characteristic lines: a two-slope form for B_ID5 and a breakpoint form for every
 * other type. Each Paint first fits the axis range to the data through CalcMax, then draws the
 * characteristic, axes, labels and points in that order. Initialize must run before the first
 * Paint, because CalcMax and DrawCharachteristic enumerate m_Characteristic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.ARM.ARMGraph2
{
    /// <summary>
    /// Класс гарфика защит по дифференциальному току
    /// </summary>
    public class IdGGraphic : ProtectGraphic2
    {
        /// <summary>
        /// Base protection names that Initialize accepts; each is compared with the upper-cased
        /// BaseProtectName, so the match ignores case.
        /// </summary>
        private const string IdG2Index = "B_IDG2";

        private const string IdG3Index = "B_IDG3";

        private const string IdT2Index = "B_IDT2";

        private const string IdT3Index = "B_IDT3";

        private const string IdT3NewIndex = "B_IDT_3_NEW";

        private const string IdB2Index = "B_IDB_2";

        /// <summary>
        /// Matching this name switches to the B_ID5 characteristic and to the Int1/Int2 labels
        /// instead of the B label.
        /// </summary>
        private const string Id5 = "B_ID5";

        /// <summary>
        /// Индекс уставки 'Iср0'
        /// </summary>
        public static int Isr0Index = 0;

        /// <summary>
        /// Positions in the Settings list for the standard characteristic; K1..K3 at 5..7 only
        /// decide which of the sign lists gets entries.
        /// </summary>
        public static int KtminIndex = 1;

        public static int BIndex = 2;

        public static int IotsIndex = 3;

        public static int IntIndex = 4;

        public static int K1Index = 5;

        public static int K2Index = 6;

        public static int K3Index = 7;

        /// <summary>
        /// Positions used by the B_ID5 variant; they reuse slots 1..4, so the same settings are
        /// read as Kt1, Kt2, Int1 and Int2 instead of Ktmin, B, Iots and Int.
        /// </summary>
        public static int Kt1Index = 1;

        public static int Kt2Index = 2;

        public static int Int1Index = 3;

        public static int Int2Index = 4;

        /// <summary>
        /// Шрифт для надписи векторов
        /// </summary>
        private readonly Font m_VectValueFont;
        /// <summary>
        /// Характеристика
        /// </summary>
        private List<ProtCharacteristicData> m_Characteristic;
        /// <summary>
        /// Номинал первичный
        /// </summary>
        private double m_In;
        /// <summary>
        /// Уставка граничного тока
        /// </summary>
        private double m_U_B;
        /// <summary>
        /// Уставка срабатывания ДТЗ
        /// </summary>
        private double m_U_Isr0;

        /// <summary>
        /// Set once in Initialize; selects the characteristic builder and the label set.
        /// </summary>
        private bool isId5;

        /// <summary>
        /// Taken as the raw setting value, without the division by the nominal that
        /// GetId5Characteristic applies, and used only to place the labels.
        /// </summary>
        private double Int1;
        private double Int2;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="control">Контрол, на котором происходит отрисовка</param>
        /// <param name="terminal">Терминал</param>
        /// <param name="czgprotect">Защита</param>
        public IdGGraphic(Control control, Terminal terminal, CzgProtect2 czgprotect)
            : base(control, terminal, czgprotect)
        {
            // The font is owned by this object and released in Dispose.
            m_VectValueFont = new Font(GraphControl.Font.FontFamily, 25f);
            AxisXLabel = "It";
            AxisYLabel = "dI";
            ProportionNegX = 0.05;
            ProportionNegY = 0.05;
            // Without a control no handlers are attached, so nothing repaints or rescales this
            // graph automatically.
            if (control==null)
            {
                return;
            }
            control.Resize += OnResize;
            control.Paint += OnPaint;
        }

        /// <summary>
        /// Контур для расчета попадания точки в контур
        /// </summary>
        private readonly List<PointF> m_CirclePoints = new List<PointF>();

        /// <summary>
        /// Номера точек для направления вектора (-)
        /// </summary>
        private readonly List<int> m_NegIndexes = new List<int>();
        /// <summary>
        /// Точки отображаемых векторов
        /// </summary>
        private readonly List<PointF> m_Points = new List<PointF>();
        /// <summary>
        /// Номера точек для направления вектора (+)
        /// </summary>
        private readonly List<int> m_PosIndexes = new List<int>();
        /// <summary>
        /// Масштабированный на контур точек, для расчета попадания точки в контур
        /// </summary>
        private readonly List<PointF> m_ScaledCirclePoints = new List<PointF>();

        /// <summary>
        /// Инициализация
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            if (m_czgProtect != null)
            {
                // Any other protection type is rejected with ArgumentException after
                // base.Initialize has run and before any field of this class is set.
                if (!(m_czgProtect.LzgProtect.BaseProtectName.ToUpper().Equals(IdG2Index) ||
                      m_czgProtect.LzgProtect.BaseProtectName.ToUpper().Equals(IdG3Index) ||
                      m_czgProtect.LzgProtect.BaseProtectName.ToUpper().Equals(IdT2Index) ||
                      m_czgProtect.LzgProtect.BaseProtectName.ToUpper().Equals(IdT3Index) ||
                      m_czgProtect.LzgProtect.BaseProtectName.ToUpper().Equals(IdT3NewIndex) ||
                      m_czgProtect.LzgProtect.BaseProtectName.ToUpper().Equals(IdB2Index) ||
                      m_czgProtect.LzgProtect.BaseProtectName.ToUpper().Equals(Id5)))
                {
                    throw new ArgumentException("Protect is not differential protect.");
                }
                // A negative K goes to m_NegIndexes, a positive one to m_PosIndexes, and zero to
                // neither; K1 and K2 are read without a count check, so at least seven settings
                // are required here, while K3 is optional.
                if (m_czgProtect.Settings[K1Index].Value < 0)
                {
                    m_NegIndexes.Add(0);
                }
                else if (m_czgProtect.Settings[K1Index].Value > 0)
                {
                    m_PosIndexes.Add(0);
                }
                if (m_czgProtect.Settings[K2Index].Value < 0)
                {
                    m_NegIndexes.Add(1);
                }
                else if (m_czgProtect.Settings[K2Index].Value > 0)
                {
                    m_PosIndexes.Add(1);
                }
                if (m_czgProtect.Settings.Count>K3Index)
                {
                    if (m_czgProtect.Settings[K3Index].Value<0)
                    {
                        m_NegIndexes.Add(2);
                    }
                    else if (m_czgProtect.Settings[K3Index].Value>0)
                    {
                        m_PosIndexes.Add(2);
                    }
                }
                // Decided only after validation, so it is true only for the exact B_ID5 type.
                isId5 = m_czgProtect.LzgProtect.BaseProtectName.ToUpper() == Id5;
                m_Characteristic=isId5? GetId5Characteristic(m_czgProtect):GetCharacteristic(m_czgProtect);
                // Missing settings leave m_U_B and m_U_Isr0 at 0, which puts their labels on the
                // axes.
                if (m_czgProtect.Settings.Count>BIndex)
                {
                    m_U_B = m_czgProtect.Settings[BIndex].Value;
                }
                if (m_czgProtect.Settings.Count>Isr0Index)
                {
                    m_U_Isr0 = m_czgProtect.Settings[Isr0Index].Value;
                }
                // m_In stays 0 when the first input has no binding; CalcMax divides measured
                // values by it.
                if (m_czgProtect.InputCount>0 && m_czgProtect.Inputs[0].Binding != null)
                {
                    m_In = m_czgProtect.Inputs[0].Binding.Nominal;
                }
                // Indices 3 and 4 are read without a count check, so B_ID5 needs at least five
                // settings.
                if (isId5)
                {
                    Int1 = m_czgProtect.Settings[Int1Index].Value;
                    Int2 = m_czgProtect.Settings[Int2Index].Value;
                }
                // Starting range of 5 nominals on each axis; CalcMax replaces it at the first
                // paint.
                MaxX = 5;
                MinX = -0.07;
                MaxY = 5;
                MinY = -0.07;
            }
        }

        /// <summary>
        /// Отрисовать
        /// </summary>
        /// <param name="g">Графика</param>
        public override void Draw(Graphics g)
        {
            if (m_czgProtect == null)
                return;
            // Needs six analogue values per paint: index i holds the differential current of phase
            // i (Y) and index i+3 its restraint current (X), each divided by the nominal of
            // ProtectVectors[i].
            if (m_AnalogueData.Count < 6)
                return;
            if (m_CurrentProtectDesc.ProtectVectors.Count < 3)
                return;
            for (int i = 0; i < 3; i++)
            {
                // For example, restraint 2.0 with vector nominal 1.0 and ScaleX 100 gives a point
                // 200 pixels right of cx; Y is subtracted from cy because screen Y grows downward.
                var v1 = (float) (cx + m_AnalogueData[i + 3].Value / m_CurrentProtectDesc.ProtectVectors[i].VectorNominal * ScaleX);
                var v2 = (float)(cy - m_AnalogueData[i].Value / m_CurrentProtectDesc.ProtectVectors[i].VectorNominal * ScaleY);
                switch (i)
                {
                    case 0:
                        // Phases 0, 1 and 2 are drawn yellow, green and red as 5-pixel dots
                        // centred on the computed point.
                        g.FillEllipse(Brushes.Yellow, v1 - 2.5f, v2 - 2.5f, 5.0f, 5.0f);
                        break;
                    case 1:
                        g.FillEllipse(Brushes.Green, v1 - 2.5f, v2 - 2.5f, 5.0f, 5.0f);
                        break;
                    case 2:
                        g.FillEllipse(Brushes.Red, v1 - 2.5f, v2 - 2.5f, 5.0f, 5.0f);
                        break;
                }
            }
        }

        /// <summary>
        /// Обработчик события изменения размеров контрола
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы</param>
        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Обработчик события перерисовки контрола
        /// </summary>
        /// <param name="sender">Контрол</param>
        /// <param name="e">Аргументы</param>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                // Nothing is drawn unless the Graph flag is set, so axes and labels depend on it
                // too; CalcMax runs before the clear so all later drawing uses the updated scale,
                // and the points are drawn last to stay on top.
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
                // The exception is logged and not rethrown, so a failed paint does not propagate
                // out of the Paint event.
                DebugManager.AppendDebugMessageWithLevel(Resources.IdGGraphic_ErrorDrawingDifferentialProtection, ex,
                                                         DebugLevel.ExceptionMessage);
            }
        }

        /// <summary>
        /// Ресурсы
        /// </summary>
        public override void Dispose()
        {
            // Unsubscribing stops the control from calling OnPaint and OnResize on this disposed
            // object.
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

        private void CalcMax()
        {
            // Both maxima start slightly above zero so the axis range is never empty.
            double maxy = 0.000001;
            double maxx = 0.000001;
            // Every analogue entry is checked, not only the six drawn ones, and each is divided by
            // m_In; only maxy is updated from them.
            for (int i = 0; i < m_AnalogueData.Count; i++)
            {
                if (Math.Abs(m_AnalogueData[i].Value/m_In)>=maxy)
                {
                    maxy = Math.Abs(m_AnalogueData[i].Value)/m_In;
                }
            }
            if (maxy <0)
            {
                maxy = 0;
            }
            // The characteristic also widens the range; maxx comes only from it, so measured
            // restraint values beyond the last characteristic point fall outside the view.
            foreach (var item in m_Characteristic.SelectMany(t => t.Points))
            {
                if (item.Y > maxy)
                    maxy = item.Y;
                if (item.X > maxx)
                    maxx = item.X;
            }
            // An unchanged range skips the reassignment.
            if (maxy==MaxY && maxx==MaxX)
            {
                return;
            }
            // AutoScale is off while MaxX, MinX, MaxY and MinY change and is turned back on once
            // all four are set.
            AutoScale = false;
            MaxX = maxx;
            // Because maxx and maxy stay positive, MinX and MinY always become -0.1, leaving a
            // small margin left of and below the origin.
            if (MaxX>-0.1)
            {
                MinX = -0.1;
            }
            MaxY = maxy;
            if (MaxY>-0.1)
            {
                MinY = -0.1;
            }
            AutoScale = true;
        }

        /// <summary>
        /// Отрисовка лэйблов
        /// </summary>
        /// <param name="g">Графика</param>
        public override void DrawLabels(Graphics g)
        {
            if (CzgProtect == null)
            {
                return;
            }
            base.DrawLabels(g);
            // The Isr0 label sits just above the height m_U_Isr0, 5 pixels right of the Y axis;
            // values are shown with four decimals.
            var label = string.Format("{0}({1:F4})", CzgProtect.Settings[Isr0Index].Name, m_U_Isr0);
            SizeF sz = g.MeasureString(label, GraphControl.Font);
            g.DrawString(label, GraphControl.Font, Brushes.Blue, cx + 5, (float) (cy - m_U_Isr0*ScaleY - sz.Height - 1));
            if (isId5)
            {
                label = string.Format("{0}({1:F4})", CzgProtect.Settings[Int1Index].Name, Int1);
                sz = g.MeasureString(label, GraphControl.Font);
                // The Int labels are centred horizontally on their X positions, just above the X
                // axis.
                g.DrawString(label, GraphControl.Font, Brushes.Blue, (float)(cx + Int1 * ScaleX - sz.Width / 2), cy - sz.Height - 2);
                label = string.Format("{0}({1:F4})", CzgProtect.Settings[Int2Index].Name, Int2);
                sz = g.MeasureString(label, GraphControl.Font);
                g.DrawString(label, GraphControl.Font, Brushes.Blue, (float)(cx + Int2 * ScaleX - sz.Width / 2), cy - sz.Height - 2);
            } 
            else
            {
                label = string.Format("{0}({1:F4})", CzgProtect.Settings[BIndex].Name, m_U_B);
                sz = g.MeasureString(label, GraphControl.Font);
                // For the standard types the B label marks the restraint breakpoint above the X
                // axis.
                g.DrawString(label, GraphControl.Font, Brushes.Blue, (float)(cx + m_U_B * ScaleX - sz.Width / 2), cy - sz.Height - 2);
            }
            
        }

        /// <summary>
        /// Отрисовка границ работы защиты
        /// </summary>
        /// <param name="g">Графика</param>
        private void DrawCharachteristic(Graphics g)
        {
            foreach (var data in m_Characteristic)
            {
                // Characteristic points are in nominal units and are mapped to pixels the same way
                // as the measured points.
                var pts=new PointF[data.Points.Length];
                for (var i = 0; i < data.Points.Length; i++)
                {
                    pts[i] = new PointF((float)(cx+ScaleX*data.Points[i].X), (float)(cy-ScaleY*data.Points[i].Y));
                }
                switch (data.Type)
                {
                    case LineType.PolyGon:
                        g.DrawPolygon(Pens.Blue, pts);
                        break;
                    case LineType.PolyLine:
                        // Only a polyline longer than four points is shaded, which matches the
                        // six-point standard characteristic; its first four points plus a point on
                        // the Y axis at the height of point 3 outline the area from the axis to
                        // the B breakpoint, up to Y = 5. The four-point B_ID5 line is outlined
                        // only.
                        if (pts.Length>4)
                        {
                            g.FillPolygon(Brushes.Thistle,
                                          new[] {pts[0], pts[1], pts[2], pts[3], new PointF(cx + 0.01f, pts[3].Y)},
                                          FillMode.Winding);
                        }
                        
                        // The outline follows every point, so the repeated breakpoint draws a
                        // vertical line up to 5 and back before the last slope.
                        g.DrawLines(Pens.Blue, pts);
                        break;
                }
            }
        }

        /// <summary>
        /// Перерасчет данных
        /// </summary>
        public override void CalculateData()
        {
            // Only m_Points is reset here.
            m_Points.Clear();
        }

        /// <summary>
        /// Перерасчет данных
        /// </summary>
        private void ReCalcPoints()
        {
            // Rebuilds the pixel copy of m_CirclePoints from the current origin and scale.
            m_ScaledCirclePoints.Clear();
            foreach (PointF p in m_CirclePoints)
            {
                m_ScaledCirclePoints.Add(new PointF((float)(cx + ScaleX * p.X), (float)(cy - ScaleY * p.Y)));
            }
        }

        /// <summary>
        /// Изменить размеры
        /// </summary>
        public override void ReScale()
        {
            ReCalcPoints();
            base.ReScale();
        }

        /// <summary>
        /// Получить список характеристик защиты
        /// </summary>
        /// <param name="czgprotect"></param>
        /// <returns></returns>
        public static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            var result = new List<ProtCharacteristicData>();
            if (czgprotect!=null)
            {
                // Without inputs the nominal is 1; settings not given in nominal units are divided
                // by it so all coordinates are in nominals.
                double nom = (czgprotect.InputCount > 0) ? czgprotect.Inputs[0].Nominal : 1;
                double i0 = 0;
                if (czgprotect.Settings.Count > Isr0Index)
                {
                    i0 = (czgprotect.Settings[Isr0Index].UnitMode == UnitMode.Nominal) ? czgprotect.Settings[Isr0Index].Value : czgprotect.Settings[Isr0Index].Value/nom;
                }
                double k = 0;
                if (czgprotect.Settings.Count > KtminIndex)
                {
                    k = (czgprotect.Settings[KtminIndex].UnitMode == UnitMode.Nominal) ? czgprotect.Settings[KtminIndex].Value : czgprotect.Settings[KtminIndex].Value/ nom;
                }
                double b = 0;
                if (czgprotect.Settings.Count > BIndex)
                {
                    b = (czgprotect.Settings[BIndex].UnitMode == UnitMode.Nominal) ? czgprotect.Settings[BIndex].Value : czgprotect.Settings[BIndex].Value / nom;
                }
                double iot = 0;
                if (czgprotect.Settings.Count > IntIndex)
                {
                    iot = (czgprotect.Settings[IntIndex].UnitMode == UnitMode.Nominal) ? czgprotect.Settings[IntIndex].Value : czgprotect.Settings[IntIndex].Value / nom;
                }
                // Example with nom 1, i0 0.3, iot 1, b 3, k 0.5: points (0,0.3), (1,0.3), (3,1.3),
                // (3,5), (3,1.3), (5,2.3); the slope line is k*nom*(x-iot)+i0, and the fourth
                // point draws the vertical B boundary up to 5.
                var points=new List<PointF>
                    {
                        new PointF(0, (float) i0),
                        new PointF((float) iot, (float) i0),
                        new PointF((float) b, (float) (k*nom*(b-iot)+i0)),
                        new PointF((float) b, 5),
                        new PointF((float) b, (float) (k*nom*(b-iot)+i0)),
                        new PointF(5, (float) (k*nom*(5-iot)+i0))
                    };
                result.Add(new ProtCharacteristicData(points.ToArray(), LineType.PolyLine));
            }
            return result;
        }

        /// <summary>
        /// Builds the B_ID5 line: flat at Isr0 up to Int1, rising with slope Kt1 to Int2, then with
        /// slope Kt2 for one more nominal.
        /// </summary>
        public static List<ProtCharacteristicData> GetId5Characteristic(CzgProtect2 czgprotect)
        {
            var result = new List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                double nom = (czgprotect.InputCount > 0) ? czgprotect.Inputs[0].Nominal : 1;
                double i0 = 0;
                if (czgprotect.Settings.Count > Isr0Index)
                {
                    i0 = (czgprotect.Settings[Isr0Index].UnitMode == UnitMode.Nominal) ? czgprotect.Settings[Isr0Index].Value : czgprotect.Settings[Isr0Index].Value / nom;
                }
                double I1 = 0;
                if (czgprotect.Settings.Count > Int1Index)
                {
                    I1 = (czgprotect.Settings[Int1Index].UnitMode == UnitMode.Nominal) ? czgprotect.Settings[Int1Index].Value : czgprotect.Settings[Int1Index].Value / nom;
                }
                double I2 = 0;
                if (czgprotect.Settings.Count > Int2Index)
                {
                    I2 = (czgprotect.Settings[Int2Index].UnitMode == UnitMode.Nominal) ? czgprotect.Settings[Int2Index].Value : czgprotect.Settings[Int2Index].Value / nom;
                }
                // Kt1 and Kt2 are read without a count check and used as plain slopes, with no
                // unit conversion.
                double kt1 = czgprotect.Settings[Kt1Index].Value;
                double kt2 = czgprotect.Settings[Kt2Index].Value;
                // Example with i0 0.3, I1 1, I2 3, kt1 0.5, kt2 0.8: maxY = 0.5*2+0.3 = 1.3 and
                // maxX = 4, giving points (0,0.3), (1,0.3), (3,1.3), (4,2.1).
                float maxY = (float)(kt1 * (I2 - I1) + i0);
                float maxX = (float)I2 + 1;
                var points = new List<PointF>
                    {
                        new PointF(0, (float) i0),
                        new PointF((float) I1, (float) i0),
                        new PointF((float) I2, maxY),
                        new PointF(maxX, (float) (kt2*(maxX-I2)+maxY))
                    };
                result.Add(new ProtCharacteristicData(points.ToArray(), LineType.PolyLine));
            }
            return result;
        }
    }
}
