/*
 * Draws a protection characteristic straight onto a WinForms control, with current in mA on X and
 * resistance in kΩ on Y. Initialize reads the characteristic points from the protection settings.
 * The Paint handler then rescales and draws the filled characteristic, the axes and the labels,
 * depending on the DrawParts flags, and marks the calculated measure point. The handlers are
 * attached in the constructor to the control passed in and detached from GraphControl in Dispose.
 * Initialize must run before the first paint, because CalcMax reads _characteristic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Melrevio.ARM.ARMGraph;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2.Protects;
using System.Windows.Forms;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.ARMLib.Terminals.TerminalE3;
using System.Drawing.Drawing2D;

namespace Melrevio.ARM.ARMGraph2
{
    public class Un100Graph : ProtectGraphic2
    {

        /// <summary>
        /// Holds a single polyline built by GetCharacteristic; replaced on each Initialize.
        /// </summary>
        private List<ProtCharacteristicData> _characteristic;
        
        public Un100Graph(Control control, Terminal terminal, CzgProtect2 czgprotect)
            : base(control, terminal, czgprotect)
        {
            AxisXLabel = "I, mA";
            AxisYLabel = "R, kOm";
            ProportionNegX = 0.05;
            ProportionNegY = 0.05;

            if (control != null)
            {
                control.Resize += OnResize;
                control.Paint += OnPaint;
            }
        }

        /// <summary>
        /// Runs the base initialization first, then builds the characteristic and the axis maxima
        /// from the protection's settings.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            _characteristic = GetCharacteristic(m_czgProtect);

            CalcMax();
        }

        /// <summary>
        /// Detaches the Resize and Paint handlers from GraphControl before base disposal, so they
        /// stop being called on the control.
        /// </summary>
        public override void Dispose()
        {
            if (GraphControl != null)
            {
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }

            base.Dispose();
        }

        /// <summary>
        /// Создает список точек характеристик
        /// </summary>
        /// <returns> список точек характеристик </returns>
        private static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {

            //  Кол-во точек
            var cnt = Convert.ToInt32(czgprotect.Settings[3].Value);

            // Точки
            //******

            var points = new List<PointF>();

            // Settings[3] holds the point count, and the points follow as X,Y pairs from
            // Settings[4]. For example, a count of 3 reads (S4,S5), (S6,S7) and (S8,S9). A count
            // of zero gives an empty point array.
            for (var i = 0; i < cnt; i++)
            {
                var fromIndex = 4 + (i * 2);
                points.Add(new PointF((float)czgprotect.Settings[fromIndex].Value, (float)czgprotect.Settings[fromIndex + 1].Value));
            }

            var charracteristic = new List<ProtCharacteristicData>();

            charracteristic.Insert(0, new ProtCharacteristicData(points.ToArray(), LineType.PolyLine));
            return charracteristic;
        }

        // Обработчик изменения размера окна
        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        // Обработчик обновления изображения
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn unless the Graph flag is set, so the later Graph check always
            // passes once this point is reached.
            if (!DrawParts.HasFlag(DrawPart.Graph)) return;

            // The maxima are recomputed on every paint, so changes to the characteristic show
            // without calling ReScale.
            CalcMax();

            if (DrawParts.HasFlag(DrawPart.ClearBack))
            {
                e.Graphics.Clear(GraphControl.BackColor);
            }
                        
            if (DrawParts.HasFlag(DrawPart.Graph))
            {
                DrawCharachteristic(e.Graphics);
            }

            if (DrawParts.HasFlag(DrawPart.Axis))
            {
                DrawAxis(e.Graphics);
            }

            if (DrawParts.HasFlag(DrawPart.Labels))
            {
                DrawLabels(e.Graphics);
            }
        }

        // Расчет масштабных коэффициентов
        private void CalcMax()
        {
            // With a point count of zero in the settings the maxima default to zero.
            MaxX = (from t in _characteristic from x in t.Points select x.X).DefaultIfEmpty().Max();
            // The minima are fixed at -0.1 whatever the data, which keeps a small margin left of
            // and below the origin.
            MinX = -0.1;

            MaxY = (from t in _characteristic from x in t.Points select x.Y).DefaultIfEmpty().Max();
            MinY = -0.1;
        }

        // Рисует характеристику на поле графика
        private void DrawCharachteristic(Graphics g)
        {
            foreach (var d in _characteristic)
            {
                var points = new PointF[d.Points.Length];

                for (var i = 0; i < d.Points.Length; i++)
                {
                    // Maps data coordinates to pixels around the origin (cx, cy). Y is subtracted
                    // because screen Y grows downwards.
                    points[i] = new PointF((float)(cx + ScaleX * d.Points[i].X), (float)(cy - ScaleY * d.Points[i].Y));
                }

                switch (d.Type)
                {
                    case LineType.PolyGon:
                        g.DrawPolygon(Pens.Blue, points);
                        break;
                    case LineType.PolyLine:
                        if (points.Length != 0)
                        {
                            var pointsList = new List<PointF>();
                            pointsList.AddRange(points);
                            // Closes the fill area with an extra point at the last point's X and
                            // the first point's Y, so the region between the line and that
                            // horizontal edge is shaded.
                            pointsList.Add(new PointF(points[points.Length - 1].X, points[0].Y));
                            g.FillPolygon(Brushes.Thistle, pointsList.ToArray(), FillMode.Winding);
                            // A single point can be filled but not outlined, because DrawLines
                            // needs at least two points.
                            if (points.Length > 1)
                                g.DrawLines(Pens.Blue, points);
                        }
                        break;
                }

                // Точка с расчетом
                if (m_CalcMeasures.Count >= 2)
                {
                    // Red 10-pixel dot centred on the calculated (X, Y) measure, with its
                    // coordinates printed to four decimals up and to the right. Because this is
                    // inside the loop, it is drawn once per characteristic entry.
                    g.FillEllipse(Brushes.Red, (float)(int)(cx + (m_CalcMeasures[0] * ScaleX) - 5), (float)(int)(cy - (m_CalcMeasures[1] * ScaleY) - 5), 10, 10);
                    g.DrawString(String.Format("[{0:F4};{1:F4}]", m_CalcMeasures[0], m_CalcMeasures[1]), GraphControl.Font, Brushes.DarkBlue, (float)(int)(cx + (m_CalcMeasures[0] * ScaleX) + 5), (float)(int)(cy - (m_CalcMeasures[1] * ScaleY) - 15));
                }

            }
        }
    }
}
