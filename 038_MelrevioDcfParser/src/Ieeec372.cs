/*
 * Holds the four C37 numbering columns that the line parsers fill.
 */
namespace Melrevio.DcfParser {
    public class Ieeec372 {
        public ushort Function { get; set; }
        public string FuncType { get; set; }
        public ushort Order { get; set; }
        public ushort DataNumber { get; set; }
    }
}
