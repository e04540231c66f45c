/*
 * Plots, on a WinForms control, one hatched bar per input phase of a protection, with each bar's
 * height taken from that phase's amplitude. Behind the bars lies a hatched band between two
 * threshold levels, m_U_Srab and m_U_Return. Setting czgProtect derives both levels from the
 * protection's first two settings and collects the phase vectors into m_Vectors, and CalculateData
 * turns those vectors into pixel heights in m_Points. A paint with the graph part enabled first
 * runs CalcMax to fit the vertical range, then draws the axes, the threshold labels and the bars.
 * GetCharacteristic separately returns a fixed-width rectangle polygon sized from the first
 * setting's maximum.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.ARMLib.Debug;
using Melrevio.ARM.Classes;
using Melrevio.ARM.Properties;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.ARM.ARMGraph
{
    public class ReactingBodyGraph : ProtectGraphic
    {

        /// <summary>
        /// Position in UstavkaList of the coefficient that is multiplied by m_U_Srab to give
        /// m_U_Return.
        /// </summary>
        public static int KReturnIndex = 1;
        /// <summary>
        /// Position in UstavkaList of the setting whose value, scaled to absolute units, becomes
        /// m_U_Srab.
        /// </summary>
        public static int SrabIndex = 0;
        private readonly Font m_VectValueFont;
        private CZGReactingBody czgReactingBody;
        private CZGProtect m_czgProtect;

        /// <summary>
        /// m_U_Srab is in absolute units and m_U_Return is derived from it. Both are set only by
        /// the czgProtect setter and read by Draw, DrawLabels and CalcMax.
        /// </summary>
        private double
          m_U_Max,
          m_U_Return,
          m_U_Srab;//Расчетная уставка срабатывания

        /// <summary>
        /// Защита.
        /// </summary>
        public new CZGProtect czgProtect
        {
            get { return m_czgProtect; }
            set
            {
                // Assigning the protection already held does nothing, so the levels and vector
                // list are not rebuilt.
                if (m_czgProtect != value)
                {
                    m_czgProtect = value;
                    if (m_czgProtect != null)
                    {
                        czgReactingBody = m_czgProtect as CZGReactingBody;
                        // A protection that is not a CZGReactingBody leaves czgReactingBody null
                        // and keeps the old levels and vectors. Draw and DrawLabels then return
                        // without drawing.
                        if (czgReactingBody == null)
                            return;
                        double uSrabPU = m_czgProtect.UstavkaList[SrabIndex].Value;
                        double kVoz = m_czgProtect.UstavkaList[KReturnIndex].Value;
                        // For a relative setting, for example 0.8 with a first-input nominal of
                        // 100, m_U_Srab becomes 80. An absolute setting is used as it is.
                        if (m_czgProtect.UstavkaList[SrabIndex].UnitType == ProtectUstavkaUnitType.Absolute)
                            m_U_Srab = uSrabPU;
                        else
                        {
                            if (czgReactingBody.InputList[0] != null && czgReactingBody.InputList[0].Binding != null)
                                m_U_Srab = uSrabPU * czgReactingBody.InputList[0].Binding.Nominal;
                        }
                        // With a coefficient of 1.05 and m_U_Srab of 80, the return level is 84,
                        // so it can lie above or below m_U_Srab.
                        m_U_Return = kVoz * m_U_Srab;

                        m_Vectors.Clear();
                        for (int i = 0; i < m_czgProtect.InputList.Count; i++)
                        {
                            CZGVector czgVector = m_czgProtect.InputList[i].Binding;

                            if (czgVector != null)
                            {
                                // A three-phase input adds three entries to m_Vectors, taken from
                                // consecutive vectors of the configuration's VectorList, starting
                                // at the bound one.
                                int phs = 1;
                                if (m_czgProtect.InputList[i].PhaseUsing == ProtectInputPhaseUsingType.Three)
                                    phs = 3;

                                int vectorIndex = czgVector.Index;
                                for (int j = 0; j < phs; j++)
                                {
                                    var vectData = new ProtectVectorData();
                                    // K comes from the vector before virtual resolution, while the
                                    // offset and the stored pair use the virtual vector's source.
                                    vectData.K = czgVector.Transformation;
                                    CZGVector currentVector = czgVector;
                                    CZGVirtualVector virtualVector = currentVector as CZGVirtualVector;
                                    if (virtualVector != null)
                                        currentVector = virtualVector.SourceVector;
                                    vectData.Offset = CommFunc.CalcXYIndex(m_czgConfig, 0, m_czgConfig.VectorList.Count - 1, currentVector.Index);
                                    m_Vectors.Add(new ProtVectPair(currentVector, vectData));

                                    // When the current vector is last in VectorList, the remaining
                                    // phases reuse that same vector.
                                    if (m_czgConfig.VectorList.IndexOf(czgVector) + 1 < m_czgConfig.VectorList.Count)
                                    {
                                        czgVector = m_czgConfig.VectorList[m_czgConfig.VectorList.IndexOf(czgVector) + 1];
                                        vectorIndex = czgVector.Index;
                                    }
                                }
                            }
                            else
                                DebugManager.AppendDebugMessageWithLevel(Resources.ReactingBodyGraphZeroVectorWhenDrawingReactingBody, DebugLevel.Error);

                            // These bounds are reassigned with the same values for every input.
                            // CalcMax later replaces MaxY and MinY on paint.
                            MaxX = 1.0;
                            MinX = -0.07;
                            MaxY = m_czgProtect.UstavkaList[SrabIndex].Max + 1;
                            // For an absolute setting with a bound first input, the top is the
                            // setting maximum times the nominal. For example, a maximum of 2 and a
                            // nominal of 100 give 200.
                            if (czgReactingBody.UstavkaList[SrabIndex].UnitType == ProtectUstavkaUnitType.Absolute && czgReactingBody.InputList[0].Binding != null)
                            {
                                m_U_Max = (czgReactingBody.UstavkaList[SrabIndex].Max) * (czgReactingBody.InputList[0].Binding.Nominal);
                                MaxY = m_U_Max;
                            }
                            MinY = -0.07;
                        }
                        return;
                    }
                    czgReactingBody = null;
                }
            }
        }

        private readonly List<PointF> m_CirclePoints = new List<PointF>();
        private readonly List<PointF> m_Points = new List<PointF>();
        private readonly List<PointF> m_ScaledCirclePoints = new List<PointF>();

        /// <summary>
        /// Конструктор графика характеристики реагирующего органа
        /// </summary>
        public ReactingBodyGraph(Control control, CZGConfig czgconfig, CZGProtect czgprotect) : base(control, czgconfig)
        {
            //Запоминаем конфигурацию
            this.czgConfig = czgconfig;
            //Запоминаем защиту для расчета точек характеристики
            this.czgProtect = czgprotect;

            // Value labels use the control's font family at 12 points, so GraphControl must
            // already be available from the base constructor.
            m_VectValueFont = new Font(GraphControl.Font.FontFamily, 12f);

            ProportionNegX = 0.05;
            ProportionNegY = 0.05;

            // Event handlers are attached only when a control is given, and Dispose detaches them.
            if (control != null)
            {
                //Соединяем компоненты
                control.Resize += OnResize;
                control.Paint += OnPaint;
            }
        }

        /// <summary>
        /// Вызывается при необходимости перерисовки компонента
        /// </summary>
        /// <param name="g">Графическое устройство для рисования</param>
        public override void Draw(Graphics g)
        {
            // Nothing is drawn until a CZGReactingBody protection has been assigned.
            if (czgReactingBody == null)
                return;

            double calculatedUMax = m_U_Srab;
            double calculatedUVoz = m_U_Return;

            // The smaller level is kept in minPointCalc and minPoint is reused for the larger one.
            // The band therefore runs from the larger level at x = 0.1 to the smaller level at x =
            // 1.1, whichever setting is bigger.
            double minPoint = Math.Min(calculatedUMax, calculatedUVoz);
            double minPointCalc = minPoint;
            minPoint = Math.Max(calculatedUMax, calculatedUVoz);

            PointF orangeP1 = CalcRealPoint(new PointF(0.1f, (float)minPoint));
            PointF orangeP2 = CalcRealPoint(new PointF(1.1f, (float)minPointCalc));

            // Hatched band between the two threshold levels. With levels 80 and 84, it covers 80
            // to 84.
            g.FillRectangle(new HatchBrush(HatchStyle.ForwardDiagonal, Color.Blue, Color.Yellow), orangeP1.X, orangeP1.Y, orangeP2.X - orangeP1.X, orangeP2.Y - orangeP1.Y);

            float start = 0.3f;
            float width = 0.5f;

            // One bar spans 0.3 to 0.8. For n bars, each is (MaxX − 0.1n)/n wide with a 0.1 gap
            // before it. With n = 3 and MaxX = 1.0, the width is about 0.233 and the bars start at
            // 0.1, 0.433 and 0.767.
            if (m_Points.Count > 1)
            {
                width = (float)((MaxX - 0.1f * m_Points.Count) / m_Points.Count);
                start = 0.1f;
            }


            for (int i = 0; i < m_Points.Count; i++)
            {

                // m_Points[i].Y is already in pixels, from CalculateData, so it serves directly as
                // the bar height rising from the baseline cy.
                g.FillRectangle(new HatchBrush(HatchStyle.BackwardDiagonal, Color.Green, Color.Red), cx + (float)(start * ScaleX), cy - m_Points[i].Y, (float)(width * ScaleX), m_Points[i].Y);//зеленый прямоугольник
                if (m_Vectors.Count > i)
                {
                    // The label shows the amplitude to seven decimals, centred on its bar just
                    // above the baseline. Bars without a matching m_Vectors entry get no label.
                    string str = string.Format("{0:F7}", m_Vectors[i].ProtectVectorData.Ch_amp_abs);
                    SizeF size = g.MeasureString(str, m_VectValueFont);
                    g.DrawString(str, m_VectValueFont, Brushes.Blue, cx + (float)(start * ScaleX + ((width * ScaleX) - size.Width) / 2.0), cy - 1 - size.Height);
                }

                start += width + 0.1f;

            }

            // Green lines are drawn at the screen heights of the larger and smaller threshold
            // levels.
            g.DrawLine(Pens.Green, (float)(-0.1f * ScaleX), orangeP1.Y, (float)(1.1f * ScaleX), orangeP1.Y);
            g.DrawLine(Pens.Green, (float)(-0.1f * ScaleX), orangeP2.Y, (float)(1.1f * ScaleX), orangeP2.Y);
        }

        /// <summary>
        /// Обработка события изменения размеров компонента
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Обработка события перерисовки компонента
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                // With the graph part disabled the handler draws nothing at all, including no
                // clearing or axes.
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    // The vertical range is refitted before any drawing so that axes, labels and
                    // bars share the same scale.
                    CalcMax();

                    if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                        e.Graphics.Clear(GraphControl.BackColor);
                    if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)//координатные оси
                        DrawAxis(e.Graphics);
                    if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
                        DrawLabels(e.Graphics);
                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                    {
                        DrawCharachteristic(e.Graphics);
                        Draw(e.Graphics);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any drawing failure is logged instead of escaping the paint handler.
                DebugManager.AppendDebugMessageWithLevel(Resources.ReactingBodyGraph_ErrorDrawingReactingBody, ex, DebugLevel.Error);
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
            m_VectValueFont?.Dispose();
        }

        private void CalcMax()
        {

            // Starting at a tiny positive value keeps the range non-zero when there are no
            // vectors.
            double max = 0.000001;
            for (int i = 0; i < m_Vectors.Count; i++)
            {
                // The range is fitted to ProtectVectorData.Value, while the bars show Ch_amp_abs.
                if (Math.Abs(m_Vectors[i].ProtectVectorData.Value) >= max)
                    max = Math.Abs(m_Vectors[i].ProtectVectorData.Value);
            }
            if (max < 0)
                max = 0;

            // Each threshold gets 10% headroom. For example, a vector value of 50 with levels 80
            // and 84 gives max = 92.4.
            if ((czgProtect.UstavkaList.Count > SrabIndex) && (((1.1) * m_U_Srab) > max))
                max = 1.1 * m_U_Srab;

            if ((czgProtect.UstavkaList.Count > KReturnIndex) && (((1.1) * m_U_Return) > max))
                max = 1.1 * m_U_Return;

            // The bounds change only when the fitted top differs from MaxY, with AutoScale turned
            // off during the assignment and turned back on afterwards.
            if (max != MaxY)
            {
                AutoScale = false;
                MaxY = max;
                MinY = -0.1;
                AutoScale = true;
            }
        }

        /// <summary>
        /// Вызывается при необходимости перерисовки меток координатной сетки.
        /// </summary>
        public override void DrawLabels(Graphics g)
        {
            if (czgReactingBody == null)
                return;

            double calculatedUMax = m_U_Srab;
            double calculatedUVoz = m_U_Return;

            // The label of the larger level goes above its line and the label of the smaller goes
            // below, so the two do not overlap. When the levels are equal, the m_U_Srab label goes
            // below.
            if (calculatedUMax > calculatedUVoz)
            {
                string str = string.Format("{0}({1:F4})", czgReactingBody.UstavkaList[SrabIndex].Name, calculatedUMax);
                SizeF size = g.MeasureString(str, GraphControl.Font);
                g.DrawString(str, GraphControl.Font, Brushes.Black, cx + 5 + size.Width, (float)(cy - (calculatedUMax * ScaleY) - size.Height - 1));

                str = string.Format("{0}({1:F4})", czgReactingBody.UstavkaList[KReturnIndex].Name, calculatedUVoz);
                size = g.MeasureString(str, GraphControl.Font);
                g.DrawString(str, GraphControl.Font, Brushes.Black, cx + 5 + size.Width, (float)(cy - (calculatedUVoz * ScaleY) + 1));
            }
            else
            {
                string str = string.Format("{0}({1:F4})", czgReactingBody.UstavkaList[SrabIndex].Name, calculatedUMax);
                SizeF size = g.MeasureString(str, GraphControl.Font);
                g.DrawString(str, GraphControl.Font, Brushes.Black, cx + 5 + size.Width, (float)(cy - (calculatedUMax * ScaleY) + 1));

                str = string.Format("{0}({1:F4})", czgReactingBody.UstavkaList[KReturnIndex].Name, calculatedUVoz);
                size = g.MeasureString(str, GraphControl.Font);
                g.DrawString(str, GraphControl.Font, Brushes.Black, cx + 5 + size.Width, (float)(cy - (calculatedUVoz * ScaleY) - size.Height - 1));
            }
        }

        /// <summary>
        /// Рисует фигуру характеристики
        /// </summary>
        /// <param name="g"></param>
        private static void DrawCharachteristic(Graphics g)
        {

        }

        /// <summary>
        /// Builds one point per vector at x = 0.55. Y is stored already multiplied by ScaleY, so
        /// the heights go stale if ScaleY changes before this runs again.
        /// </summary>
        public override void CalculateData()
        {
            m_Points.Clear();
            int vectorsCount = m_Vectors.Count;
            for (int i = 0; i < vectorsCount; i++)
            {
                m_Points.Add(new PointF(0.55f, (float)(ScaleY * m_Vectors[i].ProtectVectorData.Ch_amp_abs)));
            }
        }

        private void ReCalcPoints()
        {
            m_ScaledCirclePoints.Clear();
            for (int i = 0; i < m_CirclePoints.Count; i++)
            {
                // Converts graph units to screen pixels around the origin (cx, cy), with Y flipped
                // so that larger values sit higher.
                m_ScaledCirclePoints.Add(new PointF((float)(cx + ScaleX * m_CirclePoints[i].X), (float)(cy - ScaleY * m_CirclePoints[i].Y)));
            }
        }

        public override void ReScale()
        {
            ReCalcPoints();
            base.ReScale();
        }

        /// <summary>
        /// Подсчитывает числовое значение характеристики срабатывания
        /// </summary>
        /// <param name="czgprotect">Защита</param>
        /// <returns>Возвращает числовые данные о характеристиках</returns>
        public static List<ProtCharacteristicData> GetCharacteristic(CZGProtect czgprotect)
        {
            // A null protection gives an empty list.
            var ret = new List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                var tempPoints = new List<PointF>();

                // The rectangle runs from x 0.1 to 0.6 and from 0 to the setting maximum plus 0.5.
                // A maximum of 2 gives corners (0.1, 0) and (0.6, 2.5), without scaling by any
                // nominal.
                tempPoints.Add(new PointF(0.1f, 0.0f));
                tempPoints.Add(new PointF(0.1f, (float)czgprotect.UstavkaList[SrabIndex].Max + 0.5f));
                tempPoints.Add(new PointF(0.6f, (float)czgprotect.UstavkaList[SrabIndex].Max + 0.5f));
                tempPoints.Add(new PointF(0.6f, 0.0f));

                ret.Add(new ProtCharacteristicData(tempPoints.ToArray(), LineType.PolyGon));
            }
            return ret;
        }

    }
}
