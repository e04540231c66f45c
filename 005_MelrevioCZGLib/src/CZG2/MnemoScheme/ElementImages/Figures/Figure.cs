using System;
using System.Drawing;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures
{
    /// <summary>
    /// Нарисованный вектор
    /// </summary>
    [Serializable]
    public abstract class Figure
    {
        /// <summary>
        /// Полигон для контроля захвата/сбоса границ
        /// </summary>
        public virtual System.Drawing.Rectangle Bounds => System.Drawing.Rectangle.Empty;

        /// <summary>
        /// Рисование вектора
        /// </summary>
        public virtual void Paint(IFigurePainter painter)
        {
            // Default drawing ignores any size and delegates to the painter.
            painter.Paint(this);
        }

        /// <summary>
        /// Рисование вектора
        /// </summary>
        public virtual void Paint(IFigurePainter painter, Size size)
        {
            // The size argument is not used here; the call is the same as Paint without a size.
            painter.Paint(this);
        }

        /// <summary>
        /// Вектор масштабированный по коэффициентам <paramref name="resizeFactor"/>
        /// </summary>
        public abstract Figure GetResized(PointF resizeFactor);
    }
}
