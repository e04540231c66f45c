/*
 * Describes one matrix cell by its grid row and column, its line-interface group and a text value,
 * placed on a 20-unit grid.
 */
using Telerik.Windows.Controls;

namespace Arm4.View.DigitalInterfaceUnit
{
    public class MatrixLineInterfaceCellViewModel : ViewModelBase
    {
        public readonly int Row, Column;
        public readonly int LineInterface;
        public double X { get; set; }
        public double Y { get; set; }
        public string Value { get; set; }
        

        public MatrixLineInterfaceCellViewModel(int r, int c, int lineInterface, string value = "")
        {
            Row = r;
            Column = c;
            // Position is 20 units per grid step, so row 2, column 3 gives X = 60 and Y = 40.
            X = c * 20;
            Y = r * 20;
            LineInterface = lineInterface;
            Value = value;
        }
    }
}
