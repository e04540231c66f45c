using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures
{
    /// <summary>
    /// Элемент графики, набор связанных точек - многоугольник
    /// </summary>
    [Serializable]
    public class PolyLine : Figure
    {
        /// <summary>
        /// Множество точек графики
        /// </summary>
        public IList<Point> Points { get; private set; }

        /// <summary>
        /// Полигон для контроля захвата/сбоса границ
        /// </summary>
        public override System.Drawing.Rectangle Bounds
        {
            get
            {
                // Min and Max throw on an empty list, so a PolyLine built from null or no points
                // has no usable Bounds.
                Int32 xMin = Points.Select(item => item.X).Min();
                Int32 yMin = Points.Select(item => item.Y).Min();
                // Despite the names these are width and height, e.g. X from 2 to 10 gives X 2 with
                // width 8.
                Int32 xMax = Points.Select(item => item.X).Max() - xMin;
                Int32 yMax = Points.Select(item => item.Y).Max() - yMin;
                return new System.Drawing.Rectangle(xMin, yMin, xMax, yMax);
            }
        }

        /// <summary>
        /// Конструктор элемента графики, набор связанных точек - многоугольник
        /// </summary>
        public PolyLine(params Point[] points)
        {
            Points = points ?? new Point[0];
        }

        /// <summary>
        /// Рисование вектора
        /// </summary>
        public override void Paint(IFigurePainter painter)
        {
            painter.Paint(this);
        }

        /// <summary>
        /// Полигон масштабированный по коэффициентам <paramref name="resizeFactor"/>
        /// </summary>
        public override Figure GetResized(PointF resizeFactor)
        {
            // Coordinates are truncated toward zero after scaling, e.g. 7 × 0.5 gives 3.
            return new PolyLine(Points
                .Select(point => 
                    new Point((Int32)(point.X * resizeFactor.X), (Int32)(point.Y * resizeFactor.Y)))
                .ToArray());
        }
    }
}
