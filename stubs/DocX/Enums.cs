// Stand-in for the Novacode DocX enums and Border that 015 names.
using System.Drawing;

namespace Novacode
{
    public enum Alignment { left, center, right, both }
    public enum AutoFit { Contents, Window, ColumnWidth, Fixed }
    public enum Orientation { Portrait, Landscape }
    public enum BorderStyle { Tcbs_none, Tcbs_single, Tcbs_thick, Tcbs_double, Tcbs_dotted, Tcbs_dashed }
    public enum BorderSize { one, two, three, four, five, six, seven, eight, nine }
    public enum TableCellBorderType { Top, Bottom, Left, Right, InsideH, InsideV, TopLeftToBottomRight, TopRightToBottomLeft }

    /// <summary>A border line: style, size (eighths of a point: one = 2, two = 4, ...), space and color.</summary>
    public class Border
    {
        public Border(BorderStyle tcbs, BorderSize size, int space, Color color)
        {
            Tcbs = tcbs;
            Size = size;
            Space = space;
            Color = color;
        }

        public BorderStyle Tcbs { get; set; }
        public BorderSize Size { get; set; }
        public int Space { get; set; }
        public Color Color { get; set; }
    }
}
