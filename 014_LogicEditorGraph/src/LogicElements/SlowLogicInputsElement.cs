/*
 * Draws a slow-logic input block as a table: for each output a row with its Imos group number, its
 * name and its signal type, separated by vertical lines whose positions come from measured text
 * widths scaled to the border width. When the element is a reception with circuits, the table is
 * replaced by DrawReceptionChainBuffer. GetMinimumSize measures the same columns with fixed minima
 * so the block cannot shrink below what the table needs. Copy carries over the reception-chain
 * fields and reparses the structure from its string.
 */
using System;
using System.Drawing;
using System.Linq;
using Melrevio.CZGLib.CZG2.LogicOutputs;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// блок медленной логики
    /// </summary>
    [Serializable]
    public class SlowLogicInputsElement : ReceptionChain
    {
        /// <summary>
        /// минимальная ширина колонки
        /// </summary>
        private const int MinColumnWidth = 16;
        /// <summary>
        /// минимальная ширина имени
        /// </summary>
        private const int MinNameWidth = 30;
        /// <summary>
        /// ширина поля
        /// </summary>
        private const int fieldWidth = 3;

        /// <summary>
        /// флаг включения при эмуляции логического элемента контроллера
        /// </summary>
        public override bool IgnoreAddressWhenEmulate { get { return true; } set { } }

        /// <summary>
        /// Создание объекта класса
        /// </summary>
        /// <param name="location">расположение борта</param>
        /// <param name="boxsize">размер борта</param>
        public SlowLogicInputsElement(Point location, Size boxsize)
            : base(location, boxsize, true)
        {
            ElementType=ElementType.SlowLogicInputs;
            // Draw's buffer branch applies only after this value is changed to Reception, for
            // example by a copy of such an element.
            ReceptionChainElement = ReceptionChainElementType.SlowLogicInputs;
        }

        /// <summary>
        /// Создаёт копию объекта.
        /// </summary>
        public override LogicSchemeObject Copy ()
        {
            var result = new SlowLogicInputsElement (Point.Empty, Size.Empty);
            CopyPropertiesTo (result);
            result.ReceptionChainElement = ReceptionChainElement;
            result.Word = Word;
            result.RecChainStructString = RecChainStructString;
            // The structure is parsed only from a non-empty string; otherwise the copy keeps its
            // default.
            if (!string.IsNullOrEmpty (RecChainStructString))
                result.RecChainStruct = ParseRecChainStruct (RecChainStructString);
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
            // A reception with at least one circuit draws only the buffer and leaves out the
            // table.
            if (ReceptionChainElement == ReceptionChainElementType.Reception && this.RecChainStruct != null && this.RecChainStruct.CircuitsCount() > 0)
            {
                DrawReceptionChainBuffer(rectangle);
                return;
            }
            foreach (var obj in Primitives)
                obj.Draw(rectangle);
            var loc = Border.GetAbsoluteLocation();
            var x = loc.X;
            var y = loc.Y;
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);
            // Each natural width is the widest measured text plus 3 px of padding; with no outputs
            // it is just the padding.
            var widthName = (Outputs.Any() ? Outputs.Max(item => Canvas.MeasureString(item.InOutName, Font).Width) : 0) + fieldWidth;
            // When CzgTag is not a slow-logic input item or has no Imos, an empty string is
            // measured, so such rows add nothing.
            var widthImos = (Outputs.Any() ? Outputs.Max(item => Canvas.MeasureString((item.CzgTag as CzgSlowLogicInputItem)?.Imos?.GroupNumber ?? string.Empty, Font).Width) : 0) + fieldWidth;
            widthImos = Math.Max(widthImos, MinColumnWidth);
            var widthNumber = Canvas.MeasureString("00000", Font).Width + fieldWidth;
            // Each distinct signal type is measured once.
            var widthSignalType = (Outputs.Any() ? Outputs.Select(item => item.SignalType).Distinct().Max(signalType => Canvas.MeasureString(signalType.ToString(), Font).Width) : 0) + fieldWidth;
            widthSignalType = Math.Max(widthSignalType, MinColumnWidth);
            var widthAll = widthNumber + widthImos + widthName + widthSignalType;
            // ratioW fits the natural total to the scaled width: number 40, Imos 16, name 100 and
            // signal 24 sum to 180, so w = 360 gives 2 and lines at 80, 112 and 312.
            var ratioW = w / widthAll;
            var tmpNumber = Math.Max(widthNumber * ratioW, MinColumnWidth);
            float numberLine;
            float imosLine;
            float signalLine;
            if (ratioW < 1 && w - tmpNumber - widthImos - widthSignalType > 0)
            {
                numberLine = tmpNumber;
                imosLine = tmpNumber + widthImos;
                signalLine = w - widthSignalType;
            }
            else
            {
                // Otherwise every column scales by the same ratio, which also covers blocks wider
                // than needed.
                numberLine = widthNumber * ratioW;
                imosLine = (widthNumber + widthImos) * ratioW;
                signalLine = (widthNumber + widthImos + widthName) * ratioW;
            }
            Canvas.DrawLine(Pen, (int)Math.Round(x + numberLine), y, (int)Math.Round(x + numberLine), y + (h - 1));
            Canvas.DrawLine(Pen, (int)Math.Round(x + imosLine), y, (int)Math.Round(x + imosLine), y + (h - 1));
            Canvas.DrawLine(Pen, (int)Math.Round(x + signalLine), y, (int)Math.Round(x + signalLine), y + (h - 1));
            var brush = Pen.Brush;
            var cnt = Outputs.Count;
            if (cnt > 0)
            {
                var hh = (float)h / cnt;
                var yl = y + hh;

                // cnt - 1 separators between rows, drawn from the first divider to the right edge.
                for (int i = 1; i < cnt; i++)
                {
                    Canvas.DrawLine(Pen, x + numberLine, yl, x + w - 1, yl);
                    yl += hh;
                }
                // h1 centres the font vertically inside each row.
                var h1 = (hh - Font.Height) * 0.5f;
                var yn = y + h1;
                var strFormat = new StringFormat();
                // Names stay on one line and are cut with an ellipsis at the column width instead
                // of spilling into the signal column.
                strFormat.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
                strFormat.Trimming = StringTrimming.EllipsisCharacter;
                for (int i = 0; i < Outputs.Count; i++)
                {
                    BlockConnector output = Outputs[i];
                    // Group number is drawn starting at the first divider, the name between the
                    // Imos and signal lines, and the signal type after the last line.
                    Canvas.DrawString((output.CzgTag as CzgSlowLogicInputItem)?.Imos?.GroupNumber ?? string.Empty, Font, brush, (int)Math.Round(x + numberLine), yn);
                    Canvas.DrawString(output.InOutName, Font, brush, new RectangleF((int)Math.Round(x + imosLine), yn, (int)Math.Round(signalLine - imosLine), hh * 2), strFormat);
                    Canvas.DrawString(output.SignalType.ToString(), Font, brush, (int)Math.Round(x + signalLine), yn);
                    yn += hh;
                }
            }
            // Name is centred over the scaled width just above the top edge.
            var size = Canvas.MeasureString(Name, CaptionFont);
            Canvas.DrawString(Name, CaptionFont, brush, (int)Math.Round(x + (w - size.Width) / 2), y - CaptionFont.Height - 1);
        }

        /// <summary>
        /// Получает рамки с учетом ширины подписей.
        /// </summary>
        protected override Size GetMinimumSize()
        {
            // Without a canvas nothing can be measured, so the base minimum is returned unchanged.
            var minSize = base.GetMinimumSize();
            if (Canvas == null)
                return minSize;
            var widthImos = (Outputs.Any() ? Outputs.Max(item => Canvas.MeasureString((item.CzgTag as CzgSlowLogicInputItem)?.Imos?.GroupNumber ?? string.Empty, Font).Width) : 0) + fieldWidth;
            widthImos = Math.Max(widthImos, MinColumnWidth);
            var widthSignalType = (Outputs.Any() ? Outputs.Select(item => item.SignalType).Distinct().Max(x => Canvas.MeasureString(x.ToString(), Font).Width) : 0) + fieldWidth;
            widthSignalType = Math.Max(widthSignalType, MinColumnWidth);
            // The column minima are in border units and are converted by Width / Border.Width:
            // minima summing to 78 with a border 100 wide inside an element 120 wide give 93.6,
            // rounded to 94.
            var width = (int)Math.Round((MinColumnWidth + widthImos + MinNameWidth + widthSignalType) / Border.Width * Width);
            // The result only raises the base minimum, never lowers it.
            if (width > minSize.Width)
                minSize.Width = width;
            return minSize;
        }
    }
}
