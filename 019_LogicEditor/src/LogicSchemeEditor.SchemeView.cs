using System;
using System.Drawing;
using System.Linq;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor
{
    // The scheme view: its refresh after a change, its painting (background, grid, elements,
    // selection), the display settings taken from Settings, the tab title and the lines that are
    // not shown.
    public partial class LogicSchemeEditor
    {
        /// <summary>
        /// Пересчитывает границы схемы, размер холста и перерисовывает всю схему.
        /// </summary>
        public void UpdateSchemeView()
        {
            if (LogicScheme == null || panelCanvas == null)
                return;
            RecomputeBoundsUsedByLogicSchemeElements();
            panelCanvas.Invalidate();
        }

        /// <summary>
        /// Перерисовывает часть схемы (в координатах схемы, без масштаба).
        /// </summary>
        public void UpdateSchemeView(Rectangle rectangle)
        {
            if (LogicScheme == null || panelCanvas == null)
                return;
            RecomputeBoundsUsedByLogicSchemeElements();
            rectangle.Inflate(BoundsUsedByLogicSchemeElementsMargin, BoundsUsedByLogicSchemeElementsMargin);
            panelCanvas.Invalidate(new Rectangle(
                (int)Math.Floor(rectangle.X * SchemeScaleFactor), (int)Math.Floor(rectangle.Y * SchemeScaleFactor),
                (int)Math.Ceiling(rectangle.Width * SchemeScaleFactor), (int)Math.Ceiling(rectangle.Height * SchemeScaleFactor)));
        }

        /// <summary>
        /// Рисует фон, сетку и элементы схемы, попадающие в clip (координаты схемы).
        /// </summary>
        protected void PaintScheme(Graphics g, Rectangle clip)
        {
            using (var back = new SolidBrush(_schemeBackColor))
                g.FillRectangle(back, clip);
            if (GridUsed)
            {
                int stepX = Math.Max(1, Settings.Default.GridHorizontalStep);
                int stepY = Math.Max(1, Settings.Default.GridVerticalStep);
                using (var grid = new SolidBrush(_schemeGridColor))
                    for (int x = clip.Left - clip.Left % stepX; x <= clip.Right; x += stepX)
                        for (int y = clip.Top - clip.Top % stepY; y <= clip.Bottom; y += stepY)
                            g.FillRectangle(grid, x, y, 1, 1);
            }
            // g lives only for this painting (the paint buffer's, the printer's, an image's): each
            // element gets its own canvas back afterwards, so no element keeps a disposed surface.
            foreach (var element in Elements.Where(el => el.Bounds.IntersectsWith(clip)).ToList())
            {
                var canvas = element.Canvas;
                element.SetCanvas(g);
                element.Draw(clip);
                if (_selectedElements.Contains(element))
                    element.DrawSelectDecoration();
                element.SetCanvas(canvas);
            }
        }

        /// <summary>
        /// Применяет к схеме заданные настройки отображения из Settings.
        /// </summary>
        public void SetSchemeProperties(SchemeProperties properties)
        {
            var settings = Settings.Default;
            if ((properties & SchemeProperties.BackColor) != 0) _schemeBackColor = settings.BackColor;
            if ((properties & SchemeProperties.ElementColor) != 0) _schemeElementColor = settings.ElementColor;
            if ((properties & SchemeProperties.GridColor) != 0) _schemeGridColor = settings.GridColor;
            if ((properties & SchemeProperties.LineColor) != 0) _schemeLineColor = settings.LineColor;
            if ((properties & SchemeProperties.BlockFont) != 0) _schemeBlockFont = settings.BlockFont;
            if ((properties & SchemeProperties.ConnectorFont) != 0) _schemeConnectorFont = settings.ConnectorFont;
            if ((properties & SchemeProperties.TextFont) != 0) _schemeCaptionFont = settings.TextFont;
            if ((properties & SchemeProperties.GridUse) != 0) GridUsed = settings.GridUse;
            if (Elements != null)
                foreach (var element in Elements)
                {
                    element.BackColor = _schemeBackColor;
                    element.Color = element is ComplexLine ? _schemeLineColor : _schemeElementColor;
                    element.SetFont(_schemeBlockFont, FontTarget.Element);
                    element.SetFont(_schemeConnectorFont, FontTarget.Connector);
                    element.SetFont(_schemeCaptionFont, FontTarget.Caption);
                }
            UpdateSchemeView();
        }

        /// <summary>
        /// Заголовок вкладки повторяет заголовок окна схемы.
        /// </summary>
        protected virtual void UpdateTabTitle()
        {
            TabText = Text;
        }

        /// <summary>
        /// Скрытая линия связи (см. "Скрыть линию") не выделяется и не выбирается.
        /// </summary>
        private static bool IsLogicElementInvisible(LogicSchemeElement element)
        {
            var line = element as ComplexLine;
            return line != null && !line.Visible;
        }
    }
}
