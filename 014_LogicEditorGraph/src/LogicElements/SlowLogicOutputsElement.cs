/*
 * Draws a slow-logic output block as a four-column table of its inputs: an M-prefixed row number,
 * the signal type, the name, and a right column left empty. Column widths mix measured text with
 * fixed proportions and clamps of the scaled border width. Only rows meeting the redraw rectangle
 * get text and connectors, which are paired with rows by InOutNumber order.
 */
using System;
using System.Drawing;
using System.Linq;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// блок медленной логики
    /// </summary>
    public class SlowLogicOutputsElement : MatrixInputs
    {
        /// <summary>
        /// Доля ширины для столбца номера
        /// </summary>
        public double Line1PerCent
        {
            get { return 0.13; }
        }
        /// <summary>
        /// Доля ширины для столбца типа сигнала
        /// </summary>
        public double Line2PerCent
        {
            get { return 0.10; }
        }
        /// <summary>
        /// Доля ширины для столбца имени
        /// </summary>
        public double Line3PerCent
        {
            get { return 0.64; }
        }
        /// <summary>
        /// Доля ширины для правого столбца
        /// </summary>
        public double Line4Percent
        {
            get { return 0.13; }
        }
        /// <summary>
        /// префикс
        /// </summary>
        protected override string ImputPrefix
        {
            // Prefix for the row labels, which read M1, M2 and so on.
            get { return "M"; }
        }

        /// <summary>
        /// флаг включения при эмуляции логического элемента контроллера
        /// </summary>
        public override bool IgnoreAddressWhenEmulate { get { return true; } set { } }

        /// <summary>
        /// Создание объекта класса
        /// </summary>
        /// <param name="location">расположение борта</param>
        /// <param name="boxsize">размер борта</param>
        public SlowLogicOutputsElement(Point location, Size boxsize)
            : base(location, boxsize)
        {
            Name = "SlowLogicOutputs";
            ElementType=ElementType.SlowLogicOutputs;
            // IsFlex is set to false here.
            IsFlex = false;
        }

        /// <summary>
        /// Создаёт копию объекта.
        /// </summary>
        public override LogicSchemeObject Copy ()
        {
            var result = new SlowLogicOutputsElement (Point.Empty, Size.Empty);
            CopyPropertiesTo (result);
            // Labels and Word are copied on top of the shared properties.
            result.Labels = Labels;
            result.Word = Word;
            return result;
        }

        /// <summary>
        /// Отрисовка элементов в прямоугольнике
        /// </summary>
        /// <param name="rectangle">прямоугольник</param>
        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;
            Border.Draw(rectangle);
            var brush = Pen.Brush;
            var cnt = Inputs.Count;
            var loc = Border.GetAbsoluteLocation();
            var x = loc.X;
            var y = loc.Y;
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);
            // Row height; with no inputs it is never used, because drawing stops after the column
            // lines.
            var yh1 = (double)h / cnt;
            var nameSize = Canvas.MeasureString(Name, CaptionFont);
            Canvas.DrawString(Name, CaptionFont, brush, (int)Math.Round(x + w / 2d - nameSize.Width / 2), y - CaptionFont.Height - 1);
            var num = Canvas.MeasureString(ImputPrefix + Inputs.Count, Font);
            // First column fits the widest label such as "M12" plus 1, at least 16 but at most 13%
            // of w; w = 400 with a 20 px label gives 21.
            var rx1 = Math.Min(Math.Max(num.Width + 1, 16), w * Line1PerCent);
            var rx3 = Inputs.Any() ? Inputs.Max(item => Canvas.MeasureString(item.InOutName, Font).Width) : 0;
            // Name width is at least the widest name + 3, 176 and 64% of w, capped so 46 px stay
            // for the other two columns: w = 400, rx1 = 21 and names 100 wide give 256.
            var widthName = Math.Min(Math.Max(Math.Max(rx3 + 3, 176), w * Line3PerCent), w - rx1 - 16d - 30d);
            // The rest is split between the signal and right columns in the ratio 0.10 : 0.13, so
            // (400 - 21 - 256) / 0.23 * 0.10 gives about 53.5.
            var rx2 = (w - rx1 - widthName) / (Line2PerCent + Line4Percent) * Line2PerCent;
            var ln2y = y + h - 1;
            var l1x = x + rx1;
            var l1 = (int)Math.Round(l1x);
            Canvas.DrawLine(Pen, l1, y, l1, ln2y);
            var l2x = (int)Math.Round(l1x + rx2);
            Canvas.DrawLine(Pen, l2x, y, l2x, ln2y);
            var l3x = (int)Math.Round(l1x + rx2 + widthName);
            Canvas.DrawLine(Pen, l3x, y, l3x, ln2y);
            if (cnt <= 0)
                return;
            var yn = (double)y;
            // yo centres the text in a row, plus 1 px.
            var yo = 1 + (yh1 - num.Height) / 2;
            var imin = 0;
            if (rectangle.Y >= y)
            {
                // Example: h = 200 with 10 inputs gives 20 per row; a rectangle top 50 below the
                // block starts at floor(49 / 20) = 2.
                imin = (int)Math.Floor((rectangle.Y - y - 1) / yh1);
                if (imin < 0)
                    imin = 0;
                else if (imin >= cnt)
                    imin = cnt - 1;
            }
            var imax = cnt - 1;
            if (rectangle.Bottom <= y + h)
            {
                // A rectangle bottom 95 below gives floor(95 / 20) = 4, so rows 2 to 4 are drawn.
                imax = (int)Math.Floor((rectangle.Bottom - y) / yh1);
                if (imax >= cnt)
                    imax = cnt - 1;
            }
            if (imax < imin)
                imax = imin;
            // Text positions start at the first visible row, not the block top.
            yn = (double)(y + yh1 * imin);
            var lnx = x + 1;
            var t4x = l2x + 2;
            var strFormat = new StringFormat();
            strFormat.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
            strFormat.Trimming = StringTrimming.EllipsisCharacter;

            for (int i = imin; i <= imax; i++)
            {
                BlockConnector input = Inputs[i];
                var yi = (int)Math.Round(yn + yo);
                var ys = (int)Math.Ceiling(yn);
                Canvas.DrawString(ImputPrefix + (i + 1), Font, brush, (float)lnx, (float)yi);
                Canvas.DrawString(input.SignalType.ToString(), Font, brush, (int)Math.Round(l1x + 2), yi);
                // The name is clipped to the span between the signal line and the name column's
                // right line, with an ellipsis.
                Canvas.DrawString(input.InOutName, Font, brush, new RectangleF(t4x, yi, l3x - t4x, (float)yh1 * 2), strFormat);
                // Each visible row gets a separator along its top edge, from the left edge to the
                // end of the name column.
                Canvas.DrawLine(Pen, x, ys, l3x, ys);
                yn += yh1;
            }
            // Sorting by InOutNumber lets index i of this list stand for row i, so only the
            // visible rows' connectors are redrawn.
            var cons = Primitives.OfType<BlockConnector>().OrderBy(connector => connector.InOutNumber).ToList();
            for (int i = imin; i <= imax; i++)
                cons[i].Draw(rectangle);
        }
    }
}
