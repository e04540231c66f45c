/*
 * Draws a dashed rectangular frame with its Name as a caption in the top-right corner, boxed off
 * by a dashed corner line. The dashed pen and the text brush come from the inherited Pen and are
 * rebuilt on every SetColor. GetRegion covers the body and, once a canvas exists, the measured
 * caption rectangle too. EndResize commits the emulation size and invalidates the old and the new
 * bounds. Dispose releases the dashed pen once.
 */
namespace LogicEditor.Graph.LogicElements
{
    using System;
    using System.Drawing;
    using Syrotec.AltFXtension;

    /// <summary>
    /// Рамка
    /// </summary>
    [Serializable]
    public class Frame : RealLogicSchemeElement
    {
        /// <summary>Кисть для отрисовки текста.</summary>
        private Brush _textBrush;
        /// <summary>
        /// Owned dashed border pen, changed in place by UpdateBorderPen and released in Dispose.
        /// </summary>
        private Pen _borderPen;
        /// <summary>
        /// Lets the pen be released only on the first Dispose call.
        /// </summary>
        private bool _disposed;

        /// <summary>Границы рамки.</summary>
        public Rectangle ContainerBounds => Bounds;

        /// <summary>Создает экземпляр класса <see cref="Frame"/>.</summary>
        public Frame()
        {
            // Draw uses both fields without null checks, so they are set here.
            UpdateBorderPen();
            UpdateTextBrush();
        }

        #region Overrides of LogicSchemeObject

        /// <summary>Отрисовывает элемент.</summary>
        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;

            Canvas.DrawRectangle(_borderPen, Left, Top, Width, Height);
            var nameSize = Canvas.MeasureString(Name, CaptionFont);
            // When the name measures as empty, a 6 by 16 size is used instead, so the corner line
            // still has height. Example: an empty name with Width 100 gives a caption left of
            // Left+84 and a 16 px vertical line.
            if (nameSize.IsEmpty) nameSize = new SizeF(6, 16);
            // The caption is right-aligned with a 10 px margin but stays at least 2 px from the
            // left edge.
            var lblLeft = Left + Math.Max(Width - nameSize.Width - 10, 2);
            var lblTop = Top;
            Canvas.DrawString(Name, CaptionFont, _textBrush, lblLeft, lblTop);

            // Draws the L-shaped divider: down from the top edge 2 px left of the caption, then
            // right to the frame's right edge, clipped to the frame height.
            Canvas.DrawLines(
                _borderPen,
                new[] { new PointF(lblLeft - 2, Top), new PointF(lblLeft - 2, lblTop + Math.Min(nameSize.Height, Height)), new PointF(Left + Width, lblTop + Math.Min(nameSize.Height, Height)) });
        }

        /// <summary>Область значений элемента.</summary>
        public override SimpleRegion GetRegion(bool emulation)
        {
            var region = base.GetRegion(emulation);
            // The emulation branch uses the emulation location and size; the other branch uses the
            // absolute location and the scaled size.
            var rect = emulation
                ? new Rectangle(GetAbsoluteEmulationLocation(), EmulationSize)
                : new Rectangle(GetAbsoluteLocation(), ScaledSize);
            region.Union(rect);
            // Measuring the caption needs a canvas; without one only the body is covered.
            if (Canvas == null) return region;
            var nameSize = Canvas.MeasureString(Name, CaptionFont);
            var origLoc = emulation ? GetAbsoluteEmulationLocation() : GetAbsoluteLocation();
            // The caption position uses the emulation width or the unscaled Size.Width.
            var origWidth = emulation ? EmulationSize.Width : Size.Width;
            var lblLeft = origLoc.X + Math.Max(origWidth - nameSize.Width - 10, 2);
            var lblTop = origLoc.Y;
            // The caption rectangle is rounded outward, flooring the left edge and ceiling the
            // size plus one pixel. Example: a left of 310.4 and a width of 89.2 give X 310 and
            // width 91.
            var region10 = new Rectangle((int)Math.Floor(lblLeft), lblTop, (int)Math.Ceiling(nameSize.Width) + 1, (int)Math.Ceiling(nameSize.Height) + 1);
            region.Union(region10);

            return region;
        }

        public override void DrawXorShape(double scaleFactor)
        {
            if (Canvas != null)
            {
                // Dotted white XOR outline at the emulation bounds, with the pen width truncated
                // to an int.
                GDIMethods.DrawXORRectangle(Canvas, (int)Pen.Width, Color.White, new Rectangle(EmulationLocation, EmulationSize), PenStyles.PS_DOT, scaleFactor);
            }
        }

        protected override void SetColor(Color color)
        {
            // The base call runs first so that Pen holds the new colour before both pens are
            // rebuilt.
            base.SetColor(color);
            UpdateBorderPen();
            UpdateTextBrush();
        }

        private void UpdateBorderPen()
        {
            if (_borderPen == null)
                _borderPen = new Pen(Pen.Color, Pen.Width);
            else
            {
                _borderPen.Color = Pen.Color;
                _borderPen.Width = Pen.Width;
            }
            // Dashes of 6 and gaps of 3, in multiples of the pen width, are reapplied on every
            // update.
            _borderPen.DashPattern = new float[] { 6, 3 };
        }

        private void UpdateTextBrush()
        {
            _textBrush = Pen.Brush;
        }

        /// <summary>
        /// Persisted under the runtime type name unless a derived class overrides this.
        /// </summary>
        public virtual string ElementTypeNameForPersisting => GetType().Name;

        internal override void EndResize()
        {
            // Old bounds are captured before Size changes so both the vacated area and the new
            // area are invalidated.
            var oldBounds = GetAllBounds();
            Size = EmulationSize;
            oldBounds.Each(OnRegionChanged);
            GetAllBounds().Each(OnRegionChanged);
        }

        #endregion
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Only the pen this object created is released; base.Dispose still runs on every
                // call.
                _borderPen?.Dispose();
                _disposed = true;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
