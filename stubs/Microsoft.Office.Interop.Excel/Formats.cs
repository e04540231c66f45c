// Stand-in for the Excel interop Font, Interior, Borders/Border, Characters and Comment of a range,
// set on the ClosedXML styles of its cells. Colors are Excel's: 0x00BBGGRR.
using System;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    internal static class ExcelColor
    {
        public static XLColor ToXl(object value)
        {
            int bgr = Convert.ToInt32(value);
            return XLColor.FromArgb(255, bgr & 0xFF, (bgr >> 8) & 0xFF, (bgr >> 16) & 0xFF);
        }

        public static int FromXl(XLColor color)
        {
            // Theme and indexed colours give 0 here, where Excel would report the resolved RGB
            // value.
            if (color.ColorType != XLColorType.Color) return 0;
            var c = color.Color;
            return c.R | (c.G << 8) | (c.B << 16);
        }
    }

    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        /// <summary>
        /// Getters read only the range's first cell, while Excel reports no single value when the
        /// cells of a range differ.
        /// </summary>
        private IXLFont First => range.Worksheet.Xl.Cell(range.Row, range.Column).Style.Font;
        private IXLFont All => range.Xl.Style.Font;

        public dynamic Bold { get { return First.Bold; } set { All.Bold = Convert.ToBoolean(value); } }
        public dynamic Size { get { return First.FontSize; } set { All.FontSize = Convert.ToDouble(value); } }
        public dynamic Name { get { return First.FontName; } set { All.FontName = Convert.ToString(value); } }
        public dynamic Color { get { return ExcelColor.FromXl(First.FontColor); } set { All.FontColor = ExcelColor.ToXl(value); } }
        public dynamic Subscript
        {
            get { return First.VerticalAlignment == XLFontVerticalTextAlignmentValues.Subscript; }
            set { All.VerticalAlignment = Convert.ToBoolean(value) ? XLFontVerticalTextAlignmentValues.Subscript : XLFontVerticalTextAlignmentValues.Baseline; }
        }
    }

    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        public dynamic Color
        {
            get { return ExcelColor.FromXl(range.Worksheet.Xl.Cell(range.Row, range.Column).Style.Fill.BackgroundColor); }
            set { range.Xl.Style.Fill.BackgroundColor = ExcelColor.ToXl(value); }
        }
    }

    /// <summary>Borders of a range: set on all of them (edges and inside lines), or one edge by index.</summary>
    public class Borders
    {
        private static readonly XlBordersIndex[] AllLines =
        {
            XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight,
            XlBordersIndex.xlInsideVertical, XlBordersIndex.xlInsideHorizontal
        };

        private readonly Range range;

        internal Borders(Range range)
        {
            this.range = range;
        }

        public Border this[XlBordersIndex Index] => new Border(range, Index);

        public dynamic LineStyle
        {
            // Reads only the top edge, whereas Excel's Borders collection reports no single value
            // once its lines differ.
            get { return this[XlBordersIndex.xlEdgeTop].LineStyle; }
            set { foreach (var index in AllLines) this[index].LineStyle = value; }
        }

        public dynamic Weight
        {
            get { return this[XlBordersIndex.xlEdgeTop].Weight; }
            set { foreach (var index in AllLines) this[index].Weight = value; }
        }

        public dynamic Color
        {
            get { return this[XlBordersIndex.xlEdgeTop].Color; }
            set { foreach (var index in AllLines) this[index].Color = value; }
        }
    }

    /// <summary>One border line of a range. Excel's line style and weight together give ClosedXML's style.</summary>
    public class Border
    {
        private readonly Range range;
        private readonly XlBordersIndex index;

        internal Border(Range range, XlBordersIndex index)
        {
            this.range = range;
            this.index = index;
        }

        public dynamic LineStyle
        {
            get
            {
                switch (Current)
                {
                    case XLBorderStyleValues.None: return (int)XlLineStyle.xlLineStyleNone;
                    case XLBorderStyleValues.Dashed: case XLBorderStyleValues.MediumDashed: return (int)XlLineStyle.xlDash;
                    case XLBorderStyleValues.Dotted: return (int)XlLineStyle.xlDot;
                    case XLBorderStyleValues.Double: return (int)XlLineStyle.xlDouble;
                    case XLBorderStyleValues.DashDot: case XLBorderStyleValues.MediumDashDot: return (int)XlLineStyle.xlDashDot;
                    case XLBorderStyleValues.DashDotDot: case XLBorderStyleValues.MediumDashDotDot: return (int)XlLineStyle.xlDashDotDot;
                    case XLBorderStyleValues.SlantDashDot: return (int)XlLineStyle.xlSlantDashDot;
                    default: return (int)XlLineStyle.xlContinuous;
                }
            }
            set { Apply((XlLineStyle)Convert.ToInt32(value), WeightOf(Current)); }
        }

        public dynamic Weight
        {
            get { return (int)WeightOf(Current); }
            set
            {
                var style = Current == XLBorderStyleValues.None ? XlLineStyle.xlContinuous : (XlLineStyle)Convert.ToInt32(LineStyle);
                Apply(style, (XlBorderWeight)Convert.ToInt32(value));
            }
        }

        public dynamic Color
        {
            get { return ExcelColor.FromXl(ColorOf(range.Worksheet.Xl.Cell(range.Row, range.Column).Style.Border)); }
            set
            {
                var color = ExcelColor.ToXl(value);
                // The colour is set on the border style of every cell in the range, not only along
                // the chosen edge as in Excel.
                Each(b =>
                {
                    switch (index)
                    {
                        case XlBordersIndex.xlEdgeLeft: b.LeftBorderColor = color; break;
                        case XlBordersIndex.xlEdgeRight: b.RightBorderColor = color; break;
                        case XlBordersIndex.xlEdgeTop: b.TopBorderColor = color; break;
                        case XlBordersIndex.xlEdgeBottom: b.BottomBorderColor = color; break;
                        default: b.DiagonalBorderColor = color; break;
                    }
                });
            }
        }

        private XLBorderStyleValues Current
        {
            get
            {
                var b = range.Worksheet.Xl.Cell(index == XlBordersIndex.xlEdgeBottom ? range.LastRow : range.Row,
                    index == XlBordersIndex.xlEdgeRight ? range.LastColumn : range.Column).Style.Border;
                switch (index)
                {
                    case XlBordersIndex.xlEdgeLeft: return b.LeftBorder;
                    case XlBordersIndex.xlEdgeRight: return b.RightBorder;
                    case XlBordersIndex.xlEdgeBottom: case XlBordersIndex.xlInsideHorizontal: return b.BottomBorder;
                    case XlBordersIndex.xlInsideVertical: return b.RightBorder;
                    case XlBordersIndex.xlEdgeTop: return b.TopBorder;
                    default: return b.DiagonalBorder;
                }
            }
        }

        private XLColor ColorOf(IXLBorder b)
        {
            switch (index)
            {
                case XlBordersIndex.xlEdgeLeft: return b.LeftBorderColor;
                case XlBordersIndex.xlEdgeRight: return b.RightBorderColor;
                case XlBordersIndex.xlEdgeBottom: return b.BottomBorderColor;
                case XlBordersIndex.xlEdgeTop: return b.TopBorderColor;
                default: return b.DiagonalBorderColor;
            }
        }

        private static XlBorderWeight WeightOf(XLBorderStyleValues style)
        {
            switch (style)
            {
                case XLBorderStyleValues.Hair: return XlBorderWeight.xlHairline;
                case XLBorderStyleValues.Medium: case XLBorderStyleValues.MediumDashed: case XLBorderStyleValues.MediumDashDot: case XLBorderStyleValues.MediumDashDotDot: return XlBorderWeight.xlMedium;
                case XLBorderStyleValues.Thick: return XlBorderWeight.xlThick;
                default: return XlBorderWeight.xlThin;
            }
        }

        private static XLBorderStyleValues StyleOf(XlLineStyle style, XlBorderWeight weight)
        {
            bool medium = weight == XlBorderWeight.xlMedium || weight == XlBorderWeight.xlThick;
            switch (style)
            {
                case XlLineStyle.xlLineStyleNone: return XLBorderStyleValues.None;
                case XlLineStyle.xlDash: return medium ? XLBorderStyleValues.MediumDashed : XLBorderStyleValues.Dashed;
                case XlLineStyle.xlDot: return XLBorderStyleValues.Dotted;
                case XlLineStyle.xlDouble: return XLBorderStyleValues.Double;
                case XlLineStyle.xlDashDot: return medium ? XLBorderStyleValues.MediumDashDot : XLBorderStyleValues.DashDot;
                case XlLineStyle.xlDashDotDot: return medium ? XLBorderStyleValues.MediumDashDotDot : XLBorderStyleValues.DashDotDot;
                case XlLineStyle.xlSlantDashDot: return XLBorderStyleValues.SlantDashDot;
                default:
                    return weight == XlBorderWeight.xlHairline ? XLBorderStyleValues.Hair : weight == XlBorderWeight.xlMedium ? XLBorderStyleValues.Medium
                        : weight == XlBorderWeight.xlThick ? XLBorderStyleValues.Thick : XLBorderStyleValues.Thin;
            }
        }

        private void Apply(XlLineStyle lineStyle, XlBorderWeight weight)
        {
            var style = StyleOf(lineStyle, weight);
            var ws = range.Worksheet.Xl;
            switch (index)
            {
                case XlBordersIndex.xlEdgeLeft: ws.Range(range.Row, range.Column, range.LastRow, range.Column).Style.Border.LeftBorder = style; break;
                case XlBordersIndex.xlEdgeRight: ws.Range(range.Row, range.LastColumn, range.LastRow, range.LastColumn).Style.Border.RightBorder = style; break;
                case XlBordersIndex.xlEdgeTop: ws.Range(range.Row, range.Column, range.Row, range.LastColumn).Style.Border.TopBorder = style; break;
                case XlBordersIndex.xlEdgeBottom: ws.Range(range.LastRow, range.Column, range.LastRow, range.LastColumn).Style.Border.BottomBorder = style; break;
                // ClosedXML's InsideBorder covers both inside directions, so asking for the
                // horizontal inside lines also styles the vertical ones, and the reverse, unlike
                // Excel.
                case XlBordersIndex.xlInsideHorizontal: if (range.LastRow > range.Row) range.Xl.Style.Border.InsideBorder = style; break;
                case XlBordersIndex.xlInsideVertical: if (range.LastColumn > range.Column) range.Xl.Style.Border.InsideBorder = style; break;
                case XlBordersIndex.xlDiagonalDown: range.Xl.Style.Border.DiagonalDown = true; range.Xl.Style.Border.DiagonalBorder = style; break;
                case XlBordersIndex.xlDiagonalUp: range.Xl.Style.Border.DiagonalUp = true; range.Xl.Style.Border.DiagonalBorder = style; break;
            }
        }

        private void Each(Action<IXLBorder> set)
        {
            set(range.Xl.Style.Border);
        }
    }

    /// <summary>Characters Start..Start+Length-1 of a cell's text (1-based), with the font of the rich-text run holding Start.</summary>
    public class Characters
    {
        private readonly IXLCell cell;
        private readonly int start;
        private readonly int length;
        private string text;

        internal Characters(IXLCell cell, int start, int length)
        {
            this.cell = cell;
            this.start = start;
            this.length = length;
        }

        public string Text
        {
            get
            {
                if (cell == null) return text;
                var all = cell.GetFormattedString();
                int from = Math.Min(start - 1, all.Length);
                return length < 0 ? all.Substring(from) : all.Substring(from, Math.Min(length, all.Length - from));
            }
            // The setter replaces the whole cell value, ignoring start and length, whereas Excel's
            // Characters(Start, Length).Text replaces only that span.
            set
            {
                if (cell == null) text = value;
                else cell.Value = value;
            }
        }

        public CharactersFont Font => new CharactersFont(cell, start);
    }

    public class CharactersFont
    {
        private readonly IXLCell cell;
        private readonly int start;

        internal CharactersFont(IXLCell cell, int start)
        {
            this.cell = cell;
            this.start = start;
        }

        /// <summary>True when the character is set as subscript (in its rich-text run, or in the whole cell's font).</summary>
        public dynamic Subscript
        {
            // Read-only here, whereas Excel's Characters font can also be set and has all the Font
            // properties, not only Subscript.
            get
            {
                if (cell.HasRichText)
                {
                    int position = 0;
                    foreach (var run in cell.GetRichText())
                    {
                        position += run.Text.Length;
                        if (start <= position) return run.VerticalAlignment == XLFontVerticalTextAlignmentValues.Subscript;
                    }
                }
                return cell.Style.Font.VerticalAlignment == XLFontVerticalTextAlignmentValues.Subscript;
            }
        }
    }

    public class Comment
    {
        private readonly IXLCell cell;

        internal Comment(IXLCell cell)
        {
            this.cell = cell;
        }

        public CommentShape Shape => new CommentShape();

        public bool Visible
        {
            get { return cell.GetComment().Visible; }
            set { cell.GetComment().Visible = value; }
        }

        /// <summary>Sets the comment text (when given) and returns it.</summary>
        public string Text(object Text = null, object Start = null, object Overwrite = null)
        {
            // Start and Overwrite are ignored: given text always replaces the whole comment,
            // whereas Excel can insert it at Start.
            var comment = cell.HasComment ? cell.GetComment() : cell.CreateComment();
            if (Text is string)
            {
                comment.ClearText();
                comment.AddText((string)Text);
            }
            return comment.Text;
        }
    }

    public class CommentShape
    {
        public TextFrame TextFrame { get; } = new TextFrame();
    }
}
