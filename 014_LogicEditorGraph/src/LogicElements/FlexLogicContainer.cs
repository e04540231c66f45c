/*
 * Draws a dashed rectangular container with its localized name as a caption in the top-right
 * corner, boxed off by a dashed corner line. The dashed pen and the text brush are built from the
 * inherited Pen in the constructor and rebuilt on every SetColor, so they follow the element's
 * colour. GetRegion adds the whole body rectangle to the base region, in either emulation or
 * scaled coordinates. EndResize commits the emulation size and reports both the old and the new
 * bounds as changed. Dispose releases the dashed pen once.
 */
namespace LogicEditor.Graph.LogicElements
{
    using System;
    using Syrotec.AltFXtension;
    using System.Drawing;

    /// <summary>
    /// Контейнер для гибкой логики <see cref="LogicalElement"/>.
    /// </summary>
    [Serializable]
    public class FlexLogicContainer : RealLogicSchemeElement
    {
        /// <summary>Кисть для отрисовки текста.</summary>
        private Brush _textBrush;
        /// <summary>
        /// Created on the first UpdateBorderPen call and changed in place on later calls; Dispose
        /// releases it.
        /// </summary>
        private Pen _borderPen;
        /// <summary>
        /// Lets Dispose release the pen only on its first call, while base.Dispose still runs on
        /// every call.
        /// </summary>
        private bool _disposed;

        /// <summary>Границы контейнера.</summary>
        public Rectangle ContainerBounds => Bounds;

        /// <summary>Границы заголовка контейнера.</summary>
        public Rectangle CaptionBounds => new Rectangle(Bounds.Left - 5, Bounds.Top - 5, Bounds.Width + 10, 20);

        public override bool CanBeCopiedByUser => false;

        /// <summary>Создает экземпляр класса <see cref="FlexLogicContainer"/>.</summary>
        public FlexLogicContainer()
        {
            // The same resource string is assigned again by SetDefaultNameForLocale, so the
            // default name can be reapplied later.
            Name = LogicEditor.Properties.Resources.FlexLogicContainer_FlexLogicContainer_Гибкая_логика;
            // Default container size is 400 by 300.
            Width = 400;
            Height = 300;

            // Draw uses both fields without null checks, so they must be set here, before the
            // first paint.
            UpdateBorderPen();
            UpdateTextBrush();
        }

        /// <summary>Устанавливает дефолтное имя на языке локализации.</summary>
        public void SetDefaultNameForLocale()
        {
            Name = LogicEditor.Properties.Resources.FlexLogicContainer_FlexLogicContainer_Гибкая_логика;
        }

        #region Overrides of LogicSchemeObject

        /// <summary>Отрисовывает элемент.</summary>
        public override void Draw(Rectangle rectangle)
        {
            // Nothing is drawn until a canvas is attached.
            if (Canvas == null)
                return;

            Canvas.DrawRectangle(_borderPen, Left, Top, Width, Height);
            var nameSize = Canvas.MeasureString(Name, CaptionFont);
            // The caption is right-aligned with a 10 px margin, but it never starts closer than 2
            // px to the left edge. Example: Width 400 and a name 90 wide give Left+300; a name 450
            // wide gives Left+2.
            var lblLeft = Left + Math.Max(Width - nameSize.Width - 10, 2);
            var lblTop = Top;
            Canvas.DrawString(Name, CaptionFont, _textBrush, lblLeft, lblTop);

            // Draws an L-shaped dashed line from the top edge, 2 px left of the caption, down to
            // the caption's bottom and then right to the container's right edge. Math.Min keeps
            // the line inside a container that is shorter than the text.
            Canvas.DrawLines(
                _borderPen,
                new[] { new PointF(lblLeft - 2, Top), new PointF(lblLeft - 2, lblTop + Math.Min(nameSize.Height, Height)), new PointF(Left + Width, lblTop + Math.Min(nameSize.Height, Height)) });
        }

        /// <summary>Область значений элемента.</summary>
        public override SimpleRegion GetRegion(bool emulation)
        {
            // The base region is widened by the full body rectangle.
            var region = base.GetRegion(emulation);
            // The emulation branch uses the emulation location and size, which EndResize later
            // commits to Size; the other branch uses the absolute location with the scaled size.
            var rect = emulation
                ? new Rectangle(GetAbsoluteEmulationLocation(), EmulationSize)
                : new Rectangle(GetAbsoluteLocation(), ScaledSize);
            region.Union(rect);

            return region;
        }

        public override void DrawXorShape(double scaleFactor)
        {
            if (Canvas != null)
            {
                // Dotted white XOR outline at the emulation location and size, with the pen width
                // truncated to an int.
                GDIMethods.DrawXORRectangle(Canvas, (int)Pen.Width, Color.White, new Rectangle(EmulationLocation, EmulationSize), PenStyles.PS_DOT, scaleFactor);
            }
        }

        protected override void SetColor(Color color)
        {
            // The base call runs first so that Pen already holds the new colour when both pens are
            // rebuilt from it.
            base.SetColor(color);
            UpdateBorderPen();
            UpdateTextBrush();
        }

        private void UpdateBorderPen()
        {
            // An existing pen is reused and updated rather than replaced.
            if (_borderPen == null)
                _borderPen = new Pen(Pen.Color, Pen.Width);
            else
            {
                _borderPen.Color = Pen.Color;
                _borderPen.Width = Pen.Width;
            }
            // The dash pattern is reapplied on every call: dashes 6 and gaps 3, measured in
            // multiples of the pen width.
            _borderPen.DashPattern = new float[] {6, 3};
        }

        private void UpdateTextBrush()
        {
            _textBrush = Pen.Brush;
        }

        /// <summary>
        /// Returns the runtime type name, so a derived class is persisted under its own name unless
        /// it overrides this.
        /// </summary>
        public virtual string ElementTypeNameForPersisting => GetType().Name;

        internal override void EndResize()
        {
            // Bounds are captured before Size changes so the area the element leaves is
            // invalidated as well as the new one. Example: shrinking from 400x300 to 200x100
            // repaints the old 400x300 area.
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
                // Releases only the pen this object created.
                _borderPen?.Dispose();
                
                _disposed = true;
            }
            // Runs whether or not this object was already disposed.
            base.Dispose(disposing);
        }

        #endregion
    }
}
